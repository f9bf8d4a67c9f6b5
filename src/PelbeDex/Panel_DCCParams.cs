/*
 * A WinForms page that shows and edits the low and high DAC values of up to three analog outputs
 * (A, B, C) on a Modbus device, and switches the device between output modes. UpdatePanel reads
 * which outputs the device answers for, the selected output, its Lo/Hi values and the current
 * mode, and Radio mirrors OutputMode and DAC_Select onto the radio buttons. Every write (mode,
 * output select, Apply, calibration) disables the buttons and starts timer1, whose ticks poll
 * WriteError and WritePending until the device finishes, then re-enable the buttons and refresh
 * the panel. Calibrate runs a two-point loop with the enter-value dialog: it drives mode 96, takes
 * a meter reading, drives mode 100, takes a second reading, computes corrected DAC values, writes
 * them and restores mode 16. CalTimer lets a caller with a null sender wait for pending writes
 * before calibration starts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;
using PelbeDex.Properties;

namespace PelbeDex
{
	public class Panel_DCCParams : MiddleClass
	{
		private PelbemexOutput[] Outputs;
		protected GenericModbusDevice _device;
		protected ChangePageDelegate _changepage;
		/// <summary>
		/// Created once in the constructor and reused for both readings of every calibration pass,
		/// with Setup called before each ShowDialog.
		/// </summary>
		protected Dialog_EnterValue _entervalue;
		/// <summary>
		/// Last mode read from the device, or 16 when that read fails. Radio checks one of six mode
		/// buttons for 16 or 96–100, and leaves the checks as they are for any other value.
		/// </summary>
		protected uint OutputMode;
		/// <summary>
		/// 0, 1 or 2 selects output A, B or C in Radio; any other value falls back to A.
		/// </summary>
		protected int DAC_Select;
		private System.ComponentModel.IContainer components;
		private PictureBox PageLogo;
		private Label PageLabel1;
		private Label DACLoLabel;
		private Label DACHiLabel;
		private TextBox DACLoText;
		private TextBox DACHiText;
		private BitmapButton ExitButton;
		private Label DateTimeLabel;
		private Label PageLabel2;
		private BitmapBoolButton NormalBoolButton;
		private BitmapBoolButton I4mABoolButton;
		private BitmapBoolButton I8mABoolButton;
		private BitmapBoolButton I12mABoolButton;
		private BitmapBoolButton I16mABoolButton;
		private BitmapBoolButton I20mABoolButton;
		private BitmapButton ApplyButton;
		private Label NormalLabel;
		private Label I4mALabel;
		private Label I8mALabel;
		private Label I12mALabel;
		private Label I16mALabel;
		private Label I20mALabel;
		private BorderWindow DACLoWindow;
		private BorderWindow DACHiWindow;
		private BitmapButton CalibrateButton;
		private BitmapBoolButton DACA_Select;
		private BitmapBoolButton DACB_Select;
		private Label ALabel;
		private Label BLabel;
		private Timer timer1;
		private BitmapBoolButton DACC_Select;
		private Label CLabel;
		private Timer CalTimer;
		private BitmapButton SkipButton;
		
		
		/// <summary>
		/// Returns true only when id equals the class name under String.Compare's case-sensitive
		/// comparison.
		/// </summary>
		public override bool IsType(string id)
		{
			if (String.Compare(id, "Panel_DCCParams") == 0) { return true; }
			return false;
		}

        /// <summary>
        /// InitializeComponent has to run first because every later line touches controls.
        /// UpdatePanel runs before _entervalue exists, which works because only Calibrate uses the
        /// dialog.
        /// </summary>
        public Panel_DCCParams(GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
		    InitializeComponent();
		    SkipButton.Hide();
			_device = device;
			_changepage = ChangePage;
			DAC_Select = 0;
			// Gives Radio a Normal state before the first device read.
			OutputMode = 16u;
			UpdatePanel();
			_entervalue = new Dialog_EnterValue();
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
			// Invoke runs the page-change delegate on this control's UI thread.
			Invoke(_changepage, new object[] { PageListItem.P_SkipToNext });
		}

		public void UpdatePanel()
		{
			// Each probe reads that output's Lo key. Any exception from Get hides the output's
			// radio button and letter label. Visible outputs are not required to be contiguous, so
			// B can show while A is hidden.
			try
			{
				_device.Get("DACC_Lo");
				DACC_Select.Visible = true;
				CLabel.Visible = true;
			}
			catch
			{
				DACC_Select.Visible = false;
				CLabel.Visible = false;
			}

			try
			{
				_device.Get("DACB_Lo");
				DACB_Select.Visible = true;
				BLabel.Visible = true;
			}
			catch
			{
				DACB_Select.Visible = false;
				BLabel.Visible = false;
			}

			try
			{
				_device.Get("DACA_Lo");
				DACA_Select.Visible = true;
				ALabel.Visible = true;
			}
			catch
			{
				DACA_Select.Visible = false;
				ALabel.Visible = false;
			}
			try
			{
				// A failed read, including an InvalidCastException when the boxed value is not a
				// UInt16, keeps DAC_Select as it was. For example, it keeps the fallback set by
				// DACA_Select_Click after a failed SetOutputSelect.
				DAC_Select = (UInt16)_device.Get("OutputSelect");
			}
			catch
			{
			}

            // Radio must run before the branch below, because the branch chooses which Lo/Hi keys
            // to read from the select button that Radio just checked.
            Radio();
			try
			{
				if (DACA_Select.Checked)
				{
					DACLoText.Text = String.Format("{0:F5}", (float)_device.Get("DACA_Lo"));
					DACHiText.Text = String.Format("{0:F5}", (float)_device.Get("DACA_Hi"));
				}
				else if (DACB_Select.Checked)
				{
					DACLoText.Text = String.Format("{0:F5}", (float)_device.Get("DACB_Lo"));
					DACHiText.Text = String.Format("{0:F5}", (float)_device.Get("DACB_Hi"));
				}
				else if (DACC_Select.Checked)
				{
					DACLoText.Text = String.Format("{0:F5}", (float)_device.Get("DACC_Lo"));
					DACHiText.Text = String.Format("{0:F5}", (float)_device.Get("DACC_Hi"));
				}

				OutputMode = (UInt32)_device.Get("OutputMode");
			}
			catch (ArgumentException)
			{
                DACLoText.Text = "?????";
                DACHiText.Text = "?????";
                OutputMode = 16u;
			}
			catch (NullReferenceException)
			{
                DACLoText.Text = "-----";
                DACHiText.Text = "-----";
                OutputMode = 16u;
            }
		}
		
		/// <summary>
		/// The getter returns -1 when the command throws or its result cannot be unboxed as an int.
		/// The setter swallows every failure.
		/// </summary>
		public int SelectedOutput
		{
			get
			{
				try { return (int)_device.Command("GetCurrentOutput"); }
				catch { return -1; }
			}
			set
			{ 
				try { _device.Command("SetCurrentOutput", value); }
				catch { } 
			}
		}
		
		/// <summary>
		/// Refreshes only the clock and the mode buttons, and leaves the Lo/Hi text boxes alone, so
		/// this call does not overwrite a value being typed.
		/// </summary>
		public override void UpdateData()
		{
			DateTimeLabel.Text = DateTime.Now.ToString();
			try
			{
				OutputMode = (UInt32)_device.Get("OutputMode");
			}
			catch (ArgumentException)
			{
                OutputMode = 16u;
			}
			catch (NullReferenceException)
			{
                OutputMode = 16u;
            }
            Radio();
        }

		/// <summary>
		/// Puts the device back in mode 16 before leaving. An ArgumentException is ignored so that
		/// navigation still happens.
		/// </summary>
		private void ExitButton_Click(object sender, EventArgs e)
		{
			try 
			{
				_device.Command("WriteMode", (UInt16)16);
			}
			catch (ArgumentException) { }
			Invoke(_changepage, new object[] { PageListItem.P_Previous });
		}

		/// <summary>
		/// Maps the clicked button to a mode, following the labels: Normal 16, 0% 96, 25% 97, 50%
		/// 98, 75% 99, 100% 100. An unknown sender resends the current OutputMode. The checked
		/// state is not set here; it changes only after timer1 sees the write finish and
		/// UpdatePanel reads the mode back.
		/// </summary>
		private void CurrentSelect_Click(object sender, EventArgs e)
		{
			UInt32 Output = OutputMode;
			if (sender == NormalBoolButton)
			{
				Output = 16u;
			}
			else if (sender == I4mABoolButton)
			{
				Output = 96u;
			}
			else if (sender == I8mABoolButton)
			{
				Output = 97u;
			}
			else if (sender == I12mABoolButton)
			{
				Output = 98u;
			}
			else if (sender == I16mABoolButton)
			{
				Output = 99u;
			}
			else if (sender == I20mABoolButton)
			{
				Output = 100u;
			}
			try 
			{
				// Buttons are disabled and polling starts only after the device accepts the
				// command. After an ArgumentException the panel stays as it was.
				_device.Command("WriteMode", (UInt16)Output);
				DisableButtons();
				timer1.Enabled = true;
			}
			catch (ArgumentException) { }
		}

		/// <summary>
		/// Each branch sets all six mode checks so that exactly one is on. The output checks are
		/// set the same way from DAC_Select.
		/// </summary>
		private void Radio()
        {
			if (OutputMode == 16u)
			{
				NormalBoolButton.Checked = true;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if (OutputMode == 96u)
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = true;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if (OutputMode == 97u)
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = true;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if (OutputMode == 98u)
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = true;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if (OutputMode == 99u)
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = true;
				I20mABoolButton.Checked = false;
			}
			else if (OutputMode == 100u)
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = true;
			}

			if (DAC_Select == 1)
			{
				DACA_Select.Checked = false;
				DACB_Select.Checked = true;
                DACC_Select.Checked = false;
			}
            else if (DAC_Select == 2)
            {
                DACA_Select.Checked = false;
                DACB_Select.Checked = false;
                DACC_Select.Checked = true;
            }
            else
			{
				DACA_Select.Checked = true;
				DACB_Select.Checked = false;
                DACC_Select.Checked = false;
            }
		}

		/// <summary>
		/// Text that does not parse becomes -1 so it fails the range test. For example, "0.5"
		/// passes, while "1.2" and "abc" are rejected. Parsing uses the current culture's number
		/// format.
		/// </summary>
		private void ApplyButton_Click(object sender, EventArgs e)
		{
			float DACLo;
			float DACHi;
			if (!Single.TryParse(DACLoText.Text, out DACLo)) { DACLo = -1; }
			if (!Single.TryParse(DACHiText.Text, out DACHi)) { DACHi = -1; }
			if ((DACLo < 0) || (DACLo > 1))
			{
				MessageBox.Show("Enter a DAC Lo value between 0.0 and 1.0", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if ((DACHi < 0) || (DACHi > 1))
			{
				MessageBox.Show("Enter a DAC Hi value between 0.0 and 1.0", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try 
			{
				if (DACA_Select.Checked)
				{
					_device.Command("WriteDCC", DACLo, DACHi);
				}
				else if (DACB_Select.Checked)
				{
					_device.Command("WriteDCC2", DACLo, DACHi);
				}
				else if (DACC_Select.Checked)
				{
					_device.Command("WriteDCC3", DACLo, DACHi);
				}
				// timer1 keeps the buttons disabled until the device reports that the write has
				// finished or failed.
				timer1.Enabled = true;
		        DisableButtons();
			}
			catch (ArgumentException) { }
			catch (NullReferenceException)
			{
				MessageBox.Show("Sensor not communicating", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected void EnableButtons()
		{
		    ApplyButton.Enabled = true;
		    NormalBoolButton.Enabled = true;
		    I4mABoolButton.Enabled = true;
		    I8mABoolButton.Enabled = true;
		    I12mABoolButton.Enabled = true;
		    I16mABoolButton.Enabled = true;
		    I20mABoolButton.Enabled = true;
		    DACA_Select.Enabled = true;
		    DACB_Select.Enabled = true;
		    DACC_Select.Enabled = true;
		    CalibrateButton.Enabled = true;
		}

		protected void DisableButtons()
		{
		    ApplyButton.Enabled = false;
		    NormalBoolButton.Enabled = false;
		    I4mABoolButton.Enabled = false;
		    I8mABoolButton.Enabled = false;
		    I12mABoolButton.Enabled = false;
		    I16mABoolButton.Enabled = false;
		    I20mABoolButton.Enabled = false;
		    DACA_Select.Enabled = false;
		    DACB_Select.Enabled = false;
		    DACC_Select.Enabled = false;
		    CalibrateButton.Enabled = false;
		}

		/// <summary>
		/// First reads the selected output's current DAC Lo/Hi together with its configured output
		/// range and units. Output C is the default when neither A nor B is checked.
		/// </summary>
		protected void Calibrate(object sender, EventArgs e)
		{
		    float[] RangeNumbers;

		    RangeNumbers = new float[2];

		    float DCCLo;
		    float DCCHi;
		    float OutputLo;
		    float OutputHi;
		    String OutputUnits;

		    try
		    {
		        if (DACA_Select.Checked)
		        {
		            DCCLo = (float)_device.Get("DACA_Lo");
		            DCCHi = (float)_device.Get("DACA_Hi");
		            OutputLo = (float)_device.Get("OutALo");
		            OutputHi = (float)_device.Get("OutAHi");
		            OutputUnits = (String)_device.Get("OutAUnits");
		        }
		        else if (DACB_Select.Checked)
		        {
		            DCCLo = (float)_device.Get("DACB_Lo");
		            DCCHi = (float)_device.Get("DACB_Hi");
		            OutputLo = (float)_device.Get("OutBLo");
		            OutputHi = (float)_device.Get("OutBHi");
		            OutputUnits = (String)_device.Get("OutBUnits");
		        }
		        else
		        {
		            DCCLo = (float)_device.Get("DACC_Lo");
		            DCCHi = (float)_device.Get("DACC_Hi");
		            OutputLo = (float)_device.Get("OutCLo");
		            OutputHi = (float)_device.Get("OutCHi");
		            OutputUnits = (String)_device.Get("OutCUnits");
		        }
		    }
		    catch (ArgumentException)
		    {
		        MessageBox.Show("Connected sensor doesn't support DAC calibration", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
		        return;
		    }

		    // Each pass takes both readings. Cancel at the Hi reading restarts at the Lo step,
		    // Cancel at the Lo reading ends the loop, and any other dialog result repeats the
		    // pass.
		    while (true)
		    {
		        try
		        {
		            // Mode 96 (the 0% button) is written at the start of every pass, so a
		            // restarted pass drives the low point again.
		            _device.Command("WriteMode", (UInt16)96);
		        }
		        catch (ArgumentException)
		        {
		            MessageBox.Show("Connected sensor doesn't support DAC calibration", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
		            return; 
		        }
		        // The Lo prompt gets the output range and OutputLo; the Hi prompt below gets the
		        // same range and OutputHi.
		        _entervalue.Setup(PageLogo.Image, "DAC Lo", "Calibration", "Enter reading from meter:", OutputUnits, "{0:F4}", OutputLo, OutputHi, OutputLo, _device);
		        DialogResult result = _entervalue.ShowDialog(this);

		        if (result == DialogResult.OK)
		        {
		            try
		            {
		                // Switches to mode 100 (the 100% button) for the high reading. A failure
		                // is ignored and the prompt still appears.
		                _device.Command("WriteMode", (UInt16)100);
		            }
		            catch (ArgumentException) { }

		            float? MeasuredLo = _entervalue.GetReturn();
		            _entervalue.Setup(PageLogo.Image, "DAC Hi", "Calibration", "Enter reading from meter:", OutputUnits, "{0:F3}", OutputLo, OutputHi, OutputHi, _device);
		            result = _entervalue.ShowDialog(this);
		            if (result == DialogResult.OK)
		            {
		                float? MeasuredHi = _entervalue.GetReturn();
		                if ((MeasuredLo == null) || (MeasuredHi == null))
		                {
		                    MessageBox.Show("Invalid DAC readings!", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
		                    break;
		                }
		                float NewDCCLo = DCCLo;
		                // Two-point linear correction: each DAC value is moved by its reading
		                // error times the DAC span per measured unit. Example: DCCLo 0.2, DCCHi
		                // 0.8, OutputLo 4, OutputHi 20, MeasuredLo 4.5, MeasuredHi 20.5 gives a
		                // slope of 0.6/16 = 0.0375. NewDCCLo is 0.2 − 0.5·0.0375 = 0.18125 and
		                // NewDCCHi is 0.78125.
		                NewDCCLo = NewDCCLo - (((float)MeasuredLo - (float)OutputLo) * ((float)DCCHi - (float)DCCLo)) / ((float)MeasuredHi - (float)MeasuredLo);
		                float NewDCCHi = DCCHi;
		                NewDCCHi = NewDCCHi - (((float)MeasuredHi - (float)OutputHi) * ((float)DCCHi - (float)DCCLo)) / ((float)MeasuredHi - (float)MeasuredLo);
		                // Equal readings make the float division above give infinity or NaN. NaN
		                // fails the ordering test, so the explicit equality check is what rejects
		                // that case.
		                if (NewDCCLo > NewDCCHi || MeasuredHi == MeasuredLo)
		                {
		                    MessageBox.Show("DCC calibration out of range!", "DCC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
		                    break;
		                }
		                DCCLo = NewDCCLo;
		                DCCHi = NewDCCHi;
		                // The text boxes show the new values before the write is attempted, so
		                // they keep them even when the write fails.
		                DACLoText.Text = String.Format("{0:F5}", DCCLo);
		                DACHiText.Text = String.Format("{0:F5}", DCCHi);
		                if (DACA_Select.Checked)
		                {
		                    try
		                    {
		                        _device.Command("WriteDCC", DCCLo, DCCHi);
		                        timer1.Enabled = true;
		                        // A null sender means the call came from CalTimer_Tick, so after a
		                        // successful write the page moves on with P_FinishPrevious.
		                        if (sender == null)
		                        {
		                            Invoke(_changepage, PageListItem.P_FinishPrevious);
		                        }
		                    }
		                    catch (ArgumentException)
		                    {
		                        MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
		                    }
		                }
		                else if (DACB_Select.Checked)
		                {
		                    try
		                    {
		                        _device.Command("WriteDCC2", DCCLo, DCCHi);
		                        timer1.Enabled = true;
		                        if (sender == null)
		                        {
		                            Invoke(_changepage, PageListItem.P_FinishPrevious);
		                        }
		                    }
		                    catch (ArgumentException)
		                    {
		                        MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
		                    }
		                }
                        else if (DACC_Select.Checked)
                        {
                            try
                            {
                                _device.Command("WriteDCC3", DCCLo, DCCHi);
                                timer1.Enabled = true;
                                if (sender == null)
                                {
                                    Invoke(_changepage, PageListItem.P_FinishPrevious);
                                }
                            }
                            catch (ArgumentException)
                            {
                                MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        // Buttons are disabled only when a write was started; timer1 re-enables
                        // them later.
                        if (timer1.Enabled) DisableButtons();
		                break;
		            }
		            else if (result == DialogResult.Cancel)
		            {
		                continue;
		            }
		        }
		        else if (result == DialogResult.Cancel)
		        {
		            break;
		        }
		    }
		    // Every break path ends here and restores mode 16. The early returns after an
		    // unsupported-key error skip this step.
		    try
		    {
		        _device.Command("WriteMode", (UInt16)16);
		    }
		    catch (ArgumentException) { }
		}

		/// <summary>
		/// A null sender, meaning a programmatic call, does not calibrate at once. CalTimer first
		/// waits for pending writes, then runs Calibrate with a null sender.
		/// </summary>
		public void CalibrateButton_Click(object sender, EventArgs e)
		{
			if (sender == null)
			{
				CalTimer.Enabled = true;
			}
			else
			{
				Calibrate(sender, e);
			}
		}

		public void SetToDACA()
		{
			// All three setters go through the shared output handler, passing the matching button
			// as sender and a null EventArgs.
			DACA_Select_Click(DACA_Select, null);
		}

		public void SetToDACB()
		{
			DACA_Select_Click(DACB_Select, null);
		}

		public void SetToDACC()
		{
			DACA_Select_Click(DACC_Select, null);
		}

		/// <summary>
		/// Shared handler for all three output buttons. On success DAC_Select is left unchanged,
		/// and the later refresh reads OutputSelect from the device. On failure DAC_Select is set
		/// locally so that Radio still shows the choice.
		/// </summary>
		private void DACA_Select_Click(object sender, EventArgs e)
		{
			if (sender == DACA_Select)
			{
			    try
			    {
			        _device.Command("SetOutputSelect", (UInt16)0);
			        DisableButtons();
			        timer1.Enabled = true;
			    }
			    catch
			    {
			        DAC_Select = 0;
			    }
			}
			else if (sender == DACB_Select)
			{
			    try
			    {
			        _device.Command("SetOutputSelect", (UInt16)1);
			        DisableButtons();
			        timer1.Enabled = true;
			    }
			    catch
			    {
			        DAC_Select = 1;
			    }
			}
            else if (sender == DACC_Select)
            {
                try
                {
                    _device.Command("SetOutputSelect", (UInt16)2);
                    DisableButtons();
                    timer1.Enabled = true;
                }
                catch
                {
                    DAC_Select = 2;
                }
            }
            // Runs on both paths. While a write is still pending this may show the old selection;
            // timer1 refreshes again once the write ends.
            UpdatePanel();
		}

        /// <summary>
        /// WriteError is checked before WritePending, so an error ends polling even if a write is
        /// still reported pending. The bool casts and the commands are not guarded against
        /// exceptions. The timer's interval is never set, so it keeps the WinForms default of 100
        /// ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableButtons();
                UpdatePanel();
                return;
            }
            if ((bool)_device.Command("WritePending"))
            {
                return;
            }
            timer1.Enabled = false;
            EnableButtons();
            UpdatePanel();
        }
        /// <summary>
        /// Polls the same way as timer1, but once writes finish it starts calibration with a null
        /// sender. After a write error calibration never starts.
        /// </summary>
        private void CalTimer_Tick(object sender, EventArgs e)
        {
            if ((bool)_device.Command("WriteError"))
            {
                CalTimer.Enabled = false;
                MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableButtons();
                UpdatePanel();
                return;
            }
            if ((bool)_device.Command("WritePending"))
            {
                return;
            }
            CalTimer.Enabled = false;
            EnableButtons();
            UpdatePanel();
            Calibrate(null, null);
        }

        /// <summary>
        /// components owns both timers, so disposing it stops and releases them.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null )
				    components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. DACA_Select and NormalBoolButton start checked. All three output
		/// buttons share DACA_Select_Click, and all six mode buttons share CurrentSelect_Click.
		/// Both timers start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_DCCParams));
			this.PageLabel1 = new Label();
			this.DACLoLabel = new Label();
			this.DACHiLabel = new Label();
			this.DACLoText = new TextBox();
			this.DACHiText = new TextBox();
			this.DateTimeLabel = new Label();
			this.PageLabel2 = new Label();
			this.NormalLabel = new Label();
			this.I4mALabel = new Label();
			this.I8mALabel = new Label();
			this.I12mALabel = new Label();
			this.I16mALabel = new Label();
			this.I20mALabel = new Label();
			this.DACLoWindow = new BorderWindow();
			this.DACHiWindow = new BorderWindow();
			this.ALabel = new Label();
			this.BLabel = new Label();
			this.timer1 = new Timer(this.components);
			this.CLabel = new Label();
			this.DACC_Select = new BitmapBoolButton();
			this.DACB_Select = new BitmapBoolButton();
			this.DACA_Select = new BitmapBoolButton();
			this.CalibrateButton = new BitmapButton();
			this.ApplyButton = new BitmapButton();
			this.I20mABoolButton = new BitmapBoolButton();
			this.I16mABoolButton = new BitmapBoolButton();
			this.I12mABoolButton = new BitmapBoolButton();
			this.I8mABoolButton = new BitmapBoolButton();
			this.I4mABoolButton = new BitmapBoolButton();
			this.NormalBoolButton = new BitmapBoolButton();
			this.ExitButton = new BitmapButton();
			this.PageLogo = new PictureBox();
			this.CalTimer = new Timer(this.components);
			this.SkipButton = new BitmapButton();
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// PageLabel1
			// 
			this.PageLabel1.AutoSize = true;
			this.PageLabel1.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel1.ForeColor = Color.White;
			this.PageLabel1.Location = new Point(110, 10);
			this.PageLabel1.Name = "PageLabel1";
			this.PageLabel1.Size = new Size(53, 24);
			this.PageLabel1.TabIndex = 18;
			this.PageLabel1.Text = "DAC";
			// 
			// DACLoLabel
			// 
			this.DACLoLabel.AutoSize = true;
			this.DACLoLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.DACLoLabel.ForeColor = Color.White;
			this.DACLoLabel.Location = new Point(26, 109);
			this.DACLoLabel.Name = "DACLoLabel";
			this.DACLoLabel.Size = new Size(169, 37);
			this.DACLoLabel.TabIndex = 21;
			this.DACLoLabel.Text = "DAC Low:";
			// 
			// DACHiLabel
			// 
			this.DACHiLabel.AutoSize = true;
			this.DACHiLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.DACHiLabel.ForeColor = Color.White;
			this.DACHiLabel.Location = new Point(26, 184);
			this.DACHiLabel.Name = "DACHiLabel";
			this.DACHiLabel.Size = new Size(175, 37);
			this.DACHiLabel.TabIndex = 22;
			this.DACHiLabel.Text = "DAC High:";
			// 
			// DACLoText
			// 
			this.DACLoText.BorderStyle = BorderStyle.None;
			this.DACLoText.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.DACLoText.Location = new Point(420, 109);
			this.DACLoText.Name = "DACLoText";
			this.DACLoText.Size = new Size(150, 37);
			this.DACLoText.TabIndex = 0;
			this.DACLoText.Text = "9999";
			this.DACLoText.TextAlign = HorizontalAlignment.Right;
			// 
			// DACHiText
			// 
			this.DACHiText.BorderStyle = BorderStyle.None;
			this.DACHiText.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.DACHiText.Location = new Point(420, 184);
			this.DACHiText.Name = "DACHiText";
			this.DACHiText.Size = new Size(150, 37);
			this.DACHiText.TabIndex = 1;
			this.DACHiText.Text = "9999";
			this.DACHiText.TextAlign = HorizontalAlignment.Right;
			// 
			// DateTimeLabel
			// 
			this.DateTimeLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.DateTimeLabel.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.DateTimeLabel.ForeColor = Color.White;
			this.DateTimeLabel.Location = new Point(260, 10);
			this.DateTimeLabel.Name = "DateTimeLabel";
			this.DateTimeLabel.Size = new Size(369, 24);
			this.DateTimeLabel.TabIndex = 27;
			this.DateTimeLabel.Text = "..";
			this.DateTimeLabel.TextAlign = ContentAlignment.TopRight;
			// 
			// PageLabel2
			// 
			this.PageLabel2.AutoSize = true;
			this.PageLabel2.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel2.ForeColor = Color.White;
			this.PageLabel2.Location = new Point(110, 34);
			this.PageLabel2.Name = "PageLabel2";
			this.PageLabel2.Size = new Size(86, 24);
			this.PageLabel2.TabIndex = 28;
			this.PageLabel2.Text = "Settings";
			// 
			// NormalLabel
			// 
			this.NormalLabel.AutoSize = true;
			this.NormalLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.NormalLabel.ForeColor = Color.White;
			this.NormalLabel.Location = new Point(73, 262);
			this.NormalLabel.Name = "NormalLabel";
			this.NormalLabel.Size = new Size(127, 37);
			this.NormalLabel.TabIndex = 37;
			this.NormalLabel.Text = "Normal";
			// 
			// I4mALabel
			// 
			this.I4mALabel.AutoSize = true;
			this.I4mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.I4mALabel.ForeColor = Color.White;
			this.I4mALabel.Location = new Point(73, 302);
			this.I4mALabel.Name = "I4mALabel";
			this.I4mALabel.Size = new Size(61, 37);
			this.I4mALabel.TabIndex = 38;
			this.I4mALabel.Text = "0%";
			// 
			// I8mALabel
			// 
			this.I8mALabel.AutoSize = true;
			this.I8mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.I8mALabel.ForeColor = Color.White;
			this.I8mALabel.Location = new Point(73, 342);
			this.I8mALabel.Name = "I8mALabel";
			this.I8mALabel.Size = new Size(79, 37);
			this.I8mALabel.TabIndex = 39;
			this.I8mALabel.Text = "25%";
			// 
			// I12mALabel
			// 
			this.I12mALabel.AutoSize = true;
			this.I12mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.I12mALabel.ForeColor = Color.White;
			this.I12mALabel.Location = new Point(366, 262);
			this.I12mALabel.Name = "I12mALabel";
			this.I12mALabel.Size = new Size(79, 37);
			this.I12mALabel.TabIndex = 40;
			this.I12mALabel.Text = "50%";
			// 
			// I16mALabel
			// 
			this.I16mALabel.AutoSize = true;
			this.I16mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.I16mALabel.ForeColor = Color.White;
			this.I16mALabel.Location = new Point(366, 302);
			this.I16mALabel.Name = "I16mALabel";
			this.I16mALabel.Size = new Size(79, 37);
			this.I16mALabel.TabIndex = 41;
			this.I16mALabel.Text = "75%";
			// 
			// I20mALabel
			// 
			this.I20mALabel.AutoSize = true;
			this.I20mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.I20mALabel.ForeColor = Color.White;
			this.I20mALabel.Location = new Point(366, 342);
			this.I20mALabel.Name = "I20mALabel";
			this.I20mALabel.Size = new Size(97, 37);
			this.I20mALabel.TabIndex = 42;
			this.I20mALabel.Text = "100%";
			// 
			// DACLoWindow
			// 
			this.DACLoWindow.BackColor = Color.Transparent;
			this.DACLoWindow.BottomLeft = false;
			this.DACLoWindow.BottomRight = true;
			this.DACLoWindow.ForeColor = Color.White;
			this.DACLoWindow.Location = new Point(420, 99);
			this.DACLoWindow.Name = "DACLoWindow";
			this.DACLoWindow.Radius = ((uint)(10u));
			this.DACLoWindow.Size = new Size(156, 50);
			this.DACLoWindow.TabIndex = 43;
			this.DACLoWindow.TopLeft = true;
			this.DACLoWindow.TopRight = false;
			// 
			// DACHiWindow
			// 
			this.DACHiWindow.BackColor = Color.Transparent;
			this.DACHiWindow.BottomLeft = false;
			this.DACHiWindow.BottomRight = true;
			this.DACHiWindow.ForeColor = Color.White;
			this.DACHiWindow.Location = new Point(420, 174);
			this.DACHiWindow.Name = "DACHiWindow";
			this.DACHiWindow.Radius = ((uint)(10u));
			this.DACHiWindow.Size = new Size(156, 50);
			this.DACHiWindow.TabIndex = 44;
			this.DACHiWindow.TopLeft = true;
			this.DACHiWindow.TopRight = false;
			// 
			// ALabel
			// 
			this.ALabel.AutoSize = true;
			this.ALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.ALabel.ForeColor = Color.White;
			this.ALabel.Location = new Point(73, 411);
			this.ALabel.Name = "ALabel";
			this.ALabel.Size = new Size(40, 37);
			this.ALabel.TabIndex = 48;
			this.ALabel.Text = "A";
			// 
			// BLabel
			// 
			this.BLabel.AutoSize = true;
			this.BLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.BLabel.ForeColor = Color.White;
			this.BLabel.Location = new Point(202, 411);
			this.BLabel.Name = "BLabel";
			this.BLabel.Size = new Size(39, 37);
			this.BLabel.TabIndex = 49;
			this.BLabel.Text = "B";
			// 
			// timer1
			// 
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// CLabel
			// 
			this.CLabel.AutoSize = true;
			this.CLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.CLabel.ForeColor = Color.White;
			this.CLabel.Location = new Point(331, 411);
			this.CLabel.Name = "CLabel";
			this.CLabel.Size = new Size(40, 37);
			this.CLabel.TabIndex = 51;
			this.CLabel.Text = "C";
			// 
			// DACC_Select
			// 
			this.DACC_Select.Checked = false;
			this.DACC_Select.Image_ButtonFalse = Resources.b68_radio1;
			this.DACC_Select.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("DACC_Select.Image_ButtonFalseDisabled")));
			this.DACC_Select.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.DACC_Select.Image_ButtonTrue = Resources.b68_radio1_c;
			this.DACC_Select.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("DACC_Select.Image_ButtonTrueDisabled")));
			this.DACC_Select.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.DACC_Select.Location = new Point(291, 411);
			this.DACC_Select.Name = "DACC_Select";
			this.DACC_Select.Size = new Size(34, 34);
			this.DACC_Select.TabIndex = 10;
			this.DACC_Select.Click += new EventHandler(this.DACA_Select_Click);
			// 
			// DACB_Select
			// 
			this.DACB_Select.Checked = false;
			this.DACB_Select.Image_ButtonFalse = Resources.b68_radio1;
			this.DACB_Select.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("DACB_Select.Image_ButtonFalseDisabled")));
			this.DACB_Select.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.DACB_Select.Image_ButtonTrue = Resources.b68_radio1_c;
			this.DACB_Select.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("DACB_Select.Image_ButtonTrueDisabled")));
			this.DACB_Select.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.DACB_Select.Location = new Point(162, 411);
			this.DACB_Select.Name = "DACB_Select";
			this.DACB_Select.Size = new Size(34, 34);
			this.DACB_Select.TabIndex = 9;
			this.DACB_Select.Click += new EventHandler(this.DACA_Select_Click);
			// 
			// DACA_Select
			// 
			this.DACA_Select.Checked = true;
			this.DACA_Select.Image_ButtonFalse = Resources.b68_radio1;
			this.DACA_Select.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("DACA_Select.Image_ButtonFalseDisabled")));
			this.DACA_Select.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.DACA_Select.Image_ButtonTrue = Resources.b68_radio1_c;
			this.DACA_Select.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("DACA_Select.Image_ButtonTrueDisabled")));
			this.DACA_Select.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.DACA_Select.Location = new Point(33, 411);
			this.DACA_Select.Name = "DACA_Select";
			this.DACA_Select.Size = new Size(34, 34);
			this.DACA_Select.TabIndex = 8;
			this.DACA_Select.Click += new EventHandler(this.DACA_Select_Click);
			// 
			// CalibrateButton
			// 
			this.CalibrateButton.Image_ButtonDisabled = Resources.b152_processing_d;
			this.CalibrateButton.Image_ButtonDown = Resources.b152_processing_p;
			this.CalibrateButton.Image_ButtonUp = Resources.b152_processing;
			this.CalibrateButton.Location = new Point(388, 400);
			this.CalibrateButton.Name = "CalibrateButton";
			this.CalibrateButton.Size = new Size(76, 76);
			this.CalibrateButton.TabIndex = 11;
			this.CalibrateButton.Click += new EventHandler(this.CalibrateButton_Click);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Image_ButtonDisabled = Resources.b152_apply_d;
			this.ApplyButton.Image_ButtonDown = Resources.b152_apply_p;
			this.ApplyButton.Image_ButtonUp = Resources.b152_apply;
			this.ApplyButton.Location = new Point(470, 400);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new Size(76, 76);
			this.ApplyButton.TabIndex = 12;
			this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
			// 
			// I20mABoolButton
			// 
			this.I20mABoolButton.Checked = false;
			this.I20mABoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.I20mABoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("I20mABoolButton.Image_ButtonFalseDisabled")));
			this.I20mABoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.I20mABoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.I20mABoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("I20mABoolButton.Image_ButtonTrueDisabled")));
			this.I20mABoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.I20mABoolButton.Location = new Point(326, 342);
			this.I20mABoolButton.Name = "I20mABoolButton";
			this.I20mABoolButton.Size = new Size(34, 34);
			this.I20mABoolButton.TabIndex = 7;
			this.I20mABoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// I16mABoolButton
			// 
			this.I16mABoolButton.Checked = false;
			this.I16mABoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.I16mABoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("I16mABoolButton.Image_ButtonFalseDisabled")));
			this.I16mABoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.I16mABoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.I16mABoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("I16mABoolButton.Image_ButtonTrueDisabled")));
			this.I16mABoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.I16mABoolButton.Location = new Point(326, 302);
			this.I16mABoolButton.Name = "I16mABoolButton";
			this.I16mABoolButton.Size = new Size(34, 34);
			this.I16mABoolButton.TabIndex = 6;
			this.I16mABoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// I12mABoolButton
			// 
			this.I12mABoolButton.Checked = false;
			this.I12mABoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.I12mABoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("I12mABoolButton.Image_ButtonFalseDisabled")));
			this.I12mABoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.I12mABoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.I12mABoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("I12mABoolButton.Image_ButtonTrueDisabled")));
			this.I12mABoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.I12mABoolButton.Location = new Point(326, 262);
			this.I12mABoolButton.Name = "I12mABoolButton";
			this.I12mABoolButton.Size = new Size(34, 34);
			this.I12mABoolButton.TabIndex = 5;
			this.I12mABoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// I8mABoolButton
			// 
			this.I8mABoolButton.Checked = false;
			this.I8mABoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.I8mABoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("I8mABoolButton.Image_ButtonFalseDisabled")));
			this.I8mABoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.I8mABoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.I8mABoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("I8mABoolButton.Image_ButtonTrueDisabled")));
			this.I8mABoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.I8mABoolButton.Location = new Point(33, 342);
			this.I8mABoolButton.Name = "I8mABoolButton";
			this.I8mABoolButton.Size = new Size(34, 34);
			this.I8mABoolButton.TabIndex = 4;
			this.I8mABoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// I4mABoolButton
			// 
			this.I4mABoolButton.Checked = false;
			this.I4mABoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.I4mABoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("I4mABoolButton.Image_ButtonFalseDisabled")));
			this.I4mABoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.I4mABoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.I4mABoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("I4mABoolButton.Image_ButtonTrueDisabled")));
			this.I4mABoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.I4mABoolButton.Location = new Point(33, 302);
			this.I4mABoolButton.Name = "I4mABoolButton";
			this.I4mABoolButton.Size = new Size(34, 34);
			this.I4mABoolButton.TabIndex = 3;
			this.I4mABoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// NormalBoolButton
			// 
			this.NormalBoolButton.Checked = true;
			this.NormalBoolButton.Image_ButtonFalse = Resources.b68_radio1;
			this.NormalBoolButton.Image_ButtonFalseDisabled = ((Image)(resources.GetObject("NormalBoolButton.Image_ButtonFalseDisabled")));
			this.NormalBoolButton.Image_ButtonFalsePressed = Resources.b68_radio1_p;
			this.NormalBoolButton.Image_ButtonTrue = Resources.b68_radio1_c;
			this.NormalBoolButton.Image_ButtonTrueDisabled = ((Image)(resources.GetObject("NormalBoolButton.Image_ButtonTrueDisabled")));
			this.NormalBoolButton.Image_ButtonTruePressed = Resources.b68_radio1_cp;
			this.NormalBoolButton.Location = new Point(33, 262);
			this.NormalBoolButton.Name = "NormalBoolButton";
			this.NormalBoolButton.Size = new Size(34, 34);
			this.NormalBoolButton.TabIndex = 2;
			this.NormalBoolButton.Click += new EventHandler(this.CurrentSelect_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = Resources.b152_exit;
			this.ExitButton.Location = new Point(552, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new Size(76, 76);
			this.ExitButton.TabIndex = 13;
			this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
			// 
			// PageLogo
			// 
			this.PageLogo.Image = ((Image)(Resources.b152_ma));
			this.PageLogo.Location = new Point(10, 10);
			this.PageLogo.Name = "PageLogo";
			this.PageLogo.Size = new Size(76, 76);
			this.PageLogo.SizeMode = PictureBoxSizeMode.StretchImage;
			this.PageLogo.TabIndex = 17;
			this.PageLogo.TabStop = false;
			// 
			// CalTimer
			// 
			this.CalTimer.Tick += new EventHandler(this.CalTimer_Tick);
			// 
			// SkipButton
			// 
			this.SkipButton.Image_ButtonDisabled = null;
			this.SkipButton.Image_ButtonDown = Resources.b152_skip_p;
			this.SkipButton.Image_ButtonUp = Resources.b152_skip;
			this.SkipButton.Location = new Point(552, 318);
			this.SkipButton.Name = "SkipButton";
			this.SkipButton.Size = new Size(76, 76);
			this.SkipButton.TabIndex = 52;
			this.SkipButton.Click += new EventHandler(this.SkipButton_Click);
			// 
			// Panel_DCCParams
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.Black;
			this.Controls.Add(this.SkipButton);
			this.Controls.Add(this.CLabel);
			this.Controls.Add(this.DACC_Select);
			this.Controls.Add(this.BLabel);
			this.Controls.Add(this.ALabel);
			this.Controls.Add(this.DACB_Select);
			this.Controls.Add(this.DACA_Select);
			this.Controls.Add(this.CalibrateButton);
			this.Controls.Add(this.I20mALabel);
			this.Controls.Add(this.I16mALabel);
			this.Controls.Add(this.I12mALabel);
			this.Controls.Add(this.I8mALabel);
			this.Controls.Add(this.I4mALabel);
			this.Controls.Add(this.NormalLabel);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.I20mABoolButton);
			this.Controls.Add(this.I16mABoolButton);
			this.Controls.Add(this.I12mABoolButton);
			this.Controls.Add(this.I8mABoolButton);
			this.Controls.Add(this.I4mABoolButton);
			this.Controls.Add(this.NormalBoolButton);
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
			this.Name = "Panel_DCCParams";
			this.Size = new Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
