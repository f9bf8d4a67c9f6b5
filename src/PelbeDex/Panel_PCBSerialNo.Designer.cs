namespace PelbeDex {
    partial class Panel_PCBSerialNo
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
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.EnclosureSerialNoText = new System.Windows.Forms.TextBox();
            this.PCBSerialNoText = new System.Windows.Forms.TextBox();
            this.EnclosureSerialNoLabel = new System.Windows.Forms.Label();
            this.PCBSerialNoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.TempLoWindow = new PelbeDex.BorderWindow();
            this.TempHiWindow = new PelbeDex.BorderWindow();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.SkipButton = new global::PelbeDex.BitmapButton();
            this.MetalworkBatchNoText = new System.Windows.Forms.TextBox();
            this.MetalworkLabel = new System.Windows.Forms.Label();
            this.MetalworkBatchNoWindow = new global::PelbeDex.BorderWindow();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // EnclosureSerialNoText
            // 
            this.EnclosureSerialNoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EnclosureSerialNoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnclosureSerialNoText.Location = new System.Drawing.Point(326, 219);
            this.EnclosureSerialNoText.Name = "EnclosureSerialNoText";
            this.EnclosureSerialNoText.Size = new System.Drawing.Size(206, 37);
            this.EnclosureSerialNoText.TabIndex = 2;
            this.EnclosureSerialNoText.Text = "2022000000";
            this.EnclosureSerialNoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PCBSerialNoText
            // 
            this.PCBSerialNoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PCBSerialNoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCBSerialNoText.Location = new System.Drawing.Point(382, 129);
            this.PCBSerialNoText.Name = "PCBSerialNoText";
            this.PCBSerialNoText.Size = new System.Drawing.Size(150, 37);
            this.PCBSerialNoText.TabIndex = 1;
            this.PCBSerialNoText.Text = "000000";
            this.PCBSerialNoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EnclosureSerialNoLabel
            // 
            this.EnclosureSerialNoLabel.AutoSize = true;
            this.EnclosureSerialNoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnclosureSerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.EnclosureSerialNoLabel.Location = new System.Drawing.Point(99, 219);
            this.EnclosureSerialNoLabel.Name = "EnclosureSerialNoLabel";
            this.EnclosureSerialNoLabel.Size = new System.Drawing.Size(182, 37);
            this.EnclosureSerialNoLabel.TabIndex = 86;
            this.EnclosureSerialNoLabel.Text = "Enclosure:";
            // 
            // PCBSerialNoLabel
            // 
            this.PCBSerialNoLabel.AutoSize = true;
            this.PCBSerialNoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCBSerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.PCBSerialNoLabel.Location = new System.Drawing.Point(99, 129);
            this.PCBSerialNoLabel.Name = "PCBSerialNoLabel";
            this.PCBSerialNoLabel.Size = new System.Drawing.Size(92, 37);
            this.PCBSerialNoLabel.TabIndex = 85;
            this.PCBSerialNoLabel.Text = "PCB:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(117, 24);
            this.PageLabel1.TabIndex = 84;
            this.PageLabel1.Text = "Traceability";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 82;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TempLoWindow
            // 
            this.TempLoWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempLoWindow.BottomLeft = false;
            this.TempLoWindow.BottomRight = true;
            this.TempLoWindow.ForeColor = System.Drawing.Color.White;
            this.TempLoWindow.Location = new System.Drawing.Point(326, 119);
            this.TempLoWindow.Name = "TempLoWindow";
            this.TempLoWindow.Radius = ((uint)(10u));
            this.TempLoWindow.Size = new System.Drawing.Size(212, 50);
            this.TempLoWindow.TabIndex = 87;
            this.TempLoWindow.TabStop = false;
            this.TempLoWindow.TopLeft = true;
            this.TempLoWindow.TopRight = false;
            // 
            // TempHiWindow
            // 
            this.TempHiWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempHiWindow.BottomLeft = false;
            this.TempHiWindow.BottomRight = true;
            this.TempHiWindow.ForeColor = System.Drawing.Color.White;
            this.TempHiWindow.Location = new System.Drawing.Point(326, 209);
            this.TempHiWindow.Name = "TempHiWindow";
            this.TempHiWindow.Radius = ((uint)(10u));
            this.TempHiWindow.Size = new System.Drawing.Size(212, 50);
            this.TempHiWindow.TabIndex = 88;
            this.TempHiWindow.TabStop = false;
            this.TempHiWindow.TopLeft = true;
            this.TempHiWindow.TopRight = false;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 81;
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
            this.ExitButton.TabIndex = 80;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_list;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Margin = new System.Windows.Forms.Padding(10, 10, 3, 3);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 83;
            this.PageLogo.TabStop = false;
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(372, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 89;
            this.SkipButton.TabStop = false;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // MetalworkBatchNoText
            // 
            this.MetalworkBatchNoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MetalworkBatchNoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MetalworkBatchNoText.Location = new System.Drawing.Point(326, 305);
            this.MetalworkBatchNoText.Name = "MetalworkBatchNoText";
            this.MetalworkBatchNoText.Size = new System.Drawing.Size(206, 37);
            this.MetalworkBatchNoText.TabIndex = 3;
            this.MetalworkBatchNoText.Text = "2022000000";
            this.MetalworkBatchNoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // MetalworkLabel
            // 
            this.MetalworkLabel.AutoSize = true;
            this.MetalworkLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MetalworkLabel.ForeColor = System.Drawing.Color.White;
            this.MetalworkLabel.Location = new System.Drawing.Point(99, 305);
            this.MetalworkLabel.Name = "MetalworkLabel";
            this.MetalworkLabel.Size = new System.Drawing.Size(186, 37);
            this.MetalworkLabel.TabIndex = 91;
            this.MetalworkLabel.Text = "Metalwork:";
            // 
            // MetalworkBatchNoWindow
            // 
            this.MetalworkBatchNoWindow.BackColor = System.Drawing.Color.Transparent;
            this.MetalworkBatchNoWindow.BottomLeft = false;
            this.MetalworkBatchNoWindow.BottomRight = true;
            this.MetalworkBatchNoWindow.ForeColor = System.Drawing.Color.White;
            this.MetalworkBatchNoWindow.Location = new System.Drawing.Point(326, 295);
            this.MetalworkBatchNoWindow.Name = "MetalworkBatchNoWindow";
            this.MetalworkBatchNoWindow.Radius = ((uint)(10u));
            this.MetalworkBatchNoWindow.Size = new System.Drawing.Size(212, 50);
            this.MetalworkBatchNoWindow.TabIndex = 92;
            this.MetalworkBatchNoWindow.TabStop = false;
            this.MetalworkBatchNoWindow.TopLeft = true;
            this.MetalworkBatchNoWindow.TopRight = false;
            // 
            // Panel_PCBSerialNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.MetalworkBatchNoText);
            this.Controls.Add(this.MetalworkLabel);
            this.Controls.Add(this.MetalworkBatchNoWindow);
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.EnclosureSerialNoText);
            this.Controls.Add(this.PCBSerialNoText);
            this.Controls.Add(this.EnclosureSerialNoLabel);
            this.Controls.Add(this.PCBSerialNoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.TempLoWindow);
            this.Controls.Add(this.TempHiWindow);
            this.Name = "Panel_PCBSerialNo";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Timer timer1;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.TextBox EnclosureSerialNoText;
        private System.Windows.Forms.TextBox PCBSerialNoText;
        private System.Windows.Forms.Label EnclosureSerialNoLabel;
        private System.Windows.Forms.Label PCBSerialNoLabel;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private BorderWindow TempLoWindow;
        private BorderWindow TempHiWindow;
        private BitmapButton SkipButton;
        private System.Windows.Forms.TextBox MetalworkBatchNoText;
        private System.Windows.Forms.Label MetalworkLabel;
        private BorderWindow MetalworkBatchNoWindow;
    }
}
