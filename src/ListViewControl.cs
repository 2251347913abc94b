/*
 * Adds in-place cell editing to a details-mode list view. A mouse press records the row and
 * pointer X, and a click or Enter then calls Draw, which finds the column and lays one hidden
 * editor over that cell. The editor is chosen by comparing the row's first-column text,
 * case-insensitively, with localized names: an options list, a material list, a file box with
 * browse button, a color button, a folder box with browse button, or a plain text box. Each editor
 * writes its value back into the shared current row and column on Enter, Tab, focus loss, list
 * selection or dialog OK, then hides and raises OnListViewItemChanged with the row index. Escape
 * hides the editor without writing, resets the selected column to zero and calls OverrideKeyUp on
 * the nearest BaseDialog ancestor. The flag m_bHandleListViewItem is cleared while a commit runs,
 * so a focus loss raised during that commit does not write the cell a second time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using static DraviLix.EPShared;
 
namespace DraviLix
{
	/// <summary>
	/// Raised when the value of a list view item has been edited.
	/// </summary>
	public delegate void ListViewItemChanged(int _nIndex);

    /// <summary>
    /// QuantumListView is a ListView control which enables in-place editing
    /// of its sub items. It supports text edit, option and material combo boxes,
    /// file picker, directory picker and color picker.
    /// </summary>
    public class QuantumListView : ListView
    {
        #region Class Member Declarations
        /// <summary>
        /// Raised after a cell value has been written back, with the index of the row that changed;
        /// every commit path checks for subscribers before invoking it.
        /// </summary>
        public event ListViewItemChanged OnListViewItemChanged;

        /// <summary>
        /// Plain text editor, used by Draw for rows that match no other list and by SetFocus; it
        /// starts zero wide and hidden until it is placed over a cell.
        /// </summary>
        private TextBox m_EditBox = new TextBox();
        /// <summary>
        /// Text half of the file picker; Draw makes it 35 pixels narrower than the column so
        /// m_FileOpenButton fits beside it in the same cell.
        /// </summary>
        private TextBox m_FileEditBox = new TextBox();
        /// <summary>
        /// Opens the file dialog; a path picked there is written and announced at once, without
        /// waiting for Enter.
        /// </summary>
        private Button m_FileOpenButton = new Button();
        /// <summary>
        /// Text half of the folder picker, laid out the same way as the file editor.
        /// </summary>
        private TextBox m_DirectoryEditBox = new TextBox();
        private Button m_DirectoryOpenButton = new Button();
        /// <summary>
        /// Shows the cell's color as a small swatch image beside the cell text; clicking it opens a
        /// color dialog.
        /// </summary>
        private Button m_ColorOpenButton = new Button();
        /// <summary>
        /// Choice list for option rows; a new pick is written to the cell at once by CmbSelected.
        /// </summary>
        private ComboBox m_OptionsCmbBox = new ComboBox();
        /// <summary>
        /// Choice list for material rows, committed by MaterialCmbSelected in the same way as the
        /// options box.
        /// </summary>
        private ComboBox m_CmbBox = new ComboBox();

        /// <summary>
        /// Row being edited, set by a mouse press, by Enter in the list or through CurrListItem;
        /// every commit writes into a sub item of this row.
        /// </summary>
        private ListViewItem m_ListItem;
        /// <summary>
        /// Pointer X from the last mouse press, in list coordinates; the mouse path of Draw maps it
        /// to a column.
        /// </summary>
        private int m_nX;
        private int m_nY;
        /// <summary>
        /// Cell text captured when an editor opens; it seeds the editor and is used to find the
        /// current entry in a combo box.
        /// </summary>
        private string m_strSubItemText;
        /// <summary>
        /// Column index of the cell under edit; 0 means no editable cell, since the first column
        /// holds the row name and Draw never opens an editor on it.
        /// </summary>
        private int m_nSubItemSelected;

		public DialogType m_DlgType;
        /// <summary>
        /// True when editing was started with Enter rather than the mouse; Draw then edits column 1
        /// without a hit test.
        /// </summary>
        private bool m_bKeyBoard;
        /// <summary>
        /// Cleared while a commit runs and set again afterwards; the focus-loss handlers and the
        /// Enter and Tab paths skip their work while it is false, so one edit is not written twice.
        /// </summary>
        private bool m_bHandleListViewItem = true;

        // Height of the pop-up controls
        private const int m_nPopupControlHeight = 20;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the list at a fixed 430 by 280 size and creates all eight editors, hidden and
        /// zero wide, as children of the list, so their locations are in list coordinates.
        /// </summary>
        public QuantumListView()
        {
            Dock = DockStyle.None;
            FullRowSelect = true;
            // The minimum size equals the starting size, so the anchored list can grow with its
            // parent but not shrink below 430 by 280.
            MinimumSize = new Size(430, 280);
            Name = "QuantumListView";
            Size = new Size(430, 280);
            Location = new Point(10, 3);
            TabIndex = 0;
            // Details view is needed: Draw works with column widths and sub items, which only this
            // view lays out as a grid.
            View = View.Details;

            // Register the events
            MouseDown             += ListViewMouseDown;
            // Draw, run on Click, relies on the row and X that ListViewMouseDown stores when the
            // mouse is pressed.
            KeyDown               += ListViewKeyDown;
            Click                 += ListViewSingleClick;
            // Moving a column edge redraws the open editor so it follows the new column bounds.
            ColumnWidthChanging   += ColumnWidthChanged;
                
            GridLines  = true;
            // Draw positions editors by summing column widths from a left edge at zero, which
            // matches the screen only while the view cannot scroll sideways.
            Scrollable = false;
            OwnerDraw  = false;

            Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // Set the default height of the control
            m_EditBox.Size = new Size(0, m_nPopupControlHeight);
            m_EditBox.Location = new Point(0, 0);
            // Added to Controls so the box floats over the list cells; it stays hidden until Draw
            // places and shows it.
            Controls.AddRange(new Control[] { m_EditBox });
            m_EditBox.KeyPress += EditOver;
            m_EditBox.LostFocus += FocusOver;
            m_EditBox.BackColor = Color.White;
            m_EditBox.BorderStyle = BorderStyle.Fixed3D;
            // Every editor starts hidden; Draw shows at most one editor kind per call, choosing it
            // by row name.
            m_EditBox.Hide();
            m_EditBox.Text = "";

            m_FileEditBox.Size = new Size(0, m_nPopupControlHeight);
            m_FileEditBox.Location = new Point(0, 0);
            Controls.AddRange(new Control[] { m_FileEditBox });
            m_FileEditBox.KeyPress += FileEditEditOver;
            m_FileEditBox.LostFocus += FileEditFocusOver;
            m_FileEditBox.BackColor = Color.White;
            m_FileEditBox.BorderStyle = BorderStyle.Fixed3D;
            m_FileEditBox.Hide();
            m_FileEditBox.Text = "";

            Controls.AddRange(new Control[] { m_FileOpenButton });
            m_FileOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_FileOpenButton.Location = new Point(0, 0);
            // The browse buttons keep the normal control color so they stand apart from the white
            // edit boxes.
            m_FileOpenButton.BackColor = Control.DefaultBackColor;
            m_FileOpenButton.Click += FileOpenButtonClick;
            m_FileOpenButton.Text = "...";
            m_FileOpenButton.Hide();

            m_DirectoryEditBox.Size = new Size(0, m_nPopupControlHeight);
            m_DirectoryEditBox.Location = new Point(0, 0);
            Controls.AddRange(new Control[] { m_DirectoryEditBox });
            m_DirectoryEditBox.KeyPress += DirectoryEditEditOver;
            m_DirectoryEditBox.LostFocus += DirectoryEditFocusOver;
            m_DirectoryEditBox.BackColor = Color.White;
            m_DirectoryEditBox.BorderStyle = BorderStyle.Fixed3D;
            m_DirectoryEditBox.Hide();
            m_DirectoryEditBox.Text = "";

            Controls.AddRange(new Control[] { m_DirectoryOpenButton });
            m_DirectoryOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_DirectoryOpenButton.Location = new Point(0, 0);
            m_DirectoryOpenButton.BackColor = Control.DefaultBackColor;
            m_DirectoryOpenButton.Click += DirectoryOpenButtonClick;
            m_DirectoryOpenButton.Text = "...";
            m_DirectoryOpenButton.Hide();

            Controls.AddRange(new Control[] { m_ColorOpenButton });
            m_ColorOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_ColorOpenButton.Location = new Point(0, 0);
            // The swatch image sits at the left edge of the button, with the color text to its
            // right.
            m_ColorOpenButton.ImageAlign = ContentAlignment.MiddleLeft;
            m_ColorOpenButton.BackColor = Control.DefaultBackColor;
            m_ColorOpenButton.Click += ColorOpenButtonClick;
            m_ColorOpenButton.LostFocus += ColorFocusOver;
            m_ColorOpenButton.KeyPress += ColorKeyPress;
            m_ColorOpenButton.Text = string.Empty;
            m_ColorOpenButton.Hide();

            Controls.AddRange(new Control[] { m_OptionsCmbBox });
            // Selection changes commit immediately; Draw detaches this handler while it presets
            // the index so opening the box writes nothing.
            m_OptionsCmbBox.SelectedIndexChanged += CmbSelected;
            m_OptionsCmbBox.LostFocus += CmbFocusOver;
            m_OptionsCmbBox.KeyPress += CmbKeyPress;
            m_OptionsCmbBox.BackColor = Color.White;
            // DropDownList style allows only listed entries, so the text written back is always
            // the ToString of one of the Items.
            m_OptionsCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_OptionsCmbBox.Hide();

            Controls.AddRange(new Control[] { m_CmbBox });
            // Material box handlers mirror the options box: selection commits, focus loss and
            // Enter or Escape only hide.
            m_CmbBox.SelectedIndexChanged += MaterialCmbSelected;
            m_CmbBox.LostFocus += MaterialCmbFocusOver;
            m_CmbBox.KeyPress += MaterialCmbKeyPress;
            m_CmbBox.BackColor = Color.White;
            m_CmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CmbBox.Hide();
        }

        /// <summary>
        /// Same setup as the default constructor, but the caller's width and height become both the
        /// size and the minimum size; the editors are created in the same hidden, zero-wide state.
        /// </summary>
        public QuantumListView(int _nWidth, int _nHeight)
        {
            Dock = DockStyle.None;
            FullRowSelect = true;
            MinimumSize = new Size(_nWidth, _nHeight);
            Name = "QuantumListView";
            Size = new Size(_nWidth, _nHeight);
            Location = new Point(10, 3);
            TabIndex = 0;
            View = View.Details;

            // Register the events
            MouseDown               += ListViewMouseDown;
            KeyDown                 += ListViewKeyDown;
            Click                   += ListViewSingleClick;
            ColumnWidthChanging     += ColumnWidthChanged;

            GridLines = true;
            Scrollable = false;
            OwnerDraw = false;

            // Set the default height of the control
            m_EditBox.Size = new Size(0, m_nPopupControlHeight);
            m_EditBox.Location = new Point(0, 0);
            Controls.AddRange(new Control[] { m_EditBox });
            m_EditBox.KeyPress += EditOver;
            m_EditBox.LostFocus += FocusOver;
            m_EditBox.BackColor = Color.White;
            m_EditBox.BorderStyle = BorderStyle.Fixed3D;
            m_EditBox.Hide();
            m_EditBox.Text = "";

            Controls.AddRange(new Control[] { m_OptionsCmbBox });
            m_OptionsCmbBox.SelectedIndexChanged += CmbSelected;
            m_OptionsCmbBox.LostFocus += CmbFocusOver;
            m_OptionsCmbBox.KeyPress += CmbKeyPress;
            m_OptionsCmbBox.BackColor = Color.White;
            m_OptionsCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_OptionsCmbBox.Hide();

            Controls.AddRange(new Control[] { m_CmbBox });
            m_CmbBox.SelectedIndexChanged += MaterialCmbSelected;
            m_CmbBox.LostFocus += MaterialCmbFocusOver;
            m_CmbBox.KeyPress += MaterialCmbKeyPress;
            m_CmbBox.BackColor = Color.White;
            m_CmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CmbBox.Hide();

            m_FileEditBox.Size = new Size(0, m_nPopupControlHeight);
            m_FileEditBox.Location = new Point(0, 0);
            Controls.AddRange(new Control[] { m_FileEditBox });
            m_FileEditBox.KeyPress += FileEditEditOver;
            m_FileEditBox.LostFocus += FileEditFocusOver;
            m_FileEditBox.BackColor = Color.White;
            m_FileEditBox.BorderStyle = BorderStyle.Fixed3D;
            m_FileEditBox.Hide();
            m_FileEditBox.Text = "";

            Controls.AddRange(new Control[] { m_FileOpenButton });
            m_FileOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_FileOpenButton.Location = new Point(0, 0);
            m_FileOpenButton.BackColor = Control.DefaultBackColor;
            m_FileOpenButton.Click += FileOpenButtonClick;
            m_FileOpenButton.Text = "...";
            m_FileOpenButton.Hide();

            m_DirectoryEditBox.Size = new Size(0, m_nPopupControlHeight);
            m_DirectoryEditBox.Location = new Point(0, 0);
            Controls.AddRange(new Control[] { m_DirectoryEditBox });
            m_DirectoryEditBox.KeyPress += DirectoryEditEditOver;
            m_DirectoryEditBox.LostFocus += DirectoryEditFocusOver;
            m_DirectoryEditBox.BackColor = Color.White;
            m_DirectoryEditBox.BorderStyle = BorderStyle.Fixed3D;
            m_DirectoryEditBox.Hide();
            m_DirectoryEditBox.Text = "";

            Controls.AddRange(new Control[] { m_DirectoryOpenButton });
            m_DirectoryOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_DirectoryOpenButton.Location = new Point(0, 0);
            m_DirectoryOpenButton.BackColor = Control.DefaultBackColor;
            m_DirectoryOpenButton.Click += DirectoryOpenButtonClick;
            m_DirectoryOpenButton.Text = "...";
            m_DirectoryOpenButton.Hide();

            Controls.AddRange(new Control[] { m_ColorOpenButton });
            m_ColorOpenButton.Size = new Size(0, m_nPopupControlHeight);
            m_ColorOpenButton.Location = new Point(0, 0);
            m_ColorOpenButton.ImageAlign = ContentAlignment.MiddleLeft;
            m_ColorOpenButton.BackColor = Control.DefaultBackColor;
            m_ColorOpenButton.Click += ColorOpenButtonClick;
            m_ColorOpenButton.LostFocus += ColorFocusOver;
            m_ColorOpenButton.KeyPress += ColorKeyPress;
            m_ColorOpenButton.Text = string.Empty;
            m_ColorOpenButton.Hide();
        }
        #endregion

        /// <summary>
        /// Opens a color dialog seeded with the color parsed from the cell, if the text parses. On
        /// OK the cell gets the color's name for a named color; otherwise a resource prefix, a
        /// space and R-G-B, so red 12, green 34, blue 56 gives the prefix followed by 12-34-56.
        /// Cancel leaves the cell unchanged.
        /// </summary>
        private void ColorOpenButtonClick(object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                Color currentColor = default(Color);
                // Parses the current cell text; when parsing fails the dialog opens with its
                // default color.
                bool bFoundColor = RevitUtility.FindColorFromString(m_ListItem.SubItems[m_nSubItemSelected].Text, ref currentColor);
                if (bFoundColor)
                    colorDialog.Color = currentColor;

                // The dialog is modal, so the rest of this method runs only after the user closes
                // it.
                DialogResult dialogResult = colorDialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // Named colors are stored by name; any other color is stored as the prefix
                    // plus its three channel values separated by hyphens.
                    if (colorDialog.Color.IsNamedColor)
                        m_ListItem.SubItems[m_nSubItemSelected].Text = colorDialog.Color.Name;
                    else
                        m_ListItem.SubItems[m_nSubItemSelected].Text = ApplicationUtility.GetString("RGBString") + " " + Convert.ToString(colorDialog.Color.R) + "-" + Convert.ToString(colorDialog.Color.G) + "-" + Convert.ToString(colorDialog.Color.B);
                }
                // The button is hidden whether or not a color was chosen.
                m_ColorOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// Opens a single-file picker titled and filtered from resources; on OK writes the full
        /// path into the cell and raises the change notice. Both file editor parts are hidden after
        /// OK and after Cancel.
        /// </summary>
        private void FileOpenButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Title = LocalRM.GetString("SelectTemplateMessage");
                // RestoreDirectory puts the process working directory back after the dialog
                // closes, so later relative paths are not affected by browsing.
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = ApplicationUtility.GetString("TemplateFilePickerFilter");
                fileDialog.Multiselect = false;
                DialogResult dialogResult = fileDialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // The chosen path replaces the cell directly; text typed in the file box but
                    // not yet committed is dropped.
                    m_ListItem.SubItems[m_nSubItemSelected].Text = fileDialog.FileName;
                    if (OnListViewItemChanged != null)
                    {
                        OnListViewItemChanged.Invoke(m_ListItem.Index);
                    }
                }
                // Both parts are hidden here; the file box text is not written back, as the cell
                // was already set above on OK.
                m_FileEditBox.Hide();
                m_FileOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// Folder counterpart of FileOpenButtonClick: on OK the chosen folder path is written and
        /// announced, and both folder editor parts are hidden either way.
        /// </summary>
        private void DirectoryOpenButtonClick(object sender, EventArgs e)
        {
            FolderBrowserDialog fbdDialog = new FolderBrowserDialog();
            fbdDialog.ShowNewFolderButton = true;
            if (m_ListItem.SubItems[m_nSubItemSelected].Text != string.Empty)
            {
                // Path.GetDirectoryName gives the parent of the stored path, so for
                // C:\Data\Library the browser opens at C:\Data.
                fbdDialog.SelectedPath = Path.GetDirectoryName(m_ListItem.SubItems[m_nSubItemSelected].Text);
            }
            // The cell changes only on OK, and the change notice is raised with it.
            if (fbdDialog.ShowDialog() == DialogResult.OK)
            {
                m_ListItem.SubItems[m_nSubItemSelected].Text = fbdDialog.SelectedPath;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
            }
            m_DirectoryEditBox.Hide();
            m_DirectoryOpenButton.Hide();
            m_bHandleListViewItem = true; // Now allow the List View to process the messages again
        }

        /// <summary>
        /// Hides every child control, which includes all the in-place editors, without writing any
        /// pending editor text to the cell.
        /// </summary>
        public void RefreshListView()
        {
            foreach (Control contrl in Controls)
            {
                contrl.Hide();
            }
        }

        // Edit boxes events
        #region Edit boxes events
        private void EditOver(object sender, KeyPressEventArgs e)
        {
            // Enter and Tab both commit the text box into the current cell; Escape, tested
            // separately below, hides it and leaves the cell as it was.
            if (e.KeyChar == ((char)Keys.Enter))
            {
                // Marks Enter as handled so the text box does not act on the key itself.
                e.Handled = true;
                // If a commit is already running, Enter is swallowed and nothing is written.
                if (m_bHandleListViewItem)
                {
                    m_bHandleListViewItem = false;
                    // The text is written before the box is hidden; if hiding moves focus and
                    // raises FocusOver, that handler finds the flag cleared and does not write
                    // again.
                    m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                    if(OnListViewItemChanged != null)
                    {
                        OnListViewItemChanged.Invoke(m_ListItem.Index);
                    }
                    m_EditBox.Hide();
                    m_bHandleListViewItem = true; // Now allow the List View to process the messages again
                }
            }
            else if (e.KeyChar == ((char)Keys.Tab) && (m_bHandleListViewItem))
            {
                // Handle list view item
                m_bHandleListViewItem = false;
                // Tab commits exactly as Enter does, but only while no other commit is running.
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_EditBox.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }

            // Escape writes nothing; the cell keeps the text it had when the box opened.
            if(e.KeyChar == ((char)Keys.Escape))
            {
                m_bHandleListViewItem = false;
                m_EditBox.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
                // Release the selection, remove exclusive focus
                m_nSubItemSelected = 0;

                // Find the parent BaseDialog
                BaseDialog parentForm = null;
                // Walks up the parent chain to the nearest BaseDialog. If there is none, nothing
                // further happens.
                for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                {
                    parentForm = contrl as BaseDialog;
                    if (parentForm != null)
                    {
                        // This will ensure that the right item is checked/unchecked in the tree view
                        // on clicking the Escape button
                        parentForm.OverrideKeyUp();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the text box when it loses focus, then returns focus to the list.
        /// </summary>
        private void FocusOver(object sender, System.EventArgs e)
        {
            // Handle list view item
            if (m_bHandleListViewItem)
            {
                m_bHandleListViewItem = false;
                // The cell receives whatever is in the box, even unchanged text, and the change
                // notice is raised in every case.
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_EditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_EditBox.Hide();

                // Repaints so the new text shows, then makes the first selected row the focused
                // one before taking focus back; this needs a selected row, since SelectedItems[0]
                // is read.
                this.Refresh();
                FocusedItem = SelectedItems[0];
                Focus();

                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// File-box counterpart of EditOver: the same Enter, Tab and Escape handling, also hiding
        /// the browse button each time.
        /// </summary>
        private void FileEditEditOver(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter))
            {
                e.Handled = true;
                if (m_bHandleListViewItem)
                {
                    m_bHandleListViewItem = false;
                    // Typed text is written as the cell value as it stands, the same way a path
                    // picked in the dialog is.
                    m_ListItem.SubItems[m_nSubItemSelected].Text = m_FileEditBox.Text;
                    if(OnListViewItemChanged != null)
                    {
                        OnListViewItemChanged.Invoke(m_ListItem.Index);
                    }
                    m_FileEditBox.Hide();
                    m_FileOpenButton.Hide();
                    m_bHandleListViewItem = true; // Now allow the List View to process the messages again
                }
            }
            else if (e.KeyChar == ((char)Keys.Tab) && (m_bHandleListViewItem))
            {
                // Handle list view item
                m_bHandleListViewItem = false;
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_FileEditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_FileEditBox.Hide();
                m_FileOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }

            // Escape leaves the cell with its earlier path and closes both file editor parts.
            if(e.KeyChar == ((char)Keys.Escape))
            {
                m_bHandleListViewItem = false;
                m_FileEditBox.Hide();
                m_FileOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again

                // Release the selection, remove exclusive focus
                m_nSubItemSelected = 0;

                // Find the parent BaseDialog
                BaseDialog parentForm = null;
                for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                {
                    parentForm = contrl as BaseDialog;
                    if (parentForm != null)
                    {
                        // This will ensure that the right item is checked/unchecked in the tree view
                        // on clicking the Escape button
                        parentForm.OverrideKeyUp();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the typed path when the file box loses focus, hides both parts and refocuses the
        /// list.
        /// </summary>
        private void FileEditFocusOver(object sender, System.EventArgs e)
        {
            // Handle list view item
            if (m_bHandleListViewItem)
            {
                m_bHandleListViewItem = false;
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_FileEditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_FileEditBox.Hide();
                m_FileOpenButton.Hide();

                this.Refresh();
                // Needs a selected row, as SelectedItems[0] is read before focus returns to the
                // list.
                FocusedItem = SelectedItems[0];
                Focus();

                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// Folder-box counterpart of EditOver, hiding the folder button together with the box.
        /// </summary>
        private void DirectoryEditEditOver(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter))
            {
                e.Handled = true;
                if (m_bHandleListViewItem)
                {
                    m_bHandleListViewItem = false;
                    // Enter writes the typed folder path; the folder dialog is not involved.
                    m_ListItem.SubItems[m_nSubItemSelected].Text = m_DirectoryEditBox.Text;
                    if(OnListViewItemChanged != null)
                    {
                        OnListViewItemChanged.Invoke(m_ListItem.Index);
                    }
                    m_DirectoryEditBox.Hide();
                    m_DirectoryOpenButton.Hide();
                    m_bHandleListViewItem = true; // Now allow the List View to process the messages again
                }
            }
            else if (e.KeyChar == ((char)Keys.Tab) && (m_bHandleListViewItem))
            {
                // Handle list view item
                m_bHandleListViewItem = false;
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_DirectoryEditBox.Text;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_DirectoryEditBox.Hide();
                m_DirectoryOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }

            if(e.KeyChar == ((char)Keys.Escape))
            {
                // Escape closes the folder editor without writing, then resets the column and
                // notifies the parent dialog.
                m_bHandleListViewItem = false;
                m_DirectoryEditBox.Hide();
                m_DirectoryOpenButton.Hide();
                m_bHandleListViewItem = true; // Now allow the List View to process the messages again

                // Release the selection, remove exclusive focus
                m_nSubItemSelected = 0;

                // Find the parent BaseDialog
                BaseDialog parentForm = null;
                for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                {
                    parentForm = contrl as BaseDialog;
                    if (parentForm != null)
                    {
                        // This will ensure that the right item is checked/unchecked in the tree view
                        // on clicking the Escape button
                        parentForm.OverrideKeyUp();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Focus-loss commit for the folder box, matching FileEditFocusOver step for step.
        /// </summary>
        private void DirectoryEditFocusOver(object sender, System.EventArgs e)
        {
            // Handle list view item
            if (m_bHandleListViewItem)
            {
                m_bHandleListViewItem = false;
                m_ListItem.SubItems[m_nSubItemSelected].Text = m_DirectoryEditBox.Text;
                if(OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_DirectoryEditBox.Hide();
                m_DirectoryOpenButton.Hide();

                this.Refresh();
                FocusedItem = SelectedItems[0];
                Focus();

                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// Raises the change notice and hides the color button when it loses focus; it writes no
        /// text itself, as the cell text is set only by ColorOpenButtonClick.
        /// </summary>
        private void ColorFocusOver(object sender, System.EventArgs e)
        {
            // Handle list view item
            if (m_bHandleListViewItem)
            {
                m_bHandleListViewItem = false;
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
                m_ColorOpenButton.Hide();

                this.Refresh();
                // As in the other focus handlers, the first selected row becomes the focused row
                // before the list takes focus.
                FocusedItem = SelectedItems[0];
                this.Focus();

                m_bHandleListViewItem = true; // Now allow the List View to process the messages again
            }
        }

        /// <summary>
        /// Hides any editor that is showing; used when a click lands on the first column and when
        /// Escape is pressed in the list.
        /// </summary>
        private void HideSelectedControls()
        {
            if (m_FileEditBox.Visible)
                m_FileEditBox.Hide();
            if (m_FileOpenButton.Visible)
                m_FileOpenButton.Hide();
            if (m_DirectoryEditBox.Visible)
                m_DirectoryEditBox.Hide();
            if (m_DirectoryOpenButton.Visible)
                m_DirectoryOpenButton.Hide();
            if (m_OptionsCmbBox.Visible)
                m_OptionsCmbBox.Hide();
            if (m_CmbBox.Visible)
                m_CmbBox.Hide();
            if (m_ColorOpenButton.Visible)
                m_ColorOpenButton.Hide();
            if (m_EditBox.Visible)
                m_EditBox.Hide();
        }
        #endregion

        // List view events
        #region List view events

        private void ColumnWidthChanged(object sender, ColumnWidthChangingEventArgs e)
        {
            // Draw repeats the column hit test with the stored pointer X, so after a resize the
            // editor may move to whichever column now lies under that X.
            if (m_ListItem != null)
                Draw();
        }

        /// <summary>
        /// Opens the editor for the cell recorded by the preceding mouse press.
        /// </summary>
        public void ListViewSingleClick(object sender, System.EventArgs e)
        {
            Draw();
        }

        /// <summary>
        /// Finds the column to edit, then chooses and places one editor by the row's first-column
        /// text. With the mouse, widths are summed from the left: with widths 100, 150, 200 and X =
        /// 180, column 1 spans 100 to 250 and is chosen. X inside column 0, or exactly on an edge
        /// such as 100, leaves the selection at 0, hides all editors and returns.
        /// </summary>
        private void Draw()
        {
            // Left edge of the sub item under the pointer
            int nSubItemUnderMouse = 0;

            // Right edge of the sub item under the pointer
            int nSubItemLocationX = Columns[0].Width;

            if (!m_bKeyBoard)
            {
                // Default selection
                m_nSubItemSelected = 0;

                int nX = m_nX;

                // Column 0 is skipped because it holds the row name; each pass moves the left edge
                // to the previous right edge.
                for (int nIndexSubItem = 1; nIndexSubItem < Columns.Count; nIndexSubItem++)
                {
                    nSubItemUnderMouse = nSubItemLocationX;

                    nSubItemLocationX = nSubItemLocationX + Columns[nIndexSubItem].Width;
                    // Strict comparisons: a point exactly on a column edge matches neither column.
                    if (nX > nSubItemUnderMouse && nX < nSubItemLocationX)
                    {
                        // Found the sub item beneath the pointer
                        m_nSubItemSelected = nIndexSubItem;
                        break;
                    }
                }

                // return if the sub-item selected is the first item
                // this is true when the pointer points at the 
                // first column in the list view
                if (m_nSubItemSelected == 0)
                {
                    // Clicking the row name closes any open editor without writing its text.
                    HideSelectedControls();
                    return;
                }

            }
            else
            {
                // Keyboard path: always column 1, spanning from the end of column 0 to the end of
                // column 1; m_nX is not read here.
                nSubItemUnderMouse = nSubItemLocationX;

                nSubItemLocationX = nSubItemLocationX + Columns[1].Width;
                m_nSubItemSelected = 1;
            }

            // Terrain Type we cannot have it both as an area and spacing, 
            // so go back to the original.
            if ((string.Compare(LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), m_ListItem.SubItems[0].Text, true) == 0) &&
                (string.Compare(Convert.ToString(m_OptionsCmbBox.SelectedItem), LocalRM.GetString("AreaPlantMixFamilyParameter"), true) == 0))
            {
                // Shows an error and opens no editor when the row is the spacing row while the
                // options box holds the area entry; SelectedItem is whatever was last chosen in
                // that shared box.
                RevitMessageBox.Show(LocalRM.GetString("NoAreaSpacingMethod"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // All matching below uses the row name, compared case-insensitively with localized
            // resource strings; the captured cell text seeds the chosen editor.
            m_strSubItemText = m_ListItem.SubItems[m_nSubItemSelected].Text;
            string strColumnHeader = Columns[m_nSubItemSelected].Text;
            string strListViewItem = m_ListItem.SubItems[0].Text;

            // Options
            if (string.Compare(LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("EdgePathWalkFamilyParameter"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("MowingStripPathWalkFamilyParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("SideWalkLocationLineParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("StreetCurbDisplayParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("MassCreationOnlyMode"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("SiteComponentPromptForStartingSide"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("UseSharedElevation"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("RetainingWallSlopeProjectionParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("CheckForUpdateNotification"), strListViewItem, true) == 0)

            {
                // Sub item selected
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // The options box is ten pixels narrower than the column and raised four pixels to
                // line up with the row; the material and color editors use the same offsets.
                m_OptionsCmbBox.Width = Columns[m_nSubItemSelected].Width - 10;
                m_OptionsCmbBox.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
                m_OptionsCmbBox.Show();
                // Showing the box before presetting the index lets it take focus straight after.
                m_OptionsCmbBox.SelectAll();

                // FindString matches by prefix. If nothing matches and nothing is selected yet,
                // the first entry is chosen. The selection handler is detached while the index
                // is set, so the box stays open for the user.
                m_OptionsCmbBox.SelectedIndexChanged -= CmbSelected;
                // For example, with items Left and Right and cell text Right, FindString returns 1
                // and that entry is shown as current.
                int index = m_OptionsCmbBox.FindString(m_strSubItemText);
                if (index >= 0)
                    m_OptionsCmbBox.SelectedIndex = index;
                else if (m_OptionsCmbBox.SelectedIndex < 0 && m_OptionsCmbBox.Items.Count > 0)
                    m_OptionsCmbBox.SelectedIndex = 0;
                m_OptionsCmbBox.SelectedIndexChanged += CmbSelected;

                // Focus on the box lets Enter, Escape and focus loss reach its handlers.
                m_OptionsCmbBox.Focus();
            }
            else if (string.Compare(LocalRM.GetString("StreetPavementSurfaceParameter"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("StreetCurbMaterialParameter"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("StepsMaterialParameter"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("ParkingLotParkingPavementSurfaceParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("RetainingWallMaterialParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("SideWalkPavementSurfaceParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("ProposedToposurfaceMaterialParameter"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("ParkingLotIslandToposurfaceMaterialParameter"), strListViewItem, true) == 0)
            
            {
                // Sub item selected
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // Material rows get the material box, placed and preselected exactly like the
                // options box above.
                m_CmbBox.Width = Columns[m_nSubItemSelected].Width - 10;
                m_CmbBox.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
                m_CmbBox.Show();
                m_CmbBox.SelectAll();

                m_CmbBox.SelectedIndexChanged -= MaterialCmbSelected;
                // Prefix match against the current cell text, with the first entry as fallback
                // when nothing matches and nothing is selected.
                int index = m_CmbBox.FindString(m_strSubItemText);
                if (index >= 0)
                    m_CmbBox.SelectedIndex = index;
                else if (m_CmbBox.SelectedIndex < 0 && m_CmbBox.Items.Count > 0)
                    m_CmbBox.SelectedIndex = 0;
                m_CmbBox.SelectedIndexChanged += MaterialCmbSelected;

                m_CmbBox.Focus();
            }

            // Template file options
            else if (string.Compare(LocalRM.GetString("MassTemplateFileNameString"), strListViewItem, true) == 0 ||
                    string.Compare(LocalRM.GetString("StreetMassTemplateFileNameString"), strListViewItem, true) == 0 ||
                    string.Compare(LocalRM.GetString("CurbMassTemplateFileNameString"), strListViewItem, true) == 0 ||
                    string.Compare(LocalRM.GetString("SidewalkMassTemplateFileNameString"), strListViewItem, true) == 0 ||
                    string.Compare(LocalRM.GetString("RetainingWallMassTemplateFileNameString"), strListViewItem, true) == 0)
            {
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // The file box takes the column width less 35, and the 25-pixel button starts 35
                // pixels before the column's right edge; for a column from 100 to 300 the box
                // covers 100 to 265 and the button 265 to 290.
                m_FileEditBox.Width = Columns[m_nSubItemSelected].Width - 35;
                m_FileEditBox.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
                // The button takes the edit box's height, 20 pixels as set in the constructor, so
                // both line up on the row.
                m_FileOpenButton.Size = new Size(25, m_FileEditBox.Height);
                m_FileOpenButton.Location = new Point(nSubItemLocationX - 35, m_ListItem.Bounds.Y - 4);
                m_FileOpenButton.Show();
                m_FileEditBox.Show();
                m_FileEditBox.Text = m_strSubItemText;
                // Kept so SetFilePickerFocus can later put this path back into column 1.
                m_strPreviousFilePath = m_strSubItemText;
            }
            // Color options
            else if (string.Compare(LocalRM.GetString("SoftTerrainLineSubCategoryColor"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("SidewalkLineSubCategoryColor"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("RetainingWallLineSubCategoryColor"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("StreetLineSubCategoryColor"), strListViewItem, true) == 0 || 
                string.Compare(LocalRM.GetString("IntersectionLineSubCategoryColor"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("CurbLineSubCategoryColor"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("ParkingLotLineSubCategoryColor"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("FeatureLineLineSubCategoryColor"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("PointWipeoutLineSubCategoryColor"), strListViewItem, true) == 0)
            {
                // Sub item selected
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, 
                    nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // The color button spans the column less ten pixels and shows the cell text beside
                // a 15 by 8 swatch.
                m_ColorOpenButton.Width = Columns[m_nSubItemSelected].Width - 10;
                m_ColorOpenButton.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
            
                Color selectedColor = default(Color);
                bool bFoundColor = RevitUtility.FindColorFromString(m_ListItem.SubItems[m_nSubItemSelected].Text, ref selectedColor);
                Bitmap newBitmap = new Bitmap(15,8);
                // The swatch is filled pixel by pixel only when the text parses as a color;
                // otherwise the bitmap is left unfilled.
                if (bFoundColor)
                {
                    for (int nX = 0; nX < newBitmap.Width; nX++)
                        for (int nY = 0; nY < newBitmap.Height; nY++)
                            newBitmap.SetPixel(nX, nY, selectedColor);
                }
                m_ColorOpenButton.Image = newBitmap;
                m_ColorOpenButton.Show();
                m_ColorOpenButton.Text = m_strSubItemText;
                // Focus on the button lets Escape reach ColorKeyPress and focus loss reach
                // ColorFocusOver.
                m_ColorOpenButton.Focus();
            }
            else if (string.Compare(LocalRM.GetString("LibraryPath"), strListViewItem, true) == 0 ||
                string.Compare(LocalRM.GetString("SamplePath"), strListViewItem, true) == 0)
            {
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, 
                        nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // Folder rows use the same box and button layout as file rows: box width less 35,
                // button 25 wide.
                m_DirectoryEditBox.Width = Columns[m_nSubItemSelected].Width - 35;
                m_DirectoryEditBox.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
                m_DirectoryOpenButton.Size = new Size(25, m_DirectoryEditBox.Height);
                m_DirectoryOpenButton.Location = new Point(nSubItemLocationX - 35, m_ListItem.Bounds.Y - 4);
                m_DirectoryOpenButton.Show();
                m_DirectoryEditBox.Show();
                m_DirectoryEditBox.Text = m_strSubItemText;
                // Kept so SetDirectoryPickerFocus can restore it into column 1.
                m_strPreviousDirectoryPath = m_strSubItemText;
            }
            else
            {
                // Sub item selected
                Rectangle subItemRectangle = new Rectangle(nSubItemUnderMouse, m_ListItem.Bounds.Y, nSubItemLocationX, m_ListItem.Bounds.Bottom);
                // Any other row gets the plain text box at the full column width, with its text
                // selected so typing replaces it.
                m_EditBox.Width = Columns[m_nSubItemSelected].Width;
                m_EditBox.Location = new Point(nSubItemUnderMouse, m_ListItem.Bounds.Y - 4);
                m_EditBox.Show();
                m_EditBox.Text = m_strSubItemText;
                m_EditBox.SelectAll();
                m_EditBox.Focus();
            }
        }

        // Shows an empty edit box over the second column of the current item
        public void SetFocus(int _nIndex)
        {
            // Compute the subitem rectangle
            this.Refresh();
            // After the Refresh above, the column 1 bounds of m_ListItem give the position; the
            // width comes from the column in m_nSubItemSelected, which is 0 after Escape.
            Rectangle subItemRectangle = new Rectangle(m_ListItem.SubItems[1].Bounds.X, 
                m_ListItem.SubItems[1].Bounds.Y, 
                Columns[0].Width + Columns[m_nSubItemSelected].Width, 
                m_ListItem.SubItems[1].Bounds.Bottom);

            // Move the Edit Box and set the text
            m_EditBox.Width = Columns[m_nSubItemSelected].Width;
            m_EditBox.Location = new Point(m_ListItem.SubItems[1].Bounds.X, m_ListItem.SubItems[1].Bounds.Y - 4);
            // The text is cleared rather than loaded from the cell, so a later commit writes only
            // what is typed.
            m_EditBox.Text = string.Empty;

            // Show the Edit Box and focus
            m_EditBox.Show();
            m_EditBox.SelectAll();
            m_EditBox.Focus();
        }

        string m_strPreviousFilePath = string.Empty;
        /// <summary>
        /// Puts the path saved when the file editor last opened back into column 1 of the current
        /// row; no change notice is raised.
        /// </summary>
        public void SetFilePickerFocus(int _nIndex)
        {
            // Restore the previous file path
            m_ListItem.SubItems[1].Text = m_strPreviousFilePath;
        }

        string m_strPreviousDirectoryPath = string.Empty;
        /// <summary>
        /// Puts the folder path saved when the folder editor last opened back into column 1; like
        /// the file variant, it raises no change notice.
        /// </summary>
        public void SetDirectoryPickerFocus(int _nIndex)
        {
            // Restore the previous directory path
            m_ListItem.SubItems[1].Text = m_strPreviousDirectoryPath;
        }
        #endregion

        // Remembers the item and the position under the pointer
        public void ListViewMouseDown(object sender, MouseEventArgs e)
        {
            // GetItemAt returns null when the click is below the last row. A column resize then
            // skips Draw.
            m_ListItem = GetItemAt(e.X, e.Y);
            // Draw finds the column from X alone; the row is taken from GetItemAt.
            m_nX = e.X;
            m_nY = e.Y;
            // A press switches Draw back to the mouse hit test.
            m_bKeyBoard = false;
        }

        /// <summary>
        /// Enter starts editing column 1 of the first selected row; Escape closes an open editor
        /// only while a column is selected, so a second Escape does nothing here.
        /// </summary>
        private void ListViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                m_bKeyBoard = true;
                // Needs a selected row: SelectedIndices[0] and SelectedItems[0] are both read.
                Rectangle r = GetItemRect(SelectedIndices[0]);
                m_nX = r.X + Columns[1].Width;
                m_nY = r.Y;
                // The selected item itself is the one edited.
                m_ListItem = SelectedItems[0];
                Draw();
            }

            else if (e.KeyCode == Keys.Escape)
            {
                // Release the selection, remove exclusive focus
                if (m_nSubItemSelected > 0)
                {
                    // Resetting the column first makes later Escape presses skip this block until
                    // a new editor opens.
                    m_nSubItemSelected = 0;
                    HideSelectedControls();

                    // Find the parent BaseDialog
                    BaseDialog parentForm = null;
                    for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                    {
                        parentForm = contrl as BaseDialog;
                        if (parentForm != null)
                        {
                            // This will ensure that the right item is checked/unchecked in the tree view
                            // on clicking the Escape button
                            parentForm.OverrideKeyUp();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enter or Escape hides both combo boxes; a choice has already been written by
        /// CmbSelected, so Enter only closes.
        /// </summary>
        private void CmbKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter) || e.KeyChar == ((char)Keys.Escape))
            {
                m_OptionsCmbBox.Hide();
                m_CmbBox.Hide();
                if (e.KeyChar == ((char)Keys.Escape))
                {
                    // Release the selection, remove exclusive focus
                    m_nSubItemSelected = 0;
                    // Find the parent BaseDialog
                    BaseDialog parentForm = null;
                    for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                    {
                        parentForm = contrl as BaseDialog;
                        if (parentForm != null)
                        {
                            // This will ensure that the right item is checked/unchecked in the tree view
                            // on clicking the Escape button
                            parentForm.OverrideKeyUp();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escape hides the color button without changing the cell and notifies the parent dialog.
        /// </summary>
        private void ColorKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Escape))
            {
                m_ColorOpenButton.Hide();
                // Release the selection, remove exclusive focus
                m_nSubItemSelected = 0;
                // Find the parent BaseDialog
                BaseDialog parentForm = null;
                for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                {
                    parentForm = contrl as BaseDialog;
                    if (parentForm != null)
                    {
                        // This will ensure that the right item is checked/unchecked in the tree view
                        // on clicking the Escape button
                        parentForm.OverrideKeyUp();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the chosen entry's text into the current cell, hides the box and raises the
        /// change notice.
        /// </summary>
        private void CmbSelected(object sender, System.EventArgs e)
        {
            int nIndex = m_OptionsCmbBox.SelectedIndex;

            // An index of -1, as when the selection is cleared, writes nothing.
            if (nIndex >= 0)
            {
                string strIndex = m_OptionsCmbBox.Items[nIndex].ToString();
                m_ListItem.SubItems[m_nSubItemSelected].Text = strIndex;
                m_OptionsCmbBox.Hide();
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
            }
        }
        
        /// <summary>
        /// Losing focus only hides both combo boxes and refocuses the list; a value was already
        /// committed on selection.
        /// </summary>
        private void CmbFocusOver(object sender, System.EventArgs e)
        {
            m_OptionsCmbBox.Hide();
            m_CmbBox.Hide();
            Focus();
        }

        /// <summary>
        /// Material counterpart of CmbKeyPress; it hides only the material box.
        /// </summary>
        private void MaterialCmbKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter) || e.KeyChar == ((char)Keys.Escape))
            {
                m_CmbBox.Hide();
                if (e.KeyChar == ((char)Keys.Escape))
                {
                    // Release the selection, remove exclusive focus
                    m_nSubItemSelected = 0;
                    // Find the parent BaseDialog
                    BaseDialog parentForm = null;
                    for (Control contrl = this.Parent; contrl != null; contrl = contrl.Parent)
                    {
                        parentForm = contrl as BaseDialog;
                        if (parentForm != null)
                        {
                            // This will ensure that the right item is checked/unchecked in the tree view
                            // on clicking the Escape button
                            parentForm.OverrideKeyUp();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Material counterpart of CmbSelected: writes the chosen entry into the current cell,
        /// hides the box and raises the change notice.
        /// </summary>
        private void MaterialCmbSelected(object sender, System.EventArgs e)
        {
            int nIndex = m_CmbBox.SelectedIndex;

            if (nIndex >= 0)
            {
                string strIndex = m_CmbBox.Items[nIndex].ToString();
                m_ListItem.SubItems[m_nSubItemSelected].Text = strIndex;
                m_CmbBox.Hide();
                if (OnListViewItemChanged != null)
                {
                    OnListViewItemChanged.Invoke(m_ListItem.Index);
                }
            }
        }

        /// <summary>
        /// Hides the material box on focus loss; nothing is written here.
        /// </summary>
        private void MaterialCmbFocusOver(object sender, System.EventArgs e)
        {
            m_CmbBox.Hide();
            Focus();
        }

        /// <summary>
        /// Anchors the control to all four sides of its parent.
        /// </summary>
        public void SetAnchor()
        {
            this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        }

        #region Public Properties
        // Field to store the ComboBox
        public ComboBox CmbBox
        {
            // Returns the options box used for option rows; Draw only selects among the items
            // already in it.
            get
            {
                return m_OptionsCmbBox;
            }
            set
            {
                m_OptionsCmbBox = value;
            }
        }

        public ComboBox MaterialCmbBox
        {
            // Returns the material box used for material rows.
            get
            {
                return m_CmbBox;
            }
            set
            {
                m_CmbBox = value;
            }
        }

        /// <summary>
        /// Row that Draw and every commit use; setting it lets SetFocus and the two restore methods
        /// work on a row chosen in code.
        /// </summary>
        public ListViewItem CurrListItem
        {
            get
            {
                return m_ListItem;
            }
            set
            {
                m_ListItem = value;
            }
        }
        #endregion
    }
}
