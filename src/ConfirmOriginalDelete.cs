/*
 * A confirmation form that shows a count and a file name and offers yes, yes-to-all, no, no-to-all
 * and cancel buttons, whose DialogResult values all come from the form's resources. The
 * constructor builds the controls, then fills the two label templates. OnHandleCreated replaces
 * the resource icon with a skin icon once the window handle exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IXVEVO.CUE.Skinning.OneVoiceSkin;

namespace IXVEVO.CUE.Gallery.Framework.Tray 
{
	/// <summary>
	/// Summary description for ConfirmOriginalDelete.
	/// </summary>
	public class ConfirmOriginalDelete : System.Windows.Forms.Form
	{
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _OriginalCountLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _AreYouSureLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Button _YesButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Button _YesToAllButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Button _NoButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Button _NoToAllButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Button _CancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public ConfirmOriginalDelete(int count, string fileName)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set after InitializeComponent, so the resource-supplied sizes and positions are not
			// rescaled by font.
			this.AutoScale = false;
			this.ShowInTaskbar = false;

            // If a resource text is not a valid format string, the exception is swallowed. A
            // failure on the first label also skips the second, so both can keep their raw
            // template text.
            try
            {
            // The label's resource text serves as the template, with count filling {0}; a template
            // "{0} items" with count 3 gives "3 items".
            this._OriginalCountLabel.Text = string.Format(this._OriginalCountLabel.Text, count);
            this._AreYouSureLabel.Text =  string.Format(this._AreYouSureLabel.Text, fileName);
            }
            catch
            {

            }
		}

        protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated (e);

			if (!this.DesignMode)
			{
				// Skipped in design mode so the designer never calls the skin lookup.
				this.Icon = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetIconByID("fw\\fw-IZShrek.ico");
			}
		}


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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IXVEVO.CUE.Gallery.Framework.Tray.ConfirmOriginalDelete));
            this._OriginalCountLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._AreYouSureLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._YesButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Button();
            this._YesToAllButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Button();
            this._NoButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Button();
            this._NoToAllButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Button();
            this._CancelButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Button();
            this.SuspendLayout();
            // 
            // _OriginalCountLabel
            // 
            this._OriginalCountLabel.Font = ((System.Drawing.Font)(resources.GetObject("_OriginalCountLabel.Font")));
            this._OriginalCountLabel.Image = null;
            this._OriginalCountLabel.Location = ((System.Drawing.Point)(resources.GetObject("_OriginalCountLabel.Location")));
            this._OriginalCountLabel.Name = "_OriginalCountLabel";
            this._OriginalCountLabel.Size = ((System.Drawing.Size)(resources.GetObject("_OriginalCountLabel.Size")));
            this._OriginalCountLabel.TabIndex = 0;
            this._OriginalCountLabel.Text = resources.GetString("_OriginalCountLabel.Text");
            // 
            // _AreYouSureLabel
            // 
            this._AreYouSureLabel.Font = ((System.Drawing.Font)(resources.GetObject("_AreYouSureLabel.Font")));
            this._AreYouSureLabel.Image = null;
            this._AreYouSureLabel.Location = ((System.Drawing.Point)(resources.GetObject("_AreYouSureLabel.Location")));
            this._AreYouSureLabel.Name = "_AreYouSureLabel";
            this._AreYouSureLabel.Size = ((System.Drawing.Size)(resources.GetObject("_AreYouSureLabel.Size")));
            this._AreYouSureLabel.TabIndex = 1;
            this._AreYouSureLabel.Text = resources.GetString("_AreYouSureLabel.Text");
            // 
            // _YesButton
            // 
            this._YesButton.DialogResult = ((System.Windows.Forms.DialogResult)(resources.GetObject("_YesButton.DialogResult")));
            this._YesButton.Font = ((System.Drawing.Font)(resources.GetObject("_YesButton.Font")));
            this._YesButton.Image = null;
            this._YesButton.Location = ((System.Drawing.Point)(resources.GetObject("_YesButton.Location")));
            this._YesButton.Name = "_YesButton";
            this._YesButton.Size = ((System.Drawing.Size)(resources.GetObject("_YesButton.Size")));
            this._YesButton.TabIndex = 0;
            this._YesButton.Text = resources.GetString("_YesButton.Text");
            // 
            // _YesToAllButton
            // 
            this._YesToAllButton.DialogResult = ((System.Windows.Forms.DialogResult)(resources.GetObject("_YesToAllButton.DialogResult")));
            this._YesToAllButton.Font = ((System.Drawing.Font)(resources.GetObject("_YesToAllButton.Font")));
            this._YesToAllButton.Image = null;
            this._YesToAllButton.Location = ((System.Drawing.Point)(resources.GetObject("_YesToAllButton.Location")));
            this._YesToAllButton.Name = "_YesToAllButton";
            this._YesToAllButton.Size = ((System.Drawing.Size)(resources.GetObject("_YesToAllButton.Size")));
            this._YesToAllButton.TabIndex = 1;
            this._YesToAllButton.Text = resources.GetString("_YesToAllButton.Text");
            // 
            // _NoButton
            // 
            this._NoButton.DialogResult = ((System.Windows.Forms.DialogResult)(resources.GetObject("_NoButton.DialogResult")));
            this._NoButton.Font = ((System.Drawing.Font)(resources.GetObject("_NoButton.Font")));
            this._NoButton.Image = null;
            this._NoButton.Location = ((System.Drawing.Point)(resources.GetObject("_NoButton.Location")));
            this._NoButton.Name = "_NoButton";
            this._NoButton.Size = ((System.Drawing.Size)(resources.GetObject("_NoButton.Size")));
            this._NoButton.TabIndex = 2;
            this._NoButton.Text = resources.GetString("_NoButton.Text");
            // 
            // _NoToAllButton
            // 
            this._NoToAllButton.DialogResult = ((System.Windows.Forms.DialogResult)(resources.GetObject("_NoToAllButton.DialogResult")));
            this._NoToAllButton.Font = ((System.Drawing.Font)(resources.GetObject("_NoToAllButton.Font")));
            this._NoToAllButton.Image = null;
            this._NoToAllButton.Location = ((System.Drawing.Point)(resources.GetObject("_NoToAllButton.Location")));
            this._NoToAllButton.Name = "_NoToAllButton";
            this._NoToAllButton.Size = ((System.Drawing.Size)(resources.GetObject("_NoToAllButton.Size")));
            this._NoToAllButton.TabIndex = 3;
            this._NoToAllButton.Text = resources.GetString("_NoToAllButton.Text");
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = ((System.Windows.Forms.DialogResult)(resources.GetObject("_CancelButton.DialogResult")));
            this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
            this._CancelButton.Image = null;
            this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = resources.GetString("_CancelButton.Text");
            // 
            // ConfirmOriginalDelete
            // 
            this.AcceptButton = this._YesButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this._CancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._NoToAllButton);
            this.Controls.Add(this._NoButton);
            this.Controls.Add(this._YesToAllButton);
            this.Controls.Add(this._YesButton);
            this.Controls.Add(this._AreYouSureLabel);
            this.Controls.Add(this._OriginalCountLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ConfirmOriginalDelete";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

		}
		#endregion
	}
}
