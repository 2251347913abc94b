/*
 * Base Windows Forms dialog that gives each derived dialog a shared tooltip, a caption help button
 * and F1 that both call RevitUtility.ShowHelpInRevit with one ID, Escape to cancel, and a position
 * and size kept per dialog in the current user's registry. The registry key is the application key
 * joined with the dialog's Text, so dialogs with different titles keep separate placement.
 * GetDialogPosition restores the saved placement or falls back to an offset from the primary
 * screen, and SetDialogPosition writes the current placement back. Both read m_FormBorderStyle,
 * captured on Load or at the start of GetDialogPosition, to decide whether width and height are
 * stored as well.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Autodesk.Revit.UI;
using SITES.Sites_Core;

// A window representing the Revit MEP Dialog
namespace DraviLix
{
    public class BaseDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HelpProvider m_HelpProvider;

        private ToolTip m_EPToolTip = new ToolTip();

        /// <summary>
        /// Help ID used by both the caption button and F1; replaced through ContextualHelpID.
        /// </summary>
        private string m_contextualHelpID = "HID_SDaaa";

        /// <summary>
        /// Captured at Load or by GetDialogPosition. Until then it holds the enum default, None, so
        /// SetDialogPosition saves only X and Y.
        /// </summary>
        FormBorderStyle m_FormBorderStyle;

        /// <summary>
        /// One-shot flag set by OverrideKeyUp. The next KeyUp of any key clears it instead of
        /// closing the dialog.
        /// </summary>
        bool m_bOverrideKeyUp;

        public BaseDialog()
        {
            InitializeComponent();

            // Create the ToolTip and associate with the Form container.
            
            // Set up the delays for the ToolTip.
            m_EPToolTip.AutoPopDelay = 5000;
            // Times are in milliseconds: a tip stays up 5 s, appears after a 1 s hover, and takes
            // 0.5 s to appear when the pointer moves to the next control.
            m_EPToolTip.InitialDelay = 1000;
            m_EPToolTip.ReshowDelay = 500;
            
            // Force the ToolTip text to be displayed whether or not the form is active.
            m_EPToolTip.ShowAlways = true;

            ShowInTaskbar = false;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Records the border style set by the designer or a derived class, so the placement
            // methods know whether size is part of the saved state.
            m_FormBorderStyle = FormBorderStyle;
            // WinForms shows the caption help button only when both MinimizeBox and MaximizeBox
            // are false.
            MinimizeBox = false;
            MaximizeBox = false;
            HelpButton = true;
        }

        /// <summary>
        /// Show help in Revit and cancel the click to prevent the tiny form that is the Windows Help.
        /// </summary>
        private void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            RevitUtility.ShowHelpInRevit(m_contextualHelpID);
        }

        /// <summary>
        /// F1 and other help requests open the same help ID as the caption button.
        /// </summary>
        private void BaseDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RevitUtility.ShowHelpInRevit(m_contextualHelpID);
        }

        /// <summary>
        /// Must run before the form is shown, because WinForms honors Location with StartPosition
        /// Manual only when the form is first displayed.
        /// </summary>
        public void GetDialogPosition()
        {
            m_FormBorderStyle = FormBorderStyle;

            System.Drawing.Point PrimaryScreenCoordinates = Screen.PrimaryScreen.Bounds.Location;

            // Default placement is 30 pixels right of and below the primary screen's top-left
            // corner. It is kept when nothing usable is saved.
            Location = new System.Drawing.Point(PrimaryScreenCoordinates.X + 30, PrimaryScreenCoordinates.Y + 30);
            StartPosition = FormStartPosition.Manual;

            // Reads the key for this dialog's Text. A missing key returns null, and the default
            // placement stays.
            RegistryKey RegKeyCurrent = Registry.CurrentUser.OpenSubKey(ApplicationUtility.CurrentUserRegistryKey + "\\" + Text);

            if (RegKeyCurrent != null)
            {
                if (RegKeyCurrent.GetValue("X") != null && RegKeyCurrent.GetValue("Y") != null)
                {
                    // Both coordinates must be zero or more. A saved pair such as (-1200, 40) is
                    // ignored, and the default stays.
                    if ((int)RegKeyCurrent.GetValue("X") >= 0 && (int)RegKeyCurrent.GetValue("Y") >= 0)
                    {
                        Location = new System.Drawing.Point((int)RegKeyCurrent.GetValue("X"), (int)RegKeyCurrent.GetValue("Y"));

                        bool bInRange = false;

                        // The point is accepted if any screen's bounds contain it, counting the
                        // right and bottom edges. For example, X = 1920 passes on a 1920-wide
                        // screen that starts at 0.
                        foreach (Screen ScreenBounds in Screen.AllScreens)
                        {
                            if (Location.X >= ScreenBounds.Bounds.Left)
                            {
                                if (Location.X <= ScreenBounds.Bounds.Right)
                                {
                                    if (Location.Y >= ScreenBounds.Bounds.Top)
                                    {
                                        if (Location.Y <= ScreenBounds.Bounds.Bottom)
                                        {
                                            bInRange = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // inset the box if it was located off screen by mistake

                        if (!bInRange)
                        {
                            // The saved point lies on no screen, so the dialog resets to the
                            // default and saves it, and the next open starts from there.
                            Location = new System.Drawing.Point(PrimaryScreenCoordinates.X + 30, PrimaryScreenCoordinates.Y + 30);
                            SetDialogPosition();
                        }
                    }
                }

                // Size is restored only for sizable styles, and only when both saved dimensions
                // are at least MinimumSize.
                if (m_FormBorderStyle == FormBorderStyle.Sizable || m_FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    if (RegKeyCurrent.GetValue("Height") != null && RegKeyCurrent.GetValue("Width") != null)
                    {
                        if ((int)RegKeyCurrent.GetValue("Width") >= this.MinimumSize.Width)
                        {
                            if ((int)RegKeyCurrent.GetValue("Height") >= this.MinimumSize.Height)
                            {
                                Size = new System.Drawing.Size((int)RegKeyCurrent.GetValue("Width"), (int)RegKeyCurrent.GetValue("Height"));
                            }
                        }
                    }
                }

                RegKeyCurrent.Close();
            }


        }

        /// <summary>
        /// Saves Location, plus Size for sizable styles, under this dialog's Text. If the open call
        /// returns null, the key is created first.
        /// </summary>
        public void SetDialogPosition()
        {
            RegistryKey RegKeyCurrent = Registry.CurrentUser.OpenSubKey(ApplicationUtility.CurrentUserRegistryKey + Text, true);
            
            if (RegKeyCurrent == null)
            {
                RegKeyCurrent = Registry.CurrentUser.CreateSubKey(ApplicationUtility.CurrentUserRegistryKey + "\\" + Text);
            }
            if (RegKeyCurrent != null)
            {
                RegKeyCurrent.SetValue("X", (int)Location.X);
                RegKeyCurrent.SetValue("Y", (int)Location.Y);

                if (m_FormBorderStyle == FormBorderStyle.Sizable || m_FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    RegKeyCurrent.SetValue("Width", (int)Size.Width);
                    RegKeyCurrent.SetValue("Height", (int)Size.Height);
                }
                RegKeyCurrent.Close();
            }
        }

        /// <summary>
        /// KeyPreview is set, so this handler sees keys before the focused control. Escape cancels
        /// and closes the dialog unless OverrideKeyUp was called after the last KeyUp.
        /// </summary>
        private void OnFormKeyUp(object sender, KeyEventArgs e)
        {
            if (!m_bOverrideKeyUp)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                m_bOverrideKeyUp = false;
            }
        }

        /// <summary>
        /// The escape key is used to terminate an edit so make a override in case it is needed.
        /// </summary>
        public void OverrideKeyUp()
        {
            // Setting this before the Escape key is released keeps the dialog open for that one
            // KeyUp, which then resets the flag.
            m_bOverrideKeyUp = true;
        }

        /// <summary>
        /// Write-only. The new ID applies to later help button clicks and F1 presses.
        /// </summary>
        public string ContextualHelpID
        {
            set
            {
                m_contextualHelpID = value;
            }
        }

        public ToolTip EPToolTip
        {
            get { return m_EPToolTip; }
            set { m_EPToolTip = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview lets OnFormKeyUp see Escape first. SetShowHelp false stops the HelpProvider
        /// from answering help itself, so the handlers wired below do it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // BaseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.HelpButton = true;
            this.m_HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = SITES.Sites_Core.Resources.Siteworks;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseDialog";
            this.m_HelpProvider.SetShowHelp(this, false);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.HelpRequested += new HelpEventHandler(BaseDialog_HelpRequested);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyUp);
            this.ResumeLayout(false);

        }
    }
}
