/*
 * Represents one temperature sensor with emissivity compensation on a Modbus link. It keeps byte
 * buffers that mirror three register blocks (status and settings, calibration values, and a range
 * pair) and queues requests on a shared InterfaceRequestList. The constructor queues a one-off
 * unlock write and two repeating reads, whose callbacks Process and ProcessCal decode the buffers
 * into data and caldata; ProcessCal adds a repeating range read once the calibration revision
 * reaches 1.03. Each Write method packs values into a slice of a write buffer, queues a one-shot
 * request and raises _WritePending. The matching callback lowers it and sets a read-back flag,
 * which stays set until the next successful read of that block, so WritePending tells callers when
 * written values have been confirmed.
 */
using System;
using System.Windows.Forms;
using PelbeDex;
using PelbeDex.LookupTables;
using RalsaRo;

namespace RalsaRo
{
    /// <summary>
    /// All device traffic goes through _RequestList, so the methods here only stage bytes and queue
    /// requests; results arrive later, inside the onfinish callbacks.
    /// </summary>
    internal class PelbemexCI5413 : PelbemexModbusDevice
    {
        #region Register map      
        /// <summary>
        /// Holding-register addresses of the status block, one 16-bit register each. aSerialNo
        /// takes two registers (0x0002 and 0x0003), which is why aSensorRange starts at 0x0004. The
        /// block runs from 0x0000 to 0x0015, which is 22 registers and matches the 44 bytes of
        /// ci5413_memory_size.
        /// </summary>
        public enum ci5413_address_t
        {
            aSenType = 0x0000,
            aSenFOV = 0x0001,
            aSerialNo = 0x0002,
            aSensorRange = 0x0004,
            aModbusAddr = 0x0005,
            aReflectedOnOff = 0x0006,  // 0x0006 - 0x0008 Emissitity Compensation
            aReflectedTemp = 0x0007,
            aEmissivity = 0x0008,
            aTransmissivity = 0x0009,
            aT_Low = 0x000A,  // 0x000A - 0x000B Fixed Range
            aT_High = 0x000B,
            aHoldMode = 0x000C,  // 0x000c - 0x000e Signal Processing
            aHoldPeriod = 0x000D,
            aAveragePeriod = 0x000E,
            aAverageTemp = 0x000F,
            aMinTemp = 0x0010,
            aMaxTemp = 0x0011,
            aFilteredTemp = 0x0012,
            aUnfilteredTemp = 0x0013,
            aSensorTemp = 0x0014,
            aError = 0x0015,
        };

        /// <summary>
        /// Byte offsets into _CalReadData and _CalWriteData, four bytes per entry because each
        /// value is a 32-bit float or unsigned integer. Each offset is (register − 0x90) × 2: for
        /// example, aGain 0x96 is 6 registers in, which gives byte 0x0C.
        /// </summary>
        public enum ci5413_cal_index_t
        {
            iV_OTS1 = 0x0000,
            iV_OTS2 = 0x0004,
            ikO = 0x0008,
            iGain = 0x000c,
            iOffset = 0x0010, 
            iRevision = 0x0014,
            iDACA_Lo = 0x0018,
            iDACA_Hi = 0x001c,
            iOutputMode = 0x0020,
            iFailCount = 0x0024,
            iSuccessCount = 0x0028,
            iThreshold = 0x002c,
        };
        /// <summary>
        /// Calibration registers, two per value, starting at 0x90. The twelve values cover 0x90 to
        /// 0xA7, which is 24 registers or 48 bytes, the size given by ci5413_cal_memory_size.
        /// </summary>
        public enum ci5413_cal_address_t
        {
            aV_OTS1 = 0x0090,
            aV_OTS2 = 0x0092,
            akO = 0x0094,
            aGain = 0x0096,
            aOffset = 0x0098,
            aRevision = 0x009a,
            aDACA_Lo = 0x009c,
            aDACA_Hi = 0x009e,
            aOutputMode = 0x00a0,
            aFailCount = 0x00a2,
            aSuccessCount = 0x00a4,
            aThreshold = 0x00a6,
        };
        /// <summary>
        /// Offset and address of the one-register block at 0x80 that receives _UnlockWriteData.
        /// </summary>
        public enum ci5413_unlock_index_t
        {
            iMode = 0x0000
        }
        public enum ci5413_unlock_address_t
        {
            aMode = 0x0080
        }
        /// <summary>
        /// Byte offsets into _ReadData and _WriteData, always twice the register offset in
        /// ci5413_address_t (aEmissivity 0x0008 becomes iEmissivity 0x0010). Each 16-bit value is
        /// stored low byte first at the offset, with the high byte at offset + 1; this is the order
        /// that Process decodes.
        /// </summary>
        public enum ci5413_index_t
        {
            iSenType = 0x0000,
            iSenFOV = 0x0002,
            iSerialNo = 0x0004,
            iSensorRange = 0x0008,
            iModbusAddr = 0x000a,
            iReflectedOnOff = 0x000c,  // 0x000C - 0x000E Emissitivity Compensation
            iReflectedTemp = 0x000e, 
            iEmissivity = 0x0010,
            iTransmissivity = 0x0012,
            iT_Low = 0x0014,  // 0x0014 - 0x0015 Fixed Range
            iT_High = 0x0016,
            iHoldMode = 0x0018,  // 0x0018 - 0x001A Signal Processing
            iHoldPeriod = 0x001A,
            iAveragePeriod = 0x001C,
            iAverageTemp = 0x001E,
            iMinTemp = 0x0020,
            iMaxTemp = 0x0022,
            iFilteredTemp = 0x0024,
            iUnfilteredTemp = 0x0026,
            iSensorTemp = 0x0028,
            iError = 0x002a
        };
        /// <summary>
        /// Byte offsets of the two range floats in _RangeReadData, four bytes apart.
        /// </summary>
        public enum ci5413_range_index_t
        {
            iRangeLow = 0x0000,
            iRangeHigh = 0x0004,
        };
        /// <summary>
        /// Range registers sit directly after the calibration block, two per float, from 0xA8 to
        /// 0xAB (8 bytes).
        /// </summary>
        public enum ci5413_range_address_t
        {
            aRangeLow = 0x00a8,
            aRangeHigh = 0x00aa
        };

        /// <summary>
        /// Buffer sizes in bytes. Requests pass half of each as the register count, because one
        /// Modbus register holds two bytes: 44 / 2 = 22 status registers.
        /// </summary>
        const int ci5413_memory_size = 44;
        const int ci5413_cal_memory_size = 48;
        const int ci5413_unlock_memory_size = 2;
        const int ci5413_range_memory_size = 8;
        /// <summary>
        /// Emissivity limits reported through Get; WriteCompensation itself does not compare
        /// against them.
        /// </summary>
        const float EmissivityMin = 0.1F;
        const float EmissivityMax = 1.0f;

        /// <summary>
        /// _ReadData is filled by the repeating status read and decoded by Process. _WriteData is a
        /// staging area: each Write method fills only the slice it sends through index2.
        /// </summary>
        protected byte[] _ReadData;
        protected byte[] _WriteData;
        /// <summary>
        /// _CalWriteData is shared by WriteDCC, WriteCalibration, WriteMode and WritekOkA, and each
        /// of them touches only its own four-byte slices.
        /// </summary>
        protected byte[] _CalReadData;
        protected byte[] _CalWriteData;
        /// <summary>
        /// _UnlockWriteData holds the fixed two bytes written to the unlock register, both by the
        /// constructor and by ProcessCal after an exception status.
        /// </summary>
        protected byte[] _UnlockReadData;
        protected byte[] _UnlockWriteData;
        /// <summary>
        /// Range buffers sized for two floats; only the read buffer is handed to a request here.
        /// </summary>
        protected byte[] _RangeReadData;
        protected byte[] _RangeWriteData;
        /// <summary>
        /// Decoded views of the buffers, changed only inside the request callbacks. After FailCount
        /// reaches 10, most fields are reset to null or 0.
        /// </summary>
        public ci5413_t data;
        public ci5413_cal_t caldata;
        public ci5413_unlock_t unlockdata;
        public ci5413_range_t rangedata;

        /// <summary>
        /// Counts writes queued but not finished. Each Write method and SetToHybridMode add one;
        /// the matching callback subtracts one, either on success or when giving up.
        /// </summary>
        protected int _WritePending;
        /// <summary>
        /// Read-back flags are set when a write finishes and cleared by the next successful read of
        /// that block (Process, ProcessCal, ProcessRange). Until then, WritePending stays true.
        /// </summary>
        protected bool _PostWritePending;
        protected bool _CalPostWritePending;
        protected bool _ModePostWritePending;
        protected bool _RangePostWritePending;
        /// <summary>
        /// Set by ProcessModeWrite and consumed by Process, which calls SetToHybridMode once
        /// nothing else is pending.
        /// </summary>
        protected bool _PauseRequestPending;
        /// <summary>
        /// Latched by any write callback that gives up; WriteError reads it and clears it.
        /// </summary>
        protected bool _WriteError;
        /// <summary>
        /// Table_8to14 converts temperatures for Calibrate and CalibrateTransmissivity; a NaN
        /// result is reported as out of range.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table_8to14;
        protected PelbeDex.LookupTables.LookUp Table_2_2um;
        protected PelbeDex.LookupTables.LookUp Table_5_1um;
        /// <summary>
        /// Stays true until ProcessCal first queues the range poll.
        /// </summary>
        protected bool _InitialiseRange = true;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="SlaveAddress"></param>
        /// <param name="RequestList"></param>
        public PelbemexCI5413(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            // Initialise generic data
            id = "CI5413";
            Table_8to14 = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
            Table_2_2um = new PelbeDex.LookupTables.LookUp_2_2um();
            
            // data_valid stays false until Process decodes the first successful status read.
            data_valid = false;
            data = new ci5413_t();
            caldata = new ci5413_cal_t();
            unlockdata = new ci5413_unlock_t();
            rangedata = new ci5413_range_t();

            // Store data for local use
            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;

            // Setup data tables
            _ReadData = new byte[ci5413_memory_size];
            _WriteData = new byte[ci5413_memory_size];
            _CalReadData = new byte[ci5413_cal_memory_size];
            _CalWriteData = new byte[ci5413_cal_memory_size];
            _UnlockReadData = new byte[ci5413_unlock_memory_size];
            // The only buffer with fixed content; it is never modified afterwards.
            _UnlockWriteData = new byte[ci5413_unlock_memory_size] { 0xCA, 0xCA };
            _RangeReadData = new byte[ci5413_range_memory_size];
            _RangeWriteData = new byte[ci5413_range_memory_size];

            // Setup request to write the unlock code, sent once before anything else
            InterfaceRequest request = new InterfaceRequest();
            // Command 16 is Modbus "write multiple registers"; here it writes one register from
            // _UnlockWriteData to aMode. InsertNext, unlike the InsertAtEnd calls below, puts the
            // request ahead of the polls, and because repeat is false it is sent once.
            request.command = 16;
            request.slave = SlaveAddress;
            request.address1 = (int)ci5413_address_t.aSenType;
            request.data1 = _ReadData;
            request.index1 = 0;
            request.quantity1 = ci5413_memory_size / 2;
            request.address2 = (int)ci5413_unlock_address_t.aMode;
            request.data2 = _UnlockWriteData;
            request.index2 = 0;
            request.quantity2 = 1;
            request.onfinish = null;
            request.repeat = false;
            request.attempt = 0;
            _RequestList.InsertNext(request);

            // Setup request to read cal data but not on every poll
            request = new InterfaceRequest();
            // Command 3 reads holding registers: 24 calibration registers into _CalReadData,
            // decoded by ProcessCal. Setting repeat keeps the request in the cycle.
            request.command = 3;
            request.slave = SlaveAddress;
            request.address1 = (int)ci5413_cal_address_t.aV_OTS1;
            request.data1 = _CalReadData;
            request.index1 = 0;
            request.quantity1 = ci5413_cal_memory_size / 2;
            request.onfinish = new InterfaceRequestFunction(ProcessCal);
            request.repeat = true;
            request.attempt = 0;
            _RequestList.InsertAtEnd(request);

            // Setup request to read data every poll, basic data not calibration data
            request = new InterfaceRequest();
            // Queued after the calibration read. It fills the same _ReadData that Process decodes,
            // reading 22 registers from 0x0000.
            request.command = 3;
            request.slave = SlaveAddress;
            request.address1 = (int)ci5413_address_t.aSenType;
            request.data1 = _ReadData;
            request.index1 = 0;
            request.quantity1 = ci5413_memory_size / 2;
            request.onfinish = new InterfaceRequestFunction(Process);
            request.repeat = true;
            request.attempt = 0;
            _RequestList.InsertAtEnd(request);

            // Copy alarms from the top
            _CopyAlarms();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~PelbemexCI5413()
        {
            // Remove any request for this device
            _RequestList.RemoveSlave(_SlaveAddress);

            // The slave's requests are removed first, because their data fields and callbacks
            // refer to these buffers.
            _ReadData = null;
            _WriteData = null;
            _CalReadData = null;
            _CalWriteData = null;
            _UnlockReadData = null;
            _UnlockWriteData = null;

        }

        public byte[] GetReadDataAddress()
        {
            // Returns the live array, not a copy, so its bytes change on every successful status
            // poll.
            return _ReadData;
        }

        #region Data conversion functions
        /// <summary>
        /// Force the setup of range each timer, worried that this may be overwritten by the config form
        /// </summary>
        protected void Refresh()
        {
            // Raising the flags makes WritePending report true until the next successful
            // ProcessCal and Process (and ProcessRange, once it exists). Callers can use this to
            // wait for a fresh read of each block.
            _CalPostWritePending = true;
            _PostWritePending = true;
            // Before range polling starts, nothing would ever clear the range flag, and
            // WritePending would then stay true indefinitely.
            if (!_InitialiseRange)
            {
                _RangePostWritePending = true;
            }
        }

        /// <summary>
        /// Write emissivity, reflected temperature and enable to the sensor device.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            // Emissivity is sent as an unsigned count of 1/10000: 0.95 becomes 9500 = 0x251C,
            // stored as 0x1C then 0x25.
            _WriteData[(int)ci5413_index_t.iEmissivity] = (byte)(UInt16)Math.Round(Emissivity * 10000);
            _WriteData[(int)ci5413_index_t.iEmissivity + 1] = (byte)((UInt16)Math.Round(Emissivity * 10000) >> 8);

            // Reflected temperature is sent as signed tenths: 25.0 becomes 250 (bytes 0xFA 0x00),
            // and −20.0 becomes −200 = 0xFF38 (bytes 0x38 0xFF). Process reverses this with a
            // short cast followed by /10.
            _WriteData[(int)ci5413_index_t.iReflectedTemp] = (byte)(Int16)Math.Round(ReflectedTemp * 10);
            _WriteData[(int)ci5413_index_t.iReflectedTemp + 1] = (byte)((Int16)Math.Round(ReflectedTemp * 10) >> 8);

            if (ReflectedTempEnable)
            {
                _WriteData[(int)ci5413_index_t.iReflectedOnOff] = 1;
            }
            else
            {
                _WriteData[(int)ci5413_index_t.iReflectedOnOff] = 0;
            }
            _WriteData[(int)ci5413_index_t.iReflectedOnOff + 1] = 0;

            // The on/off flag, reflected temperature and emissivity are adjacent both on the
            // device and in _WriteData from iReflectedOnOff, so a single three-register write
            // covers all of them.
            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iReflectedOnOff;
            request.address2 = (int)ci5413_address_t.aReflectedOnOff;
            request.quantity2 = 3;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            // Raised before queueing, so WritePending is already true when this method returns;
            // ProcessWrite lowers it later.
            _WritePending++;
            request.repeat = false;
            request.attempt = 0;
            _RequestList.InsertNext(request);
        }

        protected void WriteTransmissivity(float Transmissivity)
        {
            // Same 1/10000 scaling as emissivity: 0.92 becomes 9200 = 0x23F0, sent as 0xF0 0x23.
            _WriteData[(int)ci5413_index_t.iTransmissivity] = (byte)(UInt16)Math.Round(Transmissivity * 10000);
            _WriteData[(int)ci5413_index_t.iTransmissivity + 1] = (byte)((UInt16)Math.Round(Transmissivity * 10000) >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iTransmissivity;
            request.address2 = (int)ci5413_address_t.aTransmissivity;
            request.quantity2 = 1;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            request.repeat = false;
            request.attempt = 0;
            _RequestList.InsertNext(request);
        }

        public void WriteSerialNo_FOV(byte sentype, byte fov, UInt32 serialno)
        {
            // Sensor type and FOV each occupy a full register, with the high byte zeroed.
            _WriteData[(int)ci5413_index_t.iSenType] = sentype;
            _WriteData[(int)ci5413_index_t.iSenType + 1] = 0;
            _WriteData[(int)ci5413_index_t.iSenFOV] = fov;
            _WriteData[(int)ci5413_index_t.iSenFOV + 1] = 0;
            // The serial number goes low byte first over two registers: 123456 = 0x0001E240 is
            // sent as 0x40 0xE2 0x01 0x00, the order Process uses to rebuild SerialNo.
            _WriteData[(int)ci5413_index_t.iSerialNo] = (byte)(UInt32)(serialno);
            _WriteData[(int)ci5413_index_t.iSerialNo + 1] = (byte)((UInt32)(serialno) >> 8);
            _WriteData[(int)ci5413_index_t.iSerialNo + 2] = (byte)((UInt32)(serialno) >> 16);
            _WriteData[(int)ci5413_index_t.iSerialNo + 3] = (byte)((UInt32)(serialno) >> 24);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iSenType;
            request.address2 = (int)ci5413_address_t.aSenType;
            // Four registers from aSenType carry the type, the FOV and both serial words in one
            // write.
            request.quantity2 = 4;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
            
            // For one OEM name, default compensation is also queued (emissivity 0.85, reflected
            // 25.0, reflected disabled). This adds a second pending write, so _WritePending rises
            // by two.
            if (string.Equals(OEM_Info.OEM.Name, "Fabrikam"))
            {
                WriteCompensation(0.85f, 25.0f, false);
            }
        }

        protected void WriteFixedRange(int range)
        {
            // Sent low byte first as one register; bits above 16 are dropped by the byte casts, so
            // 0x10005 would be sent as 0x0005.
            _WriteData[(int)ci5413_index_t.iSensorRange] = (byte)range;
            _WriteData[(int)ci5413_index_t.iSensorRange + 1] = (byte)(range >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iSensorRange;
            request.address2 = (int)ci5413_address_t.aSensorRange;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            // Both limits are signed tenths: −20.0 becomes −200 (bytes 0x38 0xFF) and 300.0
            // becomes 3000 (bytes 0xB8 0x0B). The two registers are adjacent, so one write covers
            // both.
            _WriteData[(int)ci5413_index_t.iT_Low] = (byte)(Int16)Math.Round(T_Low * 10);
            _WriteData[(int)ci5413_index_t.iT_Low + 1] = (byte)((Int16)Math.Round(T_Low * 10) >> 8);
            _WriteData[(int)ci5413_index_t.iT_High] = (byte)(Int16)Math.Round(T_High * 10);
            _WriteData[(int)ci5413_index_t.iT_High + 1] = (byte)((Int16)Math.Round(T_High * 10) >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iT_Low;
            request.address2 = (int)ci5413_address_t.aT_Low;
            request.quantity2 = 2;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        public void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            // Each float is copied as its four BitConverter bytes in the machine's byte order.
            // ProcessCal reads them back with BitConverter.ToSingle, so the bytes round-trip
            // unchanged on the same machine.
            byte[] gain = System.BitConverter.GetBytes(DACA_Lo);
            byte[] offset = System.BitConverter.GetBytes(DACA_Hi);

            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Lo] = gain[0];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Lo + 1] = gain[1];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Lo + 2] = gain[2];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Lo + 3] = gain[3];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Hi] = offset[0];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Hi + 1] = offset[1];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Hi + 2] = offset[2];
            _CalWriteData[(int)ci5413_cal_index_t.iDACA_Hi + 3] = offset[3];

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _CalWriteData;
            request.index2 = (int)ci5413_cal_index_t.iDACA_Lo;
            request.address2 = (int)ci5413_cal_address_t.aDACA_Lo;
            // aDACA_Lo and aDACA_Hi are adjacent, so four registers carry both floats.
            // ProcessCalWrite then flags the calibration block for read-back.
            request.quantity2 = 4;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// write Gain and Offset cals
        /// </summary>
        /// <param name="Gain"></param>
        /// <param name="Offset"></param>
        public void WriteCalibration(float Gain, float Offset)
        {
            // Gain and offset go to registers 0x96–0x99 in one four-register write, with the same
            // byte layout as WriteDCC.
            byte[] gain = System.BitConverter.GetBytes(Gain);
            byte[] offset = System.BitConverter.GetBytes(Offset);

            _CalWriteData[(int)ci5413_cal_index_t.iGain] = gain[0];
            _CalWriteData[(int)ci5413_cal_index_t.iGain + 1] = gain[1];
            _CalWriteData[(int)ci5413_cal_index_t.iGain + 2] = gain[2];
            _CalWriteData[(int)ci5413_cal_index_t.iGain + 3] = gain[3];
            _CalWriteData[(int)ci5413_cal_index_t.iOffset] = offset[0];
            _CalWriteData[(int)ci5413_cal_index_t.iOffset + 1] = offset[1];
            _CalWriteData[(int)ci5413_cal_index_t.iOffset + 2] = offset[2];
            _CalWriteData[(int)ci5413_cal_index_t.iOffset + 3] = offset[3];

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _CalWriteData;
            request.index2 = (int)ci5413_cal_index_t.iGain;
            request.address2 = (int)ci5413_cal_address_t.aGain;
            request.quantity2 = 4;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        public void WriteMode(UInt16 NewMode)
        {
            // The UInt16 gives two bytes, and the upper two are zeroed, so the pair of registers
            // forms the 32-bit value that ProcessCal reads with ToUInt32 (0x0010 is sent as 10 00
            // 00 00).
            byte[] mode = System.BitConverter.GetBytes(NewMode);

            _CalWriteData[(int)ci5413_cal_index_t.iOutputMode] = mode[0];
            _CalWriteData[(int)ci5413_cal_index_t.iOutputMode + 1] = mode[1];
            _CalWriteData[(int)ci5413_cal_index_t.iOutputMode + 2] = 0;
            _CalWriteData[(int)ci5413_cal_index_t.iOutputMode + 3] = 0;

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _CalWriteData;
            request.index2 = (int)ci5413_cal_index_t.iOutputMode;
            request.address2 = (int)ci5413_cal_address_t.aOutputMode;
            request.quantity2 = 2;
            request.repeat = false;
            request.attempt = 0;
            // Any mode except 0x0010 finishes in ProcessModeWrite, which arms _PauseRequestPending
            // so that Process later calls SetToHybridMode. Mode 0x0010 only triggers a calibration
            // read-back.
            if (NewMode != 0x0010)
            {
                request.onfinish = new InterfaceRequestFunction(ProcessModeWrite);
            }
            else
            {
                request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
            }
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            // Sent as 2 for peak, 1 for valley and 0 for any other ProcessingType. Process casts
            // the raw register straight back to ProcessingType.
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    _WriteData[(int)ci5413_index_t.iHoldMode] = 2;
                    _WriteData[(int)ci5413_index_t.iHoldMode + 1] = 0;
                    break;
                case ProcessingType.HoldValley:
                    _WriteData[(int)ci5413_index_t.iHoldMode] = 1;
                    _WriteData[(int)ci5413_index_t.iHoldMode + 1] = 0;
                    break;
                default:
                    _WriteData[(int)ci5413_index_t.iHoldMode] = 0;
                    _WriteData[(int)ci5413_index_t.iHoldMode + 1] = 0;
                    break;
            }
            // Periods are unsigned tenths: 1.5 becomes 15, sent as 0x0F 0x00. A zero period writes
            // 0, the same bytes rounding would produce.
            if (AveragePeriod == 0.0f)
            {
                _WriteData[(int)ci5413_index_t.iAveragePeriod] = 0;
                _WriteData[(int)ci5413_index_t.iAveragePeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)ci5413_index_t.iAveragePeriod] = (byte)(UInt16)Math.Round(AveragePeriod * 10);
                _WriteData[(int)ci5413_index_t.iAveragePeriod + 1] = (byte)((UInt16)Math.Round(AveragePeriod * 10) >> 8);
            }
            if (HoldPeriod == 0.0f)
            {
                _WriteData[(int)ci5413_index_t.iHoldPeriod] = 0;
                _WriteData[(int)ci5413_index_t.iHoldPeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)ci5413_index_t.iHoldPeriod] = (byte)(UInt16)Math.Round(HoldPeriod * 10);
                _WriteData[(int)ci5413_index_t.iHoldPeriod + 1] = (byte)((UInt16)Math.Round(HoldPeriod * 10) >> 8);
            }

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _WriteData;
            // Three adjacent registers from aHoldMode: hold mode, hold period and average period,
            // in that order both on the device and in _WriteData.
            request.index2 = (int)ci5413_index_t.iHoldMode;
            request.address2 = (int)ci5413_address_t.aHoldMode;
            request.quantity2 = 3;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        protected void WriteModbusAddress(byte ModbusAddress)
        {
            _WriteData[(int)ci5413_index_t.iModbusAddr] = (byte)ModbusAddress;
            _WriteData[(int)ci5413_index_t.iModbusAddr + 1] = 0;

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            // Command 6 is Modbus "write single register". The request still goes to the current
            // _SlaveAddress, which this method does not change.
            request.command = 6;
            request.data2 = _WriteData;
            request.index2 = (int)ci5413_index_t.iModbusAddr;
            request.address2 = (int)ci5413_address_t.aModbusAddr;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        protected void WritekOkA(float kO, float kA)
        {
            // Only kO is packed, as a float across two registers at akO. Completion runs through
            // ProcessWrite, which sets the status-block read-back flag.
            byte[] kOB = System.BitConverter.GetBytes(kO);

            _CalWriteData[(int)ci5413_cal_index_t.ikO] = kOB[0];
            _CalWriteData[(int)ci5413_cal_index_t.ikO + 1] = kOB[1];
            _CalWriteData[(int)ci5413_cal_index_t.ikO + 2] = kOB[2];
            _CalWriteData[(int)ci5413_cal_index_t.ikO + 3] = kOB[3];

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = 16;
            request.data2 = _CalWriteData;
            request.index2 = (int)ci5413_cal_index_t.ikO;
            request.address2 = (int)ci5413_cal_address_t.akO;
            request.quantity2 = 2;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;
            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Two-point calibration: derives a gain and an offset and queues them through
        /// WriteCalibration only when both are in range. Otherwise it returns the first failing
        /// CalibrationStatus and writes nothing. caldata.kO and data.Transmissivity must already
        /// hold values, because casting their null product to float throws.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow,
            float Thigh, float Ehigh, float Vhigh)
        {
            // Calibrate using Ta in C and new points (Tlow, Elow, Vlow)(Thigh, Ehigh, Vhigh) 
            float kOSH = Table_8to14.Crunch(Ta, false);  
            float Tlow2 = Table_8to14.Crunch(Tlow, false);
            float Thigh2 = Table_8to14.Crunch(Thigh, false);

            // Any lookup returning NaN is reported before any arithmetic is done.
            if (float.IsNaN(kOSH) || float.IsNaN(Tlow2) || float.IsNaN(Thigh2))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }

            // Gain = kO·τ·(Ehigh·Thigh2 − Elow·Tlow2)/(Vhigh − Vlow). Example: kO 1, τ 1, both
            // emissivities 1, Tlow2 0.2, Thigh2 1.2, Vlow 0, Vhigh 1 gives 1.0. If the two
            // voltages are equal, a nonzero numerator gives ±infinity, which the limits below
            // catch, and a zero numerator gives NaN.
            float GainSH = (float)(caldata.kO * data.Transmissivity)  * (float)(Ehigh * Thigh2 - Elow * Tlow2) /
                ((float)Vhigh - (float)Vlow);
            if (float.IsNaN(GainSH))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }

            // The accepted gain range is 0.5 to 2.0 inclusive, so the example's 1.0 passes.
            if (GainSH > 2.0)
            {
                return CalibrationStatus.CalibrationGainHigh;
            }

            if (GainSH < 0.5)
            {
                return CalibrationStatus.CalibrationGainLow;
            }

            // Offset = kO·τ·Elow·(Tlow2 − kOSH)/Gain − Vlow. Continuing the example with kOSH 0.1:
            // (0.2 − 0.1)/1.0 − 0 = 0.1, which lies inside −1 to 1, so both values are written.
            float OffsetSH = (float)(caldata.kO * data.Transmissivity) * Elow * (Tlow2 - kOSH) / GainSH - (float)Vlow;

            if (OffsetSH > 1.0)
            {
                return CalibrationStatus.CalibrationOffsetHigh;
            }

            if (OffsetSH < -1.0)
            {
                return CalibrationStatus.CalibrationOffsetLow;
            }

            // CalibrationOK only means the write was queued; its outcome shows later through
            // WritePending and WriteError.
            WriteCalibration(GainSH, OffsetSH);
            return CalibrationStatus.CalibrationOK;
        }


        /// <summary>
        /// Solves for transmissivity from a single reading, using the stored gain, offset and kO,
        /// then queues it. A NaN lookup returns with nothing written, and null calibration values
        /// make the casts throw.
        /// </summary>
        protected void CalibrateTransmissivity(float Ta, float Thigh,
            float Ehigh, float Vhigh)
        {
            float kOSH = Table_8to14.Crunch(Ta, false);
            float Thigh2 = Table_8to14.Crunch(Thigh, false);

            if (float.IsNaN(kOSH) || float.IsNaN(Thigh2))
            {
                return;
            }

            // Example: Gain 1, Offset 0.1, Vhigh 0.9, kO 1, Ehigh 1, Thigh2 1.2, kOSH 0.2 gives
            // 1·(0.9 + 0.1)/1/1/(1.2 − 0.2) = 1.0, which is written as 10000.
            float Tcls = (float)(caldata.Gain) * (Vhigh + (float)caldata.Offset) / (float)(caldata.kO) / Ehigh / (Thigh2 - kOSH);
            WriteTransmissivity(Tcls);
        }

        /// <summary>
        /// GetCalRecord fills these same 18 columns in the same order, so a change to one needs the
        /// matching change in the other.
        /// </summary>
        protected string GetCalHeader()
        {
            return "Sensor Type,Revision,Serial no.,FOV,T Low,T High,Transmissivity,Emissivity,Reflected OnOff,Reflected Temp.," +
                "Hold Mode,Hold Period,Average Period,kO,Gain,Offset,DACA Lo,DACA Hi";
        }

        protected string GetCalRecord()
        {
            // Built from the latest decoded data and caldata. Every field, including the last,
            // ends with a comma, and null values format as empty fields.
            string String;

            // Sensor type
            String = "CI5413,";

            // Revision
            String += string.Format("{0:F3},", caldata.Revision);

            // Serial number
            String += string.Format("=\"{0:D6}\",", data.SerialNo);

            // FOV
            if (data.SenFOV == 0)
            {
                // Code 0 is the only FOV known here. It is wrapped as ="4:1" so a spreadsheet
                // keeps it as text; the serial number above uses the same wrapper with D6, so 42
                // appears as 000042.
                String += "=\"4:1\",";
            }
            else
            {
                String += "Error,";
            }

            // T low, T high
            String += string.Format("{0:F1},", data.T_Low);
            String += string.Format("{0:F1},", data.T_High);

            // Transmissivity
            String += string.Format("{0:F4},", data.Transmissivity);

            // Emissivity
            String += string.Format("{0:F4},", data.Emissivity);

            // Reflected temp on/off
            if (data.ReflectedOnOff == 0)
            {
                // Any nonzero register value counts as On.
                String += "Off,";
            }
            else
            {
                String += "On,";
            }
            // Reflected temperature
            String += string.Format("{0:F1},", data.ReflectedTemp);

            // Hold Mode
            // Holdperiod
            // Averageperiod
            if (data.HoldMode == ProcessingType.HoldOff)
            {
                // Names follow the ProcessingType that Process casts from the raw register; any
                // other value becomes Error.
                String += "Off,";
            }
            else if (data.HoldMode == ProcessingType.HoldPeak)
            {
                String += "Peak,";
            }
            else if (data.HoldMode == ProcessingType.HoldValley)
            {
                String += "Valley,";
            }
            else
            {
                String += "Error,";
            }
            // One decimal place, matching the tenths resolution of these registers.
            String += string.Format("{0:F1},", data.HoldPeriod);
            String += string.Format("{0:F1},", data.AveragePeriod);

            // kO
            String += string.Format("{0:F4},", caldata.kO);

            // Gain
            String += string.Format("{0:F4},", caldata.Gain);

            // Offset
            String += string.Format("{0:F4},", caldata.Offset);

            // DACA_Lo
            String += string.Format("{0:F4},", caldata.DACA_Lo);

            // DACA_Hi
            String += string.Format("{0:F4},", caldata.DACA_Hi);

            return String;
        }

        protected bool WritePending()
        {
            // Refresh can also force this true, by raising the read-back flags without any write
            // being queued.
            return ((_WritePending > 0) || _PostWritePending || _CalPostWritePending || _RangePostWritePending);
        }

        protected bool WriteError()
        {
            // Read-and-clear: returns true once per latched failure, then false until another
            // callback gives up.
            if (_WriteError)
            {
                _WriteError = false;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Alarms
        /// <summary>
        /// Accepted so Command can route alarm calls, but none of these methods touches a register,
        /// and the queries return false.
        /// </summary>
        protected void WriteAlarmSettings(Alarm.AlNum AlarmNo, Alarm.AlType AlarmType,
            Alarm.AlResetType AlarmResetType, AlTemperature AlarmTemp,
            float Setpoint, float Hysteresis)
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
        #endregion

        #region Overridden methods

        /// <summary>
        /// Matches the exact, case-sensitive name in order, and throws ArgumentException if none
        /// matches. Values are returned boxed, so nullable fields come back as null after the
        /// failure branches have cleared them.
        /// </summary>
        public override object Get(string Name)
        {
            // Sensor device data
            if (Name.Equals("SenType"))
            {
                return data.SenType;
            }
            if (Name.Equals("SenFOV"))
            {
                return data.SenFOV;
            }            
            if (Name.Equals("SensorRange"))
            {
                return data.SensorRange;
            }  
            if (Name.Equals("SerialNo"))
            {
                return data.SerialNo;
            }            
            if (Name.Equals("ReflectedOnOff"))
            {
                return data.ReflectedOnOff;
            }         
            if (Name.Equals("ReflectedTemp"))
            {
                return data.ReflectedTemp;
            }            
            if (Name.Equals("Emissivity"))
            {
                return data.Emissivity;
            }            
            if (Name.Equals("Transmissivity"))
            {
                return data.Transmissivity;
            }            
            if (Name.Equals("T_Low"))
            {
                return data.T_Low;
            }            
            if (Name.Equals("T_High"))
            {
                return data.T_High;
            }            
            if (Name.Equals("HoldMode"))
            {
                return data.HoldMode;
            }           
            if (Name.Equals("HoldPeriod"))
            {
                return data.HoldPeriod;
            }           
            if (Name.Equals("AverageTemp"))
            {
                return data.AverageTemp;
            }            
            if (Name.Equals("MinTemp"))
            {
                return data.MinTemp;
            }
            if (Name.Equals("MaxTemp"))
            {
                return data.MaxTemp;
            }           
            if (Name.Equals("FilteredTemp"))
            {
                return data.FilteredTemp;
            }           
            if (Name.Equals("Temperature"))
            {
                // data.Temperature is decoded by Process from the unfiltered-temperature register.
                return data.Temperature;
            }            
            if (Name.Equals("SensorTemp"))
            {
                return data.SensorTemp;
            }           
            if (Name.Equals("Error"))
            {
                return data.Error;
            }
            // Sensor calibration data
            if (Name.Equals("V_OTS"))
            {
                return caldata.V_OTS;
            }           
            if (Name.Equals("V_OTS2"))
            {
                return caldata.V_OTS2;
            }            
            if (Name.Equals("kO"))
            {
                return caldata.kO;
            }            
            if (Name.Equals("Gain"))
            {
                return caldata.Gain;
            }            
            if (Name.Equals("Offset"))
            {
                return caldata.Offset;
            }            
            if (Name.Equals("Revision"))
            {
                return caldata.Revision;
            }            
            if (Name.Equals("DACA_Lo"))
            {
                return caldata.DACA_Lo;
            }            
            if (Name.Equals("DACA_Hi"))
            {
                return caldata.DACA_Hi;
            }            
            if (Name.Equals("OutputMode"))
            {
                return caldata.OutputMode;
            }

            if (Name.Equals("FailCount"))
            {
                return caldata.FailCount;
            }           
            if (Name.Equals("SuccessCount"))
            {
                return caldata.SuccessCount;
            }
            // Sensor alarms
            if (Name.Equals("AL1SP"))
            {
                return data.AL1SP;
            }            
            if (Name.Equals("AL1HYS"))
            {
                return data.AL1HYS;
            }            
            if (Name.Equals("AL2SP"))
            {
                return data.AL2SP;
            }            
            if (Name.Equals("AL2HYS"))
            {
                return data.AL2HYS;
            }            
            if (Name.Equals("AL1STA0"))
            {
                return data.AL1STA0;
            }            
            if (Name.Equals("AL2STA0"))
            {
                return data.AL2STA0;
            }
            // Rules that apply for all range selection 
            if (Name.Equals("RangeMin"))
            {
                // Fixed limits, the same −20 to 300 span that GetTemperatureRanges returns; they
                // do not depend on the device.
                return -20.0f;
            }            
            if (Name.Equals("RangeMax"))
            {
                return 300.0f;
            }            
            if (Name.Equals("EmissivityMin"))
            {
                return EmissivityMin;
            }            
            if (Name.Equals("EmissivityMax"))
            {
                return EmissivityMax;
            }
            
            if (Name.Equals("OutALo"))
            {
                // The analogue output span is also fixed and reported in volts.
                return 0.0f;
            }
            
            if (Name.Equals("OutAHi"))
            {
                return 2.5f;
            }            
            if (Name.Equals("OutAUnits"))
            {
                return "V";
            }

            throw new ArgumentException("Parameter does not exist", "Name");
        }

        /// <summary>
        /// Arguments are unboxed by cast, so each must already have the exact parameter type. A
        /// boxed int passed for WriteFixedRange or WriteMode throws InvalidCastException, and too
        /// few arguments throw IndexOutOfRangeException.
        /// </summary>
        public override object Command(string command, params object[] args)
        {
            if (string.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }
            
            if (string.Equals(command, "Calibrate"))
            {
                // Returns the CalibrationStatus boxed; the write commands return null because
                // their results only arrive later through the callbacks.
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3],
                    (float)args[4], (float)args[5], (float)args[6]);
            }
            
            if (string.Equals(command, "CalibrateTransmissivity"))
            {
                CalibrateTransmissivity((float)args[0], (float)args[1], (float)args[2], (float)args[3]);
                return null;
            }

            if (string.Equals(command, "WriteTransmissivity"))
            {
                WriteTransmissivity((float)args[0]);
                return null;
            }
            
            if (string.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)(args[0]), (byte)(args[1]), (UInt32)args[2]);
                return null;
            }
                        
            if (string.Equals(command, "WriteFixedRange"))
            {
                WriteFixedRange((ushort)(args[0]));
                return null;
            }

            if (string.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }

            if (string.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0], (float)args[1]);
                return null;
            }
            if (string.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return null;
            }
            if (string.Equals(command, "WritekOkA"))
            {
                WritekOkA((float)args[0], (float)args[1]);
                return null;
            }
            if (string.Equals(command, "WriteMode"))
            {
                WriteMode((UInt16)args[0]);
                return null;
            }

            if (string.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return null;
            }

            if (string.Equals(command, "WriteModbusAddress"))
            {
                WriteModbusAddress((byte)args[0]);
                return null;
            }

            if (string.Equals(command, "WriteAlarmSettings"))
            {
                WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2],
                    (AlTemperature)args[3], (float)args[4], (float)args[5]);
                return null;
            }

            if (string.Equals(command, "AcknowledgeAlarms"))
            {
                AcknowledgeAlarms();
                return null;
            }

            if (string.Equals(command, "ResetAlarms"))
            {
                ResetAlarms();
                return null;
            }

            if (string.Equals(command, "VisibleAlarms"))
            {
                return VisibleAlarm((Alarm.AlNum)args[0]);
            }

            if (string.Equals(command, "RelayAlarms"))
            {
                return RelayAlarm((Alarm.AlNum)args[0]);
            }


            if (string.Equals(command, "CheckAlarms"))
            {
                return CheckAlarms();
            }

            if (string.Equals(command, "WritePending"))
            {
                return WritePending();
            }

            // This will return true once until the next write error happens
            if (string.Equals(command, "WriteError"))
            {
                return WriteError();
            }

            

            if (string.Equals(command, "GetCalHeader"))
            {
                return GetCalHeader();
            }
            
            if (string.Equals(command, "GetCalRecord"))
            {
                return GetCalRecord();
            }
            
            if (string.Equals(command, "Refresh"))
            {
                Refresh();
                return null;
            }

            if (string.Equals(command, "GetTemperatureRanges"))
            {
                // Each list holds one entry and is built anew on every call. FOV code 0 is the
                // code GetCalRecord prints as 4:1.
                PelbemexTemperatureRange[] TR = { new PelbemexTemperatureRange("ST", -20.0f, 300.0f) };
                return TR;
            }
            if (string.Equals(command, "GetSensorTypes"))
            {
                PelbemexSensorTypeName[] SensorNames = { new PelbemexSensorTypeName("CI5413", 25) };
                return SensorNames;
            }
            if (string.Equals(command, "GetFOVs"))
            {
                PelbemexFieldOfView[] FOV = { new PelbemexFieldOfView("41", 0) };
                return FOV;
            }

            // The command text is passed as the exception's parameter name.
            throw new ArgumentException("Invalid command", command);
        }
        #endregion

        #region Interface request functions
        /// <summary>
        /// Called after each write request
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected uint ProcessWrite(uint arg)
        {
            // FailCount 0 means success, and five or more means the write is abandoned with
            // _WriteError latched. With 1 to 4 failures nothing changes and the write still counts
            // as pending. Both finishing branches lower _WritePending and set _PostWritePending,
            // and 1 is returned only when giving up.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return 1;
            }
            return 0;
        }
        protected uint ProcessModeWrite(uint arg)
        {
            // Like ProcessWrite, but success also arms _PauseRequestPending and flags both blocks.
            // Giving up flags only the calibration block and leaves the pause request untouched.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PauseRequestPending = true;
                _CalPostWritePending = true;
                _PostWritePending = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return 1;
            }
            return 0;
        }

        protected uint ProcessCalWrite(uint arg)
        {
            // Same thresholds as ProcessWrite, but it sets _CalPostWritePending, which the next
            // successful ProcessCal clears.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _CalPostWritePending = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Called to set device to hybrid mode
        /// </summary>
        protected void SetToHybridMode()
        {
            // Stop calibration request and start status requests
            InterfaceRequest request = new InterfaceRequest();

            // One-shot status read whose callback, ProcessHybridWrite, pauses the request list on
            // success. Counting it in _WritePending keeps WritePending true until it finishes.
            request.slave = _SlaveAddress;
            request.command = 3;
            request.data1 = _ReadData;
            request.index1 = 0;
            request.address1 = (int)ci5413_address_t.aSenType;
            request.quantity1 = ci5413_memory_size / 2;
            request.onfinish = new InterfaceRequestFunction(ProcessHybridWrite);
            _WritePending++;
            request.repeat = false;
            request.attempt = 0;
            _RequestList.InsertNext(request);
            // Cleared as soon as the request is queued, so Process does not queue a second one on
            // its next pass.
            _PauseRequestPending = false;
        }

        /// <summary>
        /// Called after setting hybrid mode
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected uint ProcessHybridWrite(uint arg)
        {
            // Success only sets IsPaused on the shared list and raises no read-back flag. It gives
            // up at ten failures rather than five, and then flags the status block.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _RequestList.IsPaused = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Called after every successful read request for general status data
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override uint Process(uint arg)
        {
            // Each 16-bit value is rebuilt as (high byte << 8) + low byte. Signed fields pass
            // through short first, so 0x38 0xFF becomes −200 and then −20.0 after dividing by 10.
            if (_RequestList.FailCount() == 0)
            {
                // copy data to parameters
                data.SenType = (UInt16)((_ReadData[(int)ci5413_index_t.iSenType + 1] << 8) + _ReadData[(int)ci5413_index_t.iSenType]);
                data.SenFOV = (UInt16)((_ReadData[(int)ci5413_index_t.iSenFOV + 1] << 8) + _ReadData[(int)ci5413_index_t.iSenFOV]);
                // The four bytes are combined low byte first: 0x40 0xE2 0x01 0x00 gives 123456.
                data.SerialNo = (UInt32)(((UInt32)_ReadData[(int)ci5413_index_t.iSerialNo + 3] << 24) + 
                    ((UInt32)_ReadData[(int)ci5413_index_t.iSerialNo + 2] << 16) + 
                    ((UInt32)_ReadData[(int)ci5413_index_t.iSerialNo + 1] << 8) + 
                    _ReadData[(int)ci5413_index_t.iSerialNo]);
                data.SensorRange = (UInt16)((_ReadData[(int)ci5413_index_t.iSensorRange + 1] << 8) + _ReadData[(int)ci5413_index_t.iSensorRange]);
                data.ModbusAddr = (UInt16)((_ReadData[(int)ci5413_index_t.iModbusAddr + 1] << 8) + _ReadData[(int)ci5413_index_t.iModbusAddr]);
                data.ReflectedOnOff = (UInt16)((_ReadData[(int)ci5413_index_t.iReflectedOnOff + 1] << 8) + _ReadData[(int)ci5413_index_t.iReflectedOnOff]);
                data.ReflectedTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iReflectedTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iReflectedTemp]) / 10.0f;
                // Counts of 1/10000: 9500 gives 0.95.
                data.Emissivity = (float)(short)((_ReadData[(int)ci5413_index_t.iEmissivity + 1] << 8) + _ReadData[(int)ci5413_index_t.iEmissivity]) / 10000.0f;
                data.Transmissivity = (float)(short)((_ReadData[(int)ci5413_index_t.iTransmissivity + 1] << 8) + _ReadData[(int)ci5413_index_t.iTransmissivity]) / 10000.0f;
                data.T_Low = (float)(short)((_ReadData[(int)ci5413_index_t.iT_Low + 1] << 8) + _ReadData[(int)ci5413_index_t.iT_Low]) / 10.0f;
                data.T_High = (float)(short)((_ReadData[(int)ci5413_index_t.iT_High + 1] << 8) + _ReadData[(int)ci5413_index_t.iT_High]) / 10.0f;
                // The raw register is cast to ProcessingType directly; WriteProcessing wrote 0, 1
                // or 2.
                data.HoldMode = (ProcessingType)((_ReadData[(int)ci5413_index_t.iHoldMode + 1] << 8) + _ReadData[(int)ci5413_index_t.iHoldMode]);
                data.HoldPeriod = (float)(short)((_ReadData[(int)ci5413_index_t.iHoldPeriod + 1] << 8) + _ReadData[(int)ci5413_index_t.iHoldPeriod]) / 10.0f;
                data.AveragePeriod = (float)(short)((_ReadData[(int)ci5413_index_t.iAveragePeriod + 1] << 8) + _ReadData[(int)ci5413_index_t.iAveragePeriod]) / 10.0f;
                data.AverageTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iAverageTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iAverageTemp]) / 10.0f;
                data.MinTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iMinTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iMinTemp]) / 10.0f;
                data.MaxTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iMaxTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iMaxTemp]) / 10.0f;
                data.FilteredTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iFilteredTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iFilteredTemp]) / 10.0f;
                data.Temperature = (float)(short)((_ReadData[(int)ci5413_index_t.iUnfilteredTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iUnfilteredTemp]) / 10.0f;
                data.SensorTemp = (float)(short)((_ReadData[(int)ci5413_index_t.iSensorTemp + 1] << 8) + _ReadData[(int)ci5413_index_t.iSensorTemp]) / 10.0f;
                data.Error = (UInt16)((_ReadData[(int)ci5413_index_t.iError + 1] << 8) + _ReadData[(int)ci5413_index_t.iError]);
                // A good read marks the data valid and confirms any status-block write, and this
                // happens before the pause check below.
                data_valid = true;
                _PostWritePending = false;

                // Revert back to hybrid mode after temporarily going into local at start of calibration mode
                if (!WritePending() && _PauseRequestPending)
                {
                    SetToHybridMode();
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Reached once FailCount is 10 or more, when every field is reset. With 1 to 9
                // failures the previous values stay in place.
                data.SenType = 0;
                data.SenFOV = 0;
                data.SerialNo = 0;
                data.SensorRange = 0;
                data.ModbusAddr = 0;
                data.ReflectedOnOff = 0;
                data.ReflectedTemp = null;
                data.Emissivity = null;
                data.Transmissivity = null;
                data.T_Low = null;
                data.T_High = null;
                data.HoldMode = 0;
                data.HoldPeriod = null;
                data.AveragePeriod = null;
                data.AverageTemp = null;
                data.MinTemp = null;
                data.MaxTemp = null;
                data.FilteredTemp = null;
                data.Temperature = null;
                data.SensorTemp = null;
                data.Error = 0;
                data_valid = false;
            }

            // Returns 0 whether or not the read succeeded.
            return 0;
        }
        /// <summary>
        /// Called after every read request when there is calibration data to retrieve
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected uint ProcessCal(uint arg)
        {
            // On success each four-byte slice is decoded with BitConverter at its offset.
            // OutputMode, FailCount and SuccessCount are unsigned integers; the rest are floats.
            if (_RequestList.FailCount() == 0)
            {
                // copy data to parameters
                caldata.V_OTS = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iV_OTS1);
                caldata.V_OTS2 = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iV_OTS2);
                caldata.kO = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.ikO);
                caldata.Gain = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iGain);
                caldata.Offset = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iOffset);
                caldata.Revision = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iRevision);
                caldata.DACA_Lo = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iDACA_Lo);
                caldata.DACA_Hi = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iDACA_Hi);
                caldata.Threshold = System.BitConverter.ToSingle(_CalReadData, (int)ci5413_cal_index_t.iThreshold);
                caldata.OutputMode = System.BitConverter.ToUInt32(_CalReadData, (int)ci5413_cal_index_t.iOutputMode);
                caldata.FailCount = System.BitConverter.ToUInt32(_CalReadData, (int)ci5413_cal_index_t.iFailCount);
                caldata.SuccessCount = System.BitConverter.ToUInt32(_CalReadData, (int)ci5413_cal_index_t.iSuccessCount);
                #region Setup range memory register if revision is greater than or equal to 1.03
                // Added once, the first time a revision of 1.03 or later is read. A null Revision
                // compares false and skips this block, and clearing _InitialiseRange lets Refresh
                // include the range flag.
                if ((caldata.Revision >= 1.03f) && _InitialiseRange)
                {
                    InterfaceRequest request = new InterfaceRequest();
                    request.slave = _SlaveAddress;
                    request.command = 3;
                    request.address1 = (int)ci5413_range_address_t.aRangeLow;
                    request.data1 = _RangeReadData;
                    // Four registers from 0xA8 fill the 8-byte range buffer.
                    request.quantity1 = ci5413_range_memory_size / 2;
                    request.onfinish = new InterfaceRequestFunction(ProcessRange);
                    request.repeat = true;
                    request.attempt = 0;
                    _RequestList.InsertNext(request);
                    _InitialiseRange = false;
                }
                #endregion
                // Clearing the flag here confirms any calibration write.
                _CalPostWritePending = false;
            }
            else if (_RequestList.Status() == Interface_Status.StatusException)
            {
                // On an exception status the unlock code is written again as a one-shot request,
                // the same write the constructor queues. This branch is tested before the failure
                // threshold, so the calibration values are kept.
                InterfaceRequest request = new InterfaceRequest();
                request.command = 16;
                request.slave = _SlaveAddress;
                request.address2 = (int)ci5413_unlock_address_t.aMode;
                request.data2 = _UnlockWriteData;
                request.index2 = 0;
                request.quantity2 = 1;
                request.onfinish = null;
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertNext(request);
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Reached with ten or more failures and no exception status. Calibrate and
                // CalibrateTransmissivity need these values, because their casts throw on null,
                // until a good read restores them.
                caldata.V_OTS = null;
                caldata.V_OTS2 = null;
                caldata.kO = null;
                caldata.Gain = null;
                caldata.Offset = null;
                caldata.Revision = null;
                caldata.DACA_Lo = null;
                caldata.DACA_Hi = null;
                caldata.OutputMode = 0;
                caldata.FailCount = 0;
                caldata.SuccessCount = 0;
                caldata.Threshold = null;

            }
            return 0;
        }
        /// <summary>
        /// Called after every read request for range register when sensor revision is at least 1.03
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected uint ProcessRange(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // Decodes the two floats the same way ProcessCal does, then confirms any range
                // write.
                rangedata.RangeLow = System.BitConverter.ToSingle(_RangeReadData, (int)ci5413_range_index_t.iRangeLow);
                rangedata.RangeHigh = System.BitConverter.ToSingle(_RangeReadData, (int)ci5413_range_index_t.iRangeHigh);

                _RangePostWritePending = false;
            }
            else if ((_RequestList.Status() != Interface_Status.StatusException) && (_RequestList.FailCount() >= 10))
            {
                // Cleared only after ten failures without an exception status; an exception keeps
                // the last range values.
                rangedata.RangeLow = null;
                rangedata.RangeHigh = null;
            }
            return 0;
        }

        protected uint ProcessRangeWrite(uint arg)
        {
            // Same thresholds as ProcessCalWrite, but for the range block: both finishing branches
            // set _RangePostWritePending, which the next successful ProcessRange clears.
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _RangePostWritePending = true;
                return 0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError = true;
                _WritePending--;
                _RangePostWritePending = true;
                return 1;
            }
            return 0;
        }
        #endregion



        protected bool _CopyAlarms()
        {
            // Returns false without touching any state, so the constructor's call has no effect on
            // the device.
            return false;
        }

    }
}
