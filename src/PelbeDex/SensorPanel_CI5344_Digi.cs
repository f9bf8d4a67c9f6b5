/*
 * Hosts one device's pages in a 640x480 area and keeps a one-second sample history. ChangePage
 * keeps a stack of page ids, pushing new ids or popping one to three levels for the back ids. It
 * then swaps the shown child control for a fresh panel built for the id on top. The panels share
 * the device, units, lock state, logger and chart series, and they receive ChangePage so they can
 * navigate. timer1 ticks each second: it appends raw and filtered temperature to both series,
 * trims them to about a day, and hands them to the graph page when that page is shown. UpdateData
 * forwards to the current page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PelbeDex
{
    public partial class SensorPanel_CI5344_Digi : MiddleClass
    {
        /// <summary>
        /// 86,400 samples is one day at the timer's one-per-second rate.
        /// </summary>
        const int MaxGraphPointCount = 60 * 60 * 24;



        /// <summary>
        /// The temperature, detailed, unlock and password pages share this one instance, so they
        /// all see the same lock state.
        /// </summary>
        protected LockControl Unlocked;
        protected Units units;
        private UpdateableUserControl Page;


        /// <summary>
        /// Raw (data1) and filtered (data2) temperature histories live here and not in the graph
        /// page. Sampling therefore goes on while other pages are shown, and each new graph page
        /// starts with the full history.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Series data1;
        private System.Windows.Forms.DataVisualization.Charting.Series data2;

        /// <summary>
        /// The temperature, graph, detailed and data logging pages share this logger.
        /// </summary>
        protected DataLogging logger;

        public RalsaRo.GenericModbusDevice _device;

        /// <summary>
        /// Stack of page ids; PageIndex is the top slot, or -1 when the stack is empty. Its depth
        /// is bounded by the array's ten slots.
        /// </summary>
        protected PageListItem[] PageList;
        protected int PageIndex;

        /// <summary>
        /// Counts appended samples and is held at MaxGraphPointCount once it gets there.
        /// </summary>
        int pointcount;
         

        public override bool IsType(string id)
        {
            if (String.Compare(id, "CI5344") == 0)
            {
                return true;
            }

            return false;
        }



        public SensorPanel_CI5344_Digi(RalsaRo.GenericModbusDevice device)
        {
            InitializeComponent();
            Unlocked = new LockControl(); //always unlock
            // Starting at -1 puts the first push from the constructor in slot 0.
            PageIndex = -1;
            PageList = new PageListItem[10];

            _device = device;


            data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            data2 = new System.Windows.Forms.DataVisualization.Charting.Series();

            units = new Units();

            logger = new DataLogging();
            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

            // Limits for these parameters come from the device's RangeMin and RangeMax, except the
            // sensor temperature's lower limit, which is fixed at -20.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20.0f, (float)_device.Get("RangeMax"), false, units, false));

            // Pushes the root page. A P_Previous while the root is on top shows an error instead
            // of popping.
            ChangePage(PageListItem.P_Temperature);


        }


        public void ChangePage(PageListItem newpage)
        {
            // Ids at or below -1001 are shifted up by 1000 before matching; for example, -1001
            // becomes -1.
            if ((int)newpage <= -1001)
            {
                newpage += 1000;
            }

            // A back id pops only when the stack is deep enough. For example, P_BackTwo at
            // PageIndex 1 fails its check and is pushed like a new id; it then reaches the final
            // else, which reports it and pops it again.
            if (PageIndex > 0 && newpage == PageListItem.P_Previous)
            {
                PageIndex--;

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
                // No pop happens here, and the panel for the current top id is built again below.
                MessageBox.Show("Error changing page", "CI5344", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else
            {
                PageIndex++;
                PageList[PageIndex] = newpage;
            }


            // Each branch removes the current child and builds a new panel, so going back rebuilds
            // the earlier page with fresh state instead of restoring the old instance.
            if ((int)PageList[PageIndex] == (int)PageListItem.P_Temperature)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Temperature(_device, ChangePage, Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Emissivity)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Emissivity(_device, ChangePage, units);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Processing)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Processing(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Graph)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Graph(ChangePage, data1, data2, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Calibration)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_CalibrationParams(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_TempDetailed)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Detailed(_device, ChangePage, Unlocked, units, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Settings)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Settings(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Unlock)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Unlock(ChangePage, Unlocked);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_Password)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Password(ChangePage, Unlocked);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_SerialNo_FOV(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DataLogging)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_DataLogging(ChangePage, logger);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSettings)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_CalibrationSettings_v2(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_Modbus(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_DCC)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_DCCParams(_device, ChangePage);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_4to20mA)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_4to20mA(_device, ChangePage, units);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else if (PageList[PageIndex] == PageListItem.P_CalibrationSequence)
            {
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }
                Page = new Panel_CalibrationSequence(_device, ChangePage, units);
                Page.Location = new Point(0, 0);
                this.Controls.Add(Page);
            }
            else
            {
                MessageBox.Show("Page not yet implemented",
                        OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Undoes the push made above; no control was removed, so the previously shown page
                // stays on screen.
                PageIndex--;
            }
        }


        public override void UpdateData()
        {
            // Guards against an UpdateData call made before any page has been created.
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", "CI5344", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Page.UpdateData();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            // This cast requires _device to be this concrete type; any other device type throws
            // InvalidCastException on every tick.
            RalsaRo.PelbemexCI5344_Digi device = (RalsaRo.PelbemexCI5344_Digi)_device;

            // Truncates the timestamp to the whole second and keeps its kind; for example,
            // 12:00:05.734 becomes 12:00:05.000.
            DateTime t = new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % System.TimeSpan.TicksPerSecond, DateTime.Now.Kind);
            data1.Points.AddXY(t, device.data.Temperature);
            data2.Points.AddXY(t, device.data.FilteredTemp);

            pointcount++;
            // On the 86,400th tick each series reaches 86,400 points and its oldest point is
            // removed, leaving 86,399. From then on each tick adds one point and removes one.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;

            }


            // Only the graph page receives the updated series; other pages are not touched by this
            // timer.
            if (Page.IsType("Panel_Graph"))
            {
                ((Panel_Graph)(Page)).UpdateGraph(data1, data2);
            }

            
        }
    }
}
