/*
 * Hosts one full-size page at a time for a CI5413 device and keeps a history of visited pages so
 * panels can step back one, two or three pages. The constructor sets up state shared across pages
 * (lock control, units, a logger with three temperature parameters, two chart series) and then
 * shows the first page. Every panel receives ChangePage as its callback and calls it to switch
 * pages, and each switch replaces the shown panel with a newly built one. A one-second timer
 * appends filtered and sensor temperatures to the series whatever page is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// this is the main SensorPanel for the CI5413 Circuit modular
    /// </summary>
    public class SensorPanel_CI5413 : MiddleClass
    {
        #region will go in base class

        /// <summary>
        /// One instance is handed to the temperature, detailed, unlock and password panels, so all
        /// of them work on the same lock state.
        /// </summary>
        protected LockControl Unlocked;
        /// <summary>
        /// A single Units instance goes to the logger parameters and to every panel that takes one,
        /// so they share it across page switches.
        /// </summary>
        protected Units units;
        /// <summary>
        /// Cap on points per series: at one tick per second (timer interval 1000 ms), 86400 points
        /// span 24 hours.
        /// </summary>
        private const int MaxGraphPointCount = 86400;
        /// <summary>
        /// The panel on screen. It is replaced, never reused, on every page change that matches a
        /// known page.
        /// </summary>
        private UpdateableUserControl Page;

        /// <summary>
        /// Both series are created once and outlive page changes, so the timer keeps adding points
        /// while other pages are shown, and a newly built graph panel starts with the whole
        /// history.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series data1;
        private System.Windows.Forms.DataVisualization.Charting.Series data2 = null;
        protected DataLogging logger = null;

        #endregion

        #region Circuit Specifics
        
        /// <summary>
        /// returns this device
        /// </summary>
        public RalsaRo.GenericModbusDevice _device = null;

        /// <summary>
        /// Page history used as a stack: PageIndex marks the entry on screen, and entries above it
        /// are left from pages stepped back from until the next push overwrites them. Holds at most
        /// ten entries, indexes 0 to 9.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        /// <summary>
        /// Counts ticks up to MaxGraphPointCount, then stays pinned at that cap.
        /// </summary>
        private int pointcount = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Matches only the exact string CI5413, using String.Compare's default case-sensitive
        /// comparison.
        /// </summary>
        public override bool IsType(string id)
        {
            if (String.Compare(id, "CI5413") == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region code for the SensorPanel_CI5413

        /// <summary>
        /// Order matters. _device must be set before the logger parameters read RangeMin and
        /// RangeMax from it, and the series, units and logger must exist before ChangePage builds
        /// the first panel. The timer enabled in InitializeComponent is a Windows Forms timer, so
        /// its first tick waits for the message loop.
        /// </summary>
        public SensorPanel_CI5413(RalsaRo.GenericModbusDevice device)
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call.
            Unlocked = new LockControl();

            // -1 means an empty history; the ChangePage call at the end pushes the first page into
            // slot 0.
            PageIndex = -1;
            PageList = new PageListItem[10]; //loosley set at 10 to prevent errors
            
            _device = device;

            this.data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.data2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            units = new Units();
            logger = new DataLogging();

            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

            // Each parameter names a device value to sample, a one-decimal display format, and
            // bounds from the device's RangeMin and RangeMax. The sensor temperature below instead
            // uses a fixed lower bound of -20.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false,
                                units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false,
                                units, false));
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false,
                                units, false));

            ChangePage(PageListItem.P_Temperature);
        }

        /// <summary>
        /// Back requests move PageIndex down the history. Any other request is pushed as a new
        /// entry, including two or three back steps when fewer pages lie behind. The entry at
        /// PageIndex then picks the panel class to build, and each branch returns once the new
        /// panel is added.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // used for going back one page
            if ((int)newpage <= -1001)
            {
                // Shifts the value up by 1000 before the back-navigation checks, e.g. -1001
                // becomes -1 and -1003 becomes -3.
                newpage = newpage + 1000;
            }
            // Example: with history [Temperature, Emissivity, Graph] and PageIndex 2, P_Previous
            // gives 1 and rebuilds Emissivity, and P_BackTwo gives 0 and rebuilds Temperature.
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
                // The index is left unchanged, so the code below rebuilds the page at the current
                // entry.
                MessageBox.Show("Error changing page", "CI5413", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else //adding/changing a page
            {
                PageIndex++;
                PageList[PageIndex] = newpage;
            }
            // Compares against enum value 0, which is also what every never-written PageList slot
            // holds; it selects the temperature panel.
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

                // The graph panel gets the live series objects rather than the device, so it shows
                // the history built by timer1_Tick.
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
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSettings)
            {
                if (Page != null)
                    this.Controls.Remove((Control)Page);

                Page = new Panel_CalibrationSettings_v2(_device, ChangePage);
                Page.Location = new System.Drawing.Point(0, 0);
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
                // Reached when the entry matches no known page. After a push, this step back
                // returns PageIndex to the page still on screen. The unmatched value stays in its
                // slot until a later push overwrites it.
                MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                PageIndex--;
            }
        }

        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", "CI5413", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            Page.UpdateData();
        }

        #region code unique to SensorPanel_CI5413

        /// <summary>
        /// Runs once per second on the UI thread. Each tick stamps the readings with the time cut
        /// to whole seconds, appends one point per series and trims the oldest once the cap is
        /// reached. The graph is refreshed only when that page is on screen.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Throws an InvalidCastException if the panel was built with a device that is not a
            // PelbemexCI5413.
            RalsaRo.PelbemexCI5413 myDevice = (RalsaRo.PelbemexCI5413)_device;
            DateTime rightNow = DateTime.Now;
            // Drops the sub-second ticks: at 10:15:30.742 the remainder is 7,420,000 of
            // TicksPerSecond 10,000,000, leaving 10:15:30.000. Kind is kept.
            DateTime rightNow2 = new DateTime(rightNow.Ticks - (rightNow.Ticks % TimeSpan.TicksPerSecond), rightNow.Kind);

            // The first series plots FilteredTemp and the second SensorTemp, both read from the
            // device's data object.
            data1.Points.AddXY(rightNow2, myDevice.data.FilteredTemp);
            data2.Points.AddXY(rightNow2, myDevice.data.SensorTemp);
            pointcount++;
            // When the count first reaches 86400, the oldest point is dropped from each series.
            // From then on every tick adds one point and removes one, so the series length stays
            // fixed.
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
        /// The components container owns timer1, so disposing it also releases the timer before the
        /// base class disposes the rest.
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
        /// Creates the timer inside the components container so Dispose releases it, and starts it
        /// ticking every 1000 ms. The panel is fixed at 640 by 480 pixels with auto-scaling off.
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
