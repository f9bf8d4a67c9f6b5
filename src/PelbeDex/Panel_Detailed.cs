/*
 * Shows seven temperature readings from a Modbus device and surrounds them with navigation,
 * logging, units and laser controls. The constructor stores the shared device, page-change
 * delegate, lock, units and logger objects, sets the lock and settings state, and lays out the
 * bottom button row. It then calls UpdateData, which refreshes the logging icons, the log button,
 * the clock, every reading and the unit labels. FlashTimer_Tick flips _flash, which UpdateData
 * reads to blink the logging icon, and it paints the panel red while the device data is invalid.
 * The click handlers either route to another page through _changepage or act on the shared units,
 * logger or device.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RalsaRo;

namespace PelbeDex
{
    public partial class Panel_Detailed : MiddleClass
    {
        #region Methods

        /// <summary>
        /// The comparison is culture-sensitive and case-sensitive, and only an exact
        /// "Panel_Detailed" returns true. Any other id, including null, returns false.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_Detailed") == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        public Panel_Detailed(GenericModbusDevice device, ChangePageDelegate ChangePage, LockControl lockControl, Units units, DataLogging Logger)
        {
            // This must run first, because every control used below is created inside
            // InitializeComponent.
            InitializeComponent();
            _device = device;
            _units = units;
            _lockControl = lockControl;
            _changepage = ChangePage;
            _logger = Logger;
            _flash = true;

            // Indices 0/1 are the "b152-lock" images and 2/3 the "b152-unlock" images, following
            // the key order set in the designer. When unlocked the button shows the lock pair and
            // Settings is enabled. When locked it shows the unlock pair and Settings is disabled.
            if (_lockControl.Unlocked())
            {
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

            // Reading "LaserOnOff" acts only as a probe. If the device throws, the catch branch
            // hides the laser button and lays out one button fewer. With the laser button, the six
            // buttons sit at x = 22, 126, 230, 334, 438 and 542, which leaves 22 px at both edges
            // of the 640 px panel. Without it, the five buttons sit at x = 74 through 490, which
            // leaves 74 px at each edge.
            try
            {  //Laser On/Off
                _device.Get("LaserOnOff"); 
                int counter = 0;
                LockButton.Location = new Point(22 + 104 * counter++, 382);
                LogButton.Location = new Point(22 + 104 * counter++, 382);
                GraphButton.Location = new Point(22 + 104 * counter++, 382);
                SettingsButton.Location = new Point(22 + 104 * counter++, 382);
                LaserOnOffCheckbox.Location = new Point(22 + 104 * counter++, 382);
                LaserOnOffCheckbox.Visible = true;
                ExitButton.Location = new Point(22 + 104 * counter++, 382);
            }
            catch
            {
                int counter = 0;
                LockButton.Location = new Point(74 + 104 * counter++, 382);
                LogButton.Location = new Point(74 + 104 * counter++, 382);
                GraphButton.Location = new Point(74 + 104 * counter++, 382);
                SettingsButton.Location = new Point(74 + 104 * counter++, 382);
                LaserOnOffCheckbox.Visible = false;
                ExitButton.Location = new Point(74 + 104 * counter++, 382);
            }
            // This fills the readings immediately, instead of leaving the designer's "------"
            // placeholders until the next refresh.
            UpdateData();
        }
        /// <summary>
        /// LoggingIcon shows only while logging and while _flash is true. When _flash is false
        /// during logging, control falls to the _daPrimed test, so repeated calls make the icon
        /// blink at the FlashTimer rate.
        /// </summary>
        public override void UpdateData()
        {
            if (_logger.IsLogging() && (_flash))
            {
                LoggingIcon.Show();
                ScheduledLoggingIcon.Hide();
            }
            else if (_logger._daPrimed)
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Show();
            }
            else
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Hide();
            }
            // Images 3–5 are the stop set and 0–2 the go set. Image 6 is the scheduled image, used
            // for all three states while logging is primed but not running. In that primed state
            // the button is disabled.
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

            // DateTime.Now.ToString() formats with the current culture.
            DateTimeLabel.Text = DateTime.Now.ToString();
            try
            {
                // Each reading is compared against RangeMin/RangeMax in raw device values;
                // _units.Format is applied only to the displayed number. Example: RangeMin 0,
                // RangeMax 500, FilteredTemp 512.3 shows "High", and 250 shows the converted value
                // with one decimal.
                if (_device.DataValid())
                {
                    float RM = (float)_device.Get("RangeMin");
                    float RX = (float)_device.Get("RangeMax");
                    float FT = (float)_device.Get("FilteredTemp");
                    float Temp = (float)_device.Get("Temperature");
                    float Avg = (float)_device.Get("AverageTemp");
                    float Max = (float)_device.Get("MaxTemp");
                    float Min = (float)_device.Get("MinTemp");

                    if ((FT > RX))
                    {
                        FilteredTempText.Text = "High";
                    }
                    else if ((FT < RM))
                    {
                        FilteredTempText.Text = "Low";
                    }
                    else
                    {
                        FilteredTempText.Text = String.Format("{0:F1}", _units.Format(FT));
                    }

                    if ((Temp > RX))
                    {
                        UnfilteredTempText.Text = "High";
                    }
                    else if ((Temp < RM))
                    {
                        UnfilteredTempText.Text = "Low";
                    }
                    else
                    {
                        UnfilteredTempText.Text = String.Format("{0:F1}", _units.Format(Temp));
                    }

                    if ((Avg > RX))
                    {
                        AverageTempText.Text = "High";
                    }
                    else if ((Avg < RM))
                    {
                        AverageTempText.Text = "Low";
                    }
                    else
                    {
                        AverageTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("AverageTemp")));
                    }

                    if ((Max > RX))
                    {
                        MaximumTempText.Text = "High";
                    }
                    else if ((Max < RM))
                    {
                        MaximumTempText.Text = "Low";
                    }
                    else
                    {
                        MaximumTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("MaxTemp")));
                    }

                    if ((Min > RX))
                    {
                        MinimumTempText.Text = "High";
                    }
                    else if ((Min < RM))
                    {
                        MinimumTempText.Text = "Low";
                    }
                    else
                    {
                        MinimumTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("MinTemp")));
                    }

                    // Sensor and reflected temperatures are shown without any range check.
                    SensorTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("SensorTemp")));
                    ReflectedTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("ReflectedTemp")));
                    // Any nonzero value checks the box. Unboxing to UInt16 throws unless the boxed
                    // value is exactly a ushort. That exception, or a device without this
                    // register, lands in the catch and leaves the box unchecked.
                    try//Laser On/Off
                    {
                        if ((UInt16)_device.Get("LaserOnOff") == 0)
                        {
                            LaserOnOffCheckbox.Checked = false;
                        }
                        else
                        {
                            LaserOnOffCheckbox.Checked = true;
                        }
                    }
                    catch
                    {
                        LaserOnOffCheckbox.Checked = false;
                    }
                }
                else
                {
                    // These are the same placeholder dashes the designer sets, so an invalid read
                    // looks the same as startup.
                    FilteredTempText.Text = "------";
                    UnfilteredTempText.Text = "------";
                    AverageTempText.Text = "------";
                    MaximumTempText.Text = "------";
                    MinimumTempText.Text = "------";
                    SensorTempText.Text = "------";
                    ReflectedTempText.Text = "------";
                }

            }
            catch (ArgumentException)
            {
                // Only ArgumentException and NullReferenceException from the device lookups reset
                // the display here. Other exception types are not caught in this method.
                FilteredTempText.Text = "------";
                UnfilteredTempText.Text = "------";
                AverageTempText.Text = "------";
                MaximumTempText.Text = "------";
                MinimumTempText.Text = "------";
                SensorTempText.Text = "------";
                ReflectedTempText.Text = "------";
            }
            catch (NullReferenceException)
            {
                FilteredTempText.Text = "------";
                UnfilteredTempText.Text = "------";
                AverageTempText.Text = "------";
                MaximumTempText.Text = "------";
                MinimumTempText.Text = "------";
                SensorTempText.Text = "------";
                ReflectedTempText.Text = "------";
            }

            // The unit labels are refreshed on every call, so a toggle from UnitsToggle_Click
            // appears on the next UpdateData.
            UnitsLabel1.Text = _units.UnitString();
            UnitsLabel2.Text = _units.UnitString();
            UnitsLabel3.Text = _units.UnitString();
            UnitsLabel4.Text = _units.UnitString();
            UnitsLabel5.Text = _units.UnitString();
            UnitsLabel6.Text = _units.UnitString();
            UnitsLabel7.Text = _units.UnitString();

        }
        private void GraphButton_Click(object sender, EventArgs e)
        {
            // Control.Invoke runs the page-change delegate synchronously on this control's UI
            // thread and passes the target page. The other navigation handlers below follow the
            // same pattern.
            this.Invoke(_changepage, PageListItem.P_Graph);
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Settings);
        }

        private void LockButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Unlock);
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Previous);
        }

        private void FlashTimer_Tick(object sender, EventArgs e)
        {
            
            // The interval is re-aimed at the next whole or half second that is at least 250 ms
            // away, so it stays between 250 and 750 ms. Example: at .100 the interval is 400,
            // firing near .500. At .600 it is 400, firing near .000. At .800 it is 700, firing
            // near the next .500.
            if (DateTime.Now.Millisecond < 250)
            {
                Int32 TimeToNextHalfSecond = 500 - DateTime.Now.Millisecond;
                FlashTimer.Interval = TimeToNextHalfSecond;
            }
            else if (DateTime.Now.Millisecond > 750)
            {
                Int32 TimeToNextHalfSecond = 1500 - DateTime.Now.Millisecond;
                FlashTimer.Interval = TimeToNextHalfSecond;
            }
            else
            {
                Int32 TimeToNextHalfSecond = 1000 - DateTime.Now.Millisecond;
                FlashTimer.Interval = TimeToNextHalfSecond;
            }
            
            // UpdateData reads this toggled value to blink the logging icon.
            _flash = !_flash;

            // With valid data, COM is drawn black on black and so is invisible, and the reading
            // area goes back to a black background.
            if (_device.DataValid())
            {
                COM.ForeColor = Color.Black;
                COM.BackColor = Color.Black;
                FilteredTempWindow.BackColor = Color.Black;
                BackgroundWindow.ForeColor = Color.Black;

                FilteredTempLabel.BackColor = Color.Black;
                UnfilteredTempLabel.BackColor = Color.Black;
                AverageTempLabel.BackColor = Color.Black;
                MaximumTempLabel.BackColor = Color.Black;
                MinimumTempLabel.BackColor = Color.Black;
                SensorTemplabel.BackColor = Color.Black;
                ReflectedTempLabel.BackColor = Color.Black;
                UnitsLabel2.BackColor = Color.Black;
                UnitsLabel3.BackColor = Color.Black;
                UnitsLabel4.BackColor = Color.Black;
                UnitsLabel5.BackColor = Color.Black;
                UnitsLabel6.BackColor = Color.Black;
                UnitsLabel7.BackColor = Color.Black;
                UnfilteredTempText.BackColor = Color.Black;
                AverageTempText.BackColor = Color.Black;
                MaximumTempText.BackColor = Color.Black;
                MinimumTempText.BackColor = Color.Black;
                SensorTempText.BackColor = Color.Black;
                ReflectedTempText.BackColor = Color.Black;
            }
            else
            {
                // Testing COM's current ForeColor makes COM alternate between white-on-red and
                // red-on-white on each tick. Everything else stays red. FilteredTempText and
                // UnitsLabel1 are never recoloured, so they keep their white background.
                if (COM.ForeColor == Color.Red)
                {
                    COM.BackColor = Color.Red;
                    COM.ForeColor = Color.White;
                    FilteredTempWindow.BackColor = Color.Red;
                    BackgroundWindow.ForeColor = Color.Red;

                    FilteredTempLabel.BackColor = Color.Red;
                    UnfilteredTempLabel.BackColor = Color.Red;
                    AverageTempLabel.BackColor = Color.Red;
                    MaximumTempLabel.BackColor = Color.Red;
                    MinimumTempLabel.BackColor = Color.Red;
                    SensorTemplabel.BackColor = Color.Red;
                    ReflectedTempLabel.BackColor = Color.Red;
                    UnitsLabel2.BackColor = Color.Red;
                    UnitsLabel3.BackColor = Color.Red;
                    UnitsLabel4.BackColor = Color.Red;
                    UnitsLabel5.BackColor = Color.Red;
                    UnitsLabel6.BackColor = Color.Red;
                    UnitsLabel7.BackColor = Color.Red;
                    UnfilteredTempText.BackColor = Color.Red;
                    AverageTempText.BackColor = Color.Red;
                    MaximumTempText.BackColor = Color.Red;
                    MinimumTempText.BackColor = Color.Red;
                    SensorTempText.BackColor = Color.Red;
                    ReflectedTempText.BackColor = Color.Red;
                }
                else
                {
                    COM.BackColor = Color.White;
                    COM.ForeColor = Color.Red;
                    FilteredTempWindow.BackColor = Color.Red;
                    BackgroundWindow.ForeColor = Color.Red;

                    FilteredTempLabel.BackColor = Color.Red;
                    UnfilteredTempLabel.BackColor = Color.Red;
                    AverageTempLabel.BackColor = Color.Red;
                    MaximumTempLabel.BackColor = Color.Red;
                    MinimumTempLabel.BackColor = Color.Red;
                    SensorTemplabel.BackColor = Color.Red;
                    ReflectedTempLabel.BackColor = Color.Red;
                    UnitsLabel2.BackColor = Color.Red;
                    UnitsLabel3.BackColor = Color.Red;
                    UnitsLabel4.BackColor = Color.Red;
                    UnitsLabel5.BackColor = Color.Red;
                    UnitsLabel6.BackColor = Color.Red;
                    UnitsLabel7.BackColor = Color.Red;
                    UnfilteredTempText.BackColor = Color.Red;
                    AverageTempText.BackColor = Color.Red;
                    MaximumTempText.BackColor = Color.Red;
                    MinimumTempText.BackColor = Color.Red;
                    SensorTempText.BackColor = Color.Red;
                    ReflectedTempText.BackColor = Color.Red;
                }
            }


        }

        private void UnitsToggle_Click(object sender, EventArgs e)
        {
            // The designer wires every unit label and every reading label to this handler. The
            // change is made on the shared Units object and appears at the next UpdateData.
            _units.Toggle();
        }

        private void LogButton_Click(object sender, EventArgs e)
        {
            // The same button toggles logging. UpdateData swaps its images to match whether the
            // logger is running.
            if (_logger.IsLogging())
            {
                _logger.FinishLogging();
            }
            else
            {
                _logger.StartLogging();
            }           

        }

        private void LaserOnOffCheckbox_Click(object sender, EventArgs e)
        {
            ushort LaserOnOff;
            // The value written is the inverse of Checked as read here: checked writes 0 and
            // unchecked writes 1. The box itself is later set from the device's LaserOnOff value
            // in UpdateData.
            if (LaserOnOffCheckbox.Checked == true)
            {
                LaserOnOff = 0;
            }
            else
            {
                LaserOnOff = 1;
            }
            // If the command throws, the exception is swallowed and nothing changes on screen.
            try//Laser On/Off
            {
                _device.Command("WriteLaserOnOff", LaserOnOff);
            }
            catch
            {
                //command not supported, do nothing
            }
        }

    }
}
