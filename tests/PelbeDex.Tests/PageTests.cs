/*
 * Helpers in Ui reach a page's controls and private handlers by reflection and bring a device to
 * valid data against FakeInterface; PageTests then drives three pages with them. Each page gets a
 * change-page delegate that records the pages it asks for, so a test can check navigation without
 * a sensor panel. Device reads and writes go through the request list and show up in the fake
 * wire's Registers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    /// <summary>
    /// Clicks and looks up controls on a page the way a user reaches them.
    /// </summary>
    static class Ui
    {
        public static void Click(Control control)
        {
            // OnClick is protected, so it is invoked by reflection; it raises the control's Click
            // handlers as a user click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers nested controls. Single throws if no control or more than one has
            // the name, and the cast throws if it has another type.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Calls a handler or method of the program's own that the program calls privately.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            // The method is looked up by name alone, so an overloaded name throws
            // AmbiguousMatchException and a missing one throws NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Runs the request list against the fake wire until the device has read a full cycle.
        /// </summary>
        public static T Connected<T>(Func<InterfaceRequestList, T> make, FakeInterface wire = null) where T : GenericModbusDevice
        {
            // A fresh FakeInterface is used unless the caller supplies one with registers already
            // set.
            var list = new InterfaceRequestList(wire ?? new FakeInterface());
            T device = make(list);
            // This allows at most 200 Process calls and stops as soon as the device reports valid
            // data.
            for (int i = 0; i < 200 && !device.DataValid(); i++)
                list.Process();
            Assert.True(device.DataValid());
            return device;
        }
    }

    public class PageTests
    {
        [Theory]
        [InlineData("PyroMini", new[] { PageListItem.P_Emissivity, PageListItem.P_Processing, PageListItem.P_ModbusAddress, PageListItem.P_DataLogging, PageListItem.P_CalibrationSettings })]
        [InlineData("PyroUSB", new[] { PageListItem.P_Emissivity, PageListItem.P_Processing, PageListItem.P_4to20mA, PageListItem.P_DataLogging, PageListItem.P_CalibrationSettings })]
        public void SettingsOffersExactlyThePagesTheDeviceAnswersFor(string model, PageListItem[] expected)
        {
            GenericModbusDevice device = model == "PyroMini"
                ? (GenericModbusDevice)Ui.Connected(list => new PelbemexPyroMini(1, list))
                : Ui.Connected(list => new PelbemexPyroUSB(1, list));
            var opened = new List<PageListItem>();
            var page = new Panel_Settings(device, p => opened.Add(p));
            // Reading Handle forces the window handle to be created, as showing the page would.
            var handle = page.Handle;

            // Buttons are clicked in reading order: top to bottom, then left to right. Hidden
            // buttons and ExitButton are skipped, so opened lists the offered pages in layout
            // order.
            foreach (var button in page.Controls.OfType<BitmapButton>().Where(b => b.Visible && b.Name != "ExitButton").OrderBy(b => b.Top).ThenBy(b => b.Left))
                Ui.Click(button);

            // Compared as numbers: under Mono the enum arrays compare by element type too.
            Assert.Equal(expected.Select(p => (int)p), opened.Select(p => (int)p));
        }

        [Fact]
        public void GraphKeepsThePointsThePanelFeedsIt()
        {
            var device = Ui.Connected(list => new PelbemexPyroMini(1, list));
            var panel = new SensorPanel_PyroMini(device);
            var handle = panel.Handle;
            // This tick runs before the graph page exists, yet its point is kept. That gives 1 + 2
            // = 3 points per series, and Points[2] is the newest.
            Ui.Call(panel, "timer1_Tick", null, EventArgs.Empty);

            panel.ChangePage(PageListItem.P_Graph);
            Ui.Call(panel, "timer1_Tick", null, EventArgs.Empty);
            Ui.Call(panel, "timer1_Tick", null, EventArgs.Empty);

            var chart = Ui.Find<Chart>(panel, "GraphChart");
            Assert.Equal(2, chart.Series.Count);
            Assert.All(chart.Series, s => Assert.Equal(3, s.Points.Count));
            Assert.Equal((double)device.data.Temperature, chart.Series[0].Points[2].YValues[0], 3);
            Assert.Equal((double)device.data.FilteredTemp, chart.Series[1].Points[2].YValues[0], 3);
        }

        [Fact]
        public void PolarityOnErrorReadsAndWritesThroughTheDevice()
        {
            var wire = new FakeInterface();
            // Register 535 starts at 1, which the page shows as Upscale. After Downscale and Apply
            // it holds 0.
            wire.Registers[535] = 1;
            var cube = Ui.Connected(list => new PelbemexPyroCube(1, list), wire);
            var opened = new List<PageListItem>();
            var page = new Panel_PolarityOnError(cube, p => opened.Add(p));
            var handle = page.Handle;
            Assert.True(Ui.Find<BitmapBoolButton>(page, "UpscaleRadioButton").Checked);

            Ui.Click(Ui.Find<BitmapBoolButton>(page, "DownscaleRadioButton"));
            Ui.Click(Ui.Find<BitmapButton>(page, "ApplyButton"));
            // The write, then the read that shows the written value.
            for (int i = 0; i < 3; i++)
                cube.RequestList().Process();
            // The tick lets the page see the finished write, after which it asks for
            // P_FinishPrevious.
            Ui.Call(page, "timer1_Tick", null, EventArgs.Empty);

            Assert.Equal(0, wire.Registers[535]);
            Assert.Equal(PageListItem.P_FinishPrevious, Assert.Single(opened));
        }
    }
}
