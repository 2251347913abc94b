/*
 * Runs a Revit dialog that imports a chosen drawing file into a new family file (which must end in
 * .rfa), and shows an interactive 3D preview of that drawing first. The constructor fills the
 * controls from an ImportDWGData object and restores the last-used options from the application
 * settings, then installs the form as an application-wide key filter that steers the preview
 * sketch. Loading a drawing path asks the viewer to build the preview and swaps in its current
 * sketch. Apply and OK both check the file names, copy every option into the import data and run
 * the import, and OK also saves the options. OK and Close then take the dialog result from
 * CompleteTransaction on the import data before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DraviLix;
using static DraviLix.EPShared;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace DraviLix
{
	/// <summary>
	/// Implements IMessageFilter so that arrow, page, WASD, Home, End and Escape keys reach the
	/// preview wherever focus sits in the form.
	/// </summary>
	public class PlantDWGCreatorForm : BaseDialog, IMessageFilter
	{
		/// <summary>
		/// Receives every import option from the controls just before each import, and supplies the
		/// lists shown in the combo boxes.
		/// </summary>
		private ImportDWGData      m_ImportData;
		private PlantDWGViewer     m_Viewer;
		/// <summary>
		/// Replaced each time a drawing loads, so paint and key handling always use the viewer's
		/// latest sketch. It may be null, or have no Data3D, before any preview exists.
		/// </summary>
		private Sketch3D           m_CurrentSketch;

		/// <summary>
		/// Win32 message id for a key press, which is the only message the filter acts on.
		/// </summary>
		private const int WM_KEYDOWN = 0x100;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox m_PreviewPictureBox;
		private System.Windows.Forms.GroupBox m_PreviewGroupBox;
		private System.Windows.Forms.ComboBox m_DetailLevelComboBox;
		private System.Windows.Forms.Label m_DetailLevelLabel;
		private System.Windows.Forms.Label m_PreviewLabel;
		private System.Windows.Forms.Button m_OKButton;
		private System.Windows.Forms.Button m_CloseButton;
		private System.Windows.Forms.Label m_ViewDirectionLabel;
		private System.Windows.Forms.ComboBox m_ViewDirectionComboBox;
		private System.Windows.Forms.Label m_DrawingFileLabel;
		private System.Windows.Forms.TextBox m_DrawingFileTextBox;
		private System.Windows.Forms.Label m_ImageTypeLabel;
		private System.Windows.Forms.ComboBox m_ImageTypeComboBox;
		private System.Windows.Forms.Label m_AutomaticallyPlaceLabel;
		private System.Windows.Forms.Label m_PlaceLevelLabel;
		private System.Windows.Forms.GroupBox m_ScalingGroupBox;
		private System.Windows.Forms.ComboBox m_UnitsComboBox;
		private System.Windows.Forms.TextBox m_ScaleTextBox;
		private System.Windows.Forms.Label m_ScaleFactorLabel;
		private System.Windows.Forms.Label m_UnitsLabel;
		private System.Windows.Forms.GroupBox m_ColorsGroupBox;
		private System.Windows.Forms.RadioButton m_InvertColorRadioButton;
		private System.Windows.Forms.RadioButton m_PreserveRadioButton;
		private System.Windows.Forms.RadioButton m_BlackWhiteRadioButton;
		private System.Windows.Forms.GroupBox m_PositioningGroupBox;
		private System.Windows.Forms.RadioButton m_Center2CenterRadioButton;
		private System.Windows.Forms.ComboBox m_LevelComboBox;
		private System.Windows.Forms.Label m_LayersLabel;
		private System.Windows.Forms.ComboBox m_LayersComboBox;
		private System.Windows.Forms.RadioButton m_Origin2OriginRadioButton;
		private System.Windows.Forms.TextBox m_FilenameTextBox;
		private System.Windows.Forms.Button m_FilePickerButton;
		private System.Windows.Forms.Label m_FileNameLabel;
		private System.Windows.Forms.Button m_DrawingFileBrowserButton;
		private System.Windows.Forms.Button m_ApplyButton;
		private System.Windows.Forms.Label m_PreviewWarningLabel;

		#region Constructor

		/// <summary>
		/// The controls must exist before their texts are localized, and the import data and viewer
		/// must be set before InitializeControls reads them. The message filter goes in last and is
		/// removed in the FormClosed handler, because the application holds on to it.
		/// </summary>
		public PlantDWGCreatorForm(PlantDWGViewer _Viewer)
		{
			InitializeComponent();

			Text = EPShared.LocalRM.GetString("PlantDWGCreatorDialog");

			m_ImageTypeLabel.Text					  = EPShared.LocalRM.GetString("AMP_ImageTypeDialog");

			m_PreviewLabel.Text						  = EPShared.LocalRM.GetString("PreviewDialog");

			m_ColorsGroupBox.Text					  = EPShared.LocalRM.GetString("LayerLevelColorsDialog");
			m_BlackWhiteRadioButton.Text			  = EPShared.LocalRM.GetString("AMP_BlackAndWhiteDialog");
			m_PreserveRadioButton.Text				  = EPShared.LocalRM.GetString("AMP_PreserveColorsDialog");
			m_InvertColorRadioButton.Text			  = EPShared.LocalRM.GetString("I_AMP_nvertColorsDialog");
			m_LayersLabel.Text						  = EPShared.LocalRM.GetString("AMP_LayersDialog");

			m_PositioningGroupBox.Text				  = EPShared.LocalRM.GetString("PositioningDialog");
			m_AutomaticallyPlaceLabel.Text			  = EPShared.LocalRM.GetString("AutomaticallyPlaceDialog");
			m_Origin2OriginRadioButton.Text			  = EPShared.LocalRM.GetString("O_AMP_riginToOriginDialog");
			m_Center2CenterRadioButton.Text			  = EPShared.LocalRM.GetString("Cen_AMP_terToCenterDialog");
			m_PlaceLevelLabel.Text					  = EPShared.LocalRM.GetString("Plac_AMP_eAtLevelDialog");

			m_ScalingGroupBox.Text					  = EPShared.LocalRM.GetString("ScalingDialog");
			m_UnitsLabel.Text						  = EPShared.LocalRM.GetString("Import_AMP_UnitsDialog");
			m_ScaleFactorLabel.Text					  = EPShared.LocalRM.GetString("AMP_ScaleFactorDialog");

			m_PreviewWarningLabel.Text				  = EPShared.LocalRM.GetString("NotAllObjectsAppearDialog");
			m_PreviewGroupBox.Text					  = EPShared.LocalRM.GetString("PreviewDialog");
			m_DetailLevelLabel.Text					  = EPShared.LocalRM.GetString("AMP_DetailLevelDialog");			
			m_ViewDirectionLabel.Text				  = EPShared.LocalRM.GetString("AMP_ViewDirectionDialog");

			m_FileNameLabel.Text					  = EPShared.LocalRM.GetString("NewFami_AMP_lySymbolDialog");

			m_OKButton.Text							  = EPShared.LocalRM.GetString("AMP_OKDialog");
			m_CloseButton.Text						  = EPShared.LocalRM.GetString("AMP_CloseDialog");
			m_ApplyButton.Text						  = EPShared.LocalRM.GetString("AMP_ApplyDialog");

			EPToolTip.SetToolTip(m_DrawingFileBrowserButton, EPShared.LocalRM.GetString("LoadDrawingToolTip"));
			EPToolTip.SetToolTip(m_FilePickerButton, EPShared.LocalRM.GetString("NewFamilyToolTip"));

			m_ImportData			                  = new ImportDWGData(_Viewer.CurDocument);
			m_Viewer						          = _Viewer;
			m_CurrentSketch                           = _Viewer.CurrentSketch3D;

			InitializeControls();
			Application.AddMessageFilter(this);
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Each list gets its items before any saved setting is applied, and each SelectedIndex = 0
		/// assumes the list from the import data has at least one entry. Saved indexes outside a
		/// list's range are ignored, so the defaults remain.
		/// </summary>
		private void InitializeControls()
		{
			int nValue = 0;
			string strValue = string.Empty;
			// set dialog position
			GetDialogPosition();

			// These items must be added before the image-type index is set below, because that
			// change runs ResetViewDirection, which selects an item in this list. Their order must
			// match Graphics3DData.ViewDirections, since the index is cast to that enum.
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("TopViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("FrontViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("LeftViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("RightViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("BottomViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("BackViewDirection"));
			m_ViewDirectionComboBox.Items.Add(EPShared.LocalRM.GetString("IsoMetricViewDirection"));
			m_ViewDirectionComboBox.SelectedIndex = 0;

			m_DetailLevelComboBox.Items.Add(EPShared.LocalRM.GetString("UndefinedDetailLevel"));
			m_DetailLevelComboBox.Items.Add(EPShared.LocalRM.GetString("CoarseDetailLevel"));
			m_DetailLevelComboBox.Items.Add(EPShared.LocalRM.GetString("MediumDetailLevel"));
			m_DetailLevelComboBox.Items.Add(EPShared.LocalRM.GetString("FineDetailLevel"));
			m_DetailLevelComboBox.SelectedIndex = 0;

			foreach (string sDimensionType in m_ImportData.DimensionTypes)
			{
				m_ImageTypeComboBox.Items.Add(sDimensionType);
			}
			// Raises the image-type change handler. That resets the view direction, and the saved
			// view direction restored near the end of this method then overrides it.
			m_ImageTypeComboBox.SelectedIndex = 0;

			foreach (string sLayer in m_ImportData.VisibleLayersOnlyList)
			{
				m_LayersComboBox.Items.Add(sLayer);
			}
			m_LayersComboBox.SelectedIndex = 0;

			foreach (string sUnits in m_ImportData.Units)
			{
				m_UnitsComboBox.Items.Add(sUnits);
			}
			m_UnitsComboBox.SelectedIndex = 0;

			foreach (Autodesk.Revit.DB.View plantView in m_ImportData.Views)
			{
				m_LevelComboBox.Items.Add(plantView.Name);
			}
			m_LevelComboBox.SelectedIndex = 0;

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorFileSourceName", ref strValue))
			{
				m_DrawingFileTextBox.Text = strValue;
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorImageTypeOption", ref nValue))
			{
				if (nValue >= 0 && nValue < m_ImageTypeComboBox.Items.Count)
				{
					m_ImageTypeComboBox.SelectedIndex = nValue;
				}
			}

			// Codes match SaveSettings: 0 is black and white, 1 is preserve, and any other value
			// selects invert.
			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorLayerColorOption", ref nValue))
			{
				if (nValue == 0)
				{
					m_BlackWhiteRadioButton.Checked = true;
				}
				else if (nValue == 1)
				{
					m_PreserveRadioButton.Checked = true;
				}
				else
				{
					m_InvertColorRadioButton.Checked = true;
				}
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorLayersOption", ref nValue))
			{
				if (nValue >= 0 && nValue < m_LayersComboBox.Items.Count)
				{
					m_LayersComboBox.SelectedIndex = nValue;
				}
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorPositioningOption", ref nValue))
			{
				if (nValue == 0)
				{
					m_Origin2OriginRadioButton.Checked = true;
				}
				else
				{
					m_Center2CenterRadioButton.Checked = true;
				}
			}

			// The level is stored per document path and by view name, not by index, so it survives
			// changes in the order of views. If more than one name matches (ignoring case), the
			// last match is selected.
			if (ApplicationUtility.Settings.eplSetE_GetSetting(m_ImportData.CurDocument.PathName, "PlantDWGCreatorLevelOption", ref strValue))
			{
				for (int nItem = 0; nItem < m_LevelComboBox.Items.Count; nItem++)
				{
					if (String.Compare((string)m_LevelComboBox.Items[nItem], strValue, true) == 0)
					{
						m_LevelComboBox.SelectedIndex = nItem;
					}
				}
			}

			// Choosing the custom-scale entry here enables the scale text box through the units
			// change handler.
			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorUnitsOption", ref nValue))
			{
				if (nValue >= 0 && nValue < m_UnitsComboBox.Items.Count)
				{
					m_UnitsComboBox.SelectedIndex = nValue;
				}
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorScaleValue", ref strValue))
			{
				m_ScaleTextBox.Text = strValue;
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorFileName", ref strValue))
			{
				m_FilenameTextBox.Text = strValue;
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorViewDirectionOption", ref nValue))
			{
				if (nValue >= 0 && nValue < m_ViewDirectionComboBox.Items.Count)
				{
					m_ViewDirectionComboBox.SelectedIndex = nValue;
				}
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantDWGCreatorDetailLevelOption", ref nValue))
			{
				if (nValue >= 0 && nValue < m_DetailLevelComboBox.Items.Count)
				{
					m_DetailLevelComboBox.SelectedIndex = nValue;
				}
			}
		}

		/// <summary>
		/// Writes the same keys, in the same encodings, that InitializeControls reads back. It is
		/// called only after a successful import from OK.
		/// </summary>
		private void SaveSettings()
		{
			int nValue = 0;
			string strValue = string.Empty;

			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorFileSourceName", m_DrawingFileTextBox.Text);

			if (m_BlackWhiteRadioButton.Checked)
			{
				nValue = 0;
			}
			else if (m_PreserveRadioButton.Checked)
			{
				nValue = 1;
			}
			else 
			{
				nValue = 2;
			}
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorLayerColorOption", nValue);

			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorImageTypeOption", m_ImageTypeComboBox.SelectedIndex);
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorLayersOption", m_LayersComboBox.SelectedIndex);

			if (m_Origin2OriginRadioButton.Checked)
			{
				nValue = 0;
			}
			else
			{
				nValue = 1;
			}
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorPositioningOption", nValue);
			ApplicationUtility.Settings.eplSetE_SetSetting(m_ImportData.CurDocument.PathName, "PlantDWGCreatorLevelOption", (string)m_LevelComboBox.SelectedItem);

			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorUnitsOption", m_UnitsComboBox.SelectedIndex);
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorScaleValue", m_ScaleTextBox.Text);

			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorFileName", m_FilenameTextBox.Text);

			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorViewDirectionOption", m_ViewDirectionComboBox.SelectedIndex);
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantDWGCreatorDetailLevelOption", m_DetailLevelComboBox.SelectedIndex);
		}
		#endregion
		
		#region Handler Methods
		/// <summary>
		/// Returning true consumes the key so the focused control never sees it. Any other key, or
		/// no loaded sketch, lets the message pass through.
		/// </summary>
		public bool PreFilterMessage(ref Message _Message)
		{
			if (m_CurrentSketch != null && 
				m_CurrentSketch.Data3D != null &&
				_Message.Msg == WM_KEYDOWN)
			{
				// The preview box uses the Cross cursor, so keys steer the preview only while that
				// cursor is showing.
				if (Cursor.Current != Cursors.Cross)
				{
					return false;
				}
				Keys keyData = (Keys)(int)_Message.WParam;
				KeyEventArgs args = new KeyEventArgs(keyData);
				switch (args.KeyCode)
				{
					case Keys.Left:
						m_CurrentSketch.Data3D.RotateY(true);
						break;

					case Keys.Right:
						m_CurrentSketch.Data3D.RotateY(false);
						break;

					case Keys.Up:
						m_CurrentSketch.Data3D.RotateX(true);
						break;

					case Keys.Down:
						m_CurrentSketch.Data3D.RotateX(false);
						break;

					case Keys.PageUp:
						m_CurrentSketch.Data3D.RotateZ(true);
						break;

					case Keys.PageDown:
						m_CurrentSketch.Data3D.RotateZ(false);
						break;

					case Keys.S:
						m_CurrentSketch.MoveY(true);
						break;

					case Keys.W:
						m_CurrentSketch.MoveY(false);
						break;

					case Keys.A:
						m_CurrentSketch.MoveX(true);
						break;

					case Keys.D:
						m_CurrentSketch.MoveX(false);
						break;

					case Keys.Home:
						m_CurrentSketch.Zoom(true);
						break;

					case Keys.End:
						m_CurrentSketch.Zoom(false);
						break;

					// Escape goes through the same cleanup as the Close button rather than simply
					// closing the form.
					case Keys.Escape:
						OnCloseButtonClick(this, EventArgs.Empty);
						break;

					default:
						return false;
				}
				return true;
			}

			return false;
		}

		private void OnPlantDWGCreatorFormClosed(object sender, FormClosedEventArgs e)
		{
			// Need to clean up
			Application.RemoveMessageFilter(this);
		}
		
		/// <summary>
		/// Draws only once a sketch with 3D data exists, so the box stays empty until a drawing
		/// loads.
		/// </summary>
		private void OnPreviewBoxPaint(object sender, PaintEventArgs e)
		{
			if ( m_CurrentSketch != null &&
				 m_CurrentSketch.Data3D != null )
			{
				m_CurrentSketch.Draw (e.Graphics);
			}
		}

		private void OnViewDirectionComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ViewDirectionComboBox.SelectedIndex >= 0 &&
				m_ViewDirectionComboBox.SelectedIndex < m_ViewDirectionComboBox.Items.Count &&
				m_CurrentSketch != null &&
				m_CurrentSketch.Data3D != null)
			{
				// The combo index is used directly as the enum value, which relies on the item
				// order set in InitializeControls.
				m_CurrentSketch.Data3D.SetViewDirection((Graphics3DData.ViewDirections)m_ViewDirectionComboBox.SelectedIndex);
			}
		}

		private void OnDetailLevelComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a change made by the user, with the box focused, is passed on. The code sets
			// this index itself in InitializeControls and after a preview loads, and those changes
			// are not echoed back into the viewer.
			if (!m_DetailLevelComboBox.Focused)
			{
				return;
			}

			m_Viewer.DetailLevel = (ViewDetailLevel)m_DetailLevelComboBox.SelectedIndex;
		}

		/// <summary>
		/// Checks the source first, then the target. It stores each accepted name into the import
		/// data as it goes, and puts focus on the text box at fault. Example: if the target exists,
		/// is not the current document and the user answers No, the import proceeds onto the
		/// existing file without deleting it. Cancel stops the import.
		/// </summary>
		private bool ValidateFileName()
		{
			string filename = m_DrawingFileTextBox.Text;
			if (String.IsNullOrEmpty(filename))
			{
				RevitMessageBox.Show(
					EPShared.LocalRM.GetString("SpecifySourceFileNameMessage"), 
					EPShared.LocalRM.GetString("Error"),
					MessageBoxIcon.Error);
				m_DrawingFileTextBox.Focus();
				return false;
			}

			if (!File.Exists(filename))
			{
				RevitMessageBox.Show(
					EPShared.LocalRM.GetString("SpecifySourceFileNameMessage"), 
					EPShared.LocalRM.GetString("Error"),
					MessageBoxIcon.Error);
				m_DrawingFileTextBox.Focus();
				return false;
			}
			m_ImportData.ImportFileFullName = filename;

			filename = m_FilenameTextBox.Text;
			if (String.IsNullOrEmpty(filename))
			{
				RevitMessageBox.Show(
					EPShared.LocalRM.GetString("SpecifyFileNameMessage"), 
					EPShared.LocalRM.GetString("Error"),
					MessageBoxIcon.Error);
				m_FilenameTextBox.Focus();
				return false;
			}

			FileInfo fi = new FileInfo(filename);
			if (String.Compare(fi.Extension, ".rfa", true) != 0)
			{
				RevitMessageBox.Show(
					EPShared.LocalRM.GetString("NoRFAExtension"), 
					EPShared.LocalRM.GetString("Error"),
					MessageBoxIcon.Error);
				m_FilenameTextBox.Focus();
				return false;
			}

			// Skips the overwrite prompt when the target is the document being edited.
			if (File.Exists(filename) && 
				RevitUtility.CompareFileNames(m_ImportData.CurDocument.PathName, filename) != 0)
			{
				DialogResult dr = RevitMessageBox.Show(
					EPShared.LocalRM.GetString("DestinationOverWrite"), 
					EPShared.LocalRM.GetString("Warning"),
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Warning);
				if (dr == DialogResult.Yes)
				{
					Document dbDoc = null;
					// An open copy of the target is closed without saving before File.Delete, so
					// the delete can succeed.
					bool isOpen = ManagePlants.IsDocumentOpen(m_ImportData.CurDocument.Application, filename, ref dbDoc);
					if (isOpen)
					{
						dbDoc.Close(false);
					}
					File.Delete(filename);
				}
				else if (dr == DialogResult.Cancel)
				{
					return false;
				}
			}
			m_ImportData.SaveAsFileName = filename;

			return true;
		}

		/// <summary>
		/// Maps the checked radio button to an import color mode by matching its localized text
		/// against ColorModes. If no entry matches, index 0 of EnumColorModes is used. ColorModes
		/// and EnumColorModes are read as parallel lists.
		/// </summary>
		private void SetImportColorMode()
		{
			string strColorMode;
			if (m_BlackWhiteRadioButton.Checked)
			{
				strColorMode = m_BlackWhiteRadioButton.Text;
			}
			else if (m_PreserveRadioButton.Checked)
			{
				strColorMode = m_PreserveRadioButton.Text;
			}
			else
			{
				strColorMode = m_InvertColorRadioButton.Text;
			}

			int nIndex = 0;
			for (int i = 0; i < m_ImportData.ColorModes.Count; ++i)
			{
				if (strColorMode == m_ImportData.ColorModes[i])
				{
					nIndex = i;
					break;
				}
			}
			m_ImportData.ImportColorMode = m_ImportData.EnumColorModes[nIndex];
		}

		/// <summary>
		/// Same text-matching scheme as SetImportColorMode, using the Placements and EnumPlacements
		/// lists, with index 0 as the fallback.
		/// </summary>
		private void SetImportPlacement()
		{
			string strPlacement;
			if (m_Center2CenterRadioButton.Checked)
			{
				strPlacement = m_Center2CenterRadioButton.Text;
			}
			else
			{
				strPlacement = m_Origin2OriginRadioButton.Text;
			}

			int nIndex = 0;
			for (int i = 0; i < m_ImportData.Placements.Count; ++i)
			{
				if (strPlacement == m_ImportData.Placements[i])
				{
					nIndex = i;
					break;
				}
			}
			m_ImportData.ImportPlacement = m_ImportData.EnumPlacements[nIndex];
		}

		private void SetImportViewsRelated()
		{
			// View
			string strLevel = m_LevelComboBox.SelectedItem.ToString();
			// If no view name matches, ImportView keeps whatever value it had before.
			foreach (Autodesk.Revit.DB.View curView in m_ImportData.Views)
			{
				if (strLevel == curView.Name)
				{
					m_ImportData.ImportView = curView;
					break;
				}
			}

			// The 2D symbol image type, compared ignoring case, limits the import to the chosen
			// view. Every other type imports into all views.
			if (String.Compare(m_ImageTypeComboBox.SelectedItem.ToString(), EPShared.LocalRM.GetString("TwoDDWGSymbolDimensionType"), true) == 0)
			{
				m_ImportData.ImportThisViewOnly = true;
			}
			else
			{
				m_ImportData.ImportThisViewOnly = false;
			}
		}

		private void SetImportLayers()
		{
			// The layers combo lists the entries of VisibleLayersOnlyList in order, so its index
			// selects the matching enum.
			m_ImportData.ImportVisibleLayersOnlyList = m_ImportData.EnumVisibleLayersOnlyList[m_LayersComboBox.SelectedIndex];
		}

		private void SetImportUnitsAndScaling()
		{
			// The eighth units entry (index 7) means a typed scale. The units change handler uses
			// the same test to enable the scale box, and the two must stay in step. In that case
			// ImportUnit is left untouched, and in the other case ImportCustomScale is.
			bool specifyScale = (m_UnitsComboBox.SelectedIndex == 7);
			if (specifyScale)
			{
				m_ImportData.ImportCustomScale = ValueConversion.Parse(m_ScaleTextBox.Text);
			}
			else
			{
				m_ImportData.ImportUnit = m_ImportData.EnumUnits[m_UnitsComboBox.SelectedIndex];
			}
		}

		/// <summary>
		/// Returns true only when validation passes and Import reports success. A false result or
		/// an exception shows a message box and returns false, and the dialog stays open either
		/// way.
		/// </summary>
		private bool ImportDWGSymbol()
		{
            bool result = false;

			// The selected elements are deleted and committed in a separate transaction before the
			// options are copied, so a repeated Apply replaces the previous import instead of
			// stacking on it.
			if (ValidateFileName())
			{
				// Remove Imported CAD Files Before Making New Ones!!!
				m_Viewer.TransactionContainer.Start(EPShared.LocalRM.GetString("ObtainDrawingImageTransaction"));
				m_Viewer.DeleteSelected();
				m_Viewer.TransactionContainer.Commit();

				SetImportColorMode();
				SetImportPlacement();
				SetImportViewsRelated();
				SetImportLayers();
				SetImportUnitsAndScaling();

				try
				{
					// Import File
					if (!m_ImportData.Import())
					{
						RevitMessageBox.Show(
							EPShared.LocalRM.GetString("CannotImport_String") + 
								Path.GetFileName(m_ImportData.ImportFileFullName) + 
								EPShared.LocalRM.GetString("_InSettingString"), 
							EPShared.LocalRM.GetString("ImportString"), 
							MessageBoxIcon.Warning);
					}
                    else 
                    {
                        result = true;                        
                    }
				}
				catch (Exception exc)
				{
					RevitMessageBox.Show(
						exc.ToString(), 
						EPShared.LocalRM.GetString("ImportFailedString"),
						MessageBoxIcon.Error);
				}
			}
            return result;
		}

		/// <summary>
		/// Settings are saved, and the form closed, only after an import that succeeded. A failed
		/// import leaves the dialog open for correction.
		/// </summary>
		private void OnOKButtonClick(object sender, EventArgs e)
		{
            if (ImportDWGSymbol())
            {
                SaveSettings();
			    DialogResult = m_ImportData.CompleteTransaction();
			    Close();
            }
		}

		/// <summary>
		/// Deletes the selected elements the same way an import does before closing, and then takes
		/// the dialog result from CompleteTransaction.
		/// </summary>
		private void OnCloseButtonClick(object sender, EventArgs e)
		{
			m_Viewer.TransactionContainer.Start(EPShared.LocalRM.GetString("ObtainDrawingImageTransaction"));
			m_Viewer.DeleteSelected();
			m_Viewer.TransactionContainer.Commit();
			DialogResult = m_ImportData.CompleteTransaction();
			Close();
		}

		/// <summary>
		/// An empty path does nothing. If SetupPreview fails, the viewer's current sketch is still
		/// adopted and the box is repainted, so the paint guard decides what appears.
		/// </summary>
		private void LoadFileSourceInformation()
		{
			if (m_DrawingFileTextBox.Text != string.Empty)
			{
				if (m_Viewer.SetupPreview(m_DrawingFileTextBox.Text))
				{
					// Setting this index by code does not reach the viewer, because the detail
					// handler ignores changes made while the box is unfocused.
					m_DetailLevelComboBox.SelectedIndex = (int)m_Viewer.DetailLevel;
					m_CurrentSketch = m_Viewer.CurrentSketch3D;
					// The sketch is sized to the picture box and repaints it whenever its view
					// changes, which is how rotate, move and zoom keys become visible.
					m_CurrentSketch.DisplayBBox = new RectangleF(new PointF(0,0), m_PreviewPictureBox.Size);
					m_CurrentSketch.UpdateViewEvent += new UpdateViewDelegate(
						() => m_PreviewPictureBox.Invalidate()
					);
					// Clearing the index first makes the reset below raise SelectedIndexChanged
					// even when the direction it picks is unchanged, so the new sketch always gets
					// a view direction.
					m_ViewDirectionComboBox.SelectedIndex = -1;
					ResetViewDirection();
				}
				else
				{
					m_CurrentSketch = m_Viewer.CurrentSketch3D;
					m_PreviewPictureBox.Invalidate();
				}
			}
		}

		private void OnFileSourceLeaveFocus(object sender, EventArgs e)
		{
			LoadFileSourceInformation();
		}

		/// <summary>
		/// Return reaches this handler because the designer's PreviewKeyDown marks it as an input
		/// key. Otherwise it would trigger the Apply accept button instead.
		/// </summary>
		private void OnFileSourceTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				LoadFileSourceInformation();
			}
		}

		private void OnBrowserButtonClick(object sender, EventArgs e)
		{
			using (OpenFileDialog fileDlg = new OpenFileDialog())
			{
				fileDlg.Title = EPShared.LocalRM.GetString("ImportDWGTitle");
				fileDlg.Filter = ApplicationUtility.GetString("DWGFilePickerFilter");
				fileDlg.RestoreDirectory = true;

				DialogResult result = fileDlg.ShowDialog();
				if (result != DialogResult.Cancel)
				{
					m_DrawingFileTextBox.Text = fileDlg.FileName;
					// Focus is given to the text box so that leaving it loads the preview through
					// OnFileSourceLeaveFocus.
					m_DrawingFileTextBox.Focus();
				}
			}
		}

		private void OnComboBoxUnitsSelectedIndexChanged(object sender, EventArgs e)
		{
			bool specifyScale = (m_UnitsComboBox.SelectedIndex == 7);
			m_ScaleTextBox.Enabled = specifyScale;
		}

		/// <summary>
		/// The range '.' to '9' admits '.', '/' and the ten digits. Backspace (0x0008) is also
		/// allowed, and every other key is swallowed.
		/// </summary>
		private void OnTextBoxScaleKeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar >= '.' && e.KeyChar <= '9') || e.KeyChar == 0x0008 || e.KeyChar == '/')
			{
				e.Handled = false;
				return;
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Keeps digits and only the first '.', drops everything else and trims spaces. Example:
		/// "1.2.5/3" becomes "1.253". Writing the result back leaves text that this filter would
		/// not change again.
		/// </summary>
		private void OnTextBoxScaleTextChanged(object sender, EventArgs e)
		{
			bool decimalEntered = false;
			char nKeyCode = '0';
			string textBoxscale = m_ScaleTextBox.Text.Trim();
			StringBuilder sb = new StringBuilder();
			for (int nChar = 0; nChar < textBoxscale.Length; nChar++)
			{
				nKeyCode = char.Parse(textBoxscale.Substring(nChar, 1).ToString());
				if (!decimalEntered && nKeyCode == '.')
				{
					sb.Append(nKeyCode);
					decimalEntered = true;
				}
				else if (char.IsDigit(nKeyCode))
				{
					sb.Append(nKeyCode);
				}
			}

			m_ScaleTextBox.Text = sb.ToString();
			return;
		}

		private void OnComboBoxImageTypeSelectedIndexChanged(object sender, EventArgs e)
		{
			ResetViewDirection();
		}

		/// <summary>
		/// The 2D symbol type looks from the top and any other type from the front. The enum values
		/// are used as combo indexes.
		/// </summary>
		private void ResetViewDirection()
		{
			if (String.Compare(m_ImageTypeComboBox.SelectedItem.ToString(), EPShared.LocalRM.GetString("TwoDDWGSymbolDimensionType"), true) == 0)
			{
				m_ViewDirectionComboBox.SelectedIndex = (int)Graphics3DData.ViewDirections.Top;
			}
			else
			{
				m_ViewDirectionComboBox.SelectedIndex = (int)Graphics3DData.ViewDirections.Front;
			}
		}

		/// <summary>
		/// As with the source path, focusing the box means leaving it appends a missing .rfa
		/// extension.
		/// </summary>
		private void OnFilePickerButton(object sender, EventArgs e)
		{
			SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
			saveDlg.FilterIndex = 1;
			saveDlg.RestoreDirectory = true;

			if (saveDlg.ShowDialog() == DialogResult.OK)
			{
				m_FilenameTextBox.Text = saveDlg.FileName;
				m_FilenameTextBox.Focus();
			}
		}
		#endregion

		#region Event Handlers

		private void OnApplyButtonClick(object sender, EventArgs e)
		{
			ImportDWGSymbol();
		}

		private void OnPlantDWGCreatorFormClosing(object sender, FormClosingEventArgs e)
		{
			SetDialogPosition();
		}

		/// <summary>
		/// Appends .rfa only when the name has no extension at all. Example: "pump" becomes
		/// "pump.rfa", while "pump.dwg" is left as is and is then refused by ValidateFileName.
		/// </summary>
		private void AddExtensionToFilename()
		{
			if (!String.IsNullOrEmpty(m_FilenameTextBox.Text))
			{
                FileInfo fi = new FileInfo(m_FilenameTextBox.Text);
				if (fi.Extension == String.Empty)
				{
					m_FilenameTextBox.Text += ".rfa";
				}
			}
		}

		private void OnFilenameTextBoxLeave(object sender, EventArgs e)
		{
			AddExtensionToFilename();
		}

		private void OnFilenameTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				AddExtensionToFilename();
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the text box contents as typed, without the checks ValidateFileName applies.
		/// </summary>
		public string SaveAsFileName
		{
			get
			{
				return m_FilenameTextBox.Text;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Apply is the accept button, so Enter runs an import unless a text box that marks Return
		/// as an input key has focus. The scale box starts disabled with 1.000000 until the
		/// custom-scale units entry is chosen.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_PreviewPictureBox = new System.Windows.Forms.PictureBox();
			this.m_PreviewGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ViewDirectionLabel = new System.Windows.Forms.Label();
			this.m_ViewDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.m_DetailLevelLabel = new System.Windows.Forms.Label();
			this.m_DetailLevelComboBox = new System.Windows.Forms.ComboBox();
			this.m_PreviewLabel = new System.Windows.Forms.Label();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CloseButton = new System.Windows.Forms.Button();
			this.m_DrawingFileLabel = new System.Windows.Forms.Label();
			this.m_DrawingFileTextBox = new System.Windows.Forms.TextBox();
			this.m_ImageTypeLabel = new System.Windows.Forms.Label();
			this.m_ImageTypeComboBox = new System.Windows.Forms.ComboBox();
			this.m_AutomaticallyPlaceLabel = new System.Windows.Forms.Label();
			this.m_PlaceLevelLabel = new System.Windows.Forms.Label();
			this.m_ScalingGroupBox = new System.Windows.Forms.GroupBox();
			this.m_UnitsComboBox = new System.Windows.Forms.ComboBox();
			this.m_ScaleTextBox = new System.Windows.Forms.TextBox();
			this.m_ScaleFactorLabel = new System.Windows.Forms.Label();
			this.m_UnitsLabel = new System.Windows.Forms.Label();
			this.m_ColorsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_InvertColorRadioButton = new System.Windows.Forms.RadioButton();
			this.m_PreserveRadioButton = new System.Windows.Forms.RadioButton();
			this.m_BlackWhiteRadioButton = new System.Windows.Forms.RadioButton();
			this.m_PositioningGroupBox = new System.Windows.Forms.GroupBox();
			this.m_Origin2OriginRadioButton = new System.Windows.Forms.RadioButton();
			this.m_Center2CenterRadioButton = new System.Windows.Forms.RadioButton();
			this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
			this.m_LayersLabel = new System.Windows.Forms.Label();
			this.m_LayersComboBox = new System.Windows.Forms.ComboBox();
			this.m_FilenameTextBox = new System.Windows.Forms.TextBox();
			this.m_FilePickerButton = new System.Windows.Forms.Button();
			this.m_FileNameLabel = new System.Windows.Forms.Label();
			this.m_DrawingFileBrowserButton = new System.Windows.Forms.Button();
			this.m_ApplyButton = new System.Windows.Forms.Button();
			this.m_PreviewWarningLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_PreviewPictureBox)).BeginInit();
			this.m_PreviewGroupBox.SuspendLayout();
			this.m_ScalingGroupBox.SuspendLayout();
			this.m_ColorsGroupBox.SuspendLayout();
			this.m_PositioningGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_PreviewPictureBox
			// 
			this.m_PreviewPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_PreviewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_PreviewPictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
			this.m_PreviewPictureBox.Location = new System.Drawing.Point(12, 57);
			this.m_PreviewPictureBox.Name = "m_PreviewPictureBox";
			this.m_PreviewPictureBox.Size = new System.Drawing.Size(460, 377);
			this.m_PreviewPictureBox.TabIndex = 4;
			this.m_PreviewPictureBox.TabStop = false;
			this.m_PreviewPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPreviewBoxPaint);
			// 
			// m_PreviewGroupBox
			// 
			this.m_PreviewGroupBox.Controls.Add(this.m_ViewDirectionLabel);
			this.m_PreviewGroupBox.Controls.Add(this.m_ViewDirectionComboBox);
			this.m_PreviewGroupBox.Controls.Add(this.m_DetailLevelLabel);
			this.m_PreviewGroupBox.Controls.Add(this.m_DetailLevelComboBox);
			this.m_PreviewGroupBox.Location = new System.Drawing.Point(12, 463);
			this.m_PreviewGroupBox.Name = "m_PreviewGroupBox";
			this.m_PreviewGroupBox.Size = new System.Drawing.Size(460, 68);
			this.m_PreviewGroupBox.TabIndex = 12;
			this.m_PreviewGroupBox.TabStop = false;
			this.m_PreviewGroupBox.Text = "Preview";
			// 
			// m_ViewDirectionLabel
			// 
			this.m_ViewDirectionLabel.AutoSize = true;
			this.m_ViewDirectionLabel.Location = new System.Drawing.Point(233, 16);
			this.m_ViewDirectionLabel.Name = "m_ViewDirectionLabel";
			this.m_ViewDirectionLabel.Size = new System.Drawing.Size(78, 13);
			this.m_ViewDirectionLabel.TabIndex = 2;
			this.m_ViewDirectionLabel.Text = "&View Direction:";
			// 
			// m_ViewDirectionComboBox
			// 
			this.m_ViewDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ViewDirectionComboBox.FormattingEnabled = true;
			this.m_ViewDirectionComboBox.Location = new System.Drawing.Point(233, 33);
			this.m_ViewDirectionComboBox.Name = "m_ViewDirectionComboBox";
			this.m_ViewDirectionComboBox.Size = new System.Drawing.Size(221, 21);
			this.m_ViewDirectionComboBox.TabIndex = 3;
			this.m_ViewDirectionComboBox.SelectedIndexChanged += new System.EventHandler(this.OnViewDirectionComboBoxSelectedIndexChanged);
			// 
			// m_DetailLevelLabel
			// 
			this.m_DetailLevelLabel.AutoSize = true;
			this.m_DetailLevelLabel.Location = new System.Drawing.Point(6, 16);
			this.m_DetailLevelLabel.Name = "m_DetailLevelLabel";
			this.m_DetailLevelLabel.Size = new System.Drawing.Size(66, 13);
			this.m_DetailLevelLabel.TabIndex = 0;
			this.m_DetailLevelLabel.Text = "&Detail Level:";
			// 
			// m_DetailLevelComboBox
			// 
			this.m_DetailLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_DetailLevelComboBox.FormattingEnabled = true;
			this.m_DetailLevelComboBox.Location = new System.Drawing.Point(6, 33);
			this.m_DetailLevelComboBox.Name = "m_DetailLevelComboBox";
			this.m_DetailLevelComboBox.Size = new System.Drawing.Size(221, 21);
			this.m_DetailLevelComboBox.TabIndex = 1;
			this.m_DetailLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDetailLevelComboBoxSelectedIndexChanged);
			// 
			// m_PreviewLabel
			// 
			this.m_PreviewLabel.AutoSize = true;
			this.m_PreviewLabel.Location = new System.Drawing.Point(13, 40);
			this.m_PreviewLabel.Name = "m_PreviewLabel";
			this.m_PreviewLabel.Size = new System.Drawing.Size(48, 13);
			this.m_PreviewLabel.TabIndex = 5;
			this.m_PreviewLabel.Text = "Preview:";
			// 
			// m_OKButton
			// 
			this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OKButton.Location = new System.Drawing.Point(503, 564);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.TabIndex = 16;
			this.m_OKButton.Text = "&OK";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
			// 
			// m_CloseButton
			// 
			this.m_CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CloseButton.Location = new System.Drawing.Point(584, 564);
			this.m_CloseButton.Name = "m_CloseButton";
			this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
			this.m_CloseButton.TabIndex = 17;
			this.m_CloseButton.Text = "&Close";
			this.m_CloseButton.UseVisualStyleBackColor = true;
			this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
			// 
			// m_DrawingFileLabel
			// 
			this.m_DrawingFileLabel.AutoSize = true;
			this.m_DrawingFileLabel.Location = new System.Drawing.Point(12, 15);
			this.m_DrawingFileLabel.Name = "m_DrawingFileLabel";
			this.m_DrawingFileLabel.Size = new System.Drawing.Size(68, 13);
			this.m_DrawingFileLabel.TabIndex = 0;
			this.m_DrawingFileLabel.Text = "&Drawing File:";
			// 
			// m_DrawingFileTextBox
			// 
			this.m_DrawingFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DrawingFileTextBox.Location = new System.Drawing.Point(142, 12);
			this.m_DrawingFileTextBox.Name = "m_DrawingFileTextBox";
			this.m_DrawingFileTextBox.Size = new System.Drawing.Size(300, 20);
			this.m_DrawingFileTextBox.TabIndex = 1;
			this.m_DrawingFileTextBox.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Return) e.IsInputKey = true; };
			this.m_DrawingFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFileSourceTextBoxKeyDown);
			this.m_DrawingFileTextBox.Leave += new System.EventHandler(this.OnFileSourceLeaveFocus);
			// 
			// m_ImageTypeLabel
			// 
			this.m_ImageTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ImageTypeLabel.AutoSize = true;
			this.m_ImageTypeLabel.Location = new System.Drawing.Point(478, 16);
			this.m_ImageTypeLabel.Name = "m_ImageTypeLabel";
			this.m_ImageTypeLabel.Size = new System.Drawing.Size(66, 13);
			this.m_ImageTypeLabel.TabIndex = 3;
			this.m_ImageTypeLabel.Text = "&Image Type:";
			// 
			// m_ImageTypeComboBox
			// 
			this.m_ImageTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ImageTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ImageTypeComboBox.FormattingEnabled = true;
			this.m_ImageTypeComboBox.Location = new System.Drawing.Point(590, 12);
			this.m_ImageTypeComboBox.Name = "m_ImageTypeComboBox";
			this.m_ImageTypeComboBox.Size = new System.Drawing.Size(150, 21);
			this.m_ImageTypeComboBox.TabIndex = 4;
			this.m_ImageTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxImageTypeSelectedIndexChanged);
			// 
			// m_AutomaticallyPlaceLabel
			// 
			this.m_AutomaticallyPlaceLabel.AutoSize = true;
			this.m_AutomaticallyPlaceLabel.Location = new System.Drawing.Point(15, 18);
			this.m_AutomaticallyPlaceLabel.Name = "m_AutomaticallyPlaceLabel";
			this.m_AutomaticallyPlaceLabel.Size = new System.Drawing.Size(98, 13);
			this.m_AutomaticallyPlaceLabel.TabIndex = 0;
			this.m_AutomaticallyPlaceLabel.Text = "Automatically place";
			// 
			// m_PlaceLevelLabel
			// 
			this.m_PlaceLevelLabel.AutoSize = true;
			this.m_PlaceLevelLabel.Location = new System.Drawing.Point(14, 87);
			this.m_PlaceLevelLabel.Name = "m_PlaceLevelLabel";
			this.m_PlaceLevelLabel.Size = new System.Drawing.Size(78, 13);
			this.m_PlaceLevelLabel.TabIndex = 3;
			this.m_PlaceLevelLabel.Text = "Plac&e at Level:";
			// 
			// m_ScalingGroupBox
			// 
			this.m_ScalingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ScalingGroupBox.Controls.Add(this.m_UnitsComboBox);
			this.m_ScalingGroupBox.Controls.Add(this.m_ScaleTextBox);
			this.m_ScalingGroupBox.Controls.Add(this.m_ScaleFactorLabel);
			this.m_ScalingGroupBox.Controls.Add(this.m_UnitsLabel);
			this.m_ScalingGroupBox.Location = new System.Drawing.Point(478, 305);
			this.m_ScalingGroupBox.Name = "m_ScalingGroupBox";
			this.m_ScalingGroupBox.Size = new System.Drawing.Size(262, 74);
			this.m_ScalingGroupBox.TabIndex = 10;
			this.m_ScalingGroupBox.TabStop = false;
			this.m_ScalingGroupBox.Text = "Scaling";
			// 
			// m_UnitsComboBox
			// 
			this.m_UnitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_UnitsComboBox.FormattingEnabled = true;
			this.m_UnitsComboBox.Location = new System.Drawing.Point(135, 18);
			this.m_UnitsComboBox.Name = "m_UnitsComboBox";
			this.m_UnitsComboBox.Size = new System.Drawing.Size(121, 21);
			this.m_UnitsComboBox.TabIndex = 1;
			this.m_UnitsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxUnitsSelectedIndexChanged);
			// 
			// m_ScaleTextBox
			// 
			this.m_ScaleTextBox.Enabled = false;
			this.m_ScaleTextBox.Location = new System.Drawing.Point(134, 45);
			this.m_ScaleTextBox.Name = "m_ScaleTextBox";
			this.m_ScaleTextBox.Size = new System.Drawing.Size(122, 20);
			this.m_ScaleTextBox.TabIndex = 3;
			this.m_ScaleTextBox.Text = "1.000000";
			this.m_ScaleTextBox.TextChanged += new System.EventHandler(this.OnTextBoxScaleTextChanged);
			this.m_ScaleTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxScaleKeyPress);
			// 
			// m_ScaleFactorLabel
			// 
			this.m_ScaleFactorLabel.AutoSize = true;
			this.m_ScaleFactorLabel.Location = new System.Drawing.Point(6, 48);
			this.m_ScaleFactorLabel.Name = "m_ScaleFactorLabel";
			this.m_ScaleFactorLabel.Size = new System.Drawing.Size(70, 13);
			this.m_ScaleFactorLabel.TabIndex = 2;
			this.m_ScaleFactorLabel.Text = "&Scale Factor:";
			// 
			// m_UnitsLabel
			// 
			this.m_UnitsLabel.AutoSize = true;
			this.m_UnitsLabel.Location = new System.Drawing.Point(7, 22);
			this.m_UnitsLabel.Name = "m_UnitsLabel";
			this.m_UnitsLabel.Size = new System.Drawing.Size(66, 13);
			this.m_UnitsLabel.TabIndex = 0;
			this.m_UnitsLabel.Text = "Import &Units:";
			// 
			// m_ColorsGroupBox
			// 
			this.m_ColorsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ColorsGroupBox.Controls.Add(this.m_InvertColorRadioButton);
			this.m_ColorsGroupBox.Controls.Add(this.m_PreserveRadioButton);
			this.m_ColorsGroupBox.Controls.Add(this.m_BlackWhiteRadioButton);
			this.m_ColorsGroupBox.Location = new System.Drawing.Point(478, 57);
			this.m_ColorsGroupBox.Name = "m_ColorsGroupBox";
			this.m_ColorsGroupBox.Size = new System.Drawing.Size(262, 95);
			this.m_ColorsGroupBox.TabIndex = 6;
			this.m_ColorsGroupBox.TabStop = false;
			this.m_ColorsGroupBox.Text = "Layer/Level Colors";
			// 
			// m_InvertColorRadioButton
			// 
			this.m_InvertColorRadioButton.AutoSize = true;
			this.m_InvertColorRadioButton.Checked = true;
			this.m_InvertColorRadioButton.Location = new System.Drawing.Point(14, 66);
			this.m_InvertColorRadioButton.Name = "m_InvertColorRadioButton";
			this.m_InvertColorRadioButton.Size = new System.Drawing.Size(84, 17);
			this.m_InvertColorRadioButton.TabIndex = 2;
			this.m_InvertColorRadioButton.TabStop = true;
			this.m_InvertColorRadioButton.Text = "I&nvert Colors";
			this.m_InvertColorRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_PreserveRadioButton
			// 
			this.m_PreserveRadioButton.AutoSize = true;
			this.m_PreserveRadioButton.Location = new System.Drawing.Point(14, 43);
			this.m_PreserveRadioButton.Name = "m_PreserveRadioButton";
			this.m_PreserveRadioButton.Size = new System.Drawing.Size(99, 17);
			this.m_PreserveRadioButton.TabIndex = 1;
			this.m_PreserveRadioButton.Text = "&Preserve Colors";
			this.m_PreserveRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_BlackWhiteRadioButton
			// 
			this.m_BlackWhiteRadioButton.AutoSize = true;
			this.m_BlackWhiteRadioButton.Location = new System.Drawing.Point(15, 20);
			this.m_BlackWhiteRadioButton.Name = "m_BlackWhiteRadioButton";
			this.m_BlackWhiteRadioButton.Size = new System.Drawing.Size(104, 17);
			this.m_BlackWhiteRadioButton.TabIndex = 0;
			this.m_BlackWhiteRadioButton.Text = "&Black and White";
			this.m_BlackWhiteRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_PositioningGroupBox
			// 
			this.m_PositioningGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PositioningGroupBox.Controls.Add(this.m_Origin2OriginRadioButton);
			this.m_PositioningGroupBox.Controls.Add(this.m_AutomaticallyPlaceLabel);
			this.m_PositioningGroupBox.Controls.Add(this.m_PlaceLevelLabel);
			this.m_PositioningGroupBox.Controls.Add(this.m_Center2CenterRadioButton);
			this.m_PositioningGroupBox.Controls.Add(this.m_LevelComboBox);
			this.m_PositioningGroupBox.Location = new System.Drawing.Point(478, 185);
			this.m_PositioningGroupBox.Name = "m_PositioningGroupBox";
			this.m_PositioningGroupBox.Size = new System.Drawing.Size(262, 114);
			this.m_PositioningGroupBox.TabIndex = 9;
			this.m_PositioningGroupBox.TabStop = false;
			this.m_PositioningGroupBox.Text = "Positioning";
			// 
			// m_Origin2OriginRadioButton
			// 
			this.m_Origin2OriginRadioButton.AutoSize = true;
			this.m_Origin2OriginRadioButton.Checked = true;
			this.m_Origin2OriginRadioButton.Location = new System.Drawing.Point(19, 37);
			this.m_Origin2OriginRadioButton.Name = "m_Origin2OriginRadioButton";
			this.m_Origin2OriginRadioButton.Size = new System.Drawing.Size(94, 17);
			this.m_Origin2OriginRadioButton.TabIndex = 1;
			this.m_Origin2OriginRadioButton.TabStop = true;
			this.m_Origin2OriginRadioButton.Text = "O&rigin-to-Origin";
			this.m_Origin2OriginRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_Center2CenterRadioButton
			// 
			this.m_Center2CenterRadioButton.AutoSize = true;
			this.m_Center2CenterRadioButton.Location = new System.Drawing.Point(19, 60);
			this.m_Center2CenterRadioButton.Name = "m_Center2CenterRadioButton";
			this.m_Center2CenterRadioButton.Size = new System.Drawing.Size(102, 17);
			this.m_Center2CenterRadioButton.TabIndex = 2;
			this.m_Center2CenterRadioButton.Text = "Cen&ter-to-Center";
			this.m_Center2CenterRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_LevelComboBox
			// 
			this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_LevelComboBox.FormattingEnabled = true;
			this.m_LevelComboBox.Location = new System.Drawing.Point(134, 84);
			this.m_LevelComboBox.Name = "m_LevelComboBox";
			this.m_LevelComboBox.Size = new System.Drawing.Size(122, 21);
			this.m_LevelComboBox.TabIndex = 4;
			// 
			// m_LayersLabel
			// 
			this.m_LayersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_LayersLabel.AutoSize = true;
			this.m_LayersLabel.Location = new System.Drawing.Point(482, 162);
			this.m_LayersLabel.Name = "m_LayersLabel";
			this.m_LayersLabel.Size = new System.Drawing.Size(41, 13);
			this.m_LayersLabel.TabIndex = 7;
			this.m_LayersLabel.Text = "&Layers:";
			// 
			// m_LayersComboBox
			// 
			this.m_LayersComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_LayersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_LayersComboBox.FormattingEnabled = true;
			this.m_LayersComboBox.Location = new System.Drawing.Point(590, 158);
			this.m_LayersComboBox.Name = "m_LayersComboBox";
			this.m_LayersComboBox.Size = new System.Drawing.Size(150, 21);
			this.m_LayersComboBox.TabIndex = 8;
			// 
			// m_FilenameTextBox
			// 
			this.m_FilenameTextBox.Location = new System.Drawing.Point(142, 537);
			this.m_FilenameTextBox.Name = "m_FilenameTextBox";
			this.m_FilenameTextBox.Size = new System.Drawing.Size(300, 20);
			this.m_FilenameTextBox.TabIndex = 14;
			this.m_FilenameTextBox.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Return) e.IsInputKey = true; };
			this.m_FilenameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFilenameTextBoxKeyDown);
			this.m_FilenameTextBox.Leave += new System.EventHandler(this.OnFilenameTextBoxLeave);
			// 
			// m_FilePickerButton
			// 
			this.m_FilePickerButton.Location = new System.Drawing.Point(448, 537);
			this.m_FilePickerButton.Name = "m_FilePickerButton";
			this.m_FilePickerButton.Size = new System.Drawing.Size(24, 20);
			this.m_FilePickerButton.TabIndex = 15;
			this.m_FilePickerButton.TabStop = false;
			this.m_FilePickerButton.Text = "...";
			this.m_FilePickerButton.UseVisualStyleBackColor = true;
			this.m_FilePickerButton.Click += new System.EventHandler(this.OnFilePickerButton);
			// 
			// m_FileNameLabel
			// 
			this.m_FileNameLabel.AutoSize = true;
			this.m_FileNameLabel.Location = new System.Drawing.Point(12, 540);
			this.m_FileNameLabel.Name = "m_FileNameLabel";
			this.m_FileNameLabel.Size = new System.Drawing.Size(101, 13);
			this.m_FileNameLabel.TabIndex = 13;
			this.m_FileNameLabel.Text = "New Fami&ly Symbol:";
			// 
			// m_DrawingFileBrowserButton
			// 
			this.m_DrawingFileBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_DrawingFileBrowserButton.Location = new System.Drawing.Point(448, 12);
			this.m_DrawingFileBrowserButton.Name = "m_DrawingFileBrowserButton";
			this.m_DrawingFileBrowserButton.Size = new System.Drawing.Size(24, 20);
			this.m_DrawingFileBrowserButton.TabIndex = 2;
			this.m_DrawingFileBrowserButton.TabStop = false;
			this.m_DrawingFileBrowserButton.Text = "...";
			this.m_DrawingFileBrowserButton.UseVisualStyleBackColor = true;
			this.m_DrawingFileBrowserButton.Click += new System.EventHandler(this.OnBrowserButtonClick);
			// 
			// m_ApplyButton
			// 
			this.m_ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ApplyButton.Location = new System.Drawing.Point(665, 564);
			this.m_ApplyButton.Name = "m_ApplyButton";
			this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
			this.m_ApplyButton.TabIndex = 18;
			this.m_ApplyButton.Text = "&Apply";
			this.m_ApplyButton.UseVisualStyleBackColor = true;
			this.m_ApplyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
			// 
			// m_PreviewWarningLabel
			// 
			this.m_PreviewWarningLabel.AutoSize = true;
			this.m_PreviewWarningLabel.Location = new System.Drawing.Point(12, 440);
			this.m_PreviewWarningLabel.Name = "m_PreviewWarningLabel";
			this.m_PreviewWarningLabel.Size = new System.Drawing.Size(208, 13);
			this.m_PreviewWarningLabel.TabIndex = 11;
			this.m_PreviewWarningLabel.Text = "Not all objects may appear on the preview.";
			// 
			// PlantDWGCreatorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_CloseButton;
			this.ClientSize = new System.Drawing.Size(752, 599);
			this.Controls.Add(this.m_PreviewWarningLabel);
			this.Controls.Add(this.m_ApplyButton);
			this.Controls.Add(this.m_DrawingFileBrowserButton);
			this.Controls.Add(this.m_FilenameTextBox);
			this.Controls.Add(this.m_FilePickerButton);
			this.Controls.Add(this.m_FileNameLabel);
			this.Controls.Add(this.m_ScalingGroupBox);
			this.Controls.Add(this.m_ColorsGroupBox);
			this.Controls.Add(this.m_PositioningGroupBox);
			this.Controls.Add(this.m_LayersLabel);
			this.Controls.Add(this.m_LayersComboBox);
			this.Controls.Add(this.m_ImageTypeLabel);
			this.Controls.Add(this.m_ImageTypeComboBox);
			this.Controls.Add(this.m_DrawingFileLabel);
			this.Controls.Add(this.m_DrawingFileTextBox);
			this.Controls.Add(this.m_CloseButton);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_PreviewLabel);
			this.Controls.Add(this.m_PreviewGroupBox);
			this.Controls.Add(this.m_PreviewPictureBox);
			this.MinimumSize = new System.Drawing.Size(700, 626);
			this.Name = "PlantDWGCreatorForm";
			this.Text = "Plant DWG Creator";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnPlantDWGCreatorFormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantDWGCreatorFormClosing);
			((System.ComponentModel.ISupportInitialize)(this.m_PreviewPictureBox)).EndInit();
			this.m_PreviewGroupBox.ResumeLayout(false);
			this.m_PreviewGroupBox.PerformLayout();
			this.m_ScalingGroupBox.ResumeLayout(false);
			this.m_ScalingGroupBox.PerformLayout();
			this.m_ColorsGroupBox.ResumeLayout(false);
			this.m_ColorsGroupBox.PerformLayout();
			this.m_PositioningGroupBox.ResumeLayout(false);
			this.m_PositioningGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			this.AcceptButton = this.m_ApplyButton;
			this.CancelButton = this.m_CloseButton;
		}

		#endregion
	}
}
