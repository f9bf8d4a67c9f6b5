/*
 * A port-settings form for a serial link where the user picks baud rate, parity, stop bits and,
 * optionally, an auto-baud mode. Setup writes given values into both the private fields and the
 * combo boxes. ApplyButton_Click checks the controls and copies them back into the fields, and the
 * read-only properties expose those fields. Setting DialogResult closes the form when it is shown
 * modally, so the properties hold applied values only after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace PelbeDex
{
public class Dialog_UARTparams : Form
{
	int baud;
	Parity parity;
	StopBits stopbits = StopBits.One;
	/// <summary>
	/// -1 means auto-baud is not offered: Setup then hides its label and combo, and Apply keeps -1
	/// while the combo is hidden.
	/// </summary>
	int autobaud = -1;

// -----------------------------------------------------------------

public Dialog_UARTparams()
{
	InitializeComponent();
	baud = 9600;
	parity = Parity.None;
	stopbits = StopBits.One;

	// The Shown handler sets this same size again, replacing the larger client size that
	// InitializeComponent sets.
	this.ClientSize = new System.Drawing.Size(640, 480);

	// Setup and Apply parse these item strings back with Convert.ToInt32, so every entry must stay
	// a plain integer.
	BaudRateCombo.Items.Clear();
	BaudRateCombo.Items.Add("1200");
	BaudRateCombo.Items.Add("2400");
	BaudRateCombo.Items.Add("4800");
	BaudRateCombo.Items.Add("9600");
	BaudRateCombo.Items.Add("19200");
	BaudRateCombo.Items.Add("28800");
	BaudRateCombo.Items.Add("38400");
	BaudRateCombo.Items.Add("57600");

	ParityCombo.Items.Clear();
	ParityCombo.Items.Add("None");
	ParityCombo.Items.Add("Odd");
	ParityCombo.Items.Add("Even");

	StopBitsCombo.Items.Clear();
	StopBitsCombo.Items.Add("One");
	StopBitsCombo.Items.Add("Two");

	// Item positions equal the auto-baud codes 0 to 2, because Apply stores SelectedIndex directly
	// as the auto-baud value.
	AutoBaudCombo.Items.Clear();
	AutoBaudCombo.Items.Add("0: Off");
	AutoBaudCombo.Items.Add("1: On");
	AutoBaudCombo.Items.Add("2: On (preset)");
}

// -----------------------------------------------------------------

public int Baud
	{
	get { return(baud);	}
	}

public Parity Parity
	{
	get { return(parity); }
	}

public StopBits StopBits
	{
	get { return(stopbits); }
	}

public int AutoBaud
	{
	get { return(autobaud); }
	}

public void Setup(int new_baud, Parity new_parity, StopBits new_stopbits, int auto_baud=-1)
{	int c;
	
	// A linear search of the list; for example, Setup(19200, ...) stops at index 4 and selects it.
	for(c = 0; c < BaudRateCombo.Items.Count; c++)
		{
		if(Convert.ToInt32(BaudRateCombo.Items[c].ToString()) == new_baud)
			{
			baud = new_baud;
			BaudRateCombo.SelectedIndex = c;
			break;
			}
		}
	// No item matched, so the value is shown as typed text, and Apply will treat it as a custom
	// rate.
	if(c == BaudRateCombo.Items.Count)
		{
		BaudRateCombo.Text = new_baud.ToString();
		}
	
	parity = new_parity;
	// Combo indices follow the item order None, Odd, Even; any other Parity value falls back to
	// None.
	if(parity == Parity.Odd)
		{
		ParityCombo.SelectedIndex = 1;
		}
	else if(parity == Parity.Even)
		{
		ParityCombo.SelectedIndex = 2;
		}
	else
		{
		ParityCombo.SelectedIndex = 0;
		}

	stopbits = new_stopbits;
	if(stopbits == StopBits.Two)
		{
		StopBitsCombo.SelectedIndex = 1;
		}
	else
		{
		StopBitsCombo.SelectedIndex = 0;
		}
		
	autobaud = auto_baud;
	// Codes 1 and 2 select their own items; any other code except -1 shows the control with "0:
	// Off" selected.
	if(autobaud == -1)
		{
		AutoBaudLabel.Visible = false;
		AutoBaudCombo.Visible = false;
		}
	else
		{
		if(autobaud == 1)
			{
			AutoBaudLabel.Visible = true;
			AutoBaudCombo.Visible = true;
			AutoBaudCombo.SelectedIndex = 1;
			}
		else if(autobaud == 2)
			{
			AutoBaudLabel.Visible = true;
			AutoBaudCombo.Visible = true;
			AutoBaudCombo.SelectedIndex = 2;
			}
		else
			{
			AutoBaudLabel.Visible = true;
			AutoBaudCombo.Visible = true;
			AutoBaudCombo.SelectedIndex = 0;
			}
		}	

}

// -----------------------------------------------------------------

private void Dialog_UARTparams_Shown(System.Object sender, System.EventArgs e)
{
	// Sets the 640 by 480 client area again once the form is displayed.
	this.ClientSize = new System.Drawing.Size(640, 480);
}

private void ApplyButton_Click(System.Object sender, System.EventArgs e)
{
	// No list item is selected, meaning the user typed a rate or Setup placed an unlisted one in
	// the text.
	if(BaudRateCombo.SelectedIndex < 0 || 
		BaudRateCombo.SelectedIndex >= BaudRateCombo.Items.Count)
		{
		try
			{
			baud =  Convert.ToInt32(BaudRateCombo.Text.ToString());
			// The bounds are the smallest and largest listed rates; for example, "14400" passes
			// here, matches no item and triggers the confirmation below.
			if( baud < 1200 || baud > 57600)
				{
				MessageBox.Show("Invalid baud rate", "Port settings", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
				}
			
			// check for standard baud rate
			int c;
			for(c = 0; c < BaudRateCombo.Items.Count; c++)
				{
				if(Convert.ToInt32(BaudRateCombo.Items[c].ToString()) == baud)
					{
					BaudRateCombo.SelectedIndex = c;
					break;
					}
				}

			// it's not a standard baud rate - ask for confirmation
			if(c == BaudRateCombo.Items.Count)
				{
				if(MessageBox.Show("A non-standard baud rate is selected. Are you sure" +
					" you want to use this baud rate?", "Port settings", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != 
					DialogResult.Yes)
					{
					return;
					}
				}
			}
		catch
			{
			// Reached when the text is not an integer, such as empty or letters, since
			// Convert.ToInt32 throws.
			MessageBox.Show("Invalid baud rate", "Port settings", 
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
			}
		}

	// Parity and stop bits have no free-text path, so only a list selection is accepted.
	if(ParityCombo.SelectedIndex < 0 || ParityCombo.SelectedIndex >= ParityCombo.Items.Count)
	{
		MessageBox.Show("Select a parity", "Port settings", 
			MessageBoxButtons.OK, MessageBoxIcon.Hand);
		return;
	}

	if(StopBitsCombo.SelectedIndex < 0 || StopBitsCombo.SelectedIndex >= StopBitsCombo.Items.Count)
	{
		MessageBox.Show("Select the number of stop bits", "Port settings", 
			MessageBoxButtons.OK, MessageBoxIcon.Hand);
		return;
	}

	// The rate is parsed again from Text, which also covers the listed-item case that skipped the
	// block above.
	baud = Convert.ToInt32(BaudRateCombo.Text.ToString());
	// Matching uses the display strings, so renaming the items would silently map every choice to
	// None and One.
	if(string.Equals(ParityCombo.SelectedItem.ToString(),"Odd"))
		{
		parity = Parity.Odd;
		}
	else if(string.Equals(ParityCombo.SelectedItem.ToString(),"Even"))
		{
		parity = Parity.Even;
		}
	else
		{
		parity = Parity.None;
		}
	
	if(string.Equals(StopBitsCombo.SelectedItem.ToString(),"Two"))
		{
		stopbits = StopBits.Two;
		}
	else
		{
		stopbits = StopBits.One;
		}
	
	// The visibility set by Setup decides whether the combo's index is taken as the auto-baud
	// code.
	if(AutoBaudCombo.Visible)
		{
		autobaud = AutoBaudCombo.SelectedIndex;
		}
	else
		{
		autobaud = -1;
		}

	// Only this path returns OK; each earlier return leaves the dialog open for correction.
	this.DialogResult = DialogResult.OK;
}

private void ExitButton_Click(System.Object sender, System.EventArgs e)
{
	this.DialogResult = DialogResult.Cancel;
}

/// <summary>
/// KeyPreview is set, so the form sees key presses before the focused control; null event args are
/// passed, which neither handler reads.
/// </summary>
private void KeyPressed(object sender, KeyPressEventArgs e)
{
	if(e.KeyChar == (char)Keys.Return)
		{ /* Enter ~ apply */
		ApplyButton_Click(sender, null);
		}
	else if(e.KeyChar == (char)Keys.Escape)
		{ /* Escape ~ exit */
		ExitButton_Click(sender, null);
		}
}

protected override void Dispose( bool disposing )
{
	if( disposing )
    	{
		if(components != null)
			{
			components.Dispose();
			}
		}
	base.Dispose( disposing );
}

private void InitializeComponent()
{	 
  System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager
					(typeof(Dialog_UARTparams));
  this.ApplyButton = new PelbeDex.BitmapButton();
  this.ExitButton = new PelbeDex.BitmapButton();
  this.PageLogo = new System.Windows.Forms.PictureBox();
  this.PageLabel1 = new System.Windows.Forms.Label();
  this.BaudLabel = new System.Windows.Forms.Label();
  this.ParityLabel = new System.Windows.Forms.Label();
  this.StopBitsLabel = new System.Windows.Forms.Label();
  this.BaudRateCombo = new System.Windows.Forms.ComboBox();
  this.ParityCombo = new System.Windows.Forms.ComboBox();
  this.StopBitsCombo = new System.Windows.Forms.ComboBox();
  this.AutoBaudCombo = new System.Windows.Forms.ComboBox();
  this.AutoBaudLabel = new System.Windows.Forms.Label();
  ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
  this.SuspendLayout();
  // 
  // ApplyButton
  // 
  this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
  this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
  this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
  this.ApplyButton.Location = new System.Drawing.Point(554, 402);
  this.ApplyButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
  this.ApplyButton.Name = "ApplyButton";
  this.ApplyButton.Size = new System.Drawing.Size(76, 76);
  this.ApplyButton.TabIndex = 59;
  this.ApplyButton.TabStop = false;
  this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
  // 
  // ExitButton
  // 
  this.ExitButton.Image_ButtonDisabled = null;
  this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
  this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
  this.ExitButton.Location = new System.Drawing.Point(464, 402);
  this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
  this.ExitButton.Name = "ExitButton";
  this.ExitButton.Size = new System.Drawing.Size(76, 76);
  this.ExitButton.TabIndex = 4;
  this.ExitButton.TabStop = false;
  this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
  // 
  // PageLogo
  // 
  this.PageLogo.Image = ((System.Drawing.Image)(global::PelbeDex.Properties.Resources.b152_comport));
  this.PageLogo.Location = new System.Drawing.Point(12, 12);
  this.PageLogo.Name = "PageLogo";
  this.PageLogo.Size = new System.Drawing.Size(76, 76);
  this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
  this.PageLogo.TabIndex = 60;
  this.PageLogo.TabStop = false;
  // 
  // PageLabel1
  // 
  this.PageLabel1.AutoSize = true;
  this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.PageLabel1.ForeColor = System.Drawing.Color.White;
  this.PageLabel1.Location = new System.Drawing.Point(112, 12);
  this.PageLabel1.Name = "PageLabel1";
  this.PageLabel1.Size = new System.Drawing.Size(131, 24);
  this.PageLabel1.TabIndex = 61;
  this.PageLabel1.Text = "Port Settings";
  // 
  // BaudLabel
  // 
  this.BaudLabel.AutoSize = true;
  this.BaudLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.BaudLabel.ForeColor = System.Drawing.Color.White;
  this.BaudLabel.Location = new System.Drawing.Point(109, 143);
  this.BaudLabel.Name = "BaudLabel";
  this.BaudLabel.Size = new System.Drawing.Size(164, 37);
  this.BaudLabel.TabIndex = 63;
  this.BaudLabel.Text = "Baud rate";
  // 
  // ParityLabel
  // 
  this.ParityLabel.AutoSize = true;
  this.ParityLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.ParityLabel.ForeColor = System.Drawing.Color.White;
  this.ParityLabel.Location = new System.Drawing.Point(109, 207);
  this.ParityLabel.Name = "ParityLabel";
  this.ParityLabel.Size = new System.Drawing.Size(106, 37);
  this.ParityLabel.TabIndex = 64;
  this.ParityLabel.Text = "Parity";
  // 
  // StopBitsLabel
  // 
  this.StopBitsLabel.AutoSize = true;
  this.StopBitsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.StopBitsLabel.ForeColor = System.Drawing.Color.White;
  this.StopBitsLabel.Location = new System.Drawing.Point(109, 271);
  this.StopBitsLabel.Name = "StopBitsLabel";
  this.StopBitsLabel.Size = new System.Drawing.Size(154, 37);
  this.StopBitsLabel.TabIndex = 65;
  this.StopBitsLabel.Text = "Stop bits";
  // 
  // BaudRateCombo
  // 
  this.BaudRateCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.BaudRateCombo.FormattingEnabled = true;
  this.BaudRateCombo.Location = new System.Drawing.Point(345, 140);
  this.BaudRateCombo.Name = "BaudRateCombo";
  this.BaudRateCombo.Size = new System.Drawing.Size(240, 45);
  this.BaudRateCombo.TabIndex = 0;
  // 
  // ParityCombo
  // 
  this.ParityCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.ParityCombo.FormattingEnabled = true;
  this.ParityCombo.Location = new System.Drawing.Point(345, 204);
  this.ParityCombo.Name = "ParityCombo";
  this.ParityCombo.Size = new System.Drawing.Size(240, 45);
  this.ParityCombo.TabIndex = 1;
  // 
  // StopBitsCombo
  // 
  this.StopBitsCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.StopBitsCombo.FormattingEnabled = true;
  this.StopBitsCombo.Location = new System.Drawing.Point(345, 268);
  this.StopBitsCombo.Name = "StopBitsCombo";
  this.StopBitsCombo.Size = new System.Drawing.Size(240, 45);
  this.StopBitsCombo.TabIndex = 2;
  // 
  // AutoBaudCombo
  // 
  this.AutoBaudCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.AutoBaudCombo.FormattingEnabled = true;
  this.AutoBaudCombo.Location = new System.Drawing.Point(345, 331);
  this.AutoBaudCombo.Name = "AutoBaudCombo";
  this.AutoBaudCombo.Size = new System.Drawing.Size(240, 45);
  this.AutoBaudCombo.TabIndex = 3;
  // 
  // AutoBaudLabel
  // 
  this.AutoBaudLabel.AutoSize = true;
  this.AutoBaudLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.AutoBaudLabel.ForeColor = System.Drawing.Color.White;
  this.AutoBaudLabel.Location = new System.Drawing.Point(109, 334);
  this.AutoBaudLabel.Name = "AutoBaudLabel";
  this.AutoBaudLabel.Size = new System.Drawing.Size(173, 37);
  this.AutoBaudLabel.TabIndex = 70;
  this.AutoBaudLabel.Text = "Auto baud";
  // 
  // Dialog_UARTparams
  // 
  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
  this.BackColor = System.Drawing.Color.Black;
  this.ClientSize = new System.Drawing.Size(643, 493);
  this.Controls.Add(this.AutoBaudLabel);
  this.Controls.Add(this.AutoBaudCombo);
  this.Controls.Add(this.StopBitsCombo);
  this.Controls.Add(this.ParityCombo);
  this.Controls.Add(this.BaudRateCombo);
  this.Controls.Add(this.StopBitsLabel);
  this.Controls.Add(this.ParityLabel);
  this.Controls.Add(this.BaudLabel);
  this.Controls.Add(this.PageLabel1);
  this.Controls.Add(this.PageLogo);
  this.Controls.Add(this.ApplyButton);
  this.Controls.Add(this.ExitButton);
  this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
  this.KeyPreview = true;
  this.Name = "Dialog_UARTparams";
  this.Text = "Port Settings";
  this.Shown += new System.EventHandler(this.Dialog_UARTparams_Shown);
  this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
  ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
  this.ResumeLayout(false);
  this.PerformLayout();

}

	private BitmapButton ApplyButton;
	private BitmapButton ExitButton;
	private System.Windows.Forms.PictureBox PageLogo;
	private System.Windows.Forms.Label PageLabel1;
	private System.Windows.Forms.Label BaudLabel;
	private System.Windows.Forms.Label ParityLabel;
	private System.Windows.Forms.Label StopBitsLabel;
	private System.Windows.Forms.ComboBox BaudRateCombo;
	private System.Windows.Forms.ComboBox ParityCombo;
	private System.Windows.Forms.ComboBox StopBitsCombo;
	private System.Windows.Forms.ComboBox AutoBaudCombo;
	private System.Windows.Forms.Label AutoBaudLabel;
	private System.ComponentModel.IContainer components;

} // end Dialog_UARTparams class
} // end PelbeDex namespace
