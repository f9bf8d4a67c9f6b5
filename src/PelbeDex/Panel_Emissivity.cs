/*
 * A Windows Forms page that shows emissivity, reflected compensation and transmissivity values
 * read from a Modbus device, checks the user's edits and writes them back. The constructor fills
 * the text boxes and picks a layout based on which `Get` keys throw `ArgumentException` or
 * `NullReferenceException`. Apply and Calibrate both send device commands, then start `timer1`.
 * The timer polls `WriteError` and `WritePending` until the write ends. All page changes go
 * through the `ChangePageDelegate` passed in, run with `Invoke` on the control's thread.
 */
using RalsaRo;
using PelbeDex.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace PelbeDex
{
	/// <summary>
	/// Holds the device, the units converter and the page-change callback given to the constructor,
	/// and uses them from every handler below.
	/// </summary>
	public class Panel_Emissivity : MiddleClass
	{
		protected RalsaRo.GenericModbusDevice _device;
		protected ChangePageDelegate _changepage;
		protected Units _units;
        protected Dialog_EnterValue _entervalue;
        private System.ComponentModel.IContainer components;


		private System.Windows.Forms.Label EnableReflectedLabel1;
		private System.Windows.Forms.PictureBox PageLogo;
		private System.Windows.Forms.Label EnableReflectedLabel2;
		private System.Windows.Forms.TextBox EmissivityText;
		private System.Windows.Forms.Label EmissivityLabel;
		private System.Windows.Forms.Label ReflectedTempLabel1;
		private System.Windows.Forms.Label ReflectedTempLabel2;
		private System.Windows.Forms.TextBox ReflectedTempText;
		private System.Windows.Forms.Label PageLabel1;
		private System.Windows.Forms.Label PageLabel2;
		private System.Windows.Forms.Label UnitsLabel;
		private System.Windows.Forms.Label DateTimeLabel;
		private PelbeDex.BitmapButton ExitButton;
		private PelbeDex.BitmapButton ApplyButton;
		private BitmapBoolButton EnableReflectedCheckbox;
		private BorderWindow EmissivityWindow;
		private BorderWindow ReflectedWindow;
		private System.Windows.Forms.Label TransmissivityLabel;
		private System.Windows.Forms.TextBox TransmissivityText;
		private BorderWindow TransmissivityWindow;
		private System.Windows.Forms.Timer timer1;
        private BitmapButton CalibrateButton;
        private BitmapButton SkipButton;

        /// <summary>
        /// Matches only the exact, case-sensitive string "Panel_Emissivity"; a null id compares as
        /// unequal and gives false.
        /// </summary>
        public override Boolean IsType(String id)
        {
            if (String.Compare(id, "Panel_Emissivity") == 0) return true;
            return false;
        }

		public Panel_Emissivity(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage, Units units)
		{
			InitializeComponent();

            // The skip button starts hidden; callers reveal it with `ShowSkipButton` after
            // construction.
            SkipButton.Hide();
			_device = device;
			_units = units;
			_changepage = ChangePage;
            _entervalue = new Dialog_EnterValue();

			try {
				// F3 formats with three decimals, for example 0.95 shows as "0.950". An
				// `ArgumentException` from `Get` shows "?????", and a `NullReferenceException`
				// shows "-----".
				EmissivityText.Text = String.Format("{0:F3}", (float)_device.Get("Emissivity"));
			}
			catch(System.ArgumentException) {
				EmissivityText.Text = "?????";
			}
			catch(System.NullReferenceException) {
				EmissivityText.Text = "-----";
			}

			try {
				// The reflected value is first tried as a temperature, converted by
				// `_units.Format` for display. If `Get("ReflectedTemp")` throws
				// `ArgumentException`, the catch below tries the `ReflectedValue` key instead,
				// shows it with no decimals and hides the units label.
				ReflectedTempText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("ReflectedTemp")));
				ReflectedTempLabel2.Text = "Temperature";
				UnitsLabel.Visible = true;
				if((UInt16)_device.Get("ReflectedOnOff") != 0) {
					EnableReflectedCheckbox.Checked = true;
				}
				else {
					EnableReflectedCheckbox.Checked = false;
				}
			}
			catch(System.ArgumentException) {
				try {
					ReflectedTempText.Text = String.Format("{0:F0}", (float)_device.Get("ReflectedValue"));
					ReflectedTempLabel2.Text = "Value";
					UnitsLabel.Visible = false;
					if((UInt16)_device.Get("ReflectedOnOff") != 0) {
						EnableReflectedCheckbox.Checked = true;
					}
					else {
						EnableReflectedCheckbox.Checked = false;
					}
				}
				catch(System.ArgumentException) {
					ReflectedTempText.Text = "?????";
					EnableReflectedCheckbox.Checked = false;
				}
				catch(System.NullReferenceException) {
					ReflectedTempLabel2.Text = "Value";
					UnitsLabel.Visible = false;
				}
			}
			catch(System.NullReferenceException) {
				ReflectedTempText.Text = "-----";
				EnableReflectedCheckbox.Checked = false;
				ReflectedTempLabel2.Text = "Temperature";
				UnitsLabel.Visible = true;
			}
			// The layout depends on how `Get("Transmissivity")` behaves. If it succeeds or throws
			// `NullReferenceException`, the emissivity row moves up to y 70 and the transmissivity
			// row shows at y 130. If it throws `ArgumentException`, emissivity sits at y 110 and
			// the transmissivity row is hidden. `ApplyButton_Click` later reads
			// `TransmissivityLabel.Visible` to decide whether to parse and write transmissivity,
			// so that visibility flag carries state between the two methods.
			try {
                Single transmissivity = (float)_device.Get("Transmissivity");
				// positioning
                EmissivityLabel.Location = new System.Drawing.Point(106, 70);
                EmissivityText.Location = new System.Drawing.Point(420, 70);
                EmissivityWindow.Location = new System.Drawing.Point(420, 60);

                TransmissivityLabel.Location = new System.Drawing.Point(106, 130);
                TransmissivityText.Location = new System.Drawing.Point(420, 130);
                TransmissivityWindow.Location = new System.Drawing.Point(420, 120);

                CalibrateButton.Location = new System.Drawing.Point(590, 126);

				// visibility
				TransmissivityLabel.Visible = true; 
				TransmissivityText.Visible = true; 
				TransmissivityWindow.Visible = true;
                // The calibrate button ends up hidden in all three branches.
                CalibrateButton.Visible = false;
                // content
                TransmissivityText.Text = String.Format("{0:F3}", transmissivity);
			}
			catch(System.ArgumentException) {
               // positioning
                EmissivityLabel.Location = new System.Drawing.Point(106, 110);
                EmissivityText.Location = new System.Drawing.Point(420, 110);
                EmissivityWindow.Location = new System.Drawing.Point(420, 100);

                // visibility
				TransmissivityLabel.Visible = false; 
				TransmissivityText.Visible = false; 
				TransmissivityWindow.Visible = false;
                CalibrateButton.Visible = false;
			}
			catch(System.NullReferenceException) {
                // positioning
                EmissivityLabel.Location = new System.Drawing.Point(106, 70);
                EmissivityText.Location = new System.Drawing.Point(420, 70);
                EmissivityWindow.Location = new System.Drawing.Point(420, 60);

                TransmissivityLabel.Location = new System.Drawing.Point(106, 130);
                TransmissivityText.Location = new System.Drawing.Point(420, 130);
                TransmissivityWindow.Location = new System.Drawing.Point(420, 120);

                CalibrateButton.Location = new System.Drawing.Point(590, 126);

                // visibility
                TransmissivityLabel.Visible = true;
                TransmissivityText.Visible = true;
                TransmissivityWindow.Visible = true;
                CalibrateButton.Visible = false;

                // content
				TransmissivityText.Text = "-----";
			}
			// Runs after every branch, so the units text is set even when the label is hidden.
			UnitsLabel.Text = _units.UnitString();
		}

        public void ShowSkipButton()
        {
            SkipButton.Show();
        }

        public void HideSkipButton()
        {
            SkipButton.Hide();
        }

        private void SkipButton_Click(object sender, EventArgs e)
        {
            // `Invoke` runs the page-change callback on this control's UI thread.
            Invoke(_changepage, PageListItem.P_SkipToNext);
        }

        /// <summary>
        /// Called periodically by the base class machinery; it refreshes only the clock label, not
        /// the device values.
        /// </summary>
        public override void UpdateData()
		{
			DateTimeLabel.Text = DateTime.Now.ToString();
		}

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Invoke(_changepage, PageListItem.P_Previous);
        }

		/// <summary>
		/// The range limits are read from the device up front, without a catch. The checks then run
		/// in this order: emissivity format, reflected value, transmissivity, and emissivity range.
		/// The first failure shows a message and returns without writing anything.
		/// </summary>
		private void ApplyButton_Click(object sender, EventArgs e)
		{
			Single EmissivityV, TransmissivityV, ReflectedV;
			Single TransV = 1.0F;
			Single TechMinT = (Single)_device.Get("RangeMin");
			Single TechMaxT	= (Single)_device.Get("RangeMax");
			Single EmissivityMin = (Single)_device.Get("EmissivityMin");
			Single EmissivityMax = (Single)_device.Get("EmissivityMax");
			// NaN acts as a sentinel. If either `ReflectedValueMin` or `ReflectedValueMax` throws,
			// the minimum stays NaN and the reflected entry is treated as a temperature below.
			Single ReflectedRegisterMin = Single.NaN;
			Single ReflectedRegisterMax = Single.NaN;
			

			try {
				ReflectedRegisterMin = (Single)_device.Get("ReflectedValueMin");
				ReflectedRegisterMax = (Single)_device.Get("ReflectedValueMax");
			}
			catch
			{
			}

			try {
				// `Convert.ToSingle` parses with the current culture, so the decimal separator
				// follows the system settings.
				EmissivityV = Convert.ToSingle(EmissivityText.Text);
			}
			catch(FormatException) {
				MessageBox.Show("'" + EmissivityText.Text + "' is not a valid input", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
			}


			if(!Single.IsNaN(ReflectedRegisterMin)) {
				// units is 'value'
				try {
					ReflectedV = Convert.ToSingle(ReflectedTempText.Text);
					// A raw reflected value must lie within the device limits, both ends included.
					// For example, with limits 0 and 255, an entry of 256 is rejected.
					if(ReflectedV < ReflectedRegisterMin || ReflectedV > ReflectedRegisterMax) {
						MessageBox.Show(String.Format("Enter a reflected temperature between {0:F1} and {1:F1}", ReflectedRegisterMin, ReflectedRegisterMax), 
							"Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				catch(FormatException) {
					MessageBox.Show("'" + ReflectedTempText.Text + "' is not a valid input", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			else {
				// units is temperature based
				try {
					// The entry is converted back from display units with `DeFormat`, then checked
					// against 0 and `RangeMax` in device units. The message converts both limits
					// back with `Format`, so the user sees them in the units they typed.
					ReflectedV = _units.DeFormat(Convert.ToSingle(ReflectedTempText.Text));
                    if (ReflectedV < 0 || ReflectedV > TechMaxT)
                    {
                        MessageBox.Show(String.Format("Enter a reflected temperature between {0:F1}{2} and {1:F1}{2}", _units.Format(0), _units.Format(TechMaxT), _units.UnitString()),
                            "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
				}
				catch(FormatException) {
					MessageBox.Show("'" + ReflectedTempText.Text + "' is not a valid input", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
            
			}

            // Transmissivity is parsed only when its row is shown; otherwise `TransV` keeps 1.0
            // and is never sent.
            if (TransmissivityLabel.Visible)
            {
                try
                {
                    TransV = Convert.ToSingle(TransmissivityText.Text);
                }
                catch (FormatException)
                {
                    MessageBox.Show("'" + TransmissivityText.Text + "' is not a valid input", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            if (TransmissivityLabel.Visible)
            {
                // Accepted range is 0.2 to 1.0 inclusive; 0.15 or 1.05 are rejected.
                if(TransV > 1.0 || TransV < 0.2)
                {
                    MessageBox.Show("Enter a transmissivity value between 0.2 and 1.0", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
			if(
				(EmissivityV > EmissivityMax) ||
				(EmissivityV < EmissivityMin)
				) {
				MessageBox.Show(String.Format("Enter an emissivity value between {0:F2} and {1:F2}", EmissivityMin, EmissivityMax), 
					"Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			// Emissivity, reflected value and the checkbox state go out in one command, and
			// transmissivity follows only when its row is visible.
			_device.Command("WriteCompensation", EmissivityV, ReflectedV, EnableReflectedCheckbox.Checked);

            if (TransmissivityLabel.Visible)
            {
                _device.Command("WriteTransmissivity", TransV);
            }

			// The timer now polls for write completion. Apply stays disabled until the timer sees
			// an error, so the user cannot resend while a write is outstanding.
			timer1.Enabled = true;
			ApplyButton.Enabled = false;
		}

		/// <summary>
		/// Flips the `Checked` state on each click.
		/// </summary>
		private void EnableReflectedCheckbox_Click(object sender, EventArgs e)
		{
			if(EnableReflectedCheckbox.Checked) {
				EnableReflectedCheckbox.Checked = false;
			}
			else {
				EnableReflectedCheckbox.Checked = true;
			}
		}


		
		
		
		private void label10_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Three outcomes on each tick. On `WriteError` it stops, reports the error and re-enables
		/// Apply. While `WritePending` is true it keeps polling. Otherwise it stops and navigates
		/// with `P_FinishPrevious`. No interval is set in the designer, so the timer runs at the
		/// Windows Forms default.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if((Boolean)_device.Command("WriteError")) {
				timer1.Enabled = false;
				MessageBox.Show("Error writing parameters", "Emissivity & Compensation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				ApplyButton.Enabled = true;
			}
			else if((Boolean)_device.Command("WritePending")) {

			}
			else {
				timer1.Enabled = false;
				Invoke(_changepage, PageListItem.P_FinishPrevious);
			}
		}

        public void CalibrateButton_Click(Object sender, EventArgs e)
        {
            Nullable<Single> calT=null;
            Nullable<Single> finalT=null;
            // The file name is appended straight onto the executable path with no separator. The
            // file holds two 4-byte floats in platform byte order: offset 0 holds `calT` and
            // offset 4 holds `finalT`.
            if (System.IO.File.Exists(Application.ExecutablePath + "CalTemps.dat")) {
                Byte[] filedata = System.IO.File.ReadAllBytes(Application.ExecutablePath + "CalTemps.dat");
                calT = BitConverter.ToSingle(filedata, 0);
                finalT = BitConverter.ToSingle(filedata, 4);
            }

            if (!calT.HasValue)
            {
                // Without the file, `calT` defaults to 0.0 and `finalT` to 300.4. `calT` is not
                // changed in this method and is written back exactly as read.
                calT = 0.0F;
            }

            if (!finalT.HasValue)
            {
                finalT = 300.4F;
            }


            // The dialog takes a high temperature in °C with one decimal, limited to -10 to 2000,
            // and starts from the saved or default `finalT`.
            _entervalue.Setup(PageLogo.Image, 
			"High Temperature", "Calibration", "Enter high temperature:",
                "°C", "{0:F1}", -10.0F, 2000.0F, (Single)finalT, _device);

            if (_entervalue.ShowDialog(this) == DialogResult.OK)
            {
                finalT = _entervalue.GetReturn();

                Byte[] cbdata = BitConverter.GetBytes((Single)calT);
                Byte[] ftdata = BitConverter.GetBytes((Single)finalT);

                Byte[] writedata = new Byte[8];
                writedata[0] = cbdata[0];
                writedata[1] = cbdata[1];
                writedata[2] = cbdata[2];
                writedata[3] = cbdata[3];
                writedata[4] = ftdata[0];
                writedata[5] = ftdata[1];
                writedata[6] = ftdata[2];
                writedata[7] = ftdata[3];

                // The file is rewritten as soon as the value is accepted, before the user confirms
                // the source, so cancelling the next prompt still keeps the new temperature.
                System.IO.File.WriteAllBytes(Application.ExecutablePath + "CalTemps.dat", writedata);

                if (MessageBox.Show("Point at high source and click ok", "PelbeDex", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    try
                    {
                        // The calibration command gets the current sensor temperature, the entered
                        // temperature, the fraction 0.995 and the difference between `V_OTS` and
                        // `V_OTS2`.
                        Single V_OTSDiff = (Single)_device.Get("V_OTS") - (Single)_device.Get("V_OTS2");
                        Single sensortemp = (Single)_device.Get("SensorTemp");
                        _device.Command("CalibrateTransmissivity", sensortemp, finalT, 99.5F / 100.0F, V_OTSDiff);
                        // Completion is tracked by the same timer path as Apply, so a successful
                        // write also navigates with `P_FinishPrevious`.
                        timer1.Enabled = true;
                        ApplyButton.Enabled = false;
                    }
                    catch (NullReferenceException)
                    {
                        MessageBox.Show("Error reading from sensor", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns `timer1` before base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds every control with designer positions. The constructor then overrides the
		/// emissivity, transmissivity and calibrate positions.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.EnableReflectedLabel1 = new System.Windows.Forms.Label();
            this.EnableReflectedLabel2 = new System.Windows.Forms.Label();
            this.EmissivityText = new System.Windows.Forms.TextBox();
            this.EmissivityLabel = new System.Windows.Forms.Label();
            this.ReflectedTempLabel1 = new System.Windows.Forms.Label();
            this.ReflectedTempLabel2 = new System.Windows.Forms.Label();
            this.ReflectedTempText = new System.Windows.Forms.TextBox();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.UnitsLabel = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.EmissivityWindow = new PelbeDex.BorderWindow();
            this.ReflectedWindow = new PelbeDex.BorderWindow();
            this.TransmissivityLabel = new System.Windows.Forms.Label();
            this.TransmissivityText = new System.Windows.Forms.TextBox();
            this.TransmissivityWindow = new PelbeDex.BorderWindow();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.CalibrateButton = new PelbeDex.BitmapButton();
            this.EnableReflectedCheckbox = new PelbeDex.BitmapBoolButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.SkipButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // EnableReflectedLabel1
            // 
            this.EnableReflectedLabel1.AutoSize = true;
            this.EnableReflectedLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnableReflectedLabel1.ForeColor = System.Drawing.Color.White;
            this.EnableReflectedLabel1.Location = new System.Drawing.Point(106, 176);
            this.EnableReflectedLabel1.Name = "EnableReflectedLabel1";
            this.EnableReflectedLabel1.Size = new System.Drawing.Size(276, 37);
            this.EnableReflectedLabel1.TabIndex = 0;
            this.EnableReflectedLabel1.Text = "Enable Reflected";
            // 
            // EnableReflectedLabel2
            // 
            this.EnableReflectedLabel2.AutoSize = true;
            this.EnableReflectedLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnableReflectedLabel2.ForeColor = System.Drawing.Color.White;
            this.EnableReflectedLabel2.Location = new System.Drawing.Point(106, 222);
            this.EnableReflectedLabel2.Name = "EnableReflectedLabel2";
            this.EnableReflectedLabel2.Size = new System.Drawing.Size(364, 37);
            this.EnableReflectedLabel2.TabIndex = 5;
            this.EnableReflectedLabel2.Text = "Energy Compensation:";
            // 
            // EmissivityText
            // 
            this.EmissivityText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EmissivityText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmissivityText.Location = new System.Drawing.Point(420, 110);
            this.EmissivityText.Name = "EmissivityText";
            this.EmissivityText.Size = new System.Drawing.Size(150, 37);
            this.EmissivityText.TabIndex = 0;
            this.EmissivityText.Text = "9999";
            this.EmissivityText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EmissivityLabel
            // 
            this.EmissivityLabel.AutoSize = true;
            this.EmissivityLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmissivityLabel.ForeColor = System.Drawing.Color.White;
            this.EmissivityLabel.Location = new System.Drawing.Point(106, 110);
            this.EmissivityLabel.Name = "EmissivityLabel";
            this.EmissivityLabel.Size = new System.Drawing.Size(187, 37);
            this.EmissivityLabel.TabIndex = 7;
            this.EmissivityLabel.Text = "Emissivity:";
            // 
            // ReflectedTempLabel1
            // 
            this.ReflectedTempLabel1.AutoSize = true;
            this.ReflectedTempLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectedTempLabel1.ForeColor = System.Drawing.Color.White;
            this.ReflectedTempLabel1.Location = new System.Drawing.Point(106, 284);
            this.ReflectedTempLabel1.Name = "ReflectedTempLabel1";
            this.ReflectedTempLabel1.Size = new System.Drawing.Size(162, 37);
            this.ReflectedTempLabel1.TabIndex = 8;
            this.ReflectedTempLabel1.Text = "Reflected";
            // 
            // ReflectedTempLabel2
            // 
            this.ReflectedTempLabel2.AutoSize = true;
            this.ReflectedTempLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectedTempLabel2.ForeColor = System.Drawing.Color.White;
            this.ReflectedTempLabel2.Location = new System.Drawing.Point(106, 330);
            this.ReflectedTempLabel2.Name = "ReflectedTempLabel2";
            this.ReflectedTempLabel2.Size = new System.Drawing.Size(220, 37);
            this.ReflectedTempLabel2.TabIndex = 9;
            this.ReflectedTempLabel2.Text = "Temperature:";
            // 
            // ReflectedTempText
            // 
            this.ReflectedTempText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ReflectedTempText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflectedTempText.Location = new System.Drawing.Point(420, 330);
            this.ReflectedTempText.Name = "ReflectedTempText";
            this.ReflectedTempText.Size = new System.Drawing.Size(150, 37);
            this.ReflectedTempText.TabIndex = 4;
            this.ReflectedTempText.Text = "9999";
            this.ReflectedTempText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(125, 24);
            this.PageLabel1.TabIndex = 11;
            this.PageLabel1.Text = "Emissivity &&";
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(144, 24);
            this.PageLabel2.TabIndex = 12;
            this.PageLabel2.Text = "Compensation";
            // 
            // UnitsLabel
            // 
            this.UnitsLabel.AutoSize = true;
            this.UnitsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel.Location = new System.Drawing.Point(586, 330);
            this.UnitsLabel.Name = "UnitsLabel";
            this.UnitsLabel.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel.TabIndex = 13;
            this.UnitsLabel.Text = "°C";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 14;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // EmissivityWindow
            // 
            this.EmissivityWindow.BackColor = System.Drawing.Color.Transparent;
            this.EmissivityWindow.BottomLeft = false;
            this.EmissivityWindow.BottomRight = true;
            this.EmissivityWindow.ForeColor = System.Drawing.Color.White;
            this.EmissivityWindow.Location = new System.Drawing.Point(420, 100);
            this.EmissivityWindow.Name = "EmissivityWindow";
            this.EmissivityWindow.Radius = ((uint)(10u));
            this.EmissivityWindow.Size = new System.Drawing.Size(156, 50);
            this.EmissivityWindow.TabIndex = 40;
            this.EmissivityWindow.TopLeft = true;
            this.EmissivityWindow.TopRight = false;
            // 
            // ReflectedWindow
            // 
            this.ReflectedWindow.BackColor = System.Drawing.Color.Transparent;
            this.ReflectedWindow.BottomLeft = false;
            this.ReflectedWindow.BottomRight = true;
            this.ReflectedWindow.ForeColor = System.Drawing.Color.White;
            this.ReflectedWindow.Location = new System.Drawing.Point(420, 320);
            this.ReflectedWindow.Name = "ReflectedWindow";
            this.ReflectedWindow.Radius = ((uint)(10u));
            this.ReflectedWindow.Size = new System.Drawing.Size(156, 50);
            this.ReflectedWindow.TabIndex = 41;
            this.ReflectedWindow.TopLeft = true;
            this.ReflectedWindow.TopRight = false;
            // 
            // TransmissivityLabel
            // 
            this.TransmissivityLabel.AutoSize = true;
            this.TransmissivityLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TransmissivityLabel.ForeColor = System.Drawing.Color.White;
            this.TransmissivityLabel.Location = new System.Drawing.Point(106, 139);
            this.TransmissivityLabel.Name = "TransmissivityLabel";
            this.TransmissivityLabel.Size = new System.Drawing.Size(252, 37);
            this.TransmissivityLabel.TabIndex = 42;
            this.TransmissivityLabel.Text = "Transmissivity:";
            // 
            // TransmissivityText
            // 
            this.TransmissivityText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TransmissivityText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TransmissivityText.Location = new System.Drawing.Point(420, 139);
            this.TransmissivityText.Name = "TransmissivityText";
            this.TransmissivityText.Size = new System.Drawing.Size(150, 37);
            this.TransmissivityText.TabIndex = 1;
            this.TransmissivityText.Text = "9999";
            this.TransmissivityText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TransmissivityWindow
            // 
            this.TransmissivityWindow.BackColor = System.Drawing.Color.Transparent;
            this.TransmissivityWindow.BottomLeft = false;
            this.TransmissivityWindow.BottomRight = true;
            this.TransmissivityWindow.ForeColor = System.Drawing.Color.White;
            this.TransmissivityWindow.Location = new System.Drawing.Point(420, 139);
            this.TransmissivityWindow.Name = "TransmissivityWindow";
            this.TransmissivityWindow.Radius = ((uint)(10u));
            this.TransmissivityWindow.Size = new System.Drawing.Size(156, 50);
            this.TransmissivityWindow.TabIndex = 44;
            this.TransmissivityWindow.TopLeft = true;
            this.TransmissivityWindow.TopRight = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Image_ButtonDisabled = null;
            this.CalibrateButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b_processing_p;
            this.CalibrateButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b_processing;
            this.CalibrateButton.Location = new System.Drawing.Point(590, 151);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(38, 38);
            this.CalibrateButton.TabIndex = 2;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // EnableReflectedCheckbox
            // 
            this.EnableReflectedCheckbox.Checked = false;
            this.EnableReflectedCheckbox.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b80_checkbox1;
            this.EnableReflectedCheckbox.Image_ButtonFalseDisabled = null;
            this.EnableReflectedCheckbox.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b80_checkbox1_p;
            this.EnableReflectedCheckbox.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b80_checkbox1_c;
            this.EnableReflectedCheckbox.Image_ButtonTrueDisabled = null;
            this.EnableReflectedCheckbox.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b80_checkbox1_cp;
            this.EnableReflectedCheckbox.Location = new System.Drawing.Point(536, 218);
            this.EnableReflectedCheckbox.Name = "EnableReflectedCheckbox";
            this.EnableReflectedCheckbox.Size = new System.Drawing.Size(40, 40);
            this.EnableReflectedCheckbox.TabIndex = 3;
            this.EnableReflectedCheckbox.Click += new System.EventHandler(this.EnableReflectedCheckbox_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 6;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_emissivity;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 2;
            this.PageLogo.TabStop = false;
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(372, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 45;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // Panel_Emissivity
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.TransmissivityText);
            this.Controls.Add(this.TransmissivityLabel);
            this.Controls.Add(this.EnableReflectedCheckbox);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.UnitsLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.ReflectedTempText);
            this.Controls.Add(this.ReflectedTempLabel2);
            this.Controls.Add(this.ReflectedTempLabel1);
            this.Controls.Add(this.EmissivityLabel);
            this.Controls.Add(this.EmissivityText);
            this.Controls.Add(this.EnableReflectedLabel2);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.EnableReflectedLabel1);
            this.Controls.Add(this.EmissivityWindow);
            this.Controls.Add(this.ReflectedWindow);
            this.Controls.Add(this.TransmissivityWindow);
            this.Name = "Panel_Emissivity";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
	}
}
