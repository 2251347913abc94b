using System;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

namespace DraviLix
{
	public class ProgressBarForm : System.Windows.Forms.Form
	{
        private ProgressBar m_ProgressBar;

        private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label ProgMessageBox;
		private System.Windows.Forms.Panel m_Panel;

		public ProgressBarForm()
		{
			InitializeComponent();
			this.Text = EPShared.LocalRM.GetString("ProgressDialog");
            SetupProgressBar();

            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			m_ProgressBar.Location = new System.Drawing.Point(12, ProgMessageBox.Height + 20);
            m_ProgressBar.Width = ProgMessageBox.Width;

            this.Height = 10 + ProgMessageBox.Height + 20 + m_ProgressBar.Height + 20;
            m_ProgressBar.Value = 0;
		}

		public void ShowForm()
		{

			if (ApplicationUtility.RevitWindowWrapper != null)
			{
				this.Show(ApplicationUtility.RevitWindowWrapper);
			}
			else
			{
				this.Show();
			}
		}

		private void SetupProgressBar()
		{
            m_ProgressBar.BackColor = System.Drawing.Color.Transparent;

            m_ProgressBar.BackgroundColor = System.Drawing.Color.FromArgb(100, 201, 201, 201);
            m_ProgressBar.HighlightColor = System.Drawing.Color.Orange;
            m_ProgressBar.StartColor = System.Drawing.Color.FromArgb(0, 211, 40);
            m_ProgressBar.EndColor = System.Drawing.Color.FromArgb(0, 211, 40);
            m_ProgressBar.GlowColor = System.Drawing.Color.White;
            this.Invalidate(); this.Refresh();
		}

        public void UpdateProgressBar(int _nValue)
        {
            m_ProgressBar.Value += _nValue;
            this.Invalidate(); this.Refresh();
        }

        public void SetMaxValue()
        {
            m_ProgressBar.Value = m_ProgressBar.MaxValue - 1;
            this.Invalidate(); this.Refresh();
        }

        public void ResetValue()
        {
            m_ProgressBar.Value = 0;
            this.Invalidate(); this.Refresh();
		}

		private string m_strMessage = string.Empty;
		public string Message
		{
			get
			{
				return m_strMessage;
			}
			set
			{
				if (string.Compare(value,m_strMessage) != 0)
				{
					m_strMessage = value;
					ProgMessageBox.Text = m_strMessage;
					this.Height = 10 + ProgMessageBox.Height + 20 + m_ProgressBar.Height + 20;

					this.Focus();
				}
			}
		}

        public int MinValue
        {
            set
            {
                m_ProgressBar.MinValue = value;
                m_ProgressBar.Invalidate(); this.Invalidate(); this.Refresh();
            }
        }

        public int MaxValue
        {
            set
            {
                m_ProgressBar.MaxValue = value;
                m_ProgressBar.Invalidate(); this.Invalidate(); this.Refresh();
            }
        }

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

		private void InitializeComponent()
        {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressBarForm));
            this.m_Panel = new System.Windows.Forms.Panel();
            this.ProgMessageBox = new System.Windows.Forms.Label();
			this.m_ProgressBar = new ProgressBar();
            this.m_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ProgMessageBox
            // 
            this.ProgMessageBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ProgMessageBox.Location = new System.Drawing.Point(12, 6);
            this.ProgMessageBox.Name = "ProgMessageBox";
            this.ProgMessageBox.Size = new System.Drawing.Size(324, 20);
            this.ProgMessageBox.TabIndex = 1;
			// 
			// m_ProgressBar
			// 
			this.m_ProgressBar.BackColor = System.Drawing.Color.Transparent;
			this.m_ProgressBar.Location = new System.Drawing.Point(0, 0);
			this.m_ProgressBar.Name = "m_ProgressBar";
			this.m_ProgressBar.Size = new System.Drawing.Size(264, 32);
			this.m_ProgressBar.TabIndex = 2;
			//
            // m_Panel
            // 
            this.m_Panel.AutoSize = true;
            this.m_Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Panel.Location = new System.Drawing.Point(0, 0);
            this.m_Panel.Name = "m_Panel";
            this.m_Panel.Size = new System.Drawing.Size(348, 90);
            this.m_Panel.TabIndex = 3;
            // 
            // ProgressBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 90);
            this.m_Panel.Controls.Add(this.ProgMessageBox);
            this.m_Panel.Controls.Add(this.m_ProgressBar);
            this.Controls.Add(this.m_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = SITES.Sites_Core.Resources.Siteworks;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(354, 140);
            this.Name = "ProgressBarForm";
            this.ShowInTaskbar = false;
            this.Text = "Progress";
            this.m_Panel.ResumeLayout(false);
            this.m_Panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
