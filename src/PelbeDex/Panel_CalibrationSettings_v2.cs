/*
 * Builds a black 640 by 480 calibration menu page whose numbered buttons depend on what the
 * connected device answers to. The constructor probes the device for six optional values or
 * commands and counts the successes. It then shows two fixed buttons plus up to four optional
 * ones, in rows of at most three centred on the page. The page behind each visible button is
 * recorded in _buttonpages in the same order. Button_Click later maps the clicked button into that
 * list and asks the host, through the change-page delegate, to switch pages; Exit and Calibrate go
 * to fixed pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public class Panel_CalibrationSettings_v2 : MiddleClass
    {
        /// <summary>
        /// Device probed once in the constructor to decide which optional buttons appear.
        /// </summary>
        protected RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// Host callback that switches pages; every handler calls it through Invoke with a single
        /// PageListItem argument.
        /// </summary>
        protected ChangePageDelegate _changepage;

        /// <summary>
        /// Page opened by each visible numbered button, in button order; Button_Click indexes it by
        /// the button's position 0 to 5, so it must hold one entry per visible button.
        /// </summary>
        protected List<PageListItem> _buttonpages;

        /// <summary>
        /// True only for an id exactly equal to "Panel_CalibrationSettings", compared
        /// case-sensitively; the class name's _v2 suffix is not part of the id.
        /// </summary>
        public override bool IsType(string id)
        {
            if (String.Compare(id, "Panel_CalibrationSettings") == 0)
            {
                return true;
            }
            return false;
        }

        public Panel_CalibrationSettings_v2(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();
            _device = device;
            _changepage = ChangePage;

            //do things to set up buttons
            Int32 do_dcc = 0;
            Int32 do_range = 0;
            Int32 do_threshold = 0;
            Int32 do_head = 0;
            Int32 do_resistance = 0;
            Int32 do_PCBSerNo = 0;
            // Each probe counts a normal return as the feature being present and any exception as
            // absent; returned values are discarded. The order of the buttons is set by the
            // else-if chain below, not by the order of these probes.
            try
            {
                _device.Get("DACA_Lo");
                do_dcc = 1;
            }
            catch
            {
            }
            try
            {
                _device.Get("Threshold");
                do_threshold = 1;
            }
            catch
            {
            }
            try
            {
                _device.Command("GetDetectorTypes");
                do_head = 1;
            }
            catch
            {
            }
            try
            {
                _device.Get("RangeLow");
                do_range = 1;
            }
            catch
            {
            }
            try
            {
                _device.Get("GainR");
                do_resistance = 1;
            }
            catch
            {
            }
            try
            {
                _device.Get("PCB_SerialNo");
                do_PCBSerNo = 1;
            }
            catch
            {
            }

            // Two fixed buttons plus one per detected feature, capped at six. With five or six
            // features found, only the first four in the chain order (DAC, range, threshold, head,
            // resistance, PCB serial) get a button. Example: DACA_Lo and GetDetectorTypes succeed,
            // so the sum is 2, giving 4 buttons: serial, calibration, DAC, HID.
            Int32 number_buttons = 2;
            if ((do_dcc + do_range + do_threshold + do_head + do_resistance + do_PCBSerNo) >= 4)
            {
                number_buttons = 6;
            }
            else if ((do_dcc + do_range + do_threshold + do_head + do_resistance + do_PCBSerNo) == 3)
            {
                number_buttons = 5;
            }
            else if ((do_dcc + do_range + do_threshold + do_head + do_resistance + do_PCBSerNo) == 2)
            {
                number_buttons = 4;
            }
            else if ((do_dcc + do_range + do_threshold + do_head + do_resistance + do_PCBSerNo) == 1)
            {
                number_buttons = 3;
            }

            // Gets exactly one entry per visible button, in index order, because each visible
            // index from 2 up finds a flag still set (there are at least number_buttons minus 2 of
            // them) and clears it.
            _buttonpages = new List<PageListItem>();
            BitmapButton[] buttons = { Button1, Button2, Button3, Button4, Button5, Button6 };
            Label[] labels1 = { Button1Label1, Button2Label1, Button3Label1, Button4Label1, Button5Label1, Button6Label1 };
            Label[] labels2 = { Button1Label2, Button2Label2, Button3Label2, Button4Label2, Button5Label2, Button6Label2 };

            // cur_x is the horizontal centre of the current slot and cur_y its top. Buttons are 76
            // wide and labels 176, hence the offsets 38 and 88. Fewer than four buttons fit in one
            // row, moved down to y 185. With two buttons the row starts at x 234, so the pair's
            // centres, 234 and 406, straddle 320, half the page width.
            Int32 cur_x = 148;
            Int32 cur_y = 100;
            if (number_buttons < 4)
            {
                cur_y = 185;
            }
            if (number_buttons < 3)
            {
                cur_x = 234;
            }

            // All six slots are positioned, hidden ones included, so the cursor advances the same
            // way whatever is shown.
            for (Int32 index = 0; index < 6; index++)
            {
                buttons[index].Location = new System.Drawing.Point(cur_x - 38, cur_y);
                labels1[index].Location = new System.Drawing.Point(cur_x - 88, cur_y + 80);
                labels2[index].Location = new System.Drawing.Point(cur_x - 88, cur_y + 80 + 26);
                if (index >= number_buttons)
                {
                    buttons[index].Visible = false;
                    labels1[index].Visible = false;
                    labels2[index].Visible = false;
                }
                else if (index == 0)
                {
                    _buttonpages.Add(PageListItem.P_SerialNo_FOV);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
                    labels1[index].Text = "Serial Number";
                    labels2[index].Text = "and FOV";
                }
                else if (index == 1)
                {
                    _buttonpages.Add(PageListItem.P_Calibration);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
                    // A doubled ampersand shows as a single & because labels treat a lone & as a
                    // mnemonic prefix.
                    labels1[index].Text = "Gain && Offset";
                    labels2[index].Text = "Calibration";
                }
                else if (do_dcc == 1)
                {
                    _buttonpages.Add(PageListItem.P_DCC);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
                    labels1[index].Text = "DAC Output";
                    labels2[index].Text = "Calibration";
                    do_dcc = 0;
                }
                else if (do_range == 1)
                {
                    _buttonpages.Add(PageListItem.P_SpecialRange);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
                    labels1[index].Text = "Special Range";
                    labels2[index].Text = "";
                    do_range = 0;
                }
                else if (do_threshold == 1)
                {
                    _buttonpages.Add(PageListItem.P_FilterThreshold);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
                    labels1[index].Text = "Filter Threshold";
                    labels2[index].Text = "";
                    do_threshold = 0;
                }
                else if (do_head == 1)
                {
                    _buttonpages.Add(PageListItem.P_Head);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
                    labels1[index].Text = "HID Settings";
                    labels2[index].Text = "";
                    do_head = 0;
                }
                else if (do_resistance == 1)
                {
                    _buttonpages.Add(PageListItem.P_ResistanceCalibration);

                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
                    labels1[index].Text = "Resistance";
                    labels2[index].Text = "Calibration";
                    do_resistance = 0;
                }
                else if (do_PCBSerNo == 1)
                {
                    _buttonpages.Add(PageListItem.P_PCBSerialNo);
                    buttons[index].Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
                    buttons[index].Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
                    labels1[index].Text = "Traceability";
                    labels2[index].Text = "";
                    do_PCBSerNo = 0;
                }

                // Wraps after the third column (centre 492). The next row's start centres what
                // remains: with 5 buttons two are left, starting at 234; with 4 one is left, at
                // 320; with 6 the row restarts at 148. Trace for 6: centres 148, 320 and 492 at y
                // 100, then the same three at y 270. This gives button x values of 110, 282 and
                // 454, matching the designer layout.
                if (cur_x > 454)
                {
                    cur_y = cur_y + 170;
                    if (number_buttons == 5)
                    {
                        cur_x = 234;
                    }
                    else if (number_buttons == 4)
                    {
                        cur_x = 320;
                    }
                    else
                    {
                        cur_x = 148;
                    }
                }
                else
                {
                    cur_x = cur_x + 172;
                }
            }
        }

        /// <summary>
        /// Only refreshes the clock label with the local time in the current culture's default
        /// format; nothing is read from the device here.
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// Shared click handler for Button1 to Button6. The button's position indexes _buttonpages,
        /// which lines up because hidden buttons have no entry and, being invisible, get no user
        /// clicks. Any other sender is ignored.
        /// </summary>
        public void Button_Click(object sender, EventArgs e)
        {
            Int32 what;
            if (sender == this.Button1)
            {
                what = 0;
            }
            else if (sender == this.Button2)
            {
                what = 1;
            }
            else if (sender == this.Button3)
            {
                what = 2;
            }
            else if (sender == this.Button4)
            {
                what = 3;
            }
            else if (sender == this.Button5)
            {
                what = 4;
            }
            else if (sender == this.Button6)
            {
                what = 5;
            }
            else
            {
                return;
            }

            // Invoke runs the delegate on the thread that owns this control and waits for it to
            // return.
            this.Invoke(_changepage, new Object[] { _buttonpages[what] });
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Asks the host to go back to the previous page.
            this.Invoke(_changepage, new Object[] { PageListItem.P_Previous });
        }

        private void CalibrateButton_Click(object sender, EventArgs e)
        {
            // Opens the calibration sequence page regardless of which optional buttons were
            // detected.
            this.Invoke(_changepage, new Object[] { PageListItem.P_CalibrationSequence });
        }

        #region Hidden Stuff

        #region "Windows Form Designer generated code "

        //Panel overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private System.Windows.Forms.Label Button6Label1;
        private BitmapButton Button6;
        private System.Windows.Forms.Label Button5Label1;
        private BitmapButton Button5;
        private System.Windows.Forms.Label Button4Label1;
        private BitmapButton Button4;
        private BitmapButton CalibrateButton;
        private System.Windows.Forms.Label PageLabel2;
        private System.Windows.Forms.Label Button3Label2;
        private System.Windows.Forms.Label Button3Label1;
        private System.Windows.Forms.Label Button2Label2;
        private System.Windows.Forms.Label Button2Label1;
        private System.Windows.Forms.Label Button1Label2;
        private System.Windows.Forms.Label Button1Label1;
        private BitmapButton Button3;
        private BitmapButton Button2;
        private BitmapButton Button1;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private BitmapButton ExitButton;
        private System.Windows.Forms.Label Button4Label2;
        private System.Windows.Forms.Label Button5Label2;
        private System.Windows.Forms.Label Button6Label2;
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer layout, run first by the constructor. The constructor then moves all six
        /// numbered buttons and their labels and rewrites the captions and images of the visible
        /// ones. The positions and texts set here for those controls therefore never reach the
        /// screen unchanged, except for the captions of hidden labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.Button6Label1 = new System.Windows.Forms.Label();
            this.Button5Label1 = new System.Windows.Forms.Label();
            this.Button4Label1 = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.Button3Label2 = new System.Windows.Forms.Label();
            this.Button3Label1 = new System.Windows.Forms.Label();
            this.Button2Label2 = new System.Windows.Forms.Label();
            this.Button2Label1 = new System.Windows.Forms.Label();
            this.Button1Label2 = new System.Windows.Forms.Label();
            this.Button1Label1 = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.Button6 = new PelbeDex.BitmapButton();
            this.Button5 = new PelbeDex.BitmapButton();
            this.Button4 = new PelbeDex.BitmapButton();
            this.CalibrateButton = new PelbeDex.BitmapButton();
            this.Button3 = new PelbeDex.BitmapButton();
            this.Button2 = new PelbeDex.BitmapButton();
            this.Button1 = new PelbeDex.BitmapButton();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.Button4Label2 = new System.Windows.Forms.Label();
            this.Button5Label2 = new System.Windows.Forms.Label();
            this.Button6Label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // Button6Label1
            // 
            this.Button6Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button6Label1.ForeColor = System.Drawing.Color.White;
            this.Button6Label1.Location = new System.Drawing.Point(404, 350);
            this.Button6Label1.Name = "Button6Label1";
            this.Button6Label1.Size = new System.Drawing.Size(176, 24);
            this.Button6Label1.TabIndex = 111;
            this.Button6Label1.Text = "HID Settings";
            this.Button6Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button5Label1
            // 
            this.Button5Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button5Label1.ForeColor = System.Drawing.Color.White;
            this.Button5Label1.Location = new System.Drawing.Point(232, 350);
            this.Button5Label1.Name = "Button5Label1";
            this.Button5Label1.Size = new System.Drawing.Size(176, 24);
            this.Button5Label1.TabIndex = 109;
            this.Button5Label1.Text = "Special Range";
            this.Button5Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button4Label1
            // 
            this.Button4Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button4Label1.ForeColor = System.Drawing.Color.White;
            this.Button4Label1.Location = new System.Drawing.Point(60, 350);
            this.Button4Label1.Name = "Button4Label1";
            this.Button4Label1.Size = new System.Drawing.Size(176, 24);
            this.Button4Label1.TabIndex = 107;
            this.Button4Label1.Text = "Filter Threshold";
            this.Button4Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(86, 24);
            this.PageLabel2.TabIndex = 105;
            this.PageLabel2.Text = "Settings";
            // 
            // Button3Label2
            // 
            this.Button3Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button3Label2.ForeColor = System.Drawing.Color.White;
            this.Button3Label2.Location = new System.Drawing.Point(404, 206);
            this.Button3Label2.Name = "Button3Label2";
            this.Button3Label2.Size = new System.Drawing.Size(176, 24);
            this.Button3Label2.TabIndex = 104;
            this.Button3Label2.Text = "and FOV";
            this.Button3Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button3Label1
            // 
            this.Button3Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button3Label1.ForeColor = System.Drawing.Color.White;
            this.Button3Label1.Location = new System.Drawing.Point(404, 180);
            this.Button3Label1.Name = "Button3Label1";
            this.Button3Label1.Size = new System.Drawing.Size(176, 24);
            this.Button3Label1.TabIndex = 103;
            this.Button3Label1.Text = "Serial Number";
            this.Button3Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button2Label2
            // 
            this.Button2Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button2Label2.ForeColor = System.Drawing.Color.White;
            this.Button2Label2.Location = new System.Drawing.Point(232, 206);
            this.Button2Label2.Name = "Button2Label2";
            this.Button2Label2.Size = new System.Drawing.Size(176, 24);
            this.Button2Label2.TabIndex = 102;
            this.Button2Label2.Text = "Calibration";
            this.Button2Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button2Label1
            // 
            this.Button2Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button2Label1.ForeColor = System.Drawing.Color.White;
            this.Button2Label1.Location = new System.Drawing.Point(232, 180);
            this.Button2Label1.Name = "Button2Label1";
            this.Button2Label1.Size = new System.Drawing.Size(176, 24);
            this.Button2Label1.TabIndex = 101;
            this.Button2Label1.Text = "Gain && Offset";
            this.Button2Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button1Label2
            // 
            this.Button1Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button1Label2.ForeColor = System.Drawing.Color.White;
            this.Button1Label2.Location = new System.Drawing.Point(60, 206);
            this.Button1Label2.Name = "Button1Label2";
            this.Button1Label2.Size = new System.Drawing.Size(176, 24);
            this.Button1Label2.TabIndex = 100;
            this.Button1Label2.Text = "Calibration";
            this.Button1Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button1Label1
            // 
            this.Button1Label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button1Label1.ForeColor = System.Drawing.Color.White;
            this.Button1Label1.Location = new System.Drawing.Point(60, 180);
            this.Button1Label1.Name = "Button1Label1";
            this.Button1Label1.Size = new System.Drawing.Size(176, 24);
            this.Button1Label1.TabIndex = 99;
            this.Button1Label1.Text = "DAC Output";
            this.Button1Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(110, 24);
            this.PageLabel1.TabIndex = 98;
            this.PageLabel1.Text = "Calibration";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 96;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Button6
            // 
            this.Button6.Image_ButtonDisabled = null;
            this.Button6.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
            this.Button6.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
            this.Button6.Location = new System.Drawing.Point(454, 270);
            this.Button6.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size(76, 76);
            this.Button6.TabIndex = 110;
            this.Button6.Click += new System.EventHandler(this.Button_Click);
            // 
            // Button5
            // 
            this.Button5.Image_ButtonDisabled = null;
            this.Button5.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
            this.Button5.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
            this.Button5.Location = new System.Drawing.Point(282, 270);
            this.Button5.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size(76, 76);
            this.Button5.TabIndex = 108;
            this.Button5.Click += new System.EventHandler(this.Button_Click);
            // 
            // Button4
            // 
            this.Button4.Image_ButtonDisabled = null;
            this.Button4.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.Button4.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.Button4.Location = new System.Drawing.Point(110, 270);
            this.Button4.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(76, 76);
            this.Button4.TabIndex = 106;
            this.Button4.Click += new System.EventHandler(this.Button_Click);
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.Image_ButtonDisabled = null;
            this.CalibrateButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.CalibrateButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.CalibrateButton.Location = new System.Drawing.Point(462, 400);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
            this.CalibrateButton.TabIndex = 94;
            this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
            // 
            // Button3
            // 
            this.Button3.Image_ButtonDisabled = null;
            this.Button3.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list_p;
            this.Button3.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
            this.Button3.Location = new System.Drawing.Point(454, 100);
            this.Button3.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(76, 76);
            this.Button3.TabIndex = 93;
            this.Button3.Click += new System.EventHandler(this.Button_Click);
            // 
            // Button2
            // 
            this.Button2.Image_ButtonDisabled = null;
            this.Button2.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
            this.Button2.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
            this.Button2.Location = new System.Drawing.Point(282, 100);
            this.Button2.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(76, 76);
            this.Button2.TabIndex = 92;
            this.Button2.Click += new System.EventHandler(this.Button_Click);
            // 
            // Button1
            // 
            this.Button1.Image_ButtonDisabled = null;
            this.Button1.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
            this.Button1.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
            this.Button1.Location = new System.Drawing.Point(110, 100);
            this.Button1.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(76, 76);
            this.Button1.TabIndex = 91;
            this.Button1.Click += new System.EventHandler(this.Button_Click);
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_processing;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 97;
            this.PageLogo.TabStop = false;
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(552, 400);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 95;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // Button4Label2
            // 
            this.Button4Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button4Label2.ForeColor = System.Drawing.Color.White;
            this.Button4Label2.Location = new System.Drawing.Point(60, 376);
            this.Button4Label2.Name = "Button4Label2";
            this.Button4Label2.Size = new System.Drawing.Size(176, 24);
            this.Button4Label2.TabIndex = 112;
            this.Button4Label2.Text = "Filter Threshold";
            this.Button4Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button5Label2
            // 
            this.Button5Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button5Label2.ForeColor = System.Drawing.Color.White;
            this.Button5Label2.Location = new System.Drawing.Point(232, 376);
            this.Button5Label2.Name = "Button5Label2";
            this.Button5Label2.Size = new System.Drawing.Size(176, 24);
            this.Button5Label2.TabIndex = 113;
            this.Button5Label2.Text = "Filter Threshold";
            this.Button5Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button6Label2
            // 
            this.Button6Label2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button6Label2.ForeColor = System.Drawing.Color.White;
            this.Button6Label2.Location = new System.Drawing.Point(404, 376);
            this.Button6Label2.Name = "Button6Label2";
            this.Button6Label2.Size = new System.Drawing.Size(176, 24);
            this.Button6Label2.TabIndex = 114;
            this.Button6Label2.Text = "Filter Threshold";
            this.Button6Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Panel_CalibrationSettings_v2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.Button6Label2);
            this.Controls.Add(this.Button5Label2);
            this.Controls.Add(this.Button4Label2);
            this.Controls.Add(this.Button6Label1);
            this.Controls.Add(this.Button6);
            this.Controls.Add(this.Button5Label1);
            this.Controls.Add(this.Button5);
            this.Controls.Add(this.Button4Label1);
            this.Controls.Add(this.Button4);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.Button3Label2);
            this.Controls.Add(this.Button3Label1);
            this.Controls.Add(this.Button2Label2);
            this.Controls.Add(this.Button2Label1);
            this.Controls.Add(this.Button1Label2);
            this.Controls.Add(this.Button1Label1);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.ExitButton);
            this.Name = "Panel_CalibrationSettings_v2";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
