/*
 * Drives one temperature sensor on a Modbus link by queuing requests on a shared
 * InterfaceRequestList and decoding the replies in callbacks. The constructor queues repeating
 * reads of the measurement block and of two calibration blocks; on word-addressed links it also
 * queues reads of two blocks of link counters and port settings. Each completed read lands in a
 * byte buffer, and its onfinish callback unpacks that buffer into data, caldata or lct485. Callers
 * reach everything through the string-keyed Get and Command methods, where each write command
 * stages bytes in a write buffer and queues a one-shot request whose callback updates a
 * pending-write counter and read-back flags. WritePending and WriteError let a caller wait for a
 * write and the read that follows it, and a successful mode write can end with the request list
 * paused.
 */
using System;
using System.Text;
using System.IO.Ports;
using PelbeDex;

namespace RalsaRo
{
    /// <summary>
    /// The measurement, calibration and unlock addresses below are byte addresses, and
    /// address_divider turns them into the address sent on the wire: on a word-addressed link
    /// aEmissivity 20 goes out as register 10 and aV_OTS 1024 as 512. Sixteen-bit values sit low
    /// byte first in every buffer, and four-byte values use BitConverter's host order on both the
    /// read and the write side.
    /// </summary>
    class PelbemexExTempMini: PelbemexModbusDevice
    {
        /// <summary>
        /// Reported through Get as RangeMin and RangeMax and used as the outer ends of the LT and
        /// XT presets from GetTemperatureRanges; WriteTemperatureRange does not clamp to them.
        /// </summary>
        const float RangeMin = -20f;
        const float RangeMax = 1000f;
        /// <summary>
        /// Reported through Get only; WriteCompensation does not check against them, and because it
        /// scales by 10000 into an unsigned word, 1.0 is sent as 10000.
        /// </summary>
        const float EmissivityMin = 0.2f;
        const float EmissivityMax = 1.0f;

        /// <summary>
        /// Receives the repeating 23-register measurement read, 46 bytes, which Process decodes
        /// using extemp_mini_index_t offsets.
        /// </summary>
        protected byte[] _ReadData;
        /// <summary>
        /// Staging buffer for measurement-block writes, kept apart from _ReadData, which the
        /// polling read uses. Several write methods share it, each filling only its own offsets,
        /// although WriteCompensation and WriteProcessing both fill the status word at 24..25.
        /// </summary>
        protected byte[] _WriteData;
        /// <summary>
        /// Filled by both calibration reads: offsets 0..31 by the first and 32..75 by the second,
        /// indexed by extemp_mini_cal_index_t.
        /// </summary>
        protected byte[] _CalReadData;
        /// <summary>
        /// Staging buffer shared by every calibration write method and by WriteSerialNo_FOV, which
        /// stages its four bytes at offsets 2..5.
        /// </summary>
        protected byte[] _CalWriteData;
        /// <summary>
        /// Holds the fixed two-byte value the constructor writes once to the unlock register.
        /// </summary>
        protected byte[] _UnlockWriteData;
        /// <summary>
        /// Receives both link-statistics reads on word-addressed links; it is allocated with the
        /// 46-byte measurement size, so offsets up to 45 fit.
        /// </summary>
        protected byte[] _LCT485ReadData;
        /// <summary>
        /// Staging buffer for WriteModbusAddress and WritePortSettings, indexed by
        /// extemp_lct485_index_t.
        /// </summary>
        protected byte[] _LCT485WriteData;

        /// <summary>
        /// Used only by Calibrate, through Crunch; a NaN from any of its three lookups makes
        /// Calibrate return CalibrationOutOfRange.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table;

        /// <summary>
        /// Set to 1 for byte-addressed links and to 2 when the constructor is told the link is
        /// word-addressed. Every address taken from the measurement, calibration and unlock enums
        /// is divided by it, while the LCT485 register numbers are sent as given. Get also tests it
        /// to decide whether the port-setting names answer.
        /// </summary>
        protected int address_divider = 1;

        /// <summary>
        /// 46 bytes is exactly the 23 registers of the main read; 76 bytes is 19 four-byte
        /// calibration values, the last of which, Metalwork_BatchNo, starts at offset 72.
        /// </summary>
        protected const int extemp_memory_size = 46;
        protected const int extemp_cal_memory_size = 76;
        /// <summary>
        /// Two bytes, one register.
        /// </summary>
        protected const int extemp_mini_unlock_memory_size = 2;
        /// <summary>
        /// Byte length of the first LCT485 read, 16 registers, and therefore the offset where the
        /// second read starts in _LCT485ReadData.
        /// </summary>
        protected const int extemp_lct485_memory_size1 = 32;
        protected const int extemp_lct485_memory_size2 = 14;

        /// <summary>
        /// Measurement fields sit two bytes apart, except aSensorid, which spans four bytes (2..5)
        /// that hold the serial number, field-of-view code and sensor type.
        /// </summary>
        public enum extemp_mini_address_t
        {
            aModbusAddr = 0,
            aSensorid = 2,
            aTemperature = 6,
            aSensorTemp = 8,
            aMaxTemp = 10,
            aMinTemp = 12,
            aAverageTemp = 14,
            aFilteredTemp = 16,
            aPCBTemp = 18,
            aEmissivity = 20,
            aReflectedTemp = 22,
            aSystemStatus = 24,
            aAveragePeriod = 26,
            aHoldPeriod = 28,
            aT_Low = 30,
            aT_High = 32
        };

        /// <summary>
        /// Each offset is its address minus aModbusAddr, which is zero, so offset and address
        /// coincide; iEmissivity, for example, is 20.
        /// </summary>
        public enum extemp_mini_index_t
        {
            iModbusAddr = extemp_mini_address_t.aModbusAddr - extemp_mini_address_t.aModbusAddr,
            iSensorid = extemp_mini_address_t.aSensorid - extemp_mini_address_t.aModbusAddr,
            iTemperature = extemp_mini_address_t.aTemperature - extemp_mini_address_t.aModbusAddr,
            iSensorTemp = extemp_mini_address_t.aSensorTemp - extemp_mini_address_t.aModbusAddr,
            iMaxTemp = extemp_mini_address_t.aMaxTemp - extemp_mini_address_t.aModbusAddr,
            iMinTemp = extemp_mini_address_t.aMinTemp - extemp_mini_address_t.aModbusAddr,
            iAverageTemp = extemp_mini_address_t.aAverageTemp - extemp_mini_address_t.aModbusAddr,
            iFilteredTemp = extemp_mini_address_t.aFilteredTemp - extemp_mini_address_t.aModbusAddr,
            iPCBTemp = extemp_mini_address_t.aPCBTemp - extemp_mini_address_t.aModbusAddr,
            iEmissivity = extemp_mini_address_t.aEmissivity - extemp_mini_address_t.aModbusAddr,
            iReflectedTemp = extemp_mini_address_t.aReflectedTemp - extemp_mini_address_t.aModbusAddr,
            iSystemStatus = extemp_mini_address_t.aSystemStatus - extemp_mini_address_t.aModbusAddr,
            iAveragePeriod = extemp_mini_address_t.aAveragePeriod - extemp_mini_address_t.aModbusAddr,
            iHoldPeriod = extemp_mini_address_t.aHoldPeriod - extemp_mini_address_t.aModbusAddr,
            iT_Low = extemp_mini_address_t.aT_Low - extemp_mini_address_t.aModbusAddr,
            iT_High = extemp_mini_address_t.aT_High - extemp_mini_address_t.aModbusAddr
        };

        /// <summary>
        /// Refreshed by Process on each good measurement read, and cleared to nulls and zeros once
        /// the fail count reaches ten.
        /// </summary>
        public extemp_mini_t data;

        /// <summary>
        /// Byte addresses of the four-byte calibration values from 1024 upward.
        /// </summary>
        public enum extemp_mini_cal_address_t
        {
            aV_OTS = 1024,
            aV_ATS = 1028,
            akO = 1032,
            aGain = 1036,
            aOffset = 1040,
            aRevision = 1044,
            aDACA_Lo = 1048,
            aDACA_Hi = 1052,
            aOutputMode = 1056,
            aRangeLo = 1060,
            aRangeHi = 1064,
            aVoltage3 = 1068,
            aGainR = 1072,
            aOffsetR = 1076,
            akRo = 1080,
            aGcomp_scale = 1084,
            aPCB_SerialNo = 1088,
            aEnclosure_SerialNo = 1092,
            aMetalwork_BatchNo = 1096
        };

        /// <summary>
        /// Each offset is the address minus 1024; aGainR 1072, for example, gives iGainR 48.
        /// </summary>
        public enum extemp_mini_cal_index_t
        {
            iV_OTS = extemp_mini_cal_address_t.aV_OTS - extemp_mini_cal_address_t.aV_OTS,
            iV_ATS = extemp_mini_cal_address_t.aV_ATS - extemp_mini_cal_address_t.aV_OTS,
            ikO = extemp_mini_cal_address_t.akO - extemp_mini_cal_address_t.aV_OTS,
            iGain = extemp_mini_cal_address_t.aGain - extemp_mini_cal_address_t.aV_OTS,
            iOffset = extemp_mini_cal_address_t.aOffset - extemp_mini_cal_address_t.aV_OTS,
            iRevision = extemp_mini_cal_address_t.aRevision - extemp_mini_cal_address_t.aV_OTS,
            iDACA_Lo = extemp_mini_cal_address_t.aDACA_Lo - extemp_mini_cal_address_t.aV_OTS,
            iDACA_Hi = extemp_mini_cal_address_t.aDACA_Hi - extemp_mini_cal_address_t.aV_OTS,
            iOutputMode = extemp_mini_cal_address_t.aOutputMode - extemp_mini_cal_address_t.aV_OTS,
            iRangeLo = extemp_mini_cal_address_t.aRangeLo - extemp_mini_cal_address_t.aV_OTS,
            iRangeHi = extemp_mini_cal_address_t.aRangeHi - extemp_mini_cal_address_t.aV_OTS,
            iVoltage3 = extemp_mini_cal_address_t.aVoltage3 - extemp_mini_cal_address_t.aV_OTS,
            iGainR = extemp_mini_cal_address_t.aGainR - extemp_mini_cal_address_t.aV_OTS,
            iOffsetR = extemp_mini_cal_address_t.aOffsetR - extemp_mini_cal_address_t.aV_OTS,
            ikRo = extemp_mini_cal_address_t.akRo - extemp_mini_cal_address_t.aV_OTS,
            iGcomp_scale = extemp_mini_cal_address_t.aGcomp_scale - extemp_mini_cal_address_t.aV_OTS,
            iPCB_SerialNo = extemp_mini_cal_address_t.aPCB_SerialNo - extemp_mini_cal_address_t.aV_OTS,
            iEnclosure_SerialNo = extemp_mini_cal_address_t.aEnclosure_SerialNo - extemp_mini_cal_address_t.aV_OTS,
            iMetalwork_BatchNo = extemp_mini_cal_address_t.aMetalwork_BatchNo - extemp_mini_cal_address_t.aV_OTS
        };

        /// <summary>
        /// ProcessCal fills V_OTS through DACA_Hi and ProcessCal2 fills OutputMode through
        /// Metalwork_BatchNo.
        /// </summary>
        public extemp_mini_cal_t caldata;

        /// <summary>
        /// Divided by address_divider like the other byte addresses, so 0x200 goes out as 0x100 on
        /// a word-addressed link.
        /// </summary>
        public enum extemp_mini_unlock_address_t
        {
            aMode = 0x200,
        };

        public enum extemp_mini_unlock_index_t
        {
            iMode = extemp_mini_unlock_address_t.aMode - extemp_mini_unlock_address_t.aMode,
        };

        public extemp_mini_unlock_t unlockdata;

        /* read holding/input */
        public enum extemp_lct485_address_t
        {
            /// <summary>
            /// These are register numbers, not byte addresses: they run consecutively from 0xC0 and
            /// are never divided by address_divider.
            /// </summary>
            aRS485_BuildVersion = 0xc0,
            aRS485_SuccessCount = 0xc1,
            aRS485_ParityErrorCount = 0xc2,
            aRS485_FramingErrorCount = 0xc3,
            aRS485_NoiseErrorCount = 0xc4,
            aRS485_OverrunErrorCount = 0xc5,
            aRS485_MismatchErrorCount = 0xc6,
            aRS485_CRCErrorCount = 0xc7,
            aExTemp_SuccessCount = 0xc8,
            aExTemp_ParityErrorCount = 0xc9,
            aExTemp_FramingErrorCount = 0xca,
            aExTemp_NoiseErrorCount = 0xcb,
            aExTemp_OverrunErrorCount = 0xcc,
            aExTemp_MismatchErrorCount = 0xcd,
            aExTemp_CRCErrorCount = 0xce,
            aBootCounter = 0xcf,
            aModbusSlave = 0xd0,
            aBaudRate = 0xd1,
            aParity = 0xd2,
            aStopBits = 0xd3,
            aAutoBaudRate = 0xd4,
            aManagementMode = 0xd5,
            aFunctionRegister = 0xd6
        };

        /// <summary>
        /// Each offset is twice the register's distance from 0xC0, so BaudRate at 0xD1 sits at
        /// offset 34.
        /// </summary>
        public enum extemp_lct485_index_t
        {
            iRS485_BuildVersion = 0,
            iRS485_SuccessCount = 2,
            iRS485_ParityErrorCount = 4,
            iRS485_FramingErrorCount = 6,
            iRS485_NoiseErrorCount = 8,
            iRS485_OverrunErrorCount = 10,
            iRS485_MismatchErrorCount = 12,
            iRS485_CRCErrorCount = 14,
            iExTemp_SuccessCount = 16,
            iExTemp_ParityErrorCount = 18,
            iExTemp_FramingErrorCount = 20,
            iExTemp_NoiseErrorCount = 22,
            iExTemp_OverrunErrorCount = 24,
            iExTemp_MismatchErrorCount = 26,
            iExTemp_CRCErrorCount = 28,
            iBootCounter = 30,
            iModbusSlave =32,
            iBaudRate = 34,
            iParity = 36,
            iStopBits = 38,
            iAutoBaudRate = 40,
            iManagementMode = 42,
            iFunctionRegister = 44
        };


        /// <summary>
        /// Updated only on word-addressed links, because only there does the constructor queue the
        /// two LCT485 reads.
        /// </summary>
        public extemp_lct485_t lct485;

        /// <summary>
        /// Builds the whole request set for one slave. Repeating reads are appended with
        /// InsertAtEnd, and the one-shot unlock write is queued with InsertNext right after the
        /// main read is appended. Nothing is sent here: the request list drives the traffic and
        /// calls the onfinish callbacks.
        /// </summary>
        public PelbemexExTempMini(byte SlaveAddress, InterfaceRequestList RequestList, bool WordAddressed = false)
        {
            id = OEM_Info.OEM.ExTempMini;

            if (WordAddressed)
                address_divider = 2;
            else
                address_divider = 1;

            Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();

            // data_valid stays false until Process decodes its first good reply.
            data_valid = false;
            data = new extemp_mini_t();
            caldata = new extemp_mini_cal_t();
            unlockdata = new extemp_mini_unlock_t();
            lct485 = new extemp_lct485_t();
            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;

            _ReadData = new byte[extemp_memory_size];
            _WriteData = new byte[extemp_memory_size];
            _CalReadData = new byte[extemp_cal_memory_size];
            _CalWriteData = new byte[extemp_cal_memory_size];
            _UnlockWriteData = new byte[extemp_mini_unlock_memory_size];
            _LCT485ReadData = new byte[extemp_memory_size];
            _LCT485WriteData = new byte[extemp_memory_size];

            // The unlock value; request u below sends it as a single register.
            _UnlockWriteData[0] = 0xCA;
            _UnlockWriteData[1] = 0xCA;

            /* repeated read */
            InterfaceRequest r = new InterfaceRequest();
            // Function 3 reads holding registers. 23 registers cover byte offsets 0..45, which
            // reaches past aT_High, so the last registers are read but not decoded.
            r.command = 3;
            r.slave = SlaveAddress;
            r.address1 = (ushort)((int)extemp_mini_address_t.aModbusAddr / address_divider);
            r.data1 = _ReadData;
            r.index1 = 0;
            r.quantity1 = 23;
            r.onfinish = Process;
            // repeat keeps the request in the list so that it polls continuously. Process, its
            // callback, checks the list's fail count to tell a good reply from a failed one.
            r.repeat = true;
            r.attempt = 0;

            _RequestList.InsertAtEnd(r);

            InterfaceRequest u = new InterfaceRequest();
            // Function 6 writes one register. There is no callback, so this write never touches
            // _WritePending or the read-back flags.
            u.command = 6;
            u.slave = SlaveAddress;
            u.address2 = (ushort)((int)extemp_mini_unlock_address_t.aMode / address_divider);
            u.data2 = _UnlockWriteData;
            u.index2 = 0;
            u.quantity2 = 1;
            u.onfinish = null;
            u.repeat = false;
            u.attempt = 0;

            _RequestList.InsertNext(u);

            /* repeated calibration reads, V_OTS to DACA_Hi and OutputMode to Metalwork_BatchNo */
            InterfaceRequest c = new InterfaceRequest();
            c.command = 3;
            c.slave = SlaveAddress;
            // First calibration block, from V_OTS up to just before OutputMode: (1056 - 1024) / 2
            // = 16 registers, or 32 bytes into offsets 0..31, two registers per float.
            c.address1 = (ushort)((int)extemp_mini_cal_address_t.aV_OTS / address_divider);
            c.data1 = _CalReadData;
            c.index1 = (int)extemp_mini_cal_index_t.iV_OTS;
            c.quantity1 = ((int)extemp_mini_cal_address_t.aOutputMode - (int)extemp_mini_cal_address_t.aV_OTS) / 2;
            c.onfinish = ProcessCal;
            c.repeat = true;
            c.attempt = 0;

            _RequestList.InsertAtEnd(c);

            InterfaceRequest c2 = new InterfaceRequest();
            c2.command = 3;
            c2.slave = SlaveAddress;
            c2.address1 = (ushort)((int)extemp_mini_cal_address_t.aOutputMode / address_divider);
            c2.data1 = _CalReadData;
            c2.index1 = (int)extemp_mini_cal_index_t.iOutputMode;
            // The second block starts at offset 32 and runs to the end of the 76-byte buffer: (76
            // - 32) / 2 = 22 registers. Both blocks share _CalReadData, each filling only its own
            // range.
            c2.quantity1 = (extemp_cal_memory_size - (int)extemp_mini_cal_index_t.iOutputMode) / 2;
            c2.onfinish = ProcessCal2;
            c2.repeat = true;
            c2.attempt = 0;

            _RequestList.InsertAtEnd(c2);

            // The link-statistics and port-setting registers are read only on word-addressed
            // links, using register numbers that are not divided.
            if (WordAddressed)
            {
                /* repeated read */
                InterfaceRequest l = new InterfaceRequest();
                l.command = 3;
                l.slave = SlaveAddress;
                l.address1 = 0xC0;
                l.data1 = _LCT485ReadData;
                // 16 registers from 0xC0 through 0xCF fill offsets 0..31: build version, the
                // fourteen counters and the boot counter.
                l.quantity1 = 16;
                l.index1 = 0;
                l.onfinish = ProcessLCT485;
                l.repeat = true;
                l.attempt = 0;

                _RequestList.InsertAtEnd(l);

                InterfaceRequest m = new InterfaceRequest();
                m.command = 3;
                m.slave = SlaveAddress;
                m.address1 = 0xD0;
                m.data1 = _LCT485ReadData;
                m.quantity1 = 6;
                // Six registers from 0xD0 land at offset 32 onward, right after the first block,
                // and ProcessLCT4852 decodes them.
                m.index1 = extemp_lct485_memory_size1;
                m.onfinish = ProcessLCT4852;
                m.repeat = true;
                m.attempt = 0;

                _RequestList.InsertAtEnd(m);
            }
        }

        /// <summary>
        /// Finalizer that passes this slave address to the shared list's RemoveSlave and drops the
        /// buffers. It runs when the garbage collector finalizes the object, at a time no caller
        /// controls.
        /// </summary>
        ~PelbemexExTempMini()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
            _LCT485ReadData = null;
            _LCT485WriteData = null;
        }

        /// <summary>
        /// Counts one-shot writes that have been queued and not yet finished. Each write method
        /// adds one, and its callback subtracts one on success or once the fail count reaches five.
        /// </summary>
        protected int _WritePending;
        /// <summary>
        /// Set when a measurement write finishes and cleared by the next good measurement read, so
        /// WritePending stays true until the written values have been read back; Refresh sets it
        /// too.
        /// </summary>
        protected bool _PostWritePending = false;
        /// <summary>
        /// Plays the same role for calibration writes and is cleared by either calibration read;
        /// WritePending does not test it.
        /// </summary>
        protected bool _CalPostWritePending = false;
        /// <summary>
        /// Plays the same role for link-setting writes and is cleared by the next good read of the
        /// 0xD0 block.
        /// </summary>
        protected bool _LCTPostWritePending = false;
        /// <summary>
        /// Set by a successful mode write. The next good read that finds nothing pending pauses the
        /// request list and clears this flag.
        /// </summary>
        protected bool _PauseRequestPending = false;
        /// <summary>
        /// Latched by any write callback that gives up; WriteError reads it and clears it.
        /// </summary>
        protected bool _WriteError = false;

        /// <summary>
        /// Returns the very array the repeating read fills, not a copy.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Encodes emissivity in ten-thousandths as an unsigned word and reflected temperature in
        /// tenths as a signed word. For example, 0.95 becomes 9500 (bytes 0x1C, 0x25) and -12.3
        /// becomes -123 (bytes 0x85, 0xFF). Bit 0x80 of the status word switches the reflected
        /// value on or off.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            _WriteData[(int)extemp_mini_index_t.iEmissivity] = (byte)(UInt16)Math.Round(Emissivity * 10000f);
            _WriteData[(int)extemp_mini_index_t.iEmissivity + 1] = (byte)(((UInt16)Math.Round(Emissivity * 10000f)) >> 8);
            _WriteData[(int)extemp_mini_index_t.iReflectedTemp] = (byte)(Int16)Math.Round(ReflectedTemp * 10f);
            _WriteData[(int)extemp_mini_index_t.iReflectedTemp + 1] = (byte)(((Int16)Math.Round(ReflectedTemp * 10f)) >> 8);

            if (ReflectedTempEnable)
            {
                // Only bit 0x80 changes; every other status bit is sent back as last read into
                // data.SystemStatus. WriteProcessing builds the same word from the same source, so
                // call one only after WritePending has gone false following the other, or the
                // later write carries the stale bit back.
                _WriteData[(int)extemp_mini_index_t.iSystemStatus] = (byte)(data.SystemStatus | 0x80);
                _WriteData[(int)extemp_mini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
            }
            else
            {
                _WriteData[(int)extemp_mini_index_t.iSystemStatus] = (byte)(data.SystemStatus & ~0x80);
                _WriteData[(int)extemp_mini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);                
            }


            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _WriteData;
            r.index2 = (int)extemp_mini_index_t.iEmissivity;
            r.address2 = (ushort)((int)extemp_mini_address_t.aEmissivity / address_divider);
            // Three registers from offset 20: emissivity, reflected temperature and the status
            // word, which sit next to each other.
            r.quantity2 = 3;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessWrite;

            // Counted before the request is queued; ProcessWrite lowers the count when the write
            // ends.
            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Stores both limits in tenths of a degree as signed words, then writes the two adjacent
        /// registers at aT_Low. For example, 250.0 gives 2500 (bytes 0xC4, 0x09) and -20.0 gives
        /// -200 (bytes 0x38, 0xFF).
        /// </summary>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            _WriteData[(int)extemp_mini_index_t.iT_Low] = (byte)(Int16)Math.Round(T_Low * 10f);
            _WriteData[(int)extemp_mini_index_t.iT_Low + 1] = (byte)(((Int16)Math.Round(T_Low * 10f)) >> 8);
            _WriteData[(int)extemp_mini_index_t.iT_High] = (byte)(Int16)Math.Round(T_High * 10f);
            _WriteData[(int)extemp_mini_index_t.iT_High + 1] = (byte)(((Int16)Math.Round(T_High * 10f)) >> 8);

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _WriteData;
            r.index2 = (int)extemp_mini_index_t.iT_Low;
            r.address2 = (ushort)((int)extemp_mini_address_t.aT_Low / address_divider);
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Stores GainR and OffsetR as their raw float bytes, in the same order ProcessCal2 decodes
        /// them. One four-register request covers both, because aGainR and aOffsetR are adjacent.
        /// </summary>
        protected void WriteResistanceCalibration(float Gain, float Offset)
        {
            byte[] bytesOfFloatGain = BitConverter.GetBytes(Gain);
            byte[] bytesOfFloatOffset = BitConverter.GetBytes(Offset);

            _CalWriteData[(int)extemp_mini_cal_index_t.iGainR] = bytesOfFloatGain[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGainR + 1] = bytesOfFloatGain[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGainR + 2] = bytesOfFloatGain[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGainR + 3] = bytesOfFloatGain[3];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffsetR] = bytesOfFloatOffset[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffsetR + 1] = bytesOfFloatOffset[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffsetR + 2] = bytesOfFloatOffset[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffsetR + 3] = bytesOfFloatOffset[3];


            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;

            r.index2 = (int)extemp_mini_cal_index_t.iGainR;
            // On a word-addressed link 1072 goes out as register 536.
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.aGainR/address_divider);

            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Same pattern for the two DAC calibration floats at 1048 and 1052, which ProcessCal reads
        /// back.
        /// </summary>
        public void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            byte[] bytesOfFloatDACA_Lo = BitConverter.GetBytes(DACA_Lo);
            byte[] bytesOfFloatDACA_Hi = BitConverter.GetBytes(DACA_Hi);

            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Lo] = bytesOfFloatDACA_Lo[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Lo + 1] = bytesOfFloatDACA_Lo[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Lo + 2] = bytesOfFloatDACA_Lo[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Lo + 3] = bytesOfFloatDACA_Lo[3];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Hi] = bytesOfFloatDACA_Hi[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Hi + 1] = bytesOfFloatDACA_Hi[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Hi + 2] = bytesOfFloatDACA_Hi[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iDACA_Hi + 3] = bytesOfFloatDACA_Hi[3];


            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.iDACA_Lo;
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.aDACA_Lo/address_divider);
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }


        /// <summary>
        /// Packs the serial number into bits 0..19, the field-of-view code into bits 20..23 and the
        /// sensor type into bits 24..31, the layout Process unpacks. For example, serial 123456,
        /// fov 1 and type 8 give 0x0811E240, bytes 0x40 0xE2 0x11 0x08. The fields are ORed
        /// together, so a serial above 0xFFFFF or a fov above 15 spills into the bits above it.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, UInt32 serialno)
        {
            UInt32 v = serialno | ((UInt32)(fov << 20)) | ((UInt32)(sentype << 24));

            // The bytes are staged at offsets 2..5 of _CalWriteData, which in that buffer's own
            // layout overlap V_OTS and V_ATS; the request itself targets the measurement address
            // aSensorid.
            _CalWriteData[(int)extemp_mini_index_t.iSensorid] = (byte)v;
            _CalWriteData[(int)extemp_mini_index_t.iSensorid + 1] = (byte)(v >> 8);
            _CalWriteData[(int)extemp_mini_index_t.iSensorid + 2] = (byte)(v >> 16);
            _CalWriteData[(int)extemp_mini_index_t.iSensorid + 3] = (byte)(v >> 24);

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_index_t.iSensorid;
            r.address2 = (ushort)((int)extemp_mini_address_t.aSensorid / address_divider);
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            // Completion goes through ProcessWrite, so the next good measurement read ends the
            // wait.
            r.onfinish = ProcessWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes the gain and offset that Calibrate computes as raw floats at aGain and aOffset,
        /// in one four-register request.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            byte[] bytesOfFloatGain = BitConverter.GetBytes(Gain);
            byte[] bytesOfFloatOffset = BitConverter.GetBytes(Offset);

            _CalWriteData[(int)extemp_mini_cal_index_t.iGain] = bytesOfFloatGain[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGain + 1] = bytesOfFloatGain[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGain + 2] = bytesOfFloatGain[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iGain + 3] = bytesOfFloatGain[3];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffset] = bytesOfFloatOffset[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffset + 1] = bytesOfFloatOffset[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffset + 2] = bytesOfFloatOffset[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOffset + 3] = bytesOfFloatOffset[3];


            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.iGain;
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.aGain/address_divider);
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes the mode as a 32-bit value at aOutputMode: the low two bytes carry NewMode and
        /// the high two are zero, so ProcessCal2 reads the same number back.
        /// </summary>
        public void WriteMode(UInt16 NewMode)
        {
            byte[] bytesOfShortNewMode = BitConverter.GetBytes(NewMode);

            _CalWriteData[(int)extemp_mini_cal_index_t.iOutputMode] = bytesOfShortNewMode[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOutputMode + 1] = bytesOfShortNewMode[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iOutputMode + 2] = 0;
            _CalWriteData[(int)extemp_mini_cal_index_t.iOutputMode + 3] = 0;

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.iOutputMode;

            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.aOutputMode/address_divider);

            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;

            /* mode 5 requires a restart for the mode to become active so flag for reply */
            if ((NewMode & 0x60) != 0x60)
                r.onfinish = ProcessCalWrite;
            else
                r.onfinish = ProcessModeWrite;

            // At this point onfinish is ProcessModeWrite only when bits 0x20 and 0x40 are both
            // set, as in 0x60 or 0x65; a value such as 0x20 takes ProcessCalWrite.
            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes kO as a two-register float at akO; Calibrate scales its results by the kO that is
        /// read back.
        /// </summary>
        public void WritekOkA(float kO, float kA)
        {
            byte[] bytesOfFloatkO = BitConverter.GetBytes(kO);

            _CalWriteData[(int)extemp_mini_cal_index_t.ikO] = bytesOfFloatkO[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikO + 1] = bytesOfFloatkO[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikO + 2] = bytesOfFloatkO[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikO + 3] = bytesOfFloatkO[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.ikO;
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.akO/address_divider);
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }


        /// <summary>
        /// Sets the hold mode in bits 0x04 and 0x08 of the status word, which Process reads back as
        /// follows: 0x04 clear is HoldOff, both bits set is HoldPeak, and 0x04 set with 0x08 clear
        /// is HoldValley. HoldOff and any unlisted mode clear 0x04 and set 0x08.
        /// </summary>
        protected void WriteProcessing( float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus] = (byte)(data.SystemStatus | 0x0C);
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                    break;
                case ProcessingType.HoldValley:
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus] = (byte)((data.SystemStatus & ~(0x0008)) | 0x04);
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                    break;
                case ProcessingType.HoldOff:
                default:
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus] = (byte)((data.SystemStatus & ~(0x0004)) | 0x08);
                    _WriteData[(int)extemp_mini_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                    break;
            }

            // Periods go out as counts of quarters, rounded half-to-even by Math.Round: 1.5 gives
            // 6, and 0.125 gives 0.5, which rounds to 0. Convert.ToUInt16 throws OverflowException
            // for a negative result or one above 65535, before the request is created but after
            // the status bytes are staged.
            byte[] bytesOfAveragePeriod = BitConverter.GetBytes(Convert.ToUInt16(Math.Round(AveragePeriod / 0.25f)));
            byte[] bytesOfHoldPeriod = BitConverter.GetBytes(Convert.ToUInt16(Math.Round(HoldPeriod / 0.25f)));

            _WriteData[(int)extemp_mini_index_t.iAveragePeriod] = bytesOfAveragePeriod[0];
            _WriteData[(int)extemp_mini_index_t.iAveragePeriod + 1] = bytesOfAveragePeriod[1];
            _WriteData[(int)extemp_mini_index_t.iHoldPeriod] = bytesOfHoldPeriod[0];
            _WriteData[(int)extemp_mini_index_t.iHoldPeriod + 1] = bytesOfHoldPeriod[1];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _WriteData;
            // Three registers from offset 24: the status word, average period and hold period are
            // adjacent.
            r.index2 = (int)extemp_mini_index_t.iSystemStatus;
            r.address2 = (ushort)((int)extemp_mini_address_t.aSystemStatus / address_divider);
            r.quantity2 = 3;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes the new slave address to register 0xD0 with function 6, with the high byte zero.
        /// The request still goes to the current _SlaveAddress, and this method does not change
        /// that field.
        /// </summary>
        protected void WriteModbusAddress(byte ModbusAddress)
        {
            _LCT485WriteData[(int)extemp_lct485_index_t.iModbusSlave] = ModbusAddress;
            _LCT485WriteData[(int)extemp_lct485_index_t.iModbusSlave + 1] = 0;

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 6;
            r.data2 = _LCT485WriteData;
            r.index2 = (int)extemp_lct485_index_t.iModbusSlave;
            r.address2 = (ushort)extemp_lct485_address_t.aModbusSlave;
            r.quantity2 = 1;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessLCTWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes the baud rate, parity, stop bits and, unless autobaud is -1, the autobaud
        /// register as consecutive registers from 0xD1. The baud rate is cast to 16 bits, so 9600
        /// goes out as bytes 0x80, 0x25.
        /// </summary>
        protected void WritePortSettings(int baud, StopBits stopbits, Parity parity, int autobaud)
        {
            byte[] bytesOfShortBaudRate = BitConverter.GetBytes((UInt16)baud);

            _LCT485WriteData[(int)extemp_lct485_index_t.iBaudRate] = bytesOfShortBaudRate[0];
            _LCT485WriteData[(int)extemp_lct485_index_t.iBaudRate + 1] = bytesOfShortBaudRate[1];

            // Stop bits encode as 2 for StopBits.Two and 1 for anything else, OnePointFive and
            // None included.
            if (stopbits == StopBits.Two)
                _LCT485WriteData[(int)extemp_lct485_index_t.iStopBits] = 2;           
            else
                _LCT485WriteData[(int)extemp_lct485_index_t.iStopBits] = 1;            
            _LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 1] = 0;

            // Parity encodes as 2 for Even, 1 for Odd and 0 for everything else, so Mark and Space
            // also go out as 0; Get maps the same codes back.
            if (parity == Parity.Even)
                _LCT485WriteData[(int)extemp_lct485_index_t.iParity] = 2;
            else if (parity == Parity.Odd)
                _LCT485WriteData[(int)extemp_lct485_index_t.iParity] = 1;
            else
                _LCT485WriteData[(int)extemp_lct485_index_t.iParity] = 0;
            _LCT485WriteData[(int)extemp_lct485_index_t.iParity + 1] = 0;

            UInt16 qty = 4;

            // An autobaud of -1 shortens the write to three registers, 0xD1..0xD3, and leaves the
            // device's autobaud register as it is. Otherwise the low byte goes to offset 40, the
            // autobaud slot.
            if (autobaud == -1)
                qty = 3;
            else
            {
                _LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 2] = (byte)autobaud;
                _LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 3] = 0;
            }

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _LCT485WriteData;
            r.index2 = (int)extemp_lct485_index_t.iBaudRate;
            r.address2 = (ushort)extemp_lct485_address_t.aBaudRate;
            r.quantity2 = qty;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessLCTWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }


        /// <summary>
        /// Two-point calibration. The lookup turns ambient Ta and the two reference temperatures
        /// into kTc, Xo and Xa, and the readings Vlow and Vhigh, taken at emissivities Elow and
        /// Ehigh, fix the gain and offset. They are written through WriteCalibration only when the
        /// gain lies within 0.5..2 and the offset within ±1; otherwise the first failing check
        /// decides the status and nothing is sent.
        /// </summary>
        protected CalibrationStatus Calibrate( float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            float kTc  = Table.Crunch(Ta, false);
            float Xo = Table.Crunch(Tlow, false);
            float Xa = Table.Crunch(Thigh, false);
            float g;
            float o;

            if (Single.IsNaN(kTc) || Single.IsNaN(Xo) || Single.IsNaN(Xa))
                return CalibrationStatus.CalibrationOutOfRange;

            // kO comes from the last calibration read, and if caldata.kO has no value, .Value
            // throws InvalidOperationException. With sample table values kO 1, both emissivities
            // 1, Xo 1000, Xa 3000, Vlow 1000 and Vhigh 3000, g = 2000 / 2000 = 1. If Vhigh equals
            // Vlow, the gain is +infinity (GainHigh), -infinity (GainLow) or NaN (OutOfRange).
            g = (float)(caldata.kO.Value * ((Ehigh * Xa) - (Elow * Xo)) / (Vhigh - Vlow));
            if (Single.IsNaN(g))
                return CalibrationStatus.CalibrationOutOfRange;
            if (g > 2)
                return CalibrationStatus.CalibrationGainHigh;
            if (g < 0.5)
                return CalibrationStatus.CalibrationGainLow;

            // Continuing the example with kTc 500: o = (1 * 1 * (1000 - 500) / 1 - 1000) / 10000 =
            // -0.05, inside ±1. By this point g is at least 0.5, so the division is never by zero.
            o = ((float)(caldata.kO.Value * Elow * (Xo - kTc) / g) - Vlow) / 10000.0f;
            if (o > 1.0)
                return CalibrationStatus.CalibrationOffsetHigh;
            if (o < -1.0)
                return CalibrationStatus.CalibrationOffsetLow;

            WriteCalibration(g, o);

            return CalibrationStatus.CalibrationOK;
        }

        /// <summary>
        /// Turns each resistance into an expected value with X = 1250 * 10000 / (10000 + R), the
        /// simplified form of the expression below. R 10000 gives 625 and R 5000 gives 833.33; R 0
        /// gives 1250, because 10000 / 0 is infinity in float. The results are written through
        /// WriteResistanceCalibration only when the gain lies within 0.5..2 and the offset within
        /// ±50.
        /// </summary>
        protected CalibrationStatus CalibrateResistance(float Rlow, float Rhigh, float Vlow, float Vhigh)
        {
            float Xo;
            float Xa;
            float g;
            float o;

            if (( Single.IsNaN(Rlow)) || ( Single.IsNaN(Rhigh)) ||( Single.IsNaN(Vlow)) ||( Single.IsNaN(Vhigh)))
                return CalibrationStatus.CalibrationOutOfRange;

            Xo = 1250f * (1 - 1 / ((10000f / Rlow) + 1));
            Xa = 1250f * (1 - 1 / ((10000f / Rhigh) + 1));

            // Equal Vlow and Vhigh divide by zero. That yields an infinite gain, which is rejected
            // as too high, or NaN when Xa equals Xo, which is out of range.
            g = ((Xa - Xo) / (Vhigh - Vlow));
            if (Single.IsNaN(g))
                return CalibrationStatus.CalibrationOutOfRange;
            if (g > 2)
                return CalibrationStatus.CalibrationGainHigh;
            if (g < 0.5)
                return CalibrationStatus.CalibrationGainLow;

            // Example: Rlow 10000, Rhigh 5000, Vlow 600 and Vhigh 800 give Xo 625 and Xa 833.33,
            // then g = 208.33 / 200 = 1.0417 and o = 625 / 1.0417 - 600 = 0.
            o = (Xo / g) - Vlow;
            if (o > 50)
                return CalibrationStatus.CalibrationOffsetHigh;
            if (o < -50)
                return CalibrationStatus.CalibrationOffsetLow;

            WriteResistanceCalibration(g, o);

            return CalibrationStatus.CalibrationOK;
        }

        /// <summary>
        /// Skips the write when the value exactly equals caldata.kRo as last read; this is plain
        /// float equality, so any difference, however small, sends a write.
        /// </summary>
        private void WritekRo(float kRo)
        {
            if (kRo == caldata.kRo)
                return;

            byte[] bytesOfFloatkRo = BitConverter.GetBytes(kRo);

            _CalWriteData[(int)extemp_mini_cal_index_t.ikRo] = bytesOfFloatkRo[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikRo + 1] = bytesOfFloatkRo[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikRo + 2] = bytesOfFloatkRo[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.ikRo + 3] = bytesOfFloatkRo[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.ikRo;
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.akRo/address_divider);
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Writes the three 32-bit numbers in one six-register request, because they sit
        /// consecutively at 1088, 1092 and 1096.
        /// </summary>
        protected void WriteSerialNos(UInt32 pcb, UInt32 enclosure, UInt32 metalwork)
        {
            byte[] bytesOfpcb = BitConverter.GetBytes(pcb);
            byte[] bytesOfenc = BitConverter.GetBytes(enclosure);
            byte[] bytesOfmw = BitConverter.GetBytes(metalwork);

            _CalWriteData[(int)extemp_mini_cal_index_t.iPCB_SerialNo] = bytesOfpcb[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iPCB_SerialNo + 1] = bytesOfpcb[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iPCB_SerialNo + 2] = bytesOfpcb[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iPCB_SerialNo + 3] = bytesOfpcb[3];
            _CalWriteData[(int)extemp_mini_cal_index_t.iEnclosure_SerialNo] = bytesOfenc[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iEnclosure_SerialNo + 1] = bytesOfenc[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iEnclosure_SerialNo + 2] = bytesOfenc[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iEnclosure_SerialNo + 3] = bytesOfenc[3];
            _CalWriteData[(int)extemp_mini_cal_index_t.iMetalwork_BatchNo] = bytesOfmw[0];
            _CalWriteData[(int)extemp_mini_cal_index_t.iMetalwork_BatchNo + 1] = bytesOfmw[1];
            _CalWriteData[(int)extemp_mini_cal_index_t.iMetalwork_BatchNo + 2] = bytesOfmw[2];
            _CalWriteData[(int)extemp_mini_cal_index_t.iMetalwork_BatchNo + 3] = bytesOfmw[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = 16;
            r.data2 = _CalWriteData;
            r.index2 = (int)extemp_mini_cal_index_t.iPCB_SerialNo;
            r.address2 = (ushort)((ushort)extemp_mini_cal_address_t.aPCB_SerialNo/address_divider);
            r.quantity2 = 6;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = ProcessCalWrite;

            _WritePending++;

            _RequestList.InsertNext(r);
        }

        /// <summary>
        /// Makes WritePending report true until the next good measurement read, so a caller can
        /// wait for fresh data the same way it waits after a write.
        /// </summary>
        protected void Refresh()
        {
            _PostWritePending = true;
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
        /// True while a one-shot write is counted, or while a finished measurement write,
        /// link-setting write or Refresh is still waiting for its read-back; _CalPostWritePending
        /// is not part of the test.
        /// </summary>
        protected bool WritePending()
        {
            return ((_WritePending > 0) || (_PostWritePending == true) || (_LCTPostWritePending == true));
        }

        /// <summary>
        /// Reports a write failure only once: reading clears the flag, so later calls return false
        /// until another write gives up.
        /// </summary>
        protected bool WriteError()
        {
            if (_WriteError == true)
            {
                _WriteError = false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Column names for the CSV line that GetCalRecord builds: 21 columns in the same order.
        /// </summary>
        protected string GetCalHeader()
        {
            string s = "Sensor Type,Serial no.,FOV,T Low,T High,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,GainR,OffsetR,DACA Lo,DACA Hi,Revision,PCB Serial no.,Enclosure Serial no.,Metalwork Batch no."; 

            return s;       
        }

        /// <summary>
        /// Builds one CSV line whose first column is always the literal ExTemp. The serial number
        /// is wrapped as ="..." and padded to six digits, so 1234 appears as ="001234" and keeps
        /// its zeros in a spreadsheet. FOV codes 0, 1 and 2 become 2:1, 20:1 and CF, and the line
        /// ends with a trailing comma.
        /// </summary>
        protected string GetCalRecord()
        {
            string s = "ExTemp,";

            s += String.Format("=\"{0:D6}\",", data.SerialNo);
            if (data.SenFOV == 0)
                s += "2:1,";
            else if (data.SenFOV == 1)
                s += "20:1,";
            else if (data.SenFOV == 2)
                s += "CF,";
            else
                s += "Error,";

            // Null values, as left after the link fails, print as empty fields, because composite
            // formatting writes a null argument as an empty string.
            s += String.Format("{0:F1},", data.T_Low);
            s += String.Format("{0:F1},", data.T_High);
            s += String.Format("{0:F4},", data.Emissivity);

            if (data.ReflectedOnOff == 0)
                s += "Off,";
            else
                s += "On,";

            s += String.Format("{0:F1},", data.ReflectedTemp);

            // HoldMode comes from Process's reading of status bits 0x04 and 0x08.
            if (data.HoldMode == ProcessingType.HoldOff)
                s += "Off,";
            else if (data.HoldMode == ProcessingType.HoldPeak)
                s += "Peak,";
            else if (data.HoldMode == ProcessingType.HoldValley)
                s += "Valley,";
            else
                s += "Error,";

            s += String.Format("{0:F1},", data.HoldPeriod);
            s += String.Format("{0:F1},", data.AveragePeriod);
            // These columns come from caldata, so they show the last calibration read and can lag
            // a calibration write until ProcessCal or ProcessCal2 runs again.
            s += String.Format("{0:F4},", caldata.Gain);
            s += String.Format("{0:F4},", caldata.Offset);
            s += String.Format("{0:F4},", caldata.GainR);
            s += String.Format("{0:F4},", caldata.OffsetR);
            s += String.Format("{0:F4},", caldata.DACA_Lo);
            s += String.Format("{0:F4},", caldata.DACA_Hi);
            s += String.Format("{0:F2},", caldata.Revision);
            s += String.Format("{0:D},", caldata.PCB_SerialNo);
            s += String.Format("{0:D},", caldata.Enclosure_SerialNo);
            s += String.Format("{0:D},", caldata.Metalwork_BatchNo);

            return s;       
        }

        /// <summary>
        /// Looks a value up by exact, case-sensitive name and returns it boxed; an unknown name
        /// throws ArgumentException. ModbusAddr, BaudRate, Parity, StopBits and AutoBaudRate answer
        /// only on word-addressed links and throw otherwise, while the counters always answer from
        /// lct485, cast to float.
        /// </summary>
        public override object Get(string Name)
        {
            if ((Name.Equals("ModbusAddr")) && (address_divider == 2))
                return lct485.ModbusSlave;
            if (Name.Equals("RS485_SuccessCount"))
                return (float)lct485.RS485_SuccessCount;
            if (Name.Equals("RS485_ParityErrorCount"))
                return (float)lct485.RS485_ParityErrorCount;
            if (Name.Equals("RS485_FramingErrorCount"))
                return (float)lct485.RS485_FramingErrorCount;
            if (Name.Equals("RS485_NoiseErrorCount"))
                return (float)lct485.RS485_NoiseErrorCount;
            if (Name.Equals("RS485_OverrunErrorCount"))
                return (float)lct485.RS485_OverrunErrorCount;
            if (Name.Equals("RS485_MismatchErrorCount"))
                return (float)lct485.RS485_MismatchErrorCount;
            if (Name.Equals("RS485_CRCErrorCount"))
                return (float)lct485.RS485_CRCErrorCount;
            if (Name.Equals("ExTemp_SuccessCount"))
                return (float)lct485.ExTemp_SuccessCount;
            if (Name.Equals("ExTemp_ParityErrorCount"))
                return (float)lct485.ExTemp_ParityErrorCount;
            if (Name.Equals("ExTemp_FramingErrorCount"))
                return (float)lct485.ExTemp_FramingErrorCount;
            if (Name.Equals("ExTemp_NoiseErrorCount"))
                return (float)lct485.ExTemp_NoiseErrorCount;
            if (Name.Equals("ExTemp_OverrunErrorCount"))
                return (float)lct485.ExTemp_OverrunErrorCount;
            if (Name.Equals("ExTemp_MismatchErrorCount"))
                return (float)lct485.ExTemp_MismatchErrorCount;
            if (Name.Equals("ExTemp_CRCErrorCount"))
                return (float)lct485.ExTemp_CRCErrorCount;
            if (Name.Equals("BootCounter"))
                return (float)lct485.BootCounter;
            if ((Name.Equals("BaudRate") && (address_divider == 2)))
                return lct485.BaudRate;
            // Register 0xD2 codes: 1 is Odd, 2 is Even and anything else is None, the reverse of
            // WritePortSettings.
            if (Name.Equals("Parity") && (address_divider == 2))
            {
                if (lct485.Parity == 1)
                    return Parity.Odd;
                else if (lct485.Parity == 2)
                    return Parity.Even;
                else
                    return Parity.None;
            }
            // 2 means Two; every other code, including the 0 left after a link failure, reads as
            // One.
            if (Name.Equals("StopBits") && (address_divider == 2))
            {
                if (lct485.StopBits == 2)
                    return StopBits.Two;
                else
                    return StopBits.One;
            }
            if (Name.Equals("AutoBaudRate") && (address_divider == 2))
                return lct485.AutoBaudRate;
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
            if (Name.Equals("T_Low"))
                return data.T_Low;
            if (Name.Equals("T_High"))
                return data.T_High;
            if (Name.Equals("SystemStatus"))
                return data.SystemStatus;
            if (Name.Equals("AveragePeriod"))
                return data.AveragePeriod;
            if (Name.Equals("HoldPeriod"))
                return data.HoldPeriod;
            if (Name.Equals("Emissivity"))
                return data.Emissivity;
            // Fixed limits from this class, not values read from the device.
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
            if (Name.Equals("V_OTS"))
                return caldata.V_OTS;
            // Fixed values, not read from the device: 4 and 20, in mA.
            if (Name.Equals("OutALo"))
                return 4f;
            if (Name.Equals("OutAHi"))
                return 20f;
            if (Name.Equals("OutAUnits"))
                return "mA";
            if (Name.Equals("kO"))
                return caldata.kO;
            if (Name.Equals("Gain"))
                return caldata.Gain;
            if (Name.Equals("Offset"))
                return caldata.Offset;
            if (Name.Equals("Revision"))
                return caldata.Revision;
            if (Name.Equals("DACA_Lo"))
                return caldata.DACA_Lo;
            if (Name.Equals("DACA_Hi"))
                return caldata.DACA_Hi;
            if (Name.Equals("OutputMode"))
                return caldata.OutputMode;
            if (Name.Equals("RangeLo"))
                return caldata.RangeLo;
            if (Name.Equals("RangeHi"))
                return caldata.RangeHi;
            if (Name.Equals("Voltage3"))
                return caldata.Voltage3;
            if (Name.Equals("GainR"))
                return caldata.GainR;
            if (Name.Equals("OffsetR"))
                return caldata.OffsetR;
            if (Name.Equals("kRo"))
                return caldata.kRo;
            if (Name.Equals("Gcomp_scale"))
                return caldata.Gcomp_scale;
            if (Name.Equals("PCB_SerialNo"))
                return caldata.PCB_SerialNo;
            if (Name.Equals("Enclosure_SerialNo"))
                return caldata.Enclosure_SerialNo;
            if (Name.Equals("Metalwork_BatchNo"))
                return caldata.Metalwork_BatchNo;

            throw (new ArgumentException("Parameter does not exist", "Name"));
        }

        /// <summary>
        /// Dispatches by exact command name and casts each argument by unboxing, so argument types
        /// must match exactly: a boxed double where a float is expected, or an int where a byte is,
        /// throws InvalidCastException. Write commands return null and query commands return their
        /// result; an unknown name throws ArgumentException with the command text as parameter
        /// name.
        /// </summary>
        public override object Command(string command,  params object[] args)
        {
            if (String.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }
            else if (String.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (UInt32)args[2]);
                return null;
            }
            else if (String.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteResistanceCalibration"))
            {
                WriteResistanceCalibration((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteMode"))
            {
                WriteMode((UInt16)args[0]);
                return null;
            }
            else if (String.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return null;
            }
            else if (String.Equals(command, "WriteModbusAddress"))
            {
                WriteModbusAddress((byte)args[0]);
                return null;
            }
            else if (String.Equals(command, "WritePortSettings"))
            {
                WritePortSettings((int)args[0], (StopBits)args[1], (Parity)args[2], (int)args[3]);
                return null;
            }
            else if (String.Equals(command, "WritekOkA"))
            {
                WritekOkA((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WritePending"))
            {
                // Query commands return boxed results: WritePending and WriteError give bool, and
                // the two CSV commands give strings.
                return WritePending();
            }
            else if (String.Equals(command, "WriteError"))
            {
                return WriteError();
            }
            else if (String.Equals(command, "GetCalHeader"))
            {
                return GetCalHeader();
            }
            else if (String.Equals(command, "GetCalRecord"))
            {
                return GetCalRecord();
            }
            else if (String.Equals(command, "Refresh"))
            {
                Refresh();
                return null;
            }
            else if (String.Equals(command, "GetSensorTypes"))
            {
                return new PelbemexSensorTypeName[] 
                {
                    new PelbemexSensorTypeName("ExTempMini8", OEM_Info.SenType.ExTemp8),  
                    new PelbemexSensorTypeName("ExTempMini2", OEM_Info.SenType.ExTemp2)
                };
            }
            else if (String.Equals(command, "GetFOVs"))
            {
                // Display names for FOV codes 0, 1 and 2, the same codes Process takes from bits
                // 20..23 of aSensorid and GetCalRecord prints as 2:1, 20:1 and CF.
                return new PelbemexFieldOfView[] 
                {
                    new PelbemexFieldOfView("21", 0), 
                    new PelbemexFieldOfView("201", 1), 
                    new PelbemexFieldOfView("CF", 2)
                };
            }
            else if (String.Equals(command, "GetTemperatureRanges"))
            {
                // Four preset ranges; LT starts at RangeMin, -20, and XT ends at RangeMax, 1000.
                return new PelbemexTemperatureRange[] 
                {
                    new PelbemexTemperatureRange("LT", RangeMin, 100f), 
                    new PelbemexTemperatureRange("MT", 0f, 250f), 
                    new PelbemexTemperatureRange("HT", 0f, 500f), 
                    new PelbemexTemperatureRange("XT", 0f, RangeMax)
                };
            }
            else if (String.Equals(command, "Calibrate"))
            {
                // Returns the CalibrationStatus; only CalibrationOK means a calibration write was
                // queued.
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]);
            }
            else if (String.Equals(command, "CalibrateResistance"))
            {
                return CalibrateResistance((float)args[0], (float)args[1], (float)args[2], (float)args[3]);
            }
            else if (String.Equals(command, "WritekRo"))
            {
                WritekRo((float)args[0]);
                return null;
            }
            else if (String.Equals(command, "WriteSerialNos"))
            {
                WriteSerialNos((UInt32)args[0], (UInt32)args[1], (UInt32)args[2]);
                return null;
            }

            throw (new ArgumentException("Invalid command", command));
        }

        /// <summary>
        /// Callback for measurement-block writes. A fail count of 0 means the write went through:
        /// the counter drops, and _PostWritePending keeps WritePending true until Process reads
        /// back. At five or more failures it gives up, latches _WriteError, still drops the counter
        /// and returns 1; counts 1 to 4 change nothing and return 0.
        /// </summary>
        protected UInt32 ProcessWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending = true;
                return 0;
            }
            
            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return 1;                
            }    

            return 0;
        }

        /// <summary>
        /// Same as ProcessWrite, except that the read-back flag is _CalPostWritePending, which
        /// either calibration read clears.
        /// </summary>
        protected UInt32 ProcessCalWrite(UInt32 arg)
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
        /// On success it also sets _PauseRequestPending, so the next good read that finds no write
        /// pending pauses the list. On giving up it sets neither the pause request nor
        /// _PostWritePending.
        /// </summary>
        protected UInt32 ProcessModeWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PauseRequestPending = true;
                _PostWritePending = true;
                return 0;
            }

            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Same pattern for link-setting writes; ProcessLCT4852 clears _LCTPostWritePending.
        /// </summary>
        protected UInt32 ProcessLCTWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _LCTPostWritePending = true;
                return 0;
            }

            if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _LCTPostWritePending = true;
                return 1;
            }

            return 0;
        }


        /// <summary>
        /// Decodes the 46-byte measurement read after each poll. Sixteen-bit values are
        /// little-endian pairs: temperatures and limits are signed tenths, periods are unsigned
        /// quarters and emissivity is unsigned ten-thousandths. Fail counts of 1 to 9 leave the
        /// last good values in place, and ten or more clear them and mark the data invalid.
        /// </summary>
        protected override UInt32 Process(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // Only the low byte of the address register is kept.
                data.ModbusAddr = _ReadData[(int)extemp_mini_index_t.iModbusAddr];
                data.SenType = (byte)(_ReadData[(int)extemp_mini_index_t.iSensorid + 3] & 0xFF);
                // In the aSensorid bytes, the low 20 bits are the serial number, bits 20..23 the
                // FOV code and byte 3 the sensor type. For example, bytes 0x40 0xE2 0x11 0x08 give
                // serial 123456, FOV 1 and type 8.
                data.SerialNo = ((UInt32)(_ReadData[(int)extemp_mini_index_t.iSensorid + 2] & 0x0F) << 16) + ((UInt32)_ReadData[(int)extemp_mini_index_t.iSensorid + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iSensorid];
                data.SenFOV = (UInt16)(_ReadData[(int)extemp_mini_index_t.iSensorid + 2] >> 4);


                // Bytes 0xE2, 0x04 give 0x04E2 = 1250, which is 125.0, and bytes 0x38, 0xFF give
                // Int16 -200, which is -20.0. The Int16 cast is what makes raw values above 0x7FFF
                // negative.
                data.Temperature = (float)((Int16)((_ReadData[(int)extemp_mini_index_t.iTemperature + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iTemperature])) / 10f;
                data.SensorTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iSensorTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iSensorTemp])) / 10f);
                data.MaxTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iMaxTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iMaxTemp])) / 10f);
                data.MinTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iMinTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iMinTemp])) / 10f);
                data.AverageTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iAverageTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iAverageTemp])) / 10f);
                data.FilteredTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iFilteredTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iFilteredTemp])) / 10f);
                data.PCBTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iPCBTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iPCBTemp])) / 10f);
                data.T_Low = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iT_Low + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iT_Low])) / 10f);
                data.T_High = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iT_High + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iT_High])) / 10f);
                data.SystemStatus = (UInt16)((_ReadData[(int)extemp_mini_index_t.iSystemStatus + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iSystemStatus]);
                // Unsigned quarter counts, the inverse of WriteProcessing: a raw 6 reads as 1.5.
                data.AveragePeriod = (float)((UInt16)((_ReadData[(int)extemp_mini_index_t.iAveragePeriod + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iAveragePeriod])) / 4f;
                // With 0x04 clear the mode is HoldOff whatever 0x08 holds; 0x08 matters only when
                // 0x04 is set.
                if ((data.SystemStatus & 0x04) == 0)
                    data.HoldMode = ProcessingType.HoldOff;
                else
                    if ((data.SystemStatus & 0x08) == 0x08)
                        data.HoldMode = ProcessingType.HoldPeak;
                    else
                        data.HoldMode = ProcessingType.HoldValley;
                // With bit 0x80 clear, the device's reflected register is ignored and
                // ReflectedTemp mirrors SensorTemp.
                if ((data.SystemStatus & 0x80) == 0x80)
                {
                    data.ReflectedOnOff = 1;
                    data.ReflectedTemp = ((float)((Int16)((_ReadData[(int)extemp_mini_index_t.iReflectedTemp + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iReflectedTemp])) / 10f);
                }
                else
                {
                    data.ReflectedOnOff = 0;
                    data.ReflectedTemp = data.SensorTemp;
                }
                data.HoldPeriod = (float)((UInt16)((_ReadData[(int)extemp_mini_index_t.iHoldPeriod + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iHoldPeriod])) / 4f;
                // A raw 9500 reads as 0.95.
                data.Emissivity = ((float)((UInt16)((_ReadData[(int)extemp_mini_index_t.iEmissivity + 1] << 8) + _ReadData[(int)extemp_mini_index_t.iEmissivity])) / 10000f);

                // Clearing this ends the wait that ProcessWrite or Refresh started. It must come
                // before the WritePending test below so that a finished write no longer counts as
                // pending.
                _PostWritePending = false;
                data_valid = true;

                // The pause requested by a mode write waits until no write is counted and no
                // link-setting read-back is open, so writes that are already queued go out first.
                if ((WritePending() == false) && _PauseRequestPending)
                {
                    _RequestList.IsPaused = true;
                    _PauseRequestPending = false;
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // From a fail count of ten, the address falls back to the configured slave address
                // and the other values become null or zero.
                data.ModbusAddr = _SlaveAddress;
                data.SenType = ((byte)(_ReadData[(int)extemp_mini_index_t.iSensorid + 2] >> 4));
                data.SerialNo = 0;
                data.SenFOV = 0;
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
                data.SystemStatus = 0;
                data.AveragePeriod = 0f;
                data.HoldMode = ProcessingType.HoldOff;
                data.ReflectedOnOff = 0;
                data.HoldPeriod = 0f;
                data.Emissivity = 0f;

                data_valid = false;
            }

            return 0;
        }

        /// <summary>
        /// Decodes the first calibration block as host-order floats, the order
        /// BitConverter.GetBytes gives the write methods. From a fail count of ten only V_OTS and
        /// V_ATS are cleared; the other fields keep their last values.
        /// </summary>
        protected UInt32 ProcessCal(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                caldata.V_OTS = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iV_OTS);
                caldata.V_ATS = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iV_ATS);
                caldata.kO = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.ikO);
                caldata.Gain = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iGain);
                caldata.Offset = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iOffset);
                caldata.Revision = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iRevision);
                caldata.DACA_Lo = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iDACA_Lo);
                caldata.DACA_Hi = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iDACA_Hi);

                // Either calibration read clears the calibration read-back flag, even though each
                // covers only half the block.
                _CalPostWritePending = false;

                if ((WritePending() == false) && _PauseRequestPending)
                {
                    _RequestList.IsPaused = true;
                    _PauseRequestPending = false;
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                caldata.V_OTS = null;
                caldata.V_ATS = null;
            }

            return 0;
        }

        /// <summary>
        /// Decodes OutputMode and the three serial numbers as unsigned 32-bit values and the rest
        /// as floats. Its failure branch clears V_OTS and V_ATS, the same two fields as ProcessCal.
        /// </summary>
        protected UInt32 ProcessCal2(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                caldata.OutputMode = BitConverter.ToUInt32(_CalReadData, (int)extemp_mini_cal_index_t.iOutputMode);
                caldata.RangeLo = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iRangeLo);
                caldata.RangeHi = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iRangeHi);
                caldata.Voltage3 = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iVoltage3);
                caldata.GainR = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iGainR);
                caldata.OffsetR = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.iOffsetR);
                caldata.kRo = BitConverter.ToSingle(_CalReadData, (int)extemp_mini_cal_index_t.ikRo);
                caldata.PCB_SerialNo = BitConverter.ToUInt32(_CalReadData, (int)extemp_mini_cal_index_t.iPCB_SerialNo);
                caldata.Enclosure_SerialNo = BitConverter.ToUInt32(_CalReadData, (int)extemp_mini_cal_index_t.iEnclosure_SerialNo);
                caldata.Metalwork_BatchNo = BitConverter.ToUInt32(_CalReadData, (int)extemp_mini_cal_index_t.iMetalwork_BatchNo);

                _CalPostWritePending = false;

                if ((WritePending() == false) && _PauseRequestPending)
                {
                    _RequestList.IsPaused = true;
                    _PauseRequestPending = false;
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                caldata.V_OTS = null;
                caldata.V_ATS = null;
            }

            return 0;
        }

        /// <summary>
        /// Decodes the sixteen unsigned 16-bit words of the 0xC0 block from offsets 0..31. From a
        /// fail count of five every counter reads 0, so zeros cannot be told apart from a link with
        /// no traffic.
        /// </summary>
        protected UInt32 ProcessLCT485(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                lct485.RS485_BuildVersion = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_BuildVersion);
                lct485.RS485_SuccessCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_SuccessCount);
                lct485.RS485_ParityErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_ParityErrorCount);
                lct485.RS485_FramingErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_FramingErrorCount);
                lct485.RS485_NoiseErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_NoiseErrorCount);
                lct485.RS485_OverrunErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_OverrunErrorCount);
                lct485.RS485_MismatchErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_MismatchErrorCount);
                lct485.RS485_CRCErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iRS485_CRCErrorCount);
                lct485.ExTemp_SuccessCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_SuccessCount);
                lct485.ExTemp_ParityErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_ParityErrorCount);
                lct485.ExTemp_FramingErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_FramingErrorCount);
                lct485.ExTemp_NoiseErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_NoiseErrorCount);
                lct485.ExTemp_OverrunErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_OverrunErrorCount);
                lct485.ExTemp_MismatchErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_MismatchErrorCount);
                lct485.ExTemp_CRCErrorCount = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iExTemp_CRCErrorCount);
                lct485.BootCounter = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iBootCounter);
            }
            else if (_RequestList.FailCount() >= 5)
            {
                lct485.RS485_BuildVersion = 0;
                lct485.RS485_SuccessCount = 0;
                lct485.RS485_ParityErrorCount = 0;
                lct485.RS485_FramingErrorCount = 0;
                lct485.RS485_NoiseErrorCount = 0;
                lct485.RS485_OverrunErrorCount = 0;
                lct485.RS485_MismatchErrorCount = 0;
                lct485.RS485_CRCErrorCount = 0;
                lct485.ExTemp_SuccessCount = 0;
                lct485.ExTemp_ParityErrorCount = 0;
                lct485.ExTemp_FramingErrorCount = 0;
                lct485.ExTemp_NoiseErrorCount = 0;
                lct485.ExTemp_OverrunErrorCount = 0;
                lct485.ExTemp_MismatchErrorCount = 0;
                lct485.ExTemp_CRCErrorCount = 0;
                lct485.BootCounter = 0;
            }
            return 0;
        }

        /// <summary>
        /// Decodes the port settings from offset 32 onward and ends the read-back wait of a
        /// link-setting write. From a fail count of five every setting reads 0, which Get reports
        /// as Parity.None and StopBits.One.
        /// </summary>
        protected UInt32 ProcessLCT4852(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                lct485.ModbusSlave = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iModbusSlave);
                lct485.BaudRate = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iBaudRate);
                lct485.Parity = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iParity);
                lct485.StopBits = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iStopBits);
                lct485.AutoBaudRate = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iAutoBaudRate);
                lct485.ManagementMode = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iManagementMode);
                lct485.FunctionRegister = BitConverter.ToUInt16(_LCT485ReadData, (int)extemp_lct485_index_t.iFunctionRegister);

                _LCTPostWritePending = false;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                lct485.ModbusSlave = 0;
                lct485.BaudRate = 0;
                lct485.Parity = 0;
                lct485.StopBits = 0;
                lct485.AutoBaudRate = 0;
                lct485.ManagementMode = 0;
                lct485.FunctionRegister = 0;
            }
            return 0;
        }


    }
}
