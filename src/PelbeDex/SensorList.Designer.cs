namespace PelbeDex
{
    partial class SensorList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorList));
            this.label6 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SlaveAddressText = new System.Windows.Forms.TextBox();
            this.SlaveAddressLabel = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.PortButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SlaveAddressWindow = new PelbeDex.BorderWindow();
            this.ConnectingLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(110, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 24);
            this.label6.TabIndex = 41;
            this.label6.Text = "Sensor List";
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listView1.BackColor = System.Drawing.Color.Black;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.ForeColor = System.Drawing.Color.White;
            this.listView1.Location = new System.Drawing.Point(12, 116);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(616, 255);
            this.listView1.TabIndex = 42;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "b152-pyrobus.png");
            this.imageList1.Images.SetKeyName(1, "b152-pyromini_a.png");
            this.imageList1.Images.SetKeyName(2, "b152-pyromini_a.png");
            this.imageList1.Images.SetKeyName(3, "b152-extemp_sq.png");
            this.imageList1.Images.SetKeyName(4, "b152-pyrominibus.png");
            this.imageList1.Images.SetKeyName(5, "b152-pyrominibus.png");
            this.imageList1.Images.SetKeyName(6, "b152-nfc_reader.png");
            this.imageList1.Images.SetKeyName(7, "b152-pyrousb-compact.png");
            this.imageList1.Images.SetKeyName(8, "b152-pyrominiusb.png");
            this.imageList1.Images.SetKeyName(9, "b152-rspro.png");
            this.imageList1.Images.SetKeyName(10, "b152-pm180-pmb.png");
            this.imageList1.Images.SetKeyName(11, "b152-head.png");
            this.imageList1.Images.SetKeyName(12, "b152-ci5401.png");
            this.imageList1.Images.SetKeyName(13, "b152-ci5413.png");
            this.imageList1.Images.SetKeyName(14, "lct_152px.png");
            this.imageList1.Images.SetKeyName(15, "lct485_152px.png");
            this.imageList1.Images.SetKeyName(16, "fibremini_152px.png");
            this.imageList1.Images.SetKeyName(17, "pyrocube_152px.png");
            // 
            // SlaveAddressText
            // 
            this.SlaveAddressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SlaveAddressText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SlaveAddressText.Location = new System.Drawing.Point(265, 412);
            this.SlaveAddressText.Name = "SlaveAddressText";
            this.SlaveAddressText.Size = new System.Drawing.Size(69, 37);
            this.SlaveAddressText.TabIndex = 50;
            this.SlaveAddressText.Text = "255";
            this.SlaveAddressText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // SlaveAddressLabel
            // 
            this.SlaveAddressLabel.AutoSize = true;
            this.SlaveAddressLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SlaveAddressLabel.ForeColor = System.Drawing.Color.White;
            this.SlaveAddressLabel.Location = new System.Drawing.Point(12, 412);
            this.SlaveAddressLabel.Name = "SlaveAddressLabel";
            this.SlaveAddressLabel.Size = new System.Drawing.Size(247, 37);
            this.SlaveAddressLabel.TabIndex = 51;
            this.SlaveAddressLabel.Text = "Slave Address:";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // PortButton
            // 
            this.PortButton.Image_ButtonDisabled = null;
            this.PortButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_comport_p;
            this.PortButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_comport;
            this.PortButton.Location = new System.Drawing.Point(372, 400);
            this.PortButton.Name = "PortButton";
            this.PortButton.Size = new System.Drawing.Size(76, 76);
            this.PortButton.TabIndex = 52;
            this.PortButton.Click += new System.EventHandler(this.PortButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 44;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 43;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PelbeDex.Properties.Resources.b152_search;
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(76, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 40;
            this.pictureBox1.TabStop = false;
            // 
            // SlaveAddressWindow
            // 
            this.SlaveAddressWindow.BackColor = System.Drawing.Color.Transparent;
            this.SlaveAddressWindow.BottomLeft = false;
            this.SlaveAddressWindow.BottomRight = true;
            this.SlaveAddressWindow.ForeColor = System.Drawing.Color.White;
            this.SlaveAddressWindow.Location = new System.Drawing.Point(265, 402);
            this.SlaveAddressWindow.Name = "SlaveAddressWindow";
            this.SlaveAddressWindow.Radius = ((uint)(10u));
            this.SlaveAddressWindow.Size = new System.Drawing.Size(85, 50);
            this.SlaveAddressWindow.TabIndex = 49;
            this.SlaveAddressWindow.TopLeft = true;
            this.SlaveAddressWindow.TopRight = false;
            // 
            // ConnectingLabel
            // 
            this.ConnectingLabel.AutoSize = true;
            this.ConnectingLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectingLabel.ForeColor = System.Drawing.Color.White;
            this.ConnectingLabel.Location = new System.Drawing.Point(247, 89);
            this.ConnectingLabel.Name = "ConnectingLabel";
            this.ConnectingLabel.Size = new System.Drawing.Size(139, 24);
            this.ConnectingLabel.TabIndex = 53;
            this.ConnectingLabel.Text = "Connecting....";
            // 
            // SensorList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.ConnectingLabel);
            this.Controls.Add(this.PortButton);
            this.Controls.Add(this.SlaveAddressLabel);
            this.Controls.Add(this.SlaveAddressText);
            this.Controls.Add(this.SlaveAddressWindow);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SensorList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "..";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListView listView1;
        private BitmapButton ExitButton;
        private BitmapButton ApplyButton;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox SlaveAddressText;
        private BorderWindow SlaveAddressWindow;
        private System.Windows.Forms.Label SlaveAddressLabel;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private BitmapButton PortButton;
        private System.Windows.Forms.Label ConnectingLabel;
    }
}
