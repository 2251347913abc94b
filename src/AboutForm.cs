/*
 * Builds a fixed-size about dialog whose texts come from localized resources and from attributes
 * of the running assembly. InitializeComponent must run first because the constructor then
 * overwrites the label texts it created. The close button saves the dialog position and returns
 * OK. The link label passes control to a shared update check.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using DraviLix;
namespace DraviLix
{
    #region AboutForm
    /// <summary>
	/// Summary description for AboutForm.
	/// </summary>
    public class AboutForm : DraviLix.BaseDialog
    {
        #region Class Members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_ProductForRevitLabel;
        private System.Windows.Forms.Label m_VersionLabel;
        private System.Windows.Forms.Label m_CopyrightLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.LinkLabel m_CheckForUpdatesLinkLabel;
        private System.Windows.Forms.Button m_CloseButton;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor which initializes an AboutForm
        /// </summary>
		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            ContextualHelpID = "HID_SDabout";

            // Set for localization
            this.Text = DraviLix.EPShared.LocalRM.GetString("AboutSiteDesignerForRevitDialog");
            // The designer texts, such as "Check for Updates" and "&Close", are only placeholders,
            // because these resource lookups replace them at runtime.
            m_CheckForUpdatesLinkLabel.Text = DraviLix.EPShared.LocalRM.GetString("CheckForUpdateNotification");
            m_CloseButton.Text = DraviLix.EPShared.LocalRM.GetString("AMP_CloseDialog");

            // Set the about information
            m_ProductForRevitLabel.Text = GetAssemblyDescription();

            Attribute[] attributes = Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            if (attributes.Length > 0)
            {
                m_CopyrightLabel.Text = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
            else
            {
                // Without the attribute, the localized format string receives the current year as
                // its first format argument, so the text follows the clock rather than the build.
                m_CopyrightLabel.Text = String.Format(DraviLix.EPShared.LocalRM.GetString("CopyrightDialog"),DateTime.Now.Year);
            }

            m_VersionLabel.Text = DraviLix.EPShared.LocalRM.GetString("VersionDialog") + " " +
                Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Get the dialog position
            GetDialogPosition(); 
		}
        #endregion

        #region Event Handlers
        /// <summary>
        /// Exit the about dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCloseButtton(object sender, System.EventArgs e)
        {
            // Save the dialog position
            SetDialogPosition();

            // DialogResult is set before Close so a ShowDialog caller reads OK. SetDialogPosition
            // runs earlier, while the form is still open.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Launch the website to check the updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCheckForUpdatesLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes false to the shared check. This handler does not close the dialog.
            ApplicationUtility.VerifyProductVersion(false);
        }
        #endregion

        #region Private Operation
        /// <summary>
        /// Scans the custom attributes of the assembly that defines the form's runtime type. It
        /// returns the first attribute whose exact type is AssemblyDescriptionAttribute, or an
        /// empty string, which leaves the product label blank.
        /// </summary>
        private string GetAssemblyDescription()
        {
            Assembly myAssembly = GetType().Assembly;
            Attribute[] attributes = Attribute.GetCustomAttributes(myAssembly);
            foreach (Attribute myAttribute in attributes)
            {
                if (myAttribute.GetType() == typeof(AssemblyDescriptionAttribute))
                    return ((AssemblyDescriptionAttribute)myAttribute).Description;
            }
            return string.Empty;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
            // Designer components are released only on explicit disposal. When disposing is false,
            // only the base class cleanup runs.
            if (disposing && (components != null))
			{
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.m_ProductForRevitLabel = new System.Windows.Forms.Label();
            this.m_VersionLabel = new System.Windows.Forms.Label();
            this.m_CopyrightLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.m_CheckForUpdatesLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ProductForRevitLabel
            // 
            this.m_ProductForRevitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ProductForRevitLabel.Location = new System.Drawing.Point(17, 12);
            this.m_ProductForRevitLabel.Name = "m_ProductForRevitLabel";
            this.m_ProductForRevitLabel.Size = new System.Drawing.Size(240, 60);
            this.m_ProductForRevitLabel.TabIndex = 0;
            this.m_ProductForRevitLabel.Text = "Product Label";
            // 
            // m_VersionLabel
            // 
            this.m_VersionLabel.AutoSize = true;
            this.m_VersionLabel.Location = new System.Drawing.Point(14, 96);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new System.Drawing.Size(42, 13);
            this.m_VersionLabel.TabIndex = 1;
            this.m_VersionLabel.Text = "Version";
            // 
            // m_CopyrightLabel
            // 
            this.m_CopyrightLabel.AutoSize = true;
            this.m_CopyrightLabel.Location = new System.Drawing.Point(14, 119);
            this.m_CopyrightLabel.Name = "m_CopyrightLabel";
            this.m_CopyrightLabel.Size = new System.Drawing.Size(51, 13);
            this.m_CopyrightLabel.TabIndex = 2;
            this.m_CopyrightLabel.Text = "Copyright";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SITES.Properties.Resources.AutodeskLogo;
            this.pictureBox1.Location = new System.Drawing.Point(291, 94);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(119, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 139);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(394, 175);
            this.richTextBox1.TabIndex = 5;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // m_CheckForUpdatesLinkLabel
            // 
            this.m_CheckForUpdatesLinkLabel.AutoSize = true;
            this.m_CheckForUpdatesLinkLabel.Location = new System.Drawing.Point(14, 330);
            this.m_CheckForUpdatesLinkLabel.Name = "m_CheckForUpdatesLinkLabel";
            this.m_CheckForUpdatesLinkLabel.Size = new System.Drawing.Size(97, 13);
            this.m_CheckForUpdatesLinkLabel.TabIndex = 6;
            this.m_CheckForUpdatesLinkLabel.TabStop = true;
            this.m_CheckForUpdatesLinkLabel.Text = "Check for Updates";
            this.m_CheckForUpdatesLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCheckForUpdatesLinkClicked);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Location = new System.Drawing.Point(331, 325);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
            this.m_CloseButton.TabIndex = 7;
            this.m_CloseButton.Text = "&Close";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtton);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 358);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_CheckForUpdatesLinkLabel);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_CopyrightLabel);
            this.Controls.Add(this.m_VersionLabel);
            this.Controls.Add(this.m_ProductForRevitLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = false;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "AboutForm";
            this.Text = "About IXNELIX for Revit";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion
	}
    #endregion
}
