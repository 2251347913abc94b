/*
 * Shows a modal warning with a message, a column of radio-button choices, an optional "do not show
 * again" check box and either OK/Cancel or a single Close button, and remembers the user's choice
 * between showings. Every constructor funnels into SetupForm, which builds the designer controls,
 * lays out one radio per option and finally calls InitializeControls to restore the saved choice
 * and check state from ApplicationUtility.Settings. The settings keys are the setting name plus
 * "WarningOption" or "DoNotShowAgainOption", either scoped by an application name or not. A
 * restored check closes the dialog on load with OK; only the OK button writes settings back
 * through SaveSettings, and callers read the chosen text from WarningOption.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static DraviLix.EPShared;

using SITES.Sites_Core;

namespace DraviLix
{
    /// <summary>
    /// Summary description for WarningOptionsForm.
    /// </summary>
    public class WarningOptionsForm : System.Windows.Forms.Form
    {

        #region constructors

        /// <summary>
        /// Uses the unscoped setting keys with no application name, no default option, OK/Cancel
        /// and the check box shown, and no option tied to "do not show again".
        /// </summary>
        public WarningOptionsForm(string _strSettingName, string _strWarningText, List<string> _WarningOptions)
        {
            SetupForm(LocalRM.GetString("WarningDialog"), string.Empty, _strSettingName, _strWarningText,
                      _WarningOptions, -1, true, true, -1, false);
        }

        /// <summary>
        /// Same defaults as the constructor above, but reads and writes the settings under
        /// _strSettingAppName.
        /// </summary>
        public WarningOptionsForm(
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions)
        {
            SetupForm(LocalRM.GetString("WarningDialog"), _strSettingAppName, _strSettingName, _strWarningText,
                      _WarningOptions, -1, true, true, -1, true);
        }

        /// <summary>
        /// Adds a default option index; an index outside the option list leaves every radio
        /// unchecked unless a saved choice is restored.
        /// </summary>
        public WarningOptionsForm(
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption)
        {
            SetupForm(LocalRM.GetString("WarningDialog"), _strSettingAppName, _strSettingName, _strWarningText,
                      _WarningOptions, _nDefaultOption, true, true, -1, true);
        }

        /// <summary>
        /// Lets the caller set the title and, with _bDisplayOKCancel false, replace OK/Cancel by a
        /// single Close button.
        /// </summary>
        public WarningOptionsForm(
            string _strFormTitle,
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption,
            bool _bDisplayOKCancel)
        {
            SetupForm(_strFormTitle, _strSettingAppName, _strSettingName, _strWarningText, _WarningOptions,
                      _nDefaultOption, _bDisplayOKCancel, true, -1, true);
        }

        public WarningOptionsForm(
            string _strFormTitle,
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption,
            bool _bDisplayOKCancel,
            bool _bDisplayDoNotShow)
        {
            SetupForm(_strFormTitle, _strSettingAppName, _strSettingName, _strWarningText, _WarningOptions,
                      _nDefaultOption, _bDisplayOKCancel, _bDisplayDoNotShow, -1, true);
        }

        /// <summary>
        /// _nDoNotShowOptionIndex names the option that, when the check box is hidden, is saved as
        /// "do not show again" once the user closes on it; see SaveSettings.
        /// </summary>
        public WarningOptionsForm(
            string _strFormTitle,
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption,
            bool _bDisplayOKCancel,
            bool _bDisplayDoNotShow,
            int _nDoNotShowOptionIndex)
        {
            SetupForm(_strFormTitle, _strSettingAppName, _strSettingName, _strWarningText, _WarningOptions,
                      _nDefaultOption, _bDisplayOKCancel, _bDisplayDoNotShow, _nDoNotShowOptionIndex, true);
        }

        /// <summary>
        /// Same parameters as the constructor above minus the application name, so settings use the
        /// unscoped keys.
        /// </summary>
        public WarningOptionsForm(
            string _strFormTitle,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption,
            bool _bDisplayOKCancel,
            bool _bDisplayDoNotShow,
            int _nDoNotShowOptionIndex)
        {
            SetupForm(_strFormTitle, string.Empty, _strSettingName, _strWarningText, _WarningOptions, _nDefaultOption,
                      _bDisplayOKCancel, _bDisplayDoNotShow, _nDoNotShowOptionIndex, false);
        }

        private void SetupForm(
            string _strFormTitle,
            string _strSettingAppName,
            string _strSettingName,
            string _strWarningText,
            List<string> _WarningOptions,
            int _nDefaultOption,
            bool _bDisplayOKCancel,
            bool _bDisplayDoNotShow,
            int _nDoNotShowOptionIndex,
            bool _bUseSettingAppName)
        {
            // Must run first: the rest of SetupForm moves, relabels and hides the designer
            // controls it creates.
            InitializeComponent();

            // The help topic is picked by comparing the message, ignoring case, with known
            // localized texts; a match in the second test overrides the first, and other messages
            // keep the default topic from the field.
            if (string.Compare(_strWarningText, LocalRM.GetString("PickViewOptionForMassMessage"), true) == 0)
            {
                m_contextualHelpID = "HID_SDshowMassMode";
            }
            if (string.Compare(_strWarningText, LocalRM.GetString("SoftTerrainFamilyNotLoadedMessage"), true) == 0
                || string.Compare(_strWarningText, LocalRM.GetString("SideWalkFamilyNotLoadedMessage"), true) == 0
                || string.Compare(_strWarningText, LocalRM.GetString("RetainingWallFamilyNotLoadedMessage"), true) == 0
                || string.Compare(_strWarningText, LocalRM.GetString("StreetFamilyNotLoadedMessage"), true) == 0
                || string.Compare(_strWarningText, LocalRM.GetString("CurbFamilyNotLoadedMessage"), true) == 0
                || string.Compare(_strWarningText, LocalRM.GetString("ParkingLotFamilyNotLoadedMessage"), true) == 0)
            {
                m_contextualHelpID = "HID_SDnoFamilyLoaded";
            }


            this.Text = _strFormTitle;

            // Localized captions are applied only when the string table is loaded; otherwise the
            // designer's texts stay.
            if (ApplicationUtility.StringTable != null)
            {
                m_DoNotShowMessageAgainCheckBox.Text = LocalRM.GetString("AMP_DoNotShowMessageDialog");
            }
            if (_bDisplayOKCancel)
            {
                if (ApplicationUtility.StringTable != null)
                {
                    m_OKButton.Text = LocalRM.GetString("AMP_OKDialog");
                    m_CancelButton.Text = LocalRM.GetString("AMP_CancelDialog");
                }
            }
            else
            {
                // Without OK/Cancel the OK button becomes Close but still runs OnOKButtonClick, so
                // closing still saves settings and returns OK.
                if (ApplicationUtility.StringTable != null)
                {
                    m_OKButton.Text = LocalRM.GetString("AMP_CloseDialog");
                }
                m_CancelButton.Visible = false;
            }
            m_WarningMessageTextBox.Text = _strWarningText;

            m_strSettingAppName = _strSettingAppName;
            m_strSettingName = _strSettingName;
            m_nDefaultOption = _nDefaultOption;
            m_bDisplayDoNotShow = _bDisplayDoNotShow;
            m_nDoNotShowOptionIndex = _nDoNotShowOptionIndex;
            m_bUseSettingAppName = _bUseSettingAppName;

            m_WarningOptions = new List<RadioButton>();

            // Radios start where the check box sits and stack 23 pixels apart, so newHeight ends
            // as 23 times the option count; with three options the radios sit at Y 69, 92 and 115
            // and everything below moves down 69.
            Point lastLocation = m_DoNotShowMessageAgainCheckBox.Location;
            int nMaxTextLength = 0;
            int newHeight = 0;
            int nWarningOptionsCount = 0;

            nWarningOptionsCount = 0;
            for (; nWarningOptionsCount < _WarningOptions.Count; nWarningOptionsCount++)
            {
                RadioButton radio = new RadioButton();
                radio.AutoSize = true;
                radio.Location = lastLocation;
                radio.Name = "m_WarningOptions" + nWarningOptionsCount.ToString();
                radio.Size = new System.Drawing.Size(60, 17);
                // Radios take over the check box's tab slot, one index each, and the check box is
                // pushed after them further down.
                radio.TabIndex = m_DoNotShowMessageAgainCheckBox.TabIndex + nWarningOptionsCount;
                radio.TabStop = true;
                radio.Text = _WarningOptions[nWarningOptionsCount];
                radio.UseVisualStyleBackColor = true;

                Controls.Add(radio);

                m_WarningOptions.Add(radio);
                newHeight += 23;
                lastLocation.Y += 23;
                if (radio.Size.Width > nMaxTextLength)
                {
                    nMaxTextLength = radio.Size.Width;
                }

            }
            // Should we resize form?
            if (nMaxTextLength > this.Size.Width + 24)
            {
                // Reached only when the widest radio is more than 24 pixels wider than the form;
                // the form becomes that width plus 24 and the message box that width.
                this.Size = new System.Drawing.Size(nMaxTextLength + 24, this.Size.Height);
                m_WarningMessageTextBox.Size = new System.Drawing.Size(nMaxTextLength, m_WarningMessageTextBox.Size.Height);
            }

            // A default outside 0..Count-1, such as the -1 passed by the shorter constructors,
            // checks nothing; InitializeControls may still override it with a saved choice.
            if (m_nDefaultOption >= 0 && m_nDefaultOption < m_WarningOptions.Count)
            {
                m_WarningOptions[m_nDefaultOption].Checked = true;
            }

            if (_bDisplayDoNotShow)
            {
                // The check box moves below the last radio; with tab index 1 and two options the
                // radios get 1 and 2 and the check box 3.
                this.m_DoNotShowMessageAgainCheckBox.TabIndex = m_DoNotShowMessageAgainCheckBox.TabIndex + nWarningOptionsCount;
                this.m_DoNotShowMessageAgainCheckBox.Location = lastLocation;
            }
            else
            {
                this.m_DoNotShowMessageAgainCheckBox.Visible = false;
                // The hidden check box gives up its tab slot, so the buttons below shift by one
                // less.
                nWarningOptionsCount--;
            }
            // With only a Close button it takes the Cancel button's spot at the right edge, since
            // Cancel is hidden.
            if (_bDisplayOKCancel)
            {
                lastLocation = m_OKButton.Location;
            }
            else
            {
                lastLocation = m_CancelButton.Location;
            }

            lastLocation.Y += newHeight;
            // Buttons shift in tab order by the option count; with two options and the check box
            // shown OK goes from 2 to 4 and Cancel from 3 to 5.
            this.m_OKButton.TabIndex = m_OKButton.TabIndex + nWarningOptionsCount;
            this.m_OKButton.Location = lastLocation;
            lastLocation = m_CancelButton.Location;
            lastLocation.Y += newHeight;
            this.m_CancelButton.TabIndex = m_CancelButton.TabIndex + nWarningOptionsCount;
            this.m_CancelButton.Location = lastLocation;
            // The form grows by the same height the radios took.
            System.Drawing.Size newSize = this.Size;
            newSize.Height += newHeight;
            this.Size = newSize;
            // Runs last so a saved choice overrides the default option and the saved check state
            // is applied once the radios exist.
            InitializeControls();
        }

        #endregion //constructors


        #region private methods

        /// <summary>
        /// Restores the last choice only when the setting exists and its index is within the
        /// current option list; the key is app-scoped or not by m_bUseSettingAppName, matching
        /// SaveSettings.
        /// </summary>
        private void InitializeControls()
        {

            int nTempSetting = 0;

            bool bCurrentSelectionIndexEqualToDoNotShowOptionIndex = false;

            if (((m_bUseSettingAppName &&
                  ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingAppName, m_strSettingName + "WarningOption",
                                                                 ref nTempSetting)) ||
                 (!m_bUseSettingAppName &&
                  ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingName + "WarningOption", ref nTempSetting)))
                && nTempSetting >= 0 && nTempSetting < m_WarningOptions.Count)
            {
                m_WarningOptions[nTempSetting].Checked = true;

                // A saved choice equal to the do-not-show option makes the saved check state apply
                // even when the check box is hidden.
                if (m_nDoNotShowOptionIndex == nTempSetting)
                {
                    bCurrentSelectionIndexEqualToDoNotShowOptionIndex = true;
                }
            }
            if (m_bDisplayDoNotShow || bCurrentSelectionIndexEqualToDoNotShowOptionIndex)
            {
                //always reset
                m_DoNotShowMessageAgainCheckBox.Checked = false;
                if ((m_bUseSettingAppName &&
                     ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingAppName, m_strSettingName + "DoNotShowAgainOption",
                                                                    ref nTempSetting)) ||
                    (!m_bUseSettingAppName &&
                     ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingName + "DoNotShowAgainOption",
                                                                    ref nTempSetting)))
                {
                    // Any nonzero saved value checks the box, which makes OnWarningOptionsFormLoad
                    // close the dialog at once.
                    m_DoNotShowMessageAgainCheckBox.Checked = Convert.ToBoolean(nTempSetting);
                }
            }
        }

        /// <summary>
        /// Stores the index of the first checked radio; with none checked no option is written and
        /// no do-not-show flag is set.
        /// </summary>
        private void SaveSettings()
        {
            bool bNotClosedOnSpecificOption = false;

            // remember the last setting
            for (int nIndex = 0; nIndex < m_WarningOptions.Count; nIndex++)
            {

                if (m_WarningOptions[nIndex].Checked)
                {
                    // The app-scoped key is written only when m_bUseSettingAppName is true,
                    // matching the key read in InitializeControls.
                    if (m_bUseSettingAppName)
                    {
                        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingAppName,
                                                                       m_strSettingName + "WarningOption",
                                                                       nIndex);
                    }
                    else
                    {
                        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingName + "WarningOption", nIndex);
                    }
                    if (m_nDoNotShowOptionIndex == nIndex)
                    {
                        bNotClosedOnSpecificOption = true;
                    }

                    break;
                }
            }
            // When the check box is shown its state is saved as 1 or 0.
            if (m_bDisplayDoNotShow)
            {
                if (m_bUseSettingAppName)
                {
                    ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingAppName,
                                                                   m_strSettingName + "DoNotShowAgainOption",
                                                                   Convert.ToInt32(m_DoNotShowMessageAgainCheckBox.
                                                                                       Checked));
                }
                else
                {
                    ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingName + "DoNotShowAgainOption",
                                                                   Convert.ToInt32(m_DoNotShowMessageAgainCheckBox.
                                                                                       Checked));
                }
            }
            else
            {
                // since user did not have the opportunity to uncheck the "Do not show again"
                // check, always save the settings as "do not show again" if they didn't close on the option
                if (bNotClosedOnSpecificOption)
                {
                    // E.g. with option 1 as the do-not-show option and the box hidden, closing on
                    // option 1 stores 1 here; next time InitializeControls restores option 1,
                    // reads this 1 and checks the box, and the dialog closes itself on load.
                    // Closing on another option writes nothing here, and the stored value is then
                    // ignored because the restored choice no longer matches.
                    if (m_bUseSettingAppName)
                    {
                        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingAppName,
                                                                       m_strSettingName + "DoNotShowAgainOption",
                                                                       1);
                    }
                    else
                    {
                        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingName + "DoNotShowAgainOption",
                                                                       1);
                    }
                }
            }


        }

        /// <summary>
        /// Opens the help topic chosen in SetupForm through Revit.
        /// </summary>
        private void ivokeHelp()
        {
            RevitUtility.ShowHelpInRevit(m_contextualHelpID);
        }

        private void OnHelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Setting Cancel stops the form's default help mode so only the topic is opened.
            e.Cancel = true;
            this.ivokeHelp();
        }

        private void WarningOptionsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.ivokeHelp();
            // Marking the F1 request handled stops it from being passed on to the parent.
            hlpevent.Handled = true;
        }


        #endregion //private methods

        #region event handlers
        /// <summary>
        /// Reached by click or by Enter through AcceptButton; the only path that saves settings.
        /// </summary>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Also reached by Esc through CancelButton; nothing is saved, so the previously stored
            // choice stays.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region form events

        private void OnWarningOptionsFormLoad(object sender, EventArgs e)
        {
            // If InitializeControls restored a checked box, the dialog closes before the user can
            // act, returning OK with the restored option and without rewriting settings.
            m_OKButton.Focus();
            if (m_DoNotShowMessageAgainCheckBox.Checked)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion //form events
        #endregion //event handlers

        #region accessors and mutators
        /// <summary>
        /// When called after construction this affects only SaveSettings, because
        /// InitializeControls has already read the settings.
        /// </summary>
        public void SetDoNotShowOptionIndex(int _nIndex)
        {
            m_nDoNotShowOptionIndex = _nIndex;
        }

        /// <summary>
        /// Text of the first checked radio, or an empty string when none is checked, as with no
        /// valid default and no saved choice.
        /// </summary>
        public string WarningOption
        {
            get
            {
                for (int nIndex = 0; nIndex < m_WarningOptions.Count; nIndex++)
                {
                    if (m_WarningOptions[nIndex].Checked)
                    {
                        return m_WarningOptions[nIndex].Text;
                    }
                }
                return string.Empty;
            }
        }

        #endregion //accessors and mutators

        #region private data

        /// <summary>
        /// Prefix of the settings keys; m_strSettingAppName is their scope, used only when
        /// m_bUseSettingAppName is true.
        /// </summary>
        string m_strSettingAppName;
        string m_strSettingName;

        /// <summary>
        /// One radio per option, in the order given; the list index is the value saved in settings.
        /// </summary>
        List<RadioButton> m_WarningOptions;
        int m_nDefaultOption;
        bool m_bDisplayDoNotShow;
        /// <summary>
        /// Most constructors pass -1, which matches no radio index, so the do-not-show option logic
        /// stays off.
        /// </summary>
        int m_nDoNotShowOptionIndex;
        bool m_bUseSettingAppName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.CheckBox m_DoNotShowMessageAgainCheckBox;
        private System.Windows.Forms.TextBox m_WarningMessageTextBox;
        /// <summary>
        /// Help topic used when the message matches none of the texts checked in SetupForm.
        /// </summary>
        private string m_contextualHelpID = "HID_SDaaa";

        #endregion //private data


        #region windows form

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: buttons at Y 91 and the check box at Y 69; SetupForm offsets these by
        /// the height the radios take.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_DoNotShowMessageAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.m_WarningMessageTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(180, 91);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 2;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(261, 91);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 3;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_DoNotShowMessageAgainCheckBox
            // 
            this.m_DoNotShowMessageAgainCheckBox.AutoSize = true;
            this.m_DoNotShowMessageAgainCheckBox.Location = new System.Drawing.Point(12, 69);
            this.m_DoNotShowMessageAgainCheckBox.Name = "m_DoNotShowMessageAgainCheckBox";
            this.m_DoNotShowMessageAgainCheckBox.Size = new System.Drawing.Size(160, 17);
            this.m_DoNotShowMessageAgainCheckBox.TabIndex = 1;
            this.m_DoNotShowMessageAgainCheckBox.Text = "&Do not show message again";
            this.m_DoNotShowMessageAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_WarningMessageTextBox
            // 
            this.m_WarningMessageTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_WarningMessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_WarningMessageTextBox.Location = new System.Drawing.Point(12, 12);
            this.m_WarningMessageTextBox.Multiline = true;
            this.m_WarningMessageTextBox.Name = "m_WarningMessageTextBox";
            this.m_WarningMessageTextBox.Size = new System.Drawing.Size(324, 51);
            this.m_WarningMessageTextBox.TabIndex = 0;
            this.m_WarningMessageTextBox.TabStop = false;
            // 
            // WarningOptionsForm
            // 
            this.AcceptButton = this.m_OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(349, 127);
            this.Controls.Add(this.m_WarningMessageTextBox);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_DoNotShowMessageAgainCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::SITES.Sites_Core.Resources.Siteworks;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WarningOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WarningOptionsForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.Load += new System.EventHandler(this.OnWarningOptionsFormLoad);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.WarningOptionsForm_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion //windows form
    }
}
