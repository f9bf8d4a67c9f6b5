/*
 * Drives one sensor through a shared register request list. The constructor queues a repeating
 * read of 78 registers into _ReadData, and Process decodes that 156-byte image into the public
 * data record after each poll. Setter methods encode values into the matching byte slices of the
 * shared _WriteData buffer and queue one-shot write requests, which finish in ProcessWrite or
 * ProcessModeWrite. Those callbacks maintain _WritePending, _PostWritePending and _WriteError,
 * which WritePending and WriteError expose so a caller can wait for a write and for the next poll
 * that shows it. Get and Command are string-keyed entry points that map names onto the fields and
 * methods here.
 */
using System;
using System.Diagnostics;
using System.Text;
using RalsaRo;

namespace RalsaRo
{
    /// <summary>
    /// Register address n lives at byte offset 2n of both buffers, and every read and write below
    /// relies on that mapping. A value wider than one register spans consecutive registers, with
    /// its bytes in the order BitConverter gives on this machine.
    /// </summary>
    class PelbemexPyroCouple : PelbemexModbusDevice
    {
        /// <summary>
        /// These limits are only reported through Get; the write methods encode whatever values
        /// they are given without comparing them to these constants.
        /// </summary>
        private const float RangeMin = -20f;
        private const float RangeMax = 500f;
        private const float EmissivityMin = 0.2f;
        private const float EmissivityMax = 1.0f;

        /// <summary>
        /// Handed to the polling request as data1; Process decodes it by fixed byte offsets after
        /// each successful read.
        /// </summary>
        protected byte[] _ReadData;      // stores incoming data; must be at least 156 bytes long
        /// <summary>
        /// Each write method fills only the bytes for the registers it sends and points its request
        /// at this whole array, with index2 giving the byte offset of the first register. Bytes
        /// outside that slice keep whatever an earlier write left there.
        /// </summary>
        protected byte[] _WriteData;     // stores outgoing data; must be at least 156 bytes long

        /// <summary>
        /// 78 registers of two bytes each, from SenType at address 0 through Ta_Count at addresses
        /// 76-77.
        /// </summary>
        const int pyrocouple_memory_size = 156;

        /// <summary>
        /// Decoded copy of the last good poll. Write methods compare against it to skip unchanged
        /// values, and Process resets it to defaults after ten or more failed polls.
        /// </summary>
        public pyrocouple_t data;

        /// <summary>
        /// Count of queued writes not yet finished. Each write method adds one per request it
        /// queues, and ProcessWrite or ProcessModeWrite subtracts one on success or when it gives
        /// up.
        /// </summary>
        protected int _WritePending;
        /// <summary>
        /// Set when a write succeeds or Refresh is called, and cleared only by the next successful
        /// poll in Process. This keeps WritePending true until the read image reflects the write.
        /// </summary>
        protected bool _PostWritePending;
        /// <summary>
        /// Set by a confirmed non-zero mode write; Process turns it into a pause of the request
        /// list once no writes remain pending.
        /// </summary>
        protected bool _PauseRequestPending;
        /// <summary>
        /// Latched when a write gives up after repeated failures; WriteError reads it and clears
        /// it.
        /// </summary>
        protected bool _WriteError;

        protected int OutputCalMode;

        /// <summary>
        /// Used by Calibrate and CalibrateTransmissivity to turn a temperature into a value; a NaN
        /// result from Crunch is treated as out of range.
        /// </summary>
        protected PelbeDex.LookupTables.LookUp Table;

        /// <summary>
        /// Register addresses in the sensor's map. The spacing follows each field's width, so a
        /// two-register value at n occupies n and n+1 and the next entry starts at n+2.
        /// </summary>
        public enum pyrocouple_address_t
        {
            aSenType = 0,           // 1 address
            aOutputType = 1,        // 1 address
            aSerialNo = 2,          // 2 addresses, 4 bytes
            aRevision = 4,          // 2 addresses, 4 bytes
            aT_Low = 6,             // 1 address
            aT_High = 7,            // 1 address
            aReflectedOnOff = 8,    // 1 address
            aReflectedTemp = 9,     // 1 address
            aEmissivity = 10,       // 1 address
            aTransmissivity = 11,   // 1 address
            akO = 12,               // 2 addresses, 4 bytes
            aDACV_Lo = 14,          // 2 addresses, 4 bytes
            aDACV_Hi = 16,          // 2 addresses, 4 bytes
            aDACI_Lo = 18,          // 2 addresses, 4 bytes
            aDACI_Hi = 20,          // 2 addresses, 4 bytes
            aDACV_Lo2 = 22,         // 2 addresses, 4 bytes
            aDACV_Hi2 = 24,         // 2 addresses, 4 bytes
            aVIN_Lo = 26,           // 2 addresses, 4 bytes
            aVIN_Hi = 28,           // 2 addresses, 4 bytes
            aID1 = 30,              // 1 address
            aID2 = 31,              // 1 address
            aID3 = 32,              // 1 address
            aID4 = 33,              // 1 address
            aGain = 34,             // 2 addresses, 4 bytes
            aOffset = 36,           // 2 addresses, 4 bytes
            akV2 = 38,              // 2 addresses, 4 bytes
            aConfig = 40,           // 4 addresses, 8 bytes
            aCase_Style = 44,       // 1 address
            aTP_Type = 45,          // 1 address
            aSenFOV = 46,           // 1 address
            aError = 47,            // 1 address
            aOutputMode = 48,       // 1 address
            aCalMode = 49,          // 1 address
            aHoldMode = 50,         // 1 address
            aHoldPeriod = 51,       // 1 address
            aAveragePeriod = 52,    // 1 address
            aAverageTemp = 53,      // 1 address
            aMinTemp = 54,          // 1 address
            aMaxTemp = 55,          // 1 address
            aFilteredTemp = 56,     // 1 address
            aUnfilteredTemp = 57,   // 1 address
            aSensorTemp = 58,       // 1 address
            aCJTemp = 59,           // 1 address
            aVoltage1 = 60,         // 2 addresses, 4 bytes
            aVoltage2 = 62,         // 2 addresses, 4 bytes
            aV_CJ = 64,             // 2 addresses, 4 bytes
            aV_IN = 66,             // 2 addresses, 4 bytes
            aFailCount = 68,        // 2 addresses, 4 bytes
            aSuccessCount = 70,     // 2 addresses, 4 bytes
            aMatchCount = 72,       // 2 addresses, 4 bytes
            aSpikeCount = 74,       // 2 addresses, 4 bytes
            aTa_Count = 76          // 2 addresses, 4 bytes
        };

        /// <summary>
        /// Byte offsets of the same fields in _ReadData and _WriteData, each equal to the address
        /// times two. For example, aEmissivity 10 gives iEmissivity 20, the index that
        /// WriteCompensation and Process use directly.
        /// </summary>
        public enum pyrocouple_index_t
        {
            iSenType = (int)pyrocouple_address_t.aSenType * 2,                      // 1 address
            iOutputType = (int)pyrocouple_address_t.aOutputType * 2,                // 1 address
            iSerialNo = (int)pyrocouple_address_t.aSerialNo * 2,                    // 2 addresses, 4 bytes
            iRevision = (int)pyrocouple_address_t.aRevision * 2,                    // 2 addresses, 4 bytes
            iT_Low = (int)pyrocouple_address_t.aT_Low * 2,                          // 1 address
            iT_High = (int)pyrocouple_address_t.aT_High * 2,                        // 1 address
            iReflectedOnOff = (int)pyrocouple_address_t.aReflectedOnOff * 2,        // 1 address
            iReflectedTemp = (int)pyrocouple_address_t.aReflectedTemp * 2,          // 1 address
            iEmissivity = (int)pyrocouple_address_t.aEmissivity * 2,                // 1 address
            iTransmissivity = (int)pyrocouple_address_t.aTransmissivity * 2,        // 1 address
            ikO = (int)pyrocouple_address_t.akO * 2,                                // 2 addresses, 4 bytes
            iDACV_Lo = (int)pyrocouple_address_t.aDACV_Lo * 2,                      // 2 addresses, 4 bytes
            iDACV_Hi = (int)pyrocouple_address_t.aDACV_Hi * 2,                      // 2 addresses, 4 bytes
            iDACI_Lo = (int)pyrocouple_address_t.aDACI_Lo * 2,                      // 2 addresses, 4 bytes
            iDACI_Hi = (int)pyrocouple_address_t.aDACI_Hi * 2,                      // 2 addresses, 4 bytes
            iDACV_Lo2 = (int)pyrocouple_address_t.aDACV_Lo2 * 2,                    // 2 addresses, 4 bytes
            iDACV_Hi2 = (int)pyrocouple_address_t.aDACV_Hi2 * 2,                    // 2 addresses, 4 bytes
            iVIN_Lo = (int)pyrocouple_address_t.aVIN_Lo * 2,                        // 2 addresses, 4 bytes
            iVIN_Hi = (int)pyrocouple_address_t.aVIN_Hi * 2,                        // 2 addresses, 4 bytes
            iID1 = (int)pyrocouple_address_t.aID1 * 2,                              // 1 addresses
            iID2 = (int)pyrocouple_address_t.aID2 * 2,                              // 1 addresses
            iID3 = (int)pyrocouple_address_t.aID3 * 2,                              // 1 addresses
            iID4 = (int)pyrocouple_address_t.aID4 * 2,                              // 1 addresses
            iGain = (int)pyrocouple_address_t.aGain * 2,                            // 2 addresses, 4 bytes
            iOffset = (int)pyrocouple_address_t.aOffset * 2,                        // 2 addresses, 4 bytes
            ikV2 = (int)pyrocouple_address_t.akV2 * 2,                              // 2 addresses, 4 bytes
            iConfig = (int)pyrocouple_address_t.aConfig * 2,                        // 4 addresses, 8 bytes
            iCase_Style = (int)pyrocouple_address_t.aCase_Style * 2,                // 1 address
            iTP_Type = (int)pyrocouple_address_t.aTP_Type * 2,                      // 1 address
            iSenFOV = (int)pyrocouple_address_t.aSenFOV * 2,                        // 1 address
            iError = (int)pyrocouple_address_t.aError * 2,                          // 1 address
            iOutputMode = (int)pyrocouple_address_t.aOutputMode * 2,                // 1 address
            iCalMode = (int)pyrocouple_address_t.aCalMode * 2,                      // 1 address
            iHoldMode = (int)pyrocouple_address_t.aHoldMode * 2,                    // 1 address
            iHoldPeriod = (int)pyrocouple_address_t.aHoldPeriod * 2,                // 1 address
            iAveragePeriod = (int)pyrocouple_address_t.aAveragePeriod * 2,          // 1 address
            iAverageTemp = (int)pyrocouple_address_t.aAverageTemp * 2,              // 1 address
            iMinTemp = (int)pyrocouple_address_t.aMinTemp * 2,                      // 1 address
            iMaxTemp = (int)pyrocouple_address_t.aMaxTemp * 2,                      // 1 address
            iFilteredTemp = (int)pyrocouple_address_t.aFilteredTemp * 2,            // 1 address
            iUnfilteredTemp = (int)pyrocouple_address_t.aUnfilteredTemp * 2,        // 1 address
            iSensorTemp = (int)pyrocouple_address_t.aSensorTemp * 2,                // 1 address
            iCJTemp = (int)pyrocouple_address_t.aCJTemp * 2,                        // 1 address
            iVoltage1 = (int)pyrocouple_address_t.aVoltage1 * 2,                    // 2 addresses, 4 bytes
            iVoltage2 = (int)pyrocouple_address_t.aVoltage2 * 2,                    // 2 addresses, 4 bytes
            iV_CJ = (int)pyrocouple_address_t.aV_CJ * 2,                            // 2 addresses, 4 bytes
            iV_IN = (int)pyrocouple_address_t.aV_IN * 2,                            // 2 addresses, 4 bytes
            iFailCount = (int)pyrocouple_address_t.aFailCount * 2,                  // 2 addresses, 4 bytes
            iSuccessCount = (int)pyrocouple_address_t.aSuccessCount * 2,            // 2 addresses, 4 bytes
            iMatchCount = (int)pyrocouple_address_t.aMatchCount * 2,                // 2 addresses, 4 bytes
            iSpikeCount = (int)pyrocouple_address_t.aSpikeCount * 2,                // 2 addresses, 4 bytes
            iTa_Count = (int)pyrocouple_address_t.aTa_Count * 2                     // 2 addresses, 4 bytes
        };

        /// <summary>
        /// Sets up the lookup table and both 156-byte buffers, then queues one repeating read of
        /// the whole register map whose completion calls Process. The read is added with
        /// InsertAtEnd, while all writes below use InsertNext.
        /// </summary>
        public PelbemexPyroCouple(byte SlaveAddress, InterfaceRequestList RequestList)
            : base()
        {
            id = "PyroCouple";

            Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();

            // Stays false until the first successful poll reaches Process.
            data_valid = false;

            data = new pyrocouple_t();

            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;

            _ReadData = new byte[pyrocouple_memory_size];      // stores incoming data; must be at least 156 bytes long
            _WriteData = new byte[pyrocouple_memory_size];     // stores outgoing data; must be at least 156 bytes long

            InterfaceRequest r = new InterfaceRequest();

            r.command = (byte)Interface_Commands.ReadHoldingRegisters;
            r.slave = SlaveAddress;
            // Address 0 with quantity 78 covers the whole map, bytes 0-155, so the buffer size and
            // this count must change together.
            r.address1 = (ushort)pyrocouple_address_t.aSenType;
            r.data1 = _ReadData;
            r.index1 = 0;
            r.quantity1 = 78;
            // Process runs after each attempt and checks the list's failure count to tell a good
            // read from a failed one.
            r.onfinish = new InterfaceRequestFunction(Process);
            // repeat keeps this read in the queue for continuous polling, whereas every write
            // request sets repeat to false.
            r.repeat = true;
            r.attempt = 0;

            _RequestList.InsertAtEnd(r);          // add to queue
        }

        /// <summary>
        /// Asks the request list to drop this slave address's requests so the repeating poll no
        /// longer calls into this object. It runs only when the garbage collector finalizes the
        /// instance.
        /// </summary>
        ~PelbemexPyroCouple()
        {
            _RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
        }

        /// <summary>
        /// Returns the live receive buffer itself rather than a snapshot, so its contents change
        /// with every poll.
        /// </summary>
        public byte[] GetReadDataAddress()
        {
            return (_ReadData);
        }

        /// <summary>
        /// Makes WritePending report true until the next successful poll, letting a caller wait for
        /// fresh data without writing anything.
        /// </summary>
        protected void Refresh()
        {
            _PostWritePending = true;
        }

        /// <summary>
        /// Writes registers 8-10 (reflected on/off, reflected temperature, emissivity) in one
        /// three-register request, which is why all three byte pairs 16-21 are filled first.
        /// </summary>
        protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
        {
            uint e, b;
            // Emissivity is stored in ten-thousandths. For example, 0.95 becomes 9500 = 0x251C, so
            // byte 20 gets 0x1C and byte 21 gets 0x25; Process divides by 10000 to read it back.
            b = (uint)Math.Round((Emissivity * 10000f), 0);
            e = (uint)Math.Round((Emissivity * 10000f), 0) >> 8;

            _WriteData[20] = (byte)(b);
            _WriteData[21] = (byte)(e);

            ushort c, d;
            // Reflected temperature is stored as signed tenths. For example, -12.5 becomes -125,
            // which as 16 bits is 0xFF83, giving 0x83 then 0xFF. The short cast before the shift
            // keeps the sign bits in the high byte.
            d = (ushort)(short)Math.Round(ReflectedTemp * 10f, 0);
            c = (ushort)((short)Math.Round(ReflectedTemp * 10f, 0) >> 8);

            _WriteData[18] = (byte)d;
            _WriteData[19] = (byte)c;

            // The enable flag takes the whole register, 1 for on and 0 for off.
            if (ReflectedTempEnable)
            {
                _WriteData[16] = 0x01;
                _WriteData[17] = 0x00;
            }
            else
            {
                _WriteData[16] = 0x00;
                _WriteData[17] = 0x00;
            }

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            // Starting at the byte offset of address 8 means the three-register request takes
            // bytes 16-21.
            r.index2 = (ushort)pyrocouple_index_t.iReflectedOnOff;
            r.address2 = (ushort)pyrocouple_address_t.aReflectedOnOff;
            r.quantity2 = 3;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            // Counted before queuing, so WritePending is already true when this method returns.
            _WritePending++;
            r.repeat = false;
            r.attempt = 0;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Single-register write of address 11 in ten-thousandths, the same scale Process reads.
        /// For example, 0.9 becomes 9000 = 0x2328, stored as 0x28 then 0x23.
        /// </summary>
        protected void WriteTransmissivity(float Transmissivity)
        {
            _WriteData[22] = (byte)(ushort)(Math.Round(Transmissivity * 10000f, 0));
            _WriteData[23] = (byte)((ushort)(Math.Round(Transmissivity * 10000f, 0)) >> 8);

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iTransmissivity;
            r.address2 = (ushort)pyrocouple_address_t.aTransmissivity;
            r.quantity2 = 1;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;
            r.repeat = false;
            r.attempt = 0;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Queues up to three separate requests, one each for sensor type, serial number and FOV
        /// when that value differs from the last polled one. If all three match, nothing is queued
        /// and _WritePending is unchanged.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, uint serialno)
        {
            // The comparison is against the polled record, so before a good poll it compares
            // against whatever data currently holds.
            if (sentype != data.SenType)
            {
                // Sensor type fills the low byte and the high byte is zeroed, so only codes 0-255
                // can be written.
                _WriteData[(int)pyrocouple_index_t.iSenType] = sentype;
                _WriteData[(int)pyrocouple_index_t.iSenType + 1] = 0x00;
                InterfaceRequest r;
                r = new InterfaceRequest();
                r.slave = _SlaveAddress;
                r.command = (byte)Interface_Commands.WriteSingleRegister;
                r.data2 = _WriteData;
                r.index2 = (ushort)pyrocouple_index_t.iSenType;
                r.address2 = (ushort)pyrocouple_address_t.aSenType;
                r.quantity2 = 1;
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
                r.repeat = false;
                r.attempt = 0;
                _WritePending++;

                _RequestList.InsertNext(r);          // add to queue
            }
            if (serialno != data.SerialNo)
            {
                // The 32-bit serial number spans registers 2 and 3. BitConverter supplies its four
                // bytes in machine order, the same order Process uses when it reads them back with
                // ToUInt32 at offset 4.
                byte[] block = BitConverter.GetBytes(serialno);

                _WriteData[(int)pyrocouple_index_t.iSerialNo + 0] = block[0];
                _WriteData[(int)pyrocouple_index_t.iSerialNo + 1] = block[1];
                _WriteData[(int)pyrocouple_index_t.iSerialNo + 2] = block[2];
                _WriteData[(int)pyrocouple_index_t.iSerialNo + 3] = block[3];

                InterfaceRequest r;
                r = new InterfaceRequest();
                r.slave = _SlaveAddress;
                r.command = (byte)Interface_Commands.WriteMultipleRegisters;
                r.data2 = _WriteData;
                r.index2 = (ushort)pyrocouple_index_t.iSerialNo;
                r.address2 = (ushort)pyrocouple_address_t.aSerialNo;
                r.quantity2 = 2;
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
                r.repeat = false;
                r.attempt = 0;
                _WritePending++;

                _RequestList.InsertNext(r);          // add to queue
            }
            if (fov != data.SenFOV)
            {
                // FOV takes one register with a zero high byte and is read back from offset 92.
                _WriteData[(int)pyrocouple_index_t.iSenFOV] = fov;
                _WriteData[(int)pyrocouple_index_t.iSenFOV + 1] = 0x00;
                InterfaceRequest r;
                r = new InterfaceRequest();
                r.slave = _SlaveAddress;
                r.command = (byte)Interface_Commands.WriteSingleRegister;
                r.data2 = _WriteData;
                r.index2 = (ushort)pyrocouple_index_t.iSenFOV;
                r.address2 = (ushort)pyrocouple_address_t.aSenFOV;
                r.quantity2 = 1;
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
                r.repeat = false;
                r.attempt = 0;
                _WritePending++;

                _RequestList.InsertNext(r);          // add to queue
            }
        }

        // write detector type
        protected void WriteDetectorType(PelbemexDetectorType type, ushort fov, float kv2)
        {
            // Fills the case style, thermopile type and FOV bytes (offsets 88-93) up front,
            // because the single request built below may span any of them.
            byte[] case_temp = BitConverter.GetBytes(type.Case_Style);
            byte[] tp_temp = BitConverter.GetBytes(type.TP_Type);
            byte[] fov_temp = BitConverter.GetBytes(fov);

            _WriteData[(int)pyrocouple_index_t.iCase_Style + 0] = case_temp[0];
            _WriteData[(int)pyrocouple_index_t.iCase_Style + 1] = case_temp[1];
            _WriteData[(int)pyrocouple_index_t.iTP_Type + 0] = tp_temp[0];
            _WriteData[(int)pyrocouple_index_t.iTP_Type + 1] = tp_temp[1];
            _WriteData[(int)pyrocouple_index_t.iSenFOV + 0] = fov_temp[0];
            _WriteData[(int)pyrocouple_index_t.iSenFOV + 1] = fov_temp[1];

            // One request is reused for whichever contiguous range changed; quantity2 starts at 0,
            // meaning nothing to send.
            InterfaceRequest r =  new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.quantity2 = 0;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function

            // Case style and thermopile type are addresses 44 and 45, so a change in either sends
            // both as two registers.
            if (data.Case_Style != type.Case_Style || data.TP_Type != type.TP_Type)
            {
                r.index2 = (ushort)pyrocouple_index_t.iCase_Style;
                r.address2 = (ushort)pyrocouple_address_t.aCase_Style;
                r.quantity2 = 2;
            }
            // FOV is address 46. Alone it is a one-register write, but after a case or type change
            // it extends the range to 44-46, three registers. For example, if only FOV changes
            // from 0 to 2, the request sends address 46 with quantity 1.
            if (data.SenFOV != fov)
            {
                if (r.quantity2 != 2)
                {
                    r.index2 = (ushort)pyrocouple_index_t.iSenFOV;
                    r.address2 = (ushort)pyrocouple_address_t.aSenFOV;
                    r.quantity2 = 1;
                }
                else
                    r.quantity2 = 3;
            }

            // No request is queued and the pending count is unchanged when nothing differs from
            // the polled values.
            if (r.quantity2 != 0)
            {
                _WritePending++;
                _RequestList.InsertNext(r);          // add to queue
            }

            // kV2 is written every time as its own queued request, even when nothing above
            // changed.
            WritekV2(kv2);
        }

        /// <summary>
        /// Writes the four float bytes of kV2 to registers 38-39, byte offsets 76-79, where Process
        /// reads them back.
        /// </summary>
        protected void WritekV2(float kv2)
        {
            byte[] temp = BitConverter.GetBytes(kv2);

            _WriteData[(int)pyrocouple_index_t.ikV2 + 0] = temp[0];
            _WriteData[(int)pyrocouple_index_t.ikV2 + 1] = temp[1];
            _WriteData[(int)pyrocouple_index_t.ikV2 + 2] = temp[2];
            _WriteData[(int)pyrocouple_index_t.ikV2 + 3] = temp[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.ikV2;
            r.address2 = (ushort)pyrocouple_address_t.akV2;
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Output type goes out as a single register at address 1 from the two bytes of the ushort.
        /// </summary>
        protected void WriteOutputType(ushort outputtype)
        {
            byte[] temp = BitConverter.GetBytes(outputtype);

            _WriteData[(int)pyrocouple_index_t.iOutputType] = temp[0];
            _WriteData[(int)pyrocouple_index_t.iOutputType + 1] = temp[1];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteSingleRegister;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iOutputType;
            r.address2 = (ushort)pyrocouple_address_t.aOutputType;
            r.quantity2 = 1;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Config is four registers written as a whole. The other seven bytes come from the last
        /// polled Config and only byte 6, the gain, is replaced, so a prior good poll must have
        /// filled data.Config.
        /// </summary>
        protected void WriteDetectorInternalGain(PelbemexDetectorInternalGain gain)
        {
            // The whole write is skipped when the requested gain already matches the polled one.
            if (gain.Value != data.Config.Gain)
            {
                PelbemexDetectorConfig cfg = data.Config;

                // Each byte is masked to its low four bits, so a stored value such as 0x13 would
                // be sent as 0x03.
                _WriteData[(int)pyrocouple_index_t.iConfig + 0] = (byte)(cfg.Filter_Coefficient_IIR & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 1] = (byte)(cfg.Ambient_Sensor_Type & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 2] = (byte)(cfg.PWM_Data & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 3] = (byte)(cfg.IR_Sensor_Count & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 4] = (byte)(cfg.Sign & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 5] = (byte)(cfg.Filter_Coefficient_FIR & 0x0f);
                // Offset iConfig+6 is byte 86, the same byte Process reads into Config.Gain.
                _WriteData[(int)pyrocouple_index_t.iConfig + 6] = (byte)(gain.Value & 0x0f);
                _WriteData[(int)pyrocouple_index_t.iConfig + 7] = (byte)(cfg.Calibration & 0x0f);

                InterfaceRequest r = new InterfaceRequest();
                r.slave = _SlaveAddress;
                r.command = (byte)Interface_Commands.WriteMultipleRegisters;
                r.data2 = _WriteData;
                r.index2 = (ushort)pyrocouple_index_t.iConfig;
                r.address2 = (ushort)pyrocouple_address_t.aConfig;
                r.quantity2 = 4;
                r.repeat = false;
                r.attempt = 0;
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
                _WritePending++;

                _RequestList.InsertNext(r);          // add to queue
            }
        }

        /// <summary>
        /// Both limits are signed tenths in registers 6 and 7. For example, -20.0 becomes -200 =
        /// 0xFF38, stored as 0x38 then 0xFF. Values round to the nearest tenth, and Process divides
        /// by 10 to read them.
        /// </summary>
        protected void WriteTemperatureRange(float T_Low, float T_High)
        {
            _WriteData[(int)pyrocouple_index_t.iT_Low] = (byte)(short)(Math.Round(T_Low * 10f, 0));
            _WriteData[(int)pyrocouple_index_t.iT_Low + 1] = (byte)((short)(Math.Round(T_Low * 10f, 0)) >> 8);
            _WriteData[(int)pyrocouple_index_t.iT_High] = (byte)(short)(Math.Round(T_High * 10f, 0));
            _WriteData[(int)pyrocouple_index_t.iT_High + 1] = (byte)((short)(Math.Round(T_High * 10f, 0)) >> 8);

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iT_Low;
            r.address2 = (ushort)pyrocouple_address_t.aT_Low;
            r.quantity2 = 2;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// The Lo and Hi floats occupy registers 18-21 (bytes 36-43), so one four-register request
        /// sends both.
        /// </summary>
        public void WriteDCC(float DACA_Lo, float DACA_Hi)
        {
            byte[] DACA_Lo_b = BitConverter.GetBytes(DACA_Lo);
            byte[] DACA_Hi_b = BitConverter.GetBytes(DACA_Hi);

            _WriteData[(int)pyrocouple_index_t.iDACI_Lo + 0] = DACA_Lo_b[0];
            _WriteData[(int)pyrocouple_index_t.iDACI_Lo + 1] = DACA_Lo_b[1];
            _WriteData[(int)pyrocouple_index_t.iDACI_Lo + 2] = DACA_Lo_b[2];
            _WriteData[(int)pyrocouple_index_t.iDACI_Lo + 3] = DACA_Lo_b[3];
            _WriteData[(int)pyrocouple_index_t.iDACI_Hi + 0] = DACA_Hi_b[0];
            _WriteData[(int)pyrocouple_index_t.iDACI_Hi + 1] = DACA_Hi_b[1];
            _WriteData[(int)pyrocouple_index_t.iDACI_Hi + 2] = DACA_Hi_b[2];
            _WriteData[(int)pyrocouple_index_t.iDACI_Hi + 3] = DACA_Hi_b[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iDACI_Lo;
            r.address2 = (ushort)pyrocouple_address_t.aDACI_Lo;
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Same layout as WriteDCC but for registers 14-17, bytes 28-35.
        /// </summary>
        public void WriteDCC2(float DACB_Lo, float DACB_Hi)
        {
            byte[] b0 = BitConverter.GetBytes(DACB_Lo);
            byte[] b1 = BitConverter.GetBytes(DACB_Hi);

            _WriteData[(int)pyrocouple_index_t.iDACV_Lo + 0] = b0[0];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo + 1] = b0[1];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo + 2] = b0[2];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo + 3] = b0[3];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi + 0] = b1[0];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi + 1] = b1[1];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi + 2] = b1[2];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi + 3] = b1[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iDACV_Lo;
            r.address2 = (ushort)pyrocouple_address_t.aDACV_Lo;
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Same layout again for registers 22-25, bytes 44-51.
        /// </summary>
        public void WriteDCC3(float DACB_Lo2, float DACB_Hi2)
        {
            byte[] b0 = BitConverter.GetBytes(DACB_Lo2);
            byte[] b1 = BitConverter.GetBytes(DACB_Hi2);

            _WriteData[(int)pyrocouple_index_t.iDACV_Lo2 + 0] = b0[0];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo2 + 1] = b0[1];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo2 + 2] = b0[2];
            _WriteData[(int)pyrocouple_index_t.iDACV_Lo2 + 3] = b0[3];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi2 + 0] = b1[0];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi2 + 1] = b1[1];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi2 + 2] = b1[2];
            _WriteData[(int)pyrocouple_index_t.iDACV_Hi2 + 3] = b1[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iDACV_Lo2;
            r.address2 = (ushort)pyrocouple_address_t.aDACV_Lo2;
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Gain and offset floats sit at registers 34-37 (bytes 68-75) and go out together.
        /// Calibrate calls this only after both pass their range checks.
        /// </summary>
        public void WriteCalibration(float Gain, float Offset)
        {
            byte[] block = BitConverter.GetBytes(Gain);
            _WriteData[(int)pyrocouple_index_t.iGain + 0] = block[0];
            _WriteData[(int)pyrocouple_index_t.iGain + 1] = block[1];
            _WriteData[(int)pyrocouple_index_t.iGain + 2] = block[2];
            _WriteData[(int)pyrocouple_index_t.iGain + 3] = block[3];
            block = BitConverter.GetBytes(Offset);
            _WriteData[(int)pyrocouple_index_t.iOffset + 0] = block[0];
            _WriteData[(int)pyrocouple_index_t.iOffset + 1] = block[1];
            _WriteData[(int)pyrocouple_index_t.iOffset + 2] = block[2];
            _WriteData[(int)pyrocouple_index_t.iOffset + 3] = block[3];

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iGain;
            r.address2 = (ushort)pyrocouple_address_t.aGain;
            r.quantity2 = 4;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// The output mode register is shared between calibration modes. In cal mode 1 the new
        /// value's low byte replaces the low byte; in cal modes 2 and 3 its high byte replaces the
        /// high byte; the other byte is kept from the last poll. For example, with cal mode 2, a
        /// polled 0x0003 and NewMode 0x0200, the method sends 0x0203.
        /// </summary>
        public void WriteMode(ushort NewMode)
        {
            byte[] block = BitConverter.GetBytes(NewMode);

            if (data.CalMode == 1)
            {
                _WriteData[(int)pyrocouple_index_t.iOutputMode] = block[0];
                _WriteData[(int)pyrocouple_index_t.iOutputMode + 1] = (byte)((data.OutputMode & 0xff00) >> 8);
            }
            else if (data.CalMode == 2 || data.CalMode == 3)
            {
                _WriteData[(int)pyrocouple_index_t.iOutputMode] = (byte)(data.OutputMode & 0xff);
                _WriteData[(int)pyrocouple_index_t.iOutputMode + 1] = block[1];
            }
            else
            {
                // Any other cal mode sends both bytes of NewMode unchanged.
                _WriteData[(int)pyrocouple_index_t.iOutputMode] = block[0];
                _WriteData[(int)pyrocouple_index_t.iOutputMode + 1] = block[1];
            }

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteSingleRegister;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iOutputMode;
            r.address2 = (ushort)pyrocouple_address_t.aOutputMode;
            r.quantity2 = 1;
            r.repeat = false;
            r.attempt = 0;
            // A non-zero mode completes through ProcessModeWrite, which leads to the request list
            // pausing after the next good poll. Returning to mode 0 uses the plain write callback.
            if (NewMode != 0)
                r.onfinish = new InterfaceRequestFunction(ProcessModeWrite);
            else
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Writes the calibration mode register. Setting it to 0 also zeroes the output mode
        /// register by sending addresses 48 and 49 together; any other value sends register 49
        /// alone.
        /// </summary>
        public void WriteCalMode(ushort NewMode)
        {
            InterfaceRequest r = new InterfaceRequest();

            byte[] block = BitConverter.GetBytes(NewMode);
            _WriteData[(int)pyrocouple_index_t.iCalMode + 0] = block[0];
            _WriteData[(int)pyrocouple_index_t.iCalMode + 1] = block[1];

            // With NewMode 0 both byte pairs are zero, so the two-register write from offset 96
            // clears output mode and cal mode in one request.
            if (NewMode == 0)
            {
                _WriteData[(int)pyrocouple_index_t.iOutputMode] = block[0];
                _WriteData[(int)pyrocouple_index_t.iOutputMode + 1] = block[1];

                r.index2 = (ushort)pyrocouple_index_t.iOutputMode;
                r.address2 = (ushort)pyrocouple_address_t.aOutputMode;
                r.quantity2 = 2;
            }
            else
            {
                r.index2 = (ushort)pyrocouple_index_t.iCalMode;
                r.address2 = (ushort)pyrocouple_address_t.aCalMode;
                r.quantity2 = 1;
            }

            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.repeat = false;
            r.attempt = 0;
            // Same callback choice as WriteMode: a non-zero mode leads to a pause of polling once
            // the write is confirmed.
            if (NewMode != 0)
                r.onfinish = new InterfaceRequestFunction(ProcessModeWrite);
            else
                r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Sends hold mode, hold period and average period as registers 50-52 in one request.
        /// </summary>
        protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
        {
            // Hold mode codes are 2 for peak, 1 for valley and 0 for off; any other enum value is
            // sent as 0.
            switch (HoldMode)
            {
                case ProcessingType.HoldPeak:
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 0] = 2;
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 1] = 0;
                    break;
                case ProcessingType.HoldValley:
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 0] = 1;
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 1] = 0;
                    break;
                case ProcessingType.HoldOff:
                default:
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 0] = 0;
                    _WriteData[(int)pyrocouple_index_t.iHoldMode + 1] = 0;
                    break;
            }

            // Periods are in tenths, matching Process's division by 10, so 2.5 becomes 25. A
            // requested 0 is sent as 1, so it reads back as 0.1.
            if (AveragePeriod == 0f)
            {
                _WriteData[(int)pyrocouple_index_t.iAveragePeriod + 0] = 1;
                _WriteData[(int)pyrocouple_index_t.iAveragePeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyrocouple_index_t.iAveragePeriod + 0] = (byte)(ushort)(Math.Round(AveragePeriod * 10f, 0));
                _WriteData[(int)pyrocouple_index_t.iAveragePeriod + 1] = (byte)((ushort)(Math.Round(AveragePeriod * 10f, 0)) >> 8);
            }

            if (HoldPeriod == 0f)
            {
                _WriteData[(int)pyrocouple_index_t.iHoldPeriod + 0] = 1;
                _WriteData[(int)pyrocouple_index_t.iHoldPeriod + 1] = 0;
            }
            else
            {
                _WriteData[(int)pyrocouple_index_t.iHoldPeriod + 0] = (byte)(ushort)(Math.Round(HoldPeriod * 10f, 0));
                _WriteData[(int)pyrocouple_index_t.iHoldPeriod + 1] = (byte)((ushort)(Math.Round(HoldPeriod * 10f, 0)) >> 8);
            }

            InterfaceRequest r = new InterfaceRequest();
            r.slave = _SlaveAddress;
            r.command = (byte)Interface_Commands.WriteMultipleRegisters;
            r.data2 = _WriteData;
            r.index2 = (ushort)pyrocouple_index_t.iHoldMode;
            r.address2 = (ushort)pyrocouple_address_t.aHoldMode;
            r.quantity2 = 3;
            r.repeat = false;
            r.attempt = 0;
            r.onfinish = new InterfaceRequestFunction(ProcessWrite);       // all writes to Pyrocouple use the same receive function
            _WritePending++;

            _RequestList.InsertNext(r);          // add to queue
        }

        /// <summary>
        /// Derives gain and offset from two reference points and writes them only if both fall
        /// inside their accepted ranges; any earlier return leaves the sensor unchanged. It needs
        /// kO and Transmissivity from a successful poll.
        /// </summary>
        protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
        {
            // Table values for the ambient and the two target temperatures; any NaN means a
            // temperature outside the table.
            float Alow = Table.Crunch(Ta, false);
            float Blow = Table.Crunch(Tlow, false);
            float Bhigh = Table.Crunch(Thigh, false);

            if (float.IsNaN(Alow) || float.IsNaN(Blow) || float.IsNaN(Bhigh))
                return (CalibrationStatus.CalibrationOutOfRange);

            float gain;
            float offset;

            // gain = kO * Transmissivity * (Ehigh*Bhigh - Elow*Blow) / (Vhigh - Vlow). For
            // example, with kO 1, transmissivity 1, both emissivities 1, Blow 0.1, Bhigh 0.3, Vlow
            // 0.05 and Vhigh 0.25, the result is 0.2 / 0.2 = 1.0.
            gain = (float)data.kO.Value * (float)data.Transmissivity.Value * (Ehigh * Bhigh - Elow * Blow) / (Vhigh - Vlow);
            // Equal voltages with equal radiance terms give 0/0 = NaN, which is caught here. Equal
            // voltages with unequal terms give an infinity, which the range checks below report as
            // gain high or gain low.
            if (float.IsNaN(gain))
                return (CalibrationStatus.CalibrationOutOfRange);

            // The accepted gain range is 0.5 to 2.0 inclusive.
            if (gain > 2.0)
                return (CalibrationStatus.CalibrationGainHigh);
            else if (gain < 0.5)
                return (CalibrationStatus.CalibrationGainLow);

            // offset = kO * Transmissivity * Elow * (Blow - Alow) / gain - Vlow. Continuing the
            // example with Alow 0.05 gives 0.05 / 1.0 - 0.05 = 0.
            offset = (float)data.kO.Value * (float)data.Transmissivity.Value * Elow * (Blow -  Alow) / gain - Vlow;

            // The accepted offset range is -1.0 to 1.0 inclusive.
            if (offset > 1.0)
                return (CalibrationStatus.CalibrationOffsetHigh);
            else if (offset < -1.0)
                return (CalibrationStatus.CalibrationOffsetLow);

            WriteCalibration(gain, offset);

            return (CalibrationStatus.CalibrationOK);
        }

        /// <summary>
        /// Solves for transmissivity from one hot reading using the stored gain and offset, then
        /// writes it. If either table value is NaN it returns without writing or reporting
        /// anything.
        /// </summary>
        protected void CalibrateTransmissivity(float Ta, float Thigh, float Ehigh, float Vhigh)
        {
            float A = Table.Crunch(Ta, false);
            float B = Table.Crunch(Thigh, false);

            if (float.IsNaN(A) || float.IsNaN(B))
                return;

            // tr = Gain * (Vhigh + Offset) / kO / Ehigh / (B - A). For example, gain 1, offset 0,
            // Vhigh 0.18, kO 1, Ehigh 1 and B - A of 0.2 give 0.9, which is stored as 9000.
            float tr = (float)data.Gain.Value * (Vhigh + (float)data.Offset.Value) / (float)data.kO.Value / Ehigh / (B - A);

            WriteTransmissivity(tr);
        }

        /// <summary>
        /// Column names for GetCalRecord in the same order, 25 of them; the two methods must be
        /// changed together.
        /// </summary>
        protected string GetCalHeader()
        {
            return "Sensor Type,Revision,Serial no.,FOV,T Low,T High,Transmissivity,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,kO,kV2,DACI_Lo,DACI_Hi,DACV_Lo,DACV_Hi,DACV_Lo2,DACV_Hi2,VIN_Lo,VIN_Hi";
        }

        /// <summary>
        /// Builds one comma-separated line from the polled record: 25 fields, each followed by a
        /// comma, matching GetCalHeader.
        /// </summary>
        protected string GetCalRecord()
        {
            string str;

            str = "";

            // Sensor type codes 26, 27 and 28 each have a name; any other code prints Error.
            if (data.SenType == 26)
                str += "PyroCouple,";
            else if (data.SenType == 27)
                str += "PyroEpsilon,";
            else if (data.SenType == 28)
                str += "PyroMiniOEM-C,";
            else
                str += "Error,";

            str += string.Format("{0:F3},", data.Revision);

            // The serial number is zero-padded to six digits, so 123 prints as 000123. It is
            // wrapped as =\"...\" so a spreadsheet opening the file keeps it as text instead of
            // dropping the leading zeros.
            str += string.Format("=\"{0:D6}\",", data.SerialNo);

            // FOV codes 0-4 each print a short ratio or name label in the same quoted form; any
            // other code prints Error.
            if (data.SenFOV == 0)
                str += "=\"2:1\",";
            else if (data.SenFOV == 1)
                str += "=\"15:1\",";
            else if (data.SenFOV == 2)
                str += "=\"30:1\",";
            else if (data.SenFOV == 3)
                str += "=\"CF\",";
            else if (data.SenFOV == 4)
                str += "=\"CF2\",";
            else
                str += "Error,";

            str += string.Format("{0:F1},", data.T_Low);
            str += string.Format("{0:F1},", data.T_High);
            str += string.Format("{0:F4},", data.Transmissivity);
            str += string.Format("{0:F4},", data.Emissivity);

            // Any non-zero value counts as on.
            if (data.ReflectedOnOff == 0)
                str += "Off,";
            else
                str += "On,";

            str += string.Format("{0:F1},", data.ReflectedTemp);

            // Hold mode prints Off, Peak or Valley; a raw value that matches none of those enum
            // members prints Error.
            if (data.HoldMode == ProcessingType.HoldOff)
                str += "Off,";
            else if (data.HoldMode == ProcessingType.HoldPeak)
                str += "Peak,";
            else if (data.HoldMode == ProcessingType.HoldValley)
                str += "Valley,";
            else
                str += "Error,";

            str += string.Format("{0:F1},", data.HoldPeriod);
            str += string.Format("{0:F1},", data.AveragePeriod);
            str += string.Format("{0:F4},", data.Gain);
            str += string.Format("{0:F4},", data.Offset);
            str += string.Format("{0:F1},", data.kO);
            str += string.Format("{0:F1},", data.kV2);
            str += string.Format("{0:F4},", data.DACI_Lo);
            str += string.Format("{0:F4},", data.DACI_Hi);
            str += string.Format("{0:F4},", data.DACV_Lo);
            str += string.Format("{0:F4},", data.DACV_Hi);
            str += string.Format("{0:F4},", data.DACV_Lo2);
            str += string.Format("{0:F4},", data.DACV_Hi2);
            str += string.Format("{0:F4},", data.VIN_Lo);
            str += string.Format("{0:F4},", data.VIN_Hi);

            return (str);
        }

        /// <summary>
        /// True while any queued write is unfinished, or while a successful write or Refresh has
        /// not yet been followed by a good poll.
        /// </summary>
        protected bool WritePending()
        {
            return (_WritePending > 0 || _PostWritePending);
        }

        /// <summary>
        /// Reports a failed write only once: the flag is cleared on read, so the next call returns
        /// false until another write gives up.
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

        protected void WriteAlarmSettings(Alarm.AlNum AlarmNo, Alarm.AlType AlarmType, Alarm.AlResetType AlarmResetType, AlTemperature AlarmTemp, float Setpoint, float Hysteresis)
        { }

        protected void AcknowledgeAlarms()
        { }

        protected void ResetAlarms()
        { }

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

        // Instrument.General.Get

        public override object Get(string Name)
        {
            // Names are matched exactly and case-sensitively and the first match wins; an unknown
            // name ends in the ArgumentException at the bottom.
            if (Name.Equals("SenType")) return data.SenType;
            if (Name.Equals("SenFOV")) return data.SenFOV;
            if (Name.Equals("SerialNo")) return data.SerialNo;
            if (Name.Equals("OutputType")) return data.OutputType;
            if (Name.Equals("ReflectedOnOff")) return data.ReflectedOnOff;
            if (Name.Equals("ReflectedTemp")) return data.ReflectedTemp;
            if (Name.Equals("Emissivity")) return data.Emissivity;
            if (Name.Equals("Transmissivity")) return data.Transmissivity;
            if (Name.Equals("T_Low")) return data.T_Low;
            if (Name.Equals("T_High")) return data.T_High;
            if (Name.Equals("HoldMode")) return data.HoldMode;
            if (Name.Equals("HoldPeriod")) return data.HoldPeriod;
            if (Name.Equals("AveragePeriod")) return data.AveragePeriod;
            if (Name.Equals("AverageTemp")) return data.AverageTemp;
            if (Name.Equals("MinTemp")) return data.MinTemp;
            if (Name.Equals("MaxTemp")) return data.MaxTemp;
            if (Name.Equals("FilteredTemp")) return data.FilteredTemp;
            if (Name.Equals("Temperature")) return data.Temperature;
            if (Name.Equals("SensorTemp")) return data.SensorTemp;
            if (Name.Equals("CJTemp")) return data.CJTemp;
            if (Name.Equals("Error")) return data.Error;
            if (Name.Equals("V_OTS")) return data.V_OTS;
            if (Name.Equals("V_OTS2")) return data.V_OTS2;
            if (Name.Equals("kO")) return data.kO;
            if (Name.Equals("Gain")) return data.Gain;
            if (Name.Equals("Offset")) return data.Offset;
            if (Name.Equals("kV2")) return data.kV2;
            if (Name.Equals("Revision")) return data.Revision;
            if (Name.Equals("DACI_Lo")) return data.DACI_Lo;
            if (Name.Equals("DACI_Hi")) return data.DACI_Hi;
            if (Name.Equals("DACV_Lo")) return data.DACV_Lo;
            if (Name.Equals("DACV_Hi")) return data.DACV_Hi;
            if (Name.Equals("DACV_Lo2")) return data.DACV_Lo2;
            if (Name.Equals("DACV_Hi2")) return data.DACV_Hi2;
            // Decodes the shared output mode register the same way WriteMode encodes it: the low
            // byte in cal mode 1, the high byte shifted down in cal modes 2 and 3, and the whole
            // value otherwise. For example, cal mode 2 with register 0x0203 returns 0x02.
            if (Name.Equals("OutputMode"))
            {
                if (data.CalMode == 1)
                    return (ushort)(data.OutputMode & 0xff);
                else if (data.CalMode == 2 || data.CalMode == 3)
                    return (ushort)((data.OutputMode & 0xff00) >> 8);
                else
                    return data.OutputMode;
            }
            if (Name.Equals("CalMode")) return data.CalMode;
            if (Name.Equals("FailCount")) return data.FailCount;
            if (Name.Equals("SuccessCount")) return data.SuccessCount;

            // Fixed limits taken from the constants, not from the device.
            if (Name.Equals("RangeMin")) return RangeMin;
            if (Name.Equals("RangeMax")) return RangeMax;
            if (Name.Equals("EmissivityMin")) return EmissivityMin;
            if (Name.Equals("EmissivityMax")) return EmissivityMax;

            // These two keys are lower case with underscores, unlike the other names.
            if (Name.Equals("match_count")) return data.MatchCount;
            if (Name.Equals("spike_count")) return data.SpikeCount;

            // Returns a position in the GetDetectorTypes list for the first three pairs: case
            // style 65 with type 1 gives 0, 65 with 2 gives 1, and 66 with 1 gives 2. Any other
            // pair, including case style 83, returns -1. After the failure reset, the defaults
            // 0x41 and 1 give 0.
            if (Name.Equals("DetectorType"))
            {
                if (data.Case_Style == 65 && data.TP_Type == 1)
                    return (short)0;

                if (data.Case_Style == 65 && data.TP_Type == 2)
                    return (short)1;

                if (data.Case_Style == 66 && data.TP_Type == 1)
                    return (short)2;

                return (short)-1;
            }

            // Config is null until the first good poll and again after the failure reset, and this
            // key throws in those cases instead of returning a value.
            if (Name.Equals("InternalGain"))
            {
                if (data.Config == null)
                    throw new NullReferenceException("Name");

                return data.Config.Gain;
            }

            throw new ArgumentException("Parameter does not exist", "Name");
        }

        // Instrument.General.Command

        public override Object Command(string command, params Object[] args)
        {
            // Dispatches on the exact command name. Arguments are unboxed with direct casts, so
            // each must be boxed as exactly the parameter type; for example, a boxed double passed
            // for a float parameter throws InvalidCastException. A short args array throws
            // IndexOutOfRangeException.
            if (string.Equals(command, "WriteCompensation"))
            {
                WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
                return null;
            }

            // Returns Calibrate's status; the argument order is Ta, Tlow, Elow, Vlow, Thigh,
            // Ehigh, Vhigh.
            if (string.Equals(command, "Calibrate"))
                return Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]);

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
                WriteSerialNo_FOV((byte)args[0], (byte)args[1], (uint)args[2]);
                return null;
            }

            if (string.Equals(command, "WriteOutputType"))
            {
                WriteOutputType((ushort)args[0]);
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

            // Index 1 selects the current pair, 2 the first voltage pair and 3 the second,
            // matching cal modes 1-3 in GetCalModes. The index must be a boxed ushort.
            if (string.Equals(command, "WriteDAC"))
            {
                ushort index = (ushort)args[0];

                if (index == 1)
                    WriteDCC((float)args[1], (float)args[2]);
                else if (index == 2)
                    WriteDCC2((float)args[1], (float)args[2]);
                else if (index == 3)
                    WriteDCC3((float)args[1], (float)args[2]);
                else
                    throw new ArgumentException("Incorrect index");

                return null;
            }

            if (string.Equals(command, "WriteDCC2"))
            {
                WriteDCC2((float)args[0], (float)args[1]);
                return null;
            }

            if (string.Equals(command, "WriteDCC3"))
            {
                WriteDCC3((float)args[0], (float)args[1]);
                return null;
            }

            if (string.Equals(command, "WriteCalibration"))
            {
                WriteCalibration((float)args[0], (float)args[1]);
                return null;
            }

            if (string.Equals(command, "WriteMode"))
            {
                WriteMode((ushort)args[0]);
                return null;
            }

            if (string.Equals(command, "WriteCalMode"))
            {
                WriteCalMode((ushort)args[0]);
                return null;
            }

            if (string.Equals(command, "WriteProcessing"))
            {
                WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return null;
            }

            // These return booleans for a caller that waits on queued writes.
            if (string.Equals(command, "WritePending"))
                return WritePending();

            if (string.Equals(command, "WriteError"))
                return WriteError();

            if (string.Equals(command, "GetCalHeader"))
                return GetCalHeader();

            if (string.Equals(command, "GetCalRecord"))
                return GetCalRecord();
            
            if (string.Equals(command, "Refresh"))
            {
                Refresh();
                return null;
            }

            // Names paired with the sensor type codes 26, 27 and 28 that GetCalRecord also
            // recognises.
            if (string.Equals(command, "GetSensorTypes"))
            {
                return new PelbemexSensorTypeName[]
                {
                    new PelbemexSensorTypeName("PyroCouple", 26),
                    new PelbemexSensorTypeName("PyroEpsilon", 27),
                    new PelbemexSensorTypeName("PyroMiniOEM-C", 28)
                };
            }

            if (string.Equals(command, "GetOutputTypes"))
            {
                int type;

                // With no args (or null), the polled SenType is used.
                if (args == null || args.Length == 0)
                    type = data.SenType;
                else
                    type = (int)args[0];

                // Codes 26 and 28 offer five output types, 0-4, and code 27 offers only type 0.
                // Anything else throws, including the 0 left by the failure reset.
                if (type == 26 || type == 28)
                {
                    return new PelbemexOutputType[]
                    {
                        new PelbemexOutputType("0: 4-20mA", 0),
                        new PelbemexOutputType("1: 0-50mV", 1),
                        new PelbemexOutputType("2: Type-T", 2),
                        new PelbemexOutputType("3: Type-J", 3),
                        new PelbemexOutputType("4: Type-K", 4)
                    };
                }
                else if (type == 27)
                {
                    return new PelbemexOutputType[]
                    {
                        new PelbemexOutputType("E: 4-20mA", 0)
                    };
                }
                else
                {
                    throw new ArgumentException("Invalid sensor type");
                }
            }

            // Each entry gives the output range, its unit and the two Get names that hold that
            // mode's DAC calibration pair; mode 0 has none.
            if (string.Equals(command, "GetCalModes"))
            {
                return new PelbemexOutput[]
                {
                    new PelbemexOutput("Normal", 0, 0f, 0f, null, null, null),
                    new PelbemexOutput("DACA 4-20mA", 1, 4f, 20f, "mA", "DACI_Lo", "DACI_Hi"),
                    new PelbemexOutput("DACB 0-25mV", 2, 0f, 25f, "mV", "DACV_Lo", "DACV_Hi"),
                    new PelbemexOutput("DACB 25-50mV", 3, 25f, 50f, "mV", "DACV_Lo2", "DACV_Hi2")
                };
            }

            if (string.Equals(command, "GetOutputModes"))
            {
                int calmode;

                // Any failure to read args[0] as a boxed int, such as null or empty args or
                // another type, falls back to the polled cal mode.
                try
                {
                    calmode = (int)args[0];
                }
                catch
                {
                    calmode = data.CalMode;
                }

                // Mode 0 and unknown modes return null rather than a list.
                if (calmode == 0)
                {
                    return null;
                }
                else if (calmode == 1)
                {
                    // Cal mode 1 values live in the low byte of the output mode register, matching
                    // how WriteMode and Get treat that mode.
                    return new PelbemexOutputMode[]
                    {
                        new PelbemexOutputMode("Normal (0x00)", 0x00),
                        new PelbemexOutputMode("Cal 4mA (0x01)", 0x01),
                        new PelbemexOutputMode("Cal 8mA (0x02)", 0x02),
                        new PelbemexOutputMode("Cal 12mA (0x03)", 0x03),
                        new PelbemexOutputMode("Cal 16mA (0x04)", 0x04),
                        new PelbemexOutputMode("Cal 20mA (0x05)", 0x05),
                        new PelbemexOutputMode("Cal S/C (0x06)", 0x06)
                    };
                }
                else if (calmode == 2)
                {
                    // Cal modes 2 and 3 use the high byte, so values step by 0x100; mode 2 spans
                    // 0-25 mV and mode 3 spans 0-50 mV.
                    return new PelbemexOutputMode[]
                    {
                        new PelbemexOutputMode("Normal (0x000)", 0x000),
                        new PelbemexOutputMode("Cal 0.0mV (0x100)", 0x100),
                        new PelbemexOutputMode("Cal 6.25mV (0x200)", 0x200),
                        new PelbemexOutputMode("Cal 12.5mV (0x300)", 0x300),
                        new PelbemexOutputMode("Cal 18.75mV (0x400)", 0x400),
                        new PelbemexOutputMode("Cal 25.0mV (0x500)", 0x500),
                        new PelbemexOutputMode("Cal S/C (0x600)", 0x600)
                    };
                }
                else if (calmode == 3)
                {
                    return new PelbemexOutputMode[]
                    {
                        new PelbemexOutputMode("Normal (0x000)", 0x000),
                        new PelbemexOutputMode("Cal 0.0mV (0x100)", 0x100),
                        new PelbemexOutputMode("Cal 12.5mV (0x200)", 0x200),
                        new PelbemexOutputMode("Cal 25.0mV (0x300)", 0x300),
                        new PelbemexOutputMode("Cal 37.5mV (0x400)", 0x400),
                        new PelbemexOutputMode("Cal 50.0mV (0x500)", 0x500),
                        new PelbemexOutputMode("Cal S/C (0x600)", 0x600)
                    };
                }
                else
                {
                    return null;
                }
            }

            // Picks the low-end code for the current cal mode: 0x01 in mode 1, or 0x100 in modes 2
            // and 3. Both are non-zero, so the write completes through ProcessModeWrite.
            if (string.Equals(command, "SetOutputCalLow"))
            {
                if (data.CalMode == 1)
                    WriteMode(0x01);
                else if (data.CalMode == 2 || data.CalMode == 3)
                    WriteMode(0x100);
                else
                    throw new ArgumentException("No low output for this cal mode");

                return null;
            }

            // The high end is 0x05 or 0x500, the top calibrated entries of the GetOutputModes
            // lists.
            if (string.Equals(command, "SetOutputCalHigh"))
            {
                if (data.CalMode == 1)
                    WriteMode(0x05);
                else if (data.CalMode == 2 || data.CalMode == 3)
                    WriteMode(0x500);
                else
                    throw new ArgumentException("No high output for this cal mode");

                return null;
            }

            if (string.Equals(command, "GetTemperatureRanges"))
            {
                return new PelbemexTemperatureRange[]
                {
                    new PelbemexTemperatureRange("LT", -20f, 100f),
                    new PelbemexTemperatureRange("MT", 0f, 250f),
                    new PelbemexTemperatureRange("HT", 0f, 500f)
                };
            }

            // The numeric value is what WriteDetectorInternalGain compares and writes, masked to
            // four bits; the label shows the multiplier.
            if (string.Equals(command, "GetInternalGains"))
            {
                return new PelbemexDetectorInternalGain[]
                {
                    new PelbemexDetectorInternalGain("0 (Gain 1)", 0),
                    new PelbemexDetectorInternalGain("1 (Gain 3)", 1),
                    new PelbemexDetectorInternalGain("2 (Gain 6)", 2),
                    new PelbemexDetectorInternalGain("3 (Gain 12.5)", 3),
                    new PelbemexDetectorInternalGain("4 (Gain 25)", 4),
                    new PelbemexDetectorInternalGain("5 (Gain 50)", 5),
                    new PelbemexDetectorInternalGain("6 (Gain 100)", 6)
                };
            }

            if (string.Equals(command, "GetDetectorTypes"))
            {
                // The two numbers after each name are the case style and thermopile type, which
                // WriteDetectorType writes and Get DetectorType decodes back into a list position.
                return new PelbemexDetectorType[]
                {
                    new PelbemexDetectorType("A15", 65, 1, 1.0f),
                    new PelbemexDetectorType("A25", 65, 2, 1.5f),
                    new PelbemexDetectorType("B15", 66, 1, 1.0f),
                    new PelbemexDetectorType("A15-SEB", 83, 1, 1.0f)
                };
            }

            if (string.Equals(command, "GetFOVs"))
            {
                if (args == null)
                    throw new ArgumentException("No detector type");

                // Accepts either a detector name string or a PelbemexSensorType. The
                // ArgumentException for an unmatched name is caught as well. The catch therefore
                // runs for unknown names as well as non-string arguments, and retries args[0] as a
                // sensor type.
                try
                {
                    string type = (string)args[0];

                    if (string.Equals(type, "A15"))
                    {
                        return new PelbemexFieldOfView[]
                        {
                            new PelbemexFieldOfView("21 (2:1)", 0),
                            new PelbemexFieldOfView("301 (30:1)", 2),
                            new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                            new PelbemexFieldOfView("XCF (3.5mm @50mm)", 4)
                        };
                    }
                    if (string.Equals(type, "A25"))
                    {
                        return new PelbemexFieldOfView[]
                        {
                            new PelbemexFieldOfView("151 (15:1)", 1)
                        };
                    }
                    if (string.Equals(type, "B15"))
                    {
                        return new PelbemexFieldOfView[]
                        {
                            new PelbemexFieldOfView("301 (30:1)", 2),
                            new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                            new PelbemexFieldOfView("XCF (3.5mm @50mm)", 4)
                        };
                    }
                    if (string.Equals(type, "A15-SEB"))
                    {
                        return new PelbemexFieldOfView[]
                        {
                            new PelbemexFieldOfView("21 (2:1)", 0),
                            new PelbemexFieldOfView("301 (30:1)", 2),
                            new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                            new PelbemexFieldOfView("XCF (3.5mm @50mm)", 4)
                        };
                    }

                    throw new ArgumentException("Invalid detector type");
                }
                catch
                {
                    // Reached for unknown names and for non-string arguments. Here args[0] must be
                    // a boxed sensor type value, or the cast throws out of this command; the three
                    // accepted types get all five FOV codes.
                    if ((PelbemexSensorType)args[0] == PelbemexSensorType.tPyroCoupleNew || (PelbemexSensorType)args[0] == PelbemexSensorType.tPyroEpsilonNew || (PelbemexSensorType)args[0] == PelbemexSensorType.tPyroMiniOEM)
                    {
                        return new PelbemexFieldOfView[]
                        {
                            new PelbemexFieldOfView("21 (2:1)", 0),
                            new PelbemexFieldOfView("151 (15:1)", 1),
                            new PelbemexFieldOfView("301 (30:1)", 2),
                            new PelbemexFieldOfView("CF (5mm @100mm)", 3),
                            new PelbemexFieldOfView("XCF (3.5mm @50mm)", 4)
                        };
                    }
                    else
                    {
                        throw new ArgumentException("Invalid sensor type");
                    }
                }
            }

            if (string.Equals(command, "WriteDetectorType"))
            {
                // Expects a detector type entry, the FOV as a boxed ushort and kV2 as a boxed
                // float.
                WriteDetectorType((PelbemexDetectorType)args[0], (ushort)args[1], (float)args[2]);
                return null;
            }

            if (string.Equals(command, "WritekV2"))
            {
                WritekV2((float)args[0]);
                return null;
            }

            if (string.Equals(command, "WriteDetectorInternalGain"))
            {
                WriteDetectorInternalGain((PelbemexDetectorInternalGain)args[0]);
                return null;
            }

            throw new ArgumentException("Invalid command", command);
        }

        /// <summary>
        /// Completion callback for ordinary writes. A zero failure count means the write went
        /// through, so it is no longer pending and the next poll must be awaited. From five
        /// failures on it gives up, latches _WriteError and returns 1. With one to four failures
        /// nothing changes and it returns 0.
        /// </summary>
        protected UInt32 ProcessWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)            // success
            {
                _WritePending--;           // write operation done, no longer pending
                _PostWritePending = true;              // need to refresh data now
            }
            else if (_RequestList.FailCount() >= 5)       // failure, abort after 5 attempts
            {
                _WriteError = true;        // set error flag so it can be picked up by calling instrument
                _WritePending--;           // write operation done, no longer pending
                return (1);
            }

            return (0);
        }

        /// <summary>
        /// Same as ProcessWrite, except that success also sets _PauseRequestPending, so Process
        /// will pause the request list once all writes are done and a fresh poll has arrived.
        /// </summary>
        protected UInt32 ProcessModeWrite(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)            // success
            {
                _WritePending--;           // write operation done, no longer pending
                _PauseRequestPending = true;
                _PostWritePending = true;              // need to refresh data now
            }
            else if (_RequestList.FailCount() >= 5)       // failure, abort after 5 attempts
            {
                _WriteError = true;        // set error flag so it can be picked up by calling instrument
                _WritePending--;           // write operation done, no longer pending
                return (1);
            }

            return (0);
        }

        /// <summary>
        /// Runs after each poll attempt. On success it decodes every field from its fixed byte
        /// offset, using the scale its writer used. On ten or more failures it clears the record to
        /// defaults. With one to nine failures the last good values stay in place.
        /// </summary>
        protected override UInt32 Process(UInt32 arg)
        {
            if (_RequestList.FailCount() == 0)            // success
            {
                // Offsets here equal the pyrocouple_index_t values, so a change to the register
                // map needs both updated.
                data.SenType = BitConverter.ToUInt16(_ReadData, 0);
                data.OutputType = BitConverter.ToUInt16(_ReadData, 2);
                data.SerialNo = BitConverter.ToUInt32(_ReadData, 4);
                data.Revision = BitConverter.ToSingle(_ReadData, 8);
                // Temperatures are signed tenths, so raw 0xFF38 reads as -200, giving -20.0.
                data.T_Low = (float)BitConverter.ToInt16(_ReadData, 12) / 10f;
                data.T_High = (float)BitConverter.ToInt16(_ReadData, 14) / 10f;
                data.ReflectedOnOff = BitConverter.ToUInt16(_ReadData, 16);
                data.ReflectedTemp = (float)(BitConverter.ToInt16(_ReadData, 18) / 10f);
                // Emissivity and transmissivity are unsigned ten-thousandths, so raw 9500 reads as
                // 0.95.
                data.Emissivity = (float)BitConverter.ToUInt16(_ReadData, 20) / 10000f;
                data.Transmissivity = (float)BitConverter.ToUInt16(_ReadData, 22) / 10000f;
                data.kO = BitConverter.ToSingle(_ReadData, 24);
                data.DACV_Lo = BitConverter.ToSingle(_ReadData, 28);
                data.DACV_Hi = BitConverter.ToSingle(_ReadData, 32);
                data.DACI_Lo = BitConverter.ToSingle(_ReadData, 36);
                data.DACI_Hi = BitConverter.ToSingle(_ReadData, 40);
                data.DACV_Lo2 = BitConverter.ToSingle(_ReadData, 44);
                data.DACV_Hi2 = BitConverter.ToSingle(_ReadData, 48);
                data.VIN_Lo = BitConverter.ToSingle(_ReadData, 52);
                data.VIN_Hi = BitConverter.ToSingle(_ReadData, 56);
                data.ID1 = BitConverter.ToUInt16(_ReadData, 60);
                data.ID2 = BitConverter.ToUInt16(_ReadData, 62);
                data.ID3 = BitConverter.ToUInt16(_ReadData, 64);
                data.ID4 = BitConverter.ToUInt16(_ReadData, 66);
                data.Gain = BitConverter.ToSingle(_ReadData, 68);
                data.Offset = BitConverter.ToSingle(_ReadData, 72);
                data.kV2 = BitConverter.ToSingle(_ReadData, 76);

                // config struct, total of 8 bytes, 4 addresses

                if (data.Config == null)
                    data.Config = new PelbemexDetectorConfig();

                // Config is created on the first good poll, or after the failure reset nulled it.
                // It is then filled one byte per field from offsets 80-87, rather than one
                // register per field.
                data.Config.Filter_Coefficient_IIR = _ReadData[80];
                data.Config.Ambient_Sensor_Type = _ReadData[81];
                data.Config.PWM_Data = _ReadData[82];
                data.Config.IR_Sensor_Count = _ReadData[83];
                data.Config.Sign = _ReadData[84];
                data.Config.Filter_Coefficient_FIR = _ReadData[85];
                data.Config.Gain = _ReadData[86];
                data.Config.Calibration = _ReadData[87];

                data.Case_Style = BitConverter.ToUInt16(_ReadData, 88);
                data.TP_Type = BitConverter.ToUInt16(_ReadData, 90);
                data.SenFOV = BitConverter.ToUInt16(_ReadData, 92);
                data.Error = BitConverter.ToUInt16(_ReadData, 94);
                data.OutputMode = BitConverter.ToUInt16(_ReadData, 96);
                data.CalMode = BitConverter.ToUInt16(_ReadData, 98);
                // Hold mode is cast straight from the raw register, so the codes 0-2 written by
                // WriteProcessing come back as whichever enum members have those values.
                data.HoldMode = (ProcessingType)BitConverter.ToUInt16(_ReadData, 100);
                // Periods are unsigned tenths, the inverse of the scaling in WriteProcessing.
                data.HoldPeriod = (float)(BitConverter.ToUInt16(_ReadData, 102) / 10f);
                data.AveragePeriod = (float)(BitConverter.ToUInt16(_ReadData, 104) / 10f);
                data.AverageTemp = (float)(BitConverter.ToInt16(_ReadData, 106) / 10f);
                data.MinTemp = (float)(BitConverter.ToInt16(_ReadData, 108) / 10f);
                data.MaxTemp = (float)(BitConverter.ToInt16(_ReadData, 110) / 10f);
                data.FilteredTemp = (float)(BitConverter.ToInt16(_ReadData, 112) / 10f);
                data.Temperature = (float)(BitConverter.ToInt16(_ReadData, 114) / 10f);
                data.SensorTemp = (float)(BitConverter.ToInt16(_ReadData, 116) / 10f);
                data.CJTemp = (float)(BitConverter.ToInt16(_ReadData, 118) / 10f);
                data.V_OTS = BitConverter.ToSingle(_ReadData, 120);
                data.V_OTS2 = BitConverter.ToSingle(_ReadData, 124);
                data.V_CJ = BitConverter.ToSingle(_ReadData, 128);
                data.V_IN = BitConverter.ToSingle(_ReadData, 132);
                data.FailCount = BitConverter.ToUInt32(_ReadData, 136);
                data.SuccessCount = BitConverter.ToUInt32(_ReadData, 140);
                data.MatchCount = BitConverter.ToUInt32(_ReadData, 144);
                data.SpikeCount = BitConverter.ToUInt32(_ReadData, 148);
                // Ta_Count at bytes 152-155 is the last field and needs the full 156-byte buffer.
                data.Ta_Count = BitConverter.ToUInt32(_ReadData, 152);

                data_valid = true;                // signal valid reading

                // A good poll after a write means the image now reflects that write, so the
                // post-write wait ends here.
                _PostWritePending = false;

                // Because _PostWritePending was just cleared, this waits only for the pending
                // write count to reach zero before it pauses the list and clears the pause
                // request.
                if (!WritePending() && _PauseRequestPending)
                {
                    _RequestList.IsPaused = true;
                    _PauseRequestPending = false;
                }
            }
            else if (_RequestList.FailCount() >= 10)      // only set failed if failure present for some time
            {
                // Plain numeric fields go to 0 and scaled fields to null, so callers see no
                // reading instead of stale values.
                data.SenType = 0;
                data.OutputType = 0;
                data.SerialNo = 0;
                data.Revision = null;
                data.T_Low = null;
                data.T_High = null;
                data.ReflectedOnOff = 0;
                data.ReflectedTemp = null;
                data.Emissivity = null;
                data.Transmissivity = null;
                data.kO = null;
                data.DACV_Lo = null;
                data.DACV_Hi = null;
                data.DACI_Lo = null;
                data.DACI_Hi = null;
                data.DACV_Lo2 = null;
                data.DACV_Hi2 = null;
                data.VIN_Lo = null;
                data.VIN_Hi = null;
                data.ID1 = 0;
                data.ID2 = 0;
                data.ID3 = 0;
                data.ID4 = 0;
                data.Gain = null;
                data.Offset = null;
                data.kV2 = null;
                // Config becomes null, which makes Get("InternalGain") throw until the next good
                // poll.
                data.Config = null;
                // Case style 0x41 (65) with thermopile type 1 is the pair that Get maps to
                // detector type 0.
                data.Case_Style = 0x41;
                data.TP_Type = 0x01;
                data.SenFOV = 0;
                data.Error = 0;
                data.OutputMode = 0;
                data.CalMode = 0;
                data.HoldMode = ProcessingType.HoldOff;
                data.HoldPeriod = null;
                data.AveragePeriod = null;
                data.AverageTemp = null;
                data.MinTemp = null;
                data.MaxTemp = null;
                data.FilteredTemp = null;
                data.Temperature = null;
                data.SensorTemp = null;
                data.CJTemp = null;
                data.V_OTS = null;
                data.V_OTS2 = null;
                data.V_CJ = null;
                data.V_IN = null;
                data.FailCount = 0;
                data.SuccessCount = 0;
                data.MatchCount = 0;
                data.SpikeCount = 0;
                data.Ta_Count = 0;
            }

            // Returns 0 whether or not the poll succeeded.
            return (0);       // successfully finished portion of request
        }
    }
}
