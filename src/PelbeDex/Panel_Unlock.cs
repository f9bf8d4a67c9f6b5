/*
 * A page that locks or unlocks settings through the shared LockControl and leads to the password
 * page. RedrawPage reads the lock state and sets the logo, the lock button images and which
 * password controls are shown. It runs once in the constructor, after InitializeComponent has
 * filled LockImageList, and again after locking. Unlocking with the typed password returns to the
 * previous page, while locking keeps this page open. Change Password is enabled only while
 * unlocked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PelbeDex
{
    public class Panel_Unlock : MiddleClass
    {
        protected ChangePageDelegate _changepage;
        private LockControl _lockControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private BitmapButton ExitButton;
        private BitmapButton LockUnlockButton;
        private BitmapButton ChangePasswordButton;
        private BorderWindow PasswordWindow;
        private System.Windows.Forms.TextBox PasswordText;
        private System.Windows.Forms.Label EnterPasswordLabel;
        private System.Windows.Forms.ImageList LockImageList;

        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_Unlock") == 0)
                return true;
            else
                return false;
        }
        public Panel_Unlock(ChangePageDelegate ChangePage, LockControl lockControl)
        {
            InitializeComponent();
            _changepage = ChangePage;
            _lockControl = lockControl;
            RedrawPage();
        }
        /// <summary>
        /// Images are taken from LockImageList by index. Indices 0 and 1 are keyed b152-lock and
        /// its pressed form, and 2 and 3 are keyed b152-unlock and its pressed form. The key order
        /// set in InitializeComponent must keep these positions.
        /// </summary>
        private void RedrawPage()
        {
            if (_lockControl.Unlocked())
            {
                PageLogo.Image = LockImageList.Images[0];
                LockUnlockButton.Image_ButtonUp = LockImageList.Images[0];
                LockUnlockButton.Image_ButtonDown = LockImageList.Images[1];
                ChangePasswordButton.Enabled = true;
                PasswordWindow.Visible = false;
                PasswordText.Visible = false;
                EnterPasswordLabel.Visible = false;
            }
            else
            {
                PageLogo.Image = LockImageList.Images[2];
                LockUnlockButton.Image_ButtonUp = LockImageList.Images[2];
                LockUnlockButton.Image_ButtonDown = LockImageList.Images[3];
                ChangePasswordButton.Enabled = false;
                PasswordWindow.Visible = true;
                PasswordText.Visible = true;
                // PasswordText overlaps PasswordWindow, so it is brought to the front to be drawn
                // above the border.
                PasswordText.BringToFront();
                EnterPasswordLabel.Visible = true;
            }
        }
        public override void UpdateData()
        {
            DateTimeLabel.Text = System.DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
		{
			this.Invoke(_changepage, PageListItem.P_Previous);
		}

		private void LockUnlockButton_Click(object sender, EventArgs e) 
        {
            // The one button both locks and unlocks, depending on the current state.
            if (_lockControl.Unlocked())
            {
                _lockControl.Lock();
                // Redrawing shows the password entry again and disables Change Password.
                RedrawPage();
            }
            else
            {
                // The typed text, still "****" if it was never edited, goes to LockControl, whose
                // bool result decides the branch.
                if (_lockControl.Unlock(PasswordText.Text))
                {
                    MessageBox.Show("Settings Unlocked", "Unlock", MessageBoxButtons.OK, MessageBoxIcon.Information);;
                    // On success the page is left without redrawing; a failed attempt keeps the
                    // page locked with the entry unchanged.
                    this.Invoke(_changepage, PageListItem.P_Previous);
                }
                else
                    MessageBox.Show("Incorrect password entered", "Unlock", MessageBoxButtons.OK, MessageBoxIcon.Stop);;
            }
        }

        private void ChangePasswordButton_Click(object sender, EventArgs e)
        {
            // Only reachable while unlocked, because RedrawPage disables this button otherwise.
            this.Invoke(_changepage, PageListItem.P_Password);
        }

        /// <summary>
        /// LockImageList and its images are created on components, so disposing the container here
        /// releases them.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_Unlock));
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.PasswordWindow = new PelbeDex.BorderWindow();
            this.PasswordText = new System.Windows.Forms.TextBox();
            this.EnterPasswordLabel = new System.Windows.Forms.Label();
            this.LockImageList = new System.Windows.Forms.ImageList(this.components);
            this.ChangePasswordButton = new PelbeDex.BitmapButton();
            this.LockUnlockButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.ExitButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(72, 24);
            this.PageLabel1.TabIndex = 44;
            this.PageLabel1.Text = "Unlock";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 42;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PasswordWindow
            // 
            this.PasswordWindow.BackColor = System.Drawing.Color.Transparent;
            this.PasswordWindow.BottomLeft = false;
            this.PasswordWindow.BottomRight = true;
            this.PasswordWindow.ForeColor = System.Drawing.Color.White;
            this.PasswordWindow.Location = new System.Drawing.Point(420, 214);
            this.PasswordWindow.Name = "PasswordWindow";
            this.PasswordWindow.Radius = ((uint)(10u));
            this.PasswordWindow.Size = new System.Drawing.Size(116, 50);
            this.PasswordWindow.TabIndex = 47;
            this.PasswordWindow.TopLeft = true;
            this.PasswordWindow.TopRight = false;
            // 
            // PasswordText
            // 
            this.PasswordText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PasswordText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PasswordText.Location = new System.Drawing.Point(420, 224);
            this.PasswordText.Name = "PasswordText";
            this.PasswordText.PasswordChar = '*';
            this.PasswordText.Size = new System.Drawing.Size(110, 37);
            this.PasswordText.TabIndex = 0;
            this.PasswordText.Text = "****";
            this.PasswordText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EnterPasswordLabel
            // 
            this.EnterPasswordLabel.AutoSize = true;
            this.EnterPasswordLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnterPasswordLabel.ForeColor = System.Drawing.Color.White;
            this.EnterPasswordLabel.Location = new System.Drawing.Point(106, 224);
            this.EnterPasswordLabel.Name = "EnterPasswordLabel";
            this.EnterPasswordLabel.Size = new System.Drawing.Size(267, 37);
            this.EnterPasswordLabel.TabIndex = 49;
            this.EnterPasswordLabel.Text = "Enter password:";
            // 
            // LockImageList
            // 
            this.LockImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LockImageList.ImageStream")));
            this.LockImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.LockImageList.Images.SetKeyName(0, "b152-lock.png");
            this.LockImageList.Images.SetKeyName(1, "b152-lock-p.png");
            this.LockImageList.Images.SetKeyName(2, "b152-unlock.png");
            this.LockImageList.Images.SetKeyName(3, "b152-unlock-p.png");
            this.LockImageList.Images.SetKeyName(4, "b152-password.png");
            this.LockImageList.Images.SetKeyName(5, "b152-password-p.png");
            this.LockImageList.Images.SetKeyName(6, "b152-password-d.png");
            // 
            // ChangePasswordButton
            // 
            this.ChangePasswordButton.Enabled = false;
            this.ChangePasswordButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_password_d;
            this.ChangePasswordButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_password_p;
            this.ChangePasswordButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_password;
            this.ChangePasswordButton.Location = new System.Drawing.Point(372, 400);
            this.ChangePasswordButton.Name = "ChangePasswordButton";
            this.ChangePasswordButton.Size = new System.Drawing.Size(76, 76);
            this.ChangePasswordButton.TabIndex = 1;
            this.ChangePasswordButton.Click += ChangePasswordButton_Click;
            // 
            // LockUnlockButton
            // 
            this.LockUnlockButton.Image_ButtonDisabled = null;
            this.LockUnlockButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_unlock_p;
            this.LockUnlockButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_unlock;
            this.LockUnlockButton.Location = new System.Drawing.Point(462, 400);
            this.LockUnlockButton.Name = "LockUnlockButton";
            this.LockUnlockButton.Size = new System.Drawing.Size(76, 76);
            this.LockUnlockButton.TabIndex = 2;
            this.LockUnlockButton.Click += LockUnlockButton_Click;
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_unlock;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 43;
            this.PageLogo.TabStop = false;
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(552, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 3;
            this.ExitButton.Click += ExitButton_Click;
            // 
            // Panel_Unlock
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.EnterPasswordLabel);
            this.Controls.Add(this.PasswordText);
            this.Controls.Add(this.PasswordWindow);
            this.Controls.Add(this.ChangePasswordButton);
            this.Controls.Add(this.LockUnlockButton);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.ExitButton);
            this.Name = "Panel_Unlock";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }       // Unlock

}
