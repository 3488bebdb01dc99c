/*
 * A modal keyword picker: the constructor shows either the assign or the remove wording, then
 * fills a scrolling panel with one checkbox per candidate keyword, copying font and size from a
 * hidden template checkbox. In assign mode the candidates are all keyword titles minus those
 * already on the asset. In remove mode they are the asset's own keywords. With no asset, or no
 * keyword list for it, every title is offered. Long labels are shortened and given a tooltip, and
 * after the dialog closes KeywordsChecked reads back the ticked keywords.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Windows.Controls;
using IXVEVO.CUE.Gallery.ImageManager;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using System.Globalization;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
	public class MultipleKeywordDialog : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{
		private const int _LeftSpacing       = 4;
		private const int _InBetweenSpacing  = 4;

		private System.Windows.Forms.ToolTip     _ToolTip;

		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _KeywordPanel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _AssignTitle;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RemoveTitle;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _AssignParagraph;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _RemoveParagraph;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _DoneButton;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _CheckBoxTemplate;

		/// <summary>
		/// The list is built after InitializeComponent because it reads the template checkbox and
		/// adds to the panel that method creates.
		/// </summary>
		public MultipleKeywordDialog(bool assign, AssetBase asset)
		{
			InitializeComponent();
		  
			this.AutoScale     = false;
			this.ShowInTaskbar = false;

			if (assign)
			{
				_AssignTitle.Visible = true;
				_AssignParagraph.Visible = true;
				_RemoveTitle.Visible = false;
				_RemoveParagraph.Visible = false;
			}
			else
			{
				_AssignTitle.Visible = false;
				_AssignParagraph.Visible = false;
				_RemoveTitle.Visible = true;
				_RemoveParagraph.Visible = true;
			}

			this.MakeKeywordList(assign, asset);
		}

		/// <summary>
		/// Skin colours and icon are applied once the window handle exists, and skipped in the
		/// designer. They replace the white BackColor and resource icon set in InitializeComponent.
		/// </summary>
		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated (e);

			if (!this.DesignMode)
			{
				Color background;
				Color foreground;
				Skin.GetApplicationColors(out background, out foreground);
				this.BackColor = background;
				this.ForeColor = foreground;
				Icon = Skin.GetIconByID("fw\\fw-IZShrek.ico");
			}
		}

		private void MakeKeywordList(bool assign, AssetBase asset)
		{
			string[] keywordStrings = null;
			string[] keywordsOnImage = null;
			if (asset != null) keywordsOnImage = Keywords.GetKeywordStringsForImage(asset.CatalogID);

			if (keywordsOnImage != null)
			{
				if (assign)
				{
					keywordStrings = Keywords.GetKeywordTitles();

					for (int i = 0; i < keywordsOnImage.Length; i++)
					{
						bool found = false;
						for (int j = 0; !found && j < keywordStrings.Length; j++)
						{
							// The match is case-sensitive. A match nulls that title's slot so the
							// checkbox loop skips it, and the first match ends the inner search.
							// Titles {A,B,C} with image keywords {B} become {A,null,C}, giving two
							// boxes.
							if (String.Compare(keywordStrings[j], keywordsOnImage[i],false, CultureInfo.InvariantCulture) == 0)
							{
								keywordStrings[j] = null;
								found = true;
							}
						}
					}
				}
				else keywordStrings = keywordsOnImage;
			}
			else keywordStrings = Keywords.GetKeywordTitles();

			// here we are going to add checkboxes.
			int top = _LeftSpacing;

			// This label is never shown. It only measures text through PreferredWidth, using the
			// template's font and a width 20 pixels under the template's.
			Label haveAlook = new Label();
			haveAlook.Font	 = _CheckBoxTemplate.Font;
			haveAlook.Size	 = _CheckBoxTemplate.Size;
			haveAlook.Width -= 20;

			for (int i = 0; i < keywordStrings.Length; i++)
			{
				if (keywordStrings[i] != null)
				{
					CheckBox box   = new CheckBox();
					box.Font  = _CheckBoxTemplate.Font;
					box.Size  = _CheckBoxTemplate.Size;
					box.Location = new Point(_LeftSpacing, top);
					// Boxes stack from y=4. With a box height of 17 the next box goes at 4+17+4 =
					// 25.
					top += box.Height + _InBetweenSpacing;

					haveAlook.Text = Keywords.Keyword2LabelText(keywordStrings[i]);
					if (haveAlook.PreferredWidth > haveAlook.Width)
					{
						if (_ToolTip == null) _ToolTip = new System.Windows.Forms.ToolTip();  // only create one if we use it.

						haveAlook.Text = Keywords.Keyword2LabelText(haveAlook.Text + " ...");
						// Each pass drops the character just before the last four, so the keyword
						// shrinks while its ending is kept. The loop stops once the text fits or
						// is four characters long.
						while (haveAlook.Text.Length > 4 && haveAlook.PreferredWidth > haveAlook.Width)
						{
							haveAlook.Text = haveAlook.Text.Remove(haveAlook.Text.Length - 4, 1);
						}

						_ToolTip.SetToolTip(box, Keywords.Keyword2Tooltip(keywordStrings[i]));
					}

					box.Text = haveAlook.Text;
					// Tag keeps the unshortened keyword, and that is what KeywordsChecked returns,
					// not the label text.
					box.Tag  = keywordStrings[i];
					_KeywordPanel.Controls.Add(box);
				}
			}
		}

		/// <summary>
		/// The first pass counts checked boxes to size the array and the second fills it in panel
		/// order. With nothing checked the result is an empty array, not null.
		/// </summary>
		public string[] KeywordsChecked
		{
			get
			{
				string[] ret = null;

				int count = 0;
				for (int i = 0; i < _KeywordPanel.Controls.Count; i++)
				{
					CheckBox cb = _KeywordPanel.Controls[i] as CheckBox;
					if (cb != null && cb.Checked) count++;
				}
    
				ret = new string[count];

				count = 0;

				for (int i = 0; i < _KeywordPanel.Controls.Count; i++)
				{
					CheckBox cb = _KeywordPanel.Controls[i] as CheckBox;
					if (cb != null && cb.Checked) ret[count++] = (string)cb.Tag;
				}

				return ret;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The tooltip exists only if some label was shortened, so it can be null here.
				if(_ToolTip != null)
				{
					_ToolTip.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultipleKeywordDialog));
			this._KeywordPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
			this._CheckBoxTemplate = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
			this._AssignTitle = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RemoveTitle = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._AssignParagraph = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._RemoveParagraph = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._DoneButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._KeywordPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _KeywordPanel
			// 
			this._KeywordPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
			this._KeywordPanel.AutoScroll = true;
			this._KeywordPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this._KeywordPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this._KeywordPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._KeywordPanel.Controls.Add(this._CheckBoxTemplate);
			this._KeywordPanel.Font = ((System.Drawing.Font)(resources.GetObject("_KeywordPanel.Font")));
			this._KeywordPanel.Location = ((System.Drawing.Point)(resources.GetObject("_KeywordPanel.Location")));
			this._KeywordPanel.Name = "_KeywordPanel";
			this._KeywordPanel.Size = ((System.Drawing.Size)(resources.GetObject("_KeywordPanel.Size")));
			this._KeywordPanel.TabIndex = 4;
			// 
			// _CheckBoxTemplate
			// 
			this._CheckBoxTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._CheckBoxTemplate.Font = ((System.Drawing.Font)(resources.GetObject("_CheckBoxTemplate.Font")));
			this._CheckBoxTemplate.Image = null;
			this._CheckBoxTemplate.Location = ((System.Drawing.Point)(resources.GetObject("_CheckBoxTemplate.Location")));
			this._CheckBoxTemplate.Name = "_CheckBoxTemplate";
			this._CheckBoxTemplate.Size = ((System.Drawing.Size)(resources.GetObject("_CheckBoxTemplate.Size")));
			this._CheckBoxTemplate.TabIndex = 0;
			this._CheckBoxTemplate.Text = resources.GetString("_CheckBoxTemplate.Text");
			this._CheckBoxTemplate.Visible = false;
			// 
			// _AssignTitle
			// 
			this._AssignTitle.Font = ((System.Drawing.Font)(resources.GetObject("_AssignTitle.Font")));
			this._AssignTitle.Image = null;
			this._AssignTitle.Location = ((System.Drawing.Point)(resources.GetObject("_AssignTitle.Location")));
			this._AssignTitle.Name = "_AssignTitle";
			this._AssignTitle.Size = ((System.Drawing.Size)(resources.GetObject("_AssignTitle.Size")));
			this._AssignTitle.TabIndex = 1;
			this._AssignTitle.Text = resources.GetString("_AssignTitle.Text");
			// 
			// _RemoveTitle
			// 
			this._RemoveTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._RemoveTitle.Font = ((System.Drawing.Font)(resources.GetObject("_RemoveTitle.Font")));
			this._RemoveTitle.Image = null;
			this._RemoveTitle.Location = ((System.Drawing.Point)(resources.GetObject("_RemoveTitle.Location")));
			this._RemoveTitle.Name = "_RemoveTitle";
			this._RemoveTitle.Size = ((System.Drawing.Size)(resources.GetObject("_RemoveTitle.Size")));
			this._RemoveTitle.TabIndex = 2;
			this._RemoveTitle.Text = resources.GetString("_RemoveTitle.Text");
			// 
			// _AssignParagraph
			// 
			this._AssignParagraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._AssignParagraph.Font = ((System.Drawing.Font)(resources.GetObject("_AssignParagraph.Font")));
			this._AssignParagraph.Image = null;
			this._AssignParagraph.Location = ((System.Drawing.Point)(resources.GetObject("_AssignParagraph.Location")));
			this._AssignParagraph.Name = "_AssignParagraph";
			this._AssignParagraph.Size = ((System.Drawing.Size)(resources.GetObject("_AssignParagraph.Size")));
			this._AssignParagraph.TabIndex = 3;
			this._AssignParagraph.Text = resources.GetString("_AssignParagraph.Text");
			// 
			// _RemoveParagraph
			// 
			this._RemoveParagraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._RemoveParagraph.Font = ((System.Drawing.Font)(resources.GetObject("_RemoveParagraph.Font")));
			this._RemoveParagraph.Image = null;
			this._RemoveParagraph.Location = ((System.Drawing.Point)(resources.GetObject("_RemoveParagraph.Location")));
			this._RemoveParagraph.Name = "_RemoveParagraph";
			this._RemoveParagraph.Size = ((System.Drawing.Size)(resources.GetObject("_RemoveParagraph.Size")));
			this._RemoveParagraph.TabIndex = 3;
			this._RemoveParagraph.Text = resources.GetString("_RemoveParagraph.Text");
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._CancelButton.CommandButtonStyle = CommandButtonStyleEnum.Normal;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
			this._CancelButton.Image = null;
			this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
			this._CancelButton.TabIndex = 1;
			this._CancelButton.Text = resources.GetString("_CancelButton.Text");
			// 
			// _DoneButton
			// 
			this._DoneButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._DoneButton.CommandButtonStyle = CommandButtonStyleEnum.Normal;
			this._DoneButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._DoneButton.Font = ((System.Drawing.Font)(resources.GetObject("_DoneButton.Font")));
			this._DoneButton.Image = null;
			this._DoneButton.Location = ((System.Drawing.Point)(resources.GetObject("_DoneButton.Location")));
			this._DoneButton.Name = "_DoneButton";
			this._DoneButton.Size = ((System.Drawing.Size)(resources.GetObject("_DoneButton.Size")));
			this._DoneButton.TabIndex = 0;
			this._DoneButton.Text = resources.GetString("_DoneButton.Text");
			// 
			// MultipleKeywordDialog
			// 
			this.AcceptButton = this._DoneButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this._CancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this._DoneButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._RemoveParagraph);
			this.Controls.Add(this._AssignParagraph);
			this.Controls.Add(this._RemoveTitle);
			this.Controls.Add(this._AssignTitle);
			this.Controls.Add(this._KeywordPanel);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MultipleKeywordDialog";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this._KeywordPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
