/*
 * Manages one Modbus slave, a temperature sensor, by queuing requests on a shared
 * InterfaceRequestList and decoding the replies into the public data, caldata and rangedata
 * records. The constructor queues a one-shot unlock write, then repeating reads of the calibration
 * block and the measurement block. ProcessCal later adds a repeating range read once the reported
 * revision allows it. Each Write* method packs values into a staging buffer in the layout the read
 * callbacks decode, queues a one-shot write with InsertNext and raises a pending counter that the
 * matching completion callback lowers. Callers reach everything through the string-keyed Get and
 * Command dispatchers, and poll WritePending and WriteError to learn when writes have completed
 * and been read back.
 */
using System;
namespace RalsaRo {
  /// <summary>
  /// Every request it builds is tagged with the slave address passed to the constructor, and the
  /// finalizer hands that same address to RemoveSlave.
  /// </summary>
  class PelbemexPyroUSB : PelbemexModbusDevice {
    //Private members containing memory map information
    const int pyrousb_memory_size = 44;
    /// <summary>
    /// Modbus holding-register numbers of the main block, one 16-bit register per entry except
    /// aSerialNo, which spans registers 2 and 3, so aSensorRange starts at 4. Request quantities
    /// are computed as differences of these values, so renumbering an entry changes how many
    /// registers a read or write covers.
    /// </summary>
    public enum pyrousb_address_t {
      aSenType            =   0,
			aSenFOV             =   1,
			aSerialNo           =   2,
			aSensorRange        =   4,
			aModbusAddr         =   5,
			aReflectedOnOff     =   6,
			aReflectedTemp      =   7,
			aEmissivity         =   8,
			aTransmissivity     =   9,
			aT_Low              =  10,
			aT_High             =  11,
			aHoldMode           =  12,
			aHoldPeriod         =  13,
			aAveragePeriod      =  14,
			aAverageTemp        =  15,
			aMinTemp            =  16,
			aMaxTemp            =  17,
			aFilteredTemp       =  18,
			aUnfilteredTemp     =  19,
			aSensorTemp         =  20,
			aError              =  21,
			//End
    };
    /// <summary>
    /// Byte offsets into _ReadData and _WriteData, each twice its register number: aT_Low 10 maps
    /// to byte 20. Values sit low byte first, the order Process decodes and the Write* methods
    /// encode.
    /// </summary>
    public enum pyrousb_index_t {
			iSenType            =   0,
			iSenFOV             =   2,
			iSerialNo           =   4,
			iSensorRange        =   8,
			iModbusAddr         =  10,
			iReflectedOnOff     =  12,
			iReflectedTemp      =  14,
			iEmissivity         =  16,
			iTransmissivity     =  18,
			iT_Low              =  20,
			iT_High             =  22,
			iHoldMode           =  24,
			iHoldPeriod         =  26,
			iAveragePeriod      =  28,
			iAverageTemp        =  30,
			iMinTemp            =  32,
			iMaxTemp            =  34,
			iFilteredTemp       =  36,
			iUnfilteredTemp     =  38,
			iSensorTemp         =  40,
			iError              =  42,
			//End
		};
    //Private members containing memory map information
    const int pyrousb_cal_memory_size = 48;
		/// <summary>
		/// Register numbers of the calibration block; each value occupies two consecutive
		/// registers, so the numbers step by 2 and a request ending at a value adds 2 rather than 1
		/// to its quantity.
		/// </summary>
		public enum pyrousb_cal_address_t {
			aV_OTS1             = 144,
			aV_OTS2             = 146,
			akO                 = 148,
			aGain               = 150,
			aOffset             = 152,
			aRevision           = 154,
			aDACA_Lo            = 156,
			aDACA_Hi            = 158,
			aOutputMode         = 160,
			aFailCount          = 162,
			aSuccessCount       = 164,
			aThreshold          = 166,
			//End
		};
		/// <summary>
		/// Byte offsets into _CalReadData and _CalWriteData, twice the distance from aV_OTS1: aGain
		/// 150 gives (150 − 144) × 2 = 12.
		/// </summary>
		public enum pyrousb_cal_index_t {
			iV_OTS1             =   0,
			iV_OTS2             =   4,
			ikO                 =   8,
			iGain               =  12,
			iOffset             =  16,
			iRevision           =  20,
			iDACA_Lo            =  24,
			iDACA_Hi            =  28,
			iOutputMode         =  32,
			iFailCount          =  36,
			iSuccessCount       =  40,
			iThreshold          =  44,
			//End
		};
    //Private members containing memory map information
    const int pyrousb_unlock_memory_size = 2;
    /// <summary>
    /// Written by the constructor's first request and again by ProcessCal after an exception reply
    /// to the calibration read.
    /// </summary>
    public enum pyrousb_unlock_address_t {
      aMode             = 128,
      //End
    };
    public enum pyrousb_unlock_index_t {
      iMode             =   0,
			//End
		};
    //Private members containing memory map information
    const int pyrousb_range_memory_size = 8;
    public enum pyrousb_range_address_t {
      aRangeLow         = 168,
      aRangeHigh        = 170,
      //End
    };
    /// <summary>
    /// RangeHigh starts 4 bytes in because each limit is a float.
    /// </summary>
    public enum pyrousb_range_index_t {
      iRangeLow         =   0,
      iRangeHigh        =   4,
      //End
    };

		/// <summary>
		/// Reported only through Get as EmissivityMin and EmissivityMax; none of the write methods
		/// here compare against them.
		/// </summary>
		const float EmissivityMin = 0.1f;
		const float EmissivityMax = 1.0f;
		/// <summary>
		/// Allocates the staging buffers and queues three requests in a set order: the unlock write
		/// with InsertNext, then the calibration read and the measurement read appended with
		/// InsertAtEnd, so the calibration block is read before the measurement block in each
		/// cycle. The lookup tables set here serve Calibrate and CalibrateTransmissivity.
		/// </summary>
		public PelbemexPyroUSB (byte SlaveAddress, InterfaceRequestList RequestList) {
			id = OEM_Info.OEM.PyroUSB;
			Table_8to14 = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
			Table_2_2um = new PelbeDex.LookupTables.LookUp_2_2um();
			// Stays false until Process decodes a clean measurement read, and returns to false
			// once the read failure count reaches 10.
			data_valid = false;
			data = new pyrousb_t();
			caldata = new pyrousb_cal_t();
			unlockdata = new pyrousb_unlock_t();
      rangedata = new pyrousb_range_t();
			_SlaveAddress  = SlaveAddress;
			_RequestList = RequestList;
			_ReadData        = new Byte[pyrousb_memory_size];
			_WriteData       = new Byte[pyrousb_memory_size];
			_CalReadData     = new Byte[pyrousb_cal_memory_size];
			_CalWriteData    = new Byte[pyrousb_cal_memory_size];
			_UnlockReadData  = new Byte[pyrousb_unlock_memory_size];
			// Fixed content of the unlock register; unlike the other write buffers, no method here
			// repacks it.
			_UnlockWriteData = new Byte[] { 0xCA, 0xCA };
			_RangeReadData   = new Byte[pyrousb_range_memory_size];
			_RangeWriteData  = new Byte[pyrousb_range_memory_size];

			//Add request to unlock write-protection
			InterfaceRequest r2    = new InterfaceRequest();
			// One-shot request, with repeat false and no callback, whose second block writes one
			// register from _UnlockWriteData to aMode; its first block names the 22-register main
			// range and _ReadData. It is queued with InsertNext rather than InsertAtEnd, so it is
			// placed ahead of the reads appended below.
			r2.command       = (byte)Interface_Commands.PresetMultipleRegisters;
			r2.slave         = SlaveAddress;
			r2.address1      = (UInt16)pyrousb_address_t.aSenType;
			r2.data1         = _ReadData;
			r2.index1        = 0;
			// aError − aSenType + 1 = 21 − 0 + 1 = 22 registers, the whole main block.
			r2.quantity1     = (UInt16)(pyrousb_address_t.aError - pyrousb_address_t.aSenType + 1);
			r2.address2      = (UInt16)pyrousb_unlock_address_t.aMode;
			r2.data2         = _UnlockWriteData;
			r2.index2        = (UInt16)pyrousb_unlock_index_t.iMode;
			// Subtracting the same member gives 0, so the quantity is 1 register.
			r2.quantity2     = (UInt16)(pyrousb_unlock_address_t.aMode - pyrousb_unlock_address_t.aMode + 1);
			r2.onfinish      = null;
			r2.repeat        = false;
      r2.attempt       = 0;
      _RequestList.InsertNext(r2);

			//Add request to read calibration
			InterfaceRequest r1    = new InterfaceRequest();
			// Repeating read of the whole calibration block into _CalReadData; ProcessCal decodes
			// it after each attempt.
			r1.command       = (byte)Interface_Commands.ReadHoldingRegisters;
			r1.slave         = SlaveAddress;
			r1.address1      = (UInt16)pyrousb_cal_address_t.aV_OTS1;
			r1.data1         = _CalReadData;
			r1.index1        = 0;
			// 166 − 144 + 2 = 24 registers, 48 bytes; the +2 is there because Threshold, the last
			// value, itself spans two registers.
			r1.quantity1     = (UInt16)(pyrousb_cal_address_t.aThreshold - pyrousb_cal_address_t.aV_OTS1 + 2);
			r1.onfinish      = new InterfaceRequestFunction(ProcessCal);
			r1.repeat        = true;
      r1.attempt       = 0;
      _RequestList.InsertAtEnd(r1);

			//Add request to read measurement values
			InterfaceRequest r3    = new InterfaceRequest();
			// Repeating read of all 22 main registers into _ReadData, decoded by Process;
			// GetReadDataAddress returns this same buffer.
			r3.command       = (byte)Interface_Commands.ReadHoldingRegisters;
			r3.slave         = SlaveAddress;
			r3.address1      = (UInt16)pyrousb_address_t.aSenType;
			r3.data1         = _ReadData;
			r3.index1        = 0;
			r3.quantity1     = (UInt16)(pyrousb_address_t.aError - pyrousb_address_t.aSenType + 1);
			r3.onfinish      = new InterfaceRequestFunction(Process);
			r3.repeat        = true;
      r3.attempt       = 0;
      _RequestList.InsertAtEnd(r3);

			// Returns false without touching any state in this class.
			_CopyAlarms();
		}
		/// <summary>
		/// Hands the slave address to the request list's RemoveSlave, then drops the buffer
		/// references; it runs only when the garbage collector finalizes the object, not at a
		/// defined point.
		/// </summary>
		~PelbemexPyroUSB() {
			_RequestList.RemoveSlave(_SlaveAddress);
			_ReadData        = null;
			_WriteData       = null;
			_CalReadData     = null;
			_CalWriteData    = null;
			_UnlockReadData  = null;
			_UnlockWriteData = null;
		}
		/// <summary>
		/// Returns the live measurement buffer itself, the same array the repeating measurement
		/// read fills.
		/// </summary>
		public Byte[] GetReadDataAddress() {
			return _ReadData;
		}
		/// <summary>
		/// Raises all three post-write flags so WritePending reports true until each block is read
		/// again: Process clears _PostWritePending, ProcessCal clears _CalPostWritePending and
		/// ProcessRange clears _RangePostWritePending.
		/// </summary>
		protected void Refresh () {
      _CalPostWritePending = true;
      _PostWritePending = true;
      _RangePostWritePending = true;
		}
    //Sensor Functions
		protected void WriteCompensation (Single Emissivity, Single ReflectedTemp, Boolean ReflectedTempEnable) {
			// Emissivity is scaled by 10000 and reflected temperature by 10, each stored low byte
			// first: 0.95 becomes 9500 = 0x251C, bytes 0x1C then 0x25; −12.3 becomes −123, whose
			// Int16 bits 0xFF85 give bytes 0x85 then 0xFF. Math.Round rounds exact halves to even.
			_WriteData[((Int32)pyrousb_index_t.iEmissivity)    ] = (Byte)(UInt16)Math.Round(Emissivity * 10000.0f,0);
			_WriteData[((Int32)pyrousb_index_t.iEmissivity) + 1] = (Byte)((UInt16)(Math.Round(Emissivity * 10000.0f, 0)) >> 8);
			_WriteData[((Int32)pyrousb_index_t.iReflectedTemp) + 0] = (Byte)(Int16)Math.Round(ReflectedTemp * 10.0f, 0);
			_WriteData[((Int32)pyrousb_index_t.iReflectedTemp) + 1] = (Byte)((Int16)(Math.Round(ReflectedTemp * 10.0f,0)) >> 8);
			// The on/off flag fills a whole register: 1 for on, 0 for off.
			if (ReflectedTempEnable) {
				_WriteData[((Int32)pyrousb_index_t.iReflectedOnOff) + 0] = 0x01;
				_WriteData[((Int32)pyrousb_index_t.iReflectedOnOff) + 1] = 0x00;
      }
      else {
				_WriteData[((Int32)pyrousb_index_t.iReflectedOnOff) + 0] = 0x00;
				_WriteData[((Int32)pyrousb_index_t.iReflectedOnOff) + 1] = 0x00;
			}
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _WriteData;
			// The write starts at aReflectedOnOff, the lowest of the three registers, and its byte
			// offset 12 must match so that the words sent are bytes 12 to 17.
			r.index2         = (UInt16)pyrousb_index_t.iReflectedOnOff;
			r.address2       = (UInt16)pyrousb_address_t.aReflectedOnOff;
			// 8 − 6 + 1 = 3 registers: on/off flag, reflected temperature and emissivity.
			r.quantity2      = (UInt16)(pyrousb_address_t.aEmissivity - pyrousb_address_t.aReflectedOnOff + 1);
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			// Counted before queuing; ProcessWrite lowers it once the write succeeds or is
			// abandoned, and WritePending reports true while it is above zero.
			_WritePending++;
			r.repeat         = false;
      r.attempt        = 0;
			// InsertNext places the one-shot write ahead of the repeating reads instead of behind
			// them; every write method below queues the same way.
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Scaled by 10000 like emissivity into the single register 9: 0.9 becomes 9000 = 0x2328,
		/// bytes 0x28 then 0x23.
		/// </summary>
		protected void WriteTransmissivity (Single Transmissivity) {
			_WriteData[((Int32)pyrousb_index_t.iTransmissivity)] = (Byte)(UInt16)Math.Round(Transmissivity * 10000.0f,0);
			_WriteData[((Int32)pyrousb_index_t.iTransmissivity) + 1] = (Byte)((UInt16)(Math.Round(Transmissivity * 10000.0f, 0)) >> 8);
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _WriteData;
			r.index2         = (UInt16)pyrousb_index_t.iTransmissivity;
			r.address2       = (UInt16)pyrousb_address_t.aTransmissivity;
			r.quantity2      = (UInt16)(pyrousb_address_t.aTransmissivity - pyrousb_address_t.aTransmissivity + 1);
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			r.repeat         = false;
      r.attempt        = 0;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes registers 0 to 3 in one request. Sensor type and FOV each fill a register's low
		/// byte with a zero high byte, and the 32-bit serial fills two registers, least significant
		/// byte first, the order Process reassembles: 123456 = 0x0001E240 gives bytes 0x40, 0xE2,
		/// 0x01, 0x00.
		/// </summary>
		public void WriteSerialNo_FOV (Byte sentype, Byte fov, UInt32 serialno) {
			_WriteData[0]       = sentype;
			_WriteData[1]       = 0x00;
			_WriteData[2]       = fov;
			_WriteData[3]       = 0x00;
			_WriteData[4]       = (Byte)(serialno);
			_WriteData[5]       = (Byte)(serialno >> 8);
			_WriteData[6]       = (Byte)(serialno >> 16);
			_WriteData[7]       = (Byte)(serialno >> 24);
			InterfaceRequest r  = new InterfaceRequest();
			r.slave         = _SlaveAddress;
			r.command       = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2         = _WriteData;
			r.index2        = (UInt16)pyrousb_index_t.iSenType;
			r.address2      = (UInt16)pyrousb_address_t.aSenType;
			// aSerialNo − aSenType + 2 = 4 registers, +2 because the serial spans two.
			r.quantity2     = (UInt16)(pyrousb_address_t.aSerialNo - pyrousb_address_t.aSenType + 2);
			r.repeat        = false;
      r.attempt       = 0;
      r.onfinish      = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
			//This OEM variant also applies compensation at the same time
			if (string.Equals (OEM_Info.OEM.Name, "Miller")) {
        WriteCompensation (0.85f, 25.0f, false);
      }
    }
		/// <summary>
		/// Writes one register at address 4, truncating the value to 16 bits. Command reaches this
		/// with a boxed UInt16, so values from that path already fit. The codes 0 to 4 are the ones
		/// GetFixedTemperatureRanges lists.
		/// </summary>
		protected void WriteFixedRange (Int32 range) {
			_WriteData[((Int32)pyrousb_index_t.iSensorRange)] = (Byte)(UInt16)range;
			_WriteData[((Int32)pyrousb_index_t.iSensorRange) + 1] = (Byte)((UInt16)range >> 8);
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _WriteData;
			r.index2         = (UInt16)pyrousb_index_t.iSensorRange;
			r.address2       = (UInt16)pyrousb_address_t.aSensorRange;
			r.quantity2      = (UInt16)(pyrousb_address_t.aSensorRange - pyrousb_address_t.aSensorRange + 1);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Both limits are signed tenths, so each must lie within −3276.8 to 3276.7 to fit an
		/// Int16: 45.0 becomes 450, bytes 0xC2 then 0x01, and 300.0 becomes 3000, bytes 0xB8 then
		/// 0x0B.
		/// </summary>
		protected void WriteTemperatureRange (Single T_Low, Single T_High) {
			_WriteData[((Int32)pyrousb_index_t.iT_Low)    ] = (Byte)(Int16)Math.Round(T_Low * 10.0f,0);
			_WriteData[((Int32)pyrousb_index_t.iT_Low) + 1] = (Byte)((Int16)(Math.Round(T_Low  * 10.0f, 0)) >> 8);
			_WriteData[((Int32)pyrousb_index_t.iT_High)    ] = (Byte)(Int16)Math.Round(T_High * 10.0f,0);
			_WriteData[((Int32)pyrousb_index_t.iT_High) + 1] = (Byte)((Int16)(Math.Round(T_High * 10.0f, 0)) >> 8);
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _WriteData;
			r.index2         = (UInt16)pyrousb_index_t.iT_Low;
			r.address2       = (UInt16)pyrousb_address_t.aT_Low;
			// 11 − 10 + 1 = 2 registers.
			r.quantity2      = (UInt16)(pyrousb_address_t.aT_High - pyrousb_address_t.aT_Low + 1);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes the special-range limits as raw floats. BitConverter.GetBytes uses the machine's
		/// byte order, the same order ProcessRange reads back with ToSingle. Completion goes to
		/// ProcessRangeWrite, which keeps WritePending true until the next range read.
		/// </summary>
		protected void WriteSpecialRange (Single T_Low, Single T_High) {
			Byte[] WriteData_Raw_T_Low  = BitConverter.GetBytes (T_Low);
			Byte[] WriteData_Raw_T_High = BitConverter.GetBytes (T_High);
			_RangeWriteData[0] = WriteData_Raw_T_Low[0];
			_RangeWriteData[1] = WriteData_Raw_T_Low[1];
			_RangeWriteData[2] = WriteData_Raw_T_Low[2];
			_RangeWriteData[3] = WriteData_Raw_T_Low[3];
			_RangeWriteData[4] = WriteData_Raw_T_High[0];
			_RangeWriteData[5] = WriteData_Raw_T_High[1];
			_RangeWriteData[6] = WriteData_Raw_T_High[2];
			_RangeWriteData[7] = WriteData_Raw_T_High[3];
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _RangeWriteData;
			r.index2         = (UInt16)pyrousb_range_index_t.iRangeLow;
			r.address2       = (UInt16)pyrousb_range_address_t.aRangeLow;
			// 170 − 168 + 2 = 4 registers, 8 bytes.
			r.quantity2      = (UInt16)(pyrousb_range_address_t.aRangeHigh - pyrousb_range_address_t.aRangeLow + 2);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessRangeWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes the two DACA values as raw floats into calibration bytes 24 to 31, registers 156
		/// to 159. ProcessCalWrite then keeps WritePending true until the calibration block is read
		/// again.
		/// </summary>
		public void WriteDCC (Single DACA_Lo, Single DACA_Hi) {
			Byte[] WriteData_Raw_DACA_Lo = BitConverter.GetBytes (DACA_Lo);
			Byte[] WriteData_Raw_DACA_Hi = BitConverter.GetBytes (DACA_Hi);
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Lo)    ] = WriteData_Raw_DACA_Lo[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Lo) + 1] = WriteData_Raw_DACA_Lo[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Lo) + 2] = WriteData_Raw_DACA_Lo[2];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Lo) + 3] = WriteData_Raw_DACA_Lo[3];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Hi)    ] = WriteData_Raw_DACA_Hi[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Hi) + 1] = WriteData_Raw_DACA_Hi[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Hi) + 2] = WriteData_Raw_DACA_Hi[2];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iDACA_Hi) + 3] = WriteData_Raw_DACA_Hi[3];
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _CalWriteData;
			r.index2         = (UInt16)pyrousb_cal_index_t.iDACA_Lo;
			r.address2       = (UInt16)pyrousb_cal_address_t.aDACA_Lo;
			// 158 − 156 + 2 = 4 registers.
			r.quantity2      = (UInt16)(pyrousb_cal_address_t.aDACA_Hi - pyrousb_cal_address_t.aDACA_Lo + 2);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes Gain and Offset as raw floats to registers 150 to 153, calibration bytes 12 to
		/// 19. Calibrate calls this only after both values pass its range checks; callers coming
		/// through Command get no such check.
		/// </summary>
		public void WriteCalibration (Single Gain, Single Offset) {
			Byte[] WriteData_Raw_Gain   = BitConverter.GetBytes (Gain);
			Byte[] WriteData_Raw_Offset = BitConverter.GetBytes (Offset);
			_CalWriteData[((Int32)pyrousb_cal_index_t.iGain)    ] = WriteData_Raw_Gain[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iGain) + 1] = WriteData_Raw_Gain[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iGain) + 2] = WriteData_Raw_Gain[2];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iGain) + 3] = WriteData_Raw_Gain[3];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOffset)    ] = WriteData_Raw_Offset[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOffset) + 1] = WriteData_Raw_Offset[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOffset) + 2] = WriteData_Raw_Offset[2];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOffset) + 3] = WriteData_Raw_Offset[3];
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _CalWriteData;
			r.index2         = (UInt16)pyrousb_cal_index_t.iGain;
			r.address2       = (UInt16)pyrousb_cal_address_t.aGain;
			r.quantity2      = (UInt16)(pyrousb_cal_address_t.aOffset - pyrousb_cal_address_t.aGain + 2);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes a 16-bit mode into the 4-byte OutputMode slot and zeroes the upper two bytes, so
		/// ProcessCal's ToUInt32 reads the same number back: mode 3 becomes bytes 03 00 00 00 on a
		/// little-endian host.
		/// </summary>
		public void WriteMode (UInt16 NewMode) {
			Byte[] WriteData_Raw_OutputMode = BitConverter.GetBytes (NewMode);
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOutputMode)    ] = WriteData_Raw_OutputMode[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOutputMode) + 1] = WriteData_Raw_OutputMode[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOutputMode) + 2] = 0;
			_CalWriteData[((Int32)pyrousb_cal_index_t.iOutputMode) + 3] = 0;
			InterfaceRequest r = new InterfaceRequest ();
			r.slave         = _SlaveAddress;
			r.command       = (Byte)Interface_Commands.PresetMultipleRegisters;
			r.data2         = _CalWriteData;
			r.index2        = (UInt16)pyrousb_cal_index_t.iOutputMode;
			r.address2      = (UInt16)pyrousb_cal_address_t.aOutputMode;
			// 162 − 160 = 2 registers, exactly the OutputMode slot.
			r.quantity2     = (UInt16)(pyrousb_cal_address_t.aFailCount - pyrousb_cal_address_t.aOutputMode);
			r.repeat        = false;
      r.attempt       = 0;
      // Any mode other than 16 completes through ProcessModeWrite, which asks for the request list
      // to be paused after the next clean measurement read; mode 16 completes through
      // ProcessCalWrite and leaves the list running.
      if (NewMode != 16) {
        r.onfinish = new InterfaceRequestFunction (ProcessModeWrite);
      }
      else {
        r.onfinish = new InterfaceRequestFunction (ProcessCalWrite);
			}
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes hold mode, hold period and average period, registers 12 to 14, in one request.
		/// The mode word is 2 for HoldPeak, 1 for HoldValley, and 0 for HoldOff or any other value.
		/// Periods are unsigned tenths: 2.5 becomes 25, bytes 0x19 then 0x00.
		/// </summary>
		protected void WriteProcessing (Single AveragePeriod, Single HoldPeriod, ProcessingType HoldMode) {
			switch (HoldMode) {
				case ProcessingType.HoldPeak:
					_WriteData[((Int32)pyrousb_index_t.iHoldMode)    ] = (Byte)2;		//Max
					_WriteData[((Int32)pyrousb_index_t.iHoldMode) + 1] = (Byte)0;
					break;
				case ProcessingType.HoldValley:
					_WriteData[((Int32)pyrousb_index_t.iHoldMode)    ] = (Byte)1;		//Min
					_WriteData[((Int32)pyrousb_index_t.iHoldMode) + 1] = (Byte)0;
					break;
				case ProcessingType.HoldOff:
				default:
					_WriteData[((Int32)pyrousb_index_t.iHoldMode)    ] = (Byte)0;		//Off
					_WriteData[((Int32)pyrousb_index_t.iHoldMode) + 1] = (Byte)0;
					break;
			}
			if (AveragePeriod == 0.0f) {
				_WriteData[((Int32)pyrousb_index_t.iAveragePeriod)    ] = (Byte)0;
				_WriteData[((Int32)pyrousb_index_t.iAveragePeriod) + 1] = (Byte)0;
      }
      else {
				_WriteData[((Int32)pyrousb_index_t.iAveragePeriod)    ] = (Byte)(UInt16)Math.Round(AveragePeriod * 10.0f,0);
				_WriteData[((Int32)pyrousb_index_t.iAveragePeriod) + 1] = (Byte)((UInt16)(Math.Round(AveragePeriod * 10.0f, 0)) >> 8);
			}
			if (HoldPeriod == 0.0f) {
				_WriteData[((Int32)pyrousb_index_t.iHoldPeriod)    ] = (Byte)0;
				_WriteData[((Int32)pyrousb_index_t.iHoldPeriod) + 1] = (Byte)0;
      }
      else {
				_WriteData[((Int32)pyrousb_index_t.iHoldPeriod)    ] = (Byte)(UInt16)Math.Round(HoldPeriod * 10.0f,0);
				_WriteData[((Int32)pyrousb_index_t.iHoldPeriod) + 1] = (Byte)((UInt16)(Math.Round(HoldPeriod * 10.0f, 0)) >> 8);
      }
      InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _WriteData;
			r.index2         = (UInt16)pyrousb_index_t.iHoldMode;
			r.address2       = (UInt16)pyrousb_address_t.aHoldMode;
			// 14 − 12 + 1 = 3 registers.
			r.quantity2      = (UInt16)(pyrousb_address_t.aAveragePeriod - pyrousb_address_t.aHoldMode + 1);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Unlike the other writes, this uses PresetSingleRegister for the one register at address
		/// 5. The high byte is always 0, so only 0 to 255 can be set. Later requests still go to
		/// _SlaveAddress, which this method leaves unchanged.
		/// </summary>
		protected void WriteModbusAddress (Byte ModbusAddress) {
			_WriteData[((Int32)pyrousb_index_t.iModbusAddr)] = (Byte)ModbusAddress;
			_WriteData[((Int32)pyrousb_index_t.iModbusAddr) + 1] = (Byte)0;
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetSingleRegister;
			r.data2          = _WriteData;
			r.index2         = (UInt16)pyrousb_index_t.iModbusAddr;
			r.address2       = (UInt16)pyrousb_address_t.aModbusAddr;
			r.quantity2      = (UInt16)(pyrousb_address_t.aModbusAddr - pyrousb_address_t.aModbusAddr + 1);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes the threshold as a raw float into the last calibration value, registers 166 and
		/// 167. It completes through ProcessWrite, so _PostWritePending, cleared by the next
		/// measurement read, keeps WritePending true, not _CalPostWritePending.
		/// </summary>
		protected void WriteFilterThreshold (Single FilterThreshold) {
			Byte[] WriteData_Raw_Threshold = BitConverter.GetBytes (FilterThreshold);
			_CalWriteData[((Int32)pyrousb_cal_index_t.iThreshold)    ] = WriteData_Raw_Threshold[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iThreshold) + 1] = WriteData_Raw_Threshold[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.iThreshold) + 2] = WriteData_Raw_Threshold[2];
      _CalWriteData[((Int32)pyrousb_cal_index_t.iThreshold) + 3] = WriteData_Raw_Threshold[3];
      InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _CalWriteData;
			r.index2         = (UInt16)pyrousb_cal_index_t.iThreshold;
			r.address2       = (UInt16)pyrousb_cal_address_t.aThreshold;
			// Subtracting the same member and adding 2 gives 2 registers, the one float.
			r.quantity2      = (UInt16)(pyrousb_cal_address_t.aThreshold - pyrousb_cal_address_t.aThreshold + 2);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Writes kO as a raw float to registers 148 and 149, calibration bytes 8 to 11. It
		/// completes through ProcessWrite, so the calibration post-write flag is not raised.
		/// </summary>
		protected void WritekOkA (Single kO, Single kA) {
			Byte[] WriteData_Raw_kO = BitConverter.GetBytes (kO);
			_CalWriteData[((Int32)pyrousb_cal_index_t.ikO)    ] = WriteData_Raw_kO[0];
			_CalWriteData[((Int32)pyrousb_cal_index_t.ikO) + 1] = WriteData_Raw_kO[1];
			_CalWriteData[((Int32)pyrousb_cal_index_t.ikO) + 2] = WriteData_Raw_kO[2];
			_CalWriteData[((Int32)pyrousb_cal_index_t.ikO) + 3] = WriteData_Raw_kO[3];
			InterfaceRequest r = new InterfaceRequest();
			r.slave          = _SlaveAddress;
			r.command        = (byte)Interface_Commands.PresetMultipleRegisters;
			r.data2          = _CalWriteData;
			r.index2         = (UInt16)pyrousb_cal_index_t.ikO;
			r.address2       = (UInt16)pyrousb_cal_address_t.akO;
			// 150 − 148 = 2 registers, the kO slot alone.
			r.quantity2      = (UInt16)(pyrousb_cal_address_t.aGain - pyrousb_cal_address_t.akO);
			r.repeat         = false;
      r.attempt        = 0;
			r.onfinish       = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(r);
		}
		/// <summary>
		/// Two-point calibration. It converts the ambient, low and high reference temperatures with
		/// the lookup table for the sensor type: 21 and 25 share the 8–14 table, 22 uses the 2.2
		/// table and 23 the 5.1 table. It then derives Gain and Offset from the readings Vlow and
		/// Vhigh and queues WriteCalibration only when both are in range. caldata.kO and
		/// data.Transmissivity are cast from nullable values, so a clean calibration read and a
		/// clean measurement read must come first.
		/// </summary>
		protected CalibrationStatus Calibrate (Single Ta, Single Tlow, Single Elow, Single Vlow, Single Thigh, Single Ehigh, Single Vhigh) {
			Single tmp, Gain, Offset;
			if (data.SenType==21 || data.SenType==25) {
				Single T_AmbientSS = Table_8to14.Crunch (Ta, false);
				Single T_LowSS     = Table_8to14.Crunch (Tlow, false);
				Single T_HighSS    = Table_8to14.Crunch (Thigh, false);
				// A reference temperature outside the table's span comes back as NaN and is
				// reported as out of range.
				if (Single.IsNaN (T_AmbientSS) || Single.IsNaN (T_LowSS) || Single.IsNaN (T_HighSS)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				// Gain = kO × Transmissivity × (Ehigh·S(Thigh) − Elow·S(Tlow)) / (Vhigh − Vlow).
				// With kO × Transmissivity = 0.001, a table difference of 200 and Vhigh − Vlow =
				// 0.2, the gain is 1.0. Equal voltages give an infinity that the range tests
				// reject, or NaN when the numerator is also zero.
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Ehigh * T_HighSS - Elow* T_LowSS) / (Vhigh - Vlow);
				// NaN fails both range comparisons, so without this test it would pass as a gain.
				if (Single.IsNaN (tmp)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				// The accepted gain is 0.5 to 2.0 inclusive.
				if (tmp > 2.0f) {
					return CalibrationStatus.CalibrationGainHigh;
				}
				else if (tmp < 0.5f) {
					return CalibrationStatus.CalibrationGainLow;
				}
				Gain = tmp;
				// Offset = kO × Transmissivity × Elow × (S(Tlow) − S(Ta)) / Gain − Vlow.
				// Continuing the example with Elow = 1, a table difference of 150 and Vlow = 0.1
				// gives 0.15 − 0.1 = 0.05, inside the accepted −1.0 to 1.0.
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Elow * (T_LowSS - T_AmbientSS)) / Gain - Vlow;
				if (tmp > 1.0f) {
					return CalibrationStatus.CalibrationOffsetHigh;
				}
				else if (tmp < -1.0f) {
					return CalibrationStatus.CalibrationOffsetLow;
				}
				Offset = tmp;
      }
      else if (data.SenType==22) {
				// Same computation and limits as the branch above, with the 2.2 table.
				Single T_AmbientSS = Table_2_2um.Crunch (Ta, false);
				Single T_LowSS     = Table_2_2um.Crunch (Tlow, false);
				Single T_HighSS    = Table_2_2um.Crunch (Thigh, false);
				if (Single.IsNaN (T_AmbientSS) || Single.IsNaN (T_LowSS) || Single.IsNaN (T_HighSS)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Ehigh * T_HighSS - Elow* T_LowSS) / (Vhigh - Vlow);
				if (Single.IsNaN (tmp)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				if (tmp > 2.0f) {
					return CalibrationStatus.CalibrationGainHigh;
				}
				else if (tmp < 0.5f) {
					return CalibrationStatus.CalibrationGainLow;
				}
				Gain = tmp;
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Elow * (T_LowSS - T_AmbientSS)) / Gain - Vlow;
				if (tmp > 1.0f) {
					return CalibrationStatus.CalibrationOffsetHigh;
				}
				else if (tmp < -1.0f) {
					return CalibrationStatus.CalibrationOffsetLow;
				}
				Offset = tmp;
      }
      else if (data.SenType==23) {
				// Same computation and limits again, with the 5.1 table.
				Single T_AmbientSS = Table_5_1um.Crunch (Ta, false);
				Single T_LowSS     = Table_5_1um.Crunch (Tlow, false);
				Single T_HighSS    = Table_5_1um.Crunch (Thigh, false);
				if (Single.IsNaN (T_AmbientSS) || Single.IsNaN (T_LowSS) || Single.IsNaN (T_HighSS)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Ehigh * T_HighSS - Elow* T_LowSS) / (Vhigh - Vlow);
				if (Single.IsNaN (tmp)) {
					return CalibrationStatus.CalibrationOutOfRange;
				}
				if (tmp > 2.0f) {
					return CalibrationStatus.CalibrationGainHigh;
				}
				else if (tmp < 0.5f) {
					return CalibrationStatus.CalibrationGainLow;
				}
				Gain = tmp;
				tmp = (Single)caldata.kO * (Single)data.Transmissivity * (Elow * (T_LowSS - T_AmbientSS)) / Gain - Vlow;
				if (tmp > 1.0f) {
					return CalibrationStatus.CalibrationOffsetHigh;
				}
				else if (tmp < -1.0f) {
					return CalibrationStatus.CalibrationOffsetLow;
				}
				Offset = tmp;
      }
      else {
				// An unknown type, including 0 after read failures, is rejected before any
				// conversion.
				return CalibrationStatus.CalibrationOutOfRange;
			}
			// Reached only when every check passed. OK means the write was queued; WritePending
			// shows when it has completed and been read back.
			WriteCalibration (Gain, Offset);
			return CalibrationStatus.CalibrationOK;
		}
		/// <summary>
		/// Rearranges Calibrate's Offset relation to solve for Transmissivity = Gain × (Vhigh +
		/// Offset) / (kO × Ehigh × (S(Thigh) − S(Ta))), using the stored Gain, Offset and kO and
		/// the 8–14 table for every sensor type. With Gain 1, Offset 0.05, Vhigh 0.25, kO 0.001,
		/// Ehigh 1 and a table difference of 300, it writes 0.3 / 0.3 = 1.0. A NaN from the table
		/// returns without writing.
		/// </summary>
		protected void CalibrateTransmissivity (Single Ta, Single Thigh, Single Ehigh, Single Vhigh) {
			Single T_AmbientSS = Table_8to14.Crunch (Ta, false);
			Single T_HighSS    = Table_8to14.Crunch (Thigh, false);
			if (Single.IsNaN (T_AmbientSS) || Single.IsNaN (T_HighSS)) {
					return;
				}
			Single transmissivity = (Single)caldata.Gain * (Vhigh + (Single)caldata.Offset) / (Single)caldata.kO / Ehigh / (T_HighSS - T_AmbientSS);
			WriteTransmissivity (transmissivity);
		}
		/// <summary>
		/// Column names for one CSV line; GetCalRecord emits its values in the same 19-column
		/// order.
		/// </summary>
		protected String GetCalHeader() {
			return "Sensor Type,Revision,Serial no.,FOV,Range,T Low,T High,Transmissivity,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,kO,Gain,Offset,DACA Lo,DACA Hi";
		}
		/// <summary>
		/// Builds one CSV line from the latest decoded data and caldata, with every field followed
		/// by a comma, including the last. An unknown sensor type or code puts the text Error in
		/// that column instead of throwing.
		/// </summary>
		protected String GetCalRecord() {
			String record;
			if (data.SenType == 21) {			//PyroUSB 8-14
				record  = "PyroUSB,";
			}
			else if (data.SenType == 22) {	// PyroUSB LT
				record  = "PyroUSB 2.2,";
			}
			else if (data.SenType == 23) {		//PyroUSB 5
				record = "PyroUSB 5,";  
			}
			else if (data.SenType == 25) {		//CI5413
				record = "CI5413,";
			}
			else {
				record = "Error,";
			}
			// A null caldata value formats as an empty field.
			record += String.Format ("{0:F3},", caldata.Revision);
			// Wrapped as ="..." so a spreadsheet keeps the zero padding: serial 1234 is written as
			// ="001234".
			record += String.Format ("=\"{0:D6}\",",  data.SerialNo);
			if (data.SenType == 21) {			//PyroUSB 8-14
				if (data.SenFOV == 0x0000) {		//30:1
					record += "=\"30:1\",";
				}
				else if (data.SenFOV == 0x0001) {	//CF
					record += "=\"CF\",";
				}
				else {
					record += "Error,";
				}
			}
      else if (data.SenType == 22) {	// PyroUSB LT
				if (data.SenFOV == 0x0000) {		//15:1
					record += "=\"15:1\",";
				}
				else if (data.SenFOV == 0x0001) {	//25:1
					record += "=\"25:1\",";
				}
				else if (data.SenFOV == 0x0002) {	//75:1
					record += "=\"75:1\",";
				}
				else if (data.SenFOV == 0x0003) {	//CF
					record += "=\"CF\",";
				}
				else {
					record += "Error,";
				}
      }
      else if (data.SenType == 23) {		//PyroUSB 5
				if (data.SenFOV == 0x0000) {		//25:1
					record += "=\"25:1\",";
				}
				else {
					record += "Error,";
				}
      }
      else if (data.SenType == 25) {		//CI5413
				if (data.SenFOV == 0x0000) {		//4:1
					record += "=\"4:1\",";
				}
				else {
					record += "Error,";
				}
      }
      else {
				record += "Error,";
			}
			// Only type 22 has selectable ranges, codes 0 to 4 for LT, PT, MT, HT and Special;
			// every other type gets N/A. These format strings have no placeholder, so the
			// data.T_Low argument does not appear.
			if (data.SenType == 22) {
				if (data.SensorRange == 0x0000) {	//LT: 45-300C
					record += String.Format ("LT,", data.T_Low);
				}
				else if (data.SensorRange == 0x0001) {	//PT: 100-400C
					record += String.Format ("PT,", data.T_Low);
				}
				else if (data.SensorRange == 0x0002) {	//MT: 250-1000C
					record += String.Format ("MT,", data.T_Low);
				}
				else if (data.SensorRange == 0x0003) {	//HT: 450-2000C
					record += String.Format ("HT,", data.T_Low);
				}
				else if (data.SensorRange == 0x0004) {	//Special
					record += String.Format ("Special,", data.T_Low);
				}
				else {
					record += "Error,";
				}
      }
      else {
				record += "N/A,";
			}
			record += String.Format("{0:F1},", data.T_Low);
			record += String.Format("{0:F1},", data.T_High);
			record += String.Format ("{0:F4},", data.Transmissivity);
			record += String.Format ("{0:F4},", data.Emissivity);
			// Any nonzero flag is reported as On.
			if (data.ReflectedOnOff == 0) {
				record += "Off,";
      }
      else {
				record += "On,";
			}
			record += String.Format ("{0:F1},", data.ReflectedTemp);
			if (data.HoldMode == ProcessingType.HoldOff) {
				record += "Off,";
      }
      else if (data.HoldMode == ProcessingType.HoldPeak) {
				record += "Peak,";
      }
      else if (data.HoldMode == ProcessingType.HoldValley) { 
				record += "Valley,";
      }
      else {
				record += "Error,";
			}
			record += String.Format ("{0:F1},", data.HoldPeriod);
			record += String.Format ("{0:F1},", data.AveragePeriod);
			record += String.Format ("{0:F4},", caldata.kO);
			record += String.Format ("{0:F4},", caldata.Gain);
			record += String.Format ("{0:F4},", caldata.Offset);
			record += String.Format ("{0:F4},", caldata.DACA_Lo);
			record += String.Format ("{0:F4},", caldata.DACA_Hi);
			return record;
		}
		/// <summary>
		/// True while any write is queued or retrying, or while any block written to is still
		/// waiting for its next clean read.
		/// </summary>
		protected Boolean WritePending () {
			if (_WritePending > 0 || _PostWritePending || _CalPostWritePending || _RangePostWritePending) { 
				return true;
      }
      else {
				return false;
			}
		}
		/// <summary>
		/// Read-and-clear: a write abandoned after five failures is reported once, to the first
		/// caller, and then the flag resets.
		/// </summary>
		protected Boolean WriteError() {
			if (_WriteError) {
				_WriteError = false;
				return true;
      }
      else {
				return false;
			}
		}
		/// <summary>
		/// The alarm methods below have empty bodies or return false, so the alarm commands accept
		/// their arguments and change no state.
		/// </summary>
		protected void WriteAlarmSettings (Alarm.AlNum AlarmNo, Alarm.AlType AlarmType, Alarm.AlResetType AlarmResetType, AlTemperature AlarmTemp, Single Setpoint, Single Hysteresis) {
		}
		protected void AcknowledgeAlarms () {
		}
		protected void ResetAlarms () {
		}
		protected Boolean VisibleAlarm (Alarm.AlNum Number) {
			return false;
    }
		protected Boolean RelayAlarm (Alarm.AlNum Number) {
			return false;
    } 
		protected Boolean CheckAlarms () {
			return false;
		}
    //Accessor functions
    public override Object Get(String Name) {
      // Values come from the last clean read, or from the zero and null reset after the read
      // failure limit. A nullable field that has a value boxes to the plain number, and one
      // without a value boxes to null. An unknown name throws ArgumentException.
      if (String.Equals(Name,"SenType")) {
        return data.SenType;
      }
      else if (String.Equals(Name,"SenFOV")) {
				return data.SenFOV;
      }
      else if (String.Equals(Name,"SensorRange")) {
				return data.SensorRange;
      }
			else if (String.Equals(Name,"SerialNo")) {
				return data.SerialNo;
      }
      else if (String.Equals(Name,"ReflectedOnOff")) {
				return data.ReflectedOnOff;
      }
      else if (String.Equals(Name, "ReflectedTemp")) {
				return data.ReflectedTemp;
      }
      else if (String.Equals(Name,"Emissivity")) {
				return data.Emissivity;
      }
      else if (String.Equals(Name,"Transmissivity")) {
				return data.Transmissivity;
      }
      else if (String.Equals(Name,"T_Low")) {
				return data.T_Low;
      }
      else if (String.Equals(Name,"T_High")) {
				return data.T_High;
      }
      else if (String.Equals(Name,"HoldMode")) {
				return data.HoldMode;
      }
      else if (String.Equals(Name,"HoldPeriod")) {
				return data.HoldPeriod;
      }
      else if (String.Equals(Name,"AveragePeriod")) {
				return data.AveragePeriod;
      }
      else if (String.Equals(Name,"AverageTemp")) {
				return data.AverageTemp;
      }
      else if (String.Equals(Name,"MinTemp")) {
				return data.MinTemp;
      }
      else if (String.Equals(Name,"MaxTemp")) {
				return data.MaxTemp;
      }
      else if (String.Equals(Name,"FilteredTemp")) {
				return data.FilteredTemp;
      }
      else if (String.Equals(Name,"Temperature")) {
				// Temperature is decoded from the unfiltered register; FilteredTemp holds the
				// filtered one.
				return data.Temperature;
      }
      else if (String.Equals(Name,"SensorTemp")) {
				return data.SensorTemp;
      }
      else if (String.Equals(Name, "Error")) {
				return data.Error;
      }
      else if (String.Equals(Name,"V_OTS")) {
				return caldata.V_OTS;
      }
      else if (String.Equals(Name,"V_OTS2")) {
				return caldata.V_OTS2;
      }
      else if (String.Equals(Name,"kO")) {
				return caldata.kO;
      }
      else if (String.Equals(Name,"Gain")) {
				return caldata.Gain;
      }
      else if (String.Equals(Name,"Offset")) {
				return caldata.Offset;
      }
			else if (String.Equals(Name,"Revision")) {
				return caldata.Revision;
			}
      else if (String.Equals(Name,"DACA_Lo")) {
				return caldata.DACA_Lo;
      }
      else if (String.Equals(Name,"DACA_Hi")) {
				return caldata.DACA_Hi;
      }
      else if (String.Equals(Name,"Threshold")) {
				return caldata.Threshold;
      }
      else if (String.Equals(Name,"OutputMode")) {
				return caldata.OutputMode;
      }
      else if (String.Equals(Name,"FailCount")) {
				return caldata.FailCount;
			}
			else if (String.Equals(Name,"SuccessCount")) {
				return caldata.SuccessCount;
      }
      else if (String.Equals(Name, "AL1SP")) {							//Alarm setpoint
        return data.AL1SP;
			}
			else if (String.Equals(Name, "AL1HYS")) {							//Alarm hysteresis
				return data.AL1HYS;
      }
      else if (String.Equals(Name, "AL2SP")) {             //Alarm setpoint
        return data.AL2SP;
      }
      else if (String.Equals(Name, "AL2HYS")) {							//Alarm hysteresis
        return data.AL2HYS;
      }
      else if (String.Equals(Name, "AL1STA0")) {						//Alarm 1 Deviced-Side Status
        return data.AL1STA0;
      }
      else if (String.Equals(Name, "AL2STA0")) {						//Alarm 2 Deviced-Side Status
        return data.AL2STA0;
      }
			else if (String.Equals(Name, "RangeMin")) {
        // Lower limit of the active range: fixed per sensor type, and for type 22 chosen by the
        // SensorRange code. PT gives 50 for the Miller OEM name and 100 otherwise. Code 4 returns
        // the device-reported RangeLow only once both limits have been read. An unusable code, or
        // a type of 0 after read failures, throws ArgumentException.
        if (data.SenType == 21) {
          return -40.0f;
        }
        else if (data.SenType == 22) {        // PyroUSB LT
					if (data.SensorRange == 0x0000) {    //LT: 45-300C
            return 45.0f;
          }
          else if ((data.SensorRange == 0x0001) && !string.Equals ("Miller", OEM_Info.OEM.Name)) { //PT: 100-400C
            return 100.0f;
          }
          else if (data.SensorRange == 0x0001) { //PT: 50-400C
            return 50.0f;
          }
          else if (data.SensorRange == 0x0002) { //MT: 250-1000C
            return 250.0f;
					}
          else if (data.SensorRange == 0x0003) { //HT: 450-2000C
            return 450.0f;
					}
					else if ((data.SensorRange == 0x0004) && rangedata.RangeLow.HasValue && rangedata.RangeHigh.HasValue) { //Special
						return rangedata.RangeLow;
					}
					else {
          throw new System.ArgumentException("Sensor range not set", "Name");
					}
        }
        else if (data.SenType == 23) {        // PyroUSB 5
					return 200.0f;
        }
        else if (data.SenType == 25) {        // CI5413
					return -20.0f;
        }
        else {
          throw new System.ArgumentException("Sensor type not set", "Name");
        }
      }
			else if (String.Equals(Name, "RangeMax")) {
        // Upper limit, mirroring RangeMin, except that PT is 400 for every OEM name.
        if (data.SenType == 21) {
          return 1000.0f;
        }
        else if (data.SenType == 22) {        // PyroUSB 2.2
					if (data.SensorRange == 0x0000) {    //LT: 45-300C
            return 300.0f;
          }
          else if (data.SensorRange == 0x0001) { //PT: 100-400C
            return 400.0f;
          }
          else if (data.SensorRange == 0x0002) { //MT: 250-1000C
            return 1000.0f;
					}
          else if (data.SensorRange == 0x0003) { //HT: 450-2000C
            return 2000.0f;
					}
					else if ((data.SensorRange == 0x0004) && rangedata.RangeLow.HasValue && rangedata.RangeHigh.HasValue) { //Special
						return rangedata.RangeHigh;
					}
					else {
          throw new System.ArgumentException("Sensor range not set", "Name");
					}
        }
        else if (data.SenType == 23) {
          return 1650.0f;
        }
        else if (data.SenType == 25) {
          return 300.0f;
        }
        else {
          throw new System.ArgumentException("Sensor type not set", "Name");
        }
      }
			else if (String.Equals(Name, "RangeLow")) {
				// Raw special-range limit, allowed only for type 22; it boxes to null until
				// ProcessRange has read it.
				if (data.SenType == 22) {
					return rangedata.RangeLow;
        }
				else {
					throw new System.ArgumentException("Not valid for this sensor type", "Name");
				}
			}
			else if (String.Equals(Name, "RangeHigh")) {
				if (data.SenType == 22) {
					return rangedata.RangeHigh;
        }
        else {
					throw new System.ArgumentException("Not valid for this sensor type", "Name");
				}
			}
      else if (String.Equals(Name, "EmissivityMin")) {
        return EmissivityMin;
			}
			else if (String.Equals(Name, "EmissivityMax")) {
        return EmissivityMax;
			} 
			else if (String.Equals(Name, "OutALo")) {
				// Fixed analogue output span, 4 to 20, in the units that OutAUnits names.
				return 4.0f;
			}
		  else if (String.Equals(Name, "OutAHi")) {
    	  return 20.0f;
			}
      else if (String.Equals(Name, "OutAUnits")) {
				return "mA";
			}
			else {
        throw new System.ArgumentException("Parameter does not exist", "Name");
			}
		}

		/// <summary>
		/// Arguments are unboxed with exact-type casts, so each must be boxed as the type named. A
		/// Double where a Single is expected, or an Int32 for WriteFixedRange's UInt16, throws
		/// InvalidCastException. Too few arguments throw IndexOutOfRangeException, and an unknown
		/// command throws ArgumentException.
		/// </summary>
		public override Object Command(String command, params Object[] args) {
			//***************************************************
			if (string.Equals(command, "WriteCompensation")) {
        WriteCompensation ((Single)args[0], (Single)args[1], (Boolean)args[2]);
				return null;
			}
      //***************************************************
			else if (string.Equals(command, "Calibrate")) {
				// Returns the boxed CalibrationStatus; a write is queued only when that status is
				// CalibrationOK.
				return Calibrate ((Single)args[0], (Single)args[1], (Single)args[2], (Single)args[3], (Single)args[4], (Single)args[5], (Single)args[6]);
			}
			//***************************************************
			else if (string.Equals(command, "CalibrateTransmissivity")) {
				CalibrateTransmissivity ((Single)args[0], (Single)args[1], (Single)args[2], (Single)args[3]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteTransmissivity")) {
				WriteTransmissivity ((Single)args[0]);
				return null;
			}
			//***************************************************
			else if (string.Equals (command, "WriteSerialNo_FOV")) {
				WriteSerialNo_FOV ((Byte)args[0], (Byte)args[1], (UInt32)args[2]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteFixedRange")) {
				WriteFixedRange ((UInt16)args[0]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteTemperatureRange")) {
				WriteTemperatureRange ((Single)args[0], (Single)args[1]);
        return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteSpecialRange")) {
				WriteSpecialRange ((Single)args[0], (Single)args[1]);
        return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteDCC")) {
        WriteDCC ((Single)args[0], (Single)args[1]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteCalibration")) {
        WriteCalibration ((Single)args[0], (Single)args[1]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WritekOkA")) {
        WritekOkA ((Single)args[0], (Single)args[1]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteFilterThreshold")) {
        WriteFilterThreshold ((Single)args[0]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteMode")) {
				WriteMode ((UInt16)args[0]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteProcessing")) {
        WriteProcessing ((Single)args[0], (Single)args[1], (ProcessingType)args[2]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteModbusAddress")) {
				WriteModbusAddress((Byte)args[0]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "WriteAlarmSettings")) {
        WriteAlarmSettings ((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2], (AlTemperature)args[3], (Single)args[4], (Single)args[5]);
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "AcknowledgeAlarms")) {
				AcknowledgeAlarms();
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "ResetAlarms")) {
				ResetAlarms();
				return null;
			}
			//***************************************************
			else if (string.Equals(command, "VisibleAlarms")) {
				// The command names are plural, but each maps to the single-alarm method.
				return VisibleAlarm((Alarm.AlNum)args[0]);
			}
			//***************************************************
			else if (string.Equals(command, "RelayAlarms")) {
				return RelayAlarm((Alarm.AlNum)args[0]);
      }
      //***************************************************
      else if (string.Equals(command, "CheckAlarms")) {
				return CheckAlarms();
			}
			//***************************************************
			else if (string.Equals(command, "WritePending")) {
				// After queuing writes, callers poll this until it returns false, then use
				// WriteError to see whether any write was abandoned.
				return WritePending ();
      }
      //***************************************************
      else if (string.Equals(command, "WriteError")) {
				return WriteError ();
			}
			//***************************************************
			else if (string.Equals(command, "GetCalHeader")) {
				return GetCalHeader ();
			}
			//***************************************************
			else if (string.Equals(command, "GetCalRecord")) {
				return GetCalRecord ();
			}
			//***************************************************
			else if (string.Equals(command, "Refresh")) {
        Refresh ();
				return null;
			}

			//***************************************************
			else if (string.Equals(command, "GetFixedTemperatureRanges")) {
        // With no args (or null), the device's own type is used. Otherwise args[0] must be a
        // boxed Int32.
        Int32 SenType;
        if (args == null || args.Length == 0) {
					SenType = data.SenType;
        }
        else {
					SenType = (Int32)args[0];
				}
        // Only type 22 has a fixed range list; any other type, including one passed in args,
        // throws. Each entry carries the SensorRange code used elsewhere here, from 0 for LT to 4
        // for Special.
        if (SenType == 22) {	//PyroUSB 2.2
					PelbemexFixedTemperatureRange ptfixedtemperaturerange;
					// The PT entry differs by OEM name: its low limit is 50 rather than 100, and
					// its last argument is 0.02 rather than null.
					if (string.Equals (OEM_Info.OEM.Name, "Miller")) {
						ptfixedtemperaturerange = new PelbemexFixedTemperatureRange ("PT", 1, 50.0f, 400.0f, 0.05f, 0.02f);
					} else {
						ptfixedtemperaturerange = new PelbemexFixedTemperatureRange ("PT", 1, 100.0f, 400.0f, 0.05f, null);
					}
					// The Special entry is listed only when both range limits and kO have been
					// read, and its fifth argument is the device's kO rather than a constant.
					if (rangedata.RangeLow.HasValue && rangedata.RangeHigh.HasValue && caldata.kO.HasValue) {
						return new PelbemexFixedTemperatureRange[] {
							new PelbemexFixedTemperatureRange ("LT", 0, 45.0f, 300.0f, 0.15f, null),
							ptfixedtemperaturerange,
							new PelbemexFixedTemperatureRange ("MT", 2, 250.0f, 1000.0f, 0.0005f, null),
							new PelbemexFixedTemperatureRange ("HT", 3, 450.0f, 2000.0f, 0.00005f, null),
							new PelbemexFixedTemperatureRange ("Special", 4, (Single)rangedata.RangeLow, (Single)rangedata.RangeHigh, (Single)caldata.kO, null),
						};
          }
          else {
						return new PelbemexFixedTemperatureRange[] {
							new PelbemexFixedTemperatureRange ("LT", 0, 45.0f, 300.0f, 0.15f, null),
							ptfixedtemperaturerange,
							new PelbemexFixedTemperatureRange ("MT", 2, 250.0f, 1000.0f, 0.0005f,null ),
							new PelbemexFixedTemperatureRange ("HT", 3, 450.0f, 2000.0f, 0.00005f, null),
						};
					}
				}
        else {
					throw new System.ArgumentException("Invalid command", command);
				}
			}
			//***************************************************
			else if (string.Equals(command, "GetTemperatureRanges")) {
				// Returns a one-element list describing the active range: fixed per type, or
				// chosen by SensorRange for type 22. Special needs both limits to have been read,
				// and any unhandled case throws ArgumentException.
				if (data.SenType == 21) {			// PyroUSB 8
					return new PelbemexTemperatureRange[] {
						new PelbemexTemperatureRange ("XT", -40.0f, 1000.0f),
          };
        }
        else if (data.SenType == 22) {        // PyroUSB 2.2
					if (data.SensorRange == 0x0000) {    //LT: 45-300C
						return new PelbemexTemperatureRange[] {
							new PelbemexTemperatureRange ("LT", 45.0f, 300.0f),
						};
          }
          else if (data.SensorRange == 0x0001) { //PT: 100-400C
						if (string.Equals (OEM_Info.OEM.Name, "Miller")) {
							return new PelbemexTemperatureRange[] {
								new PelbemexTemperatureRange ("PT", 50.0f, 400.0f),
							};
						} else {
							return new PelbemexTemperatureRange[] {
								new PelbemexTemperatureRange ("PT", 100.0f, 400.0f),
							};
            }
          }
          else if (data.SensorRange == 0x0002) { //MT: 250-1000C
						return new PelbemexTemperatureRange[] {
							new PelbemexTemperatureRange ("MT", 250.0f, 1000.0f),
						};
					}
          else if (data.SensorRange == 0x0003) { //HT: 450-2000C
						return new PelbemexTemperatureRange[] {
							new PelbemexTemperatureRange ("HT", 450.0f, 2000.0f),
						};
					}
					else if ((data.SensorRange == 0x0004) && rangedata.RangeLow.HasValue && rangedata.RangeHigh.HasValue) {    //Special
						return new PelbemexTemperatureRange[] {
							new PelbemexTemperatureRange ("Limits", (Single)rangedata.RangeLow, (Single)rangedata.RangeHigh),
						};
          }
          else {
						throw new System.ArgumentException("Invalid command", command);
					}
				}
        else if (data.SenType == 23) {             // PyroUSB 5
					return new PelbemexTemperatureRange[] {
						new PelbemexTemperatureRange ("GHT", 200.0f, 1650.0f),
					};
				}
        else if (data.SenType == 25) {        // Ci5413
					return new PelbemexTemperatureRange[] {
						new PelbemexTemperatureRange ("ST", -20.0f, 300.0f),
					};
				}
        else {
					throw new System.ArgumentException("Invalid command", command);
        }
        //***************************************************
      }
      else if (string.Equals(command, "GetSensorTypes")) {
        // For types 21, 22 and 23 only the detected type is listed. Type 25, a type of 0 after
        // read failures, or any other value falls through to the list of all three, which does not
        // include 25.
        if (data.SenType == 21) {      // PyroUSB 8
          return new PelbemexSensorTypeName[] {
            new PelbemexSensorTypeName ("PyroUSB 8-14", 21),
          };
        }
        else if (data.SenType == 22) {      // PyroUSB LT
          return new PelbemexSensorTypeName[] {
						new PelbemexSensorTypeName ("PyroUSB 2.2", 22),
					};
				}
        else if (data.SenType == 23) {      // PyroUSB 5
          return new PelbemexSensorTypeName[] {
						new PelbemexSensorTypeName ("PyroUSB 5.1", 23),
					};
        }
        else {
          return new PelbemexSensorTypeName[] {
						new PelbemexSensorTypeName ("PyroUSB 8-14", 21),
						new PelbemexSensorTypeName ("PyroUSB 2.2", 22),
						new PelbemexSensorTypeName ("PyroUSB 5.1", 23),
					};
        }
      }
      //***************************************************
      else if (string.Equals(command, "GetFOVs")) {
        // With no args (or null), type and range come from the device, and a null args[1] (no
        // range list shown) leaves the range to the device. Otherwise both args[0] and args[1]
        // must be boxed Int32.
        Int32 SenType;
        if (args == null || args.Length == 0) {
					SenType = data.SenType;
        }
        else {
					SenType = (Int32)args[0];
        }
        Int32 SensorRange;
        if (args == null || args.Length == 0 || args[1] == null) {
					SensorRange = data.SensorRange;
        }
        else {
					SensorRange = (Int32)args[1];
        }
        // The numbers are FOV codes as held in register aSenFOV; they match the codes GetCalRecord
        // decodes for each type.
        if (SenType == 21) {						// PyroUSB 8
          return new PelbemexFieldOfView[] {
            new PelbemexFieldOfView("301", 0x0000),
            new PelbemexFieldOfView("CF", 0x0001),
          };
        }
        else if (SenType == 23) {            // PyroUSB 5
          return new PelbemexFieldOfView[] {
            new PelbemexFieldOfView("251", 0x0000),
          };
        }
        else if (SenType == 22) {        // PyroUSB 2.2
          // For type 22 the offered FOVs depend on the range: LT and PT allow only code 0, MT and
          // HT allow codes 1 to 3, and Special allows all four once its limits have been read. Any
          // other range throws.
          if (SensorRange == 0x0000 || SensorRange == 0x0001) {    //LT or PT
            return new PelbemexFieldOfView[] {
              new PelbemexFieldOfView("151", 0x0000),
            };
					}
          else if (SensorRange == 0x0002 || SensorRange == 0x0003) {   //MT or HT
            return new PelbemexFieldOfView[] {
              new PelbemexFieldOfView("251", 0x0001),
              new PelbemexFieldOfView("751", 0x0002),
              new PelbemexFieldOfView("CF", 0x0003),
            };
					}
          else if (rangedata.RangeLow.HasValue && rangedata.RangeHigh.HasValue && SensorRange == 0x0004) { //Special
						return new PelbemexFieldOfView[] {
              new PelbemexFieldOfView("151", 0x0000),
              new PelbemexFieldOfView("251", 0x0001),
              new PelbemexFieldOfView("751", 0x0002),
              new PelbemexFieldOfView("CF", 0x0003),
            };
          }
          else {
            throw new System.ArgumentException("Invalid command", command);
          }
				}
        else if (SenType == 25) {            // CI5413
          return new PelbemexFieldOfView[] {
            new PelbemexFieldOfView("41", 0x0000),
          };
        }
        else {
          throw new System.ArgumentException("Invalid command", command);
        }
      }
      //***************************************************
      else {
				throw new System.ArgumentException("Invalid command", command);
			}
		}
    //Callback functions
    protected uint ProcessWrite(uint arg) {
      // Completion callback for main-block writes, also used by WriteFilterThreshold and
      // WritekOkA. When the list's FailCount is 0, the write succeeded: the pending count drops
      // and _PostWritePending holds WritePending true until Process sees the next clean read. From
      // 5 failures the write is abandoned, WriteError is set and 1 is returned; from 1 to 4
      // failures the count is left alone and 0 is returned.
      if (_RequestList.FailCount() == 0) {
				_WritePending--;
        _PostWritePending = true;
        return 0;
      }
      else if (_RequestList.FailCount() >= 5) {		//Give up trying to write after 5 attempts 
				_WriteError = true;
				_WritePending--;
        _PostWritePending = true;
        return 1;
      }
      else {
        return 0;                                     //Keep trying if we've made fewer than 5 attempts
      }
    }
    /// <summary>
    /// Like ProcessWrite, but a success also sets _PauseRequestPending and both the main and
    /// calibration post-write flags. Process then pauses the list on the first clean measurement
    /// read once ProcessCal has cleared its flag and no other write is outstanding. An abandoned
    /// mode write raises only the calibration flag and requests no pause.
    /// </summary>
    protected uint ProcessModeWrite(uint arg) {
      if (_RequestList.FailCount() == 0) {
				_WritePending--;
				_PauseRequestPending = true;					//Set a flag to pause the request list. "Restart" is required to continue.
				_CalPostWritePending = true;
        _PostWritePending = true;
        return 0;
      }
      else if (_RequestList.FailCount() >= 5) {		//Give up trying to write after 5 attempts 
				_WriteError = true;
				_WritePending--;
        _CalPostWritePending = true;
        return 1;
      }
      else {
        return 0;                                     //Keep trying if we've made fewer than 5 attempts
      }
    }
    /// <summary>
    /// Calibration-block counterpart of ProcessWrite: both success and giving up raise
    /// _CalPostWritePending, which only a clean read in ProcessCal clears.
    /// </summary>
    protected uint ProcessCalWrite(uint arg) {			//For writing to calibration block
      if (_RequestList.FailCount() == 0) {
				_WritePending--;
				_CalPostWritePending= true;
        return 0;
      }
      else if (_RequestList.FailCount() >= 5) {		//Give up trying to write after 5 attempts 
				_WriteError = true;
				_WritePending--;
        _CalPostWritePending = true;
        return 1;
      }
      else {
        return 0;                                     //Keep trying if we've made fewer than 5 attempts
      }
    }
    /// <summary>
    /// Decodes the 22-register measurement read. Each register is two bytes, low byte first; signed
    /// fields pass through Int16 before scaling, so bytes 0x85, 0xFF give −123 and a reflected
    /// temperature of −12.3. Temperatures and periods are tenths, and emissivity and transmissivity
    /// are ten-thousandths, so 9500 gives 0.95.
    /// </summary>
    protected override uint Process(uint arg) {
      if (_RequestList.FailCount() == 0) {
        data.SenType = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iSenType) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iSenType)]);
        data.SenFOV = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iSenFOV) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iSenFOV)]);
				// Four bytes, least significant first, the order WriteSerialNo_FOV writes them.
				data.SerialNo = (((UInt32)_ReadData[((Int32)pyrousb_index_t.iSerialNo) + 3] << 24) + ((UInt32)_ReadData[((Int32)pyrousb_index_t.iSerialNo) + 2] << 16) + ((UInt32)_ReadData[((Int32)pyrousb_index_t.iSerialNo) + 1] << 8) + (UInt32)_ReadData[((Int32)pyrousb_index_t.iSerialNo)]);
        data.SensorRange = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iSensorRange) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iSensorRange)]);
        data.ModbusAddr = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iModbusAddr) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iModbusAddr)]);
        data.ReflectedOnOff = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iReflectedOnOff) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iReflectedOnOff)]);
        data.ReflectedTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iReflectedTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iReflectedTemp)]) / 10.0f);
        data.Emissivity = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iEmissivity) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iEmissivity)]) / 10000.0f);
        data.Transmissivity = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iTransmissivity) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iTransmissivity)]) / 10000.0f);
        data.T_Low = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iT_Low) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iT_Low)]) / 10.0f);
        data.T_High = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iT_High) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iT_High)]) / 10.0f);
        // The raw word is cast straight to ProcessingType, with no mapping step.
        data.HoldMode = (ProcessingType)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iHoldMode) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iHoldMode)]);
        data.HoldPeriod = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iHoldPeriod) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iHoldPeriod)]) / 10.0f);
        data.AveragePeriod = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iAveragePeriod) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iAveragePeriod)]) / 10.0f);
        data.AverageTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iAverageTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iAverageTemp)]) / 10.0f);
        data.MinTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iMinTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iMinTemp)]) / 10.0f);
        data.MaxTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iMaxTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iMaxTemp)]) / 10.0f);
        data.FilteredTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iFilteredTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iFilteredTemp)]) / 10.0f);
        data.Temperature = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iUnfilteredTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iUnfilteredTemp)]) / 10.0f);
        data.SensorTemp = ((Int16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iSensorTemp) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iSensorTemp)]) / 10.0f);
        data.Error = (UInt16)(((UInt16)_ReadData[((Int32)pyrousb_index_t.iError) + 1] << 8) + (UInt16)_ReadData[((Int32)pyrousb_index_t.iError)]);
        // Clearing the flag here ends the WritePending wait that ProcessWrite and Refresh start.
        data_valid = true;
        _PostWritePending = false;
        // A pause requested by ProcessModeWrite waits until nothing else is pending, so
        // outstanding writes and read-backs finish first; the request is then consumed.
        if (!WritePending() && _PauseRequestPending) {
          _RequestList.IsPaused = true;
          _PauseRequestPending = false;
        }
      }
      else if (_RequestList.FailCount() >= 10) {		//Give up trying to read after 10 failures
				// Every field is reset: codes and counts to 0, measured values to null, hold mode
				// to HoldOff, and data_valid to false. With 1 to 9 failures the earlier values are
				// kept.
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
				data.HoldMode = ProcessingType.HoldOff;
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
      // Returns 0 on every path.
      return 0;
    }
    /// <summary>
    /// Decodes the 48-byte calibration block with BitConverter in the machine's byte order, the
    /// same order the calibration writes use.
    /// </summary>
    protected uint ProcessCal(uint arg) {
      if (_RequestList.FailCount() == 0) {
        caldata.V_OTS = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iV_OTS1));
        caldata.V_OTS2 = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iV_OTS2));
        caldata.kO = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.ikO));
        caldata.Gain = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iGain));
        caldata.Offset = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iOffset));
        caldata.Revision = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iRevision));
        caldata.DACA_Lo = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iDACA_Lo));
        caldata.DACA_Hi = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iDACA_Hi));
        caldata.Threshold = BitConverter.ToSingle(_CalReadData, ((Int32)pyrousb_cal_index_t.iThreshold));
        caldata.OutputMode = BitConverter.ToUInt32(_CalReadData, ((Int32)pyrousb_cal_index_t.iOutputMode));
        caldata.FailCount = BitConverter.ToUInt32(_CalReadData, ((Int32)pyrousb_cal_index_t.iFailCount));
        caldata.SuccessCount = BitConverter.ToUInt32(_CalReadData, ((Int32)pyrousb_cal_index_t.iSuccessCount));
        // Applies at a reported revision of 1.03 or later: the first clean read queues a repeating
        // read of the range block and clears _InitialiseRange, so it is queued only once. A null
        // Revision compares false.
        if (caldata.Revision >= 1.03f && _InitialiseRange) {		//Add an additional request for the range information
					InterfaceRequest r1 = new InterfaceRequest();
					r1.slave        = _SlaveAddress;
					r1.command      = (byte)Interface_Commands.ReadHoldingRegisters;
					r1.address1     = (UInt16)pyrousb_range_address_t.aRangeLow;
					r1.data1        = _RangeReadData;
					r1.quantity1    = (UInt16)(pyrousb_range_address_t.aRangeHigh - pyrousb_range_address_t.aRangeLow + 2);
					r1.onfinish     = new InterfaceRequestFunction(ProcessRange);
					r1.repeat       = true;
          r1.attempt      = 0;
          _RequestList.InsertNext(r1);
					_InitialiseRange = false;
				}
				// Ends the WritePending wait started by ProcessCalWrite, ProcessModeWrite or
				// Refresh.
				_CalPostWritePending = false;
			}
			else if (_RequestList.Status() == Interface_Status.StatusException) {
				// An exception reply queues one unlock write, this time without the first data
				// block the constructor's request carried. Because this branch comes first, an
				// exception status never reaches the reset below.
				InterfaceRequest r2    = new InterfaceRequest();
				r2.command       = (byte)Interface_Commands.PresetMultipleRegisters;
				r2.slave         = _SlaveAddress;
				r2.address2      = (UInt16)pyrousb_unlock_address_t.aMode;
				r2.data2         = _UnlockWriteData;
				r2.index2        = (UInt16)pyrousb_unlock_index_t.iMode;
				r2.quantity2     = (UInt16)(pyrousb_unlock_address_t.aMode - pyrousb_unlock_address_t.aMode + 1);
				r2.onfinish      = null;
				r2.repeat        = false;
				r2.attempt       = 0;
        _RequestList.InsertNext(r2);
			}
      else if (_RequestList.FailCount() >= 10) {		//Give up trying to read after 10 failures
				// Calibrate and CalibrateTransmissivity cast these values, so they cannot run
				// until a later clean read restores them.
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
    /// Decodes the two range limits; a success ends the wait started by ProcessRangeWrite or
    /// Refresh. On an exception reply the old limits are kept at any failure count. Other failures
    /// clear both limits to null from 10 on, which hides the Special range in Get and in the range
    /// lists.
    /// </summary>
    protected uint ProcessRange(uint arg) {
      if (_RequestList.FailCount() == 0) {
        //Get the min/max temperature range
				rangedata.RangeLow = BitConverter.ToSingle(_RangeReadData, ((Int32)pyrousb_range_index_t.iRangeLow));
				rangedata.RangeHigh = BitConverter.ToSingle(_RangeReadData, ((Int32)pyrousb_range_index_t.iRangeHigh));
        _RangePostWritePending = false;
      }
      else if (_RequestList.Status() != Interface_Status.StatusException) {
				if (_RequestList.FailCount() >= 10) {		//Give up trying to read after 10 failures
					rangedata.RangeLow = null;
					rangedata.RangeHigh = null;
				}
			}
			return 0;
    }
    /// <summary>
    /// Range-block counterpart of ProcessWrite: it raises _RangePostWritePending on success and
    /// when giving up at 5 failures.
    /// </summary>
    protected uint ProcessRangeWrite(uint arg) {
			if (_RequestList.FailCount() == 0) {
				_WritePending--;
				_RangePostWritePending = true;
				return 0;
			}
			else if (_RequestList.FailCount() >= 5) {     //Give up trying to write after 5 attempts 
				_WriteError = true;
				_WritePending--;
				_RangePostWritePending = true;
				return 1;
			}
			else {
				return 0;                                   //Keep trying if we've made fewer than 5 attempts
			}
    }
    /// <summary>
    /// Writes queued but not yet completed or abandoned: each Write* method raises it, and the
    /// write's completion callback lowers it once.
    /// </summary>
    protected Int32                 _WritePending;
    /// <summary>
    /// True until ProcessCal has queued the range read.
    /// </summary>
    protected Boolean               _InitialiseRange = true;
    /// <summary>
    /// Set by main-block write callbacks and by Refresh; cleared by Process on a clean read.
    /// </summary>
    protected Boolean               _PostWritePending;
    /// <summary>
    /// Set by calibration and mode write callbacks and by Refresh; cleared by ProcessCal on a clean
    /// read.
    /// </summary>
    protected Boolean               _CalPostWritePending;
    protected Boolean               _ModePostWritePending;
    protected Boolean               _RangePostWritePending;
    /// <summary>
    /// Set by a successful ProcessModeWrite and consumed by Process when it pauses the list.
    /// </summary>
    protected Boolean               _PauseRequestPending;
    /// <summary>
    /// Set when a write is abandoned; only WriteError clears it.
    /// </summary>
    protected Boolean               _WriteError;
    protected Byte[]                _ReadData;
    /// <summary>
    /// Staging buffer for main-block writes. Every queued write references this same array, and
    /// each method fills only the bytes its request covers, so the other bytes hold whatever an
    /// earlier write left.
    /// </summary>
    protected Byte[]                _WriteData;
    protected Byte[]                _CalReadData;
    /// <summary>
    /// Staging buffer for calibration-block writes, shared in the same way by every calibration
    /// write.
    /// </summary>
    protected Byte[]                _CalWriteData;
    protected Byte[]                _UnlockReadData;
    protected Byte[]                _UnlockWriteData;
    protected Byte[]                _RangeReadData;
    protected Byte[]                _RangeWriteData;
    /// <summary>
    /// Conversion tables for Calibrate; CalibrateTransmissivity uses Table_8to14 only.
    /// </summary>
    protected PelbeDex.LookupTables.LookUp Table_8to14;
    protected PelbeDex.LookupTables.LookUp Table_2_2um;
    protected PelbeDex.LookupTables.LookUp Table_5_1um;
    /// <summary>
    /// The callbacks update data, caldata and rangedata in place, and Get, Calibrate and the
    /// command handlers read them.
    /// </summary>
    public pyrousb_t data;
    public pyrousb_cal_t caldata;
    public pyrousb_unlock_t unlockdata;
    public pyrousb_range_t rangedata;

    /// <summary>
    /// Returns false and changes no state; the constructor calls it last.
    /// </summary>
    protected Boolean _CopyAlarms () {
			return false;
		}
  }
}
