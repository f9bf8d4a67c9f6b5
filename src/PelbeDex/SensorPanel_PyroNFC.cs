/*
 * Runs one device's screens inside a fixed 640×480 control: a page-history stack decides which
 * panel is shown, and a one-second timer samples two temperatures into chart series. ChangePage
 * builds each page and passes itself to the new panel as the callback the panel uses to ask for
 * the next page id or a back step. LockControl, Units, DataLogging and both Series are made once
 * in the constructor and handed to panels, so their contents persist while panels come and go. The
 * timer keeps each series just under 86,400 points and pushes them to the graph panel when it is
 * shown, and UpdateData relays outside refreshes to the current page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// The identity check and most error captions use the literal "PyroNFC"; at most one panel at a
    /// time is in Controls, placed at (0,0).
    /// </summary>
    public class SensorPanel_PyroNFC : MiddleClass
    {
        /// <summary>
        /// A single LockControl instance passed to the temperature, detailed, unlock and password
        /// panels; since it lives here, its state outlasts each panel.
        /// </summary>
        protected LockControl Unlocked;
        /// <summary>
        /// One Units object handed to several panels and to each log parameter, so all of them use
        /// the same instance.
        /// </summary>
        protected Units units;

        /// <summary>
        /// The panel now in Controls; ChangePage swaps it and UpdateData asks it to refresh.
        /// </summary>
        private UpdateableUserControl Page;

        /// <summary>
        /// Unfiltered (data1) and filtered (data2) temperature history kept by this control rather
        /// than by the graph panel, so sampling goes on whatever page is shown.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series data1, data2;
        const int MaxGraphPointCount = 24 * 60 * 60;

        /// <summary>
        /// Configured once in the constructor and shared with the temperature, graph, detailed and
        /// data-logging panels.
        /// </summary>
        protected DataLogging logger;
        public RalsaRo.GenericModbusDevice _device;
        /// <summary>
        /// Page-id history of ten slots; PageIndex is the slot of the page shown, and it is -1
        /// until the constructor pushes the first page into slot 0.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;
        /// <summary>
        /// Number of points in each series until the cap is reached, then held at
        /// MaxGraphPointCount.
        /// </summary>
        private int pointcount;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A Forms timer enabled at 1000 ms and owned by components, so it is disposed with the
        /// container in Dispose.
        /// </summary>
        private Timer timer1;

        /// <summary>
        /// True only for the exact string "PyroNFC"; string.Compare here is case-sensitive and
        /// culture-aware.
        /// </summary>
        public override bool IsType(string id)
        {
            if (string.Compare(id, "PyroNFC") == 0) return true;
            return false;
        }

        /// <summary>
        /// InitializeComponent enables timer1 first, but its Tick is delivered through the message
        /// loop, so data1 and data2 already exist when it fires. RangeMin and RangeMax are read
        /// from the device once, here, and the third log entry uses a fixed -20 in place of
        /// RangeMin. Ending with ChangePage(P_Temperature) makes that page slot 0, the root of the
        /// history.
        /// </summary>
        public SensorPanel_PyroNFC(RalsaRo.GenericModbusDevice device)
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
        /// Resolves a navigation request against the history stack, then builds a new panel for the
        /// page at PageIndex. A back request pops only when at least that many entries lie below
        /// the current one. For example, at index 1 P_BackTwo fails its test and is pushed to slot
        /// 2. It then hits the default case and is popped again, leaving the shown page in place.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // Ids of -1001 or below are mapped up by 1000 before anything else, so -1002 becomes
            // -2; higher ids pass through unchanged.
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
                // P_Previous on the root page keeps PageIndex, so after this message the switch
                // below rebuilds the root page as a fresh panel.
                MessageBox.Show("Error changing page", "PyroNFC", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Pushes can only use slots 0 to 9 of PageList.
                PageIndex++;
                PageList[PageIndex] = newpage;
            }

            // Each case removes the old panel from Controls without disposing it, creates a new
            // one with ChangePage as its callback, places it at the origin and adds it.
            switch (PageList[PageIndex])
            {
                case PageListItem.P_Temperature:
                    {
                        if (Page != null) this.Controls.Remove(Page);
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
                        if (Page != null) this.Controls.Remove(Page);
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

                // P_DCC and P_4to20mA are handled here but not by SensorPanel_PyroMiniBus.
                case PageListItem.P_DCC:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_DCCParams(_device, ChangePage);
                        Page.Location = new Point(0, 0);
                        this.Controls.Add(Page);
                    }
                    break;

                case PageListItem.P_4to20mA:
                    {
                        if (Page != null) this.Controls.Remove(Page);
                        Page = new Panel_4to20mA(_device, ChangePage, units);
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
                        // For unknown ids, the decrement removes the entry just pushed, so the
                        // current panel stays and PageIndex names it again. The caption here is
                        // OEM_Info.OEM.ExTemp, not "PyroNFC".
                        MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PageIndex--;
                    }
                    break;
            }
        }

        /// <summary>
        /// Relays a refresh to the current page; the message branch only covers the time before any
        /// page has been built.
        /// </summary>
        public override void UpdateData()
        {
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", "PyroNFC", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Page.UpdateData();
        }

        /// <summary>
        /// Called once a second on the UI thread by timer1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // A cast that throws if the device is not a PelbemexPyroNFC. The result is not used
            // afterwards.
            var _dev = (RalsaRo.PelbemexPyroNFC)_device;
            //
            // refine timestamp so that it is on one-second boundary 
            //
            DateTime TimeStamp = new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % (10000L * 1000L), DateTime.Now.Kind);

            // TimeStamp is cut to the whole second: 10000 × 1000 = 10,000,000 ticks is one second,
            // so 73,219,004 ticks become 70,000,000. The values come through the generic Get using
            // the same keys the logger uses.
            data1.Points.AddXY(TimeStamp, (float)_device.Get("Temperature"));
            data2.Points.AddXY(TimeStamp, (float)_device.Get("FilteredTemp"));

            pointcount++;
            // On the add that brings the count to 86,400, the oldest point of each series is
            // removed. From then on every tick adds one point and removes one, holding each series
            // at 86,399 points.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }

            // Only a shown graph panel receives the updated series; with any other page the points
            // simply accumulate.
            if (Page.IsType("Panel_Graph"))
            {
                (Page as Panel_Graph).UpdateGraph(data1, data2);
            }
        }

        /// <summary>
        /// components owns timer1, so disposing it here is where sampling stops.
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
        /// Fixed 640×480 size with no auto-scaling; timer1 starts enabled, so sampling begins as
        /// soon as the UI thread runs its message loop.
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
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // SensorPanel_PyroNFC
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "SensorPanel_PyroNFC";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
