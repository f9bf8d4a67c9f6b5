/*
 * A page for viewing and editing three processing settings of a device: average period, hold
 * period and hold mode. The constructor loads the current values into two text boxes and the
 * HoldMode field, and Radio makes the three toggle buttons show HoldMode. Apply parses and
 * range-checks both periods, sends a single write command, then starts a timer. On each tick the
 * timer checks the device's error and pending flags until the write fails or finishes. The page
 * moves to another page only by invoking the page-change delegate it was given when constructed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;


namespace PelbeDex
{
    public class Panel_Processing : MiddleClass
    {
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        /// <summary>
        /// The only record of the selected mode. The three toggle buttons just display it through
        /// Radio, and ApplyButton_Click sends this field rather than reading the buttons.
        /// </summary>
        protected ProcessingType HoldMode;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox PageLogo1;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.Label AveragePeriodLabel;
        private System.Windows.Forms.Label HoldPeriodLabel;
        private System.Windows.Forms.Label HoldModeLabel;
        private System.Windows.Forms.TextBox AveragePeriodText;
        private System.Windows.Forms.TextBox HoldPeriodText;
        private System.Windows.Forms.Label sLabel1;
        private System.Windows.Forms.Label sLabel2;
        private System.Windows.Forms.Label OffLabel;
        private System.Windows.Forms.Label PeakLabel;
        private System.Windows.Forms.Label ValleyLabel;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private BitmapBoolButton OffRadioButton;
        private BitmapBoolButton PeakRadioButton;
        private BitmapBoolButton ValleyRadioButton;
        private BorderWindow AveragePeriodWindow;
        private BorderWindow HoldPeriodWindow;
        private System.Windows.Forms.Timer timer1;
        private BitmapButton SkipButton;

        public override bool IsType(string id)
        {
            // A case-sensitive comparison, so any other string, including null, returns false.
            if (String.Compare(id, "Panel_Processing") == 0)
                return true;
            return false;
        }


        public Panel_Processing(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();
            // Starts hidden; callers reveal it with ShowSkipButton.
            SkipButton.Hide();

            _device = device;
            _changepage = ChangePage;

            try
            {
                AveragePeriodText.Text = String.Format("{0:F2}", _device.Get("AveragePeriod"));
                HoldPeriodText.Text = String.Format("{0:F2}", _device.Get("HoldPeriod"));
                // Any stored value other than HoldOff or HoldPeak falls through to HoldValley.
                if (((ProcessingType)_device.Get("HoldMode")) == ProcessingType.HoldOff)
                    HoldMode = ProcessingType.HoldOff;
                else if (((ProcessingType)_device.Get("HoldMode")) == ProcessingType.HoldPeak)
                    HoldMode = ProcessingType.HoldPeak;
                else
                    HoldMode = ProcessingType.HoldValley;
            }
            catch (System.ArgumentException)
            {
                // If the device reads fail, the fields show placeholders and the mode defaults to
                // Off. An ArgumentException gives "?????"; a NullReferenceException, for instance
                // from a null device, gives "-----". Neither placeholder parses, so Apply rejects
                // it until the user types a number.
                AveragePeriodText.Text = "?????";
                HoldPeriodText.Text = "?????";
                HoldMode = ProcessingType.HoldOff;
            }
            catch (System.NullReferenceException)
            {
                AveragePeriodText.Text = "-----";
                HoldPeriodText.Text = "-----";
                HoldMode = ProcessingType.HoldOff;
            }

            // Runs after HoldMode is settled so the buttons match the loaded mode.
            Radio();
            UpdateData();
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
            // Control.Invoke runs the delegate synchronously on this control's UI thread.
            Invoke(_changepage, PageListItem.P_SkipToNext);
        }



        public override void UpdateData()
        {
            // Only the clock is refreshed; the period text boxes are not reloaded, so the user's
            // unsaved edits survive.
            DateTimeLabel.Text = DateTime.Now.ToString();
        }


        private void ExitButton_Click(object sender, System.EventArgs e)
        {
            Invoke(_changepage, PageListItem.P_Previous);
        }


        /// <summary>
        /// Exactly one button ends up checked. Any mode that is neither Peak nor Valley shows as
        /// Off.
        /// </summary>
        private void Radio()
        {
            if (HoldMode == ProcessingType.HoldPeak)
            {
                OffRadioButton.Checked = false;
                PeakRadioButton.Checked = true;
                ValleyRadioButton.Checked = false;
            }
            else if (HoldMode == ProcessingType.HoldValley)
            {
                OffRadioButton.Checked = false;
                PeakRadioButton.Checked = false;
                ValleyRadioButton.Checked = true;
            }
            else
            {
                OffRadioButton.Checked = true;
                PeakRadioButton.Checked = false;
                ValleyRadioButton.Checked = false;
            }

        }

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            float AveragePeriodVal, HoldPeriodVal;


            try
            {
                // Convert.ToSingle parses with the current culture; empty or non-numeric text
                // throws FormatException and aborts Apply without writing.
                AveragePeriodVal = Convert.ToSingle(AveragePeriodText.Text);
            }
            catch (System.FormatException)
            {
                MessageBox.Show("'" + AveragePeriodText.Text + "' is not a valid input",
                                "Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                HoldPeriodVal = Convert.ToSingle(HoldPeriodText.Text);
            }
            catch (System.FormatException)
            {
                MessageBox.Show("'" + HoldPeriodText.Text + "' is not a valid input",
                                "Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // Bounds are inclusive: 60.0 is accepted, 60.01 is rejected.
            if (AveragePeriodVal < 0.0 || AveragePeriodVal > 60.0)
            {
                MessageBox.Show("Enter values between 0.0 and 60.0",
                                "Average Period", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



            if (HoldPeriodVal < 0.0 || HoldPeriodVal > 1200.0)
            {
                MessageBox.Show("Enter values between 0.0 and 1200.0",
                                "Hold Period", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // Both periods and the mode go in one command, so no partial write is attempted after
            // a validation failure.
            _device.Command("WriteProcessing", AveragePeriodVal, HoldPeriodVal, HoldMode);

            // The timer polls the write result, and Apply stays disabled so a second write cannot
            // start while one is outstanding.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }


        private void HoldModeRadio_Click(object sender, EventArgs e)
        {
            // Clicking the button that is already selected changes nothing. Each branch also
            // checks which button sent the click.
            if (HoldMode != ProcessingType.HoldOff && sender == OffRadioButton)
            {
                HoldMode = ProcessingType.HoldOff;
                Radio();
            }
            else if (HoldMode != ProcessingType.HoldPeak && sender == PeakRadioButton)
            {
                HoldMode = ProcessingType.HoldPeak;
                Radio();
            }
            else if (HoldMode != ProcessingType.HoldValley && sender == ValleyRadioButton)
            {
                HoldMode = ProcessingType.HoldValley;
                Radio();
            }
        }


        //Watching Write Pending & Error Bits in the register map
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The error flag is checked before the pending flag, so an error ends polling even if
            // pending is still set. Apply is re-enabled so the user can retry on this page.
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters",
                                "Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }
            else if ((bool)_device.Command("WritePending"))
                return;
            else
            {
                timer1.Enabled = false;
                // No error and nothing pending means the write completed. Polling stops and the
                // page asks to finish and go back, leaving Apply disabled.
                Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing the page also disposes the polling timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 640x480 black page. The three toggle buttons share HoldModeRadio_Click, Off
        /// starts checked, and timer1 is created without an interval, so it uses the WinForms
        /// default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_Processing));
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.AveragePeriodLabel = new System.Windows.Forms.Label();
            this.HoldPeriodLabel = new System.Windows.Forms.Label();
            this.HoldModeLabel = new System.Windows.Forms.Label();
            this.AveragePeriodText = new System.Windows.Forms.TextBox();
            this.HoldPeriodText = new System.Windows.Forms.TextBox();
            this.sLabel1 = new System.Windows.Forms.Label();
            this.sLabel2 = new System.Windows.Forms.Label();
            this.OffLabel = new System.Windows.Forms.Label();
            this.PeakLabel = new System.Windows.Forms.Label();
            this.ValleyLabel = new System.Windows.Forms.Label();
            this.AveragePeriodWindow = new PelbeDex.BorderWindow();
            this.HoldPeriodWindow = new PelbeDex.BorderWindow();
            this.ValleyRadioButton = new PelbeDex.BitmapBoolButton();
            this.PeakRadioButton = new PelbeDex.BitmapBoolButton();
            this.OffRadioButton = new PelbeDex.BitmapBoolButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.PageLogo1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SkipButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(115, 24);
            this.PageLabel1.TabIndex = 18;
            this.PageLabel1.Text = "Processing";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 19;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AveragePeriodLabel
            // 
            this.AveragePeriodLabel.AutoSize = true;
            this.AveragePeriodLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AveragePeriodLabel.ForeColor = System.Drawing.Color.White;
            this.AveragePeriodLabel.Location = new System.Drawing.Point(106, 102);
            this.AveragePeriodLabel.Name = "AveragePeriodLabel";
            this.AveragePeriodLabel.Size = new System.Drawing.Size(260, 37);
            this.AveragePeriodLabel.TabIndex = 22;
            this.AveragePeriodLabel.Text = "Average Period:";
            // 
            // HoldPeriodLabel
            // 
            this.HoldPeriodLabel.AutoSize = true;
            this.HoldPeriodLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HoldPeriodLabel.ForeColor = System.Drawing.Color.White;
            this.HoldPeriodLabel.Location = new System.Drawing.Point(106, 320);
            this.HoldPeriodLabel.Name = "HoldPeriodLabel";
            this.HoldPeriodLabel.Size = new System.Drawing.Size(205, 37);
            this.HoldPeriodLabel.TabIndex = 23;
            this.HoldPeriodLabel.Text = "Hold Period:";
            // 
            // HoldModeLabel
            // 
            this.HoldModeLabel.AutoSize = true;
            this.HoldModeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HoldModeLabel.ForeColor = System.Drawing.Color.White;
            this.HoldModeLabel.Location = new System.Drawing.Point(106, 180);
            this.HoldModeLabel.Name = "HoldModeLabel";
            this.HoldModeLabel.Size = new System.Drawing.Size(189, 37);
            this.HoldModeLabel.TabIndex = 24;
            this.HoldModeLabel.Text = "Hold Mode:";
            // 
            // AveragePeriodText
            // 
            this.AveragePeriodText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AveragePeriodText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AveragePeriodText.Location = new System.Drawing.Point(420, 102);
            this.AveragePeriodText.Name = "AveragePeriodText";
            this.AveragePeriodText.Size = new System.Drawing.Size(130, 37);
            this.AveragePeriodText.TabIndex = 0;
            this.AveragePeriodText.Text = "9999";
            this.AveragePeriodText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // HoldPeriodText
            // 
            this.HoldPeriodText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.HoldPeriodText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HoldPeriodText.Location = new System.Drawing.Point(420, 320);
            this.HoldPeriodText.Name = "HoldPeriodText";
            this.HoldPeriodText.Size = new System.Drawing.Size(130, 37);
            this.HoldPeriodText.TabIndex = 4;
            this.HoldPeriodText.Text = "9999";
            this.HoldPeriodText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // sLabel1
            // 
            this.sLabel1.AutoSize = true;
            this.sLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sLabel1.ForeColor = System.Drawing.Color.White;
            this.sLabel1.Location = new System.Drawing.Point(562, 102);
            this.sLabel1.Name = "sLabel1";
            this.sLabel1.Size = new System.Drawing.Size(35, 37);
            this.sLabel1.TabIndex = 27;
            this.sLabel1.Text = "s";
            // 
            // sLabel2
            // 
            this.sLabel2.AutoSize = true;
            this.sLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sLabel2.ForeColor = System.Drawing.Color.White;
            this.sLabel2.Location = new System.Drawing.Point(562, 320);
            this.sLabel2.Name = "sLabel2";
            this.sLabel2.Size = new System.Drawing.Size(35, 37);
            this.sLabel2.TabIndex = 28;
            this.sLabel2.Text = "s";
            // 
            // OffLabel
            // 
            this.OffLabel.AutoSize = true;
            this.OffLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OffLabel.ForeColor = System.Drawing.Color.White;
            this.OffLabel.Location = new System.Drawing.Point(107, 240);
            this.OffLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.OffLabel.Name = "OffLabel";
            this.OffLabel.Size = new System.Drawing.Size(63, 37);
            this.OffLabel.TabIndex = 32;
            this.OffLabel.Text = "Off";
            // 
            // PeakLabel
            // 
            this.PeakLabel.AutoSize = true;
            this.PeakLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PeakLabel.ForeColor = System.Drawing.Color.White;
            this.PeakLabel.Location = new System.Drawing.Point(244, 240);
            this.PeakLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.PeakLabel.Name = "PeakLabel";
            this.PeakLabel.Size = new System.Drawing.Size(91, 37);
            this.PeakLabel.TabIndex = 33;
            this.PeakLabel.Text = "Peak";
            // 
            // ValleyLabel
            // 
            this.ValleyLabel.AutoSize = true;
            this.ValleyLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValleyLabel.ForeColor = System.Drawing.Color.White;
            this.ValleyLabel.Location = new System.Drawing.Point(398, 240);
            this.ValleyLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.ValleyLabel.Name = "ValleyLabel";
            this.ValleyLabel.Size = new System.Drawing.Size(109, 37);
            this.ValleyLabel.TabIndex = 34;
            this.ValleyLabel.Text = "Valley";
            // 
            // AveragePeriodWindow
            // 
            this.AveragePeriodWindow.BackColor = System.Drawing.Color.Transparent;
            this.AveragePeriodWindow.BottomLeft = false;
            this.AveragePeriodWindow.BottomRight = true;
            this.AveragePeriodWindow.ForeColor = System.Drawing.Color.White;
            this.AveragePeriodWindow.Location = new System.Drawing.Point(420, 92);
            this.AveragePeriodWindow.Name = "AveragePeriodWindow";
            this.AveragePeriodWindow.Radius = ((uint)(10u));
            this.AveragePeriodWindow.Size = new System.Drawing.Size(136, 50);
            this.AveragePeriodWindow.TabIndex = 41;
            this.AveragePeriodWindow.TopLeft = true;
            this.AveragePeriodWindow.TopRight = false;
            // 
            // HoldPeriodWindow
            // 
            this.HoldPeriodWindow.BackColor = System.Drawing.Color.Transparent;
            this.HoldPeriodWindow.BottomLeft = false;
            this.HoldPeriodWindow.BottomRight = true;
            this.HoldPeriodWindow.ForeColor = System.Drawing.Color.White;
            this.HoldPeriodWindow.Location = new System.Drawing.Point(420, 310);
            this.HoldPeriodWindow.Name = "HoldPeriodWindow";
            this.HoldPeriodWindow.Radius = ((uint)(10u));
            this.HoldPeriodWindow.Size = new System.Drawing.Size(136, 50);
            this.HoldPeriodWindow.TabIndex = 42;
            this.HoldPeriodWindow.TopLeft = true;
            this.HoldPeriodWindow.TopRight = false;
            // 
            // ValleyRadioButton
            // 
            this.ValleyRadioButton.Checked = false;
            this.ValleyRadioButton.Image_ButtonFalse = ((System.Drawing.Image)(resources.GetObject("ValleyRadioButton.Image_ButtonFalse")));
            this.ValleyRadioButton.Image_ButtonFalseDisabled = null;
            this.ValleyRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.ValleyRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.ValleyRadioButton.Image_ButtonTrueDisabled = null;
            this.ValleyRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.ValleyRadioButton.Location = new System.Drawing.Point(520, 243);
            this.ValleyRadioButton.Name = "ValleyRadioButton";
            this.ValleyRadioButton.Size = new System.Drawing.Size(34, 34);
            this.ValleyRadioButton.TabIndex = 3;
            this.ValleyRadioButton.Click += new System.EventHandler(this.HoldModeRadio_Click);
            // 
            // PeakRadioButton
            // 
            this.PeakRadioButton.Checked = false;
            this.PeakRadioButton.Image_ButtonFalse = ((System.Drawing.Image)(resources.GetObject("PeakRadioButton.Image_ButtonFalse")));
            this.PeakRadioButton.Image_ButtonFalseDisabled = null;
            this.PeakRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.PeakRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.PeakRadioButton.Image_ButtonTrueDisabled = null;
            this.PeakRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.PeakRadioButton.Location = new System.Drawing.Point(348, 243);
            this.PeakRadioButton.Name = "PeakRadioButton";
            this.PeakRadioButton.Size = new System.Drawing.Size(34, 34);
            this.PeakRadioButton.TabIndex = 2;
            this.PeakRadioButton.Click += new System.EventHandler(this.HoldModeRadio_Click);
            // 
            // OffRadioButton
            // 
            this.OffRadioButton.Checked = true;
            this.OffRadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
            this.OffRadioButton.Image_ButtonFalseDisabled = null;
            this.OffRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.OffRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.OffRadioButton.Image_ButtonTrueDisabled = null;
            this.OffRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.OffRadioButton.Location = new System.Drawing.Point(183, 243);
            this.OffRadioButton.Name = "OffRadioButton";
            this.OffRadioButton.Size = new System.Drawing.Size(34, 34);
            this.OffRadioButton.TabIndex = 1;
            this.OffRadioButton.Click += new System.EventHandler(this.HoldModeRadio_Click);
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
            // PageLogo1
            // 
            this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo1.Location = new System.Drawing.Point(10, 10);
            this.PageLogo1.Name = "PageLogo1";
            this.PageLogo1.Size = new System.Drawing.Size(76, 76);
            this.PageLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo1.TabIndex = 17;
            this.PageLogo1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(372, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 44;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // Panel_Processing
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.ValleyRadioButton);
            this.Controls.Add(this.PeakRadioButton);
            this.Controls.Add(this.OffRadioButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ValleyLabel);
            this.Controls.Add(this.PeakLabel);
            this.Controls.Add(this.OffLabel);
            this.Controls.Add(this.sLabel2);
            this.Controls.Add(this.sLabel1);
            this.Controls.Add(this.HoldPeriodText);
            this.Controls.Add(this.AveragePeriodText);
            this.Controls.Add(this.HoldModeLabel);
            this.Controls.Add(this.HoldPeriodLabel);
            this.Controls.Add(this.AveragePeriodLabel);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo1);
            this.Controls.Add(this.AveragePeriodWindow);
            this.Controls.Add(this.HoldPeriodWindow);
            this.Name = "Panel_Processing";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
