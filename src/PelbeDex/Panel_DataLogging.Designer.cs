using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelbeDex.Properties;

namespace PelbeDex
{
    partial class Panel_DataLogging : PelbeDex.MiddleClass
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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.FilenameText = new System.Windows.Forms.TextBox();
            this.OpenFileDialogButton = new PelbeDex.BitmapButton();
            this.DateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.FilenameWindow = new PelbeDex.BorderWindow();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.EnterZeroLabel = new System.Windows.Forms.Label();
            this.EnableScheduleCheckbox = new PelbeDex.BitmapBoolButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.SecondsLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.NoOfSamplesText = new System.Windows.Forms.TextBox();
            this.NoOfSamplesLabel = new System.Windows.Forms.Label();
            this.SamplePeriodLabel = new System.Windows.Forms.Label();
            this.FilenameLabel = new System.Windows.Forms.Label();
            this.SamplePeriodText = new System.Windows.Forms.TextBox();
            this.EnableScheduleLabel = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateLabel = new System.Windows.Forms.Label();
            this.SamplePeriodWindow = new PelbeDex.BorderWindow();
            this.NoOfSamplesWindow = new PelbeDex.BorderWindow();
            this.DateTimeWindow = new PelbeDex.BorderWindow();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // FilenameText
            // 
            this.FilenameText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FilenameText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilenameText.Location = new System.Drawing.Point(210, 218);
            this.FilenameText.Name = "FilenameText";
            this.FilenameText.Size = new System.Drawing.Size(339, 37);
            this.FilenameText.TabIndex = 2;
            this.FilenameText.Text = "1";
            this.FilenameText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // OpenFileDialogButton
            // 
            this.OpenFileDialogButton.Image_ButtonDisabled = null;
            this.OpenFileDialogButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.B_browse_P;
            this.OpenFileDialogButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.B_browse;
            this.OpenFileDialogButton.Location = new System.Drawing.Point(566, 215);
            this.OpenFileDialogButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.OpenFileDialogButton.Name = "OpenFileDialogButton";
            this.OpenFileDialogButton.Size = new System.Drawing.Size(38, 38);
            this.OpenFileDialogButton.TabIndex = 3;
            this.OpenFileDialogButton.Click += new System.EventHandler(this.OpenFileDialogButton_Click);
            // 
            // DateTimePicker1
            // 
            this.DateTimePicker1.CalendarFont = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimePicker1.CalendarForeColor = System.Drawing.Color.White;
            this.DateTimePicker1.CalendarMonthBackground = System.Drawing.Color.Black;
            this.DateTimePicker1.CalendarTitleBackColor = System.Drawing.Color.Black;
            this.DateTimePicker1.CalendarTitleForeColor = System.Drawing.Color.White;
            this.DateTimePicker1.CalendarTrailingForeColor = System.Drawing.Color.White;
            this.DateTimePicker1.CustomFormat = "dd/MM/yyyy   HH:mm";
            this.DateTimePicker1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePicker1.Location = new System.Drawing.Point(232, 336);
            this.DateTimePicker1.Name = "DateTimePicker1";
            this.DateTimePicker1.Size = new System.Drawing.Size(352, 44);
            this.DateTimePicker1.TabIndex = 5;
            // 
            // FilenameWindow
            // 
            this.FilenameWindow.BackColor = System.Drawing.Color.Transparent;
            this.FilenameWindow.BottomLeft = false;
            this.FilenameWindow.BottomRight = true;
            this.FilenameWindow.ForeColor = System.Drawing.Color.White;
            this.FilenameWindow.Location = new System.Drawing.Point(205, 210);
            this.FilenameWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.FilenameWindow.Name = "FilenameWindow";
            this.FilenameWindow.Radius = ((uint)(10u));
            this.FilenameWindow.Size = new System.Drawing.Size(350, 50);
            this.FilenameWindow.TabIndex = 63;
            this.FilenameWindow.TopLeft = true;
            this.FilenameWindow.TopRight = false;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(111, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(83, 24);
            this.PageLabel2.TabIndex = 60;
            this.PageLabel2.Text = "Logging";
            // 
            // EnterZeroLabel
            // 
            this.EnterZeroLabel.AutoSize = true;
            this.EnterZeroLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnterZeroLabel.ForeColor = System.Drawing.Color.White;
            this.EnterZeroLabel.Location = new System.Drawing.Point(307, 178);
            this.EnterZeroLabel.Name = "EnterZeroLabel";
            this.EnterZeroLabel.Size = new System.Drawing.Size(299, 24);
            this.EnterZeroLabel.TabIndex = 59;
            this.EnterZeroLabel.Text = "(enter 0 for continuous logging)";
            // 
            // EnableScheduleCheckbox
            // 
            this.EnableScheduleCheckbox.Checked = false;
            this.EnableScheduleCheckbox.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b80_checkbox1;
            this.EnableScheduleCheckbox.Image_ButtonFalseDisabled = null;
            this.EnableScheduleCheckbox.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b80_checkbox1_p;
            this.EnableScheduleCheckbox.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b80_checkbox1_c;
            this.EnableScheduleCheckbox.Image_ButtonTrueDisabled = null;
            this.EnableScheduleCheckbox.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b80_checkbox1_cp;
            this.EnableScheduleCheckbox.Location = new System.Drawing.Point(566, 273);
            this.EnableScheduleCheckbox.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.EnableScheduleCheckbox.Name = "EnableScheduleCheckbox";
            this.EnableScheduleCheckbox.Size = new System.Drawing.Size(40, 40);
            this.EnableScheduleCheckbox.TabIndex = 4;
            this.EnableScheduleCheckbox.Click += new System.EventHandler(this.EnableScheduleCheckbox_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = null;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 7;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 6;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 53;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SecondsLabel
            // 
            this.SecondsLabel.AutoSize = true;
            this.SecondsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecondsLabel.ForeColor = System.Drawing.Color.White;
            this.SecondsLabel.Location = new System.Drawing.Point(606, 54);
            this.SecondsLabel.Name = "SecondsLabel";
            this.SecondsLabel.Size = new System.Drawing.Size(35, 37);
            this.SecondsLabel.TabIndex = 52;
            this.SecondsLabel.Text = "s";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(55, 24);
            this.PageLabel1.TabIndex = 50;
            this.PageLabel1.Text = "Data";
            // 
            // NoOfSamplesText
            // 
            this.NoOfSamplesText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoOfSamplesText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoOfSamplesText.Location = new System.Drawing.Point(470, 128);
            this.NoOfSamplesText.Name = "NoOfSamplesText";
            this.NoOfSamplesText.Size = new System.Drawing.Size(130, 37);
            this.NoOfSamplesText.TabIndex = 1;
            this.NoOfSamplesText.Text = "0";
            this.NoOfSamplesText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // NoOfSamplesLabel
            // 
            this.NoOfSamplesLabel.AutoSize = true;
            this.NoOfSamplesLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoOfSamplesLabel.ForeColor = System.Drawing.Color.White;
            this.NoOfSamplesLabel.Location = new System.Drawing.Point(141, 128);
            this.NoOfSamplesLabel.Name = "NoOfSamplesLabel";
            this.NoOfSamplesLabel.Size = new System.Drawing.Size(323, 37);
            this.NoOfSamplesLabel.TabIndex = 48;
            this.NoOfSamplesLabel.Text = "Number of samples:";
            // 
            // SamplePeriodLabel
            // 
            this.SamplePeriodLabel.AutoSize = true;
            this.SamplePeriodLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SamplePeriodLabel.ForeColor = System.Drawing.Color.White;
            this.SamplePeriodLabel.Location = new System.Drawing.Point(216, 54);
            this.SamplePeriodLabel.Name = "SamplePeriodLabel";
            this.SamplePeriodLabel.Size = new System.Drawing.Size(248, 37);
            this.SamplePeriodLabel.TabIndex = 47;
            this.SamplePeriodLabel.Text = "Sample period:";
            // 
            // FilenameLabel
            // 
            this.FilenameLabel.AutoSize = true;
            this.FilenameLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilenameLabel.ForeColor = System.Drawing.Color.White;
            this.FilenameLabel.Location = new System.Drawing.Point(26, 218);
            this.FilenameLabel.Name = "FilenameLabel";
            this.FilenameLabel.Size = new System.Drawing.Size(168, 37);
            this.FilenameLabel.TabIndex = 46;
            this.FilenameLabel.Text = "Filename:";
            // 
            // SamplePeriodText
            // 
            this.SamplePeriodText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SamplePeriodText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SamplePeriodText.Location = new System.Drawing.Point(470, 54);
            this.SamplePeriodText.Name = "SamplePeriodText";
            this.SamplePeriodText.Size = new System.Drawing.Size(130, 37);
            this.SamplePeriodText.TabIndex = 0;
            this.SamplePeriodText.Text = "1";
            this.SamplePeriodText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EnableScheduleLabel
            // 
            this.EnableScheduleLabel.AutoSize = true;
            this.EnableScheduleLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnableScheduleLabel.ForeColor = System.Drawing.Color.White;
            this.EnableScheduleLabel.Location = new System.Drawing.Point(170, 276);
            this.EnableScheduleLabel.Name = "EnableScheduleLabel";
            this.EnableScheduleLabel.Size = new System.Drawing.Size(385, 37);
            this.EnableScheduleLabel.TabIndex = 44;
            this.EnableScheduleLabel.Text = "Enable Scheduled Start:";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_logging;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 43;
            this.PageLogo.TabStop = false;
            // 
            // DateLabel
            // 
            this.DateLabel.AutoSize = true;
            this.DateLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateLabel.ForeColor = System.Drawing.Color.White;
            this.DateLabel.Location = new System.Drawing.Point(97, 340);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(97, 37);
            this.DateLabel.TabIndex = 42;
            this.DateLabel.Text = "Date:";
            // 
            // SamplePeriodWindow
            // 
            this.SamplePeriodWindow.BackColor = System.Drawing.Color.Transparent;
            this.SamplePeriodWindow.BottomLeft = false;
            this.SamplePeriodWindow.BottomRight = true;
            this.SamplePeriodWindow.ForeColor = System.Drawing.Color.White;
            this.SamplePeriodWindow.Location = new System.Drawing.Point(470, 46);
            this.SamplePeriodWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.SamplePeriodWindow.Name = "SamplePeriodWindow";
            this.SamplePeriodWindow.Radius = ((uint)(10u));
            this.SamplePeriodWindow.Size = new System.Drawing.Size(136, 50);
            this.SamplePeriodWindow.TabIndex = 57;
            this.SamplePeriodWindow.TopLeft = true;
            this.SamplePeriodWindow.TopRight = false;
            // 
            // NoOfSamplesWindow
            // 
            this.NoOfSamplesWindow.BackColor = System.Drawing.Color.Transparent;
            this.NoOfSamplesWindow.BottomLeft = false;
            this.NoOfSamplesWindow.BottomRight = true;
            this.NoOfSamplesWindow.ForeColor = System.Drawing.Color.White;
            this.NoOfSamplesWindow.Location = new System.Drawing.Point(470, 120);
            this.NoOfSamplesWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.NoOfSamplesWindow.Name = "NoOfSamplesWindow";
            this.NoOfSamplesWindow.Radius = ((uint)(10u));
            this.NoOfSamplesWindow.Size = new System.Drawing.Size(136, 50);
            this.NoOfSamplesWindow.TabIndex = 58;
            this.NoOfSamplesWindow.TopLeft = true;
            this.NoOfSamplesWindow.TopRight = false;
            // 
            // DateTimeWindow
            // 
            this.DateTimeWindow.BackColor = System.Drawing.Color.Transparent;
            this.DateTimeWindow.BottomLeft = false;
            this.DateTimeWindow.BottomRight = true;
            this.DateTimeWindow.ForeColor = System.Drawing.Color.White;
            this.DateTimeWindow.Location = new System.Drawing.Point(205, 336);
            this.DateTimeWindow.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.DateTimeWindow.Name = "DateTimeWindow";
            this.DateTimeWindow.Radius = ((uint)(10u));
            this.DateTimeWindow.Size = new System.Drawing.Size(401, 50);
            this.DateTimeWindow.TabIndex = 75;
            this.DateTimeWindow.TopLeft = true;
            this.DateTimeWindow.TopRight = false;
            // 
            // Panel_DataLogging
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.FilenameText);
            this.Controls.Add(this.OpenFileDialogButton);
            this.Controls.Add(this.DateTimePicker1);
            this.Controls.Add(this.FilenameWindow);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.EnterZeroLabel);
            this.Controls.Add(this.EnableScheduleCheckbox);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.SecondsLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.NoOfSamplesText);
            this.Controls.Add(this.NoOfSamplesLabel);
            this.Controls.Add(this.SamplePeriodLabel);
            this.Controls.Add(this.FilenameLabel);
            this.Controls.Add(this.SamplePeriodText);
            this.Controls.Add(this.EnableScheduleLabel);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateLabel);
            this.Controls.Add(this.SamplePeriodWindow);
            this.Controls.Add(this.NoOfSamplesWindow);
            this.Controls.Add(this.DateTimeWindow);
            this.Name = "Panel_DataLogging";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private System.Windows.Forms.DateTimePicker DateTimePicker1;
        private BitmapBoolButton EnableScheduleCheckbox;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.Label SecondsLabel;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.TextBox NoOfSamplesText;
        private System.Windows.Forms.Label NoOfSamplesLabel;
        private System.Windows.Forms.Label SamplePeriodLabel;
        private System.Windows.Forms.Label FilenameLabel;
        private System.Windows.Forms.TextBox SamplePeriodText;
        private System.Windows.Forms.Label EnableScheduleLabel;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateLabel;
        private BorderWindow SamplePeriodWindow;
        private BorderWindow NoOfSamplesWindow;
        private System.Windows.Forms.Label EnterZeroLabel;
        private System.Windows.Forms.Label PageLabel2;
        private BorderWindow FilenameWindow;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private BorderWindow DateTimeWindow;
        private BitmapButton OpenFileDialogButton;
        private System.Windows.Forms.TextBox FilenameText;
        #endregion
    }
}
