/*
 * Shows the topography surfaces held in a SetBaseToposurface buffer in a list and hands back the
 * ones the user chooses. The constructor sets the texts by mode, turning multi-select off when
 * PickIndividualSurface is true. It then builds a name and phase list keyed by each surface's
 * UniqueId and preselects rows that match the buffer's InstanceSet. OK, Enter or a double-click
 * maps the selected rows back to SurfaceList, computes each match's min/max points and exposes
 * them through SelectedSurfaceList. Pick closes with Retry and Cancel closes with Cancel; the
 * dialog position is read at setup and saved on every close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Events;

namespace DraviLix
{
   /// <summary>
   /// Modal dialog; callers read DialogResult and, after OK, SelectedSurfaceList.
   /// </summary>
   public class SetBaseToposurfaceForm : BaseDialog
   {
      // Private data
      private SetBaseToposurface m_dataBuffer;
      /// <summary>
      /// Stays null until SetSelectedTopoList first runs; after a failed OK it is an empty list.
      /// </summary>
      private List<TopographySurfaceContainer> m_SelectedSurfaceList;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="_dataBuffer"></param>
      public SetBaseToposurfaceForm(SetBaseToposurface _dataBuffer)
      {
         // Must run first because it creates the controls; the localized texts set below replace
         // the designer's placeholder texts.
         InitializeComponent();

         // Set common text items
         if (_dataBuffer.PickIndividualSurface == false)
         {
            this.Text = EPShared.LocalRM.GetString("SetBaseToposurfaceDialog");
            m_MessageTextBox.Text = EPShared.LocalRM.GetString("SetBaseToposurfaceInformationDialog");
         }
         else
         {
            this.Text = EPShared.LocalRM.GetString("ToposurfaceAssociationDialog");
            m_MessageTextBox.Text = EPShared.LocalRM.GetString("PickToposurfaceInformationDialog");
         }
         // Individual-pick mode allows exactly one row, so SetSelectedTopoList then yields at most
         // one surface.
         m_ToposurfaceListView.MultiSelect = !_dataBuffer.PickIndividualSurface;
         m_ToposurfaceGroupBox.Text = EPShared.LocalRM.GetString("ToposurfaceDialog");
         m_PickButton.Text = EPShared.LocalRM.GetString("AMP_PickDialog");
         m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
         m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

         // Initialize common variables
         ContextualHelpID = "HID_SDsetBaseTopo";
         m_dataBuffer = _dataBuffer;
         m_SelectedSurfaceList = null; // not created yet

         // Initialize the display
         InitializeControls();

      } // End of SetBaseToposurfaceForm

      /// <summary>
      /// One-time per-form intialization of widgets
      /// </summary>
      private void InitializeControls()
      {
         GetDialogPosition();
         SetupListView();
      }

      /// <summary>
      /// Manage toposurface list view
      /// </summary>
      private void SetupListView()
      {
         m_ToposurfaceListView.View = System.Windows.Forms.View.Details;
         m_ToposurfaceListView.Columns.Add(EPShared.LocalRM.GetString("SurfaceNameDialog"));
         m_ToposurfaceListView.Columns.Add(EPShared.LocalRM.GetString("PhaseCreatedDialog"));
         // Splits the width evenly across the two columns, leaving 5 pixels spare; at the designed
         // width of 364 this gives (364 - 5) / 2 = 179 per column.
         Int32 _columnWidth = (m_ToposurfaceListView.Width - 5) / m_ToposurfaceListView.Columns.Count;
         for (Int32 _count = 0; _count < m_ToposurfaceListView.Columns.Count; _count += 1)
         {
            m_ToposurfaceListView.Columns[_count].Width = _columnWidth;
         }

         // Construct the source list of surfaces
         PopulateListView();

         // Select any previously selected items
         SelectListItems();

         // If there is only one surface, default to selecting it
         if (m_ToposurfaceListView.Items.Count == 1)
         {
            // Runs after SelectListItems, so a lone surface is selected even when InstanceSet held
            // nothing matching it.
            m_ToposurfaceListView.SelectedIndices.Add(0);
         }

      } // End of SetupListView

      /// <summary>
      /// Select list items that match already-selected items in revit
      /// </summary>
      public void SelectListItems()
      {
         // Clearing first lets this public method be called again without adding to stale
         // selections.
         m_ToposurfaceListView.SelectedIndices.Clear();
         TopographySurface _toposurface;
         foreach (Element _element in m_dataBuffer.InstanceSet)
         {
            _toposurface = _element as TopographySurface;
            if (_toposurface != null && _toposurface.Category != null)
            {
               // Only elements whose category is Topography are matched against the list.
               if (_toposurface.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Topography)
               {
                  // Look for the list item keyed by this unique ID
                  Int32 _index = m_ToposurfaceListView.Items.IndexOfKey(_toposurface.UniqueId);
                  // IndexOfKey returns -1 for elements that are not in SurfaceList, and those are
                  // skipped.
                  if (_index >= 0)
                  {
                     m_ToposurfaceListView.SelectedIndices.Add(_index);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Populate the topo listview
      /// </summary>
      private void PopulateListView()
      {
         // Clear the current items from the list view
         ListViewItem _item = new ListViewItem();
         String _stringValue = String.Empty;
         Parameter _parameter = null;

         // Populate the list items
         m_ToposurfaceListView.Items.Clear();
         // Numbering counts only unnamed surfaces, so two unnamed surfaces around a named one are
         // numbered 1 and 2.
         Int32 _unnamedSurfaceCount = 1;
         for (Int32 _myIndex = 0; _myIndex < m_dataBuffer.SurfaceList.Count; _myIndex++)
         {
            // Get the name of the surface
            _parameter = m_dataBuffer.SurfaceList[_myIndex].TopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
            if (_parameter != null)
            {
               _stringValue = _parameter.AsString();
            }
            // A missing or blank Mark gets a generated display name; it is not written back to the
            // surface.
            if (_stringValue == null || _stringValue == String.Empty)
            {
               // Existing toposurfaces may have no names.  Construct a name for them just for inserting into the
               // list view.
               _stringValue = "<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(_unnamedSurfaceCount) + ">";
               _unnamedSurfaceCount++;
            }
            // The UniqueId serves as the item key for IndexOfKey in SelectListItems and, through
            // Tag, for matching in SetSelectedTopoList.
            _item = m_ToposurfaceListView.Items.Insert(_myIndex, m_dataBuffer.SurfaceList[_myIndex].TopographySurface.UniqueId, _stringValue, String.Empty);
            _item.Tag = m_dataBuffer.SurfaceList[_myIndex].TopographySurface.UniqueId;

            // Get the phase for this surface and put it in the 2nd column
            _parameter = m_dataBuffer.SurfaceList[_myIndex].TopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
            if (_parameter != null)
            {
               // Linear scan of the document's phases for the one whose id equals the Phase
               // Created element id.
               foreach (Phase _phase in m_dataBuffer.Document.Phases)
               {
                  if (_phase.Id == _parameter.AsElementId())
                  {
                     _stringValue = _phase.Name;
                     break;
                  }
               }
            }

            if (_stringValue == null || _stringValue == String.Empty)
            {
               _stringValue = EPShared.LocalRM.GetString("NotAvailableString");
            }
            _item.SubItems.Add(_stringValue);
         }

      } // End of PopulateListView

      /// <summary>
      /// Pick button was clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnPickButtonClicked(object sender, EventArgs e)
      {
         // Retry lets the code that shows the dialog tell a Pick request apart from OK and Cancel.
         DialogResult = DialogResult.Retry;
         this.Close();
      } // End of OnPickButtonClicked

      /// <summary>
      /// Cancel button was clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnCancelButtonClick(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         this.Close();
      } // OnCancelButtonClick

      /// <summary>
      /// OK button was clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnOKButtonClick(object sender, EventArgs e)
      {
         // On failure the form stays open, because the OK button has no DialogResult of its own to
         // close it.
         if (SetSelectedTopoList() == true)
         {
            DialogResult = DialogResult.OK;
            this.Close();
         }

      } // End of OnOKButtonClick

      /// <summary>
      /// Form was loaded
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnFormLoad(object sender, EventArgs e)
      {
          OverrideKeyUp();
      } // OnFormLoad


      /// <summary>
      /// Store the surfaces selected in the list
      /// </summary>
      /// <returns></returns>
      private bool SetSelectedTopoList()
      {
         // A new list on each call, so earlier results are dropped even when this call fails.
         m_SelectedSurfaceList = new List<TopographySurfaceContainer>();
         // Read out the data from the list as a TopographySurfaceContainer list
         Int32 _selectedCount = -1;
         Int32 _selectedIndex = -1;
         Int32 _sourceIndex = -1;
         if ((_selectedCount = m_ToposurfaceListView.SelectedItems.Count) >= 1)
         {
            for (_selectedIndex = 0; _selectedIndex < _selectedCount; _selectedIndex++)
            {
               for (_sourceIndex = 0; _sourceIndex < m_dataBuffer.SurfaceList.Count; _sourceIndex++)
               {
                  // Case-insensitive match of the row's Tag against each source UniqueId; the
                  // break keeps only the first match, and results follow SelectedItems order.
                  if (String.Compare((String)(m_ToposurfaceListView.SelectedItems[_selectedIndex].Tag), m_dataBuffer.SurfaceList[_sourceIndex].TopographySurface.UniqueId, true) == 0)
                  {
                     // Min/max points are computed only for the surfaces actually chosen.
                     m_dataBuffer.SurfaceList[_sourceIndex].FindMinMaxPointsOfTopographySurface();
                     m_SelectedSurfaceList.Add(m_dataBuffer.SurfaceList[_sourceIndex]);
                     break;
                  }
               }
            }
         }
         else
         {
            // Nothing was selected
            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoSurfacesSelectedMessage"),
                                 EPShared.LocalRM.GetString("Error"),
                                 MessageBoxIcon.Error);
            return false;
         }
         return true;
      }

      /// <summary>
      /// Handle the Closing event
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnSetBaseToposurfaceClosing(object sender, FormClosingEventArgs e)
      {
         // Runs on every close path, including Escape, Cancel and Pick, so the position is always
         // stored.
         SetDialogPosition();
      }

      /// <summary>
      /// Property that returns the user's list selections for the toposurface list
      /// </summary>
      public List<TopographySurfaceContainer> SelectedSurfaceList
      {
         get
         {
            // Returns the same list instance, not a copy; it is null if OK never ran.
            return m_SelectedSurfaceList;
         }
      } // SelectedSurfaceList

      #region IDisposable Members

      /// <summary>
      /// Releases designer components before the base form disposes.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion // IDisposable Members

      #region Windows Form Designer generated code

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button m_CancelButton;
      private System.Windows.Forms.Button m_OKButton;
      private System.Windows.Forms.GroupBox m_ToposurfaceGroupBox;
      /// <summary>
      /// Shared by double-click, which is wired to the OK handler, and by AcceptButton, so Enter
      /// behaves the same as OK.
      /// </summary>
      private System.Windows.Forms.ListView m_ToposurfaceListView;
      private System.Windows.Forms.TextBox m_MessageTextBox;
      private System.Windows.Forms.Button m_PickButton;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
       System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetBaseToposurfaceForm));
       this.m_CancelButton = new System.Windows.Forms.Button();
       this.m_OKButton = new System.Windows.Forms.Button();
       this.m_ToposurfaceGroupBox = new System.Windows.Forms.GroupBox();
       this.m_ToposurfaceListView = new System.Windows.Forms.ListView();
       this.m_MessageTextBox = new System.Windows.Forms.TextBox();
       this.m_PickButton = new System.Windows.Forms.Button();
       this.m_ToposurfaceGroupBox.SuspendLayout();
       this.SuspendLayout();
       // 
       // m_CancelButton
       // 
       this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
       this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
       this.m_CancelButton.Location = new System.Drawing.Point(313, 312);
       this.m_CancelButton.Name = "m_CancelButton";
       this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
       this.m_CancelButton.TabIndex = 4;
       this.m_CancelButton.Text = "Cancel";
       this.m_CancelButton.UseVisualStyleBackColor = true;
       this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
       // 
       // m_OKButton
       // 
       this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
       this.m_OKButton.Location = new System.Drawing.Point(230, 312);
       this.m_OKButton.Name = "m_OKButton";
       this.m_OKButton.Size = new System.Drawing.Size(77, 23);
       this.m_OKButton.TabIndex = 3;
       this.m_OKButton.Text = "&OK";
       this.m_OKButton.UseVisualStyleBackColor = true;
       this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
       // 
       // m_ToposurfaceGroupBox
       // 
       this.m_ToposurfaceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                   | System.Windows.Forms.AnchorStyles.Left)
                   | System.Windows.Forms.AnchorStyles.Right)));
       this.m_ToposurfaceGroupBox.Controls.Add(this.m_ToposurfaceListView);
       this.m_ToposurfaceGroupBox.Location = new System.Drawing.Point(12, 78);
       this.m_ToposurfaceGroupBox.Name = "m_ToposurfaceGroupBox";
       this.m_ToposurfaceGroupBox.Size = new System.Drawing.Size(376, 228);
       this.m_ToposurfaceGroupBox.TabIndex = 1;
       this.m_ToposurfaceGroupBox.TabStop = false;
       this.m_ToposurfaceGroupBox.Text = "Toposurface";
       // 
       // m_ToposurfaceListView
       // 
       this.m_ToposurfaceListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                   | System.Windows.Forms.AnchorStyles.Left)
                   | System.Windows.Forms.AnchorStyles.Right)));
       this.m_ToposurfaceListView.FullRowSelect = true;
       this.m_ToposurfaceListView.HideSelection = false;
       this.m_ToposurfaceListView.Location = new System.Drawing.Point(6, 19);
       this.m_ToposurfaceListView.Name = "m_ToposurfaceListView";
       this.m_ToposurfaceListView.Size = new System.Drawing.Size(364, 203);
       this.m_ToposurfaceListView.TabIndex = 0;
       this.m_ToposurfaceListView.UseCompatibleStateImageBehavior = false;
       this.m_ToposurfaceListView.DoubleClick += new System.EventHandler(this.OnOKButtonClick);
       // 
       // m_MessageTextBox
       // 
       this.m_MessageTextBox.BackColor = System.Drawing.SystemColors.Control;
       this.m_MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
       this.m_MessageTextBox.Location = new System.Drawing.Point(12, 12);
       this.m_MessageTextBox.Multiline = true;
       this.m_MessageTextBox.Name = "m_MessageTextBox";
       this.m_MessageTextBox.Size = new System.Drawing.Size(376, 60);
       this.m_MessageTextBox.TabIndex = 0;
       this.m_MessageTextBox.TabStop = false;
       this.m_MessageTextBox.Text = resources.GetString("m_MessageTextBox.Text");
       // 
       // m_PickButton
       // 
       this.m_PickButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
       this.m_PickButton.Location = new System.Drawing.Point(149, 312);
       this.m_PickButton.Name = "m_PickButton";
       this.m_PickButton.Size = new System.Drawing.Size(75, 23);
       this.m_PickButton.TabIndex = 2;
       this.m_PickButton.Text = "&Pick";
       this.m_PickButton.UseVisualStyleBackColor = true;
       this.m_PickButton.Click += new System.EventHandler(this.OnPickButtonClicked);
       // 
       // SetBaseToposurfaceForm
       // 
       this.AcceptButton = this.m_OKButton;
       this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
       this.CancelButton = this.m_CancelButton;
       this.ClientSize = new System.Drawing.Size(400, 347);
       this.Controls.Add(this.m_PickButton);
       this.Controls.Add(this.m_MessageTextBox);
       this.Controls.Add(this.m_ToposurfaceGroupBox);
       this.Controls.Add(this.m_CancelButton);
       this.Controls.Add(this.m_OKButton);
       this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
       this.Name = "SetBaseToposurfaceForm";
       this.Text = "Set Base Toposurface";
       this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSetBaseToposurfaceClosing);
       this.Load += new System.EventHandler(this.OnFormLoad);
       this.m_ToposurfaceGroupBox.ResumeLayout(false);
       this.ResumeLayout(false);
       this.PerformLayout();

      }

      #endregion

   }

} // End of namespace
