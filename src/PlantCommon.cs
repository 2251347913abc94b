using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using SITES.Utilities;

using DraviLix;

namespace DraviLix
{
    /// <summary>
    /// This class provides common functionality that is shared between most/all plant based component commands.
    /// </summary>
    public class PlantCommon
    {
        /// <summary>
        /// Called from each command, this method controls the picking of a plant that is in the model for the 
        /// current choosen plant that the user is already wanting to add to the model.
        /// </summary>
        public static bool PickPlantToTag(Document _Document, ElementSet _FamilyList, ref Eps_Point _PickPoint, ref FamilyInstance _FoundFamily)
        {
            // If there is only one plant in the list, then use it without asking the user to pick.
            if (_FamilyList.Size == 1)
            {
                // With a single placed plant there is nothing to choose, so it is used without a
                // pick. In this case _PickPoint is set to the plant's location when it has one.
                foreach (Element element in _FamilyList)
                {
                    _FoundFamily = element as FamilyInstance;

                    LocationPoint singleLocation = element.Location as LocationPoint;
                    if (singleLocation != null)
                        _PickPoint = new Eps_Point(singleLocation.Point);

                    return true;
                }
            }

            // Call the RevitUtility.GetElementsFromProject method to allow the user to pick a plant from the model.
            ElementSet elementSet = null;
            if (!RevitUtility.GetElementsFromProject(_Document,
                                                     EPShared.LocalRM.GetString("PickPlantTagMessage"),
                                                     ref elementSet,
                                                     true))
                return false;

            // Check to make sure the user did not select something that is not a plant family.
            foreach (Element element2 in elementSet)
            {
                FamilyInstance selectedfamily = element2 as FamilyInstance;

                if (selectedfamily != null)
                {
                    LocationPoint location2 = element2.Location as LocationPoint;

                    if (location2 != null)
                    {
                        // Now we need to check to see if the family selected can be posibily be the one we created
                        // Since we do not have access to the document object anymore, we will need to check against
                        // the points we have.
                        foreach (Element element1 in _FamilyList)
                        {
                            FamilyInstance family1 = element1 as FamilyInstance;

                            if (family1 != null)
                            {
                                LocationPoint location1 = family1.Location as LocationPoint;

                                // The picked plant counts as one of the placed set only if its
                                // location matches one of them in plan within 1e-05. Z is ignored.
                                if (location1 != null &&
                                    EPShared.eplGeoE_ArePntsDuplicates2D(new Eps_Point(location2.Point), new Eps_Point(location1.Point), 1e-05))
                                {
                                    _PickPoint = new Eps_Point(location2.Point);
                                    _FoundFamily = family1;

                                    return true;
                                }
                            }
                        }
                    }
                }
            }            
            
            // Let the user know that he did not pick a plant and to pick another one.
            RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectPickedPlantMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);

            // A wrong pick warns and asks again through recursion, so this returns only on a match
            // or when the pick is cancelled.
            _Document.Regenerate();
            // Call this method again to get the pick.
            return PickPlantToTag(_Document, _FamilyList, ref _PickPoint, ref _FoundFamily);
        }// end of PickPlantToTag()...
		
		/// <summary>
        /// Called from each command, this method sets up a group for the current selected plants, and then
        /// continues on with tagging the group instance by the adding the family on as a tag, or by loading a tag
        /// family that the user picks from a file.
        /// </summary>
        public static void CreateTag(Document _Document, TransactionContainer _TransactionContainer, Autodesk.Revit.DB.View _View, ElementSet _FamilyList, double _dTagSpacing, bool _bPlaceGroupTagChecked, bool _bLeaderedTagChecked, bool _bCreateTag)
        {
            // If the user has checked to place a tag on the model after placing the items and we have a family list, then...
            if (_bPlaceGroupTagChecked && !_FamilyList.IsEmpty)
            {
                // A false value here means a re-placement that skips the tag pick but still
                // regroups the plants.
                if (_bCreateTag)
                {
                    // Get the collection of elements from Document.                    
                    FilteredElementCollector collector = new FilteredElementCollector(_Document); 
                
                    // Get all the family symbols for the tag category that this project is going to use. 
                    FilteredElementIterator iterator = collector.OfClass(typeof(FamilySymbol)).OfCategory((BuiltInCategory)(-2005021)).GetElementIterator(); // -2005021 - tag category

                    // Check the family types to see if a tag family is already loaded, if not the user is asked to load one.   
                    bool bCheckExistingTag = false;
                    FamilySymbol existingTagFamilySymbol = null;

                    iterator.Reset();

                    while (iterator.MoveNext())
                    {
                        existingTagFamilySymbol = iterator.Current as FamilySymbol;

                        if (existingTagFamilySymbol != null
                            && existingTagFamilySymbol.Category != null)
                        {
                            if (existingTagFamilySymbol.Category.Id.IntegerValue == -2005021)
                            {
                                bCheckExistingTag = true;

                                break;
                            }
                        }
                    }

                    // When no tag family is loaded yet, the user is asked for a family file before
                    // the tag can be placed.
                    if (!bCheckExistingTag)
                    {
                        // Load the tag family...
                        using (OpenFileDialog openFileDialog = new OpenFileDialog())
                        {
                            openFileDialog.Title = EPShared.LocalRM.GetString("NoTag");
                            openFileDialog.RestoreDirectory = true;
                            openFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                            Family loadedFamily = null;

                            bool bTagLoaded = false;

                            DialogResult loopResult = DialogResult.OK;

                            // The dialog repeats only when loading throws; any file that loads,
                            // even one outside the tag category, ends the loop after a warning.
                            while (loopResult != DialogResult.Cancel)
                            {
                                loopResult = openFileDialog.ShowDialog();

                                if (loopResult != DialogResult.Cancel)
                                {
                                    try
                                    {
                                        bTagLoaded = RevitUtility.LoadFamily(_Document, openFileDialog.FileName, out loadedFamily, true, ref _TransactionContainer);

                                        if (loadedFamily == null || loadedFamily.Category == null || loadedFamily.Category.Id.IntegerValue != -2005021)
                                        {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyNotPlantingTagMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                                        }

                                        break;
                                    }
                                    catch (System.Runtime.InteropServices.SEHException sehException) // "External component has thrown an exception"
                                    { 
                                        bTagLoaded = false;

                                        if (string.Compare(sehException.Message, EPShared.LocalRM.GetString("ExternalComponentExceptionMessage"), true) == 0)
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("LoadingFamilyProblemLoadNewMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                    }
                                }
                            }

                            // Cancelling the file dialog, or a load that fails, stops here with no
                            // group and no tag.
                            if (!bTagLoaded)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("PlantPlaceTagNotPlacedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    
                    // Regenerating makes the newly placed plants and any loaded family up to date
                    // before the user picks in the view.
                    _Document.Regenerate();

                    FamilyInstance pickedSingleFamily = null;
                    Eps_Point pickSingleFamilyPoint = new Eps_Point();

                    // Pick the plant family that the tag is going to be placed on.
                    if (!PickPlantToTag(_Document, _FamilyList, ref pickSingleFamilyPoint, ref pickedSingleFamily))
                        return;

                    // The pick happens outside any transaction; the edits from here on are wrapped
                    // in one.
                    _TransactionContainer.BeginTransaction();

                    if (pickedSingleFamily != null)
                    {
                        // Set the count of the plants in the group on the tagged plant.
                        Parameter countParameter = pickedSingleFamily.LookupParameter(RevitParameters.PlantCountPlantFamilyParameter);
                        // The tagged plant records how many plants are in its group.
                        if (countParameter != null)
                            countParameter.Set(_FamilyList.Size);

                        // Set this values to null for the reitration loop.
                        Eps_Point leaderEndPoint = null;
                        Eps_Point leaderElbowPoint = null;
                        Eps_Point tagHeadPoint = null;
                        Eps_Line tagLine = null;
                        Eps_Point tempPoint = new Eps_Point();
                        ElementSet leaderElementSet = new ElementSet();
                        ModelCurve leaderCurve = null;

                        // Set the prompt message.
                        string sPromptMessage = string.Empty;

                        if (_bLeaderedTagChecked)
                            sPromptMessage = EPShared.LocalRM.GetString("PickLeaderStartPointPrompt");
                        else
                            sPromptMessage = EPShared.LocalRM.GetString("PickTagPointPrompt");

                        bool bLoopFlag = true;
                        while (bLoopFlag)
                        {
                            // Pick the actual point where we want the group (plant family) to start its placement.
                            bLoopFlag = RevitUtility.GetPointFromProject(_Document, sPromptMessage, ref tempPoint, false);

                            if (bLoopFlag)
                            {
                                if (_bLeaderedTagChecked && leaderEndPoint == null)
                                {
                                    leaderEndPoint = tempPoint;
                                    sPromptMessage = EPShared.LocalRM.GetString("PickLeaderElbowPointPrompt");
                                }
                                else if (_bLeaderedTagChecked && leaderElbowPoint == null)
                                {
                                    leaderElbowPoint = tempPoint;

                                    tagLine = new Eps_Line();
                                    tagLine.StartPnt = leaderEndPoint;
                                    tagLine.EndPnt = leaderElbowPoint;

                                    // A temporary line from leader end to elbow shows the user the
                                    // leader while the head point is picked.
                                    leaderCurve = RevitUtility.NewModelCurve(_Document, tagLine);

                                    sPromptMessage = EPShared.LocalRM.GetString("PickTagPointPrompt");
                                }
                                else if (tagHeadPoint == null)
                                {
                                    tagHeadPoint = tempPoint;
                                    bLoopFlag = false;
                                }
                            }
                        }

                        // Delete the first leader created from the user.
                        if (leaderCurve != null)
                        {
                            // The preview leader line is removed before the real tag is made.
                            _Document.Delete(leaderCurve.Id);
                        }

                        // If the user did not pick the points for the leader tag, then use the tag head point
                        // and do a single tag, instead of a leadered tag.
                        if ((_bLeaderedTagChecked && leaderEndPoint == null) || (!_bLeaderedTagChecked && tagHeadPoint == null))
                        {
                            leaderEndPoint = pickSingleFamilyPoint;

                            leaderElbowPoint = new Eps_Point();
                            tagHeadPoint = new Eps_Point();

                            // The elbow sits one tag spacing away at 135 degrees (3π/4 radians),
                            // and the head sits one more spacing away at 180 degrees, that is,
                            // up-left and then left in plan.
                            EPShared.eplGeoE_CalcPolarToXY(leaderEndPoint, 2.356194490192345, _dTagSpacing, ref leaderElbowPoint);
                            EPShared.eplGeoE_CalcPolarToXY(leaderElbowPoint, System.Math.PI, _dTagSpacing, ref tagHeadPoint);
                        }

                        // Create the leaderd tag.
                        IndependentTag independentTag = null;

                        if (_bLeaderedTagChecked)
                        {
                            // A partly picked leader falls back to reusing the picked points so
                            // the tag never gets a null position.
                            if (leaderElbowPoint == null)
                            {
                                leaderElbowPoint = leaderEndPoint;
                                tagHeadPoint = leaderEndPoint;
                            }
                            else if (tagHeadPoint == null)
                            {
                                tagHeadPoint = leaderElbowPoint;
                            }

                            // Create the independent tag that we are going to use.
                            independentTag = IndependentTag.Create(_Document, _View.Id, new Reference(pickedSingleFamily), true, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, pickSingleFamilyPoint.XYZ);

                            independentTag.LeaderEndCondition = LeaderEndCondition.Free;
                            independentTag.LeaderEnd = leaderEndPoint.XYZ;
                            independentTag.LeaderElbow = leaderElbowPoint.XYZ;
                            independentTag.TagHeadPosition = tagHeadPoint.XYZ;   
                        }
                        else // Create the non- leadered tag, with the tag head and leader in the same place...
                        {
                            // Create the independent tag that we are going to use.
                            independentTag = IndependentTag.Create(_Document, _View.Id, new Reference(pickedSingleFamily), false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, tagHeadPoint.XYZ);
                        }
                    }

                    // Now add everything into the group, but exclude the actual tag itself.
                    _Document.Create.NewGroup(_FamilyList.ToIDList());

                    _TransactionContainer.EndTransaction();
                }
                else
                    _Document.Create.NewGroup(_FamilyList.ToIDList());
            }
        }//end of CreateTag()...

        /// <summary>
        /// This method controls most the placement options for the five plant based components. It determines, based
        /// on the settings that are passed through command, what kind of method to call based on the information that is needed
        /// for that type of placment.
        /// </summary>
        public static bool PlaceLegList(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _CurrentLeg)
        {
            // Start checking to see what type of placement option that we are using...
            if (_PlantPlacementSettings.PlacementType == PlacementType.Single)
            {
                // Place the plants on the given buildpad using the settings that are passed in.
                PlaceSingleOnLeg(_Document, _PlantPlacementSettings, _CurrentLeg);
            }
            else if 
            (    // If we want to use the grove options (Square or Triangular), then place them based on the parameters that are set...
                    _PlantPlacementSettings.PlacementType == PlacementType.GroveSquare
                || _PlantPlacementSettings.PlacementType == PlacementType.GroveTrianglular
            )
            {
                // A grove needs a closed boundary, meaning the chain's start and end meet in plan
                // within 1e-05. An open chain is refused before any island is picked.
                if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CurrentLeg.LegStartPnt, _CurrentLeg.LegEndPnt, 1e-05))
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("BoundaryClosedChainMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return false;
                }

                // Create a list to manage all the legs that are part of the edit island's boundaries.
                List<Eps_Leg> islandList = new List<Eps_Leg>();

                // Get the list of items that make an island to place plants inside of.
                PickIslandLegs(_Document, ref islandList);
                // The islands are picked before placement so the grid points that fall inside them
                // can be removed.
                PlaceHedgeGrove(_Document, _PlantPlacementSettings, _CurrentLeg, islandList);

                // Remove the original element of each edit islan that we had picked if the user wants
                // to remove the original edit island, if it's not a virtual one.
                if (_PlantPlacementSettings.DeleteExistingChecked)
                {
                    _PlantPlacementSettings.TransactionContainer.BeginTransaction();

                    // Remove the islands that were picked from selected buildpads
                    for (int loop = 0; loop < islandList.Count; loop++)
                    {
                        // Islands with no backing elements have nothing to delete and are skipped.
                        if (islandList[loop].ElementSet != null
                            && islandList[loop].ElementSet.Size > 0)
                        {
                            _Document.Delete(islandList[loop].ElementSet.ToIDList());
                        }
                    }

                    _PlantPlacementSettings.TransactionContainer.EndTransaction();
                }
            }
            else if 
            (   // Place the plants on the given edit island using the settings that are passed in.
					 _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter
				  || _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate	
				  || _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowSide 
 			)
            {
                if (_PlantPlacementSettings.ExistingElementChecked)
                {
                    // Existing elements are turned into a leg first; the spacing is passed along
                    // and a false result cancels the placement.
                    if (!RevitUtility.EvaluateLeg(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.PlantSpacing, ref _CurrentLeg))
                        return false;
                }

                // Set the isreverse flag to the global control flag...
                _PlantPlacementSettings.IsReverse = _CurrentLeg.IsReverse;

                if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
                {
                    // Call the method to place the Hedge Row Center...
                    PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, _CurrentLeg);
                }
                else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
                {
                    // Call the method to place the Hedge Row Alternate...
                    PlaceAltRowOnLeg(_Document, _PlantPlacementSettings, _CurrentLeg);
                }
                else // place the Hedge Row Side..
                {
                    Eps_Leg rightLegList = new Eps_Leg();
                    // Both side offsets are built so the user can see and pick one. They are
                    // temporary model curves only.
                    RevitGeometry.OffsetLegList(_CurrentLeg, _PlantPlacementSettings.SetbackSpacing, (int)EPAEditor.LeftRight.Right, ref rightLegList, true);

                    Eps_Leg leftLegList = new Eps_Leg();
                    RevitGeometry.OffsetLegList(_CurrentLeg, _PlantPlacementSettings.SetbackSpacing, (int)EPAEditor.LeftRight.Left, ref leftLegList, true);

                    _PlantPlacementSettings.TransactionContainer.BeginTransaction();

                    ModelCurveArray rightRow = RevitUtility.NewModelCurveArray(_Document, rightLegList);
                    ModelCurveArray leftRow = RevitUtility.NewModelCurveArray(_Document, leftLegList);

                    _PlantPlacementSettings.TransactionContainer.EndTransaction();

                    // Add the model curves and elements to a single element set so we can pass it to the method...
                    _Document.Regenerate();

                    bool bUseRightSide = true;
                    // The pick result is held until the preview curves are removed, so they are
                    // deleted whether or not the user cancels.
                    bool bUserPickedLeg = RevitUtility.PickSideLeg(_Document, _CurrentLeg, ref bUseRightSide);

                    // Set up a temp element set to hold both model curves that were created above and then
                    // pass that element set into the method to delete of the curves from the model.
                    ElementSet tempDeleteSet = new ElementSet();

                    foreach (ModelCurve row in rightRow) tempDeleteSet.Insert(row);
                    foreach (ModelCurve row in leftRow) tempDeleteSet.Insert(row);                    

                    _PlantPlacementSettings.TransactionContainer.BeginTransaction();
                    _Document.Delete(tempDeleteSet.ToIDList());
                    _PlantPlacementSettings.TransactionContainer.EndTransaction();

                    // If the user cancels the pick then stop..
                    if (!bUserPickedLeg)
                        return false;

                    _PlantPlacementSettings.UseRightSide = bUseRightSide;

                    if (bUseRightSide)
                        PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, rightLegList, _CurrentLeg.ElementList);
                    else
                        PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, leftLegList, _CurrentLeg.ElementList);
                }
            }

            // Remove the original element of each edit islan that we had picked if the user wants
            // to remove the original edit island, if it's not a virtual one.
            if (_PlantPlacementSettings.DeleteExistingChecked
                && _CurrentLeg.ElementSet != null
                && _CurrentLeg.ElementSet.Size > 0)
            {
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
                _Document.Delete(_CurrentLeg.ElementSet.ToIDList());
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            return true;
        }
        
        /// <summary>
        /// This method is called from the build spec placement method, and this controls calling the picking of the
        /// edit islands that are going to be used to setup the actual boundary of the legs that the plants are going to be placed inside of.
        /// </summary>
        public static void PickIslandLegs(Document _Document, ref List<Eps_Leg> _IslandList)
        {
            ElementSet elementSet = null;
            // Get the element set of buildpads that the user picks from the model...
            if (!RevitUtility.GetElementsFromProject(_Document, EPShared.LocalRM.GetString("PickIslandsMessage"), ref elementSet, false, PickMethod.PickObjects))
                return;

            bool bEclipseFoundMessage = false;
            bool bRealObjectfound = false;

            // Loop thru each element to get the legs from it.
            foreach (Element element in elementSet)
            {
                LocationCurve locationCurve = element.Location as LocationCurve;

                if (locationCurve != null && locationCurve.Curve != null)
                {
                    bRealObjectfound = true;

                    Eps_Leg tempLeg = null;
                    tempLeg = RevitGeometry.GetLegFromElementList(null, element);

                    if (tempLeg != null)
                    {
                        // Make sure we have a closed buildpad...
                        if (EPShared.eplGeoE_ArePntsDuplicates2D(tempLeg.LegStartPnt, tempLeg.LegEndPnt, 1e-05))
                            _IslandList.Add(tempLeg);
                    }
                    else
                    {
                        Curve irveCurve = locationCurve.Curve;                        
                        // Unbound curves are full closed curves, such as whole circles, and are
                        // handled below. Bound, non-chain curves add nothing.
                        if (!irveCurve.IsBound)
                        {
                        
                            if (irveCurve is Arc)
                            {
                                Arc tempArc = (Arc)irveCurve;

                                tempLeg = new Eps_Leg();
                                tempLeg.Arc = new Eps_Arc(tempArc);

                                _IslandList.Add(tempLeg);
                            }
                            else if (irveCurve is Ellipse || irveCurve is NurbSpline || irveCurve is HermiteSpline)
                            {
                                // Ellipses and splines are approximated by straight segments
                                // between tessellated points.
                                IList<XYZ> temporaryPoints = irveCurve.Tessellate();
                                int pointCount = temporaryPoints.Count;

                                if (pointCount > 1)
                                {
                                    int loop = 0;

                                    Eps_Point prevPoint = new Eps_Point();
                                    Eps_Point nextPoint = new Eps_Point();
                                    tempLeg = null;

                                    // We need to do this loop in twos so each segement it created in a leg in the element set.
                                    Eps_Leg segLeg = null;
                                    // The step of 2 uses every other tessellated point, halving
                                    // the segment count. With 7 points, segments run 0→2, 2→4 and
                                    // 4→6.
                                    for (loop = 0; loop < pointCount; loop += 2)
                                    {
                                        nextPoint = new Eps_Point(temporaryPoints[loop]);

                                        if (loop > 0)
                                        {
                                            segLeg = new Eps_Leg();
                                            segLeg.Line = new Eps_Line();
                                            segLeg.Line.StartPnt = prevPoint;
                                            segLeg.Line.EndPnt = nextPoint;
        
                                            if (tempLeg == null)
                                            {
                                                tempLeg = segLeg;
                                                tempLeg.Element = element;
                                            }
                                            else
                                            {
                                                tempLeg.Last.Next = segLeg;
                                                tempLeg.Last.Element = element;
                                            }
                                        }

                                        prevPoint = nextPoint;
                                    }

                                    // Check to see if we need to add the 
                                    // last point in the index.
                                    if (loop == pointCount)
                                    {
                                        segLeg = new Eps_Leg();
                                        segLeg.Line = new Eps_Line();
                                        segLeg.Line.StartPnt = prevPoint;
                                        segLeg.Line.EndPnt = new Eps_Point(temporaryPoints[pointCount - 1]);

                                        if (tempLeg == null)
                                        {
                                            tempLeg = segLeg;
                                            tempLeg.Element = element;
                                        }
                                        else
                                        {
                                            tempLeg.Last.Next = segLeg;
                                            tempLeg.Last.Element = element;
                                        }
                                    }

                                    _IslandList.Add(tempLeg);
                                }
                            }
                        }
                        else if (!bEclipseFoundMessage && irveCurve is Ellipse)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("IslandEclipsePickMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            bEclipseFoundMessage = true;
                        }
                    }
                }
            }

            // If nothing with a curve location was picked, the method returns with no islands and
            // no retry.
            if (!bRealObjectfound)
                return;

            // The element set that was picked by user had no legs in it...
            if (_IslandList == null || _IslandList.Count == 0)
            {
                if(!bEclipseFoundMessage)
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("IslandClosedChainMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);

                // If curves were picked but none formed a closed island, the user is asked to pick
                // again through recursion.
                PickIslandLegs(_Document, ref _IslandList);
            }
        }

        // A method overload for ModifyPlant...
        public static void PlaceHedgeGrove(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _BoundaryLeg, List<Eps_Leg> _IslandList)
        {
            PlaceHedgeGrove(_Document, _PlantPlacementSettings, _BoundaryLeg, _IslandList, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceHedgeGrove(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _BoundaryLeg, List<Eps_Leg> _IslandList, List<FamilyInstance> _ExistingPlantList)
        {
            // If this is a new placement event, then copy the island list over to the temp one to let
            // the routine continue to work on the setbacks...
            List<Eps_Leg> tempIslandList = new List<Eps_Leg>();

            // The islands are copied so the setback offset does not change the caller's legs,
            // which may be deleted afterwards.
            for (int loop = 0; loop < _IslandList.Count; loop++)
                tempIslandList.Add(Eps_Leg.CopyLeg(_IslandList[loop]));

            // The boundary parameter is reassigned by the offset; callers keep their own reference
            // to the original.
            OffsetBoundaries(_PlantPlacementSettings.SetbackSpacing, ref _BoundaryLeg, ref tempIslandList);

            // If the boundary leg is null, then the boundary went away in the offset with the passed in setback...
            if (_BoundaryLeg != null)
            {
                // Start doing the specific plant based placement method...
                DrawOrderedGrove(_Document, _PlantPlacementSettings, _BoundaryLeg, tempIslandList, _ExistingPlantList);
            }
        }// end of PlaceHedgeGrove()...

        // Since this isn't a true polygon based calculation, we have to offset the boundaries and true islands as is
        // in the build spec, and then pass them into the methods that do the actual point generation.
        private static void OffsetBoundaries(double dSetbackSpacing, ref Eps_Leg _BoundaryLeg, ref List<Eps_Leg> _IslandList)
        {
            double dOffsetDistance = dSetbackSpacing;
            int intOffsetSide = (int)EPAEditor.LeftRight.Right;
            Eps_Leg newPolyLeg = new Eps_Leg();

            // If the offset distance is greater than 0, then go ahead and offset the buildpads...
            if (RevitDefines.GT(dOffsetDistance, 0.0))
            {
                int iBoundaryDir;
                iBoundaryDir = 0;

                // Check to make sure we have a buildpad that is has not been changed
                // to a virtual buildpad in this algorithm.
                if (_BoundaryLeg != null)
                {
                    RevitGeometry.eplGeoE_CalcLegDirection(_BoundaryLeg, ref iBoundaryDir, 1e-05);

                    // Counterclockwise: left (inside) == right (outside)...
                    // This routine gets regulated depending on what's passed in after the fact.
                    if (iBoundaryDir == 1)
                        intOffsetSide = (int)EPAEditor.LeftRight.Left;

                    // Offset the buildpad legs and set them to the newPolyLeg leg list...
                    RevitGeometry.OffsetLegList(_BoundaryLeg, dOffsetDistance, intOffsetSide, ref newPolyLeg, true);

                    _BoundaryLeg = newPolyLeg;
                }

                if (_IslandList != null)
                {

                    // Offset all the legs in the islands that were passed in as well...
                    for (int lloop = 0; lloop < _IslandList.Count; lloop++)
                    {
                        RevitGeometry.eplGeoE_CalcLegDirection(_IslandList[lloop], ref iBoundaryDir, 1e-05);
                                            
                        // Counter-clockwise islands are offset to the right.
                        if (iBoundaryDir == 1)
                            intOffsetSide = (int)EPAEditor.LeftRight.Right;
                        else
                            intOffsetSide = (int)EPAEditor.LeftRight.Left;

                        RevitGeometry.OffsetLegList(_IslandList[lloop], dOffsetDistance, intOffsetSide, ref newPolyLeg, true);

                        // Each offset island replaces its copy in the list.
                        _IslandList[lloop] = newPolyLeg;
                    }
                }
            }
        }// end of OffsetBoundaries()...

        private static void DrawOrderedGrove(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _BoundaryLeg, List<Eps_Leg> _IslandList, List<FamilyInstance> _ExistingPlantList)
        {
            // A setback larger than the boundary can leave no boundary; nothing is placed in that
            // case.
            if (_BoundaryLeg == null)
                return;

            List<Eps_Point> boundarylist = new List<Eps_Point>();
            Eps_Point boundarymin = new Eps_Point();
            Eps_Point boundarymax = new Eps_Point();

            // Get the min and max of the entire build spec boundary, since that is what we have to work inside of first.
            RevitGeometry.eplGeoE_FindMinMaxOfLegList(_BoundaryLeg, ref boundarymin, ref boundarymax);

            // Create an array of points that can be used to place the plants inside...
            // The third boolean parameter will control the distance of the Y axis line movement when the point list is generated.
            bool bOrderedByTriangles = false;
            // Triangular groves change how far apart the rows are in Y when the grid is generated.
            if (_PlantPlacementSettings.PlacementType == PlacementType.GroveTrianglular)
                bOrderedByTriangles = true;

            // Create an array of points that can be used to place the plants inside...
            RevitGeometry.CreatePointListFromMinMaxOfArea(ref boundarylist, boundarymin, boundarymax, _PlantPlacementSettings.RotationAngle, _PlantPlacementSettings.PlantSpacing, bOrderedByTriangles);

            // Reduce the point list to just what is in the graphical area of the build spec...
            RevitGeometry.GetAllPointsInBoundary(ref boundarylist, _BoundaryLeg, _IslandList);

            // Now that we have the point list of all the points that are available now, take the list and
            // compare the points to what's alread there to update or create new ones.
            ElementSet elementSet = new ElementSet();

            // Create place holders to hold the created elements that we are moving around and the rest of the point.
            FamilyInstance existingElement = null;

            // Used to make reduced and elevation or changes to the elements.
            double randomDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bNewPlacementExisting = false;
            bool bStartTransaction = false;
            int nCurrentPlNList = 0;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            // The bar maximum is the number of grid points kept inside the boundary.
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = boundarylist.Count;
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            // This shouldn't be the case with a mulitple point placeholder, but I am going leave this structure here.
            List<KeyValuePair<string, string>> restoredPlacementIdList = new List<KeyValuePair<string, string>>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bNewPlacementExisting = true;
                
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
			{
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList;
			}

            for (int loop = 0; loop < boundarylist.Count; loop++)
            {

                // Add the guid add its associated group for the plant elements.
                // Only if the element isn't null, which means its a virtual build spec...
                if (_BoundaryLeg.Element != null)
                {
                    // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                    // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                    // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                    if (bUpdateExisting && !bStartTransaction)
                    {
                        if (bNewPlacementExisting)
                        {
                            bNewPlacementExisting = false;

                            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                            {
                                //set up the unique codes and associcated values for this bpp
                                //element.
                                // 1) Generate the guid and use it for the entire spec for coding.
                                Guid guid = Guid.NewGuid();
                                // One new GUID ties the boundary and all its islands to the same
                                // placement record. Islands reuse the boundary's first value.
                                restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _BoundaryLeg.ElementList, string.Empty, guid);

                                // Set up the islands with the associated codes to use the correct prices.
                                if (restoredPlacementIdList.Count > 0)
                                {
                                    for (int lloop = 0; lloop < _IslandList.Count; lloop++)
                                        RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _IslandList[lloop].ElementList, restoredPlacementIdList[0].Value, guid);
                                }
                            }
                            else
                            {
                                WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                           _Document.PathName,
                                                                                           "PlacePlantNoPositioning",
                                                                                           EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                           EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                           EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                           EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                           new List<string>(), -1, false);

                                warningOptionsForm.ShowDialog();

                                bUpdateExisting = false;
                            }
                        }

                        // The current entry is checked first. If its key does not match the
                        // boundary's UniqueId, the whole list is searched; with no match, no ID is
                        // written.
                        if (nCurrentPlNList < restoredPlacementIdList.Count)
                        {
                            if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, _BoundaryLeg.Element.UniqueId, true) == 0)
                            {
                                bStartTransaction = true;
                            }
                            else // if the spec element id changed, then run a search...
                            {
                                for (int bind=0; bind < restoredPlacementIdList.Count; bind++)
                                {
                                    if (string.Compare(restoredPlacementIdList[bind].Key, _BoundaryLeg.Element.UniqueId, true) == 0)
                                    {
                                        nCurrentPlNList = bind;
                                        bStartTransaction = true;

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Get the surface element for the point given the point list above...
                Element _SurfaceElement = RevitUtility.GetSurfaceContainingPoint(boundarylist[loop], _PlantPlacementSettings.SurfaceList);

                // Move the next existing plant to this point, or create a new plant...
                if ((_SurfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                    && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                {
                    existingElement = _ExistingPlantList[0];
                    LocationPoint existingElementLocationPoint = existingElement.Location as LocationPoint;

                    if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(boundarylist[loop], new Eps_Point(existingElementLocationPoint.Point)))
                    {
                        // Only X and Y move; the plant keeps its elevation.
                        XYZ difference = new XYZ(boundarylist[loop].XYZ.X - existingElementLocationPoint.Point.X, boundarylist[loop].XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                        ElementTransformUtils.MoveElement(_Document, existingElement.Id, difference);
                    }

                    _ExistingPlantList.RemoveAt(0);
                }
                else
                {
                    TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                    existingElement = RevitUtility.NewFamilyInstance(_Document,
                                                                     boundarylist[loop].XY,
                                                                     _PlantPlacementSettings.Type,
                                                                     _SurfaceElement,
                                                                     _PlantPlacementSettings.Level,
                                                                     StructuralType.NonStructural,
                                                                     bInTransaction,
                                                                     ref transactionContainer);
                    _PlantPlacementSettings.TransactionContainer = transactionContainer;
                }

                // Set the new element's values with the values passed in...
                // Set the height parameter
                if (bCheckHeight)
                {
                    Parameter heightParameter = existingElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                    if (heightParameter != null)
                    {
                        double doubleheightParameter = heightParameter.AsDouble();

                        // The parameter is written when it differs from the target or when
                        // variance is set. Height 10 with variance 2 gives a value drawn from 8 to
                        // 12.
                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                        {
                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                            if (tolDouble > 0.0)
                            {
                                randomDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                            }
                            else
                            {
                                randomDouble = _PlantPlacementSettings.Height;
                            }
                            heightParameter.Set(randomDouble);
                        }
                    }
                    else
                        bCheckHeight = false;
                }

                // Set the width parameter...
                if (bCheckWidth)
                {
                    Parameter widthParameter = existingElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                    if (widthParameter != null)
                    {
                        double doubleWidthParameter = widthParameter.AsDouble();

                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                        {
                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                            if (tolDouble > 0.0)
                            {
                                randomDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                            }
                            else
                            {
                                randomDouble = _PlantPlacementSettings.Width;
                            }
                            widthParameter.Set(randomDouble);
                        }
                    }
                    else
                        bCheckWidth = false;
                }

                // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                if (_BoundaryLeg.Element != null)
                {
                    if (bUpdateExisting)
                    {
                        // The ID is written only while a matching entry was found for this point.
                        // A family without the parameter turns ID updates off for the rest of the
                        // run.
                        if (bStartTransaction)
                        {
                            Parameter addressParameter = existingElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                            if (addressParameter != null)
                            {
                                addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                            }
                            else
                                bUpdateExisting = false;
                        }
                    }
                }

                // Add the new element into the group that is going to be tagged.
                elementSet.Insert(existingElement);

                progressbarform.UpdateProgressBar(1); // this is the smallest unit of one

                // The match flag is cleared per point so each point starts its lookup afresh.
                bStartTransaction = false;
            }

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            // The short pause lets the full bar show before the form closes.
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any extry plants in the elementSet, then create tags on them...
            if (!elementSet.IsEmpty)
            {
                // Tag picking is skipped on re-placement, but grouping still runs inside
                // CreateTag.
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;

                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }// end of DrawOrderedGrove()...

        /// <summary>
        /// This method places a single plant based component along a given buildpad or centerline.
        /// </summary>
        public static void PlaceSingleOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg)
        {
            PlaceSingleOnLeg(_Document, _PlantPlacementSettings, _Leg, null);
        }

        /// <summary>
        /// This method places a single plant based component along a given buildpad or centerline.
        /// </summary>
        public static void PlaceSingleOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg, FamilyInstance _ExistingPlant)
        {
            Eps_Point pnt = new Eps_Point();
            Eps_Leg currentLeg = null;
            double distOnLeg = 0.0;

            if (_Leg == null)
                return;

            // The set of elements that are created.
            ElementSet elementSet = new ElementSet();

            // Used to alter the height and width of the element to create the variants.
            FamilyInstance newElement;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;
            double startDist = 0.0;

            // Get the total length of the legs to place elements along...
            double totalLength = RevitGeometry.eplGeoE_CalcLegListLength(_Leg);
            
            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bUseSameOnTagSetting = false;
            bool bStartTransaction = false;
            int nCurrentPlNList = 0;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            // The bar counts distance up to the midpoint, truncated to whole units; a chain of
            // 41.6 gives a maximum of 21.
            progressbarform.MaxValue = System.Convert.ToInt32(totalLength / 2.0);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            List<KeyValuePair<string, string>> restoredPlacementIdList = new List<KeyValuePair<string, string>>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Here bStartTransaction marks the first placement, which creates the ID record
                // once; it does not start a transaction itself.
                bStartTransaction = true;

                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList;
            }
            
            currentLeg = _Leg;
            for (; currentLeg != null; currentLeg = currentLeg.Next)
            {
                if (currentLeg.Line != null)
                {
                    // The leg's horizontal length is added to the running total first; the plant
                    // is placed only on the leg where that total first reaches half of the whole
                    // chain's length.
                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(currentLeg.Line.StartPnt, currentLeg.Line.EndPnt, ref distOnLeg);
                    startDist += distOnLeg;

                    // A leg that ends before the midpoint is skipped. Progress still advances by
                    // its length, and the ID match state is cleared so the next leg looks up its
                    // own element.
                    if (!RevitDefines.GE(startDist, (totalLength / 2.0)))
                    {
                        progressbarform.UpdateProgressBar(System.Convert.ToInt32(distOnLeg));

                        bUseSameOnTagSetting = false;
                        continue;
                    }

                    // Add the guid add its associated group for the plant elements.
                    // Only if the element isn't null, which means its a virtual build spec...
                    if (currentLeg.Element != null)
                    {
                        // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                        // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                        // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                        if (bUpdateExisting && !bUseSameOnTagSetting)
                        {
                            if (bStartTransaction)
                            {
                                bStartTransaction = false;

                                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                {
                                    //set up the unique codes and associcated values for this bpp
                                    //element.
                                    // 1) Generate the guid and use it for the entire spec for coding.
                                    restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Leg.ElementList);
                                }
                                else
                                {
                                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                   _Document.PathName,
                                                                                                   "PlacePlantNoPositioning",
                                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                   new List<string>(), -1, false);

                                    warningOptionsForm.ShowDialog();

                                    bUpdateExisting = false;
                                }
                            }

                            if (nCurrentPlNList < restoredPlacementIdList.Count)
                            {
                                if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                {
                                    bUseSameOnTagSetting = true;
                                }
                                else // if the spec element id changed, then run a search...
                                {
                                    for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                    {
                                        if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                        {
                                            nCurrentPlNList = nind;
                                            bUseSameOnTagSetting = true;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Calculate the distOnLeg we are at exactly on the leg...
                    EPShared.eplGeoE_FindStaOffPointAlongLine(currentLeg.Line, (totalLength / 2.0) - (startDist - distOnLeg), 0, ref pnt);

                    // Get the surface element for this point...
                    Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                    // Move the existing plant to this point, or create a new plant...
                    if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                        && _ExistingPlant != null)
                    {
                        newElement = _ExistingPlant;
                        LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                        if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                        {
                            XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                            ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                        }
                    }
                    else
                    {
                        TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                        newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                    pnt.XY,
                                                                    _PlantPlacementSettings.Type,
                                                                    surfaceElement,
                                                                    _PlantPlacementSettings.Level,
                                                                    StructuralType.NonStructural,
                                                                    bInTransaction,
                                                                    ref transactionContainer);
                        _PlantPlacementSettings.TransactionContainer = transactionContainer;
                    }      

                    // Check the height parameter
                    Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                    if (heightParameter != null)
                    {
                        double doubleheightParameter = heightParameter.AsDouble();

                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                        {
                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                            if (tolDouble > 0.0)
                            {
                                rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                            }
                            else
                            {
                                rndmDouble = _PlantPlacementSettings.Height;
                            }
                            heightParameter.Set(rndmDouble);
                        }
                    }

                    // Check the width parameter
                    Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                    if (widthParameter != null)
                    {
                        double doubleWidthParameter = widthParameter.AsDouble();

                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                        {
                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                            if (tolDouble > 0.0)
                            {
                                rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                            }
                            else
                            {
                                rndmDouble = _PlantPlacementSettings.Width;
                            }
                            widthParameter.Set(rndmDouble);
                        }
                    }

                    // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                    if (currentLeg.Element != null)
                    {
                        if (bUpdateExisting)
                        {
                            if (bUseSameOnTagSetting)
                            {
                                Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                if (addressParameter != null)
                                {
                                    addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                }
                                else
                                    bUpdateExisting = false;
                            }
                        }
                    }

                    elementSet.Insert(newElement);

                    // Only one plant is placed per call, so the loop ends as soon as the midpoint
                    // leg is handled.
                    break;
                }
                else if (currentLeg.Arc != null) // we have a true arc...
                {
                    // Get the length of the arc to calculate the actual distOnLeg we are
                    // exactly going to be placing the element...
                    totalLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(currentLeg.Arc.Radius, currentLeg.Arc.Delta);

                    // Calculate the distOnLeg we are at exactly on the leg...
                    EPShared.eplGeoE_FindStaOffPointAlongArc(currentLeg.Arc, (totalLength / 2.0), 0.0, ref pnt);

                    // distOnLeg here still holds the last line leg's length, since arcs do not
                    // recompute it.
                    startDist += distOnLeg;
                    if (RevitDefines.GE(startDist, (totalLength / 2.0)))
                    {
                        // Add the guid add its associated group for the plant elements.
                        // Only if the element isn't null, which means its a virtual build spec...
                        if (currentLeg.Element != null)
                        {
                            // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                            // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                            // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                            if (bUpdateExisting && !bUseSameOnTagSetting)
                            {
                                if (bStartTransaction)
                                {
                                    bStartTransaction = false;

                                    if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                    {
                                        //set up the unique codes and associcated values for this bpp
                                        //element.
                                        // 1) Generate the guid and use it for the entire spec for coding.
                                        restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Leg.ElementList);
                                    }
                                    else
                                    {
                                        WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                       _Document.PathName,
                                                                                                       "PlacePlantNoPositioning",
                                                                                                       EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                       EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                       EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                       EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                       new List<string>(), -1, false);

                                        warningOptionsForm.ShowDialog();

                                        bUpdateExisting = false;
                                    }
                                }

                                if (nCurrentPlNList < restoredPlacementIdList.Count)
                                {
                                    if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                    {
                                        bUseSameOnTagSetting = true;
                                    }
                                    else // if the spec element id changed, then run a search...
                                    {
                                        for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                        {
                                            if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                            {
                                                nCurrentPlNList = nind;
                                                bUseSameOnTagSetting = true;

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Calculate the distOnLeg we are at exactly on the leg...
                        EPShared.eplGeoE_FindStaOffPointAlongArc(currentLeg.Arc, (totalLength / 2.0), 0.0, ref pnt);

                        // Get the surface element for this point...
                        Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                        // Move the existing plant to this point, or create a new plant...
                        if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                            && _ExistingPlant != null)
                        {
                            newElement = _ExistingPlant;
                            LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                            if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                            {
                                XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                                ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                            }
                        }
                        else
                        {
                            TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                            newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                        pnt.XY,
                                                                        _PlantPlacementSettings.Type,
                                                                        surfaceElement,
                                                                        _PlantPlacementSettings.Level,
                                                                        StructuralType.NonStructural,
                                                                        bInTransaction,
                                                                        ref transactionContainer);
                            _PlantPlacementSettings.TransactionContainer = transactionContainer;
                        }     

                        // Check the height parameter
                        Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (heightParameter != null)
                        {
                            if (!RevitDefines.EQ(heightParameter.AsDouble(), _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Height;
                                }
                                heightParameter.Set(rndmDouble);
                            }
                        }

                        // Check the width parameter
                        Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (widthParameter != null)
                        {
                            if (!RevitDefines.EQ(widthParameter.AsDouble(), _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Width;
                                }
                                widthParameter.Set(rndmDouble);
                            }
                        }

                        // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                        if (currentLeg.Element != null)
                        {
                            if (bUpdateExisting)
                            {
                                if (bUseSameOnTagSetting)
                                {
                                    heightParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                    if (heightParameter != null)
                                    {
                                        heightParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                    }
                                    else
                                        bUpdateExisting = false;
                                }
                            }
                        }

                        elementSet.Insert(newElement);
                        // As with the line branch, only one plant is placed and the walk stops
                        // here.
                        break;
                    }
                }

                // Legs that do not reach the midpoint advance the progress bar by their length in
                // whole units.
                progressbarform.UpdateProgressBar(System.Convert.ToInt32(distOnLeg));

                bUseSameOnTagSetting = false;
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any extry plants in the elementSet, then create tags on them...
            if (!elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;

                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }// end of PlaceSingleOnLeg()...


        /// <summary>
        /// This is where the base plant is placed along a place based on the settings from the spcae schedule, and where we
        /// create all new plant familiy instances and the rest of the associated things like height when placed, instead of doing 
        /// in the individual commands themselves. This keeps the code short and simple between the plant based commands.
        /// </summary>
        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg)
        {
            // The chain's own elements key the placement IDs.
            PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, _Leg, _Leg.ElementList, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg, List<Element> _OrigLegElementSet)
        {
            PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, _Leg, _OrigLegElementSet, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg, List<FamilyInstance> _MovePlantList)
        {
            PlaceCenterRowOnLeg(_Document, _PlantPlacementSettings, _Leg, _Leg.ElementList, _MovePlantList);
        }

        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg, List<Element> _OrigLegElementSet, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            Eps_Leg currentLeg = null;
            double dBearingHorzNextPnt = 0.0;
            double dDistHorzNextPnt = 0.0;
            double distBetMarkers = 0.0;
            double dStartPoint = _PlantPlacementSettings.StartingDistance;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;

            if (_Leg == null)
                return;

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> lastPntList = new List<Eps_Point>();

            FamilyInstance newElement;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bUseSameOnTagSetting = false;
            bool bStartTransaction = false;
            int nCurrentPlNList = 0;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            // The bar spans the chain length after the starting offset, in whole units.
            progressbarform.MaxValue = System.Convert.ToInt32(RevitGeometry.eplGeoE_CalcLegListLength(_Leg) - dStartPoint);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            List<KeyValuePair<string, string>> restoredPlacementIdList = new List<KeyValuePair<string, string>>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;
                
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList;
            }

            currentLeg = _Leg;
            for (; currentLeg != null; currentLeg = currentLeg.Next)
            {
                if (currentLeg.Line != null)
                {
                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(currentLeg.Line.StartPnt, currentLeg.Line.EndPnt, ref dBearingHorzNextPnt);
                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(currentLeg.Line.StartPnt, currentLeg.Line.EndPnt, ref dDistHorzNextPnt);

                    // The start point is greater than the leg length, 
                    // so recalculate what you need to substract off of the start point.
                    if (dStartPoint > dDistHorzNextPnt)
                    {
                        dStartPoint -= dDistHorzNextPnt;
                    }
                    else
                    {
                        // Keep looking for the starting point until you're out of bounds that we're currently in.
                        distBetMarkers = dStartPoint;
                        // Stations run from the carried-over start in steps of dSpacing up to and
                        // including the leg's end, so a plant can fall exactly on a shared vertex.
                        while (distBetMarkers <= dDistHorzNextPnt)
                        {
                            // Calculate the first pnt of interest along this leg...
                            EPShared.eplGeoE_CalcPolarToXY(currentLeg.Line.StartPnt, dBearingHorzNextPnt, distBetMarkers, ref pnt);

                            // A station on the end of one leg and the start of the next can give
                            // the same point twice; any point already placed in this run is
                            // skipped.
                            if (!RevitUtility.IsPointInPointList(pnt, lastPntList))
                            {
                                // Add the guid add its associated group for the plant elements.
                                // Only if the element isn't null, which means its a virtual build spec...
                                if (currentLeg.Element != null)
                                {
                                    // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                                    // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                                    // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                                    if (bUpdateExisting && !bUseSameOnTagSetting)
                                    {
                                        if (bStartTransaction)
                                        {
                                            bStartTransaction = false;

                                            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                            {
                                                //set up the unique codes and associcated values for this bpp
                                                //element.
                                                // 1) Generate the guid and use it for the entire spec for coding.
                                                restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _OrigLegElementSet);
                                            }
                                            else
                                            {
                                                WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                               _Document.PathName,
                                                                                                               "PlacePlantNoPositioning",
                                                                                                               EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                               EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                               EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                               EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                               new List<string>(), -1, false);

                                                warningOptionsForm.ShowDialog();

                                                bUpdateExisting = false;
                                            }
                                        }

                                        if (nCurrentPlNList < restoredPlacementIdList.Count)
                                        {
                                            if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                            {
                                                bUseSameOnTagSetting = true;
                                            }
                                            else // if the spec element id changed, then run a search...
                                            {
                                                for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                                {
                                                    if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                                    {
                                                        nCurrentPlNList = nind;
                                                        bUseSameOnTagSetting = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                lastPntList.Add(pnt);

                                Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                                // Move the next existing plant to this point, or create a new plant...
                                if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                                    && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                                {
                                    newElement = _ExistingPlantList[0];
                                    LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                                    if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                                    {
                                        XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                                        ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                                    }

                                    // Reused plants are taken in list order, one per new station.
                                    _ExistingPlantList.RemoveAt(0);
                                }
                                else
                                {
                                    TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                                    newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                                pnt.XY,
                                                                                _PlantPlacementSettings.Type,
                                                                                surfaceElement,
                                                                                _PlantPlacementSettings.Level,
                                                                                StructuralType.NonStructural,
                                                                                bInTransaction,
                                                                                ref transactionContainer);
                                    _PlantPlacementSettings.TransactionContainer = transactionContainer;
                                }                                    

                                // Check the height parameter
                                if (bCheckHeight)
                                {
                                    Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                                    if (heightParameter != null)
                                    {
                                        double doubleheightParameter = heightParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height;
                                            }
                                            heightParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckHeight = false;
                                }

                                // Check the width parameter
                                if (bCheckWidth)
                                {
                                    Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                                    if (widthParameter != null)
                                    {
                                        double doubleWidthParameter = widthParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width;
                                            }
                                            widthParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckWidth = false;
                                }

                                // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                                if (currentLeg.Element != null)
                                {
                                    if (bUpdateExisting)
                                    {
                                        if (bUseSameOnTagSetting)
                                        {
                                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                            if (addressParameter != null)
                                            {
                                                addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                            }
                                            else
                                                bUpdateExisting = false;
                                        }
                                    }
                                }

                                // Add the new element into the group that is going to be tagged.
                                elementSet.Insert(newElement);
                            }

                            // Progress advances per station, including skipped duplicates.
                            progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                            // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                            distBetMarkers += dSpacing;
                        }// end of while (distBetMarkers <= dDistHorzNextPnt)

                        // Reset the starting point to the place where the routine left off and continue this routine again on the next leg of whatever polylgeleg you are on...
                        dStartPoint = distBetMarkers - dDistHorzNextPnt;
                    }// end of if start point is greater than the length (else portion)...         
                }// end of if (currentLeg.Line != null)
                else if (currentLeg.Arc != null)
                {
                    // Arc length is radius times delta, which assumes Delta is in radians.
                    dDistHorzNextPnt = currentLeg.Arc.Radius * currentLeg.Arc.Delta;

                    if (dStartPoint > dDistHorzNextPnt)
                    {
                        dStartPoint -= dDistHorzNextPnt;
                    }
                    else
                    {
                        // Keep looking for the starting point until you're out of bounds that we're currently in.
                        distBetMarkers = dStartPoint;
                        while (distBetMarkers <= dDistHorzNextPnt)
                        {
                            // Calculate the first pnt of interest along this leg...
                            EPShared.eplGeoE_FindStaOffPointAlongArc(currentLeg.Arc, distBetMarkers, 0.0, ref pnt);

                            if (!RevitUtility.IsPointInPointList(pnt, lastPntList))
                            {
                                // Add the guid add its associated group for the plant elements.
                                // Only if the element isn't null, which means its a virtual build spec...
                                if (currentLeg.Element != null)
                                {
                                    // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                                    // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                                    // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                                    if (bUpdateExisting && !bUseSameOnTagSetting)
                                    {
                                        if (bStartTransaction)
                                        {
                                            bStartTransaction = false;

                                            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                            {
                                                //set up the unique codes and associcated values for this bpp
                                                //element.
                                                // 1) Generate the guid and use it for the entire spec for coding.
                                                restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _OrigLegElementSet);
                                            }
                                            else
                                            {
                                                WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                               _Document.PathName,
                                                                                                               "PlacePlantNoPositioning",
                                                                                                               EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                               EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                               EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                               EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                               new List<string>(), -1, false);

                                                warningOptionsForm.ShowDialog();

                                                bUpdateExisting = false;
                                            }
                                        }

                                        if (nCurrentPlNList < restoredPlacementIdList.Count)
                                        {
                                            if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                            {
                                                bUseSameOnTagSetting = true;
                                            }
                                            else // if the spec element id changed, then run a search...
                                            {
                                                for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                                {
                                                    if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                                    {
                                                        nCurrentPlNList = nind;
                                                        bUseSameOnTagSetting = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                lastPntList.Add(pnt);

                                // Get the surface element for this point...
                                Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                                // Move the next existing plant to this point, or create a new plant...
                                if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                                    && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                                {
                                    newElement = _ExistingPlantList[0];
                                    LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                                    if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                                    {
                                        XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                                        ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                                    }

                                    _ExistingPlantList.RemoveAt(0);
                                }
                                else
                                {
                                    TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                                    newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                                pnt.XY,
                                                                                _PlantPlacementSettings.Type,
                                                                                surfaceElement,
                                                                                _PlantPlacementSettings.Level,
                                                                                StructuralType.NonStructural,
                                                                                bInTransaction,
                                                                                ref transactionContainer);
                                    _PlantPlacementSettings.TransactionContainer = transactionContainer;
                                }                                    

                                // Check the height parameter
                                if (bCheckHeight)
                                {
                                    Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                                    if (heightParameter != null)
                                    {
                                        double doubleheightParameter = heightParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height;
                                            }
                                            heightParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckHeight = false;
                                }

                                // Check the width parameter
                                if (bCheckWidth)
                                {
                                    Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                                    if (widthParameter != null)
                                    {
                                        double doubleWidthParameter = widthParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width;
                                            }
                                            widthParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckWidth = false;
                                }

                                // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                                if (currentLeg.Element != null)
                                {
                                    if (bUpdateExisting)
                                    {
                                        if (bUseSameOnTagSetting)
                                        {
                                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                            if (addressParameter != null)
                                            {
                                                addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                            }
                                            else
                                                bUpdateExisting = false;
                                        }
                                    }
                                }

                                // Add the new element into the group that is going to be tagged.
                                elementSet.Insert(newElement);
                            }

                            progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                            // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                            distBetMarkers += dSpacing;
                        }

                        // Clean up the startPoint length for the next leg...
                        dStartPoint = distBetMarkers - dDistHorzNextPnt;

                    }// end of if start point is less than the leg length (else portion)...
                }

                // The ID match is reset per leg so each leg re-checks its own element's UniqueId
                // against the placement ID list.
                bUseSameOnTagSetting = false;
            }

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any extry plants in the elementSet, then create tags on them...
            if (!elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;
                
                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }// end of PlaceCenterRowOnLeg()...

        /// <summary>
        /// This is where the alternate plant is placed along a place based on the settings from the spcae schedule, and where we create all new plant familiy instances
        /// and the rest of the associated things like height when placed, instead of doing it in the individual commands themselves.
        /// </summary>
        public static void PlaceAltRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg)
        {
            PlaceAltRowOnLeg(_Document, _PlantPlacementSettings, _Leg, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceAltRowOnLeg(Document _Document, PlacementSettings _PlantPlacementSettings, Eps_Leg _Leg, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            Eps_Leg currentLeg = null;
            double dBearingHorzNextPnt = 0.0;
            double dDistHorzNextPnt = 0.0;
            double distBetMarkers = 0.0;
            double dStartPoint = _PlantPlacementSettings.StartingDistance;
            double dSetback = _PlantPlacementSettings.SetbackSpacing;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;
            bool bOffsetRight = true;

            if (_Leg == null)
                return;

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> lastPntList = new List<Eps_Point>();

            FamilyInstance newElement;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bUseSameOnTagSetting = false;
            bool bStartTransaction = false;
            int nCurrentPlNList = 0;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = System.Convert.ToInt32(RevitGeometry.eplGeoE_CalcLegListLength(_Leg) - dStartPoint);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            List<KeyValuePair<string, string>> restoredPlacementIdList = new List<KeyValuePair<string, string>>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;
                
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
			{
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList;
			}

            currentLeg = _Leg;
            for (; currentLeg != null; currentLeg = currentLeg.Next)
            {
                if (currentLeg.Line != null)
                {
                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(currentLeg.Line.StartPnt, currentLeg.Line.EndPnt, ref dBearingHorzNextPnt);
                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(currentLeg.Line.StartPnt, currentLeg.Line.EndPnt, ref dDistHorzNextPnt);

                    // The start point is greater than the leg length,
                    // so recalculate what you need to substract off of the start point.
                    if (dStartPoint > dDistHorzNextPnt)
                    {
                        dStartPoint -= dDistHorzNextPnt;
                    }
                    else
                    {
                        // Keep looking for the starting point until you're out of bounds that we're currently in.
                        distBetMarkers = dStartPoint;
                        while (distBetMarkers <= dDistHorzNextPnt)
                        {
                            // Calcualte the first offset left or right based on the bool value,
                            // We're alternating the first pass by keeping bool going from one side looking over to the other pass...
                            EPShared.eplGeoE_CalcPolarToXY(currentLeg.Line.StartPnt, dBearingHorzNextPnt, distBetMarkers, ref pnt);

                            // Right is the bearing minus 90 degrees and left is the bearing plus
                            // 90 degrees, each at the setback distance from the centre station.
                            if (bOffsetRight)
                                EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt - (System.Math.PI / 2.0)), dSetback, ref pnt);
                            else
                                EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt + (System.Math.PI / 2.0)), dSetback, ref pnt);

                            // Change the value to the next call...
                            bOffsetRight = !bOffsetRight;

                            if (!RevitUtility.IsPointInPointList(pnt, lastPntList))
                            {
                                // Add the guid add its associated group for the plant elements.
                                // Only if the element isn't null, which means its a virtual build spec...
                                if (currentLeg.Element != null)
                                {
                                    // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                                    // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                                    // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                                    if (bUpdateExisting && !bUseSameOnTagSetting)
                                    {
                                        if (bStartTransaction)
                                        {
                                            bStartTransaction = false;

                                            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                            {
                                                //set up the unique codes and associcated values for this bpp
                                                //element.
                                                // 1) Generate the guid and use it for the entire spec for coding.
                                                restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Leg.ElementList);
                                            }
                                            else
                                            {
                                                WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                               _Document.PathName,
                                                                                                               "PlacePlantNoPositioning",
                                                                                                               EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                               EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                               EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                               EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                               new List<string>(), -1, false);

                                                warningOptionsForm.ShowDialog();

                                                bUpdateExisting = false;
                                            }
                                        }

                                        if (nCurrentPlNList < restoredPlacementIdList.Count)
                                        {
                                            if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                            {
                                                bUseSameOnTagSetting = true;
                                            }
                                            else // if the spec element id changed, then run a search...
                                            {
                                                for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                                {
                                                    if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                                    {
                                                        nCurrentPlNList = nind;
                                                        bUseSameOnTagSetting = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                lastPntList.Add(pnt);

                                Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                                // Move the next existing plant to this point, or create a new plant...
                                if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                                    && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                                {
                                    newElement = _ExistingPlantList[0];
                                    LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                                    if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                                    {
                                        XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                                        ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                                    }

                                    _ExistingPlantList.RemoveAt(0);
                                }
                                else
                                {
                                    TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                                    newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                                pnt.XY,
                                                                                _PlantPlacementSettings.Type,
                                                                                surfaceElement,
                                                                                _PlantPlacementSettings.Level,
                                                                                StructuralType.NonStructural,
                                                                                bInTransaction,
                                                                                ref transactionContainer);
                                    _PlantPlacementSettings.TransactionContainer = transactionContainer;
                                }   

                                // Set the new element's values with the values passed in...
                                // Set the height parameter
                                if (bCheckHeight)
                                {
                                    Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                                    if (heightParameter != null)
                                    {
                                        double doubleheightParameter = heightParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height;
                                            }
                                            heightParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckHeight = false;
                                }

                                // Set the width parameter...
                                if (bCheckWidth)
                                {
                                    Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                                    if (widthParameter != null)
                                    {
                                        double doubleWidthParameter = widthParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width;
                                            }
                                            widthParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckWidth = false;
                                }

                                // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                                if (currentLeg.Element != null)
                                {
                                    if (bUpdateExisting)
                                    {
                                        if (bUseSameOnTagSetting)
                                        {
                                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                            if (addressParameter != null)
                                            {
                                                addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                            }
                                            else
                                                bUpdateExisting = false;
                                        }
                                    }
                                }

                                elementSet.Insert(newElement);
                            }

                            progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                            // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                            distBetMarkers += dSpacing / 2.0;
                        }

                        // Reset the starting point to the place where the routine left off and continue this routine again on the next leg of whatever polylgeleg you are on...
                        dStartPoint = distBetMarkers - dDistHorzNextPnt;
                    }// end of if start point is greater than the length (else portion)...
                }// end of if (currentLeg.Line != null)
                else if (currentLeg.Arc != null)
                {
                    dDistHorzNextPnt = currentLeg.Arc.Radius * currentLeg.Arc.Delta;

                    if (dStartPoint > dDistHorzNextPnt)
                    {
                        dStartPoint -= dDistHorzNextPnt;
                    }
                    else
                    {
                        // Keep looking for the starting point until you're out of bounds that we're currently in.
                        distBetMarkers = dStartPoint;
                        while (distBetMarkers <= dDistHorzNextPnt)
                        {
                            // Calculate the first pnt of interest along this leg...
                            EPShared.eplGeoE_FindStaOffPointAlongArc(currentLeg.Arc, distBetMarkers, 0.0, ref pnt);

                            // Calculate the tangent direction...
                            EPShared.eplGeoE_CalcTangentDirOfArc(pnt, currentLeg.Arc.RadiusPnt, currentLeg.Arc.Direction, ref dBearingHorzNextPnt);

                            // Calcualte the first offset left or right based on the bool value,
                            // We're alternating the first pass by keeping bool going from one side looking over to the other pass...
                            if (bOffsetRight)
                                EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt - (System.Math.PI / 2.0)), dSetback, ref pnt);
                            else
                                EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt + (System.Math.PI / 2.0)), dSetback, ref pnt);

                            // Change the value to the next call...
                            bOffsetRight = !bOffsetRight;

                            if (!RevitUtility.IsPointInPointList(pnt, lastPntList))
                            {
                                // Add the guid add its associated group for the plant elements.
                                // Only if the element isn't null, which means its a virtual build spec...
                                if (currentLeg.Element != null)
                                {
                                    // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                                    // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                                    // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                                    if (bUpdateExisting && !bUseSameOnTagSetting)
                                    {
                                        if (bStartTransaction)
                                        {
                                            bStartTransaction = false;

                                            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                            {
                                                //set up the unique codes and associcated values for this bpp
                                                //element.
                                                // 1) Generate the guid and use it for the entire spec for coding.
                                                restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Leg.ElementList);
                                            }
                                            else
                                            {
                                                WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                               _Document.PathName,
                                                                                                               "PlacePlantNoPositioning",
                                                                                                               EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                               EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                               EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                               EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                               new List<string>(), -1, false);

                                                warningOptionsForm.ShowDialog();

                                                bUpdateExisting = false;
                                            }
                                        }

                                        if (nCurrentPlNList < restoredPlacementIdList.Count)
                                        {
                                            if (string.Compare(restoredPlacementIdList[nCurrentPlNList].Key, currentLeg.Element.UniqueId, true) == 0)
                                            {
                                                bUseSameOnTagSetting = true;
                                            }
                                            else // if the spec element id changed, then run a search...
                                            {
                                                for (int nind = 0; nind < restoredPlacementIdList.Count; nind++)
                                                {
                                                    if (string.Compare(restoredPlacementIdList[nind].Key, currentLeg.Element.UniqueId, true) == 0)
                                                    {
                                                        nCurrentPlNList = nind;
                                                        bUseSameOnTagSetting = true;

                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                lastPntList.Add(pnt);

                                // Get the surface element for this point...
                                Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                                // Move the next existing plant to this point, or create a new plant...
                                if ((surfaceElement == null
                                    || _PlantPlacementSettings.GenericModelIDList != null)
                                    && _ExistingPlantList != null
                                    && _ExistingPlantList.Count > 0)
                                {
                                    newElement = _ExistingPlantList[0];

                                    LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                                    if (existingElementLocationPoint != null
                                        && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                                    {
                                        XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                                        ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                                    }

                                    _ExistingPlantList.RemoveAt(0);
                                }
                                else
                                {
                                    TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                                    newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                                pnt.XY,
                                                                                _PlantPlacementSettings.Type,
                                                                                surfaceElement,
                                                                                _PlantPlacementSettings.Level,
                                                                                StructuralType.NonStructural,
                                                                                bInTransaction,
                                                                                ref transactionContainer);
                                    _PlantPlacementSettings.TransactionContainer = transactionContainer;
                                }     

                                // Set the new element's values with the values passed in...
                                // Set the height parameter
                                if (bCheckHeight)
                                {
                                    Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                                    if (heightParameter != null)
                                    {
                                        double doubleheightParameter = heightParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Height;
                                            }
                                            heightParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckHeight = false;
                                }

                                // Set the width parameter...
                                if (bCheckWidth)
                                {
                                    Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                                    if (widthParameter != null)
                                    {
                                        double doubleWidthParameter = widthParameter.AsDouble();

                                        if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                                        {
                                            tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                            if (tolDouble > 0.0)
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                            }
                                            else
                                            {
                                                rndmDouble = _PlantPlacementSettings.Width;
                                            }
                                            widthParameter.Set(rndmDouble);
                                        }
                                    }
                                    else
                                        bCheckWidth = false;
                                }

                                // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                                if (currentLeg.Element != null)
                                {
                                    if (bUpdateExisting)
                                    {
                                        if (bUseSameOnTagSetting)
                                        {
                                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                                            if (addressParameter != null)
                                            {
                                                addressParameter.Set(restoredPlacementIdList[nCurrentPlNList].Value); // GenericModel name value...
                                            }
                                            else
                                                bUpdateExisting = false;
                                        }
                                    }
                                }

                                elementSet.Insert(newElement);
                            }

                            progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                            // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                            distBetMarkers += dSpacing / 2.0;
                        }

                        // Clean up the startPoint length for the next leg...
                        dStartPoint = distBetMarkers - dDistHorzNextPnt;
                    }// end of if start point is less than the leg length (else portion)...
                }

                bUseSameOnTagSetting = false;
            }

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any extry plants in the elementSet, then create tags on them...
            if (!elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;
                
                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }// end of PlaceAltRowOnLeg()...





		/// <summary>
		/// This is where the base plant is placed along a place based on the settings from the spcae schedule, and where we
		/// create all new plant familiy instances and the rest of the associated things like height when placed, instead of doing 
		/// in the individual commands themselves. This keeps the code short and simple between the plant based commands.
		/// </summary>
		public static ElementSet PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line)
		{
			return PlaceCenterRowOnLine(_Document, _PlantPlacementSettings, _Element, _Line, true, null);
		}

        // A method overload for ModifyPlant...
        public static ElementSet PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line, List<FamilyInstance> _ExistingPlantList)
        {
            return PlaceCenterRowOnLine(_Document, _PlantPlacementSettings, _Element, _Line, true, _ExistingPlantList);
        }

        public static ElementSet PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line, bool _bCreateGroupTag, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            double dBearingHorzNextPnt = 0.0;
            double dDistHorzNextPnt = 0.0;
            double distBetMarkers = 0.0;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;

            if (_Line == null)
                return null;

            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref dBearingHorzNextPnt);
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref dDistHorzNextPnt);

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> indexList = new List<Eps_Point>();

            FamilyInstance newElement = null;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bStartTransaction = false;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = System.Convert.ToInt32(dDistHorzNextPnt - _PlantPlacementSettings.StartingDistance);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            KeyValuePair<string, string> restoredPlacementIdList = new KeyValuePair<string, string>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;
                
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bInTransaction = false;

                // A single-line placement uses only the first stored ID entry.
                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList[0];
            }

            // Keep looking for the starting point until you're out of bounds that we're currently in.
            distBetMarkers = _PlantPlacementSettings.StartingDistance;
            while (distBetMarkers <= dDistHorzNextPnt)
            {
                // Calculate the first pnt of interest along this leg...
                EPShared.eplGeoE_CalcPolarToXY(_Line.StartPnt, dBearingHorzNextPnt, distBetMarkers, ref pnt);

                if (!RevitUtility.IsPointInPointList(pnt, indexList))
                {
                    // Add the guid add its associated group for the plant elements.
                    // Only if the element isn't null, which means its a virtual build spec...
                    if (_Element != null)
                    {
                        // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                        // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                        // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                        if (bUpdateExisting)
                        {
                            if (bStartTransaction)
                            {
                                bStartTransaction = false;

                                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                {
                                    //set up the unique codes and associcated values for this bpp
                                    //element.
                                    // 1) Generate the guid and use it for the entire spec for coding.
                                    restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Element);
                                }
                                else
                                {
                                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                   _Document.PathName,
                                                                                                   "PlacePlantNoPositioning",
                                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                   new List<string>(), -1, false);

                                    warningOptionsForm.ShowDialog();

                                    bUpdateExisting = false;
                                }
                            }
                        }
                    }

                    indexList.Add(pnt);

                    Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                    // Move the next existing plant to this point, or create a new plant...
                    if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                        && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                    {
                        newElement = _ExistingPlantList[0];
                        LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                        if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                        {
                            XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                            ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                        }

                        _ExistingPlantList.RemoveAt(0);
                    }
                    else
                    {
                        TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                        newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                    pnt.XY,
                                                                    _PlantPlacementSettings.Type,
                                                                    surfaceElement,
                                                                    _PlantPlacementSettings.Level,
                                                                    StructuralType.NonStructural,
                                                                    bInTransaction,
                                                                    ref transactionContainer);
                        _PlantPlacementSettings.TransactionContainer = transactionContainer;
                    }  

                    // Check the height parameter
                    if (bCheckHeight)
                    {
                        Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (heightParameter != null)
                        {
                            double doubleheightParameter = heightParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Height;
                                }
                                heightParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckHeight = false;
                    }

                    // Check the width parameter
                    if (bCheckWidth)
                    {
                        Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (widthParameter != null)
                        {
                            double doubleWidthParameter = widthParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Width;
                                }
                                widthParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckWidth = false;
                    }

                    // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                    if (_Element != null)
                    {
                        // The ID is written only when the stored key is this element's UniqueId,
                        // compared without case.
                        if (bUpdateExisting && (string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0))
                        {
                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                            if (addressParameter != null)
                            {
                                addressParameter.Set(restoredPlacementIdList.Value); // GenericModel name value...
                            }
                            else
                                bUpdateExisting = false;
                        }
                    }

                    elementSet.Insert(newElement);
                }

                progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                distBetMarkers += dSpacing;
            }// end of while (distBetMarkers <= dDistHorzNextPnt)            

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any plants and we are suppose to create a tag on them...
            if (_bCreateGroupTag && !elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;

                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }

            return elementSet;
        }// end of PlaceCenterRowOnLine()...

		/// <summary>
		/// This is where the alternate plant is placed along a place based on the settings from the spcae schedule, and where we create all new plant familiy instances
		/// and the rest of the associated things like height when placed, instead of doing it in the individual commands themselves.
		/// </summary>
		public static ElementSet PlaceAltRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line)
		{
			bool bOffsetRight = true;
			// A new run on a line always starts on the right side.
			return PlaceAltRowOnLine(_Document, _PlantPlacementSettings, _Element, _Line, ref bOffsetRight, true, null);
		}

        // A method overload for ModifyPlant...
        public static ElementSet PlaceAltRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line, List<FamilyInstance> _ExistingPlantList)
        {
            bool bOffsetRight = true;
            return PlaceAltRowOnLine(_Document, _PlantPlacementSettings, _Element, _Line, ref bOffsetRight, true, _ExistingPlantList);
        }

        public static ElementSet PlaceAltRowOnLine(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Line _Line, ref bool _bOffsetRight, bool _bCreateGroupTag, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            double dBearingHorzNextPnt = 0.0;
            double dDistHorzNextPnt = 0.0;
            double distBetMarkers = 0.0;
            double dSetback = _PlantPlacementSettings.SetbackSpacing;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;

            if (_Line == null)
                return null;

            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref dBearingHorzNextPnt);
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref dDistHorzNextPnt);

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> indexList = new List<Eps_Point>();

            FamilyInstance newElement = null;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bStartTransaction = false;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = System.Convert.ToInt32(dDistHorzNextPnt - _PlantPlacementSettings.StartingDistance);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            // This shouldn't be the case with a mulitple point placeholder, but I am going leave this structure here.
            KeyValuePair<string, string> restoredPlacementIdList = new KeyValuePair<string, string>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;
                
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
			{
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList[0];
			}

            // Keep looking for the starting point until you're out of bounds that we're currently in.
            distBetMarkers = _PlantPlacementSettings.StartingDistance;
            while (distBetMarkers <= dDistHorzNextPnt)
            {
                // Calcualte the first offset left or right based on the bool value,
                // We're alternating the first pass by keeping bool going from one side looking over to the other pass...
                EPShared.eplGeoE_CalcPolarToXY(_Line.StartPnt, dBearingHorzNextPnt, distBetMarkers, ref pnt);

                // This flag is passed by reference, so a caller placing several lines in a row can
                // keep the alternation going from one line to the next.
                if (_bOffsetRight)
                    EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt - (System.Math.PI / 2.0)), dSetback, ref pnt);
                else
                    EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt + (System.Math.PI / 2.0)), dSetback, ref pnt);

                // Change the value to the next call...
                _bOffsetRight = !_bOffsetRight;

                if (!RevitUtility.IsPointInPointList(pnt, indexList))
                {
                    // Add the guid add its associated group for the plant elements.
                    // Only if the element isn't null, which means its a virtual build spec...
                    if (_Element != null)
                    {
                        // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                        // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                        // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                        if (bUpdateExisting)
                        {
                            if (bStartTransaction)
                            {
                                bStartTransaction = false;

                                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                {
                                    //set up the unique codes and associcated values for this bpp
                                    //element.
                                    // 1) Generate the guid and use it for the entire spec for coding.
                                    restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Element);
                                }
                                else
                                {
                                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                   _Document.PathName,
                                                                                                   "PlacePlantNoPositioning",
                                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                   new List<string>(), -1, false);

                                    warningOptionsForm.ShowDialog();

                                    bUpdateExisting = false;
                                }
                            }
                        }
                    }

                    indexList.Add(pnt);

                    Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                    // Move the next existing plant to this point, or create a new plant...
                    if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                        && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                    {
                        newElement = _ExistingPlantList[0];
                        LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                        if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                        {
                            XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                            ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                        }

                        _ExistingPlantList.RemoveAt(0);
                    }
                    else
                    {
                        TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                        newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                    pnt.XY,
                                                                    _PlantPlacementSettings.Type,
                                                                    surfaceElement,
                                                                    _PlantPlacementSettings.Level,
                                                                    StructuralType.NonStructural,
                                                                    bInTransaction,
                                                                    ref transactionContainer);
                        _PlantPlacementSettings.TransactionContainer = transactionContainer;
                    }  

                    // Check the height parameter
                    if (bCheckHeight)
                    {
                        Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (heightParameter != null)
                        {
                            double doubleheightParameter = heightParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Height;
                                }
                                heightParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckHeight = false;
                    }

                    // Check the width parameter
                    if (bCheckWidth)
                    {
                        Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (widthParameter != null)
                        {
                            double doubleWidthParameter = widthParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Width;
                                }
                                widthParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckWidth = false;
                    }

                    // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                    if (_Element != null)
                    {
                        if (bUpdateExisting && (string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0))
                        {
                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                            if (addressParameter != null)
                            {
                                addressParameter.Set(restoredPlacementIdList.Value); // GenericModel name value...
                            }
                            else
                                bUpdateExisting = false;
                        }
                    }

                    // Add the new element into the group that is going to be tagged.
                    elementSet.Insert(newElement);
                }

                progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                distBetMarkers += dSpacing / 2.0;
            }// end of while (distBetMarkers <= dDistHorzNextPnt)            

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            // If we have any plants and we are suppose to create a tag on them...
            if (_bCreateGroupTag && !elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;

                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }

            return elementSet;
        }// end of PlaceAltRowOnLine()...

        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Arc _Arc)
        {
            PlaceCenterRowOnArc(_Document, _PlantPlacementSettings, _Element, _Arc, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Arc _Arc, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            double distBetMarkers = 0.0;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;
            double dDistHorzNextPnt = 0.0; // Final variable used to store the arc length for the setbacks...

            if (_Arc == null)
                return;

            // Arc length is radius times delta, taken as radians.
            dDistHorzNextPnt = _Arc.Radius * _Arc.Delta;

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> indexList = new List<Eps_Point>();

            FamilyInstance newElement;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bStartTransaction = false;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            // The bar spans the arc length after the starting offset, in whole units.
            progressbarform.MaxValue = System.Convert.ToInt32(dDistHorzNextPnt - _PlantPlacementSettings.StartingDistance);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            // This shouldn't be the case with a mulitple point placeholder, but I am going leave this structure here.
            KeyValuePair<string, string> restoredPlacementIdList = new KeyValuePair<string, string>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;

                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList[0];
            }

            // Keep looking for the starting point until you're out of bounds that we're currently in.
            distBetMarkers = _PlantPlacementSettings.StartingDistance;
            while (distBetMarkers <= dDistHorzNextPnt)
            {
                // Calculate the first pnt of interest along this leg...
                EPShared.eplGeoE_FindStaOffPointAlongArc(_Arc, distBetMarkers, 0.0, ref pnt);

                if (!RevitUtility.IsPointInPointList(pnt, indexList))
                {
                    // Add the guid add its associated group for the plant elements.
                    // Only if the element isn't null, which means its a virtual build spec...
                    if (_Element != null)
                    {
                        // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                        // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                        // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                        if (bUpdateExisting)
                        {
                            if (bStartTransaction)
                            {
                                bStartTransaction = false;

                                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                {
                                    //set up the unique codes and associcated values for this bpp
                                    //element.
                                    // 1) Generate the guid and use it for the entire spec for coding.
                                    restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Element);
                                }
                                else
                                {
                                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                   _Document.PathName,
                                                                                                   "PlacePlantNoPositioning",
                                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                   new List<string>(), -1, false);

                                    warningOptionsForm.ShowDialog();

                                    bUpdateExisting = false;
                                }
                            }
                        }
                    }

                    indexList.Add(pnt);

                    Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                    // Move the next existing plant to this point, or create a new plant...
                    if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                        && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                    {
                        newElement = _ExistingPlantList[0];
                        LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                        if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                        {
                            XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                            ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                        }

                        _ExistingPlantList.RemoveAt(0);
                    }
                    else
                    {
                        TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                        newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                    pnt.XY,
                                                                    _PlantPlacementSettings.Type,
                                                                    surfaceElement,
                                                                    _PlantPlacementSettings.Level,
                                                                    StructuralType.NonStructural,
                                                                    bInTransaction,
                                                                    ref transactionContainer);
                        _PlantPlacementSettings.TransactionContainer = transactionContainer;
                    }     

                    // Check the height parameter
                    if (bCheckHeight)
                    {
                        Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (heightParameter != null)
                        {
                            double doubleheightParameter = heightParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Height;
                                }
                                heightParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckHeight = false;
                    }

                    // Check the width parameter
                    if (bCheckWidth)
                    {
                        Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (widthParameter != null)
                        {
                            double doubleWidthParameter = widthParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Width;
                                }
                                widthParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckWidth = false;
                    }

                    // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                    if (_Element != null)
                    {
                        if (bUpdateExisting && (string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0))
                        {
                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                            if (addressParameter != null)
                            {
                                addressParameter.Set(restoredPlacementIdList.Value); // GenericModel name value...
                            }
                            else
                                bUpdateExisting = false;
                        }
                    }

                    elementSet.Insert(newElement);
                }

                progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                distBetMarkers += dSpacing;
            }

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            if (!elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;

                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }

        public static void PlaceAltRowOnArc(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Arc _Arc)
        {
            PlaceAltRowOnArc(_Document, _PlantPlacementSettings, _Element, _Arc, null);
        }

        // A method overload for ModifyPlant...
        public static void PlaceAltRowOnArc(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Arc _Arc, List<FamilyInstance> _ExistingPlantList)
        {
            Eps_Point pnt = new Eps_Point();
            double dBearingHorzNextPnt = 0.0;
            bool bOffsetRight = true;
            double dSetback = _PlantPlacementSettings.SetbackSpacing;
            double dSpacing = _PlantPlacementSettings.PlantSpacing;

            double distBetMarkers = 0.0;
            double dDistHorzNextPnt = 0.0; // Final variable used to store the arc length for the setbacks...

            if (_Arc == null)
                return;

            dDistHorzNextPnt = _Arc.Radius * _Arc.Delta;

            ElementSet elementSet = new ElementSet();
            List<Eps_Point> indexList = new List<Eps_Point>();

            FamilyInstance newElement;
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            bool bCheckHeight = true;
            bool bCheckWidth = true;

            // Check to see if the user had checked that they wanted to delete the existing elements
            // so the default action can skip that step.
            bool bUpdateExisting = !_PlantPlacementSettings.DeleteExistingChecked;
            bool bStartTransaction = false;

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Show the progress bar...
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = System.Convert.ToInt32(dDistHorzNextPnt - _PlantPlacementSettings.StartingDistance);
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressBarPlacingPlantsMessage");

            // This is a holders for the list that is either already in the model, or we are going to build off on.
            // This shouldn't be the case with a mulitple point placeholder, but I am going leave this structure here.
            KeyValuePair<string, string> restoredPlacementIdList = new KeyValuePair<string, string>();

            // The new plants are created inside the transaction that is started here.
            bool bInTransaction = true;

            // Check to see if we have non of the bottom unit on the bottom, this means we are bringing them in new
            // from a family that's set to not have any units of measure on the family parameters.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                bStartTransaction = true;

                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bInTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList[0];
            }

            // Keep looking for the starting point until you're out of bounds that we're currently in.
            distBetMarkers = _PlantPlacementSettings.StartingDistance;
            while (distBetMarkers <= dDistHorzNextPnt)
            {
                // Calculate the first pnt of interest along this leg...
                EPShared.eplGeoE_FindStaOffPointAlongArc(_Arc, distBetMarkers, 0.0, ref pnt);

                // Calculate the tangent direction...
                EPShared.eplGeoE_CalcTangentDirOfArc(pnt, _Arc.RadiusPnt, _Arc.Direction, ref dBearingHorzNextPnt);

                // Calcualte the first offset left or right based on the bool value,
                // We're alternating the first pass by keeping bool going from one side looking over to the other pass...
                if (bOffsetRight)
                    EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt - (System.Math.PI / 2.0)), dSetback, ref pnt);
                else
                    EPShared.eplGeoE_CalcPolarToXY(pnt, EPShared.eplGeoE_NormalizeRadians(dBearingHorzNextPnt + (System.Math.PI / 2.0)), dSetback, ref pnt);

                // Change the value to the next call...
                bOffsetRight = !bOffsetRight;

                if (!RevitUtility.IsPointInPointList(pnt, indexList))
                {
                    // Add the guid add its associated group for the plant elements.
                    // Only if the element isn't null, which means its a virtual build spec...
                    if (_Element != null)
                    {
                        // We have to check for the correct price that was used at the time when this buildpad was used to create new elements on it.
                        // This tag ID, is used to keep the price that was used on the elements down below, so if the user updates the bpp file 
                        // to have new prices for plants that were modifed it won't update the plant to the new price unintentionally.
                        if (bUpdateExisting)
                        {
                            if (bStartTransaction)
                            {
                                bStartTransaction = false;

                                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                                {
                                    //set up the unique codes and associcated values for this bpp
                                    //element.
                                    // 1) Generate the guid and use it for the entire spec for coding.
                                    restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Element);
                                }
                                else
                                {
                                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                                   _Document.PathName,
                                                                                                   "PlacePlantNoPositioning",
                                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                                   new List<string>(), -1, false);

                                    warningOptionsForm.ShowDialog();

                                    bUpdateExisting = false;
                                }
                            }
                        }
                    }

                    indexList.Add(pnt);

                    // Get the surface element for this point...
                    Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(pnt, _PlantPlacementSettings.SurfaceList);

                    // Move the next existing plant to this point, or create a new plant...
                    if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                        && _ExistingPlantList != null && _ExistingPlantList.Count > 0)
                    {
                        newElement = _ExistingPlantList[0];
                        LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                        if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(pnt, new Eps_Point(existingElementLocationPoint.Point)))
                        {
                            XYZ difference = new XYZ(pnt.XYZ.X - existingElementLocationPoint.Point.X, pnt.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                            ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                        }

                        _ExistingPlantList.RemoveAt(0);
                    }
                    else
                    {
                        TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                        newElement = RevitUtility.NewFamilyInstance(_Document,
                                                                    pnt.XY,
                                                                    _PlantPlacementSettings.Type,
                                                                    surfaceElement,
                                                                    _PlantPlacementSettings.Level,
                                                                    StructuralType.NonStructural,
                                                                    bInTransaction,
                                                                    ref transactionContainer);
                        _PlantPlacementSettings.TransactionContainer = transactionContainer;
                    }

                    // Check the height parameter
                    if (bCheckHeight)
                    {
                        Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (heightParameter != null)
                        {
                            double doubleheightParameter = heightParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Height;
                                }
                                heightParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckHeight = false;
                    }

                    // Check the width parameter
                    if (bCheckWidth)
                    {
                        Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (widthParameter != null)
                        {
                            double doubleWidthParameter = widthParameter.AsDouble();

                            if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                            {
                                tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                                if (tolDouble > 0.0)
                                {
                                    rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                                }
                                else
                                {
                                    rndmDouble = _PlantPlacementSettings.Width;
                                }
                                widthParameter.Set(rndmDouble);
                            }
                        }
                        else
                            bCheckWidth = false;
                    }

                    // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
                    if (_Element != null)
                    {
                        if (bUpdateExisting && (string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0))
                        {
                            Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                            if (addressParameter != null)
                            {
                                addressParameter.Set(restoredPlacementIdList.Value); // GenericModel name value...
                            }
                            else
                                bUpdateExisting = false;
                        }
                    }

                    // Add the new element into the group that is going to be tagged.
                    elementSet.Insert(newElement);
                }

                progressbarform.UpdateProgressBar(System.Convert.ToInt32(dSpacing));

                // Increment the distBetMarkers for the loop by the dSpacing defined by the user.
                distBetMarkers += dSpacing / 2.0;
            }

            // Remove the extra values if we don't need the extra plants that are in the model already anymore..
            if (_ExistingPlantList != null && _ExistingPlantList.Count > 0)
            {
                for (int loop = 0; loop < _ExistingPlantList.Count; loop++)
                    _Document.Delete(_ExistingPlantList[loop].Id);
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            progressbarform.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressbarform.Close();

            if (!elementSet.IsEmpty)
            {
                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;
                
                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }
        }// end of PlaceAltRowOnArc()...




        // Later on we can add the others in here for the typical placement settings otherwise this
        // method is just here just to keep from having to change the currently called version above...
        public static FamilyInstance PlaceSingleOnPoint(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Point originPoint)
        {
            return PlaceSingleOnPoint(_Document, _PlantPlacementSettings, _Element, originPoint, true, null);
        }

        public static FamilyInstance PlaceSingleOnPoint(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Point originPoint, FamilyInstance _ExistingPlant)
        {
            return PlaceSingleOnPoint(_Document, _PlantPlacementSettings, _Element, originPoint, true, _ExistingPlant);
        }           

        public static FamilyInstance PlaceSingleOnPoint(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Point originPoint, bool _bCreateTag)
        {
            return PlaceSingleOnPoint(_Document, _PlantPlacementSettings, _Element, originPoint, _bCreateTag, null);
        }

        // Later on we can add the others in here for the typical placement settings otherwise this
        // method is just here just to keep from having to change the currently called version above...
        public static FamilyInstance PlaceSingleOnPoint(Document _Document, PlacementSettings _PlantPlacementSettings, Element _Element, Eps_Point originPoint, bool _bCreateGroupTag, FamilyInstance _ExistingPlant)
        {
            double rndmDouble = 0.0;
            double tolDouble = 0.0;

            // The start point is going to be the first element in the plant id array.
            KeyValuePair<string, string> restoredPlacementIdList = new KeyValuePair<string, string>();

            // Check to see if the entire list is not null, meaning we are placingthe plant for the first time and we 
            // can go ahead and set the new plantID list and reset the start pnt.
            bool bStartTransaction = true;
            // Only a first placement opens a transaction; re-placement runs in the caller's.
            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                _PlantPlacementSettings.TransactionContainer.BeginTransaction();
            }
            else
            {
                bStartTransaction = false;

                restoredPlacementIdList = _PlantPlacementSettings.GenericModelIDList[0];
            }

            // Get the options for formatting the distance double from the model being placed in...
            Autodesk.Revit.DB.FormatOptions formatOptionsDistance = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

            // Create the instance in the plant model...
            FamilyInstance newElement = null;
            // The ID is set up on a first placement, or when the stored key matches this element.
            if (!_PlantPlacementSettings.DeleteExistingChecked && _Element != null && (_PlantPlacementSettings.GenericModelIDList == null || string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0))
            {
                if (RevitUtility.IsParameterIDOnFamily(_Document, _PlantPlacementSettings, _PlantPlacementSettings.Type))
                {
                    if (_PlantPlacementSettings.GenericModelIDList == null)
                    {
                        //set up the unique codes and associcated values for this bpp
                        //element.
                        // 1) Generate the guid and use it for the entire spec for coding.
                        restoredPlacementIdList = RevitUtility.CreatePlacementGenericModel(_Document, _PlantPlacementSettings, _Element);
                    }
                }
                else
                {
                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                                   _Document.PathName,
                                                                                   "PlacePlantNoPositioning",
                                                                                   EPShared.LocalRM.GetString("PositionPlantsMessage") +
                                                                                   EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                                   EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                                   EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                                   new List<string>(), -1, false);

                    warningOptionsForm.ShowDialog();
                }
            }

            Element surfaceElement = RevitUtility.GetSurfaceContainingPoint(originPoint, _PlantPlacementSettings.SurfaceList);

            // Move the existing plant to this point, or create a new plant...
            if ((surfaceElement == null || _PlantPlacementSettings.GenericModelIDList != null)
                && _ExistingPlant != null)
            {
                newElement = _ExistingPlant;
                LocationPoint existingElementLocationPoint = newElement.Location as LocationPoint;

                if (existingElementLocationPoint != null && !EPShared.eplGeoE_ArePntsDuplicates3D(originPoint, new Eps_Point(existingElementLocationPoint.Point)))
                {
                    XYZ difference = new XYZ(originPoint.XYZ.X - existingElementLocationPoint.Point.X, originPoint.XYZ.Y - existingElementLocationPoint.Point.Y, 0.0);
                    ElementTransformUtils.MoveElement(_Document, newElement.Id, difference);
                }
            }
            else
            {
                TransactionContainer transactionContainer = _PlantPlacementSettings.TransactionContainer;
                // bStartTransaction tells NewFamilyInstance whether a transaction is already open.
                newElement = RevitUtility.NewFamilyInstance(_Document,
                                                            originPoint.XY,
                                                            _PlantPlacementSettings.Type,
                                                            surfaceElement,
                                                            _PlantPlacementSettings.Level,
                                                            StructuralType.NonStructural,
                                                            bStartTransaction,
                                                            ref transactionContainer);
                _PlantPlacementSettings.TransactionContainer = transactionContainer;
            }  

            // Set the new element's values with the values passed in...
            // Set the height parameter
            Parameter heightParameter = newElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
            if (heightParameter != null)
            {
                double doubleheightParameter = heightParameter.AsDouble();

                if (!RevitDefines.EQ(doubleheightParameter, _PlantPlacementSettings.Height) || System.Math.Abs(_PlantPlacementSettings.HeightVariance) > 0.0)
                {
                    tolDouble = System.Math.Abs(_PlantPlacementSettings.HeightVariance);
                    if (tolDouble > 0.0)
                    {
                        rndmDouble = _PlantPlacementSettings.Height + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                    }
                    else
                    {
                        rndmDouble = _PlantPlacementSettings.Height;
                    }
                    heightParameter.Set(rndmDouble);
                }
            }

            // Set the width parameter...
            Parameter widthParameter = newElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
            if (widthParameter != null)
            {
                double doubleWidthParameter = widthParameter.AsDouble();

                if (!RevitDefines.EQ(doubleWidthParameter, _PlantPlacementSettings.Width) || System.Math.Abs(_PlantPlacementSettings.WidthVariance) > 0.0)
                {
                    tolDouble = System.Math.Abs(_PlantPlacementSettings.WidthVariance);
                    if (tolDouble > 0.0)
                    {
                        rndmDouble = _PlantPlacementSettings.Width + RevitGeometry.RandomDouble(-tolDouble, tolDouble);
                    }
                    else
                    {
                        rndmDouble = _PlantPlacementSettings.Width;
                    }
                    widthParameter.Set(rndmDouble);
                }
            }

            // Update the tag "ID" parameter to the guild for this element instead of what's downloaded from the website.
            if (!_PlantPlacementSettings.DeleteExistingChecked && _Element != null && string.Compare(restoredPlacementIdList.Key, _Element.UniqueId, true) == 0)
            {
                Parameter addressParameter = newElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                if (addressParameter != null)
                {
                    addressParameter.Set(restoredPlacementIdList.Value); // GenericModel name value...
                }
            }

            if (_PlantPlacementSettings.GenericModelIDList == null)
            {
                // Place the new plants....
                _PlantPlacementSettings.TransactionContainer.EndTransaction();
            }

            // Create the tag on the plant model...
            if (_bCreateGroupTag)
            {
                ElementSet elementSet = new ElementSet();
                elementSet.Insert(newElement);

                bool bCreateTag = false;

                if (_PlantPlacementSettings.GenericModelIDList == null)
                    bCreateTag = true;
                
                CreateTag(_Document, _PlantPlacementSettings.TransactionContainer, _PlantPlacementSettings.View, elementSet, _PlantPlacementSettings.PlantSpacing, _PlantPlacementSettings.PlaceGroupTagChecked, _PlantPlacementSettings.LeaderedTagChecked, bCreateTag);
            }

            // The reused or new instance is returned for the caller to track.
            return newElement;
        }// end of PlaceSingleOnPoint()...        
    }// end of Common class...
}
