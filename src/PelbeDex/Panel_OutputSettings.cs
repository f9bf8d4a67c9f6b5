/*
 * Menu page for output settings: four image buttons each open a sub-page through the page-change
 * delegate handed to the constructor, and an exit button returns to the previous page. Each
 * sub-page button first asks the shared device whether its data is valid and, if not, shows an
 * error box instead of navigating. UpdateData only refreshes the clock label, so the panel reads
 * no device values itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FTD2XX_NET;
using System.IO.Ports;
using System.Net.Sockets;

using RalsaRo;

namespace PelbeDex
{
	public class Panel_OutputSettings : MiddleClass
	{
		/// <summary>
		/// Shared device whose DataValid result gates navigation; this panel never reads or writes
		/// its values.
		/// </summary>
		protected GenericModbusDevice _device;

		protected ChangePageDelegate _changepage;

		private IContainer components;

		private PictureBox PageLogo;

		private Label PageLabel1;

		private Label PageLabel2;

		private Label DateTimeLabel;

		private BitmapButton EmissivityButton;

		private BitmapButton AveragingButton;

		private BitmapButton PeakHoldButton;

		private BitmapButton CorrectionButton;

		private Label OutputTypeLabel1;

		private Label OutputTypeLabel2;

		private Label OutputRangeLabel1;

		private Label OutputTempLabel1;

		private Label OutputTempLabel2;

		private Label PolarityLabel1;

		private BitmapButton ExitButton;

		private Label OutputRangeLabel2;
		private Label PolarityLabel2;

		/// <summary>
		/// Page lookup by identifier: true only when string.Compare reports id equal to this
		/// panel's name.
		/// </summary>
		public override bool IsType(string id)
		{
			if (string.Compare(id, "Panel_OutputSettings") == 0)
			{
				return true;
			}
			return false;
		}

		public Panel_OutputSettings(GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			InitializeComponent();
			_device = device;
			_changepage = ChangePage;
		}

        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Invoke runs the delegate on the thread that owns this control, passing the target
            // page as its single argument.
            Invoke(_changepage, new object[] { PageListItem.P_Previous });
        }

        private void OutputTypeButton_Click(object sender, EventArgs e)
        {
            // Navigation happens only while the device reports valid data; otherwise the page
            // stays and a stop-icon message box titled with the program name appears.
            if (_device.DataValid())
            {
                Invoke(_changepage, new object[] { PageListItem.P_OutputType });
                return;
            }
            MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void OutputRangeButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
            {
                Invoke(_changepage, new object[] { PageListItem.P_4to20mA });
                return;
            }
            MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void OutputTemperatureButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
            {
                Invoke(_changepage, new object[] { PageListItem.P_OutputTemperature });
                return;
            }
            MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void PolarityOnErrorButton_Click(object sender, EventArgs e)
        {
            if (_device.DataValid())
            {
                Invoke(_changepage, new object[] { PageListItem.P_PolarityOnError });
                return;
            }
            MessageBox.Show("Device not communicating", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a fixed 640 by 480 black panel with scaling off. The Click wiring decides which
		/// page each button opens: EmissivityButton calls OutputTypeButton_Click and
		/// CorrectionButton calls PolarityOnErrorButton_Click, whatever the field names suggest.
		/// </summary>
		private void InitializeComponent()
		{
			PageLabel1 = new Label();
            PageLabel2 = new Label();
            DateTimeLabel = new Label();
            OutputTypeLabel1 = new Label();
            OutputTypeLabel2 = new Label();
            OutputRangeLabel1 = new Label();
            OutputTempLabel1 = new Label();
            OutputTempLabel2 = new Label();
            PolarityLabel1 = new Label();
            OutputRangeLabel2 = new Label();
            PolarityLabel2 = new Label();
            ExitButton = new BitmapButton();
            CorrectionButton = new BitmapButton();
            PeakHoldButton = new BitmapButton();
            AveragingButton = new BitmapButton();
            EmissivityButton = new BitmapButton();
            PageLogo = new PictureBox();
			((ISupportInitialize)PageLogo).BeginInit();
			SuspendLayout();
            PageLabel1.AutoSize = true;
            PageLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            PageLabel1.ForeColor = Color.White;
            PageLabel1.Location = new Point(110, 10);
            PageLabel1.Name = "PageLabel1";
            PageLabel1.Size = new Size(71, 24);
            PageLabel1.TabIndex = 46;
            PageLabel1.Text = "Output";
            PageLabel2.AutoSize = true;
            PageLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            PageLabel2.ForeColor = Color.White;
            PageLabel2.Location = new Point(110, 34);
            PageLabel2.Name = "PageLabel2";
            PageLabel2.Size = new Size(86, 24);
            PageLabel2.TabIndex = 58;
            PageLabel2.Text = "Settings";
            DateTimeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DateTimeLabel.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            DateTimeLabel.ForeColor = Color.White;
            DateTimeLabel.Location = new Point(260, 10);
            DateTimeLabel.Name = "DateTimeLabel";
            DateTimeLabel.Size = new Size(369, 24);
            DateTimeLabel.TabIndex = 59;
            DateTimeLabel.Text = "..";
            DateTimeLabel.TextAlign = ContentAlignment.TopRight;
            OutputTypeLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputTypeLabel1.ForeColor = Color.White;
            OutputTypeLabel1.Location = new Point(60, 180);
            OutputTypeLabel1.Name = "OutputTypeLabel1";
            OutputTypeLabel1.Size = new Size(176, 24);
            OutputTypeLabel1.TabIndex = 64;
            OutputTypeLabel1.Text = "Output";
            OutputTypeLabel1.TextAlign = ContentAlignment.TopCenter;
            OutputTypeLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputTypeLabel2.ForeColor = Color.White;
            OutputTypeLabel2.Location = new Point(60, 206);
            OutputTypeLabel2.Name = "OutputTypeLabel2";
            OutputTypeLabel2.Size = new Size(176, 24);
            OutputTypeLabel2.TabIndex = 65;
            OutputTypeLabel2.Text = "Type";
            OutputTypeLabel2.TextAlign = ContentAlignment.TopCenter;
            OutputRangeLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputRangeLabel1.ForeColor = Color.White;
            OutputRangeLabel1.Location = new Point(232, 180);
            OutputRangeLabel1.Name = "OutputRangeLabel1";
            OutputRangeLabel1.Size = new Size(176, 24);
            OutputRangeLabel1.TabIndex = 66;
            OutputRangeLabel1.Text = "Output";
            OutputRangeLabel1.TextAlign = ContentAlignment.TopCenter;
            OutputTempLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputTempLabel1.ForeColor = Color.White;
            OutputTempLabel1.Location = new Point(404, 180);
            OutputTempLabel1.Name = "OutputTempLabel1";
            OutputTempLabel1.Size = new Size(176, 24);
            OutputTempLabel1.TabIndex = 67;
            OutputTempLabel1.Text = "Output";
            OutputTempLabel1.TextAlign = ContentAlignment.TopCenter;
            OutputTempLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputTempLabel2.ForeColor = Color.White;
            OutputTempLabel2.Location = new Point(404, 206);
            OutputTempLabel2.Name = "OutputTempLabel2";
            OutputTempLabel2.Size = new Size(176, 24);
            OutputTempLabel2.TabIndex = 68;
            OutputTempLabel2.Text = "Temperature";
            OutputTempLabel2.TextAlign = ContentAlignment.TopCenter;
            PolarityLabel1.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            PolarityLabel1.ForeColor = Color.White;
            PolarityLabel1.Location = new Point(232, 350);
            PolarityLabel1.Name = "PolarityLabel1";
            PolarityLabel1.Size = new Size(176, 24);
            PolarityLabel1.TabIndex = 69;
            PolarityLabel1.Text = "Polarity";
            PolarityLabel1.TextAlign = ContentAlignment.TopCenter;
            OutputRangeLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            OutputRangeLabel2.ForeColor = Color.White;
            OutputRangeLabel2.Location = new Point(232, 206);
            OutputRangeLabel2.Name = "OutputRangeLabel2";
            OutputRangeLabel2.Size = new Size(176, 24);
            OutputRangeLabel2.TabIndex = 71;
            OutputRangeLabel2.Text = "Range";
            OutputRangeLabel2.TextAlign = ContentAlignment.TopCenter;
            PolarityLabel2.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            PolarityLabel2.ForeColor = Color.White;
            PolarityLabel2.Location = new Point(232, 376);
            PolarityLabel2.Name = "PolarityLabel2";
            PolarityLabel2.Size = new Size(176, 24);
            PolarityLabel2.TabIndex = 72;
            PolarityLabel2.Text = "on Error";
            PolarityLabel2.TextAlign = ContentAlignment.TopCenter;
            ExitButton.Image_ButtonDisabled = null;
            ExitButton.Image_ButtonDown = Properties.Resources.b152_exit_p;
            ExitButton.Image_ButtonUp = Properties.Resources.b152_exit;
            ExitButton.Location = new Point(552, 400);
            ExitButton.Margin = new Padding(8, 7, 8, 7);
            ExitButton.Name = "ExitButton";
            ExitButton.Size = new Size(76, 76);
            ExitButton.TabIndex = 70;
            ExitButton.Click += new EventHandler(ExitButton_Click);
            CorrectionButton.Image_ButtonDisabled = null;
            CorrectionButton.Image_ButtonDown = Properties.Resources.b_polarity_p_152px;
            CorrectionButton.Image_ButtonUp = Properties.Resources.b_polarity_152px;
            CorrectionButton.Location = new Point(282, 270);
            CorrectionButton.Margin = new Padding(8, 7, 8, 7);
            CorrectionButton.Name = "CorrectionButton";
            CorrectionButton.Size = new Size(76, 76);
            CorrectionButton.TabIndex = 63;
            CorrectionButton.Click += new EventHandler(PolarityOnErrorButton_Click);
            PeakHoldButton.Image_ButtonDisabled = null;
            PeakHoldButton.Image_ButtonDown = Properties.Resources.b152_list_p;
            PeakHoldButton.Image_ButtonUp = Properties.Resources.b152_list;
            PeakHoldButton.Location = new Point(454, 100);
            PeakHoldButton.Margin = new Padding(8, 7, 8, 7);
            PeakHoldButton.Name = "PeakHoldButton";
            PeakHoldButton.Size = new Size(76, 76);
            PeakHoldButton.TabIndex = 62;
            PeakHoldButton.Click += new EventHandler(OutputTemperatureButton_Click);
            AveragingButton.Image_ButtonDisabled = null;
            AveragingButton.Image_ButtonDown = Properties.Resources.b_outputscale_p_152px;
            AveragingButton.Image_ButtonUp = Properties.Resources.b_outputscale_152px;
            AveragingButton.Location = new Point(282, 100);
            AveragingButton.Margin = new Padding(8, 7, 8, 7);
            AveragingButton.Name = "AveragingButton";
            AveragingButton.Size = new Size(76, 76);
            AveragingButton.TabIndex = 61;
            AveragingButton.Click += new EventHandler(OutputRangeButton_Click);
            EmissivityButton.Image_ButtonDisabled = null;
            EmissivityButton.Image_ButtonDown = Properties.Resources.b_outputtype_p_152px;
            EmissivityButton.Image_ButtonUp = Properties.Resources.b_outputtype_152px;
            EmissivityButton.Location = new Point(110, 100);
            EmissivityButton.Margin = new Padding(8, 7, 8, 7);
            EmissivityButton.Name = "EmissivityButton";
            EmissivityButton.Size = new Size(76, 76);
            EmissivityButton.TabIndex = 60;
            EmissivityButton.Click += new EventHandler(OutputTypeButton_Click);
            PageLogo.Image = Properties.Resources.b152_settings;
            PageLogo.Location = new Point(10, 10);
            PageLogo.Name = "PageLogo";
            PageLogo.Size = new Size(76, 76);
            PageLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            PageLogo.TabIndex = 42;
            PageLogo.TabStop = false;
            AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.Black;
			Controls.Add(PolarityLabel2);
			Controls.Add(OutputRangeLabel2);
			Controls.Add(ExitButton);
			Controls.Add(PolarityLabel1);
			Controls.Add(OutputTempLabel2);
			Controls.Add(OutputTempLabel1);
			Controls.Add(OutputRangeLabel1);
			Controls.Add(OutputTypeLabel2);
			Controls.Add(OutputTypeLabel1);
			Controls.Add(CorrectionButton);
			Controls.Add(PeakHoldButton);
			Controls.Add(AveragingButton);
			Controls.Add(EmissivityButton);
			Controls.Add(DateTimeLabel);
			Controls.Add(PageLabel2);
			Controls.Add(PageLabel1);
			Controls.Add(PageLogo);
			Name = "Panel_OutputSettings";
			Size = new Size(640, 480);
			((ISupportInitialize)PageLogo).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
