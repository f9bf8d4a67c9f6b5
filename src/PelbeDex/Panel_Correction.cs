/*
 * Shows a device's correction gain and offset for editing and writes them back to the device. The
 * constructor reads both values from the device, showing the offset in the user's units. The Apply
 * handler checks both fields, sends a WriteCorrection command and starts timer1. Each tick then
 * polls the device until the write fails, which re-enables Apply, or completes, which leaves the
 * page.
 */
using System;
using System.Windows.Forms;
using RalsaRo;
using PelbeDex.Properties;

namespace PelbeDex
{
    /// <summary>
    /// Panel for input of correction data
    /// </summary>
    public partial class Panel_Correction : MiddleClass
    {
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        protected Units _units;

        /// <summary>
        /// Determine whether this is the appropriate page
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool IsType(string id)
        {
            // The comparison is case-sensitive, so only the exact string "Panel_Correction"
            // selects this page.
            if (string.Compare(id, "Panel_Correction") == 0) return true;
            return false;
        }


        /// <summary>
        /// Correction Panel
        /// </summary>
        /// <param name="device"></param>
        /// <param name="ChangePage"></param>
        /// <param name="units"></param>
        public Panel_Correction(GenericModbusDevice device, ChangePageDelegate ChangePage, Units units)
        {
            InitializeComponent();
            _device = device;
            _units = units;
            _changepage = ChangePage;
            // The units label is set outside the try, so it stays correct even when reading the
            // device fails.
            UnitsLabel.Text = _units.UnitString();
            try
            {
                float s = (float)_device.Get("CorrectionGain");
                float o = (float)_device.Get("CorrectionOffset");
                GainText.Text = string.Format("{0:F3}", s);
                // The offset is converted to display units with FormatDiff before being shown with
                // one decimal.
                OffsetText.Text = string.Format("{0:F1}", _units.FormatDiff(o));
            }
            catch
            {
                // A failure in either read or cast blanks both fields; Apply later rejects "----"
                // as an invalid input.
                GainText.Text = "----";
                OffsetText.Text = "----";
            }
        }

        /// <summary>
        /// Update volatile data
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// Exit button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the page-change delegate synchronously on the control's thread.
            this.Invoke(_changepage, PageListItem.P_Previous);
        }

        /// <summary>
        /// Attempt to write set points
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            float gain, offset;
            try
            {
                // A parse failure lands in the catch below; the bounds are inclusive, so 0.5 and
                // 2.0 are accepted while 2.5 parses but is rejected.
                gain = System.Convert.ToSingle(GainText.Text);
                if (gain < 0.5f || gain > 2.0f)
                {
                    MessageBox.Show(string.Format("Enter a gain between {0:F3} and {1:F3}", 0.5f, 2.0f), "Correction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("'" + GainText.Text + "' is not a valid input", "Correction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The typed value is converted back to device units before the check, so the ±50
                // limits are in device units; the message converts them for display.
                offset = _units.DeFormatDiff(System.Convert.ToSingle(OffsetText.Text));
                if (offset < -50.0f || offset > 50.0f)
                {
                    MessageBox.Show(string.Format("Enter an offset between {0:F1}{2} and {1:F1}{2}",
                        _units.FormatDiff(-50.0f), _units.FormatDiff(50.0f), _units.UnitString()), "Correction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("'" + OffsetText.Text + "' is not a valid input", "Correction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _device.Command("WriteCorrection", gain, offset);
            // Disabling Apply stops a second write from starting while the timer is polling.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        /// <summary>
        /// After one second check to see if the write commeand has completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The error flag is checked first, so a failed write keeps the user on the page with
            // Apply re-enabled.
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            else if (!(bool)_device.Command("WritePending"))
            {
                timer1.Enabled = false;
                // The page changes only when there is no error and no write is still pending.
                this.Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }
    }
}
