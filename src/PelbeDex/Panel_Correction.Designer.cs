namespace PelbeDex
{
    partial class Panel_Correction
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
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.GainWindow = new PelbeDex.BorderWindow();
            this.OffsetWindow = new PelbeDex.BorderWindow();
            this.GainLabel = new System.Windows.Forms.Label();
            this.OffsetLabel = new System.Windows.Forms.Label();
            this.GainText = new System.Windows.Forms.TextBox();
            this.OffsetText = new System.Windows.Forms.TextBox();
            this.UnitsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 30;
            this.PageLogo.TabStop = false;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(108, 24);
            this.PageLabel1.TabIndex = 31;
            this.PageLabel1.Text = "Correction";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 39;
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
            this.ApplyButton.TabIndex = 40;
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
            this.ExitButton.TabIndex = 41;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // GainWindow
            // 
            this.GainWindow.BackColor = System.Drawing.Color.Transparent;
            this.GainWindow.BottomLeft = false;
            this.GainWindow.BottomRight = true;
            this.GainWindow.ForeColor = System.Drawing.Color.White;
            this.GainWindow.Location = new System.Drawing.Point(440, 150);
            this.GainWindow.Name = "GainWindow";
            this.GainWindow.Radius = ((uint)(10u));
            this.GainWindow.Size = new System.Drawing.Size(136, 50);
            this.GainWindow.TabIndex = 55;
            this.GainWindow.TopLeft = true;
            this.GainWindow.TopRight = false;
            // 
            // OffsetWindow
            // 
            this.OffsetWindow.BackColor = System.Drawing.Color.Transparent;
            this.OffsetWindow.BottomLeft = false;
            this.OffsetWindow.BottomRight = true;
            this.OffsetWindow.ForeColor = System.Drawing.Color.White;
            this.OffsetWindow.Location = new System.Drawing.Point(440, 270);
            this.OffsetWindow.Name = "OffsetWindow";
            this.OffsetWindow.Radius = ((uint)(10u));
            this.OffsetWindow.Size = new System.Drawing.Size(136, 50);
            this.OffsetWindow.TabIndex = 59;
            this.OffsetWindow.TopLeft = true;
            this.OffsetWindow.TopRight = false;
            // 
            // GainLabel
            // 
            this.GainLabel.AutoSize = true;
            this.GainLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GainLabel.ForeColor = System.Drawing.Color.White;
            this.GainLabel.Location = new System.Drawing.Point(100, 160);
            this.GainLabel.Name = "GainLabel";
            this.GainLabel.Size = new System.Drawing.Size(271, 37);
            this.GainLabel.TabIndex = 60;
            this.GainLabel.Text = "Correction Gain:";
            // 
            // OffsetLabel
            // 
            this.OffsetLabel.AutoSize = true;
            this.OffsetLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OffsetLabel.ForeColor = System.Drawing.Color.White;
            this.OffsetLabel.Location = new System.Drawing.Point(100, 280);
            this.OffsetLabel.Name = "OffsetLabel";
            this.OffsetLabel.Size = new System.Drawing.Size(292, 37);
            this.OffsetLabel.TabIndex = 61;
            this.OffsetLabel.Text = "Correction Offset:";
            // 
            // GainText
            // 
            this.GainText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GainText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GainText.Location = new System.Drawing.Point(460, 160);
            this.GainText.Name = "GainText";
            this.GainText.Size = new System.Drawing.Size(110, 37);
            this.GainText.TabIndex = 62;
            this.GainText.Text = "1.000";
            this.GainText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // OffsetText
            // 
            this.OffsetText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.OffsetText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OffsetText.Location = new System.Drawing.Point(460, 280);
            this.OffsetText.Name = "OffsetText";
            this.OffsetText.Size = new System.Drawing.Size(110, 37);
            this.OffsetText.TabIndex = 63;
            this.OffsetText.Text = "0.0";
            this.OffsetText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // UnitsLabel
            // 
            this.UnitsLabel.AutoSize = true;
            this.UnitsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel.Location = new System.Drawing.Point(586, 280);
            this.UnitsLabel.Name = "UnitsLabel";
            this.UnitsLabel.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel.TabIndex = 64;
            this.UnitsLabel.Text = "°C";
            // 
            // Panel_Correction
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.UnitsLabel);
            this.Controls.Add(this.OffsetText);
            this.Controls.Add(this.GainText);
            this.Controls.Add(this.OffsetLabel);
            this.Controls.Add(this.GainLabel);
            this.Controls.Add(this.OffsetWindow);
            this.Controls.Add(this.GainWindow);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Name = "Panel_Correction";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.Label DateTimeLabel;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.Timer timer1;
        private BorderWindow GainWindow;
        private BorderWindow OffsetWindow;
        private System.Windows.Forms.Label GainLabel;
        private System.Windows.Forms.Label OffsetLabel;
        private System.Windows.Forms.TextBox GainText;
        private System.Windows.Forms.TextBox OffsetText;
        private System.Windows.Forms.Label UnitsLabel;
    }
}
