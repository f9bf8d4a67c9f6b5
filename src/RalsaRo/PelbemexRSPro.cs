/*
 * Drives one thermometer on a Modbus link through a shared request queue. It keeps byte buffers
 * that mirror the device's main register block, from register 0, and its 32-bit calibration block,
 * from 0x0090. Two repeating reads refill these buffers, and the Process and ProcessCal callbacks
 * decode them into data and caldata. The write methods encode scaled integers or floats into a
 * write buffer and queue a one-off write; its callback updates a pending-write counter and flags,
 * and those flags stay raised until the matching read succeeds again. Mode and output writes also
 * arm a follow-up hybrid-mode write, which the read callbacks issue once nothing else is pending.
 * Callers reach all of this through the string-keyed Get and Command methods.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace RalsaRo
{
    /// <summary>
    /// Buffers are laid out so that register n of a block sits at byte offsets 2n and 2n+1 from the
    /// block start, low byte first. The write methods fill them that way and Process decodes them
    /// that way, and the enums below encode exactly that mapping.
    /// </summary>
    class PelbemexRSPro : PelbemexModbusDevice
    {
        /// <summary>
        /// Address of each item in the read memory.
        /// </summary>
        public enum rspro_address_t : int
        {
            /// <summary>
            /// Register numbers within the block read from register 0. aSerialNo spans two
            /// registers (0x0002 and 0x0003) for a 32-bit value, which is why no member uses
            /// 0x0003. aError at 0x0021 is the last register, so the block is 34 registers long.
            /// </summary>
            aSenType = 0x0000,
            aSenFOV = 0x0001,
            aSerialNo = 0x0002,
            aModbusAddr = 0x0004,
            aOutputSelect = 0x0005,
            aReflectedOnOff = 0x0006,
            aReflectedTemp = 0x0007,
            aEmissivity = 0x0008,
            aTransmissivity = 0x0009,
            aT_Low = 0x000a,
            T_High = 0x000b,
            aAlarm = 0x000c,
            aAlarmSetPoint = 0x000d,
            aHysteresis = 0x000e,
            aAlarmManualAck = 0x000f,
            aAlarmManualReset = 0x0010,
            aCFDegree = 0x0011,
            aSelectedDisplayTemp = 0x0012,
            aDisplaySettings = 0x0013,
            aAltOutputMode = 0x0014,
            aVoltageRange = 0x0015,
            aOffDelay = 0x0016,
            aSpare1 = 0x0017,
            aHoldMode = 0x0018,
            aHoldPeriod = 0x0019,
            aAveragePeriod = 0x001A,
            aAverageTemp = 0x001B,
            aMinTemp = 0x001C,
            aMaxTemp = 0x001D,
            aFilteredTemp = 0x001E,
            aUnfilteredTemp = 0x001F,
            aSensorTemp = 0x0020,
            aError = 0x0021,
        };

        /// <summary>
        /// Index of each item in the read memory.
        /// </summary>
        public enum rspro_index_t
        {
            /// <summary>
            /// Byte offsets into _ReadData and _WriteData, two bytes per register: iEmissivity =
            /// 0x0008 * 2 = 16 and iError = 0x0021 * 2 = 66.
            /// </summary>
            iSenType = (int)rspro_address_t.aSenType * 2,
            iSenFOV = (int)rspro_address_t.aSenFOV * 2,
            iSerialNo = (int)rspro_address_t.aSerialNo * 2,
            iModbusAddr = (int)rspro_address_t.aModbusAddr * 2,
            iOutputSelect = (int)rspro_address_t.aOutputSelect * 2,
            iReflectedOnOff = (int)rspro_address_t.aReflectedOnOff * 2,
            iReflectedTemp = (int)rspro_address_t.aReflectedTemp * 2,
            iEmissivity = (int)rspro_address_t.aEmissivity * 2,
            iTransmissivity = (int)rspro_address_t.aTransmissivity * 2,
            iT_Low = (int)rspro_address_t.aT_Low * 2,
            iT_High = (int)rspro_address_t.T_High * 2,
            iAlarm = (int)rspro_address_t.aAlarm * 2,
            iAlarmSetPoint = (int)rspro_address_t.aAlarmSetPoint * 2,
            iHysteresis = (int)rspro_address_t.aHysteresis * 2,
            iAlarmManualAck = (int)rspro_address_t.aAlarmManualAck * 2,
            iAlarmManualReset = (int)rspro_address_t.aAlarmManualReset * 2,
            iCFDegree = (int)rspro_address_t.aCFDegree * 2,
            iSelectedDisplayTemp = (int)rspro_address_t.aSelectedDisplayTemp * 2,
            iDisplaySettings = (int)rspro_address_t.aDisplaySettings * 2,
            iAltOutputMode = (int)rspro_address_t.aAltOutputMode * 2,
            iVoltageRange = (int)rspro_address_t.aVoltageRange * 2,
            iOffDelay = (int)rspro_address_t.aOffDelay * 2,
            iSpare1 = (int)rspro_address_t.aSpare1 * 2,
            iHoldMode = (int)rspro_address_t.aHoldMode * 2,
            iHoldPeriod = (int)rspro_address_t.aHoldPeriod * 2,
            iAveragePeriod = (int)rspro_address_t.aAveragePeriod * 2,
            iAverageTemp = (int)rspro_address_t.aAverageTemp * 2,
            iMinTemp = (int)rspro_address_t.aMinTemp * 2,
            iMaxTemp = (int)rspro_address_t.aMaxTemp * 2,
            iFilteredTemp = (int)rspro_address_t.aFilteredTemp * 2,
            iUnfilteredTemp = (int)rspro_address_t.aUnfilteredTemp * 2,
            iSensorTemp = (int)rspro_address_t.aSensorTemp * 2,
            iError = (int)rspro_address_t.aError * 2,
        };

        /// <summary>
        /// 68 bytes: offset 66 for the last register plus its two bytes. The constructor's
        /// 34-register read fills exactly this buffer, so adding a register after aError means
        /// changing both.
        /// </summary>
        private const int rspro_memory_size = (int)rspro_index_t.iError + 2; // Size required for reading memory of rspro

        /// <summary>
        /// Address of each item in the calibration memory.
        /// </summary>
        public enum rspro_cal_address_t : int
        {
            /// <summary>
            /// Each calibration item takes two registers, hence the step of 2 from 0x0090 to
            /// 0x00AA. ProcessCal decodes aV_OTS1 through aDACB_Hi as floats and aOutputMode
            /// through aSuccessCount as 32-bit unsigned integers; aThreshold is read into the
            /// buffer but not decoded.
            /// </summary>
            aV_OTS1 = 0x0090,
            aV_OTS2 = 0x0092,
            akO = 0x0094,
            aGain = 0x0096,
            aOffset = 0x0098,
            aRevision = 0x009A,
            aDACA_Lo = 0x009C,
            aDACA_Hi = 0x009E,
            aDACB_Lo = 0x00A0,
            aDACB_Hi = 0x00A2,
            aOutputMode = 0x00A4,
            aFailCount = 0x00A6,
            aSuccessCount = 0x00A8,
            aThreshold = 0x00AA,
        };

        /// <summary>
        /// Index of each item in the calibration memory.
        /// </summary>
        public enum rspro_cal_index_t
        {
            /// <summary>
            /// Offsets into _CalReadData and _CalWriteData are relative to register 0x0090, because
            /// the calibration read starts there. For aGain, (0x96 - 0x90) * 2 = 12, so the gain
            /// float occupies bytes 12 to 15.
            /// </summary>
            iV_OTS1 = (int)rspro_cal_address_t.aV_OTS1 * 2 - 0x0090 * 2,
            iV_OTS2 = (int)rspro_cal_address_t.aV_OTS2 * 2 - 0x0090 * 2,
            ikO = (int)rspro_cal_address_t.akO * 2 - 0x0090 * 2,
            iGain = (int)rspro_cal_address_t.aGain * 2 - 0x0090 * 2,
            iOffset = (int)rspro_cal_address_t.aOffset * 2 - 0x0090 * 2,
            iRevision = (int)rspro_cal_address_t.aRevision * 2 - 0x0090 * 2,
            iDACA_Lo = (int)rspro_cal_address_t.aDACA_Lo * 2 - 0x0090 * 2,
            iDACA_Hi = (int)rspro_cal_address_t.aDACA_Hi * 2 - 0x0090 * 2,
            iDACB_Lo = (int)rspro_cal_address_t.aDACB_Lo * 2 - 0x0090 * 2,
            iDACB_Hi = (int)rspro_cal_address_t.aDACB_Hi * 2 - 0x0090 * 2,
            iOutputMode = (int)rspro_cal_address_t.aOutputMode * 2 - 0x0090 * 2,
            iFailCount = (int)rspro_cal_address_t.aFailCount * 2 - 0x0090 * 2,
            iSuccessCount = (int)rspro_cal_address_t.aSuccessCount * 2 - 0x0090 * 2,
            iThreshold = (int)rspro_cal_address_t.aThreshold * 2 - 0x0090 * 2,
        };

        /// <summary>
        /// 56 bytes: aThreshold starts at offset 52 and its 32-bit value takes 4 more, which gives
        /// the 28 registers the calibration read requests.
        /// </summary>
        private const int rspro_cal_memory_size = (int)rspro_cal_index_t.iThreshold + 4; // Size required for reading memory of rspro"calset"

        /// <summary>
        /// Address of each item in the unlock memory.
        /// </summary>
        public enum rspro_unlock_address_t : int
        {
            /// <summary>
            /// A single register, written by the constructor's first request and again by
            /// ProcessCal whenever the request list reports an exception.
            /// </summary>
            aMode = 0x0080,
        };

        /// <summary>
        /// Index of each item in the unlock memory.
        /// </summary>
        public enum rspro_unlock_index_t
        {
            /// <summary>
            /// Offsets here are relative to 0x0080, so iMode is 0.
            /// </summary>
            iMode = (int)rspro_unlock_address_t.aMode * 2 - 0x0080 * 2,
        };

        /// <summary>
        /// Two bytes, so both unlock requests send quantity2 = 1 register.
        /// </summary>
        private const int rspro_unlock_memory_size = (int)rspro_unlock_index_t.iMode + 2; // Size required for writing unlock memory of rspro"calset"

        /// <summary>
        /// Filled by the repeating main read and decoded by Process; it is also data1 of the
        /// constructor's unlock request. GetReadDataAddress hands out this same array.
        /// </summary>
        protected byte[] _ReadData;
        /// <summary>
        /// Staging area with the main block's layout. Each write method fills only its own register
        /// slots and sends only that range through index2 and quantity2, so bytes outside that
        /// range are not part of its request.
        /// </summary>
        protected byte[] _WriteData;
        /// <summary>
        /// Filled by the repeating calibration read and decoded by ProcessCal.
        /// </summary>
        protected byte[] _CalReadData;
        /// <summary>
        /// Staging area with the calibration layout. WriteDCC, WriteDCC2, WriteCalibration,
        /// WriteMode and WritekOkA each fill only their own 32-bit slots.
        /// </summary>
        protected byte[] _CalWriteData;
        protected byte[] _UnlockReadData;
        /// <summary>
        /// Fixed two-byte payload for the unlock register. It is set once in the constructor and
        /// reused by every unlock request.
        /// </summary>
        protected byte[] _UnlockWriteData;

        /// <summary>
        /// Decoded main-block values. Process replaces them on each successful read and sets them
        /// to zero or null after 10 failures.
        /// </summary>
        public rspro_t data;
        /// <summary>
        /// Decoded calibration values. Calibrate and CalibrateTransmissivity read kO, Gain and
        /// Offset from here, so a successful ProcessCal must have run first.
        /// </summary>
        public rspro_cal_t caldata;
        public rspro_unlock_t unlockdata;
        /// <summary>
        /// Count of writes queued but not finished. Each write method adds one when it queues a
        /// request, and the Process*Write callbacks subtract one on success or when they give up.
        /// </summary>
        protected int _WritePending;
        /// <summary>
        /// Set by a successful ProcessOutputWrite or ProcessModeWrite. Once WritePending() is
        /// false, the next successful Process or ProcessCal calls SetToHybridMode, which clears the
        /// flag.
        /// </summary>
        protected bool _PauseRequestPending;
        /// <summary>
        /// Raised when a main-block write finishes, and by Refresh. Only a successful Process
        /// clears it, so while it is set _ReadData does not yet reflect the write.
        /// </summary>
        protected bool _PostWritePending;
        /// <summary>
        /// Plays the same role as _PostWritePending for the calibration block, and is cleared by a
        /// successful ProcessCal.
        /// </summary>
        protected bool _CalPostWritePending;
        /// <summary>
        /// Latched by any write callback that gives up. WriteError() reports it once and clears it.
        /// </summary>
        protected bool _WriteError;

        /// <summary>
        /// Reported through Get for callers to bound their input; WriteCompensation does not apply
        /// these limits itself.
        /// </summary>
        private const float EmissivityMin = 0.2f;
        private const float EmissivityMax = 1.0f;

        /// <summary>
        /// Used only by Calibrate and CalibrateTransmissivity. A NaN from Crunch is treated as a
        /// temperature outside the table.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table_8to14;

        /// <summary>
        /// Allocates the buffers and queues three requests. The unlock write goes next in line; the
        /// main read and the calibration read are appended at the end with repeat set, and they
        /// drive Process and ProcessCal.
        /// </summary>
        public PelbemexRSPro(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            id = "RS Pro";

            Table_8to14 = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
            // Stays false until the first successful Process, so consumers can tell that data
            // still holds its initial values.
            data_valid = false;

            data = new rspro_t();
            caldata = new rspro_cal_t();
            unlockdata = new rspro_unlock_t();

            _SlaveAddress = SlaveAddress;

            _RequestList = RequestList;

            _ReadData = new byte[rspro_memory_size];
            _WriteData = new byte[rspro_memory_size];
            _CalReadData = new byte[rspro_cal_memory_size];
            _CalWriteData = new byte[rspro_cal_memory_size];
            _UnlockReadData = new byte[rspro_unlock_memory_size];
            // Only the unlock payload gets content here; the other buffers start zeroed.
            _UnlockWriteData = new byte[rspro_unlock_memory_size] { 0xCA, 0xCA };

            System.Diagnostics.Debug.WriteLine("Adding RS Pro Device " + SlaveAddress.ToString() + " to the Queue");
            //create a request to read main data from the rspro at SlaveAddress
            InterfaceRequest req;

            // Unlock the calibration
            req = new InterfaceRequest();
            // Besides the unlock payload in the address2 fields, this request carries the same
            // main-block read fields as the main read below (address1 0, data1 _ReadData,
            // quantity1 34). Its onfinish is null, so its completion touches no counter or flag.
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.slave = SlaveAddress;
            req.address1 = 0;
            req.data1 = _ReadData;
            req.index1 = 0;
            req.quantity1 = 34;
            // The (byte) casts are lossless for every address in this class; the highest is
            // 0x00AA.
            req.address2 = (byte)rspro_unlock_address_t.aMode;
            req.data2 = _UnlockWriteData;
            req.index2 = 0;
            req.quantity2 = rspro_unlock_memory_size/2;
            req.onfinish = null;
            req.repeat = false;
            req.attempt = 0;
            // This one-off request and every later write go in with InsertNext, while the two
            // repeating reads use InsertAtEnd.
            _RequestList.InsertNext(req);

            // Main data acquisition request
            req = new InterfaceRequest();
            req.command = (byte)Interface_Commands.ReadHoldingRegisters;
            req.slave = SlaveAddress;
            req.address1 = 0;
            req.data1 = _ReadData;
            req.index1 = 0;
            // 34 registers = rspro_memory_size / 2, the whole main block from register 0 into
            // _ReadData starting at byte 0.
            req.quantity1 = 34;
            req.onfinish = Process;
            req.repeat = true;
            req.attempt = 0;
            _RequestList.InsertAtEnd(req);

            // Calibration data acquisition request
            req = new InterfaceRequest();
            req.command = (byte)Interface_Commands.ReadHoldingRegisters;
            req.slave = SlaveAddress;
            // The calibration read starts at 0x0090, which is why every calibration offset
            // subtracts 0x0090 * 2.
            req.address1 = (byte)rspro_cal_address_t.aV_OTS1;
            req.data1 = _CalReadData;
            req.index1 = 0;
            // 28 registers = rspro_cal_memory_size / 2 = 56 / 2.
            req.quantity1 = 28;
            req.onfinish = ProcessCal;
            req.repeat = true;
            req.attempt = 0;
            _RequestList.InsertAtEnd(req);

            // _CopyAlarms has no effect for this device, and its result is ignored.
            _CopyAlarms();
        }

        ~PelbemexRSPro()
        {
            // Remove the requests for this thermometer from the request list
            _RequestList.RemoveSlave(_SlaveAddress);

            // Remove references to unmanaged memory
            _ReadData = null;
            _WriteData = null;
            _CalReadData = null;
            _CalWriteData = null;
            _UnlockReadData = null;
            _UnlockWriteData = null;
        }

        /// <summary>
        /// Returns the live buffer rather than a copy, so its bytes change under the caller
        /// whenever the main read completes.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return _ReadData;
        }

        /// <summary>
        /// Raising both post-write flags makes WritePending() report true until the next successful
        /// Process and ProcessCal clear them, that is, until both blocks have been read again.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending = true;
            _PostWritePending = true;
        }

        /// <summary>
        /// Set the mode of the RS Pro to Hybrid.
        /// </summary>
        protected void SetToHybridMode()
        {
            // Called by the read callbacks once a pause request is armed and nothing is pending.
            // It queues a single-register write of the two bytes to aAltOutputMode, low byte
            // first, at byte offset 40. Its callback, ProcessHybridWrite, sets
            // _RequestList.IsPaused on success.
            _WriteData[(int)rspro_address_t.aAltOutputMode * 2 + 0] = 0x30;
            _WriteData[(int)rspro_address_t.aAltOutputMode * 2 + 1] = 0x12;

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteSingleRegister;
            req.data2 = _WriteData;
            req.index2 = 2 * (int)rspro_address_t.aAltOutputMode;
            req.address2 = (byte)rspro_address_t.aAltOutputMode;
            req.quantity2 = 1;
            req.onfinish = ProcessHybridWrite;
            // The increment keeps WritePending() true while this write is outstanding, so the read
            // callbacks cannot start a second hybrid write meanwhile.
            _WritePending++;
            req.repeat = false;
            req.attempt = 0;

            _RequestList.InsertNext(req);
            // The flag is cleared at queue time, not on completion. If this write then fails, the
            // read callbacks do not send it again; ProcessHybridWrite only latches _WriteError
            // after 10 failures.
            _PauseRequestPending = false; // will have been set to cancelling queue above
        }

        /// <summary>
        /// Set the output range in CalBank.
        /// </summary>
        /// <param name="outputselect"></param>
        protected void SetOutputSelect(UInt16 outputselect)
        {
            // Output selection is stored only through the voltage-range register: selection 1
            // writes range 2 and any other value writes range 0. Process reverses this, reporting
            // OutputSelect 1 only when VoltageRange reads back as 2. For example,
            // SetOutputSelect(5) writes 0 and reads back as selection 0.
            if (outputselect == 1)
            {
                SetVoltageRange(2);
            }
            else
            {
                SetVoltageRange(0);
            }
        }

        /// <summary>
        /// Set the range for output B in the calbank.
        /// </summary>
        /// <param name="voltagerange"></param>
        protected void SetVoltageRange(UInt16 voltagerange)
        {
            // Low byte then high byte: 2 gives 0x02, 0x00 at byte offsets 42 and 43 (register 0x15
            // * 2).
            _WriteData[(int)rspro_address_t.aVoltageRange * 2 + 0] = (byte)voltagerange;
            _WriteData[(int)rspro_address_t.aVoltageRange * 2 + 1] = (byte)(voltagerange >> 8);

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteSingleRegister;
            req.data2 = _WriteData;
            req.index2 = 2 * (int)rspro_address_t.aVoltageRange;
            req.address2 = (byte)rspro_address_t.aVoltageRange;
            req.quantity2 = 1;
            req.repeat = false;
            req.attempt = 0;
            
            // The choice is made at queue time. If the list is already paused, completion goes
            // through ProcessOutputWrite, which arms _PauseRequestPending so the hybrid-mode write
            // is sent again after both blocks are re-read. Otherwise it is a plain write.
            if (_RequestList.IsPaused)
            {
                req.onfinish = ProcessOutputWrite;
            }
            else
            {
                req.onfinish = ProcessWrite;
            }

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            // Emissivity is scaled by 10000 and rounded: 0.95 becomes 9500, stored as bytes 0x1C,
            // 0x25. ReflectedTemp is scaled by 10 as a signed value: -12.5 becomes -125, stored as
            // 0x83, 0xFF. Process divides by the same factors when reading back.
            _WriteData[(int)rspro_address_t.aEmissivity*2+0] = (byte)(UInt16)Math.Round(Emissivity * 10000F, 0);
            _WriteData[(int)rspro_address_t.aEmissivity*2+1] = (byte)(((UInt16)Math.Round(Emissivity * 10000F, 0)) >> 8);
            _WriteData[(int)rspro_address_t.aReflectedTemp * 2 + 0] = (byte)(Int16)Math.Round(ReflectedTemp * 10F, 0);
            _WriteData[(int)rspro_address_t.aReflectedTemp*2+1] = (byte)(((Int16)Math.Round(ReflectedTemp * 10F, 0)) >> 8);
            // The on/off register holds 1 or 0 in its low byte, and its high byte is always 0.
            if (ReflectedTempEnable)
            {
                _WriteData[(int)rspro_address_t.aReflectedOnOff*2+0] = 0x01;
                _WriteData[(int)rspro_address_t.aReflectedOnOff*2+1] = 0x00;
            }
            else
            {
                _WriteData[(int)rspro_address_t.aReflectedOnOff*2+0] = 0x00;
                _WriteData[(int)rspro_address_t.aReflectedOnOff*2+1] = 0x00;
            }

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            // Registers 0x06 to 0x08 are adjacent and hold on/off, reflected temperature and
            // emissivity, so one 3-register write from aReflectedOnOff sends all three together.
            req.index2 = 2 * (int)rspro_address_t.aReflectedOnOff;
            req.address2 = (byte)rspro_address_t.aReflectedOnOff;
            req.quantity2 = 3;
            req.onfinish = ProcessWrite;
            _WritePending++;
            req.repeat = false;
            req.attempt = 0;

            _RequestList.InsertNext(req);
        }

        protected void WriteTransmissivity(float Transmissivity)
        {
            // Scaled by 10000 and truncated toward zero rather than rounded: 0.87654 becomes 8765.
            // Process reads it back divided by 10000.
            _WriteData[(int)rspro_address_t.aTransmissivity * 2 + 0] = (byte)((UInt16)(Transmissivity * 10000F));
            _WriteData[(int)rspro_address_t.aTransmissivity * 2 + 1] = (byte)(((UInt16)(Transmissivity * 10000F)) >> 8);
            
            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            req.index2 = 2 * (int)rspro_address_t.aTransmissivity;
            req.address2 = (byte)rspro_address_t.aTransmissivity;
            req.quantity2 = 1;
            req.onfinish = ProcessWrite;
            _WritePending++;
            req.repeat = false;
            req.attempt = 0;

            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Write to the serial number, sensor type and fov.
        /// </summary>
        /// <param name="sentype"></param>
        /// <param name="fov"></param>
        /// <param name="serialno"></param>
        public void WriteSerialNo_FOV(byte sentype, byte fov, uint serialno)
        {
            // Registers 0 to 3 go out in one request. Sensor type and FOV sit in the low bytes of
            // registers 0 and 1, then the 32-bit serial follows low word first: 123456
            // (0x0001E240) becomes 0x40, 0xE2, 0x01, 0x00. Process rebuilds the serial from the
            // same four bytes.
            _WriteData[(int)rspro_address_t.aSenType * 2 + 0] = (byte)sentype;
            _WriteData[(int)rspro_address_t.aSenType * 2 + 1] = (byte)0;
            _WriteData[(int)rspro_address_t.aSenFOV * 2 + 0] = (byte)fov;
            _WriteData[(int)rspro_address_t.aSenFOV * 2 + 1] = (byte)0;
            _WriteData[(int)rspro_address_t.aSerialNo * 2 + 0] = (byte)serialno;
            _WriteData[(int)rspro_address_t.aSerialNo * 2 + 1] = (byte)(serialno >> 8);
            _WriteData[(int)rspro_address_t.aSerialNo * 2 + 2] = (byte)(serialno >> 16);
            _WriteData[(int)rspro_address_t.aSerialNo * 2 + 3] = (byte)(serialno >> 24);

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            req.index2 = (int)rspro_address_t.aSenType*2;
            req.address2 = (byte)rspro_address_t.aSenType;
            req.quantity2 = 4;
            req.repeat = false;
            req.attempt = 0;

            req.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Write to T_Low and T_High.
        /// </summary>
        /// <param name="T_Low"></param>
        /// <param name="T_High"></param>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            // Both limits are stored in tenths as signed 16-bit values, rounded: 1000.0 becomes
            // 10000 and -20.0 becomes -200. Only -3276.8 to 3276.7 fits the Int16 cast. aT_Low and
            // T_High are adjacent (0x0A, 0x0B), so one 2-register write covers both.
            _WriteData[(int)rspro_address_t.aT_Low * 2 + 0] = (byte)(Int16)Math.Round(T_Low * 10F, 0);
            _WriteData[(int)rspro_address_t.aT_Low * 2 + 1] = (byte)(((Int16)Math.Round(T_Low * 10F, 0)) >> 8);
            _WriteData[(int)rspro_address_t.T_High * 2 + 0] = (byte)(Int16)Math.Round(T_High * 10F, 0);
            _WriteData[(int)rspro_address_t.T_High * 2 + 1] = (byte)(((Int16)Math.Round(T_High * 10F, 0)) >> 8);

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            req.index2 = 2 * (int)rspro_address_t.aT_Low;
            req.address2 = (byte)rspro_address_t.aT_Low;
            req.quantity2 = 2;
            req.repeat = false;
            req.attempt = 0;

            req.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Write to the cal bank DAC lo and hi range for Output A.
        /// </summary>
        /// <param name="DACA_Lo"></param>
        /// <param name="DACA_Hi"></param>
        public void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            // BitConverter gives the float's bytes in the machine's byte order, and ProcessCal
            // reads them back with BitConverter.ToSingle, so the round trip matches on the same
            // machine. DACA_Lo lands at offsets 24 to 27 and DACA_Hi at 28 to 31, that is (0x9C -
            // 0x90) * 2 and (0x9E - 0x90) * 2.
            byte[] b_lo = BitConverter.GetBytes(DACA_Lo);
            byte[] b_hi = BitConverter.GetBytes(DACA_Hi);

            _CalWriteData[(int)rspro_cal_address_t.aDACA_Lo * 2 - 0x90 * 2 + 0] = b_lo[0];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Lo * 2 - 0x90 * 2 + 1] = b_lo[1];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Lo * 2 - 0x90 * 2 + 2] = b_lo[2];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Lo * 2 - 0x90 * 2 + 3] = b_lo[3];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Hi * 2 - 0x90 * 2 + 0] = b_hi[0];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Hi * 2 - 0x90 * 2 + 1] = b_hi[1];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Hi * 2 - 0x90 * 2 + 2] = b_hi[2];
            _CalWriteData[(int)rspro_cal_address_t.aDACA_Hi * 2 - 0x90 * 2 + 3] = b_hi[3];

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;

            req.data2 = _CalWriteData;
            // Four registers from 0x9C cover both floats. ProcessCalWrite raises
            // _CalPostWritePending, so WritePending() stays true until ProcessCal has re-read the
            // block.
            req.index2 = 2 * (int)rspro_cal_address_t.aDACA_Lo - 0x90 * 2;
            req.address2 = (byte)rspro_cal_address_t.aDACA_Lo;
            req.quantity2 = 4;
            req.repeat = false;
            req.attempt = 0;
            req.onfinish = ProcessCalWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Write to the cal bank DAC lo and hi range for output B.
        /// </summary>
        /// <param name="DACB_Lo"></param>
        /// <param name="DACB_Hi"></param>
        public void WriteDCC2(float DACB_Lo, float DACB_Hi)
        {
            // Same scheme as WriteDCC for registers 0xA0 and 0xA2, which are offsets 32 to 39 of
            // the calibration buffer.
            byte[] b_lo = BitConverter.GetBytes(DACB_Lo);
            byte[] b_hi = BitConverter.GetBytes(DACB_Hi);

            _CalWriteData[(int)rspro_cal_address_t.aDACB_Lo * 2 - 0x90 * 2 + 0] = b_lo[0];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Lo * 2 - 0x90 * 2 + 1] = b_lo[1];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Lo * 2 - 0x90 * 2 + 2] = b_lo[2];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Lo * 2 - 0x90 * 2 + 3] = b_lo[3];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Hi * 2 - 0x90 * 2 + 0] = b_hi[0];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Hi * 2 - 0x90 * 2 + 1] = b_hi[1];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Hi * 2 - 0x90 * 2 + 2] = b_hi[2];
            _CalWriteData[(int)rspro_cal_address_t.aDACB_Hi * 2 - 0x90 * 2 + 3] = b_hi[3];

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;

            req.data2 = _CalWriteData;
            req.index2 = 2 * (int)rspro_cal_address_t.aDACB_Lo - 0x90 * 2;
            req.address2 = (byte)rspro_cal_address_t.aDACB_Lo;
            req.quantity2 = 4;
            req.repeat = false;
            req.attempt = 0;
            req.onfinish = ProcessCalWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Write the calibration gain and offset for Output A.
        /// This is used at runtime.
        /// </summary>
        /// <param name="Gain"></param>
        /// <param name="Offset"></param>
        public void WriteCalibration(float Gain, float Offset)
        {
            // Called directly and by Calibrate once gain and offset pass their limits. Gain
            // occupies offsets 12 to 15 and Offset 16 to 19, sent as four registers from 0x96.
            byte[] b_gain = BitConverter.GetBytes(Gain);
            byte[] b_offset = BitConverter.GetBytes(Offset);

            _CalWriteData[(int)rspro_cal_address_t.aGain * 2 - 0x90 * 2 + 0] = b_gain[0];
            _CalWriteData[(int)rspro_cal_address_t.aGain * 2 - 0x90 * 2 + 1] = b_gain[1];
            _CalWriteData[(int)rspro_cal_address_t.aGain * 2 - 0x90 * 2 + 2] = b_gain[2];
            _CalWriteData[(int)rspro_cal_address_t.aGain * 2 - 0x90 * 2 + 3] = b_gain[3];
            _CalWriteData[(int)rspro_cal_address_t.aOffset * 2 - 0x90 * 2 + 0] = b_offset[0];
            _CalWriteData[(int)rspro_cal_address_t.aOffset * 2 - 0x90 * 2 + 1] = b_offset[1];
            _CalWriteData[(int)rspro_cal_address_t.aOffset * 2 - 0x90 * 2 + 2] = b_offset[2];
            _CalWriteData[(int)rspro_cal_address_t.aOffset * 2 - 0x90 * 2 + 3] = b_offset[3];

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;

            req.data2 = _CalWriteData;
            req.index2 = 2 * (int)rspro_cal_address_t.aGain - 0x90 * 2;
            req.address2 = (byte)rspro_cal_address_t.aGain;
            req.quantity2 = 4;
            req.repeat = false;
            req.attempt = 0;
            req.onfinish = ProcessCalWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        public void WriteMode(UInt16 NewMode)
        {
            // The 16-bit mode goes into the low half of the 32-bit OutputMode slot and the upper
            // two bytes are zeroed. On a little-endian machine, ProcessCal's ToUInt32 then reads
            // back the same number, so 0x0012 reads back as 18.
            byte[] b_mode = BitConverter.GetBytes(NewMode);

            _CalWriteData[(int)rspro_cal_address_t.aOutputMode * 2 - 0x90 * 2 + 0] = b_mode[0];
            _CalWriteData[(int)rspro_cal_address_t.aOutputMode * 2 - 0x90 * 2 + 1] = b_mode[1];
            _CalWriteData[(int)rspro_cal_address_t.aOutputMode * 2 - 0x90 * 2 + 2] = 0x00;
            _CalWriteData[(int)rspro_cal_address_t.aOutputMode * 2 - 0x90 * 2 + 3] = 0x00;

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;

            req.data2 = _CalWriteData;
            req.index2 = 2 * (int)rspro_cal_address_t.aOutputMode - 0x90 * 2;
            req.address2 = (byte)rspro_cal_address_t.aOutputMode;
            req.quantity2 = 2;
            req.repeat = false;
            req.attempt = 0;
            // Any mode other than 0x0010 completes through ProcessModeWrite, which arms the
            // hybrid-mode follow-up write. 0x0010 completes as a plain calibration write.
            if (NewMode != 0x0010)
            {
                req.onfinish = ProcessModeWrite;
            }
            else
            {
                req.onfinish = ProcessCalWrite;
            }

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            // Hold mode is sent as 2 for HoldPeak, 1 for HoldValley and 0 for HoldOff or any other
            // value. Process casts the raw register straight back to ProcessingType, so what reads
            // back is whatever that enum assigns to 0, 1 or 2.
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 0] = 2;
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 1] = 0;
                    break;
                case ProcessingType.HoldValley:
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 0] = 1;
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 1] = 0;
                    break;
                case ProcessingType.HoldOff:
                default:
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 0] = 0;
                    _WriteData[(int)rspro_address_t.aHoldMode * 2 + 1] = 0;
                    break;
            }
            // Both periods are in tenths and truncated: 1.5 becomes 15 and 0.25 becomes 2. A zero
            // period is written as 0 either way.
            if (AveragePeriod == 0)
            {
                _WriteData[(int)rspro_address_t.aAveragePeriod * 2 + 0] = 0;
                _WriteData[(int)rspro_address_t.aAveragePeriod * 2 + 1] = 0;
            }
            else
            {
                _WriteData[(int)rspro_address_t.aAveragePeriod * 2 + 0] = (byte)(((UInt16)(AveragePeriod * 10)));
                _WriteData[(int)rspro_address_t.aAveragePeriod * 2 + 1] = (byte)(((UInt16)(AveragePeriod * 10)) >> 8);
            }
            if (HoldPeriod == 0)
            {
                _WriteData[(int)rspro_address_t.aHoldPeriod * 2 + 0] = 0;
                _WriteData[(int)rspro_address_t.aHoldPeriod * 2 + 1] = 0;
            }
            else
            {
                _WriteData[(int)rspro_address_t.aHoldPeriod * 2 + 0] = (byte)(((UInt16)(HoldPeriod * 10)));
                _WriteData[(int)rspro_address_t.aHoldPeriod * 2 + 1] = (byte)(((UInt16)(HoldPeriod * 10)) >> 8);
            }

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            // HoldMode, HoldPeriod and AveragePeriod are registers 0x18 to 0x1A, so a 3-register
            // write from aHoldMode sends all three.
            req.index2 = 2 * (int)rspro_address_t.aHoldMode;
            req.address2 = (byte)rspro_address_t.aHoldMode;
            req.quantity2 = 3;
            req.repeat = false;
            req.attempt = 0;
            req.onfinish = ProcessWrite;
            _WritePending++;

            _RequestList.InsertNext(req);
        }

        protected void WriteModbusAddress(byte ModbusAddress)
        {
            // The new address goes in the low byte of register 0x04. The request is still sent to
            // the current _SlaveAddress, and this method leaves _SlaveAddress and the repeating
            // reads unchanged.
            _WriteData[(int)rspro_address_t.aModbusAddr * 2 + 0] = ModbusAddress;
            _WriteData[(int)rspro_address_t.aModbusAddr * 2 + 1] = 0;

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteSingleRegister;
            req.data2 = _WriteData;
            req.index2 = (int)rspro_address_t.aModbusAddr * 2;
            req.address2 = (byte)rspro_address_t.aModbusAddr;
            req.quantity2 = 1;
            req.repeat = false;
            req.attempt = 0;

            req.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// kO is encoded as a float at calibration offsets 8 to 11 and sent as two registers from
        /// 0x94. Unlike the other calibration writes, it completes through ProcessWrite, so it
        /// raises _PostWritePending rather than _CalPostWritePending.
        /// </summary>
        protected void WritekOkA(float kO, float kA)
        {
            byte[] b_kO = BitConverter.GetBytes(kO);

            _CalWriteData[(int)rspro_cal_address_t.akO*2 - 0x90 * 2 + 0] = b_kO[0];
            _CalWriteData[(int)rspro_cal_address_t.akO*2 - 0x90 * 2 + 1] = b_kO[1];
            _CalWriteData[(int)rspro_cal_address_t.akO*2 - 0x90 * 2 + 2] = b_kO[2];
            _CalWriteData[(int)rspro_cal_address_t.akO*2 - 0x90 * 2 + 3] = b_kO[3];

            System.Diagnostics.Debug.WriteLine("Preparing for Write to RS Pro Device " + _SlaveAddress.ToString());
            InterfaceRequest req;

            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;

            req.data2 = _CalWriteData;
            req.index2 = 2*(int)rspro_cal_address_t.akO - 0x90 * 2;
            req.address2 = (byte)rspro_cal_address_t.akO;
            req.quantity2 = 2;
            req.repeat = false;
            req.attempt = 0;

            req.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(req);
        }

        /// <summary>
        /// Derives a gain and an offset from a low and a high reference point, and queues them
        /// through WriteCalibration only if both pass their limits. A NaN from any of the three
        /// table lookups returns CalibrationOutOfRange with nothing written.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            //kO field is read from vlaues must have been aleady read from the thermometer

            float Tcold = Table_8to14.Crunch(Ta, false);
            float Tcj = Table_8to14.Crunch(Tlow, false);
            float Thj = Table_8to14.Crunch(Thigh, false);
            if (float.IsNaN(Tcold) || float.IsNaN(Tcj) || float.IsNaN(Thj))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }
            // With hypothetical values kO * Transmissivity = 0.01, Ehigh * Thj - Elow * Tcj = 200
            // and Vhigh - Vlow = 2, g = 0.01 * 200 / 2 = 1.0. If Vhigh equals Vlow, the division
            // gives an infinity that the checks report as gain high or gain low, or NaN if the
            // numerator is also zero. If kO or Transmissivity is null, as after the failure
            // branches of ProcessCal and Process, the (float) casts throw.
            float g = ((float)caldata.kO * (float)data.Transmissivity * (Ehigh * Thj - Elow * Tcj) / (Vhigh - Vlow));
            if (float.IsNaN(g))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }
            // The gain is bounded before the offset is computed because the offset divides by g,
            // and the bounds keep g well away from zero.
            if (g > 2.0)
            {
                return CalibrationStatus.CalibrationGainHigh;
            }
            if (g < 0.5)
            {
                return CalibrationStatus.CalibrationGainLow;
            }
            // Continuing the example with Elow = 1, Tcj - Tcold = 100 and Vlow = 0.8: os = 0.01 *
            // 1 * 100 / 1.0 - 0.8 = 0.2. That is within plus or minus 1, so WriteCalibration(1.0,
            // 0.2) is queued and CalibrationOK is returned.
            float os = ((float)caldata.kO * (float)data.Transmissivity * Elow * (Tcj - Tcold) / g - Vlow);   
            if (os > 1)
            {
                return CalibrationStatus.CalibrationOffsetHigh;
            }
            if (os < -1)
            {
                return CalibrationStatus.CalibrationOffsetLow;
            }
            WriteCalibration(g, os);
            return CalibrationStatus.CalibrationOK;
        }

        /// <summary>
        /// Solves for transmissivity from one hot reference, using the gain, offset and kO already
        /// in caldata, and queues the result through WriteTransmissivity. If either lookup is NaN
        /// it returns without writing, and since it returns nothing the caller gets no signal.
        /// </summary>
        protected void CalibrateTransmissivity(float Ta, float Thigh, float Ehigh, float Vhigh)
        {
            //kO, Gain and Offset fields are read from values and must have been already read from the thermometer

            float Tcold = Table_8to14.Crunch(Ta, false);
            float Thj = Table_8to14.Crunch(Thigh, false);
            if (float.IsNaN(Tcold) || float.IsNaN(Thj))
            {
                return;
            }
            // With hypothetical values Gain = 1, Vhigh = 2.8, Offset = 0.2, kO = 0.01, Ehigh = 1
            // and Thj - Tcold = 400: ts = 1 * 3.0 / 0.01 / 1 / 400 = 0.75, which
            // WriteTransmissivity sends as 7500.
            float ts = ((float)caldata.Gain * (Vhigh + (float)caldata.Offset) / (float)caldata.kO / Ehigh / ( Thj - Tcold));
            WriteTransmissivity(ts);
        }

        protected string GetCalHeader()
        {
            string s;

            // The column order must stay in step with GetCalRecord: 19 columns, with sensor type
            // first and DACB Hi last.
            s = "Sensor Type" + "," + "Revision" + "," + "Serial no.";
            s += ",FOV,T Low,T High,Transmissivity,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi,DACB Lo,DACB Hi";
            return s;
        }

        /// <summary>
        /// CSV file record item saving the state of the device to a file.
        /// </summary>
        /// <returns></returns>
        protected string GetCalRecord()
        {
            string s;
            
            // Builds one CSV row in the header's order from the last decoded data and caldata.
            // Sensor type and FOV are fixed text here rather than the decoded SenType and SenFOV.
            // A null value left by a failed read formats as an empty field, and the row ends with
            // a trailing comma.
            s = "RS Pro,";
            s += string.Format("{0:F3}", caldata.Revision) + ",";
            // The =\"...\" wrapper makes spreadsheets keep the serial as text, preserving the D6
            // zero padding, so 1234 is written as =\"001234\".
            s += "=\"" + string.Format("{0:D6}", data.SerialNo) + "\"" + ",";
            s += "151,";
            s += string.Format("{0:F1}", data.T_Low) + ",";
            s += string.Format("{0:F1}", data.T_High) + ",";
            s += string.Format("{0:F4}", data.Transmissivity) + ",";
            s += string.Format("{0:F4}", data.Emissivity) + ",";
            if (data.ReflectedOnOff == 0)
            {
                s += "Off,";
            }
            else
            {
                s += "On,";
            }
            s += string.Format("{0:F1}", data.ReflectedTemp) + ",";
            switch (data.HoldMode)
            {
                case ProcessingType.HoldOff:
                    s += "Off,";
                    break;
                case ProcessingType.HoldPeak:
                    s += "Peak,";
                    break;
                case ProcessingType.HoldValley:
                    s += "Valley,";
                    break;
                default:
                    s += "Error,";
                    break;
            }
            s += string.Format("{0:F1}", data.HoldPeriod) + ",";
            s += string.Format("{0:F1}", data.AveragePeriod) + ",";
            s += string.Format("{0:F4}", caldata.Gain) + ",";
            s += string.Format("{0:F4}", caldata.Offset) + ",";
            s += string.Format("{0:F4}", caldata.DACA_Lo) + ",";
            s += string.Format("{0:F4}", caldata.DACA_Hi) + ",";
            s += string.Format("{0:F4}", caldata.DACB_Lo) + ",";
            s += string.Format("{0:F4}", caldata.DACB_Hi) + ",";

            //write back the serial number to the serial number location
            _WriteData[0x04] = (byte)data.SerialNo;
            // Byte 0x04 is iSerialNo (register 2 * 2), so bytes 4 to 7 receive the serial low word
            // first, in the same layout WriteSerialNo_FOV uses.
            _WriteData[0x05] = (byte)(data.SerialNo >> 8);
            _WriteData[0x06] = (byte)(data.SerialNo >> 16);
            _WriteData[0x07] = (byte)(data.SerialNo >> 24);
            InterfaceRequest req;

            // Producing a record therefore also queues a 2-register serial write and raises
            // _WritePending, so WritePending() turns true after each call until ProcessWrite and
            // the next Process finish.
            req = new InterfaceRequest();
            req.slave = _SlaveAddress;
            req.command = (byte)Interface_Commands.WriteMultipleRegisters;
            req.data2 = _WriteData;
            req.index2 = 2*(int)rspro_address_t.aSerialNo;
            req.address2 = (byte)rspro_address_t.aSerialNo;
            req.quantity2 = 2;
            req.repeat = false;
            req.attempt = 0;

            req.onfinish = ProcessWrite;

            _WritePending++;
            _RequestList.InsertNext(req);

            return s;
        }

        /// <summary>
        /// True while any write is queued or unfinished, or while a finished write has not yet been
        /// followed by a successful read of its block.
        /// </summary>
        protected bool WritePending()
        {
            return (_WritePending > 0) || _PostWritePending || _CalPostWritePending;
        }

        /// <summary>
        /// Read-and-clear: a true result is reported once, and later calls return false until
        /// another write callback gives up.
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
        /// These alarm methods only give Command something to dispatch to. None of them touches the
        /// queue or any state, and the three queries always return false.
        /// </summary>
        protected void WriteAlarmSettings(Alarm.AlNum AlarmNo, Alarm.AlType AlarmType, Alarm.AlResetType AlarmResetType, AlTemperature AlarmTemp, float Setpoint, float Hysteresis)
        {
            // No alarms, no method
        }

        protected void AcknowledgeAlarms()
        {
            // No alarms, no method
        }

        protected void ResetAlarms()
        {
            // No alarms, no method
        }

        protected bool VisibleAlarm(Alarm.AlNum Number)
        {
            // No alarms, no method
            return false;
        }

        protected bool RelayAlarm(Alarm.AlNum Number)
        {
            // No alarms, no method
            return false;
        }

        protected bool CheckAlarms()
        {
            // No alarms, no method
            return false;
        }

        /// <summary>
        /// Return the occurance of a named member of this specific device class
        /// </summary>
        /// <param name="Name">Name of the member</param>
        /// <returns></returns>
        public override object Get(string Name)
        {
            // Matching is exact and case-sensitive. A name not listed throws ArgumentException,
            // and a null Name throws NullReferenceException at the first Equals. Values come from
            // the last decoded data and caldata, so they can be null or zero after repeated read
            // failures.
            if (Name.Equals("SenType"))
            {
                return data.SenType;
            }
            else if (Name.Equals("SenFOV"))
            {
                return data.SenFOV;
            }
            else if (Name.Equals("SerialNo"))
            {
                return data.SerialNo;
            }
            else if (Name.Equals("ModbusAddr"))
            {
                return data.ModbusAddr;
            }
            else if (Name.Equals("ReflectedOnOff"))
            {
                return data.ReflectedOnOff;
            }
            else if (Name.Equals("ReflectedTemp"))
            {
                return data.ReflectedTemp;
            }
            else if (Name.Equals("Emissivity"))
            {
                return data.Emissivity;
            }
            else if (Name.Equals("Transmissivity"))
            {
                return data.Transmissivity;
            }
            else if (Name.Equals("T_Low"))
            {
                return data.T_Low;
            }
            else if (Name.Equals("T_High"))
            {
                return data.T_High;
            }
            else if (Name.Equals("HoldMode"))
            {
                return data.HoldMode;
            }
            else if (Name.Equals("HoldPeriod"))
            {
                return data.HoldPeriod;
            }
            else if (Name.Equals("AveragePeriod"))
            {
                return data.AveragePeriod;
            }
            else if (Name.Equals("AverageTemp"))
            {
                return data.AverageTemp;
            }
            else if (Name.Equals("MinTemp"))
            {
                return data.MinTemp;
            }
            else if (Name.Equals("MaxTemp"))
            {
                return data.MaxTemp;
            }
            else if (Name.Equals("FilteredTemp"))
            {
                return data.FilteredTemp;
            }
            else if (Name.Equals("Temperature"))
            {
                // Temperature holds what Process decodes from the aUnfilteredTemp register.
                return data.Temperature;
            }
            else if (Name.Equals("SensorTemp"))
            {
                return data.SensorTemp;
            }
            else if (Name.Equals("Error"))
            {
                return data.Error;
            }
            else if (Name.Equals("V_OTS"))
            {
                return caldata.V_OTS;
            }
            else if (Name.Equals("V_OTS2"))
            {
                return caldata.V_OTS2;
            }
            else if (Name.Equals("kO"))
            {
                return caldata.kO;
            }
            else if (Name.Equals("Gain"))
            {
                return caldata.Gain;
            }
            else if (Name.Equals("Offset"))
            {
                return caldata.Offset;
            }
            else if (Name.Equals("Revision"))
            {
                return caldata.Revision;
            }
            else if (Name.Equals("DACA_Lo"))
            {
                return caldata.DACA_Lo;
            }
            else if (Name.Equals("DACA_Hi"))
            {
                return caldata.DACA_Hi;
            }
            else if (Name.Equals("DACB_Lo"))
            {
                return caldata.DACB_Lo;
            }
            else if (Name.Equals("DACB_Hi"))
            {
                return caldata.DACB_Hi;
            }
            else if (Name.Equals("OutputMode"))
            {
                return caldata.OutputMode;
            }
            else if (Name.Equals("FailCount"))
            {
                return caldata.FailCount;
            }
            else if (Name.Equals("SuccessCount"))
            {
                return caldata.SuccessCount;
            }
            else if (Name.Equals("RangeMin"))
            {
                // The range and output limits below are fixed constants rather than values read
                // from the device: 0 to 1000 for the range, 0 to 5 V for output A and 0 to 10 V
                // for output B.
                return (float)0.0;
            }
            else if (Name.Equals("RangeMax"))
            {
                return (float)1000.0;
            }
            else if (Name.Equals("EmissivityMin"))
            {
                return EmissivityMin;
            }
            else if (Name.Equals("EmissivityMax"))
            {
                return EmissivityMax;
            }
            else if (Name.Equals("OutALo"))
            {
                return (float)0.0;
            }
            else if (Name.Equals("OutAHi"))
            {
                return (float)5.0;
            }
            else if (Name.Equals("OutAUnits"))
            {
                return "V";
            }
            else if (Name.Equals("OutBLo"))
            {
                return (float)0.0;
            }
            else if (Name.Equals("OutBHi"))
            {
                return (float)10.0;
            }
            else if (Name.Equals("OutBUnits"))
            {
                return "V";
            }
            else if (Name.Equals("OutputSelect"))
            {
                // OutputSelect is derived in Process from VoltageRange, not read from the
                // aOutputSelect register.
                return data.OutputSelect;
            }
            else if (Name.Equals("VoltageRange"))
            {
                return data.VoltageRange;
            }
            else
            {
                throw new ArgumentException("Parameter does not exist", "Name");
            }
        }

        /// <summary>
        /// Send a named member of this class the perform a certain task.
        /// </summary>
        /// <param name="command">name of the member</param>
        /// <param name="args">any arguments required by the member</param>
        /// <returns></returns>
        public override object Command(string command, params object[] args)
        {
            // Dispatches on the exact command name and unboxes args by exact type. A float
            // parameter needs a boxed float, so passing a double or an int throws
            // InvalidCastException, and too few args throws IndexOutOfRangeException. Commands
            // whose methods return nothing fall through to return null.
            if (string.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
            }
            else if (string.Equals(command, "SetToHybridMode"))
            {
                SetToHybridMode();
            }
            else if (string.Equals(command, "Calibrate"))
            {
                // Calibrate's CalibrationStatus comes back boxed, and it is the only way the
                // caller learns whether gain and offset were written.
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]);
            }
            else if (string.Equals(command, "CalibrateTransmissivity"))
            {
                CalibrateTransmissivity((float)args[0], (float)args[1], (float)args[2], (float)args[3]);
            }
            else if (string.Equals(command, "WriteTransmissivity"))
            {
                WriteTransmissivity((float)args[0]);
            }
            else if (string.Equals(command, "WriteSerialNo_FOV"))
            {
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (uint)args[2]);
            }
            else if (string.Equals(command, "WriteTemperatureRange"))
            {
                WriteTemperatureRange((float)args[0], (float)args[1]);
            }
            else if (string.Equals(command, "WriteDCC"))
            {
                WriteDCC((float)args[0], (float)args[1]);
            }
            else if (string.Equals(command, "WriteDCC2"))
            {
                WriteDCC2((float)args[0], (float)args[1]);
            }
            else if (string.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
            }
            else if (string.Equals(command, "WritekOkA"))
            {
                WritekOkA((float)args[0], (float)args[1]);
            }
            else if (string.Equals(command, "WriteMode"))
            {
                WriteMode((UInt16)args[0]);
            }
            else if (string.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
            }
            else if (string.Equals(command, "WriteModbusAddress"))
            {
                WriteModbusAddress((byte)args[0]);
            }
            else if (string.Equals(command, "WriteAlarmSettings"))
            {
                WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2], (AlTemperature)args[3], (float)args[4], (float)args[5]);
            }
            else if (string.Equals(command, "AcknowledgeAlarms"))
            {
                AcknowledgeAlarms();
            }
            else if (string.Equals(command, "ResetAlarms"))
            {
                ResetAlarms();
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
                // GetCalRecord also queues a serial-number write, so this command changes what
                // WritePending reports.
                return GetCalRecord();
            }
            else if (string.Equals(command, "Refresh"))
            {
                Refresh();
            }
            else if (string.Equals(command, "GetSensorTypes"))
            {
                // These three commands return fixed one-entry arrays: one sensor type, one
                // temperature range and one field of view.
                PelbemexSensorTypeName[] s = new PelbemexSensorTypeName[] {new PelbemexSensorTypeName("RS Pro",24)};
                return s;
            }
            else if (string.Equals(command, "GetTemperatureRanges"))
            {
                PelbemexTemperatureRange[] s = new PelbemexTemperatureRange[] { new PelbemexTemperatureRange("XT", 0.0f, 1000.0f) };
                return s;
            }
            else if (string.Equals(command, "GetFOVs"))
            {
                PelbemexFieldOfView[] f = new PelbemexFieldOfView[] { new PelbemexFieldOfView("151", 0) };
                return f;
            }
            else if (string.Equals(command, "SetOutputSelect"))
            {
                SetOutputSelect((UInt16)args[0]);
            }
            else if (string.Equals(command, "SetVoltageRange"))
            {
                SetVoltageRange((UInt16)args[0]);
            }
            else
            {
                // The command string is passed as the exception's parameter name.
                throw new ArgumentException("Invalid command", command);
            }

            return null;
        }
        /// <summary>
        /// Completion callback for main-block writes. A fail count of 0 means success: the write
        /// leaves _WritePending, but _PostWritePending waits for the next successful Process. At 5
        /// or more failures it gives up, latching _WriteError and returning 1. Counts from 1 to 4
        /// change nothing here, so _WritePending stays raised.
        /// </summary>
        protected UInt32 ProcessWrite(UInt32 arg)
        {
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

        /// <summary>
        /// On success this pauses the request list through IsPaused and raises no post-write flag.
        /// It gives up only after 10 failures rather than 5, and giving up raises
        /// _PostWritePending.
        /// </summary>
        protected UInt32 ProcessHybridWrite(UInt32 arg)
        {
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
        /// Used by SetVoltageRange while the list is paused. Success arms _PauseRequestPending and
        /// both post-write flags, so the read callbacks send SetToHybridMode again once both blocks
        /// are re-read and nothing else is pending.
        /// </summary>
        protected UInt32 ProcessOutputWrite(UInt32 arg)
        {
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
                _PostWritePending = true;

                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same success path as ProcessOutputWrite. Giving up after 5 failures raises only
        /// _CalPostWritePending and does not arm the hybrid write.
        /// </summary>
        protected UInt32 ProcessModeWrite(UInt32 arg)
        {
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

        /// <summary>
        /// Completion callback for calibration writes. Success and giving up both raise
        /// _CalPostWritePending, which only a successful ProcessCal clears.
        /// </summary>
        protected UInt32 ProcessCalWrite(UInt32 arg)
        {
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
        /// Process the read data for this thermometer
        /// </summary>
        /// <returns></returns>
        protected override UInt32 Process(UInt32 arg)
        {
            // Runs after each main read. With no failures it decodes every register from
            // _ReadData; with 10 or more it clears the values. With 1 to 9 it keeps the previous
            // values and leaves data_valid unchanged.
            if (_RequestList.FailCount() == 0)
            {
                // Each register is rebuilt low byte first, so bytes 0x18, 0x00 give 24.
                data.SenType = (UInt16)((_ReadData[(int)rspro_address_t.aSenType*2+1] << 8) + _ReadData[(int)rspro_address_t.aSenType * 2 + 0]);
                data.SenFOV = (UInt16)((_ReadData[(int)rspro_address_t.aSenFOV*2+1] << 8) + _ReadData[(int)rspro_address_t.aSenFOV * 2 + 0]);
                data.SerialNo = (UInt32)((_ReadData[(int)rspro_address_t.aSerialNo*2+3] << 24) + (_ReadData[(int)rspro_address_t.aSerialNo * 2 + 2] << 16) + (_ReadData[(int)rspro_address_t.aSerialNo * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aSerialNo * 2 + 0]);
                data.ModbusAddr = (UInt16)((_ReadData[(int)rspro_address_t.aModbusAddr*2+1] << 8) + _ReadData[(int)rspro_address_t.aModbusAddr * 2 + 0]);
                data.ReflectedOnOff = (UInt16)((_ReadData[(int)rspro_address_t.aReflectedOnOff*2+1] << 8) + _ReadData[(int)rspro_address_t.aReflectedOnOff * 2 + 0]);
                // Signed values pass through Int16 before scaling, so bytes 0x83, 0xFF give 0xFF83
                // = -125, which is -12.5 after dividing by 10. Emissivity and transmissivity
                // divide by 10000 instead, so 9500 becomes 0.95.
                data.ReflectedTemp = (float)(Int16)((_ReadData[(int)rspro_address_t.aReflectedTemp*2+1] << 8) + _ReadData[(int)rspro_address_t.aReflectedTemp * 2 + 0]) / 10;
                data.Emissivity    =    (float)(Int16)((_ReadData[(int)rspro_address_t.aEmissivity * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aEmissivity * 2 + 0]) / 10000;
                data.Transmissivity = (float)(Int16)((_ReadData[(int)rspro_address_t.aTransmissivity * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aTransmissivity * 2 + 0]) / 10000;
                data.T_Low          =    (float)(Int16)((_ReadData[(int)rspro_address_t.aT_Low * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aT_Low * 2 + 0]) / 10;
                data.T_High         =    (float)(Int16)((_ReadData[(int)rspro_address_t.T_High * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.T_High * 2 + 0]) / 10;
                data.HoldMode       = (ProcessingType)      ((_ReadData[(int)rspro_address_t.aHoldMode * 2 + 1]       << 8) +  _ReadData[(int)rspro_address_t.aHoldMode * 2]);
                data.HoldPeriod     =    (float)(Int16)((_ReadData[(int)rspro_address_t.aHoldPeriod * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aHoldPeriod * 2]) / 10;
                data.AveragePeriod  =    (float)(Int16)((_ReadData[(int)rspro_address_t.aAveragePeriod * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aAveragePeriod * 2]) / 10;
                data.AverageTemp    =    (float)(Int16)((_ReadData[(int)rspro_address_t.aAverageTemp * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aAverageTemp * 2]) / 10;
                data.MinTemp        =    (float)(Int16)((_ReadData[(int)rspro_address_t.aMinTemp * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aMinTemp * 2]) / 10;
                data.MaxTemp        =    (float)(Int16)((_ReadData[(int)rspro_address_t.aMaxTemp * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aMaxTemp * 2]) / 10;
                data.FilteredTemp   =    (float)(Int16)((_ReadData[(int)rspro_address_t.aFilteredTemp * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aFilteredTemp * 2]) / 10;
                data.Temperature    =    (float)(Int16)((_ReadData[(int)rspro_address_t.aUnfilteredTemp * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aUnfilteredTemp * 2]) / 10;
                data.SensorTemp     =    (float)(Int16)((_ReadData[(int)rspro_address_t.aSensorTemp * 2 + 1] << 8) + _ReadData[ (int)rspro_address_t.aSensorTemp * 2]) / 10;
                data.Error          =    (UInt16)((_ReadData[(int)rspro_address_t.aError * 2 + 1] << 8) + _ReadData[(int)rspro_address_t.aError * 2]);
                // VoltageRange alone uses BitConverter; on a little-endian machine it agrees with
                // the manual low-byte-first decoding above.
                data.VoltageRange   = BitConverter.ToUInt16(_ReadData, 2 * (int)rspro_address_t.aVoltageRange);

                // Range 2 maps back to selection 1, the reverse of SetOutputSelect.
                if (data.VoltageRange == 0x0002)
                {
                    data.OutputSelect = 0x0001;
                }
                else
                {
                    data.OutputSelect = 0x0000;
                }

                data_valid = true;
                // A successful read means _ReadData now reflects any finished main-block write, so
                // this flag can drop.
                _PostWritePending = false;

                // The hybrid-mode write is issued only from here and from ProcessCal, after both
                // post-write flags have cleared and _WritePending is 0. SetToHybridMode clears
                // _PauseRequestPending, so this fires once per armed request.
                if (!WritePending() && _PauseRequestPending)
                {
                    SetToHybridMode();
                }
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // After 10 failures the values become zero or null and data_valid becomes false.
                // Get then returns those values, and Calibrate's cast of data.Transmissivity
                // throws.
                data.SenType = 0;
                data.SenFOV = 0;
                data.SerialNo = 0;
                data.ModbusAddr = 0;
                data.ReflectedOnOff = 0;
                data.ReflectedTemp      = null;
                data.Emissivity         = null;
                data.Transmissivity     = null;
                data.T_Low              = null;
                data.T_High             = null;
                data.HoldMode           = ProcessingType.HoldOff;
                data.HoldPeriod         = null;
                data.AveragePeriod      = null;
                data.AverageTemp        = null;
                data.MinTemp            = null;
                data.MaxTemp            = null;
                data.FilteredTemp       = null;
                data.Temperature        = null;
                data.SensorTemp         = null;
                data.Error              = 0;

                data_valid = false;
            }
            return 0;
        }

        protected UInt32 ProcessCal(UInt32 arg)
        {
            // Runs after each calibration read. On success it decodes floats and 32-bit counts
            // from _CalReadData at offsets relative to 0x0090, written here as 144; for aGain that
            // is (0x96 - 144) * 2 = 12.
            if (_RequestList.FailCount() == 0)
            {
                caldata.V_OTS = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aV_OTS1 * 2 - 144 * 2);
                caldata.V_OTS2 = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aV_OTS2 * 2 - 144 * 2);
                caldata.kO = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.akO * 2 - 144 * 2);
                caldata.Gain = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aGain * 2 - 144 * 2);
                caldata.Offset = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aOffset * 2 - 144 * 2);
                caldata.Revision = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aRevision * 2 - 144 * 2);
                caldata.DACA_Lo = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aDACA_Lo * 2 - 144 * 2);
                caldata.DACA_Hi = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aDACA_Hi * 2 - 144 * 2);
                caldata.DACB_Lo = BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aDACB_Lo * 2 - 144 * 2);
                caldata.DACB_Hi= BitConverter.ToSingle(_CalReadData, (int)rspro_cal_address_t.aDACB_Hi * 2 - 144 * 2);
                caldata.OutputMode= BitConverter.ToUInt32(_CalReadData, (int)rspro_cal_address_t.aOutputMode * 2 - 144 * 2);
                caldata.FailCount = BitConverter.ToUInt32(_CalReadData, (int)rspro_cal_address_t.aFailCount * 2 - 144 * 2);
                caldata.SuccessCount = BitConverter.ToUInt32(_CalReadData, (int)rspro_cal_address_t.aSuccessCount * 2 - 144 * 2);

                // As in Process, the calibration buffer now reflects any finished calibration
                // write.
                _CalPostWritePending = false;

                if (!WritePending() && _PauseRequestPending)
                {
                    SetToHybridMode();
                }
            }
            else if (_RequestList.Status() == Interface_Status.StatusException) // unlocking will have raised an exception, find which error and correct.
            {
                // Re-unlock calibration
                InterfaceRequest req;
                // The exception status is checked before the fail count. In that case caldata is
                // kept and a fresh unlock write is queued next in line; it carries only the
                // address2 fields, and with onfinish null no counter changes. Each calibration
                // read that ends in an exception queues another unlock.
                req = new InterfaceRequest();
                req.command = (byte)Interface_Commands.WriteMultipleRegisters;
                req.slave = _SlaveAddress;
                req.address2 = (byte)rspro_unlock_address_t.aMode;
                req.data2 = _UnlockWriteData;
                req.index2 = 0;
                req.quantity2 = rspro_unlock_memory_size / 2;
                req.onfinish = null;
                req.repeat = false;
                req.attempt = 0;
                _RequestList.InsertNext(req);
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Reached only after 10 failures without an exception status: the floats become
                // null, and OutputMode and both counts become 0.
                caldata.V_OTS = null;
                caldata.V_OTS2 = null;
                caldata.kO = null;
                caldata.Gain = null;
                caldata.Offset = null;
                caldata.Revision = null;
                caldata.DACA_Lo = null;
                caldata.DACA_Hi = null;
                caldata.DACB_Lo = null;
                caldata.DACB_Hi = null;
                caldata.OutputMode = 0;
                caldata.FailCount = 0;
                caldata.SuccessCount = 0;
            }
            return 0;
        }

        /// <summary>
        /// Returns false and changes nothing; the constructor ignores the result.
        /// </summary>
        protected bool _CopyAlarms()
        {
            // No alarms
            return false;
        }
    }
}
