/*
 * Lets the user choose between two output-temperature modes and write the choice to the device.
 * The constructor reads the current OutputTemp value once, and Radio mirrors it onto two image
 * radio buttons: 0 selects Unfiltered, any other value selects Hold. Apply sends WriteOutputTemp
 * and starts a timer that polls the device until the write fails or is no longer pending, then
 * leaves the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FTD2XX_NET;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;

using RalsaRo;

namespace PelbeDex
{
	public class Panel_OutputTemperature : MiddleClass
	{
		protected GenericModbusDevice _device;

		protected ChangePageDelegate _changepage;

		/// <summary>
		/// Mode value sent on Apply: 0 for Unfiltered, 2 when Hold is picked here, or whatever
		/// nonzero value the device reported.
		/// </summary>
		protected ushort outputtemp;

		private IContainer components;

		private PictureBox PageLogo1;

		private Label DateTimeLabel;

		private BitmapButton ExitButton;

		private BitmapButton ApplyButton;

		private BitmapBoolButton UnfilteredRadioButton;

		private BitmapBoolButton HoldRadioButton;

		private Label UnfilteredTempLabel;

		private Label HoldTemperatureLabel;

		private Label PageLabel1;

		private System.Windows.Forms.Timer timer1;

        private Label PageLabel2;

        public override bool IsType(string id)
		{
			if (string.Compare(id, "Panel_OutputTemperature") == 0)
			{
				return true;
			}
			return false;
		}

		public Panel_OutputTemperature(GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			InitializeComponent();
			_device = device;
			_changepage = ChangePage;
			// Any exception from reading or casting the value falls back to 0, which the page
			// shows as Unfiltered.
			try
			{
				outputtemp = (ushort)_device.Get("OutputTemp");
			}
			catch
			{
				outputtemp = 0;
			}
			Radio();
		}

        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Invoke(_changepage, new object[] { PageListItem.P_Previous });
        }

        private void Radio()
        {
            if (outputtemp == 0)
            {
                HoldRadioButton.Checked = false;
                UnfilteredRadioButton.Checked = true;
                return;
            }
            HoldRadioButton.Checked = true;
            UnfilteredRadioButton.Checked = false;
        }

        /// <summary>
        /// Only a click that changes mode updates the value. With outputtemp 5 read from the
        /// device, clicking Hold keeps 5, clicking Unfiltered sets 0, and clicking Hold again then
        /// sets 2, not 5.
        /// </summary>
        private void Radio_Click(object sender, EventArgs e)
        {
            if (outputtemp != 0 && sender == UnfilteredRadioButton)
            {
                outputtemp = 0;
                Radio();
                return;
            }
            if (outputtemp == 0 && sender == HoldRadioButton)
            {
                outputtemp = 2;
                Radio();
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (!HoldRadioButton.Checked && !UnfilteredRadioButton.Checked)
            {
                MessageBox.Show("Select an output temperature", "Output Temperature", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            _device.Command("WriteOutputTemp", new object[1] { outputtemp });
            // Apply stays disabled while the timer polls, so it can't be pressed again mid-write;
            // timer1_Tick re-enables it only on error.
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Error is checked before pending, so a failed write stops polling and lets the user
            // retry. While the write is still pending, the tick just returns and the timer fires
            // again.
            if ((bool)_device.Command("WriteError", new object[0]))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Processing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ApplyButton.Enabled = true;
                return;
            }
            if ((bool)_device.Command("WritePending", new object[0]))
            {
                return;
            }
            timer1.Enabled = false;
            // Success navigates with P_FinishPrevious, not the P_Previous used by the exit button.
            Invoke(_changepage, new object[] { PageListItem.P_FinishPrevious });
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Panel_OutputTemperature));
			PageLogo1 = new PictureBox();
			DateTimeLabel = new Label();
			ExitButton = new BitmapButton();
			ApplyButton = new BitmapButton();
			UnfilteredRadioButton = new BitmapBoolButton();
			HoldRadioButton = new BitmapBoolButton();
			UnfilteredTempLabel = new Label();
			HoldTemperatureLabel = new Label();
			PageLabel1 = new Label();
			timer1 = new System.Windows.Forms.Timer(components);
            PageLabel2 = new Label();
            ((ISupportInitialize)PageLogo1).BeginInit();
			SuspendLayout();
			PageLogo1.Image = Properties.Resources.b152_ma;
			PageLogo1.Location = new Point(10, 10);
			PageLogo1.Name = "PageLogo1";
			PageLogo1.Size = new Size(76, 76);
			PageLogo1.SizeMode = PictureBoxSizeMode.StretchImage;
			PageLogo1.TabIndex = 18;
			PageLogo1.TabStop = false;
			DateTimeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			DateTimeLabel.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			DateTimeLabel.ForeColor = Color.White;
			DateTimeLabel.Location = new Point(260, 10);
			DateTimeLabel.Name = "DateTimeLabel";
			DateTimeLabel.Size = new Size(369, 24);
			DateTimeLabel.TabIndex = 20;
			DateTimeLabel.Text = "..";
			DateTimeLabel.TextAlign = ContentAlignment.TopRight;
			ExitButton.Image_ButtonDisabled = null;
			ExitButton.Image_ButtonDown = Properties.Resources.b152_exit_p;
			ExitButton.Image_ButtonUp = Properties.Resources.b152_exit;
			ExitButton.Location = new Point(462, 400);
			ExitButton.Name = "ExitButton";
			ExitButton.Size = new Size(76, 76);
			ExitButton.TabIndex = 21;
			ExitButton.Click += new EventHandler(ExitButton_Click);
			ApplyButton.Image_ButtonDisabled = Properties.Resources.b152_apply_d;
			ApplyButton.Image_ButtonDown = Properties.Resources.b152_apply_p;
			ApplyButton.Image_ButtonUp = Properties.Resources.b152_apply;
			ApplyButton.Location = new Point(552, 400);
			ApplyButton.Name = "ApplyButton";
			ApplyButton.Size = new Size(76, 76);
			ApplyButton.TabIndex = 22;
			ApplyButton.Click += new EventHandler(ApplyButton_Click);
			UnfilteredRadioButton.Checked = true;
			UnfilteredRadioButton.Image_ButtonFalse = Properties.Resources.b68_radio1;
			UnfilteredRadioButton.Image_ButtonFalseDisabled = null;
			UnfilteredRadioButton.Image_ButtonFalsePressed = Properties.Resources.b68_radio1_p;
			UnfilteredRadioButton.Image_ButtonTrue = Properties.Resources.b68_radio1_c;
			UnfilteredRadioButton.Image_ButtonTrueDisabled = null;
			UnfilteredRadioButton.Image_ButtonTruePressed = Properties.Resources.b68_radio1_cp;
			UnfilteredRadioButton.Location = new Point(506, 183);
			UnfilteredRadioButton.Name = "UnfilteredRadioButton";
			UnfilteredRadioButton.Size = new Size(34, 34);
			UnfilteredRadioButton.TabIndex = 23;
			UnfilteredRadioButton.Click += new EventHandler(Radio_Click);
			HoldRadioButton.Checked = false;
			HoldRadioButton.Image_ButtonFalse = (Image)componentResourceManager.GetObject("HoldRadioButton.Image_ButtonFalse");
			HoldRadioButton.Image_ButtonFalseDisabled = null;
			HoldRadioButton.Image_ButtonFalsePressed = Properties.Resources.b68_radio1_p;
			HoldRadioButton.Image_ButtonTrue = Properties.Resources.b68_radio1_c;
			HoldRadioButton.Image_ButtonTrueDisabled = null;
			HoldRadioButton.Image_ButtonTruePressed = Properties.Resources.b68_radio1_cp;
			HoldRadioButton.Location = new Point(506, 263);
			HoldRadioButton.Name = "HoldRadioButton";
			HoldRadioButton.Size = new Size(34, 34);
			HoldRadioButton.TabIndex = 24;
			HoldRadioButton.Click += new EventHandler(Radio_Click);
			UnfilteredTempLabel.AutoSize = true;
			UnfilteredTempLabel.Font = new Font("Arial", 24f, FontStyle.Bold, GraphicsUnit.Point, 0);
			UnfilteredTempLabel.ForeColor = Color.White;
			UnfilteredTempLabel.Location = new Point(100, 180);
			UnfilteredTempLabel.Margin = new Padding(3, 0, 10, 0);
			UnfilteredTempLabel.Name = "UnfilteredTempLabel";
			UnfilteredTempLabel.Size = new Size(370, 37);
			UnfilteredTempLabel.TabIndex = 33;
			UnfilteredTempLabel.Text = "Unfiltered Temperature";
			HoldTemperatureLabel.AutoSize = true;
			HoldTemperatureLabel.Font = new Font("Arial", 24f, FontStyle.Bold, GraphicsUnit.Point, 0);
			HoldTemperatureLabel.ForeColor = Color.White;
			HoldTemperatureLabel.Location = new Point(100, 260);
			HoldTemperatureLabel.Margin = new Padding(3, 0, 10, 0);
			HoldTemperatureLabel.Name = "HoldTemperatureLabel";
			HoldTemperatureLabel.Size = new Size(289, 37);
			HoldTemperatureLabel.TabIndex = 34;
			HoldTemperatureLabel.Text = "Hold Temperature";
			PageLabel1.AutoSize = true;
			PageLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			PageLabel1.ForeColor = Color.White;
			PageLabel1.Location = new Point(110, 10);
			PageLabel1.Name = "PageLabel1";
			PageLabel1.Size = new Size(71, 24);
			PageLabel1.TabIndex = 35;
			PageLabel1.Text = "Output";
			timer1.Tick += new EventHandler(timer1_Tick);
            PageLabel2.AutoSize = true;
            PageLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            PageLabel2.ForeColor = Color.White;
            PageLabel2.Location = new Point(110, 34);
            PageLabel2.Name = "PageLabel2";
            PageLabel2.Size = new Size(126, 24);
            PageLabel2.TabIndex = 36;
            PageLabel2.Text = "Temperature";
            AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.Black;
            Controls.Add(PageLabel2);
            Controls.Add(PageLabel1);
			Controls.Add(HoldTemperatureLabel);
			Controls.Add(UnfilteredTempLabel);
			Controls.Add(HoldRadioButton);
			Controls.Add(UnfilteredRadioButton);
			Controls.Add(ApplyButton);
			Controls.Add(ExitButton);
			Controls.Add(DateTimeLabel);
			Controls.Add(PageLogo1);
			Name = "Panel_OutputTemperature";
			Size = new Size(640, 480);
			((ISupportInitialize)PageLogo1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
