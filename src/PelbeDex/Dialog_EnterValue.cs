/*
 * Collects one number from the user through a modal form. Setup fills in the labels and the
 * starting text and can store a device. When the form is shown, the tick handler runs once. If a
 * device was given, the entry and Apply stay disabled, and the timer keeps polling the device
 * until no write is pending. Apply parses the text and closes with OK, while Exit or Escape closes
 * with Cancel. The caller reads the parsed value with GetReturn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex {
    public partial class Dialog_EnterValue : Form {
        /// <summary>
        /// This is null until Apply parses the text successfully, and it stays null after a cancel
        /// or a failed parse.
        /// </summary>
        protected float? ReturnValue;
        protected float _start;
        protected float _min;
        protected float _max;
        protected RalsaRo.GenericModbusDevice _device = null;

        public Dialog_EnterValue() {
            InitializeComponent();
            ReturnValue = null;
        }

        private void ExitButton_Click(object sender, System.EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        public float? GetReturn() {
            return ReturnValue;
        }

        public void Setup(System.Drawing.Image pagelogo, string pagelabel1, string pagelabel2, string instruction, string units, string format, float min, float max, float start, RalsaRo.GenericModbusDevice device) {
            PageLogo.Image = pagelogo;
            PageLabel1.Text = pagelabel1;
            PageLabel2.Text = pagelabel2;
            EnterReadingLabel.Text = instruction;
            mALabel.Text = units;
            // The format is a composite format string: for example, "{0:F4}" with start 4 gives
            // "4.0000".
            EnterReadingText.Text = string.Format(format, start);
            _min = min;
            _max = max;
            _device = device;
        }

        private void ApplyButton_Click(object sender, System.EventArgs e) {
            try {
                // If parsing throws, the dialog stays open and ReturnValue is reset to null.
                ReturnValue = Convert.ToSingle(EnterReadingText.Text);
                DialogResult = DialogResult.OK;
            } catch (Exception) {
                ReturnValue = null;
                MessageBox.Show(EnterReadingText.Text + " is not a valid input", "Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }


        private void Dialog_EnterValue_Shown(object sender, System.EventArgs e) {
            ClientSize = new Size(640, 480);
            // Called directly so the enabled state is correct at once, before the timer's first
            // interval.
            timer1_Tick(null, null);
            EnterReadingText.Focus();
            EnterReadingText.SelectAll();
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (_device == null)
            {
                EnterReadingText.Enabled = true;
                EnterReadingLabel.Enabled = true;
                ApplyButton.Enabled = true;
                // With no device there is nothing to wait for, so polling stops.
                timer1.Enabled = false;
                return;
            }

            EnterReadingText.Enabled = false;
            ApplyButton.Enabled = false;

            try
            {
                // While a write is pending, the timer stays enabled and this handler runs again on
                // each tick.
                if (((bool)_device.Command("WritePending", null)) == false)
                {
                    EnterReadingText.Enabled = true;
                    ApplyButton.Enabled = true;
                    timer1.Enabled = false;
                }
                else
                {
                    timer1.Enabled = true;
                }
            }
            catch {
            }
     

        }

        private void EnterExitKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (e.KeyChar == (char)13) {
                e.Handled = true;
                // Enter only applies while Apply is enabled, so a value can't be committed during
                // a pending write.
                if (ApplyButton.Enabled) ApplyButton_Click(sender, null);
            }
            else if (e.KeyChar == (char)27) {
                e.Handled = true;
                ExitButton_Click(sender, null);
            }
        }
    }
}
