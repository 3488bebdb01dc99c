/*
 * Resizes every asset in a supplied list to one target size. Each result is written either into a
 * folder the user picks or beside its source under a name tagged with the new size. The Resize
 * button runs ResizeAllImages, which checks the folder and pixel fields and takes the target size
 * from a preset or from the custom percentage or pixel fields. It then walks the list: audio and
 * video files are copied unchanged, and still images go through ResizeImage, directly or after a
 * one-time question about converting non-JPEG pictures. Each of these questions is asked once, and
 * its answer is kept in fields and reused for the rest of the dialog's life. The remaining
 * handlers enable the custom fields and keep width and height linked while proportions are kept.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using IXVEVO.CUE.Gallery.FrameworkResources;
using IXVEVO.CUE.Gallery.Thumbnails;
using IXVEVO.CUE.Gallery.Asset;
using IXVEVO.CUE.Windows.Controls.OneVoice;
using IXVEVO.CUE.Utilities.Drawing;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Windows.Controls;
using IXVEVO.CUE.ImageLibrary.Drawing;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
    /// <summary>
    /// Built with the asset list to process and the tray that receives results. The fields below
    /// hold the preset sizes, the one-time prompt state and the designer-created controls.
    /// </summary>
    public class ResizeAllDialog : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
    {
        #region Variables Declaration

        /// <summary>The AssetList</summary>
        private AssetList _AssetList = null;

        /// <summary> Title of the error message</summary>
        private string _ErrorTitle = string.Empty;

        /// <summary>FrameworkResourcesNamespace</summary>
        private Resources _FrameworkResources;

        /// <summary>
        /// Full-page preset height. It is larger than the preset width, so ResizeImage passes it
        /// first to CalculateReducedSize.
        /// </summary>
        private const int _FullPageHeight = 2048;

        /// <summary>
        /// Full-page preset width; ResizeImage passes it as the second, smaller bound.
        /// </summary>
        private const int _FullPageWidth = 1536;

        /// <summary>
        /// Email preset height, paired with _EmailWidth to give a 640 by 480 box.
        /// </summary>
        private const int _EmailHeight = 480;

        /// <summary>
        /// Email preset width, also the value that the width pixel box starts with.
        /// </summary>
        private const int _EmailWidth = 640;

        /// <summary>
        /// Web preset height, paired with _WebWidth to give a 320 by 240 box.
        /// </summary>
        private const int _WebHeight = 240;

        /// <summary>
        /// Web preset width.
        /// </summary>
        private const int _WebWidth = 320;

        /// <summary>
        /// Lowest value allowed in the width percentage up-down, applied in ResizeAllDialog_Load.
        /// </summary>
        private const int _MinImageWidth = 1;

        /// <summary>
        /// Lowest value allowed in the height percentage up-down, applied in ResizeAllDialog_Load.
        /// </summary>
        private const int _MinImageHeight = 1;

        /// <summary>
        /// Highest value allowed in the width percentage up-down, applied in ResizeAllDialog_Load
        /// after its starting value is set.
        /// </summary>
        private const int _MaxImgPercWidth = 10923;

        /// <summary>
        /// Highest value allowed in the height percentage up-down, applied together with the width
        /// limit.
        /// </summary>
        private const int _MaxImgPercHeight = 10923;

        /// <summary>JPEG Extension</summary>
        private const string _JPEGExtension = ".jpg";

        /// <summary>
        /// Matches any single character outside 0-9, so a successful match in RegExpTest means the
        /// text holds something other than digits.
        /// </summary>
        private const string _AllowOnlyNumeric = @"[^0-9]";

        private const int _MaxLenForNewDirectory = 150;

        private const int _AppendCharToNewFileName = 10;

        /// <summary>
        /// Serves both as the divisor that turns a percentage into a fraction in ConverPercToPixel
        /// and as the value both percentage up-downs are reset to.
        /// </summary>
        private const int _DefaultPrecVal = 100;

        /// <summary>
        /// Starting text of the width pixel box, set on load.
        /// </summary>
        private const int _DefaultPixWidth = 640;

        /// <summary>
        /// Starting text of the height pixel box, set on load.
        /// </summary>
        private const int _DefaultPixHeight = 480;

        /// <summary>
        /// Stays true until the first video or audio asset is met. After that,
        /// _NonPhotoResponseResult answers for every later one, whether audio or video.
        /// </summary>
        private bool _IsNonPhotoFirstTimeAlert = true;

        /// <summary>
        /// Stays true until the first non-JPEG still image is met. After that,
        /// _NonJPGResponseResult decides every later conversion.
        /// </summary>
        private bool _IsNonJPGFirstTimeAlert = true;

        /// <summary>
        /// Set to the path of the asset being processed on each pass of the ResizeAllImages loop.
        /// </summary>
        private string _ActualImageFilePath = string.Empty;

        /// <summary>
        /// Answer to the non-JPEG prompt. A Yes makes ResizeImage change the destination extension
        /// to .jpg.
        /// </summary>
        private DialogResult _NonJPGResponseResult = DialogResult.No;

        /// <summary>
        /// Answer to the audio and video prompt. Only a Yes copies those files to the destination.
        /// </summary>
        private DialogResult _NonPhotoResponseResult = DialogResult.No;

        /// <summary>Represent the Item Tray</summary>
        private ItemTray _ItemTray = null;

        /// <summary>My Picture Path</summary>
        private string _MyPicturePath = string.Empty;

        #region Controls Declaration

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _CustomRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _FullPagePrintRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _EmailRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _WebRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox _ResizeOptionsGroupBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox _SaveOptionGroupBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _RenameAndSaveRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _SaveAllFilesRadioButton;

        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _BrowseButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _BrowseTextBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _AddToMySelectionsCheckBox;

        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelCommandButton;

        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _ResizeCommandButton;

        private System.Windows.Forms.FolderBrowserDialog _FolderBrowserDialog;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _CrossLabel;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _PercLabel;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _XLabel;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _PixelsLabel;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.NumericUpDown _HeightPerNumericUpDown;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _PercentageRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.NumericUpDown _WidthPerNumericUpDown;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox _MaintainProportionsCheckBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton _PixelsRadioButton;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _WidthPixelTextBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox _HeightPixelTextBox;

        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel _CustomPanel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="assetList">AssetList value</param>
        /// <param name="itemTray">ItemTray value</param>
        public ResizeAllDialog(AssetList assetList, ItemTray itemTray)
        {
            // Must run first, because the following lines attach handlers to controls that it
            // creates.
            InitializeComponent();

            // The tray is used later to add written images and to drop assets whose source file
            // has gone.
            _ItemTray = itemTray;

            // Turns off automatic scaling so that the layout sizes loaded from resources are used
            // as they are.
            this.AutoScale = false;
            this.ShowInTaskbar = false;
            _FrameworkResources = FrameworkResourcesFactory.Resources;
            // These validating, enter and text-changed handlers are attached here rather than in
            // InitializeComponent. The enter handlers disable the partner field, and the
            // text-changed handlers then copy a scaled value into it.
            _WidthPerNumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(_WidthPerNumericUpDown_Validating);
            _HeightPerNumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(_HeightPerNumericUpDown_Validating);
            _WidthPixelTextBox.Enter += new System.EventHandler(_WidthPixelTextBox_Enter);
            _HeightPixelTextBox.Enter += new System.EventHandler(_HeightPixelTextBox_Enter);
            _WidthPixelTextBox.TextChanged += new System.EventHandler(_WidthPixelTextBox_TextChanged);
            _HeightPixelTextBox.TextChanged += new System.EventHandler(_HeightPixelTextBox_TextChanged);
            // The list is read only when the Resize button runs ResizeAllImages, and one
            // destination is produced for each entry.
            _AssetList = assetList;

            // The folder box starts at the user's pictures folder, or at the drive root when that
            // folder cannot be found.
            _BrowseTextBox.Text = MyPicturePath;
            // Every warning and question this dialog shows uses this title.
            _ErrorTitle = _FrameworkResources.StringResourceManager.GetString(Resources.ErrorTitle);
        }
        #endregion

        #region ResizeAllDialog Public Member Overrides

        /// <summary>
        /// Overrides OnHandleCreated.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call comes first so the handle exists before skin colours and the icon are
            // applied.
            base.OnHandleCreated(e);

            // Skin calls are skipped in the designer, which keeps the designer's own colours.
            if (!this.DesignMode)
            {
                Color bg;
                Color fg;

                // The application's skin background and foreground colours override the colours
                // loaded from resources.
                IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetApplicationColors(out bg, out fg);
                this.BackColor = bg;
                this.ForeColor = fg;

                // Replaces the resource icon with one the skin looks up by this ID.
                this.Icon = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetIconByID("fw\\fw-IZShrek.ico");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The base Form dispose still runs on both paths, releasing the window and its child
            // controls.
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResizeAllDialog));
            this._ResizeOptionsGroupBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox();
            this._CustomPanel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Panel();
            this._CrossLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._PercLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._XLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._PixelsLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._HeightPerNumericUpDown = new IXVEVO.CUE.Windows.Controls.LimitedL10N.NumericUpDown();
            this._PercentageRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._WidthPerNumericUpDown = new IXVEVO.CUE.Windows.Controls.LimitedL10N.NumericUpDown();
            this._MaintainProportionsCheckBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
            this._PixelsRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._WidthPixelTextBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox();
            this._HeightPixelTextBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox();
            this._CustomRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._FullPagePrintRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._EmailRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._WebRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._SaveOptionGroupBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.GroupBox();
            this._RenameAndSaveRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._SaveAllFilesRadioButton = new IXVEVO.CUE.Windows.Controls.LimitedL10N.RadioButton();
            this._BrowseButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._BrowseTextBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.TextBox();
            this._AddToMySelectionsCheckBox = new IXVEVO.CUE.Windows.Controls.LimitedL10N.CheckBox();
            this._CancelCommandButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._ResizeCommandButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._ResizeOptionsGroupBox.SuspendLayout();
            this._CustomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HeightPerNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._WidthPerNumericUpDown)).BeginInit();
            this._SaveOptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ResizeOptionsGroupBox
            // 
            this._ResizeOptionsGroupBox.Controls.Add(this._CustomPanel);
            this._ResizeOptionsGroupBox.Controls.Add(this._CustomRadioButton);
            this._ResizeOptionsGroupBox.Controls.Add(this._FullPagePrintRadioButton);
            this._ResizeOptionsGroupBox.Controls.Add(this._EmailRadioButton);
            this._ResizeOptionsGroupBox.Controls.Add(this._WebRadioButton);
            this._ResizeOptionsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_ResizeOptionsGroupBox.Font")));
            this._ResizeOptionsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_ResizeOptionsGroupBox.Location")));
            this._ResizeOptionsGroupBox.Name = "_ResizeOptionsGroupBox";
            this._ResizeOptionsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_ResizeOptionsGroupBox.Size")));
            this._ResizeOptionsGroupBox.TabIndex = 3;
            this._ResizeOptionsGroupBox.TabStop = false;
            this._ResizeOptionsGroupBox.Text = resources.GetString("_ResizeOptionsGroupBox.Text");
            // 
            // _CustomPanel
            // 
            this._CustomPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._CustomPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._CustomPanel.Controls.Add(this._CrossLabel);
            this._CustomPanel.Controls.Add(this._PercLabel);
            this._CustomPanel.Controls.Add(this._XLabel);
            this._CustomPanel.Controls.Add(this._PixelsLabel);
            this._CustomPanel.Controls.Add(this._HeightPerNumericUpDown);
            this._CustomPanel.Controls.Add(this._PercentageRadioButton);
            this._CustomPanel.Controls.Add(this._WidthPerNumericUpDown);
            this._CustomPanel.Controls.Add(this._MaintainProportionsCheckBox);
            this._CustomPanel.Controls.Add(this._PixelsRadioButton);
            this._CustomPanel.Controls.Add(this._WidthPixelTextBox);
            this._CustomPanel.Controls.Add(this._HeightPixelTextBox);
            this._CustomPanel.Font = ((System.Drawing.Font)(resources.GetObject("_CustomPanel.Font")));
            this._CustomPanel.Location = ((System.Drawing.Point)(resources.GetObject("_CustomPanel.Location")));
            this._CustomPanel.Name = "_CustomPanel";
            this._CustomPanel.Size = ((System.Drawing.Size)(resources.GetObject("_CustomPanel.Size")));
            this._CustomPanel.TabIndex = 4;
            // 
            // _CrossLabel
            // 
            this._CrossLabel.Font = ((System.Drawing.Font)(resources.GetObject("_CrossLabel.Font")));
            this._CrossLabel.Image = null;
            this._CrossLabel.Location = ((System.Drawing.Point)(resources.GetObject("_CrossLabel.Location")));
            this._CrossLabel.Name = "_CrossLabel";
            this._CrossLabel.Size = ((System.Drawing.Size)(resources.GetObject("_CrossLabel.Size")));
            this._CrossLabel.TabIndex = 3;
            this._CrossLabel.Text = resources.GetString("_CrossLabel.Text");
            // 
            // _PercLabel
            // 
            this._PercLabel.Font = ((System.Drawing.Font)(resources.GetObject("_PercLabel.Font")));
            this._PercLabel.Image = null;
            this._PercLabel.Location = ((System.Drawing.Point)(resources.GetObject("_PercLabel.Location")));
            this._PercLabel.Name = "_PercLabel";
            this._PercLabel.Size = ((System.Drawing.Size)(resources.GetObject("_PercLabel.Size")));
            this._PercLabel.TabIndex = 5;
            this._PercLabel.Text = resources.GetString("_PercLabel.Text");
            // 
            // _XLabel
            // 
            this._XLabel.Font = ((System.Drawing.Font)(resources.GetObject("_XLabel.Font")));
            this._XLabel.Image = null;
            this._XLabel.Location = ((System.Drawing.Point)(resources.GetObject("_XLabel.Location")));
            this._XLabel.Name = "_XLabel";
            this._XLabel.Size = ((System.Drawing.Size)(resources.GetObject("_XLabel.Size")));
            this._XLabel.TabIndex = 7;
            this._XLabel.Text = resources.GetString("_XLabel.Text");
            // 
            // _PixelsLabel
            // 
            this._PixelsLabel.Font = ((System.Drawing.Font)(resources.GetObject("_PixelsLabel.Font")));
            this._PixelsLabel.Image = null;
            this._PixelsLabel.Location = ((System.Drawing.Point)(resources.GetObject("_PixelsLabel.Location")));
            this._PixelsLabel.Name = "_PixelsLabel";
            this._PixelsLabel.Size = ((System.Drawing.Size)(resources.GetObject("_PixelsLabel.Size")));
            this._PixelsLabel.TabIndex = 9;
            this._PixelsLabel.Text = resources.GetString("_PixelsLabel.Text");
            // 
            // _HeightPerNumericUpDown
            // 
            this._HeightPerNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("_HeightPerNumericUpDown.Font")));
            this._HeightPerNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_HeightPerNumericUpDown.ImeMode")));
            this._HeightPerNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("_HeightPerNumericUpDown.Location")));
            this._HeightPerNumericUpDown.Name = "_HeightPerNumericUpDown";
            this._HeightPerNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("_HeightPerNumericUpDown.Size")));
            this._HeightPerNumericUpDown.TabIndex = 4;
            this._HeightPerNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("_HeightPerNumericUpDown.ThousandsSeparator")));
            this._HeightPerNumericUpDown.Click += new System.EventHandler(this._HeightPerNumericUpDown_Click);
            this._HeightPerNumericUpDown.Enter += new System.EventHandler(this._HeightPerNumericUpDown_Enter);
            this._HeightPerNumericUpDown.ValueChanged += new System.EventHandler(this._HeightPerNumericUpDown_ValueChanged);
            // 
            // _PercentageRadioButton
            // 
            this._PercentageRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_PercentageRadioButton.Font")));
            this._PercentageRadioButton.Image = null;
            this._PercentageRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_PercentageRadioButton.Location")));
            this._PercentageRadioButton.Name = "_PercentageRadioButton";
            this._PercentageRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_PercentageRadioButton.Size")));
            this._PercentageRadioButton.TabIndex = 0;
            this._PercentageRadioButton.Text = resources.GetString("_PercentageRadioButton.Text");
            this._PercentageRadioButton.CheckedChanged += new System.EventHandler(this._PercentageRadioButton_CheckedChanged);
            // 
            // _WidthPerNumericUpDown
            // 
            this._WidthPerNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("_WidthPerNumericUpDown.Font")));
            this._WidthPerNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_WidthPerNumericUpDown.ImeMode")));
            this._WidthPerNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("_WidthPerNumericUpDown.Location")));
            this._WidthPerNumericUpDown.Name = "_WidthPerNumericUpDown";
            this._WidthPerNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("_WidthPerNumericUpDown.Size")));
            this._WidthPerNumericUpDown.TabIndex = 2;
            this._WidthPerNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("_WidthPerNumericUpDown.ThousandsSeparator")));
            this._WidthPerNumericUpDown.Click += new System.EventHandler(this._WidthPerNumericUpDown_Click);
            this._WidthPerNumericUpDown.Enter += new System.EventHandler(this._WidthPerNumericUpDown_Enter);
            this._WidthPerNumericUpDown.ValueChanged += new System.EventHandler(this._WidthPerNumericUpDown_ValueChanged);
            // 
            // _MaintainProportionsCheckBox
            // 
            this._MaintainProportionsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("_MaintainProportionsCheckBox.Font")));
            this._MaintainProportionsCheckBox.Image = null;
            this._MaintainProportionsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("_MaintainProportionsCheckBox.Location")));
            this._MaintainProportionsCheckBox.Name = "_MaintainProportionsCheckBox";
            this._MaintainProportionsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("_MaintainProportionsCheckBox.Size")));
            this._MaintainProportionsCheckBox.TabIndex = 10;
            this._MaintainProportionsCheckBox.Text = resources.GetString("_MaintainProportionsCheckBox.Text");
            this._MaintainProportionsCheckBox.CheckStateChanged += new System.EventHandler(this._MaintainProportionsCheckBox_CheckStateChanged);
            // 
            // _PixelsRadioButton
            // 
            this._PixelsRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_PixelsRadioButton.Font")));
            this._PixelsRadioButton.Image = null;
            this._PixelsRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_PixelsRadioButton.Location")));
            this._PixelsRadioButton.Name = "_PixelsRadioButton";
            this._PixelsRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_PixelsRadioButton.Size")));
            this._PixelsRadioButton.TabIndex = 1;
            this._PixelsRadioButton.Text = resources.GetString("_PixelsRadioButton.Text");
            this._PixelsRadioButton.CheckedChanged += new System.EventHandler(this._PixelsRadioButton_CheckedChanged);
            // 
            // _WidthPixelTextBox
            // 
            this._WidthPixelTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_WidthPixelTextBox.Font")));
            this._WidthPixelTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_WidthPixelTextBox.ImeMode")));
            this._WidthPixelTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_WidthPixelTextBox.Location")));
            this._WidthPixelTextBox.Name = "_WidthPixelTextBox";
            this._WidthPixelTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_WidthPixelTextBox.Size")));
            this._WidthPixelTextBox.TabIndex = 6;
            this._WidthPixelTextBox.Text = resources.GetString("_WidthPixelTextBox.Text");
            this._WidthPixelTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._WidthPixelTextBox_KeyPress);
            // 
            // _HeightPixelTextBox
            // 
            this._HeightPixelTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_HeightPixelTextBox.Font")));
            this._HeightPixelTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_HeightPixelTextBox.ImeMode")));
            this._HeightPixelTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_HeightPixelTextBox.Location")));
            this._HeightPixelTextBox.Name = "_HeightPixelTextBox";
            this._HeightPixelTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_HeightPixelTextBox.Size")));
            this._HeightPixelTextBox.TabIndex = 8;
            this._HeightPixelTextBox.Text = resources.GetString("_HeightPixelTextBox.Text");
            this._HeightPixelTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._HeightPixelTextBox_KeyPress);
            // 
            // _CustomRadioButton
            // 
            this._CustomRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_CustomRadioButton.Font")));
            this._CustomRadioButton.Image = null;
            this._CustomRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_CustomRadioButton.Location")));
            this._CustomRadioButton.Name = "_CustomRadioButton";
            this._CustomRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_CustomRadioButton.Size")));
            this._CustomRadioButton.TabIndex = 3;
            this._CustomRadioButton.Text = resources.GetString("_CustomRadioButton.Text");
            this._CustomRadioButton.CheckedChanged += new System.EventHandler(this._CustomRadioButton_CheckedChanged);
            // 
            // _FullPagePrintRadioButton
            // 
            this._FullPagePrintRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_FullPagePrintRadioButton.Font")));
            this._FullPagePrintRadioButton.Image = null;
            this._FullPagePrintRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_FullPagePrintRadioButton.Location")));
            this._FullPagePrintRadioButton.Name = "_FullPagePrintRadioButton";
            this._FullPagePrintRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_FullPagePrintRadioButton.Size")));
            this._FullPagePrintRadioButton.TabIndex = 2;
            this._FullPagePrintRadioButton.Text = resources.GetString("_FullPagePrintRadioButton.Text");
            this._FullPagePrintRadioButton.CheckedChanged += new System.EventHandler(this._LargeRadioButton_CheckedChanged);
            // 
            // _EmailRadioButton
            // 
            this._EmailRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_EmailRadioButton.Font")));
            this._EmailRadioButton.Image = null;
            this._EmailRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_EmailRadioButton.Location")));
            this._EmailRadioButton.Name = "_EmailRadioButton";
            this._EmailRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_EmailRadioButton.Size")));
            this._EmailRadioButton.TabIndex = 1;
            this._EmailRadioButton.Text = resources.GetString("_EmailRadioButton.Text");
            this._EmailRadioButton.CheckedChanged += new System.EventHandler(this._MediumRadioButton_CheckedChanged);
            // 
            // _WebRadioButton
            // 
            this._WebRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_WebRadioButton.Font")));
            this._WebRadioButton.Image = null;
            this._WebRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_WebRadioButton.Location")));
            this._WebRadioButton.Name = "_WebRadioButton";
            this._WebRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_WebRadioButton.Size")));
            this._WebRadioButton.TabIndex = 0;
            this._WebRadioButton.Text = resources.GetString("_WebRadioButton.Text");
            this._WebRadioButton.CheckedChanged += new System.EventHandler(this._SmallRadioButton_CheckedChanged);
            // 
            // _TitleLabel
            // 
            this._TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
            this._TitleLabel.Image = null;
            this._TitleLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
            this._TitleLabel.Name = "_TitleLabel";
            this._TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
            this._TitleLabel.TabIndex = 2;
            this._TitleLabel.Text = resources.GetString("_TitleLabel.Text");
            // 
            // _SaveOptionGroupBox
            // 
            this._SaveOptionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveOptionGroupBox.Controls.Add(this._RenameAndSaveRadioButton);
            this._SaveOptionGroupBox.Controls.Add(this._SaveAllFilesRadioButton);
            this._SaveOptionGroupBox.Controls.Add(this._BrowseButton);
            this._SaveOptionGroupBox.Controls.Add(this._BrowseTextBox);
            this._SaveOptionGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("_SaveOptionGroupBox.Font")));
            this._SaveOptionGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("_SaveOptionGroupBox.Location")));
            this._SaveOptionGroupBox.Name = "_SaveOptionGroupBox";
            this._SaveOptionGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("_SaveOptionGroupBox.Size")));
            this._SaveOptionGroupBox.TabIndex = 4;
            this._SaveOptionGroupBox.TabStop = false;
            this._SaveOptionGroupBox.Text = resources.GetString("_SaveOptionGroupBox.Text");
            // 
            // _RenameAndSaveRadioButton
            // 
            this._RenameAndSaveRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_RenameAndSaveRadioButton.Font")));
            this._RenameAndSaveRadioButton.Image = null;
            this._RenameAndSaveRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_RenameAndSaveRadioButton.Location")));
            this._RenameAndSaveRadioButton.Name = "_RenameAndSaveRadioButton";
            this._RenameAndSaveRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_RenameAndSaveRadioButton.Size")));
            this._RenameAndSaveRadioButton.TabIndex = 0;
            this._RenameAndSaveRadioButton.Text = resources.GetString("_RenameAndSaveRadioButton.Text");
            this._RenameAndSaveRadioButton.CheckedChanged += new System.EventHandler(this._RenameAndSaveRadioButton_CheckedChanged);
            // 
            // _SaveAllFilesRadioButton
            // 
            this._SaveAllFilesRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("_SaveAllFilesRadioButton.Font")));
            this._SaveAllFilesRadioButton.Image = null;
            this._SaveAllFilesRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("_SaveAllFilesRadioButton.Location")));
            this._SaveAllFilesRadioButton.Name = "_SaveAllFilesRadioButton";
            this._SaveAllFilesRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("_SaveAllFilesRadioButton.Size")));
            this._SaveAllFilesRadioButton.TabIndex = 1;
            this._SaveAllFilesRadioButton.Text = resources.GetString("_SaveAllFilesRadioButton.Text");
            this._SaveAllFilesRadioButton.CheckedChanged += new System.EventHandler(this._SaveAllFilesRadioButton_CheckedChanged);
            // 
            // _BrowseButton
            // 
            this._BrowseButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
            this._BrowseButton.Font = ((System.Drawing.Font)(resources.GetObject("_BrowseButton.Font")));
            this._BrowseButton.Image = null;
            this._BrowseButton.Location = ((System.Drawing.Point)(resources.GetObject("_BrowseButton.Location")));
            this._BrowseButton.Name = "_BrowseButton";
            this._BrowseButton.Size = ((System.Drawing.Size)(resources.GetObject("_BrowseButton.Size")));
            this._BrowseButton.TabIndex = 3;
            this._BrowseButton.Text = resources.GetString("_BrowseButton.Text");
            this._BrowseButton.Click += new System.EventHandler(this._BrowseButton_Click);
            // 
            // _BrowseTextBox
            // 
            this._BrowseTextBox.Font = ((System.Drawing.Font)(resources.GetObject("_BrowseTextBox.Font")));
            this._BrowseTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_BrowseTextBox.ImeMode")));
            this._BrowseTextBox.Location = ((System.Drawing.Point)(resources.GetObject("_BrowseTextBox.Location")));
            this._BrowseTextBox.Name = "_BrowseTextBox";
            this._BrowseTextBox.Size = ((System.Drawing.Size)(resources.GetObject("_BrowseTextBox.Size")));
            this._BrowseTextBox.TabIndex = 2;
            this._BrowseTextBox.Text = resources.GetString("_BrowseTextBox.Text");
            // 
            // _AddToMySelectionsCheckBox
            // 
            this._AddToMySelectionsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("_AddToMySelectionsCheckBox.Font")));
            this._AddToMySelectionsCheckBox.Image = null;
            this._AddToMySelectionsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("_AddToMySelectionsCheckBox.Location")));
            this._AddToMySelectionsCheckBox.Name = "_AddToMySelectionsCheckBox";
            this._AddToMySelectionsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("_AddToMySelectionsCheckBox.Size")));
            this._AddToMySelectionsCheckBox.TabIndex = 5;
            this._AddToMySelectionsCheckBox.Text = resources.GetString("_AddToMySelectionsCheckBox.Text");
            // 
            // _CancelCommandButton
            // 
            this._CancelCommandButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
            this._CancelCommandButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelCommandButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelCommandButton.Font")));
            this._CancelCommandButton.Image = null;
            this._CancelCommandButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelCommandButton.Location")));
            this._CancelCommandButton.Name = "_CancelCommandButton";
            this._CancelCommandButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelCommandButton.Size")));
            this._CancelCommandButton.TabIndex = 1;
            this._CancelCommandButton.Text = resources.GetString("_CancelCommandButton.Text");
            this._CancelCommandButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ResizeCommandButton
            // 
            this._ResizeCommandButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.Default;
            this._ResizeCommandButton.Font = ((System.Drawing.Font)(resources.GetObject("_ResizeCommandButton.Font")));
            this._ResizeCommandButton.Image = null;
            this._ResizeCommandButton.Location = ((System.Drawing.Point)(resources.GetObject("_ResizeCommandButton.Location")));
            this._ResizeCommandButton.Name = "_ResizeCommandButton";
            this._ResizeCommandButton.Size = ((System.Drawing.Size)(resources.GetObject("_ResizeCommandButton.Size")));
            this._ResizeCommandButton.TabIndex = 0;
            this._ResizeCommandButton.Text = resources.GetString("_ResizeCommandButton.Text");
            this._ResizeCommandButton.Click += new System.EventHandler(this._ResizeCommandButton_Click);
            // 
            // _FolderBrowserDialog
            // 
            this._FolderBrowserDialog.Description = resources.GetString("_FolderBrowserDialog.Description");
            this._FolderBrowserDialog.SelectedPath = resources.GetString("_FolderBrowserDialog.SelectedPath");
            // 
            // ResizeAllDialog
            // 
            this.AcceptButton = this._ResizeCommandButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._CancelCommandButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._ResizeCommandButton);
            this.Controls.Add(this._CancelCommandButton);
            this.Controls.Add(this._AddToMySelectionsCheckBox);
            this.Controls.Add(this._SaveOptionGroupBox);
            this.Controls.Add(this._TitleLabel);
            this.Controls.Add(this._ResizeOptionsGroupBox);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ResizeAllDialog";
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.ResizeAllDialog_Load);
            this._ResizeOptionsGroupBox.ResumeLayout(false);
            this._CustomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HeightPerNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._WidthPerNumericUpDown)).EndInit();
            this._SaveOptionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets My Picture Path
        /// </summary>
        private string MyPicturePath
        {
            // The path is looked up again on every read and cached in _MyPicturePath.
            get
            {
                // Environment.GetFolderPath returns an empty string when the special folder is not
                // defined.
                _MyPicturePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                // An empty result, or a folder that no longer exists, makes the drive root the
                // starting folder instead.
                if (_MyPicturePath == null || _MyPicturePath == "" || (!Directory.Exists(_MyPicturePath)))
                {
                    _MyPicturePath = @"c:\";
                }
                return _MyPicturePath;
            }
        }

        /// <summary>
        /// Check whether the string is number
        /// </summary>
        /// <param name="number">value</param>
        /// <returns>boolean value</returns>

        private bool IsNumber(string number)
        {
            // Returns true only when every character is one of 0-9. An empty string also returns
            // true, because the loop never runs.
            try
            {
                for (int j = 0; j < number.Length; j++)
                {
                    // Each character is compared against the ten ASCII digits, so other Unicode
                    // digits count as non-numbers here.
                    if (!((number[j] == '0') | (number[j] == '1') | (number[j] == '2') | (number[j] == '3') | (number[j] == '4')
                        | (number[j] == '5') | (number[j] == '6') | (number[j] == '7') | (number[j] == '8') | (number[j] == '9')))
                    {
                        return false;
                    }
                }
            }
            catch { }
            // Reached when every character passed, or when the loop threw; in both cases the
            // result is true.
            return true;
        }

        /// <summary>
        /// Gets New File Name
        /// </summary>
        /// <param name="path">source path</param>
        /// <returns>string value</returns>
        private string GetNewFileNameEx(string path)
        {
            // A null path gives an empty string rather than an exception.
            if (path == null)
            {
                return "";
            }
            // Starts as the input, so any failure below returns the path unchanged.
            string nfilename = path;
            try
            {
                string oldFilePath = path;
                string orgFilename = Path.GetFileName(oldFilePath);
                string fileExt = Path.GetExtension(oldFilePath);

                // The name without its extension. For "beach_640x480.jpg" this is "beach_640x480"
                // and fileExt is ".jpg".
                String filename = orgFilename.Substring(0, orgFilename.Length - fileExt.Length);
                string orgDir = Path.GetDirectoryName(oldFilePath);
                string dir = orgDir;
                if (dir == Path.DirectorySeparatorChar.ToString())
                {
                    dir = "";
                }
                else
                {
                    // Trailing separators are removed so exactly one separator sits between folder
                    // and name.
                    dir = dir.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                }

                // A name with no characters before the extension gets "_1" too, so ".jpg" becomes
                // "_1.jpg".
                if (filename.Length == 0 || !IsNumber(filename[filename.Length - 1].ToString()))
                {
                    filename = filename + "_" + 1;
                    nfilename = dir + Path.DirectorySeparatorChar + filename + fileExt;
                }
                else
                {
                    try
                    {
                        // Finds the last underscore so that only the final "_n" suffix is
                        // incremented. Without an underscore, ipos is -1 and the whole name is
                        // parsed.
                        int ipos = filename.LastIndexOf("_");
                        int ilength = filename.Length;
                        // For "trip_12", ipos is 4 and this takes the substring from 5 of length
                        // 2, giving "12", so the new name is "trip_13".
                        string sstr = filename.Substring(ipos + 1, ilength - ipos - 1);
                        // Parses as a 16-bit number. Text such as "640x480", or a value above
                        // 32767, throws and falls to the catch that appends "_1", so
                        // "beach_640x480" becomes "beach_640x480_1".
                        int inum = Convert.ToInt16(sstr, 10);
                        inum++;
                        // A suffix of "_0" would become "_1". It is bumped to 2 instead, so
                        // "pic_0" becomes "pic_2".
                        if (inum == 1)
                        {
                            inum = 2;
                        }
                        // Keeps everything before the last underscore, so "trip_12" keeps "trip".
                        string nameString = filename.Substring(0, ipos);
                        nfilename = dir + Path.DirectorySeparatorChar + nameString + "_" + inum.ToString() + fileExt;
                    }
                    catch (Exception)
                    {
                        // Runs when the trailing text is not a plain 16-bit number, for example
                        // "photo3" with no underscore, which becomes "photo3_1".
                        filename = filename + "_" + 1;
                        nfilename = dir + Path.DirectorySeparatorChar + filename + fileExt;
                    }
                }
            }
            catch
            {
                // Exceptions from the Path helpers leave the name as it came in.
                nfilename = path;
            }
            return nfilename;
        }

        /// <summary>
        /// Generates UniqueFile Name
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>string</returns>
        private string GenerateUniqueFileName(string filePath)
        {
            // Any exception from the existence check or the renaming ends the search, and the
            // current path is returned.
            try
            {
                // A free name is returned as it is. For example, with "beach.jpg" and
                // "beach_1.jpg" both present, the result is "beach_2.jpg".
                if (System.IO.File.Exists(filePath))
                {
                    string newFilePath = GetNewFileNameEx(filePath);
                    // This recurses until a name that does not exist is found. Each step rewrites
                    // only the last "_n" suffix.
                    return GenerateUniqueFileName(newFilePath);
                }
            }
            catch
            {
            }
            // Reached when the file does not exist or when an exception was swallowed.
            return filePath;
        }

        /// <summary>
        /// Changes FileName
        /// </summary>
        /// <param name="filePath">source path</param>
        /// <param name="imgSize">size</param>
        /// <returns>string</returns>
        private string ChangeFileName(string filePath, Size imgSize)
        {
            try
            {
                // An empty path, or a size whose width and height are both zero, returns the input
                // unchanged. A null path throws inside the try and also comes back unchanged.
                if (filePath.Equals(string.Empty) == false && imgSize.IsEmpty == false)
                {
                    string fileDir = Path.GetDirectoryName(filePath);
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    string fileExt = Path.GetExtension(filePath);
                    // The base name is cut to 140 characters before the size tag is appended.
                    if (fileName.Length > 140)
                    {
                        fileName = fileName.Substring(0, 140);
                    }
                    // "C:\p\beach.png" resized to 640 by 480 becomes "C:\p\beach_640x480.png". The
                    // folder and extension are kept.
                    fileName = fileName + "_" + imgSize.Width + "x" + imgSize.Height;
                    // Folder and name are joined with a literal backslash.
                    filePath = fileDir + @"\" + fileName + fileExt;
                    return filePath;
                }
            }
            catch
            {
            }
            // Reached on the empty-input case and after a swallowed exception.
            return filePath;
        }

        /// <summary>
        /// Changes File Attributes
        /// </summary>
        /// <param name="filePath">file path</param>
        private void ChangeFileAttributes(string filePath)
        {
            try
            {
                // A missing destination is left alone, because File.Copy will create it.
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.FileAttributes fileAttribute = System.IO.File.GetAttributes(filePath);
                    // Only files marked read-only are touched.
                    if ((fileAttribute & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)	// check if read only
                    {
                        // Setting Normal replaces the whole attribute set, so hidden, archive and
                        // other flags are cleared along with read-only.
                        System.IO.File.SetAttributes(filePath, System.IO.FileAttributes.Normal);			// remove read only attribute
                    }
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Converts Perc To Pixel
        /// </summary>
        /// <param name="originalImgSize">image size</param>
        /// <param name="resizeImgSize">resize image</param>
        /// <param name="maintainAspectRatio">ratio</param>
        /// <returns>Size</returns>
        private Size ConverPercToPixel(Size originalImgSize, Size resizeImgSize, bool maintainAspectRatio)
        {
            // resizeImgSize carries percentages here, not pixels; the result is in pixels.
            Size returnedSize = new Size();

            int percentageWidth = resizeImgSize.Width;
            int percentageHeight = resizeImgSize.Height;

            // Integer arithmetic truncates. A 3000 by 2000 original at 50 percent gives 1500 by
            // 1000, and at 33 percent gives 990 by 660.
            int pixelWidth = ((originalImgSize.Width * percentageWidth) / _DefaultPrecVal);
            int pixelHeight = ((originalImgSize.Height * percentageHeight) / _DefaultPrecVal);
            // The same flag is used again by ResizeImage, which fits this result against the
            // bitmap's actual size a second time.
            if (maintainAspectRatio)
            {
                // The larger of the two pixel values is always passed first to
                // CalculateReducedSize, matching the order ResizeImage uses.
                if (pixelWidth > pixelHeight)
                {
                    returnedSize = DrawingUtil.CalculateReducedSize(originalImgSize, pixelWidth, pixelHeight);
                }
                else
                {
                    returnedSize = DrawingUtil.CalculateReducedSize(originalImgSize, pixelHeight, pixelWidth);
                }
            }
            else
            {
                // Without kept proportions, each axis is capped at the original size separately.
                returnedSize = WithoutMaintainAspectRatio(originalImgSize, new Size(pixelWidth, pixelHeight));
            }

            return returnedSize;
        }

        /// <summary>
        /// Withouts MaintainAspectRatio
        /// </summary>
        /// <param name="originalImgSize">image size</param>
        /// <param name="resizeImgSize">resize size</param>
        /// <returns>Size</returns>
        private Size WithoutMaintainAspectRatio(Size originalImgSize, Size resizeImgSize)
        {
            // Each requested dimension is taken only if it does not exceed the original, and any
            // axis left at zero is filled from the original. The result is therefore never larger
            // than the source on either axis.
            Size returnedSize = new Size();
            bool isVerticalImage = false;
            bool isHorizantalImage = false;

            // The flag names are swapped relative to the axes; each one only records that its axis
            // was accepted.
            if (resizeImgSize.Width <= originalImgSize.Width)
            {
                returnedSize.Width = resizeImgSize.Width;
                isVerticalImage = true;
            }

            // Example: for an 800 by 600 original and a request of 1000 by 300, only the height is
            // accepted here.
            if (resizeImgSize.Height <= originalImgSize.Height)
            {
                returnedSize.Height = resizeImgSize.Height;
                isHorizantalImage = true;
            }

            // At least one axis was accepted, so any axis left at zero takes the original value.
            // The 1000 by 300 request above therefore yields 800 by 300.
            if (isVerticalImage == true || isHorizantalImage == true)
            {
                // A requested width of 0 is accepted above and replaced here, so zero means keep
                // this dimension.
                if (returnedSize.Width == 0)
                {
                    returnedSize.Width = originalImgSize.Width;
                }
                if (returnedSize.Height == 0)
                {
                    returnedSize.Height = originalImgSize.Height;
                }
                return returnedSize;
            }
            else
            {
                if (resizeImgSize.Width <= originalImgSize.Width && resizeImgSize.Height <= originalImgSize.Height)
                {
                    return returnedSize;
                }
                else
                {
                    // Both requested dimensions exceed the original, so the image keeps its
                    // original size.
                    return originalImgSize;
                }
            }
        }


        /// <summary>
        /// Resize  the Images
        /// </summary>
        /// <param name="oldFileName">source file</param>
        /// <param name="newFileName">dest file</param>
        /// <param name="resizedImageSize">resized image size</param>
        /// <param name="maintainAspectRatio">flag to decide whether to maintain the aspect ratio</param>
        /// <param name="changeFileExtension">flag to decide whether to change file extension</param>
        private void ResizeImage(string oldFileName, string newFileName, Size resizedImageSize, bool maintainAspectRatio, bool changeFileExtension)
        {
            // Stays empty if the source is missing, because it is only set after the bitmap is
            // loaded.
            Size resizedImgSize = new Size();
            try
            {
                // An existing destination is never overwritten. "beach.jpg" becomes "beach_1.jpg",
                // or the next free number.
                if (System.IO.File.Exists(newFileName))
                {
                    newFileName = GenerateUniqueFileName(newFileName);
                }
            }
            catch
            {
            }

            try
            {
                // A missing source removes the asset from the tray and shows a warning naming the
                // path. The loop in ResizeAllImages then goes on with the next asset.
                if (System.IO.File.Exists(oldFileName))
                {
                    // The using block releases the decoded bitmap even when scaling or saving
                    // throws.
                    using (IXVEVO.CUE.ImageLibrary.Drawing.Bitmap originalImg = new IXVEVO.CUE.ImageLibrary.Drawing.Bitmap(oldFileName))
                    {
                        // For the presets this is always true, so the image is fitted inside the
                        // preset box rather than stretched to it.
                        if (maintainAspectRatio)
                        {
                            // The larger requested dimension goes first. A 640 by 480 box passes
                            // (640, 480), and 1536 by 2048 passes (2048, 1536).
                            if (resizedImageSize.Width > resizedImageSize.Height)
                            {
                                resizedImgSize = DrawingUtil.CalculateReducedSize(originalImg.Size, resizedImageSize.Width, resizedImageSize.Height);

                            }
                            else
                            {
                                // Portrait or square boxes pass height first, keeping the
                                // larger-first order.
                                resizedImgSize = DrawingUtil.CalculateReducedSize(originalImg.Size, resizedImageSize.Height, resizedImageSize.Width);

                            }

                        }
                        else
                        {
                            // Without kept proportions the requested size is capped per axis
                            // against the real bitmap size, so no axis is enlarged.
                            resizedImgSize = WithoutMaintainAspectRatio(originalImg.Size, resizedImageSize);
                        }

                        if (changeFileExtension)
                        {
                            // The ".jpg" name gets its own unique-name check, so that it does not
                            // write over an existing file either.
                            newFileName = Path.ChangeExtension(newFileName, _JPEGExtension);
                            newFileName = GenerateUniqueFileName(newFileName);
                        }
                        // Scaling happens in place on the loaded bitmap, which is then written to
                        // the chosen destination.
                        originalImg.Scale(resizedImgSize);
                        originalImg.Save(newFileName);
                        originalImg.Dispose();

                        // Read once for each written image, so the check box state at click time
                        // decides for the whole run.
                        if (_AddToMySelectionsCheckBox.Checked)
                        {
                            _ItemTray.AddItem(AssetBase.CreateAsset(newFileName), true, -1);

                        }

                    }

                }
                else
                {
                    // Drops the stale asset from the tray before telling the user about it.
                    _ItemTray.RemoveItem(AssetBase.CreateAsset(oldFileName));

                    // The resource text takes the missing path as its first format argument.
                    string errMsg = _FrameworkResources.StringResourceManager.GetString(Resources.FileNotFound);
                    errMsg = string.Format(errMsg, oldFileName);
                    MessageDialog.Show(errMsg, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Resize ALL Images
        /// </summary>

        private void ResizeAllImages()
        {
            // The wait cursor is shown during the run, and the previous cursor is restored before
            // the dialog closes.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            string directoryName = string.Empty;
            bool isMaintainAspectRatio = true;
            Size resizedImageSize = new Size();
            Size originalSizeImg = new Size();
            // Used only when the save-all option is chosen; the rename option ignores it.
            directoryName = _BrowseTextBox.Text.Trim();
            // A missing folder blocks the run only for the save-all option, and focus moves to the
            // folder box.
            if (!Directory.Exists(directoryName) && _SaveAllFilesRadioButton.Checked)
            {
                string resString = _FrameworkResources.StringResourceManager.GetString(Resources.DirectoryExists);
                MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _BrowseTextBox.Focus();
                return;
            }
            // Only the custom pixel fields are checked; every other mode passes straight through.
            if (!ValidateValues())
            {
                return;
            }

            // Presets always keep proportions. Only the custom option can turn this off through
            // the check box.
            if (_CustomRadioButton.Checked)
            {
                isMaintainAspectRatio = _MaintainProportionsCheckBox.Checked;
            }
            // The checks run in preset order and exactly one radio button in the group is checked,
            // so one branch sets the size.
            if (_WebRadioButton.Checked)//For Small Assets
            {
                resizedImageSize.Width = _WebWidth;
                resizedImageSize.Height = _WebHeight;
            }
            else if (_EmailRadioButton.Checked)//For Medium Assets
            {
                resizedImageSize.Width = _EmailWidth;
                resizedImageSize.Height = _EmailHeight;
            }
            else if (_FullPagePrintRadioButton.Checked)//For Large Assets
            {
                resizedImageSize.Width = _FullPageWidth;
                resizedImageSize.Height = _FullPageHeight;
            }
            else if (_CustomRadioButton.Checked)//For Custom Assets
            {
                // In percentage mode, the values set here are percentages and are converted to
                // pixels for each asset inside the loop.
                if (_PercentageRadioButton.Checked)
                {
                    // With proportions kept, one percentage drives both axes. The up-down still
                    // enabled is the one the user entered, since its Enter handler disabled the
                    // other.
                    if (_MaintainProportionsCheckBox.Checked)
                    {
                        // Both up-downs are enabled until one is entered, so the width value is
                        // used by default.
                        if (_WidthPerNumericUpDown.Enabled)
                        {
                            resizedImageSize.Width = Convert.ToInt32(_WidthPerNumericUpDown.Value);
                            resizedImageSize.Height = Convert.ToInt32(_WidthPerNumericUpDown.Value);
                        }
                        else
                        {
                            resizedImageSize.Width = Convert.ToInt32(_HeightPerNumericUpDown.Value);
                            resizedImageSize.Height = Convert.ToInt32(_HeightPerNumericUpDown.Value);
                        }
                    }
                    else
                    {
                        // Without kept proportions, each axis uses its own percentage, for example
                        // 50 wide and 200 high.
                        resizedImageSize.Width = Convert.ToInt32(_WidthPerNumericUpDown.Value);
                        resizedImageSize.Height = Convert.ToInt32(_HeightPerNumericUpDown.Value);
                    }
                    // The percentages are kept in originalSizeImg so that resizedImageSize can be
                    // overwritten with pixel values for each asset.
                    originalSizeImg = resizedImageSize;
                }
                else//For getting pixel size, since actual size not available.
                {
                    // Pixel mode uses the typed values directly as the target box for every asset.
                    resizedImageSize.Width = Convert.ToInt32(_WidthPixelTextBox.Text.Trim());
                    resizedImageSize.Height = Convert.ToInt32(_HeightPixelTextBox.Text.Trim());
                }
            }

            // Assets are handled in list order, and a failure on one asset does not stop the
            // others.
            for (int index = 0; index < _AssetList.Count; index++)
            {
                string newFilePath = string.Empty;
                string oldFilePath = string.Empty;

                _ActualImageFilePath = _AssetList[index].PathName;

                //For Custom Assets
                if (_CustomRadioButton.Checked && _PercentageRadioButton.Checked)
                {
                    // Percentages are converted against each asset's own pixel size. If that size
                    // is zero or the lookup throws, resizedImageSize keeps the value it already
                    // held.
                    try
                    {
                        Size origSize = GenerateThumbnail.GetSizeOriginal(_AssetList[index].PathName);
                        // Example: a 4000 by 3000 picture at 25 percent gives a 1000 by 750
                        // target.
                        if (origSize.Width != 0 && origSize.Height != 0)
                        {
                            resizedImageSize = ConverPercToPixel(origSize, originalSizeImg, isMaintainAspectRatio);
                        }
                    }
                    catch
                    {
                    }
                }

                // The rename option writes beside the source, with the new size tagged onto the
                // name by ChangeFileName.
                if (_RenameAndSaveRadioButton.Checked)
                {
                    oldFilePath = _AssetList[index].PathName;
                    newFilePath = ChangeFileName(_AssetList[index].PathName, resizedImageSize);
                }
                else
                {
                    // The save-all option keeps the file name and places it in the chosen folder.
                    newFilePath = directoryName + @"\" + Path.GetFileName(_AssetList[index].PathName);
                    oldFilePath = _AssetList[index].PathName;
                }

                // Choosing the source's own folder would make the destination equal the source.
                // The size-tagged name is used instead, so the source is not overwritten.
                if (oldFilePath.Equals(newFilePath))
                {
                    oldFilePath = _AssetList[index].PathName;
                    newFilePath = ChangeFileName(_AssetList[index].PathName, resizedImageSize);
                }


                ///If file is Non-Photo
                if (AssetTypes.IsVideo(oldFilePath))
                {
                    // The first video or audio asset raises the Yes/No prompt, and its answer is
                    // stored for all later ones.
                    if (_IsNonPhotoFirstTimeAlert)
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.TrayResizeNonPhoto);
                        _NonPhotoResponseResult =
                            MessageDialog.Show(
                            resString, _ErrorTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        _IsNonPhotoFirstTimeAlert = false;
                    }
                    // A No, or the default before any prompt, skips the file, so nothing is
                    // written for it.
                    if (_NonPhotoResponseResult == DialogResult.Yes)
                    {
                        try
                        {
                            ChangeFileAttributes(newFilePath);
                            // Non-photo files are copied unchanged rather than resized, and they
                            // overwrite any existing file at the destination, whose read-only
                            // attribute is cleared first.
                            System.IO.File.Copy(oldFilePath, newFilePath, true);
                        }
                        catch
                        {
                        }
                    }
                }

                // Audio uses the same flag and stored answer as video, so one prompt covers both
                // kinds.
                if (AssetTypes.IsAudio(oldFilePath))
                {
                    // Skipped if a video asset already raised the prompt.
                    if (_IsNonPhotoFirstTimeAlert)
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.TrayResizeNonPhoto);
                        _NonPhotoResponseResult =
                            MessageDialog.Show(
                            resString, _ErrorTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        _IsNonPhotoFirstTimeAlert = false;
                    }
                    if (_NonPhotoResponseResult == DialogResult.Yes)
                    {
                        try
                        {
                            ChangeFileAttributes(newFilePath);
                            System.IO.File.Copy(oldFilePath, newFilePath, true);
                        }
                        catch
                        {
                        }
                    }
                }

                //If file is Photo
                if (AssetTypes.IsStillImage(oldFilePath))
                {

                    // The extension is compared case-insensitively, so ".JPG", ".jpg", ".jpeg" and
                    // ".JPEG" all count as JPEG.
                    string oldExten = Path.GetExtension(_AssetList[index].PathName);
                    // JPEG sources are resized without changing the extension and without the
                    // conversion prompt.
                    if (oldExten.ToUpper().Equals(_JPEGExtension.ToUpper()) || oldExten.ToUpper().Equals(".JPEG"))
                    {
                        ResizeImage(oldFilePath, newFilePath, resizedImageSize, isMaintainAspectRatio, false);
                    }
                    else//if file is a Non JPG
                    {
                        // Other still-image types go through the one-time conversion question
                        // before resizing.
                        Converting_NonJpgToJpg_Confimation(oldFilePath, newFilePath, isMaintainAspectRatio, resizedImageSize);
                    }
                }
            }
            // Closing here means one click handles the whole list. The early returns above leave
            // the dialog open for corrections.
            Cursor.Current = currentCursor;
            this.Close();
        }

        /// <summary>
        /// Method to Confirm Converting NonJpg files to Jpg if the Original Asset is a NonJpg file
        /// </summary>
        /// <param name="sourceFilePath">Source Path</param>
        /// <param name="destFilePath">Destination Path</param>
        /// <param name="maintainAspectRatio">Boolean value</param>
        /// <param name="resizedImgSize">Size</param>
        private void Converting_NonJpgToJpg_Confimation(string sourceFilePath, string destFilePath, bool maintainAspectRatio, Size resizedImgSize)
        {
                // The prompt appears for the first non-JPEG image only. Later ones reuse the
                // stored answer without asking.
                if (_IsNonJPGFirstTimeAlert)
                {
                    string resString = _FrameworkResources.StringResourceManager.GetString(Resources.TrayResizeNonJPG);
                    _NonJPGResponseResult =
                        MessageDialog.Show(
                        resString, _ErrorTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);
                    _IsNonJPGFirstTimeAlert = false;
                }
                // A Yes changes the destination extension to .jpg, and that name gets its own
                // uniqueness check.
                if (_NonJPGResponseResult == DialogResult.Yes)
                {
                    ResizeImage(sourceFilePath, destFilePath, resizedImgSize, maintainAspectRatio, true);
                }
                else
                {
                    // A No still resizes the picture but keeps the destination's original
                    // extension.
                    ResizeImage(sourceFilePath, destFilePath, resizedImgSize, maintainAspectRatio, false);
                }
        }

        /// <summary>
        /// Validates the values
        /// </summary>
        /// <returns>boolean value</returns>
        private bool ValidateValues()
        {
            // Only the custom option combined with pixel mode needs checking; percentages are held
            // within range by the up-down limits.
            if (_CustomRadioButton.Checked & _PixelsRadioButton.Checked)
            {
                // A disabled box is skipped. With proportions kept, the box not entered is
                // disabled, and its text was written by the other box's TextChanged handler.
                if (_WidthPixelTextBox.Enabled == true)
                {
                    if (_WidthPixelTextBox.Text.Equals(string.Empty))
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.WidthEmpty);
                        MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _WidthPixelTextBox.Focus();
                        return false;
                    }
                    String strText = _WidthPixelTextBox.Text;
                    // Any character outside 0-9 counts as a match and rejects the text, including
                    // spaces and signs.
                    bool isMatch = RegExpTest(strText, _AllowOnlyNumeric);
                    if (isMatch)
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.WidthContainStr);
                        MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _WidthPixelTextBox.Focus();
                        return false;
                    }

                    // Text that fails to parse is let through here, because the exception is
                    // swallowed.
                    try
                    {
                        int i = int.Parse(_WidthPixelTextBox.Text);
                        // "0" or "0000" passes the digit check but is rejected here, since a zero
                        // size cannot be produced.
                        if (i <= 0)
                        {
                            string resString = _FrameworkResources.StringResourceManager.GetString(Resources.WidthIsZero);
                            MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            _WidthPixelTextBox.Focus();
                            return false;
                        }
                    }
                    catch
                    {
                    }
                }

                // The height box gets the same three checks as the width box: empty, non-digit,
                // and zero.
                if (_HeightPixelTextBox.Enabled == true)
                {
                    if (_HeightPixelTextBox.Text.Equals(string.Empty))
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.HeightEmpty);
                        MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _HeightPixelTextBox.Focus();
                        return false;
                    }
                    String strText = _HeightPixelTextBox.Text;
                    bool isMatch = RegExpTest(strText, _AllowOnlyNumeric);
                    if (isMatch)
                    {
                        string resString = _FrameworkResources.StringResourceManager.GetString(Resources.HeightContainStr);
                        MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _HeightPixelTextBox.Focus();
                        return false;
                    }

                    try
                    {
                        int i = int.Parse(_HeightPixelTextBox.Text);
                        if (i <= 0)
                        {
                            string resString = _FrameworkResources.StringResourceManager.GetString(Resources.HeightIsZero);
                            MessageDialog.Show(resString, _ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            _HeightPixelTextBox.Focus();
                            return false;
                        }
                    }
                    catch
                    {
                    }

                }

            }
            // Reached when no check failed, including every non-custom mode.
            return true;
        }

        /// <summary>
        /// Checks whether matchText matches the regular expression.
        /// </summary>
        /// <param name="matchText">Text to Match</param>
        /// <param name="regExp">Regular Expression</param>
        /// <returns>Bool</returns>
        private bool RegExpTest(string matchText, string regExp)
        {
            // Any match anywhere in the text counts, not only a match of the whole text.
            Match myMatch = Regex.Match(matchText, regExp);
            return myMatch.Success;
        }

        /// <summary>
        /// Sets Action Visibility
        /// </summary>
        private void SetActionVisibility()
        {
            // Percentage, pixel and proportion controls can be used only under the custom option.
            bool custom = _CustomRadioButton.Checked;
            _PixelsRadioButton.Enabled = custom;
            _PercentageRadioButton.Enabled = custom;
            _MaintainProportionsCheckBox.Enabled = custom;
            // The percentage up-downs are enabled only when both custom and percentage are
            // selected.
            if (_PercentageRadioButton.Checked && _CustomRadioButton.Checked)
            {
                _WidthPerNumericUpDown.Enabled = custom;
                _HeightPerNumericUpDown.Enabled = custom;
            }
            else
            {
                _WidthPerNumericUpDown.Enabled = false;
                _HeightPerNumericUpDown.Enabled = false;
            }
            if (_PixelsRadioButton.Checked && _CustomRadioButton.Checked)
            {
                _WidthPixelTextBox.Enabled = custom;
                _HeightPixelTextBox.Enabled = custom;
            }
            else
            {
                _WidthPixelTextBox.Enabled = false;
                _HeightPixelTextBox.Enabled = false;
            }
            // Every call resets both percentages to 100. This includes switching between presets,
            // and it also fires both ValueChanged handlers.
            _WidthPerNumericUpDown.Value = _DefaultPrecVal;
            _HeightPerNumericUpDown.Value = _DefaultPrecVal;


        }

        /// <summary>
        /// Validates Choose Folder
        /// </summary>
        /// <param name="chooseFolder">Bool</param>
        private void ChooseFolderValidation(bool chooseFolder)
        {
            // The folder box and Browse button are editable only when results go to a chosen
            // folder.
            _BrowseButton.Enabled = chooseFolder;
            _BrowseTextBox.Enabled = chooseFolder;
        }

        /// <summary>
        /// Allow Only Numeric
        /// </summary>
        /// <param name="e">KeyPressEventArgs</param>
        private void AllowOnlyNumeric(KeyPressEventArgs e)
        {
            // char.IsNumber also accepts non-ASCII numeric characters, which the regex check in
            // ValidateValues then rejects.
            bool isnumber = char.IsNumber(e.KeyChar);
            if (isnumber == false)
            {
                e.Handled = true;
            }
            // Backspace (code 8) is allowed through, so typed digits can be deleted.
            if (Convert.ToInt32(e.KeyChar) == 8) //Condition for backspace
            {
                e.Handled = false;
            }
        }



        #endregion Windows Form Designer generated code

        #region ResizeAllDialog Events

        /// <summary>
        /// Event handler for the OK button click action
        /// </summary>
        private void _OKButton_Click(object sender, System.EventArgs e)
        {
            ResizeAllImages();
        }

        /// <summary>
        /// Event handler for the Custom RadioButton Checked Changed Action
        /// </summary>
        private void _CustomRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires both for the button losing its check and for the one gaining
            // it, so a switch runs SetActionVisibility twice.
            SetActionVisibility();
        }

        /// <summary>
        /// Event handler for the Small RadioButton Checked Changed Action
        /// </summary>
        private void _SmallRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetActionVisibility();
        }

        /// <summary>
        /// Event handler for the Medium RadioButton Checked Changed Action
        /// </summary>
        private void _MediumRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetActionVisibility();
        }

        /// <summary>
        /// Event handler for the Large RadioButton Checked Changed Action
        /// </summary>
        private void _LargeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetActionVisibility();
        }

        /// <summary>
        /// Event handler for the Form load
        /// </summary>
        private void ResizeAllDialog_Load(object sender, System.EventArgs e)
        {
            // Defaults: add results to the tray, email preset, save to a folder, pixel mode,
            // proportions kept.
            _AddToMySelectionsCheckBox.Checked = true;
            _EmailRadioButton.Checked = true;
            _SaveAllFilesRadioButton.Checked = true;
            _PixelsRadioButton.Checked = true;
            _MaintainProportionsCheckBox.Checked = true;
            // Four digits limit typed pixel values to 9999.
            _WidthPixelTextBox.MaxLength = 4;
            _HeightPixelTextBox.MaxLength = 4;
            // Setting the value before the limits works because 100 lies in the up-down's default
            // range of 0 to 100.
            _WidthPerNumericUpDown.Value = _DefaultPrecVal;
            _HeightPerNumericUpDown.Value = _DefaultPrecVal;

            // These TextChanged events link nothing, because the pixel boxes are still disabled
            // while the email preset is selected. Both boxes therefore keep 640 and 480.
            _WidthPixelTextBox.Text = _DefaultPixWidth.ToString();
            _HeightPixelTextBox.Text = _DefaultPixHeight.ToString();
            // The limits are applied after the value, widening the range to 1 through the upper
            // bound.
            _WidthPerNumericUpDown.Minimum = _MinImageWidth;
            _HeightPerNumericUpDown.Minimum = _MinImageHeight;
            _WidthPerNumericUpDown.Maximum = _MaxImgPercWidth;
            _HeightPerNumericUpDown.Maximum = _MaxImgPercHeight;
        }

        /// <summary>
        /// Event handler for the Pixels RadioButton Checked Changed Action
        /// </summary>
        private void _PixelsRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // SetActionVisibility has just reset both percentages to 100; this then copies height
            // into width.
            SetActionVisibility();
            // With proportions kept, the two percentages are made equal.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPerNumericUpDown.Value = _HeightPerNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Event handler for the Percentage RadioButton Checked Changed Action
        /// </summary>
        private void _PercentageRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetActionVisibility();
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPerNumericUpDown.Value = _HeightPerNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Event handler for the Height NumericUpDown click 
        /// </summary>
        private void _HeightPerNumericUpDown_Click(object sender, System.EventArgs e)
        {
            // A click on the height up-down copies its value into width while proportions are
            // kept.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPerNumericUpDown.Value = _HeightPerNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Event handler for the Width NumericUpDown click
        /// </summary>
        private void _WidthPerNumericUpDown_Click(object sender, System.EventArgs e)
        {
            if (_MaintainProportionsCheckBox.Checked)
            {
                _HeightPerNumericUpDown.Value = _WidthPerNumericUpDown.Value;
            }
        }
        /// <summary>
        /// Event handler for the Width NumericUpDown key down
        /// </summary>
        private void _WidthPerNumericUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (_MaintainProportionsCheckBox.Checked)
                {
                    _HeightPerNumericUpDown.Value = _WidthPerNumericUpDown.Value;
                }
            }
        }
        /// <summary>
        /// Event handler for the Height NumericUpDown key down
        /// </summary>
        private void _HeightPerNumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (_MaintainProportionsCheckBox.Checked)
                {
                    _WidthPerNumericUpDown.Value = _HeightPerNumericUpDown.Value;
                }
            }
        }

        /// <summary>
        /// Event handler for the Width NumericUpDown Value Changed 
        /// </summary>
        private void _WidthPerNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // NumericUpDown raises ValueChanged only when the value really changes, so the handler
            // pair stops after one round trip.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _HeightPerNumericUpDown.Value = _WidthPerNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Event handler for the Height NumericUpDown Value Changed 
        /// </summary>
        private void _HeightPerNumericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // Mirrors the width handler: height drives width while proportions are kept.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPerNumericUpDown.Value = _HeightPerNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Event handler for the Browse button click
        /// </summary>
        private void _BrowseButton_Click(object sender, System.EventArgs e)
        {
            // Any path left from an earlier browse is cleared first.
            if (!_FolderBrowserDialog.SelectedPath.Equals(string.Empty))
            {
                _FolderBrowserDialog.SelectedPath = string.Empty;
            }
            // The dialog opens at the typed folder when that folder exists, and otherwise at its
            // default.
            if (Directory.Exists(_BrowseTextBox.Text))
            {
                _FolderBrowserDialog.SelectedPath = _BrowseTextBox.Text;
            }
            // Cancelling the folder browser leaves the text box as it was.
            DialogResult dres = _FolderBrowserDialog.ShowDialog();
            if (dres == DialogResult.OK)
            {
                _BrowseTextBox.Text = _FolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Event handler for the Save All files RadioButton Checked Action
        /// </summary>
        private void _SaveAllFilesRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking save-all enables the folder controls.
            ChooseFolderValidation(true);
        }

        /// <summary>
        /// Event handler for the RenameAndSave RadioButton Checked Action
        /// </summary>
        private void _RenameAndSaveRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            ChooseFolderValidation(false);
        }

        /// <summary>
        /// Event handler for the Resize Command Button Click
        /// </summary>
        private void _ResizeCommandButton_Click(object sender, System.EventArgs e)
        {
            // Also the form's AcceptButton, so pressing Enter starts the run as well.
            ResizeAllImages();
        }

        /// <summary>
        /// Event handler for the Cancel Command Button Click
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so the dialog returns Cancel.
            this.Close();
        }

        /// <summary>
        /// Event handler for the Width PixelTextBox Key Press 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">KeyPressEventArgs</param>
        private void _WidthPixelTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            AllowOnlyNumeric(e);
        }

        /// <summary>
        /// Event handler for the Height PixelTextBox KeyPress 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">KeyPressEventArgs</param>
        private void _HeightPixelTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            AllowOnlyNumeric(e);
        }

        /// <summary>
        /// Event handler for the Maintain Proportion  Checkbox Check state change
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _MaintainProportionsCheckBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Unticking proportions re-enables both fields of the active unit so each can be set
            // alone. Ticking changes nothing here; the Enter handlers disable the partner later.
            if (!_MaintainProportionsCheckBox.Checked)
            {
                if (_PercentageRadioButton.Checked)
                {
                    _HeightPerNumericUpDown.Enabled = true;
                    _WidthPerNumericUpDown.Enabled = true;
                }
                else
                {
                    // In pixel mode both text boxes become editable again.
                    _HeightPixelTextBox.Enabled = true;
                    _WidthPixelTextBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Event handler for the Widthvalue on enter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _WidthPerNumericUpDown_Enter(object sender, EventArgs e)
        {
            // Entering width with proportions kept disables height. ResizeAllImages uses this to
            // choose which percentage governs both axes.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _HeightPerNumericUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Event handler for the Height value on enter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _HeightPerNumericUpDown_Enter(object sender, EventArgs e)
        {
            // The same rule as entering width, with the roles swapped: entering height disables
            // width.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPerNumericUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Event handler for the Width value on validation
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">CancelEventArgs</param>
        private void _WidthPerNumericUpDown_Validating(object sender, CancelEventArgs e)
        {
            // Reads Value and discards it; e.Cancel is never set, so focus is never held back.
            try
            {
                decimal test = _WidthPerNumericUpDown.Value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event handler for the Height value on validation
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">CancelEventArgs</param>
        private void _HeightPerNumericUpDown_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                decimal test = _HeightPerNumericUpDown.Value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event handler for the Width value for pixels on enter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _WidthPixelTextBox_Enter(object sender, EventArgs e)
        {
            // Entering the width pixel box disables height, so ValidateValues skips it and only
            // width is typed.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _HeightPixelTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Event  handler for the Height value for pixels on enter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _HeightPixelTextBox_Enter(object sender, EventArgs e)
        {
            // Entering the height pixel box disables width, and height then drives width through
            // the 4/3 factor.
            if (_MaintainProportionsCheckBox.Checked)
            {
                _WidthPixelTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// Event  handler for the Width value for pixels Text changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _WidthPixelTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only the field the user can edit drives the other one. The field that follows is
            // disabled by the Enter handlers, so its own change writes nothing back.
            if (_MaintainProportionsCheckBox.Checked && _WidthPixelTextBox.Enabled)
            {
                int width;
                // Text that is not a whole number (pasted, say) changes nothing here;
                // ValidateValues refuses it when the pictures are resized.
                if (int.TryParse(_WidthPixelTextBox.Text.Trim(), out width))
                {
                    // The factor 0.75 holds a 4:3 ratio, so a width of 640 gives a height of 480
                    // and a width of 1000 gives 750. The cast truncates, so a width of 3 gives a
                    // height of 2.
                    int adjHeightVal = (int)(0.75f * width);
                    _HeightPixelTextBox.Text = adjHeightVal.ToString();
                }
            }
        }

        /// <summary>
        /// Event  handler for the Height value for pixels Text changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void _HeightPixelTextBox_TextChanged(object sender, EventArgs e)
        {
            // Height drives width only while its own box is the enabled one.
            if (_MaintainProportionsCheckBox.Checked && _HeightPixelTextBox.Enabled)
            {
                int height;
                // Text that does not parse leaves the width box untouched.
                if (int.TryParse(_HeightPixelTextBox.Text.Trim(), out height))
                {
                    // The factor 4/3 is the inverse of the width handler's 0.75, so
                    // typing a height of 480 yields a width of 640.
                    int adjWidthVal = (int)(4f / 3f * height);
                    _WidthPixelTextBox.Text = adjWidthVal.ToString();
                }
            }
        }

        #endregion
    }
}
