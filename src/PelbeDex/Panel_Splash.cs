/*
 * A start-up page that shows the version, the OEM program name and logo, and a searching message
 * while a timer runs. The timer is enabled in InitializeComponent and fires three seconds later.
 * On that tick it stops itself, calls the SearchClick delegate with a null sender, and swaps the
 * message for a Search button. That button's clicks call the same delegate with the button as
 * sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public class Panel_Splash : MiddleClass
    {
        protected SearchClick _click;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label SearchingLabel;
        private System.Windows.Forms.Label ProgramNameLabel;
        private System.Windows.Forms.Label RevisionLabel;
        private System.Windows.Forms.PictureBox OEMLogo;
        private BitmapButton SearchButton;
        private System.Windows.Forms.Timer WaitTimer;

        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_Splash") == 0)
                return true;
            else
                return false;
        }
        public Panel_Splash(SearchClick click)
        {
            InitializeComponent();
            // VersionNo is formatted with two decimals; for example, 1.08 becomes "v1.08".
            RevisionLabel.Text = string.Format("v{0:F2}", Properties.Settings.Default.VersionNo);
            SearchButton.Visible = false;
            SearchingLabel.Visible = true;
            _click = click;
            this.Cursor = Cursors.WaitCursor;
            // Blanking the name makes the following UpdateData call copy the OEM name and logo,
            // unless that name is itself empty.
            ProgramNameLabel.Text = "";
            UpdateData();
            WaitTimer.Interval = 3000;                                             // update the search screen after 3 seconds
        }
        public override void UpdateData()   // During splash screen only
        {
            // Acts as a change check: the first call after construction copies the OEM name and
            // logo, and later calls skip the work while the name stays the same.
            if (OEM_Info.OEM.ProgramName != ProgramNameLabel.Text)       // OEM has not been set, so set the names accordingly
            {
                ProgramNameLabel.Text = OEM_Info.OEM.ProgramName;
                OEMLogo.Width = OEM_Info.OEM.Logo.Width;
                OEMLogo.Height = OEM_Info.OEM.Logo.Height;
                // Centres the logo on the point (320, 160) of the 640x480 page; for example, a
                // 320x102 logo gives Left 160 and Top 109.
                OEMLogo.Left = 320 - OEM_Info.OEM.Logo.Width / 2;
                OEMLogo.Top = 160 - OEM_Info.OEM.Logo.Height / 2;
                OEMLogo.Image = new Bitmap(OEM_Info.OEM.Logo, new Size(OEMLogo.Width, OEMLogo.Height));
                OEMLogo.Visible = true;
            }
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_click, sender, e);
        }

        private void WaitTimer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes this tick run only once; the delegate then receives
            // null instead of the button as sender.
            WaitTimer.Enabled = false;
            this.Invoke(_click, null, e);
            SearchButton.Visible = true;
            SearchingLabel.Visible = false;
            this.Cursor = Cursors.Default;
        }

        private void SearchButton_Load(object sender, EventArgs e)
        {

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
            this.components = new System.ComponentModel.Container();
            this.WaitTimer = new System.Windows.Forms.Timer(this.components);
            this.SearchingLabel = new System.Windows.Forms.Label();
            this.ProgramNameLabel = new System.Windows.Forms.Label();
            this.RevisionLabel = new System.Windows.Forms.Label();
            this.SearchButton = new PelbeDex.BitmapButton();
            this.OEMLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.OEMLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // WaitTimer
            // 
            this.WaitTimer.Enabled = true;
            this.WaitTimer.Interval = 3000;
            this.WaitTimer.Tick += WaitTimer_Tick;
            // 
            // SearchingLabel
            // 
            this.SearchingLabel.AutoSize = true;
            this.SearchingLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchingLabel.ForeColor = System.Drawing.Color.White;
            this.SearchingLabel.Location = new System.Drawing.Point(403, 450);
            this.SearchingLabel.Name = "SearchingLabel";
            this.SearchingLabel.Size = new System.Drawing.Size(234, 24);
            this.SearchingLabel.TabIndex = 9;
            this.SearchingLabel.Text = "Searching for sensors...";
            this.SearchingLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ProgramNameLabel
            // 
            this.ProgramNameLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramNameLabel.ForeColor = System.Drawing.Color.White;
            this.ProgramNameLabel.Location = new System.Drawing.Point(0, 300);
            this.ProgramNameLabel.Name = "ProgramNameLabel";
            this.ProgramNameLabel.Size = new System.Drawing.Size(640, 49);
            this.ProgramNameLabel.TabIndex = 8;
            this.ProgramNameLabel.Text = "PelbeDex";
            this.ProgramNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // RevisionLabel
            // 
            this.RevisionLabel.AutoSize = true;
            this.RevisionLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RevisionLabel.ForeColor = System.Drawing.Color.White;
            this.RevisionLabel.Location = new System.Drawing.Point(6, 450);
            this.RevisionLabel.Name = "RevisionLabel";
            this.RevisionLabel.Size = new System.Drawing.Size(63, 24);
            this.RevisionLabel.TabIndex = 7;
            this.RevisionLabel.Text = "v1.08";
            // 
            // SearchButton
            // 
            this.SearchButton.Image_ButtonDisabled = null;
            this.SearchButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_search_p;
            this.SearchButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_search;
            this.SearchButton.Location = new System.Drawing.Point(282, 394);
            this.SearchButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(76, 76);
            this.SearchButton.TabIndex = 0;
            this.SearchButton.Load += SearchButton_Load;
            this.SearchButton.Click += SearchButton_Click;
            // 
            // OEMLogo
            // 
            this.OEMLogo.BackgroundImage = global::PelbeDex.Properties.Resources.Pelbemex_Electronics_Limited_Logo_2013_543px_White_on_Black;
            this.OEMLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.OEMLogo.InitialImage = null;
            this.OEMLogo.Location = new System.Drawing.Point(160, 110);
            this.OEMLogo.Name = "OEMLogo";
            this.OEMLogo.Size = new System.Drawing.Size(320, 102);
            this.OEMLogo.TabIndex = 10;
            this.OEMLogo.TabStop = false;
            this.OEMLogo.Visible = false;
            // 
            // Panel_Splash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.SearchingLabel);
            this.Controls.Add(this.ProgramNameLabel);
            this.Controls.Add(this.RevisionLabel);
            this.Controls.Add(this.OEMLogo);
            this.Name = "Panel_Splash";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.OEMLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
