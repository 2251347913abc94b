/*
 * Runs a modal dialog for changing the radius of one intersection station and for drawing
 * temporary model curves that mark the stations. The caller fills both station lists, the side
 * flag and the two indices through the properties, then calls Draw and shows the dialog. Draw
 * records temporary curves in m_DeleteElementSet, and the next Draw, Cancel or Done deletes them.
 * Apply writes the typed radius into the selected station and recomputes that side through
 * GetIntersectionProfiles, while Done recomputes both sides. Each button closes with its own
 * DialogResult, and MidPointList exposes the points collected for the caller.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using ElementSet = Autodesk.Revit.DB.ElementSet;


namespace DraviLix
{

    public partial class ChangeIntersectionRadiusForm : BaseDialog
    {
        #region constants
        /// <summary>
        /// Document units, captured at the end of the constructor and used whenever the typed
        /// radius text is parsed or re-formatted.
        /// </summary>
        private Units m_Units;

        /// <summary>
        /// Length is the unit type used for parsing the radius text and for reading the format
        /// options in SetupString.
        /// </summary>
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;
        #endregion

        #region Private Data Members
        /// <summary>
        /// Per-side station containers, null until the caller assigns them through the properties.
        /// Draw, Apply and Done iterate or index them directly, so both must be set before those
        /// run.
        /// </summary>
        private List<IntersectionStationContainer> m_LeftIntersectionStations = null;
        private List<IntersectionStationContainer> m_RightIntersectionStations = null;

        private Document m_Document = null;

        /// <summary>
        /// Points collected for display: Draw adds arc or line midpoints and invalid points, while
        /// Done refills it with invalid intersection points only. MidPointList returns this same
        /// list.
        /// </summary>
        private List<Eps_Point> m_IntersectionPointList = new List<Eps_Point>();

        /// <summary>
        /// Together with the two indices this selects one IntersectionStation: the side list, then
        /// the container inside it, then the station inside that container. The value -1 means
        /// nothing is selected.
        /// </summary>
        bool m_bRightSide = true;
        private int m_nIntersectionStationContainerIndex = -1;
        private int m_nIntersectionStationIndex = -1;

        /// <summary>
        /// Wraps the creation of each temporary model curve in DrawAnnotate.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// Temporary curves created by DrawAnnotate. The set is created lazily and reset to null
        /// after each delete, so null means there is nothing to remove.
        /// </summary>
        private ElementSet m_DeleteElementSet = null;

        /// <summary>
        /// Length format settings captured once in SetupString and reused to format every radius
        /// string the dialog shows.
        /// </summary>
        private FormatOptions m_FormatOptions;
        private DisplayUnit m_DisplayUnitSystem;
        private UnitSymbolType m_UnitSymbolType;
        private DecimalSymbol m_DecimalSymbolType;

        /// <summary>
        /// Legs passed unchanged to every GetIntersectionProfiles call. The left offset leg goes
        /// with the left station list and the right offset leg with the right list.
        /// </summary>
        private Eps_Leg m_LeftExistingOffsetLeg;
        private Eps_Leg m_RightExistingOffsetLeg;

        private Eps_Leg m_LeftOffsetLeg;
        private Eps_Leg m_RightOffsetLeg;

        private double m_dExistingAdjustSubgradeElev;
        private bool m_bIsFirstIntersectionFourWay;

        #region defect 13138

        /// <summary>
        /// Invalid intersection point produced by the last Apply. The next Apply removes it from
        /// m_IntersectionPointList before recomputing, then stores the new station's point here.
        /// </summary>
        private Eps_Point m_InvalidLegSegmentPoint = null;
        #endregion

        /// <summary>
        /// Lowest accepted radius, inclusive. When it is above zero, rejections show the
        /// street-specific message, otherwise the generic invalid-radius message.
        /// </summary>
        double m_dMinimumRadius = 0.0;

        /// <summary>
        /// Locate type forwarded to every GetIntersectionProfiles call.
        /// </summary>
        private IxnelixID m_CurLocateType;
        #endregion

        public ChangeIntersectionRadiusForm(Document _Document,
                                            TransactionContainer _TransactionContainer,
                                            IxnelixID _LocateType,
                                            Eps_Leg _LeftExistingOffsetLeg, 
                                            Eps_Leg _RightExistingOffsetLeg, 
                                            Eps_Leg _LeftOffsetLeg, 
                                            Eps_Leg _RightOffsetLeg, 
                                            double _dExistingAdjustSubgradeElev, 
                                            bool _bIsFirstIntersectionFourWay,
                                            double _dMinimumRadius)
        {
            // Controls must exist before SetupString below writes their captions and disables
            // Apply and the text box.
            InitializeComponent();

            m_Document = _Document;
            m_TransactionContainer = _TransactionContainer;
            m_CurLocateType = _LocateType;
            ContextualHelpID = "HID_SDstreetRadius";

            // SetupString reads m_Document, so the document must be assigned before this call.
            this.SetupString();
            this.GetDialogPosition();

            m_LeftExistingOffsetLeg = _LeftExistingOffsetLeg;
            m_RightExistingOffsetLeg = _RightExistingOffsetLeg;
            m_LeftOffsetLeg = _LeftOffsetLeg;
            m_RightOffsetLeg = _RightOffsetLeg;

            m_dExistingAdjustSubgradeElev = _dExistingAdjustSubgradeElev;
            m_bIsFirstIntersectionFourWay = _bIsFirstIntersectionFourWay;

            m_dMinimumRadius = _dMinimumRadius;

            // SetupString queries the document's units itself, so it does not depend on m_Units
            // being set before it.
            m_Units = m_Document.GetUnits();
        }

        /// <summary>
        /// Returns the modal result through the ref argument instead of a return value.
        /// </summary>
        public void ShowDialog(ref DialogResult _DialogResult)
        {
            _DialogResult = this.ShowDialog();
        }

        #region Draw Methods
        /// <summary>
        /// Clears the point list, deletes the curves from the previous Draw, and then draws the
        /// left side before the right. The left side's points therefore come first in MidPointList.
        /// </summary>
        public void Draw()
        {
            m_IntersectionPointList.Clear();

            if (m_DeleteElementSet != null)
            {
                m_Document.Delete(m_DeleteElementSet.ToIDList());
                m_DeleteElementSet = null;
            }

            DrawAnnotate(m_LeftIntersectionStations);
            DrawAnnotate(m_RightIntersectionStations);
        }

        /// <summary>
        /// For each station without an invalid point, adds the midpoint of its arc and draws the
        /// arc as a model curve, or adds the midpoint of its line without drawing anything. A
        /// station with an invalid point contributes that point instead. A station whose leg is
        /// null, or has neither arc nor line, adds nothing, so the list can hold fewer points than
        /// there are stations.
        /// </summary>
        private void DrawAnnotate(List<IntersectionStationContainer> _IntersectionStations)
        {
            foreach (IntersectionStationContainer IStationContainer in _IntersectionStations)
            {
                foreach (IntersectionStation IStation in IStationContainer.IntersectionStations)
                {
                    if (IStation.InvalidIntersectionPnt == null)
                    {
                        Eps_Point HalfStation = new Eps_Point();
                        ModelCurve TheModelCurve = null;

                        bool bCreateNewSubCategory = false;
                        Category TheSubCategory = null;
                        double dArcLength = 0.0;

                        if (IStation.IntersectionLeg != null)
                        {
                            if (IStation.IntersectionLeg.Arc != null)
                            {
                                // Half the arc length from the start locates the midpoint at
                                // offset 0; for example, an arc length of 20 puts the point at
                                // station 10 along the arc.
                                dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(IStation.IntersectionLeg.Arc.Radius, IStation.IntersectionLeg.Arc.Delta);
                                EPShared.eplGeoE_FindStaOffPointAlongArc(IStation.IntersectionLeg.Arc, dArcLength / 2.0, 0.0, ref HalfStation);
                                m_IntersectionPointList.Add(HalfStation);

                                // Each arc gets its own transaction, in which the curve is
                                // created, styled and recorded for later deletion.
                                this.m_TransactionContainer.BeginTransaction();
                                TheModelCurve = RevitUtility.NewModelCurve(m_Document, IStation.IntersectionLeg.Arc);
                                TheSubCategory = RevitUtility.GetSiteComponentLineSubCategory(m_Document, IxnelixID.IntersectionPlacement, ref bCreateNewSubCategory);
                                // When no intersection-placement subcategory is found, the curve
                                // keeps its default line style.
                                if (TheSubCategory != null) TheModelCurve.LineStyle = TheSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                if (m_DeleteElementSet == null)
                                {
                                    m_DeleteElementSet = new ElementSet();
                                }
                                m_DeleteElementSet.Insert(TheModelCurve);
                                m_TransactionContainer.EndTransaction();
                            }
                            else if (IStation.IntersectionLeg.Line != null)
                            {
                                // Line legs only contribute a midpoint and are not drawn, so they
                                // never enter m_DeleteElementSet.
                                EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(IStation.IntersectionLeg.Line.EndPnt, 
                                                                         IStation.IntersectionLeg.Line.StartPnt,
                                                                         ref HalfStation);
                                m_IntersectionPointList.Add(HalfStation);
                            }
                        }
                    }
                    else
                    {
                        m_IntersectionPointList.Add(IStation.InvalidIntersectionPnt);
                    }
                }
            }

            // Regenerates the document after both sides are processed so that the newly created
            // curves appear.
            m_Document.Regenerate();
        }
        #endregion

        #region formating methods
        /// <summary>
        /// Captures the length format, unit symbol and decimal symbol, then sets the localized
        /// captions. Apply and the text box start disabled, and only the Select button handler
        /// enables them.
        /// </summary>
        private void SetupString()
        {
            m_FormatOptions = m_Document.GetUnits().GetFormatOptions(m_LengthUnitType);
            m_DisplayUnitSystem = m_Document.DisplayUnitSystem;
            try
            {
                // Reading UnitSymbol can raise InvalidOperationException, in which case formatting
                // falls back to no symbol.
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            m_DecimalSymbolType = m_Document.GetUnits().DecimalSymbol;

            this.Text = EPShared.LocalRM.GetString("ChangeRadiusDialogTitle");
            this.m_RadiusGroupBox.Text = EPShared.LocalRM.GetString("RadiusSettingsGroupTitle");
            this.m_CurrentRadiusLbl.Text = EPShared.LocalRM.GetString("AMP_CurrentRadiusDialog");
            this.m_CurrentRadiusValueLbl.Text = EPShared.LocalRM.GetString("NotAvailableString");
            this.m_NewRadiusLbl.Text = EPShared.LocalRM.GetString("AMP_NewRadiusDialog");
            this.m_ApplyButton.Text = EPShared.LocalRM.GetString("AMP_ApplyDialog");
            this.m_FinishButton.Text = EPShared.LocalRM.GetString("AMP_FinishDialog");
            this.m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            this.m_EditRadiusButton.Text = EPShared.LocalRM.GetString("AMP_Select");

            this.m_ApplyButton.Enabled = false;
            this.m_NewRadiusTextBox.Enabled = false;
        }
        #endregion

        #region private action methods
        /// <summary>
        /// KeyData includes modifier keys, so only a plain Enter reformats; for example,
        /// Shift+Enter does not.
        /// </summary>
        private void OnNewRadiusKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                this.FormatNewRadiusValue();
            }
        }

        private void OnNewRadiusTextBoxLeave(object sender, EventArgs e)
        {
            this.FormatNewRadiusValue();
        }

        /// <summary>
        /// Parses the text in document length units. A value below the minimum shows an error,
        /// selects the text and refocuses the box, leaving the text unchanged. A valid value is
        /// written back in display format. A parse failure only refocuses the box and shows no
        /// message.
        /// </summary>
        private void FormatNewRadiusValue()
        {
            string strValue = string.Empty;
            double dRadius = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_NewRadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius))
            {
                double dRadiusDoubleValue = dRadius;

                // A value equal to the minimum is accepted; with a minimum of 15, an entry of 15
                // passes and 14.9 is rejected.
                if (dRadiusDoubleValue < m_dMinimumRadius)
                {
                    if (m_dMinimumRadius > 0.0)
                    {
                         RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusForStreetMessage"),
                                         EPShared.LocalRM.GetString("Error"),
                                         MessageBoxIcon.Error);
                    }
                    else
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusMessage"),
                                         EPShared.LocalRM.GetString("Error"),
                                         MessageBoxIcon.Error);
                    }
                    m_NewRadiusTextBox.SelectAll();
                    m_NewRadiusTextBox.Focus();
                    return;
                }

                // Rewrites the text with the display units and accuracy of the length format
                // options, so the box always shows normalized formatting.
                RevitGeometry.Units_ConvertDoubleToString(dRadius,
                                                          m_FormatOptions.DisplayUnits,
                                                          m_FormatOptions.Accuracy,
                                                          m_UnitSymbolType,
                                                          m_Units,
                                                          ref strValue,
                                                          true);
                m_NewRadiusTextBox.Text = strValue;
            }
            else
            {
                m_NewRadiusTextBox.Focus();
            }
        }

        /// <summary>
        /// Removes the temporary curves before closing with Cancel; setting DialogResult on a modal
        /// form closes it.
        /// </summary>
        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            if (m_DeleteElementSet != null && m_DeleteElementSet.Size > 0)
            {
                m_Document.Delete(m_DeleteElementSet.ToIDList());
                m_DeleteElementSet = null;
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Recomputes the left list first, using the right list as input, and passes that call's
        /// result into the recompute of the right list. It then deletes the temporary curves and
        /// collects only invalid points, right side first. It closes with Retry when any invalid
        /// point remains, otherwise with OK.
        /// </summary>
        private void OnFinishButtonClicked(object sender, EventArgs e)
        {
            bool bRightSideChanged = TopographySurfaceManagement.GetIntersectionProfiles(m_CurLocateType, 
                                                                                         m_LeftExistingOffsetLeg, 
                                                                                         m_RightExistingOffsetLeg, 
                                                                                         m_LeftOffsetLeg, 
                                                                                         m_dExistingAdjustSubgradeElev, 
                                                                                         m_bIsFirstIntersectionFourWay, 
                                                                                         m_RightIntersectionStations,
                                                                                         ref m_LeftIntersectionStations);
            bool bLeftSideChanged = TopographySurfaceManagement.GetIntersectionProfiles(m_CurLocateType, 
                                                                                        m_LeftExistingOffsetLeg, 
                                                                                        m_RightExistingOffsetLeg, 
                                                                                        m_RightOffsetLeg,
                                                                                        m_dExistingAdjustSubgradeElev, 
                                                                                        m_bIsFirstIntersectionFourWay, 
                                                                                        bRightSideChanged,
                                                                                        m_LeftIntersectionStations, 
                                                                                        ref m_RightIntersectionStations);

            // Deletion happens after both recomputes, so the curves from Draw stay visible while
            // the profiles are rebuilt.
            if (m_DeleteElementSet != null && m_DeleteElementSet.Size > 0)
            {
                m_Document.Delete(m_DeleteElementSet.ToIDList());
                m_DeleteElementSet = null;
            }

            m_IntersectionPointList.Clear();

            // Unlike Draw, this loop fills the list with the right side's points before the left
            // side's.
            foreach (IntersectionStationContainer IStationContainer in m_RightIntersectionStations)
            {
                foreach (IntersectionStation IStation in IStationContainer.IntersectionStations)
                {
                    if (IStation.InvalidIntersectionPnt != null)
                    {
                        m_IntersectionPointList.Add(IStation.InvalidIntersectionPnt);
                    }
                }
            }

            foreach (IntersectionStationContainer IStationContainer in m_LeftIntersectionStations)
            {
                foreach (IntersectionStation IStation in IStationContainer.IntersectionStations)
                {
                    if (IStation.InvalidIntersectionPnt != null)
                    {
                        m_IntersectionPointList.Add(IStation.InvalidIntersectionPnt);
                    }
                }
            }

            // Retry hands the remaining invalid points to the caller through MidPointList.
            if (m_IntersectionPointList.Count > 0)
            {
                this.DialogResult = DialogResult.Retry;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Rejects empty text, unparsable text, or a radius below the minimum with an error,
        /// leaving the dialog open. For a minimum of 20, an entry of 20 passes and 19.9 fails. A
        /// valid radius is written into the selected station, that side is recomputed, and the new
        /// invalid point is recorded. The dialog then closes with Ignore.
        /// </summary>
        private void OnApplyButtonClicked(object sender, EventArgs e)
        {
            bool bInValidRadius = true;
            double dRadius = 0.0;

            // The empty-text check runs before parsing, so an empty box goes straight to the error
            // message.
            if ((m_NewRadiusTextBox.Text != string.Empty) &&
                (RevitGeometry.Units_ConvertStringToDouble(m_NewRadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius)))
            {
                if (dRadius >= m_dMinimumRadius)
                {
                    bInValidRadius = false;
                }
            }

            if (bInValidRadius)
            {
                if (m_dMinimumRadius > 0.0)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusForStreetMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                }
                return;
            }

            try
            {
                
                #region Defect 13138
                // The field is cleared only when the point was actually found and removed from the
                // list.
                if (m_InvalidLegSegmentPoint != null)
                {
                    if (m_IntersectionPointList.Remove(m_InvalidLegSegmentPoint))
                    {
                        m_InvalidLegSegmentPoint = null;
                    }
                }
                #endregion

                // Indices outside the chosen side's list skip the assignment, so the station's
                // existing radius is kept.
                if (m_bRightSide == true)
                {
                    if ((m_nIntersectionStationContainerIndex >= 0)
                         && (m_nIntersectionStationIndex >= 0)
                         && (m_nIntersectionStationContainerIndex < m_RightIntersectionStations.Count)
                         && (m_nIntersectionStationIndex < m_RightIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations.Count))
                    {
                        m_RightIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations[m_nIntersectionStationIndex].Radius = dRadius;
                    }
                }
                else
                {
                    if ((m_nIntersectionStationContainerIndex >= 0)
                      && (m_nIntersectionStationIndex >= 0)
                      && (m_nIntersectionStationContainerIndex < m_LeftIntersectionStations.Count)
                      && (m_nIntersectionStationIndex < m_LeftIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations.Count))
                    {
                        m_LeftIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations[m_nIntersectionStationIndex].Radius = dRadius;
                    }
                }
                // Recomputes only the edited side, passing the other side's list as input together
                // with the selected indices.
                if (m_bRightSide == true)
                {

                    TopographySurfaceManagement.GetIntersectionProfiles(m_CurLocateType, 
                                                                        m_LeftExistingOffsetLeg, 
                                                                        m_RightExistingOffsetLeg, 
                                                                        m_RightOffsetLeg,
                                                                        m_dExistingAdjustSubgradeElev, 
                                                                        m_bIsFirstIntersectionFourWay, 
                                                                        m_nIntersectionStationContainerIndex,
                                                                        m_nIntersectionStationIndex,
                                                                        m_LeftIntersectionStations, 
                                                                        ref m_RightIntersectionStations);

                    // Read after the recompute; it stays null when the new radius produces no
                    // invalid intersection point.
                    m_InvalidLegSegmentPoint = m_RightIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations[m_nIntersectionStationIndex].InvalidIntersectionPnt;
                }
                else
                {
                    TopographySurfaceManagement.GetIntersectionProfiles(m_CurLocateType,
                                                                        m_LeftExistingOffsetLeg,
                                                                        m_RightExistingOffsetLeg,
                                                                        m_LeftOffsetLeg, 
                                                                        m_dExistingAdjustSubgradeElev, 
                                                                        m_bIsFirstIntersectionFourWay,
                                                                        m_nIntersectionStationContainerIndex,
                                                                        m_nIntersectionStationIndex, 
                                                                        m_RightIntersectionStations, 
                                                                        ref m_LeftIntersectionStations);

                    m_InvalidLegSegmentPoint = m_LeftIntersectionStations[m_nIntersectionStationContainerIndex].IntersectionStations[m_nIntersectionStationIndex].InvalidIntersectionPnt;
                }

                // Any exception raised above ends the handler before this line, so DialogResult is
                // not set and the dialog stays open.
                this.DialogResult = DialogResult.Ignore;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Converts a decimal-feet string to the display units and formats it. An empty string
        /// converts to 0 and is formatted as zero. The not-available text is returned only when the
        /// converted value is negative, for example for the input -5.
        /// </summary>
        private string CalculateDisplayValue(string _strValue)
        {
            double dDisplayUnits = 0.0;
            string strDisplayValue = (string)EPShared.LocalRM.GetString("NotAvailableString");

            if (_strValue != string.Empty)
            {
                dDisplayUnits = RevitGeometry.ConvertLinearValue(ValueConversion.ToDouble(_strValue), DisplayUnitType.DUT_DECIMAL_FEET, m_FormatOptions.DisplayUnits);
            }

            if (dDisplayUnits >= 0.0)
            {
                RevitGeometry.Units_ConvertDoubleToString(dDisplayUnits,
                                                          m_FormatOptions.DisplayUnits,
                                                          m_FormatOptions.Accuracy,
                                                          m_UnitSymbolType,
                                                          m_Units,
                                                          ref strDisplayValue,
                                                          true);
            }
            return strDisplayValue;
        }
        #endregion

        #region Editing methods

        /// <summary>
        /// Closes the modal dialog with Retry. The enabled state of Apply and the text box persists
        /// on this instance.
        /// </summary>
        private void OnEditArcClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            m_ApplyButton.Enabled = true;
            m_NewRadiusTextBox.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Caller-supplied station lists; Apply and Done replace them through ref arguments, so
        /// reading them after the dialog closes gives the recomputed lists.
        /// </summary>
        public List<IntersectionStationContainer> LeftIntersectionStations
        {
            get { return m_LeftIntersectionStations; }
            set { m_LeftIntersectionStations = value; }
        }

        public List<IntersectionStationContainer> RightIntersectionStations
        {
            get { return m_RightIntersectionStations; }
            set { m_RightIntersectionStations = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so later calls to Draw, Apply or Done change
        /// what the caller holds.
        /// </summary>
        public List<Eps_Point> MidPointList
        { 
            get { return m_IntersectionPointList; } 
        }

        /// <summary>
        /// Chooses which side list Apply edits and recomputes; true selects the right side.
        /// </summary>
        public bool RightSide
        {
            get { return m_bRightSide; }
            set { m_bRightSide = value; }
        }

        /// <summary>
        /// Index of the container within the chosen side's list, used by Apply together with
        /// IntersectStationIndex.
        /// </summary>
        public int IntersectStationContainerIndex
        {
            get { return m_nIntersectionStationContainerIndex; }
            set { m_nIntersectionStationContainerIndex = value; }
        }

        public int IntersectStationIndex
        {
            get { return m_nIntersectionStationIndex; }
            set { m_nIntersectionStationIndex = value; }
        }

        /// <summary>
        /// Saves the dialog position when it closes; the constructor's GetDialogPosition call is
        /// the counterpart.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            OverrideKeyUp();
        }

        /// <summary>
        /// The value is formatted as decimal feet, and the same text is shown in both the editable
        /// box and the current-radius label.
        /// </summary>
        public void SetNewRadius(double _dNewRadius)
        {
            m_NewRadiusTextBox.Text = this.CalculateDisplayValue(_dNewRadius.ToString());
            m_CurrentRadiusValueLbl.Text = m_NewRadiusTextBox.Text;
        }
    }
}
