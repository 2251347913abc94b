#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

#endregion

namespace DraviLix
{
	/// <summary>
	/// AddModifyFamilyForm.cs - Form to add or modify  family type
	/// </summary>
	public partial class AddModifyFamilyForm : BaseDialog
	{
		#region Enumerations

		/// <summary>
		/// Enumerations used by AddModifyFamilyForm.cs
		/// </summary>
		enum FormForAddOrModify
		{
			None,
			Add,
			Modify
		};

		#endregion

		#region Data Members

		/// <summary>
		/// The root Units object from which all other LUD objects are descended.
		/// </summary>
		private Units m_Units = null;

		/// <summary>
		/// Unit type of interest for this object.
		/// The unit type indicates the kind of parameter such as length, area, etc.
		/// </summary>
		private const UnitType m_LengthUnitType = UnitType.UT_Length;
		private const UnitType m_SlopeUnitType = UnitType.UT_Slope;

		/// <summary>
		/// Bind to AngularUnitType
		/// </summary>
		private const UnitType m_AngularUnitType = UnitType.UT_Angle;

		/// <summary>
		/// The DisplayUnit of interest for this object.
		/// This is with respect to the unit type.
		/// </summary>
		private DisplayUnit m_DisplayUnitSystem;

		/// <summary>
		/// The FormatOptions of interest for this object.
		/// </summary>
		private FormatOptions m_FormatOptions = null;

		private FormatOptions m_SlopeFormatOptions = null;

		/// <summary>
		/// Angular Format options
		/// </summary>
		private FormatOptions m_AngularOptions = null;

		/// <summary>
		/// Length unit symbol type
		/// </summary>
		private UnitSymbolType m_UnitSymbolType = UnitSymbolType.UST_NONE;

		/// <summary>
		/// Display unit for slope and symbol type
		/// </summary>
		private List<string> m_SlopeDisplayUnits = new List<string>();
		private List<DisplayUnitType> m_SlopeUnits = new List<DisplayUnitType>();

		/// <summary>
		/// Slope unit symbol type
		/// </summary>
		private UnitSymbolType m_SlopeUnitSymbolType = UnitSymbolType.UST_NONE;

		/// <summary>
		/// Angular unit symbol type
		/// </summary>
		private UnitSymbolType m_AngularSymbolType = UnitSymbolType.UST_NONE;

		/// <summary>
		/// The selected index after adding or modifying a family type
		/// </summary>
		private int m_nSeletedIndex = -1;

		/// <summary>
		/// The FamilyType of the selected earthwork
		/// </summary>
		private IxnelixID m_FamilyType = IxnelixID.Street;

		/// <summary>
		/// A list of all materials in the document
		/// </summary>
		private List<Material> m_AllMaterialList = new List<Material>();

		/// <summary>
		/// Flag indicating the form load routine is called to allow the handlers to calculate the arcline values.
		/// </summary>
		private bool m_bPreview = true;

		/// <summary>
		/// Increment for linear objects. Displays in the increment textbox.
		/// </summary>
		private string m_strLinearIncrement = "5";

		/// <summary>
		/// Increment for circular objects. Displays in the increment textbox.
		/// </summary>
		private string m_strCircularIncrement;

		/// <summary>
		/// Current SlopeUnitType to do conversion
		/// </summary>
		private DisplayUnitType m_CurrentSlopeDisplayUnitType;

		/// <summary>
		/// Previous SlopeUnitType to do conversion
		/// </summary>
		private DisplayUnitType m_PreviousSlopeDisplayUnitType;

		/// <summary>
		/// Family Name to show
		/// </summary>
		private string m_strFamilyName = String.Empty;

		/// <summary>
		/// Decimal Symbol Type
		/// </summary>
		private DecimalSymbol m_DecimalSymbolType;

		/// <summary>
		/// Angular Rounding value
		/// </summary>
		private double m_dAngularRounding;

		/// <summary>
		/// Slope accuracy value
		/// </summary>
		private double m_dCurrentSlopeAccuracy;

		/// <summary>
		///  Dialog mode
		/// </summary>
		private FormForAddOrModify m_AddOrModify = FormForAddOrModify.None;

        private List<FamilyTypeContainer> m_FamilyTypeContainerList;

        private List<FamilyParameterTypeWrapper> m_ParameterList;

        /// <summary>
        /// The kind's whole parameter list as given, which tells OK how to store each row.
        /// </summary>
        private List<FamilyParameterTypeWrapper> m_AllParameterList;

        private QuantumListView m_ParameterListView;

        private QuantumListView m_GlobalListView;

        private PictureBox m_PreviewBox;

        /// <summary>
        /// Designer components
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.Button m_ButtonOk;

        private System.Windows.Forms.Button m_ButtonCancel;

        private System.Windows.Forms.Label m_UnitLabel;

        private System.Windows.Forms.TabControl m_StreetTabControl;

        private System.Windows.Forms.ComboBox m_SlopeComboBox;

        #endregion

        #region Constructors

        #region AddModifyFamilyForm (overloaded constructor)

        /// <summary>
        /// AddModifyFamilyForm constructor
        /// </summary>
        /// <param name="_ParameterList">List of parameters can be changed by user</param>
        /// <param name="_FamilyTypeContainerList">Change it to return user container</param>
        /// <param name="_Units">Passing the project units from the WizardMainForm</param>
        /// <param name="_UnitType">Passing the DisplayUnit from the WizardMainForm</param>
        /// <param name="_FormatOption">Passing the FormatOption from the WizardMainForm.</param>
        /// <param name="_UnitSymbolType">Passing the UnitSymbolType from the WizardMainForm</param>
        /// <param name="_SlopeFormatOption">Passing the FormatOption for slope from the WizardMainForm</param>
        /// <param name="_SlopeUnitSymbolType">Passing the UnitSymbolType for slope from the WizardMainForm</param>
        /// <param name="_AngleFormatOption">Passing the FormatOption for angle from the WizardMainForm</param>
        /// <param name="_AngleUnitSymbolType">Passing the UnitSymbolType for angle from the WizardMainForm</param>
        /// <param name="_DecimalSymbolType">Passing the decimal symbol type from the WizardMainForm</param>
        /// <param name="_nSelectedIndex">Passing the seleect index from the WizardMainForm</param>
        /// <param name="_IxneLixID">Passing the selected IxnelixID from the WizardMainForm</param>
        /// <param name="_strFamilyName">Passing the family name from the WizardMainForm</param>
        public AddModifyFamilyForm(List<FamilyParameterTypeWrapper> _ParameterList,
                                   ref List<FamilyTypeContainer> _FamilyTypeContainerList,
                                   Units _Units,
                                   DisplayUnit _UnitType,
                                   FormatOptions _FormatOption,
                                   UnitSymbolType _UnitSymbolType,
                                   FormatOptions _SlopeFormatOption,
                                   UnitSymbolType _SlopeUnitSymbolType,
                                   FormatOptions _AngleFormatOption,
                                   UnitSymbolType _AngleUnitSymbolType,
                                   DecimalSymbol _DecimalSymbolType,
                                   int _nSelectedIndex,
                                   IxnelixID _IxneLixID,
                                   string _strFamilyName)
		{
			InitializeComponent();

            // work with a copy.   Don't allow changes to the site works family type or location line.
            m_ParameterList = new List<FamilyParameterTypeWrapper>(_ParameterList);
            m_AllParameterList = _ParameterList;
            // Remove the siteworks ID parameter from the working copy so the user can never edit
            // it. The search is case-insensitive and removes only the first match; if it is
            // absent, FindIndex returns -1 and nothing is removed.
            int index = m_ParameterList.FindIndex(FindSiteworksIDParameterInList);
            if (index > -1)
            {
                m_ParameterList.RemoveAt(index);
            }

            // Remove the sidewalk location line parameter in the same way. The index is searched
            // again because the first removal may have shifted the positions.
            index = m_ParameterList.FindIndex(FindSideWalkLocationLineParameterInList);
            if (index > -1)
            {
                m_ParameterList.RemoveAt(index);
            }
            
            // The caller's container list is kept by reference, not copied, so any change made
            // through this field is seen by the caller.
            m_FamilyTypeContainerList = _FamilyTypeContainerList;
			m_Units = _Units;
			m_DisplayUnitSystem = _UnitType;
			m_FormatOptions = _FormatOption;
			m_UnitSymbolType = _UnitSymbolType;
			m_SlopeFormatOptions = _SlopeFormatOption;
			m_SlopeUnitSymbolType = _SlopeUnitSymbolType;
			m_nSeletedIndex = _nSelectedIndex;
			m_FamilyType = _IxneLixID;
			m_AngularOptions = _AngleFormatOption;
			m_AngularSymbolType = _AngleUnitSymbolType;
			m_DecimalSymbolType = _DecimalSymbolType;
			m_strFamilyName = _strFamilyName;

			// Reading Accuracy can throw an InvalidOperationException for some format options. In
			// that case angular rounding falls back to 1.0.
			try
			{
				m_dAngularRounding = m_AngularOptions.Accuracy;
			}
			catch (Autodesk.Revit.Exceptions.InvalidOperationException)
			{
				m_dAngularRounding = 1.0;
			}

			// The circular increment is pi / 20, about 0.157, which is 9 degrees expressed in
			// radians.
			m_strCircularIncrement = ValueConversion.ToString(3.14159265 / 20);

			m_ParameterListView.TabIndex = 0;
			m_ButtonOk.TabIndex = 1;
			m_ButtonCancel.TabIndex = 2;
		
			// Data is initialized only after every unit, format and family field has been assigned
			// above.
			InitializeData();
			GetDialogPosition();

			// Streets do not subscribe to item changes. The Street case in
			// ParameterListViewOnListViewItemChanged, and slope handling for street parameters,
			// therefore never run from this subscription.
			if (m_FamilyType != IxnelixID.Street)
			{
				m_ParameterListView.OnListViewItemChanged += ParameterListViewOnListViewItemChanged;
			}

			FormClosing += AddModifyFamilyFormClosing;

			// Re-anchor the parameter list view before the user resizes the form.
			ResizeBegin += FormResizeBegin;
		}

        #endregion

        #region AddModifyFamilyForm (overloaded constructor)

	    /// <summary>
	    /// AddModifyFamilyForm constructor
	    /// </summary>
	    /// <param name="_ParameterList">List of parameters can be changed by user</param>
	    /// <param name="_FamilyTypeContainerList">Change it to return user container</param>
	    /// <param name="_Units">Passing the project units from the WizardMainForm</param>
	    /// <param name="_UnitType">Passing the DisplayUnit from the WizardMainForm</param>
	    /// <param name="_FormatOption">Passing the FormatOption from the WizardMainForm.</param>
	    /// <param name="_UnitSymbolType">Passing the UnitSymbolType from the WizardMainForm</param>
	    /// <param name="_SlopeFormatOption">Passing the FormatOption for slope from the WizardMainForm</param>
	    /// <param name="_SlopeUnitSymbolType">Passing the UnitSymbolType for slope from the WizardMainForm</param>
	    /// <param name="_AngleFormatOption">Passing the FormatOption for angle from the WizardMainForm</param>
	    /// <param name="_AngleUnitSymbolType">Passing the UnitSymbolType for angle from the WizardMainForm</param>
	    /// <param name="_MaterialList">List of materials</param>
	    /// <param name="_DecimalSymbolType">Passing the decimal symbol type from the WizardMainForm</param>
	    /// <param name="_nSelectedIndex">Passing the seleect index from the WizardMainForm</param>
	    /// <param name="_IxneLixID">Passing the selected IxnelixID from the WizardMainForm</param>
	    /// <param name="_strFamilyName">Passing the family name from the WizardMainForm</param>
        public AddModifyFamilyForm(List<FamilyParameterTypeWrapper> _ParameterList,
                                   ref List<FamilyTypeContainer> _FamilyTypeContainerList,
                                   Units _Units,
                                   DisplayUnit _UnitType,
                                   FormatOptions _FormatOption,
                                   UnitSymbolType _UnitSymbolType,
                                   FormatOptions _SlopeFormatOption,
                                   UnitSymbolType _SlopeUnitSymbolType,
                                   FormatOptions _AngleFormatOption,
                                   UnitSymbolType _AngleUnitSymbolType,
                                   List<Material> _MaterialList,
                                   DecimalSymbol _DecimalSymbolType,
                                   int _nSelectedIndex,
                                   IxnelixID _IxneLixID,
                                   string _strFamilyName)
		{
			// This constructor does the same work as the one above, and also stores the material
			// list. Unlike the one above, it does not set tab indexes.
			InitializeComponent();

            // work with a copy.   Don't allow changes to the site works family type or location line.
            m_ParameterList = new List<FamilyParameterTypeWrapper>(_ParameterList);
            m_AllParameterList = _ParameterList;
            int index = m_ParameterList.FindIndex(FindSiteworksIDParameterInList);
            if (index > -1)
            {
                m_ParameterList.RemoveAt(index);
            }

            index = m_ParameterList.FindIndex(FindSideWalkLocationLineParameterInList);
            if (index > -1)
            {
                m_ParameterList.RemoveAt(index);
            }
            

			m_FamilyTypeContainerList = _FamilyTypeContainerList;
			m_Units = _Units;
			m_DisplayUnitSystem = _UnitType;
			m_FormatOptions = _FormatOption;
			m_UnitSymbolType = _UnitSymbolType;
			m_SlopeFormatOptions = _SlopeFormatOption;
			m_SlopeUnitSymbolType = _SlopeUnitSymbolType;
			m_nSeletedIndex = _nSelectedIndex;
			m_FamilyType = _IxneLixID;
			// The material list is kept by reference, not copied.
			m_AllMaterialList = _MaterialList;
			m_AngularOptions = _AngleFormatOption;
			m_AngularSymbolType = _AngleUnitSymbolType;
			m_DecimalSymbolType = _DecimalSymbolType;
			m_strFamilyName = _strFamilyName;
			try
			{
				m_dAngularRounding = m_AngularOptions.Accuracy;
			}
			catch (Autodesk.Revit.Exceptions.InvalidOperationException)
			{
				m_dAngularRounding = 1.0;
			}

			m_strCircularIncrement = ValueConversion.ToString(3.14159265 / 20);

			InitializeData();
			GetDialogPosition();

			if (m_FamilyType != IxnelixID.Street)
			{
				m_ParameterListView.OnListViewItemChanged += ParameterListViewOnListViewItemChanged;
			}

			FormClosing += AddModifyFamilyFormClosing;

			ResizeBegin += FormResizeBegin;
		}

		#endregion
        #endregion

        #region Implementation

        #region private static bool FindSiteworksIDParameterInList(FamilyParameterTypeWrapper _FindParameter)

        /// <summary>
        /// Static method for use with the Find method to locate the Sitework ID in the parameter list
        /// </summary>
        /// <param name="_FindParameter">FamilyParameterTypeWrapper to check if it is the sideworks id.</param>
        /// <returns>true if this is the Siteworks ID.   False if not found.</returns>
        private static bool FindSiteworksIDParameterInList(FamilyParameterTypeWrapper _FindParameter)
        {
            // This is a case-insensitive comparison against the fixed siteworks ID parameter name.
            if (string.Compare(_FindParameter.ParameterName, SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter, true) == 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Predicate for FindIndex that matches the sidewalk location line parameter by name,
        /// ignoring case.
        /// </summary>
        private static bool FindSideWalkLocationLineParameterInList(FamilyParameterTypeWrapper _FindParameter)
        {
            if (string.Compare(_FindParameter.ParameterName, SITES.Utilities.RevitParameters.SideWalkLocationLineParameter, true) == 0)
            {
                return true;
            }

            return false;
        }
        
        #region AddModifyFamilyFormClosing

        /// <summary>
		/// Called when the form is closed.
		/// </summary>
		/// <param name="sender">object the event is thrown from</param>
		/// <param name="e">the event specific arguments</param>
		private void AddModifyFamilyFormClosing(object sender, FormClosingEventArgs e)
		{
			// Save the dialog position on every close, whether it ends with OK, Cancel or the
			// window's close box.
			SetDialogPosition();
		}

		#endregion

		#region FormResizeBegin

		/// <summary>
		/// Called when the form begins to be resized.
		/// </summary>
		/// <param name="sender">object the event is thrown from</param>
		/// <param name="e">the event specific arguments</param>
		private void FormResizeBegin(object sender, EventArgs e)
		{
			// The resize can begin before or after the list view exists, so it is checked for null
			// first.
			if (m_ParameterListView != null)
			{
				m_ParameterListView.SetAnchor();
			}
		}

		#endregion

		#region ParameterListViewOnListViewItemChanged

		/// <summary>
		/// Handles the list view's OnListViewItemChanged event so that the form
		/// can respond to changes to the cut/fill slope.
		/// </summary>
		/// <param name="_nChangedIndex">Int that represents the index of the parameter that has changed</param>
		private void ParameterListViewOnListViewItemChanged(int _nChangedIndex)
		{
			// Slope parameters are formatted by HandleSlopes alone. Family-specific handlers run
			// only when the changed item is not a recognised slope.
			if (!HandleSlopes(_nChangedIndex)) //Only handle the family type when the change was not a slope
			{
				switch (m_FamilyType)
				{
					case IxnelixID.SoftTerrain:
						HandleSoftTerrain(_nChangedIndex);
						break;
					case IxnelixID.Street:
						HandleStreet(_nChangedIndex);
						break;
					case IxnelixID.Curb:
						HandleCurb(_nChangedIndex);
						break;
					case IxnelixID.Sidewalk:
						HandleSideWalk(_nChangedIndex);
						break;
                    case IxnelixID.RetainingWall:
						HandleRetainingWall(_nChangedIndex);
						break;
                    case IxnelixID.Steps:
                        HandleSteps(_nChangedIndex);
                        break;
					case IxnelixID.ParkingLot:
						HandleParkingLots(_nChangedIndex);
						break;
					case IxnelixID.PlantMix:
					// Plant mix and patio share one handler.
					case IxnelixID.PatioWalk:
						HandlePlantMixPatio(_nChangedIndex);
						break;
				}
			}
		}

		#endregion

		#region HandleSlopes

		/// <summary>
		/// Handles logic for setting the index size appropriately and making sure the slopes are formatted correctly..
		/// </summary>
		/// <param name="_nChangedIndex">Index that has changed</param>
		/// <returns>True if it handled the changes. False, if the derived from class(es) should do something</returns>
		private bool HandleSlopes(int _nChangedIndex)
		{
			bool bHandled = false;
			// Column 0 holds the localized parameter name and column 1 holds the editable value.
			// Matching is done against localized resource strings, so it follows the UI language.
			string strParameterName = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
			string strParameterValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

            // Cut and fill slopes, for soft terrain, sidewalk, retaining wall and street, are
            // clamped to a minimum of 0.0001.
            if((string.Compare(strParameterName, EPShared.LocalRM.GetString("SoftTerrainCutSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("SoftTerrainFillSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("SideWalkCutSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("SideWalkFillSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("RetainingWallCutSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("RetainingWallFillSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("StreetCutSlopeParameter"), true) == 0) ||
                (string.Compare(strParameterName, EPShared.LocalRM.GetString("StreetFillSlopeParameter"), true) == 0))
            {
				//Cut and fill slopes must be greater than zero
				try
				{
					double dSlope = 0.0;
					string strSlope = strParameterValue;
					// Only spaces are trimmed; tabs and other whitespace are left as they are.
					strSlope = strSlope.Trim(' ');
					// If parsing fails, the trimmed text the user typed is kept and only the
					// symbol is appended.
					string strConvertToString = strSlope;
					if (RevitGeometry.Units_ConvertStringToDouble(strSlope, m_Units, UnitType.UT_Slope, ref dSlope))
					{
						// Any parsed value below 0.0001, including zero and negatives, is replaced
						// by 0.0001. The message shows that minimum formatted in the current slope
						// unit without a symbol.
						if (dSlope < 0.0001)
						{
							RevitGeometry.Units_ConvertDoubleToString(0.0001, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy, UnitSymbolType.UST_NONE, m_Units,
							                                          ref strConvertToString, true);
							string strMessageBox = EPShared.LocalRM.GetString("InvalidCutFillSlopeValue") + strConvertToString;
							RevitMessageBox.Show(strMessageBox, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
							dSlope = 0.0001;
						}

						// Re-format the value, whether clamped or not, in the current slope
						// display unit and accuracy. The symbol is left out here and added later
						// by AppendSlopeSymbol.
						RevitGeometry.Units_ConvertDoubleToString(dSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy, UnitSymbolType.UST_NONE, m_Units,
						                                          ref strConvertToString, true);
					}
					strSlope = strConvertToString;
					strSlope = AppendSlopeSymbol(strSlope);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strSlope;
				}
				catch (Exception)
				{
					// If an exception is thrown, the cell is cleared and focus returns to the item
					// so the user can enter the value again.
					string strMessageBox = EPShared.LocalRM.GetString("InvalidSlopeValue");
					RevitMessageBox.Show(strMessageBox, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
				// Recognised slope names count as handled even when parsing fails, so family
				// handlers never see them.
				bHandled = true;
			}
            else if ((string.Compare(strParameterName, EPShared.LocalRM.GetString("StreetGutterSlopeParameter"), true) == 0) ||
                    (string.Compare(strParameterName, EPShared.LocalRM.GetString("StreetCrossSlopeParameter"), true) == 0) ||
                    (string.Compare(strParameterName, EPShared.LocalRM.GetString("CurbGutterSlopeParameter"), true) == 0))
            {
				//Cross slope can be negative and is formatted differently
				try
				{
					double dSlope = 0.0;
					string strSlope = strParameterValue;
					strSlope = strSlope.Trim(' ');
					string strConvertToString = strSlope;
					if (RevitGeometry.Units_ConvertStringToDouble(strSlope, m_Units, UnitType.UT_Slope, ref dSlope))
					{
						RevitGeometry.Units_ConvertDoubleToString(dSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy, UnitSymbolType.UST_NONE, m_Units,
						                                          ref strConvertToString, true);
					}
					strSlope = strConvertToString;
					strSlope = AppendSlopeSymbol(strSlope);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strSlope;
				}
				catch (Exception)
				{
					string strMessageBox = EPShared.LocalRM.GetString("InvalidSlopeValue");
					RevitMessageBox.Show(strMessageBox, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
				bHandled = true;
			}

			return bHandled;
		}
		#endregion

		#region AppendSlopeSymbol

		/// <summary>
		/// Appends the appropriate symbol for slope to the passed in parameter
		/// </summary>
		/// <param name="_strParameterValue">string to append symbol to</param>
		/// <returns>string with additional symbol</returns>
		private string AppendSlopeSymbol(string _strParameterValue)
		{
			// When the project shows no slope symbol, the value is returned unchanged, even if it
			// is of the form ":10".
			if (m_SlopeUnitSymbolType == UnitSymbolType.UST_NONE)
			{
				return _strParameterValue;
			}

			string strSymbol = string.Empty;

			// The symbol follows the current slope display unit. Any unit not listed here gets an
			// empty symbol, so nothing is added.
			switch (m_CurrentSlopeDisplayUnitType)
			{
				case DisplayUnitType.DUT_RATIO_10:
					strSymbol = @":10";
					break;
				case DisplayUnitType.DUT_RATIO_12:
					strSymbol = @":12";
					break;
				case DisplayUnitType.DUT_RISE_OVER_FOOT:
					strSymbol = @"/ 1' - 0""";
					break;
				case DisplayUnitType.DUT_RISE_OVER_INCHES:
					strSymbol = @"/ 12""";
					break;
				case DisplayUnitType.DUT_RISE_OVER_MMS:
					strSymbol = @"/ 1000";
					break;
				case DisplayUnitType.DUT_SLOPE_DEGREES:
					strSymbol = @"°";
					break;
				case DisplayUnitType.DUT_PERCENTAGE:
					strSymbol = @"%";
					break;
			}

			//Check to see if the slope is already formatted correctly.

			if (_strParameterValue.IndexOf(@":12") > 0)
			{
				return _strParameterValue;
			}

			if (_strParameterValue.IndexOf(@":10") > 0)
			{
				return _strParameterValue;
			}

			// This check is on "/ 12" followed by a quote mark. The rise-over-foot form ends in 0
			// followed by a quote mark, which is why both forms are checked separately.
			if (_strParameterValue.IndexOf(@"/ 12""") > 0)
			{
				return _strParameterValue;
			}

			if (_strParameterValue.IndexOf(@"/ 1' - 0""") > 0)
			{
				return _strParameterValue;
			}

			if (_strParameterValue.IndexOf(@"/ 1000") > 0)
			{
				return _strParameterValue;
			}

			if (_strParameterValue.IndexOf("°") > 0)
			{
				return _strParameterValue;
			}

			if (_strParameterValue.IndexOf("%") > 0)
			{
				return _strParameterValue;
			}

			// Append the symbol type
			_strParameterValue += strSymbol;

			return _strParameterValue;
		}
		#endregion

		#endregion
	}
}
