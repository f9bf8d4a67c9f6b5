using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace PelbeDex
{
    public class Panel_Modbus : MiddleClass
    {
        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        private Dialog_UARTparams port_settings;
        protected Boolean port_settings_changed = false;

        private IContainer components;

        private Label DateTimeLabel;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private Label ValidRangeLabel;
        private Label CyclePowerLabel1;
        private Label CyclePowerLabel2;
        private TextBox AddressText;
        private Label AddressLabel;
        private Label PageLabel1;
        private PictureBox PageLogo;
        private BorderWindow AddressWindow;
        private Timer timer1;
        private BitmapButton SkipButton;
        private BitmapButton PortButton;

        public override bool IsType(String id)
        {
            if (String.Compare(id, "Panel_Modbus") == 0)
                return true;
            return false;
        }

        public Panel_Modbus(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();
            port_settings = new Dialog_UARTparams();
            SkipButton.Hide();

            _device = device;
            _changepage = ChangePage;
            try
            {
                AddressText.Text = Convert.ToString((UInt16)_device.Get("ModbusAddr"));
            }
            catch (ArgumentException)
            {
                AddressText.Text = "????";
                return;
            }
            catch (NullReferenceException)
            {
                AddressText.Text = "----";
                return;
            }
            // withhold settings button if settings fail!
            try
            {
                int _baud = (UInt16)_device.Get("BaudRate");
                StopBits _stop = (StopBits)_device.Get("StopBits");
                Parity _parity = (Parity)_device.Get("Parity");
                int _autobaud = -1;
                try
                {
                    _autobaud = (UInt16)_device.Get("AutoBaudRate");
                }
                catch
                {
                }

                port_settings.Setup(_baud, _parity, _stop, _autobaud);
            }
            catch
            {
                PortButton.Hide();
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
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Invoke(_changepage, PageListItem.P_Previous);
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            byte new_addr;
            try
            {
                new_addr = Convert.ToByte(AddressText.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show(
                        "'" + AddressText.Text +
                        "' is not a valid input",
                        "Modbus Address", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }
            catch (OverflowException)
            {
                MessageBox.Show(
                        "Enter values between 1 and 237",
                        "Modbus Address", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }
            if ((new_addr < 1) || (new_addr > 237))
            {
                MessageBox.Show(
                        "Enter values between 1 and 237",
                        "Modbus Address", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }

            _device.Command("WriteModbusAddress", new_addr);
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((Boolean)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show(
                        "Error writing parameters",
                        "Modbus Address", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
                return;
            }
            if ((Boolean)_device.Command("WritePending"))
            {
                return;
            }
            // transaction complete!

            timer1.Enabled = false;
            if (!port_settings_changed)
            {
                Invoke(_changepage, PageListItem.P_FinishPrevious);
                return;
            }
            ApplyButton.Enabled = true;
        }

        private void PortButton_Click(object sender, EventArgs e)
        {
            // update port settings in case of mid device change
            try
            {
                int _baud = (UInt16)_device.Get("BaudRate");
                StopBits _stop = (StopBits)_device.Get("StopBits");
                Parity _parity = (Parity)_device.Get("Parity");
                int _autobaud = -1;
                try
                {
                    _autobaud = (UInt16)_device.Get("AutoBaudRate");
                }
                catch
                {
                }

                port_settings.Setup(_baud, _parity, _stop, _autobaud);
            }
            catch
            {
                PortButton.Hide();
            }

            if (port_settings.ShowDialog(this) == DialogResult.OK)
            {
                _device.Command("WritePortSettings", port_settings.Baud, port_settings.StopBits, port_settings.Parity, port_settings.AutoBaud);
                port_settings_changed = true;
                timer1.Enabled = true;
                ApplyButton.Enabled = false;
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ValidRangeLabel = new System.Windows.Forms.Label();
            this.CyclePowerLabel1 = new System.Windows.Forms.Label();
            this.CyclePowerLabel2 = new System.Windows.Forms.Label();
            this.AddressText = new System.Windows.Forms.TextBox();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.AddressWindow = new PelbeDex.BorderWindow();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SkipButton = new PelbeDex.BitmapButton();
            this.PortButton = new PelbeDex.BitmapButton();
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
            this.DateTimeLabel.TabIndex = 16;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 2;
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
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ValidRangeLabel
            // 
            this.ValidRangeLabel.AutoSize = true;
            this.ValidRangeLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValidRangeLabel.ForeColor = System.Drawing.Color.White;
            this.ValidRangeLabel.Location = new System.Drawing.Point(6, 386);
            this.ValidRangeLabel.Name = "ValidRangeLabel";
            this.ValidRangeLabel.Size = new System.Drawing.Size(189, 22);
            this.ValidRangeLabel.TabIndex = 46;
            this.ValidRangeLabel.Text = "Valid range: 1 to 237.";
            // 
            // CyclePowerLabel1
            // 
            this.CyclePowerLabel1.AutoSize = true;
            this.CyclePowerLabel1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CyclePowerLabel1.ForeColor = System.Drawing.Color.White;
            this.CyclePowerLabel1.Location = new System.Drawing.Point(6, 416);
            this.CyclePowerLabel1.Name = "CyclePowerLabel1";
            this.CyclePowerLabel1.Size = new System.Drawing.Size(254, 22);
            this.CyclePowerLabel1.TabIndex = 45;
            this.CyclePowerLabel1.Text = "Press Apply and cycle power";
            // 
            // CyclePowerLabel2
            // 
            this.CyclePowerLabel2.AutoSize = true;
            this.CyclePowerLabel2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CyclePowerLabel2.ForeColor = System.Drawing.Color.White;
            this.CyclePowerLabel2.Location = new System.Drawing.Point(6, 446);
            this.CyclePowerLabel2.Name = "CyclePowerLabel2";
            this.CyclePowerLabel2.Size = new System.Drawing.Size(191, 22);
            this.CyclePowerLabel2.TabIndex = 44;
            this.CyclePowerLabel2.Text = "to apply new settings.";
            // 
            // AddressText
            // 
            this.AddressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddressText.Location = new System.Drawing.Point(420, 200);
            this.AddressText.Name = "AddressText";
            this.AddressText.Size = new System.Drawing.Size(150, 37);
            this.AddressText.TabIndex = 0;
            this.AddressText.Text = "1";
            this.AddressText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AddressLabel
            // 
            this.AddressLabel.AutoSize = true;
            this.AddressLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddressLabel.ForeColor = System.Drawing.Color.White;
            this.AddressLabel.Location = new System.Drawing.Point(107, 200);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(284, 37);
            this.AddressLabel.TabIndex = 42;
            this.AddressLabel.Text = "Modbus Address:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(165, 24);
            this.PageLabel1.TabIndex = 41;
            this.PageLabel1.Text = "Modbus Settings";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b_address_152px;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 40;
            this.PageLogo.TabStop = false;
            // 
            // AddressWindow
            // 
            this.AddressWindow.BackColor = System.Drawing.Color.Transparent;
            this.AddressWindow.BottomLeft = false;
            this.AddressWindow.BottomRight = true;
            this.AddressWindow.ForeColor = System.Drawing.Color.White;
            this.AddressWindow.Location = new System.Drawing.Point(420, 190);
            this.AddressWindow.Name = "AddressWindow";
            this.AddressWindow.Radius = ((uint)(10u));
            this.AddressWindow.Size = new System.Drawing.Size(156, 50);
            this.AddressWindow.TabIndex = 49;
            this.AddressWindow.TopLeft = true;
            this.AddressWindow.TopRight = false;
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
            this.SkipButton.Location = new System.Drawing.Point(282, 401);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new System.Drawing.Size(76, 76);
            this.SkipButton.TabIndex = 50;
            this.SkipButton.Click += new System.EventHandler(this.SkipButton_Click);
            // 
            // PortButton
            // 
            this.PortButton.Image_ButtonDisabled = null;
            this.PortButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_comport_p;
            this.PortButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_comport;
            this.PortButton.Location = new System.Drawing.Point(372, 401);
            this.PortButton.Name = "PortButton";
            this.PortButton.Size = new System.Drawing.Size(76, 76);
            this.PortButton.TabIndex = 53;
            this.PortButton.Click += new System.EventHandler(this.PortButton_Click);
            // 
            // Panel_Modbus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.PortButton);
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ValidRangeLabel);
            this.Controls.Add(this.CyclePowerLabel1);
            this.Controls.Add(this.CyclePowerLabel2);
            this.Controls.Add(this.AddressText);
            this.Controls.Add(this.AddressLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.AddressWindow);
            this.Controls.Add(this.DateTimeLabel);
            this.Name = "Panel_Modbus";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
