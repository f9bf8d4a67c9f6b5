/*
 * Lets the user choose which temperatures the device maps to its 4 mA and 20 mA output, either
 * from a list of predefined ranges or as custom values. The constructor reads the device limits,
 * the current low and high values and the predefined ranges, then places the controls in one of
 * two layouts. Apply checks the entered values against the limits, sends WriteTemperatureRange and
 * starts timer1. timer1 polls WriteError and WritePending, and leaves the page through _changepage
 * once the write succeeds. Enter and Escape act as the Apply and Exit buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using RalsaRo;

namespace PelbeDex
{
	public class Panel_4to20mA : MiddleClass
	{
		protected GenericModbusDevice _device;
		protected ChangePageDelegate _changepage;

		protected Units _units;
		/// <summary>
		/// Entry i matches combo item i, and the combo has one extra last item, "Custom". Stays
		/// null when GetTemperatureRanges throws; the combo is then hidden.
		/// </summary>
		protected PelbemexTemperatureRange[] _ranges;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label DateTimeLabel;
		private System.Windows.Forms.PictureBox PageLogo;
		private System.Windows.Forms.Label PageLabel1;
		private System.Windows.Forms.Label TempLoLabel;
		private System.Windows.Forms.Label TempHiLabel;
		private System.Windows.Forms.TextBox TempLoText;
		private System.Windows.Forms.TextBox TempHiText;
		private System.Windows.Forms.Label UnitsLabel1;
		private System.Windows.Forms.Label UnitsLabel2;
		private System.Windows.Forms.Label MinSpanLabel;
		private System.Windows.Forms.Label MaxLimitLabel;
		private System.Windows.Forms.Label MinLimitLabel;
		private BitmapButton ApplyButton;
		private BitmapButton ExitButton;
		private BorderWindow TempLoWindow;
		private BorderWindow TempHiWindow;
		private System.Windows.Forms.ComboBox TempRangeCombo;
		private System.Windows.Forms.Label TempRangeLabel;
		private System.Windows.Forms.Timer timer1;

		private BitmapButton SkipButton;

		/// <summary>
		/// Uses a case-sensitive comparison; any other id, including null, gives false.
		/// </summary>
		public override bool IsType( string id )
		{
			if( string.Compare( id, "Panel_4to20mA" ) == 0 )	
				return true;
			return false;
		}
	
		public Panel_4to20mA( GenericModbusDevice device, ChangePageDelegate ChangePage, Units units ) 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Save parameters locally
			_device = device;
			_units = units;
			_changepage = ChangePage;

			// skip button is only shown on request
			SkipButton.Hide();

			// fill in units
			// clear combo

			TempRangeCombo.Items.Clear();
			UnitsLabel1.Text = _units.UnitString();
			UnitsLabel2.Text = _units.UnitString();

			

			// fill in temperature range min/max
			MinSpanLabel.Text = string.Format( "Minimum temperature span: {0:F1}", _units.FormatDiff( 100 ) )
				                + _units.UnitString();

			// NaN never equals a range bound, so if these reads fail the loop below matches no
			// predefined range and Custom gets selected.
			float low = float.NaN, high = float.NaN;

			
			float rmin, rmax;
			try
			{
				rmin = (float) _device.Get( "RangeMin" );
				rmax = (float) _device.Get( "RangeMax" );
			}
			catch
			{
				// These fallback limits only feed the limit labels at the end of the constructor.
				rmin = -40;
				rmax = 2000;
			}


			try
			{
				// fill in current output range
				low  = (float) _device.Get( "T_Low" );
				high = (float) _device.Get( "T_High" );

				TempLoText.Text  = string.Format( "{0:F1}", _units.Format(low ) );
				TempHiText.Text =  string.Format( "{0:F1}", _units.Format(high) );
			} 
			catch( ArgumentException )
			{
				MessageBox.Show( "Temperature range not supported", 
					OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				// An unsupported range leaves the panel once its window has been created.
				HandleCreated += delegate { BeginInvoke( _changepage, PageListItem.P_Previous ); };
			}
			catch( NullReferenceException )
			{
				// The boxes show dashes instead of numbers.
				TempLoText.Text = "------";
				TempHiText.Text = "------";
			}


			try
			{
				// fill in temperature ranges
				_ranges = (PelbemexTemperatureRange[]) _device.Command( "GetTemperatureRanges", null );
				float min = 1e9f;
				float max = -1e9f;

				for (int i=0; i<_ranges.Length; i++ )
				{
					TempRangeCombo.Items.Add( _ranges[i].RangeName );
					// Matches on exact float equality with the device's current values. For
					// example, if T_Low is 0 and T_High is 500, a range stored as 0 to 500 is
					// selected. If several ranges match, the last one wins.
					if ( ( low == _ranges[i].RangeLow ) && ( high == _ranges[i].RangeHigh ) )
						TempRangeCombo.SelectedIndex = i;
					if ( _ranges[i].RangeLow < min )
						min = _ranges[i].RangeLow;
					if ( _ranges[i].RangeHigh > max )
						max = _ranges[i].RangeHigh;

				}
				TempRangeCombo.Items.Add( "Custom" );
				// An index of -1 means nothing matched. Setting SelectedIndex here fires
				// TempRangeCombo_SelectedIndexChanged, which for a predefined range also
				// overwrites both boxes with that range's values.
				if ( TempRangeCombo.SelectedIndex < 0 )
				{
					TempRangeCombo.SelectedIndex = TempRangeCombo.Items.Count-1;
					TempLoText.Enabled = true;
					TempHiText.Enabled = true;
				}
				else
				{
					TempLoText.Enabled = false;
					TempHiText.Enabled = false;
				}


				// This layout sits 40 pixels lower than the one in the catch block, which leaves
				// room for the range row at the top.
				TempLoWindow.Location = new Point( 420, 190 );
TempLoText.Location = new Point( 420, 200 ); 
UnitsLabel1.Location = new Point( 587, 200 );
TempLoLabel.Location = new Point( 26, 200 );  
TempHiWindow.Location = new Point( 420, 280 );
TempHiText.Location = new Point( 420, 290 );
UnitsLabel2.Location = new Point( 587, 290 );
TempHiLabel.Location = new Point( 26, 290 );
TempRangeLabel.Location = new Point( 30, 110 );  
TempRangeCombo.Location = new Point( 420, 107 );
				TempRangeCombo.Visible = true;
				TempRangeLabel.Visible = true;
			}
			catch( Exception )
			{
				// device has no predefined ranges

				TempLoWindow.Location = new Point( 420, 150 );
				TempLoText.Location = new Point( 420, 160 ); 
				UnitsLabel1.Location = new Point( 587, 160 );
				TempLoLabel.Location = new Point( 26, 160 );  
				TempHiWindow.Location = new Point( 420, 240 );
				TempHiText.Location = new Point( 420, 250 );
				UnitsLabel2.Location = new Point( 587, 250 );
				TempHiLabel.Location = new Point( 26, 250 );
				TempRangeCombo.Visible = false;
				TempRangeLabel.Visible = false;
			}

			// Update min/max limits fields
			MinLimitLabel.Text = string.Format( "Minimum temperature limit: {0:F1}",
				_units.Format(rmin) ) + _units.UnitString();
			MaxLimitLabel.Text = string.Format( "Maximum temperature limit: {0:F1}",
				_units.Format(rmax)) + _units.UnitString();
		}
	
		public override void UpdateData() 
		{
			// update date, once every second
			DateTimeLabel.Text = DateTime.Now.ToString();
		}



		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			// Exit this panel
			Invoke( _changepage, PageListItem.P_Previous );		
		}

		/// <summary>
		/// The constructor hides the button, so it appears only when a caller asks for it.
		/// </summary>
		public void ShowSkipButton()
		{
			SkipButton.Show();
		}
		public void HideSkipButton()
		{
			SkipButton.Hide();
		}
		private void SkipButton_Click(object sender, System.EventArgs e)
		{
			Invoke( _changepage, PageListItem.P_SkipToNext );		
		}

		
		/// <summary>
		/// Parses both boxes and converts them from display units with DeFormat, then checks them
		/// against the device limits in device units. Every rule uses a span of 100. For example,
		/// with limits -40 to 2000, the low value must lie in -40..1900, the high value in
		/// 60..2000, and the high value must be at least 100 above the low one, so 0 and 80 are
		/// rejected. Only a FormatException is caught.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			float templo;
			try
			{
				templo = _units.DeFormat( Convert.ToSingle( TempLoText.Text ) );
			}
			catch( FormatException )
			{
				MessageBox.Show( "'" + TempLoText.Text + "' is not a valid input",
					"4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
			}

			float temphi;
			try
			{
				temphi = _units.DeFormat( Convert.ToSingle( TempHiText.Text ) );
			}
			catch( FormatException )
			{
				MessageBox.Show( "'" + TempHiText.Text + "' is not a valid input",
					"4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			float rmin = (float) _device.Get( "RangeMin" );
			float rmax = (float) _device.Get( "RangeMax" );

			if( (templo > rmax - 100.0)
				|| (templo < rmin)
				|| (temphi > rmax)
				|| (temphi < rmin + 100.0 )
				|| (temphi < templo + 100.0)
				)
			{
				MessageBox.Show( string.Format( "Enter values between {0:F1}{2} and {1:F1}{2}\nMinimum span = {3:F1}{2}",
					_units.Format(rmin),  _units.Format(rmax), _units.UnitString(), _units.FormatDiff( 100 ) ),
					"4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			// Write values
			_device.Command( "WriteTemperatureRange", templo, temphi );

			// Start timer
			timer1.Enabled = true;
			ApplyButton.Enabled = false;
		}



		

		private void TempRangeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The last item is Custom. Every other index picks the matching _ranges entry.
			if( TempRangeCombo.SelectedIndex == TempRangeCombo.Items.Count-1 )
			{
				TempLoText.Enabled = true;
				TempHiText.Enabled = true;
				return;
			}

			TempLoText.Enabled = false;
			TempHiText.Enabled = false;

			TempLoText.Text = string.Format( "{0:F1}", 
				_units.Format( _ranges[TempRangeCombo.SelectedIndex].RangeLow ) );
			TempHiText.Text = string.Format( "{0:F1}", 
				_units.Format( _ranges[TempRangeCombo.SelectedIndex].RangeHigh ) );
		}

		/// <summary>
		/// Checks for an error first, so a write that reports both an error and a pending state is
		/// treated as failed. While the write is pending the timer keeps running and nothing
		/// changes.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// check for error
			if( (bool) _device.Command( "WriteError" ) )
			{
				// error
				timer1.Enabled = false;
				MessageBox.Show( "Error writing parameters", "4-20mA Output",
					MessageBoxButtons.OK, MessageBoxIcon.Error );
				// Turning Apply back on lets the user retry after a failed write.
				ApplyButton.Enabled = true;
			}
			else if( (bool) _device.Command( "WritePending" ) )
			{
				// pending
			}
			else
			{
				// success
				timer1.Enabled = false;
				Invoke( _changepage, PageListItem.P_FinishPrevious );		
			}
		}

		/// <summary>
		/// Enter triggers Apply only while Apply is enabled. Key code 27 is Escape, which triggers
		/// Exit.
		/// </summary>
		private void Panel_4to20mA_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( e.KeyChar == '\r' )
			{
				if( ApplyButton.Enabled ) ApplyButton_Click( sender, null );
			}
			else if( e.KeyChar == 27 )
			{
				ExitButton_Click( sender, null );
			}
		}

		/// <summary>
		/// Only the high-temperature box gets its own handler; the low box has none.
		/// </summary>
		private void TempHiText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( e.KeyChar == '\r' )
			{
				if( ApplyButton.Enabled ) ApplyButton_Click( sender, null );
			}
			else if( e.KeyChar == 27 )
			{
				ExitButton_Click( sender, null );
			}
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns timer1, so disposing it also disposes the timer.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

	

		#region Windows Form Designer generated code
		/// <summary>
		/// The constructor later moves several of these controls again, depending on whether the
		/// device supplies predefined ranges.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.TempLoLabel = new System.Windows.Forms.Label();
            this.TempHiLabel = new System.Windows.Forms.Label();
            this.TempLoText = new System.Windows.Forms.TextBox();
            this.TempHiText = new System.Windows.Forms.TextBox();
            this.UnitsLabel1 = new System.Windows.Forms.Label();
            this.UnitsLabel2 = new System.Windows.Forms.Label();
            this.MinSpanLabel = new System.Windows.Forms.Label();
            this.MaxLimitLabel = new System.Windows.Forms.Label();
            this.MinLimitLabel = new System.Windows.Forms.Label();
            this.TempLoWindow = new PelbeDex.BorderWindow();
            this.TempHiWindow = new PelbeDex.BorderWindow();
            this.TempRangeCombo = new System.Windows.Forms.ComboBox();
            this.TempRangeLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SkipButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 15;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(138, 24);
            this.PageLabel1.TabIndex = 17;
            this.PageLabel1.Text = "Output Range";
            // 
            // TempLoLabel
            // 
            this.TempLoLabel.AutoSize = true;
            this.TempLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoLabel.ForeColor = System.Drawing.Color.White;
            this.TempLoLabel.Location = new System.Drawing.Point(26, 200);
            this.TempLoLabel.Name = "TempLoLabel";
            this.TempLoLabel.Size = new System.Drawing.Size(338, 37);
            this.TempLoLabel.TabIndex = 20;
            this.TempLoLabel.Text = "Temperature @ 4mA:";
            // 
            // TempHiLabel
            // 
            this.TempHiLabel.AutoSize = true;
            this.TempHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempHiLabel.ForeColor = System.Drawing.Color.White;
            this.TempHiLabel.Location = new System.Drawing.Point(26, 290);
            this.TempHiLabel.Name = "TempHiLabel";
            this.TempHiLabel.Size = new System.Drawing.Size(356, 37);
            this.TempHiLabel.TabIndex = 21;
            this.TempHiLabel.Text = "Temperature @ 20mA:";
            // 
            // TempLoText
            // 
            this.TempLoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TempLoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempLoText.Location = new System.Drawing.Point(420, 200);
            this.TempLoText.Name = "TempLoText";
            this.TempLoText.Size = new System.Drawing.Size(150, 37);
            this.TempLoText.TabIndex = 1;
            this.TempLoText.Text = "9999";
            this.TempLoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TempHiText
            // 
            this.TempHiText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TempHiText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempHiText.Location = new System.Drawing.Point(420, 290);
            this.TempHiText.Name = "TempHiText";
            this.TempHiText.Size = new System.Drawing.Size(150, 37);
            this.TempHiText.TabIndex = 2;
            this.TempHiText.Text = "9999";
            this.TempHiText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TempHiText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TempHiText_KeyPress);
            // 
            // UnitsLabel1
            // 
            this.UnitsLabel1.AutoSize = true;
            this.UnitsLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel1.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel1.Location = new System.Drawing.Point(587, 200);
            this.UnitsLabel1.Name = "UnitsLabel1";
            this.UnitsLabel1.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel1.TabIndex = 24;
            this.UnitsLabel1.Text = "°C";
            // 
            // UnitsLabel2
            // 
            this.UnitsLabel2.AutoSize = true;
            this.UnitsLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel2.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel2.Location = new System.Drawing.Point(587, 290);
            this.UnitsLabel2.Name = "UnitsLabel2";
            this.UnitsLabel2.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel2.TabIndex = 25;
            this.UnitsLabel2.Text = "°C";
            // 
            // MinSpanLabel
            // 
            this.MinSpanLabel.AutoSize = true;
            this.MinSpanLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinSpanLabel.ForeColor = System.Drawing.Color.White;
            this.MinSpanLabel.Location = new System.Drawing.Point(6, 446);
            this.MinSpanLabel.Name = "MinSpanLabel";
            this.MinSpanLabel.Size = new System.Drawing.Size(349, 24);
            this.MinSpanLabel.TabIndex = 26;
            this.MinSpanLabel.Text = "Minimum temperature span: 100.0°C";
            // 
            // MaxLimitLabel
            // 
            this.MaxLimitLabel.AutoSize = true;
            this.MaxLimitLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaxLimitLabel.ForeColor = System.Drawing.Color.White;
            this.MaxLimitLabel.Location = new System.Drawing.Point(6, 416);
            this.MaxLimitLabel.Name = "MaxLimitLabel";
            this.MaxLimitLabel.Size = new System.Drawing.Size(358, 24);
            this.MaxLimitLabel.TabIndex = 27;
            this.MaxLimitLabel.Text = "Maximum temperature limit: 1000.0°C";
            // 
            // MinLimitLabel
            // 
            this.MinLimitLabel.AutoSize = true;
            this.MinLimitLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinLimitLabel.ForeColor = System.Drawing.Color.White;
            this.MinLimitLabel.Location = new System.Drawing.Point(6, 386);
            this.MinLimitLabel.Name = "MinLimitLabel";
            this.MinLimitLabel.Size = new System.Drawing.Size(335, 24);
            this.MinLimitLabel.TabIndex = 28;
            this.MinLimitLabel.Text = "Minimum temperature limit: -20.0°C";
            // 
            // TempLoWindow
            // 
            this.TempLoWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempLoWindow.BottomLeft = false;
            this.TempLoWindow.BottomRight = true;
            this.TempLoWindow.ForeColor = System.Drawing.Color.White;
            this.TempLoWindow.Location = new System.Drawing.Point(420, 190);
            this.TempLoWindow.Name = "TempLoWindow";
            this.TempLoWindow.Radius = ((uint)(10u));
            this.TempLoWindow.Size = new System.Drawing.Size(156, 50);
            this.TempLoWindow.TabIndex = 39;
            this.TempLoWindow.TabStop = false;
            this.TempLoWindow.TopLeft = true;
            this.TempLoWindow.TopRight = false;
            // 
            // TempHiWindow
            // 
            this.TempHiWindow.BackColor = System.Drawing.Color.Transparent;
            this.TempHiWindow.BottomLeft = false;
            this.TempHiWindow.BottomRight = true;
            this.TempHiWindow.ForeColor = System.Drawing.Color.White;
            this.TempHiWindow.Location = new System.Drawing.Point(420, 280);
            this.TempHiWindow.Name = "TempHiWindow";
            this.TempHiWindow.Radius = ((uint)(10u));
            this.TempHiWindow.Size = new System.Drawing.Size(156, 50);
            this.TempHiWindow.TabIndex = 40;
            this.TempHiWindow.TabStop = false;
            this.TempHiWindow.TopLeft = true;
            this.TempHiWindow.TopRight = false;
            // 
            // TempRangeCombo
            // 
            this.TempRangeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempRangeCombo.FormattingEnabled = true;
            this.TempRangeCombo.Location = new System.Drawing.Point(420, 107);
            this.TempRangeCombo.Name = "TempRangeCombo";
            this.TempRangeCombo.Size = new System.Drawing.Size(156, 45);
            this.TempRangeCombo.TabIndex = 0;
            this.TempRangeCombo.SelectedIndexChanged += new System.EventHandler(this.TempRangeCombo_SelectedIndexChanged);
            // 
            // TempRangeLabel
            // 
            this.TempRangeLabel.AutoSize = true;
            this.TempRangeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TempRangeLabel.ForeColor = System.Drawing.Color.White;
            this.TempRangeLabel.Location = new System.Drawing.Point(30, 110);
            this.TempRangeLabel.Name = "TempRangeLabel";
            this.TempRangeLabel.Size = new System.Drawing.Size(325, 37);
            this.TempRangeLabel.TabIndex = 42;
            this.TempRangeLabel.Text = "Temperature Range:";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_skip;
            this.SkipButton.Location = new System.Drawing.Point(372, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 43;
            this.SkipButton.TabStop = false;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 4;
            this.ApplyButton.TabStop = false;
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
            this.ExitButton.TabIndex = 3;
            this.ExitButton.TabStop = false;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b_outputscale_152px;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 16;
            this.PageLogo.TabStop = false;
            // 
            // Panel_4to20mA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.TempRangeLabel);
            this.Controls.Add(this.TempRangeCombo);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.MinLimitLabel);
            this.Controls.Add(this.MaxLimitLabel);
            this.Controls.Add(this.MinSpanLabel);
            this.Controls.Add(this.UnitsLabel2);
            this.Controls.Add(this.UnitsLabel1);
            this.Controls.Add(this.TempHiText);
            this.Controls.Add(this.TempLoText);
            this.Controls.Add(this.TempHiLabel);
            this.Controls.Add(this.TempLoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.TempLoWindow);
            this.Controls.Add(this.TempHiWindow);
            this.Name = "Panel_4to20mA";
            this.Size = new System.Drawing.Size(640, 480);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Panel_4to20mA_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



	}
}
