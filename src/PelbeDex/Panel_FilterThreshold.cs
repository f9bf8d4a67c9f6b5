/*
 * Shows a device's filter threshold, lets the user edit it, writes it back and then moves to
 * another page. The constructor reads "Threshold" from the device into the text box. Apply parses
 * and range-checks the text, sends a write command, disables itself and starts the timer. Each
 * tick polls the device and either reports an error, keeps waiting, or stops and asks the
 * page-change delegate to finish. Exit and Skip pass other page items to that same delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// A configuration page for the filter threshold.
    /// </summary>
    public class Panel_FilterThreshold : MiddleClass
    {
        /// <summary>
        /// Set once in the constructor and used by Apply and every timer tick.
        /// </summary>
        protected GenericModbusDevice  _device;
        protected ChangePageDelegate   _changepage;
        private System.ComponentModel.IContainer components;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.TextBox FilterText;
        private System.Windows.Forms.Label FilterLabel;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private BorderWindow FilterWindow;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.Timer timer1;
        private BitmapButton SkipButton;

        /// <summary>
        /// Checks if the Panel_FilterThreshold has the passed in ID
        /// </summary>
        public override bool IsType(string id)
        {
            // Exact, case-sensitive match against the class name; any other id returns false.
            if (String.Compare(id, "Panel_FilterThreshold") == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Panel_FilterThreshold(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();

            // Hidden by default; ShowSkipButton and HideSkipButton are the only other places that
            // change its visibility.
            SkipButton.Hide();

            _device = device;
            _changepage = ChangePage;

            try
            {
                // Four decimals, so 0.5 is shown as "0.5000"; the nullable cast lets a null value
                // format as an empty string.
                FilterText.Text = String.Format("{0:F4}", (float?)_device.Get("Threshold"));
            }
            catch (ArgumentException)
            {
                // Each caught failure leaves its own placeholder, which cannot be parsed, so Apply
                // rejects it until the user types a number.
                FilterText.Text = "????";
            }
            catch (NullReferenceException)
            {
                FilterText.Text = "----";
            }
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
            this.Invoke(_changepage, new object[] { PageListItem.P_SkipToNext });
        }

        /// <summary>
        /// Updates the date and time display
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// Returns to the previous page
        /// </summary>
        private void ExitButton_Click(object sender, System.EventArgs e)
        {
            this.Invoke(_changepage, new object[] {PageListItem.P_Previous});
        }

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            float threshold;
            try
            {
                // Text that is not a number is reported and nothing is sent to the device.
                threshold = Convert.ToSingle(FilterText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("'" + FilterText.Text + "' is not a valid input", "Filter Threshold", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Both bounds are inclusive, so 1 and 0.00001 pass but 0.000001 is rejected.
            if ((threshold < .00001f) || (threshold > 1f))
            {
                MessageBox.Show("Enter a value between 0.00001 and 1.0", "Filter Threshold", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _device.Command("WriteFilterThreshold", new object[] {threshold});

            // Disabling Apply stops a second write from starting while the timer is still polling
            // this one.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The error check comes first, so a failed write stops polling even if the device
            // still reports it as pending.
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Filter Threshold", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }

            if ((bool)_device.Command("WritePending"))
                return;

            timer1.Enabled = false;
            // Runs only once both checks are false, meaning the write finished without error.
            this.Invoke(_changepage, new object[] {PageListItem.P_FinishPrevious});
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Auto Generated

        #region Component Designer generated code
        
        /// <summary>
        /// Builds the 640x480 page; the timer is added to components, so Dispose frees it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.FilterText = new System.Windows.Forms.TextBox();
            this.FilterLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.FilterWindow = new PelbeDex.BorderWindow();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SkipButton = new PelbeDex.BitmapButton();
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
            this.ApplyButton.TabIndex = 52;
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
            this.ExitButton.TabIndex = 51;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // FilterText
            // 
            this.FilterText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FilterText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilterText.Location = new System.Drawing.Point(420, 200);
            this.FilterText.Name = "FilterText";
            this.FilterText.Size = new System.Drawing.Size(150, 37);
            this.FilterText.TabIndex = 50;
            this.FilterText.Text = "1";
            this.FilterText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FilterLabel
            // 
            this.FilterLabel.AutoSize = true;
            this.FilterLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilterLabel.ForeColor = System.Drawing.Color.White;
            this.FilterLabel.Location = new System.Drawing.Point(107, 200);
            this.FilterLabel.Name = "FilterLabel";
            this.FilterLabel.Size = new System.Drawing.Size(273, 37);
            this.FilterLabel.TabIndex = 56;
            this.FilterLabel.Text = "Filter Threshold:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(154, 24);
            this.PageLabel1.TabIndex = 55;
            this.PageLabel1.Text = "Filter Threshold";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 54;
            this.PageLogo.TabStop = false;
            // 
            // FilterWindow
            // 
            this.FilterWindow.BackColor = System.Drawing.Color.Transparent;
            this.FilterWindow.BottomLeft = false;
            this.FilterWindow.BottomRight = true;
            this.FilterWindow.ForeColor = System.Drawing.Color.White;
            this.FilterWindow.Location = new System.Drawing.Point(420, 190);
            this.FilterWindow.Name = "FilterWindow";
            this.FilterWindow.Radius = ((uint)(10u));
            this.FilterWindow.Size = new System.Drawing.Size(156, 50);
            this.FilterWindow.TabIndex = 60;
            this.FilterWindow.TopLeft = true;
            this.FilterWindow.TopRight = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 53;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.SkipButton.TabIndex = 61;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // Panel_FilterThreshold
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.FilterText);
            this.Controls.Add(this.FilterLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.FilterWindow);
            this.Controls.Add(this.DateTimeLabel);
            this.Name = "Panel_FilterThreshold";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
