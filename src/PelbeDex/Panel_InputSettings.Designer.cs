using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public class Panel_InputSettings : MiddleClass
    {
        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;

        private IContainer components;

        private PictureBox PageLogo;
        private BitmapButton ExitButton;
        private BitmapButton PeakHoldButton;
        private Label PageLabel1;
        private BitmapButton AveragingButton;
        private BitmapButton EmissivityButton;
        private BitmapButton CorrectionButton;
        private Label PeakHoldLabel1;
        private Label PeakHoldLabel2;
        private Label AveragingLabel1;
        private Label EmissivityLabel1;
        private Label EmissivityLabel2;
        private Label CorrectionLabel;
        private Label PageLabel2;
        private Label DateTimeLabel;

        public override bool IsType(String id)
        {
            if (String.Compare(id, "Panel_InputSettings") == 0)
                return true;
            return false;
        }

        public Panel_InputSettings(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();
            _device = device;
            _changepage = ChangePage;
        }

        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Invoke(_changepage, PageListItem.P_Previous);
        }

        private void EmissivityButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
                Invoke(_changepage, PageListItem.P_Emissivity);
            else
                MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void AveragingButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
                Invoke(_changepage, PageListItem.P_Averaging);
            else
                MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void PeakHoldButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
                Invoke(_changepage, PageListItem.P_PeakHold);
            else
                MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void CorrectionButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
                Invoke(_changepage, PageListItem.P_Correction);
            else
                MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PeakHoldLabel1 = new System.Windows.Forms.Label();
            this.PeakHoldLabel2 = new System.Windows.Forms.Label();
            this.AveragingLabel1 = new System.Windows.Forms.Label();
            this.EmissivityLabel1 = new System.Windows.Forms.Label();
            this.EmissivityLabel2 = new System.Windows.Forms.Label();
            this.CorrectionLabel = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.CorrectionButton = new PelbeDex.BitmapButton();
            this.EmissivityButton = new PelbeDex.BitmapButton();
            this.AveragingButton = new PelbeDex.BitmapButton();
            this.PeakHoldButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(55, 24);
            this.PageLabel1.TabIndex = 45;
            this.PageLabel1.Text = "Input";
            // 
            // PeakHoldLabel1
            // 
            this.PeakHoldLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PeakHoldLabel1.ForeColor = System.Drawing.Color.White;
            this.PeakHoldLabel1.Location = new System.Drawing.Point(404, 180);
            this.PeakHoldLabel1.Name = "PeakHoldLabel1";
            this.PeakHoldLabel1.Size = new System.Drawing.Size(176, 24);
            this.PeakHoldLabel1.TabIndex = 49;
            this.PeakHoldLabel1.Text = "Hold";
            this.PeakHoldLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PeakHoldLabel2
            // 
            this.PeakHoldLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PeakHoldLabel2.ForeColor = System.Drawing.Color.White;
            this.PeakHoldLabel2.Location = new System.Drawing.Point(404, 206);
            this.PeakHoldLabel2.Name = "PeakHoldLabel2";
            this.PeakHoldLabel2.Size = new System.Drawing.Size(176, 24);
            this.PeakHoldLabel2.TabIndex = 50;
            this.PeakHoldLabel2.Text = "Processing";
            this.PeakHoldLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AveragingLabel1
            // 
            this.AveragingLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AveragingLabel1.ForeColor = System.Drawing.Color.White;
            this.AveragingLabel1.Location = new System.Drawing.Point(232, 180);
            this.AveragingLabel1.Name = "AveragingLabel1";
            this.AveragingLabel1.Size = new System.Drawing.Size(176, 24);
            this.AveragingLabel1.TabIndex = 51;
            this.AveragingLabel1.Text = "Averaging";
            this.AveragingLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EmissivityLabel1
            // 
            this.EmissivityLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmissivityLabel1.ForeColor = System.Drawing.Color.White;
            this.EmissivityLabel1.Location = new System.Drawing.Point(60, 180);
            this.EmissivityLabel1.Name = "EmissivityLabel1";
            this.EmissivityLabel1.Size = new System.Drawing.Size(176, 24);
            this.EmissivityLabel1.TabIndex = 53;
            this.EmissivityLabel1.Text = "Emissivity &&";
            this.EmissivityLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EmissivityLabel2
            // 
            this.EmissivityLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmissivityLabel2.ForeColor = System.Drawing.Color.White;
            this.EmissivityLabel2.Location = new System.Drawing.Point(60, 206);
            this.EmissivityLabel2.Name = "EmissivityLabel2";
            this.EmissivityLabel2.Size = new System.Drawing.Size(176, 24);
            this.EmissivityLabel2.TabIndex = 54;
            this.EmissivityLabel2.Text = "Compensation";
            this.EmissivityLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CorrectionLabel
            // 
            this.CorrectionLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CorrectionLabel.ForeColor = System.Drawing.Color.White;
            this.CorrectionLabel.Location = new System.Drawing.Point(232, 350);
            this.CorrectionLabel.Name = "CorrectionLabel";
            this.CorrectionLabel.Size = new System.Drawing.Size(176, 24);
            this.CorrectionLabel.TabIndex = 56;
            this.CorrectionLabel.Text = "Correction";
            this.CorrectionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(86, 24);
            this.PageLabel2.TabIndex = 57;
            this.PageLabel2.Text = "Settings";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 58;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CorrectionButton
            // 
            this.CorrectionButton.Image_ButtonDisabled = null;
            this.CorrectionButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.CorrectionButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.CorrectionButton.Location = new System.Drawing.Point(282, 270);
            this.CorrectionButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.CorrectionButton.Name = "CorrectionButton";
            this.CorrectionButton.Size = new System.Drawing.Size(76, 76);
            this.CorrectionButton.TabIndex = 48;
            this.CorrectionButton.Click += new System.EventHandler(this.CorrectionButton_Click);
            // 
            // EmissivityButton
            // 
            this.EmissivityButton.Image_ButtonDisabled = null;
            this.EmissivityButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_emissivity_p;
            this.EmissivityButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_emissivity;
            this.EmissivityButton.Location = new System.Drawing.Point(110, 100);
            this.EmissivityButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.EmissivityButton.Name = "EmissivityButton";
            this.EmissivityButton.Size = new System.Drawing.Size(76, 76);
            this.EmissivityButton.TabIndex = 47;
            this.EmissivityButton.Click += new System.EventHandler(this.EmissivityButton_Click);
            // 
            // AveragingButton
            // 
            this.AveragingButton.Image_ButtonDisabled = null;
            this.AveragingButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b_averaging_p_152px;
            this.AveragingButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b_averaging_152px;
            this.AveragingButton.Location = new System.Drawing.Point(282, 100);
            this.AveragingButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.AveragingButton.Name = "AveragingButton";
            this.AveragingButton.Size = new System.Drawing.Size(76, 76);
            this.AveragingButton.TabIndex = 46;
            this.AveragingButton.Click += new System.EventHandler(this.AveragingButton_Click);
            // 
            // PeakHoldButton
            // 
            this.PeakHoldButton.Image_ButtonDisabled = null;
            this.PeakHoldButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b_peakhold_p_152px;
            this.PeakHoldButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b_peakhold_152px;
            this.PeakHoldButton.Location = new System.Drawing.Point(454, 100);
            this.PeakHoldButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.PeakHoldButton.Name = "PeakHoldButton";
            this.PeakHoldButton.Size = new System.Drawing.Size(76, 76);
            this.PeakHoldButton.TabIndex = 44;
            this.PeakHoldButton.Click += new System.EventHandler(this.PeakHoldButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(552, 400);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 43;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_settings;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 41;
            this.PageLogo.TabStop = false;
            // 
            // Panel_InputSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.CorrectionLabel);
            this.Controls.Add(this.EmissivityLabel2);
            this.Controls.Add(this.EmissivityLabel1);
            this.Controls.Add(this.AveragingLabel1);
            this.Controls.Add(this.PeakHoldLabel2);
            this.Controls.Add(this.PeakHoldLabel1);
            this.Controls.Add(this.CorrectionButton);
            this.Controls.Add(this.EmissivityButton);
            this.Controls.Add(this.AveragingButton);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PeakHoldButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PageLogo);
            this.Name = "Panel_InputSettings";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
