/*
 * Runs the modal dialog that gathers the options for laying out parking stalls, accessible stalls,
 * bumpers and islands in a Revit document, and returns those choices through read-only properties.
 * The constructor reads the document's length and angle format options. InitializeControls then
 * fills the combo boxes from the ParkingLotPlacement lists and restores earlier answers from
 * ApplicationUtility.Settings, some keyed by the document path and some global. While the dialog
 * is open, event handlers enable or disable dependent controls, reformat typed lengths and angles,
 * and can load new family files inside a transaction. Insert runs SaveSettings, which resolves the
 * chosen view and symbols into fields and writes the settings back. The View, Level and symbol
 * properties only hold values after that step.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace DraviLix
{
	using View = Autodesk.Revit.DB.View;
	using static DraviLix.EPShared;

	/// <summary>
	/// Most of this dialog's state lives in its controls. The fields below cache the document's
	/// unit data, the symbols resolved when Insert is pressed, and the area options edited in a
	/// separate settings form.
	/// </summary>
	public class ParkingLotPlacementForm : BaseDialog
	{
		#region Parking Lot

		/// <summary>
		/// Document units used for every parse of length text: the format methods, SaveSettings and
		/// the length getters all pass this object.
		/// </summary>
		private Units m_Units = null;

		private const UnitType m_LengthUnitType = UnitType.UT_Length;
		private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
		private const UnitType m_AngularUnitType = UnitType.UT_Angle;

		/// <summary>
		/// Supplies the family lists, views, surfaces, document and transaction container. It is
		/// set once in the constructor and never replaced.
		/// </summary>
		private ParkingLotPlacement m_ParkingLotPlacement = null;

		/// <summary>
		/// These are resolved from the combo boxes only by SaveSettings, so they stay null until
		/// Insert is pressed. The getters return them as they were at that moment, not the current
		/// combo selection.
		/// </summary>
		private FamilySymbol m_ParkingStallSymbol = null;
		private FamilySymbol m_ADAParkingStallSymbol = null;
		private FamilySymbol m_BumperSymbol = null;
		private FamilySymbol m_IslandSymbol = null;

		/// <summary>
		/// Read once in the constructor. Their DisplayUnits and Accuracy decide how every length
		/// and angle value is written into the text boxes.
		/// </summary>
		private FormatOptions m_LengthFormatOptions = null;
		private FormatOptions m_AngularOptions = null;

		/// <summary>
		/// The view chosen in the level combo, captured by SaveSettings. The Level and View getters
		/// and the Insert check all read it.
		/// </summary>
		private View m_CurView = null;

		private DisplayUnit m_DisplayUnitSystem;
		/// <summary>
		/// Unit symbols appended when values are formatted. Each falls back to UST_NONE when the
		/// document's format options cannot report one.
		/// </summary>
		private UnitSymbolType m_LengthUnitSymbolType;
		private UnitSymbolType m_AngularSymbolType;

		/// <summary>
		/// Area-placement options, edited only through ParkingLotAreaSettingsForm. The two lengths
		/// are kept as formatted display strings so they can be handed to that form as text.
		/// AreaAisleWidth and AreaDistanceBetweenCenterlines parse them back to numbers on each
		/// read.
		/// </summary>
		private bool m_bAreaBiDirectionalAisles = false;
		private int m_nAreaRowSpacingOptions = 0;
		private string m_strAreaAisleWidth = string.Empty;
		private string m_strAreaDistanceBetweenCenterlines = string.Empty;
		/// <summary>
		/// Starts at one row and keeps that value when no saved row count is found.
		/// </summary>
		private int m_nAreaParkingNumberOfRows = 1;

		/// <summary>
		/// The island family whose name matches the text chosen in the island family combo. It is
		/// null for the empty-space entry or when no name matches. It decides whether the island
		/// type and height controls can be used, and while islands are on it keeps chain and
		/// segment disabled.
		/// </summary>
		FamilyContainer m_CurFamilyContainer = null;

		/// <summary>
		/// Decimal symbol and angular accuracy passed to the radians-to-text conversion. The
		/// accuracy falls back to 1.0 in the constructor when the angle format cannot supply one.
		/// </summary>
		private DecimalSymbol m_DecimalSymbolType;
		private double m_dAngularRounding;

		#endregion

		#region Constructor

		/// <summary>
		/// Needs a placement object with a document. Labels are localized first and the unit data
		/// is read next. InitializeControls runs last because every value it formats depends on the
		/// unit fields set here.
		/// </summary>
		public ParkingLotPlacementForm( ParkingLotPlacement _ParkingLotPlacement )
		{
			InitializeComponent();

			// Replaces the designer captions with strings from the localized resources, so the
			// designer text below acts only as layout-time text.
			this.Text = LocalRM.GetString( "ParkingLotDialog" );
			this.m_ParkingSpaceTabPage.Text = LocalRM.GetString( "ParkingStyleDialog" );
			this.m_ADASpaceTabPage.Text = LocalRM.GetString( "ADASpacingDialog" );
			this.m_BumperTabPage.Text = LocalRM.GetString( "BumperDialog" );
			this.m_IslandTabPage.Text = LocalRM.GetString( "IslandDialog" );
			this.m_ParkingPlacementGroupBox.Text = LocalRM.GetString( "ParkingPlacementDialog" );
			this.m_ParkingSingleRowRadioButton.Text = LocalRM.GetString( "AMP_SingleRowDialog" );
			this.m_ParkingDoubleRowRadioButton.Text = LocalRM.GetString( "AMP_DoubleRowDialog" );
			this.m_ParkingAreaRadioButton.Text = LocalRM.GetString( "AMP_AreaDialog" );
			this.m_ParkingAreaSettingsButton.Text = LocalRM.GetString( "Se_AMP_ttingsDialog" );
			this.m_ParkingFamilyLabel.Text = LocalRM.GetString( "AMP_FamilyDialog" );
			this.m_ParkingNameLabel.Text = LocalRM.GetString( "AMP_NameDialog" );
			this.m_LevelLabel.Text = LocalRM.GetString( "AMP_LevelDialog" );
			this.m_ParkingLengthLabel.Text = LocalRM.GetString( "AMP_LengthDialog" );
			this.m_ParkingAngleLabel.Text = LocalRM.GetString( "AMP_AngleDialog" );
			this.m_ParkingWidthLabel.Text = LocalRM.GetString( "AMP_WidthDialog" );
			this.m_ParkingOptimizeRadioButton.Text = LocalRM.GetString( "AMP_OptimizeDialog" );
			this.m_ParkingSegmentRadioButton.Text = LocalRM.GetString( "AMP_SegmentDialog" );
			this.m_ParkingChainRadioButton.Text = LocalRM.GetString( "AMP_ChainDialog" );
			this.m_ParkingByNumberRadioButton.Text = LocalRM.GetString( "ByN_AMP_umberDialog" );
			this.m_ParkingWidthLabel.Text = LocalRM.GetString( "AMP_WidthDialog" );
			this.m_ParkingNumberOfSpacesLabel.Text = LocalRM.GetString( "Nu_AMP_mberOfSpacesDialog" );
			this.m_ExistingElementCheckBox.Text = LocalRM.GetString( "ExistingEle_AMP_mentDialog" );
			this.m_DeleteExistingCheckBox.Text = LocalRM.GetString( "DeleteE_AMP_xistingElementDialog" );
			this.m_ADAPlaceParkingSpacesCheckBox.Text = LocalRM.GetString( "Place_AMP_ADAParkingSpacesDialog" );
			this.m_ADAFamilyLabel.Text = LocalRM.GetString( "AMP_FamilyDialog" );
			this.m_ADAFamilyNameLabel.Text = LocalRM.GetString( "AMP_NameDialog" );
			this.m_ADAWidthLabel.Text = LocalRM.GetString( "AMP_WidthDialog" );
			this.m_ADANumberOfSpacesLabel.Text = LocalRM.GetString( "Nu_AMP_mberOfSpacesDialog" );
			this.m_ADASharedAccessibleAisleCheckBox.Text = LocalRM.GetString( "S_AMP_haredAccessibleAisleDialog" );
			this.m_BumperPlaceCheckBox.Text = LocalRM.GetString( "Place_AMP_BumpersDialog" );
			this.m_BumperFamilyLabel.Text = LocalRM.GetString( "AMP_FamilyDialog" );
			this.m_BumperFamilyNameLabel.Text = LocalRM.GetString( "AMP_NameDialog" );
			this.m_BumperSetbackLabel.Text = LocalRM.GetString( "AMP_SetbackDialog" );
			this.m_BumperOffsetLabel.Text = LocalRM.GetString( "AMP_OffsetDialog" );
			this.m_BumperWidthLabel.Text = LocalRM.GetString( "AMP_WidthDialog" );
			this.m_BumperHeightLabel.Text = LocalRM.GetString( "AMP_HeightDialog" );
			this.m_IslandPlaceCheckBox.Text = LocalRM.GetString( "Place_AMP_IslandsDialog" );
			this.m_IslandFamilyLabel.Text = LocalRM.GetString( "AMP_FamilyDialog" );
			this.m_IslandFamilyNameLabel.Text = LocalRM.GetString( "AMP_NameDialog" );
			this.m_IslandWidthLabel.Text = LocalRM.GetString( "AMP_WidthDialog" );
			this.m_IslandHeightLabel.Text = LocalRM.GetString( "AMP_HeightDialog" );
			this.m_StartingDistanceLabel.Text = LocalRM.GetString( "S_AMP_tartingDistanceDialog" );
			this.m_InsertButton.Text = LocalRM.GetString( "AMP_InsertDialog" );
			this.m_CancelButton.Text = LocalRM.GetString( "AMP_CancelDialog" );
			this.m_ToposurfaceCheckBox.Text = LocalRM.GetString( "Pick_AMP_Toposurface" );
			this.m_SelectedSurfaceLabel.Text = LocalRM.GetString( "S_AMP_urfaceDialog" );
			// The four browse buttons share one tooltip. Each one opens the family picker for its
			// own tab.
			EPToolTip.SetToolTip( this.m_LoadParkingFamilyButton, LocalRM.GetString( "LoadFamilyToolTip" ) );
			EPToolTip.SetToolTip( this.m_LoadADAFamilyButton, LocalRM.GetString( "LoadFamilyToolTip" ) );
			EPToolTip.SetToolTip( this.m_LoadBumperFamilyButton, LocalRM.GetString( "LoadFamilyToolTip" ) );
			EPToolTip.SetToolTip( this.m_LoadIslandFamilyButton, LocalRM.GetString( "LoadFamilyToolTip" ) );

			// Stored before anything else reads the document, since every following unit lookup
			// goes through this object.
			this.m_ParkingLotPlacement = _ParkingLotPlacement;

			m_DisplayUnitSystem = this.m_ParkingLotPlacement.Document.DisplayUnitSystem;

			this.m_LengthFormatOptions = this.m_ParkingLotPlacement.Document.GetUnits().GetFormatOptions( UnitType.UT_Length );
			this.m_AngularOptions = this.m_ParkingLotPlacement.Document.GetUnits().GetFormatOptions( UnitType.UT_Angle );
			this.m_Units = this.m_ParkingLotPlacement.Document.GetUnits();
			// Reading UnitSymbol can throw InvalidOperationException when the format options
			// cannot report a symbol. The catch keeps the dialog opening and formats values
			// without a symbol instead.
			try
			{
				m_LengthUnitSymbolType = this.m_LengthFormatOptions.UnitSymbol;
			}
			catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
			{
				m_LengthUnitSymbolType = UnitSymbolType.UST_NONE;
			}
			try
			{
				m_AngularSymbolType = this.m_AngularOptions.UnitSymbol;
			}
			catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
			{
				m_AngularSymbolType = UnitSymbolType.UST_NONE;
			}

			// Same guard for angular accuracy: if Accuracy cannot be read, angles are rounded with
			// 1.0.
			try
			{
				m_dAngularRounding = m_AngularOptions.Accuracy;
			}
			catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
			{
				m_dAngularRounding = 1.0;
			}
			// The decimal symbol is used only when angles are turned into text. Length formatting
			// goes through m_Units instead.
			m_DecimalSymbolType = this.m_ParkingLotPlacement.Document.GetUnits().DecimalSymbol;

			// Must follow the unit reads above, because every default and restored value is
			// formatted with those fields.
			InitializeControls();
		}

		/// <summary>
		/// Fills each control from saved settings, falling back to built-in defaults when a setting
		/// is absent. Names tied to one document (family, type, view, island and surface names) are
		/// looked up with the document PathName. Numbers and option codes use global keys. Each
		/// saved name is matched case-insensitively against the list items, and the first match is
		/// selected. If nothing matches, the combo keeps whatever selection it already had.
		/// </summary>
		private void InitializeControls()
		{
			int nTempValue = 0;
			double dTempValue = 0.0;
			string strTempValue = string.Empty;
			string strSetting = string.Empty;

			// Restores the saved window position. OnParkingLotPlacementFormClosing writes it back
			// when the dialog closes.
			GetDialogPosition();

			FamilyContainer family = null;
			FamilySymbol familySymbol = null;
			// The combo shows FamilyName. When a family becomes selected,
			// OnParkingFamilyComboBoxSelectedIndexChanged rebinds the type combo to that family's
			// symbols.
			this.m_ParkingFamilyComboBox.DataSource = this.m_ParkingLotPlacement.ParkingStallFamilyList;
			this.m_ParkingFamilyComboBox.DisplayMember = "FamilyName";
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotFamilyName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_ParkingFamilyComboBox.Items.Count; ++nIndex )
				{
					family = this.m_ParkingFamilyComboBox.Items[nIndex] as FamilyContainer;
					if ( family != null )
					{
						if ( 0 == string.Compare( family.FamilyName, strSetting, true ) )
						{
							this.m_ParkingFamilyComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}
			// Runs after the family lookup because the type combo only holds symbols of the family
			// selected just above. A saved type name that belongs to another family finds no match
			// and leaves the current type selected.
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotSymbolName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_ParkingNameComboBox.Items.Count; ++nIndex )
				{
					familySymbol = this.m_ParkingNameComboBox.Items[nIndex] as FamilySymbol;
					if ( familySymbol != null )
					{
						if ( 0 == string.Compare( familySymbol.Name, strSetting, true ) )
						{
							this.m_ParkingNameComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}

			// The level combo lists views, not levels. Each item shows ViewName, and the Level
			// getter later takes GenLevel from the chosen view.
			this.m_LevelComboBox.DataSource = this.m_ParkingLotPlacement.Views;
			this.m_LevelComboBox.DisplayMember = "ViewName";
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotViewName", ref strSetting ) )
			{
				View view = null;
				for ( int nIndex = 0; nIndex < this.m_LevelComboBox.Items.Count; ++nIndex )
				{
					view = this.m_LevelComboBox.Items[nIndex] as View;
					if ( view != null )
					{
						if ( 0 == string.Compare( view.Name, strSetting, true ) )
						{
							this.m_LevelComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}

			// Angles are stored in radians. With no saved value the default is 90 degrees: 90 × (π
			// / 180) ≈ 1.5708 rad. The call below turns that back into text in the document's
			// angle units, accuracy and decimal symbol.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotParkingAngle", ref dTempValue ) )
			{
				dTempValue = 90.0 * ( Math.PI / 180.0 );
			}
			RevitGeometry.eplStrE_ConvertRadiansToAngleStr( this.m_AngularOptions.DisplayUnits, dTempValue, m_dAngularRounding, this.m_AngularSymbolType, this.m_DecimalSymbolType, ref strTempValue );
			this.m_ParkingAngleTextBox.Text = strTempValue;

			// Widths and lengths are stored as plain numbers and shown after formatting with the
			// document's length display units and accuracy. A value saved under one unit setting
			// therefore displays in whatever units the document uses now.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotParkingWidth", ref dTempValue ) )
			{
				dTempValue = 9.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_ParkingWidthTextBox.Text = strTempValue;
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotParkingLength", ref dTempValue ) )
			{
				dTempValue = 18.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_ParkingLengthTextBox.Text = strTempValue;

			// Single row is checked first so one placement button is always set, even with no
			// setting. Stored codes: 0 means single, 1 means double, and any other value means
			// area. This matches the 0, 1 and 2 that SaveSettings writes.
			this.m_ParkingSingleRowRadioButton.Checked = true;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotPlacementOption", ref nTempValue ) )
			{
				if ( 0 == nTempValue )
				{
					this.m_ParkingSingleRowRadioButton.Checked = true;
				}
				else if ( 1 == nTempValue )
				{
					this.m_ParkingDoubleRowRadioButton.Checked = true;
				}
				else
				{
					this.m_ParkingAreaRadioButton.Checked = true;
				}
			}

			// Optimize is also checked by the designer, so code 0 changes nothing. Any other code
			// selects By Number, and OnParkingOptimizeByNumberOptionChecked then enables the
			// space-count box.
			this.m_ParkingOptimizeRadioButton.Checked = true;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotOptimizeByNumberOption", ref nTempValue ) )
			{
				if ( 0 == nTempValue )
				{
					this.m_ParkingOptimizeRadioButton.Checked = true;
				}
				else
				{
					this.m_ParkingByNumberRadioButton.Checked = true;
				}
			}

			// Code 0 keeps segment and any other value picks chain. These buttons only become
			// enabled through the placement, optimize and island handlers.
			this.m_ParkingSegmentRadioButton.Checked = true;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotOptimizeSegmentChainOption", ref nTempValue ) )
			{
				if ( 0 == nTempValue )
				{
					this.m_ParkingSegmentRadioButton.Checked = true;
				}
				else
				{
					this.m_ParkingChainRadioButton.Checked = true;
				}
			}

			// A missing count shows 0. ParkingNumberOfSpaces parses this text back when it is
			// read.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotNumberOfSpaces", ref nTempValue ) )
			{
				nTempValue = 0;
			}
			this.m_ParkingNumberOfSpacesTextBox.Text = Convert.ToString( nTempValue );

			// Booleans are saved as integers. Convert.ToBoolean maps 0 to false and any other
			// value to true. A restored true raises CheckedChanged, which enables the delete and
			// starting-distance controls. A restored false raises nothing, and they stay disabled
			// as the designer left them.
			this.m_ExistingElementCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotExistingElement", ref nTempValue ) )
			{
				this.m_ExistingElementCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			this.m_DeleteExistingCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotDeleteExisting", ref nTempValue ) )
			{
				this.m_DeleteExistingCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			// The starting distance defaults to zero. It only takes effect through
			// StartingDistance when Existing Element is checked.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotStartingDistance", ref dTempValue ) )
			{
				dTempValue = 0.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_StartingDistanceTextBox.Text = strTempValue;

			// The ADA tab repeats the parking pattern: bind the family list, reselect the saved
			// family, then search the type combo that the family handler filled.
			this.m_ADAFamilyComboBox.DataSource = this.m_ParkingLotPlacement.ADAParkingStallFamilyList;
			this.m_ADAFamilyComboBox.DisplayMember = "FamilyName";
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotADAFamilyName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_ADAFamilyComboBox.Items.Count; ++nIndex )
				{
					family = this.m_ADAFamilyComboBox.Items[nIndex] as FamilyContainer;
					if ( family != null )
					{
						if ( 0 == string.Compare( family.FamilyName, strSetting, true ) )
						{
							this.m_ADAFamilyComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotADASymbolName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_ADAFamilyNameComboBox.Items.Count; ++nIndex )
				{
					familySymbol = this.m_ADAFamilyNameComboBox.Items[nIndex] as FamilySymbol;
					if ( familySymbol != null )
					{
						if ( 0 == string.Compare( familySymbol.Name, strSetting, true ) )
						{
							this.m_ADAFamilyNameComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}

			// CheckStateChanged fires only on a real change. A saved true therefore enables the
			// ADA detail controls through OnADAPlaceParkingSpacesCheckBoxChecked, while false
			// leaves them disabled from the designer.
			this.m_ADAPlaceParkingSpacesCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotADAPlaceParkingSpaces", ref nTempValue ) )
			{
				this.m_ADAPlaceParkingSpacesCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotADAParkingWidth", ref dTempValue ) )
			{
				dTempValue = 9.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_ADAWidthTextBox.Text = strTempValue;

			// Defaults to one accessible space when no count is saved.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotADANumberOfSpaces", ref nTempValue ) )
			{
				nTempValue = 1;
			}
			this.m_ADANumberOfSpacesTextBox.Text = Convert.ToString( nTempValue );

			this.m_ADASharedAccessibleAisleCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotADASharedAccessibleAisle", ref nTempValue ) )
			{
				this.m_ADASharedAccessibleAisleCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			// The bumper tab follows the same bind, restore family, restore type order as the
			// parking and ADA tabs.
			this.m_BumperFamilyComboBox.DataSource = this.m_ParkingLotPlacement.ParkingBumperFamilyList;
			this.m_BumperFamilyComboBox.DisplayMember = "FamilyName";
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotBumperFamilyName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_BumperFamilyComboBox.Items.Count; ++nIndex )
				{
					family = this.m_BumperFamilyComboBox.Items[nIndex] as FamilyContainer;
					if ( family != null )
					{
						if ( 0 == string.Compare( family.FamilyName, strSetting, true ) )
						{
							this.m_BumperFamilyComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotBumperSymbolName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_BumperFamilyNameComboBox.Items.Count; ++nIndex )
				{
					familySymbol = this.m_BumperFamilyNameComboBox.Items[nIndex] as FamilySymbol;
					if ( familySymbol != null )
					{
						if ( 0 == string.Compare( familySymbol.Name, strSetting, true ) )
						{
							this.m_BumperFamilyNameComboBox.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}

			this.m_BumperPlaceCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotBumperPlace", ref nTempValue ) )
			{
				this.m_BumperPlaceCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			// Bumper defaults when nothing is saved: setback 1.0, offset 1.0, width 0.5 and height
			// 0.58333. Each is formatted through the same length conversion as the stored values.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotBumperParkingSetback", ref dTempValue ) )
			{
				dTempValue = 1.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_BumperSetbackTextBox.Text = strTempValue;

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotBumperParkingOffset", ref dTempValue ) )
			{
				dTempValue = 1.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_BumperOffsetTextBox.Text = strTempValue;

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotBumperParkingWidth", ref dTempValue ) )
			{
				dTempValue = 0.5;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_BumperWidthTextBox.Text = strTempValue;

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotBumperParkingHeight", ref dTempValue ) )
			{
				dTempValue = 0.58333;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_BumperHeightTextBox.Text = strTempValue;

			// Unlike the other family combos, the island combo holds plain strings rather than
			// FamilyContainer objects, with a fixed '<Empty Space>' entry at index 0. Family i of
			// ParkingIslandFamilyList therefore sits at combo index i + 1, and the string casts
			// and index offsets elsewhere rely on this layout.
			this.m_IslandFamilyComboBox.Items.Add( "<Empty Space>" );
			for ( int nFamilyIndex = 0; nFamilyIndex < this.m_ParkingLotPlacement.ParkingIslandFamilyList.Count; ++nFamilyIndex )
			{
				this.m_IslandFamilyComboBox.Items.Add( this.m_ParkingLotPlacement.ParkingIslandFamilyList[nFamilyIndex].FamilyName );
			}
			// Selecting an island family raises OnIslandFamilyComboBoxSelectedIndexChanged. That
			// handler refills the island type combo with type names, which the type lookup just
			// below then searches.
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotIslandFamilyName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_IslandFamilyComboBox.Items.Count; ++nIndex )
				{
					if ( 0 == string.Compare( (string) this.m_IslandFamilyComboBox.Items[nIndex], strSetting, true ) )
					{
						this.m_IslandFamilyComboBox.SelectedIndex = nIndex;
						break;
					}
				}
			}
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotIslandSymbolName", ref strSetting ) )
			{
				for ( int nIndex = 0; nIndex < this.m_IslandFamilyNameComboBox.Items.Count; ++nIndex )
				{
					if ( 0 == string.Compare( (string)this.m_IslandFamilyNameComboBox.Items[nIndex], strSetting, true ) )
					{
						this.m_IslandFamilyNameComboBox.SelectedIndex = nIndex;
						break;
					}
				}
			}
			// With no saved island family matched, the empty-space entry is selected. Its handler
			// leaves m_CurFamilyContainer null and disables the island type and height controls.
			if ( this.m_IslandFamilyComboBox.SelectedIndex == -1 )
			{
				this.m_IslandFamilyComboBox.SelectedIndex = 0;
			}

			// Restored after the family, so OnIslandPlaceCheckBoxChecked already sees the chosen
			// island family when it decides which island controls to enable.
			this.m_IslandPlaceCheckBox.Checked = false;
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotIslandPlace", ref nTempValue ) )
			{
				this.m_IslandPlaceCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}

			// Island width defaults to 4.0 and height to 0.58333, shown in document length units.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotIslandParkingWidth", ref dTempValue ) )
			{
				dTempValue = 4.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_IslandWidthTextBox.Text = strTempValue;

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotIslandParkingHeight", ref dTempValue ) )
			{
				dTempValue = 0.58333;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_IslandHeightTextBox.Text = strTempValue;

			// The area options are kept as formatted strings, ready for
			// ParkingLotAreaSettingsForm. When nothing is saved, 0.0 is formatted.
			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotAreaSettingsDistanceBetweenCenterlines", ref dTempValue ) )
			{
				dTempValue = 0.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_strAreaDistanceBetweenCenterlines = strTempValue;

			if ( false == ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotAreaSettingsAisleWidth", ref dTempValue ) )
			{
				dTempValue = 0.0;
			}
			RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTempValue, true );
			this.m_strAreaAisleWidth = strTempValue;

			// These three keep their field initializers (false, 0 and one row) when no setting is
			// found.
			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotAreaSettingsBiDirectionalAisles", ref nTempValue ) )
			{
				this.m_bAreaBiDirectionalAisles = Convert.ToBoolean( nTempValue );
			}

			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotAreaSettingsRowSpacingOption", ref nTempValue ) )
			{
				this.m_nAreaRowSpacingOptions = nTempValue;
			}

			if ( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotAreaSettingsNumberOfRows", ref nTempValue ) )
			{
				this.m_nAreaParkingNumberOfRows = nTempValue;
			}

			// A restored true raises CheckedChanged, and OnToposurfaceCheckBoxCheckedChanged then
			// enables the surface list and its label.
			this.m_ToposurfaceCheckBox.Checked = false;
			if( ApplicationUtility.Settings.eplSetE_GetSetting( "ParkingLotPickToposurface", ref nTempValue ) )
			{
				this.m_ToposurfaceCheckBox.Checked = Convert.ToBoolean( nTempValue );
			}
			
			Parameter param = null;
			string surfName = string.Empty;
			
			// Each surface is listed under its name parameter. A surface whose name is empty gets
			// a numbered placeholder, and the counter advances only for those. For example, a
			// surface with an empty name, then a named one, then another with an empty name gives
			// placeholders 1 and 2.
			if( this.m_ParkingLotPlacement.SurfaceList.Count > 0 )
			{
				int surfCount = 1;
				foreach( TopographySurfaceContainer tsc in this.m_ParkingLotPlacement.SurfaceList )
				{
					param = tsc.TopographySurface.get_Parameter( BuiltInParameter.TOPOGRAPHY_SURFACE_NAME );
					if( param != null )
					{
						surfName = param.AsString();
					}

					if( surfName == null || surfName == string.Empty )
					{
						surfName = "<" + LocalRM.GetString( "UnnamedSurfaceDialog" ) + " " + Convert.ToString( surfCount ) + ">";
						surfCount += 1;
					}
					this.m_SurfaceList.Items.Add( new ToposurfaceItem( surfName, tsc ) );
				}
			}
			else
			{
				// With no surfaces, the picker is forced off and disabled whatever the saved
				// setting said. Surface then returns null.
				this.m_ToposurfaceCheckBox.Checked = false;
				this.m_ToposurfaceCheckBox.Enabled = false;
				this.m_SurfaceList.Enabled = false;
			}
			
			param = null;
			surfName = string.Empty;
			// Saved surface names are compared with ToposurfaceItem.Name. A placeholder name only
			// matches while the surfaces keep the same order and numbering.
			if( ApplicationUtility.Settings.eplSetE_GetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotSurfaceName", ref strSetting ) )
			{
				for( int nIndex = 0; nIndex < this.m_SurfaceList.Items.Count; ++nIndex )
				{
					ToposurfaceItem tsi = this.m_SurfaceList.Items[nIndex] as ToposurfaceItem;
					if( tsi != null )
					{
						if( 0 == string.Compare( tsi.Name, strSetting, true ) )
						{
							this.m_SurfaceList.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}

			// Falls back to the first surface, so Surface returns a value whenever any surfaces
			// exist.
			if( this.m_SurfaceList.Items.Count > 0 && this.m_SurfaceList.SelectedIndex == -1 )
			{
				this.m_SurfaceList.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Reads the controls into fields and persists them. It stops at a missing view or parking
		/// type after showing an error. OnInsertButtonClick checks the same two fields to decide
		/// whether to close. Numbers are written only when their text parses, so an unreadable
		/// entry leaves the earlier stored value in place. The angle is always written.
		/// </summary>
		private void SaveSettings()
		{
			int nTemp = 0;
			double dTempValue = 0.0;

			// Checked first. If no view is chosen, nothing at all is saved, and m_CurView stays
			// null so Insert does not close the dialog.
			m_CurView = this.m_LevelComboBox.SelectedItem as View;
			if ( m_CurView == null )
			{
				RevitMessageBox.Show( LocalRM.GetString( "IncorrectLevelMessage" ), LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
				return;
			}

			// A parking type is required. Without one, the error is shown and the rest of the
			// settings, including the view already checked, are not written.
			this.m_ParkingStallSymbol = this.m_ParkingNameComboBox.SelectedItem as FamilySymbol;
			if ( m_ParkingStallSymbol == null )
			{
				RevitMessageBox.Show( LocalRM.GetString( "IncorrectFamilySymbolMessage" ), LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
				return;
			}

			// The family name is saved separately from the type name so that InitializeControls
			// can reselect the family before searching its types.
			FamilyContainer family = this.m_ParkingFamilyComboBox.SelectedItem as FamilyContainer;
			if ( family != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotFamilyName", family.FamilyName );
			}

			ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotSymbolName", this.m_ParkingStallSymbol.Name );

			ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotViewName", m_CurView.Name );

			// The parsed number, not the display text, is stored. This lets the next session
			// reformat it in whatever length units the document then uses.
			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotParkingWidth", dTempValue );
			}

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingLengthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{

				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotParkingLength", dTempValue );
			}

			// Stored in radians without a success check. Whatever the converter returns for the
			// current text is what gets saved.
			dTempValue = RevitGeometry.eplGeoE_ConvertAngleToRadians( this.m_ParkingAngleTextBox.Text );
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotParkingAngle", dTempValue );

			// Written as 0 for single, 1 for double and 2 for area, the codes InitializeControls
			// reads back.
			if ( m_ParkingSingleRowRadioButton.Checked )
			{
				nTemp = 0;
			}
			else if ( m_ParkingDoubleRowRadioButton.Checked )
			{
				nTemp = 1;
			}
			else
			{
				nTemp = 2;
			}
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotPlacementOption", nTemp );

			if ( m_ParkingOptimizeRadioButton.Checked )
			{
				nTemp = 0;
			}
			else
			{
				nTemp = 1;
			}
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotOptimizeByNumberOption", nTemp );

			if ( m_ParkingSegmentRadioButton.Checked )
			{
				nTemp = 0;
			}
			else
			{
				nTemp = 1;
			}
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotOptimizeSegmentChainOption", nTemp );

			// The space count is saved only when the text is a valid whole number. nTemp is reused
			// as that parse's output.
			if ( RevitGeometry.StrE_GetValidWholeNumber( this.m_ParkingNumberOfSpacesTextBox.Text, ref nTemp ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotNumberOfSpaces", nTemp );
			}

			// The ADA and bumper families and types are optional. The symbol fields stay null when
			// no type is selected, and their getters pass that null on.
			family = this.m_ADAFamilyComboBox.SelectedItem as FamilyContainer;
			if ( family != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotADAFamilyName", family.FamilyName );
			}

			this.m_ADAParkingStallSymbol = this.m_ADAFamilyNameComboBox.SelectedItem as FamilySymbol;
			if ( m_ADAParkingStallSymbol != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotADASymbolName", this.m_ADAParkingStallSymbol.Name );
			}

			// Checkbox states are stored as 1 or 0 through Convert.ToInt32, matching the
			// Convert.ToBoolean reads in InitializeControls.
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotADAPlaceParkingSpaces", Convert.ToInt32( this.m_ADAPlaceParkingSpacesCheckBox.Checked ) );

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ADAWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{

				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotADAParkingWidth", dTempValue );
			}

			if ( RevitGeometry.StrE_GetValidWholeNumber( this.m_ADANumberOfSpacesTextBox.Text, ref nTemp ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotADANumberOfSpaces", nTemp );
			}

			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotADASharedAccessibleAisle", Convert.ToInt32( this.m_ADASharedAccessibleAisleCheckBox.Checked ) );

			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotExistingElement", Convert.ToInt32( this.m_ExistingElementCheckBox.Checked ) );
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotDeleteExisting", Convert.ToInt32( this.m_DeleteExistingCheckBox.Checked ) );

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotStartingDistance", dTempValue );
			}

			family = this.m_BumperFamilyComboBox.SelectedItem as FamilyContainer;
			if ( family != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotBumperFamilyName", family.FamilyName );
			}

			this.m_BumperSymbol = this.m_BumperFamilyNameComboBox.SelectedItem as FamilySymbol;
			if ( m_BumperSymbol != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotBumperSymbolName", this.m_BumperSymbol.Name );
			}

			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotBumperPlace", Convert.ToInt32( this.m_BumperPlaceCheckBox.Checked ) );

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperSetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotBumperParkingSetback", dTempValue );
			}

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperOffsetTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotBumperParkingOffset", dTempValue );
			}

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotBumperParkingWidth", dTempValue );
			}

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotBumperParkingHeight", dTempValue );
			}

			// The island family is saved as the combo text, which may be the '<Empty Space>'
			// entry.
			if ( this.m_IslandFamilyComboBox.SelectedItem != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotIslandFamilyName", (string) this.m_IslandFamilyComboBox.SelectedItem );
			}

			// The island type combo holds names only, so the symbol is found by a case-insensitive
			// name search in the current island family's symbol list. With no island family, or no
			// type selected, the symbol is cleared.
			if ( m_CurFamilyContainer != null )
			{
				if ( m_IslandFamilyNameComboBox.SelectedItem != null )
				{
					for ( int nFamilyIndex = 0; nFamilyIndex < m_CurFamilyContainer.FamilySymbolList.Count; ++nFamilyIndex )
					{
						if ( 0 == string.Compare( (string) this.m_IslandFamilyNameComboBox.SelectedItem, m_CurFamilyContainer.FamilySymbolList[nFamilyIndex].Name, true ) )
						{
							m_IslandSymbol = m_CurFamilyContainer.FamilySymbolList[nFamilyIndex];
							break;
						}
					}
				}
				else
				{
					m_IslandSymbol = null;
				}
			}
			else if ( m_IslandSymbol != null )
			{
				m_IslandSymbol = null;
			}

			// An empty string is saved when no island symbol is resolved, so a later
			// InitializeControls finds no type to reselect.
			if ( m_IslandSymbol != null )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotIslandSymbolName", m_IslandSymbol.Name );
			}
			else
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotIslandSymbolName", string.Empty );
			}

			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotIslandPlace", Convert.ToInt32( this.m_IslandPlaceCheckBox.Checked ) );

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_IslandWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotIslandParkingWidth", dTempValue );
			}

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_IslandHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue, false ) )
			{
				ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotIslandParkingHeight", dTempValue );
			}
			
			ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotPickToposurface", Convert.ToInt32( this.m_ToposurfaceCheckBox.Checked ) );
			// Convert.ToString turns a null selection into an empty string. Otherwise the item's
			// string form is stored under the document path.
			ApplicationUtility.Settings.eplSetE_SetSetting( this.m_ParkingLotPlacement.Document.PathName, "ParkingLotSurfaceName", Convert.ToString( this.m_SurfaceList.SelectedItem ) );
		}

		#endregion

		#region Parking Lot Events

		#region Parking Style

		/// <summary>
		/// Chain and segment can only be used when placement is not Area, Optimize is chosen, and
		/// islands are out of play (Place Islands unchecked or no island family picked). For
		/// example, Double Row with Optimize and islands off enables both. Switching to By Number
		/// disables them and enables the space count instead. The placement, island family and
		/// island checkbox handlers repeat this same rule.
		/// </summary>
		private void OnParkingOptimizeByNumberOptionChecked( object sender, EventArgs e )
		{
			if ( ( m_IslandPlaceCheckBox.Checked == false ) || ( m_CurFamilyContainer == null ) ) {
				m_ParkingChainRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
				m_ParkingSegmentRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
			} else {
				m_ParkingChainRadioButton.Enabled = false;
				m_ParkingSegmentRadioButton.Enabled = false;
			}
			// The space count is only meaningful for By Number, so it follows the inverse of
			// Optimize.
			this.m_ParkingNumberOfSpacesLabel.Enabled = !this.m_ParkingOptimizeRadioButton.Checked;
			this.m_ParkingNumberOfSpacesTextBox.Enabled = !this.m_ParkingOptimizeRadioButton.Checked;
		}

		private void OnParkingPlacementOptionsChecked( object sender, EventArgs e )
		{
			// Area placement alone enables the Settings button. The chain and segment rule is
			// reapplied because it also depends on Area.
			m_ParkingAreaSettingsButton.Enabled = m_ParkingAreaRadioButton.Checked;
			if ( ( m_IslandPlaceCheckBox.Checked == false ) || ( m_CurFamilyContainer == null ) ) {
				m_ParkingChainRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
				m_ParkingSegmentRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
			} else {
				m_ParkingChainRadioButton.Enabled = false;
				m_ParkingSegmentRadioButton.Enabled = false;
			}
		}

		/// <summary>
		/// Rebinds the type combo to the chosen family's symbols, shown by Name. A null selection
		/// leaves the previous binding in place.
		/// </summary>
		private void OnParkingFamilyComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			FamilyContainer fc = this.m_ParkingFamilyComboBox.SelectedItem as FamilyContainer;
			if ( fc != null )
			{
				this.m_ParkingNameComboBox.DataSource = fc.FamilySymbolList;
				this.m_ParkingNameComboBox.DisplayMember = "Name";
			}
		}

		#endregion

		#region ADA Spacing

		/// <summary>
		/// Rebinds the ADA type combo whenever the ADA family changes, in the same way as the
		/// parking tab.
		/// </summary>
		private void OnADAFamilyComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			FamilyContainer fc = this.m_ADAFamilyComboBox.SelectedItem as FamilyContainer;
			if ( fc != null )
			{
				this.m_ADAFamilyNameComboBox.DataSource = fc.FamilySymbolList;
				this.m_ADAFamilyNameComboBox.DisplayMember = "Name";
			}
		}

		#endregion

		#region Bumper

		/// <summary>
		/// Rebinds the bumper type combo to the chosen bumper family's symbols.
		/// </summary>
		private void OnBumperFamilyComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			FamilyContainer fc = this.m_BumperFamilyComboBox.SelectedItem as FamilyContainer;
			if ( fc != null )
			{
				this.m_BumperFamilyNameComboBox.DataSource = fc.FamilySymbolList;
				this.m_BumperFamilyNameComboBox.DisplayMember = "Name";
			}
		}

		#endregion

		#region Island

		/// <summary>
		/// Finds the island family whose name matches the combo text. '&lt;Empty Space&gt;' or an
		/// unknown name leaves m_CurFamilyContainer null. The type combo is then rebuilt as a list
		/// of type names, with the first one selected when any exist.
		/// </summary>
		private void OnIslandFamilyComboBoxSelectedIndexChanged( object sender, EventArgs e )
		{
			m_CurFamilyContainer = null;
			for ( int nFamilyIndex = 0; nFamilyIndex < this.m_ParkingLotPlacement.ParkingIslandFamilyList.Count; ++nFamilyIndex )
			{
				if ( 0 == string.Compare( (string) this.m_IslandFamilyComboBox.SelectedItem, this.m_ParkingLotPlacement.ParkingIslandFamilyList[nFamilyIndex].FamilyName, true ) )
				{
					m_CurFamilyContainer = m_ParkingLotPlacement.ParkingIslandFamilyList[nFamilyIndex];
					break;
				}
			}

			m_IslandFamilyNameComboBox.Items.Clear();
			if ( m_CurFamilyContainer != null )
			{
				if ( m_CurFamilyContainer.FamilySymbolList.Count > 0 )
				{
					for ( int nFamilyIndex = 0; nFamilyIndex < m_CurFamilyContainer.FamilySymbolList.Count; ++nFamilyIndex )
					{
						m_IslandFamilyNameComboBox.Items.Add( m_CurFamilyContainer.FamilySymbolList[nFamilyIndex].Name );
					}
					m_IslandFamilyNameComboBox.SelectedIndex = 0;
				}
				// With an island family chosen, type and height follow Place Islands, and chain
				// and segment are disabled whatever the placement and optimize choices are.
				m_IslandFamilyNameLabel.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandFamilyNameComboBox.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandHeightLabel.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandHeightTextBox.Enabled = m_IslandPlaceCheckBox.Checked;
				m_ParkingChainRadioButton.Enabled = false;
				m_ParkingSegmentRadioButton.Enabled = false;
			}
			else
			{
				// Without an island family, island type and height cannot be used, and chain and
				// segment return to the placement-and-optimize rule.
				m_IslandFamilyNameLabel.Enabled = false;
				m_IslandFamilyNameComboBox.Enabled = false;
				m_IslandHeightLabel.Enabled = false;
				m_IslandHeightTextBox.Enabled = false;
				m_ParkingChainRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
				m_ParkingSegmentRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
			}
		}
		
		#endregion

		#region Format

		/// <summary>
		/// Closes with Cancel. No settings are saved and the resolved symbol fields stay as they
		/// were.
		/// </summary>
		private void OnCancelButtonClick( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Parses the angle text to radians and writes it back in the document's angle format. The
		/// text is replaced only when the converter returns 0. Otherwise the typed text is left
		/// unchanged and focus is not forced back.
		/// </summary>
		private void FormatParkingAngleValue()
		{
			string strTemp = string.Empty;
			double dTempValue = RevitGeometry.eplGeoE_ConvertAngleToRadians( this.m_ParkingAngleTextBox.Text );

			if ( RevitGeometry.eplStrE_ConvertRadiansToAngleStr( m_AngularOptions.DisplayUnits, dTempValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strTemp ) == 0 )
			{
				this.m_ParkingAngleTextBox.Text = strTemp;
			}
		}

		/// <summary>
		/// Leave fires as focus moves off the box, so the angle is normalised before another
		/// control takes focus.
		/// </summary>
		private void OnParkingAngleTextBoxLeave( object sender, EventArgs e )
		{
			FormatParkingAngleValue();
		}

		/// <summary>
		/// Round-trips the width: it parses with the document units, then reformats with the
		/// display units and accuracy. Text that does not parse returns focus to the box and the
		/// raw text stays, so a bad entry is caught before the user moves on.
		/// </summary>
		private void FormatParkingWidthValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_ParkingWidthTextBox.Text = strTemp;
			}
			else
			{
				this.m_ParkingWidthTextBox.Focus();
			}
		}

		private void OnParkingWidthTextBoxLeave( object sender, EventArgs e )
		{
			FormatParkingWidthValue();
		}

		/// <summary>
		/// Same parse-and-reformat for the stall length, called from both Leave and Enter.
		/// </summary>
		private void FormatParkingLengthValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingLengthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_ParkingLengthTextBox.Text = strTemp;
			}
			else
			{
				this.m_ParkingLengthTextBox.Focus();
			}
		}

		private void OnParkingLengthTextBoxLeave( object sender, EventArgs e )
		{
			FormatParkingLengthValue();
		}

		/// <summary>
		/// Normalises the accessible-stall width in the same way. An unparsable entry keeps focus
		/// on the box.
		/// </summary>
		private void FormatADAParkingWidthValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_ADAWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_ADAWidthTextBox.Text = strTemp;
			}
			else
			{
				this.m_ADAWidthTextBox.Focus();
			}
		}

		private void OnADAParkingWidthTextBoxLeave( object sender, EventArgs e )
		{
			FormatADAParkingWidthValue();
		}

		/// <summary>
		/// Normalises the bumper setback text to document length units.
		/// </summary>
		private void FormatBumperSetbackValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperSetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_BumperSetbackTextBox.Text = strTemp;
			}
			else
			{
				this.m_BumperSetbackTextBox.Focus();
			}
		}

		private void OnBumperSetbackTextBoxLeave( object sender, EventArgs e )
		{
			FormatBumperSetbackValue();
		}

		/// <summary>
		/// Normalises the bumper offset text. An unparsable value keeps focus on the box.
		/// </summary>
		private void FormatBumperOffsetValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperOffsetTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_BumperOffsetTextBox.Text = strTemp;
			}
			else
			{
				this.m_BumperOffsetTextBox.Focus();
			}
		}

		private void OnBumperOffsetTextBoxLeave( object sender, EventArgs e )
		{
			FormatBumperOffsetValue();
		}

		/// <summary>
		/// Normalises the bumper width text to document length units.
		/// </summary>
		private void FormatBumperWidthValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_BumperWidthTextBox.Text = strTemp;
			}
			else
			{
				this.m_BumperWidthTextBox.Focus();
			}
		}

		private void OnBumperWidthTextBoxLeave( object sender, EventArgs e )
		{
			FormatBumperWidthValue();
		}

		/// <summary>
		/// Normalises the bumper height text in the same way.
		/// </summary>
		private void FormatBumperHeightValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_BumperHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_BumperHeightTextBox.Text = strTemp;
			}
			else
			{
				this.m_BumperHeightTextBox.Focus();
			}
		}

		private void OnBumperHeightTextBoxLeave( object sender, EventArgs e )
		{
			FormatBumperHeightValue();
		}

		/// <summary>
		/// Normalises the island width text. An unparsable value keeps focus on the box.
		/// </summary>
		private void FormatIslandWidthValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_IslandWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_IslandWidthTextBox.Text = strTemp;
			}
			else
			{
				this.m_IslandWidthTextBox.Focus();
			}
		}

		private void OnIslandWidthTextBoxLeave( object sender, EventArgs e )
		{
			FormatIslandWidthValue();
		}

		/// <summary>
		/// Normalises the island height text to document length units.
		/// </summary>
		private void FormatIslandHeightValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( this.m_IslandHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, this.m_LengthFormatOptions.DisplayUnits, this.m_LengthFormatOptions.Accuracy, this.m_LengthUnitSymbolType, this.m_Units, ref strTemp, true );
				this.m_IslandHeightTextBox.Text = strTemp;
			}
			else
			{
				this.m_IslandHeightTextBox.Focus();
			}
		}

		/// <summary>
		/// Enter reformats the value in place. Setting Handled marks the key as consumed so the
		/// text box does not process it further.
		/// </summary>
		private void OnIslandHeightTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatIslandHeightValue();
			}
		}

		private void OnIslandHeightTextBoxLeave( object sender, EventArgs e )
		{
			FormatIslandHeightValue();
		}

		/// <summary>
		/// Enter reformats the stall length without leaving the box.
		/// </summary>
		private void OnParkingLengthTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatParkingLengthValue();
			}
		}

		/// <summary>
		/// Enter reformats the stall width without leaving the box.
		/// </summary>
		private void OnParkingWidthTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatParkingWidthValue();
			}
		}

		/// <summary>
		/// Enter reformats the angle through FormatParkingAngleValue.
		/// </summary>
		private void OnParkingAngleTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatParkingAngleValue();
			}
		}

		/// <summary>
		/// Enter reformats the accessible-stall width.
		/// </summary>
		private void OnADAParkingWidthTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatADAParkingWidthValue();
			}
		}

		/// <summary>
		/// Enter reformats the bumper setback.
		/// </summary>
		private void OnBumperSetbackTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatBumperSetbackValue();
			}
		}

		/// <summary>
		/// Enter reformats the bumper offset.
		/// </summary>
		private void OnBumperOffsetTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatBumperOffsetValue();
			}
		}

		/// <summary>
		/// Enter reformats the bumper width.
		/// </summary>
		private void OnBumperWidthTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatBumperWidthValue();
			}
		}

		/// <summary>
		/// Enter reformats the bumper height.
		/// </summary>
		private void OnBumperHeightTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatBumperHeightValue();
			}
		}

		/// <summary>
		/// Enter reformats the island width.
		/// </summary>
		private void OnIslandWidthTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				e.Handled = true;
				FormatIslandWidthValue();
			}
		}

		#endregion

		#region Island

		/// <summary>
		/// Family and width follow the checkbox directly. Type and height also need an island
		/// family, and whenever both hold, chain and segment are disabled.
		/// </summary>
		private void OnIslandPlaceCheckBoxChecked( object sender, EventArgs e )
		{
			m_IslandFamilyLabel.Enabled = m_IslandPlaceCheckBox.Checked;
			m_IslandFamilyComboBox.Enabled = m_IslandPlaceCheckBox.Checked;
			m_IslandWidthLabel.Enabled = m_IslandPlaceCheckBox.Checked;
			m_IslandWidthTextBox.Enabled = m_IslandPlaceCheckBox.Checked;
			if ( ( m_IslandPlaceCheckBox.Checked == true ) && ( m_CurFamilyContainer != null ) )
			{
				m_IslandFamilyNameLabel.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandFamilyNameComboBox.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandHeightLabel.Enabled = m_IslandPlaceCheckBox.Checked;
				m_IslandHeightTextBox.Enabled = m_IslandPlaceCheckBox.Checked;
				m_ParkingChainRadioButton.Enabled = false;
				m_ParkingSegmentRadioButton.Enabled = false;
			}
			else
			{
				m_IslandFamilyNameLabel.Enabled = false;
				m_IslandFamilyNameComboBox.Enabled = false;
				m_IslandHeightLabel.Enabled = false;
				m_IslandHeightTextBox.Enabled = false;
				m_ParkingChainRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
				m_ParkingSegmentRadioButton.Enabled = ( m_ParkingAreaRadioButton.Checked == false ) && ( m_ParkingOptimizeRadioButton.Checked == true );
			}
		}

		#endregion

		#region Bumper

		/// <summary>
		/// Every bumper control follows the checkbox, including the type combo. Islands differ
		/// here: their type and height also depend on a family being chosen.
		/// </summary>
		private void OnBumperPlaceCheckBoxChecked( object sender, EventArgs e )
		{
			m_BumperFamilyLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperFamilyComboBox.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperFamilyNameLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperFamilyNameComboBox.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperSetbackLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperSetbackTextBox.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperOffsetLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperOffsetTextBox.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperWidthLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperWidthTextBox.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperHeightLabel.Enabled = m_BumperPlaceCheckBox.Checked;
			m_BumperHeightTextBox.Enabled = m_BumperPlaceCheckBox.Checked;
		}

		#endregion

		#region ADA Spacing

		/// <summary>
		/// Every accessible-stall control follows the checkbox, including the shared-aisle option.
		/// </summary>
		private void OnADAPlaceParkingSpacesCheckBoxChecked( object sender, EventArgs e )
		{
			m_ADAFamilyLabel.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADAFamilyComboBox.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADAFamilyNameLabel.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADAFamilyNameComboBox.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADAWidthLabel.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADAWidthTextBox.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADANumberOfSpacesLabel.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADANumberOfSpacesTextBox.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
			m_ADASharedAccessibleAisleCheckBox.Enabled = m_ADAPlaceParkingSpacesCheckBox.Checked;
		}

		#endregion

		#region Insert

		/// <summary>
		/// SaveSettings resolves the view and parking type. If either is still null, the dialog
		/// stays open after the error SaveSettings showed. Otherwise it closes with OK, and the
		/// caller reads the properties.
		/// </summary>
		private void OnInsertButtonClick( object sender, EventArgs e )
		{
			this.SaveSettings();
			if ( this.m_CurView == null || this.m_ParkingStallSymbol == null )
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region Settings

		/// <summary>
		/// Passes the current area values into ParkingLotAreaSettingsForm and copies them back
		/// unless it returns Cancel. Any other result counts as accepted. The values then stay in
		/// fields and are read through the Area getters.
		/// </summary>
		private void OnParkingAreaSettingsButtonClick( object sender, EventArgs e )
		{
			using ( ParkingLotAreaSettingsForm settingsForm = new ParkingLotAreaSettingsForm( this.m_ParkingLotPlacement.Document ) )
			{
				settingsForm.DistanceBetweenCenterlines = this.m_strAreaDistanceBetweenCenterlines;
				settingsForm.AisleWidth = this.m_strAreaAisleWidth;
				settingsForm.BiDirectionalAisles = this.m_bAreaBiDirectionalAisles;
				settingsForm.RowSpacingOptions = this.m_nAreaRowSpacingOptions;
				settingsForm.ParkingNumberOfRows = this.m_nAreaParkingNumberOfRows;
				if ( settingsForm.ShowDialog() != DialogResult.Cancel )
				{
					this.m_strAreaDistanceBetweenCenterlines = settingsForm.DistanceBetweenCenterlines;
					this.m_strAreaAisleWidth = settingsForm.AisleWidth;
					this.m_bAreaBiDirectionalAisles = settingsForm.BiDirectionalAisles;
					this.m_nAreaRowSpacingOptions = settingsForm.RowSpacingOptions;
					this.m_nAreaParkingNumberOfRows = settingsForm.ParkingNumberOfRows;
				}
			}
		}

		#endregion

		#endregion

		#region Form Events

		/// <summary>
		/// Runs on every close, OK or Cancel, so the window position is always stored.
		/// </summary>
		private void OnParkingLotPlacementFormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
			SetDialogPosition();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Maps the placement radio buttons to PlacementType. Area is the fallback when neither row
		/// option is checked.
		/// </summary>
		public PlacementType PlacementType
		{
			get
			{
				if ( this.m_ParkingSingleRowRadioButton.Checked )
				{
					return PlacementType.ParkingSingleRow;
				}
				else if ( this.m_ParkingDoubleRowRadioButton.Checked )
				{
					return PlacementType.ParkingDoubleRow;
				}
				else
				{
					return PlacementType.ParkingArea;
				}
			}
		}

		/// <summary>
		/// Dereferences m_CurView, which only SaveSettings sets, so it is usable only after Insert
		/// has succeeded.
		/// </summary>
		public Level Level
		{
			get
			{
				return this.m_CurView.GenLevel;
			}
		}

		/// <summary>
		/// The view captured on Insert. It is null before SaveSettings runs or when no view was
		/// chosen.
		/// </summary>
		public View View
		{
			get
			{
				return this.m_CurView;
			}
		}

		public FamilySymbol ParkingStallSymbol
		{
			get
			{
				return this.m_ParkingStallSymbol;
			}
		}

		public FamilySymbol ADAParkingStallSymbol
		{
			get
			{
				return this.m_ADAParkingStallSymbol;
			}
		}

		public FamilySymbol BumperSymbol
		{
			get
			{
				return this.m_BumperSymbol;
			}
		}

		public FamilySymbol IslandSymbol
		{
			get
			{
				return this.m_IslandSymbol;
			}
		}

		public bool ParkingSingleRowChecked
		{
			get
			{
				return this.m_ParkingSingleRowRadioButton.Checked;
			}
		}

		public bool ParkingDoubleRowChecked
		{
			get
			{
				return this.m_ParkingDoubleRowRadioButton.Checked;
			}
		}

		public bool ParkingAreaChecked
		{
			get
			{
				return this.m_ParkingAreaRadioButton.Checked;
			}
		}

		public bool ParkingOptimizeChecked
		{
			get
			{
				return this.m_ParkingOptimizeRadioButton.Checked;
			}
		}

		public bool ParkingByNumberChecked
		{
			get
			{
				return this.m_ParkingByNumberRadioButton.Checked;
			}
		}

		public bool ParkingSegmentChecked
		{
			get
			{
				return this.m_ParkingSegmentRadioButton.Checked;
			}
		}



		public bool ParkingChainChecked
		{
			get
			{
				return this.m_ParkingChainRadioButton.Checked;
			}
		}

		/// <summary>
		/// The parse result is ignored. nTemp starts at 0 and holds whatever the helper leaves in
		/// it.
		/// </summary>
		public int ParkingNumberOfSpaces
		{
			get
			{
				int nTemp = 0;
				RevitGeometry.StrE_GetValidWholeNumber( this.m_ParkingNumberOfSpacesTextBox.Text, ref nTemp );
				return nTemp;
			}
		}

		/// <summary>
		/// Empty text gives 0 radians. Other text goes through the same converter that SaveSettings
		/// uses.
		/// </summary>
		public double ParkingAngle
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_ParkingAngleTextBox.Text != string.Empty )
				{
					dTempValue = RevitGeometry.eplGeoE_ConvertAngleToRadians( this.m_ParkingAngleTextBox.Text );
				}

				return dTempValue;
			}
		}

		/// <summary>
		/// Each length getter parses the text box again on every read, so it reflects the text at
		/// that moment. Empty text yields 0.0.
		/// </summary>
		public double ParkingWidth
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_ParkingWidthTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public double ParkingLength
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_ParkingLengthTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_ParkingLengthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public bool ADAPlaceParkingSpacesChecked
		{
			get
			{
				return this.m_ADAPlaceParkingSpacesCheckBox.Checked;
			}
		}

		public double ADAParkingWidth
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_ADAWidthTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_ADAWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		/// <summary>
		/// Parses the accessible-space count again on each read, starting from 0.
		/// </summary>
		public int ADAParkingNumberOfSpaces
		{
			get
			{
				int nTemp = 0;
				RevitGeometry.StrE_GetValidWholeNumber( this.m_ADANumberOfSpacesTextBox.Text, ref nTemp );
				return nTemp;
			}
		}

		public bool ADASharedAccessibleAisleChecked
		{
			get
			{
				return this.m_ADASharedAccessibleAisleCheckBox.Checked;
			}
		}

		public bool BumperPlaceChecked
		{
			get
			{
				return this.m_BumperPlaceCheckBox.Checked;
			}
		}

		public double BumperSetback
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_BumperSetbackTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_BumperSetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public double BumperOffset
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_BumperOffsetTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_BumperOffsetTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public double BumperWidth
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_BumperWidthTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_BumperWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public double BumperHeight
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_BumperHeightTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_BumperHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public bool IslandPlaceChecked
		{
			get
			{
				return this.m_IslandPlaceCheckBox.Checked;
			}
		}

		public double IslandWidth
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_IslandWidthTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_IslandWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public double IslandHeight
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_IslandHeightTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_IslandHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}

		public bool AreaBiDirectionalAisles
		{
			get
			{
				return this.m_bAreaBiDirectionalAisles;
			}
		}

		public int AreaRowSpacingOptions
		{
			get
			{
				return this.m_nAreaRowSpacingOptions;
			}
		}

		/// <summary>
		/// Parses the stored aisle-width string with the document units. An empty string yields
		/// 0.0.
		/// </summary>
		public double AreaAisleWidth
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_strAreaAisleWidth != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_strAreaAisleWidth, m_Units, UnitType.UT_Length, ref dTempValue );
				}
				return dTempValue;
			}
		}

		/// <summary>
		/// Parses the stored centerline distance string. An empty string yields 0.0.
		/// </summary>
		public double AreaDistanceBetweenCenterlines
		{
			get
			{
				double dTempValue = 0.0;
				if ( this.m_strAreaDistanceBetweenCenterlines != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_strAreaDistanceBetweenCenterlines, m_Units, UnitType.UT_Length, ref dTempValue );
				}
				return dTempValue;
			}
		}

		public int AreaParkingNumberOfRows
		{
			get
			{
				return this.m_nAreaParkingNumberOfRows;
			}
		}

		public bool ExistingElementChecked
		{
			get
			{
				return this.m_ExistingElementCheckBox.Checked;
			}
		}

		/// <summary>
		/// Delete is reported only together with Existing Element. Its own checkbox can still be
		/// checked from a saved setting while Existing Element is off.
		/// </summary>
		public bool DeleteExistingChecked
		{
			get
			{
				if ( false == this.m_ExistingElementCheckBox.Checked )
				{
					return false;
				}
				return this.m_DeleteExistingCheckBox.Checked;
			}
		}

		/// <summary>
		/// The starting distance counts only when Existing Element is checked. Otherwise 0.0 is
		/// returned, whatever the box shows.
		/// </summary>
		public double StartingDistance
		{
			get
			{
				if ( false == this.m_ExistingElementCheckBox.Checked )
				{
					return 0.0;
				}

				double dTempValue = 0.0;
				if ( this.m_StartingDistanceTextBox.Text != string.Empty )
				{
					RevitGeometry.Units_ConvertStringToDouble( this.m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue );
				}

				return dTempValue;
			}
		}
		
		/// <summary>
		/// Unwraps the selected list item into its surface container. It is null when the list is
		/// empty or nothing is selected.
		/// </summary>
		public TopographySurfaceContainer Surface
		{
			get
			{
				TopographySurfaceContainer surface = null;
				ToposurfaceItem surfaceItem = this.m_SurfaceList.SelectedItem as ToposurfaceItem;
				if( surfaceItem != null )
				{
					surface = surfaceItem.Value;
				}
				
				return surface;
			}
		}
		
		public bool PickToposurface
		{
			get
			{
				return this.m_ToposurfaceCheckBox.Checked;
			}
		}

		#endregion

		#region Post-Dialog Event Handlers for Loading Family Files
		/// <summary>
		/// Lets the user pick a family file for one of the four tabs and loads it into the document
		/// inside the placement's transaction container. It then rebuilds that tab's family list
		/// and selects the new family. The item count before and after the reload decides the
		/// warning: an unchanged count means the reload added nothing to this category.
		/// </summary>
		private void LoadFamilyFilePicker( IxnelixID _ParkingType )
		{
			string LoadTransaction = string.Empty;
			int nCurCount = 0;
			int nOldCount = 0;
			// Captures the old count and the transaction name for the chosen category. For
			// islands, both counts include the '<Empty Space>' entry, so the later comparison
			// stays consistent.
			switch ( _ParkingType )
			{
				case IxnelixID.ParkingStall:
					nOldCount = this.m_ParkingFamilyComboBox.Items.Count;
					LoadTransaction = LocalRM.GetString( "LoadParkingFamilyTransaction" );
					break;
				case IxnelixID.ADAParkingStall:
					nOldCount = this.m_ADAFamilyComboBox.Items.Count;
					LoadTransaction = LocalRM.GetString( "LoadADAParkingFamilyTransaction" );
					break;
				case IxnelixID.ParkingBumper:
					nOldCount = this.m_BumperFamilyComboBox.Items.Count;
					LoadTransaction = LocalRM.GetString( "LoadParkingBumperFamilyTransaction" );
					break;
				case IxnelixID.ParkingIsland:
					nOldCount = this.m_IslandFamilyComboBox.Items.Count;
					LoadTransaction = LocalRM.GetString( "LoadParkingIslandFamilyTransaction" );
					break;
			}

			using ( OpenFileDialog dlg = new OpenFileDialog() )
			{
				string strDefaultPath = string.Empty;
				FamilyContainer fc = null;
				Autodesk.Revit.DB.Family loadedFamily = null;
				dlg.Title = "Please select Parking Family File.";
				dlg.RestoreDirectory = true;
				dlg.Filter = ApplicationUtility.GetString( "FamilyFilePickerFilter" );

				// The library path becomes the starting folder only when the lookup returns 0.
				// Otherwise the dialog keeps its default folder.
				if ( ApplicationUtility.RegistryPaths.GetLibraryPath( string.Empty, ref strDefaultPath ) == 0 )
				{
					dlg.InitialDirectory = strDefaultPath;
				}

				bool bFamilyLoaded = false;
				DialogResult result = DialogResult.OK;
				// Loops only when loading throws SEHException: the transaction is rolled back, an
				// error is shown, and the picker opens again. A load that completes commits and
				// leaves the loop whatever LoadFamily returned. Cancel ends the loop with nothing
				// loaded.
				while ( result != DialogResult.Cancel )
				{
					result = dlg.ShowDialog();
					if ( result != DialogResult.Cancel )
					{
						try
						{
							m_ParkingLotPlacement.TransactionContainer.Start( LoadTransaction + dlg.SafeFileName );
							// TransactionContainer is a property and cannot be passed by ref. It
							// is copied to a local, handed to LoadFamily, and the possibly
							// replaced container is written back before Commit.
							TransactionContainer localTransactionContainer = m_ParkingLotPlacement.TransactionContainer;
							bFamilyLoaded = RevitUtility.LoadFamily( m_ParkingLotPlacement.Document, dlg.FileName, out loadedFamily, true, ref localTransactionContainer );
							m_ParkingLotPlacement.TransactionContainer = localTransactionContainer;
							m_ParkingLotPlacement.TransactionContainer.Commit();
							break;
						}
						catch ( SEHException )
						{
							m_ParkingLotPlacement.TransactionContainer.Rollback();
							bFamilyLoaded = false;
							// The numeric value of the category is padded to three digits, so 5
							// becomes '005', and placed between two message parts.
							RevitMessageBox.Show( LocalRM.GetString( "ParkingFamilyCantBeLoadedMessage" ) + Convert.ToInt32( _ParkingType ).ToString( "000" ) + 
												  LocalRM.GetString( "TypeParameterFamilyFileMessage" ), LocalRM.GetString( "Error" ), MessageBoxIcon.Error );
						}
					}
				}

				// A failed or cancelled load warns only when the tab had no families at all.
				// Otherwise the existing list stays as it was and nothing is shown.
				if ( !bFamilyLoaded )
				{
					if ( nOldCount == 0 )
					{
						RevitMessageBox.Show( LocalRM.GetString( "ParkingFamilyNotLoadedMessage" ) + Convert.ToInt32( _ParkingType ).ToString( "000" ) + 
											  LocalRM.GetString( "TypeParameterFamilyNotLoadedMessage" ), LocalRM.GetString( "Warning" ), MessageBoxIcon.Warning );
					}
					return;
				}

				// Get all of the new families before checking if the file that was picked
				// was a parking family.
				m_ParkingLotPlacement.PopulateFamilyAndSymbolLists( _ParkingType );
				// Rebinding DataSource refreshes the combo from the repopulated list. The loaded
				// family is then selected by case-insensitive name.
				switch ( _ParkingType )
				{
					case IxnelixID.ParkingStall:
						this.m_ParkingFamilyComboBox.DataSource = m_ParkingLotPlacement.ParkingStallFamilyList;
						this.m_ParkingFamilyComboBox.DisplayMember = "FamilyName";
						if ( loadedFamily != null )
						{
							// Select the newly loaded family in the combo box.
							for ( int nIndex = 0; nIndex < this.m_ParkingFamilyComboBox.Items.Count; ++nIndex )
							{
								fc = this.m_ParkingFamilyComboBox.Items[nIndex] as FamilyContainer;
								if ( fc != null )
								{
									if ( 0 == string.Compare( fc.FamilyName, loadedFamily.Name, true ) )
									{
										this.m_ParkingFamilyComboBox.SelectedIndex = nIndex;
										break;
									}
								}
							}
						}
						// Get the current combo box count of the new list.
						nCurCount = this.m_ParkingFamilyComboBox.Items.Count;
						break;
					case IxnelixID.ADAParkingStall:
						this.m_ADAFamilyComboBox.DataSource = m_ParkingLotPlacement.ADAParkingStallFamilyList;
						this.m_ADAFamilyComboBox.DisplayMember = "FamilyName";
						if ( loadedFamily != null )
						{
							// Select the newly loaded family in the combo box.
							for ( int nIndex = 0; nIndex < this.m_ADAFamilyComboBox.Items.Count; ++nIndex )
							{
								fc = this.m_ADAFamilyComboBox.Items[nIndex] as FamilyContainer;
								if ( fc != null )
								{
									if ( 0 == string.Compare( fc.FamilyName, loadedFamily.Name, true ) )
									{
										this.m_ADAFamilyComboBox.SelectedIndex = nIndex;
										break;
									}
								}
							}
						}
						// Get the current combo box count of the new list.
						nCurCount = this.m_ADAFamilyComboBox.Items.Count;
						break;
					case IxnelixID.ParkingBumper:
						this.m_BumperFamilyComboBox.DataSource = m_ParkingLotPlacement.ParkingBumperFamilyList;
						this.m_BumperFamilyComboBox.DisplayMember = "FamilyName";
						if ( loadedFamily != null )
						{
							// Select the newly loaded family in the combo box.
							for ( int nIndex = 0; nIndex < this.m_BumperFamilyComboBox.Items.Count; ++nIndex )
							{
								fc = this.m_BumperFamilyComboBox.Items[nIndex] as FamilyContainer;
								if ( fc != null )
								{
									if ( 0 == string.Compare( fc.FamilyName, loadedFamily.Name, true ) )
									{
										this.m_BumperFamilyComboBox.SelectedIndex = nIndex;
										break;
									}
								}
							}
						}
						// Get the current combo box count of the new list.
						nCurCount = this.m_BumperFamilyComboBox.Items.Count;
						break;
					case IxnelixID.ParkingIsland:
						// The island combo is rebuilt by hand in the same string layout as
						// InitializeControls. The + 1 skips the '<Empty Space>' entry at index 0,
						// and the match is selected as soon as its name has been added.
						this.m_IslandFamilyComboBox.Items.Clear();
						this.m_IslandFamilyComboBox.Items.Add( "<Empty Space>" );
						for ( int nFamilyIndex = 0; nFamilyIndex < m_ParkingLotPlacement.ParkingIslandFamilyList.Count; ++nFamilyIndex )
						{
							this.m_IslandFamilyComboBox.Items.Add( m_ParkingLotPlacement.ParkingIslandFamilyList[nFamilyIndex].FamilyName );
							if ( loadedFamily != null )
							{
								// Select the newly loaded family in the combo box.
								if ( 0 == string.Compare( m_ParkingLotPlacement.ParkingIslandFamilyList[nFamilyIndex].FamilyName, loadedFamily.Name, true ) )
								{
									this.m_IslandFamilyComboBox.SelectedIndex = nFamilyIndex + 1;
								}
							}
						}
						// Get the current combo box count of the new list.
						nCurCount = this.m_IslandFamilyComboBox.Items.Count;
						break;
				}

				// Equal counts mean the reload found no new family in this category. For example,
				// 3 families before and 3 after gives the not-a-parking-family warning.
				if ( nCurCount == nOldCount )
				{
					RevitMessageBox.Show( LocalRM.GetString( "FamilyNotParkingMessage" ) + Convert.ToInt32( _ParkingType ).ToString( "000" ) + 
										  LocalRM.GetString( "TypeParameterFamilyMessage" ), LocalRM.GetString( "Warning" ), MessageBoxIcon.Warning );
				}
			}
		}

		/// <summary>
		/// Each load button passes its own tab's category to LoadFamilyFilePicker.
		/// </summary>
		private void OnLoadIslandFamilyButtonClick( object sender, EventArgs e )
		{
			LoadFamilyFilePicker( IxnelixID.ParkingIsland );
		}

		private void OnLoadBumperFamilyButtonClick( object sender, EventArgs e )
		{
			LoadFamilyFilePicker( IxnelixID.ParkingBumper );
		}

		private void OnLoadADAFamilyButtonClick( object sender, EventArgs e )
		{
			LoadFamilyFilePicker( IxnelixID.ADAParkingStall );
		}

		private void OnLoadParkingFamilyButtonClick( object sender, EventArgs e )
		{
			LoadFamilyFilePicker( IxnelixID.ParkingStall );
		}
		#endregion

		/// <summary>
		/// Delete Existing and Starting Distance only apply to an existing element, so they follow
		/// this checkbox. The matching getters also check it.
		/// </summary>
		private void OnExistingElementCheckBoxChecked( object sender, EventArgs e )
		{
			this.m_DeleteExistingCheckBox.Enabled = m_ExistingElementCheckBox.Checked;
			m_StartingDistanceLabel.Enabled = m_ExistingElementCheckBox.Checked;
			m_StartingDistanceTextBox.Enabled = m_ExistingElementCheckBox.Checked;
		}

		/// <summary>
		/// Compares KeyData, so only a bare Enter with no modifier keys reformats. Unlike the other
		/// key handlers, it does not set Handled.
		/// </summary>
		private void OnStartingDistanceTextBoxKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			if ( e.KeyData == Keys.Return )
			{
				FormatStartingDistanceValue();
			}
		}

		private void OnStartingDistanceTextBoxLeave( object sender, EventArgs e )
		{
			FormatStartingDistanceValue();
		}

		/// <summary>
		/// Normalises the starting distance text. An unparsable entry returns focus to the box.
		/// </summary>
		private void FormatStartingDistanceValue()
		{
			string strTemp = string.Empty;
			double dTempValue = 0.0;

			if ( RevitGeometry.Units_ConvertStringToDouble( m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dTempValue ) )
			{
				RevitGeometry.Units_ConvertDoubleToString( dTempValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref strTemp, true );
				m_StartingDistanceTextBox.Text = strTemp;
			}
			else
			{
				m_StartingDistanceTextBox.Focus();
			}
		}
		
		/// <summary>
		/// The surface list and its label follow the checkbox. When no surfaces exist,
		/// InitializeControls has already disabled the checkbox itself.
		/// </summary>
		private void OnToposurfaceCheckBoxCheckedChanged( object sender, EventArgs e )
		{
			m_SurfaceList.Enabled = m_ToposurfaceCheckBox.Checked;
			m_SelectedSurfaceLabel.Enabled = m_ToposurfaceCheckBox.Checked;
		}

		#region Designer

		/// <summary>
		/// Designer container for components. Dispose releases it when the form is disposed.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabPage m_ParkingSpaceTabPage;
		private System.Windows.Forms.ComboBox m_LevelComboBox;
		private System.Windows.Forms.Label m_LevelLabel;
		private System.Windows.Forms.TabControl m_ParkingLotTabControl;
		private System.Windows.Forms.TabPage m_ADASpaceTabPage;
		private System.Windows.Forms.ComboBox m_ParkingNameComboBox;
		private System.Windows.Forms.Label m_ParkingNameLabel;
		private System.Windows.Forms.ComboBox m_ParkingFamilyComboBox;
		private System.Windows.Forms.Label m_ParkingFamilyLabel;
		private System.Windows.Forms.Label m_ParkingAngleLabel;
		private System.Windows.Forms.TextBox m_ParkingAngleTextBox;
		private System.Windows.Forms.TextBox m_ParkingWidthTextBox;
		private System.Windows.Forms.Label m_ParkingWidthLabel;
		private System.Windows.Forms.TextBox m_ParkingLengthTextBox;
		private System.Windows.Forms.Label m_ParkingLengthLabel;
		private System.Windows.Forms.GroupBox m_ParkingPlacementGroupBox;
		private System.Windows.Forms.Button m_ParkingAreaSettingsButton;
		private System.Windows.Forms.RadioButton m_ParkingAreaRadioButton;
		private System.Windows.Forms.RadioButton m_ParkingDoubleRowRadioButton;
		private System.Windows.Forms.RadioButton m_ParkingSingleRowRadioButton;
		private System.Windows.Forms.CheckBox m_ADAPlaceParkingSpacesCheckBox;
		private System.Windows.Forms.TextBox m_ADANumberOfSpacesTextBox;
		private System.Windows.Forms.Label m_ADANumberOfSpacesLabel;
		private System.Windows.Forms.TextBox m_ADAWidthTextBox;
		private System.Windows.Forms.Label m_ADAWidthLabel;
		private System.Windows.Forms.ComboBox m_ADAFamilyNameComboBox;
		private System.Windows.Forms.Label m_ADAFamilyNameLabel;
		private System.Windows.Forms.ComboBox m_ADAFamilyComboBox;
		private System.Windows.Forms.Label m_ADAFamilyLabel;
		private System.Windows.Forms.TabPage m_BumperTabPage;
		private System.Windows.Forms.CheckBox m_BumperPlaceCheckBox;
		private System.Windows.Forms.TextBox m_BumperWidthTextBox;
		private System.Windows.Forms.Label m_BumperWidthLabel;
		private System.Windows.Forms.ComboBox m_BumperFamilyNameComboBox;
		private System.Windows.Forms.Label m_BumperFamilyNameLabel;
		private System.Windows.Forms.ComboBox m_BumperFamilyComboBox;
		private System.Windows.Forms.Label m_BumperFamilyLabel;
		private System.Windows.Forms.TextBox m_BumperSetbackTextBox;
		private System.Windows.Forms.Label m_BumperSetbackLabel;
		private System.Windows.Forms.TextBox m_BumperHeightTextBox;
		private System.Windows.Forms.Label m_BumperHeightLabel;
		private System.Windows.Forms.TextBox m_BumperOffsetTextBox;
		private System.Windows.Forms.Label m_BumperOffsetLabel;
		private System.Windows.Forms.TabPage m_IslandTabPage;
		private System.Windows.Forms.CheckBox m_IslandPlaceCheckBox;
		private System.Windows.Forms.TextBox m_IslandHeightTextBox;
		private System.Windows.Forms.Label m_IslandHeightLabel;
		private System.Windows.Forms.TextBox m_IslandWidthTextBox;
		private System.Windows.Forms.Label m_IslandWidthLabel;
		private System.Windows.Forms.ComboBox m_IslandFamilyNameComboBox;
		private System.Windows.Forms.Label m_IslandFamilyNameLabel;
		private System.Windows.Forms.ComboBox m_IslandFamilyComboBox;
		private System.Windows.Forms.Label m_IslandFamilyLabel;
		private System.Windows.Forms.Button m_LoadParkingFamilyButton;
		private System.Windows.Forms.Button m_LoadADAFamilyButton;
		private System.Windows.Forms.Button m_LoadBumperFamilyButton;
		private System.Windows.Forms.Button m_LoadIslandFamilyButton;
		private System.Windows.Forms.TextBox m_ParkingNumberOfSpacesTextBox;
		private System.Windows.Forms.Label m_ParkingNumberOfSpacesLabel;
		private System.Windows.Forms.RadioButton m_ParkingByNumberRadioButton;
		private System.Windows.Forms.Panel m_OptimizePanel;
		private System.Windows.Forms.RadioButton m_ParkingChainRadioButton;
		private System.Windows.Forms.RadioButton m_ParkingSegmentRadioButton;
		private System.Windows.Forms.RadioButton m_ParkingOptimizeRadioButton;
		private System.Windows.Forms.CheckBox m_ExistingElementCheckBox;
		private System.Windows.Forms.Panel m_MoveablePanel;
		private System.Windows.Forms.CheckBox m_DeleteExistingCheckBox;
		private System.Windows.Forms.Button m_InsertButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.CheckBox m_ADASharedAccessibleAisleCheckBox;
		private System.Windows.Forms.Label m_StartingDistanceLabel;
		private System.Windows.Forms.TextBox m_StartingDistanceTextBox;
		private System.Windows.Forms.Panel m_ToposurfacePickerPanel;
		private System.Windows.Forms.Label m_SelectedSurfaceLabel;
		private System.Windows.Forms.CheckBox m_ToposurfaceCheckBox;
		private System.Windows.Forms.ComboBox m_SurfaceList;

		/// <summary>
		/// Disposes the designer components only on an explicit dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout: four tabs, the toposurface picker, the optimize and existing-element
		/// options, and a panel holding Insert and Cancel. Most detail controls start disabled, and
		/// Optimize and Segment start checked. The handlers wired here enable controls only when a
		/// state actually changes, so a restored state equal to the designer's keeps the designer's
		/// enabling. Cancel is also the form's CancelButton, so Escape goes through
		/// OnCancelButtonClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ParkingSpaceTabPage = new System.Windows.Forms.TabPage();
			this.m_LoadParkingFamilyButton = new System.Windows.Forms.Button();
			this.m_ParkingPlacementGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ParkingAreaSettingsButton = new System.Windows.Forms.Button();
			this.m_ParkingAreaRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ParkingDoubleRowRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ParkingSingleRowRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ParkingLengthTextBox = new System.Windows.Forms.TextBox();
			this.m_ParkingLengthLabel = new System.Windows.Forms.Label();
			this.m_ParkingAngleLabel = new System.Windows.Forms.Label();
			this.m_ParkingAngleTextBox = new System.Windows.Forms.TextBox();
			this.m_ParkingWidthTextBox = new System.Windows.Forms.TextBox();
			this.m_ParkingWidthLabel = new System.Windows.Forms.Label();
			this.m_ParkingNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_ParkingNameLabel = new System.Windows.Forms.Label();
			this.m_ParkingFamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_ParkingFamilyLabel = new System.Windows.Forms.Label();
			this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
			this.m_LevelLabel = new System.Windows.Forms.Label();
			this.m_ParkingLotTabControl = new System.Windows.Forms.TabControl();
			this.m_ADASpaceTabPage = new System.Windows.Forms.TabPage();
			this.m_ADASharedAccessibleAisleCheckBox = new System.Windows.Forms.CheckBox();
			this.m_LoadADAFamilyButton = new System.Windows.Forms.Button();
			this.m_ADAPlaceParkingSpacesCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ADANumberOfSpacesTextBox = new System.Windows.Forms.TextBox();
			this.m_ADANumberOfSpacesLabel = new System.Windows.Forms.Label();
			this.m_ADAWidthTextBox = new System.Windows.Forms.TextBox();
			this.m_ADAWidthLabel = new System.Windows.Forms.Label();
			this.m_ADAFamilyNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_ADAFamilyNameLabel = new System.Windows.Forms.Label();
			this.m_ADAFamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_ADAFamilyLabel = new System.Windows.Forms.Label();
			this.m_BumperTabPage = new System.Windows.Forms.TabPage();
			this.m_LoadBumperFamilyButton = new System.Windows.Forms.Button();
			this.m_BumperHeightTextBox = new System.Windows.Forms.TextBox();
			this.m_BumperHeightLabel = new System.Windows.Forms.Label();
			this.m_BumperOffsetTextBox = new System.Windows.Forms.TextBox();
			this.m_BumperOffsetLabel = new System.Windows.Forms.Label();
			this.m_BumperSetbackTextBox = new System.Windows.Forms.TextBox();
			this.m_BumperSetbackLabel = new System.Windows.Forms.Label();
			this.m_BumperPlaceCheckBox = new System.Windows.Forms.CheckBox();
			this.m_BumperWidthTextBox = new System.Windows.Forms.TextBox();
			this.m_BumperWidthLabel = new System.Windows.Forms.Label();
			this.m_BumperFamilyNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_BumperFamilyNameLabel = new System.Windows.Forms.Label();
			this.m_BumperFamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_BumperFamilyLabel = new System.Windows.Forms.Label();
			this.m_IslandTabPage = new System.Windows.Forms.TabPage();
			this.m_LoadIslandFamilyButton = new System.Windows.Forms.Button();
			this.m_IslandHeightTextBox = new System.Windows.Forms.TextBox();
			this.m_IslandHeightLabel = new System.Windows.Forms.Label();
			this.m_IslandPlaceCheckBox = new System.Windows.Forms.CheckBox();
			this.m_IslandWidthTextBox = new System.Windows.Forms.TextBox();
			this.m_IslandWidthLabel = new System.Windows.Forms.Label();
			this.m_IslandFamilyNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_IslandFamilyNameLabel = new System.Windows.Forms.Label();
			this.m_IslandFamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_IslandFamilyLabel = new System.Windows.Forms.Label();
			this.m_ParkingNumberOfSpacesTextBox = new System.Windows.Forms.TextBox();
			this.m_ParkingNumberOfSpacesLabel = new System.Windows.Forms.Label();
			this.m_ParkingByNumberRadioButton = new System.Windows.Forms.RadioButton();
			this.m_OptimizePanel = new System.Windows.Forms.Panel();
			this.m_ParkingChainRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ParkingSegmentRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ParkingOptimizeRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ExistingElementCheckBox = new System.Windows.Forms.CheckBox();
			this.m_MoveablePanel = new System.Windows.Forms.Panel();
			this.m_StartingDistanceLabel = new System.Windows.Forms.Label();
			this.m_StartingDistanceTextBox = new System.Windows.Forms.TextBox();
			this.m_DeleteExistingCheckBox = new System.Windows.Forms.CheckBox();
			this.m_InsertButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_ToposurfacePickerPanel = new System.Windows.Forms.Panel();
			this.m_SurfaceList = new System.Windows.Forms.ComboBox();
			this.m_SelectedSurfaceLabel = new System.Windows.Forms.Label();
			this.m_ToposurfaceCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ParkingSpaceTabPage.SuspendLayout();
			this.m_ParkingPlacementGroupBox.SuspendLayout();
			this.m_ParkingLotTabControl.SuspendLayout();
			this.m_ADASpaceTabPage.SuspendLayout();
			this.m_BumperTabPage.SuspendLayout();
			this.m_IslandTabPage.SuspendLayout();
			this.m_OptimizePanel.SuspendLayout();
			this.m_MoveablePanel.SuspendLayout();
			this.m_ToposurfacePickerPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_ParkingSpaceTabPage
			//
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_LoadParkingFamilyButton );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingPlacementGroupBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingLengthTextBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingLengthLabel );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingAngleLabel );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingAngleTextBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingWidthTextBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingWidthLabel );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingNameComboBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingNameLabel );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingFamilyComboBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_ParkingFamilyLabel );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_LevelComboBox );
			this.m_ParkingSpaceTabPage.Controls.Add( this.m_LevelLabel );
			this.m_ParkingSpaceTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.m_ParkingSpaceTabPage.Name = "m_ParkingSpaceTabPage";
			this.m_ParkingSpaceTabPage.Padding = new System.Windows.Forms.Padding( 3 );
			this.m_ParkingSpaceTabPage.Size = new System.Drawing.Size( 412, 193 );
			this.m_ParkingSpaceTabPage.TabIndex = 0;
			this.m_ParkingSpaceTabPage.Text = "Parking Style";
			this.m_ParkingSpaceTabPage.UseVisualStyleBackColor = true;
			//
			// m_LoadParkingFamilyButton
			//
			this.m_LoadParkingFamilyButton.Location = new System.Drawing.Point( 324, 61 );
			this.m_LoadParkingFamilyButton.Name = "m_LoadParkingFamilyButton";
			this.m_LoadParkingFamilyButton.Size = new System.Drawing.Size( 24, 20 );
			this.m_LoadParkingFamilyButton.TabIndex = 4;
			this.m_LoadParkingFamilyButton.TabStop = false;
			this.m_LoadParkingFamilyButton.Text = "...";
			this.m_LoadParkingFamilyButton.UseVisualStyleBackColor = true;
			this.m_LoadParkingFamilyButton.Click += new System.EventHandler( this.OnLoadParkingFamilyButtonClick );
			//
			// m_ParkingPlacementGroupBox
			//
			this.m_ParkingPlacementGroupBox.Controls.Add( this.m_ParkingAreaSettingsButton );
			this.m_ParkingPlacementGroupBox.Controls.Add( this.m_ParkingAreaRadioButton );
			this.m_ParkingPlacementGroupBox.Controls.Add( this.m_ParkingDoubleRowRadioButton );
			this.m_ParkingPlacementGroupBox.Controls.Add( this.m_ParkingSingleRowRadioButton );
			this.m_ParkingPlacementGroupBox.Location = new System.Drawing.Point( 6, 6 );
			this.m_ParkingPlacementGroupBox.Name = "m_ParkingPlacementGroupBox";
			this.m_ParkingPlacementGroupBox.Size = new System.Drawing.Size( 400, 48 );
			this.m_ParkingPlacementGroupBox.TabIndex = 1;
			this.m_ParkingPlacementGroupBox.TabStop = false;
			this.m_ParkingPlacementGroupBox.Text = "Parking Placement";
			//
			// m_ParkingAreaSettingsButton
			//
			this.m_ParkingAreaSettingsButton.Enabled = false;
			this.m_ParkingAreaSettingsButton.Location = new System.Drawing.Point( 318, 16 );
			this.m_ParkingAreaSettingsButton.Name = "m_ParkingAreaSettingsButton";
			this.m_ParkingAreaSettingsButton.Size = new System.Drawing.Size( 75, 23 );
			this.m_ParkingAreaSettingsButton.TabIndex = 3;
			this.m_ParkingAreaSettingsButton.Text = "Se&ttings";
			this.m_ParkingAreaSettingsButton.UseVisualStyleBackColor = true;
			this.m_ParkingAreaSettingsButton.Click += new System.EventHandler( this.OnParkingAreaSettingsButtonClick );
			//
			// m_ParkingAreaRadioButton
			//
			this.m_ParkingAreaRadioButton.AutoSize = true;
			this.m_ParkingAreaRadioButton.Location = new System.Drawing.Point( 239, 19 );
			this.m_ParkingAreaRadioButton.Name = "m_ParkingAreaRadioButton";
			this.m_ParkingAreaRadioButton.Size = new System.Drawing.Size( 47, 17 );
			this.m_ParkingAreaRadioButton.TabIndex = 2;
			this.m_ParkingAreaRadioButton.TabStop = true;
			this.m_ParkingAreaRadioButton.Text = "&Area";
			this.m_ParkingAreaRadioButton.UseVisualStyleBackColor = true;
			this.m_ParkingAreaRadioButton.CheckedChanged += new System.EventHandler( this.OnParkingPlacementOptionsChecked );
			//
			// m_ParkingDoubleRowRadioButton
			//
			this.m_ParkingDoubleRowRadioButton.AutoSize = true;
			this.m_ParkingDoubleRowRadioButton.Location = new System.Drawing.Point( 113, 19 );
			this.m_ParkingDoubleRowRadioButton.Name = "m_ParkingDoubleRowRadioButton";
			this.m_ParkingDoubleRowRadioButton.Size = new System.Drawing.Size( 84, 17 );
			this.m_ParkingDoubleRowRadioButton.TabIndex = 1;
			this.m_ParkingDoubleRowRadioButton.TabStop = true;
			this.m_ParkingDoubleRowRadioButton.Text = "&Double Row";
			this.m_ParkingDoubleRowRadioButton.UseVisualStyleBackColor = true;
			this.m_ParkingDoubleRowRadioButton.CheckedChanged += new System.EventHandler( this.OnParkingPlacementOptionsChecked );
			//
			// m_ParkingSingleRowRadioButton
			//
			this.m_ParkingSingleRowRadioButton.AutoSize = true;
			this.m_ParkingSingleRowRadioButton.Location = new System.Drawing.Point( 6, 19 );
			this.m_ParkingSingleRowRadioButton.Name = "m_ParkingSingleRowRadioButton";
			this.m_ParkingSingleRowRadioButton.Size = new System.Drawing.Size( 79, 17 );
			this.m_ParkingSingleRowRadioButton.TabIndex = 0;
			this.m_ParkingSingleRowRadioButton.TabStop = true;
			this.m_ParkingSingleRowRadioButton.Text = "&Single Row";
			this.m_ParkingSingleRowRadioButton.UseVisualStyleBackColor = true;
			this.m_ParkingSingleRowRadioButton.CheckedChanged += new System.EventHandler( this.OnParkingPlacementOptionsChecked );
			//
			// m_ParkingLengthTextBox
			//
			this.m_ParkingLengthTextBox.Location = new System.Drawing.Point( 99, 141 );
			this.m_ParkingLengthTextBox.Name = "m_ParkingLengthTextBox";
			this.m_ParkingLengthTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ParkingLengthTextBox.TabIndex = 10;
			this.m_ParkingLengthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnParkingLengthTextBoxKeyDown );
			this.m_ParkingLengthTextBox.Leave += new System.EventHandler( this.OnParkingLengthTextBoxLeave );
			//
			// m_ParkingLengthLabel
			//
			this.m_ParkingLengthLabel.AutoSize = true;
			this.m_ParkingLengthLabel.Location = new System.Drawing.Point( 6, 144 );
			this.m_ParkingLengthLabel.Name = "m_ParkingLengthLabel";
			this.m_ParkingLengthLabel.Size = new System.Drawing.Size( 43, 13 );
			this.m_ParkingLengthLabel.TabIndex = 9;
			this.m_ParkingLengthLabel.Text = "&Length:";
			//
			// m_ParkingAngleLabel
			//
			this.m_ParkingAngleLabel.AutoSize = true;
			this.m_ParkingAngleLabel.Location = new System.Drawing.Point( 216, 144 );
			this.m_ParkingAngleLabel.Name = "m_ParkingAngleLabel";
			this.m_ParkingAngleLabel.Size = new System.Drawing.Size( 37, 13 );
			this.m_ParkingAngleLabel.TabIndex = 11;
			this.m_ParkingAngleLabel.Text = "Angle:";
			//
			// m_ParkingAngleTextBox
			//
			this.m_ParkingAngleTextBox.Location = new System.Drawing.Point( 299, 141 );
			this.m_ParkingAngleTextBox.Name = "m_ParkingAngleTextBox";
			this.m_ParkingAngleTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ParkingAngleTextBox.TabIndex = 12;
			this.m_ParkingAngleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnParkingAngleTextBoxKeyDown );
			this.m_ParkingAngleTextBox.Leave += new System.EventHandler( this.OnParkingAngleTextBoxLeave );
			//
			// m_ParkingWidthTextBox
			//
			this.m_ParkingWidthTextBox.Location = new System.Drawing.Point( 99, 167 );
			this.m_ParkingWidthTextBox.Name = "m_ParkingWidthTextBox";
			this.m_ParkingWidthTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ParkingWidthTextBox.TabIndex = 0;
			this.m_ParkingWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnParkingWidthTextBoxKeyDown );
			this.m_ParkingWidthTextBox.Leave += new System.EventHandler( this.OnParkingWidthTextBoxLeave );
			//
			// m_ParkingWidthLabel
			//
			this.m_ParkingWidthLabel.AutoSize = true;
			this.m_ParkingWidthLabel.Location = new System.Drawing.Point( 6, 170 );
			this.m_ParkingWidthLabel.Name = "m_ParkingWidthLabel";
			this.m_ParkingWidthLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_ParkingWidthLabel.TabIndex = 13;
			this.m_ParkingWidthLabel.Text = "&Width:";
			//
			// m_ParkingNameComboBox
			//
			this.m_ParkingNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ParkingNameComboBox.FormattingEnabled = true;
			this.m_ParkingNameComboBox.Location = new System.Drawing.Point( 99, 87 );
			this.m_ParkingNameComboBox.Name = "m_ParkingNameComboBox";
			this.m_ParkingNameComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_ParkingNameComboBox.TabIndex = 6;
			//
			// m_ParkingNameLabel
			//
			this.m_ParkingNameLabel.AutoSize = true;
			this.m_ParkingNameLabel.Location = new System.Drawing.Point( 6, 90 );
			this.m_ParkingNameLabel.Name = "m_ParkingNameLabel";
			this.m_ParkingNameLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_ParkingNameLabel.TabIndex = 5;
			this.m_ParkingNameLabel.Text = "&Name:";
			//
			// m_ParkingFamilyComboBox
			//
			this.m_ParkingFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ParkingFamilyComboBox.FormattingEnabled = true;
			this.m_ParkingFamilyComboBox.Location = new System.Drawing.Point( 99, 60 );
			this.m_ParkingFamilyComboBox.Name = "m_ParkingFamilyComboBox";
			this.m_ParkingFamilyComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_ParkingFamilyComboBox.TabIndex = 3;
			this.m_ParkingFamilyComboBox.SelectedIndexChanged += new System.EventHandler( this.OnParkingFamilyComboBoxSelectedIndexChanged );
			//
			// m_ParkingFamilyLabel
			//
			this.m_ParkingFamilyLabel.AutoSize = true;
			this.m_ParkingFamilyLabel.Location = new System.Drawing.Point( 6, 63 );
			this.m_ParkingFamilyLabel.Name = "m_ParkingFamilyLabel";
			this.m_ParkingFamilyLabel.Size = new System.Drawing.Size( 39, 13 );
			this.m_ParkingFamilyLabel.TabIndex = 2;
			this.m_ParkingFamilyLabel.Text = "&Family:";
			//
			// m_LevelComboBox
			//
			this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_LevelComboBox.FormattingEnabled = true;
			this.m_LevelComboBox.Location = new System.Drawing.Point( 99, 114 );
			this.m_LevelComboBox.Name = "m_LevelComboBox";
			this.m_LevelComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_LevelComboBox.TabIndex = 8;
			//
			// m_LevelLabel
			//
			this.m_LevelLabel.AutoSize = true;
			this.m_LevelLabel.Location = new System.Drawing.Point( 6, 117 );
			this.m_LevelLabel.Name = "m_LevelLabel";
			this.m_LevelLabel.Size = new System.Drawing.Size( 36, 13 );
			this.m_LevelLabel.TabIndex = 7;
			this.m_LevelLabel.Text = "&Level:";
			//
			// m_ParkingLotTabControl
			//
			this.m_ParkingLotTabControl.Controls.Add( this.m_ParkingSpaceTabPage );
			this.m_ParkingLotTabControl.Controls.Add( this.m_ADASpaceTabPage );
			this.m_ParkingLotTabControl.Controls.Add( this.m_BumperTabPage );
			this.m_ParkingLotTabControl.Controls.Add( this.m_IslandTabPage );
			this.m_ParkingLotTabControl.ItemSize = new System.Drawing.Size( 58, 18 );
			this.m_ParkingLotTabControl.Location = new System.Drawing.Point( 12, 12 );
			this.m_ParkingLotTabControl.Name = "m_ParkingLotTabControl";
			this.m_ParkingLotTabControl.SelectedIndex = 0;
			this.m_ParkingLotTabControl.Size = new System.Drawing.Size( 420, 219 );
			this.m_ParkingLotTabControl.TabIndex = 0;
			//
			// m_ADASpaceTabPage
			//
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADASharedAccessibleAisleCheckBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_LoadADAFamilyButton );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAPlaceParkingSpacesCheckBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADANumberOfSpacesTextBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADANumberOfSpacesLabel );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAWidthTextBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAWidthLabel );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAFamilyNameComboBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAFamilyNameLabel );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAFamilyComboBox );
			this.m_ADASpaceTabPage.Controls.Add( this.m_ADAFamilyLabel );
			this.m_ADASpaceTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.m_ADASpaceTabPage.Name = "m_ADASpaceTabPage";
			this.m_ADASpaceTabPage.Padding = new System.Windows.Forms.Padding( 3 );
			this.m_ADASpaceTabPage.Size = new System.Drawing.Size( 412, 193 );
			this.m_ADASpaceTabPage.TabIndex = 1;
			this.m_ADASpaceTabPage.Text = "ADA Spacing";
			this.m_ADASpaceTabPage.UseVisualStyleBackColor = true;
			//
			// m_ADASharedAccessibleAisleCheckBox
			//
			this.m_ADASharedAccessibleAisleCheckBox.AutoSize = true;
			this.m_ADASharedAccessibleAisleCheckBox.Enabled = false;
			this.m_ADASharedAccessibleAisleCheckBox.Location = new System.Drawing.Point( 6, 136 );
			this.m_ADASharedAccessibleAisleCheckBox.Name = "m_ADASharedAccessibleAisleCheckBox";
			this.m_ADASharedAccessibleAisleCheckBox.Size = new System.Drawing.Size( 139, 17 );
			this.m_ADASharedAccessibleAisleCheckBox.TabIndex = 10;
			this.m_ADASharedAccessibleAisleCheckBox.Text = "S&hared Accessible Aisle";
			this.m_ADASharedAccessibleAisleCheckBox.UseVisualStyleBackColor = true;
			//
			// m_LoadADAFamilyButton
			//
			this.m_LoadADAFamilyButton.Location = new System.Drawing.Point( 368, 31 );
			this.m_LoadADAFamilyButton.Name = "m_LoadADAFamilyButton";
			this.m_LoadADAFamilyButton.Size = new System.Drawing.Size( 24, 20 );
			this.m_LoadADAFamilyButton.TabIndex = 3;
			this.m_LoadADAFamilyButton.TabStop = false;
			this.m_LoadADAFamilyButton.Text = "...";
			this.m_LoadADAFamilyButton.UseVisualStyleBackColor = true;
			this.m_LoadADAFamilyButton.Click += new System.EventHandler( this.OnLoadADAFamilyButtonClick );
			//
			// m_ADAPlaceParkingSpacesCheckBox
			//
			this.m_ADAPlaceParkingSpacesCheckBox.AutoSize = true;
			this.m_ADAPlaceParkingSpacesCheckBox.Location = new System.Drawing.Point( 7, 7 );
			this.m_ADAPlaceParkingSpacesCheckBox.Name = "m_ADAPlaceParkingSpacesCheckBox";
			this.m_ADAPlaceParkingSpacesCheckBox.Size = new System.Drawing.Size( 156, 17 );
			this.m_ADAPlaceParkingSpacesCheckBox.TabIndex = 0;
			this.m_ADAPlaceParkingSpacesCheckBox.Text = "Place &ADA Parking Spaces";
			this.m_ADAPlaceParkingSpacesCheckBox.UseVisualStyleBackColor = true;
			this.m_ADAPlaceParkingSpacesCheckBox.CheckStateChanged += new System.EventHandler( this.OnADAPlaceParkingSpacesCheckBoxChecked );
			//
			// m_ADANumberOfSpacesTextBox
			//
			this.m_ADANumberOfSpacesTextBox.Enabled = false;
			this.m_ADANumberOfSpacesTextBox.Location = new System.Drawing.Point( 143, 110 );
			this.m_ADANumberOfSpacesTextBox.Name = "m_ADANumberOfSpacesTextBox";
			this.m_ADANumberOfSpacesTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ADANumberOfSpacesTextBox.TabIndex = 9;
			//
			// m_ADANumberOfSpacesLabel
			//
			this.m_ADANumberOfSpacesLabel.AutoSize = true;
			this.m_ADANumberOfSpacesLabel.Enabled = false;
			this.m_ADANumberOfSpacesLabel.Location = new System.Drawing.Point( 4, 113 );
			this.m_ADANumberOfSpacesLabel.Name = "m_ADANumberOfSpacesLabel";
			this.m_ADANumberOfSpacesLabel.Size = new System.Drawing.Size( 98, 13 );
			this.m_ADANumberOfSpacesLabel.TabIndex = 8;
			this.m_ADANumberOfSpacesLabel.Text = "N&umber of Spaces:";
			//
			// m_ADAWidthTextBox
			//
			this.m_ADAWidthTextBox.Enabled = false;
			this.m_ADAWidthTextBox.Location = new System.Drawing.Point( 143, 84 );
			this.m_ADAWidthTextBox.Name = "m_ADAWidthTextBox";
			this.m_ADAWidthTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ADAWidthTextBox.TabIndex = 7;
			this.m_ADAWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnADAParkingWidthTextBoxKeyDown );
			this.m_ADAWidthTextBox.Leave += new System.EventHandler( this.OnADAParkingWidthTextBoxLeave );
			//
			// m_ADAWidthLabel
			//
			this.m_ADAWidthLabel.AutoSize = true;
			this.m_ADAWidthLabel.Enabled = false;
			this.m_ADAWidthLabel.Location = new System.Drawing.Point( 6, 87 );
			this.m_ADAWidthLabel.Name = "m_ADAWidthLabel";
			this.m_ADAWidthLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_ADAWidthLabel.TabIndex = 6;
			this.m_ADAWidthLabel.Text = "&Width:";
			//
			// m_ADAFamilyNameComboBox
			//
			this.m_ADAFamilyNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ADAFamilyNameComboBox.Enabled = false;
			this.m_ADAFamilyNameComboBox.FormattingEnabled = true;
			this.m_ADAFamilyNameComboBox.Location = new System.Drawing.Point( 143, 57 );
			this.m_ADAFamilyNameComboBox.Name = "m_ADAFamilyNameComboBox";
			this.m_ADAFamilyNameComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_ADAFamilyNameComboBox.TabIndex = 5;
			//
			// m_ADAFamilyNameLabel
			//
			this.m_ADAFamilyNameLabel.AutoSize = true;
			this.m_ADAFamilyNameLabel.Enabled = false;
			this.m_ADAFamilyNameLabel.Location = new System.Drawing.Point( 6, 60 );
			this.m_ADAFamilyNameLabel.Name = "m_ADAFamilyNameLabel";
			this.m_ADAFamilyNameLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_ADAFamilyNameLabel.TabIndex = 4;
			this.m_ADAFamilyNameLabel.Text = "&Name:";
			//
			// m_ADAFamilyComboBox
			//
			this.m_ADAFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ADAFamilyComboBox.Enabled = false;
			this.m_ADAFamilyComboBox.FormattingEnabled = true;
			this.m_ADAFamilyComboBox.Location = new System.Drawing.Point( 143, 30 );
			this.m_ADAFamilyComboBox.Name = "m_ADAFamilyComboBox";
			this.m_ADAFamilyComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_ADAFamilyComboBox.TabIndex = 2;
			this.m_ADAFamilyComboBox.SelectedIndexChanged += new System.EventHandler( this.OnADAFamilyComboBoxSelectedIndexChanged );
			//
			// m_ADAFamilyLabel
			//
			this.m_ADAFamilyLabel.AutoSize = true;
			this.m_ADAFamilyLabel.Enabled = false;
			this.m_ADAFamilyLabel.Location = new System.Drawing.Point( 6, 33 );
			this.m_ADAFamilyLabel.Name = "m_ADAFamilyLabel";
			this.m_ADAFamilyLabel.Size = new System.Drawing.Size( 39, 13 );
			this.m_ADAFamilyLabel.TabIndex = 1;
			this.m_ADAFamilyLabel.Text = "&Family:";
			//
			// m_BumperTabPage
			//
			this.m_BumperTabPage.Controls.Add( this.m_LoadBumperFamilyButton );
			this.m_BumperTabPage.Controls.Add( this.m_BumperHeightTextBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperHeightLabel );
			this.m_BumperTabPage.Controls.Add( this.m_BumperOffsetTextBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperOffsetLabel );
			this.m_BumperTabPage.Controls.Add( this.m_BumperSetbackTextBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperSetbackLabel );
			this.m_BumperTabPage.Controls.Add( this.m_BumperPlaceCheckBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperWidthTextBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperWidthLabel );
			this.m_BumperTabPage.Controls.Add( this.m_BumperFamilyNameComboBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperFamilyNameLabel );
			this.m_BumperTabPage.Controls.Add( this.m_BumperFamilyComboBox );
			this.m_BumperTabPage.Controls.Add( this.m_BumperFamilyLabel );
			this.m_BumperTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.m_BumperTabPage.Name = "m_BumperTabPage";
			this.m_BumperTabPage.Size = new System.Drawing.Size( 412, 193 );
			this.m_BumperTabPage.TabIndex = 2;
			this.m_BumperTabPage.Text = "Bumper";
			this.m_BumperTabPage.UseVisualStyleBackColor = true;
			//
			// m_LoadBumperFamilyButton
			//
			this.m_LoadBumperFamilyButton.Location = new System.Drawing.Point( 368, 31 );
			this.m_LoadBumperFamilyButton.Name = "m_LoadBumperFamilyButton";
			this.m_LoadBumperFamilyButton.Size = new System.Drawing.Size( 24, 20 );
			this.m_LoadBumperFamilyButton.TabIndex = 3;
			this.m_LoadBumperFamilyButton.TabStop = false;
			this.m_LoadBumperFamilyButton.Text = "...";
			this.m_LoadBumperFamilyButton.UseVisualStyleBackColor = true;
			this.m_LoadBumperFamilyButton.Click += new System.EventHandler( this.OnLoadBumperFamilyButtonClick );
			//
			// m_BumperHeightTextBox
			//
			this.m_BumperHeightTextBox.Enabled = false;
			this.m_BumperHeightTextBox.Location = new System.Drawing.Point( 143, 162 );
			this.m_BumperHeightTextBox.Name = "m_BumperHeightTextBox";
			this.m_BumperHeightTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_BumperHeightTextBox.TabIndex = 13;
			this.m_BumperHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnBumperHeightTextBoxKeyDown );
			this.m_BumperHeightTextBox.Leave += new System.EventHandler( this.OnBumperHeightTextBoxLeave );
			//
			// m_BumperHeightLabel
			//
			this.m_BumperHeightLabel.AutoSize = true;
			this.m_BumperHeightLabel.Enabled = false;
			this.m_BumperHeightLabel.Location = new System.Drawing.Point( 6, 165 );
			this.m_BumperHeightLabel.Name = "m_BumperHeightLabel";
			this.m_BumperHeightLabel.Size = new System.Drawing.Size( 41, 13 );
			this.m_BumperHeightLabel.TabIndex = 12;
			this.m_BumperHeightLabel.Text = "&Height:";
			//
			// m_BumperOffsetTextBox
			//
			this.m_BumperOffsetTextBox.Enabled = false;
			this.m_BumperOffsetTextBox.Location = new System.Drawing.Point( 143, 110 );
			this.m_BumperOffsetTextBox.Name = "m_BumperOffsetTextBox";
			this.m_BumperOffsetTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_BumperOffsetTextBox.TabIndex = 9;
			this.m_BumperOffsetTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnBumperOffsetTextBoxKeyDown );
			this.m_BumperOffsetTextBox.Leave += new System.EventHandler( this.OnBumperOffsetTextBoxLeave );
			//
			// m_BumperOffsetLabel
			//
			this.m_BumperOffsetLabel.AutoSize = true;
			this.m_BumperOffsetLabel.Enabled = false;
			this.m_BumperOffsetLabel.Location = new System.Drawing.Point( 6, 113 );
			this.m_BumperOffsetLabel.Name = "m_BumperOffsetLabel";
			this.m_BumperOffsetLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_BumperOffsetLabel.TabIndex = 8;
			this.m_BumperOffsetLabel.Text = "&Offset:";
			//
			// m_BumperSetbackTextBox
			//
			this.m_BumperSetbackTextBox.Enabled = false;
			this.m_BumperSetbackTextBox.Location = new System.Drawing.Point( 143, 84 );
			this.m_BumperSetbackTextBox.Name = "m_BumperSetbackTextBox";
			this.m_BumperSetbackTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_BumperSetbackTextBox.TabIndex = 7;
			this.m_BumperSetbackTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnBumperSetbackTextBoxKeyDown );
			this.m_BumperSetbackTextBox.Leave += new System.EventHandler( this.OnBumperSetbackTextBoxLeave );
			//
			// m_BumperSetbackLabel
			//
			this.m_BumperSetbackLabel.AutoSize = true;
			this.m_BumperSetbackLabel.Enabled = false;
			this.m_BumperSetbackLabel.Location = new System.Drawing.Point( 6, 87 );
			this.m_BumperSetbackLabel.Name = "m_BumperSetbackLabel";
			this.m_BumperSetbackLabel.Size = new System.Drawing.Size( 50, 13 );
			this.m_BumperSetbackLabel.TabIndex = 6;
			this.m_BumperSetbackLabel.Text = "&Setback:";
			//
			// m_BumperPlaceCheckBox
			//
			this.m_BumperPlaceCheckBox.AutoSize = true;
			this.m_BumperPlaceCheckBox.Location = new System.Drawing.Point( 7, 7 );
			this.m_BumperPlaceCheckBox.Name = "m_BumperPlaceCheckBox";
			this.m_BumperPlaceCheckBox.Size = new System.Drawing.Size( 97, 17 );
			this.m_BumperPlaceCheckBox.TabIndex = 0;
			this.m_BumperPlaceCheckBox.Text = "Place &Bumpers";
			this.m_BumperPlaceCheckBox.UseVisualStyleBackColor = true;
			this.m_BumperPlaceCheckBox.CheckStateChanged += new System.EventHandler( this.OnBumperPlaceCheckBoxChecked );
			//
			// m_BumperWidthTextBox
			//
			this.m_BumperWidthTextBox.Enabled = false;
			this.m_BumperWidthTextBox.Location = new System.Drawing.Point( 143, 136 );
			this.m_BumperWidthTextBox.Name = "m_BumperWidthTextBox";
			this.m_BumperWidthTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_BumperWidthTextBox.TabIndex = 11;
			this.m_BumperWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnBumperWidthTextBoxKeyDown );
			this.m_BumperWidthTextBox.Leave += new System.EventHandler( this.OnBumperWidthTextBoxLeave );
			//
			// m_BumperWidthLabel
			//
			this.m_BumperWidthLabel.AutoSize = true;
			this.m_BumperWidthLabel.Enabled = false;
			this.m_BumperWidthLabel.Location = new System.Drawing.Point( 6, 139 );
			this.m_BumperWidthLabel.Name = "m_BumperWidthLabel";
			this.m_BumperWidthLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_BumperWidthLabel.TabIndex = 10;
			this.m_BumperWidthLabel.Text = "&Width:";
			//
			// m_BumperFamilyNameComboBox
			//
			this.m_BumperFamilyNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_BumperFamilyNameComboBox.Enabled = false;
			this.m_BumperFamilyNameComboBox.FormattingEnabled = true;
			this.m_BumperFamilyNameComboBox.Location = new System.Drawing.Point( 143, 57 );
			this.m_BumperFamilyNameComboBox.Name = "m_BumperFamilyNameComboBox";
			this.m_BumperFamilyNameComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_BumperFamilyNameComboBox.TabIndex = 5;
			//
			// m_BumperFamilyNameLabel
			//
			this.m_BumperFamilyNameLabel.AutoSize = true;
			this.m_BumperFamilyNameLabel.Enabled = false;
			this.m_BumperFamilyNameLabel.Location = new System.Drawing.Point( 6, 60 );
			this.m_BumperFamilyNameLabel.Name = "m_BumperFamilyNameLabel";
			this.m_BumperFamilyNameLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_BumperFamilyNameLabel.TabIndex = 4;
			this.m_BumperFamilyNameLabel.Text = "&Name:";
			//
			// m_BumperFamilyComboBox
			//
			this.m_BumperFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_BumperFamilyComboBox.Enabled = false;
			this.m_BumperFamilyComboBox.FormattingEnabled = true;
			this.m_BumperFamilyComboBox.Location = new System.Drawing.Point( 143, 30 );
			this.m_BumperFamilyComboBox.Name = "m_BumperFamilyComboBox";
			this.m_BumperFamilyComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_BumperFamilyComboBox.TabIndex = 2;
			this.m_BumperFamilyComboBox.SelectedIndexChanged += new System.EventHandler( this.OnBumperFamilyComboBoxSelectedIndexChanged );
			//
			// m_BumperFamilyLabel
			//
			this.m_BumperFamilyLabel.AutoSize = true;
			this.m_BumperFamilyLabel.Enabled = false;
			this.m_BumperFamilyLabel.Location = new System.Drawing.Point( 6, 33 );
			this.m_BumperFamilyLabel.Name = "m_BumperFamilyLabel";
			this.m_BumperFamilyLabel.Size = new System.Drawing.Size( 39, 13 );
			this.m_BumperFamilyLabel.TabIndex = 1;
			this.m_BumperFamilyLabel.Text = "&Family:";
			//
			// m_IslandTabPage
			//
			this.m_IslandTabPage.Controls.Add( this.m_LoadIslandFamilyButton );
			this.m_IslandTabPage.Controls.Add( this.m_IslandHeightTextBox );
			this.m_IslandTabPage.Controls.Add( this.m_IslandHeightLabel );
			this.m_IslandTabPage.Controls.Add( this.m_IslandPlaceCheckBox );
			this.m_IslandTabPage.Controls.Add( this.m_IslandWidthTextBox );
			this.m_IslandTabPage.Controls.Add( this.m_IslandWidthLabel );
			this.m_IslandTabPage.Controls.Add( this.m_IslandFamilyNameComboBox );
			this.m_IslandTabPage.Controls.Add( this.m_IslandFamilyNameLabel );
			this.m_IslandTabPage.Controls.Add( this.m_IslandFamilyComboBox );
			this.m_IslandTabPage.Controls.Add( this.m_IslandFamilyLabel );
			this.m_IslandTabPage.Location = new System.Drawing.Point( 4, 22 );
			this.m_IslandTabPage.Name = "m_IslandTabPage";
			this.m_IslandTabPage.Size = new System.Drawing.Size( 412, 193 );
			this.m_IslandTabPage.TabIndex = 3;
			this.m_IslandTabPage.Text = "Island";
			this.m_IslandTabPage.UseVisualStyleBackColor = true;
			//
			// m_LoadIslandFamilyButton
			//
			this.m_LoadIslandFamilyButton.Location = new System.Drawing.Point( 368, 31 );
			this.m_LoadIslandFamilyButton.Name = "m_LoadIslandFamilyButton";
			this.m_LoadIslandFamilyButton.Size = new System.Drawing.Size( 24, 20 );
			this.m_LoadIslandFamilyButton.TabIndex = 3;
			this.m_LoadIslandFamilyButton.TabStop = false;
			this.m_LoadIslandFamilyButton.Text = "...";
			this.m_LoadIslandFamilyButton.UseVisualStyleBackColor = true;
			this.m_LoadIslandFamilyButton.Click += new System.EventHandler( this.OnLoadIslandFamilyButtonClick );
			//
			// m_IslandHeightTextBox
			//
			this.m_IslandHeightTextBox.Enabled = false;
			this.m_IslandHeightTextBox.Location = new System.Drawing.Point( 143, 110 );
			this.m_IslandHeightTextBox.Name = "m_IslandHeightTextBox";
			this.m_IslandHeightTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_IslandHeightTextBox.TabIndex = 9;
			this.m_IslandHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnIslandHeightTextBoxKeyDown );
			this.m_IslandHeightTextBox.Leave += new System.EventHandler( this.OnIslandHeightTextBoxLeave );
			//
			// m_IslandHeightLabel
			//
			this.m_IslandHeightLabel.AutoSize = true;
			this.m_IslandHeightLabel.Enabled = false;
			this.m_IslandHeightLabel.Location = new System.Drawing.Point( 6, 113 );
			this.m_IslandHeightLabel.Name = "m_IslandHeightLabel";
			this.m_IslandHeightLabel.Size = new System.Drawing.Size( 41, 13 );
			this.m_IslandHeightLabel.TabIndex = 8;
			this.m_IslandHeightLabel.Text = "&Height:";
			//
			// m_IslandPlaceCheckBox
			//
			this.m_IslandPlaceCheckBox.AutoSize = true;
			this.m_IslandPlaceCheckBox.Location = new System.Drawing.Point( 7, 7 );
			this.m_IslandPlaceCheckBox.Name = "m_IslandPlaceCheckBox";
			this.m_IslandPlaceCheckBox.Size = new System.Drawing.Size( 89, 17 );
			this.m_IslandPlaceCheckBox.TabIndex = 0;
			this.m_IslandPlaceCheckBox.Text = "Place &Islands";
			this.m_IslandPlaceCheckBox.UseVisualStyleBackColor = true;
			this.m_IslandPlaceCheckBox.CheckStateChanged += new System.EventHandler( this.OnIslandPlaceCheckBoxChecked );
			//
			// m_IslandWidthTextBox
			//
			this.m_IslandWidthTextBox.Enabled = false;
			this.m_IslandWidthTextBox.Location = new System.Drawing.Point( 143, 84 );
			this.m_IslandWidthTextBox.Name = "m_IslandWidthTextBox";
			this.m_IslandWidthTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_IslandWidthTextBox.TabIndex = 7;
			this.m_IslandWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnIslandWidthTextBoxKeyDown );
			this.m_IslandWidthTextBox.Leave += new System.EventHandler( this.OnIslandWidthTextBoxLeave );
			//
			// m_IslandWidthLabel
			//
			this.m_IslandWidthLabel.AutoSize = true;
			this.m_IslandWidthLabel.Enabled = false;
			this.m_IslandWidthLabel.Location = new System.Drawing.Point( 6, 87 );
			this.m_IslandWidthLabel.Name = "m_IslandWidthLabel";
			this.m_IslandWidthLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_IslandWidthLabel.TabIndex = 6;
			this.m_IslandWidthLabel.Text = "&Width:";
			//
			// m_IslandFamilyNameComboBox
			//
			this.m_IslandFamilyNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_IslandFamilyNameComboBox.Enabled = false;
			this.m_IslandFamilyNameComboBox.FormattingEnabled = true;
			this.m_IslandFamilyNameComboBox.Location = new System.Drawing.Point( 143, 57 );
			this.m_IslandFamilyNameComboBox.Name = "m_IslandFamilyNameComboBox";
			this.m_IslandFamilyNameComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_IslandFamilyNameComboBox.TabIndex = 5;
			//
			// m_IslandFamilyNameLabel
			//
			this.m_IslandFamilyNameLabel.AutoSize = true;
			this.m_IslandFamilyNameLabel.Enabled = false;
			this.m_IslandFamilyNameLabel.Location = new System.Drawing.Point( 6, 60 );
			this.m_IslandFamilyNameLabel.Name = "m_IslandFamilyNameLabel";
			this.m_IslandFamilyNameLabel.Size = new System.Drawing.Size( 38, 13 );
			this.m_IslandFamilyNameLabel.TabIndex = 4;
			this.m_IslandFamilyNameLabel.Text = "&Name:";
			//
			// m_IslandFamilyComboBox
			//
			this.m_IslandFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_IslandFamilyComboBox.Enabled = false;
			this.m_IslandFamilyComboBox.FormattingEnabled = true;
			this.m_IslandFamilyComboBox.Location = new System.Drawing.Point( 143, 30 );
			this.m_IslandFamilyComboBox.Name = "m_IslandFamilyComboBox";
			this.m_IslandFamilyComboBox.Size = new System.Drawing.Size( 219, 21 );
			this.m_IslandFamilyComboBox.TabIndex = 2;
			this.m_IslandFamilyComboBox.SelectedIndexChanged += new System.EventHandler( this.OnIslandFamilyComboBoxSelectedIndexChanged );
			//
			// m_IslandFamilyLabel
			//
			this.m_IslandFamilyLabel.AutoSize = true;
			this.m_IslandFamilyLabel.Enabled = false;
			this.m_IslandFamilyLabel.Location = new System.Drawing.Point( 6, 33 );
			this.m_IslandFamilyLabel.Name = "m_IslandFamilyLabel";
			this.m_IslandFamilyLabel.Size = new System.Drawing.Size( 39, 13 );
			this.m_IslandFamilyLabel.TabIndex = 1;
			this.m_IslandFamilyLabel.Text = "&Family:";
			//
			// m_ParkingNumberOfSpacesTextBox
			//
			this.m_ParkingNumberOfSpacesTextBox.Enabled = false;
			this.m_ParkingNumberOfSpacesTextBox.Location = new System.Drawing.Point( 171, 361 );
			this.m_ParkingNumberOfSpacesTextBox.Name = "m_ParkingNumberOfSpacesTextBox";
			this.m_ParkingNumberOfSpacesTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_ParkingNumberOfSpacesTextBox.TabIndex = 6;
			//
			// m_ParkingNumberOfSpacesLabel
			//
			this.m_ParkingNumberOfSpacesLabel.AutoSize = true;
			this.m_ParkingNumberOfSpacesLabel.Enabled = false;
			this.m_ParkingNumberOfSpacesLabel.Location = new System.Drawing.Point( 32, 364 );
			this.m_ParkingNumberOfSpacesLabel.Name = "m_ParkingNumberOfSpacesLabel";
			this.m_ParkingNumberOfSpacesLabel.Size = new System.Drawing.Size( 98, 13 );
			this.m_ParkingNumberOfSpacesLabel.TabIndex = 5;
			this.m_ParkingNumberOfSpacesLabel.Text = "Nu&mber of Spaces:";
			//
			// m_ParkingByNumberRadioButton
			//
			this.m_ParkingByNumberRadioButton.AutoSize = true;
			this.m_ParkingByNumberRadioButton.Location = new System.Drawing.Point( 12, 340 );
			this.m_ParkingByNumberRadioButton.Name = "m_ParkingByNumberRadioButton";
			this.m_ParkingByNumberRadioButton.Size = new System.Drawing.Size( 77, 17 );
			this.m_ParkingByNumberRadioButton.TabIndex = 4;
			this.m_ParkingByNumberRadioButton.Text = "By N&umber";
			this.m_ParkingByNumberRadioButton.UseVisualStyleBackColor = true;
			this.m_ParkingByNumberRadioButton.CheckedChanged += new System.EventHandler( this.OnParkingOptimizeByNumberOptionChecked );
			//
			// m_OptimizePanel
			//
			this.m_OptimizePanel.Controls.Add( this.m_ParkingChainRadioButton );
			this.m_OptimizePanel.Controls.Add( this.m_ParkingSegmentRadioButton );
			this.m_OptimizePanel.Location = new System.Drawing.Point( 32, 310 );
			this.m_OptimizePanel.Name = "m_OptimizePanel";
			this.m_OptimizePanel.Size = new System.Drawing.Size( 283, 24 );
			this.m_OptimizePanel.TabIndex = 3;
			//
			// m_ParkingChainRadioButton
			//
			this.m_ParkingChainRadioButton.AutoSize = true;
			this.m_ParkingChainRadioButton.Enabled = false;
			this.m_ParkingChainRadioButton.Location = new System.Drawing.Point( 139, 3 );
			this.m_ParkingChainRadioButton.Name = "m_ParkingChainRadioButton";
			this.m_ParkingChainRadioButton.Size = new System.Drawing.Size( 52, 17 );
			this.m_ParkingChainRadioButton.TabIndex = 1;
			this.m_ParkingChainRadioButton.Text = "&Chain";
			this.m_ParkingChainRadioButton.UseVisualStyleBackColor = true;
			//
			// m_ParkingSegmentRadioButton
			//
			this.m_ParkingSegmentRadioButton.AutoSize = true;
			this.m_ParkingSegmentRadioButton.Checked = true;
			this.m_ParkingSegmentRadioButton.Enabled = false;
			this.m_ParkingSegmentRadioButton.Location = new System.Drawing.Point( 0, 3 );
			this.m_ParkingSegmentRadioButton.Name = "m_ParkingSegmentRadioButton";
			this.m_ParkingSegmentRadioButton.Size = new System.Drawing.Size( 67, 17 );
			this.m_ParkingSegmentRadioButton.TabIndex = 0;
			this.m_ParkingSegmentRadioButton.TabStop = true;
			this.m_ParkingSegmentRadioButton.Text = "&Segment";
			this.m_ParkingSegmentRadioButton.UseVisualStyleBackColor = true;
			//
			// m_ParkingOptimizeRadioButton
			//
			this.m_ParkingOptimizeRadioButton.AutoSize = true;
			this.m_ParkingOptimizeRadioButton.Checked = true;
			this.m_ParkingOptimizeRadioButton.Location = new System.Drawing.Point( 12, 287 );
			this.m_ParkingOptimizeRadioButton.Name = "m_ParkingOptimizeRadioButton";
			this.m_ParkingOptimizeRadioButton.Size = new System.Drawing.Size( 65, 17 );
			this.m_ParkingOptimizeRadioButton.TabIndex = 2;
			this.m_ParkingOptimizeRadioButton.TabStop = true;
			this.m_ParkingOptimizeRadioButton.Text = "&Optimize";
			this.m_ParkingOptimizeRadioButton.UseVisualStyleBackColor = true;
			this.m_ParkingOptimizeRadioButton.CheckedChanged += new System.EventHandler( this.OnParkingOptimizeByNumberOptionChecked );
			//
			// m_ExistingElementCheckBox
			//
			this.m_ExistingElementCheckBox.AutoSize = true;
			this.m_ExistingElementCheckBox.Location = new System.Drawing.Point( 12, 387 );
			this.m_ExistingElementCheckBox.Name = "m_ExistingElementCheckBox";
			this.m_ExistingElementCheckBox.Size = new System.Drawing.Size( 103, 17 );
			this.m_ExistingElementCheckBox.TabIndex = 7;
			this.m_ExistingElementCheckBox.Text = "&Existing Element";
			this.m_ExistingElementCheckBox.UseVisualStyleBackColor = true;
			this.m_ExistingElementCheckBox.CheckedChanged += new System.EventHandler( this.OnExistingElementCheckBoxChecked );
			//
			// m_MoveablePanel
			//
			this.m_MoveablePanel.Controls.Add( this.m_StartingDistanceLabel );
			this.m_MoveablePanel.Controls.Add( this.m_StartingDistanceTextBox );
			this.m_MoveablePanel.Controls.Add( this.m_DeleteExistingCheckBox );
			this.m_MoveablePanel.Controls.Add( this.m_InsertButton );
			this.m_MoveablePanel.Controls.Add( this.m_CancelButton );
			this.m_MoveablePanel.Location = new System.Drawing.Point( 12, 410 );
			this.m_MoveablePanel.Name = "m_MoveablePanel";
			this.m_MoveablePanel.Size = new System.Drawing.Size( 420, 72 );
			this.m_MoveablePanel.TabIndex = 8;
			//
			// m_StartingDistanceLabel
			//
			this.m_StartingDistanceLabel.AutoSize = true;
			this.m_StartingDistanceLabel.Enabled = false;
			this.m_StartingDistanceLabel.Location = new System.Drawing.Point( 20, 26 );
			this.m_StartingDistanceLabel.Name = "m_StartingDistanceLabel";
			this.m_StartingDistanceLabel.Size = new System.Drawing.Size( 91, 13 );
			this.m_StartingDistanceLabel.TabIndex = 1;
			this.m_StartingDistanceLabel.Text = "Starting Distance:";
			//
			// m_StartingDistanceTextBox
			//
			this.m_StartingDistanceTextBox.Enabled = false;
			this.m_StartingDistanceTextBox.Location = new System.Drawing.Point( 159, 23 );
			this.m_StartingDistanceTextBox.Name = "m_StartingDistanceTextBox";
			this.m_StartingDistanceTextBox.Size = new System.Drawing.Size( 100, 20 );
			this.m_StartingDistanceTextBox.TabIndex = 2;
			this.m_StartingDistanceTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.OnStartingDistanceTextBoxKeyDown );
			this.m_StartingDistanceTextBox.Leave += new System.EventHandler( this.OnStartingDistanceTextBoxLeave );
			//
			// m_DeleteExistingCheckBox
			//
			this.m_DeleteExistingCheckBox.AutoSize = true;
			this.m_DeleteExistingCheckBox.Enabled = false;
			this.m_DeleteExistingCheckBox.Location = new System.Drawing.Point( 20, 0 );
			this.m_DeleteExistingCheckBox.Name = "m_DeleteExistingCheckBox";
			this.m_DeleteExistingCheckBox.Size = new System.Drawing.Size( 137, 17 );
			this.m_DeleteExistingCheckBox.TabIndex = 0;
			this.m_DeleteExistingCheckBox.Text = "Delete E&xisting Element";
			this.m_DeleteExistingCheckBox.UseVisualStyleBackColor = true;
			//
			// m_InsertButton
			//
			this.m_InsertButton.Location = new System.Drawing.Point( 264, 49 );
			this.m_InsertButton.Name = "m_InsertButton";
			this.m_InsertButton.Size = new System.Drawing.Size( 75, 23 );
			this.m_InsertButton.TabIndex = 3;
			this.m_InsertButton.Text = "&Insert";
			this.m_InsertButton.UseVisualStyleBackColor = true;
			this.m_InsertButton.Click += new System.EventHandler( this.OnInsertButtonClick );
			//
			// m_CancelButton
			//
			this.m_CancelButton.Location = new System.Drawing.Point( 345, 49 );
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size( 75, 23 );
			this.m_CancelButton.TabIndex = 4;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler( this.OnCancelButtonClick );
			//
			// m_ToposurfacePickerPanel
			//
			this.m_ToposurfacePickerPanel.Controls.Add( this.m_SurfaceList );
			this.m_ToposurfacePickerPanel.Controls.Add( this.m_SelectedSurfaceLabel );
			this.m_ToposurfacePickerPanel.Controls.Add( this.m_ToposurfaceCheckBox );
			this.m_ToposurfacePickerPanel.Location = new System.Drawing.Point( 12, 237 );
			this.m_ToposurfacePickerPanel.Name = "m_ToposurfacePickerPanel";
			this.m_ToposurfacePickerPanel.Size = new System.Drawing.Size( 420, 44 );
			this.m_ToposurfacePickerPanel.TabIndex = 1;
			//
			// m_SurfaceList
			//
			this.m_SurfaceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_SurfaceList.Enabled = false;
			this.m_SurfaceList.FormattingEnabled = true;
			this.m_SurfaceList.Location = new System.Drawing.Point( 107, 23 );
			this.m_SurfaceList.Name = "m_SurfaceList";
			this.m_SurfaceList.Size = new System.Drawing.Size( 219, 21 );
			this.m_SurfaceList.TabIndex = 2;
			//
			// m_SelectedSurfaceLabel
			//
			this.m_SelectedSurfaceLabel.AutoSize = true;
			this.m_SelectedSurfaceLabel.Enabled = false;
			this.m_SelectedSurfaceLabel.Location = new System.Drawing.Point( 0, 26 );
			this.m_SelectedSurfaceLabel.Name = "m_SelectedSurfaceLabel";
			this.m_SelectedSurfaceLabel.Size = new System.Drawing.Size( 44, 13 );
			this.m_SelectedSurfaceLabel.TabIndex = 1;
			this.m_SelectedSurfaceLabel.Text = "Surface";
			//
			// m_ToposurfaceCheckBox
			//
			this.m_ToposurfaceCheckBox.AutoSize = true;
			this.m_ToposurfaceCheckBox.Location = new System.Drawing.Point( 0, 0 );
			this.m_ToposurfaceCheckBox.Name = "m_ToposurfaceCheckBox";
			this.m_ToposurfaceCheckBox.Size = new System.Drawing.Size( 110, 17 );
			this.m_ToposurfaceCheckBox.TabIndex = 0;
			this.m_ToposurfaceCheckBox.Text = "Pick Toposurface";
			this.m_ToposurfaceCheckBox.UseVisualStyleBackColor = true;
			this.m_ToposurfaceCheckBox.CheckedChanged += new System.EventHandler( this.OnToposurfaceCheckBoxCheckedChanged );
			//
			// ParkingLotPlacementForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 444, 494 );
			this.Controls.Add( this.m_ToposurfacePickerPanel );
			this.Controls.Add( this.m_MoveablePanel );
			this.Controls.Add( this.m_ExistingElementCheckBox );
			this.Controls.Add( this.m_ParkingNumberOfSpacesTextBox );
			this.Controls.Add( this.m_ParkingNumberOfSpacesLabel );
			this.Controls.Add( this.m_ParkingByNumberRadioButton );
			this.Controls.Add( this.m_OptimizePanel );
			this.Controls.Add( this.m_ParkingOptimizeRadioButton );
			this.Controls.Add( this.m_ParkingLotTabControl );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ParkingLotPlacementForm";
			this.Text = "Parking Lot";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnParkingLotPlacementFormClosing );
			this.m_ParkingSpaceTabPage.ResumeLayout( false );
			this.m_ParkingSpaceTabPage.PerformLayout();
			this.m_ParkingPlacementGroupBox.ResumeLayout( false );
			this.m_ParkingPlacementGroupBox.PerformLayout();
			this.m_ParkingLotTabControl.ResumeLayout( false );
			this.m_ADASpaceTabPage.ResumeLayout( false );
			this.m_ADASpaceTabPage.PerformLayout();
			this.m_BumperTabPage.ResumeLayout( false );
			this.m_BumperTabPage.PerformLayout();
			this.m_IslandTabPage.ResumeLayout( false );
			this.m_IslandTabPage.PerformLayout();
			this.m_OptimizePanel.ResumeLayout( false );
			this.m_OptimizePanel.PerformLayout();
			this.m_MoveablePanel.ResumeLayout( false );
			this.m_MoveablePanel.PerformLayout();
			this.m_ToposurfacePickerPanel.ResumeLayout( false );
			this.m_ToposurfacePickerPanel.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
			this.AcceptButton = this.m_InsertButton;
			this.CancelButton = this.m_CancelButton;
		}

		#endregion
	}
}
