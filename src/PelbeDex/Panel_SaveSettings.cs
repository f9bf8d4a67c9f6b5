/*
 * Final page of a calibration flow, asking whether to store a calibration record for the device.
 * Apply saves the record through CalibrationRecorder and leaves with P_FinishPrevious. Exit asks
 * for confirmation and, on Yes, leaves with P_SkipToNext without saving.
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
    /// Keeps no device values of its own; the device reference is only passed on to
    /// CalibrationRecorder.SaveRecord.
    /// </summary>
    public class Panel_SaveSettings : MiddleClass
    {
        //-=================================================================-
        // variables
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;

        private IContainer components;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private Label TempLoLabel;
        private Label PageLabel1;
        private PictureBox PageLogo;
        private Label DateTimeLabel;
        private System.Windows.Forms.Timer timer1;

        //-=================================================================-
        // accessor
        public override Boolean IsType(String id)
        {
            // Returns true only for the exact, case-sensitive id "Panel_SaveSettings"; any other
            // id, including null, gives false.
            if (String.Compare(id, "Panel_SaveSettings")==0) return true;
            return false;
        }

        //-=================================================================-
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="device">which gemini temperature device to use</param>
        /// <param name="ChangePage">delegate to change pages</param>
        public Panel_SaveSettings(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            // required
            InitializeComponent();

            // communication
            _device = device;

            // delegate to change pages
            _changepage = ChangePage;
        }

        //-=================================================================-
        /// <summary>
        /// update labels
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        //-=================================================================-
        // button processing
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // return to previous page
            if (MessageBox.Show("Are you sure you don't want to save the calibration record?",
                                        "Calibration",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The page changes only on a Yes answer; No leaves the user on this page so the
                // record can still be saved.
                Invoke(new ChangePageDelegate(_changepage),
                              new Object[] { PageListItem.P_SkipToNext });
            }
        }

        // Apply
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The success message is shown as soon as SaveRecord returns, and the page change
            // happens only after the user dismisses that message.
            CalibrationRecorder.SaveRecord(_device);
            MessageBox.Show("Calibration record saved",
                                "Calibration",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

            // return to previous page
            Invoke(new ChangePageDelegate(_changepage),
                            new Object[] { PageListItem.P_FinishPrevious });
        }

        //=================================================================-
        // required
        protected override void Dispose(Boolean disposing)
        {
            // components owns timer1, so disposing it here also releases the timer.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is designer layout for a 640 by 480 panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TempLoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // TempLoLabel
            // 
            this.TempLoLabel.AutoSize = true;
            this.TempLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoLabel.ForeColor = System.Drawing.Color.White;
            this.TempLoLabel.Location = new System.Drawing.Point(122, 225);
            this.TempLoLabel.Name = "TempLoLabel";
            this.TempLoLabel.Size = new System.Drawing.Size(394, 37);
            this.TempLoLabel.TabIndex = 26;
            this.TempLoLabel.Text = "Save calibration record?";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(204, 24);
            this.PageLabel1.TabIndex = 25;
            this.PageLabel1.Text = "Calibration Complete";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 23;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 22;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_cancel_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_cancel;
            this.ExitButton.Location = new System.Drawing.Point(12, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 21;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_list;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 24;
            this.PageLogo.TabStop = false;
            // 
            // Panel_SaveSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.TempLoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Name = "Panel_SaveSettings";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
