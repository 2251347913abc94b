/*
 * Lets the user edit service life, maximum height and maximum width for one plant family type held
 * in a shared list of containers. The constructor stores that list, the unit and format settings
 * and the chosen index. It then fills a three-row parameter list view from that entry, turning
 * stored lengths into display text. Each cell edit raises an event whose handler checks the value
 * and either reformats it in place or clears it with an error message. OK parses every row back
 * into the same container entry and closes with OK, while Cancel closes without writing.
 * FamilySymbolContainer holds a family type plus those three values as strings, each starting as
 * the not-available text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace DraviLix
{
	public class PlantGrowthModify : BaseDialog
	{
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Document units used for every string-to-length parse and every length-to-string format
		/// in this dialog.
		/// </summary>
		private Autodesk.Revit.DB.Units m_Units;
		private const Autodesk.Revit.DB.UnitType m_LengthUnitType = Autodesk.Revit.DB.UnitType.UT_Length;
		private const Autodesk.Revit.DB.UnitType m_SlopeUnitType = Autodesk.Revit.DB.UnitType.UT_Slope;
		private const Autodesk.Revit.DB.UnitType m_AngularUnitType = Autodesk.Revit.DB.UnitType.UT_Angle;
		private Autodesk.Revit.DB.DisplayUnit m_DisplayUnitSystem;
		private Autodesk.Revit.DB.FormatOptions m_FormatOptions;
		/// <summary>
		/// Symbol style passed to every length formatting call, so displayed heights and widths
		/// carry the same unit symbol.
		/// </summary>
		private Autodesk.Revit.DB.UnitSymbolType m_UnitSymbolType;
		/// <summary>
		/// Same list instance the caller passed in; OK writes edits into its entry at m_nTypeIndex,
		/// so the caller sees them without any return value.
		/// </summary>
		private List<FamilySymbolContainer> m_FamilySymbolContainerList;
		private Autodesk.Revit.DB.DecimalSymbol m_DecimalSymbolType;

		private System.Windows.Forms.Button m_ButtonOk;
		private System.Windows.Forms.Button m_ButtonCancel;
		private PlantGrowthListView m_ParameterListView = new PlantGrowthListView();
		private System.Windows.Forms.Label m_TypeLbl;
		/// <summary>
		/// Index into m_FamilySymbolContainerList of the type being edited; it is -1 until the
		/// constructor sets it, and it must be a valid index before InitializeData runs.
		/// </summary>
		private int m_nTypeIndex = -1;
		private System.Windows.Forms.Label m_lblPlantName;	

		public PlantGrowthModify( ref List<FamilySymbolContainer>  _FamilyTypeContainerList, Autodesk.Revit.DB.Units _Units, Autodesk.Revit.DB.DisplayUnit _UnitType, Autodesk.Revit.DB.FormatOptions _FormatOption, Autodesk.Revit.DB.UnitSymbolType _UnitSymbolType, Autodesk.Revit.DB.DecimalSymbol _DecimalSymbolType, int _nTypeIndex)
		{
			// InitializeComponent must run first because InitializeData writes text into the
			// buttons and labels it creates, and the edit handler is hooked only after the rows
			// have been filled.
			InitializeComponent();
			m_FamilySymbolContainerList = _FamilyTypeContainerList;
			m_DisplayUnitSystem = _UnitType;
			m_FormatOptions = _FormatOption;
			m_UnitSymbolType = _UnitSymbolType;
			m_DecimalSymbolType = _DecimalSymbolType;
			m_nTypeIndex = _nTypeIndex;
			m_Units = _Units;
			InitializeData();

			GetDialogPosition();
			m_ParameterListView.OnListViewItemChanged += new ListViewItemChanged( ParameterListViewOnListViewItemChanged );
			this.FormClosing += new FormClosingEventHandler( PlantGrowthModifyFormClosing );
		}

		/// <summary>
		/// Runs on every close path, including Cancel and the window close box, so
		/// SetDialogPosition is called even when no data is written.
		/// </summary>
		void PlantGrowthModifyFormClosing(object sender, FormClosingEventArgs e)
		{
			SetDialogPosition();
		}
		/// <summary>
		/// Called by the list view with the edited row index. The row is identified by comparing
		/// its first cell, ignoring case, with the same resource strings InitializeData used to
		/// build the labels. If the label strings differ on either side, no check runs for that
		/// row.
		/// </summary>
		private void ParameterListViewOnListViewItemChanged( int _nChangedIndex )
		{
			double nValue = 0;
			int nValue1 = 0;
			
			string sParameterName = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
			string sParameterValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;
			
			if( string.Compare( EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"), sParameterName , true) == 0 )  
			{
				try
				{
					// Empty text or the not-available text, in any case, is kept as typed so the
					// user can clear a value.
					if( ( string.Compare( sParameterValue, EPShared.LocalRM.GetString("NotAvailableString"), true) == 0 || sParameterValue == string.Empty ) )
					{
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = sParameterValue;
					}
					else if(RevitGeometry.StrE_GetValidWholeNumber(sParameterValue, ref nValue1 ))
					{
						// The whole number read by the helper replaces the typed text; for
						// example, an entry read as 12 is shown as "12".
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = nValue1.ToString(); 
					}
					else
					{
						RevitMessageBox.Show( EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error );
						// An entry the helper rejects is reported and cleared, and OK later stores
						// a cleared cell as the not-available text.
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;

					}
				}
				catch (Exception )
				{
					RevitMessageBox.Show (EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
					// Reselects and focuses the failed row so the user can retype it straight
					// away.
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if( string.Compare( EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), sParameterName , true) == 0 )  
			{
				try
				{
                    // The length is parsed in the document's length units and then reformatted
                    // with the stored display units and accuracy, so the cell shows the formatted
                    // form rather than the typed text.
                    nValue = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble( sParameterValue, m_Units,  Autodesk.Revit.DB.UnitType.UT_Length,ref nValue);	
                    RevitGeometry.Units_ConvertDoubleToString( nValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sParameterValue, true ); 
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = sParameterValue;
				}
				catch (Exception )
				{
					RevitMessageBox.Show (EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					// An exception from parsing or formatting clears the cell and returns focus to
					// it.
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if( string.Compare( EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), sParameterName , true) == 0 )  
			{
				try
				{
					// Same parse-and-reformat path as maximum height, applied to maximum width.
					nValue = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(sParameterValue, m_Units,  Autodesk.Revit.DB.UnitType.UT_Length,ref nValue);	
					RevitGeometry.Units_ConvertDoubleToString( nValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sParameterValue, true ); 
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = sParameterValue;
				}
				catch (Exception )
				{
					RevitMessageBox.Show (EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
        }

		/// <summary>
		/// Builds the two-column view and one row per editable value. Each Items.Add call uses the
		/// label as both key and text, and the added subitem holds the value. So SubItems[0] is the
		/// label and SubItems[1] the value that the edit and OK handlers read.
		/// </summary>
		private void InitializeData() 
		{
			m_ButtonOk.Text =	EPShared.LocalRM.GetString( "AMP_OKDialog");
			m_ButtonCancel.Text =	EPShared.LocalRM.GetString( "AMP_CancelDialog" );

			m_ParameterListView.View = System.Windows.Forms.View.Details;
			m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Parameter" ) );
			m_ParameterListView.Columns.Add( EPShared.LocalRM.GetString( "Value" ) );
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_ParameterListView});
			// Two 215-pixel columns span 430 of the form's 452-pixel client width.
			m_ParameterListView.Columns[0].Width = 215;
			m_ParameterListView.Columns[1].Width = 215;
			ListViewItem lvItem = null;
			string sValue = string.Empty;

			this.Text = EPShared.LocalRM.GetString( "ModifyDialog" ) + " " + EPShared.LocalRM.GetString( "PlantDialog" );

			// Reads the chosen container's family symbol, so that entry's FamilySymbol must be set
			// before the dialog is built.
			m_TypeLbl.Text = EPShared.LocalRM.GetString(  "FamilyString" ) + " : " + m_FamilySymbolContainerList[ m_nTypeIndex ].FamilySymbol.Family.Name;
			m_lblPlantName.Text = EPShared.LocalRM.GetString( "PlantTypePlantFamilyParameter" ) + " : " + m_FamilySymbolContainerList[ m_nTypeIndex ].FamilySymbol.Name;

			
			//SERVICE LIFE 
			sValue = EPShared.LocalRM.GetString("NotAvailableString");
			lvItem = new ListViewItem();
			lvItem = m_ParameterListView.Items.Add( EPShared.LocalRM.GetString( "GrowthServiceLifePlantFamilyParameter" ), EPShared.LocalRM.GetString( "GrowthServiceLifePlantFamilyParameter" ), string.Empty );

			// Service life is shown as stored unless it equals the not-available text, compared
			// ignoring case, in which case the localized not-available text is shown.
			if( string.Compare( m_FamilySymbolContainerList[ m_nTypeIndex ].ServiceLife, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
			{
				sValue = m_FamilySymbolContainerList[ m_nTypeIndex ].ServiceLife;
			}
			
			lvItem.SubItems.Add( sValue );
			lvItem.SubItems[lvItem.SubItems.Count -1].Text = sValue;
			
			//MAXIMUM HEIGHT
			sValue = EPShared.LocalRM.GetString("NotAvailableString");
			lvItem = new ListViewItem();
			lvItem = m_ParameterListView.Items.Add( EPShared.LocalRM.GetString( "MaximumString" )+ " " +  EPShared.LocalRM.GetString( "PlantHeightPlantFamilyParameter" ), EPShared.LocalRM.GetString( "MaximumString" ) + " " +  EPShared.LocalRM.GetString( "PlantHeightPlantFamilyParameter" ), string.Empty);
			
			if( string.Compare( m_FamilySymbolContainerList[ m_nTypeIndex ].MaxHeight, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
			{
				RevitGeometry.Units_ConvertDoubleToString( (ValueConversion.ToDouble( m_FamilySymbolContainerList[ m_nTypeIndex ].MaxHeight)) ,  m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValue, true );
			}
			
			lvItem.SubItems.Add( sValue );
			lvItem.SubItems[lvItem.SubItems.Count -1].Text = sValue;
			
			
			//MAXIMUM WIDTH
			sValue = EPShared.LocalRM.GetString("NotAvailableString");
			lvItem = new ListViewItem();
			lvItem = m_ParameterListView.Items.Add( EPShared.LocalRM.GetString( "MaximumString" )+ " " +  EPShared.LocalRM.GetString( "PlantWidthPlantFamilyParameter" ), EPShared.LocalRM.GetString( "MaximumString" ) + " " +  EPShared.LocalRM.GetString( "PlantWidthPlantFamilyParameter" ), string.Empty);
			
			// Width follows the same stored-number-to-display-text path as height.
			if( string.Compare( m_FamilySymbolContainerList[ m_nTypeIndex ].MaxWidth, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
			{
				RevitGeometry.Units_ConvertDoubleToString( (ValueConversion.ToDouble( m_FamilySymbolContainerList[ m_nTypeIndex ].MaxWidth)) ,  m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValue, true );
			}
			
			lvItem.SubItems.Add( sValue );
			lvItem.SubItems[lvItem.SubItems.Count -1].Text = sValue;
		}

		/// <summary>
		/// This function is the Mouse Clicked Event handler for the OK button.
		/// everything is Ok, the data in the text fields is valid,
		/// so assign the text of the elements in array to the 
		/// respective variables.
		/// </summary>
		/// <param name="sender">Represents the sender in the OK button clicked event</param>
		/// <param name="e">Represents the event occured in the OK button clicked event</param>
		private void OnButtonOkClicked(object sender, EventArgs e)
		{
			string sName = string.Empty;
			string sValue = string.Empty;
			
			SetDialogPosition();
			
			for( int i = 0; i < m_ParameterListView.Items.Count; i++ )
			{	
				sName = m_ParameterListView.Items[i].SubItems[0].Text;
				sValue = m_ParameterListView.Items[i].SubItems[1].Text;
			
				string sParameterName;
				string sParameterValue;
				string sFormattedValue = string.Empty;		
				double nValue = 1.0;
				// Each row is matched by its label and its value written into the container at
				// m_nTypeIndex; empty, not-available or unparsable text is stored as the
				// not-available text.
				for( int j = 0; j < m_ParameterListView.Items.Count; j++ )
				{
					sParameterName = m_ParameterListView.Items[j].SubItems[0].Text;
					sParameterValue = m_ParameterListView.Items[j].SubItems[1].Text;
					
					if( string.Compare( sParameterName, EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"), true) == 0 )
					{
						nValue = 1.0;
						sFormattedValue = EPShared.LocalRM.GetString("NotAvailableString");
						if( sParameterValue != null && sParameterValue != string.Empty && string.Compare(sParameterValue, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
						{
							// Service life is parsed as a plain whole number of years, without
							// any unit conversion.
							int nYears = 0;
							// Text the helper cannot read as a whole number leaves the
							// not-available text in place.
							if( RevitGeometry.StrE_GetValidWholeNumber( sParameterValue, ref nYears ) )
								sFormattedValue = nYears.ToString();
						}
						
						m_FamilySymbolContainerList[ (int)m_nTypeIndex ].ServiceLife = sFormattedValue;
						
					}
					else if( string.Compare( sParameterName, EPShared.LocalRM.GetString( "MaximumString" ) + " " +  EPShared.LocalRM.GetString( "PlantHeightPlantFamilyParameter" ) , true) == 0 )
					{
						nValue = 1.0;
						sFormattedValue = EPShared.LocalRM.GetString("NotAvailableString");
						if( sParameterValue != null && sParameterValue != string.Empty && string.Compare(sParameterValue, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
						{
							if( RevitGeometry.Units_ConvertStringToDouble( sParameterValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length,ref nValue ) )
								sFormattedValue = ValueConversion.ToString( nValue );
						}
						
						m_FamilySymbolContainerList[ m_nTypeIndex ].MaxHeight = sFormattedValue;
						
					}
					else if( string.Compare( sParameterName, EPShared.LocalRM.GetString("MaximumString") + " " +  EPShared.LocalRM.GetString( "PlantWidthPlantFamilyParameter" ) , true) == 0 )
					{
						nValue = 1.0;
						sFormattedValue = EPShared.LocalRM.GetString("NotAvailableString");
						if( sParameterValue != null && sParameterValue != string.Empty && string.Compare(sParameterValue, EPShared.LocalRM.GetString("NotAvailableString"), true) != 0 )
						{
							if( RevitGeometry.Units_ConvertStringToDouble( sParameterValue, m_Units,  Autodesk.Revit.DB.UnitType.UT_Length,ref nValue) )
								sFormattedValue = ValueConversion.ToString( nValue );
						}
						
						m_FamilySymbolContainerList[ m_nTypeIndex ].MaxWidth = sFormattedValue;
						
					}
				}
			}
			
			// Setting DialogResult on the modal form closes it, and OK is the value callers such
			// as DisplayUI test for success.
			DialogResult = DialogResult.OK;
		}
		private void OnButtonCancelClicked(object sender, EventArgs e)
		{
			// Closes without touching the container list, so any values edited in the rows are
			// dropped.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, while base.Dispose runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_ButtonOk = new System.Windows.Forms.Button();
            this.m_ButtonCancel = new System.Windows.Forms.Button();
            this.m_TypeLbl = new System.Windows.Forms.Label();
            this.m_lblPlantName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_ButtonOk
            // 
            this.m_ButtonOk.Location = new System.Drawing.Point(293, 153);
            this.m_ButtonOk.Name = "m_ButtonOk";
            this.m_ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonOk.TabIndex = 1;
            this.m_ButtonOk.Text = "&OK";
            this.m_ButtonOk.UseVisualStyleBackColor = true;
            this.m_ButtonOk.Click += new System.EventHandler(this.OnButtonOkClicked);
            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.Location = new System.Drawing.Point(374, 153);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonCancel.TabIndex = 2;
            this.m_ButtonCancel.Text = "&Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = true;
            this.m_ButtonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);
            // 
            // m_TypeLbl
            // 
            this.m_TypeLbl.AutoSize = true;
            this.m_TypeLbl.Location = new System.Drawing.Point(9, 9);
            this.m_TypeLbl.Name = "m_TypeLbl";
            this.m_TypeLbl.Size = new System.Drawing.Size(33, 13);
            this.m_TypeLbl.TabIndex = 41;
            this.m_TypeLbl.Text = "LBLT";
            // 
            // m_lblPlantName
            // 
            this.m_lblPlantName.AutoSize = true;
            this.m_lblPlantName.Location = new System.Drawing.Point(9, 32);
            this.m_lblPlantName.Name = "m_lblPlantName";
            this.m_lblPlantName.Size = new System.Drawing.Size(33, 13);
            this.m_lblPlantName.TabIndex = 42;
            this.m_lblPlantName.Text = "LBLB";
            // 
            // PlantGrowthModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 183);
            this.Controls.Add(this.m_lblPlantName);
            this.Controls.Add(this.m_TypeLbl);
            this.Controls.Add(this.m_ButtonCancel);
            this.Controls.Add(this.m_ButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "PlantGrowthModify";
            this.Text = "PlantGrowthModify";
            this.ResumeLayout(false);
            this.PerformLayout();

			this.AcceptButton = m_ButtonOk;
			this.CancelButton = m_ButtonCancel;
		}
		#endregion
	}

	/// <summary>
	/// Holds one family type and its editable plant values as strings; all three start as the
	/// localized not-available text, which the dialog treats as no value.
	/// </summary>
	public class FamilySymbolContainer
	{
		private Autodesk.Revit.DB.FamilySymbol m_FamilySymbol;
		private string m_ServiceLife;
		/// <summary>
		/// Holds numeric text written by the dialog's OK handler, or the not-available text.
		/// </summary>
		private string m_MaxHeight;
		private string m_MaxWidth;

		
		public FamilySymbolContainer()
		{
			m_ServiceLife = EPShared.LocalRM.GetString("NotAvailableString");
			m_MaxHeight = EPShared.LocalRM.GetString("NotAvailableString");
			m_MaxWidth = EPShared.LocalRM.GetString("NotAvailableString");
		}
		public Autodesk.Revit.DB.FamilySymbol FamilySymbol
		{
			get
			{
				return m_FamilySymbol;
			}
			set
			{
				m_FamilySymbol = value;
			}
		}
		
		public string ServiceLife
		{
			get
			{
				return m_ServiceLife;
			}
			set
			{
				m_ServiceLife = value;
			}
		}
		
		public string MaxHeight
		{
			get
			{
				return m_MaxHeight;
			}
			set
			{
				m_MaxHeight = value;
			}
		}
		
		public string MaxWidth
		{
			get
			{
				return m_MaxWidth;
			}
			set
			{
				m_MaxWidth = value;
			}
		}
	}
}
