/*
 * Holds a list view whose cells can be edited in place and a static helper that reads and writes
 * separator-delimited plant tables for Revit. A mouse down records the row and the X position, and
 * the click that follows calls Draw to find the column and lay a floating TextBox over that cell.
 * Enter, Tab or leaving the box writes the text back to the sub-item and raises
 * OnListViewItemChanged with the row index, while Escape throws the text away.
 * ImportFileWithSeparator maps the header row to PlantField values, checks which name columns
 * exist, and asks for the file's length unit. It then turns each row into a FamilyTypeContainer
 * through PopulatePlantTableFields. ExportToFile writes the matching format, with every value
 * quoted and quotes doubled, converting lengths from decimal feet into the unit the user picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Point = System.Drawing.Point;

namespace DraviLix
{
    /// <summary>
    /// Plant Grwoth List View Implementation
    /// </summary>
    public class PlantGrowthListView : System.Windows.Forms.ListView
    {
        /// <summary>
        /// PlantGrowthListView Constructor
        /// </summary>
        public PlantGrowthListView()
        {
            // Size and MaximumSize are both 430 by 94, so the control cannot grow; with Scrollable
            // off, rows that do not fit in that area get no scroll bar.
            Dock = DockStyle.None;
            FullRowSelect = true;
            MaximumSize = new Size(430, 94);
            Name = "PlantGrowthListView";
            Size = new Size(430, 94);
            Location = new System.Drawing.Point(9, 54);
            TabIndex = 0;
            View = System.Windows.Forms.View.Details;

            // WinForms raises MouseDown before Click, so ListViewMouseDown has already stored the
            // row and X position by the time ListViewSingleClick calls Draw, which reads them.
            this.MouseDown += new MouseEventHandler(ListViewMouseDown);
            this.KeyDown += new KeyEventHandler(ListViewKeyDown);
            Click += new EventHandler(ListViewSingleClick);

            GridLines = true;
            Scrollable = false;
            OwnerDraw = false;
            // The edit box starts empty, zero-sized and hidden; Draw and SetFocus size and place
            // it over a cell each time it is shown, in the list view's client coordinates because
            // it is added as a child control.
            m_EditBox.Size = new System.Drawing.Size(0, 0);
            m_EditBox.Location = new System.Drawing.Point(0, 0);
            Controls.AddRange(new Control[] { m_EditBox });
            // Both KeyPress and LostFocus can commit an edit, and both pass through the
            // m_bHandleListViewItem guard so that one edit is written only once.
            m_EditBox.KeyPress += new KeyPressEventHandler(EditOver);
            m_EditBox.LostFocus += new System.EventHandler(FocusOver);
            m_EditBox.BackColor = System.Drawing.Color.White;
            m_EditBox.BorderStyle = BorderStyle.Fixed3D;
            m_EditBox.Hide();
            m_EditBox.Text = "";
            // The combo box is a second child control; with DropDownList style the user can only
            // choose one of its Items, and CmbSelected writes the choice straight into the current
            // sub-item.
            Controls.AddRange(new Control[] { m_CmbBox });
            m_CmbBox.SelectedIndexChanged += new System.EventHandler(CmbSelected);
            m_CmbBox.LostFocus += new System.EventHandler(CmbFocusOver);
            m_CmbBox.KeyPress += new KeyPressEventHandler(CmbKeyPress);
            m_CmbBox.BackColor = System.Drawing.Color.White;
            m_CmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CmbBox.Hide();
        }
        
        #region member
        /// EditBox for listview
        private TextBox m_EditBox = new TextBox();
        /// <summary>
        /// The row being edited. ListViewMouseDown, ListViewKeyDown or CurrListItem set it, and
        /// every commit path writes into it and reports its Index.
        /// </summary>
        private ListViewItem m_ListItem;
        /// <summary>
        /// X of the last mouse down in client coordinates; Draw uses it to find the clicked column
        /// when m_bKeyBoard is false.
        /// </summary>
        private int m_nX;
        private int m_nY;
        /// <summary>
        /// Text of the cell when editing began; Draw copies it into the edit box.
        /// </summary>
        private string m_strSubItemText;
        /// <summary>
        /// Column index of the cell being edited; Draw sets it, and the commit handlers for the
        /// edit box and the combo box both write into this column.
        /// </summary>
        private int m_nSubItemSelected;
        /// <summary>
        /// True when editing was started with Enter; Draw then skips the hit test and always
        /// targets column 1.
        /// </summary>
        private bool m_bKeyBoard;
        /// <summary>
        /// Re-entry guard for committing: hiding a focused edit box can move focus and fire
        /// FocusOver, so the flag is cleared for the length of a commit or cancel to keep that
        /// second call from writing the text and raising the event again.
        /// </summary>
        private bool m_bHandleListViewItem = true;
        private ComboBox m_CmbBox = new ComboBox();
        #endregion

        #region event
        /// <summary>
        /// Set Event for ListView
        /// </summary>
        /// <remarks> set event method.</remarks>
        /// <value>ListViewItemChanged.</value>
        /// <returns>none.</returns>
        //ListViewItem Changed event
        public event ListViewItemChanged OnListViewItemChanged;
        #endregion

        #region Control Event
        /// <summary>
        /// Cal by EditBox
        /// </summary>
        /// <remarks> Occurs when after key press.</remarks>
        /// <value>KeyPressEventArgs.</value>
        // <returns>none.</returns>
        //event of EditBox
        private void EditOver(Object sender, KeyPressEventArgs e)
        {
            //enter key
            if (e.KeyChar == 13)
            {
                // Marking the Enter character handled keeps the TextBox from handling it itself.
                e.Handled = true;
                // When FocusOver is already part-way through a commit, the flag is false and this
                // key press writes nothing.
                if (m_bHandleListViewItem)
                {
                    m_bHandleListViewItem = false;
                    // The edit text goes into the chosen sub-item first, so handlers of
                    // OnListViewItemChanged see the new value when they read the row at the
                    // reported index.
                    m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                    if (OnListViewItemChanged!=null)
                    {
                        OnListViewItemChanged(m_ListItem.Index);
                    }
                    // The box is hidden only after listeners have been told, while the guard is
                    // still false, so any LostFocus the hide causes does not commit a second time.
                    m_EditBox.Hide();
                    m_bHandleListViewItem = true;
                }
            }
            //tab key
            else if (e.KeyChar == '\t')
            {
                // Tab commits exactly as Enter does: write the sub-item, raise the event with the
                // row index, then hide.
                if (m_bHandleListViewItem)
                {
                    m_bHandleListViewItem = false;
                    m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                    if (OnListViewItemChanged != null)
                    {
                        OnListViewItemChanged(m_ListItem.Index);
                    }
                    m_EditBox.Hide();
                    m_bHandleListViewItem = true;
                }
            }
            //escape key
            if (e.KeyChar == (char)27)
            {
                // Escape hides the box without writing, so the sub-item keeps its old text;
                // clearing the guard first stops FocusOver, if hiding triggers it, from committing
                // the discarded text.
                m_bHandleListViewItem = false;
                m_EditBox.Hide();
                m_bHandleListViewItem = true;
            }
        }
        /// <summary>
        /// Occurs when EditBox lost focus.
        /// </summary>
        /// <remarks> Do Change ListViewItem text when focus lost.</remarks>
        /// <value>EventArgs.</value>
        /// <returns>None.</returns>
        //event of lost focus
        private void FocusOver(Object sender, System.EventArgs e)
        {
            // Leaving the edit box, for example by clicking elsewhere, commits the text the same
            // way Enter does.
            if (m_bHandleListViewItem)
            {
                m_bHandleListViewItem = false;
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged(m_ListItem.Index);
                }
                m_EditBox.Hide();
              
                // Refresh repaints the row so the new text shows; focus then goes back to the list
                // view, and the first selected row becomes the focused item so keyboard navigation
                // carries on from it.
                this.Refresh();
                this.FocusedItem = this.SelectedItems[0];
                this.Focus();
                m_bHandleListViewItem = true;
            }
        }
        /// <summary>
        /// Occurs when Single Click Mouse Down On ListView Item
        /// </summary>
        /// <remarks> Calls Draw method.</remarks>
        /// <value>None.</value>
        /// <returns>None.</returns>
        //event of Mouse single click
        public void ListViewSingleClick(Object sender, System.EventArgs e)
        {
            // Every click goes through Draw, which uses the row and X position that
            // ListViewMouseDown just recorded.
            Draw();
        }
        /// <summary>
        /// Call by ListView single click, or enter key
        /// </summary>
        /// <remarks> Get ListViewItem string.</remarks>
        /// <value>None.</value>
        /// <returns>None.</returns>
        //draw EditBox according to different Mouse X Mouse Y
        private void Draw()
        {
            
            // nBegin and nEnd hold the left and right X edges of the column being tested, starting
            // with column 0 spanning 0 to its width.
            int nBegin = 0;
            int nEnd = this.Columns[0].Width;
            
            //separate column
            if ( !m_bKeyBoard )
            {
                // Column widths are added up until the click X lies strictly between a column's
                // edges. Example: widths 150, 140, 140 and X = 200: column 0 spans 0–150 and does
                // not match; nBegin becomes 150 and nEnd 290, so column 1 is chosen.
                int nIndex = m_nX;
                for( int i = 0 ; i < this.Columns.Count ; i++ )
                {
                    //find X index item between begin and end
                    if ( nIndex > nBegin && nIndex < nEnd )
                    {
                        m_nSubItemSelected = i;
                        break;
                    }
                    nBegin = nEnd;
                    if (i + 1 < this.Columns.Count)
                    {
                        nEnd += this.Columns[i + 1].Width;
                    }
                }
                // Column 0 is never edited by mouse, because its text is what identifies the row
                // in the check below; clicking it opens no editor.
                if(m_nSubItemSelected == 0)
                {
                    return;
                }
            }
            else
            {
                // Keyboard editing always opens column 1, spanning from the right edge of column 0
                // to that edge plus column 1's width.
                nBegin = nEnd;
                nEnd += this.Columns[1].Width;
                m_nSubItemSelected = 1;
            }

            // Rows whose first cell is empty, or equals the localized text under
            // TypeNamePlantFamilyType (ignoring case), stay read-only and no editor appears.
            if (string.Compare(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), m_ListItem.SubItems[0].Text, true) == 0 || string.Compare(string.Empty,m_ListItem.SubItems[0].Text,true) == 0)
            {
                return;
            }
            // The cell's current text is kept so it can be loaded into the edit box below.
            m_strSubItemText = m_ListItem.SubItems[m_nSubItemSelected].Text;             

            string strTemp = this.Columns[m_nSubItemSelected].Text;


            string strTempFamilyName = m_ListItem.SubItems[0].Text;

            Rectangle Bound = new Rectangle(nBegin, m_ListItem.Bounds.Y, nEnd, m_ListItem.Bounds.Bottom);
            // The box takes the selected column's width and the row's height, and sits at the
            // column's left edge, 4 pixels above the row's top.
            m_EditBox.Size = new Size(this.Columns[m_nSubItemSelected].Width, Bound.Height);
            m_EditBox.Location = new Point(nBegin, m_ListItem.Bounds.Y-4);
                // The order matters: the text is set after Show, SelectAll then selects the whole
                // value so typing replaces it, and Focus comes last so keystrokes go to the box.
                m_EditBox.Show();
                m_EditBox.Text = m_strSubItemText;
                m_EditBox.SelectAll();
                m_EditBox.Focus();
        }
        /// <summary>
        /// Show EditBox control
        /// </summary>
        /// <remarks> Show EditBox on ListView.</remarks>
        /// <value>None.</value>
        /// <returns>None.</returns>
        //show EditBox
        public void SetFocus(int _nIndex)
        {
            
            // Opens an empty edit box over sub-item 1 of m_ListItem, so the row must already be
            // set, for example through CurrListItem; the width comes from the column in
            // m_nSubItemSelected.
            this.Refresh();
            Rectangle Bound = new Rectangle(m_ListItem.SubItems[1].Bounds.X, m_ListItem.SubItems[1].Bounds.Y, this.Columns[0].Width + this.Columns[m_nSubItemSelected].Width, m_ListItem.SubItems[1].Bounds.Bottom);
            m_EditBox.Size = new Size(this.Columns[m_nSubItemSelected].Width, Bound.Height);
            m_EditBox.Location = new Point(m_ListItem.SubItems[1].Bounds.X, m_ListItem.SubItems[1].Bounds.Y-4);
            // The box starts blank instead of showing the cell's current text, so whatever is
            // typed replaces the sub-item on commit.
            m_EditBox.Text = string.Empty;
            m_EditBox.Show();
            m_EditBox.SelectAll();
            m_EditBox.Focus();
        }
        /// <summary>
        /// Mouse Down on ListView Item
        /// </summary>
        /// <remarks> Get current Mouse down location and Mouse down selected item.</remarks>
        /// <value>MouseEventArgs.</value>
        /// <returns>None.</returns>
        /// Mouse down on ListView item
        public void ListViewMouseDown(Object sender, MouseEventArgs e)
        {
            // GetItemAt returns the row under the pointer, or null when there is none; the
            // coordinates are kept for Draw's column hit test.
            m_ListItem = GetItemAt(e.X, e.Y);
            m_nX = e.X;
            m_nY = e.Y;
            // Clearing the keyboard flag makes the next Draw hit-test m_nX instead of jumping to
            // column 1.
            m_bKeyBoard = false;

        }
        /// <summary>
        /// Occurs when pressing enter key
        /// </summary>
        /// <remarks> Can be keypress event handling.</remarks>
        /// <value>KeyEventArgs.</value>
        /// <returns>none.</returns>
        ///key event handling
        private void ListViewKeyDown(Object sender, KeyEventArgs e)
        {
            //enter key
            if (e.KeyCode == Keys.Enter && SelectedIndices.Count > 0)
            {
                // Enter edits the first selected row and is ignored when nothing is selected.
                m_bKeyBoard = true;
                // m_bKeyBoard is set before Draw runs, so Draw takes its keyboard branch and
                // targets column 1 of the first selected row.
                Rectangle bBound = GetItemRect(SelectedIndices[0]);
                m_nX = bBound.X+this.Columns[1].Width;
                m_nY = bBound.Y;
                // With no pointer position to hit-test, the row comes from the selection.
                m_ListItem = SelectedItems[0];
                Draw();
            }
        }
        #endregion

        #region CombBox
        private void CmbKeyPress(Object sender, KeyPressEventArgs e)
        {
            // Enter or Escape only hides the combo box; a value reaches the sub-item only through
            // CmbSelected.
            if (e.KeyChar == 13 || e.KeyChar == (Char)27)//ENTER or ESCAPE
            {
                m_CmbBox.Hide();
            }
        }
        /// <summary>
        /// Occurs after Combo Box Selection is Changed.
        /// </summary>
        /// <value>EventArgs.</value>
        /// <returns>none.</returns>
        private void CmbSelected(Object sender, System.EventArgs e)
        {
            // Only a real selection (index 0 or higher) is written; with index -1 the cell is left
            // as it is.
            int nIndex = m_CmbBox.SelectedIndex;
            if (nIndex >= 0)
            {
                string szSelectedItem = m_CmbBox.Items[nIndex].ToString();
                // The chosen entry's text goes into the same column index the edit box uses, and
                // the event is raised after the combo box is hidden.
                m_ListItem.SubItems[m_nSubItemSelected].Text = szSelectedItem;

                m_CmbBox.Hide();
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged(m_ListItem.Index);
                }
            }
        }
        /// <summary>
        /// Occurs when Combo Box loses focus
        /// </summary>
        /// <remarks> Hides the combo box.</remarks>
        /// <value>EventArgs.</value>
        /// <returns>none.</returns>
        private void CmbFocusOver(Object sender, System.EventArgs e)
        {
            // Losing focus hides the combo box without writing anything and gives focus back to
            // the list view.
            m_CmbBox.Hide();
            this.Focus();
        }
        #endregion


        /// <summary>
        /// Assigning a new combo box only swaps the reference; the handlers and child-control
        /// registration done in the constructor stay with the combo box created there.
        /// </summary>
        public ComboBox CmbBox
        {
            get
            {
                return (m_CmbBox);
            }
            set
            {
                m_CmbBox = value;
            }
        }
        /// <summary>
        /// Setting this chooses the row that SetFocus opens and that the commit handlers write
        /// into.
        /// </summary>
        public ListViewItem CurrListItem
        {
            get
            {
                return (m_ListItem);
            }
            set
            {
                m_ListItem = value;
            }
        }
    }

    #region import/export class
    /// <summary>
    /// Static helpers that convert between delimited text files and FamilyTypeContainer lists, plus
    /// a report exporter; nothing is kept between calls.
    /// </summary>
    class ImportExport
    {
        /// <summary>
        /// Import file with seperator
        /// </summary>
        /// <param name="_Document">Document Element.</param>
        /// <param name="_strNameFileLocation">file location name.</param>
        /// <param name="_strSeparator">separator.</param>
        /// <param name="FamilyImportContainerList">List of FamilyTypeContainer</param>
        /// <returns>true if success.</returns>
        public static Boolean ImportFileWithSeparator(Document _Document, string _strNameFileLocation, String _strSeparator, ref List<FamilyTypeContainer> FamilyImportContainerList)
        {
            // FileShare.ReadWrite lets the file be read while another program has it open for
            // writing; the ASCII decoder turns any byte above 127 into '?'.
            Stream ReadStream = new FileStream(_strNameFileLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader myReader = new StreamReader(ReadStream, Encoding.ASCII);
            string szLine;
            string strColumnName;
            int nSeparator = -1;
            int nQuote = -1;
            int nLastQuote = -1;
            // An empty file, with no header line, falls through to return false without any
            // message.
            if ((szLine = myReader.ReadLine()) != null)
            {
                // The progress form runs from 0 to 10000 and moves by small fixed steps for each
                // header field and data row; every exit path below jumps it to the maximum, pauses
                // 300 ms and closes it.
                ProgressBarForm pd = new ProgressBarForm();
                pd.MinValue = 0;
                pd.MaxValue = 10000;
                pd.Message = EPShared.LocalRM.GetString("ProgressbarImportMessage");
                pd.ShowForm();
                pd.Refresh();
                List<KeyValuePair<string, PlantField>> FieldNames = new List<KeyValuePair<string, PlantField>>();

                // The header is cut from the front one column at a time. Example with separator
                // ",": "\"Type Name\",Height,Notes" gives "Type Name" from the quoted part, leaves
                // "Height,Notes", then gives "Height", and "Notes" is taken after the loop.
                nSeparator = szLine.IndexOf(_strSeparator);
                while (nSeparator != -1)
                {

                    nQuote = szLine.IndexOf("\"");
                    // A quote before the next separator marks a quoted name; the name ends at the
                    // next quote, and the text resumes two characters later, which assumes a
                    // one-character separator right after the closing quote.
                    if (nQuote != -1 && (nQuote < nSeparator))
                    {
                        nLastQuote = szLine.IndexOf("\"", nQuote + 1);
                        strColumnName = szLine.Substring(nQuote + 1, (nLastQuote - nQuote - 1));
                        // Each header text is paired with its PlantField; columns that map to
                        // PlantField.None are skipped later for every row.
                        FieldNames.Add(new KeyValuePair<string, PlantField>(strColumnName, ManagePlants.GetPlantFieldFromParamenter(strColumnName)));

                        // skipping the seperator after the quote char
                        if (nLastQuote + 2 < szLine.Length)
                        {
                            szLine = szLine.Substring(nLastQuote + 2);
                        }
                        else
                        {
                            szLine = string.Empty;
                        }
                    }
                    else
                    {
                        // An unquoted name is the trimmed text before the separator, and the rest
                        // starts one character after it.
                        strColumnName = szLine.Substring(0, nSeparator);

                            strColumnName = strColumnName.Trim();

                        FieldNames.Add(new KeyValuePair<string, PlantField>(strColumnName, ManagePlants.GetPlantFieldFromParamenter(strColumnName)));

                        szLine = szLine.Substring(nSeparator + 1);
                    }
                    nSeparator = szLine.IndexOf(_strSeparator);
                    pd.UpdateProgressBar(1);
                }

                // The last column has no separator after it, so it is whatever remains with spaces
                // and quotes trimmed; an empty remainder, as after a trailing separator, adds no
                // column.
                szLine = szLine.Trim();
                szLine = szLine.Trim('\"');


                if (szLine.Length > 0)
                {
                    FieldNames.Add(new KeyValuePair<string, PlantField>(szLine, ManagePlants.GetPlantFieldFromParamenter(szLine)));
                }

                // These flags record which key columns the header holds; they drive the name
                // check, the unit prompt and the extra symbol columns below.
                bool bTypeNamePresent = false;
                bool bScientificNamePresent = false;
                bool bCommonNamePresent = false;
                bool bPlantingSymbolPresent = false;
                bool bGenericModelSymbolPresent = false;
                bool bUnitFieldPresent = false;
                for (int i = 0; i < FieldNames.Count; i++)
                {
                    KeyValuePair<string, PlantField> KVP = FieldNames[i];
                    if (KVP.Value == PlantField.PlantScientificName)
                    {
                        bScientificNamePresent = true;
                    }
                    else if (KVP.Value == PlantField.PlantCommonName)
                    {
                        bCommonNamePresent = true;
                    }
                    else if (KVP.Value == PlantField.TypeName)
                    {
                        bTypeNamePresent = true;
                    }
                    else if (KVP.Value == PlantField.PlantingSymbol)
                    {
                        bPlantingSymbolPresent = true;
                    }
                    else if (KVP.Value == PlantField.GenericModelSymbol)
                    {
                        bGenericModelSymbolPresent = true;
                    }
                    else if (KVP.Value == PlantField.Height || KVP.Value == PlantField.PlantHeight || KVP.Value == PlantField.PlantWidth || KVP.Value == PlantField.CharacteristicsFoliageSize || KVP.Value == PlantField.PlantSpacing)
                    {
                        bUnitFieldPresent = true;
                    }
                    pd.UpdateProgressBar(2);
                }

                // The document's length display unit is the default guess for the unit used in the
                // file.
                FormatOptions formatOptions = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
                DisplayUnitType dut = formatOptions.DisplayUnits;
                // A file needs either a type name column or both a scientific and a common name
                // column; for example, a header with only a scientific name shows an error and
                // returns false before any row is read.
                if (!bTypeNamePresent)
                {
                    if (!bScientificNamePresent || !bCommonNamePresent)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("ValidTypeCommonOrScientificName"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        pd.SetMaxValue();
                        System.Threading.Thread.Sleep(300);
                        pd.Close();
                        myReader.Close();
                        return (false);
                    }
                }
                
                // The unit question is asked only when a length column exists. The default option
                // maps the document unit onto the list order feet, inches, meters, centimeters,
                // millimeters, and any other unit leaves it at -1.
                if (bUnitFieldPresent) 
                {

                    List<string> warningOptions = new List<string>();
                    warningOptions.Add(EPShared.LocalRM.GetString("UseFeetUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseInchUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseMeterUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseCentimeterUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseMillimeterUnitsOption"));
                    int defaultOption = -1;
                    switch (dut)
                    {
                        case DisplayUnitType.DUT_DECIMAL_FEET:
                            defaultOption = 0;
                            break;
                        case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                        case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                        case DisplayUnitType.DUT_DECIMAL_INCHES:
                            defaultOption = 1;
                            break;
                        case DisplayUnitType.DUT_METERS:
                        case DisplayUnitType.DUT_METERS_CENTIMETERS:
                            defaultOption = 2;
                            break;
                        case DisplayUnitType.DUT_CENTIMETERS:
                            defaultOption = 3;
                            break;
                        case DisplayUnitType.DUT_MILLIMETERS:
                            defaultOption = 4;
                            break;
                    }
                    WarningOptionsForm fileOptionsForm = new WarningOptionsForm(_Document.PathName, "ReadPlantFile", EPShared.LocalRM.GetString("SelectedFileHasLengthMessage"), warningOptions, defaultOption);
                    fileOptionsForm.ShowDialog();
                    // The chosen text is matched, ignoring case, against the same localized option
                    // strings; if the dialog is not confirmed with OK, dut stays the document's
                    // unit.
                    if (fileOptionsForm.DialogResult == DialogResult.OK)
                    {
                        if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseFeetUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_DECIMAL_FEET;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseInchUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_DECIMAL_INCHES;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseMeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_METERS;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseCentimeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_CENTIMETERS;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseMillimeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_MILLIMETERS;
                        }
                    }

                }
                // Planting and generic model symbol columns are added when missing, so every
                // container gets both parameters; their values are always set empty in
                // PopulatePlantTableFields, so no row text is read for them.
                if (!bPlantingSymbolPresent)
                {
                    FieldNames.Add(new KeyValuePair<string, PlantField>( ManagePlants.GetPlantParamenterName(PlantField.PlantingSymbol), PlantField.PlantingSymbol));
                }
                if (!bGenericModelSymbolPresent)
                {
                    FieldNames.Add(new KeyValuePair<string, PlantField>(ManagePlants.GetPlantParamenterName(PlantField.GenericModelSymbol), PlantField.GenericModelSymbol));
                }
                // Each remaining line becomes one container; the first row that fails stops the
                // import and returns false, while containers already added stay in the caller's
                // list.
                while ((szLine = myReader.ReadLine()) != null)
                {
                    FamilyTypeContainer FamilyImportContainer = new FamilyTypeContainer();
                    if (!PopulatePlantTableFields(szLine, _strSeparator, bTypeNamePresent, FieldNames, dut, ref FamilyImportContainer))
                    {
                        pd.SetMaxValue();
                        System.Threading.Thread.Sleep(300);

                        pd.Close();
                        myReader.Close();
                        return (false);
                    }
                    FamilyImportContainerList.Add(FamilyImportContainer);
                    pd.UpdateProgressBar(2);
                }

                myReader.Close();
                pd.SetMaxValue();
                System.Threading.Thread.Sleep(300);

                pd.Close();
                return (true);

            }
            return (false);
        }

        /// <summary>
        /// Cuts one data line into values, one for each FieldNames entry and in header order, and
        /// fills the container's type name and parameter list from them.
        /// </summary>
        private static Boolean PopulatePlantTableFields(string _strFileLine, string _strSeparator, bool _bTypeNamePresent, List<KeyValuePair<string, PlantField>> _FieldNames, DisplayUnitType _DisplayUnitType, ref FamilyTypeContainer _FamilyImportContainer)
        {
            string strFieldValue;
            int nSeparator = -1;
            int nQuote = -1;
            int nLastQuote = -1;
            #region Get the Plant Values for File Line

            // A fresh parameter list is created each call, so the container holds only this line's
            // values.
            _FamilyImportContainer.FamilyParameterList = new List<FamilyParameterWrapper>();
            for (int i = 0; i < _FieldNames.Count; i++)
            {
                // Each pass takes one value off the front of the remaining line, in the same way
                // the header was parsed.
                nSeparator = _strFileLine.IndexOf(_strSeparator);
                nQuote = _strFileLine.IndexOf("\"");

                if (nSeparator != -1)
                {
                    if (nQuote != -1 && (nQuote < nSeparator))
                    {
                        nLastQuote = _strFileLine.IndexOf("\"", nQuote + 1);
                        // Inside a quoted value a doubled quote is a literal quote, so pairs are
                        // skipped to find the real closing quote. Example: "\"say \"\"hi\"\"\",5"
                        // ends its value at index 11, giving say ""hi"", which the next line turns
                        // into say "hi"; "5" is left.
                        while (nLastQuote != -1 && nLastQuote + 1 < _strFileLine.Length && _strFileLine[nLastQuote + 1] == '\"')
                        {
                            nLastQuote = _strFileLine.IndexOf("\"", nLastQuote + 2);
                        }
                        strFieldValue = _strFileLine.Substring(nQuote + 1, (nLastQuote - nQuote - 1)).Replace("\"\"", "\"");

                        // skipping the seperator after the quote char
                        if (nLastQuote + 2 < _strFileLine.Length)
                        {
                            _strFileLine = _strFileLine.Substring(nLastQuote + 2);
                        }
                        else
                        {
                            _strFileLine = string.Empty;
                        }
                    }
                    else
                    {
                        strFieldValue = _strFileLine.Substring(0, nSeparator);

                            strFieldValue = strFieldValue.Trim();

                        _strFileLine = _strFileLine.Substring(nSeparator + 1);
                    }
                    // After the last header field is consumed, any separator still left means the
                    // row has more columns than the header, so an error is shown and the row
                    // fails.
                    if (i == _FieldNames.Count - 1) //this is the last element
                    {
                        if (_strFileLine.IndexOf(_strSeparator) >= 0)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ColumnMisMatchMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            return (false);
                        }
                    }
                }
                else
                {
                    // With no separator left, the rest of the line, trimmed of spaces and quotes,
                    // is the value.
                    _strFileLine = _strFileLine.Trim();
                    _strFileLine = _strFileLine.Trim('\"');
                    strFieldValue = _strFileLine;
                }


                KeyValuePair<string, PlantField> FieldName = _FieldNames[i];

                #region change param names to be used when creating plants to database format

                // PlantField.None columns add nothing to the container.
                switch (FieldName.Value)
                {
                    case PlantField.None:
                        {
                            #region not defined column 
                            // skip all not defined fields
                            break;
                            #endregion
                        }

                    default:
                        {
                            #region remaining plants

                            // Values are stored as strings unless one of the branches below picks
                            // Double or ElementId.
                            StorageType storageType = StorageType.String;
                            // With a type name column, its value is the family type name as it
                            // stands.
                            if (_bTypeNamePresent && FieldName.Value == PlantField.TypeName)
                            {
                                _FamilyImportContainer.FamilyTypeWrapper = new FamilyTypeWrapper(strFieldValue);
                            }
                            else if (!_bTypeNamePresent && FieldName.Value == PlantField.PlantScientificName )
                            {
                                if (_FamilyImportContainer.FamilyTypeWrapper == null)
                                {
                                    _FamilyImportContainer.FamilyTypeWrapper = new FamilyTypeWrapper("/" + strFieldValue);
                                }
                                else
                                {
                                    _FamilyImportContainer.FamilyTypeWrapper.FamilyTypeName = _FamilyImportContainer.FamilyTypeWrapper.FamilyTypeName + "/" + strFieldValue;
                                }
                            }
                            else if (!_bTypeNamePresent && FieldName.Value == PlantField.PlantCommonName)
                            {
                                if (_FamilyImportContainer.FamilyTypeWrapper == null)
                                {
                                    _FamilyImportContainer.FamilyTypeWrapper = new FamilyTypeWrapper(strFieldValue);
                                }
                                else
                                {
                                    _FamilyImportContainer.FamilyTypeWrapper.FamilyTypeName = strFieldValue + _FamilyImportContainer.FamilyTypeWrapper.FamilyTypeName;
                                }
                            }
                            else if (FieldName.Value == PlantField.Height || FieldName.Value == PlantField.PlantHeight || FieldName.Value == PlantField.PlantWidth || FieldName.Value == PlantField.CharacteristicsFoliageSize || FieldName.Value == PlantField.PlantSpacing)
                            {
                                // Length fields are stored as Double and passed to
                                // ConvertLinearValue with the file unit as source and decimal feet
                                // as target; an empty cell becomes 1.0 without conversion.
                                storageType = StorageType.Double;
                                if (FieldName.Value == PlantField.Height
                                    || FieldName.Value == PlantField.PlantHeight
                                    || FieldName.Value == PlantField.PlantWidth
                                    || FieldName.Value == PlantField.CharacteristicsFoliageSize
                                    || FieldName.Value == PlantField.PlantSpacing)
                                {
                                    double dConvertedValue = 1.0;
                                    if (strFieldValue != string.Empty)
                                    {
                                        dConvertedValue = RevitGeometry.ConvertLinearValue(ValueConversion.ToDouble(strFieldValue), _DisplayUnitType, DisplayUnitType.DUT_DECIMAL_FEET);                               
                                    }
                                    strFieldValue = ValueConversion.ToString(dConvertedValue);
                                }
                            }
                            else if (FieldName.Value == PlantField.PlantingSymbol || FieldName.Value == PlantField.GenericModelSymbol)
                            {
                                // Symbol fields are stored as ElementId with empty text, whatever
                                // the file holds.
                                storageType = StorageType.ElementId;
                                strFieldValue = String.Empty;
                            }
                            // The header text serves as both the parameter name and its display
                            // name, and export later matches columns by that display name.
                            FamilyParameterWrapper WFPW = new FamilyParameterWrapper(FieldName.Key, FieldName.Key, strFieldValue, storageType);
                            _FamilyImportContainer.FamilyParameterList.Add(WFPW);
                            break;
                            #endregion
                        }
                    #endregion
                }
            }
            // The list is sorted with FamilyParameterWrapperComparer, so its order follows that
            // comparer and not the file's column order.
            FamilyParameterWrapperComparer FPWC = new FamilyParameterWrapperComparer();
            _FamilyImportContainer.FamilyParameterList.Sort(FPWC);
            return (true);
        }
        #endregion

        #region export
        /// <summary>
        /// Writes one header row of parameter names and one row for each family type, with lengths
        /// converted out of decimal feet.
        /// </summary>
        public static void ExportToFile(Document _Document, string _strSeperator, string _strExportFileName, List<FamilyTypeContainer> _PlantListFamilyTypeList, List<ParameterColumn> _ParameterList)
        {
            string strRowData = string.Empty;
            int nFamilyTypeIndex = 0;
            int nColumnIndex = 0;
            if (System.IO.File.Exists(_strExportFileName))
            {
                // An existing file is overwritten only if the user answers Yes; No returns without
                // touching it.
                DialogResult wasOverwrite = RevitMessageBox.Show(EPShared.LocalRM.GetString("FileExistsOverwriteMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (wasOverwrite == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                // The writer truncates the file, and the ASCII encoder writes any character
                // outside ASCII as '?'.
                StreamWriter myWriter = new StreamWriter(_strExportFileName, false, Encoding.ASCII); 

                bool wereFoundFieldsWithLength = false;
                List<string> RowData = new List<string>();

                RowData.Clear();

                // The header is built from the localized name of each column's PlantField, and the
                // loop also notes whether any length column is present.
                for(nColumnIndex = 0;nColumnIndex<_ParameterList.Count;nColumnIndex++)
                {
                    if(_ParameterList[nColumnIndex].PlantField == PlantField.Height || _ParameterList[nColumnIndex].PlantField == PlantField.PlantHeight || _ParameterList[nColumnIndex].PlantField == PlantField.PlantWidth || _ParameterList[nColumnIndex].PlantField == PlantField.CharacteristicsFoliageSize || _ParameterList[nColumnIndex].PlantField == PlantField.PlantSpacing)
                    {
                        wereFoundFieldsWithLength = true;
                    }
                    RowData.Add(ManagePlants.GetPlantParamenterName(_ParameterList[nColumnIndex].PlantField));
                }

                FormatOptions formatOptions = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
                DisplayUnitType dut = formatOptions.DisplayUnits;

                // The same unit question as on import, but here values are converted from decimal
                // feet into the chosen unit; without OK the document unit is kept.
                if (wereFoundFieldsWithLength)
                {

                    List<string> warningOptions = new List<string>();
                    warningOptions.Add(EPShared.LocalRM.GetString("UseFeetUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseInchUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseMeterUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseCentimeterUnitsOption"));
                    warningOptions.Add(EPShared.LocalRM.GetString("UseMillimeterUnitsOption"));
                    int defaultOption = -1;
                    switch (dut)
                    {
                        case DisplayUnitType.DUT_DECIMAL_FEET:
                            defaultOption = 0;
                            break;
                        case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                        case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                        case DisplayUnitType.DUT_DECIMAL_INCHES:
                            defaultOption = 1;
                            break;
                        case DisplayUnitType.DUT_METERS:
                        case DisplayUnitType.DUT_METERS_CENTIMETERS:
                            defaultOption = 2;
                            break;
                        case DisplayUnitType.DUT_CENTIMETERS:
                            defaultOption = 3;
                            break;
                        case DisplayUnitType.DUT_MILLIMETERS:
                            defaultOption = 4;
                            break;
                    }
                    WarningOptionsForm fileOptionsForm = new WarningOptionsForm(_Document.PathName, "WritePlantFile", EPShared.LocalRM.GetString("FieldsFoundWithLengthMessage"), warningOptions, defaultOption);
                    fileOptionsForm.ShowDialog();
                    if (fileOptionsForm.DialogResult == DialogResult.OK)
                    {
                        if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseFeetUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_DECIMAL_FEET;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseInchUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_DECIMAL_INCHES;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseMeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_METERS;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseCentimeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_CENTIMETERS;
                        }
                        else if (string.Compare(fileOptionsForm.WarningOption, EPShared.LocalRM.GetString("UseMillimeterUnitsOption"), true) == 0)
                        {
                            dut = DisplayUnitType.DUT_MILLIMETERS;
                        }
                    }

                }

                // The header row is quoted in the same way as the data rows, so
                // ImportFileWithSeparator can read the file back.
                strRowData = GetFileLine(RowData, _strSeperator);                
                myWriter.WriteLine(strRowData);
                bool bWasParameterFound = false;
                List<string> FileRowInfo = new List<string>();
                FamilyParameterWrapper WithinFamilyParameterWrapper = null;
                // For each header column, the first parameter whose DisplayName matches the header
                // text (ignoring case) supplies the cell; with no match the cell is written empty,
                // so every row has as many cells as the header.
                for (int i = 0; i < _PlantListFamilyTypeList.Count; i++)
                {
                    nColumnIndex = 0;
                    for (; nColumnIndex < RowData.Count; nColumnIndex++)
                    {
                        nFamilyTypeIndex = 0;
                        for (; nFamilyTypeIndex < _PlantListFamilyTypeList[i].FamilyParameterList.Count; nFamilyTypeIndex++)
                        {
                            WithinFamilyParameterWrapper = _PlantListFamilyTypeList[i].FamilyParameterList[nFamilyTypeIndex];
                            if ( WithinFamilyParameterWrapper != null && string.Compare(RowData[nColumnIndex], WithinFamilyParameterWrapper.DisplayName, true) == 0)
                            {
                                // Lengths are recognized here by comparing DisplayName with the
                                // localized length parameter names rather than by PlantField; only
                                // those values are converted.
                                if (string.Compare(WithinFamilyParameterWrapper.DisplayName, EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) != 0
                                    && string.Compare(WithinFamilyParameterWrapper.DisplayName, EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) != 0
                                    && string.Compare(WithinFamilyParameterWrapper.DisplayName, EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) != 0
                                    && string.Compare(WithinFamilyParameterWrapper.DisplayName, EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) != 0
                                    && string.Compare(WithinFamilyParameterWrapper.DisplayName, EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) != 0)                                    
                                {
                                    FileRowInfo.Add(WithinFamilyParameterWrapper.Value);
                                }
                                else
                                {
                                    // An empty length value is written as 0.0; any other value
                                    // goes from decimal feet into dut.
                                    double dConvertedValue = 0.0;
                                    if (WithinFamilyParameterWrapper.Value != string.Empty)
                                    {
                                        dConvertedValue = RevitGeometry.ConvertLinearValue(ValueConversion.ToDouble(WithinFamilyParameterWrapper.Value), DisplayUnitType.DUT_DECIMAL_FEET, dut);
                                    }
                                    FileRowInfo.Add(ValueConversion.ToString(dConvertedValue));
                                }
                                bWasParameterFound = true;
                                break;
                            }
                        }
                        if (!bWasParameterFound)
                        {
                            FileRowInfo.Add(string.Empty);
                        }
                        else
                        {
                            // The flag is reset so that the next column starts out as not found.
                            bWasParameterFound = false;
                        }
                    }
                    strRowData = GetFileLine(FileRowInfo, _strSeperator);
                    myWriter.WriteLine(strRowData);
                    // The cell list is cleared so the next family type starts a new row.
                    FileRowInfo.Clear();
                }

                myWriter.Close();
                RevitMessageBox.Show(EPShared.LocalRM.GetString("ExportCompleteMessage"), EPShared.LocalRM.GetString("InformationString"), MessageBoxIcon.Information);
                // Starting the quoted file path opens the file in the program the shell associates
                // with it.
                System.Diagnostics.Process.Start("\"" + _strExportFileName + "\"");
            }
            catch (Exception ex)
            {
                // Any exception, including a failure to open the file, ends up here as an error
                // message and is not rethrown.
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Joins values into one line, each wrapped in quotes with its own quotes doubled. Example:
        /// A and say "hi" with "," give "A","say ""hi""" — the form PopulatePlantTableFields reads
        /// back.
        /// </summary>
        private static string GetFileLine(List<string> paRowData, string szSeperator)
        {
            string strFileLine = string.Empty;
            for (int i = 0; i < paRowData.Count; i++)
            {
                if (i != 0)
                {
                    strFileLine += szSeperator;
                }
                strFileLine += "\"";
                strFileLine += PadQuotesInString(paRowData[i]);
                strFileLine += "\"";
            }

            return (strFileLine);
        }
        /// <summary>
        /// Doubles every quote character; null or empty input comes back as an empty string,
        /// because adding null to a string adds nothing.
        /// </summary>
        private static string PadQuotesInString(string strToPad)
        {
            string strPaddedStr = string.Empty;
            int nIndex = -1;
            if (strToPad != null && strToPad != string.Empty)
            {
                // Each pass copies the text up to and including the next quote, adds a second
                // quote, and goes on after it. Example: a"b gives a""b.
                while ((nIndex = strToPad.IndexOf('\"')) >= 0)
                {
                    strPaddedStr += strToPad.Substring(0, nIndex + 1);
                    strPaddedStr += "\"";
                    strToPad = strToPad.Substring(nIndex + 1);
                }
            }
            strPaddedStr += strToPad;
            return (strPaddedStr);
        }

        /// <summary>
        /// Writes report lines as three quoted cells (level name, parameter, value), using the same
        /// overwrite prompt and error handling as the table export.
        /// </summary>
        public static void ExportToFile(string _strSeperator, string _strExportFileName, List<ExportReportLine> _ReportLineList)
        {
            string strFileLine = string.Empty;
            if (System.IO.File.Exists(_strExportFileName))
            {
                System.Windows.Forms.DialogResult wasOverwrite = RevitMessageBox.Show(EPShared.LocalRM.GetString("FileExistsOverwriteMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (wasOverwrite == DialogResult.No)
                {
                    return;
                }
            }

            try
            {
                StreamWriter myWriter = new StreamWriter(_strExportFileName, false, Encoding.ASCII);

                List<string> FileRowInfo = new List<string>();
                for (int i = 0; i < _ReportLineList.Count; i++)
                {
                    // Lines flagged BlankLine become empty lines in the file rather than a row of
                    // three empty cells.
                    if (!_ReportLineList[i].BlankLine)
                    {
                        FileRowInfo.Add(_ReportLineList[i].LevelName);
                        FileRowInfo.Add(_ReportLineList[i].Parameter);
                        FileRowInfo.Add(_ReportLineList[i].Value);
                        strFileLine = GetFileLine(FileRowInfo, _strSeperator);
                        myWriter.WriteLine(strFileLine);
                        // The cell list is cleared after each row so the next line starts with no
                        // cells.
                        FileRowInfo.Clear();
                    }
                    else
                    {
                        myWriter.WriteLine();
                    }
                }

                myWriter.Close();
                RevitMessageBox.Show(EPShared.LocalRM.GetString("ExportCompleteMessage"), EPShared.LocalRM.GetString("InformationString"), MessageBoxIcon.Information);
                System.Diagnostics.Process.Start("\"" + _strExportFileName + "\"");
            }
            catch (Exception ex)
            {
                RevitMessageBox.Show(ex.Message, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
            }
        }
        #endregion
    }
    #endregion
}
