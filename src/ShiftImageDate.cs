namespace IXVEVO.CUE.Gallery.Framework.Tray
{
    public partial class ShiftImageDate
    {
        /// <summary>
        /// Shows the earliest and latest existing dates, and sets the pickers to the earliest one,
        /// which fills in where both dates are shifted to.
        /// </summary>
        public ShiftImageDate(System.DateTime start, System.DateTime end)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AutoScale = false;
            ShowInTaskbar = false;

            _ExistingEarliestTime = start;
            _ExistingLatestTime = end;
            _EarliestExistingLabel.Text = start.ToShortDateString() + " " + start.ToShortTimeString();
            _LatestExistingLabel.Text = end.ToShortDateString() + " " + end.ToShortTimeString();

            try
            {
                _TimePicker.Value = start;
                _MonthCalendar.Value = start;
            }
            catch (System.ArgumentException exception)
            {
                // The pickers reject dates outside their range; they then keep their defaults.
                System.Diagnostics.Trace.WriteLine("ShiftImageDate could not show the earliest date - message: " + exception.Message);
            }
            ResetShiftedTo();
        }
    }
}
