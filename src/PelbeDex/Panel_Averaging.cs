/*
 * Lets the user step an averaging period through a fixed 1-2-5 sequence from 0.0001 to 5.0, shows
 * it with four decimals, and writes it to the device on Apply. The constructor reads the current
 * value from the device, then shows it and sets the buttons. Each plus or minus press goes through
 * IncDecAveragePeriod, then UpdateAveragePeriod, then UpdateButtons, which can also clamp the
 * value to the range ends. Apply starts a write and enables timer1, which polls the device until
 * the write fails or finishes. The lower bound comes from the device's "AveragePeriodMin" when it
 * can be read, otherwise 0.0001; the upper bound is fixed at 5.0.
 */
using System;
using System.Windows.Forms;

using RalsaRo;

namespace PelbeDex {
	public partial class Panel_Averaging: MiddleClass {
        // data

        protected ChangePageDelegate _changepage;
        protected GenericModbusDevice _device;

        /// <summary>
        /// Seconds, kept between button presses and sent on Apply; the constructor,
        /// IncDecAveragePeriod and UpdateButtons all write it.
        /// </summary>
        protected float average_period;

		/// <summary>
		/// Returns true only when id is equal to "Panel_Averaging", with case counted.
		/// </summary>
		public override bool IsType(string id) {
			if(String.Compare(id, "Panel_Averaging")==0) {
				return true;
			}
			else {
				return false;
			}
		}

		public Panel_Averaging(GenericModbusDevice device, ChangePageDelegate ChangePage) {
			InitializeComponent();

            _device = device;
            _changepage = ChangePage;

            try
            {
                // The cast unboxes, so it succeeds only if Get returns a boxed float; any other
                // type, or an exception from Get, lands in the fallback below.
                average_period = (float)_device.Get("AveragePeriod");
            }
            catch
            {
                average_period = 0.0001f;
            }
            UpdateAveragePeriod();
            UpdateButtons();
		}

		public override void UpdateData() {
			// Only the clock label changes here; the period value is not reread from the device.
			DateTimeLabel.Text = DateTime.Now.ToString();
		}

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // throw the "previous" event
            Invoke(_changepage, PageListItem.P_Previous);
        }

        /// <summary>
        /// Moves one step along 0.0001, 0.0002, 0.0005 … 2, 5. The thresholds sit about 10% past
        /// each step so float rounding can't skip one, and values off the grid snap to the nearest
        /// step in that direction. Example: 0.3 goes down to 0.2 (0.3 ≤ 0.55) or up to 0.5 (0.3 ≥
        /// 0.18).
        /// </summary>
        protected void IncDecAveragePeriod(int direction)
        {
            float min_val = 0.0001f;
            float max_val = 5.0f;

            try
            {
                // If the device doesn't supply a minimum, the default above stays.
                min_val = (float)_device.Get("AveragePeriodMin");
            }
            catch
            {
            }
            // NaN fails every comparison below, so without this reset no step could ever change
            // it.
            if (float.IsNaN(average_period))
            {
                average_period = 0.0001f;
            }

            if (direction == -1)
            {
                // With the default minimum this means above 0.00011; at 0.0001 a press does
                // nothing. A step that lands below a larger device minimum is pulled back up by
                // UpdateButtons.
                if (average_period > min_val * 1.1)
                {
                    if (average_period <= 0.00022f)
                    {
                        average_period = 0.0001f;
                    }
                    else if (average_period <= 0.00055f)
                    {
                        average_period = 0.0002f;
                    }
                    else if (average_period <= 0.0011f)
                    {
                        average_period = 0.0005f;
                    }
                    else if (average_period <= 0.0022f)
                    {
                        average_period = 0.001f;
                    }
                    else if (average_period <= 0.0055f)
                    {
                        average_period = 0.002f;
                    }
                    else if (average_period <= 0.011f)
                    {
                        average_period = 0.005f;
                    }
                    else if (average_period <= 0.022f)
                    {
                        average_period = 0.01f;
                    }
                    else if (average_period <= 0.055f)
                    {
                        average_period = 0.02f;
                    }
                    else if (average_period <= 0.11f)
                    {
                        average_period = 0.05f;
                    }
                    else if (average_period <= 0.22f)
                    {
                        average_period = 0.1f;
                    }
                    else if (average_period <= 0.55f)
                    {
                        average_period = 0.2f;
                    }
                    else if (average_period <= 1.1f)
                    {
                        average_period = 0.5f;
                    }
                    else if (average_period <= 2.2f)
                    {
                        average_period = 1.0f;
                    }
                    else
                    {
                        // Anything above 2.2, including 5.0, drops to 2.0.
                        average_period = 2.0f;
                    }
                }
            }
            else if (direction == 1)
            {
                // Steps only below 4.5, so at 5.0 a press does nothing.
                if (average_period < max_val * 0.9)
                {
                    if (average_period >= 1.800f)
                    {
                        average_period = 5.0f;
                    }
                    else if (average_period >= 0.900f)
                    {
                        average_period = 2.0f;
                    }
                    else if (average_period >= 0.450f)
                    {
                        average_period = 1.0f;
                    }
                    else if (average_period >= 0.180f)
                    {
                        average_period = 0.5f;
                    }
                    else if (average_period >= 0.090f)
                    {
                        average_period = 0.2f;
                    }
                    else if (average_period >= 0.045f)
                    {
                        average_period = 0.1f;
                    }
                    else if (average_period >= 0.018f)
                    {
                        average_period = 0.05f;
                    }
                    else if (average_period >= 0.009f)
                    {
                        average_period = 0.02f;
                    }
                    else if (average_period >= 0.0045f)
                    {
                        average_period = 0.01f;
                    }
                    else if (average_period >= 0.0018f)
                    {
                        average_period = 0.005f;
                    }
                    else if (average_period >= 0.0009f)
                    {
                        average_period = 0.002f;
                    }
                    else if (average_period >= 0.00045f)
                    {
                        average_period = 0.001f;
                    }
                    else if (average_period >= 0.00018f)
                    {
                        average_period = 0.0005f;
                    }
                    else
                    {
                        // Reached only for values under 0.00018, such as 0.0001.
                        average_period = 0.0002f;
                    }
                }
            }

            UpdateAveragePeriod();
            UpdateButtons();
        }

        /// <summary>
        /// Besides enabling the buttons, this snaps the value to min_val when it is within 10% of
        /// it, and to 5.0 when it is at or above 4.5, so the ends of the range always hold exact
        /// values.
        /// </summary>
        protected void UpdateButtons()
        {
            float min_val = 0.0001f;
            float max_val = 5.0f;
            try
            {
                min_val = (float)_device.Get("AveragePeriodMin");
            }
            catch
            {
            }

            if (average_period <= min_val * 1.1)
            {
                DecrementButton.Enabled = false;
                IncrementButton.Enabled = true;
                average_period = min_val;
            }
            else if (average_period >= max_val * 0.9)
            {
                DecrementButton.Enabled = true;
                IncrementButton.Enabled = false;
                average_period = max_val;
            }
            else
            {
                DecrementButton.Enabled = true;
                IncrementButton.Enabled = true;
            }
        }

        protected void UpdateAveragePeriod()
        {
            // Four decimals, so 0.0001 shows as "0.0001" and 5 as "5.0000"; the decimal separator
            // follows the current culture.
            AveragePeriodValueLabel.Text = String.Format("{0:F4}", average_period);
        }

        /// <summary>
        /// Runs only after Apply has enabled the timer, and keeps polling while the device reports
        /// a pending write. On an error it stops and re-enables Apply for another try; on success
        /// it leaves the page.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            else if ((bool)_device.Command("WritePending"))
            {
                // keep waiting...
            }
            else
            {
                timer1.Enabled = false;
                Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            float min_val = 0.0001f;
            float max_val = 5.0f;

            try
            {
                min_val = (float)_device.Get("AveragePeriodMin");
            }
            catch
            {
            }
            

            // Both ends are inclusive, so exactly min_val and 5.0 are accepted.
            if (average_period < min_val || average_period > max_val)
            {
                MessageBox.Show(String.Format("Select an average period between {0:F4} and {1:F4}s", min_val, max_val), "Averaging", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Apply stays disabled while the write is pending so it can't be sent twice; only
                // the error path in timer1_Tick turns it back on.
                _device.Command("WriteAveraging", average_period);
                timer1.Enabled = true;
                ApplyButton.Enabled = false;
            }
        }

        /// <summary>
        /// Both buttons share this handler, and any sender other than IncrementButton counts as a
        /// decrement.
        /// </summary>
        private void IncrementDecrementButton_Click(object sender, EventArgs e)
        {
            if (sender == IncrementButton)
            {
                IncDecAveragePeriod(+1);
            }
            else
            {
                IncDecAveragePeriod(-1);
            }
        }
	}
}
