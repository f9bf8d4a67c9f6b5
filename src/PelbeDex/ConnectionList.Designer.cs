namespace PelbeDex
{
    partial class ConnectionList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionList));
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listView1.AllowDrop = true;
            this.listView1.BackColor = System.Drawing.Color.Black;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.ForeColor = System.Drawing.Color.White;
            this.listView1.Location = new System.Drawing.Point(12, 116);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(616, 255);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "b152-pyrobus.png");
            this.imageList1.Images.SetKeyName(1, "b152-pyromini_a.png");
            this.imageList1.Images.SetKeyName(2, "b152-extemp_sq.png");
            this.imageList1.Images.SetKeyName(3, "b152-pyrousb.png");
            this.imageList1.Images.SetKeyName(4, "b152-comport.png");
            this.imageList1.Images.SetKeyName(5, "b152-pyrobus-p.png");
            this.imageList1.Images.SetKeyName(6, "b152-pyromini-p.png");
            this.imageList1.Images.SetKeyName(7, "b152-extemp-p_sq.png");
            this.imageList1.Images.SetKeyName(8, "b152-pyrousb-p.png");
            this.imageList1.Images.SetKeyName(9, "b152-comport-p.png");
            this.imageList1.Images.SetKeyName(10, "b152-pyrominibus.png");
            this.imageList1.Images.SetKeyName(11, "b152-pyrominibus-p.png");
            this.imageList1.Images.SetKeyName(12, "b152-pyrominiusb.png");
            this.imageList1.Images.SetKeyName(13, "b152-pyrominiusb-p.png");
            this.imageList1.Images.SetKeyName(14, "");
            this.imageList1.Images.SetKeyName(15, "");
            this.imageList1.Images.SetKeyName(16, "b152-pyrousb-compact.png");
            this.imageList1.Images.SetKeyName(17, "b152-pyrousb-compact-p.png");
            this.imageList1.Images.SetKeyName(18, "b152-rspro.png");
            this.imageList1.Images.SetKeyName(19, "b152-rspro-p.png");
            this.imageList1.Images.SetKeyName(20, "b152-head.png");
            this.imageList1.Images.SetKeyName(21, "b152-ftdi-ttl.png");
            this.imageList1.Images.SetKeyName(22, "b152-ftdi-rs232.png");
            this.imageList1.Images.SetKeyName(23, "lct_152px.png");
            this.imageList1.Images.SetKeyName(24, "lct485_152px.png");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(110, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(156, 24);
            this.label6.TabIndex = 40;
            this.label6.Text = "Connection List";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PelbeDex.Properties.Resources.b152_search;
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(76, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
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
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 37;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ConnectionList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.listView1);
            this.Name = "ConnectionList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "..";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private PelbeDex.BitmapButton ExitButton;
        private PelbeDex.BitmapButton ApplyButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
