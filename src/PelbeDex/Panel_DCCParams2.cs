/*
 * Shows and edits the low and high DAC values of a device's calibrated outputs, and runs a
 * two-point calibration against readings the user takes from a meter. All device access goes
 * through _device.Get for named values and _device.Command for named commands. UpdateCalModes
 * fills the cal mode list and selects the device's current mode; UpdateOutputModes then builds the
 * output mode list from that selection, so the two must run in that order. Every write disables
 * the editing controls and starts timer1 or CalTimer, which polls the device until the write
 * finishes, then re-enables the controls and reloads both lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
	public class Panel_DCCParams2 : PelbeDex.MiddleClass
	{
		protected RalsaRo.GenericModbusDevice _device;
		protected PelbeDex.ChangePageDelegate _changepage;
		protected PelbeDex.Dialog_EnterValue _entervalue;


		/// <summary>
		/// Filled from GetCalModes; its indexes match CalModeCombo's items, and the device's
		/// CalMode value is used directly as an index into it.
		/// </summary>
		protected RalsaRo.PelbemexOutput[]		CalModeList;
		/// <summary>
		/// Indexes match OutputModeCombo's items; each entry's OutputModeValue is what WriteMode
		/// sends.
		/// </summary>
		protected RalsaRo.PelbemexOutputMode[]	OutputModeList;

		private System.ComponentModel.IContainer components;
		private BitmapButton CalibrateButton;
		private BitmapButton ApplyButton;
		private System.Windows.Forms.Label PageLabel2;
		private System.Windows.Forms.Label DateTimeLabel;
		private BitmapButton ExitButton;
		private System.Windows.Forms.TextBox DACHiText;
		private System.Windows.Forms.TextBox DACLoText;
		private System.Windows.Forms.Label DACHiLabel;
		private System.Windows.Forms.Label DACLoLabel;
		private System.Windows.Forms.Label PageLabel1;
		private System.Windows.Forms.PictureBox PageLogo;
		private BorderWindow DACLoWindow;
		private BorderWindow DACHiWindow;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer CalTimer;
		private System.Windows.Forms.ComboBox CalModeCombo;
		private System.Windows.Forms.ComboBox OutputModeCombo;
		private System.Windows.Forms.Label CalTypeLabel;
		private System.Windows.Forms.Label OutputModeLabel;
		private BitmapButton SkipButton;


		public override bool IsType (string id)
		{
			// String.Compare is case-sensitive, so only the exact class name matches.
			if (String.Compare (id, "Panel_DCCParams2") == 0)
				return true;

			return false;
		}

		public Panel_DCCParams2(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			InitializeComponent ();

			// The skip button starts hidden and appears only after a ShowSkipButton call.
			SkipButton.Hide ();

			_device = device;
			_changepage = ChangePage;
			_entervalue = new PelbeDex.Dialog_EnterValue ();

			// UpdateOutputModes reads CalModeCombo.SelectedIndex, which UpdateCalModes sets, so
			// this order is required.
			UpdateCalModes ();
			UpdateOutputModes ();
		}

		public void ShowSkipButton()
		{
			SkipButton.Show ();
		}

		public void HideSkipButton()
		{
			SkipButton.Hide ();
		}

		private void SkipButton_Click(object sender, System.EventArgs e)
		{
			Invoke (_changepage, new object[] {PelbeDex.PageListItem.P_SkipToNext});
		}

		public void UpdateCalModes()
		{
			CalModeCombo.Items.Clear();

			try 
			{
				// If this fails, CalModeList keeps its previous value, which is null on the first
				// call; the read below then throws and is caught, so both fields show dashes.
				CalModeList = (RalsaRo.PelbemexOutput[])_device.Command ("GetCalModes", new object[0]);

				foreach (RalsaRo.PelbemexOutput item in CalModeList)
					CalModeCombo.Items.Add (item.OutputName);
			}
			catch
			{
				MessageBox.Show ("Page not implemented!", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				DisableButtons ();
			}

			int temp = -1;

			try 
			{
				// Only a failed read leaves temp at -1. For example, CalMode 2 with three modes
				// selects index 2 and shows that mode's values, while CalMode 5 leaves the text
				// fields unchanged and clears the selection.
				temp = (ushort)_device.Get ("CalMode");

				if (temp < CalModeList.Length)
				{
					if ( CalModeList[temp].CalLowName != null )
						DACLoText.Text = String.Format ("{0:F4}", (float)_device.Get (CalModeList[temp].CalLowName));
					else
						DACLoText.Text = "-----";

					if ( CalModeList[temp].CalHighName != null )
						DACHiText.Text = String.Format ("{0:F4}", (float)_device.Get (CalModeList[temp].CalHighName));
					else
						DACHiText.Text = "-----";
				}
			}
			catch 
			{
				DACLoText.Text = "-----";
				DACHiText.Text = "-----";
			}

			// When the read fails or the value is not in the list, the selection is cleared.
			CalModeCombo.SelectedIndex = temp < CalModeCombo.Items.Count ? temp : -1;
		}

		public void UpdateOutputModes()
		{
			OutputModeCombo.Items.Clear();

			// With no cal mode selected, the output list stays empty and OutputModeList keeps its
			// old contents.
			if (CalModeCombo.SelectedIndex < 0)
				return;

			try 
			{
				// The device receives the combo's selected index, not the mode's OutputID.
				OutputModeList = (RalsaRo.PelbemexOutputMode[])_device.Command ("GetOutputModes", new object[] {CalModeCombo.SelectedIndex});

				if (OutputModeList == null) return;

				foreach (RalsaRo.PelbemexOutputMode item in OutputModeList)
					OutputModeCombo.Items.Add(item.OutputModeName);
			}
			catch 
			{
				OutputModeCombo.SelectedIndex = -1;
				return;
			}

			int temp = -1;

			try 
			{
				// A failed read leaves temp at -1, which clears the selection below.
				temp = (ushort)_device.Get ("OutputMode");
			}
			catch {}

			OutputModeCombo.SelectedIndex = temp < OutputModeCombo.Items.Count ? temp : -1;
		}

		public override void UpdateData()
		{
			DateTimeLabel.Text = System.DateTime.Now.ToString();
		}

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// On leaving, the device is switched back to the first cal mode. Only
				// ArgumentException is swallowed here, and the page change does not wait for the
				// write to finish.
				if (CalModeList != null && CalModeList.Length > 0)
					_device.Command ("WriteCalMode", new object[] {(ushort)CalModeList[0].OutputID});
			}
			catch (System.ArgumentException) {}

			Invoke (_changepage, new object[] {PelbeDex.PageListItem.P_Previous});
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			
			if (CalModeList == null || CalModeList.Length < 1 || CalModeCombo.SelectedIndex < 0 )
			{
				MessageBox.Show ("Select a valid calibration mode", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (CalModeList[CalModeCombo.SelectedIndex].CalLowName == null || CalModeList[CalModeCombo.SelectedIndex].CalHighName == null)
			{
				MessageBox.Show ("Select a valid calibration mode", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			float low, high;

			try 
			{
				// Convert.ToSingle parses with the current culture, and the dashes shown for a
				// missing value fail here.
				low = Convert.ToSingle (DACLoText.Text);
				high = Convert.ToSingle (DACHiText.Text);
			}
			catch 
			{
				MessageBox.Show ("Enter a valid floating point value", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Both bounds are inclusive, so 0.0 and 1.0 are accepted and 1.2 is rejected.
			if (low < 0 || low > 1)
			{
				MessageBox.Show ("Enter a DAC Lo value between 0.0 and 1.0", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (high < 0 || high > 1)
			{
				MessageBox.Show ("Enter a DAC Hi value between 0.0 and 1.0", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try 
			{
				// The buttons stay disabled until timer1 sees the write complete or fail.
				_device.Command ("WriteDAC", new object[] {(ushort)CalModeList[CalModeCombo.SelectedIndex].OutputID, (float)low, (float)high});
				DisableButtons ();
				timer1.Enabled = true;
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Error writing parameters", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected void Calibrate(object sender, System.EventArgs e)
		{
			// An index below 1 is refused, so the first cal mode can never be calibrated.
			if (CalModeList == null || CalModeList.Length < 1 || CalModeCombo.SelectedIndex < 1)
			{
				MessageBox.Show ("No calibration possible in this mode", "DAC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			PelbemexOutput mode = CalModeList[CalModeCombo.SelectedIndex];

			float? origlo, orighi;
			// These are the DAC values in use while the meter readings are taken, and they form
			// the base of the correction below.
			float lo = (float)_device.Get (mode.CalLowName);
			float hi = (float)_device.Get (mode.CalHighName);
			
			// The controls stay disabled from here on, and every early return below enables them
			// again.
			DisableButtons ();

			try
			{
				// Drives the output to its low calibration point, so the next meter reading
				// corresponds to lo.
				_device.Command ("SetOutputCalLow", new object[] {});
			}
			catch 
			{
				System.Windows.Forms.MessageBox.Show("Error setting output mode", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons ();
				return;
			}

			// The dialog limits entry to the output's range and starts at the low end.
			_entervalue.Setup (PageLogo.Image, mode.CalLowName, "Calibration", "Enter reading from meter:", 
				mode.OutputUnits, "{0:F4}", mode.OutputLow, mode.OutputHigh, mode.OutputLow, _device);

			if (_entervalue.ShowDialog(this) == DialogResult.OK)
			{
				origlo = _entervalue.GetReturn();

				// a null return means the number was invalid, so we don't want to calibrate
				if ( !origlo.HasValue )
				{
					System.Windows.Forms.MessageBox.Show("Invalid value for low reading", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
					EnableButtons ();
					return;
				}
			}
			else
			{
				EnableButtons ();
				return;
			}
				
			try
			{
				_device.Command ("SetOutputCalHigh", new object[] {});
			}
			catch 
			{
				System.Windows.Forms.MessageBox.Show("Error setting output mode", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons ();
				return;
			}

			//calibrate for the high end of the cal range
			_entervalue.Setup (PageLogo.Image, mode.CalHighName, "Calibration", "Enter reading from meter:", 
				mode.OutputUnits, "{0:F4}", mode.OutputLow, mode.OutputHigh, mode.OutputHigh, _device);

			if (_entervalue.ShowDialog(this) == DialogResult.OK)
			{
				orighi = _entervalue.GetReturn();

				// a null return means the number was invalid, so we don't want to calibrate
                if (!orighi.HasValue)
				{
					System.Windows.Forms.MessageBox.Show("Invalid value for high reading", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
					EnableButtons ();
					return;
				}
			}
			else
			{
				EnableButtons ();
				return;
			}

			// The two readings define a straight line from DAC value to output, and each new
			// endpoint is the DAC value at which that line reaches OutputLow or OutputHigh.
			// Example: with lo=0.2, hi=0.8, range 4 to 20 and readings of 4.5 and 19.5, the slope
			// is 0.6/15=0.04, giving newlo=0.2-0.5*0.04=0.18 and newhi=0.8+0.5*0.04=0.82.
			float newlo = (float)(lo - ((origlo.Value - mode.OutputLow) * ((float)hi - lo)) / (orighi.Value - origlo.Value));
			float newhi = (float)(hi - ((orighi.Value - mode.OutputHigh) * ((float)hi - lo)) / (orighi.Value - origlo.Value));

			// Equal readings make the division above give infinity or NaN, and reversed readings
			// make newlo exceed newhi; both cases are rejected here before anything is written.
			if (newlo > newhi || orighi.Value == origlo.Value)
			{
				MessageBox.Show("DCC calibration out of range!", "DCC Calibration", 
								 MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons ();
				return;
			}

			_device.Command ("WriteDAC", new object[] {(ushort)mode.OutputID, newlo, newhi});
			DisableButtons ();
			timer1.Enabled = true;

			// A null sender means CalTimer started this run, and the page then moves on without
			// waiting for the WriteDAC to finish.
			if (sender == null)
				Invoke (_changepage, new object[] {PelbeDex.PageListItem.P_FinishPrevious});
		}

		public void CalibrateButton_Click(object sender, System.EventArgs e)
		{
			// A null sender means a programmatic call; CalTimer waits for any pending cal mode
			// write before it calls Calibrate.
			if (sender == null)
			{
				// we need to write the caltype before we can calibrate
				// so start the timer to tick to calibrate
				CalTimer.Enabled = true;
				return;
			}

			Calibrate (sender, e);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// WriteError is checked before WritePending, so an error stops polling even while a
			// write is still reported as pending.
			if ((bool)_device.Command("WriteError", new object[0]))
			{
				timer1.Enabled = false;
				MessageBox.Show("Error writing parameters", "DAC Settings", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons();
				UpdatePanel();
				return;
			}
			
			if ((bool)_device.Command("WritePending", new object[0]))
				return;

			timer1.Enabled = false;
			EnableButtons();
			UpdatePanel();
		}

		/// <summary>
		/// The value is sent unchanged to WriteCalMode, and the controls stay disabled until timer1
		/// finishes polling.
		/// </summary>
		public void SetToCalMode (ushort calmode)
		{
			_device.Command ("WriteCalMode", new object[] {calmode});
			timer1.Enabled = true;
			DisableButtons ();
		}

		private void CalTimer_Tick(object sender, System.EventArgs e)
		{
			if ((bool)_device.Command("WriteError", new object[0]))
			{
				CalTimer.Enabled = false;
				MessageBox.Show("Error writing parameters", "DAC Settings", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons();
				UpdatePanel();
				return;
			}
			
			if ((bool)_device.Command("WritePending", new object[0]))
				return;

			CalTimer.Enabled = false;
			EnableButtons();
			UpdatePanel();

			// UpdatePanel runs first so that CalModeCombo reflects the mode just written, which
			// Calibrate reads.
			Calibrate (null, null);
		}

		/// <summary>
		/// The exit and skip buttons are not included, so the page can still be left while a write
		/// is pending.
		/// </summary>
		private void DisableButtons()
		{
			ApplyButton.Enabled = false;
			CalibrateButton.Enabled = false;
			DACLoText.Enabled = false;
			DACHiText.Enabled = false;
			CalModeCombo.Enabled = false;
			OutputModeCombo.Enabled = false;
		}
		
		private void EnableButtons()
		{
			ApplyButton.Enabled = true;
			CalibrateButton.Enabled = true;
			DACLoText.Enabled = true;
			DACHiText.Enabled = true;
			CalModeCombo.Enabled = true;
			OutputModeCombo.Enabled = true;
		}

		private void UpdatePanel()
		{
			UpdateCalModes();
			UpdateOutputModes ();
		}



		private void CalTypeCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			if (CalModeList == null || CalModeList.Length < 1)
				return;

			try 
			{
				// Sends the selected entry's OutputID; timer1 reloads both lists afterwards, so
				// the output modes follow the new cal mode.
				_device.Command ("WriteCalMode", new object[] {(ushort)CalModeList[CalModeCombo.SelectedIndex].OutputID});
				DisableButtons ();
				timer1.Enabled = true;
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void OutputModeCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			if (OutputModeList == null || OutputModeList.Length < 1)
				return;

			try 
			{
				// Sends the selected entry's OutputModeValue rather than its index.
				_device.Command ("WriteMode", new object[] {(ushort)OutputModeList[OutputModeCombo.SelectedIndex].OutputModeValue});
				DisableButtons ();
				timer1.Enabled = true;
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose( bool disposing )
		{
			// components owns both timers, so disposing it also releases them.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PageLabel2 = new System.Windows.Forms.Label();
			this.DateTimeLabel = new System.Windows.Forms.Label();
			this.DACHiText = new System.Windows.Forms.TextBox();
			this.DACLoText = new System.Windows.Forms.TextBox();
			this.DACHiLabel = new System.Windows.Forms.Label();
			this.DACLoLabel = new System.Windows.Forms.Label();
			this.PageLabel1 = new System.Windows.Forms.Label();
			this.DACLoWindow = new PelbeDex.BorderWindow();
			this.DACHiWindow = new PelbeDex.BorderWindow();
			this.CalibrateButton = new PelbeDex.BitmapButton();
			this.ApplyButton = new PelbeDex.BitmapButton();
			this.ExitButton = new PelbeDex.BitmapButton();
			this.PageLogo = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.CalTimer = new System.Windows.Forms.Timer(this.components);
			this.CalModeCombo = new System.Windows.Forms.ComboBox();
			this.OutputModeCombo = new System.Windows.Forms.ComboBox();
			this.CalTypeLabel = new System.Windows.Forms.Label();
			this.OutputModeLabel = new System.Windows.Forms.Label();
			this.SkipButton = new PelbeDex.BitmapButton();
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// PageLabel2
			// 
			this.PageLabel2.AutoSize = true;
			this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel2.ForeColor = System.Drawing.Color.White;
			this.PageLabel2.Location = new System.Drawing.Point(110, 34);
			this.PageLabel2.Name = "PageLabel2";
			this.PageLabel2.Size = new System.Drawing.Size(86, 24);
			this.PageLabel2.TabIndex = 71;
			this.PageLabel2.Text = "Settings";
			// 
			// DateTimeLabel
			// 
			this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
			this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
			this.DateTimeLabel.Name = "DateTimeLabel";
			this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
			this.DateTimeLabel.TabIndex = 70;
			this.DateTimeLabel.Text = "..";
			this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// DACHiText
			// 
			this.DACHiText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DACHiText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACHiText.Location = new System.Drawing.Point(420, 179);
			this.DACHiText.Name = "DACHiText";
			this.DACHiText.Size = new System.Drawing.Size(150, 37);
			this.DACHiText.TabIndex = 53;
			this.DACHiText.Text = "9999";
			this.DACHiText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// DACLoText
			// 
			this.DACLoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DACLoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACLoText.Location = new System.Drawing.Point(420, 109);
			this.DACLoText.Name = "DACLoText";
			this.DACLoText.Size = new System.Drawing.Size(150, 37);
			this.DACLoText.TabIndex = 52;
			this.DACLoText.Text = "9999";
			this.DACLoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// DACHiLabel
			// 
			this.DACHiLabel.AutoSize = true;
			this.DACHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACHiLabel.ForeColor = System.Drawing.Color.White;
			this.DACHiLabel.Location = new System.Drawing.Point(26, 179);
			this.DACHiLabel.Name = "DACHiLabel";
			this.DACHiLabel.Size = new System.Drawing.Size(175, 37);
			this.DACHiLabel.TabIndex = 69;
			this.DACHiLabel.Text = "DAC High:";
			// 
			// DACLoLabel
			// 
			this.DACLoLabel.AutoSize = true;
			this.DACLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACLoLabel.ForeColor = System.Drawing.Color.White;
			this.DACLoLabel.Location = new System.Drawing.Point(26, 109);
			this.DACLoLabel.Name = "DACLoLabel";
			this.DACLoLabel.Size = new System.Drawing.Size(169, 37);
			this.DACLoLabel.TabIndex = 68;
			this.DACLoLabel.Text = "DAC Low:";
			// 
			// PageLabel1
			// 
			this.PageLabel1.AutoSize = true;
			this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel1.ForeColor = System.Drawing.Color.White;
			this.PageLabel1.Location = new System.Drawing.Point(110, 10);
			this.PageLabel1.Name = "PageLabel1";
			this.PageLabel1.Size = new System.Drawing.Size(53, 24);
			this.PageLabel1.TabIndex = 67;
			this.PageLabel1.Text = "DAC";
			// 
			// DACLoWindow
			// 
			this.DACLoWindow.BackColor = System.Drawing.Color.Transparent;
			this.DACLoWindow.BottomLeft = false;
			this.DACLoWindow.BottomRight = true;
			this.DACLoWindow.ForeColor = System.Drawing.Color.White;
			this.DACLoWindow.Location = new System.Drawing.Point(420, 99);
			this.DACLoWindow.Name = "DACLoWindow";
			this.DACLoWindow.Radius = ((uint)(10u));
			this.DACLoWindow.Size = new System.Drawing.Size(156, 50);
			this.DACLoWindow.TabIndex = 78;
			this.DACLoWindow.TopLeft = true;
			this.DACLoWindow.TopRight = false;
			// 
			// DACHiWindow
			// 
			this.DACHiWindow.BackColor = System.Drawing.Color.Transparent;
			this.DACHiWindow.BottomLeft = false;
			this.DACHiWindow.BottomRight = true;
			this.DACHiWindow.ForeColor = System.Drawing.Color.White;
			this.DACHiWindow.Location = new System.Drawing.Point(420, 169);
			this.DACHiWindow.Name = "DACHiWindow";
			this.DACHiWindow.Radius = ((uint)(10u));
			this.DACHiWindow.Size = new System.Drawing.Size(156, 50);
			this.DACHiWindow.TabIndex = 79;
			this.DACHiWindow.TopLeft = true;
			this.DACHiWindow.TopRight = false;
			// 
			// CalibrateButton
			// 
			this.CalibrateButton.Image_ButtonDisabled = PelbeDex.Properties.Resources.b152_processing_d1;
			this.CalibrateButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_processing_p;
			this.CalibrateButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_processing;
			this.CalibrateButton.Location = new System.Drawing.Point(388, 400);
			this.CalibrateButton.Name = "CalibrateButton";
			this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
			this.CalibrateButton.TabIndex = 63;
			this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Image_ButtonDisabled = PelbeDex.Properties.Resources.b152_apply_d;
			this.ApplyButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_apply_p;
			this.ApplyButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_apply;
			this.ApplyButton.Location = new System.Drawing.Point(470, 400);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(76, 76);
			this.ApplyButton.TabIndex = 64;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_exit;
			this.ExitButton.Location = new System.Drawing.Point(552, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(76, 76);
			this.ExitButton.TabIndex = 65;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// PageLogo
			// 
			this.PageLogo.Image = ((System.Drawing.Image)(PelbeDex.Properties.Resources.b152_ma));
			this.PageLogo.Location = new System.Drawing.Point(10, 10);
			this.PageLogo.Name = "PageLogo";
			this.PageLogo.Size = new System.Drawing.Size(76, 76);
			this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PageLogo.TabIndex = 66;
			this.PageLogo.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// CalTimer
			// 
			this.CalTimer.Tick += new System.EventHandler(this.CalTimer_Tick);
			// 
			// CalModeCombo
			// 
			this.CalModeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CalModeCombo.FormattingEnabled = true;
			this.CalModeCombo.Location = new System.Drawing.Point(263, 246);
			this.CalModeCombo.Name = "CalModeCombo";
			this.CalModeCombo.Size = new System.Drawing.Size(313, 45);
			this.CalModeCombo.TabIndex = 80;
			this.CalModeCombo.SelectionChangeCommitted += new System.EventHandler(this.CalTypeCombo_SelectionChangeCommitted);
			// 
			// OutputModeCombo
			// 
			this.OutputModeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OutputModeCombo.FormattingEnabled = true;
			this.OutputModeCombo.Location = new System.Drawing.Point(263, 316);
			this.OutputModeCombo.Name = "OutputModeCombo";
			this.OutputModeCombo.Size = new System.Drawing.Size(313, 45);
			this.OutputModeCombo.TabIndex = 81;
			this.OutputModeCombo.SelectionChangeCommitted += new System.EventHandler(this.OutputModeCombo_SelectionChangeCommitted);
			// 
			// CalTypeLabel
			// 
			this.CalTypeLabel.AutoSize = true;
			this.CalTypeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CalTypeLabel.ForeColor = System.Drawing.Color.White;
			this.CalTypeLabel.Location = new System.Drawing.Point(26, 249);
			this.CalTypeLabel.Name = "CalTypeLabel";
			this.CalTypeLabel.Size = new System.Drawing.Size(170, 37);
			this.CalTypeLabel.TabIndex = 82;
			this.CalTypeLabel.Text = "Cal Mode:";
			// 
			// OutputModeLabel
			// 
			this.OutputModeLabel.AutoSize = true;
			this.OutputModeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OutputModeLabel.ForeColor = System.Drawing.Color.White;
			this.OutputModeLabel.Location = new System.Drawing.Point(26, 319);
			this.OutputModeLabel.Name = "OutputModeLabel";
			this.OutputModeLabel.Size = new System.Drawing.Size(222, 37);
			this.OutputModeLabel.TabIndex = 83;
			this.OutputModeLabel.Text = "Output Mode:";
			// 
			// SkipButton
			// 
			this.SkipButton.Image_ButtonDisabled = null;
			this.SkipButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_skip_p;
			this.SkipButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_skip;
			this.SkipButton.Location = new System.Drawing.Point(306, 401);
			this.SkipButton.Name = "SkipButton";
			this.SkipButton.Size = new System.Drawing.Size(76, 76);
			this.SkipButton.TabIndex = 84;
			this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
			// 
			// Panel_DCCParams2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.SkipButton);
			this.Controls.Add(this.OutputModeLabel);
			this.Controls.Add(this.CalTypeLabel);
			this.Controls.Add(this.OutputModeCombo);
			this.Controls.Add(this.CalModeCombo);
			this.Controls.Add(this.CalibrateButton);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.PageLabel2);
			this.Controls.Add(this.DateTimeLabel);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.DACHiText);
			this.Controls.Add(this.DACLoText);
			this.Controls.Add(this.DACHiLabel);
			this.Controls.Add(this.DACLoLabel);
			this.Controls.Add(this.PageLabel1);
			this.Controls.Add(this.PageLogo);
			this.Controls.Add(this.DACLoWindow);
			this.Controls.Add(this.DACHiWindow);
			this.Name = "Panel_DCCParams2";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
