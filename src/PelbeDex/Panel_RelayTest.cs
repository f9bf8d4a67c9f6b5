/*
 * A WinForms page that steps a Modbus device through relay output modes so an operator can check
 * that the physical LEDs match four on-screen boxes. The constructor writes mode 32 and starts
 * timer1. Each Apply click writes the mode chosen by relaymode, disables Apply and restarts the
 * timer. The timer polls WriteError and WritePending; once a write settles without error, it
 * advances relaymode and repaints the boxes from the device's OutputMode. After the final write of
 * mode 16 it leaves through the page-change delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;
using RalsaRo;

namespace PelbeDex
{
	public class Panel_RelayTest : MiddleClass
	{
    #region Variable decl
    protected GenericModbusDevice _device;
    protected ChangePageDelegate _changepage;
    /// <summary>
    /// Index of the mode Apply writes next: 0–3 select 32–35 and 4 selects 16. It starts at 0 and
    /// only timer1_Tick advances it, so the constructor's write of 32 moves it to 1 and the first
    /// Apply writes 33.
    /// </summary>
    private int relaymode;
    #endregion
    public override bool IsType(string id)
    {
      if (string.Compare(id, "Panel_RelayTest") == 0)
        return true;
      return false;
    }

    public Panel_RelayTest(GenericModbusDevice device, ChangePageDelegate ChangePage)
    {
      InitializeComponent();
      SkipButton.Hide();
      this._device = device;
      this._changepage = ChangePage;
      try
      {
        // If this write throws, only the message box runs, so the timer stays off and Apply stays
        // enabled.
        this._device.Command("WriteMode", (ushort)32);
        ApplyButton.Enabled = false;
        timer1.Enabled = true;
        UpdateLEDs();
      }
      catch
      {
        MessageBox.Show("Relay modes aren't supported", "Relay Test", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }

    }
    void UpdateLEDs()
    {
      // Unboxing to uint throws unless OutputMode holds a uint. The patterns are: 32 lights 1 and
      // 3 green, 33 lights 2 red and 3 green, 34 lights 1 green and 4 red, 35 lights 2 and 4 red,
      // and any other value blanks all four.
      if ((uint)_device.Get("OutputMode") == 32)
      {
          LED1.BackColor = Color.Lime;
          LED2.BackColor = Color.Black;

          LED3.BackColor = Color.Lime;
          LED4.BackColor = Color.Black;

      }
      else if ((uint)_device.Get("OutputMode") == 33)
      {
          LED1.BackColor = Color.Black;
          LED2.BackColor = Color.Red;

          LED3.BackColor = Color.Lime;
          LED4.BackColor = Color.Black;

      }
      else if ((uint)_device.Get("OutputMode") == 34)
      {
          LED1.BackColor = Color.Lime;
          LED2.BackColor = Color.Black;

          LED3.BackColor = Color.Black;
          LED4.BackColor = Color.Red;
      }
      else if ((uint)_device.Get("OutputMode") == 35)
      {
          LED1.BackColor = Color.Black;
          LED2.BackColor = Color.Red;

          LED3.BackColor = Color.Black;
          LED4.BackColor = Color.Red;
      }
      else
      {
          LED1.BackColor = Color.Black;
          LED2.BackColor = Color.Black;

          LED3.BackColor = Color.Black;
          LED4.BackColor = Color.Black;
      }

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
       Invoke(_changepage, PageListItem.P_SkipToNext);
    }
		public override void UpdateData()
		{
      this.DateTimeLabel.Text = DateTime.Now.ToString();
		}

    private void ExitButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Exit tries to write mode 16 before leaving. Only ArgumentException is swallowed, and
            // any other failure skips the navigation.
            _device.Command("WriteMode", (ushort)16);
        }
        catch (ArgumentException) { }
      this.Invoke(_changepage, PageListItem.P_Previous);
    }

    private void ApplyButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (relaymode == 0)
            _device.Command("WriteMode", (ushort)32);
        else if (relaymode == 1)
            _device.Command("WriteMode", (ushort)33);
        else if (relaymode == 2)
            _device.Command("WriteMode", (ushort)34);
        else if (relaymode == 3)
            _device.Command("WriteMode", (ushort)35);
        else if (relaymode == 4)
            _device.Command("WriteMode", (ushort)16);
        else
        {
            // Values past 4 write nothing and leave the page directly.
            this.Invoke(_changepage, PageListItem.P_FinishPrevious);
            return;
        }
        timer1.Enabled = true;
        ApplyButton.Enabled = false;
      }
      catch
      {
          MessageBox.Show("Relay modes aren't supported", "Relay Test", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      // The error check comes first, so a failed write stops polling and re-enables Apply without
      // advancing relaymode, letting Apply retry the same mode.
      if ((bool)_device.Command("WriteError"))
      {
        timer1.Enabled = false;
        MessageBox.Show("Error writing relay mode","Relay Test",MessageBoxButtons.OK,MessageBoxIcon.Stop);
          ApplyButton.Enabled = true;

      }
      else if (!((bool)_device.Command("WritePending")))
      {
        timer1.Enabled = false;
        ApplyButton.Enabled = true;
        if (relaymode == 4)
            this.Invoke(_changepage, PageListItem.P_FinishPrevious);
        else
        {
            // The LEDs are repainted from what the device reports, not from relaymode.
            relaymode++;
            UpdateLEDs();
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The LED boxes start as green, red, green, red until UpdateLEDs runs.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.ExitButton = new PelbeDex.BitmapButton();
        this.ApplyButton = new PelbeDex.BitmapButton();
        this.DateTimeLabel = new System.Windows.Forms.Label();
        this.PageLabel1 = new System.Windows.Forms.Label();
        this.PageLogo1 = new System.Windows.Forms.PictureBox();
        this.InformationLabel1 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.SkipButton = new PelbeDex.BitmapButton();
        this.LED1 = new System.Windows.Forms.PictureBox();
        this.LED2 = new System.Windows.Forms.PictureBox();
        this.LED3 = new System.Windows.Forms.PictureBox();
        this.LED4 = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED4)).BeginInit();
        this.SuspendLayout();
        // 
        // ExitButton
        // 
        this.ExitButton.Image_ButtonDisabled = null;
        this.ExitButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_exit_p;
        this.ExitButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_exit;
        this.ExitButton.Location = new System.Drawing.Point(462, 400);
        this.ExitButton.Name = "ExitButton";
        this.ExitButton.Size = new System.Drawing.Size(76, 76);
        this.ExitButton.TabIndex = 57;
        this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
        // 
        // ApplyButton
        // 
        this.ApplyButton.Image_ButtonDisabled = PelbeDex.Properties.Resources.b152_apply_d;
        this.ApplyButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_apply_p;
        this.ApplyButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_apply;
        this.ApplyButton.Location = new System.Drawing.Point(552, 400);
        this.ApplyButton.Name = "ApplyButton";
        this.ApplyButton.Size = new System.Drawing.Size(76, 76);
        this.ApplyButton.TabIndex = 56;
        this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
        // 
        // DateTimeLabel
        // 
        this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
        this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
        this.DateTimeLabel.Name = "DateTimeLabel";
        this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
        this.DateTimeLabel.TabIndex = 45;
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
        this.PageLabel1.Size = new System.Drawing.Size(109, 24);
        this.PageLabel1.TabIndex = 44;
        this.PageLabel1.Text = "Relay Test";
        // 
        // PageLogo1
        // 
        this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b152_processing;
        this.PageLogo1.Location = new System.Drawing.Point(10, 10);
        this.PageLogo1.Name = "PageLogo1";
        this.PageLogo1.Size = new System.Drawing.Size(76, 76);
        this.PageLogo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.PageLogo1.TabIndex = 43;
        this.PageLogo1.TabStop = false;
        // 
        // InformationLabel1
        // 
        this.InformationLabel1.AutoSize = true;
        this.InformationLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.InformationLabel1.ForeColor = System.Drawing.Color.White;
        this.InformationLabel1.Location = new System.Drawing.Point(131, 141);
        this.InformationLabel1.Name = "InformationLabel1";
        this.InformationLabel1.Size = new System.Drawing.Size(361, 24);
        this.InformationLabel1.TabIndex = 58;
        this.InformationLabel1.Text = "Check that LEDs match pattern below";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.White;
        this.label1.Location = new System.Drawing.Point(160, 165);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(292, 24);
        this.label1.TabIndex = 59;
        this.label1.Text = "and click Apply to step forward";
        // 
        // timer1
        // 
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // SkipButton
        // 
        this.SkipButton.Image_ButtonDisabled = null;
        this.SkipButton.Image_ButtonDown = PelbeDex.Properties.Resources.b152_skip_p;
        this.SkipButton.Image_ButtonUp = PelbeDex.Properties.Resources.b152_skip;
        this.SkipButton.Location = new System.Drawing.Point(372, 400);
        this.SkipButton.Name = "SkipButton";
        this.SkipButton.Size = new System.Drawing.Size(76, 76);
        this.SkipButton.TabIndex = 60;
        this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
        // 
        // LED1
        // 
        this.LED1.BackColor = System.Drawing.Color.Lime;
        this.LED1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.LED1.Location = new System.Drawing.Point(194, 214);
        this.LED1.Name = "LED1";
        this.LED1.Size = new System.Drawing.Size(50, 50);
        this.LED1.TabIndex = 61;
        this.LED1.TabStop = false;
        // 
        // LED2
        // 
        this.LED2.BackColor = System.Drawing.Color.Red;
        this.LED2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.LED2.Location = new System.Drawing.Point(250, 214);
        this.LED2.Name = "LED2";
        this.LED2.Size = new System.Drawing.Size(50, 50);
        this.LED2.TabIndex = 62;
        this.LED2.TabStop = false;
        // 
        // LED3
        // 
        this.LED3.BackColor = System.Drawing.Color.Lime;
        this.LED3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.LED3.Location = new System.Drawing.Point(306, 214);
        this.LED3.Name = "LED3";
        this.LED3.Size = new System.Drawing.Size(50, 50);
        this.LED3.TabIndex = 63;
        this.LED3.TabStop = false;
        // 
        // LED4
        // 
        this.LED4.BackColor = System.Drawing.Color.Red;
        this.LED4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.LED4.Location = new System.Drawing.Point(362, 214);
        this.LED4.Name = "LED4";
        this.LED4.Size = new System.Drawing.Size(50, 50);
        this.LED4.TabIndex = 64;
        this.LED4.TabStop = false;
        // 
        // Panel_RelayTest
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.LED4);
        this.Controls.Add(this.LED3);
        this.Controls.Add(this.LED2);
        this.Controls.Add(this.LED1);
        this.Controls.Add(this.SkipButton);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.InformationLabel1);
        this.Controls.Add(this.ExitButton);
        this.Controls.Add(this.ApplyButton);
        this.Controls.Add(this.DateTimeLabel);
        this.Controls.Add(this.PageLabel1);
        this.Controls.Add(this.PageLogo1);
        this.Name = "Panel_RelayTest";
        this.Size = new System.Drawing.Size(640, 480);
        ((System.ComponentModel.ISupportInitialize)(this.PageLogo1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LED4)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private IContainer components;
    private BitmapButton ExitButton;
    private BitmapButton ApplyButton;
    private Label DateTimeLabel;
    private Label PageLabel1;
    private PictureBox PageLogo1;
    private Label InformationLabel1;
    private Label label1;
    private System.Windows.Forms.Timer timer1;
    private BitmapButton SkipButton;
    private PictureBox LED1;
    private PictureBox LED2;
    private PictureBox LED3;
    private PictureBox LED4;
  }
}
