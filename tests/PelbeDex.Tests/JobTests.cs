/*
 * Drives the user's jobs end to end against a scripted sensor. Sensor seeds the FakeInterface
 * register map and pumps the request list, so the PyroMiniBus starts with known values. Each test
 * then acts on a window, form or page and checks the result in the wire's registers, in a
 * control's text or in a file. Settings pages only queue their writes, so Settle must run the list
 * before any register is asserted. Private handlers and fields are reached by reflection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    /// <summary>
    /// The user's jobs through the program's own windows and pages, joined as MainWindow joins them,
    /// with a PyroMiniBus on FakeInterface as the sensor.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Registers are seeded before the device is built so that its first reads find them. The
        /// Process passes then let those reads complete, since the fake answers each request at
        /// once.
        /// </summary>
        static PelbemexPyroMiniBus Sensor(FakeInterface wire, InterfaceRequestList list)
        {
            wire.Registers[0] = 0x11;                       // PyroMiniBus
            wire.Registers[7] = 9500;                       // Emissivity
            wire.Registers[14] = 1234;                      // FilteredTemp 123.4
            var device = new PelbemexPyroMiniBus(1, list);
            for (int i = 0; i < 6; i++)
                list.Process();
            return device;
        }

        /// <summary>
        /// Runs the list enough times for the requests queued by an Apply to reach the wire. The
        /// assertions that follow read the registers these writes leave.
        /// </summary>
        static void Settle(InterfaceRequestList list)
        {
            for (int i = 0; i < 8; i++)
                list.Process();
        }

        [Fact]
        public void ConnectShowsTheSensorsPanelAndClosingReleasesThePort()
        {
            var wire = new FakeInterface();
            var list = new InterfaceRequestList(wire);
            var connected = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, Sensor(wire, list), 1);
            // The port holds the same wire as the device, so closing the window can be checked
            // through wire.Disposed.
            var port = new ConnectedPort("", "/dev/ttyUSB0", wire, list, true);
            port.AddDevice(connected);

            using (var window = new MainWindow())
            {
                Ui.Call(window, "AddSensor_Callback", connected, new[] { port });
                Assert.Single(window.Controls.OfType<SensorPanel_PyroMiniBus>());

                // The close is sent as a user close with cancel set to false. In that case the
                // window is expected to release the port and go back to the splash panel.
                Ui.Call(window, "SplashScreen_FormClosing", window, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Assert.True(wire.Disposed);
                Assert.Empty(window.Controls.OfType<SensorPanel_PyroMiniBus>());
                Assert.Single(window.Controls.OfType<Panel_Splash>());
            }
        }

        /// <summary>
        /// The sensor list opens PyroCube's port with the settings confirmed in its port dialog.
        /// The form's worker is swapped for an idle one, so only the port that Apply builds is
        /// looked at.
        /// </summary>
        [Fact]
        public void SensorListOpensPyroCubeWithTheConfirmedPortSettings()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            ConnectedPort[] ports = null;
            using (var form = new Form_SensorList())
            {
                // ShowForm is given a callback that does nothing and a ports reference that starts
                // null. Only the form's own port list is read back afterwards.
                form.ShowForm((d, p) => { }, new PortInfo("", "/dev/ttyUSB99", "", null), ref ports);
                Ui.Find<ListView>(form, "listView1").Items.Cast<ListViewItem>().Single(r => r.Text == OEM_Info.OEM.PyroCube).Selected = true;
                ((Dialog_UARTparams)typeof(Form_SensorList).GetField("port_settings", field).GetValue(form)).Setup(19200, Parity.Even, StopBits.One);
                typeof(Form_SensorList).GetField("port_settings_changed", field).SetValue(form, true);   // OK in the dialog
                typeof(Form_SensorList).GetField("backgroundWorker1", field).SetValue(form, new BackgroundWorker());

                Ui.Call(form, "ApplyButton_Click", form, EventArgs.Empty);

                // Single also asserts that Apply built exactly one port.
                var port = ((ConnectedPort[])typeof(Form_SensorList).GetField("_connected_port_list", field).GetValue(form)).Single();
                // The private fields come back boxed, so Assert.Equal compares them with Equals,
                // and the field's type must match the type of the expected value.
                Assert.Equal(19200, typeof(Modbus).GetField("_Baud", field).GetValue(port.pelbemex_interface));
                Assert.Equal(Parity.Even, typeof(Modbus).GetField("_Parity", field).GetValue(port.pelbemex_interface));
                Assert.Equal(StopBits.One, typeof(Modbus).GetField("_StopBits", field).GetValue(port.pelbemex_interface));
                port.Dispose();
            }
        }

        [Fact]
        public void LiveTemperatureShowsTheReadingAndTogglesItsUnit()
        {
            var wire = new FakeInterface();
            var list = new InterfaceRequestList(wire);
            using (var panel = new SensorPanel_PyroMiniBus(Sensor(wire, list)))
            {
                var page = panel.Controls.OfType<Panel_Temperature>().Single();
                var label = Ui.Find<Label>(page, "TemperatureLabel");

                panel.UpdateData();
                // FilteredTemp 1234 is held in tenths, so it shows as 123.4.
                Assert.Equal("123.4", label.Text);

                Ui.Call(page, "TemperatureLabel_Click", label, EventArgs.Empty);
                panel.UpdateData();
                // After the click the unit is toggled: 123.4 × 9 / 5 + 32 = 254.12, shown with one
                // decimal as 254.1.
                Assert.Equal("254.1", label.Text);
            }
        }

        [Fact]
        public void SettingsPagesWriteWhatIsEnteredToTheSensor()
        {
            var wire = new FakeInterface();
            var list = new InterfaceRequestList(wire);
            var device = Sensor(wire, list);
            ChangePageDelegate stay = p => { };

            using (var page = new Panel_Emissivity(device, stay, new Units()))
            {
                Ui.Find<TextBox>(page, "EmissivityText").Text = "0.85";
                Ui.Find<TextBox>(page, "ReflectedTempText").Text = "20";
                Ui.Call(page, "ApplyButton_Click", page, EventArgs.Empty);
                Settle(list);
                // 0.85 is stored as 8500. Register 7 held 9500 before, so the write can be seen.
                Assert.Equal(8500, wire.Registers[7]);
                // The reflected temperature of 20 is written in tenths as 200.
                Assert.Equal(200, wire.Registers[6]);
            }

            using (var page = new Panel_Processing(device, stay))
            {
                Ui.Find<TextBox>(page, "AveragePeriodText").Text = "2.5";
                Ui.Find<TextBox>(page, "HoldPeriodText").Text = "10";
                Ui.Call(page, "ApplyButton_Click", page, EventArgs.Empty);
                Settle(list);
                // Periods are written in tenths: an average of 2.5 becomes 25 and a hold of 10
                // becomes 100.
                Assert.Equal(25, wire.Registers[10]);
                Assert.Equal(100, wire.Registers[9]);
            }

            using (var page = new Panel_Modbus(device, stay))
            {
                Ui.Find<TextBox>(page, "AddressText").Text = "7";
                Ui.Call(page, "ApplyButton_Click", page, EventArgs.Empty);
                Settle(list);
                // The Modbus address is stored as entered, so 7 lands in register 4.
                Assert.Equal(7, wire.Registers[4]);
            }
        }

        [Fact]
        public void DataLoggingWritesTheReadingsToItsFile()
        {
            var wire = new FakeInterface();
            var device = Sensor(wire, new InterfaceRequestList(wire));
            // A fresh GUID name keeps runs apart, and the file is deleted in finally.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            var logger = new DataLogging();
            // The parameter reads the device's FilteredTemp and formats it with F1, which gives
            // the 123.4 checked below.
            logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", device, "FilteredTemp", -20f, 500f, false, new Units(), false));
            // Both values are read before logging starts and written back in finally. Whatever
            // StartLogging leaves in them therefore does not reach other tests.
            int samples = logger._NoOfSamples, period = logger._SamplePeriod;
            try
            {
                Assert.Equal(0, logger.StartLogging(file, "Sampled Data", 10, 1));
                Assert.True(logger.IsLogging());
                // Finishing right after the start must still leave the title, the column name and
                // a 123.4 reading in the file.
                logger.FinishLogging();

                Assert.False(logger.IsLogging());
                string text = File.ReadAllText(file);
                Assert.StartsWith("Sampled Data", text);
                Assert.Contains("Filtered Temperature", text);
                Assert.Contains("123.4", text);
            }
            finally
            {
                logger._NoOfSamples = samples;
                logger._SamplePeriod = period;
                File.Delete(file);
            }
        }
    }
}
