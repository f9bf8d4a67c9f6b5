/*
 * Shows and edits a Modbus device's peak hold settings on a Windows Forms panel. The constructor
 * reads four device values through Get, falling back to defaults on any exception. It shows them
 * in two pairs of bitmap buttons used as radio choices and in two text boxes. Apply validates the
 * text, sends all four values in one WritePeakHold command, disables itself and starts the timer.
 * Each tick then polls the device until the write fails, which re-enables Apply, or finishes,
 * which changes page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
	/// <summary>
	/// Peak Hold
	/// </summary>
	public class Panel_PeakHold : MiddleClass
	{
		/// <summary>
		/// ModbusDevice
		/// </summary>
		protected GenericModbusDevice _device;
		protected ChangePageDelegate _changepage;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Returns true only when id equals "Panel_PeakHold" exactly, using String.Compare's
		/// default culture-sensitive, case-sensitive comparison.
		/// </summary>
		public override bool IsType(String id)
		{
			if (String.Compare(id, "Panel_PeakHold") == 0)
				return (true);
			return (false);
		}

		/// <summary>
		/// Zero means off or time reset; any nonzero value means on or discharge reset.
		/// </summary>
		protected ushort peak_hold_enable, peak_hold_reset;
		/// <summary>
		/// After loading, discharge_level is a fraction (0.20 for 20%), but Apply overwrites it
		/// with the typed percentage.
		/// </summary>
		protected float reset_time, discharge_level;
		private PictureBox PageLogo1;
		private Label DateTimeLabel;
		private Timer timer1;
		private Label PageLabel1;
		private BitmapButton ExitButton;
		private BitmapButton ApplyButton;
		private BorderWindow ResetDischargeTimeWindow;
		private TextBox ResetDischargeTimeText;
		private BorderWindow DischargeLevelWindow;
		private TextBox DischargeLevelText;
		private Label ResetDischargeTimeLabel;
		private Label DischargeLabel;
		private Label PeakHoldLabel;
		private Label ResetLabel;
		private Label PeakHoldOffLabel;
		private Label ResetTimeLabel;
		private Label PeakHoldOnLabel;
		private Label ResetDischargeLabel;
		private Label SecondsLabel;
		private Label PercentageLabel;
		private BitmapBoolButton PeakHoldOffRadioButton;
		private BitmapBoolButton ResetTimeRadioButton;
		private BitmapBoolButton PeakHoldOnRadioButton;
		private BitmapBoolButton ResetDischargeRadioButton;


		public Panel_PeakHold(GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			InitializeComponent();
			_device = device;
			_changepage = ChangePage;

			try{peak_hold_enable = (ushort)_device.Get("PeakHold");}
			catch{peak_hold_enable = 0;}

			try{peak_hold_reset = (ushort)_device.Get("PeakHoldResetType");}
			catch{peak_hold_reset = 0;}
			// These must run after InitializeComponent because they set the button states.
			ResetRadio();
			PeakHoldRadio();

            try { reset_time = (float)_device.Get("PeakHoldResetTime"); }
			catch{reset_time = 0.01f;}
			ResetDischargeTimeText.Text = String.Format("{0:F2}", reset_time);

            try { discharge_level = (float)_device.Get("PeakHoldDischargeLevel"); }
			catch{discharge_level = 0.20f;}
			// Converts the fraction to a whole percentage for display, e.g. 0.20 shows as "20".
			DischargeLevelText.Text = String.Format("{0:F0}", discharge_level * 100);
		}

		public override void UpdateData()
		{
			DateTimeLabel.Text = DateTime.Now.ToString();
		}
		
		/// <summary>
		/// Sets both buttons explicitly so exactly one of the pair appears checked.
		/// </summary>
		private void PeakHoldRadio()
		{
			if (peak_hold_enable == 0)
			{
				PeakHoldOffRadioButton.Checked = true;
				PeakHoldOnRadioButton.Checked = false;
			}
			else
			{
				PeakHoldOffRadioButton.Checked = false;
				PeakHoldOnRadioButton.Checked = true;
			}
		}
		
		private void ResetRadio()
		{
			if (peak_hold_reset == 0)
			{
				ResetTimeRadioButton.Checked = true;
				ResetDischargeRadioButton.Checked = false;
			}
			else
			{
				ResetTimeRadioButton.Checked = false;
				ResetDischargeRadioButton.Checked = true;
			}
		}

		private void PeakHoldRadio_Click(object sender, System.EventArgs e)
		{
			// Clicking the button that is already selected changes nothing.
			if (peak_hold_enable != 0 && sender == PeakHoldOffRadioButton)
			{
				peak_hold_enable = 0;
				PeakHoldRadio();
			}
			else if (peak_hold_enable == 0 && sender == PeakHoldOnRadioButton)
			{
				peak_hold_enable = 1;
				PeakHoldRadio();
			}
        }

		private void ResetRadio_Click(object sender, System.EventArgs e)
		{
			if (peak_hold_reset != 0 && sender == ResetTimeRadioButton)
			{
				peak_hold_reset = 0;
				ResetRadio();
			}
			else if (peak_hold_reset == 0 && sender == ResetDischargeRadioButton)
			{
				// Discharge is stored as 2, and ResetRadio treats any nonzero value read from the
				// device as discharge.
				peak_hold_reset = 2;
				ResetRadio();
			}
		}

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			// Asks the host to return to the previous page without writing anything.
			Invoke(_changepage, new object[]{PageListItem.P_Previous});
		}
        /// <summary>
        /// Timer Of Apply Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            // The error check comes before the pending check, so a failed write is reported even
            // while the device still reports a pending write.
            if ((bool)_device.Command("WriteError", new object[0]))
            {
                // The timer stops before the modal box, whose message loop would otherwise keep
                // delivering ticks.
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            else if ((bool)_device.Command("WritePending", new object[0]))
            {
                return;
            }
            else
            {
                timer1.Enabled = false;
                Invoke(_changepage, new object[] { PageListItem.P_FinishPrevious });
            }
            return;
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Parsing uses the current culture; on a format error nothing is sent.
				reset_time = System.Convert.ToSingle(ResetDischargeTimeText.Text);
			}
			catch(FormatException)
			{
				MessageBox.Show("'" + ResetDischargeTimeText.Text + "' is not a valid input", "Hold Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				discharge_level = System.Convert.ToSingle(DischargeLevelText.Text);
			}
			catch(FormatException)
			{
				MessageBox.Show("'" + DischargeLevelText.Text + "' is not a valid input", "Hold Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Accepts 0.01 to 10 seconds inclusive, so "0.005" is rejected.
			if (reset_time < 0.01f || reset_time > 10.0f)
			{
				MessageBox.Show(String.Format("Enter a reset / discharge time between {0:F2}s and {1:F2}s", 0.01f, 10.0f), "Hold Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Accepts 20 to 100 percent inclusive, so "15" is rejected.
			if (discharge_level < 20.0f || discharge_level > 100.0f)
			{
				MessageBox.Show(String.Format("Enter a discharge level between {0:F0}% and {1:F0}%", 20.0f, 100.0f), "Hold Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
            }

            // Arguments go in the order reset type, enable, time, level, with the level sent as a
            // fraction, e.g. "50" becomes 0.5.
            _device.Command("WritePeakHold", new object[] { peak_hold_reset, peak_hold_enable, reset_time, discharge_level / 100.0f });
            timer1.Enabled = true;
            // Apply stays disabled while polling so a second write cannot start, and only an error
            // re-enables it.
            ApplyButton.Enabled = false;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				// The container owns timer1, so disposing it also releases the timer.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_PeakHold));
			this.PageLogo1 = new System.Windows.Forms.PictureBox();
			this.DateTimeLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.PageLabel1 = new System.Windows.Forms.Label();
			this.ExitButton = new PelbeDex.BitmapButton();
			this.ApplyButton = new PelbeDex.BitmapButton();
			this.ResetDischargeTimeWindow = new PelbeDex.BorderWindow();
			this.ResetDischargeTimeText = new System.Windows.Forms.TextBox();
			this.DischargeLevelWindow = new PelbeDex.BorderWindow();
			this.DischargeLevelText = new System.Windows.Forms.TextBox();
			this.ResetDischargeTimeLabel = new System.Windows.Forms.Label();
			this.DischargeLabel = new System.Windows.Forms.Label();
			this.PeakHoldLabel = new System.Windows.Forms.Label();
			this.ResetLabel = new System.Windows.Forms.Label();
			this.PeakHoldOffLabel = new System.Windows.Forms.Label();
			this.ResetTimeLabel = new System.Windows.Forms.Label();
			this.PeakHoldOnLabel = new System.Windows.Forms.Label();
			this.ResetDischargeLabel = new System.Windows.Forms.Label();
			this.SecondsLabel = new System.Windows.Forms.Label();
			this.PercentageLabel = new System.Windows.Forms.Label();
			this.PeakHoldOffRadioButton = new PelbeDex.BitmapBoolButton();
			this.ResetTimeRadioButton = new PelbeDex.BitmapBoolButton();
			this.PeakHoldOnRadioButton = new PelbeDex.BitmapBoolButton();
			this.ResetDischargeRadioButton = new PelbeDex.BitmapBoolButton();
			((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).BeginInit();
			this.SuspendLayout();
			// 
			// PageLogo1
			// 
			this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b_peakhold_152px;
			this.PageLogo1.Location = new System.Drawing.Point(10, 10);
			this.PageLogo1.Name = "PageLogo1";
			this.PageLogo1.Size = new System.Drawing.Size(76, 76);
			this.PageLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PageLogo1.TabIndex = 19;
			this.PageLogo1.TabStop = false;
			// 
			// DateTimeLabel
			// 
			this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
			this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
			this.DateTimeLabel.Name = "DateTimeLabel";
			this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
			this.DateTimeLabel.TabIndex = 21;
			this.DateTimeLabel.Text = "..";
			this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// PageLabel1
			// 
			this.PageLabel1.AutoSize = true;
			this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel1.ForeColor = System.Drawing.Color.White;
			this.PageLabel1.Location = new System.Drawing.Point(110, 10);
			this.PageLabel1.Name = "PageLabel1";
			this.PageLabel1.Size = new System.Drawing.Size(105, 24);
			this.PageLabel1.TabIndex = 36;
			this.PageLabel1.Text = "Peak Hold";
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
			this.ApplyButton.TabIndex = 39;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// ResetDischargeTimeWindow
			// 
			this.ResetDischargeTimeWindow.BackColor = System.Drawing.Color.Transparent;
			this.ResetDischargeTimeWindow.BottomLeft = false;
			this.ResetDischargeTimeWindow.BottomRight = true;
			this.ResetDischargeTimeWindow.ForeColor = System.Drawing.Color.White;
			this.ResetDischargeTimeWindow.Location = new System.Drawing.Point(420, 100);
			this.ResetDischargeTimeWindow.Name = "ResetDischargeTimeWindow";
			this.ResetDischargeTimeWindow.Radius = ((uint)(10u));
			this.ResetDischargeTimeWindow.Size = new System.Drawing.Size(156, 50);
			this.ResetDischargeTimeWindow.TabIndex = 41;
			this.ResetDischargeTimeWindow.TopLeft = true;
			this.ResetDischargeTimeWindow.TopRight = false;
			// 
			// ResetDischargeTimeText
			// 
			this.ResetDischargeTimeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ResetDischargeTimeText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetDischargeTimeText.Location = new System.Drawing.Point(420, 110);
			this.ResetDischargeTimeText.Name = "ResetDischargeTimeText";
			this.ResetDischargeTimeText.Size = new System.Drawing.Size(150, 37);
			this.ResetDischargeTimeText.TabIndex = 42;
			this.ResetDischargeTimeText.Text = "9999";
			this.ResetDischargeTimeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// DischargeLevelWindow
			// 
			this.DischargeLevelWindow.BackColor = System.Drawing.Color.Transparent;
			this.DischargeLevelWindow.BottomLeft = false;
			this.DischargeLevelWindow.BottomRight = true;
			this.DischargeLevelWindow.ForeColor = System.Drawing.Color.White;
			this.DischargeLevelWindow.Location = new System.Drawing.Point(420, 170);
			this.DischargeLevelWindow.Name = "DischargeLevelWindow";
			this.DischargeLevelWindow.Radius = ((uint)(10u));
			this.DischargeLevelWindow.Size = new System.Drawing.Size(156, 50);
			this.DischargeLevelWindow.TabIndex = 45;
			this.DischargeLevelWindow.TopLeft = true;
			this.DischargeLevelWindow.TopRight = false;
			// 
			// DischargeLevelText
			// 
			this.DischargeLevelText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DischargeLevelText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DischargeLevelText.Location = new System.Drawing.Point(420, 180);
			this.DischargeLevelText.Name = "DischargeLevelText";
			this.DischargeLevelText.Size = new System.Drawing.Size(150, 37);
			this.DischargeLevelText.TabIndex = 46;
			this.DischargeLevelText.Text = "9999";
			this.DischargeLevelText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ResetDischargeTimeLabel
			// 
			this.ResetDischargeTimeLabel.AutoSize = true;
			this.ResetDischargeTimeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetDischargeTimeLabel.ForeColor = System.Drawing.Color.White;
			this.ResetDischargeTimeLabel.Location = new System.Drawing.Point(10, 110);
			this.ResetDischargeTimeLabel.Name = "ResetDischargeTimeLabel";
			this.ResetDischargeTimeLabel.Size = new System.Drawing.Size(381, 37);
			this.ResetDischargeTimeLabel.TabIndex = 47;
			this.ResetDischargeTimeLabel.Text = "Reset / Discharge Time:";
			// 
			// DischargeLabel
			// 
			this.DischargeLabel.AutoSize = true;
			this.DischargeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DischargeLabel.ForeColor = System.Drawing.Color.White;
			this.DischargeLabel.Location = new System.Drawing.Point(107, 180);
			this.DischargeLabel.Name = "DischargeLabel";
			this.DischargeLabel.Size = new System.Drawing.Size(275, 37);
			this.DischargeLabel.TabIndex = 48;
			this.DischargeLabel.Text = "Discharge Level:";
			// 
			// PeakHoldLabel
			// 
			this.PeakHoldLabel.AutoSize = true;
			this.PeakHoldLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PeakHoldLabel.ForeColor = System.Drawing.Color.White;
			this.PeakHoldLabel.Location = new System.Drawing.Point(10, 250);
			this.PeakHoldLabel.Name = "PeakHoldLabel";
			this.PeakHoldLabel.Size = new System.Drawing.Size(180, 37);
			this.PeakHoldLabel.TabIndex = 49;
			this.PeakHoldLabel.Text = "Peak Hold:";
			// 
			// ResetLabel
			// 
			this.ResetLabel.AutoSize = true;
			this.ResetLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetLabel.ForeColor = System.Drawing.Color.White;
			this.ResetLabel.Location = new System.Drawing.Point(10, 320);
			this.ResetLabel.Name = "ResetLabel";
			this.ResetLabel.Size = new System.Drawing.Size(114, 37);
			this.ResetLabel.TabIndex = 50;
			this.ResetLabel.Text = "Reset:";
			// 
			// PeakHoldOffLabel
			// 
			this.PeakHoldOffLabel.AutoSize = true;
			this.PeakHoldOffLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PeakHoldOffLabel.ForeColor = System.Drawing.Color.White;
			this.PeakHoldOffLabel.Location = new System.Drawing.Point(257, 250);
			this.PeakHoldOffLabel.Name = "PeakHoldOffLabel";
			this.PeakHoldOffLabel.Size = new System.Drawing.Size(63, 37);
			this.PeakHoldOffLabel.TabIndex = 51;
			this.PeakHoldOffLabel.Text = "Off";
			// 
			// ResetTimeLabel
			// 
			this.ResetTimeLabel.AutoSize = true;
			this.ResetTimeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetTimeLabel.ForeColor = System.Drawing.Color.White;
			this.ResetTimeLabel.Location = new System.Drawing.Point(228, 320);
			this.ResetTimeLabel.Name = "ResetTimeLabel";
			this.ResetTimeLabel.Size = new System.Drawing.Size(92, 37);
			this.ResetTimeLabel.TabIndex = 52;
			this.ResetTimeLabel.Text = "Time";
			// 
			// PeakHoldOnLabel
			// 
			this.PeakHoldOnLabel.AutoSize = true;
			this.PeakHoldOnLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PeakHoldOnLabel.ForeColor = System.Drawing.Color.White;
			this.PeakHoldOnLabel.Location = new System.Drawing.Point(495, 250);
			this.PeakHoldOnLabel.Name = "PeakHoldOnLabel";
			this.PeakHoldOnLabel.Size = new System.Drawing.Size(60, 37);
			this.PeakHoldOnLabel.TabIndex = 53;
			this.PeakHoldOnLabel.Text = "On";
			// 
			// ResetDischargeLabel
			// 
			this.ResetDischargeLabel.AutoSize = true;
			this.ResetDischargeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ResetDischargeLabel.ForeColor = System.Drawing.Color.White;
			this.ResetDischargeLabel.Location = new System.Drawing.Point(382, 320);
			this.ResetDischargeLabel.Name = "ResetDischargeLabel";
			this.ResetDischargeLabel.Size = new System.Drawing.Size(173, 37);
			this.ResetDischargeLabel.TabIndex = 54;
			this.ResetDischargeLabel.Text = "Discharge";
			// 
			// SecondsLabel
			// 
			this.SecondsLabel.AutoSize = true;
			this.SecondsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SecondsLabel.ForeColor = System.Drawing.Color.White;
			this.SecondsLabel.Location = new System.Drawing.Point(587, 110);
			this.SecondsLabel.Name = "SecondsLabel";
			this.SecondsLabel.Size = new System.Drawing.Size(35, 37);
			this.SecondsLabel.TabIndex = 55;
			this.SecondsLabel.Text = "s";
			// 
			// PercentageLabel
			// 
			this.PercentageLabel.AutoSize = true;
			this.PercentageLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PercentageLabel.ForeColor = System.Drawing.Color.White;
			this.PercentageLabel.Location = new System.Drawing.Point(587, 180);
			this.PercentageLabel.Name = "PercentageLabel";
			this.PercentageLabel.Size = new System.Drawing.Size(43, 37);
			this.PercentageLabel.TabIndex = 56;
			this.PercentageLabel.Text = "%";
			// 
			// PeakHoldOffRadioButton
			// 
			this.PeakHoldOffRadioButton.Checked = true;
			this.PeakHoldOffRadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.PeakHoldOffRadioButton.Image_ButtonFalseDisabled = null;
			this.PeakHoldOffRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.PeakHoldOffRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.PeakHoldOffRadioButton.Image_ButtonTrueDisabled = null;
			this.PeakHoldOffRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.PeakHoldOffRadioButton.Location = new System.Drawing.Point(326, 253);
			this.PeakHoldOffRadioButton.Name = "PeakHoldOffRadioButton";
			this.PeakHoldOffRadioButton.Size = new System.Drawing.Size(34, 34);
			this.PeakHoldOffRadioButton.TabIndex = 57;
			this.PeakHoldOffRadioButton.Click += new System.EventHandler(this.PeakHoldRadio_Click);
			// 
			// ResetTimeRadioButton
			// 
			this.ResetTimeRadioButton.Checked = true;
			this.ResetTimeRadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.ResetTimeRadioButton.Image_ButtonFalseDisabled = null;
			this.ResetTimeRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.ResetTimeRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.ResetTimeRadioButton.Image_ButtonTrueDisabled = null;
			this.ResetTimeRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.ResetTimeRadioButton.Location = new System.Drawing.Point(326, 323);
			this.ResetTimeRadioButton.Name = "ResetTimeRadioButton";
			this.ResetTimeRadioButton.Size = new System.Drawing.Size(34, 34);
			this.ResetTimeRadioButton.TabIndex = 58;
			this.ResetTimeRadioButton.Click += new System.EventHandler(this.ResetRadio_Click);
			// 
			// PeakHoldOnRadioButton
			// 
			this.PeakHoldOnRadioButton.Checked = false;
			this.PeakHoldOnRadioButton.Image_ButtonFalse = ((System.Drawing.Image)(resources.GetObject("PeakHoldOnRadioButton.Image_ButtonFalse")));
			this.PeakHoldOnRadioButton.Image_ButtonFalseDisabled = null;
			this.PeakHoldOnRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.PeakHoldOnRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.PeakHoldOnRadioButton.Image_ButtonTrueDisabled = null;
			this.PeakHoldOnRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.PeakHoldOnRadioButton.Location = new System.Drawing.Point(561, 253);
			this.PeakHoldOnRadioButton.Name = "PeakHoldOnRadioButton";
			this.PeakHoldOnRadioButton.Size = new System.Drawing.Size(34, 34);
			this.PeakHoldOnRadioButton.TabIndex = 59;
			this.PeakHoldOnRadioButton.Click += new System.EventHandler(this.PeakHoldRadio_Click);
			// 
			// ResetDischargeRadioButton
			// 
			this.ResetDischargeRadioButton.Checked = false;
			this.ResetDischargeRadioButton.Image_ButtonFalse = ((System.Drawing.Image)(resources.GetObject("ResetDischargeRadioButton.Image_ButtonFalse")));
			this.ResetDischargeRadioButton.Image_ButtonFalseDisabled = null;
			this.ResetDischargeRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.ResetDischargeRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.ResetDischargeRadioButton.Image_ButtonTrueDisabled = null;
			this.ResetDischargeRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.ResetDischargeRadioButton.Location = new System.Drawing.Point(561, 323);
			this.ResetDischargeRadioButton.Name = "ResetDischargeRadioButton";
			this.ResetDischargeRadioButton.Size = new System.Drawing.Size(34, 34);
			this.ResetDischargeRadioButton.TabIndex = 60;
			this.ResetDischargeRadioButton.Click += new System.EventHandler(this.ResetRadio_Click);
			// 
			// Panel_PeakHold
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.ResetDischargeRadioButton);
			this.Controls.Add(this.PeakHoldOnRadioButton);
			this.Controls.Add(this.ResetTimeRadioButton);
			this.Controls.Add(this.PeakHoldOffRadioButton);
			this.Controls.Add(this.PercentageLabel);
			this.Controls.Add(this.SecondsLabel);
			this.Controls.Add(this.ResetDischargeLabel);
			this.Controls.Add(this.PeakHoldOnLabel);
			this.Controls.Add(this.ResetTimeLabel);
			this.Controls.Add(this.PeakHoldOffLabel);
			this.Controls.Add(this.ResetLabel);
			this.Controls.Add(this.PeakHoldLabel);
			this.Controls.Add(this.DischargeLabel);
			this.Controls.Add(this.ResetDischargeTimeLabel);
			this.Controls.Add(this.DischargeLevelText);
			this.Controls.Add(this.DischargeLevelWindow);
			this.Controls.Add(this.ResetDischargeTimeText);
			this.Controls.Add(this.ResetDischargeTimeWindow);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.PageLabel1);
			this.Controls.Add(this.DateTimeLabel);
			this.Controls.Add(this.PageLogo1);
			this.Name = "Panel_PeakHold";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
