/*
 * Adds missing parameters to a family, hides or shows site components in a view, labels a
 * component's legs with elevation and grade text notes, and finds the site family type that
 * matches a locate ID. To add parameters, the code rolls back the caller's open transaction, edits
 * the family in its own document, saves that document to disk and reloads it, then reopens the
 * caller's transaction under its old name. Annotation walks a linked list of legs and fills
 * parallel per-leg lists. It then matches each text note's position against those lists, in order,
 * to write the note's unique ID onto the matching family instance. The search for a type symbol
 * prefers a unique-ID match over a name match, and the remaining overloads only supply default
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using SITES.Utilities;
namespace DraviLix
{
    /// <summary>
    /// A collection of static methods to help with Revit
    /// </summary>
    public partial class RevitUtility

    {
        /// <summary>
        /// Adds the parameters to family symbol.
        /// </summary>
        /// <param name="_Document">The _ document.</param>
        /// <param name="_TransactionContainer">The _ transaction container.</param>
        /// <param name="FamilySymbolParameterContainerList">The family symbol parameter container list.</param>
        /// <param name="_FamilySymbol">The _ family symbol.</param>
        public static void AddParametersToFamilySymbol(Autodesk.Revit.DB.Document _Document,
            TransactionContainer _TransactionContainer,
            List <FamilySymbolParameterContainer> FamilySymbolParameterContainerList,
            ref FamilySymbol _FamilySymbol)
        {
            // Record whether the caller's transaction is open, and its name, so it can be reopened
            // under the same name at the end. Revit does not allow EditFamily while the project
            // document is modifiable, so the rollback below comes first. Any uncommitted changes
            // made under the caller's transaction are discarded by it.
            bool bInTransaction = _TransactionContainer.HasStarted();
            string strCurrentTransactionName = _TransactionContainer.GetName();

            if (bInTransaction)
            {
                _TransactionContainer.Rollback();
            }

            // When the symbol or its family is null, nothing is edited and control goes straight
            // to reopening the caller's transaction.
            if (_FamilySymbol != null)
            {
                if (_FamilySymbol.Family != null)
                {
                    // EditFamily opens a separate family document. Changes made there reach the
                    // project only when the saved family is loaded back in further down.
                    Document editFamilyDoc = _Document.EditFamily(_FamilySymbol.Family);

                    if (editFamilyDoc != null)
                    {
                        // The family document needs its own transaction container, because
                        // AddParameter changes the family document and not the project.
                        TransactionContainer tc = new TransactionContainer(editFamilyDoc);
                        tc.Start(EPShared.LocalRM.GetString("AddParametersToFamilyTransaction"));
                        tc.BeginTransaction();

                        // Stays false when every requested parameter already exists. In that case
                        // the family document is rolled back and closed, with no save and no
                        // reload.
                        bool bHasToSave = false;

                        // Each entry picks one of three AddParameter overloads. A FamilyDefinition
                        // wins first, then a FamilyCategory (the parameter is added by name with
                        // that category), and otherwise the ParameterType is used. Before adding,
                        // get_Parameter checks for a parameter with the same definition or name,
                        // and existing ones are skipped. As a result, running the same list twice
                        // adds nothing the second time.
                        for (int i = 0; i < FamilySymbolParameterContainerList.Count; i++)
                        {
                            if (FamilySymbolParameterContainerList[i].FamilyDefinition != null)
                            {
                                if (editFamilyDoc.FamilyManager.get_Parameter(FamilySymbolParameterContainerList[i].FamilyDefinition) == null)
                                {
                                    FamilyParameter fmParameter = editFamilyDoc.FamilyManager.AddParameter(
                                        FamilySymbolParameterContainerList[i].FamilyDefinition,
                                        FamilySymbolParameterContainerList[i].BuiltInParameterGroup,
                                        FamilySymbolParameterContainerList[i].IsInstance);

                                    bHasToSave = true;
                                }

                            }
                            else if (FamilySymbolParameterContainerList[i].FamilyCategory != null)
                            {
                                // An entry with an empty name is skipped instead of being added.
                                if (FamilySymbolParameterContainerList[i].ParameterName != String.Empty &&
                                    editFamilyDoc.FamilyManager.get_Parameter(FamilySymbolParameterContainerList[i].ParameterName) == null)
                                {
                                    FamilyParameter fmParameter = editFamilyDoc.FamilyManager.AddParameter(
                                        FamilySymbolParameterContainerList[i].ParameterName,
                                        FamilySymbolParameterContainerList[i].BuiltInParameterGroup,
                                        FamilySymbolParameterContainerList[i].FamilyCategory,
                                        FamilySymbolParameterContainerList[i].IsInstance);

                                    bHasToSave = true;
                                }
                            }
                            else
                            {
                                if (FamilySymbolParameterContainerList[i].ParameterName != String.Empty &&
                                    editFamilyDoc.FamilyManager.get_Parameter(FamilySymbolParameterContainerList[i].ParameterName) == null)
                                {
                                    FamilyParameter fmParameter = editFamilyDoc.FamilyManager.AddParameter(
                                        FamilySymbolParameterContainerList[i].ParameterName,
                                        FamilySymbolParameterContainerList[i].BuiltInParameterGroup,
                                        FamilySymbolParameterContainerList[i].ParameterType,
                                        FamilySymbolParameterContainerList[i].IsInstance);

                                    bHasToSave = true;
                                }
                            }
                        }

                        tc.EndTransaction();

                        if (bHasToSave)
                        {
                            tc.Commit();

                            // this appears to be a supported way to overwrite the current family of the same name
                            string strTempPath = String.Empty;

                            // The type name is captured before the family document is closed and
                            // _FamilySymbol is replaced. LoadFamilySymbol uses this name to pick
                            // the same type out of the reloaded family.
                            string strCurrentFamilySymbolName = _FamilySymbol.Name;

                            bool bIsLocalFile = false;

                            // When the family document's PathName names an existing file, the
                            // family is saved over that file and the file is kept. Otherwise it is
                            // written into a temporary folder and deleted after the reload.
                            if (File.Exists(editFamilyDoc.PathName))
                            {
                                strTempPath = editFamilyDoc.PathName;
                                bIsLocalFile = true;
                            }
                            else
                            {
                                strTempPath = System.IO.Path.GetTempPath();

                                // If GetTempPath returns an empty string, the folder comes from
                                // the registry support path instead of the temp subfolder.
                                if (strTempPath != String.Empty)
                                {
                                    strTempPath += @"\Autodesk\Site Designer for Revit\";

                                    if (!Directory.Exists(strTempPath))
                                    {
                                        Directory.CreateDirectory(strTempPath);
                                    }

                                }
                                else
                                {
                                    ApplicationUtility.RegistryPaths.GetSupportPath(string.Empty, ref strTempPath);
                                }

                                // The temporary file is named after the family document's Title.
                                strTempPath = Path.Combine(strTempPath, editFamilyDoc.Title);

                            }

                            // The save and reload happen only when a path could be resolved.
                            // Otherwise the committed family document is left as is.
                            if (strTempPath != String.Empty)
                            {
                                SaveAsOptions sao = new SaveAsOptions();
                                // Overwriting is required, because the target is either the
                                // family's own file or a temporary file that may remain from an
                                // earlier run.
                                sao.OverwriteExistingFile = true;

                                editFamilyDoc.SaveAs(strTempPath, sao);

                                // The family document is closed without saving again, since SaveAs
                                // has already written it, so the file on disk is what gets loaded.
                                editFamilyDoc.Close(false);

                                // Start reports whether this call actually opened a transaction,
                                // so the reload is committed only when this method started it.
                                bool bActuallyInTransaction = _TransactionContainer.Start(EPShared.LocalRM.GetString("ReloadFamilyTransaction") + Path.GetFileName(strTempPath));

                                // no questions
                                FamilyLoadOptions fLoadOptions = new FamilyLoadOptions(true);
                                // LoadFamilySymbol reloads the saved file and passes the reloaded
                                // type that matches the captured name back out through
                                // _FamilySymbol. This replaces the caller's reference.
                                LoadFamilySymbol(_Document, strTempPath, strCurrentFamilySymbolName, fLoadOptions, out _FamilySymbol, true, ref _TransactionContainer);

                                if (bActuallyInTransaction)
                                {
                                    _TransactionContainer.Commit();
                                }

                                // delete AFTER everything has been finished
                                if (!bIsLocalFile)
                                {
                                    // The temporary file is deleted only after the load has read
                                    // it. A file that was the family's own path is never deleted.
                                    File.Delete(strTempPath);
                                }
                            }

                        }
                        else
                        {
                            // No parameter was added, so the family edits are discarded and the
                            // family document is closed without saving. The project is left
                            // untouched.
                            tc.Rollback();
                            editFamilyDoc.Close(false);
                        }
                    }
                }
            }

            if (bInTransaction)
            {
                // The caller's transaction is reopened under its original name so the caller can
                // carry on. Changes discarded by the earlier rollback are not restored.
                _TransactionContainer.Start(strCurrentTransactionName);
            }

        }

        /// <summary>
        /// Hides all site components.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_View">The view.</param>
        public static void HideAllSiteComponents(Document _Document, View _View)
        {
            // Calls the shared routine with show set to false, so every site component element
            // that is still visible gets hidden in the view.
            ChangeVisibilityOfAllSiteComponents(_Document, _View, false);
        }

        /// <summary>
        /// Shows all site components.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_View">The view.</param>
        public static void ShowAllSiteComponents(Document _Document, View _View)
        {
            // Calls the shared routine with show set to true, so every hidden original site
            // component element is unhidden in the view.
            ChangeVisibilityOfAllSiteComponents(_Document, _View, true);
        }

        /// <summary>
        /// Changes the visibility of all site components.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_View">The view.</param>
        /// <param name="_bShow">if set to <c>true</c> [show].</param>
        private static void ChangeVisibilityOfAllSiteComponents(Document _Document, View _View, bool _bShow)
        {
            //only run if view has a level or it's a 3D view or a Section view!
            if ((_View.GenLevel == null) && !(_View is View3D) && !(_View is Autodesk.Revit.DB.ViewSection))
                return;

            // Returns early unless the view has a level or is a 3D or section view. The set below
            // collects only the elements whose hidden state differs from the target state.
            List<FamilyInstanceComponentWrapper> SiteComponents = FindAllSiteComponents(_Document);

            ElementSet hideElementSet = new ElementSet();
            ElementSet setToUse = null;

            // Hiding collects both the post-processed family instance elements and the original
            // elements, while showing collects only the original elements. The test IsHidden ==
            // _bShow picks the elements that still need changing. For example, when hiding, _bShow
            // is false, so only elements that are not hidden yet are added.
            for (int i = 0; i < SiteComponents.Count; i++)
            {
                // it's either/or
                if (!_bShow)
                {
                    // post-process elements, do this first
                    setToUse = SiteComponents[i].GetFamilyInstanceElementSet();

                    foreach (Element ePostElement in setToUse)
                    {
                        if (ePostElement.IsHidden(_View) == _bShow)
                        {
                            hideElementSet.Insert(ePostElement);
                        }
                    }
                }

                // original components
                setToUse = SiteComponents[i].GetOriginalElementSet();

                foreach (Element eElement in setToUse)
                {
                    if (eElement.IsHidden(_View) == _bShow)
                    {
                        hideElementSet.Insert(eElement);
                    }
                }
            }

            // A transaction is opened only when at least one element needs changing.
            if (hideElementSet.Size > 0)
            {
                TransactionContainer tc = null;

                tc = new TransactionContainer(_Document);
                tc.Start("Hide Element(s) In " + _View.Name);
                tc.BeginTransaction();

                if (_bShow)
                {
                    // HideElements and UnhideElements take element IDs, so the ElementSet is
                    // converted to an ID list first.
                    _View.UnhideElements(ElementSetConverter.ToIDList(hideElementSet));
                }
                else
                {
                    _View.HideElements(ElementSetConverter.ToIDList(hideElementSet));
                }

                tc.EndTransaction();
                tc.Commit();
            }
        }

        /// <summary>
        /// Creates overrides for the leg of the family instance
        /// </summary>
        /// <param name="_Document">The current document</param>
        /// <param name="_TransactionContainer">A managed transaction container</param>
        /// <param name="_CurrentFamilyInstanceComponentWrapper">The current proposed family instance component wrapper</param>
        /// <param name="_bUseOriginalLeg">Use or original or proposed leg</param>
        /// <param name="_ElevationText">A set of text notes for elevations added</param>
        /// <param name="_GradeText">A set of text notes for grades added</param>
        public static void AnnotateGradeAndElevationOnLegList(Document _Document, TransactionContainer _TransactionContainer, FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper, bool _bUseOriginalLeg, ref ElementSet _ElevationText, ref ElementSet _GradeText)
        {
            // Annotates both elevations and grades, keeps the default text note type and reads
            // only the UseSharedElevation setting, because the shared-coordinates check is false.
            AnnotateGradeAndElevationOnLegList(_Document, _TransactionContainer, _CurrentFamilyInstanceComponentWrapper, true, true, _bUseOriginalLeg, null, ref _ElevationText, ref _GradeText, false);
        }

        /// <summary>
        /// Creates overrides for the leg of the family instance
        /// </summary>
        /// <param name="_Document">The current document</param>
        /// <param name="_TransactionContainer">A managed transaction container</param>
        /// <param name="_CurrentFamilyInstanceComponentWrapper">The current proposed family instance component wrapper</param>
        /// <param name="_bAnnotateElevations">Annotate elevations</param>
        /// <param name="_bAnnotateGrades">Annotate grades</param>
        /// <param name="_bUseOriginalLeg">Use or original or proposed leg</param>        
        /// <param name="_TextNoteType">Text note type to use</param>
        /// <param name="_ElevationText">A set of text notes for elevations added</param>
        /// <param name="_GradeText">A set of text notes for grades added</param>
        public static void AnnotateGradeAndElevationOnLegList(Document _Document, TransactionContainer _TransactionContainer, FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper, bool _bAnnotateElevations, bool _bAnnotateGrades, bool _bUseOriginalLeg, TextNoteType _TextNoteType, ref ElementSet _ElevationText, ref ElementSet _GradeText)
        {
            // Passes the caller's choices through, with the project's
            // AnnotateUsingSharedCoordinates setting left unread.
            AnnotateGradeAndElevationOnLegList(_Document, _TransactionContainer, _CurrentFamilyInstanceComponentWrapper, _bAnnotateElevations, _bAnnotateGrades, _bUseOriginalLeg, _TextNoteType, ref _ElevationText, ref _GradeText, false);
        }

        /// <summary>
        /// Creates overrides for the leg of the family instance
        /// </summary>
        /// <param name="_Document">The current document</param>
        /// <param name="_TransactionContainer">A managed transaction container</param>
        /// <param name="_CurrentFamilyInstanceComponentWrapper">The current proposed family instance component wrapper</param>
        /// <param name="_bAnnotateElevations">Annotate elevations</param>
        /// <param name="_bAnnotateGrades">Annotate grades</param>
        /// <param name="_bUseOriginalLeg">Use or original or proposed leg</param>        
        /// <param name="_TextNoteType">Text note type to use</param>
        /// <param name="_ElevationText">A set of text notes for elevations added</param>
        /// <param name="_GradeText">A set of text notes for grades added</param>
        /// <param name="_bCheckProjectSharedCoordinatesSetting">if set to <c>true</c> [_b check project shared coordinates setting].</param>
        public static void AnnotateGradeAndElevationOnLegList(Document _Document, TransactionContainer _TransactionContainer, FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper, bool _bAnnotateElevations, bool _bAnnotateGrades, bool _bUseOriginalLeg, TextNoteType _TextNoteType, ref ElementSet _ElevationText, ref ElementSet _GradeText, bool _bCheckProjectSharedCoordinatesSetting)
        {


            double dFontSize = 6d / 48d; // 1/8", Honestly, this needs to be a function of measurement (ft/m) and the current View's scale (1:50)
            Eps_Leg tmpLeg = null;

            // The original leg chain or the proposed one is chosen. If the chosen leg is null, the
            // method returns further down without creating any notes.
            if (_bUseOriginalLeg)
            {
                tmpLeg = _CurrentFamilyInstanceComponentWrapper.OriginalLeg;
            }
            else
            {
                tmpLeg = _CurrentFamilyInstanceComponentWrapper.ProposedLeg;
            }


            // Null sets are replaced with new empty ones, so the caller always gets sets back.
            // Sets that already exist are appended to, not cleared.
            if (_GradeText == null)
            {
                _GradeText = new ElementSet();
            }

            if (_ElevationText == null)
            {
                _ElevationText = new ElementSet();
            }

            int iAnnotateUsingSharedCoordinates = 0;
            bool bAnnotateUsingSharedCoordinates = false;

            // When _bCheckProjectSharedCoordinatesSetting is true and
            // AnnotateUsingSharedCoordinates can be read, that setting decides and
            // UseSharedElevation is not read. Otherwise UseSharedElevation decides. Any non-zero
            // stored integer means true.
            if ((_bCheckProjectSharedCoordinatesSetting && ApplicationUtility.Settings.eplSetE_GetSetting(_Document.PathName, "AnnotateUsingSharedCoordinates", ref iAnnotateUsingSharedCoordinates)) ||
                 ApplicationUtility.Settings.eplSetE_GetSetting(_Document.PathName, "UseSharedElevation", ref iAnnotateUsingSharedCoordinates))
            {
                bAnnotateUsingSharedCoordinates = Convert.ToBoolean(iAnnotateUsingSharedCoordinates);
            }


            // GetCoordinates
            double dBaseProjectElevation = 0d;
            // With shared coordinates on, the elevation of the active project location at the
            // internal origin is added to every z before it is formatted. For example, a location
            // elevation of 100 and a leg point at z 5 gives a label of 105. With the setting off,
            // the offset stays 0.
            if (bAnnotateUsingSharedCoordinates)
            {
                ProjectLocation projLocation = _Document.ActiveProjectLocation;

                XYZ basePoint = new XYZ();

                ProjectPosition position =
                    projLocation.GetProjectPosition(basePoint);

                dBaseProjectElevation = position.Elevation;
            }


            XYZ TextNoteDirection = new XYZ(1d, 0d, 0d);
            XYZ gradeTextNoteDirection = null;

            double dAngleBetweenTwoPoints = 0d;
            double dHorzDistBetweenTwoPoints = 0d;
            double dVerticalDistBetweenTwoPoints = 0d;
            double dGrade = 0d;

            String strText = String.Empty;

            TextNote textNote = null;

            List<TextNote> elevationTextNoteList = new List<TextNote>();
            List<TextNote> gradeTextNoteList = new List<TextNote>();

            Eps_Leg curLeg = null;
            Eps_Point epTmpPoint = new Eps_Point();

            // Elevations are formatted with the project's length format options and grades with
            // its slope format options. When the unit symbol can't be read, no symbol is used.
            FormatOptions fo = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
            UnitSymbolType ubtUnits;
            try
            {
                ubtUnits = fo.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                ubtUnits = UnitSymbolType.UST_NONE;
            }

            FormatOptions slopeFo = _Document.GetUnits().GetFormatOptions(UnitType.UT_Slope);
            UnitSymbolType sloveUbtUnits;
            try
            {
                sloveUbtUnits = slopeFo.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                sloveUbtUnits = UnitSymbolType.UST_NONE;
            }

            DecimalSymbol ds = _Document.GetUnits().DecimalSymbol;

            ElementSet gdoFamilyInstanceElementSet = _CurrentFamilyInstanceComponentWrapper.GetFamilyInstanceElementSet();
            // Returns when there are no family instances or no leg. This happens after the output
            // sets were created, so the caller receives empty sets rather than null.
            if (gdoFamilyInstanceElementSet == null || gdoFamilyInstanceElementSet.Size == 0 || tmpLeg == null)
            {
                return;
            }

            Parameter annotationParameter = null;

            #region FIND SOMETHING TO REPLACE _PlacementElement
            // The locate ID defaults to SoftTerrain. It is replaced by the first enum value whose
            // three-digit form matches the first instance's locate parameter, compared without
            // regard to case. For example, an enum value of 7 is compared as "007".
            FamilyInstance fi = _CurrentFamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
            if (fi != null)
            {

                // before trying to override the settings of the family instance, and to make it a legit
                // site component, we better make sure it has the right Locate Label
                IxnelixID lcIDToUse = IxnelixID.SoftTerrain;

                annotationParameter = fi.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);

                if (annotationParameter != null)
                {
                    foreach (Int32 iVal in Enum.GetValues(typeof(IxnelixID)))
                    {
                        // three digits
                        if (String.Compare(annotationParameter.AsString(), iVal.ToString("000"), true) == 0)
                        {
                            lcIDToUse = (IxnelixID)Enum.ToObject(typeof(IxnelixID), iVal);
                            break;
                        }
                    }
                }

                // if this fi has a vanilla symbol, go ahead and change it immediately
                if (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol == null)
                {
                    // A proposed type symbol is looked up only when none is set yet. The lookup
                    // may return null, and it may write a unique ID back onto the instance.
                    _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol = FindFamilyTypeSymbol(_Document, fi, lcIDToUse);
                }
            }

            #endregion

            // Each list gets exactly one entry per Line or Arc leg, in walk order: true with the
            // label point, or false with null. Index i is later paired with the i-th family
            // instance in the element set. The final end elevation is kept apart in
            // endElevationPnt so that the lists stay one entry per leg.
            List<Boolean> LengthLayoutTextNoteExists = new List<bool>();
            List<Boolean> GradeLayoutTextNoteExists = new List<bool>();

            bool bHasEndingElevation = false;
            List<XYZ> lengthElevationPts = new List<XYZ>();
            List<XYZ> gradeElevationPts = new List<XYZ>();
            XYZ endElevationPnt = null;

            // Every note is created with the document's default text note type and right
            // alignment. The caller's _TextNoteType, if given, is applied after all notes exist.
            ElementId curTextElementId = _Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);
            TextNoteOptions textNoteOptions = new TextNoteOptions();
            textNoteOptions.HorizontalAlignment = HorizontalTextAlignment.Right;
            textNoteOptions.TypeId = curTextElementId;

            string elevationString;

            curLeg = tmpLeg;
            // The walk follows Next until null. A leg that has neither a Line nor an Arc adds no
            // entry to the per-leg lists. TextNote.Create changes the document, so the caller must
            // already have a transaction open.
            while (curLeg != null)
            {
                if (!(curLeg.Line == null))
                {
                    if (_bAnnotateElevations)
                    {
                        // The start elevation is labelled at the start point's plan position in
                        // the active view. The text is the point's z plus the shared offset,
                        // formatted in length units.
                        RevitGeometry.Units_ConvertDoubleToString(curLeg.Line.StartPnt.z + dBaseProjectElevation, fo.DisplayUnits, fo.Accuracy, ubtUnits, _Document.GetUnits(), ref strText, false);

                        textNote = TextNote.Create(_Document, _Document.ActiveView.Id, curLeg.Line.StartPnt.XY, dFontSize, strText, textNoteOptions);

                        elevationTextNoteList.Add(textNote);
                        LengthLayoutTextNoteExists.Add(true);
                        lengthElevationPts.Add(curLeg.Line.StartPnt.XY);
                    }
                    else
                    {
                        LengthLayoutTextNoteExists.Add(false);
                        lengthElevationPts.Add(null);
                    }
                    if (_bAnnotateGrades)
                    {
                        // The grade is rise over horizontal run, and it is negative going
                        // downhill. For example, start z 10, end z 12 and a run of 40 gives 2 / 40
                        // = 0.05, which is then formatted with the slope units.
                        EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(curLeg.Line.StartPnt, curLeg.Line.EndPnt, ref dHorzDistBetweenTwoPoints);

                        // i.e. a measurement is negative if going down, positive if going up
                        dVerticalDistBetweenTwoPoints = curLeg.Line.EndPnt.z - curLeg.Line.StartPnt.z;

                        dGrade = dVerticalDistBetweenTwoPoints / dHorzDistBetweenTwoPoints;

                        RevitGeometry.Units_ConvertDoubleToString(dGrade, slopeFo.DisplayUnits, slopeFo.Accuracy, sloveUbtUnits, _Document.GetUnits(), ref strText, false);

                        EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(curLeg.Line.StartPnt, curLeg.Line.EndPnt, ref epTmpPoint);

                        gradeTextNoteDirection = new XYZ(curLeg.Line.StartPnt.x - curLeg.Line.EndPnt.x,
                            curLeg.Line.StartPnt.y - curLeg.Line.EndPnt.y,
                            GetPlane(_Document.ActiveView.SketchPlane).Origin.Z);

                        // If the horizontal direction falls in (π/2, 3π/2], the text gets a
                        // leading "< ", and otherwise a trailing " >". For example, an angle of
                        // 2.0 gives "< 0.05", while 0.5 gives "0.05 >".
                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(curLeg.Line.StartPnt, curLeg.Line.EndPnt, ref dAngleBetweenTwoPoints);

                        if (dAngleBetweenTwoPoints > (Math.PI / 2) && dAngleBetweenTwoPoints <= ((3 * Math.PI) / 2))
                        {
                            strText = "< " + strText;
                        }
                        else
                        {
                            strText += " >";
                        }

                        textNote = TextNote.Create(_Document, _Document.ActiveView.Id, epTmpPoint.XY, dFontSize, strText, textNoteOptions);

                        gradeTextNoteList.Add(textNote);

                        GradeLayoutTextNoteExists.Add(true);
                        gradeElevationPts.Add(epTmpPoint.XY);
                    }
                    else
                    {
                        GradeLayoutTextNoteExists.Add(false);
                        gradeElevationPts.Add(null);
                    }

                    // Only the last leg also labels its end point. This lets a chain of n legs get
                    // n + 1 elevation notes without a shared point being labelled twice.
                    if (curLeg.Next == null)
                    {
                        if (_bAnnotateElevations)
                        {
                            RevitGeometry.Units_ConvertDoubleToString(curLeg.Line.EndPnt.z + dBaseProjectElevation, fo.DisplayUnits, fo.Accuracy, ubtUnits, _Document.GetUnits(), ref strText, false);

                            textNote = TextNote.Create(_Document, _Document.ActiveView.Id, curLeg.Line.EndPnt.XY, dFontSize, strText, textNoteOptions);

                            elevationTextNoteList.Add(textNote);
                            bHasEndingElevation = true;
                            endElevationPnt = curLeg.Line.EndPnt.XY;
                        }
                        else
                        {
                            bHasEndingElevation = false;
                            endElevationPnt = null;
                        }
                    }

                }
                else if (!(curLeg.Arc == null))
                {
                    if (_bAnnotateElevations)
                    {
                        RevitGeometry.Units_ConvertDoubleToString(curLeg.Arc.StartPnt.z + dBaseProjectElevation, fo.DisplayUnits, fo.Accuracy, ubtUnits, _Document.GetUnits(), ref strText, false);

                        textNote = TextNote.Create(_Document, _Document.ActiveView.Id, curLeg.Arc.StartPnt.XY, dFontSize, strText, textNoteOptions);

                        elevationTextNoteList.Add(textNote);
                        LengthLayoutTextNoteExists.Add(true);
                        lengthElevationPts.Add(curLeg.Arc.StartPnt.XY);
                    }
                    else
                    {
                        LengthLayoutTextNoteExists.Add(false);
                        lengthElevationPts.Add(null);
                    }

                    if (_bAnnotateGrades)
                    {
                        // For an arc, the run is the arc length from its radius and delta, so the
                        // grade is measured along the curve. The label goes at the station halfway
                        // along that length, with zero offset.
                        dHorzDistBetweenTwoPoints = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(curLeg.Arc.Radius, curLeg.Arc.Delta);

                        // i.e. a measurement is negative if going down, positive if going up
                        dVerticalDistBetweenTwoPoints = curLeg.Arc.EndPnt.z - curLeg.Arc.StartPnt.z;

                        dGrade = dVerticalDistBetweenTwoPoints / dHorzDistBetweenTwoPoints;

                        RevitGeometry.Units_ConvertDoubleToString(dGrade, slopeFo.DisplayUnits, slopeFo.Accuracy, sloveUbtUnits, _Document.GetUnits(), ref strText, false);

                        EPShared.eplGeoE_FindStaOffPointAlongArc(curLeg.Arc, dHorzDistBetweenTwoPoints / 2d, 0d, ref epTmpPoint);

                        gradeTextNoteDirection = new XYZ(curLeg.Arc.StartPnt.x - curLeg.Arc.EndPnt.x,
                            curLeg.Arc.StartPnt.y - curLeg.Arc.EndPnt.y,
                            GetPlane(_Document.ActiveView.SketchPlane).Origin.Z);

                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(curLeg.Arc.StartPnt, curLeg.Arc.EndPnt, ref dAngleBetweenTwoPoints);

                        if (dAngleBetweenTwoPoints > (Math.PI / 2) && dAngleBetweenTwoPoints <= ((3 * Math.PI) / 2))
                        {
                            strText = "< " + strText;
                        }
                        else
                        {
                            strText += " >";
                        }

                        textNote = TextNote.Create(_Document, _Document.ActiveView.Id, epTmpPoint.XY, dFontSize, strText, textNoteOptions);

                        gradeTextNoteList.Add(textNote);

                        GradeLayoutTextNoteExists.Add(true);
                        gradeElevationPts.Add(epTmpPoint.XY);
                    }
                    else
                    {
                        GradeLayoutTextNoteExists.Add(false);
                        gradeElevationPts.Add(null);
                    }

                    if (curLeg.Next == null)
                    {
                        if (_bAnnotateElevations)
                        {
                            RevitGeometry.Units_ConvertDoubleToString(curLeg.Arc.EndPnt.z + dBaseProjectElevation, fo.DisplayUnits, fo.Accuracy, ubtUnits, _Document.GetUnits(), ref strText, false);

                            textNote = TextNote.Create(_Document, _Document.ActiveView.Id, curLeg.Arc.EndPnt.XY, dFontSize, strText, textNoteOptions);

                            elevationTextNoteList.Add(textNote);
                            bHasEndingElevation = true;
                            endElevationPnt = curLeg.Arc.EndPnt.XY;
                        }
                        else
                        {
                            bHasEndingElevation = false;
                            endElevationPnt = null;
                        }
                    }

                }

                curLeg = curLeg.Next;
            }

            // Each instance that has these parameters gets them set to 1 or 0 from the annotate
            // flags, whether or not any notes were created.
            foreach (Element eElement in gdoFamilyInstanceElementSet)
            {
                annotationParameter = eElement.LookupParameter(RevitParameters.SiteComponentHasElevationAnnotationParameter);

                if (annotationParameter != null)
                {
                    int iTmp = _bAnnotateElevations ? 1 : 0;

                    annotationParameter.Set(iTmp);
                }

                annotationParameter = eElement.LookupParameter(RevitParameters.SiteComponentHasGradeAnnotationParameter);

                if (annotationParameter != null)
                {
                    int iTmp = _bAnnotateGrades ? 1 : 0;

                    annotationParameter.Set(iTmp);
                }
            }

            // The new notes are copied into the caller's sets. The grade notes are added after the
            // elevation notes.
            if (elevationTextNoteList.Count > 0)
            {
                _TransactionContainer.BeginTransaction();
                foreach (TextNote tnElement in elevationTextNoteList)
                {
                    _ElevationText.Insert(tnElement);
                }
                _TransactionContainer.EndTransaction();
            }

            if (gradeTextNoteList.Count > 0)
            {
                _TransactionContainer.BeginTransaction();
                foreach (TextNote tnElement in gradeTextNoteList)
                {
                    _GradeText.Insert(tnElement);
                }
                _TransactionContainer.EndTransaction();
            }


            Int32 iCount = 0;
            Eps_Point curPoint = null;

            // Every note in _ElevationText is checked, including any that were already there
            // before this call. A note whose position equals the i-th leg's start point writes its
            // UniqueId into the i-th instance's begin elevation parameter. The bounds checks skip
            // instances that have no matching per-leg entry when the instance and leg counts
            // differ.
            foreach (Element eIter in _ElevationText)
            {
                TextNote curTextNote = eIter as TextNote;
                if (curTextNote != null)
                {
                    if (_TextNoteType != null)
                    {
                        // A non-null _TextNoteType is applied to every text note in the set,
                        // including notes that were there before this call.
                        curTextNote.TextNoteType = _TextNoteType;
                    }
                    curPoint = new Eps_Point(curTextNote.Coord);

                    iCount = 0;
                    foreach (Element eIterTwo in gdoFamilyInstanceElementSet)
                    {
                        if (LengthLayoutTextNoteExists.Count > 0 && lengthElevationPts.Count > 0 && iCount < LengthLayoutTextNoteExists.Count && iCount < lengthElevationPts.Count && LengthLayoutTextNoteExists[iCount])
                        {
                            Eps_Point tmpPoint = new Eps_Point(lengthElevationPts[iCount]);
                            if (tmpPoint.IsEqual(curPoint))
                            {
                                annotationParameter = eIterTwo.LookupParameter(RevitParameters.SiteComponentAnnotationBeginElevationIDParameter);
                                if (annotationParameter != null)
                                {
                                    annotationParameter.Set(eIter.UniqueId);
                                }
                            }
                        }

                        // When the leg chain is not closed, the last instance in the set can also
                        // receive the UniqueId of the note that sits on the end elevation point.
                        // For a closed chain, no end elevation ID is written.
                        if (!(tmpLeg.IsLegClosed()))
                        {
                            if (iCount == (gdoFamilyInstanceElementSet.Size - 1))
                            {
                                // Last
                                if (bHasEndingElevation && endElevationPnt != null)
                                {
                                    Eps_Point tmpPoint = new Eps_Point(endElevationPnt);
                                    if (tmpPoint.IsEqual(curPoint))
                                    {
                                        annotationParameter = eIterTwo.LookupParameter(RevitParameters.SiteComponentAnnotationEndElevationIDParameter);
                                        if (annotationParameter != null)
                                        {
                                            annotationParameter.Set(eIter.UniqueId);
                                        }
                                    }
                                }
                            }
                        }

                        iCount++;
                    }
                }
            }

            // Grade notes are linked in the same way. A note at the i-th leg's midpoint writes its
            // UniqueId into the i-th instance's grade ID parameter.
            foreach (Element eIter in _GradeText)
            {
                TextNote curTextNote = eIter as TextNote;
                if (curTextNote != null)
                {
                    if (_TextNoteType != null)
                    {
                        curTextNote.TextNoteType = _TextNoteType;
                    }

                    curPoint = new Eps_Point(curTextNote.Coord);

                    iCount = 0;
                    foreach (Element eIterTwo in gdoFamilyInstanceElementSet)
                    {
                        if (GradeLayoutTextNoteExists.Count > 0 && gradeElevationPts.Count > 0 && iCount < GradeLayoutTextNoteExists.Count && iCount < gradeElevationPts.Count && GradeLayoutTextNoteExists[iCount])
                        {
                            Eps_Point tmpPoint = new Eps_Point(gradeElevationPts[iCount]);
                            if (tmpPoint.IsEqual(curPoint))
                            {
                                annotationParameter = eIterTwo.LookupParameter(RevitParameters.SiteComponentAnnotationGradeIDParameter);
                                if (annotationParameter != null)
                                {
                                    annotationParameter.Set(eIter.UniqueId);
                                }
                            }
                        }

                        iCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the family type symbol.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_PlacementInstance">The placement instance.</param>
        /// <param name="_LocateType">Type of the locate.</param>
        /// <returns></returns>
        public static FamilySymbol FindFamilyTypeSymbol(Autodesk.Revit.DB.Document _Document, FamilyInstance _PlacementInstance, IxnelixID _LocateType)
        {
            // Uses a throwaway flag, for callers that don't need to know whether any symbol with
            // the locate ID exists.
            bool bFamilySymbolTemp = false;
            return FindFamilyTypeSymbol(_Document, _PlacementInstance, _LocateType, ref bFamilySymbolTemp);
        }

        /// <summary>
        /// Finds the family type symbol.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_PlacementInstance">The placement instance.</param>
        /// <param name="_LocateType">Type of the locate.</param>
        /// <param name="_bFamilySymbolPresent">boolean switch to track if the requested family symbol was even present in the document.</param>
        /// <returns></returns>
        public static FamilySymbol FindFamilyTypeSymbol(
            Autodesk.Revit.DB.Document _Document,
            FamilyInstance _PlacementInstance,
            IxnelixID _LocateType,
            ref bool _bFamilySymbolPresent
            )
        {
            // All three identifiers start empty, and each stays empty when the placement instance
            // lacks that parameter. The presence flag is reset here, so it reflects only this
            // search.
            _bFamilySymbolPresent = false;
            String strSymbolIDByUniqueID = string.Empty;
            String strSymbolIDBySymbolName = string.Empty;
            String strSymbolIDByFamilyName = string.Empty;

            Parameter symbolIDParameter = _PlacementInstance.LookupParameter(RevitParameters.SymbolIDGenericFamilyParameter);
            if (symbolIDParameter != null)
            {
                strSymbolIDByUniqueID = symbolIDParameter.AsString();
            }

            Parameter annotationParameter = _PlacementInstance.LookupParameter(RevitParameters.FamilySymbolNameFamilyParameter);
            if (annotationParameter != null)
            {
                strSymbolIDBySymbolName = annotationParameter.AsString();
            }

            annotationParameter = _PlacementInstance.LookupParameter(RevitParameters.FamilyNameFamilyParameter);
            if (annotationParameter != null)
            {
                strSymbolIDByFamilyName = annotationParameter.AsString();
            }

            // will fail if not anything site related
            const Autodesk.Revit.DB.BuiltInCategory kiSiteCategoryId = BuiltInCategory.OST_Site;

            #region find family type symbol
            Parameter curLanddCadId = null;

            FamilySymbol curFamilySymbol = null;
            List<Element> fsColl;
            FamilySymbol fsElevationToReturn = null;

            // Only family symbols in the site category with a non-null category and family are
            // considered.
            FilteredElementCollector collector = new FilteredElementCollector(_Document);
            collector.OfClass(typeof(FamilySymbol));
            // This will filter it for Site related objects
            collector.OfCategory(kiSiteCategoryId);
            IEnumerable<Element> fsi = collector.Where(fs => fs.Category != null && fs is FamilySymbol && (((FamilySymbol)fs).Family is Family));
            fsColl = fsi.ToList<Element>();

            curFamilySymbol = null;

            // A symbol is a candidate when its ID parameter equals the locate ID as three digits,
            // compared without regard to case. Finding one sets the presence flag even if nothing
            // else matches. A unique-ID match returns at once. A match on both symbol and family
            // name, ignoring case, is only remembered. The last such match wins, and the search
            // continues in case a later symbol matches by unique ID.
            foreach (Element eIter in fsColl)
            {
                curFamilySymbol = eIter as FamilySymbol;
                if (curFamilySymbol != null && curFamilySymbol.Category != null && curFamilySymbol.Family != null)
                {
                    curLanddCadId = curFamilySymbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                    if (curLanddCadId != null)
                    {
                        // matching ids?
                        if (String.Compare(curLanddCadId.AsString(), ((int)_LocateType).ToString("000"), true) == 0)
                        {
                            _bFamilySymbolPresent = true;

                            // should only be one family symbol for a Family Type (identified by the same Locate ID)
                            // match to the symbol unique ID
                            if (String.Compare(strSymbolIDByUniqueID, curFamilySymbol.UniqueId, true) == 0)
                            {
                                return curFamilySymbol;
                            }

                            // match by name
                            if (String.Compare(strSymbolIDBySymbolName, curFamilySymbol.Name, true) == 0 &&
                                String.Compare(strSymbolIDByFamilyName, curFamilySymbol.Family.Name, true) == 0)
                            {
                                fsElevationToReturn = curFamilySymbol;
                            }
                        }
                    }
                }
            }

            // if we matched by name, make sure to change the underlying UniqueId for future iteration
            if (fsElevationToReturn != null && symbolIDParameter != null)
            {
                // The instance's symbol ID parameter is updated so the next search hits the
                // unique-ID match directly. Parameter.Set changes the model, so the caller needs
                // an open transaction.
                symbolIDParameter.Set(fsElevationToReturn.UniqueId);
            }

            // Null when no candidate matched by unique ID or by both names.
            return fsElevationToReturn;
            #endregion

        }

        /// <summary>
        /// Finds the mass template file name.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_CurID">The current ID.</param>
        /// <param name="_strTemplateFileName">Name of the _STR template file.</param>
        /// <param name="_strAdditionalTemplateFileName">Name of the _STR additional template file.</param>
        /// <returns></returns>
        public static bool FindMassTemplateFileName(Autodesk.Revit.DB.Document _Document, IxnelixID _CurID, ref string _strTemplateFileName, ref string _strAdditionalTemplateFileName)
        {
            // Same lookup with the warning switched on.
            return FindMassTemplateFileName(_Document, _CurID, ref _strTemplateFileName, ref _strAdditionalTemplateFileName, true);
        }

        /// <summary>
        /// Finds the mass template file name.
        /// </summary>
        /// <param name="_Document">The document.</param>
        /// <param name="_CurID">The current ID.</param>
        /// <param name="_strTemplateFileName">Name of the _STR template file.</param>
        /// <returns></returns>
        public static bool FindMassTemplateFileName(Autodesk.Revit.DB.Document _Document,
            IxnelixID _CurID,
            ref string _strTemplateFileName,
            bool _bIssueWarning)
        {
            // Same lookup. The additional template file name is discarded.
            string strTmp = String.Empty;
            return FindMassTemplateFileName(_Document, _CurID, ref _strTemplateFileName, ref strTmp, _bIssueWarning);
        }
    }
}
