/*
 * Sensor readings, a compensation write and an error status are checked over PC/SC against a
 * reader found at run time. ReaderName opens a context just long enough to take the first reader's
 * name. Run pumps the request list until a condition holds or three seconds pass. Connect uses Run
 * to wait for a full read of the device.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    /// <summary>
    /// PyroNFC through NFC_Interface as the sensor list joins them, against the reader stand-in
    /// (libwinscard.so) and the tag memory beside it (winscard-tag.txt).
    /// </summary>
    public class PyroNFCTests
    {
        static string ReaderName()
        {
            int context = 0, length = 0;
            ModWinsCard.SCardEstablishContext((int)ModWinsCard.SCARD_SCOPE.USER, 0, 0, ref context);
            // With a null buffer, SCardListReaders only reports the length needed. The second call
            // fills a buffer of that size.
            ModWinsCard.SCardListReaders(context, null, null, ref length);
            byte[] names = new byte[length];
            ModWinsCard.SCardListReaders(context, null, names, ref length);
            ModWinsCard.SCardReleaseContext(context);
            // The buffer holds zero-terminated names, so reading up to the first zero gives the
            // first reader.
            return Encoding.ASCII.GetString(names, 0, Array.IndexOf(names, (byte)0));
        }

        static GenericModbusDevice Connect(InterfaceRequestList list)
        {
            var device = new PelbemexPyroNFC(list);
            Run(list, device.DataValid);
            return device;
        }

        static void Run(InterfaceRequestList list, Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // A timeout does not fail here, so callers assert the outcome afterwards.
            while (!done() && clock.ElapsedMilliseconds < 3000)
            {
                list.Process();
                // The short sleep gives the reader time between polls.
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void ReadsSettingsReadingsAndCalibrationOffTheTag()
        {
            using (var list = new InterfaceRequestList(new NFC_Interface(ReaderName())))
            {
                // Connect returns even if the three seconds ran out, so the next line checks the
                // data is valid.
                var device = Connect(list);

                Assert.True(device.DataValid());
                Assert.Equal(152.4f, (float?)device.Get("Temperature"));
                Assert.Equal(24.6f, (float?)device.Get("SensorTemp"));
                Assert.Equal(-20.0f, (float?)device.Get("T_Low"));
                Assert.Equal(2.0f, (float?)device.Get("HoldPeriod"));
                // Get returns an object, so this unboxing cast only succeeds if the value is boxed
                // as a uint.
                Assert.Equal(23456u, (uint)device.Get("SerialNo"));
                Assert.Equal(1.0f, (float?)device.Get("kO"));
            }
        }

        [Fact]
        public void WrittenCompensationReadsBack()
        {
            using (var list = new InterfaceRequestList(new NFC_Interface(ReaderName())))
            {
                var device = Connect(list);

                device.Command("WriteCompensation", 0.9f, 30.0f, true);
                // The write is pumped until WritePending clears. WriteError and the values read
                // back then show its result.
                Run(list, () => !(bool)device.Command("WritePending"));

                Assert.False((bool)device.Command("WriteError"));
                Assert.Equal(0.9f, (float?)device.Get("Emissivity"));
                Assert.Equal(30.0f, (float?)device.Get("ReflectedTemp"));
                // The true passed to WriteCompensation reads back as 1.
                Assert.Equal((ushort)1, (ushort)device.Get("ReflectedOnOff"));
            }
        }

        [Fact]
        public void StatusOtherThan9000IsAnException()
        {
            var wire = new NFC_Interface(ReaderName());
            // Page 0xFF lies beyond the tag's memory.
            wire.SendRequest(new InterfaceRequest { command = (byte)Interface_Commands.ReadHoldingRegisters, address1 = 0xFF, quantity1 = 32, data1 = new byte[64] });
            wire.Dispose();

            // A card status word other than 90 00 is reported as R_MB_EX, and the mode returns to
            // idle. Both can still be read after Dispose.
            Assert.Equal(Interface_Returns.R_MB_EX, wire.GetStatus());
            Assert.Equal(Interface_Modes.M_MB_IDLE, wire.GetMode());
        }
    }
}
