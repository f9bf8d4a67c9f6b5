/*
 * Polls one Modbus slave that holds temperature readings and measurement settings, and applies
 * setting changes to it. Reading is a chain of steps held in read_loop. SetupRead queues the
 * request for the current step on the shared request list. When that request finishes, Process
 * calls ProcessRead, which decodes the returned bytes into the public data object and queues the
 * next step. After one-time reads of firmware and serial settings, the chain cycles for as long as
 * requests succeed, and it inserts single-register writes that force some settings to fixed
 * values. Command turns caller changes into scaled register writes. Their completion callbacks
 * keep a pending counter and an error flag that callers poll through Command.
 */
using System;

namespace RalsaRo
{
    /// <summary>
    /// Device class for one slave address. The constructor starts the read chain, and each
    /// completed request queues the next one, so nothing else needs to drive polling.
    /// </summary>
    public class PelbemexPyroCube : GenericModbusDevice
    {
        /// <summary>
        /// Byte offsets into _ReadData and _WriteData, two bytes per register. Registers fetched by
        /// one multi-register read sit side by side. For example, the six-register read at AlarmHi
        /// fills offsets 8 to 19, covering AlarmHi, AlarmLo, PeakHold, SampleHold, AveragePeriod
        /// and Lamp in the same order as addresses 288 to 293.
        /// </summary>
        protected enum pyrocube_index_t
        {
            iTemperature = 0,
            iStatus = 2,
            iFilteredTemp = 4,
            iEmissivity = 6,
            iAlarmHi = 8,
            iAlarmLo = 10,
            iPeakHold = 12,
            iSampleHold = 14,
            iAveragePeriod = 16,
            iLamp = 18,
            iExtPinFunction = 20,
            iLaserOnOff = 22,
            iReflectedOnOff = 24,
            iAlarmHysteresis = 26,
            iAlarmMode = 28,
            iJudgementSwitching = 30,
            iPeakHoldResetType = 32,
            iPeakHoldResetTime = 34,
            iPeakHoldDischargeLevel = 36,
            iOutputTemp = 38,
            iPeakHoldPolarity = 40,
            iSampleHoldOutput = 42,
            iSampleHoldPolarity = 44,
            iOutputType = 46,
            iT_High = 48,
            iT_Low = 50,
            iPolarityOnError = 52,
            iCorrectionGain = 54,
            iCorrectionOffset = 56,
            iBaudRate = 58,
            iParity = 60,
            iStopBits = 62,
            iEmissivitySaved = 64,
            iEmissivityUnsaved = 66,
            iAutoEmissivity = 68,
            iReflectedValue = 70,
            iReflectionValueUnsaved = 72,
            iAutoReflection = 74,
            iInitialisation = 76,
            iFirmware = 78,
            iRangeMax = 80,
            iRangeMin = 82,
            iAveragePeriodMin = 84,
            iTrial = 86,
        }
    /// <summary>
    /// Modbus register addresses matching the offsets above. A multi-register read may only span a
    /// run of consecutive addresses. For example, 524 to 535 is one run of twelve, while 535 to 539
    /// has a gap, so CorrectionGain needs its own request.
    /// </summary>
    protected enum pyrocube_address_t
        {
            aTemperature = 256,
            aStatus = 257,
            aFilteredTemp = 258,
            aEmissivity = 259,
            aAlarmHi = 288,
            aAlarmLo = 289,
            aPeakHold = 290,
            aSampleHold = 291,
            aAveragePeriod = 292,
            aLamp = 293,
            aExtPinFunction = 513,
            aLaserOnOff = 514,
            aReflectedOnOff = 520,
            aAlarmHysteresis = 521,
            aAlarmMode = 522,
            aJudgementSwitching = 524,
            aPeakHoldResetType = 525,
            aPeakHoldResetTime = 526,
            aPeakHoldDischargeLevel = 527,
            aOutputTemp = 528,
            aPeakHoldPolarity = 529,
            aSampleHoldOutput = 530,
            aSampleHoldPolarity = 531,
            aOutputType = 532,
            aT_High = 533,
            aT_Low = 534,
            aPolarityOnError = 535,
            aCorrectionGain = 539,
            aCorrectionOffset = 540,
            aBaudRate = 542,
            aParity = 543,
            aStopBits = 544,
            aEmissivitySaved = 768,
            aEmissivityUnsaved = 769,
            aAutoEmissivity = 770,
            aReflectedValue = 771,
            aReflectionValueUnsaved = 772,
            aAutoReflection = 773,
            aInitialisation = 774,
            aFirmware = 64,
            aRangeMax = 1043,
            aRangeMin = 1044,
            aAveragePeriodMin = 1045, 
            aTrial = 1024
        }
    /// <summary>
    /// Limits that Get returns to callers by name. The write methods below encode whatever they are
    /// given without checking against these.
    /// </summary>
    private const float EmissivityMin = (float)0.05;
        private const float EmissivityMax = (float)1.0;
        private const float ReflectedValueMin = (float)-1999;
        private const float ReflectedValueMax = (float)9999;
        /// <summary>
        /// Evaluates to 86 + 2 = 88 bytes, which is just enough to hold the last register at offset
        /// 86 together with its high byte.
        /// </summary>
        private const int pyrocube_memory_size = (int)pyrocube_index_t.iTrial + sizeof(UInt16);
        
        /// <summary>
        /// Shared raw register buffers, little-endian per register: the low byte is at the offset
        /// and the high byte at offset + 1. Read requests fill _ReadData. Write methods stage their
        /// bytes in _WriteData at each register's own offset, so writes to different registers
        /// queued together don't share bytes.
        /// </summary>
        protected byte[] _ReadData, _WriteData;
        /// <summary>
        /// Decoded values, filled by ProcessRead and read back by Get.
        /// </summary>
        public pyrocube_t data;
        /// <summary>
        /// Count of queued write requests not yet finished. It goes up once for each request queued
        /// and down in ProcessWrite, either on success or once it gives up at five failures.
        /// </summary>
        protected int _WritePending;
        /// <summary>
        /// Set by each completed write and cleared by the next successful read callback.
        /// WritePending therefore stays true until a read has finished after the last write.
        /// </summary>
        protected bool _PostWritePending;
        /// <summary>
        /// Set by ProcessWrite when a write gives up. WriteError reports it once and then clears
        /// it.
        /// </summary>
        protected bool _WriteError;

        /// <summary>
        /// Current step of the read chain. ProcessRead dispatches on it, and each case sets it
        /// before calling SetupRead for the following step.
        /// </summary>
        protected int read_loop;
        /// <summary>
        /// Added to the trial register address in step 15 and increased by one each time that step
        /// completes. Within WriteCorrection, the parameter of the same name hides this field.
        /// </summary>
        protected int Offset;

        /// <summary>
        /// Sets up the empty data object and both buffers, then queues step 0. Each later step is
        /// queued from completion callbacks.
        /// </summary>
        public PelbemexPyroCube(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            id = OEM_Info.OEM.PyroCube;
            // Stays false until ProcessRead finishes step 10, meaning the first full pass of the
            // chain is done.
            data_valid = false;
            
            data = new pyrocube_t();

            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;

            _ReadData = new byte[pyrocube_memory_size];
            _WriteData = new byte[pyrocube_memory_size];

            read_loop = 0;

            SetupRead(read_loop);
        }

        /// <summary>
        /// The finalizer detaches this slave address from the shared request list, so no further
        /// requests for it are served.
        /// </summary>
        ~PelbemexPyroCube()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
        }

        /// <summary>
        /// Builds and queues the single request for a chain step. Steps 0 to 10 and 15 read holding
        /// registers into _ReadData at the matching offset and are appended with InsertAtEnd. Steps
        /// 11 to 14 first stage a fixed value in _WriteData and then queue a single-register write
        /// with InsertNext. Every request finishes into Process, so writes made here advance the
        /// chain just like reads do.
        /// </summary>
        protected void SetupRead(int loop)
        {
            switch (loop)
            {
                // An unmatched step queues nothing, and with no request in flight the chain stops.
                default: break;
                case 0:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aFirmware;
                // One register, read once at start-up.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iFirmware; request.quantity1 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 1:
                {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aBaudRate;
                // Three consecutive registers, 542 to 544, filling offsets 58, 60 and 62 for baud
                // rate, parity and stop bits.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iBaudRate; request.quantity1 = 3;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 2:
                {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        // Fetches RangeMax, RangeMin and AveragePeriodMin (1043 to 1045).
                        // ProcessRead(2) decodes none of them. They are decoded in ProcessRead(3),
                        // which relies on these bytes still being in _ReadData after step 3's
                        // read.
                        request.address1 = (ushort)pyrocube_address_t.aRangeMax;
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iRangeMax; request.quantity1 = 3;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 3:
                {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        // Two registers, 539 and 540, for gain and offset. They are decoded
                        // together with the range bytes from step 2.
                        request.address1 = (ushort)pyrocube_address_t.aCorrectionGain;
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iCorrectionGain; request.quantity1 = 2;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 4:
                {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aExtPinFunction;
                // Reads ExtPinFunction and LaserOnOff (513 and 514). ProcessRead(4) uses the first
                // to decide whether step 11 runs.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iExtPinFunction; request.quantity1 = 2;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 5:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aTemperature;
                // Four registers, 256 to 259: temperature, status, filtered temperature and
                // emissivity, at offsets 0 to 6.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iTemperature; request.quantity1 = 4;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 6:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aAlarmHi;
                // Six registers, 288 to 293, from AlarmHi through Lamp.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iAlarmHi; request.quantity1 = 6;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 7:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aReflectedOnOff;
                // Three registers, 520 to 522: ReflectedOnOff, AlarmHysteresis and AlarmMode.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iReflectedOnOff; request.quantity1 = 3;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 8:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aJudgementSwitching;
                // Twelve registers, 524 to 535, from JudgementSwitching through PolarityOnError,
                // filling offsets 30 to 52.
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iJudgementSwitching; request.quantity1 = 12;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 9:
                    {
                        InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                        request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aEmissivitySaved;
                        // Saved and unsaved emissivity, 768 and 769.
                        request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iEmissivitySaved; request.quantity1 = 2;
                        request.onfinish = new InterfaceRequestFunction(Process);
                        request.repeat = false;
                        request.attempt = 0;
                        _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 10:
                    {
                        InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                        request.slave = _SlaveAddress;
                        request.address1 = (ushort)pyrocube_address_t.aReflectedValue;
                        // Saved reflected value and unsaved reflection value, 771 and 772.
                        request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iReflectedValue; request.quantity1 = 2;
                        request.onfinish = new InterfaceRequestFunction(Process);
                        request.repeat = false;
                        request.attempt = 0;
                        _RequestList.InsertAtEnd(request);
                    }
                    break;
                case 11:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        // Stages a value of 0 for ExtPinFunction, low byte then high byte.
                        // ProcessRead(4) takes this step only when the value it read was nonzero.
                        _WriteData[(int)pyrocube_index_t.iExtPinFunction] = 0; _WriteData[(int)pyrocube_index_t.iExtPinFunction + 1] = 0;
                        request.command = (byte)Interface_Commands.PresetSingleRegister;
                request.slave = _SlaveAddress;
                        request.address2 = (ushort)pyrocube_address_t.aExtPinFunction;
                request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iExtPinFunction; request.quantity2 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                // Inserted with InsertNext rather than InsertAtEnd, the method the polling reads
                // use. Its completion still goes to Process, so ProcessRead(11) resumes the chain
                // at step 5.
                _RequestList.InsertNext(request);
                    }
                    break;
                case 12:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        // Stages a value of 1 for LaserOnOff. ProcessRead(12) then resumes at step
                        // 5.
                        _WriteData[(int)pyrocube_index_t.iLaserOnOff] = 1; _WriteData[(int)pyrocube_index_t.iLaserOnOff + 1] = 0;
                        request.command = (byte)Interface_Commands.PresetSingleRegister;
                request.slave = _SlaveAddress;
                        request.address2 = (ushort)pyrocube_address_t.aLaserOnOff;
                request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iLaserOnOff; request.quantity2 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertNext(request);
                    }
                    break;
                case 13:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        // Stages 0 for SampleHold. ProcessRead(4) queues this step when step 6
                        // read a nonzero SampleHold, and completion resumes at step 7.
                        _WriteData[(int)pyrocube_index_t.iSampleHold] = 0; _WriteData[(int)pyrocube_index_t.iSampleHold + 1] = 0;
                        request.command = (byte)Interface_Commands.PresetSingleRegister;
                request.slave = _SlaveAddress;
                        request.address2 = (ushort)pyrocube_address_t.aSampleHold;
                request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iSampleHold; request.quantity2 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertNext(request);
                    }
                    break;
                case 14:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        // Stages 0 for PeakHoldResetType. This step is queued when step 8 read a
                        // reset type of 1, and completion resumes at step 9.
                        _WriteData[(int)pyrocube_index_t.iPeakHoldResetType] = 0; _WriteData[(int)pyrocube_index_t.iPeakHoldResetType + 1] = 0;
                        request.command = (byte)Interface_Commands.PresetSingleRegister;
                request.slave = _SlaveAddress;
                        request.address2 = (ushort)pyrocube_address_t.aPeakHoldResetType;
                request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iPeakHoldResetType; request.quantity2 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertNext(request);
                    }
                    break;
                case 15:
                    {
                InterfaceRequest request = new InterfaceRequest();
                        request.command = (byte)Interface_Commands.ReadHoldingRegisters;
                request.slave = _SlaveAddress;
                        // Reads the register at 1024 + Offset into offset 86. Because
                        // ProcessRead(15) increases Offset, each pass through this step reads the
                        // next address up, for example 1024, then 1025, then 1026.
                        request.address1 = (ushort)(pyrocube_address_t.aTrial + Offset);
                request.data1 = _ReadData; request.index1 = (int)pyrocube_index_t.iTrial; request.quantity1 = 1;
                request.onfinish = new InterfaceRequestFunction(Process);
                request.repeat = false;
                request.attempt = 0;
                _RequestList.InsertAtEnd(request);
            }
                    break;
            }
        }

        /// <summary>
        /// Decodes the bytes returned for the given step into data, then queues the next step.
        /// Signed registers go through ToInt16 and a divisor, so raw 253 becomes 25.3 with a
        /// divisor of 10. Flags and codes are read as UInt16. Steps 2 to 10 form the repeating
        /// loop, with steps 11, 13 and 14 inserted when a read value needs forcing. Process calls
        /// this only after a request succeeds.
        /// </summary>
        protected void ProcessRead(int loop)
        {
            switch (loop)
            {
                default:
                    {
                    };
                    break;
                case 0:
                    {
                        // Reads four bytes starting at the firmware offset as one unsigned value.
                        data.Firmware = BitConverter.ToUInt32(_ReadData, (int)pyrocube_index_t.iFirmware);
                        read_loop = 1; SetupRead(read_loop);
                };
                break;
                case 1:
                    {
                        // Serial settings are kept as raw codes without translation. Like
                        // firmware, they are read only on the first pass, because step 10 loops
                        // back to step 2.
                        data.BaudRate = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iBaudRate);
                        data.Parity = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iParity);
                        data.StopBits = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iStopBits);
                        read_loop = 2; SetupRead(read_loop);
            };
            break;
        case 2:
            {
                        // Nothing from step 2 is decoded here. Its range bytes wait in _ReadData
                        // until step 3 finishes.
                        read_loop = 3; SetupRead(read_loop);
            };
            break;
        case 3:
            {
                        // Only the low byte of the register is used. Codes 0 to 14 map to periods
                        // from 0.0001 s to 5 s, and any higher code gives 10 s. For example, code
                        // 9 gives 0.1 s.
                        switch (_ReadData[(int)pyrocube_index_t.iAveragePeriodMin])
                        {
                            case 0: data.AveragePeriodMin = (float)0.0001; break;
                            case 1: data.AveragePeriodMin = (float)0.0002; break;
                            case 2: data.AveragePeriodMin = (float)0.0005; break;
                            case 3: data.AveragePeriodMin = (float)0.001; break;
                            case 4: data.AveragePeriodMin = (float)0.002; break;
                            case 5: data.AveragePeriodMin = (float)0.005; break;
                            case 6: data.AveragePeriodMin = (float)0.01; break;
                            case 7: data.AveragePeriodMin = (float)0.02; break;
                            case 8: data.AveragePeriodMin = (float)0.05; break;
                            case 9: data.AveragePeriodMin = (float)0.1; break;
                            case 10: data.AveragePeriodMin = (float)0.2; break;
                            case 11: data.AveragePeriodMin = (float)0.5; break;
                            case 12: data.AveragePeriodMin = (float)1.0; break;
                            case 13: data.AveragePeriodMin = (float)2.0; break;
                            case 14: data.AveragePeriodMin = (float)5.0; break;
                            default: data.AveragePeriodMin = (float)10.0; break;
            }

                        // Range limits are signed tenths, so raw -200 gives -20.0. These values
                        // must be in place before step 5, which clamps temperatures to RangeMin.
                        data.RangeMin = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iRangeMin) / (float)10.0;
                        data.RangeMax = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iRangeMax) / (float)10.0;
                        // Gain is in thousandths, so raw 1250 gives 1.25. Offset is in signed
                        // tenths, so raw -25 gives -2.5.
                        data.CorrectionGain = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iCorrectionGain) / (float)1000.0;
                        data.CorrectionOffset = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iCorrectionOffset) / (float)10.0;
                        read_loop = 4; SetupRead(read_loop);
            };
            break;
        case 4:
            {
                        data.ExtPinFunction = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iExtPinFunction);
                        data.LaserOnOff = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iLaserOnOff);

                        // A nonzero ExtPinFunction sends the chain through step 11, which writes
                        // it back to 0 before continuing at step 5. A zero value goes straight to
                        // step 5.
                        if (data.ExtPinFunction != 0)
                        {
                            read_loop = 11; SetupRead(read_loop);
                        }
                        else
                        {
                            read_loop = 5; SetupRead(read_loop);
                        }
            };
                    break;
                case 5:
                    {
                        // Both temperatures are signed tenths, so raw 1234 gives 123.4.
                        data.Temperature = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iTemperature) / (float)10.0;
                        data.FilteredTemp = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iFilteredTemp) / (float)10.0;

                        // Readings below RangeMin are raised to RangeMin. For example, with
                        // RangeMin 0.0, a raw -15 (-1.5) is reported as 0.0. Readings above
                        // RangeMax are left as they are.
                        if (data.FilteredTemp < data.RangeMin) data.FilteredTemp = data.RangeMin;
                        if (data.Temperature < data.RangeMin) data.Temperature = data.RangeMin;

                        // Emissivity is in thousandths, so raw 950 gives 0.95.
                        data.Emissivity = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iEmissivity) / (float)1000.0;
                        data.Status = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iStatus);
                        // CheckAlarms returns false, and the result isn't used.
                        CheckAlarms();
                        read_loop = 6; SetupRead(read_loop);
            };
                    break;
                case 6:
                    {
                        // Alarm limits are signed tenths. PeakHold and SampleHold are raw flags.
                        data.AlarmHi = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iAlarmHi) / (float)10.0;
                        data.AlarmLo = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iAlarmLo) / (float)10.0;
                        data.PeakHold = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iPeakHold);
                        data.SampleHold = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iSampleHold);
                        // Same code table as AveragePeriodMin in step 3, again using only the low
                        // byte.
                        switch (_ReadData[(int)pyrocube_index_t.iAveragePeriod])
                        {
                            case 0: data.AveragePeriod = (float)0.0001; break;
                            case 1: data.AveragePeriod = (float)0.0002; break;
                            case 2: data.AveragePeriod = (float)0.0005; break;
                            case 3: data.AveragePeriod = (float)0.001; break;
                            case 4: data.AveragePeriod = (float)0.002; break;
                            case 5: data.AveragePeriod = (float)0.005; break;
                            case 6: data.AveragePeriod = (float)0.01; break;
                            case 7: data.AveragePeriod = (float)0.02; break;
                            case 8: data.AveragePeriod = (float)0.05; break;
                            case 9: data.AveragePeriod = (float)0.1; break;
                            case 10: data.AveragePeriod = (float)0.2; break;
                            case 11: data.AveragePeriod = (float)0.5; break;
                            case 12: data.AveragePeriod = (float)1.0; break;
                            case 13: data.AveragePeriod = (float)2.0; break;
                            case 14: data.AveragePeriod = (float)5.0; break;
                            default: data.AveragePeriod = (float)10.0; break;
                        }
                        data.Lamp = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iLamp);

                        // A nonzero SampleHold sends the chain through step 13, which writes it
                        // back to 0 before step 7.
                        if (data.SampleHold != 0)
                        {
                            read_loop = 13; SetupRead(read_loop);
                        }
                        else
                        {
                            read_loop = 7; SetupRead(read_loop);
                        }
            };
            break;
        case 7:
            {
                        data.ReflectedOnOff = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iReflectedOnOff);
                        // Hysteresis is in signed tenths, so raw 15 gives 1.5.
                        data.AlarmHysteresis = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iAlarmHysteresis) / (float)10.0;
                        data.AlarmMode = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iAlarmMode);
                        read_loop = 8; SetupRead(read_loop);
            };
                    break;
                case 8:
                    {
                        data.JudgementSwitching = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iJudgementSwitching);
                        data.PeakHoldResetType = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iPeakHoldResetType);
                        // Reset time is signed hundredths, so raw 150 gives 1.5. The discharge
                        // level below is read unsigned, so raw values up to 65535 give up to
                        // 655.35.
                        data.PeakHoldResetTime = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iPeakHoldResetTime) / (float)100.0;
                        data.PeakHoldDischargeLevel = (float)BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iPeakHoldDischargeLevel) / (float)100.0;
                        data.OutputTemp = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iOutputTemp);
                        data.PeakHoldPolarity = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iPeakHoldPolarity);
                        data.SampleHoldOutput = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iSampleHoldOutput);
                        data.SampleHoldPolarity = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iSampleHoldPolarity);
                        data.OutputType = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iOutputType);
                        // Output range ends are signed tenths, matching the scaling
                        // WriteTemperatureRange uses.
                        data.T_High = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iT_High) / (float)10.0;
                        data.T_Low = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iT_Low) / (float)10.0;
                        data.PolarityOnError = BitConverter.ToUInt16(_ReadData, (int)pyrocube_index_t.iPolarityOnError);

                        // A reset type of exactly 1 sends the chain through step 14, which writes
                        // 0 before step 9. Any other value goes straight to step 9.
                        if (data.PeakHoldResetType == 1)
                        {
                            read_loop = 14; SetupRead(read_loop);
                        }
                        else
                        {
                            read_loop = 9; SetupRead(read_loop);
                        }
            };
                    break;
                case 9:
                    {
                        // Saved and unsaved emissivity are both thousandths, like the live
                        // emissivity in step 5.
                        data.EmissivitySaved = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iEmissivitySaved) / (float)1000.0;
                        data.EmissivityUnsaved = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iEmissivityUnsaved) / (float)1000.0;
                        read_loop = 10; SetupRead(read_loop);
            };
                    break;
                case 10:
                    {
                        // The reflected value is kept in whole units with no divisor.
                        // WriteCompensation writes it back the same way, as a truncated Int16.
                        data.ReflectedValue = (float)BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iReflectedValue);
                        data.ReflectionValueUnsaved = BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iReflectionValueUnsaved);
                        // Set here and nowhere else in the read chain. It is cleared again in
                        // Process after ten failures.
                        data_valid = true;
                        // Loops back to step 2. Steps 0 and 1 run only once, and range and
                        // correction are refreshed on every pass.
                        read_loop = 2; SetupRead(read_loop);
            };
                    break;
                case 15:
                    {
                        // Decodes the trial register, moves Offset to the next address, and
                        // returns to the main loop at step 2.
                        double lclData = BitConverter.ToInt16(_ReadData, (int)pyrocube_index_t.iTrial);
                        this.Offset += 1;
                        read_loop = 2;
                        SetupRead(read_loop);
            };
                    break;
                // The write steps decode nothing. Each one resumes the loop at the step after the
                // read that triggered it.
                case 11:
                    {
                        read_loop = 5; SetupRead(read_loop);
            };
                    break;
                case 12:
                    {
                        read_loop = 5; SetupRead(read_loop);
            };
                    break;
                case 13:
                    {
                        read_loop = 7; SetupRead(read_loop);
            };
            break;
                case 14:
                    {
                        read_loop = 9; SetupRead(read_loop);
            };
            break;
    };
}

         /// <summary>
         /// Queues one write of the laser register. Completion goes to ProcessWrite, not Process,
         /// so it doesn't move the read chain.
         /// </summary>
         protected void WriteLaserOnOff(UInt16 LaserOnOff)
        {
            // Stores the value shifted left one bit in the low byte, so 1 becomes 2 and 0 stays 0.
            // Bits pushed past bit 7 are lost in the byte cast, and the high byte is always 0.
            _WriteData[(int)pyrocube_index_t.iLaserOnOff] = (byte)(LaserOnOff <<1);
            _WriteData[(int)pyrocube_index_t.iLaserOnOff + 1] = 0;

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iLaserOnOff;
            request.address2 = (ushort)pyrocube_address_t.aLaserOnOff;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            // Counted before queueing, so a caller polling WritePending sees true as soon as this
            // method returns.
            _WritePending++;

            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Stages three registers, saved emissivity, reflected value and the reflected on/off flag,
        /// then queues one single-register write for each. Each write adds one to _WritePending, so
        /// three ProcessWrite completions are needed to bring the counter back down.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedValue, bool ReflectedTempEnable)
        {
            // Emissivity is encoded as thousandths rounded to nearest, with midpoints going to
            // even. For example, 0.95 gives 950 (0x03B6), stored as 0xB6 then 0x03.
            _WriteData[(int)pyrocube_index_t.iEmissivitySaved] = (byte)(UInt16)Math.Round(Emissivity * (float)1000.0);
            _WriteData[(int)pyrocube_index_t.iEmissivitySaved + 1] = (byte)((UInt16)Math.Round(Emissivity * (float)1000.0) >> 8);

            // The Int16 cast truncates toward zero, so -20.7 gives -20. As UInt16 that is 65516
            // (0xFFEC), stored as 0xEC then 0xFF.
            _WriteData[(int)pyrocube_index_t.iReflectedValue] = (byte)(UInt16)(Int16)ReflectedValue;
            _WriteData[(int)pyrocube_index_t.iReflectedValue + 1] = (byte)((UInt16)(Int16)ReflectedValue >> 8);

            // The flag register holds 1 for enabled and 0 for disabled, with the high byte 0.
            if (ReflectedTempEnable)
            {
                _WriteData[(int)pyrocube_index_t.iReflectedOnOff] = 1;
                _WriteData[(int)pyrocube_index_t.iReflectedOnOff + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyrocube_index_t.iReflectedOnOff] = 0;
                _WriteData[(int)pyrocube_index_t.iReflectedOnOff + 1] = 0;
            }

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iEmissivitySaved;
            request.address2 = (ushort)pyrocube_address_t.aEmissivitySaved;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);

            InterfaceRequest request2 = new InterfaceRequest();
            request2.slave = _SlaveAddress;
            request2.command = (byte)Interface_Commands.PresetSingleRegister;
            request2.data2 = _WriteData; request2.index2 = (int)pyrocube_index_t.iReflectedValue;
            request2.address2 = (ushort)pyrocube_address_t.aReflectedValue;
            request2.quantity2 = 1;
            request2.repeat = false;
            request2.attempt = 0;
            request2.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request2);

            InterfaceRequest request3 = new InterfaceRequest();
            request3.slave = _SlaveAddress;
            request3.command = (byte)Interface_Commands.PresetSingleRegister;
            request3.data2 = _WriteData; request3.index2 = (int)pyrocube_index_t.iReflectedOnOff;
            request3.address2 = (ushort)pyrocube_address_t.aReflectedOnOff;
            request3.quantity2 = 1;
            request3.repeat = false;
            request3.attempt = 0;
            request3.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request3);
        }

        /// <summary>
        /// Stages the high and low output-range temperatures as signed tenths and queues one write
        /// for each, adding two to _WritePending.
        /// </summary>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            // For example, 1200.0 gives 12000 (0x2EE0), stored as 0xE0 then 0x2E. A negative low
            // limit such as -10.0 gives -100, stored as 0x9C then 0xFF because the shift keeps the
            // sign.
            _WriteData[(int)pyrocube_index_t.iT_High] = (byte)(Int16)Math.Round(T_High * (float)10.0);
            _WriteData[(int)pyrocube_index_t.iT_High+ 1] = (byte)((Int16)Math.Round(T_High * (float)10.0) >> 8);
            
            _WriteData[(int)pyrocube_index_t.iT_Low] = (byte)(Int16)Math.Round(T_Low*(float)10.0);
            _WriteData[(int)pyrocube_index_t.iT_Low+ 1] = (byte)((Int16)Math.Round(T_Low*(float)10.0) >> 8);
            
            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iT_High;
            request.address2 = (ushort)pyrocube_address_t.aT_High;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);

            InterfaceRequest request2 = new InterfaceRequest();
            request2.slave = _SlaveAddress;
            request2.command = (byte)Interface_Commands.PresetSingleRegister;
            request2.data2 = _WriteData; request2.index2 = (int)pyrocube_index_t.iT_Low;
            request2.address2 = (ushort)pyrocube_address_t.aT_Low;
            request2.quantity2 = 1;
            request2.repeat = false;
            request2.attempt = 0;
            request2.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request2);
        }

        /// <summary>
        /// Stages gain as thousandths and offset as signed tenths, then queues one write for each.
        /// The parameter Offset here is the caller's value, not the field used by step 15.
        /// </summary>
        protected void WriteCorrection(float Gain, float Offset)
        {
            // For example, a gain of 1.25 gives 1250 (0x04E2). An offset of -2.5 gives -25, which
            // becomes 0xFFE7 after the Int16-to-UInt16 cast, stored as 0xE7 then 0xFF.
            _WriteData[(int)pyrocube_index_t.iCorrectionGain] = (byte)(UInt16)Math.Round(Gain * (float)1000.0);
            _WriteData[(int)pyrocube_index_t.iCorrectionGain + 1] = (byte)((UInt16)Math.Round(Gain * (float)1000.0) >> 8);

            _WriteData[(int)pyrocube_index_t.iCorrectionOffset] = (byte)(UInt16)(Int16)Math.Round(Offset * (float)10.0);
            _WriteData[(int)pyrocube_index_t.iCorrectionOffset + 1] = (byte)((UInt16)(Int16)Math.Round(Offset * (float)10.0) >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iCorrectionGain;
            request.address2 = (ushort)pyrocube_address_t.aCorrectionGain;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);

            InterfaceRequest request2 = new InterfaceRequest();
            request2.slave = _SlaveAddress;
            request2.command = (byte)Interface_Commands.PresetSingleRegister;
            request2.data2 = _WriteData; request2.index2 = (int)pyrocube_index_t.iCorrectionOffset;
            request2.address2 = (ushort)pyrocube_address_t.aCorrectionOffset;
            request2.quantity2 = 1;
            request2.repeat = false;
            request2.attempt = 0;
            request2.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request2);
        }

        /// <summary>
        /// Writes the given code unchanged, low byte then high byte, as one request.
        /// </summary>
        protected void WritePolarityOnError(UInt16 Polarity)
        {
            _WriteData[(int)pyrocube_index_t.iPolarityOnError] = (byte)Polarity;
            _WriteData[(int)pyrocube_index_t.iPolarityOnError + 1] = (byte)(Polarity >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iPolarityOnError;
            request.address2 = (ushort)pyrocube_address_t.aPolarityOnError;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

           _WritePending++;

           _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Maps any nonzero input to 2 and zero to 0, so callers can pass a plain on/off value.
        /// </summary>
        protected void WriteOutputTemp(UInt16 OutputTemp)
        {
            if (OutputTemp == 0)
            {
                _WriteData[(int)pyrocube_index_t.iOutputTemp] = 0;
            }
            else
            {
                _WriteData[(int)pyrocube_index_t.iOutputTemp] = 2;
            }

            _WriteData[(int)pyrocube_index_t.iOutputTemp + 1] = 0;

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iOutputTemp;
            request.address2 = (ushort)pyrocube_address_t.aOutputTemp;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Writes the given code unchanged as one register.
        /// </summary>
        protected void WriteOutputType(UInt16 OutputType)
        {
            _WriteData[(int)pyrocube_index_t.iOutputType] = (byte)OutputType;
            _WriteData[(int)pyrocube_index_t.iOutputType + 1] = (byte)(OutputType >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iOutputType;
            request.address2 = (ushort)pyrocube_address_t.aOutputType;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Converts a period in seconds to the device's code 0 to 14. Each threshold sits about ten
        /// percent above its step, so near values round to the nearest listed period. For example,
        /// 0.3 s passes 0.22 but not 0.55 and gives code 11 (0.5 s). Anything above 2.2 s,
        /// including NaN, which fails every comparison, gives 14. Zero and negative inputs give 0.
        /// Code 15, which reading decodes as 10 s, is never written.
        /// </summary>
        protected void WriteAveraging(float AveragePeriod)
        {
            UInt16 AvPeer;
            if (AveragePeriod <= 0.00012)       AvPeer = 0;   //0.0001s
            else if (AveragePeriod <= 0.00022)  AvPeer = 1;   //0.0002s
            else if (AveragePeriod <= 0.00055)  AvPeer = 2;   //0.0005s
            else if (AveragePeriod <= 0.0011)   AvPeer = 3;   //0.001s
            else if (AveragePeriod <= 0.0022)   AvPeer = 4;   //0.002s
            else if (AveragePeriod <= 0.0055)   AvPeer = 5;   //0.005s
            else if (AveragePeriod <= 0.011)    AvPeer = 6;   //0.01s
            else if (AveragePeriod <= 0.022)    AvPeer = 7;   //0.02s
            else if (AveragePeriod <= 0.055)    AvPeer = 8;   //0.05s
            else if (AveragePeriod <= 0.11)     AvPeer = 9;   //0.1s
            else if (AveragePeriod <= 0.22)     AvPeer = 10;  //0.2s
            else if (AveragePeriod <= 0.55)     AvPeer = 11;  //0.5s
            else if (AveragePeriod <= 1.1)      AvPeer = 12;  //1s
            else if (AveragePeriod <= 2.2)      AvPeer = 13;  //2s
            else                                AvPeer = 14;  //5s   
            
            // The code never exceeds 14, so the high byte is always 0.
            _WriteData[(int)pyrocube_index_t.iAveragePeriod] = (byte)AvPeer;
            _WriteData[(int)pyrocube_index_t.iAveragePeriod + 1] = (byte)(AvPeer >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iAveragePeriod;
            request.address2 = (ushort)pyrocube_address_t.aAveragePeriod;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);
        }

        /// <summary>
        /// Queues four writes in this order: reset time, discharge level, reset type, and the hold
        /// enable flag. Each write adds one to _WritePending. Each register's bytes are staged in
        /// _WriteData just before its own request is built.
        /// </summary>
        protected void WritePeakHold(UInt16 reset_type, UInt16 hold_enable, float reset_time, float discharge_level)
        {
            // Reset time is in hundredths, so 1.5 s gives 150. The discharge level below uses the
            // same scaling, so 0.25 gives 25.
            _WriteData[(int)pyrocube_index_t.iPeakHoldResetTime] = (byte)((UInt16)Math.Round(reset_time * (float)100.0));
            _WriteData[(int)pyrocube_index_t.iPeakHoldResetTime + 1] = (byte)((UInt16)Math.Round(reset_time * (float)100.0) >> 8);

            InterfaceRequest request = new InterfaceRequest();
            request.slave = _SlaveAddress;
            request.command = (byte)Interface_Commands.PresetSingleRegister;
            request.data2 = _WriteData; request.index2 = (int)pyrocube_index_t.iPeakHoldResetTime;
            request.address2 = (ushort)pyrocube_address_t.aPeakHoldResetTime;
            request.quantity2 = 1;
            request.repeat = false;
            request.attempt = 0;
            request.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request);

            _WriteData[(int)pyrocube_index_t.iPeakHoldDischargeLevel] = (byte)((UInt16)Math.Round(discharge_level * (float)100.0));
            _WriteData[(int)pyrocube_index_t.iPeakHoldDischargeLevel + 1] = (byte)((UInt16)Math.Round(discharge_level * (float)100.0) >> 8);

            InterfaceRequest request2 = new InterfaceRequest();
            request2.slave = _SlaveAddress;
            request2.command = (byte)Interface_Commands.PresetSingleRegister;
            request2.data2 = _WriteData; request2.index2 = (int)pyrocube_index_t.iPeakHoldDischargeLevel;
            request2.address2 = (ushort)pyrocube_address_t.aPeakHoldDischargeLevel;
            request2.quantity2 = 1;
            request2.repeat = false;
            request2.attempt = 0;
            request2.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request2);

            // A reset type of 1 written here is reset to 0 by step 14 the next time the read loop
            // sees it.
            _WriteData[(int)pyrocube_index_t.iPeakHoldResetType] = (byte)reset_type;
            _WriteData[(int)pyrocube_index_t.iPeakHoldResetType + 1] = (byte)(reset_type >> 8);

            InterfaceRequest request3 = new InterfaceRequest();
            request3.slave = _SlaveAddress;
            request3.command = (byte)Interface_Commands.PresetSingleRegister;
            request3.data2 = _WriteData; request3.index2 = (int)pyrocube_index_t.iPeakHoldResetType;
            request3.address2 = (ushort)pyrocube_address_t.aPeakHoldResetType;
            request3.quantity2 = 1;
            request3.repeat = false;
            request3.attempt = 0;
            request3.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request3);

            _WriteData[(int)pyrocube_index_t.iPeakHold] = (byte)hold_enable;
            _WriteData[(int)pyrocube_index_t.iPeakHold + 1] = (byte)(hold_enable >> 8);

            InterfaceRequest request4 = new InterfaceRequest();
            request4.slave = _SlaveAddress;
            request4.command = (byte)Interface_Commands.PresetSingleRegister;
            request4.data2 = _WriteData; request4.index2 = (int)pyrocube_index_t.iPeakHold;
            request4.address2 = (ushort)pyrocube_address_t.aPeakHold;
            request4.quantity2 = 1;
            request4.repeat = false;
            request4.attempt = 0;
            request4.onfinish = new InterfaceRequestFunction(ProcessWrite);

            _WritePending++;

            _RequestList.InsertNext(request4);
        }

        /// <summary>
        /// True while any write is queued or unfinished, and also after the last write until a read
        /// callback succeeds. A caller waiting on this therefore gets data read after its change.
        /// </summary>
        protected bool WritePending()
        {
            return ((_WritePending > 0) || (_PostWritePending==true));
        }

        /// <summary>
        /// Read-and-clear: the first call after a write gives up returns true, and later calls
        /// return false until another write fails.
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
        /// Returns the decoded value or limit for a fixed set of names, boxed as object. Matching
        /// is exact and case-sensitive. A null Name throws NullReferenceException from the Equals
        /// call.
        /// </summary>
        public override object Get(string Name)
        {
            if (Name.Equals("Temperature")) return data.Temperature;
            if (Name.Equals("FilteredTemp")) return data.FilteredTemp;
            if (Name.Equals("LaserOnOff")) return data.LaserOnOff;
            if (Name.Equals("T_Low")) return data.T_Low;
            if (Name.Equals("T_High")) return data.T_High;
            if (Name.Equals("RangeMin")) return data.RangeMin;
            if (Name.Equals("RangeMax")) return data.RangeMax;
            if (Name.Equals("ReflectedOnOff")) return data.ReflectedOnOff;
            if (Name.Equals("ReflectedValue")) return data.ReflectedValue;
            // The limit constants come from this class, not from the device.
            if (Name.Equals("ReflectedValueMin")) return ReflectedValueMin;
            if (Name.Equals("ReflectedValueMax")) return ReflectedValueMax;
            if (Name.Equals("Emissivity")) return data.Emissivity;
            if (Name.Equals("EmissivityMin")) return EmissivityMin;
            if (Name.Equals("EmissivityMax")) return EmissivityMax;
            if (Name.Equals("CorrectionGain")) return data.CorrectionGain;
            if (Name.Equals("CorrectionOffset")) return data.CorrectionOffset;
            if (Name.Equals("AveragePeriod")) return data.AveragePeriod;
            if (Name.Equals("AveragePeriodMin")) return data.AveragePeriodMin;
            if (Name.Equals("PolarityOnError")) return data.PolarityOnError;
            if (Name.Equals("OutputType")) return data.OutputType;
            if (Name.Equals("OutputTemp")) return data.OutputTemp;
            if (Name.Equals("PeakHoldResetTime")) return data.PeakHoldResetTime;
            if (Name.Equals("PeakHold")) return data.PeakHold;
            if (Name.Equals("PeakHoldDischargeLevel")) return data.PeakHoldDischargeLevel;
            if (Name.Equals("PeakHoldResetType")) return data.PeakHoldResetType;
            // Any name not listed above is rejected.
            throw new ArgumentException("Parameter does not exist", "Name");            
        }

        /// <summary>
        /// Dispatches a named command to the matching write method or status query. Arguments are
        /// unboxed with direct casts, so each must be boxed as the exact type expected. For
        /// example, passing a boxed double where a float is expected throws InvalidCastException,
        /// and too few arguments throw IndexOutOfRangeException.
        /// </summary>
        public override object Command(string command, params object[] args)
        {
            if (string.Equals(command, "WriteCompensation"))
            {
                // The arguments are emissivity, reflected value and the reflected enable flag, in
                // that order.
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }
            if (string.Equals(command, "WriteTemperatureRange"))
            {
                // The low limit comes first and the high limit second, matching
                // WriteTemperatureRange.
                WriteTemperatureRange((float)args[0], (float)args[1]);
                return null;
            }
            if (string.Equals(command, "WriteLaserOnOff"))
            {
                WriteLaserOnOff((UInt16)args[0]);
                return null;
            }
            if (string.Equals(command, "WriteCorrection"))
            {
                WriteCorrection((float)args[0], (float)args[1]);
                return null;
            }
            if (string.Equals(command, "WriteAveraging"))
            {
                WriteAveraging((float)args[0]);
                return null;
            }
            if (string.Equals(command, "WriteOutputType"))
            {
                WriteOutputType((UInt16)args[0]);
                return null;
            }
            if (string.Equals(command, "WriteOutputTemp"))
            {
                WriteOutputTemp((UInt16)args[0]);
                return null;
            }
            if (string.Equals(command, "WritePolarityOnError"))
            {
                WritePolarityOnError((UInt16)args[0]);
                return null;
            }
            if (string.Equals(command, "WritePeakHold"))
            {
                // The arguments are reset type, hold enable, reset time and discharge level, in
                // that order.
                WritePeakHold((UInt16)args[0], (UInt16)args[1], (float)args[2], (float)args[3]);
                return null;
            }
            // The two status queries return a boxed bool. Every write command returns null once
            // its requests are queued.
            if (string.Equals(command, "WritePending"))
            {
                return WritePending();
            }
            if (string.Equals(command, "WriteError"))
            {
                return WriteError();
            }
            // Unknown command names throw, with the command text passed as the parameter name.
            throw new ArgumentException("Invalid command", command);
        }


        /// <summary>
        /// Completion callback for every request queued by SetupRead. On success, it advances the
        /// read chain and clears _PostWritePending. On failure, it leaves read_loop unchanged and,
        /// from ten failures on, wipes the decoded data.
        /// </summary>
        protected override UInt32 Process(UInt32 arg)
        {
            // FailCount is taken from the shared request list. Zero is treated as success for the
            // request that just finished.
            if (_RequestList.FailCount() == 0)
            {
                ProcessRead(read_loop);
                // Cleared only after ProcessRead runs, so WritePending turns false only once a
                // read has completed after the last write.
                _PostWritePending = false;
            }
            else
            {
                // Below ten failures, nothing changes here. At ten or more, data.Clear runs and
                // data_valid drops until step 10 finishes again.
                if (_RequestList.FailCount() >= 10)
                {
                    data.Clear();
                    data_valid = false;
                }
            }

            return 0;
        }

        /// <summary>
        /// Completion callback for requests queued by the Write methods. On success, it removes the
        /// request from the pending count and marks a write as just completed.
        /// </summary>
        protected UInt32 ProcessWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _PostWritePending = true;
            }
            else
            {
                // At five failures, the write is counted as finished, the error is latched for
                // WriteError, and the callback returns 1 instead of 0. Below five, nothing
                // changes, so _WritePending stays raised.
                if (_RequestList.FailCount() >= 5)
                {
                    _WriteError = true; _WritePending--;
                    _PostWritePending = true;
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Always returns false and doesn't look at data. Step 5 calls it after decoding each new
        /// temperature.
        /// </summary>
        protected bool CheckAlarms()
        {
            return false;
        }
        
    }
}
