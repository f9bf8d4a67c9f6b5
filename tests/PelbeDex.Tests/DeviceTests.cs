using System.Linq;
using PelbeDex.LookupTables;
using RalsaRo;
using Xunit;
using CalibrationStatus = RalsaRo.PelbemexModbusDevice.CalibrationStatus;

namespace PelbeDex.Tests
{
    /// <summary>
    /// Devices joined to an InterfaceRequestList as the program joins them, with FakeInterface as
    /// the far end.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// PyroMini addresses step by 2 (address = byte offset into the block read from start), while
        /// FakeInterface keys a read's registers by start + i.
        /// </summary>
        static void SetPyroMini(FakeInterface wire, int start, int address, ushort value)
        {
            wire.Registers[start + (address - start) / 2] = value;
        }

        static PelbemexPyroMini PyroMini(FakeInterface wire, InterfaceRequestList list)
        {
            var device = new PelbemexPyroMini(1, list);
            // 0x50 query, main read, calibration read.
            for (int i = 0; i < 4; i++)
                list.Process();
            return device;
        }

        [Fact]
        public void PyroMiniDecodesTheBlocksItReads()
        {
            var wire = new FakeInterface();
            SetPyroMini(wire, 0x00, 0x10, 1234);            // FilteredTemp, tenths
            SetPyroMini(wire, 0x00, 0x14, 9500);            // Emissivity, ten-thousandths
            SetPyroMini(wire, 0x00, 0x1A, 50);              // AveragePeriod, twentieths of a second
            SetPyroMini(wire, 0x3E, 0x48, 1050);            // kO, thousandths

            var device = PyroMini(wire, new InterfaceRequestList(wire));

            Assert.True(device.DataValid());
            Assert.Equal(123.4f, (float)device.Get("FilteredTemp"), 3);
            Assert.Equal(0.95f, (float)device.Get("Emissivity"), 4);
            Assert.Equal(2.5f, (float)device.Get("AveragePeriod"), 3);
            Assert.Equal(1.05f, (float)device.Get("kO"), 4);
        }

        /// <summary>
        /// Sensor type 0 calibrates on the 8-14 table, any other type on the 2.0-2.6 table. Signals
        /// made from the right table give gain 1 and offset 0; the other table's would not.
        /// </summary>
        [Theory]
        [InlineData(0x00, typeof(LookUp_8to14_Heimann))]
        [InlineData(0xE0, typeof(LookUp_2_2um))]
        public void PyroMiniCalibratesOnTheTableForItsType(byte sensorIdByte2, System.Type table)
        {
            var wire = new FakeInterface();
            SetPyroMini(wire, 0x00, 0x04, sensorIdByte2);   // sensor type in the high nibble
            SetPyroMini(wire, 0x3E, 0x48, 1000);            // kO = 1
            var device = PyroMini(wire, new InterfaceRequestList(wire));
            var lookup = (LookUp)System.Activator.CreateInstance(table);
            float va = lookup.Crunch(25f, false), vl = lookup.Crunch(50f, false), vh = lookup.Crunch(200f, false);

            var result = device.Command("Calibrate", 25f, 50f, 1f, vl - va, 200f, 1f, vh - va);

            Assert.Equal(CalibrationStatus.CalibrationOK, result);
        }

        /// <summary>
        /// Two equal calibration points give no gain, so the calibration is refused.
        /// </summary>
        [Fact]
        public void PyroMiniRefusesTwoEqualCalibrationPoints()
        {
            var wire = new FakeInterface();
            SetPyroMini(wire, 0x3E, 0x48, 1000);            // kO = 1
            var device = PyroMini(wire, new InterfaceRequestList(wire));

            var result = device.Command("Calibrate", 25f, 100f, 1f, 0.5f, 100f, 1f, 0.5f);

            Assert.Equal(CalibrationStatus.CalibrationOutOfRange, result);
        }

        /// <summary>
        /// A PyroMiniBus compensation write lands in registers 5-7 and is read back by the next poll.
        /// </summary>
        [Fact]
        public void PyroMiniBusWriteReachesTheFarEndAndReadsBack()
        {
            var wire = new FakeInterface();
            var list = new InterfaceRequestList(wire);
            var device = new PelbemexPyroMiniBus(1, list);
            list.Process();

            device.Command("WriteCompensation", 0.95f, 23.5f, true);
            for (int i = 0; i < 8; i++)
                list.Process();

            Assert.Equal(1, wire.Registers[5]);
            Assert.Equal(235, wire.Registers[6]);
            Assert.Equal(9500, wire.Registers[7]);
            Assert.Equal(0.95f, (float)device.Get("Emissivity"), 4);
            Assert.Equal(23.5f, (float)device.Get("ReflectedTemp"), 3);
            Assert.False((bool)device.Command("WritePending"));
            Assert.False((bool)device.Command("WriteError"));
        }

        /// <summary>
        /// With the far end silent, the write is given up after its tenth attempt and reported once,
        /// and the main poll blanks its fields.
        /// </summary>
        [Fact]
        public void PyroMiniBusGivesUpAWriteAndBlanksAReadThatKeepFailing()
        {
            var wire = new FakeInterface();
            wire.Registers[14] = 300;                       // FilteredTemp 30.0
            var list = new InterfaceRequestList(wire);
            var device = new PelbemexPyroMiniBus(1, list);
            for (int i = 0; i < 6; i++)
                list.Process();
            Assert.Equal(30.0f, (float)device.Get("FilteredTemp"), 3);

            for (int i = 0; i < 80; i++)
                wire.Results.Enqueue(Interface_Returns.R_MB_TO);
            device.Command("WriteCompensation", 0.95f, 23.5f, true);
            for (int i = 0; i < 60; i++)
                list.Process();

            Assert.Equal(10, wire.Sent.Count(r => r.address2 == 5 && r.data2 != null));
            Assert.True((bool)device.Command("WriteError"));
            Assert.False((bool)device.Command("WriteError"));
            Assert.Null(device.Get("FilteredTemp"));
            Assert.False(device.DataValid());
        }

        /// <summary>
        /// An exception reply to the calibration read is counted by code, and PyroMiniBus answers it
        /// by queueing the unlock write to register 0x80.
        /// </summary>
        [Fact]
        public void PyroMiniBusUnlocksAfterACalibrationReadException()
        {
            var wire = new FakeInterface { Exception = Interface_Exception_Codes.IllegalDataAddress };
            wire.Results.Enqueue(Interface_Returns.R_MB_OK);    // unlock and main read
            wire.Results.Enqueue(Interface_Returns.R_MB_EX);    // calibration read
            var list = new InterfaceRequestList(wire);
            new PelbemexPyroMiniBus(1, list);

            for (int i = 0; i < 4; i++)
                list.Process();

            Assert.Equal(1, list.Diagnostics.ExceptionCount);
            Assert.Equal(1, list.Diagnostics.IllegalDataAddressCount);
            Assert.Contains(wire.Sent.Skip(2), r => r.address2 == 0x80 && r.data1 == null && r.data2[0] == 0xCA);
        }

        /// <summary>
        /// ExTempMini polls both parts of its calibration block, so the calibration pages get gain
        /// and the PCB serial number.
        /// </summary>
        [Fact]
        public void ExTempMiniReadsItsCalibrationBlock()
        {
            var wire = new FakeInterface();
            wire.Registers[1031] = 0x3FA0;                  // Gain 1.25, high word (byte 1036)
            wire.Registers[1072] = 1001;                    // PCB serial no. (byte 1088)
            var list = new InterfaceRequestList(wire);
            var device = new PelbemexExTempMini(125, list);

            for (int i = 0; i < 6; i++)
                list.Process();

            Assert.Equal(1.25f, (float)device.Get("Gain"));
            Assert.Equal(1001u, (uint)device.Get("PCB_SerialNo"));
        }

        /// <summary>
        /// A sensor's own codes name what it holds: ExTemp's calibration record names field of
        /// view 3 close focus, as its list does, and PyroUSB 5.1 lists its fields of view with no
        /// type passed and its range as RangeMin and RangeMax give it.
        /// </summary>
        [Fact]
        public void SensorsAnswerForTheirOwnCodes()
        {
            var wire = new FakeInterface();
            wire.Registers[2] = 0x0300;                     // ExTemp SenFOV 3, byte 5
            var extemp = Ui.Connected(list => new PelbemexExTemp(125, list), wire);
            Assert.Contains(",CF,", (string)extemp.Command("GetCalRecord"));

            wire = new FakeInterface();
            wire.Registers[0] = 23;                         // PyroUSB 5.1
            var usb = Ui.Connected(list => new PelbemexPyroUSB(1, list), wire);
            Assert.Single((PelbemexFieldOfView[])usb.Command("GetFOVs"));
            var range = ((PelbemexTemperatureRange[])usb.Command("GetTemperatureRanges", null)).Single();
            Assert.Equal((float)usb.Get("RangeMin"), range.RangeLow);
            Assert.Equal((float)usb.Get("RangeMax"), range.RangeHigh);
        }

        /// <summary>
        /// FibreMini reads its periods in tenths of a second, and a head reads both object
        /// temperatures, each from its own register.
        /// </summary>
        [Fact]
        public void FibreMiniAndHeadDecodeEachValueFromItsOwnRegister()
        {
            var wire = new FakeInterface();
            wire.Registers[20] = 25;                        // AveragePeriod, tenths
            var fibre = Ui.Connected(list => new PelbemexFibreMini(1, list), wire);
            // The unlock write is decoded too, so one more pass reads the block.
            fibre.RequestList().Process();
            Assert.Equal(2.5f, (float)fibre.Get("AveragePeriod"), 3);

            wire = new FakeInterface();
            wire.Registers[6] = 250;                        // To1, tenths
            wire.Registers[7] = 300;                        // To2
            var head = Ui.Connected(list => new PelbemexHead(1, list), wire);
            Assert.Equal(30f, (float)head.Get("To2"), 3);
        }

        /// <summary>
        /// PyroCube shows the correction it holds once it has read its first full cycle.
        /// </summary>
        [Fact]
        public void PyroCubeReadsItsCorrectionInTheFirstCycle()
        {
            var wire = new FakeInterface();
            wire.Registers[539] = 1250;                     // CorrectionGain, thousandths
            wire.Registers[540] = unchecked((ushort)-25);   // CorrectionOffset, tenths
            var cube = Ui.Connected(list => new PelbemexPyroCube(1, list), wire);

            Assert.Equal(1.25f, (float)cube.Get("CorrectionGain"), 3);
            Assert.Equal(-2.5f, (float)cube.Get("CorrectionOffset"), 3);
        }

        /// <summary>
        /// Writes land on the registers they name: PyroCouple's output type, and ExTempMini's DAC
        /// calibration over its word-addressed link.
        /// </summary>
        [Fact]
        public void WritesLandOnTheRegistersTheyName()
        {
            var wire = new FakeInterface();
            var couple = Ui.Connected(list => new PelbemexPyroCouple(1, list), wire);
            couple.Command("WriteOutputType", (ushort)2);
            couple.RequestList().Process();
            Assert.Equal(2, wire.Registers[1]);

            wire = new FakeInterface();
            var mini = Ui.Connected(list => new PelbemexExTempMini(1, list, true), wire);
            mini.Command("WriteDCC", 0.25f, 0.75f);
            mini.RequestList().Process();
            Assert.Equal(0.25f, System.BitConverter.ToSingle(System.BitConverter.GetBytes(wire.Registers[524] | wire.Registers[525] << 16), 0));
        }

        /// <summary>
        /// A refresh ends once the blocks that the sensor has are read again: CI5413 below
        /// revision 1.03 has no range block, and PyroMiniBus behind the gateway no calibration
        /// block, so it also refuses to calibrate without kO.
        /// </summary>
        [Fact]
        public void RefreshEndsWhereABlockIsNotPolled()
        {
            var ci = Ui.Connected(list => new PelbemexCI5413(1, list));
            ci.Command("Refresh");
            for (int i = 0; i < 10; i++)
                ci.RequestList().Process();
            Assert.False((bool)ci.Command("WritePending"));

            var bus = Ui.Connected(list => new PelbemexPyroMiniBus(1, list, 0x1000));
            bus.Command("Refresh");
            for (int i = 0; i < 10; i++)
                bus.RequestList().Process();
            Assert.False((bool)bus.Command("WritePending"));
            Assert.Equal(CalibrationStatus.CalibrationOutOfRange, bus.Command("Calibrate", 25f, 50f, 1f, 0.1f, 200f, 1f, 0.5f));
        }
    }
}
