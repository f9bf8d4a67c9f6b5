/*
 * A touch-screen page that lets the user pick one of five output modes for a Modbus device and
 * write the choice back. The constructor reads the device's current code into output_type, and
 * Radio shows it by checking one of five bitmap toggle buttons. Clicking a toggle changes
 * output_type. Apply sends "WriteOutputType" and starts timer1, which polls the device's write
 * status until it reports an error or finishes, then leaves the page. Exit goes back without
 * writing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    public class Panel_OutputType : MiddleClass
    {
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        /// <summary>
        /// Selected output code: 0 is 4–20mA, 1 is 0–20mA, 2 is 0–1V, 3 is mV/°C, and any other
        /// value shows as No output (that button sets 4).
        /// </summary>
        protected UInt16 output_type;

        private IContainer components;
        private PictureBox PageLogo1;
        private Label DateTimeLabel;
        private Timer timer1;
        private Label PageLabel1;
        private Label PageLabel2;
        private BitmapButton ExitButton;
        private BitmapButton ApplyButton;
        private BitmapBoolButton OT4_20mARadioButton;
        private BitmapBoolButton OT0_20mARadioButton;
        private BitmapBoolButton NoOutputRadioButton;
        private BitmapBoolButton OT0_1VRadioButton;
        private BitmapBoolButton mVdegCRadioButton;
        private Label OT4_20mALabel;
        private Label OT0_20mALabel;
        private Label NoOutputLabel;
        private Label OT0_1VLabel;
        private Label mVdegCLabel;

        public override bool IsType(string id)
        {
            // Matches only the exact, case-sensitive id; String.Compare returns 0 on equality.
            if (String.Compare(id, "Panel_OutputType") == 0)
                return true;
            return false;
        }

        public Panel_OutputType(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();

            _device = device;
            _changepage = ChangePage;
            try
            {
                // Unboxing needs an exact UInt16, so a value boxed as any other type throws and
                // falls back to 0. A failed read therefore shows 4–20mA.
                output_type = (UInt16)_device.Get("OutputType");
            }
            catch
            {
                output_type = (UInt16)0;
            }
            // Runs after output_type is set, so the buttons follow the device value rather than
            // the designer default, where 4–20mA is checked.
            Radio();
        }

        public override void UpdateData()
        {
            // Only the clock is refreshed; the selection is not re-read from the device here.
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Runs the page-change delegate on this control's UI thread; nothing is written to the
            // device.
            Invoke(_changepage, PageListItem.P_Previous);
        }

        /// <summary>
        /// Sets every button, so exactly one ends up checked. A code outside 0–3, such as 7, lands
        /// in the last branch and checks No output.
        /// </summary>
        private void Radio()
        {
            if (output_type == 0)
            {
                OT4_20mARadioButton.Checked = true;
                OT0_20mARadioButton.Checked = false;
                OT0_1VRadioButton.Checked = false;
                mVdegCRadioButton.Checked = false;
                NoOutputRadioButton.Checked = false;

            }
            else if (output_type == 1)
            {
                OT4_20mARadioButton.Checked = false;
                OT0_20mARadioButton.Checked = true;
                OT0_1VRadioButton.Checked = false;
                mVdegCRadioButton.Checked = false;
                NoOutputRadioButton.Checked = false;
            }
            else if (output_type == 2)
            {
                OT4_20mARadioButton.Checked = false;
                OT0_20mARadioButton.Checked = false;
                OT0_1VRadioButton.Checked = true;
                mVdegCRadioButton.Checked = false;
                NoOutputRadioButton.Checked = false;
            }
            else if (output_type == 3)
            {
                OT4_20mARadioButton.Checked = false;
                OT0_20mARadioButton.Checked = false;
                OT0_1VRadioButton.Checked = false;
                mVdegCRadioButton.Checked = true;
                NoOutputRadioButton.Checked = false;
            }
            else
            {
                OT4_20mARadioButton.Checked = false;
                OT0_20mARadioButton.Checked = false;
                OT0_1VRadioButton.Checked = false;
                mVdegCRadioButton.Checked = false;
                NoOutputRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Each branch needs a button other than the current selection, so clicking the selected
        /// button leaves output_type unchanged.
        /// </summary>
        private void Radio_Click(object sender, EventArgs e)
        {
            if ((output_type != 0) && (sender == OT4_20mARadioButton))
            {
                output_type = 0;
                Radio();
            }
            else if ((output_type != 1) && (sender == OT0_20mARadioButton))
            {
                output_type = 1;
                Radio();
            }
            else if ((output_type != 2) && (sender == OT0_1VRadioButton))
            {
                output_type = 2;
                Radio();
            }
            else if ((output_type != 3) && (sender == mVdegCRadioButton))
            {
                output_type = 3;
                Radio();
            }
            else if ((output_type != 4) && (sender == NoOutputRadioButton))
            {
                output_type = 4;
                Radio();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // An error takes priority. While the write is pending, each tick does nothing. Any
            // other state means the write finished.
            if ((bool)_device.Command("WriteError"))
            {
                // The timer stops before the modal box so later ticks can't open repeated dialogs.
                // Re-enabling Apply lets the user retry.
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Output Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            else if ((bool)_device.Command("WritePending"))
            {
            }
            else
            {
                timer1.Enabled = false;
                Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // An unsigned value is never below 0, so only codes above 4 are refused. For example,
            // a 7 read from the device must be re-selected first.
            if ((output_type < 0) || (output_type > 4))
            {
                MessageBox.Show("Select an output type", "Output Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                _device.Command("WriteOutputType", output_type);
                timer1.Enabled = true;
                // Apply stays disabled while the write is pending, so the code can't be sent
                // twice. Only an error re-enables it.
                ApplyButton.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns timer1, so disposing it releases the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Panel_OutputType));
            this.PageLogo1 = new PictureBox();
            this.DateTimeLabel = new Label();
            this.timer1 = new Timer(this.components);
            this.PageLabel1 = new Label();
            this.PageLabel2 = new Label();
            this.ExitButton = new BitmapButton();
            this.ApplyButton = new BitmapButton();
            this.OT4_20mARadioButton = new BitmapBoolButton();
            this.OT0_20mARadioButton = new BitmapBoolButton();
            this.NoOutputRadioButton = new BitmapBoolButton();
            this.OT0_1VRadioButton = new BitmapBoolButton();
            this.mVdegCRadioButton = new BitmapBoolButton();
            this.OT4_20mALabel = new Label();
            this.OT0_20mALabel = new Label();
            this.NoOutputLabel = new Label();
            this.OT0_1VLabel = new Label();
            this.mVdegCLabel = new Label();
            ((ISupportInitialize)(this.PageLogo1)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLogo1
            // 
            this.PageLogo1.Image = global::PelbeDex.Properties.Resources.b_outputtype_152px;
            this.PageLogo1.Location = new Point(10, 10);
            this.PageLogo1.Name = "PageLogo1";
            this.PageLogo1.Size = new Size(76, 76);
            this.PageLogo1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.PageLogo1.TabIndex = 19;
            this.PageLogo1.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.DateTimeLabel.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = Color.White;
            this.DateTimeLabel.Location = new Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new Size(369, 24);
            this.DateTimeLabel.TabIndex = 21;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = Color.White;
            this.PageLabel1.Location = new Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new Size(71, 24);
            this.PageLabel1.TabIndex = 36;
            this.PageLabel1.Text = "Output";
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = Color.White;
            this.PageLabel2.Location = new Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new Size(55, 24);
            this.PageLabel2.TabIndex = 37;
            this.PageLabel2.Text = "Type";
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(76, 76);
            this.ExitButton.TabIndex = 38;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new Size(76, 76);
            this.ApplyButton.TabIndex = 39;
            this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
            // 
            // OT4_20mARadioButton
            // 
            this.OT4_20mARadioButton.Checked = true;
            this.OT4_20mARadioButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
            this.OT4_20mARadioButton.Image_ButtonFalseDisabled = null;
            this.OT4_20mARadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.OT4_20mARadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.OT4_20mARadioButton.Image_ButtonTrueDisabled = null;
            this.OT4_20mARadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.OT4_20mARadioButton.Location = new Point(240, 145);
            this.OT4_20mARadioButton.Name = "OT4_20mARadioButton";
            this.OT4_20mARadioButton.Size = new Size(34, 34);
            this.OT4_20mARadioButton.TabIndex = 40;
            this.OT4_20mARadioButton.Click += new EventHandler(this.Radio_Click);
            // 
            // OT0_20mARadioButton
            // 
            this.OT0_20mARadioButton.Checked = false;
            this.OT0_20mARadioButton.Image_ButtonFalse = ((Image)(resources.GetObject("OT0_20mARadioButton.Image_ButtonFalse")));
            this.OT0_20mARadioButton.Image_ButtonFalseDisabled = null;
            this.OT0_20mARadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.OT0_20mARadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.OT0_20mARadioButton.Image_ButtonTrueDisabled = null;
            this.OT0_20mARadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.OT0_20mARadioButton.Location = new Point(240, 211);
            this.OT0_20mARadioButton.Name = "OT0_20mARadioButton";
            this.OT0_20mARadioButton.Size = new Size(34, 34);
            this.OT0_20mARadioButton.TabIndex = 41;
            this.OT0_20mARadioButton.Click += new EventHandler(this.Radio_Click);
            // 
            // NoOutputRadioButton
            // 
            this.NoOutputRadioButton.Checked = false;
            this.NoOutputRadioButton.Image_ButtonFalse = ((Image)(resources.GetObject("NoOutputRadioButton.Image_ButtonFalse")));
            this.NoOutputRadioButton.Image_ButtonFalseDisabled = null;
            this.NoOutputRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.NoOutputRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.NoOutputRadioButton.Image_ButtonTrueDisabled = null;
            this.NoOutputRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.NoOutputRadioButton.Location = new Point(240, 281);
            this.NoOutputRadioButton.Name = "NoOutputRadioButton";
            this.NoOutputRadioButton.Size = new Size(34, 34);
            this.NoOutputRadioButton.TabIndex = 42;
            this.NoOutputRadioButton.Click += new EventHandler(this.Radio_Click);
            // 
            // OT0_1VRadioButton
            // 
            this.OT0_1VRadioButton.Checked = false;
            this.OT0_1VRadioButton.Image_ButtonFalse = ((Image)(resources.GetObject("OT0_1VRadioButton.Image_ButtonFalse")));
            this.OT0_1VRadioButton.Image_ButtonFalseDisabled = null;
            this.OT0_1VRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.OT0_1VRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.OT0_1VRadioButton.Image_ButtonTrueDisabled = null;
            this.OT0_1VRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.OT0_1VRadioButton.Location = new Point(475, 145);
            this.OT0_1VRadioButton.Name = "OT0_1VRadioButton";
            this.OT0_1VRadioButton.Size = new Size(34, 34);
            this.OT0_1VRadioButton.TabIndex = 43;
            this.OT0_1VRadioButton.Click += new EventHandler(this.Radio_Click);
            // 
            // mVdegCRadioButton
            // 
            this.mVdegCRadioButton.Checked = false;
            this.mVdegCRadioButton.Image_ButtonFalse = ((Image)(resources.GetObject("mVdegCRadioButton.Image_ButtonFalse")));
            this.mVdegCRadioButton.Image_ButtonFalseDisabled = null;
            this.mVdegCRadioButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
            this.mVdegCRadioButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
            this.mVdegCRadioButton.Image_ButtonTrueDisabled = null;
            this.mVdegCRadioButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
            this.mVdegCRadioButton.Location = new Point(475, 211);
            this.mVdegCRadioButton.Name = "mVdegCRadioButton";
            this.mVdegCRadioButton.Size = new Size(34, 34);
            this.mVdegCRadioButton.TabIndex = 44;
            this.mVdegCRadioButton.Click += new EventHandler(this.Radio_Click);
            // 
            // OT4_20mALabel
            // 
            this.OT4_20mALabel.AutoSize = true;
            this.OT4_20mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.OT4_20mALabel.ForeColor = Color.White;
            this.OT4_20mALabel.Location = new Point(54, 145);
            this.OT4_20mALabel.Margin = new Padding(3, 0, 10, 0);
            this.OT4_20mALabel.Name = "OT4_20mALabel";
            this.OT4_20mALabel.Size = new Size(173, 37);
            this.OT4_20mALabel.TabIndex = 46;
            this.OT4_20mALabel.Text = "4 ～ 20mA";
            // 
            // OT0_20mALabel
            // 
            this.OT0_20mALabel.AutoSize = true;
            this.OT0_20mALabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.OT0_20mALabel.ForeColor = Color.White;
            this.OT0_20mALabel.Location = new Point(54, 208);
            this.OT0_20mALabel.Margin = new Padding(3, 0, 10, 0);
            this.OT0_20mALabel.Name = "OT0_20mALabel";
            this.OT0_20mALabel.Size = new Size(173, 37);
            this.OT0_20mALabel.TabIndex = 47;
            this.OT0_20mALabel.Text = "0 ～ 20mA";
            // 
            // NoOutputLabel
            // 
            this.NoOutputLabel.AutoSize = true;
            this.NoOutputLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.NoOutputLabel.ForeColor = Color.White;
            this.NoOutputLabel.Location = new Point(54, 281);
            this.NoOutputLabel.Margin = new Padding(3, 0, 10, 0);
            this.NoOutputLabel.Name = "NoOutputLabel";
            this.NoOutputLabel.Size = new Size(165, 37);
            this.NoOutputLabel.TabIndex = 48;
            this.NoOutputLabel.Text = "No output";
            // 
            // OT0_1VLabel
            // 
            this.OT0_1VLabel.AutoSize = true;
            this.OT0_1VLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.OT0_1VLabel.ForeColor = Color.White;
            this.OT0_1VLabel.Location = new Point(318, 145);
            this.OT0_1VLabel.Margin = new Padding(3, 0, 10, 0);
            this.OT0_1VLabel.Name = "OT0_1VLabel";
            this.OT0_1VLabel.Size = new Size(144, 37);
            this.OT0_1VLabel.TabIndex = 49;
            this.OT0_1VLabel.Text = "0 ～ +1V";
            // 
            // mVdegCLabel
            // 
            this.mVdegCLabel.AutoSize = true;
            this.mVdegCLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.mVdegCLabel.ForeColor = Color.White;
            this.mVdegCLabel.Location = new Point(333, 208);
            this.mVdegCLabel.Margin = new Padding(3, 0, 10, 0);
            this.mVdegCLabel.Name = "mVdegCLabel";
            this.mVdegCLabel.Size = new Size(129, 37);
            this.mVdegCLabel.TabIndex = 50;
            this.mVdegCLabel.Text = "mV / °C";
            // 
            // Panel_OutputType
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this.mVdegCLabel);
            this.Controls.Add(this.OT0_1VLabel);
            this.Controls.Add(this.NoOutputLabel);
            this.Controls.Add(this.OT0_20mALabel);
            this.Controls.Add(this.OT4_20mALabel);
            this.Controls.Add(this.mVdegCRadioButton);
            this.Controls.Add(this.OT0_1VRadioButton);
            this.Controls.Add(this.NoOutputRadioButton);
            this.Controls.Add(this.OT0_20mARadioButton);
            this.Controls.Add(this.OT4_20mARadioButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLogo1);
            this.Name = "Panel_OutputType";
            this.Size = new Size(640, 480);
            ((ISupportInitialize)(this.PageLogo1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
