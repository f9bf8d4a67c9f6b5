/*
 * Hosts one device page at a time for an RS Pro Modbus temperature sensor, keeps a short history
 * of visited pages for back navigation, and samples two temperatures once a second into chart
 * series. The constructor builds the shared state (lock, units, a logger with three temperature
 * parameters) and then opens the temperature page. ChangePage records each request in the history,
 * throws away the current page control and builds the new one. It passes the page the same device,
 * lock, units, logger or series objects, so anything a page changes in them is still there after a
 * page switch. The one-second timer keeps adding chart points whatever page is shown, and redraws
 * the chart only while the graph page is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
    /// <summary>
    /// Handling page switching and whatever else
    /// </summary>
    public class SensorPanel_RSPro : MiddleClass
    {
       /// <summary>
       /// 60 * 60 * 24 = 86400 points; with the 1000 ms timer adding one point per tick, this
       /// covers one day.
       /// </summary>
       const int MaxGraphPointCount = 60 * 60 * 24; // This is 24h worth of data marked with second points
        protected LockControl Unlocked;
        protected Units units;

        private UpdateableUserControl Page;
        /// <summary>
        /// data1 holds raw Temperature and data2 holds FilteredTemp; they belong to this panel, not
        /// to the graph page, so the history survives leaving and reopening that page.
        /// </summary>
        private Series data1, data2;
        protected DataLogging logger; // data tracking and logging object

        public RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// The history has a fixed size of 10; PageIndex points at the current entry, and -1 means
        /// nothing has been shown yet.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;

        public override bool IsType(string id) { if (string.Compare(id, "RS Pro") == 0) return true; return false; }

        public SensorPanel_RSPro(RalsaRo.GenericModbusDevice device)
        {
            InitializeComponent();

            Unlocked = new LockControl();
            // Starting at -1 lets the first push in ChangePage land at index 0.
            PageIndex = -1;
            PageList = new PageListItem[10];

            _device = device;

            data1 = new Series();
            data2 = new Series();
            units = new Units();

            logger = new DataLogging();

            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

            // The logger takes its lower and upper bounds from the device's RangeMin and RangeMax
            // values, cast to float.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", this._device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", this._device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));

            // Unlike the two parameters above, the lower bound here is a fixed -20 rather than
            // RangeMin.
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", this._device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false, units, false));
            
            // Becomes history entry 0. This sets Page before any timer tick can run, because Forms
            // timer ticks are only delivered through the message loop.
            this.ChangePage(PageListItem.P_Temperature);
        }

        /// <summary>
        /// Called by pages to open their new page
        /// </summary>
        /// <param name="newpage">Page that the user wishes to goto</param>
        public void ChangePage(PageListItem newpage)
        {
            // custom check. Sometimes panels send up or external program sends down
            if (newpage <= PageListItem.P_RandomOffset) newpage = newpage + 1000;

            // first, update page queue
            if ((PageIndex > 0) && (newpage == PageListItem.P_Previous))
                PageIndex--;
            else if ((PageIndex > 1) && (newpage == PageListItem.P_BackTwo))
                PageIndex -= 2;
            else if ((PageIndex > 2) && (newpage == PageListItem.P_BackThree))
                PageIndex -= 3;
            else if ((PageIndex <= 0) && (newpage == PageListItem.P_Previous))
                MessageBox.Show("Error changing page", "RS Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // Every request that is not a usable back step is pushed, including a back step
                // that cannot go that far. For example, P_BackTwo at index 1 is pushed as an entry
                // of its own; it then matches no page below, and the final else pops it again.
                PageIndex++; // move to next index
                // A back step only moves PageIndex and leaves later entries in the array, so the
                // next push overwrites them.
                PageList[PageIndex] = newpage;
            }

            // update page view
            if (PageList[PageIndex] == PageListItem.P_Temperature)
            {
                // Each branch removes the old control before adding a new one. Every visit builds
                // a fresh page instance, so anything a page keeps in its own fields is lost when
                // the user leaves it.
                if (Page != null) this.Controls.Remove((Control)Page);
                // The delegate lets the page ask this panel for navigation. Unlocked, units and
                // logger are the same instances the other pages receive.
                Page = new Panel_Temperature(this._device, new ChangePageDelegate(this.ChangePage), this.Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Emissivity)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_Emissivity(this._device, new ChangePageDelegate(this.ChangePage), units);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Processing)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_Processing(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DCC)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_DCCParams(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_4to20mA)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_4to20mA(this._device, new ChangePageDelegate(this.ChangePage), units);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Graph)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                // The graph page receives the live series objects owned by this panel rather than
                // copies of the data.
                Page = new Panel_Graph(new ChangePageDelegate(this.ChangePage), this.data1, this.data2, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Calibration)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_CalibrationParams(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_TempDetailed)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_Detailed(this._device, new ChangePageDelegate(this.ChangePage), this.Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Settings)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_Settings(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Unlock)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                // The unlock and password pages share the same Unlocked object, and so do the
                // temperature and detailed pages.
                Page = new Panel_Unlock(new ChangePageDelegate(this.ChangePage), this.Unlocked);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Password)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_Password(new ChangePageDelegate(this.ChangePage), this.Unlocked);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_SerialNo_FOV(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DataLogging)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_DataLogging(new ChangePageDelegate(this.ChangePage), logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSettings)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_CalibrationSettings_v2(this._device, new ChangePageDelegate(this.ChangePage));
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSequence)
            {
                if (Page != null) this.Controls.Remove((Control)Page);
                Page = new Panel_CalibrationSequence(this._device, new ChangePageDelegate(this.ChangePage), units);
                Page.Location = new Point(0, 0);
                this.Controls.Add((Control)Page);
            }
            else
            {
                // Page is not replaced here, so the previously shown control stays on screen.
                MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Pops the unknown entry so PageIndex again points at the page still displayed.
                PageIndex--;
            }
        }

        /// <summary>
        /// Updates the current page
        /// </summary>
        public override void UpdateData()
        {
            // UpdateData is simply forwarded to the current page; with no page it shows an error
            // and does nothing.
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", "RS Pro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Page.UpdateData();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Update Graphing
            RalsaRo.PelbemexRSPro c = (RalsaRo.PelbemexRSPro)_device;
            // Drops the sub-second part of the tick count, so points fall on whole seconds; for
            // example, 12:00:05.730 becomes 12:00:05.000. The original DateTimeKind is kept.
            DateTime timenow = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % TimeSpan.TicksPerSecond),
                DateTime.Now.Kind);
            // Both values are read from the device's data object at the same tick, so the two
            // series always have matching timestamps.
            data1.Points.AddXY(timenow, c.data.Temperature);
            data2.Points.AddXY(timenow, c.data.FilteredTemp);

            // pointcount counts the points added so far.
            pointcount++;
            // Once the limit is reached, each series drops one point every time it adds one. The
            // 86400th add brings the count back to 86399, and the series stay at that length from
            // then on.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                // Pinning the counter at the limit stops it from growing any further after
                // trimming starts.
                pointcount = MaxGraphPointCount;
            }

            // update graph
            if (Page.IsType("Panel_Graph"))
                (Page as Panel_Graph).UpdateGraph(data1, data2);
        }
        /// <summary>
        /// Starts at 0, before the first tick.
        /// </summary>
        private int pointcount;
       
        private System.ComponentModel.IContainer components = null;
        private Timer timer1;
        /// <summary>
        /// Used to free up resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing the container disposes the timer and stops its
            // ticks.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables the 1000 ms timer that drives timer1_Tick and fixes the control at 640x480 with
        /// no automatic scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SensorPanel_RSPro
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SensorPanel_RSPro";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }

}
