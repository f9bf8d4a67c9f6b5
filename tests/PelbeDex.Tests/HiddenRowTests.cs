/*
 * Runs each hidden sensor-list row end to end over a pseudo-terminal pair made by socat. The
 * Python sensor script serves the row's .dev file on the far end, and the program's interface
 * opens the near end: through the stubbed FTDI driver for three rows, and as plain Modbus for
 * RSPro. The test polls the request list until the device first decodes valid data. It then adds
 * the sensor to a MainWindow and checks that exactly one MiddleClass panel of the matching type
 * appears and shows the expected temperature text. The finally block kills both processes and
 * deletes the temporary directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    /// <summary>
    /// The sensor list's hidden rows (all_sensors is off) have no user path: these tests join each
    /// one as its row in Form_SensorList does, against the stand-in sensor with the row's data file,
    /// and MainWindow opens its panel on the stand-in's reading.
    /// </summary>
    public class HiddenRowTests
    {
        [Theory]
        [InlineData("CI5344_Digi", "210.2")]
        [InlineData("CI5413", "121.1")]
        [InlineData("PyroCouple", "134.6")]
        [InlineData("RSPro", "345.7")]
        public void HiddenRowOpensItsPanelOnTheSensorsReading(string row, string shown)
        {
            // Walks up from the test binary's folder to the first folder that holds
            // stubs/sensor/sensor.py, and takes that folder as the repository root.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs/sensor/sensor.py")))
                root = Path.GetDirectoryName(root);
            string dir = Path.Combine(Path.GetTempPath(), "pelbedex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string near = dir + "/near", far = dir + "/far";
            var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={near} pty,raw,echo=0,link={far}") { UseShellExecute = false });
            // Waits up to 300 × 10 ms, about 3 s, for socat to create both links; it does not fail
            // here if they never appear.
            for (int i = 0; i < 300 && !(File.Exists(near) && File.Exists(far)); i++)
                Thread.Sleep(10);
            var sensor = Process.Start(new ProcessStartInfo("python3", $"{root}/stubs/sensor/sensor.py {root}/stubs/sensor/devices/{row}.dev {far}") { UseShellExecute = false });
            // The stubbed FTDI class reads this variable on every call, so setting it before
            // FTDI_Modbus is built makes serial FT0001 open the near pty.
            Environment.SetEnvironmentVariable("FTDI_STUB_DEVICES", "FT0001|USB Serial Converter|" + near);
            try
            {
                PelbemexInterface MB1;
                InterfaceRequestList IRL;
                ConnectedDevice device;
                switch (row)
                {
                    case "CI5344_Digi":
                        MB1 = new FTDI_Modbus("FT0001", 19200, Parity.None, StopBits.One, 8, false, false);
                        IRL = new InterfaceRequestList(MB1);
                        device = new ConnectedDevice(OEM_Info.OEM.CI5344_Digi, new PelbemexCI5344_Digi(1, IRL), 1);
                        break;
                    case "CI5413":
                        MB1 = new FTDI_Modbus("FT0001", 9600, Parity.None, StopBits.Two, 8, false, true);
                        IRL = new InterfaceRequestList(MB1);
                        device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexCI5413(1, IRL), 1);
                        break;
                    case "PyroCouple":
                        MB1 = new FTDI_Modbus("FT0001", 2400, Parity.None, StopBits.One, 8, false, true);
                        IRL = new InterfaceRequestList(MB1);
                        device = new ConnectedDevice("PyroCouple", new PelbemexPyroCouple(1, IRL), 1);
                        break;
                    default:
                        // RS Pro opens the pty path directly through Modbus rather than through
                        // the FTDI driver.
                        MB1 = new Modbus(near, 9600, Parity.None, StopBits.One, 8, false, false);
                        IRL = new InterfaceRequestList(MB1);
                        device = new ConnectedDevice("RS Pro", new PelbemexRSPro(1, IRL), 1);
                        break;
                }
                var port = new ConnectedPort("", near, MB1, IRL, true);
                port.AddDevice(device);
                // As the sensor list's worker: poll until the first good decode.
                for (int i = 0; i < 1000 && !device.device.DataValid(); i++)
                {
                    IRL.Process();
                    Thread.Sleep(10);
                }
                Assert.True(device.device.DataValid());

                using (var window = new MainWindow())
                {
                    Ui.Call(window, "AddSensor_Callback", device, new[] { port });
                    var panel = window.Controls.OfType<MiddleClass>().Single();
                    // The panel type names differ from the row names for RSPro ("RS Pro") and
                    // CI5344_Digi ("CI5344").
                    Assert.True(panel.IsType(row == "RSPro" ? "RS Pro" : row == "CI5344_Digi" ? "CI5344" : row));
                    panel.UpdateData();
                    Assert.Equal(shown, panel.Controls.Find("TemperatureLabel", true).Single().Text);
                    port.Dispose();
                }
            }
            finally
            {
                sensor.Kill();
                socat.Kill();
                // socat is waited for before the directory that holds its links is deleted; the
                // sensor process is only killed.
                socat.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
