namespace PelbeDex {
    partial class Panel_Averaging {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.SecondsLabel = new System.Windows.Forms.Label();
            this.UnfilteredTempLabel = new System.Windows.Forms.Label();
            this.AveragePeriodValueLabel = new System.Windows.Forms.Label();
            this.AveragePeriodWindow = new PelbeDex.BorderWindow();
            this.IncrementButton = new PelbeDex.BitmapButton();
            this.DecrementButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).BeginInit();
            this.SuspendLayout();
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
            this.PageLabel1.Size = new System.Drawing.Size(103, 24);
            this.PageLabel1.TabIndex = 36;
            this.PageLabel1.Text = "Averaging";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 21;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SecondsLabel
            // 
            this.SecondsLabel.AutoSize = true;
            this.SecondsLabel.BackColor = System.Drawing.Color.White;
            this.SecondsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecondsLabel.ForeColor = System.Drawing.Color.Black;
            this.SecondsLabel.Location = new System.Drawing.Point(383, 236);
            this.SecondsLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.SecondsLabel.Name = "SecondsLabel";
            this.SecondsLabel.Size = new System.Drawing.Size(35, 37);
            this.SecondsLabel.TabIndex = 44;
            this.SecondsLabel.Text = "s";
            // 
            // UnfilteredTempLabel
            // 
            this.UnfilteredTempLabel.AutoSize = true;
            this.UnfilteredTempLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnfilteredTempLabel.ForeColor = System.Drawing.Color.White;
            this.UnfilteredTempLabel.Location = new System.Drawing.Point(201, 157);
            this.UnfilteredTempLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.UnfilteredTempLabel.Name = "UnfilteredTempLabel";
            this.UnfilteredTempLabel.Size = new System.Drawing.Size(250, 37);
            this.UnfilteredTempLabel.TabIndex = 45;
            this.UnfilteredTempLabel.Text = "Average Period";
            // 
            // AveragePeriodValueLabel
            // 
            this.AveragePeriodValueLabel.AutoSize = true;
            this.AveragePeriodValueLabel.BackColor = System.Drawing.Color.White;
            this.AveragePeriodValueLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AveragePeriodValueLabel.ForeColor = System.Drawing.Color.Black;
            this.AveragePeriodValueLabel.Location = new System.Drawing.Point(257, 236);
            this.AveragePeriodValueLabel.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.AveragePeriodValueLabel.Name = "AveragePeriodValueLabel";
            this.AveragePeriodValueLabel.Size = new System.Drawing.Size(116, 37);
            this.AveragePeriodValueLabel.TabIndex = 46;
            this.AveragePeriodValueLabel.Text = "0.0001";
            // 
            // AveragePeriodWindow
            // 
            this.AveragePeriodWindow.BackColor = System.Drawing.Color.Transparent;
            this.AveragePeriodWindow.BottomLeft = false;
            this.AveragePeriodWindow.BottomRight = true;
            this.AveragePeriodWindow.ForeColor = System.Drawing.Color.White;
            this.AveragePeriodWindow.Location = new System.Drawing.Point(222, 214);
            this.AveragePeriodWindow.Name = "AveragePeriodWindow";
            this.AveragePeriodWindow.Radius = ((uint)(10u));
            this.AveragePeriodWindow.Size = new System.Drawing.Size(196, 76);
            this.AveragePeriodWindow.TabIndex = 42;
            this.AveragePeriodWindow.TopLeft = true;
            this.AveragePeriodWindow.TopRight = false;
            // 
            // IncrementButton
            // 
            this.IncrementButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_add_p;
            this.IncrementButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_add_p;
            this.IncrementButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_add;
            this.IncrementButton.Location = new System.Drawing.Point(438, 214);
            this.IncrementButton.Name = "IncrementButton";
            this.IncrementButton.Size = new System.Drawing.Size(76, 76);
            this.IncrementButton.TabIndex = 41;
            this.IncrementButton.Click += new System.EventHandler(this.IncrementDecrementButton_Click);
            // 
            // DecrementButton
            // 
            this.DecrementButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_subtract_p;
            this.DecrementButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_subtract_p;
            this.DecrementButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_subtract;
            this.DecrementButton.Location = new System.Drawing.Point(126, 214);
            this.DecrementButton.Name = "DecrementButton";
            this.DecrementButton.Size = new System.Drawing.Size(76, 76);
            this.DecrementButton.TabIndex = 40;
            this.DecrementButton.Click += new System.EventHandler(this.IncrementDecrementButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 39;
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
            this.ExitButton.TabIndex = 38;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo1
            // 
            this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b_averaging_152px;
            this.PageLogo1.Location = new System.Drawing.Point(10, 10);
            this.PageLogo1.Name = "PageLogo1";
            this.PageLogo1.Size = new System.Drawing.Size(76, 76);
            this.PageLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo1.TabIndex = 19;
            this.PageLogo1.TabStop = false;
            // 
            // Panel_Averaging
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.AveragePeriodValueLabel);
            this.Controls.Add(this.UnfilteredTempLabel);
            this.Controls.Add(this.SecondsLabel);
            this.Controls.Add(this.AveragePeriodWindow);
            this.Controls.Add(this.IncrementButton);
            this.Controls.Add(this.DecrementButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLogo1);
            this.Name = "Panel_Averaging";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox PageLogo1;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label PageLabel1;
        private BitmapButton ExitButton;
        private BitmapButton ApplyButton;
        private BitmapButton DecrementButton;
        private BitmapButton IncrementButton;
        private BorderWindow AveragePeriodWindow;
        private System.Windows.Forms.Label SecondsLabel;
        private System.Windows.Forms.Label UnfilteredTempLabel;
        private System.Windows.Forms.Label AveragePeriodValueLabel;
    }
}
