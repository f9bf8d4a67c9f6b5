/*
 * Hosts one device's screens inside a fixed 640×480 control, showing one page panel at a time and
 * sampling two temperatures once a second for a graph. ChangePage keeps a ten-slot history of page
 * ids indexed by PageIndex. For the selected id it builds a fresh panel and hands it ChangePage as
 * its navigation callback, so panels steer navigation by passing ids back. The lock state, units,
 * logger and the two chart series are created once in the constructor and passed to the panels
 * that need them, so they outlive every page change. timer1 appends a second-aligned point to both
 * series on each tick, keeps them just under one day of samples, and hands them to the page when
 * it is the graph panel; UpdateData forwards outside refreshes to whichever page is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PelbeDex
{
    /// <summary>
    /// Every page panel is placed at (0,0), and the switch in ChangePage keeps at most one of them
    /// in Controls at a time.
    /// </summary>
    public class SensorPanel_PyroMiniBus : MiddleClass
    {
        /// <summary>
        /// A single LockControl passed to the temperature, detailed, unlock and password panels;
        /// because it lives here, whatever state it holds is kept across page changes.
        /// </summary>
        protected LockControl Unlocked;
        protected Units units;

        /// <summary>
        /// The panel currently shown; it is replaced each time ChangePage reaches a case, and is
        /// null only before the first page is built.
        /// </summary>
        private UpdateableUserControl Page;

        /// <summary>
        /// Sample history for the graph, kept by this control rather than by Panel_Graph so points
        /// keep accumulating while other pages are shown; data1 takes the unfiltered and data2 the
        /// filtered temperature.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series data1, data2;
        /// <summary>
        /// With timer1 ticking every 1000 ms this cap equals one day of samples; timer1_Tick shows
        /// how it is applied.
        /// </summary>
        const int MaxGraphPointCount = 24 * 60 * 60;

        protected DataLogging logger;
        public RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// History stack of page ids with ten slots (indices 0 to 9); PageIndex is the slot of the
        /// page shown and starts at -1, so the first push lands in slot 0.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        /// <summary>
        /// Counts points added to each series, then stays pinned at MaxGraphPointCount once the cap
        /// is reached.
        /// </summary>
        private int pointcount;

        private IContainer components;
        /// <summary>
        /// Created enabled in InitializeComponent and owned by components, so disposing the
        /// container in Dispose stops the sampling.
        /// </summary>
        private Timer timer1;

        /// <summary>
        /// Matches only the exact OEM id string; string.Compare here is case-sensitive and
        /// culture-aware.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, OEM_Info.OEM.PyroMiniBus) == 0) return true;
            return false;
        }

        /// <summary>
        /// InitializeComponent enables timer1 first, but a Forms timer raises Tick only through the
        /// UI message loop, so both series exist before the first tick. The RangeMin and RangeMax
        /// values are read from the device once, here; the sensor-temperature entry uses a fixed
        /// -20 in place of RangeMin. The final ChangePage puts P_Temperature in slot 0 as the root
        /// of the history.
        /// </summary>
        public SensorPanel_PyroMiniBus(RalsaRo.GenericModbusDevice device)
        {
            InitializeComponent();
            Unlocked = new LockControl();
            PageIndex = -1;
            PageList = new PageListItem[10];
            _device = device;
            data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            data2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            units = new Units();
            logger = new DataLogging();
            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false, units, false));
            ChangePage(PageListItem.P_Temperature);
        }

        /// <summary>
        /// Removes the current page from Controls and disposes it, and does nothing before the
        /// first page exists. Only the P_Temperature and P_Settings cases call it; the other cases
        /// remove the old page without disposing it.
        /// </summary>
        public void FinalisePage()
        {
            if (Page != null)
            {
                Controls.Remove(Page);
                Page.Dispose();
            }
        }

        /// <summary>
        /// P_Previous, P_BackTwo and P_BackThree pop one, two or three entries when at least that
        /// many lie below the current one, and any other id is pushed. The page at PageIndex is
        /// then rebuilt. For example, with history [Temperature, Settings, Modbus] at index 2,
        /// P_BackTwo moves to index 0 and builds a new temperature panel.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // Ids of -1001 or below are shifted up by 1000 before anything else, so -1003 is
            // handled as -3.
            if ((int)newpage <= -1001) newpage = (PageListItem)((int)newpage + 1000);

            if ((PageIndex > 0) && (newpage == PageListItem.P_Previous))
            {
                PageIndex--;
            }
            else if ((PageIndex > 1) && (newpage == PageListItem.P_BackTwo))
            {
                PageIndex -= 2;
            }
            else if ((PageIndex > 2) && (newpage == PageListItem.P_BackThree))
            {
                PageIndex -= 3;
            }
            else if ((PageIndex <= 0) && (newpage == PageListItem.P_Previous))
            {
                // P_Previous on the root page leaves PageIndex unchanged, so after this message
                // the switch rebuilds the page already shown.
                MessageBox.Show("Error changing page", OEM_Info.OEM.PyroMiniBus, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Any id not handled above is pushed here, including P_BackTwo or P_BackThree with
                // too little history. Such an id has no case in the switch, so the default branch
                // pops it again.
                PageIndex++;
                PageList[PageIndex] = newpage;
            }

            // Every case builds a new panel, even when returning to an earlier page, and passes
            // ChangePage as its callback.
            switch (PageList[PageIndex])
            {
                case PageListItem.P_Temperature:
                    {
                        FinalisePage();
                        Page = new Panel_Temperature(_device, ChangePage, Unlocked, units, logger);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

               case PageListItem.P_Emissivity:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Emissivity(_device, ChangePage, units);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_Processing:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Processing(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_Graph:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Graph(ChangePage, data1, data2, units, logger);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;


                 case PageListItem.P_Calibration:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_CalibrationParams(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                 case PageListItem.P_TempDetailed:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Detailed(_device, ChangePage, Unlocked, units, logger);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_Settings:
                    {
                        FinalisePage();
                        Page = new Panel_Settings(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;


                case PageListItem.P_Unlock:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Unlock(ChangePage, Unlocked);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_Password:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Password(ChangePage, Unlocked);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_SerialNo_FOV:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_SerialNo_FOV(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_DataLogging:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_DataLogging(ChangePage, logger);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_CalibrationSettings:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_CalibrationSettings_v2(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_ModbusAddress:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_Modbus(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;


                case PageListItem.P_CalibrationSequence:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_CalibrationSequence(_device, ChangePage,units);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;
                // default
                default:
                    {
                        // For ids without a case, the decrement undoes the push made above, so
                        // PageIndex again names the panel still shown. The caption here is
                        // OEM_Info.OEM.ExTemp.
                        MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PageIndex--;
                    }
                    break;
            }
        }

        /// <summary>
        /// Forwards the refresh to the current page; the message branch only covers the time before
        /// the constructor's first ChangePage has built a page.
        /// </summary>
        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", OEM_Info.OEM.PyroMiniBus, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Page.UpdateData();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // A cast that throws if the device is not a PelbemexPyroMiniBus.
            var _dev = (RalsaRo.PelbemexPyroMiniBus)_device;
            //
            // refine timestamp so that it is on one-second boundary 
            //
            DateTime TimeStamp = new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % (10000L * 1000L), DateTime.Now.Kind);

            // The timestamp drops the sub-second part: 10,000 ticks per millisecond times 1000 is
            // one second, so Ticks of 28,456,789 leave a remainder of 8,456,789 and become
            // 20,000,000, exactly 2 s. Both series use that same X value, so their points stay
            // paired.
            data1.Points.AddXY(TimeStamp, _dev.data.Temperature);
            data2.Points.AddXY(TimeStamp, _dev.data.FilteredTemp);

            pointcount++;
            // On the add that brings the count to 86,400, the oldest point of each series is
            // dropped and the count is pinned. After that, every tick adds one point and removes
            // one, holding each series at 86,399 points.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }

            // Points are added whatever page is shown; only a current graph panel is handed the
            // series to redraw.
            if (Page.IsType("Panel_Graph"))
            {
                (Page as Panel_Graph).UpdateGraph(data1, data2);
            }
        }

        /// <summary>
        /// components owns timer1, so disposing it here ends the ticks; the current page is a child
        /// control and is left to base.Dispose.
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
        /// Fixed 640 by 480 with AutoScaleMode.None so the panel is not rescaled; timer1 starts
        /// enabled at 1000 ms, the period that makes MaxGraphPointCount one day of samples.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // SensorPanel_PyroMiniBus
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "SensorPanel_PyroMiniBus";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
