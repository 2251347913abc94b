/*
 * Turns a model element picked by the user into a new topography surface built from the points of
 * its geometry. Run opens ConvertToToposurfaceForm in a loop: a Pick result runs element selection
 * and reopens the form, while Convert opens a transaction, builds the surface and then commits or
 * rolls back. Geometry is walked recursively through solids, faces, meshes, edges, curves, nested
 * geometry elements and instances. Every collected point lands in the shared m_TopoPointList,
 * which is then sorted and deduplicated before TopographySurface.Create gets it. Names follow a
 * "base - N" scheme, so a clash with an existing surface in the same phase can either replace that
 * surface or take the next free number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using SITES.Utilities;

namespace DraviLix
{
  public class ConvertToToposurface
  {
     private Autodesk.Revit.ApplicationServices.Application m_CurApplication = null;
    private Autodesk.Revit.DB.Document m_Document = null;
    private ConvertToToposurfaceForm m_DisplayForm = null;
    private TransactionContainer m_TransactionContainer;

    /// <summary>
    /// Element chosen by the last Pick; when the selection holds several, the last one enumerated
    /// is kept, and an OK with this still null changes nothing.
    /// </summary>
    private Element m_PickedElement = null;
    /// <summary>
    /// Points gathered from the picked geometry by the Add methods; ConvertObjectToToposurface
    /// sorts and deduplicates them before creating the surface.
    /// </summary>
    private List<Eps_Point> m_TopoPointList = null;

    /// <summary>
    /// Separates a base name from its numeric suffix, as in "Site - 3"; both the name parser and
    /// the name builder rely on this exact text.
    /// </summary>
    private const string m_strNummericSeperator = " - ";
    private ProgressBarForm m_ProgressFrm = null; 
    /// <summary>
    /// Copied from the form's checkbox when Convert is accepted, because ConvertObjectToToposurface
    /// reads this field rather than the form.
    /// </summary>
    private bool m_HideOriginalTopoSurface = false;

    #region Constructor/Destructor

    /// <summary>
    /// Only stores the document and prepares empty state; nothing is shown or changed until Run.
    /// </summary>
    public ConvertToToposurface(Autodesk.Revit.DB.Document _CurDocument)
    {
      m_CurApplication = _CurDocument.Application;
      m_Document = _CurDocument;
      m_TransactionContainer = new TransactionContainer(m_Document);
      m_PickedElement = null;
      m_TopoPointList = new List<Eps_Point>();
      m_ProgressFrm = null;
    }

    #endregion Constructor/Destructor

    #region Public Methods

    public void Run()
    {
      DisplayUI();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Reopens the dialog as long as the last pass ended with Retry, which is the Pick button, so
    /// the user can pick and come back to the same form; OK and Cancel end the loop, and the result
    /// is that of the last pass.
    /// </summary>
    private bool DisplayUI()
    {
        bool bRetVal = false;
        DialogResult dlgResult = DialogResult.Retry;
        // Closing a modal form hides it without disposing it, so the same instance, with its typed
        // name and chosen phase, is shown again on each Retry pass and is disposed only when the
        // loop ends.
        using (m_DisplayForm = new ConvertToToposurfaceForm(m_Document))
        {
            while (dlgResult == DialogResult.Retry)
            {
                // A failed pick also returns with dlgResult still Retry, so the form simply
                // reopens.
                bRetVal = ShowDialog(ref dlgResult);
            }
        }
        return bRetVal;
    }

    /// <summary>
    /// Shows the form once and acts on how it was closed.
    /// </summary>
    private bool ShowDialog(ref DialogResult _DialogResult)
    {
      bool bRetVal = false;

      _DialogResult = m_DisplayForm.ShowDialog();
      if (_DialogResult == DialogResult.OK)
      {
         // With no element picked, OK ends the loop without opening a transaction.
         if (m_PickedElement != null)
         {
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ConvertObjectToToposurfaceTransaction"));
            m_HideOriginalTopoSurface = m_DisplayForm.HideOriginalTopoSurface;
            // A false result, such as an empty name or a dismissed overwrite prompt, rolls back
            // everything done inside the transaction.
            bRetVal = VerifyAndCreateToposurface();
            if (bRetVal)
            {
               m_TransactionContainer.Commit();
            }
            else
            {
               m_TransactionContainer.Rollback();
            }
         }
      }
      else if (_DialogResult == DialogResult.Cancel)
      {
        bRetVal = false;
      }
      else if (_DialogResult == DialogResult.Retry)
      {
        // Selection runs while the dialog is closed, and only a successful pick enables Convert
        // for the next pass.
        ElementSet oTempElementSet = new ElementSet();
        if (!PickOject(ref oTempElementSet))
        {
          return false;
        }

        m_DisplayForm.EnableConvertButton();
      }

      return bRetVal;
    }

    /// <summary>
    /// Decides the name of the new surface and builds it; when a surface with the same name and
    /// phase already exists, it repoints linked family instances to the new surface and may delete
    /// the old one. Returns false only for an empty name or an unconfirmed overwrite prompt,
    /// otherwise true, which lets ShowDialog commit.
    /// </summary>
    private bool VerifyAndCreateToposurface()
    {
      Parameter oParameter = null;
      bool bOverwrite = false;
      Autodesk.Revit.DB.Architecture.TopographySurface oTopoToOverwrite = null;
      Phase oSelectedPhase = null;
      string strNewToposurfaceName = string.Empty;

      if (m_DisplayForm.ToposurfaceName == string.Empty)
      {
        // invalid Toposurface name
        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidSurfaceNameString"),
                    EPShared.LocalRM.GetString("Error"),
                    System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
      }

      oSelectedPhase = m_DisplayForm.SelectedPhase;
      int nBeginningIndexToUse = 0;
      // Finds a same-phase surface named exactly as typed and, through nBeginningIndex, the next
      // free suffix. Example: typing "Site" while "Site", "Site - 1" and "Site - 3" exist returns
      // that "Site" surface and sets the index to 4.
      oTopoToOverwrite = FindTopographySurfaceStartingNumberName(m_DisplayForm.ToposurfaceName, oSelectedPhase, ref nBeginningIndexToUse);

      if (oTopoToOverwrite != null)
      {
        List<string> strOptionsList = new List<string>();
        strOptionsList.Add(EPShared.LocalRM.GetString("OverwriteToposurfaceOption")); // Say that you want it to overwrite to original topo surface
        strOptionsList.Add(EPShared.LocalRM.GetString("CreateNewToposurfaceOption")); // Say that you want it to keep the original surface and create a new one
            WarningOptionsForm OverWriteForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                  m_Document.PathName,
                                                          "ConvertToToposurface",
                                                                  EPShared.LocalRM.GetString("ToposurfaceSameNameAndPhaseMessage"),
                                                strOptionsList,
                                                0,
                                                true,
                                                false);
        OverWriteForm.ShowDialog();
        if (OverWriteForm.DialogResult == DialogResult.OK)
        {
            // Options are matched by their localized text, ignoring case.
            if (string.Compare(OverWriteForm.WarningOption, EPShared.LocalRM.GetString("OverwriteToposurfaceOption"), true) == 0)
            {
            bOverwrite = true;
          }
                        else if (string.Compare(OverWriteForm.WarningOption, EPShared.LocalRM.GetString("CreateNewToposurfaceOption"), true) == 0)
                        {
                            // Keeps the old surface and numbers the new one; in the example above,
                            // the new surface is named "Site - 4".
                            strNewToposurfaceName = GetNameWithoutSeperator(m_DisplayForm.ToposurfaceName) + m_strNummericSeperator + Convert.ToString(nBeginningIndexToUse);
                        }
        }
        else
          return false;
      }
      else
      {
        // No clash in this phase, so the typed name is used as is.
        strNewToposurfaceName = m_DisplayForm.ToposurfaceName;
      }
      // The bar runs from 0 to 3 across the build steps below.
      m_ProgressFrm = new ProgressBarForm();
      m_ProgressFrm.ShowForm();
      m_ProgressFrm.Refresh();
      m_ProgressFrm.MinValue = 0;
      m_ProgressFrm.MaxValue = Convert.ToInt32(3);
      m_ProgressFrm.Message = EPShared.LocalRM.GetString("ProgressBarCreatingNewToposurfaceMessage");
      
      m_TransactionContainer.BeginTransaction();

      // Null when no points were gathered from the picked element.
      TopographySurface oNewToposurface = ConvertObjectToToposurface(strNewToposurfaceName);
      m_ProgressFrm.UpdateProgressBar(1);


      if (oTopoToOverwrite != null)
      {
        #region Attempt to reset the toposurface container

        // When the surface being replaced is the one held by either container that
        // FindBaseIxnelixTopographySurface reports, the matching family instance's
        // UniqueIDGenericModelFamilyParameter is set to the new surface's UniqueId, so the link
        // follows the new surface. This runs for both the overwrite and the create-new choice.
        if (oNewToposurface != null)
        {
          TopographySurfaceContainer oExistingBaseIxnelixTopoSurfContainer = null;
          TopographySurfaceContainer oExistingTopoIxnelixTopoSurfContainer = null;
          FamilyInstance oTopoIxnelixFamilyInstance = null;
          FamilyInstance oBaseIxnelixFamilyInstance = null;
          TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_Document,
                                                                      ref oExistingBaseIxnelixTopoSurfContainer,
                                                                      ref oBaseIxnelixFamilyInstance,
                                                                      ref oExistingTopoIxnelixTopoSurfContainer,
                                                                      ref oTopoIxnelixFamilyInstance,
                                                                      m_TransactionContainer);
          
                         if (oTopoIxnelixFamilyInstance != null)
                         {
                             if (oExistingTopoIxnelixTopoSurfContainer != null)
                             {
                                 if (oExistingTopoIxnelixTopoSurfContainer.TopographySurface != null)
                                 {
                                     if (oTopoIxnelixFamilyInstance != null)
                                     {
                                         // UniqueId values are compared ignoring case.
                                         if (string.Compare(oExistingTopoIxnelixTopoSurfContainer.TopographySurface.UniqueId, oTopoToOverwrite.UniqueId, true) == 0)
                                         {
                                             oParameter = oTopoIxnelixFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                                             if (oParameter != null)
                                                 oParameter.Set(oNewToposurface.UniqueId);
                                         }
                                     }
                                 }
                             }
                         }

          if (oExistingBaseIxnelixTopoSurfContainer != null)
          {
            if (oExistingBaseIxnelixTopoSurfContainer.TopographySurface != null)
            {
              if (oBaseIxnelixFamilyInstance != null)
              {
                if (string.Compare(oExistingBaseIxnelixTopoSurfContainer.TopographySurface.UniqueId, oTopoToOverwrite.UniqueId, true) == 0)
                {
                  oParameter = oBaseIxnelixFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                  if (oParameter != null)
                    oParameter.Set(oNewToposurface.UniqueId);
                }
              }
            }
          }
        }
        #endregion Attempt to reset the toposurface container

        // The old surface is deleted only when overwrite was chosen and a replacement exists, so a
        // build that produced nothing never removes the original.
        if (bOverwrite && oNewToposurface != null)
        {
          m_Document.Delete(oTopoToOverwrite.Id);
        }
      }
      m_TransactionContainer.EndTransaction();
      m_ProgressFrm.SetMaxValue();
      // Keeps the filled progress bar on screen for 300 ms before the form closes.
      System.Threading.Thread.Sleep(300);
      m_ProgressFrm.Close();
      return true;
  }

    /// <summary>
    /// Scans all topography surfaces created in SelectedPhase, naming each by its Mark or, when the
    /// Mark is blank, by a numbered unnamed placeholder. Among names that start with the typed base
    /// name, ignoring case, a separator-plus-digits ending raises nBeginningIndex to the highest
    /// suffix, and a name without the separator that equals _strFindName becomes the match (the
    /// last one enumerated if several). The index ends as the highest suffix plus one, so it is 1
    /// when there are none.
    /// </summary>
    private TopographySurface FindTopographySurfaceStartingNumberName(string _strFindName, Phase SelectedPhase, ref int nBeginningIndex)
    {
      TopographySurface oTopographySurface = null;
      TopographySurface oFoundTopographySurface = null;

      var collector = new FilteredElementCollector(m_Document);
      List<Element> eToposurfaceElementList = collector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToList();
      string strNewDocNamingConvention = GetNameWithoutSeperator(_strFindName);

      nBeginningIndex = 0;
      int nNewIndex = -1;
      bool bIsNumber = true;
      string strCurNamePiece = string.Empty;
      string strNamingConvention = string.Empty;
      string strName = string.Empty;
      int noNameTopoSurfCount = 1;

       foreach (Element oTempElement in eToposurfaceElementList)
       {
          oTopographySurface = oTempElement as TopographySurface;
          if(oTopographySurface != null)
          {
              Parameter oParameter = oTopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
              if (oParameter != null)
              {
                  // Surfaces in other phases never count as clashes and never affect the
                  // numbering.
                  if (oParameter.AsElementId() == SelectedPhase.Id)
                  {
                      oParameter = oTopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                      strName = string.Empty;
                      if (oParameter != null && oParameter.AsString() != null && oParameter.AsString() != string.Empty)
                      {
                          strName = oParameter.AsString();
                      }
                      else
                      {
                          // Unnamed surfaces in this phase are numbered 1, 2, 3 in enumeration
                          // order.
                          strName = "<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(noNameTopoSurfCount) + ">";
                          noNameTopoSurfCount++;
                      }

                      if (strName != string.Empty)
                      {
                          if (strName.ToUpper().StartsWith(strNewDocNamingConvention.ToUpper()))
                          {
                              // LastIndexOf finds the final separator, so "A - B - 7" reads the
                              // suffix 7.
                              int nIndexOfSeperator = strName.LastIndexOf(m_strNummericSeperator);
                              if ((nIndexOfSeperator >= 0) && (nIndexOfSeperator < strName.Length))
                              {
                                  strCurNamePiece = strName.Substring(nIndexOfSeperator);
                                  // A name that ends in the bare separator has no suffix and is
                                  // skipped.
                                  if (strCurNamePiece.StartsWith(m_strNummericSeperator) && strCurNamePiece.Length > m_strNummericSeperator.Length)
                                  {
                                      strNamingConvention = strCurNamePiece.Substring(m_strNummericSeperator.Length);
                                      for (int i = 0; i < strNamingConvention.Length; i++)
                                      {
                                          if (!Char.IsDigit(strNamingConvention[i]))
                                          {
                                              bIsNumber = false;
                                              break;
                                          }
                                      }

                                      if (bIsNumber)
                                      {
                                          // The suffix holds digits only; one too long for Int32
                                          // makes Convert.ToInt32 throw.
                                          nNewIndex = Convert.ToInt32(strNamingConvention);
                                          if (nNewIndex > nBeginningIndex)
                                          {
                                              nBeginningIndex = nNewIndex;
                                          }
                                      }
                                      else
                                      {
                                          // Resets the flag after a non-numeric suffix so the next
                                          // name starts out as numeric.
                                          bIsNumber = true;
                                      }
                                  }
                              }
                              else
                              {
                                  // Only a name with no separator at all can be returned as the
                                  // exact match.
                                  if (string.Compare(strName, _strFindName, true) == 0)
                                  {
                                      oFoundTopographySurface = oTopographySurface;
                                  }

                              }
                          }
                      }
                  }
              }
          }
      }

      // Turns the highest suffix found into the next free number.
      nBeginningIndex = nBeginningIndex + 1;

      return oFoundTopographySurface;
    }

    /// <summary>
    /// Strips a trailing separator-plus-digits suffix: "Site - 12" gives "Site", and "A - B - 7"
    /// gives "A - B", while "Site - A", "Site - " and "Site" come back unchanged.
    /// </summary>
    private string GetNameWithoutSeperator(string _strValue)
    {
      int nIndexOfSeperator = _strValue.LastIndexOf(m_strNummericSeperator);
      string strCurNamePiece = string.Empty;

      if ((nIndexOfSeperator >= 0) && (nIndexOfSeperator < _strValue.Length))
      {
        strCurNamePiece = _strValue.Substring(nIndexOfSeperator);
        if (strCurNamePiece.StartsWith(m_strNummericSeperator) && strCurNamePiece.Length > m_strNummericSeperator.Length)
        {
          bool bIsNumber = true;
          string strNamingConvention = strCurNamePiece.Substring(m_strNummericSeperator.Length);
          for (int i = 0; i < strNamingConvention.Length; i++)
          {
            if (!Char.IsDigit(strNamingConvention[i]))
            {
              bIsNumber = false;
              break;
            }
          }

          if (bIsNumber)
          {
            _strValue = _strValue.Substring(0, nIndexOfSeperator);
          }
        }
      }

      return _strValue;
    }

    /// <summary>
    /// Collects points from the picked element, or from each member when it is a non-empty group,
    /// and then builds a surface from the distinct points. The new surface gets _strSurfaceName as
    /// its Mark and the form's phase as its Phase Created. The picked element is hidden when
    /// requested, whether or not a surface was created.
    /// </summary>
    private TopographySurface ConvertObjectToToposurface(string _strSurfaceName)
    {
        TopographySurface oNewTopo = null;
        if (m_PickedElement != null)
        {
                Group oGroup = m_PickedElement as Group;
                if (oGroup != null && oGroup.GetMemberIds().Count != 0)
                {
                    IList<ElementId> memberIds = oGroup.GetMemberIds();

                    foreach (ElementId oElementId in memberIds)
                    {
                      Element oElement = m_Document.GetElement(oElementId);
                      GetPointsFromElement(oElement);
                    }
                }
                else
                {
                  GetPointsFromElement(m_PickedElement);
                }

                m_ProgressFrm.UpdateProgressBar(1);
                if (m_TopoPointList.Count > 0)
                {
                    List<Eps_Point> m_listDistinctValues = new List<Eps_Point>();

                    Eps_PointComparer oPointCompare = new Eps_PointComparer();
                    // Sorting first fixes which point of each equal set Distinct keeps, because
                    // Distinct keeps the first occurrence and preserves the sorted order.
                    m_TopoPointList.Sort(oPointCompare);
                    IEnumerable<Eps_Point> tempEnumerable = m_TopoPointList;
                    m_listDistinctValues = tempEnumerable.Distinct(new PointEqualityComparer()).ToList<Eps_Point>();
                    List<XYZ> oXYZSortedList = new List<XYZ>();
                    for (int i = 0; i < m_listDistinctValues.Count; i++)
                    {
                        oXYZSortedList.Add(m_listDistinctValues[i].XYZ);
                    }
                    if (oXYZSortedList.Count > 0)
                    {
                        // The list is passed by ref, and whatever RemoveDuplicateXY leaves in it
                        // is what TopographySurface.Create receives.
                        TopographySurfaceManagement.RemoveDuplicateXY(ref oXYZSortedList);
                        oNewTopo = TopographySurface.Create(m_Document, oXYZSortedList);
                        m_Document.Regenerate();
                    }
                    if (oNewTopo != null)
                    {
                        Parameter oTopoParam = oNewTopo.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                        if (oTopoParam != null)
                        {
                            oTopoParam.Set(_strSurfaceName);
                        }

                        Parameter oPhaseParam = oNewTopo.get_Parameter(BuiltInParameter.PHASE_CREATED);
                        // The phase is set only when the form has a selected phase.
                        if (oPhaseParam != null && m_DisplayForm.SelectedPhase != null)
                        {
                            Phase oSelPhase = m_DisplayForm.SelectedPhase;
                            ElementId curPhaseIdent = oSelPhase.Id;
                            oPhaseParam.Set(curPhaseIdent);
                        }
                    }

                }
                // Hides the picked element itself, not the group members or the new surface.
                if (m_HideOriginalTopoSurface)
                {
                    ElementSet oElementSet = new ElementSet();
                    oElementSet.Insert(m_PickedElement);
                    RevitUtility.HideElementsInAllViews(m_Document, oElementSet);
                }
        }

        return oNewTopo;
    }

    /// <summary>
    /// Request the user to select objects from the project
    /// </summary>
    /// <param name="_InstanceSet">Picked Instances</param>
    /// <returns>True if succeds, otherwise false</returns>
    private bool PickOject(ref ElementSet _InstanceSet)
    {
      // Fails on a cancelled or empty selection and leaves m_PickedElement as it was.
      ElementSet oTempElemSet = null;
      if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickObjectMessage"), ref oTempElemSet)
         || oTempElemSet == null
         || oTempElemSet.Size == 0)
      {
        return false;
      }

      // Each element overwrites the field, so only the last one enumerated is kept.
      foreach (Element element in oTempElemSet)
      {
        m_PickedElement = element;
      }

      return true;
    }

    /// <summary>
    /// Reads the element's geometry with references computed and passes its top-level objects to
    /// AddGeometryObjects; an element without geometry adds nothing.
    /// </summary>
    private void GetPointsFromElement(Element _CurrentElement)
    {
     
      Autodesk.Revit.DB.Options oGeomOptions = m_CurApplication.Create.NewGeometryOptions();
      oGeomOptions.ComputeReferences = true;
      GeometryElement oGeometryElem = _CurrentElement.get_Geometry(oGeomOptions);
      if (oGeometryElem != null && oGeometryElem.Count() > 0)
      {
        List<GeometryObject> listGeomObjects = ElementSetConverter.ToGeometryObjectList(oGeometryElem.GetEnumerator());
        AddGeometryObjects(listGeomObjects);
      }

    }

    /// <summary>
    /// Routes each geometry object to the matching Add method: Solid, Face, Mesh, Edge and Curve
    /// are tested first, in that order, and the rest are matched by type name.
    /// </summary>
    private void AddGeometryObjects(List<GeometryObject> _Objects)
    {


      if (_Objects != null)
      {
        foreach (GeometryObject geomObj in _Objects)
        {
          if (geomObj is Solid)
            AddSolid(geomObj);                     
          else if (geomObj is Face)
            AddFace(geomObj);            
          else if (geomObj is Mesh)
            AddMesh(geomObj);           
          else if (geomObj is Edge)
            AddEdge(geomObj);           
          else if (geomObj is Curve)
            AddCurve(geomObj);
          else
          {
             string strType = geomObj.GetType().Name;
             // Strips the eight-character "Geometry" prefix, so GeometryElement becomes "Element"
             // and GeometryInstance becomes "Instance"; every other type is ignored.
             if(strType.StartsWith("Geometry"))
                strType = strType.Remove(0,8);
             switch (strType)
             {
                case "Element":
                   AddGeoElement(geomObj);
                   break;
                case "Instance":
                   AddInstance(geomObj);
                   break;
                default:
                   break;
             }
          }
        }
      }


    }

   
    /// <summary>
    /// Recurses through AddGeometryObjects, which can meet further instances, so nested geometry is
    /// walked to any depth.
    /// </summary>
    private void AddInstance(GeometryObject _Object)
    {
       
       GeometryInstance oGeomInstanceSymbol = _Object as GeometryInstance;
       if (oGeomInstanceSymbol == null)
          return;
       // Uses the instance geometry, placed by the instance transform.
       GeometryElement geomElem = oGeomInstanceSymbol.GetInstanceGeometry();
       if (geomElem == null)
          return;
       List<GeometryObject> listGeomObjects = new List<GeometryObject>();
       if (geomElem != null)
       {
          listGeomObjects = ElementSetConverter.ToGeometryObjectList(geomElem.GetEnumerator());
          AddGeometryObjects(listGeomObjects);
      }
    }

   /// <summary>
   /// Nested geometry elements go back through AddGeometryObjects in the same way.
   /// </summary>
   private void AddGeoElement(GeometryObject _Object)
   {
      GeometryElement oGeomElem = _Object as GeometryElement;
      if (oGeomElem == null)
         return;
      List<GeometryObject> listGeomObjects = ElementSetConverter.ToGeometryObjectList(oGeomElem.GetEnumerator());
      AddGeometryObjects(listGeomObjects);

   }

   /// <summary>
   /// Each face of the solid is triangulated through AddFace; a solid with no faces adds nothing.
   /// </summary>
   private void AddSolid(GeometryObject _Object)
    {
       
      Solid oSolidGeomObj = _Object as Solid;
      if (oSolidGeomObj == null)
        return;
      FaceArray oFaceArray = oSolidGeomObj.Faces;
      if (oFaceArray.Size == 0)
        return;
      foreach (Face oFace in oFaceArray)
      {
        AddFace(oFace);
      }



    }

    /// <summary>
    /// Triangulate turns the face into a mesh whose vertices AddMesh collects.
    /// </summary>
    private void AddFace(GeometryObject _Object)
    {
      Face oFace = _Object as Face;
      if (oFace == null)
         return;
      Mesh oMesh = oFace.Triangulate();
      if (oMesh == null)
         return;
      AddMesh(oMesh);
    }

   /// <summary>
   /// Passes every curve of a Profile to AddCurve.
   /// </summary>
   private void AddProfile(GeometryObject _Object)
   {
      Profile oProfile = _Object as Profile;
      if (oProfile == null)
         return;
      foreach (Curve curve in oProfile.Curves)
          AddCurve(curve);
      
   }

    /// <summary>
    /// Adds all three vertices of every triangle, so a vertex shared by several triangles is added
    /// once per triangle and left for the later Distinct pass. If reading a vertex throws, the rest
    /// of that triangle is skipped, but the vertices already read from it are kept.
    /// </summary>
    private void AddMesh(GeometryObject _Object)
    {
      Mesh oMesh = _Object as Mesh;
      if (oMesh == null)
        return;
      List<Eps_Point> oTempPointList = new List<Eps_Point>();
      for (int i = 0; i < oMesh.NumTriangles; i++)
      {
        MeshTriangle oCurve = oMesh.get_Triangle(i);
        try
        {
          for(int j = 0; j < 3; j++)
       {
                        Eps_Point oPoint = new Eps_Point(oCurve.get_Vertex(j));
                        oTempPointList.Add(oPoint);
          }
        }
        catch
        {
 
        }
      }
      if (oTempPointList.Count > 0)
      {
        m_TopoPointList.AddRange(oTempPointList);
      }
    }

    /// <summary>
    /// Only bound curves are tessellated; an unbound curve adds nothing.
    /// </summary>
    private void AddCurve(GeometryObject _Object)
    {
       Curve oCurve = _Object as Curve;
       if (oCurve == null)
          return;
       List<Eps_Point> oTempPointList = new List<Eps_Point>();
       if (oCurve.IsBound)
       {
          IList<XYZ> oPointsOnCurve = oCurve.Tessellate();
          for (int i = 0; i < oPointsOnCurve.Count; i++)
          {
             Eps_Point oPoint = new Eps_Point(oPointsOnCurve[i]);
             oTempPointList.Add(oPoint);
          }
       }

       if (oTempPointList.Count > 0)
       {
          m_TopoPointList.AddRange(oTempPointList);
       }
      
    }

     /// <summary>
     /// Adds the tessellated points along the edge to the shared list.
     /// </summary>
     private void AddEdge(GeometryObject _Object)
     {
        Edge oEdge = _Object as Edge;
        if (oEdge == null)
           return;
        List<Eps_Point> oTempPointList = new List<Eps_Point>();
        IList<XYZ> oPointsOnCurve = oEdge.Tessellate();
        for (int i = 0; i < oPointsOnCurve.Count; i++)
        {
           Eps_Point oPoint = new Eps_Point(oPointsOnCurve[i]);
           oTempPointList.Add(oPoint);
        }

        if (oTempPointList.Count > 0)
        {
           m_TopoPointList.AddRange(oTempPointList);
        }

     }


    #endregion Private Methods

  }

}
