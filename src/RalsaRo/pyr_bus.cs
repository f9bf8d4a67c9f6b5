/*
 * Represents one temperature sensor at a Modbus slave address and works through a shared request
 * list. The constructor queues an info request and two repeating holding-register reads. Their
 * callbacks, Process and ProcessCal, decode the raw byte buffers (low byte first) into a pyrobus_t
 * and a pyrobus_cal_t. Settings travel the other way: each Write method packs scaled integers into
 * a write buffer and inserts a one-shot write. That write's callback, ProcessWrite or
 * ProcessCalWrite, lowers the pending-write counter and raises a post-write flag that the next
 * successful read clears. Callers reach all of this through the string-keyed Get and Command
 * methods, which unbox their arguments and box their results.
 */
using System;
using System.Windows.Forms;

using PelbeDex.LookupTables;


namespace RalsaRo
{
    /// <summary>
    /// Holds the decoded live values and settings. The nullable readings stay null until the first
    /// successful main read, and Process sets them back to null once the request list reports ten
    /// or more failures.
    /// </summary>
    public class pyrobus_t
    {
        /// <summary>
        /// Filled from the low byte of the first register only, so it ranges from 0 to 255.
        /// </summary>
        public UInt16 ModbusAddr;           
        /// <summary>
        /// Taken from the upper four bits of the third identity byte (buffer index 4), giving 0 to
        /// 15.
        /// </summary>
        public UInt16 SenType;              
        /// <summary>
        /// Taken from the fourth identity byte. GetCalRecord has labels for codes 0, 1, 2 and 4
        /// only.
        /// </summary>
        public UInt16 SenFOV;               
        /// <summary>
        /// A 20-bit value built from the low nibble of identity byte 4 and bytes 2 and 3, so it
        /// ranges from 0 to 1048575.
        /// </summary>
        public UInt32 SerialNo;             
        /// <summary>
        /// This reading and the five after it are signed 16-bit registers times 0.1. Raw bytes
        /// 0x85, 0xFF give -123, which becomes -12.3.
        /// </summary>
        public Single? Temperature;         
        public Single? SensorTemp;           
        public Single? MaxTemp;              
        public Single? MinTemp;              
        public Single? AverageTemp;          
        public Single? FilteredTemp;         
        /// <summary>
        /// Set to 1 when bit 0x80 of SystemStatus is set and to 0 otherwise. It is not read from a
        /// register of its own.
        /// </summary>
        public UInt16 ReflectedOnOff;       
        public Single? ReflectedTemp;        
        /// <summary>
        /// Raw status word. Bits 0x04 and 0x08 encode the hold mode, and bit 0x80 is the
        /// reflected-temperature switch. WriteCompensation and WriteProcessing build their status
        /// writes from this value.
        /// </summary>
        public UInt16 SystemStatus;         
        public Single AveragePeriod;        
        /// <summary>
        /// Derived from SystemStatus bits by Process. It has no register of its own.
        /// </summary>
        public ProcessingType HoldMode;    
        public Single HoldPeriod;           
        /// <summary>
        /// A signed register times 0.0001, so raw 9500 reads as 0.95. On comms loss Process sets it
        /// to 0 rather than null.
        /// </summary>
        public Single? Emissivity;            
        public Single? AL1SP;                 
        public Single? AL1HYS;              
        public Single? AL2SP;                
        public Single? AL2HYS;              
        public UInt16 AL1STA0;              
        public UInt16 AL2STA0;              

        public pyrobus_t()
        {
            ModbusAddr = 0;            
            SenType = 0;               
            SenFOV = 0;                
            SerialNo = 0;              
            Temperature = null;        
            SensorTemp = null;         
            MaxTemp = null;            
            MinTemp = null;            
            AverageTemp = null;        
            FilteredTemp = null;       
            ReflectedOnOff = 0;        
            ReflectedTemp = null;      
            SystemStatus = 0;          
            AveragePeriod = 0;         
            HoldMode = ProcessingType.HoldOff;     
            HoldPeriod = 0;            
            Emissivity = null;
            AL1SP = null;
            AL1HYS = null;
            AL2SP = null;
            AL2HYS = null;
            AL1STA0 = 0;
            AL2STA0 = 0;
            
        }
    }
    
    /// <summary>
    /// Holds the calibration values that ProcessCal decodes. Each nullable field is null until the
    /// first successful calibration read, and is null again after ten or more failures, when
    /// OutputMode also returns to Normal.
    /// </summary>
    public class pyrobus_cal_t
    {
        /// <summary>
        /// Gain and Offset are signed registers times 0.0001, the same scale WriteCalibration uses
        /// when it packs them.
        /// </summary>
        public Single? Gain;                 
        public Single? Offset;               
        /// <summary>
        /// kA and kO are signed registers times 0.001. Calibrate casts kO to float, and that cast
        /// throws if no calibration read has succeeded yet.
        /// </summary>
        public Single? kA;                  
        public Single? kO;                   
        /// <summary>
        /// Vin and V_ATS are signed registers times 0.00001.
        /// </summary>
        public Single? Vin;                  
        public Single? V_ATS;                
        /// <summary>
        /// A signed 24-bit value spread over calibration bytes 12 to 14, times 0.00000001.
        /// </summary>
        public Single? V_OTS;                
        /// <summary>
        /// L_A and L_O are signed registers times 0.01.
        /// </summary>
        public Single? L_A;                 
        public Single? L_O;                  
        /// <summary>
        /// Decoded from the low byte of the mode register only.
        /// </summary>
        public PelbemexModbusDevice.mode_t OutputMode;

        public pyrobus_cal_t()
        {
            Gain = null;               
            Offset = null;             
            kA = null;                
            kO = null;                 
            Vin = null;                
            V_ATS = null;              
            V_OTS = null;              
            L_A = null;                
            L_O = null;                
            OutputMode = PelbemexModbusDevice.mode_t.Normal;
        }
    }

    /// <summary>
    /// Owns four byte buffers shared with queued requests. The request list fills the read buffers
    /// and the callbacks decode them. The write buffers hold the bytes each queued write sends, and
    /// they are reused from call to call.
    /// </summary>
    class PelbemexPyroBus : PelbemexModbusDevice
    {
        /************ range limits ************/
        private const float RangeMin = -20.0f;    /* Range Minimum          */
        /// <summary>
        /// The range and emissivity limits are only handed out by Get. No Write method in this
        /// class clamps values to them.
        /// </summary>
        private const float RangeMax = 500.0f;    /* Range Maximum          */
        private const float EmissivityMin = 0.20f;    /* Emissivity Minimum     */
        private const float EmissivityMax = 1.00f;    /* Emissivity Maximum     */


        /**************** sizes ***************************/
        private const int pyrobus_memory_size = 28;
        /// <summary>
        /// The calibration read asks for 12 two-byte registers, which is 24 bytes. The 28 above
        /// matches the 14 registers of the main read.
        /// </summary>
        private const int pyrobus_cal_memory_size = 24;

        /*************** Types **************************/
        public enum pyrobus_address_t
        {
            /// <summary>
            /// Register addresses of the main block. Because the block is read from address 0, each
            /// value is numerically equal to its byte offset in pyrobus_index_t.
            /// </summary>
            aModbusAddr = 0x0000,
            aSensorid = 0x0002,
            aTemperature = 0x0006,
            aSensorTemp = 0x0008,
            aMaxTemp = 0x000A,
            aMinTemp = 0x000C,
            aAverageTemp = 0x000E,
            aFilteredTemp = 0x0010,
            aReflectedTemp = 0x0012,
            aSystemStatus = 0x0014,
            aAveragePeriod = 0x0016,
            aHoldPeriod = 0x0018,
            aEmissivity = 0x001A,
        }

        /// <summary>
        /// Calibration block addresses. Subtracting 0x20, the start of the calibration read, gives
        /// the byte offset in pyrobus_cal_index_t. For example, aMode 0x36 maps to iMode 22.
        /// </summary>
        public enum pyrobus_cal_address_t
        {
            aGain = 0x0020,
            aOffset = 0x0022,
            akA = 0x0024,
            akO = 0x0026,
            aVin = 0x0028,
            aV_ATS = 0x002a,
            aV_OTS = 0x002c,
            aL_A = 0x0030,
            aL_O = 0x0032,
            aMode = 0x0036,
        }

        /// <summary>
        /// Byte offsets into _ReadData and _WriteData. A 16-bit value at offset n uses bytes n
        /// (low) and n+1 (high). The identity field at offset 2 spans four bytes, 2 to 5.
        /// </summary>
        public enum pyrobus_index_t
        {
            iModbusAddr = 0,
            iSensorid = 2,
            iTemperature = 6,
            iSensorTemp = 8,
            iMaxTemp = 10,
            iMinTemp = 12,
            iAverageTemp = 14,
            iFilteredTemp = 16,
            iReflectedTemp = 18,
            iSystemStatus = 20,
            iAveragePeriod = 22,
            iHoldPeriod = 24,
            iEmissivity = 26,
        }

        /// <summary>
        /// Byte offsets into the calibration buffers. The V_OTS slot spans bytes 12 to 15, and
        /// ProcessCal does not decode bytes 20 and 21.
        /// </summary>
        public enum pyrobus_cal_index_t
        {
            iGain = 0,
            iOffset = 2,
            ikA = 4,
            ikO = 6,
            iVin = 8,
            iV_ATS = 10,
            iV_OTS = 12,
            iL_A = 16,
            iL_O = 18,
            iMode = 22,
        }

        /* read/write data buffers */
        protected byte[] _ReadData;
        /// <summary>
        /// Each Write method fills only the bytes its own request names. All other bytes keep
        /// whatever an earlier call left in them.
        /// </summary>
        protected byte[] _WriteData;
        protected byte[] _CalReadData;
        protected byte[] _CalWriteData;

        /* eeprom data */
        public pyrobus_t data;
        /// <summary>
        /// Updated in place by ProcessCal, so readers always see the values from the latest
        /// successful calibration read.
        /// </summary>
        public pyrobus_cal_t caldata;

        /* write request tracker */
        protected int _WritePending;
        /// <summary>
        /// _WritePending counts writes whose callback has not finished them yet. The two post-write
        /// flags are raised when a write ends and cleared by the next successful main or
        /// calibration read. _WriteError stays set until WriteError reads it.
        /// </summary>
        protected bool _PostWritePending;
        protected bool _CalPostWritePending;
        protected bool _WriteError;

        /// <summary>
        /// Calibrate uses Crunch on this table to convert temperatures. A NaN result marks an input
        /// the table cannot convert.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table;

        /// <summary>
        /// Queues a one-shot info request, then repeating reads of the main block and of the
        /// calibration block. The data objects and buffers exist before the reads are queued, so
        /// the Process and ProcessCal callbacks always have somewhere to put their results.
        /// </summary>
        public PelbemexPyroBus(byte SlaveAddress, InterfaceRequestList RequestList) : base()
        {
            id = OEM_Info.OEM.PyroBus;
            Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
            data_valid = false;

            data = new pyrobus_t();
            caldata = new pyrobus_cal_t();

            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;

            /* device info request */
            InterfaceRequest info_request = new InterfaceRequest();

            info_request.command = (byte)Interface_Commands.Info;
            info_request.slave = SlaveAddress;
            info_request.repeat = false;
            info_request.attempt = 0;

            _RequestList.InsertAtEnd(info_request);

            /* read request */
            InterfaceRequest read_request = new InterfaceRequest();

            // The read buffers are handed to the repeating requests below. The write buffers are
            // only referenced later by one-shot writes.
            _ReadData = new byte[pyrobus_memory_size];
            _WriteData = new byte[pyrobus_memory_size];
            _CalReadData = new byte[pyrobus_cal_memory_size];
            _CalWriteData = new byte[pyrobus_cal_memory_size];

            read_request.command = (byte)Interface_Commands.ReadHoldingRegisters;
            read_request.slave = SlaveAddress;
            read_request.address1 = (ushort)pyrobus_address_t.aModbusAddr;
            read_request.data1 = _ReadData;
            read_request.index1 = 0;
            // Fourteen two-byte registers from address 0 fill all 28 bytes of _ReadData.
            read_request.quantity1 = (byte)(14);
            read_request.onfinish = this.Process;
            read_request.repeat = true;
            read_request.attempt = 0;

            _RequestList.InsertAtEnd(read_request);

            /* read request (cal) */
            InterfaceRequest read_cal_request = new InterfaceRequest();

            read_cal_request.command = (byte)Interface_Commands.ReadHoldingRegisters;
            read_cal_request.slave = SlaveAddress;
            read_cal_request.address1 = (ushort)pyrobus_cal_address_t.aGain;
            read_cal_request.data1 = _CalReadData;
            read_cal_request.index1 = 0;
            // Twelve registers from 0x20 fill the 24 bytes of _CalReadData, up to and including
            // the mode register at 0x36.
            read_cal_request.quantity1 = (byte)(12);
            read_cal_request.onfinish = this.ProcessCal;
            read_cal_request.repeat = true;
            read_cal_request.attempt = 0;

            _RequestList.InsertAtEnd(read_cal_request);


            _CopyAlarms();
        }


        /// <summary>
        /// When the garbage collector finalizes the object, this removes every queued request for
        /// this slave address from the shared list, so the repeating reads stop calling back into
        /// it.
        /// </summary>
        ~PelbemexPyroBus()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
        }

        /// <summary>
        /// Returns the buffer the repeating main read fills, not a copy of its contents.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Makes WritePending report true until both the next main read and the next calibration
        /// read succeed, because Process and ProcessCal each clear one of these flags.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending = true;
            _PostWritePending = true;
        }

        /// <summary>
        /// Packs emissivity, reflected temperature and the reflected on/off bit into _WriteData. It
        /// then inserts two writes: one register at the emissivity address, and two registers
        /// starting at the reflected temperature.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            // Rounded to units of 0.0001. For example, 0.95 becomes 9500 (0x251C), stored as 0x1C
            // and then 0x25.
            _WriteData[(int)pyrobus_index_t.iEmissivity] = (byte)((UInt16)Math.Round(Emissivity * 10000.0f));
            _WriteData[(int)pyrobus_index_t.iEmissivity + 1] = (byte)((UInt16)Math.Round(Emissivity * 10000.0f) >> 8);

            // Rounded to signed tenths. For example, -12.3 becomes -123, stored as 0x85 and then
            // 0xFF.
            _WriteData[(int)pyrobus_index_t.iReflectedTemp] = (byte)((Int16)Math.Round(ReflectedTemp * 10.0f));
            _WriteData[(int)pyrobus_index_t.iReflectedTemp + 1] = (byte)((Int16)Math.Round(ReflectedTemp * 10.0f) >> 8);

            // Bit 0x80 is set or cleared on top of the status word from the last read, so the
            // hold-mode bits go back unchanged. Those bits are only current if a main read has
            // already succeeded.
            if (ReflectedTempEnable)
            {
                _WriteData[(int)pyrobus_index_t.iSystemStatus] = (byte)(data.SystemStatus | 0x80);
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
            }
            else
            {
                _WriteData[(int)pyrobus_index_t.iSystemStatus] = (byte)(data.SystemStatus & ~0x80);
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
            }

            InterfaceRequest temp_write_request = new InterfaceRequest();

            temp_write_request.slave = _SlaveAddress;
            temp_write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            temp_write_request.data2 = _WriteData;
            temp_write_request.index2 = (byte)pyrobus_index_t.iEmissivity;
            temp_write_request.address2 = (ushort)pyrobus_address_t.aEmissivity;
            temp_write_request.quantity2 = 1;
            temp_write_request.repeat = false;
            temp_write_request.attempt = 0;

            _RequestList.InsertNext(temp_write_request);

            // Two registers from byte 18 send bytes 18 to 21, which are the reflected temperature
            // followed by the system status word.
            InterfaceRequest alarm_write_request = new InterfaceRequest();

            alarm_write_request.slave = _SlaveAddress;
            alarm_write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            alarm_write_request.data2 = _WriteData;
            alarm_write_request.index2 = (byte)pyrobus_index_t.iReflectedTemp;
            alarm_write_request.address2 = (ushort)pyrobus_address_t.aReflectedTemp;
            alarm_write_request.quantity2 = 2;
            alarm_write_request.repeat = false;
            alarm_write_request.attempt = 0;

            // ProcessWrite is attached only to the emissivity request, and the pending counter is
            // raised once for the pair of writes.
            temp_write_request.onfinish = this.ProcessWrite;
            _WritePending++;

            _RequestList.InsertNext(alarm_write_request);
        }

        /// <summary>
        /// Packs a 20-bit serial number, a 4-bit type and an 8-bit field-of-view code into one
        /// 32-bit value. It writes that value to the identity registers using bytes 2 to 5 of the
        /// calibration write buffer.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, UInt32 serialno)
        {
            // Example: type 8, FOV 1 and serial 0x01E240 give 0x0181E240. A serial number wider
            // than 20 bits, or a type above 15, would spill into the neighbouring fields.
            UInt32 data = (UInt32)((uint)serialno | ((uint)fov << 24) | ((uint)sentype << 20));  // be careful with sign extensions

            // Stored low byte first as 0x40, 0xE2, 0x81, 0x01. Process reads this layout back as
            // type 8, FOV 1 and serial 0x01E240.
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 2] = (byte)data;
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 3] = (byte)(data >> 8);
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 4] = (byte)(data >> 16);
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 5] = (byte)(data >> 24);

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            write_request.data2 = _CalWriteData;
            write_request.index2 = (byte)(pyrobus_cal_index_t.iGain + 2);
            write_request.address2 = (ushort)pyrobus_address_t.aSensorid;
            write_request.quantity2 = 2;
            write_request.repeat = false;
            write_request.attempt = 0;
            // Because the callback is ProcessCalWrite, a completed write raises the calibration
            // post-write flag, even though the target address lies in the main block.
            write_request.onfinish = this.ProcessCalWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }

        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
        }

        /// <summary>
        /// Writes two raw 16-bit values, with no scaling, into the gain and offset registers.
        /// Because they go out unscaled, ProcessCal will read them back as these numbers times
        /// 0.0001.
        /// </summary>
        public void WriteDCC(UInt16 DACA_Lo, UInt16 DACA_Hi)
        {
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 0] = (byte)DACA_Lo;
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 1] = (byte)(DACA_Lo >> 8);
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 2] = (byte)DACA_Hi;
            _CalWriteData[(int)pyrobus_cal_index_t.iGain + 3] = (byte)(DACA_Hi >> 8);

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            write_request.data2 = _CalWriteData;
            write_request.index2 = (byte)pyrobus_cal_index_t.iGain;
            write_request.address2 = (ushort)pyrobus_cal_address_t.aGain;
            write_request.quantity2 = 2;
            write_request.repeat = false;
            write_request.attempt = 0;
            write_request.onfinish = this.ProcessCalWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }


        /// <summary>
        /// Scales both values by 10000 and truncates them rather than rounding. For example, gain
        /// 1.23456 becomes 12345, and offset -0.05 becomes -500, stored as 0x0C and then 0xFE.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            _CalWriteData[(int)pyrobus_cal_index_t.iGain     + 0] = (byte)((UInt16)(Gain * 10000.0f));
            _CalWriteData[(int)pyrobus_cal_index_t.iGain     + 1] = (byte)((UInt16)(Gain * 10000.0f) >> 8);
            // The offset goes through Int16 so that negative offsets keep their two's-complement
            // bit pattern.
            _CalWriteData[(int)pyrobus_cal_index_t.iOffset   + 0] = (byte)((UInt16)(Int16)(Offset * 10000.0f));
            _CalWriteData[(int)pyrobus_cal_index_t.iOffset   + 1] = (byte)((UInt16)(Int16)(Offset * 10000.0f) >> 8);

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            write_request.data2 = _CalWriteData;
            write_request.index2 = (byte)pyrobus_cal_index_t.iGain;
            write_request.address2 = (ushort)pyrobus_cal_address_t.aGain;
            write_request.quantity2 = 2;
            write_request.repeat = false;
            write_request.attempt = 0;
            write_request.onfinish = this.ProcessCalWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }

        /// <summary>
        /// Writes the mode as a single register. Only the low byte of NewMode is kept, and the high
        /// byte is sent as zero.
        /// </summary>
        public void WriteMode(PelbemexModbusDevice.mode_t NewMode)
        {
            _CalWriteData[(int)pyrobus_cal_index_t.iMode + 0] = (byte)NewMode;
            _CalWriteData[(int)pyrobus_cal_index_t.iMode + 1] = (byte)0;

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteSingleRegister;
            write_request.data2 = _CalWriteData;
            write_request.index2 = (byte)pyrobus_cal_index_t.iMode;
            write_request.address2 = (ushort)pyrobus_cal_address_t.aMode;
            write_request.quantity2 = 1;
            write_request.repeat = false;
            write_request.attempt = 0;
            write_request.onfinish = this.ProcessCalWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }

        /// <summary>
        /// Encodes the hold mode into status bits 0x04 and 0x08 and converts the two periods to
        /// twentieths of a second. It then sends status, average period and hold period as three
        /// consecutive registers.
        /// </summary>
        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
          
            // Peak sets both bits 0x04 and 0x08, Valley sets only 0x04, and Off (or any other
            // value) sets only 0x08. Process treats a clear 0x04 as Off, so each of these patterns
            // reads back as the mode that was written. The other status bits are copied from the
            // last read.
            switch(HoldMode)
            {
              case ProcessingType.HoldPeak:
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 0] = (byte)((uint)data.SystemStatus | 0x0c);
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                break;
            
              case ProcessingType.HoldValley:
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 0] = (byte)((data.SystemStatus & ~0x08U) | 0x04);
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                break;
              
              case ProcessingType.HoldOff:
              default:
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 0] = (byte)((data.SystemStatus & ~0x04U) | 0x08);
                _WriteData[(int)pyrobus_index_t.iSystemStatus + 1] = (byte)(data.SystemStatus >> 8);
                break;
            }
          
            // A period of zero is sent as raw 1 instead, which reads back as 0.05 s.
            if (AveragePeriod == 0)
            {
                _WriteData[(int)pyrobus_index_t.iAveragePeriod + 0] = 1;
                _WriteData[(int)pyrobus_index_t.iAveragePeriod + 1] = 0;
            }
            else
            {
                // Rounded to twentieths of a second. For example, 1.5 s becomes 30.
                _WriteData[(int)pyrobus_index_t.iAveragePeriod + 0] = (byte)((UInt16)(Math.Round((AveragePeriod * 20), 0)));
                _WriteData[(int)pyrobus_index_t.iAveragePeriod + 1] = (byte)((UInt16)(Math.Round((AveragePeriod * 20), 0)) >> 8);
            }

            if (HoldPeriod == 0)
            {
                _WriteData[(int)pyrobus_index_t.iHoldPeriod + 0] = 1;
                _WriteData[(int)pyrobus_index_t.iHoldPeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyrobus_index_t.iHoldPeriod + 0] = (byte)((UInt16)(Math.Round((HoldPeriod * 20), 0)));
                _WriteData[(int)pyrobus_index_t.iHoldPeriod + 1] = (byte)((UInt16)(Math.Round((HoldPeriod * 20), 0)) >> 8);
            }

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteMultipleRegisters;
            write_request.data2 = _WriteData;
            write_request.index2 = (byte)pyrobus_index_t.iSystemStatus;
            write_request.address2 = (ushort)pyrobus_address_t.aSystemStatus;
            // Three registers from byte 20 send bytes 20 to 25: the status word, the average
            // period and the hold period.
            write_request.quantity2 = 3;
            write_request.repeat = false;
            write_request.attempt = 0;
            write_request.onfinish = this.ProcessWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }

        /// <summary>
        /// Writes a new Modbus address into the low byte of register 0, with the high byte zero.
        /// The request still goes to the current _SlaveAddress, and this method does not change
        /// that field.
        /// </summary>
        protected void WriteModbusAddress(byte ModbusAddress)
        {
            _WriteData[(int)pyrobus_index_t.iModbusAddr + 0] = ModbusAddress;
            _WriteData[(int)pyrobus_index_t.iModbusAddr + 1] = 0;

            /* generate modbus request */
            InterfaceRequest write_request = new InterfaceRequest();

            write_request.slave = _SlaveAddress;
            write_request.command = (byte)Interface_Commands.WriteSingleRegister;
            write_request.data2 = _WriteData;
            write_request.index2 = (byte)pyrobus_index_t.iModbusAddr;
            write_request.address2 = (ushort)pyrobus_address_t.aModbusAddr;
            write_request.quantity2 = 1;
            write_request.repeat = false;
            write_request.attempt = 0;
            write_request.onfinish = this.ProcessWrite;
            _WritePending++;

            _RequestList.InsertNext(write_request);
        }



        /// <summary>
        /// Computes gain and offset from a two-point measurement. Ta and the low and high
        /// temperatures are first converted through the lookup table. The results are checked
        /// against fixed limits, and a calibration write is queued only when every check passes.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            float LookUpTaC, LookUpTlowC, LookUpThighC;

            LookUpTaC = (float)Table.Crunch(Ta, false);
            LookUpTlowC = (float)Table.Crunch(Tlow, false);
            LookUpThighC = (float)Table.Crunch(Thigh, false);

            // Any temperature the table cannot convert returns OutOfRange before any arithmetic is
            // done.
            if (float.IsNaN(LookUpTaC) | float.IsNaN(LookUpTlowC) | float.IsNaN(LookUpThighC))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }

            // The gain is the span of emissivity-weighted table values divided by the voltage
            // span, scaled by kO. Example: with kO 1, both emissivities 1, table values 1 and 3,
            // and voltages 0 and 2, the gain is 2/2 = 1.
            float Gain = (float)caldata.kO * (Ehigh * LookUpThighC - Elow * LookUpTlowC) / (Vhigh - Vlow);
            // Zero over zero gives NaN and is caught here. A nonzero span over equal voltages
            // gives an infinity, which the limit checks below report as GainHigh or GainLow.
            if (float.IsNaN(Gain))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }

            // The 0.5 to 2.0 window also keeps the gain inside 5000 to 20000 once WriteCalibration
            // scales it by 10000.
            if (Gain > 2.0)
            {
                return CalibrationStatus.CalibrationGainHigh;
            }
            else if (Gain < 0.5)
            {
                return CalibrationStatus.CalibrationGainLow;
            }

            // Continuing the example with table value 1 for both Ta and Tlow and Vlow 0, the
            // offset is 1·1·0/1 - 0 = 0. The ±1 window keeps the scaled offset within ±10000.
            float Offset = (float)caldata.kO * Elow * (LookUpTlowC - LookUpTaC) / Gain - Vlow;

            if (Offset > 1.0)
            {
                return CalibrationStatus.CalibrationOffsetHigh;
            }
            else if (Offset < -1.0)
            {
                return CalibrationStatus.CalibrationOffsetLow;
            }

            // OK means the write has been queued. The device's answer shows up later through
            // WritePending and WriteError.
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
        /// True while any write is still in flight, and also until the reads that follow a finished
        /// write have succeeded.
        /// </summary>
        protected bool WritePending()
        {
            return (_WritePending > 0) || _PostWritePending || _CalPostWritePending;
        }

        /// <summary>
        /// Returns true once per recorded failure, because reading the flag clears it.
        /// </summary>
        protected bool WriteError()
        {
            if (_WriteError)
            {
                _WriteError = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Twelve column names, in the same order as the fields GetCalRecord writes.
        /// </summary>
        protected String GetCalHeader()
        {
            return "Sensor Type,Serial no.,FOV,Modbus Addr.,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset";
        }

        /// <summary>
        /// Builds one comma-separated row from the last decoded values. The row ends with a
        /// trailing comma. A nullable value with nothing in it formats as an empty field.
        /// </summary>
        protected String GetCalRecord()
        {
            String r = "PyroBus,";

            // The ="..." form makes spreadsheet programs treat the serial number as text. D6 pads
            // it to six digits, so 123 becomes 000123.
            r += String.Format("=\"{0:D6}\",", data.SerialNo);

            // Field-of-view codes other than 0, 1, 2 and 4 produce the text Error.
            if (data.SenFOV == 0)
                r += "2:1,";
            else if (data.SenFOV == 1)
                r += "15:1,";
            else if (data.SenFOV == 2)
                r += "30:1,";
            else if (data.SenFOV == 4)
                r += "CF,";
            else
                r += "Error,";

            r += String.Format("{0:D3},", data.ModbusAddr);
            r += String.Format("{0:F4},", data.Emissivity);

            if (data.ReflectedOnOff == 0)
                r += "Off,";
            else
                r += "On,";

            r += String.Format("{0:F1},", data.ReflectedTemp);

            // Any HoldMode value outside the three known ones produces the text Error.
            if (data.HoldMode == ProcessingType.HoldOff)
                r += "Off,";
            else if (data.HoldMode == ProcessingType.HoldPeak)
                r += "Peak,";
            else if (data.HoldMode == ProcessingType.HoldValley)
                r += "Valley,";
            else
                r += "Error,";

            r += String.Format("{0:F1},", data.HoldPeriod);
            r += String.Format("{0:F1},", data.AveragePeriod);
            r += String.Format("{0:F4},", caldata.Gain);
            r += String.Format("{0:F4},", caldata.Offset);

            return r;
        }

        /// <summary>
        /// Looks up a value by exact, case-sensitive name and returns it boxed. A nullable value
        /// with nothing in it comes back as null. An unknown name throws ArgumentException.
        /// </summary>
        public override Object Get(String Name)
        {
            if (Name.Equals("ModbusAddr"))
                return data.ModbusAddr;
            else if (Name.Equals("SenType"))
                return data.SenType;
            else if (Name.Equals("SenFOV"))
                return data.SenFOV;
            else if (Name.Equals("SerialNo"))
                return data.SerialNo;
            else if (Name.Equals("Temperature"))
                return data.Temperature;
            else if (Name.Equals("SensorTemp"))
                return data.SensorTemp;
            else if (Name.Equals("MaxTemp"))
                return data.MaxTemp;
            else if (Name.Equals("MinTemp"))
                return data.MinTemp;
            else if (Name.Equals("AverageTemp"))
                return data.AverageTemp;
            else if (Name.Equals("FilteredTemp"))
                return data.FilteredTemp;
            else if (Name.Equals("ReflectedTemp"))
                return data.ReflectedTemp;
            else if (Name.Equals("SystemStatus"))
                return data.SystemStatus;
            else if (Name.Equals("AveragePeriod"))
                return data.AveragePeriod;
            else if (Name.Equals("HoldPeriod"))
                return data.HoldPeriod;
            else if (Name.Equals("Emissivity"))
                return data.Emissivity;
            else if (Name.Equals("AL1SP"))
                return data.AL1SP;
            else if (Name.Equals("AL1HYS"))
                return data.AL1HYS;
            else if (Name.Equals("AL2SP"))
                return data.AL2SP;
            else if (Name.Equals("AL2HYS"))
                return data.AL2HYS;
            else if (Name.Equals("AL1STA0"))
                return data.AL1STA0;
            else if (Name.Equals("AL2STA0"))
                return data.AL2STA0;
            else if (Name.Equals("Gain"))
                return caldata.Gain;
            else if (Name.Equals("Offset"))
                return caldata.Offset;
            else if (Name.Equals("kA"))
                return caldata.kA;
            else if (Name.Equals("kO"))
                return caldata.kO;

            else if (Name.Equals("Vin"))
                return caldata.Vin;
            else if (Name.Equals("V_ATS"))
                return caldata.V_ATS;
            else if (Name.Equals("V_OTS"))
                return caldata.V_OTS;
            else if (Name.Equals("L_A"))
                return caldata.L_A;
            else if (Name.Equals("L_O"))
                return caldata.L_O;
            else if (Name.Equals("RangeMin"))
                return RangeMin;
            else if (Name.Equals("RangeMax"))
                return RangeMax;
            else if (Name.Equals("EmissivityMin"))
                return EmissivityMin;
            else if (Name.Equals("EmissivityMax"))
                return EmissivityMax;
            else if (Name.Equals("ReflectedOnOff"))
                return data.ReflectedOnOff;
            else if (Name.Equals("HoldMode"))
                return data.HoldMode;
            else
                throw new ArgumentException("Parameter does not exist", "Name");
        }

        /// <summary>
        /// Dispatches a command name to the matching method. Each argument is unboxed to the exact
        /// type that method expects, so passing an int where a float is required throws
        /// InvalidCastException. Methods with no result return null, and an unknown command throws
        /// ArgumentException.
        /// </summary>
        public override Object Command(String command, params Object[] args)
        {
            if (String.Equals(command, "WriteCompensation"))
            {
                // Arguments are positional: emissivity, reflected temperature, then the enable
                // flag.
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }
            else if (String.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (uint)args[2]);
                return null;
            }
            else if (String.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteDCC"))
            {
                WriteDCC((UInt16)args[0], (UInt16)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return null;
            }
            else if (String.Equals(command, "WriteMode"))
            {
                WriteMode((PelbemexModbusDevice.mode_t)args[0]);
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
            else if (String.Equals(command, "WriteAlarmSettings"))
            {
                WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2],
                                    (AlTemperature)args[3], (float)args[4], (float)args[5]);
                return null;
            }
            else if (String.Equals(command, "AcknowledgeAlarms"))
            {
                AcknowledgeAlarms();
                return null;
            }
            else if (String.Equals(command, "ResetAlarms"))
            {
                ResetAlarms();
                return null;
            }

            else if (String.Equals(command, "VisibleAlarms"))
            {
                // The command names VisibleAlarms and RelayAlarms map to the singular-named
                // methods.
                return VisibleAlarm((Alarm.AlNum)args[0]);
            }
            else if (String.Equals(command, "RelayAlarms"))
            {
                return RelayAlarm((Alarm.AlNum)args[0]);
            }
            else if (String.Equals(command, "CheckAlarms"))
            {
                return CheckAlarms();
            }
            else if (String.Equals(command, "WritePending"))
                return WritePending();
            else if (String.Equals(command, "WriteError"))
                return WriteError();
            else if (String.Equals(command, "GetCalHeader"))
                return GetCalHeader();
            else if (String.Equals(command, "GetCalRecord"))
                return GetCalRecord();
            else if (String.Equals(command, "Calibrate"))
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]);
            else if (String.Equals(command, "Refresh"))
            {
                // Lets a caller force WritePending to stay true until fresh main and calibration
                // reads have both arrived.
                Refresh();
                return null;
            }
            else if (String.Equals(command, "GetSensorTypes"))
                return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroBus", 8) };
            else if (String.Equals(command, "GetFOVs"))
                return new PelbemexFieldOfView[] { new PelbemexFieldOfView("21", 0), new PelbemexFieldOfView("151", 1), new PelbemexFieldOfView("301/CF", 2) };
            else
                throw new ArgumentException("Invalid command", command);
        }

        /* write complete */
        protected UInt32 ProcessWrite(UInt32 arg)
        {
            // A failure count of zero finishes the write. Five or more also records an error and
            // returns 1. A count from 1 to 4 changes nothing and returns 0. In both finishing
            // cases the counter drops and the main post-write flag is raised.
            if (_RequestList.FailCount() == 0)
            {
                /* operation ok */
                _WritePending--;
                _PostWritePending = true;

                return (UInt32)0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                /* operation failed */

                _WriteError = true;
                _WritePending--;
                _PostWritePending = true;

                return (UInt32)1;
            }

            return (UInt32)0;
        }

        /* write complete */
        protected UInt32 ProcessCalWrite(UInt32 arg)
        {
            // Uses the same thresholds as ProcessWrite, but raises the calibration post-write
            // flag, which only ProcessCal clears.
            if (_RequestList.FailCount() == 0)
            {
                /* operation ok */
                _WritePending--;
                _CalPostWritePending = true;
                return (UInt32)0;
            }
            else if (_RequestList.FailCount() >= 5)
            {
                /* operation failed */
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return (UInt32)1;
            }

            return (UInt32)0;
        }


        /* read complete */
        protected override UInt32 Process(UInt32 arg)
        {
            // On a clean read, decodes every field from _ReadData. On ten or more failures, clears
            // the readings and marks the data invalid. A failure count from 1 to 9 leaves all
            // values as they were.
            if (_RequestList.FailCount() == 0)
            {
                /* operation ok */
                data.ModbusAddr = _ReadData[(int)pyrobus_index_t.iModbusAddr];
                // Identity bytes 0x40, 0xE2, 0x81, 0x01 decode to type 8, serial 0x01E240 and
                // field of view 1.
                data.SenType = (UInt16)((_ReadData[(int)pyrobus_index_t.iSensorid + 2]) >> 4);
                data.SerialNo = (UInt32)(((_ReadData[(int)pyrobus_index_t.iSensorid + 2] & 0x0f) << 16) + (_ReadData[(int)pyrobus_index_t.iSensorid + 1] << 8) + (_ReadData[(int)pyrobus_index_t.iSensorid + 0]));
                data.SenFOV = _ReadData[(int)pyrobus_index_t.iSensorid + 3];
                
                // The two bytes are combined and then cast to short, so a high byte of 0x80 or
                // more gives a negative temperature.
                data.Temperature = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iTemperature + 1] << 8) + _ReadData[(int)pyrobus_index_t.iTemperature + 0]));
                data.SensorTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iSensorTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iSensorTemp + 0]));
                data.MaxTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iMaxTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iMaxTemp + 0]));
                data.MinTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iMinTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iMinTemp + 0]));
                data.AverageTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iAverageTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iAverageTemp + 0]));
                data.FilteredTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iFilteredTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iFilteredTemp + 0]));
                data.ReflectedTemp = 0.1f * (float)((short)((_ReadData[(int)pyrobus_index_t.iReflectedTemp + 1] << 8) + _ReadData[(int)pyrobus_index_t.iReflectedTemp + 0]));
                data.SystemStatus = (UInt16)((_ReadData[(int)pyrobus_index_t.iSystemStatus + 1] << 8) + _ReadData[(int)pyrobus_index_t.iSystemStatus + 0]);
                // Periods are raw values in 1/20 s: a raw 30 reads back as 1.5.
                data.AveragePeriod = (UInt16)(((_ReadData[(int)pyrobus_index_t.iAveragePeriod + 1] << 8) + _ReadData[(int)pyrobus_index_t.iAveragePeriod + 0])) / 20f;
                data.HoldPeriod = (UInt16)(((_ReadData[(int)pyrobus_index_t.iHoldPeriod + 1] << 8) + _ReadData[(int)pyrobus_index_t.iHoldPeriod + 0])) / 20f;

                // Bit 0x04 clear means Off, whatever bit 0x08 holds. With 0x04 set, bit 0x08
                // selects Peak when set and Valley when clear.
                if ((data.SystemStatus & 0x04) == 0x00)
                { data.HoldMode = ProcessingType.HoldOff; }
                else if ((data.SystemStatus & 0x08) != 0x00)
                { data.HoldMode = ProcessingType.HoldPeak; }
                else
                { data.HoldMode = ProcessingType.HoldValley; }

                if ((data.SystemStatus & 0x80) != 0x00)
                {
                    data.ReflectedOnOff = 1;
                }
                else
                {
                    data.ReflectedOnOff = 0;
                }

                // Decoded as a signed value, so raw values above 32767 would read back as
                // negative.
                data.Emissivity = 0.0001f * (float)((short)((_ReadData[(int)pyrobus_index_t.iEmissivity + 1] << 8) + _ReadData[(int)pyrobus_index_t.iEmissivity + 0]));

                // Clearing the flag here is what lets WritePending fall after a write to the main
                // block.
                _PostWritePending = false;
                data_valid = true;

            }
            else if (_RequestList.FailCount() >= 10)
            {
                /* serial comms inop */
                data.ModbusAddr = _ReadData[(int)pyrobus_index_t.iModbusAddr];
                // The identity fields are re-decoded from whatever bytes the last successful read
                // left in the buffer.
                data.SenType = (UInt16)((_ReadData[(int)pyrobus_index_t.iSensorid + 2]) >> 4);
                data.SerialNo = (UInt32)(((_ReadData[(int)pyrobus_index_t.iSensorid + 2] & 0x0f) << 16) + (_ReadData[(int)pyrobus_index_t.iSensorid + 1] << 8) + (_ReadData[(int)pyrobus_index_t.iSensorid + 0]));
                data.SenFOV = _ReadData[(int)pyrobus_index_t.iSensorid + 3];
                data.Temperature = null;
                data.SensorTemp = null;
                data.MaxTemp = null;
                data.MinTemp = null;
                data.AverageTemp = null;
                data.FilteredTemp = null;
                data.ReflectedTemp = null;
                data.SystemStatus = 0;
                data.AveragePeriod = 0;
                data.HoldMode = ProcessingType.HoldOff;
                data.ReflectedOnOff = 0;
                data.HoldPeriod = 0;
                data.Emissivity = 0; //fault

                data_valid = false;
            }

            return 0x00;
        }


        /* read calibration complete */
        protected UInt32 ProcessCal(UInt32 arg)
        {
            // On a clean read, decodes every calibration value from _CalReadData. On ten or more
            // failures, nulls them all. A failure count from 1 to 9 leaves them unchanged.
            if (_RequestList.FailCount() == 0)
            {
                /* operation ok */
                caldata.Gain = 0.0001f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.iGain + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iGain + 0]));
                caldata.Offset = 0.0001f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.iOffset + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iOffset + 0]));
                caldata.kA = 0.001f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.ikA + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.ikA + 0]));
                caldata.kO = 0.001f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.ikO + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.ikO + 0]));
                caldata.L_A = 0.01f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.iL_A + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iL_A + 0]));
                caldata.L_O = 0.01f * (float)((short)((_CalReadData[(int)pyrobus_cal_index_t.iL_O + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iL_O + 0]));
                caldata.Vin = 0.00001f * (float)((Int16)((_CalReadData[(int)pyrobus_cal_index_t.iVin + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iVin + 0]));
                caldata.V_ATS = 0.00001f * (float)((Int16)((_CalReadData[(int)pyrobus_cal_index_t.iV_ATS + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iV_ATS + 0]));
                
                // Fills byte 15 with the sign of byte 14 so that the 24-bit value becomes a valid
                // Int32. For example, bytes 0x00, 0x00, 0x80 give 0xFF800000, which is -8388608,
                // or about -0.0839 once scaled.
                if ((_CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 2] & 0x80) != 0)
                {
                  _CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 3] = 0xFF;
                }
                else
                {
                  _CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 3] = 0x00;
                }
                
                caldata.V_OTS = 0.00000001f * (float)(Int32)((_CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 3] << 24) + (_CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 2] << 16) + (_CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 1] << 8) + _CalReadData[(int)pyrobus_cal_index_t.iV_OTS + 0]);
                // Only the low byte of the mode register is used.
                caldata.OutputMode = (PelbemexModbusDevice.mode_t)_CalReadData[(int)pyrobus_cal_index_t.iMode];
                // Clearing the flag here is what lets WritePending fall after a calibration write.
                _CalPostWritePending = false;
              
            }
            else if (_RequestList.FailCount() >= 10)
            {
                /* serial comms inop */
                caldata.Gain = null;
                // OutputMode falls back to Normal here, while every other calibration value
                // becomes null.
                caldata.Offset = null;
                caldata.kA = null;
                caldata.kO = null;
                caldata.L_O = null;
                caldata.L_A = null;
                caldata.Vin = null;
                caldata.V_ATS = null;
                caldata.V_OTS = null;
                caldata.OutputMode = PelbemexModbusDevice.mode_t.Normal;
            }

            return 0x00;
        }

        protected bool _CopyAlarms()
        {
           
            return false;
        }
    }
}
