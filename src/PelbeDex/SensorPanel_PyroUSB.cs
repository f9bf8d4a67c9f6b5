/*
 * Hosts one full-size page at a time for a PyroUSB pyrometer and keeps a history of visited pages
 * so panels can step back up to three pages. The constructor builds state shared across pages
 * (lock control, units, a logger with three temperature parameters, two chart series) and then
 * shows the first page. Every panel gets ChangePage as its callback, and each switch removes the
 * shown panel and builds a new one. A one-second timer appends unfiltered and filtered
 * temperatures to the series no matter which page is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    public class SensorPanel_PyroUSB : MiddleClass
    {
        #region will go in base class

        /// <summary>
        /// The same instance goes to the temperature, detailed, unlock and password panels, so they
        /// all see one lock state.
        /// </summary>
        protected LockControl Unlocked;
        /// <summary>
        /// Shared by the logger parameters and every panel that takes units, and kept across page
        /// switches.
        /// </summary>
        protected Units units;
        /// <summary>
        /// At the 1000 ms timer interval, 86400 points per series cover 24 hours of readings.
        /// </summary>
        private const int MaxGraphPointCount = 86400;
        /// <summary>
        /// Panel currently shown; every matched page change discards it and builds a fresh one.
        /// </summary>
        private UpdateableUserControl Page;

        /// <summary>
        /// Created once for the panel's lifetime, so readings keep accumulating while other pages
        /// are shown and a newly built graph panel gets the full history.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series data1;
        private System.Windows.Forms.DataVisualization.Charting.Series data2 = null;
        protected DataLogging logger = null;

        #endregion

        #region Pyrometer Specifics

        /// <summary>
        /// returns this device
        /// </summary>
        public RalsaRo.GenericModbusDevice _device = null;

        /// <summary>
        /// Navigation history used as a stack of at most ten entries (indexes 0 to 9). PageIndex
        /// marks the entry on screen, and higher slots hold stale entries until the next push
        /// overwrites them.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        /// <summary>
        /// Tick counter that climbs to MaxGraphPointCount and then stays there.
        /// </summary>
        private int pointcount = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// True only when id equals the OEM_Info.OEM.PyroUSB string under String.Compare's default
        /// case-sensitive comparison.
        /// </summary>
        public override bool IsType(string id)
        {
            if (String.Compare(id, OEM_Info.OEM.PyroUSB) == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region code for the SensorPanel_PyroUSB

        /// <summary>
        /// _device has to be assigned before the logger parameters read RangeMin and RangeMax from
        /// it. The series, units and logger have to exist before ChangePage builds the first panel.
        /// The timer is a Windows Forms timer, so although InitializeComponent enables it, ticks
        /// wait for the message loop.
        /// </summary>
        public SensorPanel_PyroUSB(RalsaRo.GenericModbusDevice device)
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call.
            Unlocked = new LockControl();

            // -1 marks an empty history; the closing ChangePage call pushes the first page into
            // slot 0.
            PageIndex = -1;
            PageList = new PageListItem[10]; //loosley set at 10 to prevent errors
            
            _device = device;

            this.data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.data2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            units = new Units();
            logger = new DataLogging();

            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

            // Each parameter samples a named device value, formats it to one decimal, and takes
            // its bounds from the device's RangeMin and RangeMax. The sensor temperature uses a
            // fixed lower bound of -20 instead.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false,
                                units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false,
                                units, false));
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false,
                                units, false));

            ChangePage(PageListItem.P_Temperature);
        }

        /// <summary>
        /// Back requests lower PageIndex. Any other request, including a two- or three-page back
        /// step with too few pages behind, is pushed as a new entry. The entry at PageIndex then
        /// selects the panel class, and each branch returns after adding the new panel.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // used for going back one page
            if ((int)newpage <= -1001)
            {
                // Adds 1000 to such values before the back-navigation checks, e.g. -1002 becomes
                // -2.
                newpage = newpage + 1000;
            }
            // Example: history [Temperature, Settings, Calibration, Graph] with PageIndex 3.
            // P_BackThree gives 0 and rebuilds Temperature, and P_Previous gives 2 and rebuilds
            // Calibration.
            if (PageIndex >0 && newpage == PageListItem.P_Previous)
            {
                PageIndex--; // go back one and that's the page we will see 1 -> 0
            }
            else if (PageIndex >1 && newpage == PageListItem.P_BackTwo)
            {
                PageIndex = PageIndex - 2; // go back 2 and that's the page we will see 2 -> 0
            }
            else if (PageIndex > 2 && newpage == PageListItem.P_BackThree)
            {
                PageIndex = PageIndex - 3; // go back 3 and that's the page we will see 3 -> 0
            }
            else if (PageIndex <= 0 && newpage == PageListItem.P_Previous)
            {
                // No index change here, so the page at the current entry is rebuilt below.
                MessageBox.Show("Error changing page", OEM_Info.OEM.PyroUSB, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else //adding/changing a page
            {
                PageIndex++;
                PageList[PageIndex] = newpage;
            }
            // Enum value 0, also held by every slot never written, selects the temperature panel.
            if (PageList[PageIndex] == 0)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Temperature(_device, ChangePage, Unlocked, units, logger);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_Emissivity)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Emissivity(_device, ChangePage, units);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_Processing)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Processing(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_DCC)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_DCCParams(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_4to20mA)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_4to20mA(_device, ChangePage, units);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_SpecialRange)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_SpecialRange(_device, ChangePage, units);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_Graph)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                // Receives the live series rather than the device, so it draws the readings
                // timer1_Tick has collected.
                Page = new Panel_Graph(ChangePage, data1, data2, units, logger);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }
            else if (PageList[PageIndex] == PageListItem.P_Calibration)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_CalibrationParams(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_TempDetailed)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Detailed(_device, ChangePage, Unlocked, units, logger);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_Settings)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Settings(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }
            else if (PageList[PageIndex] == PageListItem.P_Unlock)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Unlock(ChangePage, Unlocked);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_Password)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_Password(ChangePage, Unlocked);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_SerialNo_FOV(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else if (PageList[PageIndex] == PageListItem.P_DataLogging)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_DataLogging(ChangePage, logger);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }
            else if (PageList[PageIndex] == PageListItem.P_FilterThreshold)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_FilterThreshold(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }
            else if(PageList[PageIndex] == PageListItem.P_CalibrationSettings)
            {
                    if(Page != null)
                        this.Controls.Remove((Control)Page);

                    Page = new Panel_CalibrationSettings_v2(_device, ChangePage);
                    Page.Location = new System.Drawing.Point(0,0);
                    this.Controls.Add((Control)Page);
                    return;
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSequence)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_CalibrationSequence(_device, ChangePage, units);
                Page.Location = new System.Drawing.Point(0, 0);
                this.Controls.Add((Control)Page);
                return;
            }

            else
            {
                // Reached when the entry names no known page. After a push, this returns PageIndex
                // to the entry of the panel still shown. The unmatched value stays in the slot
                // until overwritten.
                MessageBox.Show("Page not yet implemented", OEM_Info.OEM.PyroUSB, MessageBoxButtons.OK, MessageBoxIcon.Error);
                PageIndex--;
            }
        }

        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", OEM_Info.OEM.PyroUSB, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            Page.UpdateData();
        }

        #region code unique to SensorPanel_PyroUSB

        /// <summary>
        /// Runs every second on the UI thread. Each tick adds one point per series at the current
        /// whole second and trims the oldest point once the cap is hit. The graph panel gets fresh
        /// series only while it is the page on screen.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Throws an InvalidCastException if the panel was built with a device that is not a
            // PelbemexPyroUSB.
            RalsaRo.PelbemexPyroUSB myDevice = (RalsaRo.PelbemexPyroUSB)_device;
            DateTime rightNow = DateTime.Now;
            // Subtracting Ticks modulo TicksPerSecond (10,000,000) truncates to the second, e.g.
            // 08:02:11.305 becomes 08:02:11.000, with Kind preserved.
            DateTime rightNow2 = new DateTime(rightNow.Ticks - (rightNow.Ticks % TimeSpan.TicksPerSecond), rightNow.Kind);

            // The first series plots the unfiltered Temperature and the second FilteredTemp.
            data1.Points.AddXY(rightNow2, myDevice.data.Temperature);
            data2.Points.AddXY(rightNow2, myDevice.data.FilteredTemp);
            pointcount++;
            // On the tick that brings the count to 86400, the oldest point of each series is
            // removed. Afterwards each tick adds one point and removes one, so the length holds
            // steady and pointcount stays at the cap.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }
                if(Page.IsType("Panel_Graph"))
            {
                    Panel_Graph thePanel = (Panel_Graph)Page;
                    thePanel.UpdateGraph(data1,data2);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Disposing the components container also releases timer1, which it owns, before the base
        /// class disposal runs.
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
        /// Puts the timer into the components container so Dispose releases it, and starts it at
        /// once with a 1000 ms interval. The panel is fixed at 640 by 480 pixels with auto-scaling
        /// off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SensorPanel_PyroUSB";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
