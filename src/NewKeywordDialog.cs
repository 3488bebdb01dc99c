/*
 * A dialog that asks for one keyword and closes with OK or Cancel through its two command buttons,
 * which are also the form's accept and cancel buttons. The constructor builds the controls and
 * caps the input length. Outside design mode, OnHandleCreated applies the skin's colors and icon
 * once the window handle exists. The caller reads the typed text through KeywordTextbox once the
 * dialog has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Skinning.OneVoiceSkin;

using WinForms = System.Windows.Forms;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
	/// <summary>
	/// Summary description for NewKeywordDialog.
	/// </summary>
	public class NewKeywordDialog : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _KeywordLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _KeywordTextbox;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _KeywordOKButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _KeyworkCancelButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewKeywordDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.AutoScale = false;
			this.ShowInTaskbar = false;

			// Repeats the designer's limit of 95 characters, so the cap holds even if the designer
			// value is changed; the textbox accepts no input past 95 characters.
			this._KeywordTextbox.MaxLength = 95;
		}
		
		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated (e);

			if (!this.DesignMode)
			{
				Color appBackColor;
				Color appForeColor;

				// The colors are read when the handle is created rather than in the constructor,
				// so the skin's current values are used each time a window is made.
				IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetApplicationColors(out appBackColor, out appForeColor);
				this.BackColor = appBackColor;
				this.ForeColor = appForeColor;

				this.Icon = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetIconByID("fw\\fw-IZShrek.ico");
			}
		}


		/// <summary>
		/// Returns the box's text as typed, with no trimming; it can be empty when OK is pressed on
		/// a blank box.
		/// </summary>
		public string KeywordTextbox
		{
			get
			{
				return this._KeywordTextbox.Text;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IXVEVO.CUE.Gallery.Framework.Tray.NewKeywordDialog));
			this._KeywordLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._KeywordTextbox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox();
			this._KeywordOKButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._KeyworkCancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this.SuspendLayout();
			// 
			// _KeywordLabel
			// 
			this._KeywordLabel.Font = ((System.Drawing.Font)(resources.GetObject("_KeywordLabel.Font")));
			this._KeywordLabel.Image = null;
			this._KeywordLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._KeywordLabel.Location = ((System.Drawing.Point)(resources.GetObject("_KeywordLabel.Location")));
			this._KeywordLabel.Name = "_KeywordLabel";
			this._KeywordLabel.Size = ((System.Drawing.Size)(resources.GetObject("_KeywordLabel.Size")));
			this._KeywordLabel.TabIndex = 4;
			this._KeywordLabel.Text = resources.GetString("_KeywordLabel.Text");
			this._KeywordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _KeywordTextbox
			// 
			this._KeywordTextbox.Font = ((System.Drawing.Font)(resources.GetObject("_KeywordTextbox.Font")));
			this._KeywordTextbox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_KeywordTextbox.ImeMode")));
			this._KeywordTextbox.Location = ((System.Drawing.Point)(resources.GetObject("_KeywordTextbox.Location")));
			this._KeywordTextbox.MaxLength = 95;
			this._KeywordTextbox.Name = "_KeywordTextbox";
			this._KeywordTextbox.Size = ((System.Drawing.Size)(resources.GetObject("_KeywordTextbox.Size")));
			this._KeywordTextbox.TabIndex = 0;
			this._KeywordTextbox.Text = resources.GetString("_KeywordTextbox.Text");
			// 
			// _KeywordOKButton
			// 
			this._KeywordOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._KeywordOKButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
			this._KeywordOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._KeywordOKButton.Font = ((System.Drawing.Font)(resources.GetObject("_KeywordOKButton.Font")));
			this._KeywordOKButton.Image = null;
			this._KeywordOKButton.Location = ((System.Drawing.Point)(resources.GetObject("_KeywordOKButton.Location")));
			this._KeywordOKButton.Name = "_KeywordOKButton";
			this._KeywordOKButton.Size = ((System.Drawing.Size)(resources.GetObject("_KeywordOKButton.Size")));
			this._KeywordOKButton.TabIndex = 1;
			this._KeywordOKButton.Text = resources.GetString("_KeywordOKButton.Text");
			// 
			// _KeyworkCancelButton
			// 
			this._KeyworkCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._KeyworkCancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
			this._KeyworkCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._KeyworkCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_KeyworkCancelButton.Font")));
			this._KeyworkCancelButton.Image = null;
			this._KeyworkCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_KeyworkCancelButton.Location")));
			this._KeyworkCancelButton.Name = "_KeyworkCancelButton";
			this._KeyworkCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_KeyworkCancelButton.Size")));
			this._KeyworkCancelButton.TabIndex = 2;
			this._KeyworkCancelButton.Text = resources.GetString("_KeyworkCancelButton.Text");
			// 
			// _TitleLabel
			// 
			this._TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
			this._TitleLabel.Image = null;
			this._TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
			this._TitleLabel.Name = "_TitleLabel";
			this._TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
			this._TitleLabel.TabIndex = 3;
			this._TitleLabel.Text = resources.GetString("_TitleLabel.Text");
			// 
			// NewKeywordDialog
			// 
			this.AcceptButton = this._KeywordOKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._KeyworkCancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this._TitleLabel);
			this.Controls.Add(this._KeyworkCancelButton);
			this.Controls.Add(this._KeywordOKButton);
			this.Controls.Add(this._KeywordTextbox);
			this.Controls.Add(this._KeywordLabel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "NewKeywordDialog";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion
	}
}
