/*
 * Builds a Revit command that places family instances ("components") along paths, boundaries or
 * points the user picks or selects. The constructor collects candidate family symbols, plan views
 * and topography surfaces into lists that the LocateComponentsForm reads through the public
 * properties. Run then shows that form in a loop. Each OK pass turns the chosen geometry into
 * Eps_Leg chains, arcs, lines or points and hands them to ComponentCommon or RevitUtility
 * placement helpers. One shared TransactionContainer is opened per pass and is committed or rolled
 * back from the pass's result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System.Linq;

using Autodesk.Revit.Exceptions;

using SITES.Utilities;

namespace DraviLix
{
	/// <summary>
	/// Not usable until its constructor finishes: the form created in DisplayUI reads Views,
	/// FamilyList and SurfaceList, and m_DisplayForm must be set before ShowDialog or
	/// PlaceSingleOnPoint runs.
	/// </summary>
	public class ComponentCreation
	{
		private Autodesk.Revit.DB.Document m_Document;
		private List<Autodesk.Revit.DB.View> m_ViewList;
		/// <summary>
		/// Assigned only in DisplayUI; ShowDialog and PlaceSingleOnPoint read every placement
		/// option from it.
		/// </summary>
		private LocateComponentsForm m_DisplayForm;
		private List<TopographySurfaceContainer> m_SurfaceList;
		private List<FamilyContainer> m_FamilyList;
		/// <summary>
		/// Categories whose family symbols are offered; filled in the constructor before
		/// InitializeListData reads it.
		/// </summary>
		private List<BuiltInCategory> m_CategoryList;
		private ProgressBarForm m_ProgressFrm;
		/// <summary>
		/// Shared by every edit in this class and passed into PlacementSettings, so placement
		/// helpers work inside the same transaction that DisplayUI commits or rolls back.
		/// </summary>
		private TransactionContainer m_TransactionContainer = default(TransactionContainer);
		/// <summary>
		/// Cleared when no family symbols are found; DisplayUI then returns without showing the
		/// form.
		/// </summary>
		private bool m_bShowUI = true;
		/// <summary>
		/// Marker symbol passed to PlacementSettings on each pass; stays null if no marker family
		/// is present and the user declines to load one.
		/// </summary>
		private FamilySymbol m_PlacementSymbol = null;

		public ComponentCreation(Autodesk.Revit.DB.Document _CurDocument)
		{
			m_Document = _CurDocument;
			
			m_TransactionContainer = new TransactionContainer(m_Document);
			m_ViewList = new List<Autodesk.Revit.DB.View>();

			m_SurfaceList = new List<TopographySurfaceContainer>();

			m_FamilyList = new List<FamilyContainer>();
			m_CategoryList = new List<BuiltInCategory>();
			m_CategoryList.Add(BuiltInCategory.OST_Site);
			m_CategoryList.Add(BuiltInCategory.OST_Entourage);
			m_CategoryList.Add(BuiltInCategory.OST_Furniture);
			m_CategoryList.Add(BuiltInCategory.OST_GenericModel);
			m_CategoryList.Add(BuiltInCategory.OST_ElectricalEquipment);
			m_CategoryList.Add(BuiltInCategory.OST_LightingFixtures);
			m_CategoryList.Add(BuiltInCategory.OST_Columns);

			// Must run last, because it reads m_CategoryList and fills the lists created above.
			InitializeListData();
		}

		/// <summary>
		/// Rebuilds m_FamilyList from scratch, so repeated calls do not duplicate entries, and
		/// looks up the placement marker symbol.
		/// </summary>
		public void PopulateFamilyAndSymbolLists()
		{
			int i = 0;
			m_FamilyList.Clear();
			
			// Each category is collected separately. Its symbols are merged into one list of
			// containers keyed by family name.
			for (int j = 0; j < m_CategoryList.Count; j++)
			{
				// Get the family symbols for these element types:
				FilteredElementCollector fec = new FilteredElementCollector(m_Document);
				fec.OfClass(typeof(FamilySymbol))
								.OfCategory(m_CategoryList.ElementAt(j));

				IList<Element> curFilteredElements;
				if (m_CategoryList.ElementAt(j) == BuiltInCategory.OST_GenericModel)
				{
					// Generic models are kept here only when they lack the Ixnelix ID parameter.
					// Site families are kept only when they lack the Siteworks ID parameter.
					var filteredElements = from CurrentElement in fec where ((CurrentElement as Element).GetParameters(RevitParameters.IxnelixIDGenericModelFamilyParameter).FirstOrDefault() == null) select CurrentElement;
					curFilteredElements = filteredElements.ToList<Element>();
				}
				else if (m_CategoryList.ElementAt(j) == BuiltInCategory.OST_Site)
				{
					// Filter out Ixnelix specific curFilteredElements.
					var filteredElements = from CurrentElement in fec where ((CurrentElement as Element).GetParameters(RevitParameters.SiteworksIDFamilyParameter).FirstOrDefault() == null) select CurrentElement;
					curFilteredElements = filteredElements.ToList<Element>();
				}
				else
				{
					// Other categories are not filtered here; the LookupParameter test below still
					// drops any symbol that carries the Ixnelix ID parameter.
					curFilteredElements = (fec as IEnumerable<Element>).ToList<Element>();
				}

				FamilySymbol curfamilySymbol = null;
				foreach (Element curElement in curFilteredElements)
				{
					curfamilySymbol = curElement as FamilySymbol;
					if (curfamilySymbol != null && 
							curfamilySymbol.Category != null && 
							curfamilySymbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter) == null)
					{
						bool bFamilyFound = false;
						// Family names are matched case-insensitively, so "Oak" and "OAK" symbols
						// share one container. The first symbol seen for a name creates the
						// container.
						for (i = 0; i < m_FamilyList.Count; i++)
						{
							if (string.Compare(m_FamilyList[i].FamilyName, (curfamilySymbol.Family as Element).Name, true) == 0)
							{
								m_FamilyList[i].FamilySymbolList.Add(curfamilySymbol);
								bFamilyFound = true;
								break;
							}
						}
						if (!bFamilyFound)
						{
							FamilyContainer curFamilyContainer = new FamilyContainer((curfamilySymbol.Family as Element).Name);
							curFamilyContainer.FamilySymbolList.Add(curfamilySymbol);
							m_FamilyList.Add(curFamilyContainer);
						}
					}
				}
			}
			// Second pass searches generic models for the placement marker. A marker is a symbol
			// whose Ixnelix ID parameter text equals the FamilyInstancePlacement value formatted
			// as three digits; for example, a value of 7 would format as "007".
			FilteredElementCollector fec2 = new FilteredElementCollector(m_Document);
			fec2.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel);
			Parameter CurLanddCadID = null;
			var placementIxnelixIDEntries = from CurrentElement in fec2 where ((CurLanddCadID = (CurrentElement as Element).GetParameters(RevitParameters.IxnelixIDGenericModelFamilyParameter).FirstOrDefault())) != null && string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0 select CurrentElement;
			IList<Element> lstPlacementEntries = placementIxnelixIDEntries.ToList<Element>();
			bool bPlacementMarkerFound = false;
			FamilySymbol curfamilySymbol2 = null;
			// The first matching symbol wins.
			foreach (Element curElement in lstPlacementEntries)
			{
				curfamilySymbol2 = curElement as FamilySymbol;
				if (curfamilySymbol2 != null && curfamilySymbol2.Category != null)
				{
					CurLanddCadID = (curfamilySymbol2 as Element).GetParameters(RevitParameters.IxnelixIDGenericModelFamilyParameter).FirstOrDefault();
					if (CurLanddCadID != null)
					{
						if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
						{
							m_PlacementSymbol = curfamilySymbol2;
							bPlacementMarkerFound = true;
							break;
						}
					}
				}
			}

			string sPlacementFamilyFilename = string.Empty;
			// With no marker, the user chooses between the two localized options. Only OK plus the
			// load option, compared case-insensitively as text, leads to loading the family file.
			if (!bPlacementMarkerFound)
			{
				List<string> rgOptions = new List<string>();
				rgOptions.Add(EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"));
				rgOptions.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamiliesOption"));
				WarningOptionsForm frmWarningOptions = new WarningOptionsForm(m_Document.PathName, "LocateComponents", EPShared.LocalRM.GetString("PlacementFamilyNotLoadedMessage"), rgOptions);
				frmWarningOptions.ShowDialog();
				if (frmWarningOptions.DialogResult == DialogResult.OK && string.Compare(frmWarningOptions.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"), true) == 0)
				{
					Family loadedFamily = null;
					if (!bPlacementMarkerFound && RevitUtility.GetFullFamilyFilenameIfExist("LC Placement.rfa", ref sPlacementFamilyFilename))
					{
						// Loading runs in its own committed transaction, separate from the
						// per-pass transaction opened in ShowDialog.
						m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlacementFamilyTransaction") + System.IO.Path.GetFileName(sPlacementFamilyFilename));
						RevitUtility.LoadFamily(m_Document, sPlacementFamilyFilename, out loadedFamily, true, ref m_TransactionContainer);
						m_TransactionContainer.Commit();
						if (loadedFamily != null && loadedFamily.GetFamilySymbolIds() != null)
						{
							// Only the first symbol id of the loaded family is used as the marker.
							foreach (ElementId curSymbolId in loadedFamily.GetFamilySymbolIds())
							{
								m_PlacementSymbol = m_Document.GetElement(curSymbolId) as FamilySymbol;
								break;
							}
						}
					}
				}
			}
			// Sorting runs after all categories are merged, so symbols from one family are ordered
			// together even if they came from different category passes.
			FamilySymbolComparer comparison = new FamilySymbolComparer();
            for (i = 0; i < m_FamilyList.Count; i++)
            {
                m_FamilyList[i].FamilySymbolList.Sort(comparison);
            }
		}

		/// <summary>
		/// Stops early, leaving views and surfaces empty, when no family symbols were found.
		/// </summary>
		private void InitializeListData()
		{
			PopulateFamilyAndSymbolLists();
			if (m_FamilyList.Count <= 0)
			{
				m_bShowUI = false;
				RevitMessageBox.Show(EPShared.LocalRM.GetString("LocateComponentsNoFamilyMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
				return;
			}
		
			FilteredElementCollector fec = new FilteredElementCollector(m_Document);
			IList<Element> rgElements = fec.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();;
			foreach (Autodesk.Revit.DB.View CurViewEntry in rgElements)
			{
				// A view is kept only when it has a generating level, is a floor, ceiling,
				// engineering or area plan, and its name is not the localized site name (compared
				// case-insensitively).
				if (CurViewEntry.GenLevel != null && !m_ViewList.Contains(CurViewEntry))
				{
					if (CurViewEntry.ViewType == ViewType.FloorPlan || CurViewEntry.ViewType == ViewType.CeilingPlan || CurViewEntry.ViewType == ViewType.EngineeringPlan || CurViewEntry.ViewType == ViewType.AreaPlan)
					{
						if (string.Compare(CurViewEntry.Name, EPShared.LocalRM.GetString("SiteString"), true) != 0)
						{
							// If there is a duplicate level for the same view type, exclude it from the list.
							bool bAddViewEntry = false;
							for (int i = 0; i < m_ViewList.Count; i++)
							{
								// The flag is set when a view of the same type already uses the
								// same level, matched by UniqueId. Only then is the view skipped,
								// so the first such view in collector order wins.
								if (m_ViewList[i].ViewType == CurViewEntry.ViewType && string.Compare(m_ViewList[i].GenLevel.UniqueId, CurViewEntry.GenLevel.UniqueId, true) == 0)
								{
									bAddViewEntry = true;
									break;
								}
							}
							if (!bAddViewEntry)
							{
								m_ViewList.Add(CurViewEntry);
							}
						}
					}
				}
			}
			fec = new FilteredElementCollector(m_Document);
			IList<Element> curTSList = fec.OfClass(typeof(TopographySurface))
							.OfCategory(BuiltInCategory.OST_Topography)
							.ToElements();
			// Every topography surface is wrapped with the application object, so later point
			// lookups can use these containers.
			foreach (Element CurElement in curTSList)
			{
				TopographySurface CurSurface = CurElement as TopographySurface;
				m_SurfaceList.Add(new TopographySurfaceContainer(m_Document.Application, CurSurface));
			}
		}

		/// <summary>
		/// Places one instance of the form's chosen type on the form's level at the point's XY. The
		/// host surface is whichever entry of _SurfaceList GetSurfaceContainingPoint returns for
		/// that point.
		/// </summary>
		private FamilyInstance PlaceSingleOnPoint(Eps_Point originPoint, List<TopographySurfaceContainer> _SurfaceList)
		{
			// Brackets the creation on the shared container like the other single edits here,
			// inside the transaction ShowDialog opened with Start.
			m_TransactionContainer.BeginTransaction();
			//	Create the component.
			FamilyInstance newInstance = RevitUtility.NewFamilyInstance(m_Document, originPoint.XY, m_DisplayForm.Type, RevitUtility.GetSurfaceContainingPoint(originPoint, _SurfaceList), m_DisplayForm.Level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural, ref m_TransactionContainer);
			m_TransactionContainer.EndTransaction();
			return newInstance;
		}

		public void Run()
		{
			DisplayUI();
		}

		/// <summary>
		/// Repeats the form until its result is not OK. After each pass the shared transaction is
		/// committed when placement succeeded and rolled back otherwise. The return value is that
		/// of the last pass.
		/// </summary>
		private bool DisplayUI()
		{
			if (!m_bShowUI)
			{
				return m_bShowUI;
			}
			bool bRetVal = false;	
			DialogResult curDialogResult = DialogResult.OK;
			// The form gets this object so it can read the collected lists; m_DisplayForm must be
			// set before the loop because ShowDialog uses it.
			using (LocateComponentsForm form = m_DisplayForm = new LocateComponentsForm(this))
			{
				while (curDialogResult == DialogResult.OK)
				{
					bRetVal = ShowDialog(ref curDialogResult);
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
			return bRetVal;
		}

		/// <summary>
		/// Runs one pass: shows the form, builds PlacementSettings from its values, starts the
		/// transaction, then places components either from points the user picks or from existing
		/// elements. Returns false on cancel, on any validation failure or on a failed placement.
		/// </summary>
		private bool ShowDialog(ref DialogResult _DialogResult)
		{
			m_DisplayForm.ShowDialog();
			_DialogResult = m_DisplayForm.DialogResult;
			if (_DialogResult != DialogResult.OK)
			{
				return false;
			}

			List<TopographySurfaceContainer> rgSurfaces = new List<TopographySurfaceContainer>();
			// The surface list holds the form's surface only when topography picking is on;
			// otherwise it is empty.
			if (m_DisplayForm.PickToposurface)
			{
				rgSurfaces.Add(m_DisplayForm.Surface);
			}
			// The four 0.0 arguments and the false flag are fixed for component placement; the
			// marker symbol and shared transaction travel with the settings to the placement
			// helpers.
			PlacementSettings curPlacementSettings = new PlacementSettings(LocateType.Component, m_DisplayForm.PlacementType, m_DisplayForm.DeleteExistingChecked, 
				m_DisplayForm.ExistingElementChecked, false, 
				m_DisplayForm.Level, m_DisplayForm.View, m_DisplayForm.Type, rgSurfaces, m_DisplayForm.SetbackSpacing, 
				0.0, 0.0, 0.0, 0.0, 
				m_DisplayForm.ComponentSpacing, 
				m_DisplayForm.RotationAngle, m_DisplayForm.StartingDistance, m_PlacementSymbol, m_TransactionContainer);
			curPlacementSettings.AlignTo = m_DisplayForm.AlignTo;
			m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocateComponentsTransaction"));
			m_ProgressFrm = new ProgressBarForm();
			ElementSet objectsToDelete = null;
			string sPromptMessage = string.Empty;
			// Picked-points mode: points are read until GetPointFromProject returns false.
			if (!m_DisplayForm.ExistingElementChecked)
			{
				if (m_DisplayForm.GroveChecked)
				{
					sPromptMessage = EPShared.LocalRM.GetString("PickPointsForBoundaryPrompt");
				}
				else if (m_DisplayForm.HedgeRowChecked)
				{
					sPromptMessage = EPShared.LocalRM.GetString("PickStartPointPrompt");
				}
				ElementSet overlapIpointObjectSet = new ElementSet();
				List<ModelCurve> rgModelCurves = new List<ModelCurve>();
				Eps_Leg rgLegsList = null;
				Eps_Leg curLeg = null;
				Eps_Point pointFrom;
				Eps_Point pointTo = null;
				Eps_Point curPoint = null;
				bool keepRunning = true;

				while (keepRunning)
				{
					// Each point after the first adds a leg from the previous point to the new one
					// to the linked Eps_Leg list and draws a temporary model curve for it. The
					// first point only records the start and, in hedge-row mode, switches the
					// prompt to the end point.
					keepRunning = RevitUtility.GetPointFromProject(m_Document, sPromptMessage, ref curPoint, false);
					if (keepRunning)
					{
						if (pointTo != null)
						{
							pointFrom = pointTo;
							pointTo = curPoint;
							curLeg = new Eps_Leg();
							curLeg.Line = new Eps_Line();
							curLeg.Line.StartPnt = pointFrom;
							curLeg.Line.EndPnt = pointTo;
							if (rgLegsList == null)
							{
								rgLegsList = Eps_Leg.SingleLeg(curLeg);
							}
							else
							{
								rgLegsList.Last.Next = Eps_Leg.SingleLeg(curLeg);
							}
							m_TransactionContainer.BeginTransaction();
							rgModelCurves.Add(RevitUtility.NewModelCurve(m_Document, curLeg.Line));
							m_TransactionContainer.EndTransaction();
							// Segment mode stops after exactly one leg.
							if (m_DisplayForm.SegmentChecked)
							{
								keepRunning = false;
							}
						} 
						else if (m_DisplayForm.HedgeRowChecked)
						{
							sPromptMessage = EPShared.LocalRM.GetString("PickEndPointPrompt");
						}
						pointTo = curPoint;
					}
					// Regenerates so the temporary curves show while the user keeps picking.
					m_Document.Regenerate();
				}
				// In grove mode a boundary of two or more legs is closed automatically. If the
				// list's LegEndPnt and LegStartPnt differ in 2D by more than 0.00001, a leg from
				// the end back to the start is appended. Picking A, B, C gives A→B, B→C and C→A.
				if (rgLegsList != null && rgLegsList.Next != null && m_DisplayForm.GroveChecked && 
					!EPShared.eplGeoE_ArePntsDuplicates2D(rgLegsList.LegStartPnt, rgLegsList.LegEndPnt, .00001))
				{
					curLeg = new Eps_Leg();
					curLeg.Line = new Eps_Line();
					curLeg.Line.StartPnt = rgLegsList.LegEndPnt;
					curLeg.Line.EndPnt = rgLegsList.LegStartPnt;
					rgLegsList.Last.Next = Eps_Leg.SingleLeg(curLeg);
					m_TransactionContainer.BeginTransaction();
					rgModelCurves.Add(RevitUtility.NewModelCurve(m_Document, curLeg.Line));
					m_TransactionContainer.EndTransaction();
				}

				// All temporary curves are gathered so they can be deleted in one call after
				// placement.
				for (int i = 0; i < rgModelCurves.Count; i++)
				{
					overlapIpointObjectSet.Insert(rgModelCurves[i]);
				}

				bool bPlaceSucceded = true;
				// With fewer than two picked points there are no legs and nothing is placed, but
				// the pass still counts as successful.
				if (rgLegsList != null)
				{
					bPlaceSucceded = ComponentCommon.PlaceLegList(m_Document, curPlacementSettings, rgLegsList);
				}
				// Temporary curves are removed whether or not placement succeeded.
				m_TransactionContainer.BeginTransaction();
				m_Document.Delete(ElementSetConverter.ToIDList(overlapIpointObjectSet));
				m_TransactionContainer.EndTransaction();
				return bPlaceSucceded;
			}

			// Else, select from existing elements.
			if (!m_DisplayForm.HedgeRowChecked)
			{
				sPromptMessage = EPShared.LocalRM.GetString("PickClosedBoundaryMessage");
			}
			else
			{
				sPromptMessage = EPShared.LocalRM.GetString("PickObjectMessage");
			}
			// Existing-element mode: a cancelled selection ends the pass as a failure.
			if (!RevitUtility.GetElementsFromProject(m_Document, sPromptMessage, ref objectsToDelete))
			{
				return false;
			}
			LocationCurve lineOrArc;
			// Each selected element is handled by its location: curve-based elements by curve
			// type, point-based elements by a single placement. Anything else aborts the pass with
			// an error.
			foreach (Element curElems in objectsToDelete)
			{
				lineOrArc = curElems.Location as LocationCurve;
				Curve objectsToModify = null;
				if (lineOrArc != null)
				{
					objectsToModify = lineOrArc.Curve;
				}
				if (objectsToModify != null)
				{
					Eps_Leg rgLegsList = null;
					// Chain or grove options turn the element into a leg list. When that succeeds,
					// the leg list is placed and the method returns at once, without the
					// delete-existing step below.
					if (lineOrArc != null && m_DisplayForm.ChainChecked)
					{
						rgLegsList = RevitGeometry.GetLegFromElementList(null, curElems);
					}

					if (rgLegsList == null && m_DisplayForm.GroveChecked)
					{
						rgLegsList = RevitGeometry.GetLegFromElementList(null, curElems);
					}
					if (rgLegsList != null)
					{
						double totalLength = RevitGeometry.eplGeoE_CalcLegListLength(rgLegsList);
						// The starting distance must not exceed the total path length, here and in
						// every other curve branch.
						if (RevitDefines.GT(m_DisplayForm.StartingDistance, totalLength))
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							return false;
						}
						return ComponentCommon.PlaceLegList(m_Document, curPlacementSettings, rgLegsList);
					}
					else if (objectsToModify is Autodesk.Revit.DB.Arc)
					{
						Autodesk.Revit.DB.Arc origArc = (Autodesk.Revit.DB.Arc)objectsToModify;
						if (m_DisplayForm.HedgeRowChecked)
						{
							if (RevitDefines.GT(m_DisplayForm.StartingDistance, objectsToModify.Length))
							{
								RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
								return false;
							}
							Eps_Arc objectArc = new Eps_Arc(origArc);

							// EvaluateArc can reject the arc or set IsReverse, which is copied
							// into the settings so placement follows the evaluated direction.
							if (!RevitUtility.EvaluateArc(m_Document, m_TransactionContainer, m_DisplayForm.ComponentSpacing, ref objectArc))
							{
								return false;
							}

							curPlacementSettings.IsReverse = objectArc.IsReverse;

							if (m_DisplayForm.CenteredHedgeRowChecked)
							{
								ComponentCommon.PlaceCenterRowOnArc(m_Document, curPlacementSettings, curElems, objectArc);
							}
							else if (m_DisplayForm.AlternateHedgeRowChecked)
							{
								ComponentCommon.PlaceAltRowOnArc(m_Document, curPlacementSettings, curElems, objectArc);
							}
							else
							{
								// Side placement: two offset arcs at the setback distance, built
								// with side codes 1 and 2, are drawn as temporary curves only when
								// their radius is positive. The user then picks a side.
								Eps_Arc outerLB_Arc = new Eps_Arc();
								Eps_Arc innerLB_Arc = new Eps_Arc();
								EPShared.eplGeoE_ConstructOffsetArc(objectArc, m_DisplayForm.SetbackSpacing, 1, ref outerLB_Arc);
								EPShared.eplGeoE_ConstructOffsetArc(objectArc, m_DisplayForm.SetbackSpacing, 2, ref innerLB_Arc);
								ElementSet overlapIpointObjectSet = new ElementSet();
								if (outerLB_Arc.Radius > 0.0)
								{
									m_TransactionContainer.BeginTransaction();
									ModelCurve curModelCurve = RevitUtility.NewModelCurve(m_Document, outerLB_Arc);
									m_TransactionContainer.EndTransaction();
									overlapIpointObjectSet.Insert(curModelCurve);
								}
								if (innerLB_Arc.Radius > 0.0)
								{
									m_TransactionContainer.BeginTransaction();
									ModelCurve curModelCurve = RevitUtility.NewModelCurve(m_Document, innerLB_Arc);
									m_TransactionContainer.EndTransaction();
									overlapIpointObjectSet.Insert(curModelCurve);
								}

								bool bIsRightSide = true;
								bool bUseSide = RevitUtility.PickSideArc(m_Document, objectArc, ref bIsRightSide);
								m_TransactionContainer.BeginTransaction();
								// Temporary arcs are deleted before the pick result is checked, so
								// they never outlive the pass.
								m_Document.Delete(ElementSetConverter.ToIDList(overlapIpointObjectSet));
								m_TransactionContainer.EndTransaction();

								if (!bUseSide)
								{
									return false;
								}
								else
								{
									curPlacementSettings.UseRightSide = bIsRightSide;
									// The right side uses the arc built with code 1 and the left
									// side the one built with code 2.
									if (bIsRightSide)
									{
										ComponentCommon.PlaceCenterRowOnArc(m_Document, curPlacementSettings, curElems, outerLB_Arc);
									}
									else
									{
										ComponentCommon.PlaceCenterRowOnArc(m_Document, curPlacementSettings, curElems, innerLB_Arc);
									}
								}
							}
						}
						else if (!origArc.IsBound)
						{
							rgLegsList = new Eps_Leg();
							rgLegsList.Arc = new Eps_Arc(origArc);
							List<Eps_Leg> rgIslandLegs = new List<Eps_Leg>();
							ComponentCommon.PickIslandLegs(m_Document, ref rgIslandLegs);
							ComponentCommon.PlaceHedgeGrove(m_Document, curPlacementSettings, rgLegsList, rgIslandLegs);
							// With delete-existing on, the island elements picked above are
							// removed as well as the selected circle.
							if (m_DisplayForm.DeleteExistingChecked)
							{
								m_TransactionContainer.BeginTransaction();
								for (int i = 0; i < rgIslandLegs.Count; i++)
								{
									if (rgIslandLegs[i].ElementSet != null && rgIslandLegs[i].ElementSet.Size > 0)
									{
										m_Document.Delete(ElementSetConverter.ToIDList(rgIslandLegs[i].ElementSet));
									}
								}
								m_TransactionContainer.EndTransaction();
							}
						}
						else
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("BoundaryClosedChainMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							return false;
						}
					}
					else if (objectsToModify is Autodesk.Revit.DB.Line)
					{
						// A single straight line is only accepted as a hedge row; as a boundary it
						// is rejected like an open arc.
						if (!m_DisplayForm.HedgeRowChecked)
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("BoundaryClosedChainMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							return false;
						}
						if (RevitDefines.GT(m_DisplayForm.StartingDistance, objectsToModify.Length))
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							return false;
						}
						Eps_Line objectLine = new Eps_Line();
						objectLine.StartPnt = new Eps_Point(objectsToModify.GetEndPoint(0));
						objectLine.EndPnt = new Eps_Point(objectsToModify.GetEndPoint(1));

						if (!RevitUtility.EvaluateLine(m_Document, m_TransactionContainer, m_DisplayForm.ComponentSpacing, ref objectLine))
						{
							return false;
						}

						curPlacementSettings.IsReverse = objectLine.IsReverse;

						if (m_DisplayForm.CenteredHedgeRowChecked)
						{
							ComponentCommon.PlaceCenterRowOnLine(m_Document, curPlacementSettings, curElems, objectLine);
						}
						else if (m_DisplayForm.AlternateHedgeRowChecked)
						{
							ComponentCommon.PlaceAltRowOnLine(m_Document, curPlacementSettings, curElems, objectLine);
						}
						else
						{
							Eps_Line outerLB_Line = new Eps_Line();
							Eps_Line innerLB_Line = new Eps_Line();
							// Same side-selection flow as for arcs. Both offset lines are always
							// drawn, and Regenerate makes them visible before PickSideLine asks
							// for a side.
							EPShared.eplGeoE_ConstructOffsetLine(objectLine, m_DisplayForm.SetbackSpacing, 1, ref outerLB_Line);
							EPShared.eplGeoE_ConstructOffsetLine(objectLine, m_DisplayForm.SetbackSpacing, 2, ref innerLB_Line);
							m_TransactionContainer.BeginTransaction();
							ModelCurve outerLB_LineModel = RevitUtility.NewModelCurve(m_Document, outerLB_Line);
							ModelCurve innerLB_LineModel = RevitUtility.NewModelCurve(m_Document, innerLB_Line);
							m_TransactionContainer.EndTransaction();
							m_Document.Regenerate();
							
							bool bIsRightSide = true;
							bool bUseSide = RevitUtility.PickSideLine(m_Document, objectLine, ref bIsRightSide);
							ElementSet overlapIpointObjectSet = new ElementSet();
							overlapIpointObjectSet.Insert(outerLB_LineModel);
							overlapIpointObjectSet.Insert(innerLB_LineModel);
							m_TransactionContainer.BeginTransaction();
							m_Document.Delete(ElementSetConverter.ToIDList(overlapIpointObjectSet));
							m_TransactionContainer.EndTransaction();

							if (!bUseSide)
							{
								return false;
							}
							else
							{
								curPlacementSettings.UseRightSide = bIsRightSide;
								if (bIsRightSide)
								{
									ComponentCommon.PlaceCenterRowOnLine(m_Document, curPlacementSettings, curElems, outerLB_Line);
								}
								else
								{
									ComponentCommon.PlaceCenterRowOnLine(m_Document, curPlacementSettings, curElems, innerLB_Line);
								}
							}
						}
					}
					else if (objectsToModify is Autodesk.Revit.DB.Ellipse || objectsToModify is Autodesk.Revit.DB.NurbSpline
						|| objectsToModify is Autodesk.Revit.DB.HermiteSpline)
					{
						// Free-form curves are tessellated and rebuilt as straight legs through
						// every second point. For example, 5 points give legs 0→2 and 2→4.
						IList<XYZ> listOfPoints = objectsToModify.Tessellate();
						int Size = listOfPoints.Count;
						if (Size > 1)
						{
							int i = 0;
							Eps_Point pntFromPoint = new Eps_Point();
							Eps_Point pntToPoint = new Eps_Point();
							rgLegsList = null;
							Eps_Leg rgLegNext = null;
							//Place points from even numbered points
							for (i = 0; i < Size; i += 2)
							{
								pntToPoint = new Eps_Point(listOfPoints[i]);
								if (i > 0)
								{
									rgLegNext = new Eps_Leg();
									rgLegNext.Line = new Eps_Line();
									rgLegNext.Line.StartPnt = pntFromPoint;
									rgLegNext.Line.EndPnt = pntToPoint;
									if (rgLegsList == null)
									{
										rgLegsList = rgLegNext;
										// Each new leg records the source element; after
										// appending, Last is the new leg, so its Element is set.
										rgLegsList.Element = curElems;
									}
									else
									{
										rgLegsList.Last.Next = rgLegNext;
										rgLegsList.Last.Element = curElems;
									}
								}
								pntFromPoint = pntToPoint;
							}
							//if there were an even number of points in the list, the last point was skipped, so pick it as well.
							if (i == Size)
							{
								rgLegNext = new Eps_Leg();
								rgLegNext.Line = new Eps_Line();
								rgLegNext.Line.StartPnt = pntFromPoint;
								rgLegNext.Line.EndPnt = new Eps_Point(listOfPoints[Size - 1]);
								if (rgLegsList == null)
								{
									rgLegsList = rgLegNext;
									rgLegsList.Element = curElems;
								}
								else
								{
									rgLegsList.Last.Next = rgLegNext;
									rgLegsList.Last.Element = curElems;
								}
							}
						}
						double totalLength = RevitGeometry.eplGeoE_CalcLegListLength(rgLegsList);
						if (RevitDefines.GT(m_DisplayForm.StartingDistance, totalLength))
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							return false;
						}
						if (!ComponentCommon.PlaceLegList(m_Document, curPlacementSettings, rgLegsList))
						{
							return false;
						}
					}
					else
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						return false;
					}
					// Source elements are removed only after their own placement succeeded.
					if (m_DisplayForm.DeleteExistingChecked)
					{
						m_TransactionContainer.BeginTransaction();
						m_Document.Delete(curElems.Id);
						m_TransactionContainer.EndTransaction();
					}
				}
				else
				{
					// Point-based elements get one instance at their location point, checked
					// against the same surface list as the form's choice.
					LocationPoint LocationPoint = curElems.Location as LocationPoint;
					if (LocationPoint != null)
					{
						PlaceSingleOnPoint(new Eps_Point(LocationPoint.Point), rgSurfaces);
						if (m_DisplayForm.DeleteExistingChecked)
						{
							m_TransactionContainer.BeginTransaction();
							m_Document.Delete(curElems.Id);
							m_TransactionContainer.EndTransaction();
						}
					}
					else
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						return false;
					}
				}
			}
			// Reached only when every selected element was handled without an early return.
			return true;
		}

		#region Properties

		/// <summary>
		/// Each read returns a new read-only wrapper over the live list rather than a copy, so
		/// later changes to the list show through.
		/// </summary>
		public ReadOnlyCollection<Autodesk.Revit.DB.View> Views
		{
			get { return new ReadOnlyCollection<Autodesk.Revit.DB.View>(m_ViewList); }
		}

		public Autodesk.Revit.DB.Document Document
		{
			get { return m_Document; }
		}

		public ReadOnlyCollection<FamilyContainer> FamilyList
		{
			get {return new ReadOnlyCollection<FamilyContainer>(m_FamilyList);}
		}

		/// <summary>
		/// Replacing the container affects later passes only; PlacementSettings built earlier keep
		/// the instance they were given.
		/// </summary>
		public TransactionContainer TransactionContainer
		{
			get { return m_TransactionContainer; }
			set	{ m_TransactionContainer = value;}
		}

		public ReadOnlyCollection<TopographySurfaceContainer> SurfaceList
		{
			get { return new ReadOnlyCollection<TopographySurfaceContainer>(m_SurfaceList); }
		}

		#endregion
	}
}
