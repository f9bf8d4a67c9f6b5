/*
 * Polls one Modbus slave and keeps its readings and settings in two records, data and caldata. The
 * constructor queues one one-shot request and two repeating register reads on the shared request
 * list. The completion callbacks Process and ProcessCal decode the filled byte buffers, low byte
 * first at the lower index, into those records. Each write method packs scaled values into
 * _WriteData or _CalWriteData, queues a single write with InsertNext and raises _WritePending. The
 * ProcessWrite family lowers that count and sets post-write flags that only the next successful
 * read clears, so WritePending stays true until fresh values have been read back. Get and Command
 * give string-keyed access to all of this.
 */
using System;
using System.Runtime.CompilerServices;
using PelbeDex.LookupTables;

namespace RalsaRo
{
    class PelbemexPyroMini : PelbemexModbusDevice
    {
        /// <summary>
        /// Register addresses of the main block. Each field takes one 2-byte slot; Sensorid takes
        /// four bytes (0x02 to 0x05), which is why the next field starts at 0x06.
        /// </summary>
        public enum pyromini_address_t : int{
            aModbusAddr = 0x0000,
            aSensorid = 0x0002,
            aTemperature = 0x0006,
            aSensorTemp = 0x0008,
            aMaxTemp = 0x000A,
            aMinTemp = 0x000C,
            aAverageTemp = 0x000E,
            aFilteredTemp = 0x0010,
            aPCBTemp = 0x0012,
            aEmissivity = 0x0014,
            aReflectedTemp = 0x0016,
            aSystemStatus = 0x0018,
            aAveragePeriod = 0x001A,
            aHoldPeriod = 0x001C,
            aT_Low = 0x001E,
            aT_High = 0x0020,
            aAL1SP = 0x0022,
            aAL1HYS = 0x0024,
            aAL1STA0 = 0x0026,
            aAL2STA0 = 0x0028,
            aAL2SP = 0x002A,
            aAL2HYS = 0x002C
        };
        /// <summary>
        /// Register addresses of the calibration block, which the repeating calibration read starts
        /// at aDACA_Lo.
        /// </summary>
        public enum pyromini_cal_address_t : int
        {
            aDACA_Lo = 0x003E,
            aDACA_Hi = 0x0040,
            aGain = 0x0042,
            aOffset = 0x0044,
            akA = 0x0046,
            akO = 0x0048,
            aThreshold = 0x004A,
            aV_ATS = 0x004C,
            aV_OTS = 0x004E,
            aL_A = 0x0052,
            aL_O = 0x0054,
            aMode = 0x005A
        };
        /// <summary>
        /// Byte offsets of each field inside _ReadData and _WriteData. The values equal the
        /// addresses in pyromini_address_t because the main read starts at address 0 and fills the
        /// buffer from offset 0.
        /// </summary>
        public enum pyromini_index_t : int{
            iModbusAddr = 0x0000,
            iSensorid = 0x0002,
            iTemperature = 0x0006,
            iSensorTemp = 0x0008,
            iMaxTemp = 0x000A,
            iMinTemp = 0x000C,
            iAverageTemp = 0x000E,
            iFilteredTemp = 0x0010,
            iPCBTemp = 0x0012,
            iEmissivity = 0x0014,
            iReflectedTemp = 0x0016,
            iSystemStatus = 0x0018,
            iAveragePeriod = 0x001A,
            iHoldPeriod = 0x001C,
            iT_Low = 0x001E,
            iT_High = 0x0020,
            iAL1SP = 0x0022,
            iAL1HYS = 0x0024,
            iAL1STA0 = 0x0026,
            iAL2STA0 = 0x0028,
            iAL2SP = 0x002A,
            iAL2HYS = 0x002C
        };
        /// <summary>
        /// Byte offsets inside _CalReadData and _CalWriteData, each equal to the calibration
        /// address minus aDACA_Lo; for example aGain 0x42 minus 0x3E gives iGain 4. V_OTS spans
        /// four bytes (0x10 to 0x13), so L_A starts at 0x14.
        /// </summary>
        public enum pyromini_cal_index_t : int{
            iDACA_Lo = 0x0000,
            iDACA_Hi = 0x0002,
            iGain = 0x0004,
            iOffset = 0x0006,
            ikA = 0x0008,
            ikO = 0x000A,
            iThreshold = 0x000C,
            iV_ATS = 0x000E,
            iV_OTS = 0x0010,
            iL_A = 0x0014,
            iL_O = 0x0016,
            iMode = 0x001C
        };

        /// <summary>
        /// Reported through Get. RangeMax is also the divisor that scales kA and kO in ProcessCal.
        /// </summary>
        private const float RangeMin = -20;
        private const float RangeMax = 1000;
        private const float EmissivityMin = 0.2f;
        private const float EmissivityMax = 1.0f;
        /// <summary>
        /// 46 bytes are the 23 two-byte registers of the main read, and 30 bytes are the 15
        /// registers of the calibration read. The last slots, AL2HYS at 44 and Mode at 28, end
        /// exactly at these sizes.
        /// </summary>
        private const int pyromini_memory_size = 46;
        private const int pyromini_cal_memory_size = 30;

        /// <summary>
        /// Each buffer is handed to the request list by reference. The reads fill the read buffers
        /// later, and writes send bytes taken from the write buffers starting at their index.
        /// </summary>
        protected byte[] _ReadData;
        protected byte[] _WriteData;
        protected byte[] _CalReadData;
        protected byte[] _CalWriteData;

        public pyromini_t data;
        public pyromini_cal_t caldata;

        /// <summary>
        /// Counts queued writes whose completion callback has not yet succeeded or reached the
        /// failure limit. It is raised by every Write method and lowered in ProcessWrite,
        /// ProcessModeWrite and ProcessCalWrite.
        /// </summary>
        protected int _WritePending = 0;
        /// <summary>
        /// Set when a main-block write finishes and cleared by the next successful Process, so
        /// callers can wait until the written values have been read back.
        /// </summary>
        protected bool _PostWritePending = false;
        /// <summary>
        /// Calibration-block counterpart of _PostWritePending, cleared by the next successful
        /// ProcessCal.
        /// </summary>
        protected bool _CalPostWritePending = false;
        /// <summary>
        /// Set only by a successful mode write. Process pauses the request list once no write or
        /// post-write read is outstanding.
        /// </summary>
        protected bool _PauseRequestPending = false;
        /// <summary>
        /// A latched flag that WriteError reports once and then clears.
        /// </summary>
        protected bool _WriteError = false;
        /// <summary>
        /// Calibrate picks Table8_0to14_0 when SenType is 0 and Table2_0to2_6 for any other type.
        /// </summary>
        protected LookUp Table8_0to14_0;
        protected LookUp Table2_0to2_6;

        /// <summary>
        /// After construction, nothing in data or caldata is meaningful until the repeating reads
        /// complete; data_valid becomes true only on the first successful Process.
        /// </summary>
        public PelbemexPyroMini(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            id = OEM_Info.OEM.PyroMini;
            data_valid = false;
            data = new pyromini_t();
            caldata = new pyromini_cal_t();

            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;
            Table8_0to14_0 = new LookUp_8to14_Heimann();
            Table2_0to2_6 = new LookUp_2_2um();

            // A one-shot request with command 0x50 and no data buffer, queued ahead of the two
            // polling reads.
            InterfaceRequest iRequest = new InterfaceRequest();
            iRequest.command = 0x50;
            iRequest.slave = SlaveAddress;
            iRequest.repeat = false;
            iRequest.attempt = 0;
            _RequestList.InsertAtEnd(iRequest);

            // The buffers are allocated before the read requests are built because each request
            // keeps the array reference, not a copy.
            _ReadData = new byte[pyromini_memory_size];
            _WriteData = new byte[pyromini_memory_size];
            _CalReadData = new byte[pyromini_cal_memory_size];
            _CalWriteData = new byte[pyromini_cal_memory_size];

            // 0x03 is the Modbus Read Holding Registers function code, the same value as the named
            // constant used for the calibration read below.
            InterfaceRequest iReadRequest = new InterfaceRequest();
            iReadRequest.command = 0x03;
            iReadRequest.slave = SlaveAddress;
            iReadRequest.address1 = (byte)pyromini_address_t.aModbusAddr;
            iReadRequest.data1 = _ReadData;
            iReadRequest.index1 = 0;
            // 23 registers cover addresses 0x00 to 0x2D, which matches pyromini_memory_size of 46
            // bytes.
            iReadRequest.quantity1 = 23;
            iReadRequest.onfinish = Process;
            iReadRequest.repeat = true;
            iReadRequest.attempt = 0;
            _RequestList.InsertAtEnd(iReadRequest);

            InterfaceRequest iCalReadRequest = new InterfaceRequest();
            iCalReadRequest.command = (byte)Interface_Commands.ReadHoldingRegisters;
            iCalReadRequest.slave = SlaveAddress;
            iCalReadRequest.address1 = (byte) pyromini_cal_address_t.aDACA_Lo;
            iCalReadRequest.data1 = _CalReadData;
            iCalReadRequest.index1 = 0;
            // 15 registers fill the 30-byte calibration buffer, from DACA_Lo through Mode.
            iCalReadRequest.quantity1 = 15;
            iCalReadRequest.onfinish = ProcessCal;
            iCalReadRequest.repeat = true;
            iCalReadRequest.attempt = 0;
            _RequestList.InsertAtEnd(iCalReadRequest);


        }

        /// <summary>
        /// Runs as a finalizer, so the garbage collector decides when. It asks the request list to
        /// drop the requests queued for this slave address.
        /// </summary>
        ~PelbemexPyroMini()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
            _CalReadData = null;
            _CalReadData = null;
        }

        /// <summary>
        /// Returns the live array that the repeating read overwrites, so its contents can change
        /// between calls.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Sets both post-write flags, so WritePending reports true until one successful main read
        /// and one successful calibration read have both completed.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending = true;
            _PostWritePending = true;
        }

        /// <summary>
        /// Emissivity, ReflectedTemp and SystemStatus sit in three adjacent registers (0x14, 0x16,
        /// 0x18), so one write of quantity 3 starting at iEmissivity covers them all.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            // Emissivity is sent as a rounded unsigned count of 1/10000; for example 0.95 gives
            // 9500 = 0x251C, stored as bytes 0x1C, 0x25.
            _WriteData[(int)pyromini_index_t.iEmissivity + 0] = (byte)(ushort)Math.Round(Emissivity * 10000);
            _WriteData[(int)pyromini_index_t.iEmissivity + 1] = (byte)((ushort)Math.Round(Emissivity * 10000) >> 8);
            // Reflected temperature is sent as signed tenths; for example 25.3 gives 253, and -5.0
            // gives -50, stored as 0xCE, 0xFF.
            _WriteData[(int)pyromini_index_t.iEmissivity + 2] = (byte)(short)Math.Round(ReflectedTemp * 10);
            _WriteData[(int)pyromini_index_t.iEmissivity + 3] = (byte)((short)Math.Round(ReflectedTemp * 10) >> 8);

            // Only bit 0x0080 of the status word changes. The other bits come from
            // data.SystemStatus as last decoded by Process, so a read should have succeeded first;
            // after read failures that value is 0.
            if (ReflectedTempEnable)
            {
                _WriteData[(int)pyromini_index_t.iEmissivity + 4] = (byte)(data.SystemStatus | 0x0080);
                _WriteData[(int)pyromini_index_t.iEmissivity + 5] = (byte)(data.SystemStatus >> 8);
            }
            else
            {
                _WriteData[(int)pyromini_index_t.iEmissivity + 4] = (byte)(data.SystemStatus & 0xFF7F);
                _WriteData[(int)pyromini_index_t.iEmissivity + 5] = (byte)(data.SystemStatus >> 8);
            }

            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _WriteData;
            nRequest.index2 = (int)pyromini_index_t.iEmissivity;
            nRequest.address2 = (byte)pyromini_address_t.aEmissivity;
            nRequest.quantity2 = 3;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessWrite;
            _WritePending++;
            // Unlike the repeating reads, which were added with InsertAtEnd, writes are queued
            // with InsertNext.
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Packs the ID into the 32-bit Sensorid field in the same layout that Process decodes:
        /// serial number in bits 0 to 19, sensor type in bits 20 to 23 and FOV in bits 24 to 31.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, UInt32 serialno)
        {
            UInt32 val = serialno;

            // serialno must fit in 20 bits (below 1048576) and sentype in 4 bits, or their extra
            // bits are ORed into the neighbouring fields. For example, type 13, FOV 1 and serial
            // 123456 (0x1E240) give 0x01D1E240, stored as bytes 0x40, 0xE2, 0xD1, 0x01.
            val |= ((UInt32)fov << 24);
            val |= ((UInt32)sentype << 20);

            // These bytes go into _CalWriteData, and the completion is handled by ProcessCalWrite,
            // so the write sets _CalPostWritePending rather than _PostWritePending.
            _CalWriteData[(int)pyromini_index_t.iSensorid + 0] = (byte)val;
            _CalWriteData[(int)pyromini_index_t.iSensorid + 1] = (byte)(val >> 8);
            _CalWriteData[(int)pyromini_index_t.iSensorid + 2] = (byte)(val >> 16);
            _CalWriteData[(int)pyromini_index_t.iSensorid + 3] = (byte)(val >> 24);
            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _CalWriteData;
            nRequest.index2 = (int)pyromini_index_t.iSensorid;
            nRequest.address2 = (byte)pyromini_address_t.aSensorid;
            nRequest.quantity2 = 2;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessCalWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Sends both limits in one two-register write, because T_Low (0x1E) and T_High (0x20) are
        /// adjacent.
        /// </summary>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            // Each limit is sent as rounded signed tenths; for example -20.0 gives -200 = 0xFF38,
            // stored as 0x38, 0xFF.
            _WriteData[(int)pyromini_index_t.iT_Low + 0] = (byte)(short)Math.Round(T_Low * 10);
            _WriteData[(int)pyromini_index_t.iT_Low + 1] = (byte)((short)Math.Round(T_Low * 10) >> 8);
            _WriteData[(int)pyromini_index_t.iT_Low + 2] = (byte)(short)Math.Round(T_High * 10);
            _WriteData[(int)pyromini_index_t.iT_Low + 3] = (byte)((short)Math.Round(T_High * 10) >> 8);
            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _WriteData;
            nRequest.index2 = (int)pyromini_index_t.iT_Low;
            nRequest.address2 = (byte)pyromini_address_t.aT_Low;
            nRequest.quantity2 = 2;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// DACA_Lo and DACA_Hi are fractions that ProcessCal rebuilds by dividing the register by
        /// 65536. Values in [0, 1) fit the 16-bit register.
        /// </summary>
        public void WriteDCC(float DACA_Lo,float DACA_Hi)
        {
            // The product is truncated by the cast, not rounded; for example 0.25 gives 16384 =
            // 0x4000, stored as 0x00, 0x40.
            _CalWriteData[(int)pyromini_cal_index_t.iDACA_Lo + 0] = (byte)(ushort)(DACA_Lo * 65536);
            _CalWriteData[(int)pyromini_cal_index_t.iDACA_Lo + 1] = (byte)((ushort)(DACA_Lo * 65536) >> 8);
            _CalWriteData[(int)pyromini_cal_index_t.iDACA_Lo + 2] = (byte)(ushort)(DACA_Hi * 65536);
            _CalWriteData[(int)pyromini_cal_index_t.iDACA_Lo + 3] = (byte)((ushort)(DACA_Hi * 65536) >> 8);

            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _CalWriteData;
            nRequest.index2 = (int)pyromini_cal_index_t.iDACA_Lo;
            nRequest.address2 = (byte)pyromini_cal_address_t.aDACA_Lo;
            nRequest.quantity2 = 2;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessCalWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Called by Calibrate after its range checks, and also reachable directly through Command,
        /// where no range check is made.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            // Gain is sent as unsigned truncated 1/10000 units. The 0.5 to 2 range that Calibrate
            // accepts becomes 5000 to 20000.
            _CalWriteData[(int)pyromini_cal_index_t.iGain + 0] = (byte)(ushort)(Gain * 10000);
            _CalWriteData[(int)pyromini_cal_index_t.iGain + 1] = (byte)((ushort)(Gain * 10000) >> 8);
            // Offset is signed, so the -1 to 1 range that Calibrate accepts becomes -10000 to
            // 10000; ProcessCal reads it back as Int16 divided by 10000.
            _CalWriteData[(int)pyromini_cal_index_t.iGain + 2] = (byte)(short)(Offset * 10000);
            _CalWriteData[(int)pyromini_cal_index_t.iGain + 3] = (byte)((short)(Offset * 10000) >> 8);

            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _CalWriteData;
            nRequest.index2 = (int)pyromini_cal_index_t.iGain;
            nRequest.address2 = (byte)pyromini_cal_address_t.aGain;
            nRequest.quantity2 = 2;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessCalWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Only the low byte of NewMode is sent; the high byte of the register is always written as
        /// 0.
        /// </summary>
        public void WriteMode(ushort NewMode)
        {
            _CalWriteData[(int)pyromini_cal_index_t.iMode + 0] = (byte)NewMode;
            _CalWriteData[(int)pyromini_cal_index_t.iMode + 1] = (byte)0;

            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteSingleRegister;
            nRequest.data2 = _CalWriteData;
            nRequest.index2 = (int)pyromini_cal_index_t.iMode;
            nRequest.address2 = (byte)pyromini_cal_address_t.aMode;
            nRequest.quantity2 = 1;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            // Mode 0x10 completes like any calibration write. Every other mode goes through
            // ProcessModeWrite, which on success also makes Process pause the request list after
            // the next good read.
            if (NewMode != 0x10)
                nRequest.onfinish = ProcessModeWrite;
            else
                nRequest.onfinish = ProcessCalWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// SystemStatus, AveragePeriod and HoldPeriod are three adjacent registers (0x18, 0x1A,
        /// 0x1C), written together with quantity 3.
        /// </summary>
        protected void WriteProcessing(float AveragePeriod,float HoldPeriod, ProcessingType HoldMode)
        {
            // Bit 0x0004 turns hold on, and bit 0x0008 then chooses peak (set) or valley (clear).
            // This matches the decoding in Process. The other status bits are kept from the last
            // read.
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    {
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 0] = (byte)(data.SystemStatus | 0x000C);
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus>>8);
                    }
                    break;
                case ProcessingType.HoldValley:
                    {
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 0] = (byte)((data.SystemStatus & 0xFFF7) | 0x0004);
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus>>8);
                    }
                    break;
                case ProcessingType.HoldOff:
                default:
                    {
                        // HoldOff and any unknown value clear 0x0004. Bit 0x0008 is set but is
                        // ignored when Process decodes, because 0x0004 is clear.
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 0] = (byte)((data.SystemStatus & 0xFFFB) | 0x0008);
                        _WriteData[(int)pyromini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus>>8);
                    }
                    break;
            }

            // Periods are sent as rounded counts of 1/20; for example 1.5 gives 30. A zero period
            // is sent as 1, which reads back as 0.05.
            if (AveragePeriod == 0)
            {
                _WriteData[(int)pyromini_index_t.iAveragePeriod + 0] = 1;
                _WriteData[(int)pyromini_index_t.iAveragePeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyromini_index_t.iAveragePeriod + 0] = (byte)(ushort)Math.Round(AveragePeriod * 20);
                _WriteData[(int)pyromini_index_t.iAveragePeriod + 1] = (byte)((ushort)Math.Round(AveragePeriod * 20) >> 8);
            }

            if (HoldPeriod == 0)
            {
                _WriteData[(int)pyromini_index_t.iHoldPeriod + 0] = 1;
                _WriteData[(int)pyromini_index_t.iHoldPeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyromini_index_t.iHoldPeriod + 0] = (byte)(ushort)Math.Round(HoldPeriod * 20);
                _WriteData[(int)pyromini_index_t.iHoldPeriod + 1] = (byte)((ushort)Math.Round(HoldPeriod * 20) >> 8);
            }

            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteMultipleRegisters;
            nRequest.data2 = _WriteData;
            nRequest.index2 = (int)pyromini_index_t.iSystemStatus;
            nRequest.address2 = (byte)pyromini_address_t.aSystemStatus;
            nRequest.quantity2 = 3;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Writes a single register with the new address in the low byte. The request itself goes
        /// to the current _SlaveAddress, which this method leaves unchanged.
        /// </summary>
        protected void WriteModbusAddress(byte ModbusAddress)
        {
            _WriteData[(int)pyromini_index_t.iModbusAddr + 0] = ModbusAddress;
            _WriteData[(int)pyromini_index_t.iModbusAddr + 1] = 0;
            InterfaceRequest nRequest = new InterfaceRequest();
            nRequest.slave = _SlaveAddress;
            nRequest.command = (byte)Interface_Commands.WriteSingleRegister;
            nRequest.data2 = _WriteData;
            nRequest.index2 = (int)pyromini_index_t.iModbusAddr;
            nRequest.address2 = (byte)pyromini_address_t.aModbusAddr;
            nRequest.quantity2 = 1;
            nRequest.repeat = false;
            nRequest.attempt = 0;
            nRequest.onfinish = ProcessWrite;
            _WritePending++;
            _RequestList.InsertNext(nRequest);
        }

        /// <summary>
        /// Derives a gain and an offset from two reference points. Ta, Tlow and Thigh are converted
        /// through the sensor's lookup table; Elow and Ehigh weight the converted values; Vlow and
        /// Vhigh are the measured inputs. The result is written only when both lie within limits.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta,float Tlow,float Elow,float Vlow,float Thigh,float Ehigh,float Vhigh)
        {
            LookUp ATable;
            float V_a, V_l, V_h;
            float Gain,Offset;

            // SenType is taken from the last successful main read, so a calibration made before
            // any read uses the SenType 0 table.
            if (data.SenType == 0)
                ATable = Table8_0to14_0;
            else
                ATable = Table2_0to2_6;

            // A NaN from Crunch for any of the three temperatures makes the result
            // CalibrationOutOfRange before any division is done.
            V_a = ATable.Crunch(Ta, false);
            V_l = ATable.Crunch(Tlow, false);
            V_h = ATable.Crunch(Thigh, false);
            // If caldata.kO is null, because the calibration read has failed ten or more times,
            // the (float) casts below throw InvalidOperationException.
            if (float.IsNaN(V_a) || float.IsNaN(V_l) || float.IsNaN(V_h))
                return CalibrationStatus.CalibrationOutOfRange;


            // Vhigh equal to Vlow makes this divide by zero. The result is then infinity or NaN;
            // infinity is caught by the gain checks, and NaN (two equal points) is out of range.
            Gain = ((float)caldata.kO * (Ehigh * V_h - Elow * V_l)) / (Vhigh - Vlow);
            if (float.IsNaN(Gain))
                return CalibrationStatus.CalibrationOutOfRange;
            if (Gain > 2)
                return CalibrationStatus.CalibrationGainHigh;
            else if (Gain < 0.5)
                return CalibrationStatus.CalibrationGainLow;
            // Worked example: with kO = 1, Elow = Ehigh = 1, V_l = 1, V_h = 2, Vlow = 0.5 and
            // Vhigh = 1.5, Gain = 1/1 = 1; with V_a = 0.5, Offset = (1 - 0.5)/1 - 0.5 = 0.
            Offset = ((float)caldata.kO * Elow * (V_l - V_a))/Gain - Vlow;
            if (Offset > 1)
                return CalibrationStatus.CalibrationOffsetHigh;
            else if (Offset < -1)
                return CalibrationStatus.CalibrationOffsetLow;

            // Only a calibration that passed every check reaches the device. Every failure status
            // returns before anything is queued.
            WriteCalibration(Gain, Offset);

            return CalibrationStatus.CalibrationOK;
        }

        protected void WriteAlarmSettings(Alarm.AlNum AlarmNo, Alarm.AlType AlarmType, Alarm.AlResetType AlarmResetType, AlTemperature AlarmTemp, float Setpoint, float Hysteresis)
        {
        }

        protected void AcknowledgeAlarms()
        {
        }

        protected void ResetAlarms()
        {
        }

        protected bool VisibleAlarm(Alarm.AlNum Number)
        {
            return false;
        }

        protected bool RelayAlarm(Alarm.AlNum Number)
        {
            return false;
        }

        protected bool CheckAlarms()
        {
            return false;
        }

        /// <summary>
        /// True while any write awaits its callback, or while a finished write or Refresh has not
        /// yet been followed by a successful read of the block concerned.
        /// </summary>
        protected bool WritePending()
        {
            return ((_WritePending > 0) || _PostWritePending || _CalPostWritePending);
        }

        /// <summary>
        /// Reads and clears the latch, so a second call returns false unless another write has
        /// reached the failure limit in between.
        /// </summary>
        protected bool WriteError()
        {
            if (_WriteError == true)
            {
                _WriteError = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The columns must stay in the same order as the fields that GetCalRecord appends for the
        /// same SenType. Types 13, 7 and 15 carry T Low and T High; types 12, 6 and 14 carry the
        /// Modbus address.
        /// </summary>
        protected string GetCalHeader()
        {
            string CalHeader = "";
            if ((data.SenType == 13) || (data.SenType == 7) || (data.SenType == 15))
                CalHeader = "Sensor Type,Serial no.,FOV,T Low,T High,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi";
            else if ((data.SenType == 12) || (data.SenType == 6) || (data.SenType == 14))
                CalHeader = "Sensor Type,Serial no.,FOV,Modbus Addr.,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi";
            else
                CalHeader = "ERROR";
            return CalHeader;
        }

        /// <summary>
        /// Builds one CSV row from the last decoded data and caldata. Fields that are null after
        /// read failures format as empty cells, and the row ends with a trailing comma.
        /// </summary>
        protected string GetCalRecord()
        {
            string CalRecord = "";

            if (data.SenType == 13)
                CalRecord = "PyroMini-C,";
            else if (data.SenType == 7)
                CalRecord = "PyroMini-0.9-C,";
            else if (data.SenType == 15)
                CalRecord = "PyroMini-2.2-C,";
            else if (data.SenType == 12)
                CalRecord = "PyroMini-B,";
            else if (data.SenType == 6)
                CalRecord = "PyroMini-0.9-B,";
            else if (data.SenType == 14)
                CalRecord = "PyroMini-2.2-B,";
            // The serial number is padded to six digits inside an =\"...\" wrapper; for example,
            // 1234 becomes =\"001234\".
            CalRecord += string.Format("=\"{0:D6}\",", data.SerialNo);

            if (data.SenFOV == 0)
                CalRecord += "2:1,";
            else if (data.SenFOV == 1)
                CalRecord += "15:1,";
            else if (data.SenFOV == 2)
                CalRecord += "30:1/CF,";
            else
                CalRecord += "Error,";
            // Exactly one of these two branches adds columns for the known types, which keeps the
            // row aligned with GetCalHeader. An unknown type gets neither branch and no type name.
            if ((data.SenType == 12) || (data.SenType == 6) || (data.SenType == 14))
                CalRecord += string.Format("{0:D3},", data.ModbusAddr);
            if ((data.SenType == 13) || (data.SenType == 7) || (data.SenType == 15))
            {
                CalRecord += string.Format("{0:F1},", data.T_Low);
                CalRecord += string.Format("{0:F1},", data.T_High);
            }
            CalRecord += string.Format("{0:F4},", data.Emissivity);
            if (data.ReflectedOnOff == 0)
                CalRecord += "Off,";
            else
                CalRecord += "On,";
            CalRecord += string.Format("{0:F1},", data.ReflectedTemp);
            if(data.HoldMode == ProcessingType.HoldOff)
                CalRecord += "Off,";
            else if (data.HoldMode == ProcessingType.HoldPeak)
                CalRecord += "Peak,";
            else if (data.HoldMode == ProcessingType.HoldValley)
                CalRecord += "Valley,";
            else
                CalRecord += "Error,";
            CalRecord += string.Format("{0:F1},", data.HoldPeriod);
            CalRecord += string.Format("{0:F1},", data.AveragePeriod);
            CalRecord += string.Format("{0:F4},", caldata.Gain);
            CalRecord += string.Format("{0:F4},", caldata.Offset);
            CalRecord += string.Format("{0:F4},", caldata.DACA_Lo);
            CalRecord += string.Format("{0:F4},", caldata.DACA_Hi);

            return CalRecord;
        }

        /// <summary>
        /// Matches names with case-sensitive string equality, in order. A null Name throws
        /// NullReferenceException, and an unknown name throws ArgumentException.
        /// </summary>
        override public object Get(string Name)
        {
            // Values are boxed as stored, so nullable readings come back as null while the data is
            // not valid.
            if (Name.Equals("ModbusAddr"))
                return data.ModbusAddr;
            if (Name.Equals("SenType"))
                return data.SenType;
            if (Name.Equals("SenFOV"))
                return data.SenFOV;
            if (Name.Equals("SerialNo"))
                return data.SerialNo;
            if (Name.Equals("Temperature"))
                return data.Temperature;
            if (Name.Equals("SensorTemp"))
                return data.SensorTemp;
            if (Name.Equals("MaxTemp"))
                return data.MaxTemp;
            if (Name.Equals("MinTemp"))
                return data.MinTemp;
            if (Name.Equals("AverageTemp"))
                return data.AverageTemp;
            if (Name.Equals("FilteredTemp"))
                return data.FilteredTemp;
            if (Name.Equals("PCBTemp"))
                return data.PCBTemp;
            if (Name.Equals("ReflectedTemp"))
                return data.ReflectedTemp;
            if (Name.Equals("SystemStatus"))
                return data.SystemStatus;
            if (Name.Equals("AveragePeriod"))
                return data.AveragePeriod;
            if (Name.Equals("HoldPeriod"))
                return data.HoldPeriod;
            if (Name.Equals("Emissivity"))
                return data.Emissivity;
            if (Name.Equals("AL1SP"))
                return data.AL1SP;
            if (Name.Equals("AL1HYS"))
                return data.AL1HYS;
            if (Name.Equals("AL2SP"))
                return data.AL2SP;
            if (Name.Equals("AL2HYS"))
                return data.AL2HYS;
            if (Name.Equals("AL1STA0"))
                return data.AL1STA0;
            if (Name.Equals("AL2STA0"))
                return data.AL2STA0;
            if (Name.Equals("AL1STA1"))
                return data.AL1STA1;
            if (Name.Equals("AL2STA1"))
                return data.AL2STA1;
            if (Name.Equals("DACA_Lo"))
                return caldata.DACA_Lo;
            if (Name.Equals("DACA_Hi"))
                return caldata.DACA_Hi;
            if (Name.Equals("Gain"))
                return caldata.Gain;
            if (Name.Equals("Offset"))
                return caldata.Offset;
            if (Name.Equals("kA"))
                return caldata.kA;
            if (Name.Equals("kO"))
                return caldata.kO;
            if (Name.Equals("Threshold"))
                return caldata.Threshold;
            if (Name.Equals("V_ATS"))
                return caldata.V_ATS;
            if (Name.Equals("V_OTS"))
                return caldata.V_OTS;
            if (Name.Equals("L_A"))
                return caldata.L_A;
            if (Name.Equals("L_O"))
                return caldata.L_O;
            if (Name.Equals("OutputMode"))
                return caldata.OutputMode;
            if (Name.Equals("RangeMin"))
                return RangeMin;
            if (Name.Equals("RangeMax"))
                return RangeMax;
            if (Name.Equals("EmissivityMin"))
                return EmissivityMin;
            if (Name.Equals("EmissivityMax"))
                return EmissivityMax;
            if (Name.Equals("ReflectedOnOff"))
                return data.ReflectedOnOff;
            if (Name.Equals("HoldMode"))
                return data.HoldMode;
            // These three entries are constants, not device readings.
            if (Name.Equals("OutALo"))
                return 4.0f;
            if (Name.Equals("OutAHi"))
                return 20.0f;
            if (Name.Equals("OutAUnits"))
                return "mA";
            throw new ArgumentException("Parameter does not exist", "Name");
        }

        /// <summary>
        /// Arguments are unboxed with exact casts, so each boxed value must already have the listed
        /// type. For example, an int passed where WriteMode expects a ushort throws
        /// InvalidCastException. Write commands return null; queries return their bool, string or
        /// status.
        /// </summary>
        public override object Command(string command, params object[] args)
        {
            if (string.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0],(float)args[1],(bool)args[2]);
                return null;
            }
            else if (string.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1],(UInt32)args[2]);
                return null;
            }
            else if (string.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0], (float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteMode"))
            {
                WriteMode((ushort)args[0]);
                return null;
            }
            else if (string.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return null;
            }
            else if (string.Equals(command, "WriteModbusAddress"))
            {
                WriteModbusAddress((byte)args[0]);
                return null;
            }
            else if (string.Equals(command, "WriteAlarmSettings"))
            {
                WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2], (AlTemperature)args[3], (float)args[4], (float)args[5]);
                return null;
            }
            else if (string.Equals(command, "AcknowledgeAlarms"))
            {
                AcknowledgeAlarms();
                return null;
            }
            else if (string.Equals(command, "ResetAlarms"))
            {
                ResetAlarms();
                return null;
            }
            else if (string.Equals(command, "VisibleAlarms"))
            {
                return VisibleAlarm((Alarm.AlNum)args[0]);
            }
            else if (string.Equals(command, "RelayAlarms"))
            {
                return RelayAlarm((Alarm.AlNum)args[0]);
            }
            else if (string.Equals(command, "CheckAlarms"))
            {
                return CheckAlarms();
            }
            else if (string.Equals(command, "WritePending"))
            {
                return WritePending();
            }
            else if (string.Equals(command, "WriteError"))
            {
                return WriteError();
            }
            else if (string.Equals(command, "GetCalHeader"))
                return GetCalHeader();
            else if (string.Equals(command, "GetCalRecord"))
                return GetCalRecord();
            else if (string.Equals(command, "Calibrate"))
                return Calibrate((float)args[0],(float)args[1],(float)args[2],(float)args[3],(float)args[4],(float)args[5],(float)args[6]);
            else if (string.Equals(command, "Refresh"))
            {
                Refresh();
                return null;
            }
            else if (string.Equals(command, "GetSensorTypes"))
            {
                // Known types 12 to 15 each return a single entry. Any other SenType, including 6,
                // 7 and the 0 seen before the first read, returns all four entries.
                if (data.SenType == 13)
                    return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-C",13)};
                else if (data.SenType == 12)
                    return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-B", 12) };
                else if (data.SenType == 15)
                    return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-C", 15) };
                else if (data.SenType == 14)
                    return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-B", 14) };
                else
                    return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-B", 12), new PelbemexSensorTypeName("PyroMini-C", 13), new PelbemexSensorTypeName("PyroMini-B", 14), new PelbemexSensorTypeName("PyroMini-C", 15)};
            }
            // The command text becomes the parameter name of the thrown ArgumentException.
            throw new ArgumentException("Invalid command", command);
        }

        /// <summary>
        /// Completion callback for main-block writes, which decides the outcome from the request
        /// list's current FailCount.
        /// </summary>
        protected uint ProcessWrite(uint arg)
        {
            // On success, the write stops counting as pending. The post-write flag then keeps
            // WritePending true until Process has read the block back.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending = true;
                return 0;
            }
            // From five failures on, the write is given up as failed. It is still uncounted and
            // followed by a read-back, so WritePending can fall to false, and 1 is returned only
            // here.
            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return 1;
            }
            // With one to four failures nothing changes and 0 is returned, so the write remains
            // counted in _WritePending.
            return 0;
        }

        /// <summary>
        /// On success, this also requests a pause and sets both post-write flags, because a mode
        /// change affects both register blocks.
        /// </summary>
        protected uint ProcessModeWrite(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PauseRequestPending = true;
                _CalPostWritePending = true;
                _PostWritePending = true;
                return 0;
            }
            // The failure path sets only the calibration flag and no pause request.
            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same counting as ProcessWrite, but it waits for the calibration read (ProcessCal) to
        /// clear its flag.
        /// </summary>
        protected uint ProcessCalWrite(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _CalPostWritePending = true;
                return 0;
            }
            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Callback of the repeating main read. A successful read decodes the whole buffer. Ten or
        /// more failures blank the readings and clear data_valid. One to nine failures leave the
        /// previous values untouched.
        /// </summary>
        override protected uint Process(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // The alarm words are copied before the new values are decoded, so AL1STA1 and
                // AL2STA1 hold the previous poll's values.
                data.AL1STA1 = data.AL1STA0;
                data.AL2STA1 = data.AL2STA0;

                data.ModbusAddr = (byte)(_ReadData[(int)pyromini_index_t.iModbusAddr]);
                // The sensor type is the top nibble of the third Sensorid byte. The serial number
                // is the low nibble of that byte plus the two bytes below it, a 20-bit value.
                data.SenType = (byte)(_ReadData[(int)pyromini_index_t.iSensorid+2] >> 4);
                data.SerialNo = (UInt32)((_ReadData[(int)pyromini_index_t.iSensorid+2] & 0x0F) << 16) + (UInt32)(_ReadData[(int)pyromini_index_t.iSensorid + 1] << 8) + (UInt32)_ReadData[(int)pyromini_index_t.iSensorid + 0];
                data.SenFOV = _ReadData[(int)pyromini_index_t.iSensorid + 3];

                // Temperatures are signed tenths; for example bytes 0xE8, 0x03 give 1000, which is
                // 100.0, and bytes 0x38, 0xFF give -200, which is -20.0.
                data.Temperature = ((short)((_ReadData[(int)pyromini_index_t.iTemperature + 1] << 8) + _ReadData[(int)pyromini_index_t.iTemperature + 0]))/10.0f;
                data.SensorTemp = ((short)((_ReadData[(int)pyromini_index_t.iSensorTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iSensorTemp + 0])) / 10.0f;
                data.MaxTemp = ((short)((_ReadData[(int)pyromini_index_t.iMaxTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iMaxTemp + 0])) / 10.0f;
                data.MinTemp = ((short)((_ReadData[(int)pyromini_index_t.iMinTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iMinTemp + 0])) / 10.0f;
                data.AverageTemp = ((short)((_ReadData[(int)pyromini_index_t.iAverageTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iAverageTemp + 0])) / 10.0f;
                data.FilteredTemp = ((short)((_ReadData[(int)pyromini_index_t.iFilteredTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iFilteredTemp + 0])) / 10.0f;
                data.PCBTemp = ((short)((_ReadData[(int)pyromini_index_t.iPCBTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iPCBTemp + 0])) / 10.0f;
                data.ReflectedTemp = ((short)((_ReadData[(int)pyromini_index_t.iReflectedTemp + 1] << 8) + _ReadData[(int)pyromini_index_t.iReflectedTemp + 0])) / 10.0f;


                data.T_Low = ((short)((_ReadData[(int)pyromini_index_t.iT_Low + 1] << 8) + _ReadData[(int)pyromini_index_t.iT_Low + 0])) / 10.0f;
                data.T_High = ((short)((_ReadData[(int)pyromini_index_t.iT_High + 1] << 8) + _ReadData[(int)pyromini_index_t.iT_High + 0])) / 10.0f;
                data.AL1SP = ((short)((_ReadData[(int)pyromini_index_t.iAL1SP + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL1SP + 0])) / 10.0f;
                data.AL1HYS = ((short)((_ReadData[(int)pyromini_index_t.iAL1HYS + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL1HYS + 0])) / 10.0f;
                data.AL2SP = ((short)((_ReadData[(int)pyromini_index_t.iAL2SP + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL2SP + 0])) / 10.0f;
                data.AL2HYS = ((short)((_ReadData[(int)pyromini_index_t.iAL2HYS + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL2HYS + 0])) / 10.0f;

                data.SystemStatus = (UInt16)((_ReadData[(int)pyromini_index_t.iSystemStatus + 1] << 8) + _ReadData[(int)pyromini_index_t.iSystemStatus + 0]);
                // Periods are in 1/20 units, so 30 gives 1.5.
                data.AveragePeriod = (UInt16)((_ReadData[(int)pyromini_index_t.iAveragePeriod + 1] << 8) + _ReadData[(int)pyromini_index_t.iAveragePeriod + 0]) / 20f;
                data.HoldPeriod = (UInt16)((_ReadData[(int)pyromini_index_t.iHoldPeriod + 1] << 8) + _ReadData[(int)pyromini_index_t.iHoldPeriod + 0]) / 20f;
                // This decodes the bits that WriteProcessing sets: with 0x0004 clear the mode is
                // off, whatever 0x0008 holds.
                if ((data.SystemStatus & 0x0004) == 0)
                    data.HoldMode = ProcessingType.HoldOff;
                else if ((data.SystemStatus & 0x0008) != 0)
                    data.HoldMode = ProcessingType.HoldPeak;
                else
                    data.HoldMode = ProcessingType.HoldValley;

                if ((data.SystemStatus & 0x0080) != 0)
                    data.ReflectedOnOff = 1;
                else
                    data.ReflectedOnOff = 0;

                // Emissivity is decoded as signed 1/10000 units; for example 9500 gives 0.95.
                data.Emissivity = ((short)((_ReadData[(int)pyromini_index_t.iEmissivity + 1] << 8) + _ReadData[(int)pyromini_index_t.iEmissivity + 0])) / 10000.0f;

                data.AL1STA0 = (UInt16)((_ReadData[(int)pyromini_index_t.iAL1STA0 + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL1STA0 + 0]);
                data.AL2STA0 = (UInt16)((_ReadData[(int)pyromini_index_t.iAL2STA0 + 1] << 8) + _ReadData[(int)pyromini_index_t.iAL2STA0 + 0]);

                // On the first valid read there is no earlier poll, so the previous alarm words
                // are set equal to the current ones.
                if (data_valid == false)
                {
                    data.AL1STA1 = data.AL1STA0;
                    data.AL2STA1 = data.AL2STA0;
                }

                // The flag is cleared before WritePending is checked; otherwise the write that set
                // it would block the pause. A pause also waits for ProcessCal to clear
                // _CalPostWritePending.
                _PostWritePending = false;
                if (!WritePending() && _PauseRequestPending)
                {
                    _RequestList.IsPaused = true;
                    _PauseRequestPending = false;
                }
                data_valid = true;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // The identity fields are still decoded from whatever the buffer last held, so
                // type, serial number and FOV survive a lost connection.
                data.ModbusAddr = (byte)(_ReadData[(int)pyromini_index_t.iModbusAddr]);
                data.SenType = (byte)(_ReadData[(int)pyromini_index_t.iSensorid + 2] >> 4);
                data.SerialNo = (UInt32)((_ReadData[(int)pyromini_index_t.iSensorid + 2] & 0x0F) << 16) + (UInt32)(_ReadData[(int)pyromini_index_t.iSensorid + 1] << 8) + (UInt32)_ReadData[(int)pyromini_index_t.iSensorid + 0];
                data.SenFOV = _ReadData[(int)pyromini_index_t.iSensorid + 3];

                // The measured and configured temperatures become null rather than 0, so Get and
                // GetCalRecord can tell that they are missing.
                data.Temperature = null;
                data.SensorTemp = null;
                data.MaxTemp = null;
                data.MinTemp = null;
                data.AverageTemp = null;
                data.FilteredTemp = null;
                data.PCBTemp = null;
                data.ReflectedTemp = null;

                data.T_Low = null;
                data.T_High = null;
                data.AL1SP = null;
                data.AL1HYS = null;
                data.AL2SP = null;
                data.AL2HYS = null;

                // With status 0, the hold mode reads as off and the reflected setting reads as 0.
                data.SystemStatus = 0;
                data.AveragePeriod = 0;
                data.HoldMode = ProcessingType.HoldOff;
                data.ReflectedOnOff = 0;
                data.HoldPeriod = 0;
                data.Emissivity = 0;

                data.AL1STA0 = 0;
                data.AL2STA0 = 0;


                // STA1 is copied only when no valid read has happened yet. After a run of valid
                // reads, STA1 keeps the last good value while STA0 becomes 0.
                if (data_valid == false)
                {
                    data.AL1STA1 = data.AL1STA0;
                    data.AL2STA1 = data.AL2STA0;
                }

                data_valid = false;
            }
            return 0;
        }

        /// <summary>
        /// Callback of the repeating calibration read. It decodes on success, nulls the values
        /// after ten or more failures, and leaves them unchanged for one to nine failures.
        /// </summary>
        public uint ProcessCal(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // Gain and Offset are signed 1/10000 units, the same scaling that WriteCalibration
                // uses.
                caldata.Gain = (Int16)((_CalReadData[(int)pyromini_cal_index_t.iGain + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iGain + 0]) / 10000.0f;
                caldata.Offset = (Int16)((_CalReadData[(int)pyromini_cal_index_t.iOffset + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iOffset + 0]) / 10000.0f;
                // kA and kO are divided by RangeMax (1000). L_A and L_O are hundredths, and V_ATS
                // is a signed count of 1/100000.
                caldata.kA = (Int16)((_CalReadData[(int)pyromini_cal_index_t.ikA + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.ikA + 0]) / RangeMax;
                caldata.kO = (Int16)((_CalReadData[(int)pyromini_cal_index_t.ikO + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.ikO + 0]) / RangeMax;
                caldata.L_A = (Int16)((_CalReadData[(int)pyromini_cal_index_t.iL_A + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iL_A + 0]) /100.0f;
                caldata.L_O = (Int16)((_CalReadData[(int)pyromini_cal_index_t.iL_O + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iL_O + 0]) / 100.0f;
                caldata.V_ATS = (Int16)((_CalReadData[(int)pyromini_cal_index_t.iV_ATS + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iV_ATS + 0]) / 100000f;
                // V_OTS is read as a 24-bit signed value. The top buffer byte is overwritten in
                // place with the sign of byte 2 before the four bytes are joined. For example,
                // bytes 00 00 80 xx become 0xFF800000 = -8388608, and dividing by 100 gives
                // -83886.08.
                if ((_CalReadData[(int)pyromini_cal_index_t.iV_OTS + 2] & 0x0080) != 0)
                    _CalReadData[(int)pyromini_cal_index_t.iV_OTS + 3] = 0xFF;
                else
                    _CalReadData[(int)pyromini_cal_index_t.iV_OTS + 3] = 0x00;
                caldata.V_OTS = ((_CalReadData[(int)pyromini_cal_index_t.iV_OTS + 3] << 24) + (_CalReadData[(int)pyromini_cal_index_t.iV_OTS + 2] << 16) + (_CalReadData[(int)pyromini_cal_index_t.iV_OTS + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iV_OTS + 0])/100.0f;
                // The DAC values are unsigned, divided by 65536, which reverses the scaling in
                // WriteDCC.
                caldata.DACA_Lo = (UInt16)((_CalReadData[(int)pyromini_cal_index_t.iDACA_Lo + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iDACA_Lo + 0]) / 65536.0f;
                caldata.DACA_Hi = (UInt16)((_CalReadData[(int)pyromini_cal_index_t.iDACA_Hi + 1] << 8) + _CalReadData[(int)pyromini_cal_index_t.iDACA_Hi + 0]) / 65536.0f;
                caldata.OutputMode = _CalReadData[(int)pyromini_cal_index_t.iMode];
                // Clearing this flag ends the wait for calibration writes and Refresh; Process may
                // pause the list on its next good read.
                _CalPostWritePending = false;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // OutputMode is set to 0 rather than null, unlike the other calibration values.
                caldata.Gain = null;
                caldata.Offset = null;
                caldata.kA = null;
                caldata.kO = null;
                caldata.L_O = null;
                caldata.L_A = null;
                caldata.V_ATS = null;
                caldata.V_OTS = null;
                caldata.DACA_Lo = null;
                caldata.DACA_Hi = null;
                caldata.OutputMode = 0;
            }
            return 0;
        }
    }
}
