#pragma warning disable 1591

namespace IXVEVO.CUE.Gallery.Framework.Tray
{
    public partial class ShiftImageDate : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
    {
        /// <summary> 
        /// Applies the skin colors and the dialog icon once the window handle exists
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            if (!DesignMode)
            {
                // Set the Color scheme
                System.Drawing.Color applicationBackgroundColor;
                System.Drawing.Color applicationForegroundColor;

                IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetApplicationColors(out applicationBackgroundColor, out applicationForegroundColor);

                this.BackColor = applicationBackgroundColor;
                this.ForeColor = applicationForegroundColor;

                this.Icon = IXVEVO.CUE.Skinning.OneVoiceSkin.Skin.GetIconByID("fw\\fw-IZShrek.ico");
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShiftImageDate));
            this._Paragraph1Label = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._StartingDateLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._StartingTimeLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ExistingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ShiftedToLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._EarliestLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._LatestLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._EarliestExistingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._LatestExistingLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ShiftedToEarliest = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._ShiftedToLatest = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._TimePicker = new IXVEVO.CUE.Windows.Controls.LimitedL10N.DateTimePicker();
            this._ShiftButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._CancelButton = new IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton();
            this._TitleLabel = new IXVEVO.CUE.Windows.Controls.LimitedL10N.Label();
            this._MonthCalendar = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();

            // 
            // _Paragraph1Label
            //
            this._Paragraph1Label.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this._Paragraph1Label.Font = ((System.Drawing.Font)(resources.GetObject("_Paragraph1Label.Font")));
            this._Paragraph1Label.Image = null;
            this._Paragraph1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._Paragraph1Label.Location = ((System.Drawing.Point)(resources.GetObject("_Paragraph1Label.Location")));
            this._Paragraph1Label.Name = "_Paragraph1Label";
            this._Paragraph1Label.Size = ((System.Drawing.Size)(resources.GetObject("_Paragraph1Label.Size")));
            this._Paragraph1Label.TabIndex = 0;
            this._Paragraph1Label.Text = resources.GetString("_Paragraph1Label.Text");
            // 
            // _StartingDateLabel
            //
            this._StartingDateLabel.Font = ((System.Drawing.Font)(resources.GetObject("_StartingDateLabel.Font")));
            this._StartingDateLabel.Image = null;
            this._StartingDateLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._StartingDateLabel.Location = ((System.Drawing.Point)(resources.GetObject("_StartingDateLabel.Location")));
            this._StartingDateLabel.Name = "_StartingDateLabel";
            this._StartingDateLabel.Size = ((System.Drawing.Size)(resources.GetObject("_StartingDateLabel.Size")));
            this._StartingDateLabel.TabIndex = 1;
            this._StartingDateLabel.Text = resources.GetString("_StartingDateLabel.Text");
            // 
            // _StartingTimeLabel
            //
            this._StartingTimeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_StartingTimeLabel.Font")));
            this._StartingTimeLabel.Image = null;
            this._StartingTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._StartingTimeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_StartingTimeLabel.Location")));
            this._StartingTimeLabel.Name = "_StartingTimeLabel";
            this._StartingTimeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_StartingTimeLabel.Size")));
            this._StartingTimeLabel.TabIndex = 4;
            this._StartingTimeLabel.Text = resources.GetString("_StartingTimeLabel.Text");
            // 
            // _ExistingLabel
            //
            this._ExistingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ExistingLabel.Font")));
            this._ExistingLabel.Image = null;
            this._ExistingLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._ExistingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ExistingLabel.Location")));
            this._ExistingLabel.Name = "_ExistingLabel";
            this._ExistingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ExistingLabel.Size")));
            this._ExistingLabel.TabIndex = 5;
            this._ExistingLabel.Text = resources.GetString("_ExistingLabel.Text");
            // 
            // _ShiftedToLabel
            //
            this._ShiftedToLabel.Font = ((System.Drawing.Font)(resources.GetObject("_ShiftedToLabel.Font")));
            this._ShiftedToLabel.Image = null;
            this._ShiftedToLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._ShiftedToLabel.Location = ((System.Drawing.Point)(resources.GetObject("_ShiftedToLabel.Location")));
            this._ShiftedToLabel.Name = "_ShiftedToLabel";
            this._ShiftedToLabel.Size = ((System.Drawing.Size)(resources.GetObject("_ShiftedToLabel.Size")));
            this._ShiftedToLabel.TabIndex = 6;
            this._ShiftedToLabel.Text = resources.GetString("_ShiftedToLabel.Text");
            // 
            // _EarliestLabel
            //
            this._EarliestLabel.Font = ((System.Drawing.Font)(resources.GetObject("_EarliestLabel.Font")));
            this._EarliestLabel.Image = null;
            this._EarliestLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._EarliestLabel.Location = ((System.Drawing.Point)(resources.GetObject("_EarliestLabel.Location")));
            this._EarliestLabel.Name = "_EarliestLabel";
            this._EarliestLabel.Size = ((System.Drawing.Size)(resources.GetObject("_EarliestLabel.Size")));
            this._EarliestLabel.TabIndex = 7;
            this._EarliestLabel.Text = resources.GetString("_EarliestLabel.Text");
            // 
            // _LatestLabel
            //
            this._LatestLabel.Font = ((System.Drawing.Font)(resources.GetObject("_LatestLabel.Font")));
            this._LatestLabel.Image = null;
            this._LatestLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._LatestLabel.Location = ((System.Drawing.Point)(resources.GetObject("_LatestLabel.Location")));
            this._LatestLabel.Name = "_LatestLabel";
            this._LatestLabel.Size = ((System.Drawing.Size)(resources.GetObject("_LatestLabel.Size")));
            this._LatestLabel.TabIndex = 8;
            this._LatestLabel.Text = resources.GetString("_LatestLabel.Text");
            // 
            // _EarliestExistingLabel
            //
            this._EarliestExistingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_EarliestExistingLabel.Font")));
            this._EarliestExistingLabel.Image = null;
            this._EarliestExistingLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._EarliestExistingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_EarliestExistingLabel.Location")));
            this._EarliestExistingLabel.Name = "_EarliestExistingLabel";
            this._EarliestExistingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_EarliestExistingLabel.Size")));
            this._EarliestExistingLabel.TabIndex = 9;
            this._EarliestExistingLabel.Text = resources.GetString("_EarliestExistingLabel.Text");
            // 
            // _LatestExistingLabel
            //
            this._LatestExistingLabel.Font = ((System.Drawing.Font)(resources.GetObject("_LatestExistingLabel.Font")));
            this._LatestExistingLabel.Image = null;
            this._LatestExistingLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._LatestExistingLabel.Location = ((System.Drawing.Point)(resources.GetObject("_LatestExistingLabel.Location")));
            this._LatestExistingLabel.Name = "_LatestExistingLabel";
            this._LatestExistingLabel.Size = ((System.Drawing.Size)(resources.GetObject("_LatestExistingLabel.Size")));
            this._LatestExistingLabel.TabIndex = 10;
            this._LatestExistingLabel.Text = resources.GetString("_LatestExistingLabel.Text");
            // 
            // _ShiftedToEarliest
            //
            this._ShiftedToEarliest.Font = ((System.Drawing.Font)(resources.GetObject("_ShiftedToEarliest.Font")));
            this._ShiftedToEarliest.Image = null;
            this._ShiftedToEarliest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._ShiftedToEarliest.Location = ((System.Drawing.Point)(resources.GetObject("_ShiftedToEarliest.Location")));
            this._ShiftedToEarliest.Name = "_ShiftedToEarliest";
            this._ShiftedToEarliest.Size = ((System.Drawing.Size)(resources.GetObject("_ShiftedToEarliest.Size")));
            this._ShiftedToEarliest.TabIndex = 11;
            this._ShiftedToEarliest.Text = resources.GetString("_ShiftedToEarliest.Text");
            // 
            // _ShiftedToLatest
            //
            this._ShiftedToLatest.Font = ((System.Drawing.Font)(resources.GetObject("_ShiftedToLatest.Font")));
            this._ShiftedToLatest.Image = null;
            this._ShiftedToLatest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._ShiftedToLatest.Location = ((System.Drawing.Point)(resources.GetObject("_ShiftedToLatest.Location")));
            this._ShiftedToLatest.Name = "_ShiftedToLatest";
            this._ShiftedToLatest.Size = ((System.Drawing.Size)(resources.GetObject("_ShiftedToLatest.Size")));
            this._ShiftedToLatest.TabIndex = 12;
            this._ShiftedToLatest.Text = resources.GetString("_ShiftedToLatest.Text");
            // 
            // _TimePicker
            //
            this._TimePicker.CalendarFont = ((System.Drawing.Font)(resources.GetObject("_TimePicker.CalendarFont")));
            this._TimePicker.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("_TimePicker.DropDownAlign")));
            this._TimePicker.Font = ((System.Drawing.Font)(resources.GetObject("_TimePicker.Font")));
            this._TimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._TimePicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_TimePicker.ImeMode")));
            this._TimePicker.Location = ((System.Drawing.Point)(resources.GetObject("_TimePicker.Location")));
            this._TimePicker.Name = "_TimePicker";
            this._TimePicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_TimePicker.RightToLeft")));
            this._TimePicker.ShowUpDown = true;
            this._TimePicker.Size = ((System.Drawing.Size)(resources.GetObject("_TimePicker.Size")));
            this._TimePicker.TabIndex = 4;
            this._TimePicker.ValueChanged += new System.EventHandler(this._TimePicker_ValueChanged);
            // 
            // _ShiftButton
            //
            this._ShiftButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._ShiftButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.SmallStyleLeftShiftPlusConstraint;
            this._ShiftButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ShiftButton.Font = ((System.Drawing.Font)(resources.GetObject("_ShiftButton.Font")));
            this._ShiftButton.Image = null;
            this._ShiftButton.Location = ((System.Drawing.Point)(resources.GetObject("_ShiftButton.Location")));
            this._ShiftButton.Name = "_ShiftButton";
            this._ShiftButton.Size = ((System.Drawing.Size)(resources.GetObject("_ShiftButton.Size")));
            this._ShiftButton.TabIndex = 1;
            this._ShiftButton.Text = resources.GetString("_ShiftButton.Text");
            this._ShiftButton.Click += new System.EventHandler(this._TimePicker_ValueChanged);
            // 
            // _CancelButton
            //
            this._CancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._CancelButton.CommandButtonStyle = IXVEVO.CUE.Windows.Controls.OneVoice.CommandButtonStyleEnum.SmallStyleLeftShiftPlusConstraint;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_CancelButton.Font")));
            this._CancelButton.Image = null;
            this._CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_CancelButton.Location")));
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_CancelButton.Size")));
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = resources.GetString("_CancelButton.Text");
            // 
            // _TitleLabel
            //
            this._TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("_TitleLabel.Font")));
            this._TitleLabel.Image = null;
            this._TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("_TitleLabel.Location")));
            this._TitleLabel.Name = "_TitleLabel";
            this._TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("_TitleLabel.Size")));
            this._TitleLabel.TabIndex = 13;
            this._TitleLabel.Text = resources.GetString("_TitleLabel.Text");
            // 
            // _MonthCalendar
            //
            this._MonthCalendar.AccessibleDescription = resources.GetString("_MonthCalendar.AccessibleDescription");
            this._MonthCalendar.AccessibleName = resources.GetString("_MonthCalendar.AccessibleName");
            this._MonthCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_MonthCalendar.Anchor")));
            this._MonthCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_MonthCalendar.BackgroundImage")));
            this._MonthCalendar.CalendarFont = ((System.Drawing.Font)(resources.GetObject("_MonthCalendar.CalendarFont")));
            this._MonthCalendar.CustomFormat = "";
            this._MonthCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_MonthCalendar.Dock")));
            this._MonthCalendar.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("_MonthCalendar.DropDownAlign")));
            this._MonthCalendar.Enabled = ((bool)(resources.GetObject("_MonthCalendar.Enabled")));
            this._MonthCalendar.Font = ((System.Drawing.Font)(resources.GetObject("_MonthCalendar.Font")));
            this._MonthCalendar.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._MonthCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_MonthCalendar.ImeMode")));
            this._MonthCalendar.Location = ((System.Drawing.Point)(resources.GetObject("_MonthCalendar.Location")));
            this._MonthCalendar.Name = "_MonthCalendar";
            this._MonthCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_MonthCalendar.RightToLeft")));
            this._MonthCalendar.Size = ((System.Drawing.Size)(resources.GetObject("_MonthCalendar.Size")));
            this._MonthCalendar.TabIndex = ((int)(resources.GetObject("_MonthCalendar.TabIndex")));
            this._MonthCalendar.Visible = ((bool)(resources.GetObject("_MonthCalendar.Visible")));
            this._MonthCalendar.ValueChanged += new System.EventHandler(this._MonthCalendar_ValueChanged);
            // 
            // ShiftImageDate
            //
            this.AcceptButton = this._ShiftButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._CancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this._MonthCalendar);
            this.Controls.Add(this._TitleLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ShiftButton);
            this.Controls.Add(this._TimePicker);
            this.Controls.Add(this._ShiftedToLatest);
            this.Controls.Add(this._ShiftedToEarliest);
            this.Controls.Add(this._LatestExistingLabel);
            this.Controls.Add(this._EarliestExistingLabel);
            this.Controls.Add(this._LatestLabel);
            this.Controls.Add(this._EarliestLabel);
            this.Controls.Add(this._ShiftedToLabel);
            this.Controls.Add(this._ExistingLabel);
            this.Controls.Add(this._StartingTimeLabel);
            this.Controls.Add(this._StartingDateLabel);
            this.Controls.Add(this._Paragraph1Label);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ShiftImageDate";
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.Container components = null;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _Paragraph1Label;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _StartingDateLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _StartingTimeLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ExistingLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ShiftedToLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _EarliestLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _LatestLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _EarliestExistingLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _LatestExistingLabel;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ShiftedToEarliest;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _ShiftedToLatest;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.DateTimePicker _TimePicker;
        private System.DateTime _ExistingEarliestTime;
        private System.DateTime _ExistingLatestTime;
        private System.TimeSpan _ShiftTimeSpan;
        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _ShiftButton;
        private IXVEVO.CUE.Windows.Controls.OneVoice.CommandButton _CancelButton;
        private IXVEVO.CUE.Windows.Controls.LimitedL10N.Label _TitleLabel;
        private System.Windows.Forms.DateTimePicker _MonthCalendar;

        #region Set/Reset
        private void ResetShiftedTo()
        {
            System.DateTime dt = new System.DateTime(_MonthCalendar.Value.Year, _MonthCalendar.Value.Month, _MonthCalendar.Value.Day, _TimePicker.Value.Hour, _TimePicker.Value.Minute, _TimePicker.Value.Second);
            _ShiftTimeSpan = _ExistingEarliestTime.Subtract(dt);
            System.DateTime shiftedLatestDateTime = _ExistingLatestTime.Subtract(_ShiftTimeSpan);
            _ShiftedToEarliest.Text = dt.ToShortDateString() + " " + dt.ToShortTimeString();
            _ShiftedToLatest.Text = shiftedLatestDateTime.ToShortDateString() + " " + shiftedLatestDateTime.ToShortTimeString();
        }
        #endregion

        #region Event Handlers
        private void _TimePicker_ValueChanged(object sender, System.EventArgs e)
        {
            ResetShiftedTo();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The amount of time the images should be shifted by
        /// </summary>
        public System.TimeSpan ShiftTimeSpan
        {
            get
            {
                return _ShiftTimeSpan;
            }
        }

        public System.Windows.Forms.DateTimePicker MonthCalendar
        {
            get
            {
                return _MonthCalendar;
            }
        }
        #endregion

        private void _MonthCalendar_ValueChanged(object sender, System.EventArgs e)
        {
            ResetShiftedTo();
        }
    }
}
