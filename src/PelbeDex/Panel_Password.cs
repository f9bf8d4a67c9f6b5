/*
 * A page where a new password is typed twice and, if the two entries match and neither still reads
 * the starting "****", passed to the shared LockControl. Exit or a successful apply goes back to
 * the previous page through the ChangePageDelegate given to the constructor. The constructor runs
 * InitializeComponent before storing the delegate and LockControl. UpdateData only refreshes the
 * clock label when the host calls it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PelbeDex
{
    public class Panel_Password : MiddleClass
    {
        protected ChangePageDelegate _changepage;
        private LockControl _lockControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label NewPasswordLabel;
        private System.Windows.Forms.TextBox NewPasswordText;
        private BorderWindow NewPasswordWindow;
        private System.Windows.Forms.Label PageNameLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private BitmapButton ExitButton;
        private System.Windows.Forms.Label ConfirmPasswordLabel;
        private BorderWindow ConfirmPasswordWindow;
        private System.Windows.Forms.TextBox ConfirmPasswordText;
        private BitmapButton ApplyButton;
        private System.Windows.Forms.Label PageNameLabel2;

        /// <summary>
        /// Returns true only for the exact id "Panel_Password"; string.Compare is case-sensitive
        /// and uses the current culture.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_Password") == 0)
                return true;
            else
                return false;
        }
        public Panel_Password(ChangePageDelegate ChangePage, LockControl lockControl)
        {
            InitializeComponent();
            _changepage = ChangePage;
            _lockControl = lockControl;
        }
        public override void UpdateData()
        {
            DateTimeLabel.Text = System.DateTime.Now.ToString();
        }
        private void ExitButton_Click(object sender, EventArgs e)
		{
            // Invoke runs the page-change delegate on the control's UI thread and waits for it to
            // finish; P_Previous asks the host to go back.
            this.Invoke(_changepage, PageListItem.P_Previous);
		}

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Both text boxes start as "****", so an entry still equal to that in either box is
            // refused before the match test. For example, new "1234" with confirm "****" gives
            // Invalid Password, not a mismatch.
            if (string.Compare(NewPasswordText.Text, "****") == 0 || string.Compare(ConfirmPasswordText.Text, "****") == 0)
            {
                MessageBox.Show("Invalid Password", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);;
            }
            else if (string.Compare(NewPasswordText.Text, ConfirmPasswordText.Text) == 0)
            {
                // Only reached when the two entries compare equal. An empty pair also passes here
                // and is handed on as an empty password.
                _lockControl.SetPassword(NewPasswordText.Text);
                MessageBox.Show("New Password Accepted", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Information);;
                // After acceptance the page is left; an invalid or mismatched entry keeps it open
                // with both boxes unchanged.
                this.Invoke(_changepage, PageListItem.P_Previous);
            }
            else
                MessageBox.Show("Passwords do not match", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);;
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
            this.PageNameLabel2 = new System.Windows.Forms.Label();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ConfirmPasswordText = new System.Windows.Forms.TextBox();
            this.ConfirmPasswordWindow = new PelbeDex.BorderWindow();
            this.ConfirmPasswordLabel = new System.Windows.Forms.Label();
            this.NewPasswordLabel = new System.Windows.Forms.Label();
            this.NewPasswordText = new System.Windows.Forms.TextBox();
            this.NewPasswordWindow = new PelbeDex.BorderWindow();
            this.PageNameLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.ExitButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PageNameLabel2
            // 
            this.PageNameLabel2.AutoSize = true;
            this.PageNameLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageNameLabel2.ForeColor = System.Drawing.Color.White;
            this.PageNameLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageNameLabel2.Name = "PageNameLabel2";
            this.PageNameLabel2.Size = new System.Drawing.Size(103, 24);
            this.PageNameLabel2.TabIndex = 61;
            this.PageNameLabel2.Text = "Password";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = null;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 3;
            this.ApplyButton.Click += ApplyButton_Click;
            // 
            // ConfirmPasswordText
            // 
            this.ConfirmPasswordText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ConfirmPasswordText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfirmPasswordText.Location = new System.Drawing.Point(460, 280);
            this.ConfirmPasswordText.Name = "ConfirmPasswordText";
            this.ConfirmPasswordText.PasswordChar = '*';
            this.ConfirmPasswordText.Size = new System.Drawing.Size(110, 37);
            this.ConfirmPasswordText.TabIndex = 1;
            this.ConfirmPasswordText.Text = "****";
            this.ConfirmPasswordText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ConfirmPasswordWindow
            // 
            this.ConfirmPasswordWindow.BackColor = System.Drawing.Color.Transparent;
            this.ConfirmPasswordWindow.BottomLeft = false;
            this.ConfirmPasswordWindow.BottomRight = true;
            this.ConfirmPasswordWindow.ForeColor = System.Drawing.Color.White;
            this.ConfirmPasswordWindow.Location = new System.Drawing.Point(460, 270);
            this.ConfirmPasswordWindow.Name = "ConfirmPasswordWindow";
            this.ConfirmPasswordWindow.Radius = ((uint)(10u));
            this.ConfirmPasswordWindow.Size = new System.Drawing.Size(116, 50);
            this.ConfirmPasswordWindow.TabIndex = 58;
            this.ConfirmPasswordWindow.TopLeft = true;
            this.ConfirmPasswordWindow.TopRight = false;
            // 
            // ConfirmPasswordLabel
            // 
            this.ConfirmPasswordLabel.AutoSize = true;
            this.ConfirmPasswordLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConfirmPasswordLabel.ForeColor = System.Drawing.Color.White;
            this.ConfirmPasswordLabel.Location = new System.Drawing.Point(26, 280);
            this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
            this.ConfirmPasswordLabel.Size = new System.Drawing.Size(379, 37);
            this.ConfirmPasswordLabel.TabIndex = 57;
            this.ConfirmPasswordLabel.Text = "Confirm new password:";
            // 
            // NewPasswordLabel
            // 
            this.NewPasswordLabel.AutoSize = true;
            this.NewPasswordLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NewPasswordLabel.ForeColor = System.Drawing.Color.White;
            this.NewPasswordLabel.Location = new System.Drawing.Point(26, 160);
            this.NewPasswordLabel.Name = "NewPasswordLabel";
            this.NewPasswordLabel.Size = new System.Drawing.Size(338, 37);
            this.NewPasswordLabel.TabIndex = 56;
            this.NewPasswordLabel.Text = "Enter new password:";
            // 
            // NewPasswordText
            // 
            this.NewPasswordText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NewPasswordText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NewPasswordText.Location = new System.Drawing.Point(460, 160);
            this.NewPasswordText.Name = "NewPasswordText";
            this.NewPasswordText.PasswordChar = '*';
            this.NewPasswordText.Size = new System.Drawing.Size(110, 37);
            this.NewPasswordText.TabIndex = 0;
            this.NewPasswordText.Text = "****";
            this.NewPasswordText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // NewPasswordWindow
            // 
            this.NewPasswordWindow.BackColor = System.Drawing.Color.Transparent;
            this.NewPasswordWindow.BottomLeft = false;
            this.NewPasswordWindow.BottomRight = true;
            this.NewPasswordWindow.ForeColor = System.Drawing.Color.White;
            this.NewPasswordWindow.Location = new System.Drawing.Point(460, 150);
            this.NewPasswordWindow.Name = "NewPasswordWindow";
            this.NewPasswordWindow.Radius = ((uint)(10u));
            this.NewPasswordWindow.Size = new System.Drawing.Size(116, 50);
            this.NewPasswordWindow.TabIndex = 54;
            this.NewPasswordWindow.TopLeft = true;
            this.NewPasswordWindow.TopRight = false;
            // 
            // PageNameLabel1
            // 
            this.PageNameLabel1.AutoSize = true;
            this.PageNameLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageNameLabel1.ForeColor = System.Drawing.Color.White;
            this.PageNameLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageNameLabel1.Name = "PageNameLabel1";
            this.PageNameLabel1.Size = new System.Drawing.Size(82, 24);
            this.PageNameLabel1.TabIndex = 53;
            this.PageNameLabel1.Text = "Change";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_password1;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 52;
            this.PageLogo.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 51;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 2;
            this.ExitButton.Click += ExitButton_Click;
            // 
            // Panel_Password
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.PageNameLabel2);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ConfirmPasswordText);
            this.Controls.Add(this.ConfirmPasswordWindow);
            this.Controls.Add(this.ConfirmPasswordLabel);
            this.Controls.Add(this.NewPasswordLabel);
            this.Controls.Add(this.NewPasswordText);
            this.Controls.Add(this.NewPasswordWindow);
            this.Controls.Add(this.PageNameLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.ExitButton);
            this.Name = "Panel_Password";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }       // Password

}
