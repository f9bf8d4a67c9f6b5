using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// Page that chooses which way the output is driven when the sensor reports an error, and
    /// writes the choice to the device. 0 means downscale; any nonzero value means upscale.
    /// </summary>
    public class Panel_PolarityOnError : MiddleClass
    {
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        /// <summary>
        /// Holds the raw value from the device. A nonzero value other than 1 stays as read until
        /// downscale is picked.
        /// </summary>
        protected UInt16 polarity;

        private IContainer components;
        private PictureBox PageLogo1;
        private Label DateTimeLabel;
        private Timer timer1;
        private Label PageLabel1;
        private Label PageLabel2;
        private BitmapButton ExitButton;
        private BitmapButton ApplyButton;
        private BitmapBoolButton DownscaleRadioButton;
        private BitmapBoolButton UpscaleRadioButton;
        private Label DownscaleLabel;
        private Label UpscaleLabel;

        public override bool IsType(string id)
        {
            if (String.Compare(id, "Panel_PolarityOnError") == 0)
                return true;
            return false;
        }

        public Panel_PolarityOnError(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();

            _device = device;
            _changepage = ChangePage;
            try
            {
                // A failed read falls back to 0, so the page opens with downscale selected.
                polarity = (UInt16)_device.Get("PolarityOnError");
            }
            catch
            {
                polarity = (UInt16)0;
            }
            // Overrides the designer default, which checks downscale.
            Radio();
        }

        /// <summary>
        /// Refreshes only the clock; the polarity is not re-read from the device after the page
        /// opens.
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Leaving by this button sends nothing to the device; an unapplied choice is lost.
            Invoke(_changepage, PageListItem.P_Previous);
        }

        /// <summary>
        /// Checks exactly one button to match polarity.
        /// </summary>
        private void Radio()
        {
            DownscaleRadioButton.Checked = (polarity == 0);
            UpscaleRadioButton.Checked = (polarity != 0);
        }

        private void Radio_Click(object sender, EventArgs e)
        {
            // Clicking the option already selected changes nothing, so a nonzero value read from
            // the device is kept.
            if ((polarity != 0) && (sender == DownscaleRadioButton))
            {
                polarity = 0;
                Radio();
            }
            else if ((polarity == 0) && (sender == UpscaleRadioButton))
            {
                // Upscale chosen here is always written as 1.
                polarity = 1;
                Radio();
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The write only starts here; the timer then watches for completion or error.
            _device.Command("WritePolarityOnError", polarity);
            // No interval is set, so it ticks at the Windows Forms default of 100 ms.
            timer1.Enabled = true;
            // Disabled so a second write cannot be queued while the first is pending.
            ApplyButton.Enabled = false;
        }

        /// <summary>
        /// Polled while a write is in flight: an error stops polling, reports it and re-enables
        /// Apply; a pending write changes nothing; any other state ends the wait and leaves the
        /// page.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Error is tested before pending, so an error ends the wait even if the write still
            // reports pending. Both results are cast, so Command must return a boxed bool.
            if ((bool)_device.Command("WriteError"))
            {
                // Stopped before the message box, since the timer keeps ticking during its modal
                // loop and would raise more boxes.
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Polarity on Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Re-enabled so the same choice can be sent again, and the page stays open.
                ApplyButton.Enabled = true;
            }
            else if ((bool)_device.Command("WritePending"))
            {
            }
            else
            {
                timer1.Enabled = false;
                // Success leaves with P_FinishPrevious, not the P_Previous used by Exit.
                Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PageLogo1 = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.DownscaleRadioButton = new PelbeDex.BitmapBoolButton();
            this.UpscaleRadioButton = new PelbeDex.BitmapBoolButton();
            this.DownscaleLabel = new System.Windows.Forms.Label();
            this.UpscaleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLogo1
            // 
            this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b_polarity_152px;
            this.PageLogo1.Location = new System.Drawing.Point(10, 10);
            this.PageLogo1.Name = "PageLogo1";
            this.PageLogo1.Size = new System.Drawing.Size(76, 76);
            this.PageLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo1.TabIndex = 0;
            this.PageLogo1.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 1;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(75, 24);
            this.PageLabel1.TabIndex = 2;
            this.PageLabel1.Text = "Polarity";
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(82, 24);
            this.PageLabel2.TabIndex = 3;
            this.PageLabel2.Text = "on Error";
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 4;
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
            this.ApplyButton.TabIndex = 5;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // DownscaleRadioButton
            // 
            this.DownscaleRadioButton.Checked = true;
            this.DownscaleRadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
            this.DownscaleRadioButton.Image_ButtonFalseDisabled = null;
            this.DownscaleRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.DownscaleRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.DownscaleRadioButton.Image_ButtonTrueDisabled = null;
            this.DownscaleRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.DownscaleRadioButton.Location = new System.Drawing.Point(300, 175);
            this.DownscaleRadioButton.Name = "DownscaleRadioButton";
            this.DownscaleRadioButton.Size = new System.Drawing.Size(34, 34);
            this.DownscaleRadioButton.TabIndex = 6;
            this.DownscaleRadioButton.Click += new System.EventHandler(this.Radio_Click);
            // 
            // UpscaleRadioButton
            // 
            this.UpscaleRadioButton.Checked = false;
            this.UpscaleRadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
            this.UpscaleRadioButton.Image_ButtonFalseDisabled = null;
            this.UpscaleRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.UpscaleRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.UpscaleRadioButton.Image_ButtonTrueDisabled = null;
            this.UpscaleRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.UpscaleRadioButton.Location = new System.Drawing.Point(300, 245);
            this.UpscaleRadioButton.Name = "UpscaleRadioButton";
            this.UpscaleRadioButton.Size = new System.Drawing.Size(34, 34);
            this.UpscaleRadioButton.TabIndex = 7;
            this.UpscaleRadioButton.Click += new System.EventHandler(this.Radio_Click);
            // 
            // DownscaleLabel
            // 
            this.DownscaleLabel.AutoSize = true;
            this.DownscaleLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownscaleLabel.ForeColor = System.Drawing.Color.White;
            this.DownscaleLabel.Location = new System.Drawing.Point(84, 173);
            this.DownscaleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.DownscaleLabel.Name = "DownscaleLabel";
            this.DownscaleLabel.Size = new System.Drawing.Size(178, 37);
            this.DownscaleLabel.TabIndex = 8;
            this.DownscaleLabel.Text = "Downscale";
            // 
            // UpscaleLabel
            // 
            this.UpscaleLabel.AutoSize = true;
            this.UpscaleLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpscaleLabel.ForeColor = System.Drawing.Color.White;
            this.UpscaleLabel.Location = new System.Drawing.Point(84, 243);
            this.UpscaleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.UpscaleLabel.Name = "UpscaleLabel";
            this.UpscaleLabel.Size = new System.Drawing.Size(135, 37);
            this.UpscaleLabel.TabIndex = 9;
            this.UpscaleLabel.Text = "Upscale";
            // 
            // Panel_PolarityOnError
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.UpscaleLabel);
            this.Controls.Add(this.DownscaleLabel);
            this.Controls.Add(this.UpscaleRadioButton);
            this.Controls.Add(this.DownscaleRadioButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLogo1);
            this.Name = "Panel_PolarityOnError";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
