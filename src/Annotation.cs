/*
 * Finds the generic-model site component instances that sit on alignment lines, groups them by
 * chain ID, asks the user for annotation options, then annotates grades and elevations along the
 * alignment lines the user picks. The constructor does all the collecting through InitializeData,
 * filling m_AllSiteComponentList with one group per chain ID and m_LineElementSet with the visible
 * lines that host no component. Run then goes through one transaction: DisplayUI shows
 * AnnotateForm, which reads Document and TextTypeList from this object; PromptPick hides the
 * non-component lines, shows the component lines and takes the pick; and the view is restored
 * before the commit. DisplayUI must run before PickSiteAlignmentElement, which reads its options
 * from m_DisplayForm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Annotation class
    /// </summary>
    public class Annotation
    {
        /// <summary>
        /// Document that every query, view change and deletion in this class works on.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Run starts it once and ends with either Commit or Rollback, and the other methods
        /// bracket each view change or deletion with BeginTransaction and EndTransaction on the
        /// same container, so a Rollback in Run also undoes the hides and unhides.
        /// </summary>
        private TransactionContainer m_TransactionContainer;        // Transaction for Revit process
        /// <summary>
        /// One wrapper per distinct chain ID, each holding the line and instance pairs that share
        /// that chain ID. It stays empty when either surface is missing.
        /// </summary>
        private List<FamilyInstanceComponentWrapper> m_AllSiteComponentList;    // Site component to process
        private FamilyInstance m_TopoPlacementFamilyInstance;                       // Keep the exiting elevation points
        /// <summary>
        /// Lines that no component claimed and that were visible in the active view when the data
        /// was collected. PromptPick hides them while the user picks, and Run shows them again
        /// before the commit.
        /// </summary>
        private ElementSet m_LineElementSet;                                 // Keep the Site compondent host
        /// <summary>
        /// Set by DisplayUI and later read by PickSiteAlignmentElement for the elevation, grade and
        /// text type choices.
        /// </summary>
        private AnnotateForm m_DisplayForm;                                 // Input dialog instance

        /// <summary>
        /// Both surfaces must be found; if either is null, InitializeData stops early and Run shows
        /// a warning instead of the dialog.
        /// </summary>
        private TopographySurfaceContainer m_BaseSurface; // container for surface containing original points
        /// <summary>
        /// Used as the surface for the proposed leg of any group that has no parking lot surface of
        /// its own.
        /// </summary>
        private TopographySurfaceContainer m_ProposedSurface; // container for surface containing proposed points

        /// <summary>
        /// constructor
        /// </summary>
        public Annotation(Document _CurDocument)
        {
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_AllSiteComponentList = new List<FamilyInstanceComponentWrapper>();
            m_LineElementSet = new ElementSet();

            m_TopoPlacementFamilyInstance = null;
            m_DisplayForm = null;

            m_BaseSurface = null;
            m_ProposedSurface = null;

            // Runs in the constructor, so the dialog and Run always see lists that are already
            // filled, or empty when the surfaces were not found.
            InitializeData();
        }

        /// <summary>
        /// Initialize the required data for the sample.
        /// </summary>
        private void InitializeData()
        {
            // Get Site compondent list from the document.
            FamilyInstance findFamilyInstance = null;

            // Find the Base Ixnelix surface
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(
                                                            m_Document,
                                                            ref m_BaseSurface,
                                                            ref findFamilyInstance,
                                                            ref m_ProposedSurface,
                                                            ref m_TopoPlacementFamilyInstance);

            // Verify Base ixnelix exists
            if (m_BaseSurface == null || m_ProposedSurface == null)
                return;

            List<Element> siteComponentCollection = null;
            findFamilyInstance = null;
            Parameter ixnelixIDParameter = null;
            Parameter locateTypeParameter = null;

            // filter the elements
            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            // Only FamilyInstance elements in the generic model category pass this collector, and
            // the query below narrows them further.
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            // This query keeps only generic model family instances whose type ID equals the three-digit
            // site component placement code and that carry the locate type and unique ID
            // parameters. The loop below checks the same conditions again and also needs a
            // non-empty chain ID.
            IEnumerable<Element> filteredFamilyInstance = from CurrentElement in collector
                                                          where (findFamilyInstance = CurrentElement as FamilyInstance) != null &&
                                                                (ixnelixIDParameter = findFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null &&
                                                                (string.Compare(ixnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0) &&
                                                                (locateTypeParameter = findFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter)) != null &&
                                                                CurrentElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null
                                                          select CurrentElement;

            // convert to list for faster access during iteration
            siteComponentCollection = filteredFamilyInstance.ToList<Element>();

            // A new collector is needed because filters on a FilteredElementCollector add up, so
            // the first one cannot be re-filtered to curve elements.
            collector = new FilteredElementCollector(m_Document);

            // Find all site alignment line elements in the project.
            IList<Element> siteAlignmentLineCollection = collector.OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines).ToElements();

            // matchFound stays true only until the matching branch below resets it, so each
            // component starts its group search with false.
            Parameter sourceIDParameter = null;
            Parameter chainIDParameter = null;
            bool matchFound = false;

            // Iterate through all the site component then find the correspond Alignment curve based on UniqueID.
            foreach (Element SiteElement in siteComponentCollection)
            {
                FamilyInstance siteFamilyInstance = SiteElement as FamilyInstance;

                // Components without a category, or elements that are not family instances, are
                // skipped.
                if (siteFamilyInstance != null && siteFamilyInstance.Category != null)
                {
                    // site component family instance?
                    if (siteFamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                    {
                        // Get the ixnelixID.
                        ixnelixIDParameter = siteFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                        if (ixnelixIDParameter != null)
                        {
                            // get the locate type
                            locateTypeParameter = siteFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);

                            if (locateTypeParameter != null)
                            {
                                // Have to check validity of the family instance. Only "Site Component (200))" is considered to process.
                                if (string.Compare(ixnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0)
                                {
                                    // Copy alignment uniqueID
                                    sourceIDParameter = siteFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);

                                    if (sourceIDParameter != null)
                                    {
                                        chainIDParameter = siteFamilyInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);

                                        // A component with no chain ID, or an empty one, is never
                                        // grouped and its line stays in the unclaimed list.
                                        if (chainIDParameter != null && chainIDParameter.AsString() != string.Empty)
                                        {
                                            // Linear scan for the line whose UniqueId equals the
                                            // component's stored source ID, compared without
                                            // regard to case.
                                            for (int i = 0; i < siteAlignmentLineCollection.Count; i++)
                                            {
                                                Element CurrentElement = siteAlignmentLineCollection[i];
                                                if (CurrentElement != null && CurrentElement.Category != null)
                                                {
                                                    // verify the parameters exist and then determine if we are looking at curve element
                                                    if (CurrentElement.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Lines) &&
                                                        string.Compare(sourceIDParameter.AsString(), CurrentElement.UniqueId, true) == 0)
                                                    {
                                                        // Looks for a group that already has this chain ID,
                                                        // compared without regard to case; if one is found,
                                                        // the line and instance pair joins it instead of
                                                        // starting a new group.
                                                        for (int j = 0; j < m_AllSiteComponentList.Count; j++)
                                                        {
                                                            if (string.Compare(chainIDParameter.AsString(), m_AllSiteComponentList[j].ChainID, true) == 0)
                                                            {
                                                                matchFound = true;
                                                                m_AllSiteComponentList[j].FamilyContainerList.Add(new FamilyInstanceComponentContainer(CurrentElement, siteFamilyInstance));
                                                                break;
                                                            }
                                                        }

                                                        // First component with this chain ID: a new group is
                                                        // built and given the draw order parameter value, or
                                                        // 0 when the instance has no such parameter.
                                                        if (matchFound == false)
                                                        {
                                                            List<FamilyInstanceComponentContainer> elementList = new List<FamilyInstanceComponentContainer>();
                                                            elementList.Add(new FamilyInstanceComponentContainer(CurrentElement, siteFamilyInstance));
                                                            int drawIndex = 0;

                                                            Parameter drawIndexParameter = SiteElement.LookupParameter(RevitParameters.TopoDrawOrderFamilyParameter);
                                                            if (drawIndexParameter != null)
                                                            {
                                                                drawIndex = drawIndexParameter.AsInteger();
                                                            }
                                                            elementList = new List<FamilyInstanceComponentContainer>();
                                                            elementList.Add(new FamilyInstanceComponentContainer(CurrentElement, siteFamilyInstance));
                                                            // The group takes the chain ID, its first line and
                                                            // instance pair, and the draw index read above.
                                                            m_AllSiteComponentList.Add(new FamilyInstanceComponentWrapper(chainIDParameter.AsString(), elementList, drawIndex));
                                                        }
                                                        else
                                                        {
                                                            matchFound = false;
                                                        }
                                                        // The matched line is removed so later components
                                                        // scan fewer lines and so whatever is left at the
                                                        // end is the set of lines that host no component.
                                                        // The inner loop must break right after, because the
                                                        // removal shifts the indexes.
                                                        siteAlignmentLineCollection.RemoveAt(i);
                                                        break;
                                                    }
                                                }
                                            }

                                            // Once every line has been claimed, no later component
                                            // can find its line, so the scan of components stops.
                                            if (siteAlignmentLineCollection.Count == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Find all site alignment line elements in the project.
            for (int j = 0; j < siteAlignmentLineCollection.Count; j++)
            {
                Element CurrentElement = siteAlignmentLineCollection[j];
                if (CurrentElement != null && CurrentElement.Category != null)
                {
                    // verify the parameters exist and then determine if we are looking at curve element
                    if (CurrentElement.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Lines) &&
                        !CurrentElement.IsHidden(m_Document.ActiveView))
                    {
                        // Lines hidden in the active view are left out, so the unhide in Run
                        // restores only the lines that PromptPick itself hid.
                        m_LineElementSet.Insert(CurrentElement);
                    }
                }
            }
        }

        /// <summary>
        /// main process function
        /// </summary>
        public void Run()
        {
            // The single outer transaction spans the whole command, so choosing Cancel or failing
            // a pick undoes every hide, unhide and annotation made within it.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("AnnotateSiteComponentTransaction"));

            // verify input surface
            if (m_BaseSurface == null || m_ProposedSurface == null)
            {
                // It is needed to try to remove the site components defined with error.
                if (RevitUtility.RemoveAllSiteComponents(m_Document, m_TransactionContainer))
                {
                    // With a surface missing, the removal of site components is committed only if
                    // it reports success; otherwise it is rolled back, and in both cases the
                    // warning follows and nothing else runs.
                    m_TransactionContainer.Commit();
                }
                else
                {
                    m_TransactionContainer.Rollback();
                }
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoToposurfaceCanBeModifiedMessage"),
                                EPShared.LocalRM.GetString("Warning"),
                                MessageBoxIcon.Warning);
                return;
            }

            // The pick step runs only when the dialog returns OK, and the OK handler refuses to
            // close unless elevations, grades or both are checked.
            if (DisplayUI())
            {
                if (PromptPick())
                {
                    // Shows again the unclaimed lines that PromptPick hid, then hides the
                    // component lines that DisplaySiteAlignmentLines showed, so the view is back
                    // to its earlier state before the commit.
                    if (m_LineElementSet != null && m_LineElementSet.Size > 0 )
                        m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                    HideSiteAlignmentLines();
                    m_TransactionContainer.Commit();
                }
                else
                {
                    // PromptPick returned false because there were no components or the pick
                    // failed, so its hides and unhides are undone.
                    m_TransactionContainer.Rollback();
                }
            }
            else
            {
                m_TransactionContainer.Rollback();
            }
        }


        /// <summary>
        /// Displays the input dialog.
        /// </summary>
        /// <returns></returns>
        private bool DisplayUI()
        {
            bool ret = false;

            // The form receives this object so it can read Document.PathName for its per-document
            // settings and TextTypeList for its combo box.
            using (AnnotateForm dlg = new AnnotateForm(this))
            {
                m_DisplayForm = dlg;
                // Show the Dialog
                if (m_DisplayForm.ShowDialog() == DialogResult.OK)
                {
                    // Any result other than OK, including closing the window, leaves ret false and
                    // makes Run roll back.
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Prompt user.
        /// </summary>
        /// <returns>false if have to rollback</returns>
        private bool PromptPick()
        {
            // Hide the design elements from the view.
            if (m_LineElementSet != null && m_LineElementSet.Size > 0)
            {
                // Hides the lines that host no component, so only the component lines shown below
                // are left to pick from.
                m_TransactionContainer.BeginTransaction();
                m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                m_TransactionContainer.EndTransaction();
            }

            // Verify the List having elements
            if (m_AllSiteComponentList != null && m_AllSiteComponentList.Count > 0)
            {
                // Shows each group's original line elements in the active view.
                DisplaySiteAlignmentLines();

                // Regenerates the document so the view changes are current before the user is
                // asked to pick.
                m_Document.Regenerate();

                // Let operator to pick the site alignment alignment line
                if (!PickSiteAlignmentElement())
                    return false;

                m_Document.Regenerate();
            }
            else
            {
                // No grouped components were found, so the user is told to run the locate command
                // first, and false makes Run roll back.
                RevitMessageBox.Show(EPShared.LocalRM.GetString("RunLocateSiteComponentsMessage"),
                                    EPShared.LocalRM.GetString("Warning"),
                                    MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Display undelying Site alignment elements.
        /// </summary>
        private void DisplaySiteAlignmentLines()
        {
            if (m_AllSiteComponentList != null)
            {
                // Each group's unhide is wrapped in its own BeginTransaction and EndTransaction
                // pair.
                for (int i = 0; i < m_AllSiteComponentList.Count; i++)
                {
                    // Call the unhide 
                    m_TransactionContainer.BeginTransaction();
                    m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(m_AllSiteComponentList[i].GetOriginalElementSet()));
                    m_TransactionContainer.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Hide the underlying site alignment lines from the active view
        /// </summary>
        private void HideSiteAlignmentLines()
        {
            // Verify the list having elements
            if (m_AllSiteComponentList != null)
            {
                // Mirror of DisplaySiteAlignmentLines: the same line elements of each group are
                // hidden again, one bracketed change per group.
                for (int i = 0; i < m_AllSiteComponentList.Count; i++)
                {
                    // Call the Hide of the view
                    m_TransactionContainer.BeginTransaction();
                    m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(m_AllSiteComponentList[i].GetOriginalElementSet()));
                    m_TransactionContainer.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Prompt and Get point from the user then place it to the site.
        /// </summary>
        private bool PickSiteAlignmentElement()
        {
            ElementSet findFamilyInstances = null;
            bool foundMatchingSite = false;

            // Prompt user to pick the elements
            ElementSet pickElementSet = null;
            string msg = EPShared.LocalRM.GetString("PickObjectMessage");
            // If the pick fails, every group's proposed elements are deleted before returning
            // false. Passing string.Empty matches no group, because grouped chain IDs are never
            // empty.
            if (!RevitUtility.GetElementsFromProject(m_Document,
                                                        msg,
                                                        ref pickElementSet))
            {
                RemoveSiteAlignmentLines(string.Empty);
                return false;
            }

            // Iterate through every pick
            foreach (Element CurrentElement in pickElementSet)
            {
                // Check with all site alignments
                for (int i = 0; i < m_AllSiteComponentList.Count; i++)
                {
                    // find this site alignment?
                    if (m_AllSiteComponentList[i].IndexOfOriginalElementID(CurrentElement.Id) >= 0)
                    {
                        foundMatchingSite = true;

                        TopographySurfaceContainer parkingLotSurface = null;

                        // Starts as soft terrain and changes only when an instance's locate type
                        // text matches an IxnelixID value.
                        IxnelixID foundModelID = IxnelixID.SoftTerrain; // default is soft terrain

                        findFamilyInstances = m_AllSiteComponentList[i].GetFamilyInstanceElementSet();
                        if (findFamilyInstances != null && findFamilyInstances.Size > 0)
                        {
                            string parkingLotID = string.Empty;

                            foreach (Element currentFamilyInstance in findFamilyInstances)
                            {
                                Parameter parameter = currentFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);

                                if (parameter != null)
                                {
                                    // Each enum value is formatted to three digits before the
                                    // case-insensitive compare, so an enum value of 7 matches the
                                    // stored text "007".
                                    foreach (Int32 enumName in Enum.GetValues(typeof(IxnelixID)))
                                    {
                                        if (string.Compare(parameter.AsString(), enumName.ToString("000"), true) == 0)
                                        {
                                            foundModelID = (IxnelixID)Enum.ToObject(typeof(IxnelixID), enumName);
                                            break;
                                        }
                                    }
                                }

                                // we are just concerned now with parking lots
                                if (foundModelID != IxnelixID.ParkingLot)
                                    break;

                                // Within a parking lot group, the first instance that has a
                                // parking lot surface ID supplies it.
                                parameter = currentFamilyInstance.LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                                if (parameter != null)
                                {
                                    parkingLotID = parameter.AsString();
                                    break;
                                }
                            }
                            TopographySurface parkingLotSur = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, parkingLotID);
                            if (parkingLotSur != null)
                            {
                                // The parking lot toposurface found by that ID is wrapped so that
                                // the proposed leg can be built on it.
                                parkingLotSurface = new TopographySurfaceContainer(m_Document.Application, parkingLotSur, true);
                            }
                        }
				        // Stores the parking lot surface, or null, on the group before the
				        // fallback below replaces the local variable.
				        m_AllSiteComponentList[i].ParkingLotTopographySurface = parkingLotSurface;

				        if (parkingLotSurface == null)
				        {
					        // With no parking lot surface, the proposed leg is built on the
					        // proposed surface instead.
					        parkingLotSurface = m_ProposedSurface;
				        }

                        m_AllSiteComponentList[i].CreateProposedLeg(parkingLotSurface);
                        // When no proposed leg could be created, the group loop ends for this pick
                        // without annotating, and the next pick is processed.
                        if (m_AllSiteComponentList[i].ProposedLeg == null)
                        {
                            break;
                        }

                        ElementSet annotateEleSet = new ElementSet();
                        ElementSet annotPntEleSet = new ElementSet();
                        // Annotates the group's proposed leg using the dialog's elevation, grade
                        // and text type choices. The perpendicular option is always passed as
                        // false here.
                        RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document,
                                                            m_TransactionContainer,
                                                            m_AllSiteComponentList[i],
                                                            m_DisplayForm.AnnotateElevations,
                                                            m_DisplayForm.AnnotateGrades,
                                                            false, // don't show perpendicular flag
                                                            m_DisplayForm.TextNoteType,
                                                            ref annotateEleSet,
                                                            ref annotPntEleSet,
                                                            true);
                        // Only one group is processed for each picked element.
                        break;
                    }
                }
                // processed, found distinct site ? If no matching site found, break
                if (!foundMatchingSite)
                {
                    // No group has matched any pick so far: the error is shown, all proposed
                    // elements are removed, and false makes Run roll back.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NotSiteComponentHostLineMessage"),
                                                    EPShared.LocalRM.GetString("Error"),
                                                    MessageBoxIcon.Error);
                    RemoveSiteAlignmentLines(string.Empty);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Nulling the proposed curve and the site alignment except the specified site ID.
        /// </summary>
        private void RemoveSiteAlignmentLines(string _strIgnoreSiteID)
        {
            // validate the site alignment list
            if (m_AllSiteComponentList != null)
            {
                // For each group whose chain ID differs from the given ID, compared without regard
                // to case, and that still has a proposed leg and element set, the proposed
                // elements are deleted. Both fields are then set to null so that a repeated call
                // does not try to delete them again.
                for (int i = 0; i < m_AllSiteComponentList.Count; i++)
                {
                    // didn't find this, so remove the proposed
                    if (string.Compare(m_AllSiteComponentList[i].ChainID, _strIgnoreSiteID, true) != 0 &&
                        m_AllSiteComponentList[i].ProposedLeg != null &&
                        m_AllSiteComponentList[i].ProposedElementSet != null)
                    {
                        m_TransactionContainer.BeginTransaction();
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AllSiteComponentList[i].ProposedElementSet));
                        m_TransactionContainer.EndTransaction();

                        m_AllSiteComponentList[i].ProposedLeg = null;
                        m_AllSiteComponentList[i].ProposedElementSet = null;
                    }
                }
            }
        }

        /// <summary>
        /// Document property.
        /// </summary>
        public Document Document
        {
            get
            {
                // Read by AnnotateForm, which uses the document path as the key for its
                // per-document settings.
                return m_Document;
            }
        }

        /// <summary>
        /// Text type property.
        /// </summary>
        public ReadOnlyCollection<TextNoteType> TextTypeList
        {
            // Builds a new list on every read, so each call queries the document again.
            get
            {
                // Get text type of the active document.
                List<TextNoteType> textTypeList = new List<TextNoteType>();
                // Collects every TextNoteType element in the document; the foreach below casts
                // each of them to TextNoteType.
                ICollection<Element> elements = new FilteredElementCollector(m_Document).OfClass(typeof(TextNoteType)).ToList<Element>();

                foreach (TextNoteType textType in elements)
                {
                    textTypeList.Add(textType);
                }

                // Wrapped as read-only before it is handed to the combo box as its data source.
                return new ReadOnlyCollection<TextNoteType>(textTypeList);
            }
        }
    }
}
