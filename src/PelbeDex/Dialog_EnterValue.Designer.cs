using System.Windows.Forms;

namespace PelbeDex {
    partial class Dialog_EnterValue {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        private System.Windows.Forms.Label mALabel;
        private System.Windows.Forms.Label EnterReadingLabel;
        private System.Windows.Forms.TextBox EnterReadingText;
        private PelbeDex.BorderWindow EnterReadingWindow;
        private System.Windows.Forms.Label PageLabel2;
        private PelbeDex.BitmapButton ExitButton;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private PelbeDex.BitmapButton ApplyButton;
        private Timer timer1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dialog_EnterValue));
            this.mALabel = new System.Windows.Forms.Label();
            this.EnterReadingLabel = new System.Windows.Forms.Label();
            this.EnterReadingText = new System.Windows.Forms.TextBox();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.EnterReadingWindow = new PelbeDex.BorderWindow();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // mALabel
            // 
            this.mALabel.AutoSize = true;
            this.mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mALabel.ForeColor = System.Drawing.Color.White;
            this.mALabel.Location = new System.Drawing.Point(562, 230);
            this.mALabel.Name = "mALabel";
            this.mALabel.Size = new System.Drawing.Size(68, 37);
            this.mALabel.TabIndex = 63;
            this.mALabel.Text = "mA";
            // 
            // EnterReadingLabel
            // 
            this.EnterReadingLabel.AutoSize = true;
            this.EnterReadingLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnterReadingLabel.ForeColor = System.Drawing.Color.White;
            this.EnterReadingLabel.Location = new System.Drawing.Point(12, 230);
            this.EnterReadingLabel.Name = "EnterReadingLabel";
            this.EnterReadingLabel.Size = new System.Drawing.Size(411, 37);
            this.EnterReadingLabel.TabIndex = 62;
            this.EnterReadingLabel.Text = "Enter reading from meter:";
            // 
            // EnterReadingText
            // 
            this.EnterReadingText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EnterReadingText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnterReadingText.Location = new System.Drawing.Point(440, 230);
            this.EnterReadingText.Name = "EnterReadingText";
            this.EnterReadingText.Size = new System.Drawing.Size(110, 37);
            this.EnterReadingText.TabIndex = 0;
            this.EnterReadingText.Text = "4.0000";
            this.EnterReadingText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(112, 36);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(110, 24);
            this.PageLabel2.TabIndex = 59;
            this.PageLabel2.Text = "Calibration";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(112, 12);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(53, 24);
            this.PageLabel1.TabIndex = 55;
            this.PageLabel1.Text = "DAC";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_ma;
            this.PageLogo.Location = new System.Drawing.Point(12, 12);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 54;
            this.PageLogo.TabStop = false;
            // 
            // EnterReadingWindow
            // 
            this.EnterReadingWindow.BackColor = System.Drawing.Color.Transparent;
            this.EnterReadingWindow.BottomLeft = false;
            this.EnterReadingWindow.BottomRight = true;
            this.EnterReadingWindow.ForeColor = System.Drawing.Color.White;
            this.EnterReadingWindow.Location = new System.Drawing.Point(440, 220);
            this.EnterReadingWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.EnterReadingWindow.Name = "EnterReadingWindow";
            this.EnterReadingWindow.Radius = ((uint)(10u));
            this.EnterReadingWindow.Size = new System.Drawing.Size(116, 50);
            this.EnterReadingWindow.TabIndex = 60;
            this.EnterReadingWindow.TabStop = false;
            this.EnterReadingWindow.TopLeft = true;
            this.EnterReadingWindow.TopRight = false;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(554, 402);
            this.ApplyButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            this.ApplyButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(464, 402);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            this.ExitButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Dialog_EnterValue
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 490);
            this.Controls.Add(this.mALabel);
            this.Controls.Add(this.EnterReadingLabel);
            this.Controls.Add(this.EnterReadingText);
            this.Controls.Add(this.EnterReadingWindow);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Dialog_EnterValue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Shown += new System.EventHandler(this.Dialog_EnterValue_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
