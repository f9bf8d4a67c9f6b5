/*
 * Hosts a 640×480 panel for one device. It shows one child page at a time, keeps a back-navigation
 * history of page identifiers, and samples two device voltages once a second into chart series.
 * ChangePage pushes or pops the history, removes the current child and builds a fresh panel for
 * the chosen entry. It hands each panel ChangePage as a delegate, so pages navigate by calling
 * back into it. The lock state, units, logger and both series are created once and shared with
 * every page that takes them, so their state outlives page switches. UpdateData forwards to the
 * page being shown, and the timer keeps sampling whatever the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
    public class SensorPanel_Head : MiddleClass
    {
        /// <summary>
        /// One day of samples at one point per second: 24 × 60 × 60 = 86,400. timer1_Tick trims
        /// both series against this limit.
        /// </summary>
        const int MaxGraphPointCount = 24 * 60 * 60;
        /// <summary>
        /// One lock object handed to the temperature, detailed, unlock and password pages, so they
        /// all work on the same instance.
        /// </summary>
        protected LockControl Unlocked;
        protected Units units;
        private UpdateableUserControl Page;
        /// <summary>
        /// The two series are filled by timer1_Tick with V_OTS (data1) and V_OTS2 (data2). They
        /// live as long as this panel, so each newly built graph page is given every point gathered
        /// so far.
        /// </summary>
        private Series data1;
        private Series data2;
        protected DataLogging logger;
        /// <summary>
        /// timer1_Tick casts this to PelbemexHead, so a device of another type throws
        /// InvalidCastException on the first tick.
        /// </summary>
        public GenericModbusDevice _device;
        /// <summary>
        /// Returns true only when id equals "HID" under string.Compare, which is case-sensitive;
        /// any other text gives false.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, "HID") == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// History of visited pages, ten slots deep. PageIndex points at the entry being shown and
        /// starts at -1, so the first push lands in slot 0. Entries above PageIndex go stale after
        /// going back and are overwritten by the next push. A push past slot 9 would index outside
        /// the array.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        public SensorPanel_Head(GenericModbusDevice device)
        {
            // InitializeComponent creates and enables the one-second timer. Its Tick is raised
            // through the message loop, so it cannot run before this constructor has set _device
            // and the series.
            InitializeComponent();
            Unlocked = new LockControl();
            PageIndex = -1;
            PageList = new PageListItem[10];
            _device = device;
            data1 = new Series();
            data2 = new Series();
            units = new Units();
            logger = new DataLogging();

            // Registers the logged columns. There are three floats, each with a display format,
            // this device, a name and lower and upper bounds, and one string column for RAMString.
            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, 125, false, units, false));
            logger.AddParameter(new FloatLogParameter("Voltage 1", "{0:F4}", _device, "V_OTS", -1e+09f, 1e+09f, false, "mV", false));
            logger.AddParameter(new FloatLogParameter("Voltage 2", "{0:F4}", _device, "V_OTS2", -1e+09f, 1e+09f, false, "mV", false));
            logger.AddParameter(new StringLogParameter("RAM", _device, "RAMString"));

            // Opening on P_Head pushes it into slot 0, so Page is set once the constructor
            // returns.
            ChangePage(PageListItem.P_Head);
        }
        /// <summary>
        /// Values at or below P_PyroBus are raised by 1000 before any comparison. P_Previous,
        /// P_BackTwo and P_BackThree pop one, two or three entries when the history is deep enough;
        /// anything else is pushed. Example: with [P_Head, P_Temperature, P_Graph] and PageIndex 2,
        /// P_BackTwo sets PageIndex to 0 and a new Panel_Head is built.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            if (newpage <= PageListItem.P_PyroBus)
            {
                newpage += 1000;
            }
            // A back request with too little history falls through. P_Previous at index 0 only
            // shows an error and rebuilds the current entry. P_BackTwo or P_BackThree is pushed
            // like a page and, unless it matches a case below, the final branch pops it again.
            if (PageIndex > 0 && newpage == PageListItem.P_Previous)
            {
                PageIndex -= 1;
            }
            else if (PageIndex > 1 && newpage == PageListItem.P_BackTwo)
            {
                PageIndex -= 2;
            }
            else if (PageIndex > 2 && newpage == PageListItem.P_BackThree)
            {
                PageIndex -= 3;
            }
            else if (PageIndex <= 0 && newpage == PageListItem.P_Previous)
            {
                MessageBox.Show("Error changing page", "HID", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Push: the new identifier overwrites whatever stale entry sat in that slot.
                PageIndex += 1;
                PageList[PageIndex] = newpage;
            }
            // Every case removes the current child and builds a new panel, even when returning to
            // a page already visited. It places the panel at the top-left corner and adds it. Each
            // page gets ChangePage plus only the shared objects it takes.
            if (PageList[PageIndex] == PageListItem.P_Temperature)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Temperature(_device, new ChangePageDelegate(ChangePage), Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Emissivity)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Emissivity(_device, new ChangePageDelegate(ChangePage), units);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Head)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Head(_device, new ChangePageDelegate(ChangePage), logger);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Processing)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Processing(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Graph)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                // The graph page is given the two sampled series instead of the device.
                Page = new Panel_Graph(new ChangePageDelegate(ChangePage), data1, data2, units, logger);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Calibration)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_CalibrationParams(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_TempDetailed)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Detailed(_device, new ChangePageDelegate(ChangePage), Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Settings)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Settings(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Unlock)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Unlock(new ChangePageDelegate(ChangePage), Unlocked);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Password)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Password(new ChangePageDelegate(ChangePage), Unlocked);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_SerialNo_FOV(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DataLogging)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_DataLogging(new ChangePageDelegate(ChangePage), logger);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSettings)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_CalibrationSettings_v2(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_4to20mA)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_4to20mA(_device, new ChangePageDelegate(ChangePage), units);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_Modbus(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DCC)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_DCCParams(_device, new ChangePageDelegate(ChangePage));
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSequence)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                Page = new Panel_CalibrationSequence(_device, new ChangePageDelegate(ChangePage), units);
                Page.Location = new Point(0, 0);
                Controls.Add(Page);
            }
            else
            {
                // Unknown entry: shows a message and lowers PageIndex by one. This undoes a push
                // and leaves the previous child on screen; the slot keeps the rejected value until
                // it is overwritten.
                MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                --PageIndex;
                return;
            }
        }

        /// <summary>
        /// Forwards the refresh to the page being shown. Page is null only if no case has ever
        /// built a panel, and then a message is shown instead.
        /// </summary>
        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", "HID", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Page.UpdateData();
        }
        /// <summary>
        /// Number of samples added, held at MaxGraphPointCount once trimming starts.
        /// </summary>
        int pointcount;

        /// <summary>
        /// Runs once a second from timer1 and samples whether or not the graph page is showing, so
        /// history builds up in the background.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            PelbemexHead head = (PelbemexHead)_device;
            // Drops the sub-second part. A tick is 100 ns, so 10,000,000 ticks make one second and
            // 12:00:05.734 becomes 12:00:05.000, keeping Kind.
            DateTime nowTime = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % 10000000), DateTime.Now.Kind);
            data1.Points.AddXY(nowTime, head.data.V_OTS);
            data2.Points.AddXY(nowTime, head.data.V_OTS2);
            ++pointcount;
            // On the 86,400th sample pointcount reaches the limit and the oldest point is removed,
            // leaving 86,399. Every later tick adds one and removes one, and the clamp keeps
            // pointcount from growing.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }
            // Only when the graph page is the current child is it handed the series; other pages
            // are left alone.
            if (Page.IsType("Panel_Graph"))
            {
                Panel_Graph page = (Panel_Graph)Page;
                page.UpdateGraph(data1, data2);
            }
        }
        /// <summary>
        /// Disposing the container also disposes timer1, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates timer1 inside the components container, enabled at a 1000 ms interval and wired
        /// to timer1_Tick. It also sizes the panel to 640×480 with font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SensorPanel_Head
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SensorPanel_Head";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
    }
}
