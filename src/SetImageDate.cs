/*
 * Shows a fixed dialog with a date picker, a time picker and a checkbox, and reports the chosen
 * moment through NewDate and the checkbox state through PreserveTime. The constructor seeds both
 * pickers from the given date and falls back to other dates when they reject it. A ValueChanged on
 * either picker, or a click on the Set button, calls SaveImageDate, which joins the date of one
 * picker with the time of day of the other into _NewDate. Skin colors and the icon are applied
 * once the window handle exists, outside design mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using Microsoft.Win32;
using IXVEVO.CUE.Gallery;
using WinForms = System.Windows.Forms;
using IXVEVO.CUE.Skinning.OneVoiceSkin;
using IXVEVO.CUE.Windows.Controls.LimitedL10N;

namespace IXVEVO.CUE.Gallery.Framework.Tray
{

	#region Class documentation
	// ****************************************************************************
	/// <summary>
	/// This class contains the SetImageDate form,
	/// which lets the user choose a new date and time for an image.
	/// </summary>
	/// ****************************************************************************
	#endregion

	public partial class SetImageDate : IXVEVO.CUE.Windows.Controls.LimitedL10N.Form
	{

    public SetImageDate(DateTime start)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AutoScale = false;
			ShowInTaskbar = false;

      // Until a picker raises ValueChanged or Set is clicked, NewDate returns start unchanged,
      // even if the pickers had to fall back to another date below.
      _NewDate = start;

      try
      {
        _TimePicker.Value = start;
        _MonthCalendar.Value = start;
      }
      catch (System.ArgumentException exception)
      {
        System.Diagnostics.Trace.WriteLine("SetImageDate exception while trying to initialize date with the image date - message: " + exception.Message);
        // Might happen if start is a date before this particular calendar control supports - try its first date
        try
        {
          // The pickers may reject a date outside their supported range, so a date before it is
          // moved to the earliest date they take, and any other date one day earlier. If that
          // also fails, today's date is used. If that fails too, the pickers keep their designer
          // defaults.
          start = (start < _MonthCalendar.MinDate) ? _MonthCalendar.MinDate : start.AddDays(-1.0);
          _TimePicker.Value = start;
          _MonthCalendar.Value = start;
        }
        catch
        {
          try
          {
            // Try again with this date
            _TimePicker.Value = DateTime.Now;
            _MonthCalendar.Value = DateTime.Now;
          }
          catch
          {
            // Throw it away
          }
        }
      }
      catch
      {
        // Exception types other than ArgumentException are only traced, and the pickers keep
        // whatever value they held.
        System.Diagnostics.Trace.WriteLine("SetImageDate unknown exception while trying to initialize date with the image date.");
      }
		}

    protected override void OnHandleCreated(System.EventArgs e)
    {
      base.OnHandleCreated(e);
      // Skipping this in design mode keeps the designer from calling into Skin and keeps the
      // resource colors and icon there.
      if (!DesignMode)
      {
        Color colorBackgroundNormal;
        Color colorTextNormal;
        Skin.GetApplicationColors(out colorBackgroundNormal, out colorTextNormal);
        BackColor = colorBackgroundNormal;
        ForeColor = colorTextNormal;
        // This replaces the icon that InitializeComponent loaded from the form resources.
        Icon = Skin.GetIconByID("fw\\fw-IZShrek.ico");
      }
    }

    #region Class/override documentation
		// ************************************************************************
		/// <summary>
		/// Free any resources.
		/// </summary>
		/// <param name="disposing"><code>true</code> if both manage and unmanaged
		/// managed resources should be disposed, false otherwise.</param>
		// ************************************************************************
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Only managed components are released here, and only when called from Dispose rather
			// than a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Designer documentation
		// ************************************************************************
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with a code editor.
		/// </summary> 
		// ************************************************************************
		#endregion

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(SetImageDate));
			this._Paragraph1Label = new Windows.Controls.LimitedL10N.Label();
			this._NewDateLabel = new Windows.Controls.LimitedL10N.Label();
			this._NewTimeLabel = new Windows.Controls.LimitedL10N.Label();
			this._TimePicker = new Windows.Controls.LimitedL10N.DateTimePicker();
			this._LeaveTimeCheckBox = new Windows.Controls.LimitedL10N.CheckBox();
			this._LeaveTimeUnchangedLabel = new Windows.Controls.LimitedL10N.Label();
			this._SetButton = new Windows.Controls.OneVoice.CommandButton();
			this._CancelButton = new Windows.Controls.OneVoice.CommandButton();
			this._TitleLabel = new Windows.Controls.LimitedL10N.Label();
			this._MonthCalendar = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// _Paragraph1Label
			// 
			this._Paragraph1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._Paragraph1Label.Font = ((System.Drawing.Font)(resources.GetObject("_Paragraph1Label.Font")));
			this._Paragraph1Label.Image = null;
			this._Paragraph1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._Paragraph1Label.Location = ((System.Drawing.Point)(resources.GetObject("_Paragraph1Label.Location")));
			this._Paragraph1Label.Name = "_Paragraph1Label";
			this._Paragraph1Label.Size = ((System.Drawing.Size)(resources.GetObject("_Paragraph1Label.Size")));
			this._Paragraph1Label.TabIndex = 0;
			this._Paragraph1Label.Text = resources.GetString("_Paragraph1Label.Text");
			// 
			// _NewDateLabel
			// 
			this._NewDateLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NewDateLabel.Font")));
			this._NewDateLabel.Image = null;
			this._NewDateLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._NewDateLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NewDateLabel.Location")));
			this._NewDateLabel.Name = "_NewDateLabel";
			this._NewDateLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NewDateLabel.Size")));
			this._NewDateLabel.TabIndex = 1;
			this._NewDateLabel.Text = resources.GetString("_NewDateLabel.Text");
			// 
			// _NewTimeLabel
			// 
			this._NewTimeLabel.Font = ((System.Drawing.Font)(resources.GetObject("_NewTimeLabel.Font")));
			this._NewTimeLabel.Image = null;
			this._NewTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._NewTimeLabel.Location = ((System.Drawing.Point)(resources.GetObject("_NewTimeLabel.Location")));
			this._NewTimeLabel.Name = "_NewTimeLabel";
			this._NewTimeLabel.Size = ((System.Drawing.Size)(resources.GetObject("_NewTimeLabel.Size")));
			this._NewTimeLabel.TabIndex = 4;
			this._NewTimeLabel.Text = resources.GetString("_NewTimeLabel.Text");
			this._NewTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// _LeaveTimeCheckBox
			// 
			this._LeaveTimeCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("_LeaveTimeCheckBox.Font")));
			this._LeaveTimeCheckBox.Image = null;
			this._LeaveTimeCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._LeaveTimeCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("_LeaveTimeCheckBox.Location")));
			this._LeaveTimeCheckBox.Name = "_LeaveTimeCheckBox";
			this._LeaveTimeCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("_LeaveTimeCheckBox.Size")));
			this._LeaveTimeCheckBox.TabIndex = 5;
			this._LeaveTimeCheckBox.Text = resources.GetString("_LeaveTimeCheckBox.Text");
			// 
			// _LeaveTimeUnchangedLabel
			// 
			this._LeaveTimeUnchangedLabel.Font = ((System.Drawing.Font)(resources.GetObject("_LeaveTimeUnchangedLabel.Font")));
			this._LeaveTimeUnchangedLabel.Image = null;
			this._LeaveTimeUnchangedLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._LeaveTimeUnchangedLabel.Location = ((System.Drawing.Point)(resources.GetObject("_LeaveTimeUnchangedLabel.Location")));
			this._LeaveTimeUnchangedLabel.Name = "_LeaveTimeUnchangedLabel";
			this._LeaveTimeUnchangedLabel.Size = ((System.Drawing.Size)(resources.GetObject("_LeaveTimeUnchangedLabel.Size")));
			this._LeaveTimeUnchangedLabel.TabIndex = 17;
			this._LeaveTimeUnchangedLabel.Text = resources.GetString("_LeaveTimeUnchangedLabel.Text");
			this._LeaveTimeUnchangedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _SetButton
			// 
			this._SetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._SetButton.CommandButtonStyle = Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
			this._SetButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._SetButton.Font = ((System.Drawing.Font)(resources.GetObject("_SetButton.Font")));
			this._SetButton.Image = null;
			this._SetButton.Location = ((System.Drawing.Point)(resources.GetObject("_SetButton.Location")));
			this._SetButton.Name = "_SetButton";
			this._SetButton.Size = ((System.Drawing.Size)(resources.GetObject("_SetButton.Size")));
			this._SetButton.TabIndex = 1;
			this._SetButton.Text = resources.GetString("_SetButton.Text");
			this._SetButton.Click += new System.EventHandler(this._TimePicker_ValueChanged);
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.CommandButtonStyle = Windows.Controls.OneVoice.CommandButtonStyleEnum.Standard;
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
			this._TitleLabel.TabIndex = 18;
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
			// SetImageDate
			// 
			this.AcceptButton = this._SetButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._CancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this._MonthCalendar);
			this.Controls.Add(this._TitleLabel);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._SetButton);
			this.Controls.Add(this._LeaveTimeUnchangedLabel);
			this.Controls.Add(this._LeaveTimeCheckBox);
			this.Controls.Add(this._TimePicker);
			this.Controls.Add(this._NewTimeLabel);
			this.Controls.Add(this._NewDateLabel);
			this.Controls.Add(this._Paragraph1Label);
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SetImageDate";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}

    /// <summary>
    /// This handler is also wired to the Set button's Click, so pressing Set, which closes the form
    /// with OK, recomputes NewDate from both pickers.
    /// </summary>
    private void _TimePicker_ValueChanged(object sender, EventArgs e)
    {
      SaveImageDate();
    }

    private System.DateTime _NewDate;

    public System.DateTime NewDate
    {
      get { return _NewDate; }
    }

    public bool PreserveTime
    {
      // Read live from the checkbox; NewDate still carries the picked time of day whether or not
      // this is checked.
      get { return _LeaveTimeCheckBox.Checked; }
    }

    #region Fields documentation
    private Windows.Controls.LimitedL10N.Label _Paragraph1Label;
    private Windows.Controls.LimitedL10N.DateTimePicker _TimePicker;
    private Windows.Controls.LimitedL10N.Label _NewDateLabel;
    private Windows.Controls.LimitedL10N.Label _NewTimeLabel;
    private Windows.Controls.LimitedL10N.CheckBox _LeaveTimeCheckBox;
    private Windows.Controls.LimitedL10N.Label _LeaveTimeUnchangedLabel;
    private Windows.Controls.OneVoice.CommandButton _SetButton;
    private Windows.Controls.OneVoice.CommandButton _CancelButton;
    private Windows.Controls.LimitedL10N.Label _TitleLabel;
    private System.Windows.Forms.DateTimePicker _MonthCalendar;
    private System.ComponentModel.Container components = null;
    #endregion

    /// <summary>
    /// Gives callers the date picker itself, so they can read or change it, for example its range,
    /// before showing the form.
    /// </summary>
    public System.Windows.Forms.DateTimePicker MonthCalendar
    {
      get { return _MonthCalendar; }
    }

    private void _MonthCalendar_ValueChanged(object sender, EventArgs e)
    {
      SaveImageDate();
    }

    /// <summary>
    /// Takes the date from the date picker and the time of day from the time picker.
    /// </summary>
    private void SaveImageDate()
    {
      // Only the date part of the date picker and the time of day of the time picker are used: a
      // date value of 2004-03-15 09:00 and a time value of 1900-01-01 14:30 give 2004-03-15 14:30.
      _NewDate = _MonthCalendar.Value.Date + _TimePicker.Value.TimeOfDay;
    }

	}	// End of class -- SetImageDate
} // End of namespace
