/*
 * A Windows Forms page that shows a device's Gain, Offset, kO and kA values, lets the user edit
 * and write them, and runs a two-point temperature calibration. RefreshValues fills the four text
 * boxes from _device.Get. ApplyButton_Click validates the boxes, sends WriteCalibration and queues
 * the kO/kA write for timer1. CalibrateButton_Click collects two temperatures, keeps them in
 * CalTemps.dat, samples sensor voltages at a low and a high source and sends Calibrate.
 * timer1_Tick polls the device's write state, sends any queued WritekOkA, then re-reads the values
 * and asks the host through _changepage to leave the page.
 */
using System;
using System.Windows.Forms;
using RalsaRo;
using System.IO;

namespace PelbeDex
{
    public class Panel_CalibrationParams : MiddleClass
    {
        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;

        /// <summary>
        /// Parsed by ApplyButton_Click and kept as fields because timer1_Tick sends them later with
        /// WritekOkA, after the WriteCalibration write has finished.
        /// </summary>
        private float kA;
        private float kO;
        /// <summary>
        /// Set once ApplyButton_Click has started WriteCalibration, so that the first tick with no
        /// write pending sends kO and kA instead of finishing.
        /// </summary>
        private bool kO_Write_Waiting;

        /// <summary>
        /// One dialog is reused for both temperature prompts, so Setup must be called again before
        /// each ShowDialog.
        /// </summary>
        protected Dialog_EnterValue _entervalue;
        /// <summary>
        /// Set true only when Calibrate returns a status that none of the error branches match.
        /// </summary>
        private bool _SaveRecord;

        private System.ComponentModel.IContainer components;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private TextBox OffsetText;
        private TextBox GainText;
        private Label OffsetLabel;
        private Label GainLabel;
        private Label PageLabel1;
        private PictureBox PageLogo;
        private Label DateTimeLabel;
        private Label kALabel;
        private Label kOLabel;
        private TextBox kAText;
        private TextBox kOText;
        private BorderWindow ParamsWindow;
        private BitmapButton CalibrateButton;
        /// <summary>
        /// Polls the device's write state. ApplyButton_Click and a good calibration enable it, and
        /// timer1_Tick disables it when it finishes or a write fails. The designer sets no
        /// Interval, so the Timer default of 100 ms applies.
        /// </summary>
        private Timer timer1;
        private BitmapButton SkipButton;

        /// <summary>
        /// Uses a case-sensitive comparison, so only the exact string "Panel_CalibrationParams"
        /// returns true.
        /// </summary>
        public override bool IsType(string id)
        {
            if (String.Compare(id, "Panel_CalibrationParams") == 0)
                return (true);

            return (false);
        }

        public Panel_CalibrationParams(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            // Must run first: the controls must exist before SkipButton is hidden and before
            // RefreshValues writes into the text boxes.
            InitializeComponent();
            // The skip button stays hidden until the host calls ShowSkipButton.
            SkipButton.Hide();
            _device = device;
            _changepage = ChangePage;
            _entervalue = new Dialog_EnterValue();

            _SaveRecord = false;
 
            // Reads the device at once, replacing the designer's "9999" placeholder text.
            RefreshValues();
        }

        public void ShowSkipButton()
        {
            SkipButton.Show();
        }

        public void HideSkipButton()
        {
            SkipButton.Hide();
        }

        private void SkipButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the page-change delegate on this control's UI thread.
            Invoke(_changepage, PageListItem.P_SkipToNext);
        }

        /// <summary>
        /// Reads each value in its own try block, so one failed read does not stop the others. An
        /// ArgumentException from Get shows "?????" and a NullReferenceException shows "-----".
        /// Gain and Offset are shown with 4 decimals and kO and kA with 6; for example, 0.5 becomes
        /// "0.5000" or "0.500000".
        /// </summary>
        protected void RefreshValues()
        {
            try
            {
                GainText.Text = String.Format(@"{0:F4}", (float)_device.Get("Gain"));
            }
            catch (ArgumentException)
            {
                GainText.Text = @"?????";
            }
            catch (NullReferenceException)
            {
                GainText.Text = @"-----";
            }

            try
            {
                OffsetText.Text = String.Format(@"{0:F4}", (float)_device.Get("Offset"));
            }
            catch (ArgumentException)
            {
                OffsetText.Text = @"?????";
            }
            catch (NullReferenceException)
            {
                OffsetText.Text = @"-----";
            }

            try
            {
                kOText.Text = String.Format(@"{0:F6}", (float)_device.Get("kO"));
            }
            catch (ArgumentException)
            {
                kOText.Text = @"?????";
            }
            catch (NullReferenceException)
            {
                kOText.Text = @"-----";
            }

            try
            {
                kAText.Text = String.Format(@"{0:F6}", (float)_device.Get("kA"));
            }
            catch (ArgumentException)
            {
                // Copies whatever the kO box already holds, a value or a marker, so this block
                // must stay after the kO block.
                kAText.Text = kOText.Text;
            }
            catch (NullReferenceException)
            {
                kAText.Text = @"-----";
            }
        }

        /// <summary>
        /// Only the clock is refreshed here; device values are re-read only by RefreshValues.
        /// </summary>
        public override void UpdateData()
        {
            // update date & time
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Invoke(_changepage, PageListItem.P_Previous);
        }

        /// <summary>
        /// All four boxes are parsed before any range check, and a FormatException shows the
        /// offending text and returns before anything is written. kA and kO are stored into fields
        /// as they parse, so a failure on kO still leaves the new kA in its field.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            float Gain;
            float Offset;

            // Check inputs
            try
            {
                Gain = Convert.ToSingle(GainText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + GainText.Text + "' is not a valid input", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                Offset = Convert.ToSingle(OffsetText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + OffsetText.Text + "' is not a valid input", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                kA = Convert.ToSingle(kAText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + kAText.Text + "' is not a valid input", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                kO = Convert.ToSingle(kOText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + kOText.Text + "' is not a valid input", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Bounds are inclusive: a Gain of 2.0 passes and 2.01 is rejected, and an Offset of
            // -1.0 passes. kA and kO have no range check.
            if ((Gain < 0.5) || (Gain > 2.0))
            {
                MessageBox.Show("Enter a Gain value between 0.5 and 2.0", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if ((Offset < -1.0) || (Offset > 1.0))
            {
                MessageBox.Show("Enter an Offset value between -1.0 and +1.0", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // Only Gain and Offset go out here. kO and kA follow from timer1_Tick once the device
            // no longer reports a pending write. Apply is disabled until the tick sequence ends or
            // a write error re-enables it.
            _device.Command("WriteCalibration", Gain, Offset);
            kO_Write_Waiting = true;
            timer1.Enabled = true;

            ApplyButton.Enabled = false;
        }

        /// <summary>
        /// Runs the calibration sequence: read kV2, load the previous temperatures, prompt for low
        /// and high temperatures, save them, measure at the low source, then at the high source,
        /// and send Calibrate. A Cancel at any prompt returns without sending anything to the
        /// device.
        /// </summary>
        public void CalibrateButton_Click(object sender, EventArgs e)
        {
            float? tempLo = null;
            float? tempHi = null;

            // Read the D factor used when the current device calibration was made
            float kV2_used = 1.0f;
            // The bare catch keeps kV2_used at 1.0 if the read fails for any reason.
            try
            {
                kV2_used = (float)_device.Get("kV2");
            }
            catch { }

            // Read the temperatures of the prior calibration
            string filename = Application.StartupPath + "\\CalTemps.dat";
            // The file holds two 4-byte floats in BitConverter's machine byte order, low at offset
            // 0 and high at offset 4, as written further down. It is expected to contain at least
            // 8 bytes.
            if (File.Exists(filename))
            {
                byte[] stored = File.ReadAllBytes(filename);
                tempLo = BitConverter.ToSingle(stored, 0);
                tempHi = BitConverter.ToSingle(stored, 4);
            }

            // These defaults apply only when the file is missing, since both values are set
            // together when it exists.
            if (!tempLo.HasValue)
                tempLo = 0.0f;

            if (!tempHi.HasValue)
                tempHi = 300.4f;

            // Low prompt: -10.0 to 500.0 °C with one decimal, starting from the saved or default
            // low value.
            _entervalue.Setup(
                PageLogo.Image,
                String.Format(@"Low Temperature"),
                String.Format(@"Calibration"),
                String.Format(@"Enter low temperature:"),
                String.Format(@"°C"),
                @"{0:F1}",
                -10.0f,
                500.0f,
                tempLo.Value,
                _device);

            if (_entervalue.ShowDialog(this) == DialogResult.OK)
            {
                tempLo = _entervalue.GetReturn();

                // High prompt: -10.0 to 2000.0 °C. The low and high entries are not checked
                // against each other.
                _entervalue.Setup(
                    PageLogo.Image,
                    String.Format(@"High Temperature"),
                    String.Format(@"Calibration"),
                    String.Format(@"Enter high temperature:"),
                    String.Format(@"°C"),
                    @"{0:F1}",
                    -10.0f,
                    2000.0f,
                    tempHi.Value,
                    _device);

                if (_entervalue.ShowDialog(this) == DialogResult.OK)
                {
                    // high temperature comes from _entervalue
                    tempHi = _entervalue.GetReturn();

                    // Remember the temperatures for the next calibration
                    byte[] lowBytes = BitConverter.GetBytes(tempLo.Value);
                    byte[] highBytes = BitConverter.GetBytes(tempHi.Value);
                    byte[] temps = new byte[8];
                    Array.Copy(lowBytes, 0, temps, 0, 4);
                    Array.Copy(highBytes, 0, temps, 4, 4);
                    // Saved before any measurement, so a cancelled or failed calibration still
                    // remembers the entered temperatures.
                    File.WriteAllBytes(filename, temps);

                    // Low temperature source
                    if (MessageBox.Show("Point at low source and click ok", "PelbeDex", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        float Vdzero = 0.0f;
                        // kVflag records whether V_OTS2 could be read. If it is false, Vdzero
                        // stays 0, and neither voltage gets the kV2 correction.
                        bool kVflag = false;

                        // Get D
                        try
                        {
                            Vdzero = (float)_device.Get("V_OTS2");
                            kVflag = true;
                        }
                        catch (ArgumentException)
                        {
                            Vdzero = 0.0f;
                        }
                        catch (NullReferenceException)
                        {
                            MessageBox.Show("Error reading from sensor", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // A NullReferenceException here ends the calibration; the temperatures
                            // are already saved.
                            return;
                        }

                        try
                        {
                            // Example: V_OTS 2.0, kV2_used 1.0 and V_OTS2 0.3 give Vlow = 2.0 -
                            // 1.0 * 0.3 = 1.7. With no V_OTS2 reading, Vlow equals V_OTS.
                            float Vlow = (float)_device.Get("V_OTS") - kV2_used * Vdzero;
                            // The ambient reading is taken at the low source and is passed with
                            // both points.
                            float TempAmbient = (float)_device.Get("SensorTemp");

                            // High temperature source
                            if (MessageBox.Show("Point at high source and click ok", "PelbeDex", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                float Vhigh = (float)_device.Get("V_OTS");
                                // Uses a fresh V_OTS2 reading taken at the high source, not
                                // Vdzero.
                                if (kVflag) // Subtract D*kV2
                                    Vhigh = Vhigh - kV2_used * (float)_device.Get("V_OTS2");

                                // Command returns an object that is cast to CalibrationStatus. The
                                // two 0.995f arguments go with the low and the high point
                                // respectively.
                                RalsaRo.PelbemexModbusDevice.CalibrationStatus rc = (RalsaRo.PelbemexModbusDevice.CalibrationStatus)
                                    _device.Command("Calibrate",
                                    TempAmbient,
                                    tempLo.Value, 
                                    0.995f,
                                    Vlow, 
                                    tempHi.Value,
                                    0.995f,
                                    Vhigh);

                                // Display the traceback if there was a problem; return without changing anything on key
                                String traceback = String.Format(@"Ta = {0:F}, TempLo = {1:F}, Vlow = {2:F}, Vhigh = {3:F}",
                                    TempAmbient,
                                    tempLo.Value,
                                    Vlow,
                                    Vhigh);

                                // Each error status only shows a message. The timer is not started
                                // and Apply stays enabled.
                                if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationGainHigh)
                                {
                                    MessageBox.Show("Gain too high!", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationGainLow)
                                {
                                    MessageBox.Show("Gain too low!", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetHigh)
                                {
                                    MessageBox.Show("Offset too high!", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetLow)
                                {
                                    MessageBox.Show("Offset too low!", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationGainHigh)
                                {
                                    MessageBox.Show("Gain too high!", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationLaOutOfRange)
                                {
                                    MessageBox.Show(@"Calibration L_A out of range! " + traceback, "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationLlowOutOfRange)
                                {
                                    MessageBox.Show(@"Calibration L_low out of range! " + traceback,"Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationLhighOutOfRange)
                                {
                                    MessageBox.Show(@"Calibration L_high out of range! "+ traceback, "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (rc == RalsaRo.PelbemexModbusDevice.CalibrationStatus.CalibrationOutOfRange)
                                {
                                    MessageBox.Show(@"Calibration out of range! " + traceback, "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    // Good calibration, write the parameters
                                    _SaveRecord = true;
                                    timer1.Enabled = true;

                                    ApplyButton.Enabled = false;
                                }
                            }
                        }
                        catch (NullReferenceException)
                        {
                            // Catches null failures from the V_OTS, SensorTemp and V_OTS2 reads
                            // and from Command, shows a message, and leaves the device unchanged.
                            MessageBox.Show("Error reading from sensor", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order: write error, pending write, queued kO/kA, finish. After
        /// Apply, a typical run is one or more ticks that return while the write is pending, then a
        /// tick that sends WritekOkA and clears the flag, further pending ticks, and finally a tick
        /// that refreshes the values and leaves the page.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stop on a write error
            if ((bool)_device.Command("WriteError"))
            {
                // Stops polling and re-enables Apply so the user can try again.
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Calibration Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            // If a write is still pending, don't do anything
            if ((bool)_device.Command("WritePending"))
            {
                return;
            }

            // Write after calibration
            if (kO_Write_Waiting)
            {
                // Cleared before the send, so the next idle tick takes the finishing branch
                // instead of writing again.
                kO_Write_Waiting = false;

                try
                {
                    _device.Command("WritekOkA", kO, kA);

                    // The timer stays on, so the WritekOkA write is waited for like the first one.
                    timer1.Enabled = true;
                    ApplyButton.Enabled = false;
                }
                catch (ArgumentException)
                {
                    // An ArgumentException from WritekOkA is handled as the end of the sequence,
                    // in the same way as the finishing branch.
                    timer1.Enabled = false;
                    RefreshValues();

                    // force get-out-and-back-in-time so new values are used
                    Invoke(_changepage, PageListItem.P_FinishPrevious);
                }
            }
            else
            {
                timer1.Enabled = false;
                RefreshValues();
                // force get-out-and-back-in-time so new values are used
                Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns timer1, so disposing it also stops and releases the
            // timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OffsetText = new System.Windows.Forms.TextBox();
            this.GainText = new System.Windows.Forms.TextBox();
            this.OffsetLabel = new System.Windows.Forms.Label();
            this.GainLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.kALabel = new System.Windows.Forms.Label();
            this.kOLabel = new System.Windows.Forms.Label();
            this.kAText = new System.Windows.Forms.TextBox();
            this.kOText = new System.Windows.Forms.TextBox();
            this.ParamsWindow = new PelbeDex.BorderWindow();
            this.CalibrateButton = new PelbeDex.BitmapButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SkipButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // OffsetText
            // 
            this.OffsetText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.OffsetText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.OffsetText.Location = new System.Drawing.Point(420, 203);
            this.OffsetText.Name = "OffsetText";
            this.OffsetText.Size = new System.Drawing.Size(150, 37);
            this.OffsetText.TabIndex = 1;
            this.OffsetText.Text = "9999";
            this.OffsetText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GainText
            // 
            this.GainText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GainText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.GainText.Location = new System.Drawing.Point(420, 160);
            this.GainText.Name = "GainText";
            this.GainText.Size = new System.Drawing.Size(150, 37);
            this.GainText.TabIndex = 0;
            this.GainText.Text = "9999";
            this.GainText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // OffsetLabel
            // 
            this.OffsetLabel.AutoSize = true;
            this.OffsetLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.OffsetLabel.ForeColor = System.Drawing.Color.White;
            this.OffsetLabel.Location = new System.Drawing.Point(26, 203);
            this.OffsetLabel.Name = "OffsetLabel";
            this.OffsetLabel.Size = new System.Drawing.Size(120, 37);
            this.OffsetLabel.TabIndex = 32;
            this.OffsetLabel.Text = "Offset:";
            // 
            // GainLabel
            // 
            this.GainLabel.AutoSize = true;
            this.GainLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.GainLabel.ForeColor = System.Drawing.Color.White;
            this.GainLabel.Location = new System.Drawing.Point(26, 160);
            this.GainLabel.Name = "GainLabel";
            this.GainLabel.Size = new System.Drawing.Size(99, 37);
            this.GainLabel.TabIndex = 31;
            this.GainLabel.Text = "Gain:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(110, 24);
            this.PageLabel1.TabIndex = 30;
            this.PageLabel1.Text = "Calibration";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 6;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 29;
            this.PageLogo.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular);
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 38;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // kALabel
            // 
            this.kALabel.AutoSize = true;
            this.kALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.kALabel.ForeColor = System.Drawing.Color.White;
            this.kALabel.Location = new System.Drawing.Point(26, 246);
            this.kALabel.Name = "kALabel";
            this.kALabel.Size = new System.Drawing.Size(68, 37);
            this.kALabel.TabIndex = 39;
            this.kALabel.Text = "kA:";
            // 
            // kOLabel
            // 
            this.kOLabel.AutoSize = true;
            this.kOLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.kOLabel.ForeColor = System.Drawing.Color.White;
            this.kOLabel.Location = new System.Drawing.Point(26, 289);
            this.kOLabel.Name = "kOLabel";
            this.kOLabel.Size = new System.Drawing.Size(69, 37);
            this.kOLabel.TabIndex = 40;
            this.kOLabel.Text = "kO:";
            // 
            // kAText
            // 
            this.kAText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.kAText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.kAText.Location = new System.Drawing.Point(420, 246);
            this.kAText.Name = "kAText";
            this.kAText.Size = new System.Drawing.Size(150, 37);
            this.kAText.TabIndex = 2;
            this.kAText.Text = "9999";
            this.kAText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // kOText
            // 
            this.kOText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.kOText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.kOText.Location = new System.Drawing.Point(420, 289);
            this.kOText.Name = "kOText";
            this.kOText.Size = new System.Drawing.Size(150, 37);
            this.kOText.TabIndex = 3;
            this.kOText.Text = "9999";
            this.kOText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ParamsWindow
            // 
            this.ParamsWindow.BackColor = System.Drawing.Color.Transparent;
            this.ParamsWindow.BottomLeft = false;
            this.ParamsWindow.BottomRight = true;
            this.ParamsWindow.ForeColor = System.Drawing.Color.White;
            this.ParamsWindow.Location = new System.Drawing.Point(420, 150);
            this.ParamsWindow.Name = "ParamsWindow";
            this.ParamsWindow.Radius = ((uint)(10u));
            this.ParamsWindow.Size = new System.Drawing.Size(155, 186);
            this.ParamsWindow.TabIndex = 43;
            this.ParamsWindow.TopLeft = true;
            this.ParamsWindow.TopRight = false;
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Image_ButtonDisabled = Properties.Resources.b152_processing_d;
            this.CalibrateButton.Image_ButtonDown = Properties.Resources.b152_processing_p;
            this.CalibrateButton.Image_ButtonUp = Properties.Resources.b152_processing;
            this.CalibrateButton.Location = new System.Drawing.Point(371, 400);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
            this.CalibrateButton.TabIndex = 4;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(280, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 44;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // Panel_CalibrationParams
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.kOText);
            this.Controls.Add(this.kAText);
            this.Controls.Add(this.kOLabel);
            this.Controls.Add(this.kALabel);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.OffsetText);
            this.Controls.Add(this.GainText);
            this.Controls.Add(this.OffsetLabel);
            this.Controls.Add(this.GainLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.ParamsWindow);
            this.Name = "Panel_CalibrationParams";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
}
}
