/*
 * Hosts a 640×480 panel for a PyroBus device. It shows one child page at a time with a
 * back-navigation history, and graphs unfiltered and filtered temperature sampled once a second.
 * ChangePage pushes or pops the history, swaps out the child control and builds a fresh panel. It
 * passes ChangePage as a delegate, so pages navigate by calling back. The lock state, units,
 * logger and both series are created once and shared with the pages that take them. UpdateData
 * forwards to the current page, and the timer keeps the series trimmed to one day.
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
    public class SensorPanel_PyroBus : MiddleClass
    {
        /// <summary>
        /// 86,400 points: one day at one sample per second.
        /// </summary>
        const int MaxGraphPointCount = 24 * 60 * 60;
        protected LockControl Unlocked;
        protected Units units;
        private UpdateableUserControl Page;
        /// <summary>
        /// data1 gets Temperature and data2 gets FilteredTemp on each tick. Both outlive page
        /// switches and are given to every new graph page.
        /// </summary>
        private Series data1;
        private Series data2;
        protected DataLogging logger;
        /// <summary>
        /// timer1_Tick casts this to PelbemexPyroBus, so another device type throws
        /// InvalidCastException on the first tick.
        /// </summary>
        public GenericModbusDevice _device;
        /// <summary>
        /// True only for an exact, case-sensitive match with OEM_Info.OEM.PyroBus under
        /// string.Compare.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, OEM_Info.OEM.PyroBus) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ten-slot page history. PageIndex -1 means empty, and the first push fills slot 0. Going
        /// back leaves higher slots stale until the next push overwrites them.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        public SensorPanel_PyroBus(GenericModbusDevice device)
        {
            // The enabled timer raises Tick only through the message loop, so it cannot fire
            // before _device and the series are assigned below.
            InitializeComponent();
            Unlocked = new LockControl();
            PageIndex = -1;
            PageList = new PageListItem[10];
            _device = device;
            data1 = new Series();
            data2 = new Series();
            units = new Units();
            logger = new DataLogging();

            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");
            // Temperature bounds come from the device's RangeMin and RangeMax, read once here. A
            // later range change on the device does not reach these parameters. Sensor temperature
            // keeps a fixed lower bound of -20.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false, units, false));

            // This panel opens on the temperature page, pushing it into slot 0.
            ChangePage(PageListItem.P_Temperature);
        }
        /// <summary>
        /// Values at or below P_PyroBus are raised by 1000 first. P_Previous, P_BackTwo and
        /// P_BackThree pop one, two or three entries when PageIndex exceeds 0, 1 or 2. A P_Previous
        /// at the bottom only shows an error and rebuilds the current entry; any other value is
        /// pushed. Example: with [P_Temperature, P_Settings, P_ModbusAddress] and PageIndex 2,
        /// P_Previous sets PageIndex to 1 and a new Panel_Settings is built.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            if (newpage <= PageListItem.P_PyroBus)
            {
                newpage += 1000;
            }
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
                MessageBox.Show("Error changing page", OEM_Info.OEM.PyroBus, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                PageIndex += 1;
                PageList[PageIndex] = newpage;
            }
            // Only the pages in these cases can be shown here. Each case removes the old child and
            // builds a new one at the origin, even for an entry already visited.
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
            else if (PageList[PageIndex] == PageListItem.P_Graph)
            {
                if (Page != null)
                {
                    Controls.Remove(Page);
                }
                // The graph page gets the two temperature series, not the device.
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
                // Unknown entry: lowers PageIndex so the push is undone and the previous child
                // stays on screen.
                MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                --PageIndex;
                return;
            }
        }

        /// <summary>
        /// Page is null only before any case has built a panel; then a message replaces the
        /// refresh.
        /// </summary>
        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", OEM_Info.OEM.PyroBus, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Page.UpdateData();
        }
        /// <summary>
        /// Samples added so far, held at MaxGraphPointCount once trimming starts.
        /// </summary>
        int pointcount;
        private void timer1_Tick(object sender, EventArgs e)
        {
            PelbemexPyroBus bus = (PelbemexPyroBus)_device;
            // Whole-second timestamp. The remainder of ticks modulo 10,000,000 (one second of 100
            // ns ticks) is subtracted, so 08:15:30.250 becomes 08:15:30.000.
            DateTime nowTime = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % 10000000), DateTime.Now.Kind);
            data1.Points.AddXY(nowTime, bus.data.Temperature);
            data2.Points.AddXY(nowTime, bus.data.FilteredTemp);
            ++pointcount;
            // From the 86,400th sample on, each tick removes the oldest point from both series.
            // They then hold 86,399 points after every tick, and pointcount stays at the limit.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }
            // The chart is refreshed only while the graph page is the current child; the sampling
            // above runs regardless.
            if (Page.IsType("Panel_Graph"))
            {
                Panel_Graph page = (Panel_Graph)Page;
                page.UpdateGraph(data1, data2);
            }
        }
        /// <summary>
        /// The container owns timer1, so disposing it disposes the timer as well.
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
        /// Builds timer1 in the container, enabled at 1000 ms and wired to timer1_Tick, with no
        /// automatic scaling and a 640×480 size.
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
            // SensorPanel_PyroBus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SensorPanel_PyroBus";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
    }
}
