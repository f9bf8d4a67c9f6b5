/*
 * Shows the live temperature from a generic Modbus device, plus optional diagnostic readings, with
 * a row of buttons to change page, toggle logging and switch the laser. The constructor probes the
 * device for the optional "LaserOnOff" and "SensorTemp" parameters and lays out the bottom button
 * row from what it finds, then calls UpdateData once. UpdateData refreshes every label from
 * _device.Get, turning ArgumentException into "????????" (or a blank) and NullReferenceException
 * into "------". FlashTimer ticks near each half second of the wall clock and flips _flash, which
 * UpdateData uses to blink the logging icon. On every tick it also paints the screen red while the
 * device data is invalid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public partial class Panel_Temperature : MiddleClass
    {
        // PROTECTED ******************************************************************

        protected RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// Page-switch delegate; every navigation button passes it a PageListItem through
        /// Control.Invoke.
        /// </summary>
        protected ChangePageDelegate _changepage;
        /// <summary>
        /// Read only in the constructor, to choose the lock images and whether Settings is enabled.
        /// </summary>
        protected LockControl _lockControl;

        /// <summary>
        /// Used both to convert values (Format) and to supply the unit suffix (UnitString);
        /// clicking the temperature or units label toggles it.
        /// </summary>
        protected Units _units;

        /// <summary>
        /// Its IsLogging state and _daPrimed flag decide which logging icon shows and which images
        /// LogButton uses in UpdateData.
        /// </summary>
        protected DataLogging _logger;

        // Temperature_ configuration
        protected bool _flash;                      // Do we want the thing flashing?

        /// <summary>
        /// Both popups are created once in the constructor and refreshed on every FlashTimer tick;
        /// StatsButton shows the first and V_OTSLabel shows the second.
        /// </summary>
        protected Form_ModbusStats _stats;
        protected Form_VoltagePopup _voltagepopup;

        /// <summary>
        /// Matches only the exact id "Panel_Temperature" using the case-sensitive, culture-aware
        /// string.Compare; any other id, including null, returns false.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_Temperature") == 0)
                return true;

            return false;
        }


        // PUBLIC *********************************************************************
        public Panel_Temperature(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage, LockControl lockControl, Units units, DataLogging Logger)
        {
            // Must run first, because every statement below reads or changes designer-created
            // controls.
            InitializeComponent();

            _device = device;
            _units = units;
            _changepage = ChangePage;
            _lockControl = lockControl;
            _logger = Logger;

            // Configure object
            _flash = true;

            // Configure the stats form
            _stats = new Form_ModbusStats();

            // Configure the voltage popup
            _voltagepopup = new Form_VoltagePopup();
            
            // Setup the lock button
            if (_lockControl.Unlocked())
            {
                // Unlocked shows LockImageList entries 0 and 1 ("lock" and its pressed form) and
                // enables Settings; locked shows entries 2 and 3 and disables Settings.
                LockButton.Image_ButtonUp = LockImageList.Images[0];
                LockButton.Image_ButtonDown = LockImageList.Images[1];
                SettingsButton.Enabled = true;
            }
            else
            {
                LockButton.Image_ButtonUp = LockImageList.Images[2];
                LockButton.Image_ButtonDown = LockImageList.Images[3];
                SettingsButton.Enabled = false;
            }

            // These start hidden, and nothing in this class shows them again; UpdateData still
            // writes their text.
            V_OTSLabel.Visible = false;
            V_ATSLabel.Visible = false;
            label1.Visible = false;
            label2.Visible = false;
            LaserOnOffCheckbox.Visible = false;
            SensorTempLabel.Visible = false;
            PCBTempLabel.Visible = false;
            StatsButton.Visible = false;
            CalibrateButton.Visible = false;

            match_count_label.Visible = false;
            spike_count_label.Visible = false;

            // The Get call is only a probe: if it throws anything, the device has no laser control
            // and five buttons are laid out instead of six, at a 104 px pitch. With the laser the
            // X positions are 22, 126, 230, 334, 438, 542; without it they are 74, 178, 282, 386,
            // 490.
            try
            {
                _device.Get("LaserOnOff");

                int i = 0;
                LockButton.Location = new Point(22 + 104 * i++, 382);
                LogButton.Location = new Point(22 + 104 * i++, 382);
                GraphButton.Location = new Point(22 + 104 * i++, 382);
                SettingsButton.Location = new Point(22 + 104 * i++, 382);
                LaserOnOffCheckbox.Location = new Point(22 + 104 * i++, 382);
                LaserOnOffCheckbox.Visible = true;
                DetailedButton.Location = new Point(22 + 104 * i++, 382);
            }
            catch
            {
                int i = 0;
                LockButton.Location = new Point(74 + 104 * i++, 382);
                LogButton.Location = new Point(74 + 104 * i++, 382);
                GraphButton.Location = new Point(74 + 104 * i++, 382);
                SettingsButton.Location = new Point(74 + 104 * i++, 382);
                LaserOnOffCheckbox.Visible = false;
                DetailedButton.Location = new Point(74 + 104 * i++, 382);
            }


            // A second probe: if "SensorTemp" is missing, every button moves right by half a pitch
            // (52 px) and Detailed is hidden. With no laser, the visible buttons end up at 126,
            // 230, 334, 438.
            try
            {
                _device.Get("SensorTemp");
            }
            catch
            {
                LockButton.Location = new Point(LockButton.Location.X + 52, LockButton.Location.Y);
                LogButton.Location = new Point(LogButton.Location.X + 52, LogButton.Location.Y);
                GraphButton.Location = new Point(GraphButton.Location.X + 52, GraphButton.Location.Y);
                SettingsButton.Location = new Point(SettingsButton.Location.X + 52, SettingsButton.Location.Y);
                LaserOnOffCheckbox.Location = new Point(LaserOnOffCheckbox.Location.X + 52, LaserOnOffCheckbox.Location.Y);
                DetailedButton.Location = new Point(DetailedButton.Location.X + 52, DetailedButton.Location.Y);
                DetailedButton.Visible = false;
            }

            // Fills the labels straight away, so the panel shows current values as soon as it is
            // built.
            UpdateData();                           // Pull in data
        }



        // PRIVATE ********************************************************************


        public override void UpdateData()
        {
            // When logging while _flash is false, control falls to the _daPrimed test, so the
            // logging icon hides on alternate flash phases and the icon blinks.
            if(_logger.IsLogging() && _flash)
            {
                LoggingIcon.Show();
                ScheduledLoggingIcon.Hide();
            }
            else if(_logger._daPrimed)
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Show();
            }
            else
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Hide();
            }

            // Images 3–5 (stop) are used while logging; image 6 (scheduled) with the button
            // disabled when primed but not logging; images 0–2 (go) otherwise.
            if (_logger.IsLogging())
            {
                LogButton.Image_ButtonUp = DataLogImageList.Images[3];
                LogButton.Image_ButtonDown = DataLogImageList.Images[4];
                LogButton.Image_ButtonDisabled = DataLogImageList.Images[5];
                LogButton.Enabled = true;
            }
            else if (_logger._daPrimed)
            {
                LogButton.Image_ButtonUp = DataLogImageList.Images[6];
                LogButton.Image_ButtonDown = DataLogImageList.Images[6];
                LogButton.Image_ButtonDisabled = DataLogImageList.Images[6];
                LogButton.Enabled = false;
            }
            else
            {
                LogButton.Image_ButtonUp = DataLogImageList.Images[0];
                LogButton.Image_ButtonDown = DataLogImageList.Images[1];
                LogButton.Image_ButtonDisabled = DataLogImageList.Images[2];
                LogButton.Enabled = true;
            }
                
            DateTimeLabel.Text = DateTime.Now.ToString();

            // With invalid data, the else branch writes placeholders and leaves the counters and
            // laser checkbox as they were.
            if (_device.DataValid())
            {
                float temp = 0;
                float c1 = 0;

                // Convention used throughout: ArgumentException means the device has no such
                // parameter ("????????"), and NullReferenceException means it has no value yet
                // ("------").
                try
                {
                    temp = (float)_device.Get("FilteredTemp");
                    float max = (float)_device.Get("RangeMax");
                    float min = (float)_device.Get("RangeMin");

                    // Range checks come first, so out-of-range readings show High or Low rather
                    // than a number. The 1000 threshold is tested on the raw device value before
                    // unit conversion: 1234.5 prints with no decimals, 999.9 with one.
                    if (temp > max)
                        TemperatureLabel.Text = "High";
                    else if (temp < min)
                        TemperatureLabel.Text = "Low";
                    else if (temp >= 1000)
                        TemperatureLabel.Text = string.Format("{0:F0}", _units.Format(temp));
                    else
                        TemperatureLabel.Text = string.Format("{0:F1}", _units.Format(temp));
                }
                catch (ArgumentException)
                {
                    TemperatureLabel.Text = "????????";
                }
                catch (NullReferenceException)
                {
                    TemperatureLabel.Text = "------";
                }

                try
                {
                    float value = (float)_device.Get("SensorTemp");
                    SensorTempLabel.Text = string.Format("Sensor Temp: {0:F1}", _units.Format(value)) + _units.UnitString();
                }
                catch (ArgumentException)
                {
                    SensorTempLabel.Text = "Sensor Temp: ????????";
                }
                catch (NullReferenceException)
                {
                    SensorTempLabel.Text = "Sensor Temp: ------" + _units.UnitString();
                }

                // V_OTS2 is an optional offset; when it is missing c1 stays 0, so the label shows
                // V_OTS unchanged. Example: V_OTS 1.2500 and V_OTS2 0.0100 give "Voltage: 1.2400".
                c1 = 0;
                float V_OTS = 0;

                try
                {
                    c1 = (float)_device.Get("V_OTS2");
                }
                catch (ArgumentException)
                {
                }
                catch (NullReferenceException)
                {
                }

                try
                {
                    V_OTS = (float)_device.Get("V_OTS");
                    V_OTSLabel.Text = string.Format("Voltage: {0:F4}", (V_OTS - c1));
                }
                catch (ArgumentException)
                {
                    V_OTSLabel.Text = "Voltage: ????????";
                }
                catch (NullReferenceException)
                {
                    V_OTSLabel.Text = "Voltage: ------";
                }


                try
                {
                    // The boxed value is unboxed as uint. A missing parameter blanks the label
                    // instead of showing "????????".
                    V_ATSLabel.Text = string.Format("Fail Count: {0:D}", (uint)_device.Get("FailCount"));
                }
                catch (ArgumentException)
                {
                    V_ATSLabel.Text = "";
                }
                catch (NullReferenceException)
                {
                    V_ATSLabel.Text = "Fail Count: ------";
                }


                // CJTemp is preferred and DeltaT is the fallback when CJTemp is absent; if both
                // are absent the label is blank.
                try
                {
                    float value = (float)_device.Get("CJTemp");
                    PCBTempLabel.Text = string.Format("CJ Temp: {0:F1}", _units.Format(value)) + _units.UnitString();
                }
                catch (ArgumentException)
                {
                    try
                    {
                        float value = (float)_device.Get("DeltaT");
                        PCBTempLabel.Text = string.Format("DeltaT: {0:F1}", _units.Format(value)) + _units.UnitString();
                    }
                    catch (ArgumentException)
                    {
                        PCBTempLabel.Text = "";
                    }
                    catch (NullReferenceException)
                    {
                        PCBTempLabel.Text = "DeltaT: ------" + _units.UnitString();
                    }
                }
                catch(NullReferenceException)
                {
                    PCBTempLabel.Text = "CJ Temp: ------" + _units.UnitString();
                }

                // Both counters are read before either label is written, so if spike_count is
                // absent neither label changes and both are hidden.
                try
                {
                    uint matches = (uint)_device.Get("match_count");
                    uint spikes = (uint)_device.Get("spike_count");
                    match_count_label.Text = string.Format("Match count: {0:D}", matches);
                    spike_count_label.Text = string.Format("Spike count: {0:D}", spikes);
                }
                catch (ArgumentException)
                {
                    match_count_label.Visible = false;
                    spike_count_label.Visible = false;
                }

                // Any failure, including a missing parameter, shows the laser as off.
                try
                {
                    ushort value = (ushort)_device.Get("LaserOnOff");
                    if (value == 0)
                        LaserOnOffCheckbox.Checked = false;
                    else
                        LaserOnOffCheckbox.Checked = true;
                }
                catch
                {
                    LaserOnOffCheckbox.Checked = false;
                }
            }
            else
            {
                TemperatureLabel.Text = "------";

                V_OTSLabel.Text = "Voltage: ------";

                SensorTempLabel.Text = "Sensor Temp: ------" + _units.UnitString();

                V_ATSLabel.Text = "Fail Count: ------";

                PCBTempLabel.Text = "CJ Temp: ------" + _units.UnitString();
            }

            // Set on every call, valid data or not, so the suffix follows a units toggle straight
            // away.
            UnitsLabel.Text = _units.UnitString();
        }

        /// <summary>
        /// Control.Invoke runs the page-change delegate synchronously on this control's UI thread;
        /// the other navigation handlers work the same way.
        /// </summary>
        private void GraphButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Graph);
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Settings);
        }

        private void DetailedButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_TempDetailed);
        }

        private void LockButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Unlock);
        }


        /// <summary>
        /// Realigns the interval so ticks land near the .000 and .500 points of the wall clock.
        /// Examples: at .100 the interval is 400 (next tick at .500); at .800 it is 700 (next
        /// second's .500); at .400 it is 600 (next .000).
        /// </summary>
        private void FlashTimer_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now.Millisecond < 250)
            {
                int interval = 500 - DateTime.Now.Millisecond;
                FlashTimer.Interval = interval;
            }
            else if (DateTime.Now.Millisecond > 750)
            {
                int interval = 1500 - DateTime.Now.Millisecond;
                FlashTimer.Interval = interval;
            }
            else
            {
                int interval = 1000 - DateTime.Now.Millisecond;
                FlashTimer.Interval = interval;
            }

            // UpdateData reads this phase to blink the logging icon.
            _flash = !_flash;

            // With valid data everything returns to black, and COM is drawn black on black so it
            // is invisible.
            if (_device.DataValid())
            {
                COM.ForeColor = Color.Black;
                COM.BackColor = Color.Black;

                BackgroundWindow.ForeColor = Color.Black;
                TemperatureLabel.BackColor = Color.Black;
                UnitsLabel.BackColor = Color.Black;

                V_ATSLabel.BackColor = Color.Black;
                V_OTSLabel.BackColor = Color.Black;
                PCBTempLabel.BackColor = Color.Black;
                SensorTempLabel.BackColor = Color.Black;
            }
            else
            {
                // With invalid data the background and labels stay red, while COM swaps between
                // white-on-red and red-on-white each tick so it blinks.
                if (COM.ForeColor == Color.Red)
                {
                    COM.BackColor = Color.Red;
                    COM.ForeColor = Color.White;

                    BackgroundWindow.ForeColor = Color.Red;
                    TemperatureLabel.BackColor = Color.Red;
                    UnitsLabel.BackColor = Color.Red;
                    V_ATSLabel.BackColor = Color.Red;
                    V_OTSLabel.BackColor = Color.Red;
                    PCBTempLabel.BackColor = Color.Red;
                    SensorTempLabel.BackColor = Color.Red;
                }
                else
                {
                    COM.BackColor = Color.White;
                    COM.ForeColor = Color.Red;

                    BackgroundWindow.ForeColor = Color.Red;
                    TemperatureLabel.BackColor = Color.Red;
                    UnitsLabel.BackColor = Color.Red;
                    V_ATSLabel.BackColor = Color.Red;
                    V_OTSLabel.BackColor = Color.Red;
                    PCBTempLabel.BackColor = Color.Red;
                    SensorTempLabel.BackColor = Color.Red;
                }
            }

            // Both popups are refreshed on every tick, whether or not the data is valid.
            _stats.Update( _device.RequestList().Diagnostics );
            _voltagepopup.Update(_device);
        }

        /// <summary>
        /// UnitsLabel's Click is wired here too. During logging, a marker line and a new header are
        /// written so the rows that follow match the new units.
        /// </summary>
        private void TemperatureLabel_Click(object sender, EventArgs e)
        {
            _units.Toggle();

            if(_logger.IsLogging())
            {
                _logger.LogText(Environment.NewLine + "Units changed" + Environment.NewLine);
                _logger.Header();
            }
        }

        /// <summary>
        /// UpdateData disables this button while logging is only primed, so a click either stops an
        /// active log or starts a new one.
        /// </summary>
        private void LogButton_Click(object sender, EventArgs e)
        {
            if (_logger.IsLogging())
                _logger.FinishLogging();
            else
                _logger.StartLogging();
        }

        private void StatsButton_Click(object sender, EventArgs e)
        {
            _stats.Show();
        }

        private void CalibrateButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_CalibrationSequence);
        }

        /// <summary>
        /// Writes the inverse of Checked as it stands when the handler runs: 0 if it shows on, 1 if
        /// it shows off. Write failures are ignored; Checked is reread from the device on the next
        /// valid UpdateData.
        /// </summary>
        private void LaserOnOffCheckbox_Click(object sender, EventArgs e)
        {
            ushort output;

            if (LaserOnOffCheckbox.Checked)
                output = 0;
            else
                output = 1;

            try
            {
                _device.Command("WriteLaserOnOff", output);
            }
            catch
            {

            }
        }

        /// <summary>
        /// This popup is refreshed on every FlashTimer tick while it is shown.
        /// </summary>
        private void V_OTSLabel_Click(object sender, EventArgs e)
        {
            _voltagepopup.Show();
        }
    }
}
