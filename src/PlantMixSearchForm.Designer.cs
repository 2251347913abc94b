using static DraviLix.EPShared;

namespace DraviLix
{
  partial class PlantMixSearchForm
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Disposes of resources used by the dialog.
    /// </summary>
    /// <param name="disposing">
    /// <c>True</c> to release both managed and unmanaged resources;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required for Windows Forms designer support. C# only.
    /// Do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      m_CancelButton = new System.Windows.Forms.Button();
      m_SaveFamilyButton = new System.Windows.Forms.Button();
      m_SourceGroupBox = new System.Windows.Forms.GroupBox();
      m_SingleFileGroupBox = new System.Windows.Forms.GroupBox();
      m_TabSingleFileRadioButton = new System.Windows.Forms.RadioButton();
      m_CommaSingleFileRadioButton = new System.Windows.Forms.RadioButton();
      m_RFASingleFileRadioButton = new System.Windows.Forms.RadioButton();
      m_DirectoryRadioButton = new System.Windows.Forms.RadioButton();
      m_SingleFileRadioButton = new System.Windows.Forms.RadioButton();
      m_SingleFileTextBox = new System.Windows.Forms.TextBox();
      m_SingleFileLabel = new System.Windows.Forms.Label();
      m_SingleFileButton = new System.Windows.Forms.Button();
      m_CollectionGroupBox = new System.Windows.Forms.GroupBox();
      m_ShowAllFamiliesButton = new System.Windows.Forms.Button();
      m_ColumnDisplayButton = new System.Windows.Forms.Button();
      m_SearchButton = new System.Windows.Forms.Button();
      m_PlantListView = new System.Windows.Forms.ListView();
      m_SourceGroupBox.SuspendLayout();
      m_SingleFileGroupBox.SuspendLayout();
      m_CollectionGroupBox.SuspendLayout();
      SuspendLayout();
      // 
      // m_CancelButton
      // 
      m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      m_CancelButton.Location = new System.Drawing.Point(526, 385);
      m_CancelButton.Name = "m_CancelButton";
      m_CancelButton.Size = new System.Drawing.Size(77, 23);
      m_CancelButton.TabIndex = 3;
      m_CancelButton.Text = "&Cancel";
      m_CancelButton.UseVisualStyleBackColor = true;
      m_CancelButton.Click += new System.EventHandler(OnCancelButtonClicked);
      // 
      // m_SaveFamilyButton
      // 
      m_SaveFamilyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      m_SaveFamilyButton.Location = new System.Drawing.Point(435, 385);
      m_SaveFamilyButton.Name = "m_SaveFamilyButton";
      m_SaveFamilyButton.Size = new System.Drawing.Size(85, 23);
      m_SaveFamilyButton.TabIndex = 2;
      m_SaveFamilyButton.Text = "&Add to Family";
      m_SaveFamilyButton.UseVisualStyleBackColor = true;
      m_SaveFamilyButton.Click += new System.EventHandler(OnSaveFamilyButton);
      // 
      // m_SourceGroupBox
      // 
      m_SourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      m_SourceGroupBox.Controls.Add(m_SingleFileGroupBox);
      m_SourceGroupBox.Controls.Add(m_DirectoryRadioButton);
      m_SourceGroupBox.Controls.Add(m_SingleFileRadioButton);
      m_SourceGroupBox.Controls.Add(m_SingleFileTextBox);
      m_SourceGroupBox.Controls.Add(m_SingleFileLabel);
      m_SourceGroupBox.Controls.Add(m_SingleFileButton);
      m_SourceGroupBox.Location = new System.Drawing.Point(12, 5);
      m_SourceGroupBox.Name = "m_SourceGroupBox";
      m_SourceGroupBox.Size = new System.Drawing.Size(591, 128);
      m_SourceGroupBox.TabIndex = 0;
      m_SourceGroupBox.TabStop = false;
      m_SourceGroupBox.Text = "Source";
      // 
      // m_SingleFileGroupBox
      // 
      m_SingleFileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      m_SingleFileGroupBox.Controls.Add(m_TabSingleFileRadioButton);
      m_SingleFileGroupBox.Controls.Add(m_CommaSingleFileRadioButton);
      m_SingleFileGroupBox.Controls.Add(m_RFASingleFileRadioButton);
      m_SingleFileGroupBox.Location = new System.Drawing.Point(6, 37);
      m_SingleFileGroupBox.Name = "m_SingleFileGroupBox";
      m_SingleFileGroupBox.Size = new System.Drawing.Size(574, 56);
      m_SingleFileGroupBox.TabIndex = 2;
      m_SingleFileGroupBox.TabStop = false;
      m_SingleFileGroupBox.Text = "Single File";
      // 
      // m_TabSingleFileRadioButton
      // 
      m_TabSingleFileRadioButton.AutoSize = true;
      m_TabSingleFileRadioButton.Location = new System.Drawing.Point(362, 23);
      m_TabSingleFileRadioButton.Name = "m_TabSingleFileRadioButton";
      m_TabSingleFileRadioButton.Size = new System.Drawing.Size(139, 17);
      m_TabSingleFileRadioButton.TabIndex = 2;
      m_TabSingleFileRadioButton.TabStop = true;
      m_TabSingleFileRadioButton.Text = "&Tab Delimited (Text File)";
      m_TabSingleFileRadioButton.UseVisualStyleBackColor = true;
      // 
      // m_CommaSingleFileRadioButton
      // 
      m_CommaSingleFileRadioButton.AutoSize = true;
      m_CommaSingleFileRadioButton.Location = new System.Drawing.Point(158, 23);
      m_CommaSingleFileRadioButton.Name = "m_CommaSingleFileRadioButton";
      m_CommaSingleFileRadioButton.Size = new System.Drawing.Size(155, 17);
      m_CommaSingleFileRadioButton.TabIndex = 1;
      m_CommaSingleFileRadioButton.TabStop = true;
      m_CommaSingleFileRadioButton.Text = "&Comma Delimited (CSV File)";
      m_CommaSingleFileRadioButton.UseVisualStyleBackColor = true;
      // 
      // m_RFASingleFileRadioButton
      // 
      m_RFASingleFileRadioButton.AutoSize = true;
      m_RFASingleFileRadioButton.Location = new System.Drawing.Point(6, 25);
      m_RFASingleFileRadioButton.Name = "m_RFASingleFileRadioButton";
      m_RFASingleFileRadioButton.Size = new System.Drawing.Size(103, 17);
      m_RFASingleFileRadioButton.TabIndex = 0;
      m_RFASingleFileRadioButton.TabStop = true;
      m_RFASingleFileRadioButton.Text = "&RFA (Family File)";
      m_RFASingleFileRadioButton.UseVisualStyleBackColor = true;
      // 
      // m_DirectoryRadioButton
      // 
      m_DirectoryRadioButton.AutoSize = true;
      m_DirectoryRadioButton.Location = new System.Drawing.Point(164, 15);
      m_DirectoryRadioButton.Name = "m_DirectoryRadioButton";
      m_DirectoryRadioButton.Size = new System.Drawing.Size(168, 17);
      m_DirectoryRadioButton.TabIndex = 1;
      m_DirectoryRadioButton.TabStop = true;
      m_DirectoryRadioButton.Text = "&Directory (Multiple Family Files)";
      m_DirectoryRadioButton.UseVisualStyleBackColor = true;
      m_DirectoryRadioButton.CheckedChanged += new System.EventHandler(OnSingleFileDirectoryChecked);
      // 
      // m_SingleFileRadioButton
      // 
      m_SingleFileRadioButton.AutoSize = true;
      m_SingleFileRadioButton.Location = new System.Drawing.Point(12, 15);
      m_SingleFileRadioButton.Name = "m_SingleFileRadioButton";
      m_SingleFileRadioButton.Size = new System.Drawing.Size(73, 17);
      m_SingleFileRadioButton.TabIndex = 0;
      m_SingleFileRadioButton.TabStop = true;
      m_SingleFileRadioButton.Text = "&Single File";
      m_SingleFileRadioButton.UseVisualStyleBackColor = true;
      m_SingleFileRadioButton.CheckedChanged += new System.EventHandler(OnSingleFileDirectoryChecked);
      // 
      // m_SingleFileTextBox
      // 
      m_SingleFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      m_SingleFileTextBox.Location = new System.Drawing.Point(79, 99);
      m_SingleFileTextBox.Name = "m_SingleFileTextBox";
      m_SingleFileTextBox.Size = new System.Drawing.Size(472, 20);
      m_SingleFileTextBox.TabIndex = 4;
      m_SingleFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnSingleFileDirectoryTextBoxEnter);
      m_SingleFileTextBox.Leave += new System.EventHandler(OnSingleFileDirectoryTextBoxLeaveFocus);
      // 
      // m_SingleFileLabel
      // 
      m_SingleFileLabel.AutoSize = true;
      m_SingleFileLabel.Location = new System.Drawing.Point(9, 103);
      m_SingleFileLabel.Name = "m_SingleFileLabel";
      m_SingleFileLabel.Size = new System.Drawing.Size(26, 13);
      m_SingleFileLabel.TabIndex = 3;
      m_SingleFileLabel.Text = "&File:";
      // 
      // m_SingleFileButton
      // 
      m_SingleFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      m_SingleFileButton.Location = new System.Drawing.Point(557, 99);
      m_SingleFileButton.Name = "m_SingleFileButton";
      m_SingleFileButton.Size = new System.Drawing.Size(24, 20);
      m_SingleFileButton.TabIndex = 5;
      m_SingleFileButton.TabStop = false;
      m_SingleFileButton.Text = "...";
      m_SingleFileButton.UseVisualStyleBackColor = true;
      m_SingleFileButton.Click += new System.EventHandler(SingleFileDirectoryButtonClick);
      // 
      // m_CollectionGroupBox
      // 
      m_CollectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      m_CollectionGroupBox.Controls.Add(m_ShowAllFamiliesButton);
      m_CollectionGroupBox.Controls.Add(m_ColumnDisplayButton);
      m_CollectionGroupBox.Controls.Add(m_SearchButton);
      m_CollectionGroupBox.Controls.Add(m_PlantListView);
      m_CollectionGroupBox.Location = new System.Drawing.Point(13, 140);
      m_CollectionGroupBox.Name = "m_CollectionGroupBox";
      m_CollectionGroupBox.Size = new System.Drawing.Size(590, 239);
      m_CollectionGroupBox.TabIndex = 1;
      m_CollectionGroupBox.TabStop = false;
      m_CollectionGroupBox.Text = "Plant Collection";
      // 
      // m_ShowAllFamiliesButton
      // 
      m_ShowAllFamiliesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      m_ShowAllFamiliesButton.Location = new System.Drawing.Point(480, 71);
      m_ShowAllFamiliesButton.Name = "m_ShowAllFamiliesButton";
      m_ShowAllFamiliesButton.Size = new System.Drawing.Size(100, 23);
      m_ShowAllFamiliesButton.TabIndex = 3;
      m_ShowAllFamiliesButton.Text = "Show &All";
      m_ShowAllFamiliesButton.UseVisualStyleBackColor = true;
      m_ShowAllFamiliesButton.Click += new System.EventHandler(OnShowAllFamiliesButtonClicked);
      // 
      // m_ColumnDisplayButton
      // 
      m_ColumnDisplayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      m_ColumnDisplayButton.Location = new System.Drawing.Point(479, 42);
      m_ColumnDisplayButton.Name = "m_ColumnDisplayButton";
      m_ColumnDisplayButton.Size = new System.Drawing.Size(100, 23);
      m_ColumnDisplayButton.TabIndex = 2;
      m_ColumnDisplayButton.Text = "Colu&mn Display";
      m_ColumnDisplayButton.UseVisualStyleBackColor = true;
      m_ColumnDisplayButton.Click += new System.EventHandler(OnColumnDisplayButtonClicked);
      // 
      // m_SearchButton
      // 
      m_SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      m_SearchButton.Location = new System.Drawing.Point(479, 13);
      m_SearchButton.Name = "m_SearchButton";
      m_SearchButton.Size = new System.Drawing.Size(101, 23);
      m_SearchButton.TabIndex = 1;
      m_SearchButton.Text = "Searc&h";
      m_SearchButton.UseVisualStyleBackColor = true;
      m_SearchButton.Click += new System.EventHandler(OnSearchButtonClicked);
      // 
      // m_PlantListView
      // 
      m_PlantListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      m_PlantListView.FullRowSelect = true;
      m_PlantListView.HideSelection = false;
      m_PlantListView.Location = new System.Drawing.Point(6, 13);
      m_PlantListView.Name = "m_PlantListView";
      m_PlantListView.Size = new System.Drawing.Size(465, 220);
      m_PlantListView.TabIndex = 0;
      m_PlantListView.UseCompatibleStateImageBehavior = false;
      m_PlantListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(OnPlantListViewColumnClick);
      // 
      // PlantMixSearchForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(613, 420);
      Controls.Add(m_CollectionGroupBox);
      Controls.Add(m_SourceGroupBox);
      Controls.Add(m_SaveFamilyButton);
      Controls.Add(m_CancelButton);
      MinimumSize = new System.Drawing.Size(621, 447);
      Name = "PlantMixSearchForm";
      Text = "Plant Search Manager";
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnPlantMixSearchFormClosing);
      m_SourceGroupBox.ResumeLayout(false);
      m_SourceGroupBox.PerformLayout();
      m_SingleFileGroupBox.ResumeLayout(false);
      m_SingleFileGroupBox.PerformLayout();
      m_CollectionGroupBox.ResumeLayout(false);
      ResumeLayout(false);
      AcceptButton = m_SaveFamilyButton;
      CancelButton = m_CancelButton;
    }

    #endregion

    private System.Windows.Forms.Button m_CancelButton;
    private System.Windows.Forms.Button m_SaveFamilyButton;
    private System.Windows.Forms.GroupBox m_SourceGroupBox;
    private System.Windows.Forms.TextBox m_SingleFileTextBox;
    private System.Windows.Forms.Label m_SingleFileLabel;
    private System.Windows.Forms.GroupBox m_CollectionGroupBox;
    private System.Windows.Forms.Button m_ColumnDisplayButton;
    private System.Windows.Forms.Button m_SearchButton;
    private System.Windows.Forms.ListView m_PlantListView;
    private System.Windows.Forms.RadioButton m_DirectoryRadioButton;
    private System.Windows.Forms.RadioButton m_SingleFileRadioButton;
    private System.Windows.Forms.GroupBox m_SingleFileGroupBox;
    private System.Windows.Forms.RadioButton m_TabSingleFileRadioButton;
    private System.Windows.Forms.RadioButton m_CommaSingleFileRadioButton;
    private System.Windows.Forms.RadioButton m_RFASingleFileRadioButton;
    private System.Windows.Forms.Button m_SingleFileButton;
    private System.Windows.Forms.Button m_ShowAllFamiliesButton;
  }
}
