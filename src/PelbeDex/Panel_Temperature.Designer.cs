namespace PelbeDex
{
    partial class Panel_Temperature
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label TemperatureLabel;
        private System.Windows.Forms.Label DateTimeLabel;

        private System.Windows.Forms.ImageList LockImageList;

        private BitmapButton GraphButton;

        private System.Windows.Forms.Label V_OTSLabel;
        private System.Windows.Forms.Label SensorTempLabel;
        private System.Windows.Forms.Label V_ATSLabel;
        private System.Windows.Forms.Label PCBTempLabel;

        private BitmapButton DetailedButton;

        private Line TopLine;
        private Line BottomLine;

        private BitmapButton SettingsButton;

        private BitmapButton LockButton;
        private System.Windows.Forms.Label COM;

        private System.Windows.Forms.Timer FlashTimer;

        private BorderWindow BackgroundWindow;
        private BitmapButton LogButton;
        private System.Windows.Forms.ImageList DataLogImageList;
        private System.Windows.Forms.PictureBox LoggingIcon;
        private System.Windows.Forms.PictureBox ScheduledLoggingIcon;
        private BitmapButton StatsButton;
        private BitmapButton CalibrateButton;
        private System.Windows.Forms.Label match_count_label;
        private System.Windows.Forms.Label spike_count_label;
        private System.Windows.Forms.Label UnitsLabel;
        private BitmapBoolButton LaserOnOffCheckbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_Temperature));
            this.LockImageList = new System.Windows.Forms.ImageList(this.components);
            this.TopLine = new PelbeDex.Line();
            this.PCBTempLabel = new System.Windows.Forms.Label();
            this.V_ATSLabel = new System.Windows.Forms.Label();
            this.SensorTempLabel = new System.Windows.Forms.Label();
            this.V_OTSLabel = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.TemperatureLabel = new System.Windows.Forms.Label();
            this.BottomLine = new PelbeDex.Line();
            this.COM = new System.Windows.Forms.Label();
            this.FlashTimer = new System.Windows.Forms.Timer(this.components);
            this.BackgroundWindow = new PelbeDex.BorderWindow();
            this.DataLogImageList = new System.Windows.Forms.ImageList(this.components);
            this.match_count_label = new System.Windows.Forms.Label();
            this.spike_count_label = new System.Windows.Forms.Label();
            this.UnitsLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LaserOnOffCheckbox = new PelbeDex.BitmapBoolButton();
            this.CalibrateButton = new PelbeDex.BitmapButton();
            this.StatsButton = new PelbeDex.BitmapButton();
            this.ScheduledLoggingIcon = new System.Windows.Forms.PictureBox();
            this.LoggingIcon = new System.Windows.Forms.PictureBox();
            this.LogButton = new PelbeDex.BitmapButton();
            this.LockButton = new PelbeDex.BitmapButton();
            this.SettingsButton = new PelbeDex.BitmapButton();
            this.DetailedButton = new PelbeDex.BitmapButton();
            this.GraphButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // LockImageList
            // 
            this.LockImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LockImageList.ImageStream")));
            this.LockImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.LockImageList.Images.SetKeyName(0, "b152-lock.png");
            this.LockImageList.Images.SetKeyName(1, "b152-lock-p.png");
            this.LockImageList.Images.SetKeyName(2, "b152-unlock.png");
            this.LockImageList.Images.SetKeyName(3, "b152-unlock-p.png");
            // 
            // TopLine
            // 
            this.TopLine.BackColor = System.Drawing.Color.Transparent;
            this.TopLine.ForeColor = System.Drawing.Color.White;
            this.TopLine.LineSize = new System.Drawing.Size(640, 0);
            this.TopLine.LineWidth = 4;
            this.TopLine.Location = new System.Drawing.Point(0, 35);
            this.TopLine.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.TopLine.Name = "TopLine";
            this.TopLine.Size = new System.Drawing.Size(640, 21);
            this.TopLine.TabIndex = 32;
            // 
            // PCBTempLabel
            // 
            this.PCBTempLabel.AutoSize = true;
            this.PCBTempLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCBTempLabel.ForeColor = System.Drawing.Color.White;
            this.PCBTempLabel.Location = new System.Drawing.Point(317, 314);
            this.PCBTempLabel.Name = "PCBTempLabel";
            this.PCBTempLabel.Size = new System.Drawing.Size(52, 24);
            this.PCBTempLabel.TabIndex = 25;
            this.PCBTempLabel.Text = "------";
            // 
            // V_ATSLabel
            // 
            this.V_ATSLabel.AutoSize = true;
            this.V_ATSLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.V_ATSLabel.ForeColor = System.Drawing.Color.White;
            this.V_ATSLabel.Location = new System.Drawing.Point(102, 314);
            this.V_ATSLabel.Name = "V_ATSLabel";
            this.V_ATSLabel.Size = new System.Drawing.Size(52, 24);
            this.V_ATSLabel.TabIndex = 24;
            this.V_ATSLabel.Text = "------";
            // 
            // SensorTempLabel
            // 
            this.SensorTempLabel.AutoSize = true;
            this.SensorTempLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTempLabel.ForeColor = System.Drawing.Color.White;
            this.SensorTempLabel.Location = new System.Drawing.Point(317, 290);
            this.SensorTempLabel.Name = "SensorTempLabel";
            this.SensorTempLabel.Size = new System.Drawing.Size(52, 24);
            this.SensorTempLabel.TabIndex = 23;
            this.SensorTempLabel.Text = "------";
            // 
            // V_OTSLabel
            // 
            this.V_OTSLabel.AutoSize = true;
            this.V_OTSLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.V_OTSLabel.ForeColor = System.Drawing.Color.White;
            this.V_OTSLabel.Location = new System.Drawing.Point(102, 290);
            this.V_OTSLabel.Name = "V_OTSLabel";
            this.V_OTSLabel.Size = new System.Drawing.Size(52, 24);
            this.V_OTSLabel.TabIndex = 22;
            this.V_OTSLabel.Text = "------";
            this.V_OTSLabel.Click += new System.EventHandler(this.V_OTSLabel_Click);
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 15;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TemperatureLabel
            // 
            this.TemperatureLabel.BackColor = System.Drawing.Color.Transparent;
            this.TemperatureLabel.Font = new System.Drawing.Font("Arial", 114F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TemperatureLabel.ForeColor = System.Drawing.Color.White;
            this.TemperatureLabel.Location = new System.Drawing.Point(0, 125);
            this.TemperatureLabel.Name = "TemperatureLabel";
            this.TemperatureLabel.Size = new System.Drawing.Size(462, 189);
            this.TemperatureLabel.TabIndex = 0;
            this.TemperatureLabel.Text = "High";
            this.TemperatureLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.TemperatureLabel.Click += new System.EventHandler(this.TemperatureLabel_Click);
            // 
            // BottomLine
            // 
            this.BottomLine.BackColor = System.Drawing.Color.Transparent;
            this.BottomLine.ForeColor = System.Drawing.Color.White;
            this.BottomLine.LineSize = new System.Drawing.Size(640, 0);
            this.BottomLine.LineWidth = 4;
            this.BottomLine.Location = new System.Drawing.Point(0, 358);
            this.BottomLine.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.BottomLine.Name = "BottomLine";
            this.BottomLine.Size = new System.Drawing.Size(640, 10);
            this.BottomLine.TabIndex = 33;
            // 
            // COM
            // 
            this.COM.AutoSize = true;
            this.COM.BackColor = System.Drawing.Color.Black;
            this.COM.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.COM.Location = new System.Drawing.Point(598, 335);
            this.COM.Name = "COM";
            this.COM.Size = new System.Drawing.Size(39, 20);
            this.COM.TabIndex = 36;
            this.COM.Text = "COM";
            // 
            // FlashTimer
            // 
            this.FlashTimer.Enabled = true;
            this.FlashTimer.Interval = 500;
            this.FlashTimer.Tick += new System.EventHandler(this.FlashTimer_Tick);
            // 
            // BackgroundWindow
            // 
            this.BackgroundWindow.BackColor = System.Drawing.Color.Black;
            this.BackgroundWindow.BottomLeft = false;
            this.BackgroundWindow.BottomRight = false;
            this.BackgroundWindow.Location = new System.Drawing.Point(0, 37);
            this.BackgroundWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.BackgroundWindow.Name = "BackgroundWindow";
            this.BackgroundWindow.Radius = ((uint)(0u));
            this.BackgroundWindow.Size = new System.Drawing.Size(640, 320);
            this.BackgroundWindow.TabIndex = 37;
            this.BackgroundWindow.TopLeft = false;
            this.BackgroundWindow.TopRight = false;
            // 
            // DataLogImageList
            // 
            this.DataLogImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DataLogImageList.ImageStream")));
            this.DataLogImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DataLogImageList.Images.SetKeyName(0, "b152-go.png");
            this.DataLogImageList.Images.SetKeyName(1, "b152-go-p.png");
            this.DataLogImageList.Images.SetKeyName(2, "b152-go-d.png");
            this.DataLogImageList.Images.SetKeyName(3, "b152-stop.png");
            this.DataLogImageList.Images.SetKeyName(4, "b152-stop-p.png");
            this.DataLogImageList.Images.SetKeyName(5, "b152-stop-d.png");
            this.DataLogImageList.Images.SetKeyName(6, "b152-scheduled-d.png");
            // 
            // match_count_label
            // 
            this.match_count_label.AutoSize = true;
            this.match_count_label.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.match_count_label.ForeColor = System.Drawing.Color.White;
            this.match_count_label.Location = new System.Drawing.Point(25, 48);
            this.match_count_label.Name = "match_count_label";
            this.match_count_label.Size = new System.Drawing.Size(52, 24);
            this.match_count_label.TabIndex = 41;
            this.match_count_label.Text = "------";
            // 
            // spike_count_label
            // 
            this.spike_count_label.AutoSize = true;
            this.spike_count_label.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spike_count_label.ForeColor = System.Drawing.Color.White;
            this.spike_count_label.Location = new System.Drawing.Point(25, 72);
            this.spike_count_label.Name = "spike_count_label";
            this.spike_count_label.Size = new System.Drawing.Size(52, 24);
            this.spike_count_label.TabIndex = 43;
            this.spike_count_label.Text = "------";
            // 
            // UnitsLabel
            // 
            this.UnitsLabel.BackColor = System.Drawing.Color.Transparent;
            this.UnitsLabel.Font = new System.Drawing.Font("Arial", 114F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel.Location = new System.Drawing.Point(432, 125);
            this.UnitsLabel.Name = "UnitsLabel";
            this.UnitsLabel.Size = new System.Drawing.Size(254, 147);
            this.UnitsLabel.TabIndex = 44;
            this.UnitsLabel.Text = "°C";
            this.UnitsLabel.Click += new System.EventHandler(this.TemperatureLabel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(457, 290);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 24);
            this.label1.TabIndex = 46;
            this.label1.Text = "------";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(457, 314);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 24);
            this.label2.TabIndex = 47;
            this.label2.Text = "------";
            // 
            // LaserOnOffCheckbox
            // 
            this.LaserOnOffCheckbox.Checked = false;
            this.LaserOnOffCheckbox.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b152_laseroff;
            this.LaserOnOffCheckbox.Image_ButtonFalseDisabled = null;
            this.LaserOnOffCheckbox.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b152_laseroff_p;
            this.LaserOnOffCheckbox.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b152_laseron;
            this.LaserOnOffCheckbox.Image_ButtonTrueDisabled = null;
            this.LaserOnOffCheckbox.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b152_laseron_p;
            this.LaserOnOffCheckbox.Location = new System.Drawing.Point(438, 382);
            this.LaserOnOffCheckbox.Name = "LaserOnOffCheckbox";
            this.LaserOnOffCheckbox.Size = new System.Drawing.Size(76, 76);
            this.LaserOnOffCheckbox.TabIndex = 45;
            this.LaserOnOffCheckbox.Click += new System.EventHandler(this.LaserOnOffCheckbox_Click);
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Image_ButtonDisabled = null;
            this.CalibrateButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.CalibrateButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.CalibrateButton.Location = new System.Drawing.Point(3, 279);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
            this.CalibrateButton.TabIndex = 0;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // StatsButton
            // 
            this.StatsButton.Image_ButtonDisabled = null;
            this.StatsButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_comport_p;
            this.StatsButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_comport;
            this.StatsButton.Location = new System.Drawing.Point(561, 279);
            this.StatsButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.StatsButton.Name = "StatsButton";
            this.StatsButton.Size = new System.Drawing.Size(76, 76);
            this.StatsButton.TabIndex = 1;
            this.StatsButton.Click += new System.EventHandler(this.StatsButton_Click);
            // 
            // ScheduledLoggingIcon
            // 
            this.ScheduledLoggingIcon.Image = global::PelbeDex.Properties.Resources.i_scheduled;
            this.ScheduledLoggingIcon.Location = new System.Drawing.Point(72, 4);
            this.ScheduledLoggingIcon.Name = "ScheduledLoggingIcon";
            this.ScheduledLoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.ScheduledLoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ScheduledLoggingIcon.TabIndex = 40;
            this.ScheduledLoggingIcon.TabStop = false;
            // 
            // LoggingIcon
            // 
            this.LoggingIcon.Image = global::PelbeDex.Properties.Resources.i_logging;
            this.LoggingIcon.Location = new System.Drawing.Point(108, 4);
            this.LoggingIcon.Name = "LoggingIcon";
            this.LoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.LoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LoggingIcon.TabIndex = 39;
            this.LoggingIcon.TabStop = false;
            // 
            // LogButton
            // 
            this.LogButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_go_d;
            this.LogButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_go_p;
            this.LogButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_go;
            this.LogButton.Location = new System.Drawing.Point(126, 382);
            this.LogButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.LogButton.Name = "LogButton";
            this.LogButton.Size = new System.Drawing.Size(76, 76);
            this.LogButton.TabIndex = 3;
            this.LogButton.Click += new System.EventHandler(this.LogButton_Click);
            // 
            // LockButton
            // 
            this.LockButton.Image_ButtonDisabled = null;
            this.LockButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_unlock_p;
            this.LockButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_unlock;
            this.LockButton.Location = new System.Drawing.Point(22, 382);
            this.LockButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.LockButton.Name = "LockButton";
            this.LockButton.Size = new System.Drawing.Size(76, 76);
            this.LockButton.TabIndex = 2;
            this.LockButton.Click += new System.EventHandler(this.LockButton_Click);
            // 
            // SettingsButton
            // 
            this.SettingsButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_settings_d;
            this.SettingsButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_settings_p;
            this.SettingsButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_settings;
            this.SettingsButton.Location = new System.Drawing.Point(334, 382);
            this.SettingsButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(76, 76);
            this.SettingsButton.TabIndex = 5;
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // DetailedButton
            // 
            this.DetailedButton.Image_ButtonDisabled = null;
            this.DetailedButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
            this.DetailedButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
            this.DetailedButton.Location = new System.Drawing.Point(542, 382);
            this.DetailedButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.DetailedButton.Name = "DetailedButton";
            this.DetailedButton.Size = new System.Drawing.Size(76, 76);
            this.DetailedButton.TabIndex = 6;
            this.DetailedButton.Click += new System.EventHandler(this.DetailedButton_Click);
            // 
            // GraphButton
            // 
            this.GraphButton.Image_ButtonDisabled = null;
            this.GraphButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_graph_p;
            this.GraphButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_graph;
            this.GraphButton.Location = new System.Drawing.Point(230, 382);
            this.GraphButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.GraphButton.Name = "GraphButton";
            this.GraphButton.Size = new System.Drawing.Size(76, 76);
            this.GraphButton.TabIndex = 4;
            this.GraphButton.Click += new System.EventHandler(this.GraphButton_Click);
            // 
            // Panel_Temperature
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LaserOnOffCheckbox);
            this.Controls.Add(this.UnitsLabel);
            this.Controls.Add(this.spike_count_label);
            this.Controls.Add(this.match_count_label);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.StatsButton);
            this.Controls.Add(this.ScheduledLoggingIcon);
            this.Controls.Add(this.LoggingIcon);
            this.Controls.Add(this.LogButton);
            this.Controls.Add(this.COM);
            this.Controls.Add(this.LockButton);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.DetailedButton);
            this.Controls.Add(this.PCBTempLabel);
            this.Controls.Add(this.V_ATSLabel);
            this.Controls.Add(this.SensorTempLabel);
            this.Controls.Add(this.V_OTSLabel);
            this.Controls.Add(this.GraphButton);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.BottomLine);
            this.Controls.Add(this.TopLine);
            this.Controls.Add(this.TemperatureLabel);
            this.Controls.Add(this.BackgroundWindow);
            this.Name = "Panel_Temperature";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
