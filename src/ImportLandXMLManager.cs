/*
 * Reads a LandXML file chosen by the user and rebuilds its surfaces as toposurfaces and its
 * alignments as model lines and arcs, all moved by one positioning transform. The work is split
 * around closing the dialog. OnOKButtonClick validates, creates the LandXMLParser, starts
 * m_TransactionContainer and lets the user choose elements. ImportSurfaceAlignments, called from
 * ShowDialog or again by the caller, parses the chosen points and segments, computes the move in
 * FindPositioning, creates the elements in sub-transactions and commits. The parser, the selected
 * lists, the chosen option and the open transaction carry over from one half to the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// The LandXML import dialog: the file, whether its surfaces and/or its alignments are
    /// imported, and how they are positioned. OK parses the file and lets the user choose the
    /// surfaces and alignments (LandXMLTypeList); the import itself runs once the dialog is
    /// closed. A manual centre needs a point picked in the model first: the import then returns
    /// Retry, and the caller picks the point, sets ManualCenterBasePoint and imports again.
    /// </summary>
    public class ImportLandXMLManager : BaseDialog
    {
        /// <summary>
        /// The model that receives the new surfaces and curves; it is also searched for existing
        /// surfaces and placements.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// One container serves the dialog's whole life. Start runs in OnOKButtonClick,
        /// BeginTransaction and EndTransaction wrap each group of changes, and the container ends
        /// with Commit in ImportSurfaceAlignments or Rollback when a choice fails. It is also lent
        /// to LandXMLTypeList and to the placement helpers.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// Created anew from the file name on every OK click; it serves both the element choice and
        /// the later parsing of points and segments.
        /// </summary>
        private LandXMLParser m_XMLParser;
        /// <summary>
        /// Set from the positioning box's index on OK. It decides the Retry check and the case
        /// FindPositioning takes, and it is stored on each placement.
        /// </summary>
        private LandXMLImportOptions m_CurrentLandXMLOption;
        /// <summary>
        /// The chosen elements; both lists are replaced on each OK click, and one stays empty when
        /// its kind is not ticked.
        /// </summary>
        private List<LandXMLSurface> m_SelectedSurfaceList = new List<LandXMLSurface>();
        private List<LandXMLAlignment> m_SelectedAlignmentList = new List<LandXMLAlignment>();
        /// <summary>
        /// The view the alignment curves are drawn in: the one LandXMLTypeList returned, or the
        /// active view when it returned none.
        /// </summary>
        private Autodesk.Revit.DB.View m_AlignmentView;

        /// <summary>
        /// Null until the caller sets the picked centre point.
        /// </summary>
        private Eps_Point m_ManualCenterBasePoint;

        #region Constructor

        public ImportLandXMLManager(Document _CurDocument)
        {
            m_Document = _CurDocument;
            // The transaction container is created here but not started.
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_ManualCenterBasePoint = null;

            // InitializeComponent runs before SetupStrings, which fills the controls it creates.
            InitializeComponent();
            ContextualHelpID = "HID_SDimportLandXML";
            SetupStrings();
            GetDialogPosition();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Shows the dialog and, when it is confirmed, imports what was chosen.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Because the method is declared with new, this import step runs only when the dialog
            // is shown through an ImportLandXMLManager reference; a call through Form or
            // BaseDialog shows just the dialog.
            DialogResult oResult = base.ShowDialog();
            if (oResult == DialogResult.OK)
            {
                oResult = ImportSurfaceAlignments();
            }
            return oResult;
        }

        /// <summary>
        /// Creates a toposurface from the points of each chosen surface, with its LandXML surface
        /// placement family, and draws each chosen alignment as model lines and arcs on the chosen
        /// level, all moved by the chosen positioning. Returns Retry while a manual centre point is
        /// still needed, OK once imported.
        /// </summary>
        public DialogResult ImportSurfaceAlignments()
        {
            // When Retry is returned nothing has been parsed or created yet, and the transaction
            // started in OnOKButtonClick stays open for the second call.
            if (m_CurrentLandXMLOption == LandXMLImportOptions.ManualCenter && m_ManualCenterBasePoint == null)
            {
                return DialogResult.Retry;
            }

            #region Parse the points and segments

            // The progress form starts as null and is passed by ref; CloseProgressForm acts only
            // when it was set, then nulls it so the alignment pass starts without one.
            ProgressBarForm oProgressForm = null;
            int nTotalPointCount = 0;
            foreach (LandXMLSurface oSurface in m_SelectedSurfaceList)
            {
                // The total covers all chosen surfaces so one bar spans them: surfaces of 300 and
                // 700 points give a total of 1000.
                nTotalPointCount += oSurface.SurfacePointCount;
            }
            for (int i = 0; i < m_SelectedSurfaceList.Count; i++)
            {
                LandXMLSurface oSurface = m_SelectedSurfaceList[i];
                m_XMLParser.ParseLandXMLSurfacePoints(ref oSurface, ref oProgressForm, nTotalPointCount);
            }
            CloseProgressForm(ref oProgressForm);

            for (int i = 0; i < m_SelectedAlignmentList.Count; i++)
            {
                LandXMLAlignment oAlignment = m_SelectedAlignmentList[i];
                // The alignment pass counts alignments, not segments.
                m_XMLParser.ParseLandXMLAlignmentSegments(ref oAlignment, ref oProgressForm, m_SelectedAlignmentList.Count);
            }
            CloseProgressForm(ref oProgressForm);

            #endregion Parse the points and segments

            // Positioning runs after parsing because FindDataCenter reads the parsed
            // SurfacePoints, Lines and Curves. The values start at zero, and the origin-to-origin
            // option keeps them at zero.
            double dDistance = 0.0;
            double dHzDirection = 0.0;
            double dVzDirection = 0.0;
            double dRotation = 0.0;
            FindPositioning(ref dDistance, ref dHzDirection, ref dVzDirection, ref dRotation);

            // Starts the container only if it is not already running, so the transaction opened in
            // OnOKButtonClick, with everything it already holds, is the one committed at the end.
            if (!m_TransactionContainer.HasStarted())
            {
                m_TransactionContainer.Start(EPShared.LocalRM.GetString("ImportDrawingTransaction"));
            }

            oProgressForm = new ProgressBarForm();
            oProgressForm.ShowForm();
            oProgressForm.Refresh();
            oProgressForm.MinValue = 0;
            // One step per surface and per alignment, matching the UpdateProgressBar(1) after
            // each.
            oProgressForm.MaxValue = m_SelectedSurfaceList.Count + m_SelectedAlignmentList.Count;

            #region Surfaces

            // The placement symbol is looked up only when surfaces are imported; when it stays
            // null the surfaces are created without a placement.
            FamilySymbol oPlacementSymbol = null;
            if (m_SelectedSurfaceList.Count > 0)
            {
                oPlacementSymbol = TopographySurfaceManagement.FindTopoPlacementFamilySymbol(m_Document, IxnelixID.LandXMLSurfacePlacement, m_TransactionContainer);
            }

            foreach (LandXMLSurface oSurface in m_SelectedSurfaceList)
            {
                oProgressForm.Message = EPShared.LocalRM.GetString("ImportingToposurfaceString") + " " + oSurface.SurfaceName;

                List<XYZ> oPointList = new List<XYZ>();
                foreach (Eps_Point oPoint in oSurface.SurfacePoints)
                {
                    // Every point gets the same rotation and move; RemoveDuplicateXY then thins
                    // the list before TopographySurface.Create receives it.
                    oPointList.Add(PositionPoint(oPoint, dDistance, dHzDirection, dVzDirection, dRotation).XYZ);
                }
                TopographySurfaceManagement.RemoveDuplicateXY(ref oPointList);

                m_TransactionContainer.BeginTransaction();
                TopographySurface oNewSurface = TopographySurface.Create(m_Document, oPointList);
                m_Document.Regenerate();

                // The surface name goes into the mark, the same parameter the export reads a
                // surface's name from.
                Parameter oParameter = oNewSurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                if (oParameter != null && oParameter.IsReadOnly == false)
                {
                    oParameter.Set(oSurface.SurfaceName);
                }
                oParameter = oNewSurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                // The phase is set only when the parsed surface carries one; otherwise the
                // parameter is left untouched.
                if (oParameter != null && oSurface.Phase != null)
                {
                    oParameter.Set(oSurface.Phase.Id);
                }
                m_TransactionContainer.EndTransaction();

                // Runs outside the surface's sub-transaction, because PlaceLandXMLSurfacePlacement
                // opens its own.
                if (oPlacementSymbol != null)
                {
                    PlaceLandXMLSurfacePlacement(oPlacementSymbol, oNewSurface, dDistance, dHzDirection, dVzDirection);
                }

                // The surface this one overwrites was deleted by SurfaceInformation; what pointed
                // at it points at the new one now.
                if (oSurface.OverwriteSurfaceID != string.Empty)
                {
                    RelinkOverwrittenSurface(oSurface.OverwriteSurfaceID, oNewSurface);
                }

                oProgressForm.UpdateProgressBar(1);
            }

            #endregion Surfaces

            #region Alignments

            foreach (LandXMLAlignment oAlignment in m_SelectedAlignmentList)
            {
                oProgressForm.Message = EPShared.LocalRM.GetString("ProgressBarProcessingPointsForAlignmentMessage") + oAlignment.Name;

                // One sub-transaction covers all lines and arcs of an alignment.
                m_TransactionContainer.BeginTransaction();
                foreach (Eps_Line oLine in oAlignment.Lines)
                {
                    // New objects carry the positioned points, so the parsed alignment keeps the
                    // file's coordinates.
                    Eps_Line oNewLine = new Eps_Line();
                    oNewLine.StartPnt = PositionPoint(oLine.StartPnt, dDistance, dHzDirection, dVzDirection, dRotation);
                    oNewLine.EndPnt = PositionPoint(oLine.EndPnt, dDistance, dHzDirection, dVzDirection, dRotation);
                    RevitUtility.NewModelCurve(m_Document, oNewLine, m_AlignmentView);
                }
                foreach (Eps_Arc oArc in oAlignment.Curves)
                {
                    // The copy starts from the parsed arc, and only its start, end and centre are
                    // replaced by positioned points.
                    Eps_Arc oNewArc = new Eps_Arc(oArc);
                    oNewArc.StartPnt = PositionPoint(oArc.StartPnt, dDistance, dHzDirection, dVzDirection, dRotation);
                    oNewArc.EndPnt = PositionPoint(oArc.EndPnt, dDistance, dHzDirection, dVzDirection, dRotation);
                    oNewArc.RadiusPnt = PositionPoint(oArc.RadiusPnt, dDistance, dHzDirection, dVzDirection, dRotation);
                    RevitUtility.NewModelCurve(m_Document, oNewArc, m_AlignmentView);
                }
                m_TransactionContainer.EndTransaction();

                oProgressForm.UpdateProgressBar(1);
            }

            #endregion Alignments

            // Commit ends the whole import, including the changes made while elements were being
            // chosen; only after it are the progress form closed and the completion message shown.
            m_TransactionContainer.Commit();
            CloseProgressForm(ref oProgressForm);

            RevitMessageBox.Show(EPShared.LocalRM.GetString("ImportLandXMLComponentsCompleteString"), EPShared.LocalRM.GetString("ImportLandXMLString"), MessageBoxIcon.Information);
            return DialogResult.OK;
        }

        #endregion Public Methods

        #region Private Methods

        private void SetupStrings()
        {
            this.Text = EPShared.LocalRM.GetString("ImportLandTitleString");
            m_FileNameLabel.Text = EPShared.LocalRM.GetString("AMP_FileNameImportXMLDialog");
            m_ImportGroupBox.Text = EPShared.LocalRM.GetString("ImportString");
            m_ToposurfacesCheckBox.Text = EPShared.LocalRM.GetString("Import_AMP_ToposurfacesInXMLImportXMLDialog");
            m_AlignmentsCheckBox.Text = EPShared.LocalRM.GetString("Import_AMP_AligmentsInXMLImportXMLDialog");
            m_PositioningGroupBox.Text = EPShared.LocalRM.GetString("AMP_PositioningDialog");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            // The items follow LandXMLImportOptions, so an item's index is its option.
            m_PositioningComboBox.Items.Add(EPShared.LocalRM.GetString("PositioningAutoCenterToCenter"));
            m_PositioningComboBox.Items.Add(EPShared.LocalRM.GetString("PositioningAutoOriginToOrigin"));
            m_PositioningComboBox.Items.Add(EPShared.LocalRM.GetString("PositioningManualCenter"));
            m_PositioningComboBox.Items.Add(EPShared.LocalRM.GetString("PositioningUsePreviousValues"));
            m_PositioningComboBox.Items.Add(EPShared.LocalRM.GetString("PositioningBySharedCoordinates"));
            // Centre to centre is the default; the box is a drop-down list, so its index always
            // stays on one of these five items.
            m_PositioningComboBox.SelectedIndex = (int)LandXMLImportOptions.AutoCenterToCenter;

            // Both kinds are ticked by default.
            m_ToposurfacesCheckBox.Checked = true;
            m_AlignmentsCheckBox.Checked = true;
        }

        /// <summary>
        /// The file must be named, end in .xml and exist.
        /// </summary>
        private bool ValidateFileName()
        {
            string strFileName = m_FileNameTextBox.Text.Trim();
            if (strFileName == string.Empty)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidXMLFileName"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            // Unlike the export, no extension is added, so "site" fails this check.
            if (string.Compare(Path.GetExtension(strFileName), ".xml", true) != 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoXMLExtension"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            // A missing file gets the same message as an empty name.
            if (!File.Exists(strFileName))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidXMLFileName"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lets the user choose the surfaces or the alignments of the file. False when the file
        /// cannot be read, holds none of them, or the choice is cancelled.
        /// </summary>
        private bool ChooseLandXMLElements(LandXMLElementType _ElementType)
        {
            // The manual centre is normally still unset at OK time, because it is provided only
            // after Retry; a new Eps_Point is passed in its place.
            Eps_Point oCenterBasePoint = m_ManualCenterBasePoint != null ? m_ManualCenterBasePoint : new Eps_Point();
            using (LandXMLTypeList oTypeList = new LandXMLTypeList(_ElementType, m_Document, m_TransactionContainer, m_CurrentLandXMLOption, oCenterBasePoint, m_XMLParser))
            {
                // An unreadable file is reported before the element count, so it is not reported
                // as one without surfaces or alignments.
                if (oTypeList.InvalidXMLFile)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ErrorParsingXMLFileString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return false;
                }
                if (oTypeList.ElementCount == 0)
                {
                    string strMessage = _ElementType == LandXMLElementType.Surface ? "NoSurfacesInLandXMLString" : "NoAlignmentInLandXMLString";
                    RevitMessageBox.Show(EPShared.LocalRM.GetString(strMessage), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return false;
                }
                if (oTypeList.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // Each call sets only its own list, so the surface choice and the alignment choice
                // of one OK click stay separate.
                if (_ElementType == LandXMLElementType.Surface)
                {
                    m_SelectedSurfaceList = oTypeList.SelectedSurfaceList;
                }
                else
                {
                    m_SelectedAlignmentList = oTypeList.SelectedAlignmentList;
                    m_AlignmentView = oTypeList.CurrentView != null ? oTypeList.CurrentView : m_Document.ActiveView;
                }
            }
            return true;
        }

        /// <summary>
        /// The move the chosen positioning gives, as a polar distance and horizontal and vertical
        /// directions, and for shared coordinates the rotation of the project to true north.
        /// </summary>
        private void FindPositioning(ref double _dDistance, ref double _dHzDirection, ref double _dVzDirection, ref double _dRotation)
        {
            Eps_Point oDataCenter = FindDataCenter();
            // oTarget starts as a copy of the data centre, so a case that sets only x and y leaves
            // the vertical move at zero.
            Eps_Point oTarget = new Eps_Point(oDataCenter);

            switch (m_CurrentLandXMLOption)
            {
                case LandXMLImportOptions.AutoCenterToCenter:
                    {
                        // The centre of the data goes to the centre of the project's surfaces, or
                        // to the origin when it has none; elevations stay.
                        List<TopographySurfaceContainer> oSurfaceList = TopographySurfaceManagement.FindAllMainSurfaces(m_Document, true);
                        // The first container with extents seeds the minimum and maximum, and
                        // containers without extent points or vertices are skipped. Surfaces
                        // spanning x 0 to 100 and x 200 to 300 put the target x at 150.
                        Eps_Point oMinPoint = null;
                        Eps_Point oMaxPoint = null;
                        foreach (TopographySurfaceContainer oContainer in oSurfaceList)
                        {
                            if (oContainer.MinLeftPoint == null || oContainer.MaxRightPoint == null || oContainer.Vertices.Count == 0)
                            {
                                continue;
                            }
                            if (oMinPoint == null)
                            {
                                oMinPoint = new Eps_Point(oContainer.MinLeftPoint);
                                oMaxPoint = new Eps_Point(oContainer.MaxRightPoint);
                            }
                            RevitGeometry.CalcMinMax(oContainer.MinLeftPoint, ref oMinPoint, ref oMaxPoint);
                            RevitGeometry.CalcMinMax(oContainer.MaxRightPoint, ref oMinPoint, ref oMaxPoint);
                        }
                        // With no usable surface the target is the origin in plan.
                        oTarget.x = oMinPoint != null ? (oMinPoint.x + oMaxPoint.x) / 2.0 : 0.0;
                        oTarget.y = oMinPoint != null ? (oMinPoint.y + oMaxPoint.y) / 2.0 : 0.0;
                        break;
                    }
                case LandXMLImportOptions.ManualCenter:
                    {
                        // Reached only after the Retry check in ImportSurfaceAlignments, so the
                        // picked point is set.
                        oTarget.x = m_ManualCenterBasePoint.x;
                        oTarget.y = m_ManualCenterBasePoint.y;
                        break;
                    }
                case LandXMLImportOptions.UsePreviousTranslation:
                    {
                        // Reads back the distance and directions stored on an existing placement
                        // and returns at once, so no polar move is computed and the rotation stays
                        // zero. OnOKButtonClick has already refused this option when no placement
                        // exists.
                        FamilyInstance oPreviousPlacement = ImportLandXMLClass.GetSiteComponentPlacementFamilyInstance(m_Document, string.Empty, false);
                        ImportLandXMLClass.FindPositioningParameters(oPreviousPlacement, ref _dDistance, ref _dHzDirection, ref _dVzDirection);
                        return;
                    }
                case LandXMLImportOptions.UseSharedCoordinates:
                    {
                        // The file is in shared coordinates: the project position's offsets are
                        // taken off and its angle turned back.
                        ProjectPosition oPosition = m_Document.ActiveProjectLocation.GetProjectPosition(new XYZ(0.0, 0.0, 0.0));
                        _dRotation = -oPosition.Angle;
                        oTarget = new Eps_Point(oDataCenter.x - oPosition.EastWest, oDataCenter.y - oPosition.NorthSouth, oDataCenter.z - oPosition.Elevation);
                        oTarget = RotatePoint(oTarget, _dRotation);
                        // The data centre is rotated as well, so the move is measured between
                        // rotated points, just as PositionPoint rotates each point before moving
                        // it.
                        oDataCenter = RotatePoint(oDataCenter, _dRotation);
                        break;
                    }
                default:
                    // AutoOriginToOrigin: the file's coordinates are the project's.
                    return;
            }

            // PositionPoint later passes these same three values, together with each rotated
            // point, to eplGeoE_CalcPolarToXYZ.
            EPShared.eplGeoE_CalcXYZToPolar(oDataCenter, oTarget, ref _dHzDirection, ref _dVzDirection, ref _dDistance);
        }

        /// <summary>
        /// The centre of the plan extents of the chosen surfaces and alignments; its elevation is
        /// the lowest one.
        /// </summary>
        private Eps_Point FindDataCenter()
        {
            // The minimum and maximum start at the opposite extremes, so the first point sets
            // both.
            Eps_Point oMinPoint = new Eps_Point(double.MaxValue, double.MaxValue, double.MaxValue);
            Eps_Point oMaxPoint = new Eps_Point(double.MinValue, double.MinValue, double.MinValue);
            List<Eps_Point> oPointList = new List<Eps_Point>();
            foreach (LandXMLSurface oSurface in m_SelectedSurfaceList)
            {
                oPointList.AddRange(oSurface.SurfacePoints);
            }
            foreach (LandXMLAlignment oAlignment in m_SelectedAlignmentList)
            {
                foreach (Eps_Line oLine in oAlignment.Lines)
                {
                    oPointList.Add(oLine.StartPnt);
                    oPointList.Add(oLine.EndPnt);
                }
                // Only the start and end points of arcs count; arc centres are not included.
                foreach (Eps_Arc oArc in oAlignment.Curves)
                {
                    oPointList.Add(oArc.StartPnt);
                    oPointList.Add(oArc.EndPnt);
                }
            }
            // With nothing chosen or parsed, the centre is a new Eps_Point.
            if (oPointList.Count == 0)
            {
                return new Eps_Point();
            }
            foreach (Eps_Point oPoint in oPointList)
            {
                RevitGeometry.CalcMinMax(oPoint, ref oMinPoint, ref oMaxPoint);
            }
            // The plan centre with the lowest z: points (0, 0, 5) and (10, 20, 3) give (5, 10, 3).
            return new Eps_Point((oMinPoint.x + oMaxPoint.x) / 2.0, (oMinPoint.y + oMaxPoint.y) / 2.0, oMinPoint.z);
        }

        private static Eps_Point RotatePoint(Eps_Point _Point, double _dAngle)
        {
            // Turns the point counter-clockwise about the origin by an angle in radians and keeps
            // z: (1, 0) turned by pi/2 gives (0, 1), up to rounding.
            return new Eps_Point(_Point.x * Math.Cos(_dAngle) - _Point.y * Math.Sin(_dAngle),
                               _Point.x * Math.Sin(_dAngle) + _Point.y * Math.Cos(_dAngle), _Point.z);
        }

        private static Eps_Point PositionPoint(Eps_Point _Point, double _dDistance, double _dHzDirection, double _dVzDirection, double _dRotation)
        {
            Eps_Point oNewPoint = null;
            // The rotation comes first and the polar move second; oNewPoint is filled by
            // eplGeoE_CalcPolarToXYZ through ref.
            EPShared.eplGeoE_CalcPolarToXYZ(RotatePoint(_Point, _dRotation), _dHzDirection, _dVzDirection, _dDistance, ref oNewPoint);
            return oNewPoint;
        }

        /// <summary>
        /// Hosts the LandXML surface placement on the surface, hidden in every view, with the
        /// surface's id and the positioning used, so a later import can use the same move.
        /// </summary>
        private void PlaceLandXMLSurfacePlacement(FamilySymbol _PlacementSymbol, TopographySurface _Surface, double _dDistance, double _dHzDirection, double _dVzDirection)
        {
            // The placement is inserted at the model origin, hosted on the new surface and placed
            // on the active view's level.
            FamilyInstance oPlacement = RevitUtility.NewFamilyInstance(m_Document, new XYZ(0.0, 0.0, 0.0), _PlacementSymbol, _Surface,
                m_Document.ActiveView.GenLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural, ref m_TransactionContainer);

            m_TransactionContainer.BeginTransaction();
            // The surface's UniqueId links the placement to it; RelinkOverwrittenSurface later
            // searches site instances by this same parameter.
            SetParameter(oPlacement, RevitParameters.UniqueIDGenericModelFamilyParameter, _Surface.UniqueId);
            Parameter oParameter = oPlacement.LookupParameter(RevitParameters.PositioningMethodLandXMLSurfacePlacementFamilyInstanceParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                // The option is stored as its enum number, which is also its index in the
                // positioning box.
                oParameter.Set((int)m_CurrentLandXMLOption);
            }
            // Only the distance and the two directions are stored, not the rotation; these three
            // are what FindPositioning's previous-translation case reads back.
            oParameter = oPlacement.LookupParameter(RevitParameters.PositionDistanceLandXMLSurfacePlacementFamilyInstanceParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(_dDistance);
            }
            oParameter = oPlacement.LookupParameter(RevitParameters.PositionHzDirectionLandXMLSurfacePlacementFamilyInstanceParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(_dHzDirection);
            }
            oParameter = oPlacement.LookupParameter(RevitParameters.PositionVzDirectionLandXMLSurfacePlacementFamilyInstanceParameter);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(_dVzDirection);
            }
            m_TransactionContainer.EndTransaction();

            // Hidden in every view after its sub-transaction has ended.
            ElementSet oElementSet = new ElementSet();
            oElementSet.Insert(oPlacement);
            RevitUtility.HideElementsInAllViews(m_Document, oElementSet);
        }

        /// <summary>
        /// The overwritten surface's own LandXML placement goes; the placements that named it
        /// (base or proposed marker, site components) name the new surface.
        /// </summary>
        private void RelinkOverwrittenSurface(string _strOldSurfaceId, TopographySurface _NewSurface)
        {
            m_TransactionContainer.BeginTransaction();
            // Looked up with the old surface's id and true, unlike the empty id and false used for
            // the previous-translation check; when found, it is deleted.
            FamilyInstance oOldPlacement = ImportLandXMLClass.GetSiteComponentPlacementFamilyInstance(m_Document, _strOldSurfaceId, true);
            if (oOldPlacement != null)
            {
                m_Document.Delete(oOldPlacement.Id);
            }

            // Every site family instance whose UniqueID parameter names the old surface, compared
            // without regard to case, gets the new surface's UniqueId.
            FilteredElementCollector oCollector = new FilteredElementCollector(m_Document);
            oCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Site);
            foreach (Element oElement in oCollector)
            {
                Parameter oParameter = oElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                if (oParameter != null && oParameter.IsReadOnly == false && string.Compare(oParameter.AsString(), _strOldSurfaceId, true) == 0)
                {
                    oParameter.Set(_NewSurface.UniqueId);
                }
            }
            m_TransactionContainer.EndTransaction();

            // The updaters receive the old and new ids after the sub-transaction has ended.
            TopographySurfaceManagement.InvokeUpdaters(_strOldSurfaceId, _NewSurface.UniqueId, m_Document);
        }

        private static void SetParameter(Element _Element, string _strParameterName, string _strValue)
        {
            // A missing or read-only parameter is skipped without any message.
            Parameter oParameter = _Element.LookupParameter(_strParameterName);
            if (oParameter != null && oParameter.IsReadOnly == false)
            {
                oParameter.Set(_strValue);
            }
        }

        private static void CloseProgressForm(ref ProgressBarForm _ProgressForm)
        {
            if (_ProgressForm != null)
            {
                // Fills the bar and waits 300 ms before closing it, then nulls the caller's
                // reference so a second call does nothing.
                _ProgressForm.SetMaxValue();
                System.Threading.Thread.Sleep(300);
                _ProgressForm.Close();
                _ProgressForm = null;
            }
        }

        #endregion Private Methods

        #region Event Handlers

        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog oFileDialog = new OpenFileDialog())
            {
                oFileDialog.Filter = "LandXML (*.xml)|*.xml";
                // The browse dialog accepts only existing files, but a typed name is still checked
                // by ValidateFileName.
                oFileDialog.CheckFileExists = true;
                if (oFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_FileNameTextBox.Text = oFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// The dialog stays open while the file, the options or the choice are not valid. The
        /// surfaces the user overwrites are deleted in the import transaction, which opens here, so
        /// Cancel in the choice rolls them back.
        /// </summary>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // Here the file is checked before the options, the reverse of the order in the export
            // dialog.
            if (!ValidateFileName())
            {
                return;
            }
            if (!m_ToposurfacesCheckBox.Checked && !m_AlignmentsCheckBox.Checked)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoImportOptionsSelectedString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // The index maps straight to LandXMLImportOptions because of the item order in
            // SetupStrings.
            m_CurrentLandXMLOption = (LandXMLImportOptions)m_PositioningComboBox.SelectedIndex;
            // Using previous values needs a placement left by an earlier import; without one the
            // dialog stays open.
            if (m_CurrentLandXMLOption == LandXMLImportOptions.UsePreviousTranslation &&
                ImportLandXMLClass.GetSiteComponentPlacementFamilyInstance(m_Document, string.Empty, false) == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPreviousPositionAvailableMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // A fresh parser and empty lists on each click, so a second attempt after a failed
            // choice does not reuse the earlier file or selection.
            m_XMLParser = new LandXMLParser(m_FileNameTextBox.Text.Trim());
            m_SelectedSurfaceList = new List<LandXMLSurface>();
            m_SelectedAlignmentList = new List<LandXMLAlignment>();

            // Started before the choice so that anything done during it belongs to the import. The
            // || stops at the first failed choice: a failed surface choice never asks for
            // alignments, and Rollback then undoes everything since Start.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ImportDrawingTransaction"));
            if ((m_ToposurfacesCheckBox.Checked && !ChooseLandXMLElements(LandXMLElementType.Surface)) ||
                (m_AlignmentsCheckBox.Checked && !ChooseLandXMLElements(LandXMLElementType.Allignment)))
            {
                m_TransactionContainer.Rollback();
                return;
            }

            // OK makes ShowDialog go on to ImportSurfaceAlignments.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnImportLandXMLManagerClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, so SetDialogPosition is called however the dialog ends.
            SetDialogPosition();
        }

        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// The centre point picked in the model for a manual centre.
        /// </summary>
        public Eps_Point ManualCenterBasePoint
        {
            // Write-only; set it before calling ImportSurfaceAlignments again after Retry.
            set { m_ManualCenterBasePoint = value; }
        }

        #endregion Properties

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and a container
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, whose fixed texts SetupStrings replaces. OK and Cancel are the form's
        /// Accept and Cancel buttons, so Enter starts the checks and Escape cancels.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_FileNameLabel = new System.Windows.Forms.Label();
            this.m_FileNameTextBox = new System.Windows.Forms.TextBox();
            this.m_BrowseButton = new System.Windows.Forms.Button();
            this.m_ImportGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ToposurfacesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AlignmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_PositioningGroupBox = new System.Windows.Forms.GroupBox();
            this.m_PositioningComboBox = new System.Windows.Forms.ComboBox();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ImportGroupBox.SuspendLayout();
            this.m_PositioningGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FileNameLabel
            // 
            this.m_FileNameLabel.AutoSize = true;
            this.m_FileNameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_FileNameLabel.Name = "m_FileNameLabel";
            this.m_FileNameLabel.Size = new System.Drawing.Size(55, 13);
            this.m_FileNameLabel.TabIndex = 0;
            this.m_FileNameLabel.Text = "File name:";
            // 
            // m_FileNameTextBox
            // 
            this.m_FileNameTextBox.Location = new System.Drawing.Point(80, 12);
            this.m_FileNameTextBox.Name = "m_FileNameTextBox";
            this.m_FileNameTextBox.Size = new System.Drawing.Size(238, 20);
            this.m_FileNameTextBox.TabIndex = 1;
            // 
            // m_BrowseButton
            // 
            this.m_BrowseButton.Location = new System.Drawing.Point(324, 10);
            this.m_BrowseButton.Name = "m_BrowseButton";
            this.m_BrowseButton.Size = new System.Drawing.Size(28, 23);
            this.m_BrowseButton.TabIndex = 2;
            this.m_BrowseButton.Text = "...";
            this.m_BrowseButton.UseVisualStyleBackColor = true;
            this.m_BrowseButton.Click += new System.EventHandler(this.OnBrowseButtonClick);
            // 
            // m_ImportGroupBox
            // 
            this.m_ImportGroupBox.Controls.Add(this.m_ToposurfacesCheckBox);
            this.m_ImportGroupBox.Controls.Add(this.m_AlignmentsCheckBox);
            this.m_ImportGroupBox.Location = new System.Drawing.Point(12, 42);
            this.m_ImportGroupBox.Name = "m_ImportGroupBox";
            this.m_ImportGroupBox.Size = new System.Drawing.Size(340, 68);
            this.m_ImportGroupBox.TabIndex = 3;
            this.m_ImportGroupBox.TabStop = false;
            this.m_ImportGroupBox.Text = "Import";
            // 
            // m_ToposurfacesCheckBox
            // 
            this.m_ToposurfacesCheckBox.AutoSize = true;
            this.m_ToposurfacesCheckBox.Location = new System.Drawing.Point(12, 19);
            this.m_ToposurfacesCheckBox.Name = "m_ToposurfacesCheckBox";
            this.m_ToposurfacesCheckBox.Size = new System.Drawing.Size(200, 17);
            this.m_ToposurfacesCheckBox.TabIndex = 0;
            this.m_ToposurfacesCheckBox.Text = "Toposurfaces";
            this.m_ToposurfacesCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_AlignmentsCheckBox
            // 
            this.m_AlignmentsCheckBox.AutoSize = true;
            this.m_AlignmentsCheckBox.Location = new System.Drawing.Point(12, 42);
            this.m_AlignmentsCheckBox.Name = "m_AlignmentsCheckBox";
            this.m_AlignmentsCheckBox.Size = new System.Drawing.Size(200, 17);
            this.m_AlignmentsCheckBox.TabIndex = 1;
            this.m_AlignmentsCheckBox.Text = "Alignments";
            this.m_AlignmentsCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_PositioningGroupBox
            // 
            this.m_PositioningGroupBox.Controls.Add(this.m_PositioningComboBox);
            this.m_PositioningGroupBox.Location = new System.Drawing.Point(12, 116);
            this.m_PositioningGroupBox.Name = "m_PositioningGroupBox";
            this.m_PositioningGroupBox.Size = new System.Drawing.Size(340, 52);
            this.m_PositioningGroupBox.TabIndex = 4;
            this.m_PositioningGroupBox.TabStop = false;
            this.m_PositioningGroupBox.Text = "Positioning";
            // 
            // m_PositioningComboBox
            // 
            this.m_PositioningComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PositioningComboBox.FormattingEnabled = true;
            this.m_PositioningComboBox.Location = new System.Drawing.Point(12, 19);
            this.m_PositioningComboBox.Name = "m_PositioningComboBox";
            this.m_PositioningComboBox.Size = new System.Drawing.Size(316, 21);
            this.m_PositioningComboBox.TabIndex = 0;
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(196, 178);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 5;
            this.m_OKButton.Text = "OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(277, 178);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // ImportLandXMLManager
            // 
            this.AcceptButton = this.m_OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(364, 213);
            this.Controls.Add(this.m_FileNameLabel);
            this.Controls.Add(this.m_FileNameTextBox);
            this.Controls.Add(this.m_BrowseButton);
            this.Controls.Add(this.m_ImportGroupBox);
            this.Controls.Add(this.m_PositioningGroupBox);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportLandXMLManager";
            this.ShowInTaskbar = false;
            this.Text = "Import LandXML";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnImportLandXMLManagerClosing);
            this.m_ImportGroupBox.ResumeLayout(false);
            this.m_ImportGroupBox.PerformLayout();
            this.m_PositioningGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Stays null in this form, so Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.Label m_FileNameLabel;
        private System.Windows.Forms.TextBox m_FileNameTextBox;
        private System.Windows.Forms.Button m_BrowseButton;
        private System.Windows.Forms.GroupBox m_ImportGroupBox;
        private System.Windows.Forms.CheckBox m_ToposurfacesCheckBox;
        private System.Windows.Forms.CheckBox m_AlignmentsCheckBox;
        private System.Windows.Forms.GroupBox m_PositioningGroupBox;
        private System.Windows.Forms.ComboBox m_PositioningComboBox;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
    }
}
