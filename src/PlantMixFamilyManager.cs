/*
 * Runs a Revit dialog that gathers family types from a source .rfa file into a list view, lets the
 * user add, modify, delete, search for and equalize them, and writes the selected types to a new
 * family file that is then loaded into the current document. The DialogType given to the
 * constructor picks the parameter list, the visible buttons, the messages and the settings keys,
 * so one form serves both plant mix and patio/walk families. Each list view row stands for one
 * FamilyTypeContainer in m_PlantListFamilyTypeList and is keyed and tagged with its type name,
 * which is how selection, modify and delete find their container. Source documents the dialog
 * opens itself and that yield types are tracked in m_OpenDocumentList. They are closed without
 * saving when the source changes, after a successful save and when the form closes, and each time
 * the Revit ini "Recent File List" section is then rewritten from the snapshot taken at load time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

 

using Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
	/// <summary>
	/// Keeps its state as parallel structures: the container list is the data and the list view
	/// only displays it, and the add, modify and equalize paths rebuild rows from the containers
	/// rather than reading cells back from the view.
	/// </summary>
	public class PlantMixFamilyManager : BaseDialog
	{
		/// <summary>
		/// Unit settings of the current document, passed to Units_ConvertDoubleToString whenever a
		/// spacing, thickness or edge width cell is formatted.
		/// </summary>
		private Autodesk.Revit.DB.Units			m_Units;
		/// <summary>
		/// Family documents this dialog opened itself; a document that was already open when a
		/// source was loaded is never added here, so cleanup leaves it open.
		/// </summary>
		private	List<Document>					m_OpenDocumentList = null;
		/// <summary>
		/// Snapshot of the Revit ini "Recent File List" section, taken when a new source is loaded;
		/// ResetRecentFileList writes it back.
		/// </summary>
		private List<KeyValuePair<string,string>>		m_RecenFilesList = null;
		/// <summary>
		/// Path of the last source handed to loading; LoadData compares the text box against it and
		/// does nothing when both name the same file.
		/// </summary>
		private string							m_strSourceFile = string.Empty;
		private	Autodesk.Revit.DB.Document				m_CurDocument = null;
		/// <summary>
		/// Parameter definitions for the dialog kind, set in SetStringValues; their order fixes the
		/// column order, with four identifier parameters left out of the view.
		/// </summary>
		private	List<FamilyParameterTypeWrapper>		m_ParameterList = null;
		/// <summary>
		/// One container per family type in the mix; null until a source is loaded or Add, Search
		/// or Equal creates it, and replaced by a new list on every source change.
		/// </summary>
		private	List<FamilyTypeContainer>				m_PlantListFamilyTypeList = null;
		/// <summary>
		/// Length format options of the current document; their display units and accuracy drive
		/// every formatted length cell.
		/// </summary>
		private	Autodesk.Revit.DB.FormatOptions			m_FormatOptions = null;
		private Autodesk.Revit.DB.DisplayUnit			m_DisplayUnitSystem;
		private Autodesk.Revit.DB.UnitSymbolType		m_UnitSymbolType;
        private DialogType								m_DlgType;
		private	TransactionContainer					m_TransactionContainer;
		private Autodesk.Revit.DB.DecimalSymbol				m_DecimalSymbolType;
		/// <summary>
		/// Index of the column the view was last sorted by, or -1 when no sort is active.
		/// </summary>
		private int								m_nMixtListViewSortColumn = -1;
		
		/// <summary>
		/// Unit data is read first so the formatting helpers can use it later; m_DlgType must be
		/// set before SetStringValues, which builds the columns from it, and SetDefaultValues,
		/// which picks the settings keys by it.
		/// </summary>
		public PlantMixFamilyManager(DialogType _Type, Autodesk.Revit.DB.Document _CurDocument)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			EPToolTip.SetToolTip(m_RFAOpenFileButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
			EPToolTip.SetToolTip(m_DestinationFileChooserBtn, EPShared.LocalRM.GetString("NewFamilyToolTip"));
			
			m_CurDocument = _CurDocument;
			// Transaction wrapper reused when the saved family is loaded into the current
			// document.
			m_TransactionContainer = new TransactionContainer(m_CurDocument);
			m_FormatOptions = m_CurDocument.GetUnits().GetFormatOptions(UnitType.UT_Length);
			m_DisplayUnitSystem = m_CurDocument.DisplayUnitSystem;
			m_Units = m_CurDocument.GetUnits();
			try
			{
				// If reading UnitSymbol throws InvalidOperationException, the catch falls back to
				// no symbol, so formatted lengths are shown without one.
				m_UnitSymbolType = m_FormatOptions.UnitSymbol;
			}
			catch(Autodesk.Revit.Exceptions.InvalidOperationException)
			{
				m_UnitSymbolType = UnitSymbolType.UST_NONE;
			}
			// The decimal symbol is handed to AddModifyMix together with the other unit settings.
			m_DecimalSymbolType = m_CurDocument.GetUnits().DecimalSymbol;
            m_DlgType = _Type;
			SetStringValues();
			SetDefaultValues();
		}

		#region Set String and Default values
		/// <summary>
		/// Sets the caption, group box and button texts from the resource strings and builds one
		/// list view column per visible parameter of the dialog kind; the Search and Equal buttons
		/// are shown only for plant mixes.
		/// </summary>
		private void SetStringValues()
		{
			string strGroupboxText = string.Empty;
            switch (m_DlgType)
            {
                case DialogType.PlantMix:
                    strGroupboxText = EPShared.LocalRM.GetString("PlantMixFamilyDialog") + " " + EPShared.LocalRM.GetString("CollectionDialog");
                    this.Text = EPShared.LocalRM.GetString("PlantMixFamilyDialog") + " " + EPShared.LocalRM.GetString("ManagerDialog");
                    m_ParameterList = ManagePlants.PlantMixParamenterList();
                    m_SearchButton.Visible = true;
                    m_EqualButton.Visible = true;
                    break;
                case DialogType.Patio:
                    strGroupboxText = EPShared.LocalRM.GetString("PathWalkFamilyDialog") + " " + EPShared.LocalRM.GetString("CollectionDialog");
                    this.Text = EPShared.LocalRM.GetString("PathWalkFamilyDialog") + " " + EPShared.LocalRM.GetString("ManagerDialog");
                    m_ParameterList = ManagePlants.PatioWalkParamenterList();
                    m_SearchButton.Visible = false;
                    m_EqualButton.Visible = false;
                    break;
            }
			m_MixListView.View = System.Windows.Forms.View.Details;
			
			//add columns to the listview
			for(int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
			{
                // The RegionName, UniqueID, IxnelixID and AssemblyCode parameters get no column;
                // PopulateFamilyTypeSetList, UpdateList and RefreshListView skip the same four, so
                // each row has as many cells as there are columns.
                if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
                    string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
                    string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 &&
                    string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)
                {
                    m_MixListView.Columns.Add(m_ParameterList[nIndex].ParameterDisplayName);
                }
			}

			m_DynGroupBox.Text = strGroupboxText;
			m_SourceFileLbl.Text = EPShared.LocalRM.GetString("AMP_FileDialog");
			m_DestinationFileLbl.Text = EPShared.LocalRM.GetString("Fi_AMP_leDialog");
			m_SourceGroupBox.Text = EPShared.LocalRM.GetString("SourceDialog");
			m_DestinationGroupBox.Text = EPShared.LocalRM.GetString("DestinationDialog");
			m_SearchButton.Text = EPShared.LocalRM.GetString("AMP_SearchDialog");
			m_AddButton.Text = EPShared.LocalRM.GetString("AMP_AddDialog");
			m_ModifyButton.Text = EPShared.LocalRM.GetString("AMP_ModifyDialog");
			m_DeleteButton.Text = EPShared.LocalRM.GetString("AMP_DeleteDialog");
			m_EqualButton.Text = EPShared.LocalRM.GetString("AMP_EqualDialog");
			m_SaveFamilyButton.Text = EPShared.LocalRM.GetString("Save_AMP_FamilyDialog");
			m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
		}

		/// <summary>
		/// Restores the last source and destination paths saved by SaveSettings, each under a key
		/// that depends on the dialog kind; a path missing from the settings leaves its text box
		/// unchanged. Setting the text does not load the source, since loading happens only on
		/// Leave, Enter or the browse button.
		/// </summary>
		private void SetDefaultValues()
		{
			string strFileName = string.Empty;
			GetDialogPosition();
			
			if(m_DlgType == DialogType.PlantMix)
			{		
				//Get Source FileName
				if(ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixFamilyManagerSourcePath", ref strFileName) == true)
				{
					m_SourceTxtBox.Text = strFileName;
				}
				
				//Get Destination FileName
				if(ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixFamilyManagerDestinationPath", ref strFileName) == true)
				{
					m_DestinationTextBox.Text = strFileName;
				}
			}
			else
			{		
				//Get Source FileName
				if(ApplicationUtility.Settings.eplSetE_GetSetting("PatioWalkFamilyManagerSourcePath", ref strFileName) == true)
				{
					m_SourceTxtBox.Text = strFileName;
				}
				
				//Get Destination FileName
				if(ApplicationUtility.Settings.eplSetE_GetSetting("PatioWalkFamilyManagerDestinationPath", ref strFileName) == true)
				{
					m_DestinationTextBox.Text = strFileName;
				}
			}
		}
		#endregion

		#region Load,open documents and verify source file and get list of family types
		/// <summary>
		/// Takes the snapshot of the ini recent file list before a new family is opened, so the
		/// list can be put back later.
		/// </summary>
		private void FindRecentFileList()
		{
			m_RecenFilesList = Settings.eplSetE_GetSectionValuesAsList("Recent File List",ApplicationUtility.RevitIniFilename);
		}

		/// <summary>
		/// Replaces the ini section with the snapshot: the section is deleted and each saved key
		/// and value written again. With no snapshot, or an empty one, the section is left as it
		/// is; if the delete fails nothing is written.
		/// </summary>
		private void ResetRecentFileList()
		{
			if((m_RecenFilesList == null) ||
				(m_RecenFilesList.Count == 0))
			{
				return;
			}
			
			if(Settings.eplSetE_DeleteSection("Recent File List", ApplicationUtility.RevitIniFilename) == true)
			{
                foreach (KeyValuePair<string, string> kvp in m_RecenFilesList)
                {
					Settings.eplSetE_SetSetting("Recent File List",kvp.Key,kvp.Value,ApplicationUtility.RevitIniFilename);
				}
			}
		}
		
		/// <summary>
		/// Closes every document this dialog opened, discarding changes, then restores the recent
		/// file list.
		/// </summary>
		private void CloseOpenDocuments()
		{
			// close all opened family, don't save changes
			if(m_OpenDocumentList != null)
			{
				if(m_OpenDocumentList.Count > 0)
				{
					// Walking backwards lets RemoveAt run inside the loop without shifting the
					// entries still to be visited.
					for(int nIndex = m_OpenDocumentList.Count-1; nIndex >= 0; nIndex--)
					{
						m_OpenDocumentList[nIndex].Close(false);
                        m_OpenDocumentList.RemoveAt(nIndex);
					}
				}
			}
			
			ResetRecentFileList();
		}

		/// <summary>
		/// Opens or reuses the source family, reads its matching types into new rows and
		/// containers, then undoes the read transaction and normalizes all containers with
		/// CleanMix. A family that yields no types is reported and, if this dialog opened it,
		/// closed again.
		/// </summary>
		private void VerifyFileAndPopulateFamilyTypeSetList(FileInfo _CurrentFile)
		{
			//check if the this file matches the save file pattern
			string strCurrentFile = _CurrentFile.Name.Substring(0,(_CurrentFile.Name.Length - _CurrentFile.Extension.Length));
			// Files whose name, without extension, ends in a dot and four characters that parse as
			// a number are skipped. For "Mix.0003.rfa" the name is "Mix.0003", the last dot is at
			// 3 and the length is 8, so 8 - 1 == 3 + 4 and "0003" parses; nothing is loaded and no
			// message is shown.
			int nLastpos = strCurrentFile.LastIndexOf('.');
			
			if( (nLastpos >= 0) &&
				((strCurrentFile.Length - 1) == (nLastpos + 4)) )
			{	
				//see if the last characters are numbers
				int nVal = -1;

                // A suffix such as "v002" fails TryParse, so that file is loaded normally.
                if (Int32.TryParse(strCurrentFile.Substring(nLastpos + 1), out nVal))
                {
                    //this is a save file, don,t open
                    return;
                }
			}
			
			//Open document as if not found open the file
			Document Doc = null;
			// IsDocumentOpen reports whether Revit already has the file open and hands back that
			// document; bValue stays false only for documents opened here, and those are the only
			// ones tracked or closed by this dialog.
			bool bValue = ManagePlants.IsDocumentOpen(m_CurDocument.Application, _CurrentFile.FullName, ref Doc);
			if(bValue == false)
			{
				Doc = m_CurDocument.Application.OpenDocumentFile(_CurrentFile.FullName);
			}
			
			// The read runs inside a transaction that is ended and rolled back below, so nothing
			// done while reading persists in the source family.
			TransactionContainer trans = new TransactionContainer(Doc);
			trans.Start(EPShared.LocalRM.GetString("GetFamilyTypesTransaction"));
			trans.BeginTransaction();

			List<FamilyTypeContainer> FamilyTypeList = PopulateFamilyTypeSetList(Doc.FamilyManager);
			// PopulateFamilyTypeSetList returns null rather than an empty list when it adds
			// nothing, so this branch covers a family with no matching IxnelixID values; the
			// source box is cleared and focused.
			if(FamilyTypeList == null || FamilyTypeList.Count <= 0)
			{
				// check PlantMix or PatioWalks
                if (m_DlgType == DialogType.PlantMix)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NotValidIXNELIXPlantMixFamilyMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    m_SourceTxtBox.Text = string.Empty;
                    m_SourceTxtBox.Focus();
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NotValidIXNELIXPatioWalkFamilyMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    m_SourceTxtBox.Text = string.Empty;
                    m_SourceTxtBox.Focus();
                }
			}
			
			trans.EndTransaction();
			trans.Rollback();
			// On success a document opened here is tracked, and the new containers are appended
			// after any already held.
			if(FamilyTypeList != null)
			{
				if(m_OpenDocumentList  == null)
				{
					m_OpenDocumentList = new List<Document>();
				}
				if(bValue == false)
				{
					m_OpenDocumentList.Add(Doc);
				}
                foreach (FamilyTypeContainer ftWrapper in FamilyTypeList)
                {
                    m_PlantListFamilyTypeList.Add(ftWrapper);
                }
			}
			else
			{
				//close it only if it was not opened earlier
				if(bValue == false)
				{
					// A document that was already open before loading is left open.
					Doc.Close(false);
				}
			}

			// Runs on success and on failure alike and reorders every container's parameters to
			// the dialog kind's full list.
			CleanMix();
		}
		
		/// <summary>
		/// Adds one list row and one container for each family type whose IXNELIX id matches the
		/// dialog kind. Names already in m_PlantListFamilyTypeList are skipped, compared without
		/// case. Returns null when nothing is added.
		/// </summary>
		private List<FamilyTypeContainer> PopulateFamilyTypeSetList(FamilyManager _FamilyManager)
		{
			List<FamilyTypeContainer> m_FamilyTypeContainerList = null;

			string strCellValue = string.Empty;
			string strFamilyTypeName = string.Empty;
			bool bMatchFound = false;
			// The IxnelixID each type must carry: PatioWalk unless this is a plant mix dialog.
			IxnelixID eTypeToEqual = IxnelixID.PatioWalk;
			if(m_DlgType == DialogType.PlantMix)
			{
				eTypeToEqual = IxnelixID.PlantMix;
			}
			
			// Get the all types list view
			ProgressBarForm cPBF = new ProgressBarForm();
			cPBF.MinValue = 0;
			// The bar's maximum is the total type count, but it advances only for matching types;
			// SetMaxValue fills it at the end either way.
			cPBF.MaxValue = _FamilyManager.Types.Size;
			cPBF.Message = EPShared.LocalRM.GetString("ProgressbarLoadingFamilyMessage");
			cPBF.ShowForm();
			cPBF.Refresh();
			
            foreach (FamilyType type in _FamilyManager.Types)
            {
                // If the family lacks the IxnelixID parameter no type matches and the method
                // returns null.
                FamilyParameter famParameter = _FamilyManager.get_Parameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                if (famParameter != null && type.HasValue(famParameter))
                {
                    // The stored id is compared, without case, against the enum value written with
                    // three digits, so an underlying value of 12 must be stored as "012".
                    if (string.Compare(type.AsString(famParameter), Convert.ToInt32(eTypeToEqual).ToString("000"), true) == 0)
                    {
                        // Types with an empty or blank name are skipped but still advance the
                        // progress bar.
                        strFamilyTypeName = type.Name.Trim();
                        if (strFamilyTypeName != string.Empty)
                        {
                            //check for duplicate link in the border Landcodes list
                            foreach (FamilyTypeContainer m_FamilyTypeContainer in m_PlantListFamilyTypeList)
                            {
                                // bMatchFound stays true only until the else branch below clears
                                // it, so each type starts its duplicate check unset.
                                if (string.Compare(strFamilyTypeName, m_FamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName, true) == 0)
                                {
                                    bMatchFound = true;
                                    break;
                                }
                            }
                            if (!bMatchFound)
                            {
                                ListViewItem item = new ListViewItem();
                                for (int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
                                {
                                    if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
                                        string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
                                        string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 &&
                                        string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)
                                    {
                                        if (m_DlgType == DialogType.PlantMix)
                                        {
                                            //When the parameter is PlantType we get the type name
                                            strCellValue = string.Empty;
                                            // Cells start empty and stay empty when
                                            // FindParamenterValue finds no readable value.
                                            FindParamenterValue(_FamilyManager, type, m_ParameterList[nIndex].ParameterName, ref strCellValue);
                                            // Plant spacing is shown as a formatted length; a
                                            // missing value is treated as 1 before formatting with
                                            // the document's display units and accuracy.
                                            if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                                            {
                                                double dblValue = 1;
                                                if (strCellValue != string.Empty)
                                                {
                                                    dblValue = ValueConversion.ToDouble(strCellValue);
                                                }

                                                strCellValue = string.Empty;
                                                RevitGeometry.Units_ConvertDoubleToString(dblValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strCellValue, true);
                                            }
                                            else if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                                            {
                                                // A missing percentage is displayed as 1.0; the
                                                // container keeps whatever the family holds.
                                                if (strCellValue == null || strCellValue == string.Empty)
                                                {
                                                    strCellValue = "1.0";
                                                }
                                            }
                                            else if (strCellValue == string.Empty && string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
                                            {
                                                strCellValue = strFamilyTypeName;
                                            }
                                            //The first parameter is the same as the item in the list
                                            if (nIndex == 0)
                                            {
                                                item = m_MixListView.Items.Add(strFamilyTypeName, strCellValue, string.Empty);
                                                item.Tag = strFamilyTypeName;
                                            }
                                            else
                                            {
                                                item.SubItems.Add(strCellValue);
                                            }
                                        }
                                        else
                                        {
                                            //When the parameter is PlantType we get the type name
                                            strCellValue = string.Empty;
                                            FindParamenterValue(_FamilyManager, type, m_ParameterList[nIndex].ParameterName, ref strCellValue);
                                            // Thickness and edge width are shown as formatted
                                            // lengths, with 0 used when the value is missing.
                                            if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 ||
                                                string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
                                            {
                                                double dblValue = 0;
                                                if (strCellValue != string.Empty)
                                                {
                                                    dblValue = ValueConversion.ToDouble(strCellValue);
                                                }
                                                strCellValue = string.Empty;
                                                RevitGeometry.Units_ConvertDoubleToString(dblValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strCellValue, true);
                                            }
                                            else if (string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
                                                string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
                                            {
                                                // Edge and mowing strip are integer flags: "1" shows
                                                // the yes string, and "0" or anything else the no
                                                // string.
                                                if (string.Compare(strCellValue, "1", true) == 0)
                                                {
                                                    strCellValue = EPShared.LocalRM.GetString("YesString");
                                                }
                                                else if (string.Compare(strCellValue, "0", true) == 0)
                                                {
                                                    strCellValue = EPShared.LocalRM.GetString("NoString");
                                                }
                                                else
                                                {
                                                    strCellValue = EPShared.LocalRM.GetString("NoString");
                                                }
                                            }
                                            else if (strCellValue == string.Empty && string.Compare(m_ParameterList[nIndex].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
                                            {
                                                strCellValue = strFamilyTypeName;
                                            }

                                            //The first parameter is the same as the item in the list
                                            if (nIndex == 0)
                                            {
                                                item = m_MixListView.Items.Add(strFamilyTypeName, strCellValue, string.Empty);
                                                item.Tag = strFamilyTypeName;
                                            }
                                            else
                                            {
                                                item.SubItems.Add(strCellValue);
                                            }
                                        }
                                    }
                                }
                                //Add family type object to the Arraylist
                                if (m_FamilyTypeContainerList == null)
                                {
                                    m_FamilyTypeContainerList = new List<FamilyTypeContainer>();
                                }
                                if (m_DlgType == DialogType.PlantMix)
                                {
                                    // Each container pairs the type with its parameter set, read
                                    // by the ManagePlants helper that matches the dialog kind.
                                    m_FamilyTypeContainerList.Add(new FamilyTypeContainer(new FamilyTypeWrapper(type), ManagePlants.GetPlantMixFamilyParameterSetForType(type, _FamilyManager)));
                                }
                                else if (m_DlgType == DialogType.Patio)
                                {
                                    m_FamilyTypeContainerList.Add(new FamilyTypeContainer(new FamilyTypeWrapper(type), ManagePlants.GetPatioWalkFamilyParameterSetForType(type, _FamilyManager)));
                                }
                            }
                            else
                            {
                                bMatchFound = false;
                            }
                        }
                        cPBF.UpdateProgressBar(1);
                    }
                }
            }

			// Fills the bar, leaves it visible for 300 ms, then closes it.
			cPBF.SetMaxValue();
			Thread.Sleep(300) ;
			cPBF.Close();
			return m_FamilyTypeContainerList;
		}
		
		/// <summary>
		/// Reads one parameter of a type as a string and returns true when a value was written to
		/// _strValue. Doubles go through ValueConversion.ToString, integers through
		/// Convert.ToString and strings are copied; ElementId or any other storage type, a missing
		/// parameter or a type without a value returns false and leaves _strValue as passed in.
		/// </summary>
		private bool FindParamenterValue(FamilyManager FamilyManager, FamilyType type, string _strParamter, ref string _strValue)
		{
			bool bRet = false;

			FamilyParameter famParameter = FamilyManager.get_Parameter(_strParamter);
			if(famParameter != null)
			{
				if(type.HasValue(famParameter) == true)
				{
					switch(famParameter.StorageType)
					{
						case StorageType.Double:
								// AsDouble and AsInteger return nullable values; a null result
								// leaves the output unchanged.
								if((type.AsDouble(famParameter) as double?) != null)
								{
									bRet = true;
									_strValue = ValueConversion.ToString(type.AsDouble(famParameter).Value);
								}
								break;
						case StorageType.ElementId:
								break;
						case StorageType.Integer:
								if((type.AsInteger(famParameter) as int?) != null)
								{
									bRet = true;
									_strValue = Convert.ToString(type.AsInteger(famParameter));
								}
								break;
						case StorageType.String:
								if(type.AsString(famParameter) != null)
								{
									bRet = true;
									_strValue = type.AsString(famParameter);
								}
								break;
						default:
								break;
					}
				}
			}
			return bRet;
		}
		
		#endregion Load

		#region Controls Event Handling

		/// <summary>
		/// Leaving the source box loads the named family, unless it is the one already loaded.
		/// </summary>
		private void OnSingleFileTextBoxLeaveFocus(object sender, System.EventArgs e)
		{
			LoadData();
		}

		/// <summary>
		/// Enter loads the source at once and the key is marked handled.
		/// </summary>
		private void OnSourceTxtBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Enter )
			{
				e.Handled = true;
				LoadData();
			}
		}

		/// <summary>
		/// Single entry point for loading a source: it adds a missing .rfa extension, and if the
		/// path differs from the last one it closes documents opened for the old source, snapshots
		/// the recent file list, clears the view, sorting and containers, and loads the new file.
		/// For "C:\Fam\Mix" the box becomes "C:\Fam\Mix.rfa" before the comparison.
		/// </summary>
		private void LoadData()
		{											
			if(m_SourceTxtBox.Text != "")
			{
				FileInfo fi = new FileInfo(m_SourceTxtBox.Text);
				if(fi.Extension == string.Empty)
				{
					m_SourceTxtBox.Text = m_SourceTxtBox.Text+".rfa";
				}
			}

			//if the contents of the SourceTxt not modified then don,t do Load/Refresh
			if(RevitUtility.CompareFileNames(m_strSourceFile,m_SourceTxtBox.Text) != 0)
			{
				CloseOpenDocuments();
				FindRecentFileList();
				m_strSourceFile = m_SourceTxtBox.Text;
				m_MixListView.Items.Clear();
				m_nMixtListViewSortColumn = -1;
				m_MixListView.Sorting = System.Windows.Forms.SortOrder.None;
				// A fresh list means types from the previous source, Add or Search are dropped
				// whenever the source changes.
				m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
				if(m_OpenDocumentList != null)
				{
					m_OpenDocumentList.Clear();
				}
				// An empty box or a path that does not exist leaves the view empty without a
				// message.
				if (!string.IsNullOrEmpty(m_strSourceFile))
				{
					FileInfo selectedFile = new FileInfo(m_strSourceFile);
					if (File.Exists(m_strSourceFile))
					{
						// m_strSourceFile has already taken the new path, so leaving the box again
						// with the same text does not repeat this message.
						if (string.Compare(selectedFile.Extension, ".rfa", true) != 0)
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("Source") + " " + EPShared.LocalRM.GetString("NoRFAExtension"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
							return;
						}
						VerifyFileAndPopulateFamilyTypeSetList(selectedFile);
					}
				}
			}													
		}
		#endregion Controls Event Handling

		#region Form Action Event Handling

		/// <summary>
		/// Checks and normalizes the destination path and settles any clash with an existing file;
		/// returns false whenever the save must stop. The path must contain a separator after its
		/// first character and the folder before the last separator must exist; without ".rfa"
		/// anywhere in it, matched with case, the extension is appended.
		/// </summary>
		private bool ValidateFields()
		{
			string DestFile = m_DestinationTextBox.Text;
			// An empty destination stops the save and returns focus to the box.
			if(String.IsNullOrEmpty(DestFile) == true)
			{
				RevitMessageBox.Show(EPShared.LocalRM.GetString("Source") + " " + EPShared.LocalRM.GetString("NoRFAExtension"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
				m_DestinationTextBox.Focus();
				return false;
			}
			else
			{
				string strExtention = string.Empty;
				strExtention = ".rfa";

				//check file name first
				if(DestFile.IndexOf(strExtention) < 0)
				{
					if(DestFile.IndexOf("\\") > 0 || DestFile.IndexOf("/") > 0)
					{
						int nLastPos = -1;
						if(DestFile.IndexOf("\\") > 0)
						{
							nLastPos = DestFile.LastIndexOf("\\");
						}
						else if(DestFile.IndexOf("/") > 0)
						{
							nLastPos = DestFile.LastIndexOf("/");
						}
					
						if(Directory.Exists(DestFile.Substring(0, nLastPos)) == true)
						{
							DestFile = DestFile + strExtention;
						}
						else
						{
							RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
							return false;
						}
					}
					else
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
						return false;
					}
				}
				else if(DestFile.IndexOf("\\") > 0 || DestFile.IndexOf("/") > 0)
				{
					int nLastPos = -1;
					if(DestFile.IndexOf("\\") > 0)
					{
						nLastPos = DestFile.LastIndexOf("\\");
					}
					else if(DestFile.IndexOf("/") > 0)
					{
						nLastPos = DestFile.LastIndexOf("/");
					}
				
					if(Directory.Exists(DestFile.Substring(0, nLastPos)) == false)
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
						return false;
					}
				}
				else
				{
					// A bare file name without any separator is rejected, so relative destinations
					// cannot be used.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
					return false;
				}
			}

			// The normalized path is written back so the save and SaveSettings use it.
			m_DestinationTextBox.Text = DestFile;

			// An existing file that is not the current document asks Yes, No or Cancel: Yes closes
			// it if open and deletes it, No keeps it and still lets the save go on, Cancel stops.
			if(File.Exists(DestFile) == true)
			{
				if(RevitUtility.CompareFileNames(m_CurDocument.PathName, DestFile) != 0)
				{
					DialogResult Result = RevitMessageBox.Show(EPShared.LocalRM.GetString("DestinationOverWrite"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					if(Result == DialogResult.Yes)
					{
						Document doc = null;
						// An open copy is closed without saving before the file is deleted,
						// through the tracked list when this dialog opened it, otherwise directly.
						bool bOpen = ManagePlants.IsDocumentOpen(m_CurDocument.Application, DestFile, ref doc);
						if(bOpen == true)
						{
							bool bClosed = false;
							//try to close the open document from the list
							//if not found close it explicitly 
							if(m_OpenDocumentList != null && m_OpenDocumentList.Count > 0)
							{
								for(int nIndex = m_OpenDocumentList.Count-1; nIndex >= 0; nIndex--)
								{
									if(RevitUtility.CompareFileNames(m_OpenDocumentList[nIndex].PathName, doc.PathName) == 0)
									{
										m_OpenDocumentList[nIndex].Close(false);
                                        m_OpenDocumentList.RemoveAt(nIndex);
										bClosed = true;
										break;
									}
								}
							}
							
							if(bClosed == false)
							{
								doc.Close(false);
							}
						}
						// Deleting happens only after Yes, once any open copy is closed.
						File.Delete(DestFile);
					}
					else if(Result == DialogResult.Cancel)
					{
						return false;
					}
				}
				else
				{
					//If you are trying to save in existing file
					DialogResult Result = RevitMessageBox.Show(EPShared.LocalRM.GetString("DestinationFamilyOverWrite"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
					if(Result == DialogResult.No)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Appends, for each selected row in selection order, the first non-excluded container
		/// whose type name equals the row's tag without case; a row with no such container adds
		/// nothing. Returns false and shows the kind-specific message when no row is selected.
		/// </summary>
		private bool FindSelectedPlantList(ref List<FamilyTypeContainer> _SelectedPlantList)
		{
			int nSelectedCount = -1;
			int nItemIndex = -1;
			int nListIndex = -1;

			nSelectedCount = m_MixListView.SelectedItems.Count;
			if(nSelectedCount >= 1)
			{
				for(nItemIndex = 0 ; nItemIndex < nSelectedCount; nItemIndex++)
				{
					for(nListIndex = 0; nListIndex < m_PlantListFamilyTypeList.Count; nListIndex++)
					{
						if(m_PlantListFamilyTypeList[nListIndex].Status == FamilyParameterWrapperStatus.Excluded)
						{
							continue;
						}
						// The tag holds the type name set when the row was built.
						if(string.Compare((string)m_MixListView.SelectedItems[nItemIndex].Tag, m_PlantListFamilyTypeList[nListIndex].FamilyTypeWrapper.FamilyTypeName, true) == 0)
						{
							_SelectedPlantList.Add(m_PlantListFamilyTypeList[nListIndex]);
							break;
						}
					}
				}
			}
			else
			{
				string message = string.Empty;
				// check PlantMix or PatioWalks
                if (m_DlgType == DialogType.PlantMix)
                {
					message = EPShared.LocalRM.GetString("NoPlantsSelected");
                }
                else
                {
					message = EPShared.LocalRM.GetString("NoPatioWalkSelected");
                }
				
				RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Validates the destination, collects the selected containers, has ManagePlants create the
		/// new family file and, if that succeeds, closes documents opened here and loads the file
		/// into the current document inside m_TransactionContainer. Plant mixes must also pass
		/// CheckPercentage first.
		/// </summary>
		private void SaveFamilyButtonClicked(object sender, System.EventArgs e)
		{
			if(ValidateFields() == false)
			{
				return;
			}
			
			FileInfo fileNameInfo = new FileInfo(RevitUtility.GetFormattedFileName(m_DestinationTextBox.Text, true));
	
			List<FamilyTypeContainer> SelectedPlantList = new List<FamilyTypeContainer>();

			// check PlantMix or PatioWalks
			if(m_DlgType == DialogType.PlantMix)
			{
				//validate percentage first
                if (CheckPercentage() == true)
                {
                    if (FindSelectedPlantList(ref SelectedPlantList) == true)
                    {
                        if (ManagePlants.CreateNewMixFamilyDocument(m_CurDocument, SelectedPlantList, m_DlgType, fileNameInfo.FullName) == true)
                        {
                            // Source documents opened by this dialog are closed before the load.
                            CloseOpenDocuments();

                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantMixFamilyTransaction") + fileNameInfo.Name);

                            // LoadFamily receives the transaction container by reference, started
                            // just above and committed just below.
                            RevitUtility.LoadFamily(m_CurDocument, fileNameInfo.FullName, true, ref m_TransactionContainer);

                            // Commits the load; SaveSettings below runs once selection succeeded,
                            // whether or not the family was created.
                            m_TransactionContainer.Commit();
                        }
                        //Save the results settings
                        SaveSettings();
                    }
                }
                else
                {
                    if (m_PlantListFamilyTypeList == null || m_PlantListFamilyTypeList.Count <= 0)
                    {
						RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsSelected"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
						RevitMessageBox.Show(EPShared.LocalRM.GetString("PercentageError"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
			}
			else
            {
				// Patio families skip the percentage check.
				if(FindSelectedPlantList(ref SelectedPlantList) == true)
				{
					if(ManagePlants.CreateNewMixFamilyDocument(m_CurDocument, SelectedPlantList, m_DlgType, fileNameInfo.FullName) == true)
					{
						CloseOpenDocuments();
			
						m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPatioWalkFamilyTransaction") + fileNameInfo.Name);
						
						RevitUtility.LoadFamily(m_CurDocument, fileNameInfo.FullName, true, ref m_TransactionContainer);

						m_TransactionContainer.Commit();
					}
					//Save the results settings
					SaveSettings();
				}
            }
		}

		/// <summary>
		/// Setting DialogResult closes the modal form, which runs the FormClosing cleanup.
		/// </summary>
		private void CancelButtonClicked(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Shows the plant search form and, on OK, merges its selected types into the mix through
		/// CheckForDuplicates, comparing them against the type names held at this moment.
		/// </summary>
		private void OnSearchButtonClicked(object sender, System.EventArgs e)
		{
			PlantMixSearchForm fm = new PlantMixSearchForm(m_CurDocument);
			fm.ShowDialog();
			if(fm.DialogResult == DialogResult.OK)
			{
				List<string> TypeNames = new List<string>();
                if (m_PlantListFamilyTypeList == null)
                {
                    m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
                }
                for (int nIndex = 0; nIndex < m_PlantListFamilyTypeList.Count; nIndex++)
                {
                    TypeNames.Add(m_PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName);
                }
				CheckForDuplicates(fm.SelectedPlantListFamilyTypeList, TypeNames);
			}
		}
		
		/// <summary>
		/// Adds each search result with a non-empty name to the containers and the view. The first
		/// duplicate name triggers one Yes/No prompt: Yes renames that entry with GetUniqueTypeName
		/// and from then on passes every later entry through GetUniqueTypeName without checking; No
		/// drops that entry and every later duplicate without asking again, while non-duplicates
		/// are still added.
		/// </summary>
		private void CheckForDuplicates(List<FamilyTypeContainer> _PlantListFamilyTypeList, List<string> _TypeNames)
		{
			bool bConfirmed = false;
			bool bAskedOnce = false;
			string strValidPlantList = string.Empty;
			for(int nIndex = 0; nIndex < _PlantListFamilyTypeList.Count; nIndex++)
			{
				if(_PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName != string.Empty)
				{
					if(bConfirmed == true)
					{
						_PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName = ManagePlants.GetUniqueTypeName(_TypeNames, _PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName);
						m_PlantListFamilyTypeList.Add(_PlantListFamilyTypeList[nIndex]);
						// UpdateList in add mode, given the current row and container counts,
						// builds the row for the container just appended at the end.
						UpdateList(m_MixListView.Items.Count, m_PlantListFamilyTypeList.Count, false);
					}
					else if(ManagePlants.IsTypeNameDuplicate(_TypeNames, _PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName) == true)
					{
						if(bAskedOnce == false)
						{
							bAskedOnce = true;
							DialogResult Result = RevitMessageBox.Show(EPShared.LocalRM.GetString("DuplicateTypeAppendMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
							if(Result == DialogResult.Yes)
							{
								bConfirmed = true;
								_PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName = ManagePlants.GetUniqueTypeName(_TypeNames, _PlantListFamilyTypeList[nIndex].FamilyTypeWrapper.FamilyTypeName);
								m_PlantListFamilyTypeList.Add(_PlantListFamilyTypeList[nIndex]);
								UpdateList(m_MixListView.Items.Count, m_PlantListFamilyTypeList.Count, false);
							}
						}
					}
					else
					{
						m_PlantListFamilyTypeList.Add(_PlantListFamilyTypeList[nIndex]);
						UpdateList(m_MixListView.Items.Count, m_PlantListFamilyTypeList.Count, false);
					}
				}
			}
		}

		/// <summary>
		/// Runs on Cancel and any other close: documents opened here are closed unsaved, the recent
		/// file list restored and the window position stored.
		/// </summary>
		private void OnPlantMixFamilyManagerFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			CloseOpenDocuments();
			SetDialogPosition();
		}

		/// <summary>
		/// Stores both paths under the dialog kind's keys, the same ones SetDefaultValues reads.
		/// </summary>
		private void SaveSettings()
		{
			if(m_DlgType == DialogType.PlantMix)
			{
				ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixFamilyManagerSourcePath", m_SourceTxtBox.Text);
				ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixFamilyManagerDestinationPath", m_DestinationTextBox.Text);
            }
			else
			{
				ApplicationUtility.Settings.eplSetE_SetSetting("PatioWalkFamilyManagerSourcePath", m_SourceTxtBox.Text);
				ApplicationUtility.Settings.eplSetE_SetSetting("PatioWalkFamilyManagerDestinationPath", m_DestinationTextBox.Text);
			}
		}

		/// <summary>
		/// Opens AddModifyMix with -1 as the index and the container list by reference; on OK the
		/// new container is taken to be the last one, and UpdateList builds its row.
		/// </summary>
		private void OnAddButtonClicked(object sender, System.EventArgs e)
		{
			FamilyTypeContainer OldfamilyTypeListObject = new FamilyTypeContainer();
			int nSelectedListIndex = -1;

            if (m_PlantListFamilyTypeList == null)
            {
                m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
            }
            using (AddModifyMix dlg = new AddModifyMix(m_ParameterList, ref m_PlantListFamilyTypeList, m_CurDocument.GetUnits(), m_DisplayUnitSystem, m_FormatOptions, m_UnitSymbolType, m_DecimalSymbolType, nSelectedListIndex, m_DlgType))
            {
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.OK)
                {
                    UpdateList(m_MixListView.Items.Count, m_PlantListFamilyTypeList.Count, false);
                }
            }
		}

		/// <summary>
		/// Modify is skipped when the view is empty.
		/// </summary>
		private void OnModifyButtonClicked(object sender, System.EventArgs e)
		{
			if (m_MixListView.Items.Count > 0)
			{
				Modify();
			}
		}

		/// <summary>
		/// Finds the first non-excluded container whose type name is the key of a selected row,
		/// opens AddModifyMix on that container's index and, on OK, rebuilds that one row in place.
		/// Only one selected row is edited even when several are selected. Double-click also lands
		/// here.
		/// </summary>
		private void Modify()
		{
			int nSelectedListIndex = -1;
			int nFamilyTypeContainerListIndex = -1;

			if (m_MixListView.SelectedItems.Count >= 1)
			{
				for (nFamilyTypeContainerListIndex = 0; nFamilyTypeContainerListIndex < m_PlantListFamilyTypeList.Count; nFamilyTypeContainerListIndex++)
				{
					if (m_PlantListFamilyTypeList[nFamilyTypeContainerListIndex].Status == FamilyParameterWrapperStatus.Excluded)
					{
						continue;
					}
					// nSelectedListIndex is the position within SelectedItems, not in the whole
					// view; SelectedIndices maps it back to the row index below.
					nSelectedListIndex = m_MixListView.SelectedItems.IndexOfKey(m_PlantListFamilyTypeList[nFamilyTypeContainerListIndex].FamilyTypeWrapper.FamilyTypeName);
					if (nSelectedListIndex >= 0)
					{
						break;
					}
				}
			}
			else
			{
				string message = string.Empty;

				// check PlantMix or PatioWalks
                if (m_DlgType == DialogType.PlantMix)
                {
					message = EPShared.LocalRM.GetString("NoPlantsSelected");
                }
                else
                {
					message = EPShared.LocalRM.GetString("NoPatioWalkSelected");
                }
				RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			using (AddModifyMix dlg = new AddModifyMix(m_ParameterList, ref m_PlantListFamilyTypeList, m_CurDocument.GetUnits(), m_DisplayUnitSystem, m_FormatOptions, m_UnitSymbolType, m_DecimalSymbolType, nFamilyTypeContainerListIndex, m_DlgType))
			{
				dlg.ShowDialog();
				if (dlg.DialogResult == DialogResult.OK)
				{
					// In modify mode UpdateList removes the row at that index and inserts the
					// rebuilt one at the same place.
					UpdateList(m_MixListView.SelectedIndices[nSelectedListIndex], nFamilyTypeContainerListIndex, true);
				}
			}
		}

		/// <summary>
		/// Removes every selected row together with its container, matching by the row key. The
		/// walk runs backwards over the containers so RemoveAt does not shift entries still to be
		/// checked, and it stops as soon as the selection is empty, since a removed row also leaves
		/// SelectedItems. Excluded containers are matched here as well.
		/// </summary>
		private void OnDeleteButtonClicked(object sender, System.EventArgs e)
		{
			int SelectedListIndex = -1;
			int sListIndex = -1;
			
			if(m_MixListView.SelectedItems.Count >= 1)
			{
				for(sListIndex = m_PlantListFamilyTypeList.Count-1; sListIndex >= 0; sListIndex--)
				{
					SelectedListIndex = m_MixListView.SelectedItems.IndexOfKey(m_PlantListFamilyTypeList[sListIndex].FamilyTypeWrapper.FamilyTypeName);
					if(SelectedListIndex >= 0)
					{
						m_PlantListFamilyTypeList.RemoveAt(sListIndex);
						m_MixListView.SelectedItems[SelectedListIndex].Remove();
						if(m_MixListView.SelectedItems.Count == 0)
						{
							break;
						}
					}
				}
			}
			else
			{
				string message = string.Empty;

				// check PlantMix or PatioWalks
                if (m_DlgType == DialogType.PlantMix)
                {
					message = EPShared.LocalRM.GetString("NoPlantsSelected");
                }
                else
                {
					message = EPShared.LocalRM.GetString("NoPatioWalkSelected");
                }
				RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		#endregion

		

		
		/// <summary>
		/// Rewrites every container's parameter list into the order of the dialog kind's full
		/// parameter list. Parameters the container already has are reused, the first with a
		/// matching name; missing ones get defaults: the type's name for the type name parameter,
		/// "0.0" doubles for spacing, percentage, thickness and edge width, the triangular spacing
		/// method, the no string for edge and mowing strip, and empty strings for the identifier
		/// parameters. Parameters not in the full list are dropped.
		/// </summary>
		private void CleanMix()
		{

			List<FamilyParameterTypeWrapper>	lstMixParametersList = new List<FamilyParameterTypeWrapper>();
			if(m_DlgType == DialogType.PlantMix)
			{
				lstMixParametersList = ManagePlants.PlantMixParamenterList();
			}
			else
			{
				lstMixParametersList = ManagePlants.PatioWalkParamenterList();
			}

			List<FamilyParameterWrapper>	NewParameterSetForType = null;
			FamilyParameterWrapper			famParam = null;
			bool bMatchFound = false;
			
			//each type
			for(int nTypeIndex = 0; nTypeIndex < m_PlantListFamilyTypeList.Count; nTypeIndex++)
			{

				NewParameterSetForType = new List<FamilyParameterWrapper>();
					
				//Find all the elements in plant_mix parameters
				//and add it to the new set
				for(int nMixIndex = 0; nMixIndex < lstMixParametersList.Count; nMixIndex++)
				{
					// The inner search takes the first container parameter whose name matches
					// without case.
					for(int nIndex = 0; nIndex < m_PlantListFamilyTypeList[nTypeIndex].FamilyParameterList.Count; nIndex++)
					{
						//match found. Add it to the new set
						if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, m_PlantListFamilyTypeList[nTypeIndex].FamilyParameterList[nIndex].ParameterName, true) == 0)
						{
							NewParameterSetForType.Add(m_PlantListFamilyTypeList[nTypeIndex].FamilyParameterList[nIndex]);
							bMatchFound = true;
							break;
						}
					}
					//No match found, add a blank parameter
					if(bMatchFound == false)
					{
						if(m_DlgType == DialogType.PlantMix)
						{
							if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, m_PlantListFamilyTypeList[nTypeIndex].FamilyTypeWrapper.FamilyTypeName, StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, "", StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, RevitParameters.PlantMixSpacingMethodTriangular, StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, "0.0", StorageType.Double);
								NewParameterSetForType.Add(famParam);
							}
						}
						else
						{
							if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, m_PlantListFamilyTypeList[nTypeIndex].FamilyTypeWrapper.FamilyTypeName, StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, "", StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, "", StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, RevitParameters.NoString, StorageType.Integer);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.MaterialPathWalkFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, ApplicationUtility.GetString(" "), StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 ||
								string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, "0.0", StorageType.Double);
								NewParameterSetForType.Add(famParam);
							}
						}
					}
					// Reset so the next parameter starts unmatched.
					bMatchFound = false;
				}
				//Check for something left over
				bMatchFound = false;
				// Second pass: a parameter still missing, one with no default branch above, is
				// inserted at its own index in the full list. Because every earlier parameter is
				// present by then, the index keeps the order; for a full list A, B, C where only C
				// and A exist and B has no default, the first pass gives A, C and this pass
				// inserts B at 1 to give A, B, C.
				string strValue = string.Empty;
				StorageType type = StorageType.None;
				for(int nMixIndex = 0; nMixIndex < lstMixParametersList.Count; nMixIndex++)
				{
					for(int nNewIndex = 0; nNewIndex < NewParameterSetForType.Count; nNewIndex++)
					{
						//match found. Add it to the new set
						if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, NewParameterSetForType[nNewIndex].ParameterName, true) == 0)
						{
							bMatchFound = true;
							break;
						}
					}
					//No match found, add a blank parameter
					if(bMatchFound == false)
					{
						// Only PlantSpacingPlantFamilyParameter, a different constant from the
						// PlantMix spacing handled above, gets a "0.0" double; anything else gets
						// an empty string.
						if(string.Compare(lstMixParametersList[nMixIndex].ParameterName, RevitParameters.PlantSpacingPlantFamilyParameter, true) == 0)
						{
							type = StorageType.Double;
							strValue = "0.0";
						}
						else
						{
							type = StorageType.String;
							strValue = "";
						}
						famParam = new FamilyParameterWrapper(lstMixParametersList[nMixIndex].ParameterDisplayName, lstMixParametersList[nMixIndex].ParameterName, strValue, type);
						NewParameterSetForType.Insert(nMixIndex, famParam);
					}
					bMatchFound = false;
				}

				// After both passes the list holds one entry per parameter of the full list, in
				// its order.
				m_PlantListFamilyTypeList[nTypeIndex].FamilyParameterList = NewParameterSetForType;
			}
		}


		/// <summary>
		/// Builds the list view row for one container. In add mode the row is appended for the last
		/// container; in modify mode the row at _nSelectedListIndex is removed and the new one
		/// inserted there. For plant mixes, add mode also normalizes the container's parameters to
		/// the plant mix list as CleanMix does, with any leftover filled as an empty string; patio
		/// containers and modify mode keep their list unchanged.
		/// </summary>
		private void UpdateList(int _nSelectedListIndex, int _nFamilyTypeListIndex, bool _bModify)
		{
			if(_bModify)
			{
				m_MixListView.Items.RemoveAt(_nSelectedListIndex);
			}
			else
			{
				// Add mode is called with the container count, so subtracting one gives the last
				// index: 5 containers give index 4.
				_nFamilyTypeListIndex -= 1;
			}

			List<FamilyParameterTypeWrapper>	lstParameterList = new List<FamilyParameterTypeWrapper>();
			// The plant mix list is fetched for every kind but used only in the plant mix add
			// branch.
			lstParameterList = ManagePlants.PlantMixParamenterList();

			List<FamilyParameterWrapper>	NewParameterSetForType = new List<FamilyParameterWrapper>();
			string					strCellValue = string.Empty;
			ListViewItem			item;

			if(_bModify == false)
			{
				//Check if add or other

				if(m_DlgType == DialogType.PlantMix)
				{
					FamilyParameterWrapper			famParam = null;
					bool bMatchFound = false;

					//Find all the elements in plant_mix parameters
					//and add it to the new set
					for(int nMixIndex = 0; nMixIndex < lstParameterList.Count; nMixIndex++)
					{
						for(int nFIndex = 0; nFIndex < m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList.Count; nFIndex++)
						{
							//match found. Add it to the new set
							if(string.Compare(lstParameterList[nMixIndex].ParameterName, m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList[nFIndex].ParameterName, true) == 0)
							{
								NewParameterSetForType.Add(m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList[nFIndex]);
								bMatchFound = true;
								break;
							}
						}
						//No match found, add a blank parameter
						if(bMatchFound == false)
						{
							if(string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstParameterList[nMixIndex].ParameterDisplayName, lstParameterList[nMixIndex].ParameterName, m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName, StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0 ||
								string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstParameterList[nMixIndex].ParameterDisplayName, lstParameterList[nMixIndex].ParameterName, "", StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstParameterList[nMixIndex].ParameterDisplayName, lstParameterList[nMixIndex].ParameterName, RevitParameters.PlantMixSpacingMethodTriangular, StorageType.String);
								NewParameterSetForType.Add(famParam);
							}
							else if(string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0 ||
								string.Compare(lstParameterList[nMixIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
							{
								famParam = new FamilyParameterWrapper(lstParameterList[nMixIndex].ParameterDisplayName, lstParameterList[nMixIndex].ParameterName, "0.0", StorageType.Double);
								NewParameterSetForType.Add(famParam);
							}
						}
						bMatchFound = false;
					}
					//Check for something left over
					bMatchFound = false;
					string strValue = string.Empty;
					StorageType type = StorageType.None;
					for(int nMixIndex = 0; nMixIndex < lstParameterList.Count; nMixIndex++)
					{
						for(int nNewIndex = 0; nNewIndex < NewParameterSetForType.Count; nNewIndex++)
						{
							//match found. Add it to the new set
							if(string.Compare(lstParameterList[nMixIndex].ParameterName, NewParameterSetForType[nNewIndex].ParameterName, true) == 0)
							{
								bMatchFound = true;
								break;
							}
						}
						//No match found, add a blank parameter
						if(bMatchFound == false)
						{
							type = StorageType.String;
							strValue = "";

							famParam = new FamilyParameterWrapper(lstParameterList[nMixIndex].ParameterDisplayName, lstParameterList[nMixIndex].ParameterName, strValue, type);
							// Inserting at the parameter's own index keeps the full-list order, as
							// the second pass in CleanMix does.
							NewParameterSetForType.Insert(nMixIndex, famParam);
						}
						bMatchFound = false;
					}
					//list that we have after adding is final if the add is successful
				}
				else
				{
					//No change needed for Patio
					NewParameterSetForType = m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList;
				}
			}
			else
			{
				//Modify so no need to make a new list
				NewParameterSetForType = m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList;
			}

			// Cells are built from the container values, skipping the same four identifier
			// parameters as the columns.
			strCellValue = string.Empty;
			item = new ListViewItem();
			item.Tag = m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName;

			for(int nIndex = 0; nIndex < NewParameterSetForType.Count; nIndex++)
			{
				strCellValue = NewParameterSetForType[nIndex].Value;

				if(string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
					string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
					string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 &&
					string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)
				{
					if(m_DlgType == DialogType.PlantMix)
					{
						// Null plant mix values are shown as empty apart from the defaults below.
						if(strCellValue == null)
						{
							strCellValue = string.Empty;
						}
						//When the parameter is PlantSpacing we get the formatted spacing
						if(string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
						{
							// A missing spacing is formatted as 1.
							double dblValue = 1;
							if(strCellValue != string.Empty)
							{
								dblValue = ValueConversion.ToDouble(strCellValue);
							}

							RevitGeometry.Units_ConvertDoubleToString(dblValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strCellValue, true);
						}
						//When the parameter is percentage we get the double representation
						else if(string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
						{
							// Percentages are parsed and reprinted with Convert.ToString, so
							// "25.00" is shown as "25" and a missing value as "1".
							double dblValue = 1;
							if(strCellValue != string.Empty)
							{
								dblValue = ValueConversion.ToDouble(strCellValue);
							}
							strCellValue = Convert.ToString(dblValue);
						}
					}
					else
					{
						//When the parameter is a thickness type we get the formatted value
						if(string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 ||
							string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
						{
							// A missing thickness or edge width is formatted as 1.
							double dblValue = 1;
							if(strCellValue != string.Empty)
							{
								dblValue = ValueConversion.ToDouble(strCellValue);
							}

							RevitGeometry.Units_ConvertDoubleToString(dblValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strCellValue, true);
						}
						//When the parameter is a check box type boolean type we get the formatted value
						else if(string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
							string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
						{
							// The flag shows the yes string only for "1"; every other value shows
							// the no string.
							if(string.Compare(strCellValue, "1", true) == 0)
							{
								strCellValue = EPShared.LocalRM.GetString("YesString");
							}
							else if(string.Compare(strCellValue, "0", true) == 0)
							{
								strCellValue = EPShared.LocalRM.GetString("NoString");
							}
							else
							{
								strCellValue = EPShared.LocalRM.GetString("NoString");
							}
						}
						//When the material parameter is empty we get the type name as default
						else if(strCellValue == string.Empty && string.Compare(NewParameterSetForType[nIndex].ParameterName, RevitParameters.MaterialPathWalkFamilyParameter, true) == 0)
						{
							// An empty material cell shows the type name.
							strCellValue = m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName;
						}
					}
				
					// The first parameter of the list creates the row, keyed and tagged by the
					// type name; later ones become sub-items.
					if(nIndex == 0)
					{
						if(_bModify == false)
						{
							item = m_MixListView.Items.Add(m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName, strCellValue, string.Empty);
						}
						else
						{
							item = m_MixListView.Items.Insert(_nSelectedListIndex, m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName, strCellValue, string.Empty);
						}
						item.Tag = m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyTypeWrapper.FamilyTypeName;
					}
					else
					{
						item.SubItems.Add(strCellValue);
					}
				}
			}
			// The normalized list is stored back, so in add mode the container now matches the
			// row.
			m_PlantListFamilyTypeList[_nFamilyTypeListIndex].FamilyParameterList = NewParameterSetForType;
		}


		/// <summary>
		/// Puts the chosen path in the destination box; it is checked only when saving.
		/// </summary>
		private void DestinationFileChooserBtnClicked(object sender, System.EventArgs e)
		{
			SaveFileDialog FileDialog = new SaveFileDialog();

			FileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
			FileDialog.FilterIndex = 1;
			FileDialog.RestoreDirectory = true;

			if(FileDialog.ShowDialog() == DialogResult.OK)
			{
				m_DestinationTextBox.Text = FileDialog.FileName;
			}
		}

		/// <summary>
		/// Gives every container the same percentage, 100 divided by the number of containers and
		/// written with two decimals, then rebuilds the view. For three types each gets 33.33,
		/// totalling 99.99, which CheckPercentage accepts. Only the first percentage parameter of
		/// each container is set, excluded containers count toward the divisor, and containers
		/// without that parameter keep their values.
		/// </summary>
		private void OnEqualButtonClick(object sender, System.EventArgs e)
		{
			string strPlant = string.Empty;
			string strRevitValue = string.Empty;
            double dblEqualPercentage = 0;
            if (m_PlantListFamilyTypeList == null)
            {
                m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
            }
			for(int nRowIndex = 0; nRowIndex < m_PlantListFamilyTypeList.Count; nRowIndex++)
			{
				int nColumnCount = m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList.Count;
                for (int nColumnIndex = 0; nColumnIndex < nColumnCount; nColumnIndex++)
                {
                    if (string.Compare(m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                    {
                        dblEqualPercentage = 100d / (double)m_PlantListFamilyTypeList.Count;
                        // The value is stored as text through the "{0:F2}" format, two decimals.
                        m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].Value = ValueConversion.Format("{0:F2}", dblEqualPercentage);
                        break;
                    }
				}
			}
			RefreshListView();
		}

		/// <summary>
		/// Clears the view and rebuilds one row per container from stored values. Only plant
		/// spacing is formatted; percentages appear as stored, such as "33.33", and no yes/no or
		/// default substitution is applied.
		/// </summary>
		private void RefreshListView()
		{
			string strCellValue = string.Empty;
			string strRevitValue = string.Empty;
			
			m_MixListView.Items.Clear();
			
			string strRevitParamName = string.Empty;
			string strRevitParamValue = string.Empty;
			for(int nRowIndex = 0; nRowIndex < m_PlantListFamilyTypeList.Count; nRowIndex++)
			{
				int nColumnCount = m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList.Count;
				ListViewItem item =  new ListViewItem();
				for(int nColumnIndex = 0; nColumnIndex < nColumnCount; nColumnIndex++)
				{
					strRevitParamName = m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].ParameterName;
					strRevitParamValue = m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].Value;
					if(string.Compare(strRevitParamName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
						string.Compare(strRevitParamName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
						string.Compare(strRevitParamName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 &&
						string.Compare(strRevitParamName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)
					{
						if(string.Compare(strRevitParamName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
						{
							double dblValue = 1;
							if(strRevitParamValue != string.Empty)
							{
								dblValue = ValueConversion.ToDouble(strRevitParamValue);
							}
							RevitGeometry.Units_ConvertDoubleToString(dblValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strRevitParamValue, true);
						}
						if(nColumnIndex == 0)
						{
							item = m_MixListView.Items.Add(m_PlantListFamilyTypeList[nRowIndex].FamilyTypeWrapper.FamilyTypeName, strRevitParamValue, string.Empty);
							item.Tag = m_PlantListFamilyTypeList[nRowIndex].FamilyTypeWrapper.FamilyTypeName;
						}
						else
						{
							item.SubItems.Add(strRevitParamValue);
						}
					}
				}

			}
		}

		/// <summary>
		/// Returns false for a null or empty list, and otherwise sums the first percentage value of
		/// every container, then rounds the total. Totals up to 100 pass; the check covers all
		/// containers, selected or not.
		/// </summary>
		private bool CheckPercentage()
		{
			if(m_PlantListFamilyTypeList == null || m_PlantListFamilyTypeList.Count <= 0)
			{
				return false;
			}
			string strCellValue = string.Empty;
			string strRevitValue = string.Empty;
			
			double dblTotalPercentage = 0;
			for(int nRowIndex = 0; nRowIndex < m_PlantListFamilyTypeList.Count; nRowIndex++)
			{
				int nColumnCount = m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList.Count;
                for (int nColumnIndex = 0; nColumnIndex < nColumnCount; nColumnIndex++)
                {
                    if (string.Compare(m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                    {
                        // Empty or null percentages add nothing; the break stops at the first
                        // percentage parameter of the container.
                        if (m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].Value != null && m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].Value != string.Empty)
                        {
                            dblTotalPercentage += ValueConversion.ToDouble(m_PlantListFamilyTypeList[nRowIndex].FamilyParameterList[nColumnIndex].Value);
                        }
                        break;
                    }
				}
			}

			// Math.Round rounds half to even: 100.4 and 100.5 both give 100 and pass, while 100.6
			// gives 101 and fails.
			if(Math.Round(dblTotalPercentage) > 100)
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Double-click edits like the Modify button, without its empty-view check.
		/// </summary>
		private void MixListViewDoubleClicked(object sender, System.EventArgs e)
		{
			Modify();
		}
		/// <summary>
		/// Clicking a new column sorts it ascending; clicking the same column again flips the
		/// order.
		/// </summary>
		private void OnMixListViewColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if (e.Column != m_nMixtListViewSortColumn)
			{
				//Set the sort column to the new one.
				m_nMixtListViewSortColumn = e.Column;
				//Set the sort order to ascending by default.
				m_MixListView.Sorting = SortOrder.Ascending;
			}
			else
			{
				//Determine what the last sort order was and change it.
				if (m_MixListView.Sorting == SortOrder.Ascending)
					m_MixListView.Sorting = SortOrder.Descending;
				else
					m_MixListView.Sorting = SortOrder.Ascending;
			}
			// Assigning the new comparer after Sort makes the view sort again by the clicked
			// column and order.
			m_MixListView.Sort();
			// Set the ListViewItemSorter property to a new ListViewItemComparer object to sort the items in the ListView.
			this.m_MixListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_MixListView.Sorting);
		}

		/// <summary>
		/// Enter in the destination box completes the extension, as leaving the box does.
		/// </summary>
		private void OnDestinationTextBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Enter )
			{
				e.Handled = true;
				AddExtensionToDestination();
			}
		}

		/// <summary>
		/// Choosing a file fills the source box and loads it at once, unless it names the file
		/// already loaded.
		/// </summary>
		private void RFAOpenFileButtonClicked(object sender, System.EventArgs e)
		{
			OpenFileDialog FileDialog = new OpenFileDialog();

			FileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
			FileDialog.FilterIndex = 1 ;
			FileDialog.RestoreDirectory = true ;

			if(FileDialog.ShowDialog() == DialogResult.OK)
			{
				m_SourceTxtBox.Text = FileDialog.FileName;
				LoadData();
			}
		}

		/// <summary>
		/// Appends ".rfa" only when the path has no extension at all: "Mix" becomes "Mix.rfa",
		/// while "Mix.v2" is left as it is.
		/// </summary>
		private void AddExtensionToDestination()
		{
			if(m_DestinationTextBox.Text != "")
			{
				FileInfo fi = new FileInfo(m_DestinationTextBox.Text);
				if(fi.Extension == string.Empty)
				{
					m_DestinationTextBox.Text = m_DestinationTextBox.Text+".rfa";
				}
			}
		}
		private void OnDestinationTextBoxLeaveFocus(object sender, System.EventArgs e)
		{
			AddExtensionToDestination();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox m_DynGroupBox;
		private System.Windows.Forms.GroupBox m_DestinationGroupBox;
		/// <summary>
		/// Rows of this view are keyed and tagged with their family type name.
		/// </summary>
		private System.Windows.Forms.ListView m_MixListView;
		private System.Windows.Forms.TextBox m_DestinationTextBox;
		private System.Windows.Forms.Button m_DestinationFileChooserBtn;
		private System.Windows.Forms.Label m_DestinationFileLbl;
		private System.Windows.Forms.Button m_EqualButton;
		private System.Windows.Forms.Button m_DeleteButton;
		private System.Windows.Forms.Button m_AddButton;
		private System.Windows.Forms.Button m_SearchButton;
		private System.Windows.Forms.Button m_ModifyButton;
		private System.Windows.Forms.Button m_SaveFamilyButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.GroupBox m_SourceGroupBox;
		/// <summary>
		/// Its Leave and Enter key handlers both go through LoadData.
		/// </summary>
		private System.Windows.Forms.TextBox m_SourceTxtBox;
		private System.Windows.Forms.Button m_RFAOpenFileButton;
		private System.Windows.Forms.Label m_SourceFileLbl;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_DynGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ModifyButton = new System.Windows.Forms.Button();
			this.m_EqualButton = new System.Windows.Forms.Button();
			this.m_DeleteButton = new System.Windows.Forms.Button();
			this.m_AddButton = new System.Windows.Forms.Button();
			this.m_SearchButton = new System.Windows.Forms.Button();
			this.m_MixListView = new System.Windows.Forms.ListView();
			this.m_DestinationGroupBox = new System.Windows.Forms.GroupBox();
			this.m_DestinationTextBox = new System.Windows.Forms.TextBox();
			this.m_DestinationFileChooserBtn = new System.Windows.Forms.Button();
			this.m_DestinationFileLbl = new System.Windows.Forms.Label();
			this.m_SaveFamilyButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_SourceGroupBox = new System.Windows.Forms.GroupBox();
			this.m_SourceTxtBox = new System.Windows.Forms.TextBox();
			this.m_RFAOpenFileButton = new System.Windows.Forms.Button();
			this.m_SourceFileLbl = new System.Windows.Forms.Label();
			this.m_DynGroupBox.SuspendLayout();
			this.m_DestinationGroupBox.SuspendLayout();
			this.m_SourceGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_DynGroupBox
			// 
			this.m_DynGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DynGroupBox.Controls.Add(this.m_ModifyButton);
			this.m_DynGroupBox.Controls.Add(this.m_EqualButton);
			this.m_DynGroupBox.Controls.Add(this.m_DeleteButton);
			this.m_DynGroupBox.Controls.Add(this.m_AddButton);
			this.m_DynGroupBox.Controls.Add(this.m_SearchButton);
			this.m_DynGroupBox.Controls.Add(this.m_MixListView);
			this.m_DynGroupBox.Location = new System.Drawing.Point(12, 2);
			this.m_DynGroupBox.Name = "m_DynGroupBox";
			this.m_DynGroupBox.Size = new System.Drawing.Size(573, 255);
			this.m_DynGroupBox.TabIndex = 0;
			this.m_DynGroupBox.TabStop = false;
			this.m_DynGroupBox.Text = "PlantMix";
			// 
			// m_ModifyButton
			// 
			this.m_ModifyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ModifyButton.Location = new System.Drawing.Point(491, 41);
			this.m_ModifyButton.Name = "m_ModifyButton";
			this.m_ModifyButton.Size = new System.Drawing.Size(75, 23);
			this.m_ModifyButton.TabIndex = 2;
			this.m_ModifyButton.Text = "Modify";
			this.m_ModifyButton.UseVisualStyleBackColor = true;
			this.m_ModifyButton.Click += new System.EventHandler(this.OnModifyButtonClicked);
			// 
			// m_EqualButton
			// 
			this.m_EqualButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_EqualButton.Location = new System.Drawing.Point(491, 100);
			this.m_EqualButton.Name = "m_EqualButton";
			this.m_EqualButton.Size = new System.Drawing.Size(75, 23);
			this.m_EqualButton.TabIndex = 4;
			this.m_EqualButton.Text = "Equal";
			this.m_EqualButton.UseVisualStyleBackColor = true;
			this.m_EqualButton.Click += new System.EventHandler(this.OnEqualButtonClick);
			// 
			// m_DeleteButton
			// 
			this.m_DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_DeleteButton.Location = new System.Drawing.Point(491, 70);
			this.m_DeleteButton.Name = "m_DeleteButton";
			this.m_DeleteButton.Size = new System.Drawing.Size(75, 24);
			this.m_DeleteButton.TabIndex = 3;
			this.m_DeleteButton.Text = "Delete";
			this.m_DeleteButton.UseVisualStyleBackColor = true;
			this.m_DeleteButton.Click += new System.EventHandler(this.OnDeleteButtonClicked);
			// 
			// m_AddButton
			// 
			this.m_AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AddButton.Location = new System.Drawing.Point(491, 12);
			this.m_AddButton.Name = "m_AddButton";
			this.m_AddButton.Size = new System.Drawing.Size(75, 23);
			this.m_AddButton.TabIndex = 1;
			this.m_AddButton.Text = "Add";
			this.m_AddButton.UseVisualStyleBackColor = true;
			this.m_AddButton.Click += new System.EventHandler(this.OnAddButtonClicked);
			// 
			// m_SearchButton
			// 
			this.m_SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_SearchButton.Location = new System.Drawing.Point(491, 129);
			this.m_SearchButton.Name = "m_SearchButton";
			this.m_SearchButton.Size = new System.Drawing.Size(75, 23);
			this.m_SearchButton.TabIndex = 5;
			this.m_SearchButton.Text = "Search";
			this.m_SearchButton.UseVisualStyleBackColor = true;
			this.m_SearchButton.Click += new System.EventHandler(this.OnSearchButtonClicked);
			// 
			// m_MixListView
			// 
			this.m_MixListView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_MixListView.FullRowSelect = true;
			this.m_MixListView.HideSelection = false;
			this.m_MixListView.Location = new System.Drawing.Point(7, 13);
			this.m_MixListView.Name = "m_MixListView";
			this.m_MixListView.Size = new System.Drawing.Size(479, 235);
			this.m_MixListView.TabIndex = 0;
			this.m_MixListView.UseCompatibleStateImageBehavior = false;
			this.m_MixListView.DoubleClick += new System.EventHandler(this.MixListViewDoubleClicked);
			this.m_MixListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnMixListViewColumnClick);
			// 
			// m_DestinationGroupBox
			// 
			this.m_DestinationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DestinationGroupBox.Controls.Add(this.m_DestinationTextBox);
			this.m_DestinationGroupBox.Controls.Add(this.m_DestinationFileChooserBtn);
			this.m_DestinationGroupBox.Controls.Add(this.m_DestinationFileLbl);
			this.m_DestinationGroupBox.Location = new System.Drawing.Point(12, 309);
			this.m_DestinationGroupBox.Name = "m_DestinationGroupBox";
			this.m_DestinationGroupBox.Size = new System.Drawing.Size(573, 49);
			this.m_DestinationGroupBox.TabIndex = 2;
			this.m_DestinationGroupBox.TabStop = false;
			this.m_DestinationGroupBox.Text = "Destination";
			// 
			// m_DestinationTextBox
			// 
			this.m_DestinationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DestinationTextBox.Location = new System.Drawing.Point(68, 17);
			this.m_DestinationTextBox.Name = "m_DestinationTextBox";
			this.m_DestinationTextBox.Size = new System.Drawing.Size(468, 20);
			this.m_DestinationTextBox.TabIndex = 1;
			this.m_DestinationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDestinationTextBoxKeyDown);
			this.m_DestinationTextBox.Leave += new System.EventHandler(this.OnDestinationTextBoxLeaveFocus);
			// 
			// m_DestinationFileChooserBtn
			// 
			this.m_DestinationFileChooserBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DestinationFileChooserBtn.Location = new System.Drawing.Point(542, 16);
			this.m_DestinationFileChooserBtn.Name = "m_DestinationFileChooserBtn";
			this.m_DestinationFileChooserBtn.Size = new System.Drawing.Size(24, 20);
			this.m_DestinationFileChooserBtn.TabIndex = 2;
			this.m_DestinationFileChooserBtn.Text = "...";
			this.m_DestinationFileChooserBtn.UseVisualStyleBackColor = true;
			this.m_DestinationFileChooserBtn.Click += new System.EventHandler(this.DestinationFileChooserBtnClicked);
			// 
			// m_DestinationFileLbl
			// 
			this.m_DestinationFileLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_DestinationFileLbl.AutoSize = true;
			this.m_DestinationFileLbl.Location = new System.Drawing.Point(4, 20);
			this.m_DestinationFileLbl.Name = "m_DestinationFileLbl";
			this.m_DestinationFileLbl.Size = new System.Drawing.Size(23, 13);
			this.m_DestinationFileLbl.TabIndex = 0;
			this.m_DestinationFileLbl.Text = "File";
			// 
			// m_SaveFamilyButton
			// 
			this.m_SaveFamilyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_SaveFamilyButton.Location = new System.Drawing.Point(412, 364);
			this.m_SaveFamilyButton.Name = "m_SaveFamilyButton";
			this.m_SaveFamilyButton.Size = new System.Drawing.Size(92, 23);
			this.m_SaveFamilyButton.TabIndex = 3;
			this.m_SaveFamilyButton.Text = "Save Family";
			this.m_SaveFamilyButton.UseVisualStyleBackColor = true;
			this.m_SaveFamilyButton.Click += new System.EventHandler(this.SaveFamilyButtonClicked);
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CancelButton.Location = new System.Drawing.Point(510, 364);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 4;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler(this.CancelButtonClicked);
			// 
			// m_SourceGroupBox
			// 
			this.m_SourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_SourceGroupBox.Controls.Add(this.m_SourceTxtBox);
			this.m_SourceGroupBox.Controls.Add(this.m_RFAOpenFileButton);
			this.m_SourceGroupBox.Controls.Add(this.m_SourceFileLbl);
			this.m_SourceGroupBox.Location = new System.Drawing.Point(12, 259);
			this.m_SourceGroupBox.Name = "m_SourceGroupBox";
			this.m_SourceGroupBox.Size = new System.Drawing.Size(573, 46);
			this.m_SourceGroupBox.TabIndex = 1;
			this.m_SourceGroupBox.TabStop = false;
			this.m_SourceGroupBox.Text = "Source";
			// 
			// m_SourceTxtBox
			// 
			this.m_SourceTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_SourceTxtBox.Location = new System.Drawing.Point(68, 17);
			this.m_SourceTxtBox.Name = "m_SourceTxtBox";
			this.m_SourceTxtBox.Size = new System.Drawing.Size(468, 20);
			this.m_SourceTxtBox.TabIndex = 1;
			this.m_SourceTxtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSourceTxtBoxKeyDown);
			this.m_SourceTxtBox.Leave += new System.EventHandler(this.OnSingleFileTextBoxLeaveFocus);
			// 
			// m_RFAOpenFileButton
			// 
			this.m_RFAOpenFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_RFAOpenFileButton.Location = new System.Drawing.Point(542, 16);
			this.m_RFAOpenFileButton.Name = "m_RFAOpenFileButton";
			this.m_RFAOpenFileButton.Size = new System.Drawing.Size(24, 20);
			this.m_RFAOpenFileButton.TabIndex = 2;
			this.m_RFAOpenFileButton.Text = "...";
			this.m_RFAOpenFileButton.UseVisualStyleBackColor = true;
			this.m_RFAOpenFileButton.Click += new System.EventHandler(this.RFAOpenFileButtonClicked);
			// 
			// m_SourceFileLbl
			// 
			this.m_SourceFileLbl.AutoSize = true;
			this.m_SourceFileLbl.Location = new System.Drawing.Point(6, 20);
			this.m_SourceFileLbl.Name = "m_SourceFileLbl";
			this.m_SourceFileLbl.Size = new System.Drawing.Size(23, 13);
			this.m_SourceFileLbl.TabIndex = 0;
			this.m_SourceFileLbl.Text = "File";
			// 
			// PlantMixFamilyManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(590, 399);
			this.Controls.Add(this.m_SourceGroupBox);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_SaveFamilyButton);
			this.Controls.Add(this.m_DestinationGroupBox);
			this.Controls.Add(this.m_DynGroupBox);
			this.MinimumSize = new System.Drawing.Size(598, 426);
			this.Name = "PlantMixFamilyManager";
			this.Text = "PlantMixFamilyManager";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantMixFamilyManagerFormClosing);
			this.m_DynGroupBox.ResumeLayout(false);
			this.m_DestinationGroupBox.ResumeLayout(false);
			this.m_DestinationGroupBox.PerformLayout();
			this.m_SourceGroupBox.ResumeLayout(false);
			this.m_SourceGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.AcceptButton = this.m_SaveFamilyButton;
			this.CancelButton = this.m_CancelButton;
		}
		#endregion
	}
}
