/*
 * Drives a Modbus pyrometer through a shared request list by holding byte images of three device
 * memory blocks: configuration, calibration and live temperature. The constructor queues a
 * repeating read for each block. The Process, ProcessCal and ProcessTemp callbacks decode
 * little-endian fields from those buffers into data, caldata and tempdata, or clear them after ten
 * failures. Callers read values through Get and act through Command. Each write helper copies the
 * last read into a write buffer, patches its fields and arms a timer whose handler queues one
 * whole-block write. Shared pending, post-write and error flags let callers tell when a write has
 * been sent and read back.
 */
using System;
using System.Timers;
using System.IO.Ports;
using System.Windows.Forms;
using PrinorixTimers;
using PelbeDex;

namespace RalsaRo
{
    /// <summary>
    /// Relies on the base-class members id, data_valid, _RequestList and _SlaveAddress, and
    /// overrides Get, Command, DataValid and Process.
    /// </summary>
    class PelbemexPyroNFC: PelbemexModbusDevice
    {
        /// <summary>
        /// Register addresses of the configuration block: reads start at 0x14 and writes go to
        /// 0x04, the same write address the calibration block uses.
        /// </summary>
        protected enum pyronfc_address_t {
            aRead = 0x14,
            aWrite = 0x04
            }

        /// <summary>
        /// Byte offsets into _ReadData and _WriteData. The first eight entries are single bytes;
        /// from iHeader on, each field takes four bytes, least significant first, so iAlarmType
        /// fills bytes 56 to 59 of the 64-byte buffer. iRead, iWrite and iNDEF_Format share offset
        /// 0 because requests start at the buffer's first byte.
        /// </summary>
        protected enum pyronfc_index_t {
            iRead = 0,
            iWrite = 0,
            iNDEF_Format = 0,
            iNDEF_Length = 1,
            iTNF_Flag = 2,
            iType_Length = 3,
            iPayloadLength = 4,
            iNFC_ID1 = 5,
            iNFC_ID2 = 6,
            iNFC_ID3 = 7,
            iHeader = 8,
            iEmissivity = 12,
            iReflectedTemp = 16,
            iReflectedOnOff = 20,
            iT_Low = 24,
            iT_High = 28,
            iAveragePeriod = 32,
            iHoldPeriod = 36,
            iHoldMode = 40,
            iOutputSelect = 44,
            iSetpoint = 48,
            iHysteresis = 52,
            iAlarmType = 56,
            }

        /// <summary>
        /// Calibration block addresses: read at 0x30, written at 0x04.
        /// </summary>
        public enum pyronfc_cal_address_t {
            aRead = 0x30,
            aWrite = 0x04
            }

        /// <summary>
        /// Byte offsets into _CalReadData and _CalWriteData, laid out like the configuration block;
        /// iThermocouple at 60 fills the last four of the 64 bytes.
        /// </summary>
        public enum pyronfc_cal_index_t {
            iRead = 0,
            iWrite = 0,
            iNDEF_Format = 0,
            iNDEF_Length = 1,
            iTNF_Flag = 2,
            iType_Length = 3,
            iPayloadLength = 4,
            iNFC_ID1 = 5,
            iNFC_ID2 = 6,
            iNFC_ID3 = 7,
            iHeader = 8,
            iSerialNo = 12,
            iGain = 16,
            iOffset = 20,
            iDACA_Lo = 24,
            iDACA_Hi = 28,
            iDACB_Lo = 32,
            iDACB_Hi = 36,
            iCalVersion = 40,
            ikO = 44,
            iDAC_Set = 48,
            iThreshold = 52,
            iDACC_Lo = 56,
            iThermocouple = 60,
            }

        /// <summary>
        /// The temperature block is only read, so it has no write address.
        /// </summary>
        public enum pyronfc_temp_address_t {
            aRead = 0x4C,
            }

        /// <summary>
        /// Three four-byte fields fill the 12-byte _TempReadData buffer.
        /// </summary>
        public enum pyronfc_temp_index_t {
            iRead = 0,
            iTemperature = 0,
            iV_OTS = 4,
            iSensorTemp = 8,
            }

        /// <summary>
        /// Reported through Get as RangeMin and RangeMax. RangeMax also scales the averaging and
        /// hold periods: Process divides their raw values by 1000 and WriteProcessing multiplies by
        /// 1000.
        /// </summary>
        const float RangeMin = -20.0f;
        const float RangeMax = 1000.0f;

        /// <summary>
        /// Reported through Get as the emissivity limits; WriteCompensation does not clamp its
        /// input to them.
        /// </summary>
        const float EmissivityMin = 0.2f;
        const float EmissivityMax = 1.0f;

        /// <summary>
        /// Block sizes in bytes; each request asks for half as many 16-bit registers.
        /// </summary>
        const int pyronfc_memory_size = 64;
        const int pyronfc_cal_memory_size = 64;
        const int pyronfc_temp_memory_size = 12;

        /// <summary>
        /// Latest raw configuration image, filled by the repeating read and decoded by Process.
        /// </summary>
        protected byte [] _ReadData;
        /// <summary>
        /// Outgoing configuration image; write helpers stage changes here and WriteTimeout sends
        /// all 64 bytes.
        /// </summary>
        protected byte [] _WriteData;

        protected byte [] _CalReadData;
        protected byte [] _CalWriteData;

        /// <summary>
        /// Raw temperature image, decoded by ProcessTemp.
        /// </summary>
        protected byte [] _TempReadData;
        protected byte [] _TempWriteData;

        /// <summary>
        /// Decoded copies of the three blocks; Get and GetCalRecord read from these rather than
        /// from the byte buffers.
        /// </summary>
        protected pyronfc_t data;
        protected pyronfc_cal_t caldata;
        protected pyronfc_temp_t tempdata;
        /// <summary>
        /// Per-block validity flags; data_valid from the base class covers the configuration block,
        /// and DataValid requires all three.
        /// </summary>
        protected bool caldatavalid;
        protected bool tempdatavalid;

        /// <summary>
        /// Count of block writes queued by WriteTimeout or CalWriteTimeout that ProcessWrite or
        /// ProcessCalWrite has not yet settled.
        /// </summary>
        protected int _WritePending;
        protected int _CalWritePending;
        /// <summary>
        /// Set when a write is settled or by Refresh, and cleared only by the next successful read
        /// of that block, so WritePending stays true until the device has been read back.
        /// </summary>
        protected bool _PostWritePending;
        protected bool _CalPostWritePending;

        /// <summary>
        /// One latch for both blocks, set when a write reaches three failures and cleared when
        /// WriteError reports it.
        /// </summary>
        protected bool _WriteError;

        /// <summary>
        /// True from the moment a write helper stages changes until its timer handler queues the
        /// request.
        /// </summary>
        protected bool _WriteReady;
        protected bool _CalWriteReady;
        /// <summary>
        /// Delay timers; each write helper attaches its handler with 0.25, and the handler detaches
        /// before queuing.
        /// </summary>
        protected Timeout _WriteTimer;
        protected Timeout _CalWriteTimer;

        /// <summary>
        /// Lookup table that Calibrate uses to turn temperatures into values its gain and offset
        /// formulas compare with measured inputs.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table;

        /// <summary>
        /// Only queues requests. No block is valid until its callback has had one successful read,
        /// so DataValid stays false until then.
        /// </summary>
        public PelbemexPyroNFC(InterfaceRequestList RequestList)
        {
            _WriteTimer = new Timeout();
            _CalWriteTimer = new Timeout();

            id = OEM_Info.OEM.PyroNFC;
            Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
            data_valid = false;
            data = new pyronfc_t();
            caldata = new pyronfc_cal_t();
            tempdata = new pyronfc_temp_t();

            _RequestList = RequestList;

            // The buffers are allocated before the requests that reference them are queued.
            _ReadData = new Byte[pyronfc_memory_size];
            _WriteData = new Byte[pyronfc_memory_size];

            _CalReadData = new Byte[pyronfc_cal_memory_size];
            _CalWriteData = new Byte[pyronfc_cal_memory_size];

            _TempReadData = new Byte[pyronfc_temp_memory_size];
            _TempWriteData = new Byte[pyronfc_temp_memory_size];

            // execute a general request to read temperature and configuration
            InterfaceRequest Readrequest = new InterfaceRequest();
            // Configuration read: 32 registers from 0x14 into _ReadData at offset 0. With repeat
            // set, the request stays in the list, so Process runs after every poll.
            Readrequest.command = (int)Interface_Commands.ReadHoldingRegisters;
            Readrequest.address1 = (int)pyronfc_address_t.aRead;
            Readrequest.data1 = _ReadData;
            Readrequest.index1 = (int)pyronfc_index_t.iRead;
            Readrequest.quantity1 = pyronfc_memory_size/2; // 32 words of data
            Readrequest.onfinish = new InterfaceRequestFunction(Process);
            Readrequest.repeat = true;
            Readrequest.attempt = 0;

            _RequestList.InsertAtEnd(Readrequest);

            // execute another general request to read sensor info
            InterfaceRequest TempReadrequest = new InterfaceRequest();
            // Six registers from 0x4C fill the 12-byte temperature buffer for ProcessTemp.
            TempReadrequest.command = (int)Interface_Commands.ReadHoldingRegisters;
            TempReadrequest.address1 = (int)pyronfc_temp_address_t.aRead;
            TempReadrequest.data1 = _TempReadData;
            TempReadrequest.index1 = (int)pyronfc_temp_index_t.iRead;
            TempReadrequest.quantity1 = pyronfc_temp_memory_size/2; // 6 words of data
            TempReadrequest.onfinish = new InterfaceRequestFunction(ProcessTemp);
            TempReadrequest.repeat = true;
            TempReadrequest.attempt = 0;

            _RequestList.InsertAtEnd(TempReadrequest);

            // execute yet another request to read calibration data
            InterfaceRequest CalReadrequest = new InterfaceRequest();
            // Calibration read from 0x30 into _CalReadData, decoded by ProcessCal.
            CalReadrequest.command = (int)Interface_Commands.ReadHoldingRegisters;
            CalReadrequest.address1 = (int)pyronfc_cal_address_t.aRead;
            CalReadrequest.data1 = _CalReadData;
            CalReadrequest.index1 = (int)pyronfc_cal_index_t.iRead;
            CalReadrequest.quantity1 = pyronfc_cal_memory_size/2; // 32 words of data
            CalReadrequest.onfinish = new InterfaceRequestFunction(ProcessCal);
            CalReadrequest.repeat = true;
            CalReadrequest.attempt = 0;

            _RequestList.InsertAtEnd(CalReadrequest);

        }

        /// <summary>
        /// Calls RemoveSlave with this device's slave address before dropping the buffer
        /// references.
        /// </summary>
        ~PelbemexPyroNFC()
        {
            _RequestList.RemoveSlave(_SlaveAddress);

            _ReadData = null;
            _WriteData = null;
            _CalReadData = null;
            _CalWriteData = null;
            _TempReadData = null;
            _TempWriteData = null;
        }

        /// <summary>
        /// Returns the live read buffer itself, not a copy, so its contents change on every
        /// configuration poll.
        /// </summary>
        public byte [] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Turns both post-write flags on, so WritePending reports true until both the
        /// configuration and calibration blocks have been read successfully again. While they are
        /// set, the write helpers also keep their staged buffers instead of reloading them from the
        /// read buffers.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending = true;
            _PostWritePending = true;
        }

        /// <summary>
        /// True while any stage of either block's write is in progress: staged and waiting for its
        /// timer, queued, or settled but not yet read back.
        /// </summary>
        protected bool WritePending()
        {
            return (_WritePending > 0) ||
                    (_CalWritePending > 0) ||
                    _PostWritePending ||
                    _CalPostWritePending ||
                    _CalWriteReady ||
                    _WriteReady;
        }

        /// <summary>
        /// Reports the shared error latch and clears it, so a second call returns false until
        /// another write reaches three failures.
        /// </summary>
        protected bool WriteError()
        {
            if(_WriteError)
            {
                _WriteError = false;
                return true;
            }
            else
            return false;
        }

        /// <summary>
        /// Matches names by exact, case-sensitive comparison. The chains are joined without else at
        /// the calibration and range sections, so a name not matched earlier falls through to later
        /// tests and finally to ArgumentException. Nullable fields come back boxed, so a cleared
        /// value returns null.
        /// </summary>
        public override object  Get(string Name)
        {
            if (Name.Equals("FilteredTemp"))
                return (tempdata.Temperature);
            else
            if (Name.Equals("Emissivity"))
                return (data.Emissivity);
            else
            if (Name.Equals("ReflectedTemp"))
                return (data.ReflectedTemp);
            else
            if (Name.Equals("ReflectedOnOff"))
                return (data.ReflectedOnOff);
            else
            if (Name.Equals("T_Low"))
                return (data.T_Low);
            else
            if (Name.Equals("T_High"))
                return (data.T_High);
            else
            if (Name.Equals("AveragePeriod"))
                return (data.AveragePeriod);
            else
            if (Name.Equals("HoldPeriod"))
                return (data.HoldPeriod);
            else
            if (Name.Equals("HoldMode"))
                return (data.HoldMode);
            else
            if (Name.Equals("OutputSelect"))
                return (data.OutputSelect);
            else
            if (Name.Equals("Setpoint"))
                return (data.Setpoint);
            else
            if (Name.Equals("Hysteresis"))
                return (data.Hysteresis);
            else
            if (Name.Equals("AlarmType"))
                return (data.AlarmType);
            else
            if (Name.Equals("SenFOV"))
                return (data.SenFOV);
            // this is data from the calibration block
            if (Name.Equals("SerialNo"))
                return (caldata.SerialNo);
            else
            if (Name.Equals("Gain"))
                return (caldata.Gain);
            else
            if (Name.Equals("Offset"))
                return (caldata.Offset);
            else
            if (Name.Equals("DACA_Lo"))
                return (caldata.DACA_Lo);
            else
            if (Name.Equals("DACA_Hi"))
                return (caldata.DACA_Hi);
            else
            if (Name.Equals("DACB_Lo"))
                return (caldata.DACB_Lo);
            else
            if (Name.Equals("DACB_Hi"))
                return (caldata.DACB_Hi);
            else
            if (Name.Equals("CalVersion"))
                return (caldata.CalVersion);
            else
            if (Name.Equals("kO"))
                return (caldata.kO);
            else
            if (Name.Equals("DAC_Set"))
                return (caldata.DAC_Set);
            else
            if (Name.Equals("Threshold"))
                return (caldata.Threshold);
            else
            if (Name.Equals("DACC_Lo"))
                return (caldata.DACC_Lo);
            else
            if (Name.Equals("DACC_Hi"))
                return (caldata.DACA_Hi);
            else
            if (Name.Equals("Thermocouple"))
                return (caldata.Thermocouple);
            else
            if (Name.Equals("SenType"))
                return (caldata.SenType);
            else
            if (Name.Equals("Temperature"))
                return (tempdata.Temperature);
            else
            if (Name.Equals("FilteredTemp"))
                return (tempdata.Temperature);
            else
            if (Name.Equals("V_OTS"))
                return (tempdata.V_OTS);
            else
            if (Name.Equals("SensorTemp"))
                return (tempdata.SensorTemp);

            // These limits and output descriptions are fixed or derived from caldata, not read
            // from the device.
            if (Name.Equals("RangeMin"))
                return (RangeMin);
            else
            if (Name.Equals("RangeMax"))
                return (RangeMax);
            else
            if (Name.Equals("EmissivityMin"))
                return (EmissivityMin);
            else
            if (Name.Equals("EmissivityMax"))
                return (EmissivityMax);
            else
            if (Name.Equals("OutALo"))
                return ((float)0);
            else
            if (Name.Equals("OutAHi"))
            {
                // A nonzero Thermocouple marks the variant with only output A, at 0 to 25 mV.
                // Otherwise A is 0 to 5 V, B is 0 to 10 V and C is 1 to 5 V, and asking for B or C
                // on the thermocouple variant throws.
                if (caldata.Thermocouple == 0)
                    return ((float)5);
                else
                    return ((float)25);
            }
            else
            if (Name.Equals("OutBLo"))
            {
                if (caldata.Thermocouple == 0)
                    return ((float)0);
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutBHi"))
            {
                if (caldata.Thermocouple == 0)
                    return ((float)10);
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutCLo"))
            {
                if (caldata.Thermocouple == 0)
                    return ((float)1);
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutCHi"))
            {
                if (caldata.Thermocouple == 0)
                    return ((float)5);
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutAUnits"))
            {
                if (caldata.Thermocouple == 0)
                    return ("V");
                else
                    return ("mV");
            }
            else
            if (Name.Equals("OutBUnits"))
            {
                if (caldata.Thermocouple == 0)
                    return ("V");
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutCUnits"))
            {
                if (caldata.Thermocouple == 0)
                    return ("V");
                else
                    throw new ArgumentException("Parameter does not exist", Name);
            }
            else
            if (Name.Equals("OutputMode"))
            {
                // Codes 2 and 3 are the ones WriteMode stores for the 4 mA and 20 mA calibration
                // modes; any other DAC_Set value reads as Normal.
                if (caldata.DAC_Set == 2)
                    return (mode_t.Cal_4mA);
                else
                if (caldata.DAC_Set == 3)
                    return (mode_t.Cal_20mA);
                else
                    return (mode_t.Normal);
            }
            else
                throw new ArgumentException("Parameter does not exist", Name);
        }

        /// <summary>
        /// Dispatches by exact command name and unboxes args by position, so each argument must
        /// already have the exact type in its cast. A boxed double where a float is expected, or an
        /// int where the UInt32 serial is expected, throws InvalidCastException, and too few args
        /// throws IndexOutOfRangeException. Write commands return null; query commands return their
        /// result boxed.
        /// </summary>
        public override object Command(string command, params object[] args)
        {
            if (String.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return(null);
            }
            else
            if (String.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (UInt32)args[2]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0], (float)args[1]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteDCC2"))
            {
                WriteDCC2((float)args[0], (float)args[1]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteDCC3"))
            {
                WriteDCC3((float)args[0], (float)args[1]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteMode"))
            {
                WriteMode((mode_t)args[0]);
                return (null);
            }
            else
            if (String.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return (null);
            }
            else
            if (String.Equals(command, "WritePending"))
            {
                return (WritePending());
            }
            else
            if (String.Equals(command, "WriteError"))
            {
                return (WriteError());
            }
            else
            if (String.Equals(command, "GetCalHeader"))
            {
                return (GetCalHeader());
            }
            else
            if (String.Equals(command, "GetCalRecord"))
            {
                return (GetCalRecord());
            }
            else
            if (String.Equals(command, "SetOutputSelect"))
            {
                SetOutputSelect((ushort)args[0]);
                return (null);
            }
            else
            if (String.Equals(command, "Calibrate"))
            {
                // Arguments are Ta, Tlow, Elow, Vlow, Thigh, Ehigh and Vhigh in that order, and
                // the result is a CalibrationStatus.
                return (Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]));
            }
            else
            if (String.Equals(command, "Refresh"))
            {
                Refresh();
                return (null);
            }

            // Reached only when no command name matched.
            throw new ArgumentException("Invalid command", command);
        }

        /// <summary>
        /// Each flag is set only by a clean read of its block and cleared only after ten failures,
        /// so an occasional failed poll does not make the data invalid.
        /// </summary>
        public override bool DataValid()
        {
            return ((data_valid == true) && (caldatavalid == true) && (tempdatavalid == true));
        }

        /// <summary>
        /// Callback for a queued configuration write. With no failures reported, the write counts
        /// as done and the block is marked for read-back. At three or more failures it also sets
        /// the error latch, returns 1 and still counts the write as settled. With one or two
        /// failures it returns 0 and leaves the counter and flags unchanged.
        /// </summary>
        protected uint ProcessWrite(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending = true;
                return (0);
            }
            else
            if (_RequestList.FailCount() >= 3)
            {
                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;
                return (1);
            }

            return (0);
        }

        /// <summary>
        /// Same outcome rules as ProcessWrite, applied to the calibration counters; both callbacks
        /// share _WriteError.
        /// </summary>
        protected uint ProcessCalWrite(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _CalWritePending--;
                _CalPostWritePending = true;
                return (0);
            }
            else
            if (_RequestList.FailCount() >= 3)
            {
                _WriteError = true;
                _CalWritePending--;
                _CalPostWritePending = true;
                return (1);
            }

            return (0);
        }

        /// <summary>
        /// Runs after each configuration poll. On a clean poll every field is decoded from
        /// _ReadData, four bytes least significant first. With one to nine failures the previous
        /// values stay; from ten failures on, the fields are cleared and the block is marked
        /// invalid.
        /// </summary>
        protected override uint Process(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // Unsigned, in units of 1/10000: bytes 0x1C,0x25,0,0 give 9500, read as 0.95.
                data.Emissivity = (float)(UInt32)(_ReadData[(int)pyronfc_index_t.iEmissivity + 3]<<24 |
                    (_ReadData[(int)pyronfc_index_t.iEmissivity + 2]<<16) |
                    (_ReadData[(int)pyronfc_index_t.iEmissivity + 1]<<8) |
                    _ReadData[(int)pyronfc_index_t.iEmissivity + 0])/10000.0f;

                // Signed tenths of a degree. The int goes to float without a UInt32 step, so bytes
                // 0xEC,0xFF,0xFF,0xFF give -20, read as -2.0.
                data.ReflectedTemp = ((float)(_ReadData[(int)pyronfc_index_t.iReflectedTemp + 3]<<24 | 
                    (_ReadData[(int)pyronfc_index_t.iReflectedTemp + 2]<<16) | 
                    (_ReadData[(int)pyronfc_index_t.iReflectedTemp + 1]<<8) | 
                    _ReadData[(int)pyronfc_index_t.iReflectedTemp + 0]))
                    /10.0f;

                // Only the low byte of the four-byte field is used.
                data.ReflectedOnOff = (byte)(_ReadData[(int)pyronfc_index_t.iReflectedOnOff] & 0x000000FF);

                // Same signed tenths encoding as ReflectedTemp; T_High below uses it too.
                data.T_Low = ((float)(_ReadData[(int)pyronfc_index_t.iT_Low + 3]<<24 | 
                    (_ReadData[(int)pyronfc_index_t.iT_Low + 2]<<16) | 
                    (_ReadData[(int)pyronfc_index_t.iT_Low + 1]<<8) | 
                    _ReadData[(int)pyronfc_index_t.iT_Low + 0]))
                    /10.0f;

                data.T_High = ((float)(_ReadData[(int)pyronfc_index_t.iT_High + 3]<<24 | 
                    (_ReadData[(int)pyronfc_index_t.iT_High + 2]<<16) |
                    (_ReadData[(int)pyronfc_index_t.iT_High + 1]<<8) |
                    _ReadData[(int)pyronfc_index_t.iT_High + 0]))
                    /10.0f;

                // Unsigned raw value divided by RangeMax (1000): 2500 reads as 2.5.
                // WriteProcessing multiplies by the same constant.
                data.AveragePeriod = (float)(UInt32)(_ReadData[(int)pyronfc_index_t.iAveragePeriod + 3]<<24 |
                    (_ReadData[(int)pyronfc_index_t.iAveragePeriod + 2]<<16) | 
                    (_ReadData[(int)pyronfc_index_t.iAveragePeriod + 1]<<8) | 
                    _ReadData[(int)pyronfc_index_t.iAveragePeriod + 0])/RangeMax;

                data.HoldPeriod = (float)(UInt32)(_ReadData[(int)pyronfc_index_t.iHoldPeriod + 3]<<24 | 
                    (_ReadData[(int)pyronfc_index_t.iHoldPeriod + 2]<<16) | 
                    (_ReadData[(int)pyronfc_index_t.iHoldPeriod + 1]<<8) | 
                    _ReadData[(int)pyronfc_index_t.iHoldPeriod + 0])/RangeMax;

                // Only the lower two bytes form the hold mode, though WriteProcessing writes all
                // four. A value outside the named modes still casts, and GetCalRecord prints it as
                // Error.
                data.HoldMode = (ProcessingType)((_ReadData[(int)pyronfc_index_t.iHoldMode + 1]<<8) | 
                    (_ReadData[(int)pyronfc_index_t.iHoldMode + 0]));

                // Takes byte 0 of the field; SetOutputSelect writes bytes 0 and 1.
                data.OutputSelect = _ReadData[(int)pyronfc_index_t.iOutputSelect];

                // Setpoint, Hysteresis and AlarmType are not decoded from the buffer; every
                // successful poll resets them.
                data.Setpoint = null;
                data.Hysteresis = null;
                data.AlarmType = 0;

                data_valid = true;

                // A successful read after a write ends that write's post-write stage.
                _PostWritePending = false;
            }

            else if (_RequestList.FailCount() >= 10)
            {
                // Ten or more failures: the fields are cleared, so Get returns null or zero
                // instead of stale values.
                data.Emissivity = 0;
                data.ReflectedTemp = null;
                data.ReflectedOnOff = 0;
                data.T_Low = null;
                data.T_High = null;
                data.AveragePeriod = null;
                data.HoldPeriod = null;
                data.HoldMode = ProcessingType.HoldOff;
                data.OutputSelect = 0;
                data.Setpoint = null;
                data.Hysteresis = null;
                data.AlarmType = 0;

                data_valid = false;
            }

            return (0);
        }

        /// <summary>
        /// Same clean-poll and ten-failure rules as Process, for the temperature block. Temperature
        /// and SensorTemp are signed tenths (raw 253 reads as 25.3); V_OTS is the signed raw count
        /// as a float.
        /// </summary>
        protected uint ProcessTemp(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                tempdata.Temperature = ((float)((_TempReadData[(int)pyronfc_temp_index_t.iTemperature + 3] << 24) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iTemperature + 2] << 16) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iTemperature + 1] << 8) |
                    _TempReadData[(int)pyronfc_temp_index_t.iTemperature + 0]) / 10.0f);

                tempdata.V_OTS = ((float)((_TempReadData[(int)pyronfc_temp_index_t.iV_OTS + 3] << 24) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iV_OTS + 2] << 16) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iV_OTS + 1] << 8) |
                    _TempReadData[(int)pyronfc_temp_index_t.iV_OTS + 0]) / 1.0f);

                tempdata.SensorTemp = ((float)((_TempReadData[(int)pyronfc_temp_index_t.iSensorTemp + 3] << 24) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iSensorTemp + 2] << 16) |
                    (_TempReadData[(int)pyronfc_temp_index_t.iSensorTemp + 1] << 8) |
                    _TempReadData[(int)pyronfc_temp_index_t.iSensorTemp + 0]) / 10.0f);

                tempdatavalid = true;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // After ten failures all three readings become null and DataValid turns false.
                tempdata.Temperature = null;
                tempdata.V_OTS = null;
                tempdata.SensorTemp = null;

                tempdatavalid = false;
            }

            return (0);
        }

        /// <summary>
        /// Calibration decode, with the same clean-poll and ten-failure rules as Process. Gain is
        /// unsigned and Offset signed, both in 1/10000. The DAC fields are unsigned counts divided
        /// by 4096, kO and Threshold are raw four-byte floats, and SerialNo, CalVersion, DAC_Set
        /// and Thermocouple stay integers.
        /// </summary>
        protected uint ProcessCal(uint arg)
        {
            if (_RequestList.FailCount() == 0)

            {
                // The bytes are joined with + rather than |; each lands in its own byte position,
                // so the result is the same.
                caldata.SerialNo = (((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iSerialNo + 3] << 24)
                    + ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iSerialNo + 2] << 16)
                    + ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iSerialNo + 1] << 8)
                    + _CalReadData[(int)pyronfc_cal_index_t.iSerialNo + 0]);

                caldata.Gain = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iGain + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iGain + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iGain + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iGain + 0])
                    / 10000.0f);


                caldata.Offset = ((float)(_CalReadData[(int)pyronfc_cal_index_t.iOffset + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iOffset + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iOffset + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iOffset + 0])
                    / 10000.0f);

                // Example: a raw count of 2048 reads as 0.5. WriteDCC multiplies by 4096 to store
                // a value back.
                caldata.DACA_Lo = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDACA_Lo + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACA_Lo + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACA_Lo + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDACA_Lo + 0])
                    / 4096.0f);

                caldata.DACA_Hi = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDACA_Hi + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACA_Hi + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACA_Hi + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDACA_Hi + 0])
                    / 4096.0f);

                caldata.DACB_Lo = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDACB_Lo + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACB_Lo + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACB_Lo + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDACB_Lo + 0])
                    / 4096.0f);

                caldata.DACB_Hi = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDACB_Hi + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACB_Hi + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACB_Hi + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDACB_Hi + 0])
                    / 4096.0f);

                caldata.CalVersion = ((UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iCalVersion + 3] << 24) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iCalVersion + 2] << 16) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iCalVersion + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iCalVersion + 0]);

                // kO is stored as a raw IEEE float and is read only when the calibration version
                // is 211 or later. Older blocks leave it null, and Calibrate then reports the
                // calibration as out of range.
                if (caldata.CalVersion >= 211)
                    caldata.kO = BitConverter.ToSingle(_CalReadData, (int)pyronfc_cal_index_t.ikO);
                else
                    caldata.kO = null;

                caldata.DAC_Set = ((UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDAC_Set + 3] << 24) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iDAC_Set + 2] << 16) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iDAC_Set + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDAC_Set + 0]);

                // BitConverter reads in the platform's byte order, unlike the fields assembled by
                // shifts.
                caldata.Threshold = BitConverter.ToSingle(_CalReadData, (int)pyronfc_cal_index_t.iThreshold);

                caldata.DACC_Lo = ((float)(UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iDACC_Lo + 3] << 24 |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACC_Lo + 2] << 16) |
                    (_CalReadData[(int)pyronfc_cal_index_t.iDACC_Lo + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iDACC_Lo + 0])
                    / 4096.0f);

                caldata.Thermocouple = (((UInt32)(_CalReadData[(int)pyronfc_cal_index_t.iThermocouple + 3] << 24)) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iThermocouple + 2] << 16) |
                    ((UInt32)_CalReadData[(int)pyronfc_cal_index_t.iThermocouple + 1] << 8) |
                    _CalReadData[(int)pyronfc_cal_index_t.iThermocouple + 0]);

                // Work based off thermocouple variable
                if (caldata.Thermocouple != 0)
                    caldata.SenType = 22; // pyronfc-k
                else
                    caldata.SenType = 21; // pyronfc

                caldatavalid = true;

                // Ends the read-back stage started by ProcessCalWrite or Refresh.
                _CalPostWritePending = false;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Thermocouple falls back to 0, so after a failure Get answers output questions as
                // for the voltage variant. SenType keeps its last value.
                caldata.SerialNo = 0;
                caldata.Gain = null;
                caldata.Offset = null;
                caldata.DACA_Lo = null;
                caldata.DACA_Hi = null;
                caldata.DACB_Lo = null;
                caldata.DACB_Hi = null;
                caldata.CalVersion = 0;
                caldata.kO = null;
                caldata.DAC_Set = 0;
                caldata.Threshold = null;
                caldata.DACC_Lo = null;
                caldata.Thermocouple = 0;

                caldatavalid = false;
            }

            return (0);
        }

        /// <summary>
        /// Stages emissivity and reflected-temperature settings in the configuration write buffer
        /// and arms the write timer; WriteTimeout writes the device later.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            UInt32 fEmissivity;
            Int32 fReflectedTemp;

            // While a configuration write is staged, queued or awaiting read-back, the buffer
            // keeps its current contents, so this change adds to the earlier ones. Otherwise it
            // starts from the last read image, so untouched fields are written back unchanged.
            if (_WritePending > 0 || _PostWritePending || _WriteReady)
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _WriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _ReadData[i];
                }
            }

            // Rounded to 1/10000 units: 0.95 gives 9500, stored as 0x1C,0x25,0,0.
            fEmissivity = (UInt32)Math.Round((Emissivity * 10000), 0);
            _WriteData[(int)pyronfc_index_t.iEmissivity + 0] = (byte)fEmissivity;
            _WriteData[(int)pyronfc_index_t.iEmissivity + 1] = (byte)(fEmissivity >> 8);
            _WriteData[(int)pyronfc_index_t.iEmissivity + 2] = (byte)(fEmissivity >> 16);
            _WriteData[(int)pyronfc_index_t.iEmissivity + 3] = (byte)(fEmissivity >> 24);

            // Only byte 0 of the on/off field is set; Process reads back just that byte.
            if (ReflectedTempEnable == true)
                _WriteData[(int)pyronfc_index_t.iReflectedOnOff + 0] = 1;
            else
                _WriteData[(int)pyronfc_index_t.iReflectedOnOff + 0] = 0;

            // Signed tenths, rounded: -2.04 gives -20, which the shifts store as
            // 0xEC,0xFF,0xFF,0xFF.
            fReflectedTemp = (Int32)Math.Round((ReflectedTemp * 10), 0);
            _WriteData[(int)pyronfc_index_t.iReflectedTemp + 0] = (byte)fReflectedTemp;
            _WriteData[(int)pyronfc_index_t.iReflectedTemp + 1] = (byte)(fReflectedTemp >> 8);
            _WriteData[(int)pyronfc_index_t.iReflectedTemp + 2] = (byte)(fReflectedTemp >> 16);
            _WriteData[(int)pyronfc_index_t.iReflectedTemp + 3] = (byte)(fReflectedTemp >> 24);

            // Setting ready before attaching keeps WritePending true and stops later helpers from
            // reloading the buffer while the timer runs.
            _WriteReady = true;
            _WriteTimer.attach(new System.Timers.ElapsedEventHandler(WriteTimeout), 0.25f);

        }

        /// <summary>
        /// nfc13
        /// </summary>
        protected void WriteSerialNo_FOV(byte sentype, byte fov, uint serialno)
        {
            // Same buffer-seeding rule as the configuration helpers, applied to the calibration
            // buffers and flags.
            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }
            // Written least significant byte first. ProcessCal reassembles it the same way, and
            // GetCalRecord pads it to six digits.
            _CalWriteData[(int)pyronfc_cal_index_t.iSerialNo + 0] = (byte)serialno;
            _CalWriteData[(int)pyronfc_cal_index_t.iSerialNo + 1] = (byte)(serialno >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iSerialNo + 2] = (byte)(serialno >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iSerialNo + 3] = (byte)(serialno >> 24);

            // CalWriteTimeout will send the whole 64-byte calibration image, not just these four
            // bytes.
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            int _T_Low;
            int _T_High;

            if (_WritePending > 0 || _PostWritePending || _WriteReady)
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _WriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _ReadData[i];
                }
            }
            // Truncated toward zero, not rounded, to signed tenths: 123.45 gives 1234 and -20.07
            // gives -200.
            _T_Low = (Int32)(T_Low * 10);
            _T_High = (Int32)(T_High * 10);
            _WriteData[(int)pyronfc_index_t.iT_Low + 0] = (byte)_T_Low;
            _WriteData[(int)pyronfc_index_t.iT_Low + 1] = (byte)(_T_Low >> 8);
            _WriteData[(int)pyronfc_index_t.iT_Low + 2] = (byte)(_T_Low >> 16);
            _WriteData[(int)pyronfc_index_t.iT_Low + 3] = (byte)(_T_Low >> 24);

            _WriteData[(int)pyronfc_index_t.iT_High + 0] = (byte)_T_High;
            _WriteData[(int)pyronfc_index_t.iT_High + 1] = (byte)(_T_High >> 8);
            _WriteData[(int)pyronfc_index_t.iT_High + 2] = (byte)(_T_High >> 16);
            _WriteData[(int)pyronfc_index_t.iT_High + 3] = (byte)(_T_High >> 24);
            _WriteReady = true;
            _WriteTimer.attach(new System.Timers.ElapsedEventHandler(WriteTimeout), 0.25f);
        }

        protected void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            UInt32 _DACA_Lo;
            UInt32 _DACA_Hi;

            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }
            // Scaled by 4096 and truncated: 0.5 gives 2048 and 0.1 gives 409. ProcessCal decodes
            // them back as count/4096.
            _DACA_Lo = (UInt32)(DACA_Lo * 4096);
            _DACA_Hi = (UInt32)(DACA_Hi * 4096);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Lo + 0] = (byte)_DACA_Lo;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Lo + 1] = (byte)(_DACA_Lo >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Lo + 2] = (byte)(_DACA_Lo >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Lo + 3] = (byte)(_DACA_Lo >> 24);

            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 0] = (byte)_DACA_Hi;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 1] = (byte)(_DACA_Hi >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 2] = (byte)(_DACA_Hi >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 3] = (byte)(_DACA_Hi >> 24);
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        protected void WriteDCC2(float DACB_Lo, float DACB_Hi)
        {
            UInt32 _DACB_Lo;
            UInt32 _DACB_Hi;

            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }
            // Same encoding as WriteDCC, for the B pair.
            _DACB_Lo = (UInt32)(DACB_Lo * 4096);
            _DACB_Hi = (UInt32)(DACB_Hi * 4096);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Lo + 0] = (byte)_DACB_Lo;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Lo + 1] = (byte)(_DACB_Lo >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Lo + 2] = (byte)(_DACB_Lo >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Lo + 3] = (byte)(_DACB_Lo >> 24);

            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Hi + 0] = (byte)_DACB_Hi;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Hi + 1] = (byte)(_DACB_Hi >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Hi + 2] = (byte)(_DACB_Hi >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACB_Hi + 3] = (byte)(_DACB_Hi >> 24);
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        protected void WriteDCC3(float DACC_Lo, float DACC_Hi)
        {
            UInt32 _DACC_Lo;
            UInt32 _DACC_Hi;

            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }
            // Scaled by 4096 and truncated, as in WriteDCC.
            _DACC_Lo = (UInt32)(DACC_Lo * 4096);
            _DACC_Hi = (UInt32)(DACC_Hi * 4096);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACC_Lo + 0] = (byte)_DACC_Lo;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACC_Lo + 1] = (byte)(_DACC_Lo >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACC_Lo + 2] = (byte)(_DACC_Lo >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACC_Lo + 3] = (byte)(_DACC_Lo >> 24);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 0] = (byte)_DACC_Hi;
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 1] = (byte)(_DACC_Hi >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 2] = (byte)(_DACC_Hi >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDACA_Hi + 3] = (byte)(_DACC_Hi >> 24);
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        /// <summary>
        /// Reached directly through Command and from Calibrate once its range checks pass.
        /// </summary>
        protected void WriteCalibration(float Gain, float Offset)
        {
            UInt32 _Gain;
            Int32 _Offset;

            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }
            // Both values are truncated to 1/10000: gain 1.23456 gives 12345, and offset -0.5
            // gives -5000, stored as two's complement bytes 0x78,0xEC,0xFF,0xFF.
            _Gain = (UInt32)(Gain * 10000);
            _Offset = (Int32)(Offset * 10000);
            _CalWriteData[(int)pyronfc_cal_index_t.iGain + 0] = (byte)_Gain;
            _CalWriteData[(int)pyronfc_cal_index_t.iGain + 1] = (byte)(_Gain >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iGain + 2] = (byte)(_Gain >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iGain + 3] = (byte)(_Gain >> 24);

            _CalWriteData[(int)pyronfc_cal_index_t.iOffset + 0] = (byte)_Offset;
            _CalWriteData[(int)pyronfc_cal_index_t.iOffset + 1] = (byte)(_Offset >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iOffset + 2] = (byte)(_Offset >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iOffset + 3] = (byte)(_Offset >> 24);
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        protected void WriteMode(mode_t NewMode)
        {
            UInt32 _Mode;

            if (_CalWritePending > 0 || _CalPostWritePending || _CalWriteReady)
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalWriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_cal_memory_size; i++)
                {
                    _CalWriteData[i] = _CalReadData[i];
                }
            }

            // Cal_4mA maps to 2 and Cal_20mA to 3, the codes Get reads back for OutputMode; every
            // other mode writes 0.
            if (NewMode == mode_t.Cal_4mA)
                _Mode = 0x02;
            else
            if (NewMode == mode_t.Cal_20mA)
                _Mode = 0x03;
            else
                _Mode = 0x00;

            _CalWriteData[(int)pyronfc_cal_index_t.iDAC_Set + 0] = (byte)_Mode;
            _CalWriteData[(int)pyronfc_cal_index_t.iDAC_Set + 1] = (byte)(_Mode >> 8);
            _CalWriteData[(int)pyronfc_cal_index_t.iDAC_Set + 2] = (byte)(_Mode >> 16);
            _CalWriteData[(int)pyronfc_cal_index_t.iDAC_Set + 3] = (byte)(_Mode>> 24);
            _CalWriteReady = true;
            _CalWriteTimer.attach(new System.Timers.ElapsedEventHandler(CalWriteTimeout), 0.25f);
        }

        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            UInt32 Fast;
            UInt32 Med;
            UInt32 Slow;

            if (_WritePending > 0 || _PostWritePending || _WriteReady)
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _WriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _ReadData[i];
                }
            }

            // Periods are multiplied by RangeMax and truncated, so 2.5 gives 2500; HoldMode is
            // stored as its enum value.
            Fast = (UInt32)(AveragePeriod * RangeMax);
            Med = (UInt32)(HoldPeriod * RangeMax);
            Slow = (UInt32)(HoldMode);

            // All four bytes of HoldMode are written; Process reads back the lower two.
            _WriteData[(int)pyronfc_index_t.iHoldMode + 0] = (byte)Slow;
            _WriteData[(int)pyronfc_index_t.iHoldMode + 1] = (byte)(Slow >> 8);
            _WriteData[(int)pyronfc_index_t.iHoldMode + 2] = (byte)(Slow >> 16);
            _WriteData[(int)pyronfc_index_t.iHoldMode + 3] = (byte)(Slow >> 24);

            _WriteData[(int)pyronfc_index_t.iHoldPeriod + 0] = (byte)Med;
            _WriteData[(int)pyronfc_index_t.iHoldPeriod + 1] = (byte)(Med >> 8);
            _WriteData[(int)pyronfc_index_t.iHoldPeriod + 2] = (byte)(Med >> 16);
            _WriteData[(int)pyronfc_index_t.iHoldPeriod + 3] = (byte)(Med >> 24);

            _WriteData[(int)pyronfc_index_t.iAveragePeriod + 0] = (byte)Fast;
            _WriteData[(int)pyronfc_index_t.iAveragePeriod + 1] = (byte)(Fast >> 8);
            _WriteData[(int)pyronfc_index_t.iAveragePeriod + 2] = (byte)(Fast >> 16);
            _WriteData[(int)pyronfc_index_t.iAveragePeriod + 3] = (byte)(Fast >> 24);
            _WriteReady = true;
            _WriteTimer.attach(new System.Timers.ElapsedEventHandler(WriteTimeout), 0.25f);
        }

        protected void SetOutputSelect(ushort outputselect)
        {
            if (_WritePending > 0 || _PostWritePending || _WriteReady)
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _WriteData[i];
                }
            }
            else
            {
                for (int i = 0; i < pyronfc_memory_size; i++)
                {
                    _WriteData[i] = _ReadData[i];
                }
            }

            // Low byte first: 0x0102 is stored as 0x02,0x01.
            _WriteData[(int)pyronfc_index_t.iOutputSelect + 0] = (byte)(outputselect);
            _WriteData[(int)pyronfc_index_t.iOutputSelect + 1] = (byte)(outputselect >> 8);
            _WriteData[(int)pyronfc_index_t.iOutputSelect + 2] = 0; // only first 16 bits currently used
            _WriteData[(int)pyronfc_index_t.iOutputSelect + 3] = 0;
            _WriteReady = true;
            _WriteTimer.attach(new System.Timers.ElapsedEventHandler(WriteTimeout), 0.25f);
        }

        /// <summary>
        /// Derives a new gain and offset from two reference points. At Tlow and Thigh the caller
        /// supplies emissivities Elow and Ehigh and measured values Vlow and Vhigh; Ta is the
        /// ambient temperature. Each temperature goes through Table.Crunch, and a NaN from any of
        /// them ends the calculation as out of range. The checks run in order, the first failing
        /// one decides the status, and only a result passing every check is written.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            float Vambient, Vatlow, Vathigh;
            float NewGain, NewOffset;
            

            Vambient = Table.Crunch(Ta, false);
            Vatlow = Table.Crunch(Tlow, false);
            Vathigh = Table.Crunch(Thigh, false);

            if (float.IsNaN(Vambient) || float.IsNaN(Vatlow) || float.IsNaN(Vathigh))
            {
                return (CalibrationStatus.CalibrationOutOfRange);
            }

            // Without a kO value from the calibration block no gain can be computed.
            if (!caldata.kO.HasValue)
            {
                return (CalibrationStatus.CalibrationOutOfRange);
            }

            // Gain is kO times the emissivity-weighted table-voltage span, divided by the measured
            // span. If Vhigh equals Vlow this divides by zero, giving infinity or NaN. Infinity is
            // then rejected as gain-high, and NaN as out of range.
            NewGain = ((float)caldata.kO * (float)(Ehigh * Vathigh - Elow * Vatlow)) / (float)(Vhigh - Vlow);
            // Needed because NaN compares false with both gain limits and would otherwise pass the
            // range tests.
            if (float.IsNaN(NewGain))
            {
                return (CalibrationStatus.CalibrationOutOfRange);
            }

            // Accepted gain runs from 0.5 to 2.0 inclusive. Example: kO 1, both emissivities 1,
            // table values 0.1 and 0.5, measured values 0.1 and 0.5 give a gain of 0.4/0.4 = 1.
            if (NewGain > 2.0f)
            {
                return (CalibrationStatus.CalibrationGainHigh);
            }
            else
            if (NewGain < 0.5f)
            {
                return (CalibrationStatus.CalibrationGainLow);
            }

            // The offset uses the accepted gain. Continuing the example with a table value of 0 at
            // Ta: 1 × 1 × (0.1 − 0) / 1 − 0.1 = 0, inside the ±1.0 limit.
            NewOffset = ((float)caldata.kO * Elow * (Vatlow - Vambient)) / NewGain - Vlow;

            if (NewOffset > (float)1.0f)
            {
                return (CalibrationStatus.CalibrationOffsetHigh);
            }
            else
            if (NewOffset < (float)-1.0f)
            {
                return (CalibrationStatus.CalibrationOffsetLow);
            }

            // This only stages the write, so CalibrationOK is returned before the device has
            // accepted it; callers poll WritePending and WriteError for the outcome.
            WriteCalibration(NewGain, NewOffset);

            return (CalibrationStatus.CalibrationOK);

        }

        /// <summary>
        /// Nineteen column names, in the same order as the fields GetCalRecord emits.
        /// </summary>
        protected string GetCalHeader()
        {
            string Value;

            Value = "Sensor Type,Revision,Serial no.,FOV,T Low,T High,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi,DACB Lo,DACB Hi,DACC Lo";

            return (Value);
        }

        /// <summary>
        /// Builds one CSV row from the last decoded blocks without checking DataValid. Cleared
        /// fields print as empty text, because String.Format writes a null argument as an empty
        /// string. The row ends with a trailing comma after the DACC Lo value.
        /// </summary>
        protected string GetCalRecord()
        {
            string Value;
            Value = "";

            // The sensor type column follows Thermocouple, as SenType does in ProcessCal.
            // CalVersion is an integer, so {0:F3} prints 211 as 211.000.
            if (caldata.Thermocouple != 0)
                Value += "PyroNFC-K,";
            else
                Value += "PyroNFC,";

            // Version of Calibration
            Value += String.Format("{0:F3}", caldata.CalVersion) + ",";

            // Serial Number
            Value += "=\"" + String.Format("{0:D6}", caldata.SerialNo) + "\",";

            // SenFOV
            if(data.SenFOV == 0)
            {
                // The serial number and FOV cells are written as ="..." formulas so spreadsheet
                // programs keep them as text; the serial is padded to six digits, so 123 becomes
                // 000123.
                Value += "=\"15:1\",";
            }
            else
                Value += "Error,";

            // T LOW
            Value += String.Format("{0:F1}", data.T_Low) + ",";

            // T HIGH inC
            Value += String.Format("{0:F1}", data.T_High) + ",";

            // EMISSIVITY
            Value += String.Format("{0:F4}", data.Emissivity) + ",";

            // REFLECTED TMPERATURE COMPENSATION ON/OFF
            if (data.ReflectedOnOff == 0)
                Value += "Off,";
            else
                Value += "On,";

            // REFLECTED TEMPEATURE IN C
            Value += String.Format("{0:F1}", data.ReflectedTemp) + ",";

            // HOLD MODE
            switch (data.HoldMode)
            {
                // Only the three named hold modes get a label; any other value prints Error.
                case ProcessingType.HoldOff:
                    Value += "Off,";
                    break;
                case ProcessingType.HoldPeak:
                    Value += "Peak,"; //  Peak Mode
                    break;
                case ProcessingType.HoldValley:
                    Value += "Valley,"; //  Valley Mode
                    break;
                default:
                    Value += "Error,";
                    break;
            }

            // HOLD PERIOD OF SEC
            Value += String.Format("{0:F1}", data.HoldPeriod) + ",";

            // AVERAGE PERIOD IN SEC
            Value += String.Format("{0:F1}", data.AveragePeriod) + ",";

            // GAIN
            Value += String.Format("{0:F4}", caldata.Gain) + ",";

            // OFFSET
            Value += String.Format("{0:F4}", caldata.Offset) + ",";

            // CURRENT LOW AND CURRENT HIGH
            Value += String.Format("{0:F4}", caldata.DACA_Lo) + ",";
            Value += String.Format("{0:F4}", caldata.DACA_Hi) + ",";

            Value += String.Format("{0:F4}", caldata.DACB_Lo) + ",";
            Value += String.Format("{0:F4}", caldata.DACB_Hi) + ",";

            // DACC Lo is the last column, matching the end of GetCalHeader.
            Value += String.Format("{0:F4}", caldata.DACC_Lo) + ",";

            return (Value);
        }

        /// <summary>
        /// Timer handler that turns the staged configuration buffer into one non-repeating
        /// WriteMultipleRegisters request for all 32 registers at 0x04. The request holds
        /// _WriteData itself, not a copy, and the write helpers keep editing that same array while
        /// the write is pending.
        /// </summary>
        protected void WriteTimeout(object sender, ElapsedEventArgs e)
        {

            // Detached before queuing; the next write helper attaches it again.
            _WriteTimer.detach();

            InterfaceRequest Writerequest = new InterfaceRequest();
            Writerequest.command = (int)Interface_Commands.WriteMultipleRegisters;
            Writerequest.address2 = (int)pyronfc_address_t.aWrite;
            Writerequest.data2 = _WriteData;
            Writerequest.index2 = (int)pyronfc_index_t.iWrite;
            Writerequest.quantity2 = (int)(pyronfc_memory_size/2); // 32 words of data
            Writerequest.onfinish = new InterfaceRequestFunction(ProcessWrite);
            Writerequest.repeat = false;
            Writerequest.attempt = 0;

            // The counter is raised before ready is cleared, so at no point during the hand-over
            // do both read as idle to WritePending.
            _WritePending++;
            _WriteReady = false;

            _RequestList.InsertNext(Writerequest);
        }

        /// <summary>
        /// Calibration counterpart of WriteTimeout: it sends _CalWriteData to the same 0x04
        /// address, with ProcessCalWrite as callback and the calibration counters and ready flag.
        /// </summary>
        protected void CalWriteTimeout(object sender, ElapsedEventArgs e)
        {

            _CalWriteTimer.detach();

            InterfaceRequest Writerequest = new InterfaceRequest();
            Writerequest.command = (int)Interface_Commands.WriteMultipleRegisters;
            Writerequest.address2 = (int)pyronfc_cal_address_t.aWrite;
            Writerequest.data2 = _CalWriteData;
            Writerequest.index2 = (int)pyronfc_cal_index_t.iWrite;
            Writerequest.quantity2 = pyronfc_cal_memory_size/2; // 32 words of data
            Writerequest.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
            Writerequest.repeat = false;
            Writerequest.attempt = 0;

            _CalWritePending++;
            _CalWriteReady = false;

            _RequestList.InsertNext(Writerequest);

        }
    }
}
