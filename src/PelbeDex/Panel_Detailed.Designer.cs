namespace PelbeDex
{
    partial class Panel_Detailed
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_Detailed));
            this.ExitButton = new PelbeDex.BitmapButton();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.TopLine = new PelbeDex.Line();
            this.BottomLine = new PelbeDex.Line();
            this.FilteredTempLabel = new System.Windows.Forms.Label();
            this.UnfilteredTempLabel = new System.Windows.Forms.Label();
            this.AverageTempLabel = new System.Windows.Forms.Label();
            this.MaximumTempLabel = new System.Windows.Forms.Label();
            this.MinimumTempLabel = new System.Windows.Forms.Label();
            this.SensorTemplabel = new System.Windows.Forms.Label();
            this.ReflectedTempLabel = new System.Windows.Forms.Label();
            this.UnitsLabel1 = new System.Windows.Forms.Label();
            this.UnitsLabel2 = new System.Windows.Forms.Label();
            this.UnitsLabel3 = new System.Windows.Forms.Label();
            this.UnitsLabel4 = new System.Windows.Forms.Label();
            this.UnitsLabel5 = new System.Windows.Forms.Label();
            this.UnitsLabel6 = new System.Windows.Forms.Label();
            this.UnitsLabel7 = new System.Windows.Forms.Label();
            this.FilteredTempText = new System.Windows.Forms.Label();
            this.UnfilteredTempText = new System.Windows.Forms.Label();
            this.AverageTempText = new System.Windows.Forms.Label();
            this.MaximumTempText = new System.Windows.Forms.Label();
            this.MinimumTempText = new System.Windows.Forms.Label();
            this.SensorTempText = new System.Windows.Forms.Label();
            this.ReflectedTempText = new System.Windows.Forms.Label();
            this.FilteredTempWindow = new PelbeDex.BorderWindow();
            this.LockButton = new PelbeDex.BitmapButton();
            this.SettingsButton = new PelbeDex.BitmapButton();
            this.GraphButton = new PelbeDex.BitmapButton();
            this.LockImageList = new System.Windows.Forms.ImageList(this.components);
            this.COM = new System.Windows.Forms.Label();
            this.FlashTimer = new System.Windows.Forms.Timer(this.components);
            this.BackgroundWindow = new PelbeDex.BorderWindow();
            this.DataLogImageList = new System.Windows.Forms.ImageList(this.components);
            this.LogButton = new PelbeDex.BitmapButton();
            this.ScheduledLoggingIcon = new System.Windows.Forms.PictureBox();
            this.LoggingIcon = new System.Windows.Forms.PictureBox();
            this.LaserOnOffCheckbox = new PelbeDex.BitmapBoolButton();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(542, 382);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 4;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 20;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.TopLine.TabIndex = 33;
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
            this.BottomLine.Size = new System.Drawing.Size(640, 21);
            this.BottomLine.TabIndex = 34;
            // 
            // FilteredTempLabel
            // 
            this.FilteredTempLabel.AutoSize = true;
            this.FilteredTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilteredTempLabel.ForeColor = System.Drawing.Color.White;
            this.FilteredTempLabel.Location = new System.Drawing.Point(119, 60);
            this.FilteredTempLabel.Name = "FilteredTempLabel";
            this.FilteredTempLabel.Size = new System.Drawing.Size(238, 37);
            this.FilteredTempLabel.TabIndex = 35;
            this.FilteredTempLabel.Text = "Filtered Temp:";
            // 
            // UnfilteredTempLabel
            // 
            this.UnfilteredTempLabel.AutoSize = true;
            this.UnfilteredTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnfilteredTempLabel.ForeColor = System.Drawing.Color.White;
            this.UnfilteredTempLabel.Location = new System.Drawing.Point(87, 120);
            this.UnfilteredTempLabel.Name = "UnfilteredTempLabel";
            this.UnfilteredTempLabel.Size = new System.Drawing.Size(270, 37);
            this.UnfilteredTempLabel.TabIndex = 36;
            this.UnfilteredTempLabel.Text = "Unfiltered Temp:";
            // 
            // AverageTempLabel
            // 
            this.AverageTempLabel.AutoSize = true;
            this.AverageTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AverageTempLabel.ForeColor = System.Drawing.Color.White;
            this.AverageTempLabel.Location = new System.Drawing.Point(113, 160);
            this.AverageTempLabel.Name = "AverageTempLabel";
            this.AverageTempLabel.Size = new System.Drawing.Size(244, 37);
            this.AverageTempLabel.TabIndex = 37;
            this.AverageTempLabel.Text = "Average Temp:";
            // 
            // MaximumTempLabel
            // 
            this.MaximumTempLabel.AutoSize = true;
            this.MaximumTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumTempLabel.ForeColor = System.Drawing.Color.White;
            this.MaximumTempLabel.Location = new System.Drawing.Point(90, 200);
            this.MaximumTempLabel.Name = "MaximumTempLabel";
            this.MaximumTempLabel.Size = new System.Drawing.Size(267, 37);
            this.MaximumTempLabel.TabIndex = 38;
            this.MaximumTempLabel.Text = "Maximum Temp:";
            // 
            // MinimumTempLabel
            // 
            this.MinimumTempLabel.AutoSize = true;
            this.MinimumTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumTempLabel.ForeColor = System.Drawing.Color.White;
            this.MinimumTempLabel.Location = new System.Drawing.Point(97, 240);
            this.MinimumTempLabel.Name = "MinimumTempLabel";
            this.MinimumTempLabel.Size = new System.Drawing.Size(260, 37);
            this.MinimumTempLabel.TabIndex = 39;
            this.MinimumTempLabel.Text = "Minimum Temp:";
            // 
            // SensorTemplabel
            // 
            this.SensorTemplabel.AutoSize = true;
            this.SensorTemplabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTemplabel.ForeColor = System.Drawing.Color.White;
            this.SensorTemplabel.Location = new System.Drawing.Point(130, 280);
            this.SensorTemplabel.Name = "SensorTemplabel";
            this.SensorTemplabel.Size = new System.Drawing.Size(227, 37);
            this.SensorTemplabel.TabIndex = 40;
            this.SensorTemplabel.Text = "Sensor Temp:";
            // 
            // ReflectedTempLabel
            // 
            this.ReflectedTempLabel.AutoSize = true;
            this.ReflectedTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectedTempLabel.ForeColor = System.Drawing.Color.White;
            this.ReflectedTempLabel.Location = new System.Drawing.Point(93, 320);
            this.ReflectedTempLabel.Name = "ReflectedTempLabel";
            this.ReflectedTempLabel.Size = new System.Drawing.Size(264, 37);
            this.ReflectedTempLabel.TabIndex = 41;
            this.ReflectedTempLabel.Text = "Reflected Temp:";
            // 
            // UnitsLabel1
            // 
            this.UnitsLabel1.AutoSize = true;
            this.UnitsLabel1.BackColor = System.Drawing.Color.White;
            this.UnitsLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel1.ForeColor = System.Drawing.Color.Black;
            this.UnitsLabel1.Location = new System.Drawing.Point(520, 60);
            this.UnitsLabel1.Name = "UnitsLabel1";
            this.UnitsLabel1.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel1.TabIndex = 5;
            this.UnitsLabel1.Text = "°C";
            this.UnitsLabel1.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel2
            // 
            this.UnitsLabel2.AutoSize = true;
            this.UnitsLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel2.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel2.Location = new System.Drawing.Point(520, 120);
            this.UnitsLabel2.Name = "UnitsLabel2";
            this.UnitsLabel2.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel2.TabIndex = 6;
            this.UnitsLabel2.Text = "°C";
            this.UnitsLabel2.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel3
            // 
            this.UnitsLabel3.AutoSize = true;
            this.UnitsLabel3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel3.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel3.Location = new System.Drawing.Point(520, 160);
            this.UnitsLabel3.Name = "UnitsLabel3";
            this.UnitsLabel3.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel3.TabIndex = 7;
            this.UnitsLabel3.Text = "°C";
            this.UnitsLabel3.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel4
            // 
            this.UnitsLabel4.AutoSize = true;
            this.UnitsLabel4.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel4.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel4.Location = new System.Drawing.Point(520, 200);
            this.UnitsLabel4.Name = "UnitsLabel4";
            this.UnitsLabel4.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel4.TabIndex = 8;
            this.UnitsLabel4.Text = "°C";
            this.UnitsLabel4.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel5
            // 
            this.UnitsLabel5.AutoSize = true;
            this.UnitsLabel5.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel5.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel5.Location = new System.Drawing.Point(520, 240);
            this.UnitsLabel5.Name = "UnitsLabel5";
            this.UnitsLabel5.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel5.TabIndex = 9;
            this.UnitsLabel5.Text = "°C";
            this.UnitsLabel5.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel6
            // 
            this.UnitsLabel6.AutoSize = true;
            this.UnitsLabel6.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel6.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel6.Location = new System.Drawing.Point(520, 280);
            this.UnitsLabel6.Name = "UnitsLabel6";
            this.UnitsLabel6.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel6.TabIndex = 10;
            this.UnitsLabel6.Text = "°C";
            this.UnitsLabel6.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnitsLabel7
            // 
            this.UnitsLabel7.AutoSize = true;
            this.UnitsLabel7.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel7.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel7.Location = new System.Drawing.Point(520, 320);
            this.UnitsLabel7.Name = "UnitsLabel7";
            this.UnitsLabel7.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel7.TabIndex = 11;
            this.UnitsLabel7.Text = "°C";
            this.UnitsLabel7.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // FilteredTempText
            // 
            this.FilteredTempText.BackColor = System.Drawing.Color.White;
            this.FilteredTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilteredTempText.ForeColor = System.Drawing.Color.Black;
            this.FilteredTempText.Location = new System.Drawing.Point(386, 60);
            this.FilteredTempText.Name = "FilteredTempText";
            this.FilteredTempText.Size = new System.Drawing.Size(128, 37);
            this.FilteredTempText.TabIndex = 49;
            this.FilteredTempText.Text = "------";
            this.FilteredTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.FilteredTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // UnfilteredTempText
            // 
            this.UnfilteredTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnfilteredTempText.ForeColor = System.Drawing.Color.White;
            this.UnfilteredTempText.Location = new System.Drawing.Point(386, 120);
            this.UnfilteredTempText.Name = "UnfilteredTempText";
            this.UnfilteredTempText.Size = new System.Drawing.Size(128, 37);
            this.UnfilteredTempText.TabIndex = 50;
            this.UnfilteredTempText.Text = "------";
            this.UnfilteredTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.UnfilteredTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // AverageTempText
            // 
            this.AverageTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AverageTempText.ForeColor = System.Drawing.Color.White;
            this.AverageTempText.Location = new System.Drawing.Point(386, 160);
            this.AverageTempText.Name = "AverageTempText";
            this.AverageTempText.Size = new System.Drawing.Size(128, 37);
            this.AverageTempText.TabIndex = 51;
            this.AverageTempText.Text = "------";
            this.AverageTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.AverageTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // MaximumTempText
            // 
            this.MaximumTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumTempText.ForeColor = System.Drawing.Color.White;
            this.MaximumTempText.Location = new System.Drawing.Point(386, 200);
            this.MaximumTempText.Name = "MaximumTempText";
            this.MaximumTempText.Size = new System.Drawing.Size(128, 37);
            this.MaximumTempText.TabIndex = 52;
            this.MaximumTempText.Text = "------";
            this.MaximumTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.MaximumTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // MinimumTempText
            // 
            this.MinimumTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumTempText.ForeColor = System.Drawing.Color.White;
            this.MinimumTempText.Location = new System.Drawing.Point(386, 240);
            this.MinimumTempText.Name = "MinimumTempText";
            this.MinimumTempText.Size = new System.Drawing.Size(128, 37);
            this.MinimumTempText.TabIndex = 53;
            this.MinimumTempText.Text = "------";
            this.MinimumTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.MinimumTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // SensorTempText
            // 
            this.SensorTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTempText.ForeColor = System.Drawing.Color.White;
            this.SensorTempText.Location = new System.Drawing.Point(386, 280);
            this.SensorTempText.Name = "SensorTempText";
            this.SensorTempText.Size = new System.Drawing.Size(128, 37);
            this.SensorTempText.TabIndex = 54;
            this.SensorTempText.Text = "------";
            this.SensorTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.SensorTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // ReflectedTempText
            // 
            this.ReflectedTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectedTempText.ForeColor = System.Drawing.Color.White;
            this.ReflectedTempText.Location = new System.Drawing.Point(386, 320);
            this.ReflectedTempText.Name = "ReflectedTempText";
            this.ReflectedTempText.Size = new System.Drawing.Size(128, 37);
            this.ReflectedTempText.TabIndex = 55;
            this.ReflectedTempText.Text = "------";
            this.ReflectedTempText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.ReflectedTempText.Click += new System.EventHandler(this.UnitsToggle_Click);
            // 
            // FilteredTempWindow
            // 
            this.FilteredTempWindow.BackColor = System.Drawing.Color.Transparent;
            this.FilteredTempWindow.BottomLeft = false;
            this.FilteredTempWindow.BottomRight = true;
            this.FilteredTempWindow.ForeColor = System.Drawing.Color.White;
            this.FilteredTempWindow.Location = new System.Drawing.Point(380, 50);
            this.FilteredTempWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.FilteredTempWindow.Name = "FilteredTempWindow";
            this.FilteredTempWindow.Radius = ((uint)(10u));
            this.FilteredTempWindow.Size = new System.Drawing.Size(200, 50);
            this.FilteredTempWindow.TabIndex = 56;
            this.FilteredTempWindow.TopLeft = true;
            this.FilteredTempWindow.TopRight = false;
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
            this.LockButton.TabIndex = 0;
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
            this.SettingsButton.TabIndex = 3;
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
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
            this.GraphButton.TabIndex = 2;
            this.GraphButton.Click += new System.EventHandler(this.GraphButton_Click);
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
            // COM
            // 
            this.COM.AutoSize = true;
            this.COM.BackColor = System.Drawing.Color.Black;
            this.COM.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.COM.Location = new System.Drawing.Point(598, 337);
            this.COM.Name = "COM";
            this.COM.Size = new System.Drawing.Size(39, 20);
            this.COM.TabIndex = 61;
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
            this.BackgroundWindow.TabIndex = 62;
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
            // LogButton
            // 
            this.LogButton.Image_ButtonDisabled = null;
            this.LogButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_go_p;
            this.LogButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_go;
            this.LogButton.Location = new System.Drawing.Point(126, 382);
            this.LogButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.LogButton.Name = "LogButton";
            this.LogButton.Size = new System.Drawing.Size(76, 76);
            this.LogButton.TabIndex = 1;
            this.LogButton.Click += new System.EventHandler(this.LogButton_Click);
            // 
            // ScheduledLoggingIcon
            // 
            this.ScheduledLoggingIcon.Image = global::PelbeDex.Properties.Resources.i_scheduled;
            this.ScheduledLoggingIcon.Location = new System.Drawing.Point(72, 4);
            this.ScheduledLoggingIcon.Name = "ScheduledLoggingIcon";
            this.ScheduledLoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.ScheduledLoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ScheduledLoggingIcon.TabIndex = 65;
            this.ScheduledLoggingIcon.TabStop = false;
            // 
            // LoggingIcon
            // 
            this.LoggingIcon.Image = global::PelbeDex.Properties.Resources.i_logging;
            this.LoggingIcon.Location = new System.Drawing.Point(108, 4);
            this.LoggingIcon.Name = "LoggingIcon";
            this.LoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.LoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LoggingIcon.TabIndex = 64;
            this.LoggingIcon.TabStop = false;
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
            this.LaserOnOffCheckbox.TabIndex = 66;
            this.LaserOnOffCheckbox.Click += new System.EventHandler(this.LaserOnOffCheckbox_Click);
            // 
            // Panel_Detailed
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.LaserOnOffCheckbox);
            this.Controls.Add(this.ScheduledLoggingIcon);
            this.Controls.Add(this.LoggingIcon);
            this.Controls.Add(this.LogButton);
            this.Controls.Add(this.COM);
            this.Controls.Add(this.LockButton);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.GraphButton);
            this.Controls.Add(this.ReflectedTempText);
            this.Controls.Add(this.SensorTempText);
            this.Controls.Add(this.MinimumTempText);
            this.Controls.Add(this.MaximumTempText);
            this.Controls.Add(this.AverageTempText);
            this.Controls.Add(this.UnfilteredTempText);
            this.Controls.Add(this.FilteredTempText);
            this.Controls.Add(this.UnitsLabel7);
            this.Controls.Add(this.UnitsLabel6);
            this.Controls.Add(this.UnitsLabel5);
            this.Controls.Add(this.UnitsLabel4);
            this.Controls.Add(this.UnitsLabel3);
            this.Controls.Add(this.UnitsLabel2);
            this.Controls.Add(this.UnitsLabel1);
            this.Controls.Add(this.ReflectedTempLabel);
            this.Controls.Add(this.SensorTemplabel);
            this.Controls.Add(this.MinimumTempLabel);
            this.Controls.Add(this.MaximumTempLabel);
            this.Controls.Add(this.AverageTempLabel);
            this.Controls.Add(this.UnfilteredTempLabel);
            this.Controls.Add(this.FilteredTempLabel);
            this.Controls.Add(this.BottomLine);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.FilteredTempWindow);
            this.Controls.Add(this.BackgroundWindow);
            this.Controls.Add(this.TopLine);
            this.Name = "Panel_Detailed";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BitmapButton ExitButton;
        private System.Windows.Forms.Label DateTimeLabel;
        private Line TopLine;
        private Line BottomLine;
        private System.Windows.Forms.Label FilteredTempLabel;
        private System.Windows.Forms.Label UnfilteredTempLabel;
        private System.Windows.Forms.Label AverageTempLabel;
        private System.Windows.Forms.Label MaximumTempLabel;
        private System.Windows.Forms.Label MinimumTempLabel;
        private System.Windows.Forms.Label SensorTemplabel;
        private System.Windows.Forms.Label ReflectedTempLabel;
        private System.Windows.Forms.Label UnitsLabel1;
        private System.Windows.Forms.Label UnitsLabel2;
        private System.Windows.Forms.Label UnitsLabel3;
        private System.Windows.Forms.Label UnitsLabel4;
        private System.Windows.Forms.Label UnitsLabel5;
        private System.Windows.Forms.Label UnitsLabel6;
        private System.Windows.Forms.Label UnitsLabel7;
        private System.Windows.Forms.Label FilteredTempText;
        private System.Windows.Forms.Label UnfilteredTempText;
        private System.Windows.Forms.Label AverageTempText;
        private System.Windows.Forms.Label MaximumTempText;
        private System.Windows.Forms.Label MinimumTempText;
        private System.Windows.Forms.Label SensorTempText;
        private System.Windows.Forms.Label ReflectedTempText;
        private BorderWindow FilteredTempWindow;
        private BitmapButton LockButton;
        private BitmapButton SettingsButton;
        private BitmapButton GraphButton;
        private System.Windows.Forms.ImageList LockImageList;
        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        protected LockControl _lockControl;
        protected Units _units;
        private System.Windows.Forms.Label COM;
        private System.Windows.Forms.Timer FlashTimer;
        protected DataLogging _logger;
        private BorderWindow BackgroundWindow;
        private System.Windows.Forms.ImageList DataLogImageList;
        private BitmapButton LogButton;
        private System.Windows.Forms.PictureBox ScheduledLoggingIcon;
        private System.Windows.Forms.PictureBox LoggingIcon;
        private BitmapBoolButton LaserOnOffCheckbox;
        protected bool _flash;
    }
}
