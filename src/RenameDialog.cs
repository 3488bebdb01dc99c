/*
 * A fixed-size dialog takes a list of assets and one base name, and previews each file's new name
 * as the base, an underscore, a three-digit 1-based index and the original extension. The
 * constructor fills matching old and new preview lists and caps the base name's length from the
 * asset directories. Each edit of the base name rebuilds the preview, while the key handler blocks
 * characters that file names reject and treats Enter as OK. BaseName hands back the box's raw
 * text.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Gallery.Asset;

namespace IXVEVO.CUE.Gallery.Framework.Tray {

	public class RenameDialog : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form {

		#region Private member data

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Row n of both preview lists belongs to asset n, so Text_Changed can look up each
		/// extension by row index.
		/// </summary>
		private IXVEVO.CUE.Gallery.Asset.AssetList _Assets;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _BaseFileNameTextBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _BaseFileNameLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _OldNameLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _NewNameLabel;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ListBox _OldNameListBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.ListBox _NewNameListBox;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox _PreviewGroupBox;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _OKButton;
		private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;
		private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
		
		#endregion

		#region Constructor

		/// <summary>
		/// Create a RenameDialog Instance
		/// </summary>
		public RenameDialog( AssetList assets ) {

			//
			//Constructor will default to setting the base name to the filename of the first item
			//on the list.  Sets up the new and old name listboxes with correct filenames.
			//
			
			// Required for Windows Form Designer support
			InitializeComponent();

			AutoScale = false;
			ShowInTaskbar = false;

			_OldNameListBox.SelectionMode	= System.Windows.Forms.SelectionMode.None;
			_NewNameListBox.SelectionMode   = System.Windows.Forms.SelectionMode.None;
			_Assets = assets;
			_BaseFileNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LabelKeyPress);
			// The handler is attached before the initial text is set, so that assignment already
			// calls Text_Changed; the old-name list is still empty then, so its loop does nothing.
			_BaseFileNameTextBox.TextChanged += new System.EventHandler(this.Text_Changed);	
			
			// Requires at least one asset, since the default base name comes from the first one.
			_BaseFileNameTextBox.Text = Path.GetFileNameWithoutExtension( _Assets[0].PathName );
			_BaseFileNameTextBox.SelectAll();

			string strOld;
			string strNew;
			for( int n=0;n < _Assets.Count;n++ ) {
				strOld = Path.GetFileName( assets[n].PathName );
				_OldNameListBox.Items.Add( strOld );

				//If we're too big break so no exception occurs
				if( _OldNameListBox.PreferredHeight > _OldNameListBox.Height ) {
					_OldNameListBox.Items.RemoveAt( _OldNameListBox.Items.Count - 1 );
					break;
				}

				// For base "beach", n = 0 and ".jpg" this gives "beach_001.jpg"; D3 pads to three
				// digits, so the 1000th item would get four.
				strNew = string.Format("{0}_{1:D3}{2}", _BaseFileNameTextBox.Text, (n+1), Path.GetExtension( _Assets[n].PathName ) );
				_NewNameListBox.Items.Add( strNew );
			}

			//The directory plus the new name must stay within the path limit, so cut the base name to fit
			int max = 255;
			for( int n=0;n < assets.Count;n++ ) {
				string strPath = Path.GetDirectoryName( assets[n].PathName );
				// Every asset is checked, including those not listed, and the smallest allowance
				// wins: a 40-character directory gives 260 - 40 - 4 - 4 - 2 = 210.
				int nAllowed = 260 - strPath.Length - 4 - 4 - 2;
				if( nAllowed < max ) {
					max = nAllowed;
				}
			}
			_BaseFileNameTextBox.MaxLength = max;
			// Shortening the text raises TextChanged again, so the preview is rebuilt with the cut
			// name.
			if( _BaseFileNameTextBox.Text.Length > max ) {
				_BaseFileNameTextBox.Text = _BaseFileNameTextBox.Text.Substring( 0, max );
			}
		}
		#endregion
		#region protected methods
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);

			// Skin colours and icon are applied only once a window handle exists and never in the
			// designer.
			if (!DesignMode) {
				Color ctlBackColor, ctlForeColor;
				Skin.GetApplicationColors( out ctlBackColor, out ctlForeColor);
				this.BackColor = ctlBackColor;
				this.ForeColor = ctlForeColor;
				this.Icon = Skin.GetIconByID("fw\\fw-IZShrek.ico");
			}
		}


		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing &&  (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameDialog));
			this._BaseFileNameTextBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox();
			this._BaseFileNameLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._OldNameLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._NewNameLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._OldNameListBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ListBox();
			this._NewNameListBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.ListBox();
			this._PreviewGroupBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox();
			this._OKButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
			this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
			this._PreviewGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _BaseFileNameTextBox
			// 
			this._BaseFileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._BaseFileNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._BaseFileNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_BaseFileNameTextBox.Font")));
			this._BaseFileNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_BaseFileNameTextBox.ImeMode")));
			this._BaseFileNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_BaseFileNameTextBox.Location")));
			this._BaseFileNameTextBox.Name = "_BaseFileNameTextBox";
			this._BaseFileNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_BaseFileNameTextBox.Size")));
			this._BaseFileNameTextBox.TabIndex = 3;
			this._BaseFileNameTextBox.Text = resources.GetString("_BaseFileNameTextBox.Text");
			// 
			// _BaseFileNameLabel
			// 
			this._BaseFileNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("_BaseFileNameLabel.Font")));
			this._BaseFileNameLabel.Image = null;
			this._BaseFileNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._BaseFileNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("_BaseFileNameLabel.Location")));
			this._BaseFileNameLabel.Name = "_BaseFileNameLabel";
			this._BaseFileNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("_BaseFileNameLabel.Size")));
			this._BaseFileNameLabel.TabIndex = 1;
			this._BaseFileNameLabel.Text = resources.GetString("_BaseFileNameLabel.Text");
			this._BaseFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _OldNameLabel
			// 
			this._OldNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("_OldNameLabel.Font")));
			this._OldNameLabel.Image = null;
			this._OldNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._OldNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("_OldNameLabel.Location")));
			this._OldNameLabel.Name = "_OldNameLabel";
			this._OldNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("_OldNameLabel.Size")));
			this._OldNameLabel.TabIndex = 3;
			this._OldNameLabel.Text = resources.GetString("_OldNameLabel.Text");
			this._OldNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _NewNameLabel
			// 
			this._NewNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._NewNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NewNameLabel.Font")));
			this._NewNameLabel.Image = null;
			this._NewNameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._NewNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NewNameLabel.Location")));
			this._NewNameLabel.Name = "_NewNameLabel";
			this._NewNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NewNameLabel.Size")));
			this._NewNameLabel.TabIndex = 4;
			this._NewNameLabel.Text = resources.GetString("_NewNameLabel.Text");
			this._NewNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _OldNameListBox
			// 
			this._OldNameListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._OldNameListBox.ColumnWidth = ((int)(resources.GetObject("_OldNameListBox.ColumnWidth")));
			this._OldNameListBox.Font = ((System.Drawing.Font)(resources.GetObject("_OldNameListBox.Font")));
			this._OldNameListBox.HorizontalExtent = ((int)(resources.GetObject("_OldNameListBox.HorizontalExtent")));
			this._OldNameListBox.HorizontalScrollbar = ((bool)(resources.GetObject("_OldNameListBox.HorizontalScrollbar")));
			this._OldNameListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_OldNameListBox.ImeMode")));
			this._OldNameListBox.IntegralHeight = ((bool)(resources.GetObject("_OldNameListBox.IntegralHeight")));
			this._OldNameListBox.ItemHeight = ((int)(resources.GetObject("_OldNameListBox.ItemHeight")));
			this._OldNameListBox.Location = ((System.Drawing.Point)(resources.GetObject("_OldNameListBox.Location")));
			this._OldNameListBox.Name = "_OldNameListBox";
			this._OldNameListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("_OldNameListBox.ScrollAlwaysVisible")));
			this._OldNameListBox.Size = ((System.Drawing.Size)(resources.GetObject("_OldNameListBox.Size")));
			this._OldNameListBox.TabIndex = 4;
			// 
			// _NewNameListBox
			// 
			this._NewNameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._NewNameListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._NewNameListBox.ColumnWidth = ((int)(resources.GetObject("_NewNameListBox.ColumnWidth")));
			this._NewNameListBox.Font = ((System.Drawing.Font)(resources.GetObject("_NewNameListBox.Font")));
			this._NewNameListBox.HorizontalExtent = ((int)(resources.GetObject("_NewNameListBox.HorizontalExtent")));
			this._NewNameListBox.HorizontalScrollbar = ((bool)(resources.GetObject("_NewNameListBox.HorizontalScrollbar")));
			this._NewNameListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_NewNameListBox.ImeMode")));
			this._NewNameListBox.IntegralHeight = ((bool)(resources.GetObject("_NewNameListBox.IntegralHeight")));
			this._NewNameListBox.ItemHeight = ((int)(resources.GetObject("_NewNameListBox.ItemHeight")));
			this._NewNameListBox.Location = ((System.Drawing.Point)(resources.GetObject("_NewNameListBox.Location")));
			this._NewNameListBox.Name = "_NewNameListBox";
			this._NewNameListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("_NewNameListBox.ScrollAlwaysVisible")));
			this._NewNameListBox.Size = ((System.Drawing.Size)(resources.GetObject("_NewNameListBox.Size")));
			this._NewNameListBox.TabIndex = 5;
			// 
			// _PreviewGroupBox
			// 
			this._PreviewGroupBox.Controls.Add(this._OldNameLabel);
			this._PreviewGroupBox.Controls.Add(this._NewNameLabel);
			this._PreviewGroupBox.Controls.Add(this._OldNameListBox);
			this._PreviewGroupBox.Controls.Add(this._NewNameListBox);
			this._PreviewGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_PreviewGroupBox.Font")));
			this._PreviewGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_PreviewGroupBox.Location")));
			this._PreviewGroupBox.Name = "_PreviewGroupBox";
			this._PreviewGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_PreviewGroupBox.Size")));
			this._PreviewGroupBox.TabIndex = 9;
			this._PreviewGroupBox.TabStop = false;
			this._PreviewGroupBox.Text = resources.GetString("_PreviewGroupBox.Text");
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._OKButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Apply;
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Font = ((System.Drawing.Font)(resources.GetObject("_OKButton.Font")));
			this._OKButton.Image = null;
			this._OKButton.Location = ((System.Drawing.Point)(resources.GetObject("_OKButton.Location")));
			this._OKButton.Name = "_OKButton";
			this._OKButton.Size = ((System.Drawing.Size)(resources.GetObject("_OKButton.Size")));
			this._OKButton.TabIndex = 1;
			this._OKButton.Text = resources.GetString("_OKButton.Text");
			// 
			// _TitleLabel
			// 
			this._TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
			this._TitleLabel.Image = null;
			this._TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
			this._TitleLabel.Name = "_TitleLabel";
			this._TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
			this._TitleLabel.TabIndex = 11;
			this._TitleLabel.Text = resources.GetString("_TitleLabel.Text");
			this._TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _CancelButton
			// 
			this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Cancel;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
			this._CancelButton.Image = null;
			this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
			this._CancelButton.TabIndex = 2;
			this._CancelButton.Text = resources.GetString("_CancelButton.Text");
			// 
			// RenameDialog
			// 
			this.AcceptButton = this._OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._CancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._TitleLabel);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._PreviewGroupBox);
			this.Controls.Add(this._BaseFileNameLabel);
			this.Controls.Add(this._BaseFileNameTextBox);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "RenameDialog";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this._PreviewGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public methods
		private void LabelKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {

			switch (e.KeyChar) {
				case '\r':
					//return is the same as selecting OK button
					this.DialogResult = DialogResult.OK;
					this.Close();
					break;
				case '"':
				case '*':
				case '/':
				case ':':
				case '<':
				case '>':
				case '?':
				case '\\':
				case '|':
					// Marking the key handled drops the character before it reaches the text box.
					e.Handled = true;
					break;
				case ';':
				case '=':
					break;
			}
		}

		public void Text_Changed(object sender, EventArgs e) {

			string strBase = _BaseFileNameTextBox.Text;
			strBase = strBase.Trim();
			int nLength = strBase.Length;

			int n;
			string strNew;
			// Walks the old-name rows rather than all assets and replaces each new-name row in
			// place; a blank or all-space base gives empty rows but keeps the row count.
			for( n=_OldNameListBox.Items.Count-1;n >= 0;n-- ) {
				if( nLength == 0 ) {
					strNew = string.Empty;
				}
				else {
					strNew = string.Format("{0}_{1:D3}{2}", strBase, (n+1), Path.GetExtension( _Assets[n].PathName ) );
				}
				_NewNameListBox.Items.RemoveAt( n );
				_NewNameListBox.Items.Insert( n, strNew );
			}
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Returns the text untrimmed, although the preview trims it.
		/// </summary>
		public System.String BaseName {
			get {
				return _BaseFileNameTextBox.Text;
			}
		}
		#endregion
   }
}
