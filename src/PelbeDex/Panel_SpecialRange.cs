/*
 * Lets the user edit a low/high range pair on the device and write it back. The constructor fills
 * both text boxes from the device's RangeLow and RangeHigh. ApplyButton_Click checks the entered
 * values, sends them with a WriteSpecialRange command, disables itself and starts timer1. timer1
 * then polls the device until the write fails or completes, and leaves the page through the
 * owner's ChangePage delegate.
 */
using System;
using System.Windows.Forms;

namespace PelbeDex
{
    public partial class Panel_SpecialRange : MiddleClass
    {
        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        protected Units _units;
        protected RalsaRo.PelbemexTemperatureRange[] _ranges;

        public override bool IsType(string id)
        {
            if (String.Compare(id, "Panel_SpecialRange") == 0)
            {
                return true;
            }

            return false;
        }


        public Panel_SpecialRange(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage, Units units)
        {
            InitializeComponent();

            _device = device;
            _units = units;
            _changepage = ChangePage;

            UnitsLabel1.Text = _units.UnitString();
            UnitsLabel2.Text = _units.UnitString();


            try
            {
                // Values are shown with one decimal, e.g. 123.456 shows as "123.5". A null from
                // Get fails the unboxing cast with NullReferenceException and shows "----"; an
                // ArgumentException from Get shows "????".
                TempLoText.Text = String.Format("{0:F1}", (float)_device.Get("RangeLow"));
                TempHiText.Text = String.Format("{0:F1}", (float)_device.Get("RangeHigh"));
            }
            catch (System.NullReferenceException)
            {
                TempLoText.Text = "----";
                TempHiText.Text = "----";
            }
            catch (System.ArgumentException)
            {
                TempLoText.Text = "????";
                TempHiText.Text = "????";
            }
            
        }



        public override void UpdateData()
        {

            // Each UpdateData call from the owner refreshes the clock label with the current local
            // time.
            DateTimeLabel.Text = System.DateTime.Now.ToString();
        }



        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the owner's page-change delegate on this control's UI thread, stepping
            // back one page.
            this.Invoke(_changepage, PageListItem.P_Previous);
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            float loval;
            float hival;
            float max_limit = 2076.0f;
            float min_limit = -40.0f;

            // The key handlers call this method directly and so bypass the disabled button;
            // without this check another Enter would send a second write while one is pending.
            if (!ApplyButton.Enabled)
            {
                return;
            }

            try
            {
                // The value is parsed and then passed through DeFormat, so the limits below apply
                // to the converted value, not to the displayed one.
                loval = _units.DeFormat(Convert.ToSingle(TempLoText.Text));
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + TempLoText.Text + "' is not a valid input", "4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                hival = _units.DeFormat(Convert.ToSingle(TempHiText.Text));
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + TempHiText.Text + "' is not a valid input", "4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Accepted values: low in [-40, 1976], high in [60, 2076], and high at least 100 above
            // low. For example, low 500 with high 550 fails because 550 < 600, while low 500 with
            // high 600 passes.
            if (loval > max_limit - 100.0 ||
                loval < min_limit ||
                hival > max_limit ||
                hival < min_limit + 100.0 ||
                hival < (loval + 100.0) )
            {
                MessageBox.Show(String.Format("Enter values between {0:F1}{2} and {1:F1}{2}\nMinimum span = {3:F1}{2}",
                    _units.Format(min_limit), _units.Format(max_limit), _units.UnitString(), _units.FormatDiff(100.0f)), "4 to 20mA Output",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _device.Command("WriteSpecialRange", loval, hival);

            

            // The button stays disabled until a tick sees an error, which re-enables it, or sees
            // completion, which leaves the page.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;


        }




        private void timer1_Tick(object sender, EventArgs e)
        {


            // WriteError is checked before WritePending, so an error stops polling even while a
            // write is still flagged pending. While the write is only pending, the tick returns
            // and the timer keeps firing.
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "4-20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            else if ((bool)_device.Command("WritePending"))
            {
                return;
            }
            else
            {
                timer1.Enabled = false;
                this.Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }


     


        private void Panel_SpecialRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter applies and Escape exits; null EventArgs is passed, and neither handler
                // reads it.
                ApplyButton_Click(sender, null);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                ExitButton_Click(sender, null);
            }
        }

        private void TempHiText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                ApplyButton_Click(sender, null);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                ExitButton_Click(sender, null);
            }
        }



    }
}
