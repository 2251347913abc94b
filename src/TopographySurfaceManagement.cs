/*
 * Grades a proposed topography surface when a site component is located, and checks whether the
 * current user may edit elements in a workshared model. CreateTopographySurfaceUpdate first takes
 * the next draw order from SetTopoDrawOrder, then has RebuildProposedTopographySurface produce the
 * grading points and placement instances, and for a street or sidewalk with crossings rebuilds
 * them again with the intersection stations. It then compares those points with the surface's
 * current points and edits only the difference inside a topography edit scope, suspending and
 * reopening the caller's transaction around it. VerifyUserCanManipulateElements gathers elements
 * whose Edited By value names another user and shows them, grouped by owner, in a modal error
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Principal;

using static DraviLix.EPShared;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        private static double m_dCurbElevation = 0.0;

        /// <summary>
        /// -1 means the order has not been looked up yet: the first call starts from the highest
        /// draw order among existing site components and every call adds one. With an existing
        /// maximum of 4, -1 becomes 5, and the next call gives 6.
        /// </summary>
        private static void SetTopoDrawOrder(Autodesk.Revit.DB.Document _Document, ref int _TopoDrawOrder)
        {
            if (_TopoDrawOrder == -1)
            {
                _TopoDrawOrder = RevitUtility.FindMaxTopoDrawOrderFromSiteComponents(_Document);
            }
            _TopoDrawOrder++;
        }

        /// <summary>
        /// Returns true when the document is not workshared, the list is null or empty, or no
        /// element is held by someone else. Otherwise it shows an error and returns false, so
        /// callers should stop before changing any element.
        /// </summary>
        public static bool VerifyUserCanManipulateElements(Autodesk.Revit.DB.Document _Document, System.Collections.Generic.List<Autodesk.Revit.DB.Element> _ElementList)
        {
            List<KeyValuePair<string, Element>> _LockedElements = new List<KeyValuePair<string, Element>>();
            BuiltInParameter _WorksetIdParamId = BuiltInParameter.ELEM_PARTITION_PARAM;
            // EDITED_BY holds the name of the user who currently owns the element, which is
            // compared with the current user name below.
            BuiltInParameter _WorksetNameParamId = BuiltInParameter.EDITED_BY;
            if (_Document.IsWorkshared && _ElementList != null && _ElementList.Count > 0)
            {
                string _UserName = string.Empty;
                _UserName = _Document.Application.Username;
                // With no Revit user name, the Windows account is used: "DOMAIN\name" gives
                // "name". An account without a backslash leaves the name empty.
                if (_UserName == null || _UserName == string.Empty)
                {
                    string[] _Parsed = WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' });

                    if (_Parsed.Length > 1)
                    {
                        _UserName = _Parsed[1];
                    }
                }


                Autodesk.Revit.DB.Parameter _Parameter = null;
                string _ParamValue = string.Empty;
                
                for (int nElement = 0; nElement < _ElementList.Count; nElement++)
                {
                    if (_ElementList[nElement] != null)
                    {
                        // Get the workset Id
                        _Parameter = _ElementList[nElement].get_Parameter(_WorksetIdParamId);
                        // Only elements that carry the workset parameter are checked; others pass
                        // without a check.
                        if(_Parameter != null)
                        {
                            _Parameter = _ElementList[nElement].get_Parameter(_WorksetNameParamId);
                            if (_Parameter != null)
                            {
                                _ParamValue = _Parameter.AsString();

                                // The comparison ignores case, so an element owned by the current
                                // user under different capitalisation is not reported.
                                if (string.Compare(_ParamValue, _UserName, true) != 0)
                                {
                                    // A non-empty owner that is not the current user makes the
                                    // element locked. An empty owner means nobody holds it, so the
                                    // only check is that the central model file can be reached.
                                    if (_ParamValue != string.Empty)
                                    {
                                        _LockedElements.Add(new KeyValuePair<string, Element>(_ParamValue, _ElementList[nElement]));
                                    }
                                    else
                                    {
                                        if (!File.Exists(ModelPathUtils.ConvertModelPathToUserVisiblePath(_Document.GetWorksharingCentralModelPath())))
                                        {
                                            // Returns at once with a message box, without the tree
                                            // dialog and without checking the remaining elements.
                                            RevitMessageBox.Show(string.Format(LocalRM.GetString("CantObtainPermissionToEditElementMessage"), ModelPathUtils.ConvertModelPathToUserVisiblePath(_Document.GetWorksharingCentralModelPath())), LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (_LockedElements != null && _LockedElements.Count > 0)
            {
                // Sorting by owner name puts each owner's elements next to each other, which lets
                // the loop below group them by looking only at the last owner node.
                _LockedElements.Sort(delegate(KeyValuePair<string, Element> p1,KeyValuePair<string, Element> p2)
                {
                    return p1.Key.CompareTo(p2.Key);
                });
                
                string elementDesc = string.Empty;
                TreeNode newChild = null;
                TreeNode treeNode = null;
                TreeNode rootNode = new TreeNode(LocalRM.GetString("Error"));
                for (int nElement = 0; nElement < _LockedElements.Count; nElement++)
                {
                    // A new owner node is made when the tree is empty or the last owner node's
                    // text does not contain this owner name; otherwise the element joins the last
                    // node.
                    if (rootNode.Nodes.Count == 0 || false == rootNode.Nodes[rootNode.Nodes.Count - 1].Text.Contains(_LockedElements[nElement].Key))
                    {
                        treeNode = new TreeNode(string.Format(LocalRM.GetString("CantEditElementsUntilUserResavesMessage"), _LockedElements[nElement].Key));
                        rootNode.Nodes.Add(treeNode);
                    }
                    else
                    {
                        treeNode = rootNode.Nodes[rootNode.Nodes.Count - 1];
                    }

                    elementDesc = string.Empty;
                    if (_LockedElements[nElement].Value.Category != null)
                    {
                        elementDesc = _LockedElements[nElement].Value.Category.Name + ": ";
                    }
                    // Gives text such as "Topography: Surface: ID 12345", where the category part
                    // is left out when the element has none and "ID" is the localized IDString.
                    elementDesc = elementDesc + _LockedElements[nElement].Value.Name + ": " + 
                        LocalRM.GetString("IDString") + " " + System.Convert.ToString(_LockedElements[nElement].Value.Id.IntegerValue);
                    newChild = new TreeNode(elementDesc);
                    // The node carries the element itself, so the dialog can reach the element
                    // behind each entry.
                    newChild.Tag = _LockedElements[nElement].Value;
                    treeNode.Nodes.Add(newChild);
                }
                ErrorTreeListForm frmErrors = new ErrorTreeListForm(_Document, LocalRM.GetString("WorksetPermissionErrorDialog"), rootNode);
                // The dialog is modal; false is returned once it closes.
                frmErrors.ShowDialog();              
                return false;
            }
      
            return true;
        }

        public static bool CreateTopographySurfaceUpdate(Autodesk.Revit.DB.Document _Document, Eps_Leg _CurrentLeg, SitePlacementSettings _PlacementSettings, double _dArcPointInterval, List<Element> _LineElementList, 
            ref TopographySurfaceContainer _ProposedSurface, ref FamilyInstance _TopoPlacementFamilyInstance, ref int _nTopoDrawOrder)
        {
            // No intersection containers are passed; the full overload then uses an empty list.
            return CreateTopographySurfaceUpdate(_Document, _CurrentLeg, _PlacementSettings, _dArcPointInterval, _LineElementList, 
                ref _ProposedSurface, ref _TopoPlacementFamilyInstance, ref _nTopoDrawOrder, null);
        }

        /// <summary>
        /// Grades the proposed surface for a site component being located. The component takes the
        /// next topo draw order; RebuildProposedTopographySurface creates its form and its placement
        /// markers and merges its grading points with the proposed surface's. The proposed surface
        /// is then edited in place in a topography edit scope, as ModifySiteComponent does, so its
        /// unique id, which the placements store, stays. The settings' transaction container is
        /// expected to hold the open transaction the form and markers are made in; it is committed
        /// before the edit scope and opened again under the same name after it. Returns false when
        /// the component is refused (outside the surface, on a building pad, no form).
        /// </summary>
        public static bool CreateTopographySurfaceUpdate(Autodesk.Revit.DB.Document _Document, Eps_Leg _CurrentLeg, SitePlacementSettings _PlacementSettings, double _dArcPointInterval, List<Element> _LineElementList,
            ref TopographySurfaceContainer _ProposedSurface, ref FamilyInstance _TopoPlacementFamilyInstance, ref int _nTopoDrawOrder, List<IntersectionContainer> _IntersectionContainers)
        {
            TransactionContainer TransactionContainer = _PlacementSettings.TransactionContainer;

            // The order is stored on the settings that RebuildProposedTopographySurface receives,
            // and returned through the ref parameter so the next located component gets the
            // following number.
            SetTopoDrawOrder(_Document, ref _nTopoDrawOrder);
            _PlacementSettings.TopoDrawOrder = _nTopoDrawOrder;

            if (_IntersectionContainers == null)
            {
                _IntersectionContainers = new List<IntersectionContainer>();
            }

            // Starts from the surface's current vertices; the rebuild adds its grading points to
            // this list through the ref parameter.
            List<Eps_Point> TopoPointList = _ProposedSurface.GetAllVertices();
            List<Eps_Point> CrownPointList = new List<Eps_Point>();
            TopographySurfaceContainer ParkingLotSurface = null;
            List<Eps_Point> ParkingLotTopoPointList = null;
            List<FamilyInstance> FamilyInstanceList = null;

            // A component being located has no breaklines and no intersection stations yet.
            if (!RebuildProposedTopographySurface(_Document, _PlacementSettings, _dArcPointInterval, _CurrentLeg, _ProposedSurface,
                    _LineElementList, true, new List<Eps_Leg>(), new List<Element>(), new List<double>(), null, null, null,
                    _IntersectionContainers, ref TopoPointList, ref CrownPointList, ref ParkingLotSurface, ref ParkingLotTopoPointList,
                    ref FamilyInstanceList))
            {
                return false;
            }

            // A street or sidewalk located across one of its kind: its crossings are found as the
            // Modify command finds them, and it is graded again with its curb returns in place of
            // the form and placements just made.
            if ((_PlacementSettings.LocateType == IxnelixID.Street || _PlacementSettings.LocateType == IxnelixID.Sidewalk) && FamilyInstanceList != null && FamilyInstanceList.Count > 0)
            {
                List<FamilyInstanceComponentWrapper> AllSiteComponentList = RevitUtility.FindAllSiteComponents(_Document, TransactionContainer);
                // Picks the wrapper whose first existing instance is one of the placement
                // instances just created. Find gives null when none matches, which the check below
                // handles.
                FamilyInstanceComponentWrapper LocatedComponent = AllSiteComponentList.Find(delegate(FamilyInstanceComponentWrapper w) { FamilyInstance fi = w.GetFirstExistingFamilyInstance(); return fi != null && FamilyInstanceList.Exists(delegate(FamilyInstance f) { return f.Id == fi.Id; }); });
                // Fills the located component's left, center and right intersection stations and
                // its intersection containers from the crossings with other site components.
                SetupAllIntersectionStationsForSelectedSiteComponent(_Document, _ProposedSurface, TransactionContainer, true, ref LocatedComponent, ref AllSiteComponentList);
                // Regrading happens only when left intersection stations were found; otherwise the
                // first result stands.
                if (LocatedComponent != null && LocatedComponent.LeftIntersectionStations.Count > 0)
                {
                    // Both the main and the additional loft form are removed; an id with no
                    // matching shape is skipped.
                    foreach (string strFormID in new string[] { _PlacementSettings.LoftFormID, _PlacementSettings.AdditionalLoftFormID })
                    {
                        DirectShape Form = RevitUtility.FindDirectShape(_Document, strFormID);
                        if (Form != null)
                        {
                            _Document.Delete(Form.Id);
                        }
                    }
                    _Document.Delete(FamilyInstanceList.ConvertAll(delegate(FamilyInstance f) { return f.Id; }));
                    // Both point lists are reset, so the second rebuild starts again from the
                    // surface vertices and not from the first rebuild's points.
                    TopoPointList = _ProposedSurface.GetAllVertices();
                    CrownPointList = new List<Eps_Point>();
                    if (!RebuildProposedTopographySurface(_Document, _PlacementSettings, _dArcPointInterval, Eps_Leg.CopyLeg(LocatedComponent.InstanceLeg), _ProposedSurface,
                            _LineElementList, true, new List<Eps_Leg>(), new List<Element>(), new List<double>(), LocatedComponent.LeftIntersectionStations,
                            LocatedComponent.CenterIntersectionStations, LocatedComponent.RightIntersectionStations, LocatedComponent.IntersectionContainerList,
                            ref TopoPointList, ref CrownPointList, ref ParkingLotSurface, ref ParkingLotTopoPointList, ref FamilyInstanceList))
                    {
                        return false;
                    }
                }
            }

            List<XYZ> GradePointList = new List<XYZ>();
            for (int i = 0; i < TopoPointList.Count; i++)
            {
                GradePointList.Add(TopoPointList[i].XYZ);
            }

            if (GradePointList.Count > 0)
            {
                // Duplicates by plan position are removed before the comparison, so the lists
                // compared below are the reduced ones.
                RemoveDuplicateXY(ref GradePointList);

                // Points both on the surface and in the grade list stay as they are; the others
                // are deleted or added.
                List<XYZ> OldPointList = new List<XYZ>(_ProposedSurface.TopographySurface.GetPoints());
                // The sets use XYZEqualityComparer, so matching follows that comparer rather than
                // reference identity. With old points {A, B} and new points {B, C}, A is deleted,
                // C is added and B is left alone.
                HashSet<XYZ> OldPoints = new HashSet<XYZ>(OldPointList, new XYZEqualityComparer());
                HashSet<XYZ> NewPoints = new HashSet<XYZ>(GradePointList, new XYZEqualityComparer());
                List<XYZ> DeletePoints = OldPointList.FindAll(delegate(XYZ p) { return !NewPoints.Contains(p); });
                List<XYZ> AddPoints = GradePointList.FindAll(delegate(XYZ p) { return !OldPoints.Contains(p); });

                // The name and state are saved so the caller's transaction can be reopened after
                // the edit scope, which is started with no transaction open.
                string strTransactionName = TransactionContainer.GetName();
                bool bTransactionStarted = TransactionContainer.HasStarted();
                if (bTransactionStarted)
                {
                    TransactionContainer.Commit();
                }

                TransactionContainer.StartTopographyEditScope(strTransactionName, _ProposedSurface.TopographySurface.Id);
                // The point changes need a transaction of their own inside the edit scope; it is
                // committed before the scope is.
                TransactionContainer.Start(EPShared.LocalRM.GetString("ProgressBarUpdatingModelMessage"));
                // Points deleted first: a point moved in elevation is deleted and added again at
                // the same plan position.
                if (DeletePoints.Count > 0)
                {
                    _ProposedSurface.TopographySurface.DeletePoints(DeletePoints);
                }
                if (AddPoints.Count > 0)
                {
                    _ProposedSurface.TopographySurface.AddPoints(AddPoints);
                }
                TransactionContainer.Commit();

                TopographyEditFailuresPreprocessor _TopographyEditFailuresPreprocessor = new TopographyEditFailuresPreprocessor();
                // The failures preprocessor is passed by ref to the commit of the edit scope,
                // which applies the point changes to the surface.
                TransactionContainer.CommitTopographyEditScope(ref _TopographyEditFailuresPreprocessor);

                // Reopened under the same name only if one was open on entry, so the caller finds
                // the transaction state it had before.
                if (bTransactionStarted)
                {
                    TransactionContainer.Start(strTransactionName);
                }

                _ProposedSurface.Refresh();
            }

            // True is also returned when there were no grading points; in that case the surface is
            // left unchanged.
            return true;
        }
    }
}
