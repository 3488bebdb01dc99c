/*
 * Builds the tray's quick-tip window entirely in code: a fixed-size label holding hard-coded
 * English text, and one Close button that serves as both the accept and the cancel button. Skin
 * colours and the window icon are applied when the window handle is created, not in the
 * constructor, and they are skipped in the designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IXVEVO.CUE.Skinning.OneVoiceSkin;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
	/// <summary>
	/// The tray's quick tip: a small window that tells how the tray is used.
	/// </summary>
	public class TipDialog : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TipLabel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CloseButton;

		public TipDialog()
		{
			_TipLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			// The label does not size itself to its text, so any tip text must fit inside 376 by
			// 150 pixels at the form's font.
			_TipLabel.Location = new Point(12, 12);
			_TipLabel.Size = new Size(376, 150);
			_TipLabel.Text =
				"The selection tray gathers pictures and videos for an action.\n\n" +
				"- Drop files on the tray to add them; drag an item along the tray to reorder it.\n" +
				"- Click an item to select it. Hold keeps the items when the tray is cleared of unheld items.\n" +
				"- Clear removes the selected item, All empties the tray.\n" +
				"- Actions works on every item: rotate, copy, delete, rename, resize, set or shift the date, " +
				"keywords, favorites and Send To.";

			_CloseButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			_CloseButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
			// When the dialog is shown with ShowDialog, this DialogResult closes it and returns
			// OK. The Click handler also calls Close, which covers a dialog opened with Show.
			_CloseButton.DialogResult = DialogResult.OK;
			_CloseButton.Location = new Point(308, 170);
			_CloseButton.Size = new Size(80, 24);
			_CloseButton.Text = "Close";
			_CloseButton.Click += new EventHandler(this._CloseButton_Click);

			// With the same button as both AcceptButton and CancelButton, Enter and Esc both close
			// the tip.
			this.AcceptButton = _CloseButton;
			this.CancelButton = _CloseButton;
			this.ClientSize = new Size(400, 206);
			this.Controls.Add(_TipLabel);
			this.Controls.Add(_CloseButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Quick Tip";
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// The base handler runs first so the handle exists before the colours and icon are
			// applied to it.
			base.OnHandleCreated(e);
			// The Skin calls read colours and skin art, so they are kept out of design mode.
			if (!DesignMode)
			{
				Color background;
				Color foreground;
				Skin.GetApplicationColors(out background, out foreground);
				BackColor = background;
				ForeColor = foreground;
				Icon = Skin.GetIconByID("fw\\fw-IZShrek.ico");
			}
		}

		private void _CloseButton_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
