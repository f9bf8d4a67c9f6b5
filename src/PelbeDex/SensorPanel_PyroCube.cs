/*
 * Shows one settings or readout page at a time for a PyroCube device inside a fixed 640x480
 * control, with a small history stack for back navigation. The constructor builds the shared state
 * (lock state, units, two chart series and a data logger with two temperature parameters) and then
 * opens the temperature page. Each page is handed ChangePage as a callback so it can request the
 * next page, and the previous page is removed from Controls. A one-second timer samples raw and
 * filtered temperature into the series, which outlive page switches, and redraws the graph page
 * only while it is showing. UpdateData forwards a refresh to the current page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;
using PelbeDex.Properties;

namespace PelbeDex
{
    public class SensorPanel_PyroCube : MiddleClass
    {
        private const int MaxGraphPointCount = 86400; // stores 24 hours of readings at 1 sample per second
        /// <summary>
        /// The same instance is passed to the temperature, unlock and password pages.
        /// </summary>
        protected LockControl Unlocked;
        protected Units units;
        /// <summary>
        /// The single page currently in Controls; each navigation removes it and puts a newly built
        /// page in its place.
        /// </summary>
        private UpdateableUserControl Page;
        private System.ComponentModel.IContainer components = null;
        private Timer timer1;
        /// <summary>
        /// Raw (data1) and filtered (data2) temperature history, held here rather than in the graph
        /// page so samples keep accumulating while other pages are shown.
        /// </summary>
        System.Windows.Forms.DataVisualization.Charting.Series data1, data2;
        public RalsaRo.GenericModbusDevice _device;
        protected DataLogging logger;
        /// <summary>
        /// Counts samples added; once trimming starts it is held at MaxGraphPointCount.
        /// </summary>
        int pointcount = 0;

        // This checks if a given ID code belongs to our family
        public override bool IsType(string id)
        {
            // The two-argument string.Compare is case-sensitive and culture-aware; a null id
            // compares unequal to a non-null code and gives false.
            if (string.Compare(id, OEM_Info.OEM.PyroCube) == 0)
                return true;
            else
                return false;
        }
        public SensorPanel_PyroCube(GenericModbusDevice device)
        {
            // Runs first because it creates the timer and the container that Dispose later
            // releases.
            InitializeComponent();
            Unlocked = new LockControl();
            // -1 marks an empty history, so the first push in ChangePage lands at index 0.
            PageIndex = -1;
            // Ten slots bound the history depth; each forward navigation uses one more slot.
            PageList = new PageListItem[10];
            _device = device;
            data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            data2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            units = new Units();
            logger = new DataLogging();
            logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");
            // Both logged values are read from the device by name ("Temperature", "FilteredTemp"),
            // bounded by the device's RangeMin and RangeMax and shown through the shared units.
            logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            logger.AddParameter(new FloatLogParameter("Hold Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
            // Comes last because the temperature page is built from _device, Unlocked, units and
            // logger, which must all exist by now.
            ChangePage(PageListItem.P_Temperature);
        }

        /// <summary>
        /// Index of the current page in PageList, moved like a stack pointer by ChangePage.
        /// </summary>
        protected int PageIndex;
        protected PageListItem[] PageList;
        /// <summary>
        /// Updates the history first, then rebuilds the page that PageList[PageIndex] names.
        /// Example: history [Temperature, Settings, OutputSettings] at index 2 with P_BackTwo gives
        /// index 0 and a new temperature page. A back request deeper than the history, such as
        /// P_BackTwo at index 1, is pushed as if it were a page; the default branch then shows a
        /// message and pops it, leaving the index and the shown page unchanged.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // A value of -1005, for example, becomes -5 before the navigation checks below.
            if ((int)newpage <= -1001)
            {
                newpage += 1000; // Allows the locked pages to keep the same number, so this doesn't need altering with each addition
            }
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
                // After the message the switch still runs and rebuilds the page at index 0.
                MessageBox.Show("Error changing page", OEM_Info.OEM.PyroCube, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Any other value is a forward navigation: push it, then show it.
                PageIndex++;
                PageList[PageIndex] = newpage;
            }

            switch (PageList[PageIndex])
            {
                case PageListItem.P_Temperature:
                    // Removing the old page before adding the new one keeps a single page in
                    // Controls; every case repeats this at position (0, 0).
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Temperature(_device, ChangePage, Unlocked, units, logger);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Settings:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_PyroCubeSettings(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_InputSettings:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_InputSettings(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_OutputSettings:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_OutputSettings(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_OutputTemperature:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_OutputTemperature(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_PolarityOnError:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_PolarityOnError(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_OutputType:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_OutputType(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Averaging:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Averaging(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_PeakHold:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_PeakHold(_device, ChangePage);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Emissivity:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Emissivity(_device, ChangePage, units);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_4to20mA:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_4to20mA(_device, ChangePage, units);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Correction:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Correction(_device, ChangePage, units);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Unlock:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Unlock(ChangePage, Unlocked);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Password:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_Password(ChangePage, Unlocked);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_Graph:
                    if (Page != null) Controls.Remove(Page);
                    // The graph page gets the long-lived series, so it opens with all the history
                    // gathered so far.
                    Page = new Panel_Graph(ChangePage, data1, data2, units, logger);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                case PageListItem.P_DataLogging:
                    if (Page != null) Controls.Remove(Page);
                    Page = new Panel_DataLogging(ChangePage, logger);
                    Page.Location = new Point(0, 0);
                    Controls.Add(Page);
                    break;

                default:
                    MessageBox.Show("Page not yet implemented", OEM_Info.OEM.PyroCube, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Popping the entry restores the previous index; Page is not replaced, so the
                    // old page stays visible.
                    PageIndex--;
                    break;
            }
        }


        public override void UpdateData()
        {
            // Page is assigned by the constructor's first ChangePage call, so this guards calls
            // made before that point.
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable", OEM_Info.OEM.PyroCube, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Only the current page is refreshed; pages that were navigated away from have already
            // been removed.
            Page.UpdateData();
        }


        /// <summary>
        /// Runs once per second on the UI thread and casts the device to PelbemexPyroCube, so any
        /// other device type throws here.
        /// </summary>
        private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            var dev = (PelbemexPyroCube)_device;
            // Rounds down to a whole second (10,000,000 ticks of 100 ns), so 12:00:05.45 becomes
            // 12:00:05.00 and each sample sits on a whole-second X value.
            DateTime point = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % (10000000)), DateTime.Now.Kind);
            data1.Points.AddXY(point, dev.data.Temperature);
            data2.Points.AddXY(point, dev.data.FilteredTemp);
            pointcount++;
            // Once the count reaches the limit, each tick removes the oldest point from both
            // series after adding the new one, so the history stops growing.
            if (pointcount >= MaxGraphPointCount)
            {
                data1.Points.RemoveAt(0);
                data2.Points.RemoveAt(0);
                pointcount = MaxGraphPointCount;
            }
            // The series are sampled on every tick, but the graph is redrawn only while the graph
            // page is showing.
            if (Page.IsType("Panel_Graph"))
            {
                (Page as Panel_Graph).UpdateGraph(data1, data2);
            }
        }

        /// <summary>
        /// The timer is owned by components, so disposing the container stops sampling before the
        /// base control is disposed.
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
        /// The timer starts enabled at 1000 ms, so ticks begin once the message loop runs; the
        /// panel has a fixed 640x480 size with no auto-scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SensorPanel_PyroCube
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SensorPanel_PyroCube";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
