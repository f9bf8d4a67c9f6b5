/*
 * Tests the serial Modbus interfaces against a scripted device on a socat pseudo-terminal pair.
 * PtyPair checks each frame the interface sends byte for byte, then writes back a chosen reply
 * with its CRC, either at once or after a delay. Open builds Modbus, Modbus2 or FTDI_Modbus on the
 * near end; for FTDI it first points the stubbed driver's device list at that end. The tests cover
 * a read through InterfaceRequestList, register writes and the 0x50 query, how wrong, exception,
 * late and missing replies set the interface's status, and the FTDI adapter search in MainWindow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    /// <summary>
    /// A pseudo-terminal pair made by socat: the interface under test opens Near, and the test
    /// plays the device on Far.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        public readonly string Near;
        readonly string _dir;
        readonly Process _socat;
        readonly SerialPort _far;

        public PtyPair()
        {
            _dir = Path.Combine(Path.GetTempPath(), "pelbedex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            Near = _dir + "/near";
            string far = _dir + "/far";
            // raw and echo=0 stop the ptys from translating bytes or echoing the interface's
            // frames back to it.
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Near} pty,raw,echo=0,link={far}") { UseShellExecute = false });
            for (int i = 0; i < 300 && !(File.Exists(Near) && File.Exists(far)); i++)
                Thread.Sleep(10);
            // The 2 s read timeout makes Expect throw, rather than hang, when the interface sends
            // fewer bytes than expected.
            _far = new SerialPort(far) { ReadTimeout = 2000 };
            _far.Open();
        }

        /// <summary>
        /// Checks the next frame the interface sent (given without its CRC) and answers it with
        /// reply (CRC appended; none when null).
        /// </summary>
        public void Expect(string request, string reply, int delay = 0)
        {
            byte[] expected = Frame(request);
            byte[] got = new byte[expected.Length];
            // SerialPort.Read can return fewer bytes than asked, so this loops until the whole
            // expected frame has arrived.
            for (int n = 0; n < got.Length;)
                n += _far.Read(got, n, got.Length - n);
            Assert.Equal(BitConverter.ToString(expected), BitConverter.ToString(got));
            // The delay lets a test answer after the interface's reply timeout; a null reply
            // leaves the request unanswered.
            Thread.Sleep(delay);
            if (reply != null)
                _far.Write(Frame(reply), 0, Frame(reply).Length);
        }

        /// <summary>
        /// Hex bytes plus their CRC-16/MODBUS, low byte first.
        /// </summary>
        public static byte[] Frame(string hex)
        {
            byte[] pdu = hex.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();
            // CRC-16/MODBUS starts at 0xFFFF and shifts right, XOR-ing in 0xA001 whenever the bit
            // shifted out is 1. For 01 03 00 00 00 0A this gives 0xCDC5, sent as C5 CD.
            int crc = 0xFFFF;
            foreach (byte b in pdu)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return pdu.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        public void Dispose()
        {
            _far.Close();
            _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(_dir, true);
        }
    }

    public class ModbusTests
    {
        static PelbemexInterface Open(string kind, string port)
        {
            if (kind == "FTDI")
            {
                Environment.SetEnvironmentVariable("FTDI_STUB_DEVICES", "FT0061|PyroUSB|" + port);
                return new FTDI_Modbus("FT0061", 9600, Parity.None, StopBits.One, 8, false, false);
            }
            if (kind == "Modbus2")
            {
                Modbus2 modbus2 = new Modbus2(port, 9600, Parity.None, StopBits.One, 8, false, false);
                modbus2.SetDelay(1);
                return modbus2;
            }
            return new Modbus(port, 9600, Parity.None, StopBits.One, 8, false, false);
        }

        static void WaitIdle(PelbemexInterface iface)
        {
            // Polls for up to about 3 s; an interface that never goes idle is caught by the status
            // assertions that follow.
            for (int i = 0; i < 300 && iface.GetMode() != Interface_Modes.M_MB_IDLE; i++)
                Thread.Sleep(10);
        }

        [Theory]
        [InlineData("Modbus")]
        [InlineData("FTDI")]
        public void ReadThroughTheRequestList(string kind)
        {
            using (var pair = new PtyPair())
            using (var list = new InterfaceRequestList(Open(kind, pair.Near)))
            {
                bool finished = false;
                var data = new byte[6];
                // As the assertion below checks, index1 = 2 places the two registers from byte 2
                // of data, each low byte first. Reply registers 0x1234 and 0xABCD give { 0, 0,
                // 0x34, 0x12, 0xCD, 0xAB }, leaving bytes 0 and 1 at zero.
                list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, address1 = 0, quantity1 = 2, data1 = data, index1 = 2, onfinish = arg => { finished = true; return 0; } });

                list.Process();
                // The request is on the wire but not yet answered, so the list reports busy until
                // a later Process finds the reply.
                Assert.Equal(Interface_Status.StatusBusy, list.Status());
                // Pins Frame's CRC to a known value, so that the frames built from it below are
                // right.
                Assert.Equal("01-03-00-00-00-0A-C5-CD", BitConverter.ToString(PtyPair.Frame("01 03 00 00 00 0A")));
                pair.Expect("01 03 00 00 00 02", "01 03 04 12 34 AB CD");
                for (int i = 0; i < 300 && !finished; i++)
                {
                    Thread.Sleep(10);
                    list.Process();
                }

                Assert.Equal(1, list.Diagnostics.GoodCommCount);
                Assert.Equal(new byte[] { 0, 0, 0x34, 0x12, 0xCD, 0xAB }, data);
            }
        }

        [Theory]
        [InlineData(16, "01 10 00 05 00 02 04 12 34 AB CD", "01 10 00 05 00 02", true)]
        [InlineData(6, "01 06 00 05 12 34", "01 06 00 05 12 34", false)]
        [InlineData(0x50, "01 50", "01 50 01", false)]
        public void WritesAndQueriesGoOnTheWire(byte command, string request, string reply, bool readBack)
        {
            using (var pair = new PtyPair())
            {
                var iface = Open("Modbus", pair.Near);
                var data = new byte[4];
                // data2 holds each register low byte first, and the wire carries it high byte
                // first: { 0x34, 0x12, 0xCD, 0xAB } goes out as 12 34 AB CD. Function 6 sends only
                // the first register, and 0x50 sends only slave and function. Only the function-16
                // row sets data1, so only it expects a two-register read from address 0
                // afterwards.
                iface.SendRequest(new InterfaceRequest { command = command, slave = 1, address2 = 5, quantity2 = 2, data2 = new byte[] { 0x34, 0x12, 0xCD, 0xAB }, data1 = readBack ? data : null, quantity1 = 2 });

                pair.Expect(request, reply);
                if (readBack)
                    pair.Expect("01 03 00 00 00 02", "01 03 04 00 07 00 08");
                WaitIdle(iface);

                Assert.Equal(Interface_Returns.R_MB_OK, iface.GetStatus());
                // Without a read-back, data stays all zero; with one, the reply's 00 07 00 08
                // lands as { 7, 0, 8, 0 }.
                Assert.Equal(readBack ? new byte[] { 7, 0, 8, 0 } : new byte[4], data);
                iface.Dispose();
            }
        }

        /// <summary>
        /// Rows: 01 83 02 is an exception reply to function 3 with code 2. A reply from slave 2, or
        /// one with a byte count of 4 for one register, is a mismatch. A missing reply, or one 400
        /// ms late, times out on Modbus, while the Modbus2 row expects the late reply to be
        /// accepted.
        /// </summary>
        [Theory]
        [InlineData("Modbus", "01 83 02", 0, Interface_Returns.R_MB_EX, Interface_Exception_Codes.IllegalDataAddress)]
        [InlineData("Modbus", "01 03 02 00 07 00", 0, Interface_Returns.R_MB_CRC, Interface_Exception_Codes.NoException)]
        [InlineData("Modbus", "02 03 02 00 07", 0, Interface_Returns.R_MB_MM, Interface_Exception_Codes.NoException)]
        [InlineData("Modbus", "01 03 04 00 07 00 08", 0, Interface_Returns.R_MB_MM, Interface_Exception_Codes.NoException)]
        [InlineData("Modbus", null, 0, Interface_Returns.R_MB_TO, Interface_Exception_Codes.NoException)]
        [InlineData("Modbus", "01 03 02 00 07", 400, Interface_Returns.R_MB_TO, Interface_Exception_Codes.NoException)]
        [InlineData("Modbus2", "01 03 02 00 07", 400, Interface_Returns.R_MB_OK, Interface_Exception_Codes.NoException)]
        [InlineData("FTDI", "01 83 02", 0, Interface_Returns.R_MB_EX, Interface_Exception_Codes.IllegalDataAddress)]
        public void BadAndLateRepliesSetTheStatus(string kind, string reply, int delay, Interface_Returns result, Interface_Exception_Codes code)
        {
            using (var pair = new PtyPair())
            {
                var iface = Open(kind, pair.Near);
                iface.SendRequest(new InterfaceRequest { command = 3, slave = 1, quantity1 = 1, data1 = new byte[2] });

                // A CRC row's last byte stands in for a wrong CRC.
                pair.Expect("01 03 00 00 00 01", reply, delay);
                WaitIdle(iface);

                Assert.Equal(result, iface.GetStatus());
                Assert.Equal(code, iface.GetExceptionCode());
                iface.Dispose();
            }
        }

        [Fact]
        public void SearchListsTheFtdiAdapters()
        {
            using (var pair = new PtyPair())
            {
                // Both adapters share one pty. The test expects the one named PyroUSB_USBName to
                // be listed as OEM.PyroUSB and the other under its own description, each with its
                // serial number.
                Environment.SetEnvironmentVariable("FTDI_STUB_DEVICES", $"FT0061|{OEM_Info.OEM.PyroUSB_USBName}|{pair.Near};FT0062|HID Tester|{pair.Near}");
                using (var window = new MainWindow())
                {
                    Ui.Call(window, "RefreshConnectionList");
                    // port_info_list is private, so it is read by reflection after the refresh has
                    // filled it.
                    var ports = (PortInfo[])typeof(MainWindow).GetField("port_info_list", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);

                    Assert.Contains(ports, p => p.description == OEM_Info.OEM.PyroUSB && p.comport == pair.Near && p.serialno == "FT0061");
                    Assert.Contains(ports, p => p.description == "HID Tester" && p.comport == pair.Near && p.serialno == "FT0062");
                }
            }
        }
    }
}
