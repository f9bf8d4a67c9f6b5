/*
 * A settings page for the data logger. On construction it copies the logger's sample period,
 * sample count, scheduled start, file name and primed flag into its controls. Apply writes them
 * back only once every check passes; any failed check shows a message and returns with the logger
 * unchanged. Exit and a successful Apply both switch pages through the delegate given to the
 * constructor. The browse dialog only fills the file name box, and nothing reaches the logger
 * until Apply.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using FTD2XX_NET;

namespace PelbeDex
{
    public partial class Panel_DataLogging : MiddleClass
    {
        override public bool IsType(string id)
        {
            // This is a case-sensitive match, so only the exact class name returns true.
            if (string.Compare(id, "Panel_DataLogging") == 0)
            { return true; }
            return false;
        }

        protected ChangePageDelegate _changepage;
        protected DataLogging _datalogging;

        public Panel_DataLogging(ChangePageDelegate ChangePage, DataLogging Logger)
            : base()
        {            
            InitializeComponent();

            _changepage = ChangePage;
            _datalogging = Logger;

            // The controls are filled from the logger's current values, so reopening the page
            // shows the settings last applied.
            SamplePeriodText.Text = string.Format("{0:D}", _datalogging._SamplePeriod);
            NoOfSamplesText.Text = string.Format("{0:D}", _datalogging._NoOfSamples);
            DateTimePicker1.Value = _datalogging._datetime;
            FilenameText.Text = _datalogging._FileName;

            // The save dialog opens in the folder of the current file, with that file's name
            // already filled in.
            saveFileDialog1.InitialDirectory = Path.GetDirectoryName(_datalogging._FileName);
            saveFileDialog1.FileName = Path.GetFileName(_datalogging._FileName);
            saveFileDialog1.Filter = "CSV (Comma delimited) (*.csv)|*.csv|All files (*.*)|*.*";

            EnableScheduleCheckbox.Checked = _datalogging._daPrimed;
        }

        public override void UpdateData()
        {
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the page-change delegate on this control's UI thread.
            this.Invoke(_changepage, PageListItem.P_Previous);
        }
   
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            int tempSamplePeriod;
            int tempNoOfSamples;
            
            try
            {
                tempSamplePeriod = Convert.ToInt32(SamplePeriodText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + SamplePeriodText.Text + "' is not a valid input", "Data Logging", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The period is in seconds, from one second up to one day (86400).
            if ((tempSamplePeriod < 1) || (tempSamplePeriod > 86400))
            {
                MessageBox.Show("Enter a sample period between 1 and 86400 seconds", "Data Logging", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            try
            {
                tempNoOfSamples = Convert.ToInt32(NoOfSamplesText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + NoOfSamplesText.Text + "' is not a valid input", "Data Logging", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Zero is accepted, and the on-screen hint says it means continuous logging.
            if ((tempNoOfSamples < 0) || (tempNoOfSamples > 86400))
            {
                MessageBox.Show("Enter a number of samples between 1 and 86400 seconds", "Data Logging", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (EnableScheduleCheckbox.Checked == true)
            {
                // The date is only checked when scheduling is on. With the checkbox cleared, a
                // past date still passes and is stored.
                if (DateTimePicker1.Value < DateTime.Now)
                {
                    MessageBox.Show("Scheduled start cannot be in the past", "Data Logging", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _datalogging._daPrimed = true;
            }
            else
            {
                _datalogging._daPrimed = false;
            }

            // strip seconds, miliseconds and ticks out
            _datalogging._datetime = new DateTime(DateTimePicker1.Value.Ticks - DateTimePicker1.Value.Ticks % TimeSpan.TicksPerMinute, DateTimePicker1.Value.Kind);
			// The count and period are stored only here, after every check above has passed.
			_datalogging._NoOfSamples = tempNoOfSamples;
			_datalogging._SamplePeriod = tempSamplePeriod;
			_datalogging._FileName = FilenameText.Text;
			this.Invoke(_changepage, PageListItem.P_FinishPrevious);
		}

		private void EnableScheduleCheckbox_Click(object sender, EventArgs e)
		{
			// Each click flips the flag. Its value is read only when Apply is pressed.
			if (EnableScheduleCheckbox.Checked == true)
			{
				EnableScheduleCheckbox.Checked = false;
			}
			else
			{
				EnableScheduleCheckbox.Checked = true;
			}
		}

        private void OpenFileDialogButton_Click(object sender, EventArgs e)
        {

            // The dialog's result is ignored. The FileOk handler updates the text box only when
            // the user confirms, so Cancel leaves the box as it was.
            saveFileDialog1.ShowDialog();
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            // The comparison is case-sensitive, so "log.txt", "log" and "log.CSV" all become
            // "log.csv".
            if (!string.Equals(Path.GetExtension(saveFileDialog1.FileName), ".csv"))
            {
                saveFileDialog1.FileName = Path.ChangeExtension(saveFileDialog1.FileName, ".csv");
            }

            FilenameText.Text = saveFileDialog1.FileName;
        }
    }
}
