/*
 * Polls one Modbus slave and exposes its registers through the string-keyed Get and Command
 * methods of PelbemexModbusDevice. The constructor queues a one-shot unlock write and two
 * repeating holding-register reads on a shared InterfaceRequestList: 28 registers from address 0
 * and 18 calibration registers from address 144. Their completions run Process and ProcessCal,
 * which decode the byte buffers (low byte first for 16-bit words, BitConverter for floats) into
 * data and caldata. Each Write* method stages bytes in _WriteData or _CalWriteData, queues a
 * one-shot write and raises _WritePending. The write callbacks lower that count and set post-write
 * flags that only the next successful read clears, so WritePending stays true until the new values
 * have been read back. Calibrate derives Gain and Offset from two reference points, using a lookup
 * table chosen by fibre length, and writes them through WriteCalibration.
 */
using System;
using System.Text;

namespace RalsaRo
{
    /// <summary>
    /// Each instance serves the one slave address passed to its constructor, and every request it
    /// queues carries that address.
    /// </summary>
    class PelbemexFibreMini : PelbemexModbusDevice
    {
        /// <summary>
        /// Holds a single Mode word that starts at zero, sized like the one-register unlock block
        /// at address 128.
        /// </summary>
        public class fibremini_unlock_t
        {
            public UInt16 Mode;

            public fibremini_unlock_t()
            {
                Mode = 0;
            }
        }

        /// <summary>
        /// The emissivity bounds are reported through Get as EmissivityMin and EmissivityMax;
        /// WriteCompensation encodes whatever value it is given.
        /// </summary>
        private const float EmissivityMin = 0.05f;

        private const float EmissivityMax = 1.00f;

        /// <summary>
        /// Byte sizes of the three register blocks, at two bytes per 16-bit register: 56 bytes for
        /// the 28 registers read from address 0, 36 bytes for the 18 calibration registers from
        /// address 144, and 2 bytes for the single register at address 128.
        /// </summary>
        private const int fibremini_memory_size = 56;
        private const int fibremini_cal_memory_size = 36;
        private const int fibremini_unlock_memory_size = 2;

        /// <summary>
        /// These initial limits hold until the first successful poll. After that, Process sets
        /// 250–1000 for SensorRange 0 and 450–2000 for any other code.
        /// </summary>
        private float RangeMin = 250.0f;
        private float RangeMax = 2000.0f;
        /// <summary>
        /// Filled by the repeating 28-register read. Process decodes it with each register's low
        /// byte at the even offset that fibremini_index_t gives.
        /// </summary>
        protected byte[] _ReadData;

        /// <summary>
        /// Same layout as _ReadData, used as a staging area. Each Write* method fills only its own
        /// registers' bytes and sends the slice chosen by index2 and quantity2, so the other bytes
        /// keep whatever was last staged there.
        /// </summary>
        protected byte[] _WriteData;

        /// <summary>
        /// Mirror of the 18 calibration registers from address 144. It holds nine four-byte fields,
        /// which ProcessCal decodes with BitConverter.
        /// </summary>
        protected byte[] _CalReadData;

        /// <summary>
        /// Uses the calibration layout and, like _WriteData, is filled field by field just before
        /// each calibration write.
        /// </summary>
        protected byte[] _CalWriteData;

        protected byte[] _UnlockReadData;

        /// <summary>
        /// Payload of the unlock write, set once in the constructor. The same array is sent again
        /// by ProcessCal when the calibration read reports an exception.
        /// </summary>
        protected byte[] _UnlockWriteData;

        /// <summary>
        /// Decoded snapshots that Get hands out. Process fills data and ProcessCal fills caldata;
        /// both blank their values after repeated read failures.
        /// </summary>
        public fibremini_t data;
        public fibremini_cal_t caldata;

        /// <summary>
        /// Byte offsets into _ReadData and _WriteData. Each offset is twice the matching register
        /// number in fibremini_address_t; for example iEmissivity 16 = 2 × aEmissivity 8.
        /// </summary>
        public enum fibremini_index_t
        {
            iSenType        = 0,
            iSensorRange    = 2,
            iSerialNo       = 4,
            iFibreLength    = 8,
            iModbusAddress  = 10,
            iReflectedOnOff = 12,
            iReflectedTemp  = 14,
            iEmissivity     = 16,
            iT_Low          = 18,
            iT_High         = 20,
            iLaserOnOff     = 22,
            iAL1SP          = 24,
            iAL1HYS         = 26,
            iAL1STA0        = 28,
            iAL2STA0        = 30,
            iAL2SP          = 32,
            iAL2HYS         = 34,
            iHoldMode       = 36,
            iHoldPeriod     = 38,
            iAveragePeriod  = 40,
            iAverageTemp    = 42,
            iMinTemp        = 44,
            iMaxTemp        = 46,
            iFilteredTemp   = 48,
            iUnfilteredTemp = 50,
            iSensorTemp     = 52,
            iError          = 54
        }

        /// <summary>
        /// Holding-register addresses 0–27, in the same order as fibremini_index_t. The main poll
        /// covers all 28 of them in one request.
        /// </summary>
        public enum fibremini_address_t
        {
            aSenType        = 0,
            aSensorRange    = 1,
            aSerialNo       = 2,
            aFibreLength    = 4,
            aModbusAddress  = 5,
            aReflectedOnOff = 6,
            aReflectedTemp  = 7,
            aEmissivity     = 8,
            aT_Low          = 9,
            aT_High         = 10,
            aLaserOnOff     = 11,
            aAL1SP          = 12,
            aAL1HYS         = 13,
            aAL1STA0        = 14,
            aAL2STA0        = 15,
            aAL2SP          = 16,
            aAL2HYS         = 17,
            aHoldMode       = 18,
            aHoldPeriod     = 19,
            aAveragePeriod  = 20,
            aAverageTemp    = 21,
            aMinTemp        = 22,
            aMaxTemp        = 23,
            aFilteredTemp   = 24,
            aUnfilteredTemp = 25,
            aSensorTemp     = 26,
            aError          = 27
        }
        
        /// <summary>
        /// Byte offsets into the calibration buffers. Each field is four bytes, so offset = 2 ×
        /// (address − 144); for example aGain 150 gives (150 − 144) × 2 = 12.
        /// </summary>
        public enum fibremini_cal_index_t
        {
            iV_OTS           = 0,
            iVOTS2           = 4,
            ikO              = 8,
            iGain            = 12,
            iOffset          = 16,
            iRevision        = 20,
            iDACA_Lo         = 24,
            iDACA_Hi         = 28,
            iOutputMode      = 32
        }

        /// <summary>
        /// Each calibration field spans two 16-bit registers, which is why the addresses step by
        /// two from 144 to 160.
        /// </summary>
        public enum fibremini_cal_address_t
        {
            aV_OTS           = 144,
            aVOTS2           = 146,
            akO              = 148,
            aGain            = 150,
            aOffset          = 152,
            aRevision        = 154,
            aDACA_Lo         = 156,
            aDACA_Hi         = 158,
            aOutputMode      = 160
        }
        
        /// <summary>
        /// The unlock block is a single register at address 128, stored at byte offset 0 of its
        /// buffer.
        /// </summary>
        public enum fibremini_unlock_index_t
        {
            iMode            = 0
        }

        public enum fibremini_unlock_address_t
        {
            aMode            = 128
        }

        /// <summary>
        /// Counts queued writes whose callback has neither succeeded nor given up after five
        /// failures. Every Write* method increments it, and ProcessWrite, ProcessCalWrite and
        /// ProcessModeWrite decrement it.
        /// </summary>
        protected int _WritePending;

        /// <summary>
        /// Set when a write to the main or calibration block finishes. Only the next successful
        /// Process or ProcessCal clears it, so WritePending stays true until the device's new
        /// values have been read back.
        /// </summary>
        protected bool _PostWritePending;
        protected bool _CalPostWritePending;
        /// <summary>
        /// _PauseRequestPending is armed by a successful ProcessModeWrite and consumed by Process.
        /// _WriteError holds a write that failed five times until WriteError reads it.
        /// </summary>
        protected bool _PauseRequestPending;
        protected bool _WriteError;
        
        /// <summary>
        /// Lookup tables used by Calibrate. Which table serves which FibreLength code is decided
        /// there.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table3M;
        protected PelbeDex.LookupTables.LookUp Table5M;
        protected PelbeDex.LookupTables.LookUp Table10M;

        /// <summary>
        /// Allocates the buffers and queues three requests in order: the one-shot unlock write
        /// placed with InsertNext, then the repeating main and calibration reads appended with
        /// InsertAtEnd. data_valid starts false and is set true only by Process.
        /// </summary>
        public PelbemexFibreMini(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            id                      = OEM_Info.OEM.FibreMini;
            data_valid              = false;

            data = new fibremini_t();

            caldata = new fibremini_cal_t();

            Table10M = new PelbeDex.LookupTables.LookUp_2_0__2_25um();
            Table5M  = new PelbeDex.LookupTables.LookUp_2_0__2_3um();
            Table3M  = new PelbeDex.LookupTables.LookUp_2_0__2_375um();

            _SlaveAddress       = SlaveAddress;
            _RequestList        = RequestList;

            _ReadData           = new byte[fibremini_memory_size];
            _WriteData          = new byte[fibremini_memory_size];

            _CalReadData        = new byte[fibremini_cal_memory_size];
            _CalWriteData       = new byte[fibremini_cal_memory_size];

            _UnlockReadData     = new byte[fibremini_unlock_memory_size];
            _UnlockWriteData    = new byte[] { 0xCA, 0xCA };

            // Although named a read, this request sets only the address2/data2 write fields and
            // writes one register at address 128. Its completion also runs Process.
            InterfaceRequest UnlockRead = new InterfaceRequest();
            UnlockRead.command          = (byte)Interface_Commands.WriteMultipleRegisters;
            UnlockRead.slave            = SlaveAddress;
            UnlockRead.address2         = (UInt16)fibremini_unlock_address_t.aMode;
            UnlockRead.data2            = _UnlockWriteData;
            UnlockRead.index2           = 0;
            UnlockRead.quantity2        = 1;

            UnlockRead.onfinish         = new InterfaceRequestFunction(Process);
            UnlockRead.repeat           = false;
            UnlockRead.attempt          = 0;

            _RequestList.InsertNext(UnlockRead);

            // Main poll: 28 registers from address 0 into _ReadData, exactly fibremini_memory_size
            // bytes. With repeat set, the request stays in the list and Process runs on every
            // cycle.
            InterfaceRequest Read       = new InterfaceRequest();
            Read.command                = (byte)Interface_Commands.ReadHoldingRegisters;
            Read.slave                  = SlaveAddress;
            Read.address1               = (UInt16)fibremini_address_t.aSenType;
            Read.data1                  = _ReadData;
            Read.index1                 = 0;
            Read.quantity1              = 28;

            Read.onfinish               = new InterfaceRequestFunction(Process);
            Read.repeat                 = true;
            Read.attempt                = 0;

            _RequestList.InsertAtEnd(Read);

            // Calibration poll: 18 registers from address 144 into _CalReadData, the 36 bytes of
            // fibremini_cal_memory_size. Its results are handled by ProcessCal.
            InterfaceRequest CalRead    = new InterfaceRequest();
            CalRead.command             = (byte)Interface_Commands.ReadHoldingRegisters;
            CalRead.slave               = SlaveAddress;
            CalRead.address1            = (UInt16)fibremini_cal_address_t.aV_OTS;
            CalRead.data1               = _CalReadData;
            CalRead.index1              = 0;
            CalRead.quantity1           = 18;

            CalRead.onfinish            = new InterfaceRequestFunction(ProcessCal);
            CalRead.repeat              = true;
            CalRead.attempt             = 0;

            _RequestList.InsertAtEnd(CalRead);
        }

        /// <summary>
        /// The finalizer asks the shared list to drop this slave's requests. It runs whenever the
        /// garbage collector collects the object, so the repeating reads stay queued until then.
        /// </summary>
        ~PelbemexFibreMini()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData           = null;
            _WriteData          = null;

            _CalReadData        = null;
            _CalReadData        = null;
        }

        /// <summary>
        /// Returns the same array the main poll fills, not a copy, so its contents change as reads
        /// complete.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return(_ReadData);
        }

        /// <summary>
        /// Makes WritePending report true until both the next main read and the next calibration
        /// read have succeeded. This lets a caller wait for fresh data without writing anything.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending    = true; 
            _PostWritePending       = true;
        }

        /// <summary>
        /// Stages only the low byte of laseronoff in register 11 with a zero high byte, so only
        /// values 0–255 survive; for example 1 becomes bytes 01 00.
        /// </summary>
        protected void WriteLaserOnOff(UInt16 laseronoff)
        {
            _WriteData[(int)fibremini_index_t.iLaserOnOff]     = (byte)laseronoff;
            _WriteData[(int)fibremini_index_t.iLaserOnOff + 1] = 0;

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteSingleRegister;
            // The address1 fields describe the full 28-register read from address 0 into
            // _ReadData, the same block as the main poll. The request therefore carries that read
            // block alongside the one-register write.
            Write.address1              = (UInt16)fibremini_address_t.aSenType;
            Write.index1                = 0;
            Write.data1                 = _ReadData;
            Write.quantity1             = 28;
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iLaserOnOff;
            Write.address2              = (UInt16)fibremini_address_t.aLaserOnOff;
            Write.quantity2             = 1;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            // One-shot writes go in with InsertNext, whereas the repeating polls were added with
            // InsertAtEnd.
            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes three consecutive registers starting at ReflectedOnOff (address 6): the on/off
        /// flag, the reflected temperature in signed tenths and the emissivity in ten-thousandths.
        /// For example, Emissivity 0.95 → 9500 = 0x251C → bytes 1C 25.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            // Math.Round with zero digits rounds midpoints to even by default. Both bytes come
            // from the same rounded value, so emissivity 0.05–1.00 becomes 500–10000.
            _WriteData[(int)fibremini_index_t.iEmissivity]              = (byte)((UInt16)Math.Round(Emissivity * 10000.0f, 0));
            _WriteData[(int)fibremini_index_t.iEmissivity + 1]          = (byte)((UInt16)Math.Round(Emissivity * 10000.0f, 0) >> 8);
            // ReflectedTemp goes through Int16 so negative values keep their two's-complement
            // bytes. For example −5.0 → −50 = 0xFFCE gives bytes CE FF, because the arithmetic
            // shift right by 8 yields 0xFF.
            _WriteData[(int)fibremini_index_t.iReflectedTemp]           = (byte)((Int16)Math.Round(ReflectedTemp * 10.0f, 0));
            _WriteData[(int)fibremini_index_t.iReflectedTemp + 1]       = (byte)((Int16)Math.Round(ReflectedTemp * 10.0f, 0) >> 8);

            // Only 1 or 0 is written for the flag. GetCalRecord shows any non-zero read-back as
            // On.
            if (ReflectedTempEnable == true)
            {
                _WriteData[(int)fibremini_index_t.iReflectedOnOff]      = 1;
                _WriteData[(int)fibremini_index_t.iReflectedOnOff + 1]  = 0;
            }
            else
            {
                _WriteData[(int)fibremini_index_t.iReflectedOnOff]      = 0;
                _WriteData[(int)fibremini_index_t.iReflectedOnOff+1]    = 0;
            }

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;

            // index2 12 with quantity2 3 selects bytes 12–17 of _WriteData, which is why all three
            // fields are restaged on every call.
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iReflectedOnOff;
            Write.address2              = (UInt16)fibremini_address_t.aReflectedOnOff;
            Write.quantity2             = 3;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;             
            Write.repeat                = false;
            Write.attempt               = 0;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes registers 0–3 in one request. Register 0 holds the sensor type in its low byte,
        /// register 1 the SensorRange as last read (rewritten unchanged), and registers 2–3 the
        /// 32-bit serial number, low word first. For example, serial 123456 = 0x0001E240 gives
        /// bytes 40 E2 01 00.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, UInt32 serialno)
        {
            _WriteData[(int)fibremini_index_t.iSenType]    = sentype;
            _WriteData[(int)fibremini_index_t.iSenType+1]  = 0;
            // data.SensorRange comes from the last poll. After ten failed reads Process has reset
            // it to 0, and that 0 is what gets written back.
            _WriteData[(int)fibremini_index_t.iSenType+2]  = (byte)data.SensorRange;
            _WriteData[(int)fibremini_index_t.iSenType+3]  = (byte)(data.SensorRange >> 8);
            _WriteData[(int)fibremini_index_t.iSenType+4]  = (byte)(serialno);
            _WriteData[(int)fibremini_index_t.iSenType+5]  = (byte)(serialno >> 8);
            _WriteData[(int)fibremini_index_t.iSenType+6]  = (byte)(serialno >> 16);
            _WriteData[(int)fibremini_index_t.iSenType+7]  = (byte)(serialno >> 24);

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;

            Write.data2                 = _WriteData;
            Write.index2                = 0;
            Write.address2              = (UInt16)fibremini_address_t.aSenType;
            Write.quantity2             = 4;
            
            Write.repeat                = false;
            Write.attempt               = 0;

            // Completion goes through ProcessCalWrite, so the calibration post-write flag, not the
            // main one, holds WritePending until the next calibration read.
            Write.onfinish              = new InterfaceRequestFunction(ProcessCalWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }
        /// <summary>
        /// Stages the 16-bit range code in register 1. On the next read, Process maps code 0 to
        /// 250–1000 and any other code to 450–2000. Like WriteLaserOnOff, the request also carries
        /// the 28-register read block.
        /// </summary>
        protected void WriteFixedRange(UInt16 range)
        {        
            _WriteData[(int)fibremini_index_t.iSensorRange]      = (byte)range;
            _WriteData[(int)fibremini_index_t.iSensorRange+1]    = (byte)(range >> 8);

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
            Write.address1              = (UInt16)fibremini_address_t.aSenType;
            Write.index1                = 0;
            Write.data1                 = _ReadData;
            Write.quantity1             = 28;
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iSensorRange;
            Write.address2              = (UInt16)fibremini_address_t.aSensorRange;
            Write.quantity2             = 1;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Stores the fibre-length code in register 4, low byte first. Once a read brings it back
        /// into data.FibreLength, Calibrate uses this code to choose its lookup table.
        /// </summary>
        protected void WriteFibreLength(UInt16 length)
        {
            _WriteData[(int)fibremini_index_t.iFibreLength]      = (byte)length;
            _WriteData[(int)fibremini_index_t.iFibreLength+1]    = (byte)(length >> 8);

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
            Write.address1              = (UInt16)fibremini_address_t.aSenType;
            Write.index1                = 0;
            Write.data1                 = _ReadData;
            Write.quantity1             = 28;
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iFibreLength;
            Write.address2              = (UInt16)fibremini_address_t.aFibreLength;
            Write.quantity2             = 1;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes T_Low and T_High as two consecutive signed registers at addresses 9 and 10, in
        /// tenths. For example, 250.0 → 2500 = 0x09C4 → bytes C4 09, which Process divides by 10 to
        /// recover 250.0.
        /// </summary>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            _WriteData[(int)fibremini_index_t.iT_Low]             = (byte)((Int16)Math.Round(T_Low * 10.0f, 0));
            _WriteData[(int)fibremini_index_t.iT_Low + 1]         = (byte)((Int16)Math.Round(T_Low * 10.0f, 0) >> 8);
            _WriteData[(int)fibremini_index_t.iT_High]            = (byte)((Int16)Math.Round(T_High * 10.0f, 0));
            _WriteData[(int)fibremini_index_t.iT_High + 1]        = (byte)((Int16)Math.Round(T_High * 10.0f, 0) >> 8);

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
           
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iT_Low;
            Write.address2              = (UInt16)fibremini_address_t.aT_Low;
            Write.quantity2             = 2;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes DACA_Lo and DACA_Hi as two 4-byte floats, four registers from address 156.
        /// BitConverter uses the machine's byte order, and ProcessCal reads them back with
        /// BitConverter.ToSingle in that same order.
        /// </summary>
        public void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            byte[] plo                                        = BitConverter.GetBytes(DACA_Lo);
            byte[] phi                                        = BitConverter.GetBytes(DACA_Hi);

            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Lo]        = plo[0];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Lo + 1]    = plo[1];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Lo + 2]    = plo[2];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Lo + 3]    = plo[3];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Hi]        = phi[0];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Hi + 1]    = phi[1];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Hi + 2]    = phi[2];
            _CalWriteData[(int)fibremini_cal_index_t.iDACA_Hi + 3]    = phi[3];

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
          
            Write.data2                 = _CalWriteData;
            Write.index2                = (int)fibremini_cal_index_t.iDACA_Lo;
            Write.address2              = (UInt16)fibremini_cal_address_t.aDACA_Lo;           
            Write.quantity2             = 4;
            Write.repeat                = false;
            Write.attempt               = 0;

            // ProcessCalWrite arms the calibration post-write flag, so the new values are read
            // back before WritePending clears.
            Write.onfinish              = new InterfaceRequestFunction(ProcessCalWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Stores Gain and Offset as two 4-byte floats, four registers from calibration address
        /// 150. Calibrate calls this only after both values pass its limit checks.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            byte[] pg                                 = BitConverter.GetBytes(Gain);
            byte[] po                                 = BitConverter.GetBytes(Offset);

            _CalWriteData[(int)fibremini_cal_index_t.iGain]           = pg[0];
            _CalWriteData[(int)fibremini_cal_index_t.iGain + 1]       = pg[1];
            _CalWriteData[(int)fibremini_cal_index_t.iGain + 2]       = pg[2];
            _CalWriteData[(int)fibremini_cal_index_t.iGain + 3]       = pg[3];
            _CalWriteData[(int)fibremini_cal_index_t.iOffset]         = po[0];
            _CalWriteData[(int)fibremini_cal_index_t.iOffset + 1]     = po[1];
            _CalWriteData[(int)fibremini_cal_index_t.iOffset + 2]     = po[2];
            _CalWriteData[(int)fibremini_cal_index_t.iOffset + 3]     = po[3];

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
         
            Write.data2                 = _CalWriteData;
            Write.index2                = (int)fibremini_cal_index_t.iGain;
            Write.address2              = (UInt16)fibremini_cal_address_t.aGain;
            Write.quantity2             = 4;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessCalWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes the output mode as a 32-bit field over two registers at address 160. The UInt16
        /// occupies the low two bytes with zeros above, which matches the ToUInt32 decode in
        /// ProcessCal.
        /// </summary>
        public void WriteMode(UInt16 NewMode)
        {
            byte[] pOutputMode              = BitConverter.GetBytes(NewMode);

            _CalWriteData[(int)fibremini_cal_index_t.iOutputMode]         = pOutputMode[0];
            _CalWriteData[(int)fibremini_cal_index_t.iOutputMode + 1]     = pOutputMode[1];
            _CalWriteData[(int)fibremini_cal_index_t.iOutputMode + 2]     = 0;
            _CalWriteData[(int)fibremini_cal_index_t.iOutputMode + 3]     = 0;
            
            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;

            Write.data2                 = _CalWriteData;
            Write.index2                = (int)fibremini_cal_index_t.iOutputMode;
            Write.address2              = (UInt16)fibremini_cal_address_t.aOutputMode;
            Write.quantity2             = 2;
            Write.repeat                = false;
            Write.attempt               = 0;

            // When bits 0x20 and 0x40 are both set, completion goes through ProcessModeWrite,
            // which also arms a pause of the request list. For example, 0x61 & 0x60 = 0x60 takes
            // that path, while 0x20 & 0x60 = 0x20 does not.
            if ((NewMode & 0x60) != 0x60)
                Write.onfinish          = new InterfaceRequestFunction(ProcessCalWrite);
            else
                Write.onfinish          = new InterfaceRequestFunction(ProcessModeWrite);

            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes hold mode, hold period and average period as three registers from address 18.
        /// Periods are unsigned tenths. A zero period is sent as raw 1 rather than 0, so it reads
        /// back as 0.1.
        /// </summary>
        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            // Peak maps to 2, Valley to 1, and HoldOff or any other value to 0.
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    _WriteData[(int)fibremini_index_t.iHoldMode]      = 2;
                    _WriteData[(int)fibremini_index_t.iHoldMode + 1]  = 0;
                    break;
                case ProcessingType.HoldValley:
                    _WriteData[(int)fibremini_index_t.iHoldMode]      = 1;
                    _WriteData[(int)fibremini_index_t.iHoldMode + 1]  = 0;
                    break;
                case ProcessingType.HoldOff:
                default:
                    _WriteData[(int)fibremini_index_t.iHoldMode]      = 0;
                    _WriteData[(int)fibremini_index_t.iHoldMode + 1]  = 0;
                    break;
            }

            // Example: AveragePeriod 2.5 → Math.Round(25.0) = 25 → bytes 19 00.
            if (AveragePeriod == 0.0f)
            {
                _WriteData[(int)fibremini_index_t.iAveragePeriod + 0]     = 1;
                _WriteData[(int)fibremini_index_t.iAveragePeriod + 1]     = 0;
            }
            else
            {
                _WriteData[(int)fibremini_index_t.iAveragePeriod + 0]     = (byte)((UInt16)Math.Round(AveragePeriod * 10.0f,0));
                _WriteData[(int)fibremini_index_t.iAveragePeriod + 1]     = (byte)((UInt16)Math.Round(AveragePeriod * 10.0f, 0) >> 8);
            }

            if (HoldPeriod == 0.0f)
            {
                _WriteData[(int)fibremini_index_t.iHoldPeriod]      = 1;
                _WriteData[(int)fibremini_index_t.iHoldPeriod + 1]  = 0;
            }
            else
            {
                _WriteData[(int)fibremini_index_t.iHoldPeriod]      = (byte)((UInt16)Math.Round(HoldPeriod * 10.0f, 0));
                _WriteData[(int)fibremini_index_t.iHoldPeriod + 1]  = (byte)((UInt16)Math.Round(HoldPeriod * 10.0f, 0) >> 8);
            }

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
           
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iHoldMode;
            Write.address2              = (UInt16)fibremini_address_t.aHoldMode;
            Write.quantity2             = 3;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Writes only the new address's byte into register 5, as a single-register write sent to
        /// the current slave address. This method does not change _SlaveAddress or the polling
        /// requests queued in the constructor.
        /// </summary>
        protected void WriteModbusAddress(byte ModbusAddress)
        {   
            _WriteData[(int)fibremini_index_t.iModbusAddress]      = (byte)(ModbusAddress);
            _WriteData[(int)fibremini_index_t.iModbusAddress + 1]  = 0;

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteSingleRegister;
            Write.data2                 = _WriteData;
            Write.index2                = (int)fibremini_index_t.iModbusAddress;
            Write.address2              = (UInt16)fibremini_address_t.aModbusAddress;
            Write.quantity2             = 1;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }
        
        /// <summary>
        /// Stores kO as a 4-byte float over two registers at calibration address 148. Completion
        /// goes through ProcessWrite, which arms the main post-write flag rather than the
        /// calibration one.
        /// </summary>
        protected void WritekOkA(float kO, float kA)
        {
            byte[] pkO                                     = BitConverter.GetBytes(kO);

            _CalWriteData[(int)fibremini_cal_index_t.ikO]          = pkO[0];
            _CalWriteData[(int)fibremini_cal_index_t.ikO + 1]      = pkO[1];
            _CalWriteData[(int)fibremini_cal_index_t.ikO + 2]      = pkO[2];
            _CalWriteData[(int)fibremini_cal_index_t.ikO + 3]      = pkO[3];

            InterfaceRequest Write      = new InterfaceRequest();
            Write.slave                 = _SlaveAddress;
            Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
           
            Write.data2                 = _CalWriteData;
            Write.index2                = (int)fibremini_cal_index_t.ikO;
            Write.address2              = (UInt16)fibremini_cal_address_t.akO;
            Write.quantity2             = 2;
            Write.repeat                = false;
            Write.attempt               = 0;

            Write.onfinish              = new InterfaceRequestFunction(ProcessWrite);
            _WritePending++;

            _RequestList.InsertNext(Write);
        }

        /// <summary>
        /// Derives Gain and Offset from an ambient temperature Ta and two reference points, each
        /// given as temperature, emissivity and measured value, and writes them if they fall within
        /// limits. Every temperature is first passed through the table's Crunch. A NaN result is
        /// reported as the matching out-of-range status before any arithmetic runs.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            PelbeDex.LookupTables.LookUp             DataTable;

            // FibreLength code 1 selects Table5M and 2 selects Table10M; 0 or any other code
            // selects Table3M. These match the codes GetFibreLengths lists for 5, 10 and 3 metres.
            if (data.FibreLength == 1)
                DataTable = Table5M;
            else if (data.FibreLength == 2)
                DataTable = Table10M;
            else
                DataTable = Table3M;

            float                       La, Llow, Lhigh;
            La                          = DataTable.Crunch(Ta, false);
            Llow                        = DataTable.Crunch(Tlow,  false);
            Lhigh                       = DataTable.Crunch(Thigh, false);

            // The checks run in the order La, Llow, Lhigh, so only the first failing input is
            // reported.
            if (float.IsNaN(La) == true)
                return(CalibrationStatus.CalibrationLaOutOfRange);

            if (float.IsNaN(Llow) == true)
                return(CalibrationStatus.CalibrationLlowOutOfRange);

            if (float.IsNaN(Lhigh) == true)
                return (CalibrationStatus.CalibrationLhighOutOfRange);

            float                       Gain;
            // caldata.kO must hold a value: ProcessCal nulls it after ten failed calibration
            // reads, and .Value on a null nullable throws InvalidOperationException. Example: kO
            // 1, Ehigh 1, Lhigh 3, Elow 1, Llow 1, Vhigh 3, Vlow 1 gives Gain = 1 × (3 − 1) / (3 −
            // 1) = 1. If Vhigh equals Vlow, a zero numerator gives NaN, a positive one +Infinity
            // (GainHigh) and a negative one −Infinity (GainLow).
            Gain = (caldata.kO.Value) * (Ehigh * Lhigh - Elow * Llow) / (Vhigh - Vlow);
            if (float.IsNaN(Gain))
                return (CalibrationStatus.CalibrationOutOfRange);

            // The accepted gain lies between 0.5 and 2.0 inclusive.
            if (Gain > 2.0)
                return(CalibrationStatus.CalibrationGainHigh);

            if (Gain < 0.5)
                return(CalibrationStatus.CalibrationGainLow);

            float                       Offset;
            // Continuing the example with La 0.5: (1 × 1 × (1 − 0.5) / 1 − 1) / 10000 = −0.00005,
            // which passes the ±1.0 checks below.
            Offset = ((caldata.kO.Value) * Elow * (Llow - La) / Gain - Vlow) / 10000.0f;

            if (Offset > 1.0)
                return (CalibrationStatus.CalibrationOffsetHigh);

            if (Offset < -1.0)
                return(CalibrationStatus.CalibrationOffsetLow);
            
            // The status returned reflects only the checks above. Whether the queued write itself
            // succeeds shows up later through WritePending and WriteError.
            WriteCalibration(Gain, Offset);

            return(CalibrationStatus.CalibrationOK);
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
            return(false);
        }

        protected bool RelayAlarm(Alarm.AlNum Number)
        {
            return(false);
        }

        protected bool CheckAlarms()
        {
            return(false);
        }

        /// <summary>
        /// True while any write is queued or any post-write read-back is still awaited. Process
        /// holds back a requested pause until this returns false.
        /// </summary>
        protected bool WritePending()
        {
            return(_WritePending > 0 || _PostWritePending == true || _CalPostWritePending == true);
        }

        /// <summary>
        /// Read-and-clear: a write that gave up after five failures is reported once, and later
        /// calls return false until another write fails.
        /// </summary>
        protected bool WriteError()
        {
            if (_WriteError == true)
            {
                _WriteError = false;
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Sixteen column names, one for each value GetCalRecord emits, in the same order. The FOV
        /// column receives the SensorRange text.
        /// </summary>
        protected string GetCalHeader()
        {
            return("Sensor Type,Serial no.,FOV,Modbus Addr.,T Low,T High,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi");
        }

        /// <summary>
        /// Builds one comma-separated row by concatenation, with a comma after every value
        /// including the last. string.Format uses the current culture for numbers and formats a
        /// null field as an empty string.
        /// </summary>
        protected string GetCalRecord()
        {
            // We are writing the EXCEL file Calibration in the language of the UK, USA, and others - comma delimits columns
            string CalRecord            = "";

            CalRecord                   = CalRecord + "FibreMini,";

            // D6 pads the number to six digits, so 1234 becomes ="001234".
            CalRecord                   = CalRecord + string.Format("=\"{0:D6}\",", data.SerialNo);       // Need to force interpretation as text

            // Only SensorRange codes 0, 1, 2 and 4 have names; any other code is written as Error.
            if (data.SensorRange == 0x00)
                CalRecord               = CalRecord + "2:1,";
            else if (data.SensorRange == 0x01)
                CalRecord               = CalRecord + "15:1,";
            else if (data.SensorRange == 0x02)
                CalRecord               = CalRecord + "30:1,";
            else if (data.SensorRange == 0x04)
                CalRecord               = CalRecord + "CF,";
            else
                CalRecord               = CalRecord + "Error,";

            // D3 pads the address to three digits, for example 7 → 007.
            CalRecord                   = CalRecord + string.Format("{0:D3},", data.ModbusAddr);
            CalRecord                   = CalRecord + string.Format("{0:F1},", data.T_Low);
            CalRecord                   = CalRecord + string.Format("{0:F1},", data.T_High);
            CalRecord                   = CalRecord + string.Format("{0:F4},", data.Emissivity);

            if (data.ReflectedOnOff == 0x00)
                CalRecord               = CalRecord + "Off,";
            else
                CalRecord               = CalRecord + "On,";

            CalRecord                   = CalRecord + string.Format("{0:F1},", data.ReflectedTemp);

            // HoldMode is the raw register value cast to ProcessingType, so a value that matches
            // none of the three members is written as Error.
            if (data.HoldMode == ProcessingType.HoldOff)
                CalRecord               = CalRecord + "Off,";
            else if (data.HoldMode == ProcessingType.HoldPeak)
                CalRecord               = CalRecord + "Peak,";
            else if (data.HoldMode == ProcessingType.HoldValley)
                CalRecord               = CalRecord + "Valley,";
            else
                CalRecord               = CalRecord + "Error,";

            CalRecord                   = CalRecord + string.Format("{0:F1},", data.HoldPeriod);
            CalRecord                   = CalRecord + string.Format("{0:F1},", data.AveragePeriod);

            // The calibration columns use four decimals and come from the last successful
            // calibration read.
            CalRecord                   = CalRecord + string.Format("{0:F4},", caldata.Gain);
            CalRecord                   = CalRecord + string.Format("{0:F4},", caldata.Offset);
            CalRecord                   = CalRecord + string.Format("{0:F4},", caldata.DACA_Lo);
            CalRecord                   = CalRecord + string.Format("{0:F4},", caldata.DACA_Hi);

            return(CalRecord);
        }

        /// <summary>
        /// Looks up the name with case-sensitive Equals tests, one after another, so a null Name
        /// throws NullReferenceException at the first test. Values are boxed, which means nullable
        /// fields that Process has cleared come back as null. RelayStatus and SenFOV always return
        /// 0, and OutALo/OutAHi return the fixed 4 and 20 with units mA. An unknown name throws
        /// ArgumentException naming the Name parameter.
        /// </summary>
        public override object Get(string Name)
        {
            if (Name.Equals("ModbusAddr"))
                return (object)data.ModbusAddr;
            else if (Name.Equals("RelayStatus"))
                return (object)0;
            else if (Name.Equals("SenType"))
                return (object)data.SenType;
            else if (Name.Equals("SenFOV"))
                return (object)0;
            else if (Name.Equals("SensorRange"))
                return (object)data.SensorRange;
            else if (Name.Equals("SerialNo"))
                return (object)data.SerialNo;
            else if (Name.Equals("FibreLength"))
                return (object)data.FibreLength;
            else if (Name.Equals("Temperature"))
                return (object)data.Temperature;
            else if (Name.Equals("SensorTemp"))
                return (object)data.SensorTemp;
            else if (Name.Equals("MaxTemp"))
                return (object)data.MaxTemp;
            else if (Name.Equals("MinTemp"))
                return (object)data.MinTemp;
            else if (Name.Equals("AverageTemp"))
                return (object)data.AverageTemp;
            else if (Name.Equals("FilteredTemp"))
                return (object)data.FilteredTemp;
            else if (Name.Equals("ReflectedTemp"))
                return (object)data.ReflectedTemp;
            else if (Name.Equals("AveragePeriod"))
                return (object)data.AveragePeriod;
            else if (Name.Equals("HoldPeriod"))
                return (object)data.HoldPeriod;
            else if (Name.Equals("Emissivity"))
                return (object)data.Emissivity;
            else if (Name.Equals("AL1SP"))
                return(object)data.AL1SP;
            else if (Name.Equals("AL1HYS"))
                return(object)data.AL1HYS;
            else if (Name.Equals("AL2SP"))
                return (object)data.AL2SP;
            else if (Name.Equals("AL2HYS"))
                return (object)data.AL2HYS;
            else if (Name.Equals("AL1STA0"))
                return (object)data.AL1STA0;
            else if (Name.Equals("AL2STA0"))
                return (object)data.AL2STA0;
            else if (Name.Equals("LaserOnOff"))
                return (object)data.LaserOnOff;
            else if (Name.Equals("DACA_Lo"))
                return(object)caldata.DACA_Lo;
            else if (Name.Equals("DACA_Hi"))
                return(object)caldata.DACA_Hi;
            else if (Name.Equals("Gain"))
                return(object)caldata.Gain;
            else if (Name.Equals("Offset"))
                return (object)caldata.Offset;
            else if (Name.Equals("kO"))
                return (object)caldata.kO;
            else if (Name.Equals("V_OTS"))
                return (object)caldata.V_OTS;
            else if (Name.Equals("V_ATS"))
                return (object)caldata.V_ATS;
            else if (Name.Equals("OutputMode"))
                return (object)caldata.OutputMode;
            else if (Name.Equals("RangeMin"))
                return (float)RangeMin;
            else if (Name.Equals("RangeMax"))
                return (float)RangeMax;
            else if (Name.Equals("EmissivityMin"))
                return(float)EmissivityMin;
            else if (Name.Equals("EmissivityMax"))
                return(float)EmissivityMax;
            else if (Name.Equals("ReflectedOnOff"))
                return (object)data.ReflectedOnOff;
            else if (Name.Equals("HoldMode"))
                return (object)data.HoldMode;
            else if (Name.Equals("OutALo"))
                return (float)(4.0f);
            else if (Name.Equals("OutAHi"))
                return (float)(20.0f);
            else if (Name.Equals("OutAUnits"))
                return "mA";
            else
                throw new System.ArgumentException("Parameter does not exist", "Name");
        }

        /// <summary>
        /// Dispatches on the exact command string and unboxes each argument by position. Unboxing
        /// needs the exact boxed type, so passing an int where UInt16 or byte is expected throws
        /// InvalidCastException, and too few arguments throws IndexOutOfRangeException. Write
        /// commands return null, queries return their result, and an unknown command throws
        /// ArgumentException.
        /// </summary>
        public override Object Command(string command, params Object[] args)
        {
            if (string.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }
            else if (string.Equals(command, "WriteLaserOnOff"))
            {
                WriteLaserOnOff((UInt16)args[0]);
                return null;
            }
            else if (string.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (UInt32)args[2]);
                return null;
            }
            else if (string.Equals(command, "WriteFibreLength"))
            {
                WriteFibreLength((UInt16)args[0]);
                return null;
            }
            else if (string.Equals(command, "WriteFixedRange"))
            {
                WriteFixedRange((UInt16)args[0]);
                return null;
            }
            else if (string.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0],(float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0],(float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WritekOkA"))
            {
                WritekOkA((float)args[0],(float)args[1]);
                return null;
            }
            else if (string.Equals(command, "WriteMode"))
            {
                WriteMode((UInt16)args[0]);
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
                WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1],(Alarm.AlResetType)args[2], (AlTemperature)args[3], (float)args[4], (float)args[5]);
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
            {
                return GetCalHeader();
            }
            else if (string.Equals(command, "GetCalRecord"))
            {
                return GetCalRecord();
            }
            else if (string.Equals(command, "Calibrate"))
            {
                return Calibrate((float)args[0],(float)args[1],(float)args[2],(float)args[3],(float)args[4],(float)args[5],(float)args[6]);
            }
            else if (string.Equals(command, "Refresh"))
            {
                Refresh();
                return null;
            }
            else if (string.Equals(command, "GetSensorTypes"))
            {
                // SenType 0x13 offers only FibreMini-B and 0x12 only FibreMini-C; any other value,
                // including the 0 left after failed reads, offers both.
                if (data.SenType == 0x13)
                    return(new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("FibreMini-B", 0x13) });
                else if (data.SenType == 0x12)
                    return(new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("FibreMini-C", 0x12) });
                else
                    return(new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("FibreMini-B", 0x13), new PelbemexSensorTypeName("FibreMini-C", 0x12) });
            }
            else if (string.Equals(command, "GetFOVs"))
            {
                // A single fixed FOV entry with code 0, whatever the device state.
                return(new PelbemexFieldOfView[] { new PelbemexFieldOfView("301/751", 0) });
            }
            else if (string.Equals(command, "GetTemperatureRanges"))
            {
                // Only SensorRange 0 and 1 are recognised here; any other code throws
                // ArgumentException.
                if (data.SensorRange == 0x00)
                    return(new PelbemexTemperatureRange[] { new PelbemexTemperatureRange("MT",  250.0f,  1000.0f) });
                else if (data.SensorRange == 0x01)
                    return(new PelbemexTemperatureRange[] { new PelbemexTemperatureRange("HT",  450.0f,  2000.0f) });
                else
                    throw new System.ArgumentException("Invalid command", command);
            }
            else if (string.Equals(command, "GetFixedTemperatureRanges"))
            {
                // Codes 0x00 and 0x01 are the values WriteFixedRange stores in the SensorRange
                // register, with the same limits Process assigns to RangeMin and RangeMax.
                return (new PelbemexFixedTemperatureRange[] {  new PelbemexFixedTemperatureRange("MT", 0x00,  250.0f, 1000.0f, 100.0f, null), 
                                                            new PelbemexFixedTemperatureRange("HT", 0x01,  450.0f, 2000.0f,  10.0f, null) });
            }
            else if (string.Equals(command, "GetFibreLengths"))
            {
                // Codes 0x00–0x02 are the FibreLength values that WriteFibreLength stores and that
                // Calibrate uses to pick Table3M, Table5M or Table10M.
                return(new PelbemexFibreLength[] { new PelbemexFibreLength("3 metre", 0x00, 1.0f), new PelbemexFibreLength("5 metre", 0x01, 1.4f), new PelbemexFibreLength("10 metre", 0x02, 1.0f) });
            }
            else
            {
                throw new System.ArgumentException("Invalid command", command);
            }
        }

        /// <summary>
        /// Completion handler for main-block writes. FailCount 0 means success. Five or more
        /// failures means giving up, with _WriteError set and 1 returned. For one to four failures
        /// nothing changes and 0 is returned, so _WritePending stays raised. Both the success and
        /// give-up paths arm _PostWritePending, so WritePending holds until the next successful
        /// poll.
        /// </summary>
        protected UInt32 ProcessWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending       = true;
                return (0); // Request completed
            }
            else if (_RequestList.FailCount() >= 5)
            {
                // Five failures is the give-up threshold for writes, lower than the ten that blank
                // the polled data.
                _WriteError             = true;
                _WritePending--;
                _PostWritePending       = true;
                return (1); // Request completed
            }
            
            return (0);
        }

        /// <summary>
        /// Follows ProcessWrite's outcome rules, but success also arms _PauseRequestPending and
        /// both post-write flags, so Process pauses the list only after every pending write and
        /// both read-backs have finished. On giving up, it arms only the calibration flag and
        /// requests no pause.
        /// </summary>
        protected UInt32 ProcessModeWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                // The pause waits in _PauseRequestPending until Process finds nothing outstanding.
                _PauseRequestPending    = true;
                _CalPostWritePending    = true;
                _PostWritePending       = true;
                return (0); // Request completed
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError             = true;
                _WritePending--;
                _CalPostWritePending    = true;
                return (1); // Request completed
            }

            return (0);
        }

        /// <summary>
        /// Completion handler for calibration-block writes. Success, or giving up after five
        /// failures, lowers _WritePending and arms _CalPostWritePending, which ProcessCal clears on
        /// its next successful read.
        /// </summary>
        protected UInt32 ProcessCalWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _CalPostWritePending    = true;
                return (0); // Request completed
            }
            else if (_RequestList.FailCount() >= 5)
            {
                _WriteError             = true;
                _WritePending--;
                _CalPostWritePending    = true;
                return (1); // Request completed
            }
            
            return (0);
        }

        /// <summary>
        /// Completion handler for the main poll and for the constructor's unlock write. On success
        /// it decodes every register from _ReadData into data, updates the reported range, clears
        /// the main post-write flag and marks the data valid. From ten failures on it blanks data
        /// and marks it invalid. With one to nine failures the previous values stay in place.
        /// </summary>
        protected override UInt32 Process(UInt32 arg)
        {
            /* Check for successful operation */
            if (_RequestList.FailCount() == 0)
            {
                // These single-byte fields take only the low byte of their register.
                data.ModbusAddr         = _ReadData[(int)fibremini_index_t.iModbusAddress];
                data.SenType            = _ReadData[(int)fibremini_index_t.iSenType];
                // The serial number is assembled low word first and low byte first, so bytes 40 E2
                // 01 00 give 0x0001E240 = 123456.
                data.SerialNo           = ((UInt32)_ReadData[(int)fibremini_index_t.iSerialNo+3] << 24) + ((UInt32)_ReadData[(int)fibremini_index_t.iSerialNo+2] << 16) + ((UInt32)_ReadData[(int)fibremini_index_t.iSerialNo+1] << 8) + _ReadData[(int)fibremini_index_t.iSerialNo];
                data.SensorRange        = _ReadData[(int)fibremini_index_t.iSensorRange];
                
                // Any non-zero code selects the higher range.
                if (data.SensorRange == 0)
                {
                    RangeMin            = 250.0f;
                    RangeMax            = 1000.0f;
                }
                else
                {
                    RangeMin            = 450.0f;
                    RangeMax            = 2000.0f;
                }

                // Temperatures are signed tenths: the two bytes form a 16-bit value, which the
                // Int16 cast makes signed before dividing by 10. For example, bytes C4 09 → 2500 →
                // 250.0 and bytes F6 FF → −10 → −1.0. data.Temperature takes the unfiltered
                // reading.
                data.Temperature        = (float)(Int16)((_ReadData[(int)fibremini_index_t.iUnfilteredTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iUnfilteredTemp]) / 10.0f;
                data.SensorTemp         = (float)(Int16)((_ReadData[(int)fibremini_index_t.iSensorTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iSensorTemp]) / 10.0f;
                data.MaxTemp            = (float)(Int16)((_ReadData[(int)fibremini_index_t.iMaxTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iMaxTemp]) / 10.0f;
                data.MinTemp            = (float)(Int16)((_ReadData[(int)fibremini_index_t.iMinTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iMinTemp]) / 10.0f;
                data.AverageTemp        = (float)(Int16)((_ReadData[(int)fibremini_index_t.iAverageTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iAverageTemp]) / 10.0f;
                data.FilteredTemp       = (float)(Int16)((_ReadData[(int)fibremini_index_t.iFilteredTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iFilteredTemp]) / 10.0f;
                data.ReflectedTemp      = (float)(Int16)((_ReadData[(int)fibremini_index_t.iReflectedTemp + 1] << 8) + _ReadData[(int)fibremini_index_t.iReflectedTemp]) / 10.0f;
                data.T_Low              = (float)(Int16)((_ReadData[(int)fibremini_index_t.iT_Low + 1] << 8) + _ReadData[(int)fibremini_index_t.iT_Low]) / 10.0f;
                data.T_High             = (float)(Int16)((_ReadData[(int)fibremini_index_t.iT_High + 1] << 8) + _ReadData[(int)fibremini_index_t.iT_High]) / 10.0f;
                data.AL1SP              = (float)(Int16)((_ReadData[(int)fibremini_index_t.iAL1SP + 1] << 8) + _ReadData[(int)fibremini_index_t.iAL1SP]) / 10.0f;
                data.AL1HYS             = (float)(Int16)((_ReadData[(int)fibremini_index_t.iAL1HYS + 1] << 8) + _ReadData[(int)fibremini_index_t.iAL1HYS]) / 10.0f;
                data.AL2SP              = (float)(Int16)((_ReadData[(int)fibremini_index_t.iAL2SP + 1] << 8) + _ReadData[(int)fibremini_index_t.iAL2SP]) / 10.0f;
                data.AL2HYS             = (float)(Int16)((_ReadData[(int)fibremini_index_t.iAL2HYS + 1] << 8) + _ReadData[(int)fibremini_index_t.iAL2HYS]) / 10.0f;
                // Periods are unsigned counts of tenths, so a raw 25 is read back as 2.5.
                data.AveragePeriod      = (UInt16)(((UInt16)_ReadData[(int)fibremini_index_t.iAveragePeriod + 1] << 8) + _ReadData[(int)fibremini_index_t.iAveragePeriod]) / 10.0f;
                data.HoldPeriod         = (UInt16)(((UInt16)_ReadData[(int)fibremini_index_t.iHoldPeriod + 1] << 8) + _ReadData[(int)fibremini_index_t.iHoldPeriod]) / 10.0f;
                // Emissivity is decoded in ten-thousandths, for example raw 9500 → 0.95.
                data.Emissivity         = (float)(Int16)((_ReadData[(int)fibremini_index_t.iEmissivity+1] << 8) + _ReadData[(int)fibremini_index_t.iEmissivity]) / 10000.0f;
                data.AL1STA0            = (UInt16)((_ReadData[(int)fibremini_index_t.iAL1STA0+1] << 8) + _ReadData[(int)fibremini_index_t.iAL1STA0]);
                data.AL2STA0            = (UInt16)((_ReadData[(int)fibremini_index_t.iAL2STA0+1] << 8) + _ReadData[(int)fibremini_index_t.iAL2STA0]);
                data.FibreLength        = (UInt16)((_ReadData[(int)fibremini_index_t.iFibreLength+1] << 8) + _ReadData[(int)fibremini_index_t.iFibreLength]);
                data.LaserOnOff         = (UInt16)((_ReadData[(int)fibremini_index_t.iLaserOnOff+1] << 8) + _ReadData[(int)fibremini_index_t.iLaserOnOff]);
                // V_OTS is refreshed here as well, from whatever the calibration poll last left in
                // _CalReadData.
                caldata.V_OTS           = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iV_OTS);
                // The raw hold-mode word is cast straight to ProcessingType with no range check.
                data.HoldMode           = (ProcessingType)((UInt16)(_ReadData[(int)fibremini_index_t.iHoldMode + 1] << 8) + _ReadData[(int)fibremini_index_t.iHoldMode]);
                data.ReflectedOnOff     = (UInt16)((_ReadData[(int)fibremini_index_t.iReflectedOnOff + 1] << 8) + _ReadData[(int)fibremini_index_t.iReflectedOnOff]);

                // Clearing this flag lets WritePending fall to false after a main-block write,
                // because this read now reflects the write.
                _PostWritePending       = false;
                
                data_valid              = true;

                // A pause requested by a mode write takes effect only on a successful poll with no
                // writes or read-backs outstanding. The request is then cleared, so it fires once.
                if (WritePending() == false && _PauseRequestPending == true)
                {
                    _RequestList.IsPaused       = true;
                    _PauseRequestPending        = false;
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Identifiers drop to zero and readings to null, while AveragePeriod, HoldPeriod
                // and Emissivity become 0.0. FibreLength, LaserOnOff, HoldMode and ReflectedOnOff
                // keep their last values.
                data.ModbusAddr         = 0;
                data.SenType            = 0;
                data.SerialNo           = 0;
                data.SensorRange        = 0;
                data.Temperature        = null;
                data.SensorTemp         = null;
                data.MaxTemp            = null;
                data.MinTemp            = null;
                data.AverageTemp        = null;
                data.FilteredTemp       = null;
                data.ReflectedTemp      = null;
                data.T_Low              = null;
                data.T_High             = null;
                data.AL1SP              = null;
                data.AL1HYS             = null;
                data.AL2SP              = null;
                data.AL2HYS             = null;
                data.AveragePeriod      = 0.0f;
                data.HoldPeriod         = 0.0f;
                data.Emissivity         = 0.0f;
                data.AL1STA0            = 0;
                data.AL2STA0            = 0;

                caldata.V_OTS           = null;

                // data_valid stays false until a later poll succeeds.
                data_valid              = false;             
            }

            return (0);
        }

        /// <summary>
        /// Completion handler for the calibration poll. Success decodes seven fields with
        /// BitConverter and clears the calibration post-write flag. An exception status from the
        /// interface queues another unlock write. Otherwise, ten or more failures null the
        /// calibration values.
        /// </summary>
        protected UInt32 ProcessCal(UInt32 arg)
        {
            /* Check for succcessful operation */
            if (_RequestList.FailCount() == 0)
            {
                // Each field is read at its fibremini_cal_index_t offset, using the machine byte
                // order that WriteDCC and WriteCalibration also use.
                caldata.V_OTS           = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iV_OTS);
                caldata.kO              = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.ikO);
                caldata.Gain            = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iGain);
                caldata.Offset          = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iOffset);
                caldata.DACA_Lo         = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iDACA_Lo);
                caldata.DACA_Hi         = BitConverter.ToSingle(_CalReadData, (int)fibremini_cal_index_t.iDACA_Hi);
                // OutputMode is read as 32 bits, which matches the two zero upper bytes WriteMode
                // sends.
                caldata.OutputMode      = BitConverter.ToUInt32(_CalReadData, (int)fibremini_cal_index_t.iOutputMode);

                // Clearing this flag lets WritePending fall to false after a calibration write,
                // because this read now reflects it.
                _CalPostWritePending    = false;
            }
            else if (_RequestList.Status() == Interface_Status.StatusException)
            {
                // This branch is tested before the failure count, so an exception status always
                // queues a new unlock write, however many failures have accumulated. The write has
                // no onfinish handler, so nothing is recorded when it completes.
                InterfaceRequest Write = new InterfaceRequest();
                Write.command               = (byte)Interface_Commands.WriteMultipleRegisters;
                Write.slave                 = _SlaveAddress;
                Write.address2              = (UInt16)fibremini_unlock_address_t.aMode;
                Write.data2                 = _UnlockWriteData;
                Write.index2                = 0;
                Write.quantity2             = 1;
                Write.onfinish              = null;
                Write.repeat                = false;
                Write.attempt               = 0;

                _RequestList.InsertNext(Write);
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // kO becomes null here, which is the state Calibrate cannot use. V_ATS and
                // OutputMode keep their last values.
                caldata.V_OTS           = null;
                caldata.kO              = null;
                caldata.Gain            = null;
                caldata.Offset          = null;
                caldata.DACA_Lo         = null;
                caldata.DACA_Hi         = null;
            }

            return (0);
        }
    }
}
