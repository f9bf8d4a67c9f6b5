namespace PelbeDex
{
    partial class Panel_SpecialRange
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TempHiText = new System.Windows.Forms.TextBox();
            this.TempLoText = new System.Windows.Forms.TextBox();
            this.TempHiLabel = new System.Windows.Forms.Label();
            this.TempLoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.TempLoWindow = new PelbeDex.BorderWindow();
            this.TempHiWindow = new PelbeDex.BorderWindow();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.UnitsLabel2 = new System.Windows.Forms.Label();
            this.UnitsLabel1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // TempHiText
            // 
            this.TempHiText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TempHiText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempHiText.Location = new System.Drawing.Point(380, 290);
            this.TempHiText.Name = "TempHiText";
            this.TempHiText.Size = new System.Drawing.Size(150, 37);
            this.TempHiText.TabIndex = 45;
            this.TempHiText.Text = "9999";
            this.TempHiText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TempLoText
            // 
            this.TempLoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TempLoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoText.Location = new System.Drawing.Point(380, 200);
            this.TempLoText.Name = "TempLoText";
            this.TempLoText.Size = new System.Drawing.Size(150, 37);
            this.TempLoText.TabIndex = 44;
            this.TempLoText.Text = "9999";
            this.TempLoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TempHiLabel
            // 
            this.TempHiLabel.AutoSize = true;
            this.TempHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempHiLabel.ForeColor = System.Drawing.Color.White;
            this.TempHiLabel.Location = new System.Drawing.Point(97, 290);
            this.TempHiLabel.Name = "TempHiLabel";
            this.TempHiLabel.Size = new System.Drawing.Size(202, 37);
            this.TempHiLabel.TabIndex = 52;
            this.TempHiLabel.Text = "Range High:";
            // 
            // TempLoLabel
            // 
            this.TempLoLabel.AutoSize = true;
            this.TempLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoLabel.ForeColor = System.Drawing.Color.White;
            this.TempLoLabel.Location = new System.Drawing.Point(97, 200);
            this.TempLoLabel.Name = "TempLoLabel";
            this.TempLoLabel.Size = new System.Drawing.Size(196, 37);
            this.TempLoLabel.TabIndex = 51;
            this.TempLoLabel.Text = "Range Low:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(146, 24);
            this.PageLabel1.TabIndex = 50;
            this.PageLabel1.Text = "Special Range";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 48;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TempLoWindow
            // 
            this.TempLoWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempLoWindow.BottomLeft = false;
            this.TempLoWindow.BottomRight = true;
            this.TempLoWindow.ForeColor = System.Drawing.Color.White;
            this.TempLoWindow.Location = new System.Drawing.Point(380, 190);
            this.TempLoWindow.Name = "TempLoWindow";
            this.TempLoWindow.Radius = 10U;
            this.TempLoWindow.Size = new System.Drawing.Size(156, 50);
            this.TempLoWindow.TabIndex = 58;
            this.TempLoWindow.TopLeft = true;
            this.TempLoWindow.TopRight = false;
            // 
            // TempHiWindow
            // 
            this.TempHiWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempHiWindow.BottomLeft = false;
            this.TempHiWindow.BottomRight = true;
            this.TempHiWindow.ForeColor = System.Drawing.Color.White;
            this.TempHiWindow.Location = new System.Drawing.Point(380, 280);
            this.TempHiWindow.Name = "TempHiWindow";
            this.TempHiWindow.Radius = 10U;
            this.TempHiWindow.Size = new System.Drawing.Size(156, 50);
            this.TempHiWindow.TabIndex = 59;
            this.TempHiWindow.TopLeft = true;
            this.TempHiWindow.TopRight = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 47;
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
            this.ExitButton.TabIndex = 46;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_ma;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 49;
            this.PageLogo.TabStop = false;
            // 
            // UnitsLabel2
            // 
            this.UnitsLabel2.AutoSize = true;
            this.UnitsLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel2.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel2.Location = new System.Drawing.Point(547, 290);
            this.UnitsLabel2.Name = "UnitsLabel2";
            this.UnitsLabel2.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel2.TabIndex = 54;
            this.UnitsLabel2.Text = "°C";
            // 
            // UnitsLabel1
            // 
            this.UnitsLabel1.AutoSize = true;
            this.UnitsLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel1.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel1.Location = new System.Drawing.Point(547, 200);
            this.UnitsLabel1.Name = "UnitsLabel1";
            this.UnitsLabel1.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel1.TabIndex = 53;
            this.UnitsLabel1.Text = "°C";
            // 
            // Panel_SpecialRange
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.UnitsLabel2);
            this.Controls.Add(this.UnitsLabel1);
            this.Controls.Add(this.TempHiText);
            this.Controls.Add(this.TempLoText);
            this.Controls.Add(this.TempHiLabel);
            this.Controls.Add(this.TempLoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.TempLoWindow);
            this.Controls.Add(this.TempHiWindow);
            this.Name = "Panel_SpecialRange";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.TextBox TempHiText;
        private System.Windows.Forms.TextBox TempLoText;
        private System.Windows.Forms.Label TempHiLabel;
        private System.Windows.Forms.Label TempLoLabel;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private BorderWindow TempLoWindow;
        private BorderWindow TempHiWindow;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label UnitsLabel2;
        private System.Windows.Forms.Label UnitsLabel1;
    }
}
