/*
 * Shows and edits a Modbus device's resistance gain, offset and kRo, and either writes typed
 * values or derives them from a two-point measurement. RefreshValues reads the three values
 * through _device.Get when the panel is built, and again after a write finishes. Apply and
 * Calibrate each pass values to _device.Command, then start timer1, which polls WriteError and
 * WritePending until the device reports an outcome. On success the timer stops, the fields are
 * reread and the page delegate is invoked with P_FinishPrevious. On error the Apply button is
 * enabled again and the panel stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// Page panel built on MiddleClass; InitializeComponent must run before any device access,
    /// because RefreshValues writes into the text boxes it creates.
    /// </summary>
    public class Panel_ResistanceCalibration : MiddleClass
    {
        //-=================================================================-
        // variables
        protected GenericModbusDevice _device;
        /// <summary>
        /// Callback that takes a PageListItem; it is called through Invoke so the page switch runs
        /// on the thread that owns this control.
        /// </summary>
        protected ChangePageDelegate _changepage;

        /// <summary>
        /// One dialog instance serves both resistance prompts; Setup is called again before each
        /// ShowDialog, so no settings carry over from the first prompt.
        /// </summary>
        protected Dialog_EnterValue _entervalue;

        /// <summary>
        /// Owns timer1, because the timer is constructed with this container.
        /// </summary>
        private IContainer components;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private TextBox OffsetText;
        private TextBox GainText;
        private Label TempHiLabel;
        private Label TempLoLabel;
        private Label PageLabel1;
        private PictureBox PageLogo;
        private Label DateTimeLabel;
        private BorderWindow TempLoWindow;
        private BorderWindow TempHiWindow;
        private Label PageLabel2;
        private BitmapButton CalibrateButton;
        private System.Windows.Forms.Timer timer1;
        private TextBox kRoText;
        private Label kRoLabel;
        private BorderWindow kRoWindow;

        //-=================================================================-
        // accessor
        public override Boolean IsType(String id)
        {
            // Returns true only for the exact, case-sensitive id "Panel_CalibrationParams"; any
            // other id, including null, gives false.
            if (String.Compare(id, "Panel_CalibrationParams")==0) return true;
            return false;
        }

        //-=================================================================-
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="device">which gemini temperature device to use</param>
        /// <param name="ChangePage">delegate to change pages</param>
        public Panel_ResistanceCalibration(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            // required
            InitializeComponent();

            // communication
            _device = device;

            // delegate to change pages
            _changepage = ChangePage;

            // our dialog
            _entervalue = new Dialog_EnterValue();

            // first time, read values
            RefreshValues();
        }

        //-=================================================================-
        // refresh values
        protected void RefreshValues()
        {
            // Each of the three reads has its own try block, so one failed value does not blank
            // the others. An ArgumentException shows "?????", and a NullReferenceException, as
            // when _device is null, shows "-----".
            try
            {
                // F4 keeps four decimals, so a gain of 1 shows as "1.0000"; ApplyButton_Click
                // later parses this same text back.
                GainText.Text = String.Format("{0:F4}", (Single)_device.Get("GainR"));
            }
            catch (ArgumentException)
            {
                GainText.Text = "?????";
            }
            catch (NullReferenceException)
            {
                GainText.Text = "-----";
            }

            try
            {
                OffsetText.Text = String.Format("{0:F4}", (Single)_device.Get("OffsetR"));
            }
            catch (ArgumentException)
            {
                OffsetText.Text = "?????";
            }
            catch (NullReferenceException)
            {
                OffsetText.Text = "-----";
            }

            try
            {
                // kRo is small, so it is shown in exponent notation: 0.00385 appears as
                // "3.850E-003", which Convert.ToSingle can parse back on Apply.
                kRoText.Text = String.Format("{0:E3}", (Single)_device.Get("kRo"));
            }
            catch (ArgumentException)
            {
                kRoText.Text = "?????";
            }
            catch (NullReferenceException)
            {
                kRoText.Text = "-----";
            }
        }

        //-=================================================================-
        /// <summary>
        /// update labels
        /// </summary>
        public override void UpdateData()
        {
            // Only the clock label is refreshed here; the device values are reread only by
            // RefreshValues.
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        //-=================================================================-
        // button processing
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // return to previous page
            Invoke(new ChangePageDelegate(_changepage),
                          new Object[] { PageListItem.P_Previous });
        }

        // return to previous page
        private void timer1_Tick(object sender, EventArgs e)
        {
            // error?
            if ((Boolean)_device.Command("WriteError"))
            {
                // The timer is stopped before the modal box opens, so ticks that arrive while the
                // box is open cannot raise a second error message.
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters",
                                "Resistance Calibration",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // Re-enabling Apply lets the user correct the values and retry without leaving the
                // page.
                ApplyButton.Enabled = true;
                return;
            }

            // written ok?
            if ((Boolean)_device.Command("WritePending"))
            {
                // The write is still in progress, so the timer keeps running and the check repeats
                // on the next tick. No Interval is set in InitializeComponent, so the timer's
                // default of 100 ms applies.
                return;
            }

            // wait for file to write
            timer1.Enabled = false;

            // update values
            RefreshValues();

            // return to previous page
            Invoke(new ChangePageDelegate(_changepage),
                          new Object[] { PageListItem.P_FinishPrevious });
        }

        //-=================================================================-
        // Apply
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Gain is checked first, then offset, then kRo; the first failure shows a message and
            // returns, so nothing is written unless all three pass.
            Single gain;
            Single offset;
            Single kro;

            try
            {
                gain = Convert.ToSingle(GainText.Text);
                // Both bounds are inclusive: 0.5 and 2.0 are accepted, while 0.4999 is rejected.
                if (gain < 0.500 ||
                    gain > 2.000)
                {
                    MessageBox.Show(String.Format("Enter a gain between {0:F3} and {1:F3}",
                                    0.500,
                                    2.000),
                                    "Resistance Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                // Reached on any parse failure, such as "abc" or an empty box; the text that
                // failed is quoted back to the user.
                MessageBox.Show("'" + GainText.Text + "' is not a valid input",
                                "Resistance Calibration",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            try
            {
                offset = Convert.ToSingle(OffsetText.Text);
                // The accepted offset range is -50.0 to 50.0, with both ends included.
                if (offset < -50.0 ||
                    offset > 50.0)
                {
                    MessageBox.Show("Enter an offset between -50.0 and +50.0",
                                    "Resistance Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("'" + OffsetText.Text + "' is not a valid input",
                                "Resistance Calibration",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            try
            {
                kro = Convert.ToSingle(kRoText.Text);
                // kRo must lie between -0.1 and 0.1 inclusive; for example 0.00385 passes and 0.2
                // is rejected.
                if (kro < -0.100f ||
                    kro > 0.100f)
                {
                    MessageBox.Show("Enter an offset between -0.1 and +0.1",
                                    "Resistance Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("'" + kRoText.Text + "' is not a valid input",
                                "Resistance Calibration",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            // write values...swap temperature offset/gain to resistance offset/gain
            _device.Command("WriteResistanceCalibration", gain, offset);
            // Completion is not awaited here; timer1_Tick polls WritePending on each tick to learn
            // when the device has finished.
            _device.Command("WritekRo", kro);

            // check for done
            timer1.Enabled = true;

            // disable buttons
            ApplyButton.Enabled = false;
        }

        //-=================================================================-
        // calibrate
        private void CalibrateButton_Click(object sender, EventArgs e)
        {
            // These values fill in one step at a time. Cancelling either resistance dialog or
            // either "apply resistance" prompt returns before any command reaches the device.
            Single? r1 = null;
            Single? r2 = null;
            Single? v1 = null;
            Single? v2 = null;
            // Holds the device's reply to CalibrateResistance; only the five error values checked
            // below stop the flow, and any other value starts the write check.
            PelbemexModbusDevice.CalibrationStatus calibstatus;

            // prompt for resistance 1
            _entervalue.Setup(PageLogo.Image,                   // logo
                              "Resistance 1",                   // title1
                              "Calibration",                    // title2
                              "Enter resistance 1:",            // prompt
                              "Ω",                              // units
                              "{0:F1}",                         // print formst
                              600.0f,                           // min value
                              1100000.0f,                       // max value
                              604.0f,                           // initial value
                              _device);                          // device

            // dialog
            if (_entervalue.ShowDialog(this) == DialogResult.OK)
            {
                // retrieve value
                r1 = _entervalue.GetReturn();

                // prompt for resistance 2
                _entervalue.Setup(PageLogo.Image,                   // logo
                                  "Resistance 2",                   // title1
                                  "Calibration",                    // title2
                                  "Enter resistance 2:",            // prompt
                                  "Ω",                              // units
                                  "{0:F1}",                         // print formst
                                  600.0f,                           // min value
                                  1100000.0f,                       // max value
                                  1000000.0f,                       // initial value
                                  _device);                          // device

                // dialog
                if (_entervalue.ShowDialog(this) == DialogResult.OK)
                {
                    // retrieve value
                    r2 = _entervalue.GetReturn();

                    // pause
                    DialogResult cont = MessageBox.Show("Apply resistance R1 to input",
                                                        "PelbeDex",
                                                        MessageBoxButtons.OKCancel,
                                                        MessageBoxIcon.Warning);

                    // continue?
                    if (cont == DialogResult.OK)
                    {
                        // read voltage
                        v1 = (Single)_device.Get("Voltage3");

                        // pause
                        cont = MessageBox.Show("Apply resistance R2 to input",
                                                        "PelbeDex",
                                                        MessageBoxButtons.OKCancel,
                                                        MessageBoxIcon.Warning);

                        // continue?
                        if (cont == DialogResult.OK)
                        {
                            // read voltage
                            v2 = (Single)_device.Get("Voltage3");

                            // calibrate
                            calibstatus = (PelbemexModbusDevice.CalibrationStatus)
                                _device.Command("CalibrateResistance", r1, r2, v1, v2);

                            // gain out of range?
                            if (calibstatus == PelbemexModbusDevice.CalibrationStatus.CalibrationGainHigh)
                            {
                                // Each error status shows its own message and returns before
                                // timer1 starts, so the Apply button stays enabled.
                                MessageBox.Show("Gain too high!",
                                    "Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }

                            // gain too low?
                            if (calibstatus == PelbemexModbusDevice.CalibrationStatus.CalibrationGainLow)
                            {
                                MessageBox.Show("Gain too low!",
                                    "Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }

                            // offset out of range?
                            if (calibstatus == PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetHigh)
                            {
                                MessageBox.Show("Offset too high!",
                                    "Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }

                            // offset too low?
                            if (calibstatus == PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetLow)
                            {
                                MessageBox.Show("Offset too low!",
                                    "Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }

                            // voltage out of range?
                            if (calibstatus == PelbemexModbusDevice.CalibrationStatus.CalibrationOutOfRange)
                            {
                                MessageBox.Show("Calibration out of range!",
                                    "Calibration",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }

                            // check for done
                            timer1.Enabled = true;

                            // disable buttons
                            ApplyButton.Enabled = false;
                        }
                    }
                }
            }
        }

        //=================================================================-
        // required
        protected override void Dispose(Boolean disposing)
        {
            // components is assigned only in InitializeComponent; disposing it also stops and
            // releases timer1.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 640 by 480 layout; the text boxes start with "9999", which RefreshValues
        /// replaces in the constructor. Each rounded BorderWindow sits at the same x as its text
        /// box, 10 px higher and slightly larger. It is added to Controls after the box, which puts
        /// it lower in the z-order, so the box draws on top of it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.OffsetText = new System.Windows.Forms.TextBox();
            this.GainText = new System.Windows.Forms.TextBox();
            this.TempHiLabel = new System.Windows.Forms.Label();
            this.TempLoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.TempLoWindow = new PelbeDex.BorderWindow();
            this.TempHiWindow = new PelbeDex.BorderWindow();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.CalibrateButton = new PelbeDex.BitmapButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.kRoText = new System.Windows.Forms.TextBox();
            this.kRoLabel = new System.Windows.Forms.Label();
            this.kRoWindow = new PelbeDex.BorderWindow();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 63;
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
            this.ExitButton.TabIndex = 62;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // OffsetText
            // 
            this.OffsetText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.OffsetText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OffsetText.Location = new System.Drawing.Point(362, 215);
            this.OffsetText.Name = "OffsetText";
            this.OffsetText.Size = new System.Drawing.Size(170, 37);
            this.OffsetText.TabIndex = 61;
            this.OffsetText.Text = "9999";
            this.OffsetText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GainText
            // 
            this.GainText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GainText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GainText.Location = new System.Drawing.Point(362, 125);
            this.GainText.Name = "GainText";
            this.GainText.Size = new System.Drawing.Size(170, 37);
            this.GainText.TabIndex = 60;
            this.GainText.Text = "9999";
            this.GainText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TempHiLabel
            // 
            this.TempHiLabel.AutoSize = true;
            this.TempHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempHiLabel.ForeColor = System.Drawing.Color.White;
            this.TempHiLabel.Location = new System.Drawing.Point(99, 215);
            this.TempHiLabel.Name = "TempHiLabel";
            this.TempHiLabel.Size = new System.Drawing.Size(120, 37);
            this.TempHiLabel.TabIndex = 68;
            this.TempHiLabel.Text = "Offset:";
            // 
            // TempLoLabel
            // 
            this.TempLoLabel.AutoSize = true;
            this.TempLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoLabel.ForeColor = System.Drawing.Color.White;
            this.TempLoLabel.Location = new System.Drawing.Point(99, 125);
            this.TempLoLabel.Name = "TempLoLabel";
            this.TempLoLabel.Size = new System.Drawing.Size(99, 37);
            this.TempLoLabel.TabIndex = 67;
            this.TempLoLabel.Text = "Gain:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(116, 24);
            this.PageLabel1.TabIndex = 66;
            this.PageLabel1.Text = "Resistance";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 65;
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
            this.DateTimeLabel.TabIndex = 64;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TempLoWindow
            // 
            this.TempLoWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempLoWindow.BottomLeft = false;
            this.TempLoWindow.BottomRight = true;
            this.TempLoWindow.ForeColor = System.Drawing.Color.White;
            this.TempLoWindow.Location = new System.Drawing.Point(362, 115);
            this.TempLoWindow.Name = "TempLoWindow";
            this.TempLoWindow.Radius = ((uint)(10u));
            this.TempLoWindow.Size = new System.Drawing.Size(176, 50);
            this.TempLoWindow.TabIndex = 71;
            this.TempLoWindow.TopLeft = true;
            this.TempLoWindow.TopRight = false;
            // 
            // TempHiWindow
            // 
            this.TempHiWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempHiWindow.BottomLeft = false;
            this.TempHiWindow.BottomRight = true;
            this.TempHiWindow.ForeColor = System.Drawing.Color.White;
            this.TempHiWindow.Location = new System.Drawing.Point(362, 205);
            this.TempHiWindow.Name = "TempHiWindow";
            this.TempHiWindow.Radius = ((uint)(10u));
            this.TempHiWindow.Size = new System.Drawing.Size(176, 50);
            this.TempHiWindow.TabIndex = 72;
            this.TempHiWindow.TopLeft = true;
            this.TempHiWindow.TopRight = false;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(110, 24);
            this.PageLabel2.TabIndex = 73;
            this.PageLabel2.Text = "Calibration";
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_processing_d;
            this.CalibrateButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.CalibrateButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.CalibrateButton.Location = new System.Drawing.Point(371, 400);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
            this.CalibrateButton.TabIndex = 74;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // kRoText
            // 
            this.kRoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.kRoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kRoText.Location = new System.Drawing.Point(362, 305);
            this.kRoText.Name = "kRoText";
            this.kRoText.Size = new System.Drawing.Size(170, 37);
            this.kRoText.TabIndex = 75;
            this.kRoText.Text = "9999";
            this.kRoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // kRoLabel
            // 
            this.kRoLabel.AutoSize = true;
            this.kRoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kRoLabel.ForeColor = System.Drawing.Color.White;
            this.kRoLabel.Location = new System.Drawing.Point(99, 305);
            this.kRoLabel.Name = "kRoLabel";
            this.kRoLabel.Size = new System.Drawing.Size(86, 37);
            this.kRoLabel.TabIndex = 76;
            this.kRoLabel.Text = "kRo:";
            // 
            // kRoWindow
            // 
            this.kRoWindow.BackColor = System.Drawing.Color.Transparent;
            this.kRoWindow.BottomLeft = false;
            this.kRoWindow.BottomRight = true;
            this.kRoWindow.ForeColor = System.Drawing.Color.White;
            this.kRoWindow.Location = new System.Drawing.Point(362, 295);
            this.kRoWindow.Name = "kRoWindow";
            this.kRoWindow.Radius = ((uint)(10u));
            this.kRoWindow.Size = new System.Drawing.Size(176, 50);
            this.kRoWindow.TabIndex = 77;
            this.kRoWindow.TopLeft = true;
            this.kRoWindow.TopRight = false;
            // 
            // Panel_ResistanceCalibration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.kRoText);
            this.Controls.Add(this.kRoLabel);
            this.Controls.Add(this.kRoWindow);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.OffsetText);
            this.Controls.Add(this.GainText);
            this.Controls.Add(this.TempHiLabel);
            this.Controls.Add(this.TempLoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.TempLoWindow);
            this.Controls.Add(this.TempHiWindow);
            this.Name = "Panel_ResistanceCalibration";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
