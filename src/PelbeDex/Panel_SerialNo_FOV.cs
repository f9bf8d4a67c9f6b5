/*
 * A settings page that reads the sensor's lists of sensor types, output types, fixed temperature
 * ranges, fields of view and fibre lengths, shows them in combo boxes, and preselects the entries
 * that match the device's current values. The combos cascade: a new sensor type reloads ranges and
 * output types, and a new range reloads FOVs. Any list the device cannot supply is hidden with its
 * label, and hidden combos are skipped by validation and by the write steps. Apply checks the
 * inputs, then WriteToSensor runs one write per call, stepping through WriteIndex; timer1 polls
 * the device between steps and calls the next step once the write is no longer pending. After the
 * last step the page asks the host, through the change-page delegate, to finish.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /**
     * \brief Represents the Serial Number and FOV page
     */
    public class Panel_SerialNo_FOV : MiddleClass
    {
        /// <summary>
        /// Source of every read (Get) and every command (Command) on this page; the page is handed
        /// it and does not create it.
        /// </summary>
        protected RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// Called through Invoke with a PageListItem to ask the host to show another page.
        /// </summary>
        protected ChangePageDelegate _changepage;

        /// <summary>
        /// Lists returned by the device; combo item i is built from array entry i, so a combo's
        /// SelectedIndex indexes straight back into its array.
        /// </summary>
        protected RalsaRo.PelbemexSensorTypeName[] sensortypes;
        protected RalsaRo.PelbemexOutputType[] outputtypes;
        /// <summary>
        /// Replaced on each UpdateRanges; if the fetch throws, the assignment never happens and the
        /// previous array stays, while the cleared, hidden combo keeps the write steps from using
        /// it.
        /// </summary>
        protected RalsaRo.PelbemexFixedTemperatureRange[] sensorranges;
        protected RalsaRo.PelbemexFieldOfView[] sensorFOVs;
        protected RalsaRo.PelbemexFibreLength[] sensorfibrelengths;

        /// <summary>
        /// Step counter for WriteToSensor: Apply resets it to 0, values 0 to 6 each issue one
        /// write, and 7 or more ends the sequence.
        /// </summary>
        int WriteIndex;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private TextBox SerialNoText;
        private Label SerialNoLabel;
        private Label PageLabel1;
        private PictureBox PageLogo;
        private Label DateTimeLabel;
        private BorderWindow SerialNoWindow;
        private Label PageLabel2;
        private Label SensorTypeLabel;
        private ComboBox SensorTypeCombo;
        private ComboBox FOVCombo;
        private Label SensorFOVLabel;
        private Label FibreLengthLabel;
        private ComboBox FibreLengthCombo;
        private Timer timer1;
        private ComboBox RangeCombo;
        private Label RangeLabel;
        private Label PCBSerialNoLabel;
        private Label RevisionLabel;
        private ComboBox OutputTypeCombo;
        private Label OutputTypeLabel;
        private BitmapButton SkipButton;
        private System.ComponentModel.IContainer components;

        /**
         * \brief Gets the type of the page
         *
         * \param[in] id The ID
         * \returns True if the ID matches the name of the page
         */
        public override bool IsType(string id)
        {
            // Exact, case-sensitive match against this page's name; any other id, including null,
            // gives false.
            if (String.Compare(id, "Panel_SerialNo_FOV") == 0)
                return true;
            else
                return false;
        }

        /**
         * \brief This initializes the Serial Number and FOV page
         * \param[in] device The device to be used
         * \param[in] ChangePage The delegate to use to request a different page
         */
        public Panel_SerialNo_FOV(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            // Must run first, because every line below uses the designer-created controls.
            InitializeComponent();

            // Kept hidden until the host calls ShowSkipButton.
            SkipButton.Hide();
            _device = device;
            _changepage = ChangePage;

            // Empties any design-time items so the combos show only entries supplied by the
            // device.
            FOVCombo.Items.Clear();

            SensorTypeCombo.Items.Clear();
            RangeCombo.Items.Clear();
            OutputTypeCombo.Items.Clear();
            FibreLengthCombo.Items.Clear();

            // Load the sensor type names
            try
            {
                // Only ArgumentException is caught here, so other failures leave the constructor;
                // when it is caught, sensortypes stays null and the Apply guard later rejects the
                // write.
                sensortypes = (RalsaRo.PelbemexSensorTypeName[])_device.Command("GetSensorTypes", null);
                foreach (RalsaRo.PelbemexSensorTypeName i in sensortypes)
                    SensorTypeCombo.Items.Add(i.SensorTypeName);
            }
            catch (ArgumentException)
            {
                // Hide the sensor type combo box
              SensorTypeCombo.Visible = false;
                SensorTypeLabel.Visible = false;
            }

            // Select the current sensor type number
            try
            {
                // Get returns an object, so a value of another boxed type throws
                // InvalidCastException, and a null sensortypes throws at Length; both land in the
                // catch with nothing selected.
                int stype = (ushort)_device.Get("SenType");
                // Reset first so a device value missing from the list leaves no selection, e.g.
                // SenType 7 against type numbers 1, 2, 3 stays at -1.
                SensorTypeCombo.SelectedIndex = -1;
                for (int i = 0; i < sensortypes.Length; i++)
                {
                    if (sensortypes[i].SensorTypeNumber == stype)
                    {
                        // Setting the index raises SelectedIndexChanged, which already runs
                        // UpdateRanges and UpdateOutputTypes during the constructor.
                        SensorTypeCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            {
                SensorTypeCombo.SelectedIndex = -1;
            }

            // Called directly because the change handler runs only when a match was selected
            // above; when it did run, this reloads the same list.
            UpdateOutputTypes();

            // Load the fibre lengths
            try
            {
                // A catch-all here, unlike the sensor type load, so any failure just hides the
                // fibre length controls.
                sensorfibrelengths = (RalsaRo.PelbemexFibreLength[])_device.Command("GetFibreLengths", null);
                foreach (RalsaRo.PelbemexFibreLength i in sensorfibrelengths)
                    FibreLengthCombo.Items.Add(i.FibreLengthName);
                FibreLengthCombo.Visible = true;
                FibreLengthLabel.Visible = true;
            }
            catch
            {
                FibreLengthCombo.Visible = false;
                FibreLengthLabel.Visible = false;
            }

            // Select the current fibre lenght
            try
            {
                // Same matching pattern as the sensor type: the device number is looked up in the
                // list, and no match leaves the selection at -1.
                int fibrelength = (ushort)_device.Get("FibreLength");
                FibreLengthCombo.SelectedIndex = -1;
                for (int i = 0; i < sensorfibrelengths.Length; i++)
                {
                    if (sensorfibrelengths[i].FibreLengthNumber == fibrelength)
                    {
                        FibreLengthCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            {
                FibreLengthCombo.SelectedIndex = -1;
            }

            // Load the ranges
            UpdateRanges();

            // Load the sensor serial number
            try
            {
                // D6 pads to six digits, e.g. 42 shows as "000042"; a number with more digits is
                // shown in full.
                SerialNoText.Text = String.Format("{0:D6}", (uint)_device.Get("SerialNo"));
            }
            catch
            {
                // A failed read shows all zeros, which still parses as serial number 0 on Apply.
                SerialNoText.Text = "000000";
            }

            // Display the Firmware revision
            try
            {
                // Tried as ushort first; InvalidCastException retries as float with two decimals
                // (1.5 shows "1.50"), a null value shows question marks, ArgumentException hides
                // the label, and other exceptions leave the constructor.
                RevisionLabel.Text = String.Format("Firware Revision: {0:D}", (ushort)_device.Get("Revision"));
                RevisionLabel.Visible = true;
            }
            catch (NullReferenceException)
            {
                RevisionLabel.Text = String.Format("Firware Revision: ????");
            }
            catch (InvalidCastException)
            {
                // Second try for how revision number is stored.
                try
                {
                    RevisionLabel.Text = String.Format("Firware Revision: {0:F2}", (float)_device.Get("Revision"));
                    RevisionLabel.Visible = true;
                }
                catch
                {
                  RevisionLabel.Visible = false;
                }
            }
            catch (ArgumentException)
            {
                RevisionLabel.Visible = false;
            }

            // Display the PCB serial number
            try
            {
                // Any failure hides the PCB serial label instead of showing a placeholder.
                PCBSerialNoLabel.Text = String.Format("PCB Serial No.: {0:D}", (uint)_device.Get("PCB_SerialNo"));
                PCBSerialNoLabel.Visible = true;
            }
            catch
            {
              PCBSerialNoLabel.Visible = false;
            }

            // Switch the focus to textbox
            SerialNoText.Focus();
        }

        /** \brief This shows the skip button. The button is hidden by default in the constructor */
        public void ShowSkipButton()
        {
            // Lets the host show a button the constructor hides.
            SkipButton.Show();
        }

        /** \brief This hides the skip button */
        public void HideSkipButton()
        {
            SkipButton.Hide();
        }

        /** \brief This skips to the next page */
        private void SkipButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the host delegate on this control's UI thread and waits for it to
            // return.
            this.Invoke(this._changepage, PageListItem.P_SkipToNext);
        }

        /** \brief This updates the range combo and FOV combo based on the sensor type number */
        protected void UpdateRanges()
        {
            // Cleared before the fetch so a failure leaves an empty, hidden combo rather than
            // stale entries.
            RangeCombo.Items.Clear();

            // With no sensor type selected the index is -1 and the lookup throws before the
            // command; the catch then hides the range controls.
            try
            {
                // Load the sensor ranges
                sensorranges = (RalsaRo.PelbemexFixedTemperatureRange[])_device.Command("GetFixedTemperatureRanges", sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber);
                foreach (RalsaRo.PelbemexFixedTemperatureRange i in sensorranges)
                    RangeCombo.Items.Add(i.RangeName);
                // Shown again because an earlier call for another sensor type may have hidden
                // them.
                RangeLabel.Visible = true;
                RangeCombo.Visible = true;
            }
            catch (Exception)
            {
                // Hide the sensor range combo box
                RangeCombo.Visible = false;
                RangeLabel.Visible = false;
            }

            // Select the current sensor range number
            try
            {
                int srange = (ushort)_device.Get("SensorRange");
                RangeCombo.SelectedIndex = -1;
                for (int i = 0; i < sensorranges.Length; i++)
                {
                    if (sensorranges[i].RangeNumber == srange)
                    {
                        // Selecting raises RangeCombo_SelectedIndexChanged, so the FOVs reload
                        // here as well as in the final UpdateFOVs call.
                        RangeCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            {
                // Reached when the read or the cast fails, or when sensorranges is still null
                // after a failed fetch.
                RangeCombo.SelectedIndex = -1;
            }

            // Update the FOVs
            UpdateFOVs();
        }

        /** \brief This updates the FOVs based on the selected sensor type and range */
        protected void UpdateFOVs()
        {
            FOVCombo.Items.Clear();
            // FOVs depend on the range only while the range combo is visible; otherwise null is
            // passed in its place. A missing sensor type or range selection (index -1) throws and
            // hides the FOV controls.
            try
            {
                // Load the sensor FOVs
                if (RangeCombo.Visible)
                    sensorFOVs = (RalsaRo.PelbemexFieldOfView[])_device.Command("GetFOVs", sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber, sensorranges[RangeCombo.SelectedIndex].RangeNumber);
                else
                    sensorFOVs = (RalsaRo.PelbemexFieldOfView[])_device.Command("GetFOVs", sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber, null);

                foreach (RalsaRo.PelbemexFieldOfView i in sensorFOVs)
                    FOVCombo.Items.Add(i.FOVName);
                FOVCombo.Visible = true;
                SensorFOVLabel.Visible = true;
            }
            catch
            {
                // Hide the sensor FOV combo box
                FOVCombo.Visible = false;
                SensorFOVLabel.Visible = false;
            }

            // Select the current sensor FOV
            try
            {
                // The device's current FOV number is matched against the list, and the text prompt
                // stays visible when nothing matches.
                ushort fov = (ushort)_device.Get("SenFOV");
                FOVCombo.SelectedIndex = -1;
                FOVCombo.Text = "Select";
                for (int i = 0; i < sensorFOVs.Length; i++)
                {
                    if (sensorFOVs[i].FOVNumber == fov)
                    {
                        FOVCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            {
                // The prompt text is restored on failure too, so the combo never looks blank.
                FOVCombo.SelectedIndex = -1;
                FOVCombo.Text = "Select";
            }
        }

        /** \brief This updates the output types to be displayed in the drop-down based on the selected sensor type */
        protected void UpdateOutputTypes()
        {
            OutputTypeCombo.Items.Clear();
            // Output types depend on the selected sensor type; with none selected the index lookup
            // throws and the controls are hidden.
            try
            {
                // Load the sensor output types
                outputtypes = (RalsaRo.PelbemexOutputType[])_device.Command("GetOutputTypes", sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber);
                foreach (RalsaRo.PelbemexOutputType i in outputtypes)
                    OutputTypeCombo.Items.Add(i.OutputTypeName);
                OutputTypeCombo.Visible = true;
                OutputTypeLabel.Visible = true;
            }
            catch
            {
                OutputTypeCombo.Visible = false;
                OutputTypeLabel.Visible = false;
            }

            // Select the current sensor output type
            try
            {
                // Matched on OutputTypeID, unlike the other lists, which match on a number field.
                int stype = (ushort)_device.Get("OutputType");
                OutputTypeCombo.SelectedIndex = -1;
                for (int i = 0; i < outputtypes.Length; i++)
                {
                    if (outputtypes[i].OutputTypeID == stype)
                    {
                        OutputTypeCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            {
                OutputTypeCombo.SelectedIndex = -1;
            }
        }

        /** \brief This updates the data on the page */
        public override void UpdateData()
        {
            // Called by the host to refresh the clock; the text is the local time in the current
            // culture's default format.
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        /** \brief This exits the page */
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Leaves without writing anything to the device.
            this.Invoke(this._changepage, PageListItem.P_Previous);
        }

        /** \brief This applies the configuration */
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Reset before validation so every Apply starts from the first write step, even after
            // an earlier sequence stopped on an error.
            WriteIndex = 0;

            // The checks run in order, and the first one that fails shows its message and returns
            // before any write.
            if (!_device.DataValid())
            {
                MessageBox.Show("The sensor is not communicating", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // sensortypes is null when the sensor type fetch failed, and every write step needs
            // it, so this is checked even when that combo is hidden.
            if (sensortypes == null || sensortypes.Length < 1)
            {
                MessageBox.Show("Sensor malfunction!", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Hidden combos skip their check, and their write steps are then skipped too, except
            // the FOV, which falls back to the device's current value.
            if (SensorTypeCombo.Visible && SensorTypeCombo.SelectedIndex == -1)
            {
                MessageBox.Show("Select a sensor type", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (FOVCombo.Visible && FOVCombo.SelectedIndex == -1)
            {
                MessageBox.Show("Select a field of view", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (RangeCombo.Visible && RangeCombo.SelectedIndex == -1)
            {
                MessageBox.Show("Select a sensor range", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (FibreLengthCombo.Visible && FibreLengthCombo.SelectedIndex == -1)
            {
                MessageBox.Show("Select a fibre length", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (OutputTypeCombo.Visible && OutputTypeCombo.SelectedIndex == -1)
            {
                MessageBox.Show("Select an output type", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            uint serialno;
            // Rejects empty or non-numeric text and values above 4294967295; "000042" passes as
            // 42.
            if (!UInt32.TryParse(SerialNoText.Text, out serialno))
            {
                MessageBox.Show("Enter a valid serial number", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only the first step runs here; timer1 drives the rest.
            WriteToSensor();
         }

        /** \brief This writes to the sensor */
        void WriteToSensor()
        {
            // Each branch increments WriteIndex before its command, so the next call, made from
            // the timer tick, moves to the next step.
            if (WriteIndex == 0)
            {
                WriteIndex++;
                // Step 0 sends the sensor type number and FOV number narrowed to byte, the FOV
                // coming from the device's current SenFOV when the FOV combo is hidden, and the
                // serial number converted again from the text.
                _device.Command("WriteSerialNo_FOV", (byte)sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber, FOVCombo.Visible ? (byte)sensorFOVs[FOVCombo.SelectedIndex].FOVNumber : (byte)(ushort)_device.Get("SenFOV"), Convert.ToUInt32(SerialNoText.Text));
            }
            else if (WriteIndex == 1)
            {
                WriteIndex++;
                // Steps 1 to 4 write only while the range combo is visible; otherwise the step
                // sends nothing but still ends with the timer enabled, so it takes one tick to
                // pass.
                if (RangeCombo.Visible)
                    _device.Command("WriteFixedRange", (ushort)sensorranges[RangeCombo.SelectedIndex].RangeNumber);
            }
            else if (WriteIndex == 2)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    // Write the sensor range
                    try
                    {
                        // A range whose display text is exactly "Special" writes back the device's
                        // own RangeLow and RangeHigh; any other range writes the table limits, and
                        // any failure reading the device falls back to them.
                        if (String.Equals(RangeCombo.Items[RangeCombo.SelectedIndex].ToString(), "Special"))
                        {
                            // Special range
                            _device.Command("WriteTemperatureRange", (float)_device.Get("RangeLow"), ((float)_device.Get("RangeHigh")));
                        }
                        else
                        {
                            // Normal range
                            _device.Command("WriteTemperatureRange", sensorranges[RangeCombo.SelectedIndex].RangeLow, sensorranges[RangeCombo.SelectedIndex].RangeHigh);
                        }
                    }
                    catch
                    {
                        // Normal range
                        _device.Command("WriteTemperatureRange", sensorranges[RangeCombo.SelectedIndex].RangeLow, sensorranges[RangeCombo.SelectedIndex].RangeHigh);
                    }
                }
            }
            else if (WriteIndex == 3)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    // Write the thresholds for calculation
                    if (FibreLengthCombo.Visible)
                        _device.Command("WritekOkA", sensorranges[RangeCombo.SelectedIndex].K * sensorfibrelengths[FibreLengthCombo.SelectedIndex].kOMultiplier, sensorranges[RangeCombo.SelectedIndex].K);
                    else
                        _device.Command("WritekOkA", sensorranges[RangeCombo.SelectedIndex].K, sensorranges[RangeCombo.SelectedIndex].K);
                }
            }
            else if (WriteIndex == 4)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    // Write the sensor filter threshold
                    if (sensorranges[RangeCombo.SelectedIndex].Threshold != null)
                        _device.Command("WriteFilterThreshold", sensorranges[RangeCombo.SelectedIndex].Threshold);
                }
            }
            else if (WriteIndex == 5)
            {
                WriteIndex++;
                if (FibreLengthCombo.Visible)
                {
                    // Write the fibre length
                    _device.Command("WriteFibreLength", (ushort)sensorfibrelengths[FibreLengthCombo.SelectedIndex].FibreLengthNumber);
                }
            }
            else if (WriteIndex == 6)
            {
                WriteIndex++;
                if (OutputTypeCombo.Visible)
                {
                    // Write the output type
                    _device.Command("WriteOutputType", (ushort)outputtypes[OutputTypeCombo.SelectedIndex].OutputTypeID);
                }
            }
            else
            {
                // Every step is done: polling stops and the host is asked to finish; Apply stays
                // disabled because the page is being left.
                timer1.Enabled = false;
                this.Invoke(this._changepage, PageListItem.P_FinishPrevious);
                return;
            }

            // The timer stays on and Apply stays off between steps, so a second sequence cannot
            // start while one runs; the Enter shortcut also checks ApplyButton.Enabled. The
            // interval is not set, so the Timer default of 100 ms applies.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        /** \brief This tick occurs frequently waiting for the sensor to finish writing settings */
        private void timer1_Tick(object sender, EventArgs e)
        {
            // If an error has occured
            bool err = (bool)_device.Command("WriteError");
            // An error stops the sequence and enables Apply again; WriteIndex keeps its value
            // until the next Apply resets it.
            if (err)
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            // Still writing, so the same step waits for the next tick.
            bool pending = (bool)_device.Command("WritePending");
            if(pending)
                return;

            // Neither an error nor a pending write, so the next step runs.
            WriteToSensor();
        }

        /** \brief This is used for keyboard shortcuts for apply and exit */
        private void EnterExitKeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to the sensor type, FOV and fibre length combos and the serial text box. Enter
            // applies only while Apply is enabled, Escape (27) exits, and Handled stops the
            // control from also processing the key.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                if (ApplyButton.Enabled) ApplyButton_Click(sender, null);
            }
            else if (e.KeyChar == (char)27)
            {
                e.Handled = true;
                ExitButton_Click(sender, null);
            }
        }

        /** \brief Reload sensor ranges so that the choices are the same for the new sensor type */
        private void SensorTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ranges are reloaded first, and they cascade into the FOVs; output types follow.
            UpdateRanges();
            UpdateOutputTypes();
        }

        /** \brief Reload sensor FOVs so that the choices are the same for the new sensor range */
        private void RangeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FOV lists depend on the range, so each range change refetches them.
            UpdateFOVs();
        }

        /** \brief This cleans up the page and exits */
        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it also stops and releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /** \brief This initializes the components */
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SensorFOVLabel = new System.Windows.Forms.Label();
            this.FOVCombo = new System.Windows.Forms.ComboBox();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.SerialNoText = new System.Windows.Forms.TextBox();
            this.SerialNoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.SerialNoWindow = new PelbeDex.BorderWindow();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.SensorTypeLabel = new System.Windows.Forms.Label();
            this.SensorTypeCombo = new System.Windows.Forms.ComboBox();
            this.FibreLengthLabel = new System.Windows.Forms.Label();
            this.FibreLengthCombo = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.RangeCombo = new System.Windows.Forms.ComboBox();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.PCBSerialNoLabel = new System.Windows.Forms.Label();
            this.RevisionLabel = new System.Windows.Forms.Label();
            this.OutputTypeCombo = new System.Windows.Forms.ComboBox();
            this.OutputTypeLabel = new System.Windows.Forms.Label();
            this.SkipButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // SensorFOVLabel
            // 
            this.SensorFOVLabel.AutoSize = true;
            this.SensorFOVLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorFOVLabel.ForeColor = System.Drawing.Color.White;
            this.SensorFOVLabel.Location = new System.Drawing.Point(240, 237);
            this.SensorFOVLabel.Name = "SensorFOVLabel";
            this.SensorFOVLabel.Size = new System.Drawing.Size(90, 37);
            this.SensorFOVLabel.TabIndex = 52;
            this.SensorFOVLabel.Text = "FOV:";
            // 
            // FOVCombo
            // 
            this.FOVCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FOVCombo.FormattingEnabled = true;
            this.FOVCombo.Location = new System.Drawing.Point(336, 234);
            this.FOVCombo.Name = "FOVCombo";
            this.FOVCombo.Size = new System.Drawing.Size(240, 45);
            this.FOVCombo.TabIndex = 2;
            this.FOVCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 6;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // SerialNoText
            // 
            this.SerialNoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SerialNoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNoText.Location = new System.Drawing.Point(420, 346);
            this.SerialNoText.Name = "SerialNoText";
            this.SerialNoText.Size = new System.Drawing.Size(150, 37);
            this.SerialNoText.TabIndex = 4;
            this.SerialNoText.Text = "000000";
            this.SerialNoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SerialNoText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // SerialNoLabel
            // 
            this.SerialNoLabel.AutoSize = true;
            this.SerialNoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.SerialNoLabel.Location = new System.Drawing.Point(85, 336);
            this.SerialNoLabel.Name = "SerialNoLabel";
            this.SerialNoLabel.Size = new System.Drawing.Size(245, 37);
            this.SerialNoLabel.TabIndex = 46;
            this.SerialNoLabel.Text = "Serial Number:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(138, 24);
            this.PageLabel1.TabIndex = 45;
            this.PageLabel1.Text = "Serial number";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_list;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 44;
            this.PageLogo.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 43;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SerialNoWindow
            // 
            this.SerialNoWindow.BackColor = System.Drawing.Color.Transparent;
            this.SerialNoWindow.ForeColor = System.Drawing.Color.White;
            this.SerialNoWindow.Location = new System.Drawing.Point(336, 336);
            this.SerialNoWindow.Name = "SerialNoWindow";
            this.SerialNoWindow.Radius = ((uint)(10u));
            this.SerialNoWindow.Size = new System.Drawing.Size(240, 50);
            this.SerialNoWindow.TabIndex = 50;
            this.SerialNoWindow.TopLeft = true;
            this.SerialNoWindow.TopRight = false;
            this.SerialNoWindow.BottomLeft = false;
            this.SerialNoWindow.BottomRight = true;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(92, 24);
            this.PageLabel2.TabIndex = 53;
            this.PageLabel2.Text = "and FOV";
            // 
            // SensorTypeLabel
            // 
            this.SensorTypeLabel.AutoSize = true;
            this.SensorTypeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTypeLabel.ForeColor = System.Drawing.Color.White;
            this.SensorTypeLabel.Location = new System.Drawing.Point(114, 84);
            this.SensorTypeLabel.Name = "SensorTypeLabel";
            this.SensorTypeLabel.Size = new System.Drawing.Size(216, 37);
            this.SensorTypeLabel.TabIndex = 54;
            this.SensorTypeLabel.Text = "Sensor Type:";
            // 
            // SensorTypeCombo
            // 
            this.SensorTypeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTypeCombo.FormattingEnabled = true;
            this.SensorTypeCombo.Location = new System.Drawing.Point(336, 81);
            this.SensorTypeCombo.Name = "SensorTypeCombo";
            this.SensorTypeCombo.Size = new System.Drawing.Size(240, 45);
            this.SensorTypeCombo.TabIndex = 0;
            this.SensorTypeCombo.SelectedIndexChanged += new System.EventHandler(this.SensorTypeCombo_SelectedIndexChanged);
            this.SensorTypeCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // FibreLengthLabel
            // 
            this.FibreLengthLabel.AutoSize = true;
            this.FibreLengthLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FibreLengthLabel.ForeColor = System.Drawing.Color.White;
            this.FibreLengthLabel.Location = new System.Drawing.Point(108, 288);
            this.FibreLengthLabel.Name = "FibreLengthLabel";
            this.FibreLengthLabel.Size = new System.Drawing.Size(222, 37);
            this.FibreLengthLabel.TabIndex = 56;
            this.FibreLengthLabel.Text = "Fibre Length:";
            // 
            // FibreLengthCombo
            // 
            this.FibreLengthCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FibreLengthCombo.FormattingEnabled = true;
            this.FibreLengthCombo.Location = new System.Drawing.Point(336, 285);
            this.FibreLengthCombo.Name = "FibreLengthCombo";
            this.FibreLengthCombo.Size = new System.Drawing.Size(240, 45);
            this.FibreLengthCombo.TabIndex = 3;
            this.FibreLengthCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // RangeCombo
            // 
            this.RangeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeCombo.FormattingEnabled = true;
            this.RangeCombo.Location = new System.Drawing.Point(336, 132);
            this.RangeCombo.Name = "RangeCombo";
            this.RangeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RangeCombo.Size = new System.Drawing.Size(240, 45);
            this.RangeCombo.TabIndex = 1;
            this.RangeCombo.SelectedIndexChanged += new System.EventHandler(this.RangeCombo_SelectedIndexChanged);
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeLabel.ForeColor = System.Drawing.Color.White;
            this.RangeLabel.Location = new System.Drawing.Point(207, 135);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.Size = new System.Drawing.Size(123, 37);
            this.RangeLabel.TabIndex = 58;
            this.RangeLabel.Text = "Range:";
            // 
            // PCBSerialNoLabel
            // 
            this.PCBSerialNoLabel.AutoSize = true;
            this.PCBSerialNoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCBSerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.PCBSerialNoLabel.Location = new System.Drawing.Point(6, 433);
            this.PCBSerialNoLabel.Name = "PCBSerialNoLabel";
            this.PCBSerialNoLabel.Size = new System.Drawing.Size(14, 20);
            this.PCBSerialNoLabel.TabIndex = 59;
            this.PCBSerialNoLabel.Text = "-";
            // 
            // RevisionLabel
            // 
            this.RevisionLabel.AutoSize = true;
            this.RevisionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RevisionLabel.ForeColor = System.Drawing.Color.White;
            this.RevisionLabel.Location = new System.Drawing.Point(6, 453);
            this.RevisionLabel.Name = "RevisionLabel";
            this.RevisionLabel.Size = new System.Drawing.Size(14, 20);
            this.RevisionLabel.TabIndex = 60;
            this.RevisionLabel.Text = "-";
            // 
            // OutputTypeCombo
            // 
            this.OutputTypeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputTypeCombo.FormattingEnabled = true;
            this.OutputTypeCombo.Location = new System.Drawing.Point(336, 183);
            this.OutputTypeCombo.Name = "OutputTypeCombo";
            this.OutputTypeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.OutputTypeCombo.Size = new System.Drawing.Size(240, 45);
            this.OutputTypeCombo.TabIndex = 61;
            // 
            // OutputTypeLabel
            // 
            this.OutputTypeLabel.AutoSize = true;
            this.OutputTypeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OutputTypeLabel.ForeColor = System.Drawing.Color.White;
            this.OutputTypeLabel.Location = new System.Drawing.Point(119, 186);
            this.OutputTypeLabel.Name = "OutputTypeLabel";
            this.OutputTypeLabel.Size = new System.Drawing.Size(211, 37);
            this.OutputTypeLabel.TabIndex = 62;
            this.OutputTypeLabel.Text = "Output Type:";
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(372, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 63;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // Panel_SerialNo_FOV
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.OutputTypeCombo);
            this.Controls.Add(this.OutputTypeLabel);
            this.Controls.Add(this.RevisionLabel);
            this.Controls.Add(this.PCBSerialNoLabel);
            this.Controls.Add(this.RangeCombo);
            this.Controls.Add(this.RangeLabel);
            this.Controls.Add(this.FibreLengthCombo);
            this.Controls.Add(this.FibreLengthLabel);
            this.Controls.Add(this.SensorTypeCombo);
            this.Controls.Add(this.SensorTypeLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.SensorFOVLabel);
            this.Controls.Add(this.FOVCombo);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SerialNoText);
            this.Controls.Add(this.SerialNoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.SerialNoWindow);
            this.Name = "Panel_SerialNo_FOV";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
