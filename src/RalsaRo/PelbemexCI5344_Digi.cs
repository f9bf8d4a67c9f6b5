/*
 * Polls one Modbus temperature sensor at a fixed slave address through a shared request list and
 * exposes its settings and readings. The constructor queues a one-shot write, then two repeating
 * reads: a 23-register data block and a 32-register calibration block. Their callbacks, Process
 * and ProcessCal, decode the raw bytes into the public data and caldata structures. Get and
 * Command reach those values and the write operations by string name. Each write method fills a
 * slice of a local byte buffer and queues a one-shot write whose callback updates shared pending
 * and error flags, and the post-write flags are cleared only by the next successful read of the
 * affected block.
 */
using System;

namespace RalsaRo
{
	/// <summary>
	/// Keeps raw register images in byte arrays and decoded values in data and caldata; the queued
	/// requests hold references to these same arrays, and Process and ProcessCal decode _ReadData
	/// and _CalReadData in place.
	/// </summary>
	class PelbemexCI5344_Digi : PelbemexModbusDevice
	{
		// defines
		private const float RangeMin = -20;
		private const float RangeMax = 500;
		private const float EmissivityMin = 0.2f;
		private const float EmissivityMax = 1;
		/// <summary>
		/// Byte sizes of the local images: 46 bytes is 23 two-byte registers (addresses 0 to 22),
		/// 64 bytes is 32 calibration registers, and 2 bytes is one unlock register.
		/// </summary>
		private const int ci5344_digi_memory_size = 46;
		private const int ci5344_digi_cal_memory_size = 64;
		private const int ci5344_digi_unlock_memory_size = 2;

		/// <summary>
		/// Byte offsets into _ReadData and _WriteData; each is twice the matching register address,
		/// for example aEmissivity 8 maps to iEmissivity 16, and SerialNo spans two registers so
		/// the next offset jumps by four.
		/// </summary>
		public enum ci5344_digi_index_t
		{
			iSenType	= 0,
			iSenFOV		= 2,
			iSerialNo	= 4,
			iModbusAddr	= 8,
			iOutputType	= 10,
			iReflectedOnOff	= 12,
			iReflectedTemp	= 14,
			iEmissivity	= 16,
			iTransmissivity	= 18,
			iT_Low		= 20,
			iT_High		= 22,
			iHoldMode	= 24,
			iHoldPeriod	= 26,
			iAveragePeriod	= 28,
			iAverageTemp	= 30,
			iMinTemp	= 32,
			iMaxTemp	= 34,
			iFilteredTemp	= 36,
			iUnfilteredTemp	= 38,
			iSensorTemp	= 40,
			iCJTemp		= 42,
			iError		= 44
		};

		/// <summary>
		/// Register addresses on the device; the polls cover aSenType through aError inclusive, so
		/// a register added past aError also needs ci5344_digi_memory_size and the quantity
		/// calculations changed.
		/// </summary>
		public enum ci5344_digi_address_t
		{
			aSenType	= 0,
			aSenFOV		= 1,
			aSerialNo	= 2,
			aModbusAddr	= 4,
			aOutputType	= 5,
			aReflectedOnOff	= 6,
			aReflectedTemp	= 7,
			aEmissivity	= 8,
			aTransmissivity	= 9,
			aT_Low		= 10,
			aT_High		= 11,
			aHoldMode	= 12,
			aHoldPeriod	= 13,
			aAveragePeriod	= 14,
			aAverageTemp	= 15,
			aMinTemp	= 16,
			aMaxTemp	= 17,
			aFilteredTemp	= 18,
			aUnfilteredTemp	= 19,
			aSensorTemp	= 20,
			aCJTemp		= 21,
			aError		= 22,
		};

		/// <summary>
		/// Byte offsets into _CalReadData and _CalWriteData; each value is four bytes, two
		/// registers, at offset (address - 144) * 2, for example aGain 150 gives 12.
		/// </summary>
		public enum ci5344_digi_cal_index_t
		{
			iV_OTS1		= 0,
			iV_OTS2		= 4,
			ikO		= 8,
			iGain		= 12,
			iOffset		= 16,
			iRevision	= 20,
			iDACA_Lo	= 24,
			iDACA_Hi	= 28,
			iDACB_Lo	= 32,
			iDACB_Hi	= 36,
			iOutputMode	= 40,
			iFailCount	= 44,
			iSuccessCount = 48,
			iMatchCount	= 52,
			iSpikeCount	= 56
		};

		/// <summary>
		/// Calibration register addresses stepping by two from 144 to 172; the polled 32-register
		/// block runs from 144 to 175.
		/// </summary>
		public enum ci5344_digi_cal_address_t
		{
			aV_OTS1		= 144,
			aV_OTS2		= 146,
			akO		= 148,
			aGain		= 150,
			aOffset		= 152,
			aRevision	= 154,
			aDACA_Lo	= 156,
			aDACA_Hi	= 158,
			aDACB_Lo	= 160,
			aDACB_Hi	= 162,
			aOutputMode	= 164,
			aFailCount	= 166,
			aSuccessCount	= 168,
			aMatchCount	= 170,
			aSpikeCount	= 172
		};

		public enum ci5344_digi_unlock_index_t
		{
			iMode		= 0
		};

		/// <summary>
		/// The unlock register sits at 128, outside both polled blocks; only writes of
		/// _UnlockWriteData are sent to it.
		/// </summary>
		public enum ci5344_digi_unlock_address_t
		{
			aMode		= 128
		};

		// The codes the sensor reports in its SenType, OutputType and SenFOV registers
		public enum SenType { CI5344 = 1, PyroMini = 2 };
		public enum OutputType { NetworkTransmitter = 0, NetworkNonCertified = 1 };
		public enum FieldOfView { FOV_2_1 = 0, FOV_15_1 = 1, FOV_30_1 = 2, FOV_CF = 3, FOV_XCF = 4 };
		// ReflectedOnOff holds 0 when reflected energy compensation is off
		public enum EnableType { EnableDisable = 0 };
		/// <summary>
		/// WriteMode compares the requested mode with MODE_CALIBRATION to choose which callback
		/// handles the write.
		/// </summary>
		public enum ci5344_digi_mode_t { MODE_CALIBRATION = 1 };

		/// <summary>
		/// The write buffers are shaped like the read images; each write method fills only the
		/// bytes its own request sends, so queued writes to different register groups can share one
		/// array.
		/// </summary>
		protected byte[] _ReadData;
		protected byte[] _WriteData;
		protected byte[] _CalReadData;
		protected byte[] _CalWriteData;
		protected byte[] _UnlockReadData;
		protected byte[] _UnlockWriteData;
		/// <summary>
		/// Decoded copies refreshed by Process and ProcessCal; their nullable members become null
		/// once the request list reports ten or more failures.
		/// </summary>
		public ci5344_digi_t data;
		public ci5344_digi_cal_t caldata;
		public ci5344_digi_unlock_t unlockdata;
		/// <summary>
		/// Counts queued writes whose callback has not yet ended with success or with five or more
		/// failures; each write method increments it and the write callbacks decrement it.
		/// </summary>
		protected int _WritePending;
		/// <summary>
		/// Set by the write callbacks and Refresh; _PostWritePending is cleared only by a
		/// successful data read and _CalPostWritePending only by a successful calibration read, so
		/// WritePending stays true until new values are decoded.
		/// </summary>
		protected bool _PostWritePending;
		protected bool _CalPostWritePending;
		protected bool _ModePostWritePending;
		/// <summary>
		/// Set after a successful non-calibration mode write; Process then pauses the request list
		/// once nothing is pending. _WriteError latches until WriteError reads it.
		/// </summary>
		protected bool _PauseRequestPending;
		protected bool _WriteError;



		/// <summary>
		/// Calibrate and CalibrateTransmissivity pass their temperatures through Table.Crunch and
		/// treat a NaN result as out of range.
		/// </summary>
		protected PelbeDex.LookupTables.LookUp Table;


		// constructor/destructor
		public PelbemexCI5344_Digi(byte SlaveAddress, InterfaceRequestList RequestList){

			// data_valid stays false until Process decodes a first successful read.
			id = OEM_Info.OEM.CI5344_Digi;
			Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();
			data_valid = false;
			data = new ci5344_digi_t();
			caldata = new ci5344_digi_cal_t();
			unlockdata = new ci5344_digi_unlock_t();

			// set slave address and request list used
			_SlaveAddress = SlaveAddress;
			_RequestList = RequestList;

			// allocate local memory
			_ReadData = new byte[ci5344_digi_memory_size];
			_WriteData = new byte[ci5344_digi_memory_size];
			_CalReadData = new byte[ci5344_digi_cal_memory_size];
			_CalWriteData = new byte[ci5344_digi_cal_memory_size];
			_UnlockReadData = new byte[ci5344_digi_unlock_memory_size];
			// Fixed two-byte payload sent to the unlock register by the first request below and by
			// ProcessCal.
			_UnlockWriteData = new byte[] { 0xCA, 0xCA };

			// create request list entry for automatically performing register reads
			InterfaceRequest q = new InterfaceRequest();
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.slave = SlaveAddress;
			q.address1 = (int)ci5344_digi_address_t.aSenType;
			q.data1 = _ReadData;
			q.index1 = (int)ci5344_digi_index_t.iSenType;
			// 22 - 0 + 1 = 23 registers, exactly the 46 bytes of _ReadData.
			q.quantity1 = ((int)ci5344_digi_address_t.aError - (int)ci5344_digi_address_t.aSenType) + 1;	// SenType to Error inclusive
			q.address2 = (int)ci5344_digi_unlock_address_t.aMode;
			q.data2 = _UnlockWriteData;
			q.index2 = 0;
			q.quantity2 = 1;
			q.onfinish = null;
			q.repeat = false;
			q.attempt = 0;
			_RequestList.InsertNext(q);
			// Repeating poll of the same 23 registers into _ReadData; Process decodes it after
			// each pass.
			InterfaceRequest r = new InterfaceRequest();
			r.command = (int)Interface_Commands.ReadHoldingRegisters;
			r.slave = SlaveAddress;
			r.address1 = (int)ci5344_digi_address_t.aSenType;
			r.data1 = _ReadData;
			r.index1 = (int)ci5344_digi_index_t.iSenType;
			r.quantity1 = (((int)ci5344_digi_address_t.aError - (int)ci5344_digi_address_t.aSenType) + 1);
			r.onfinish = new InterfaceRequestFunction(this.Process);
			r.repeat = true;
			r.attempt = 0;
			_RequestList.InsertAtEnd(r);
			// Repeating poll of 64 / 2 = 32 registers from address 144 into _CalReadData, decoded
			// by ProcessCal.
			InterfaceRequest s = new InterfaceRequest();
			s.command = (int)Interface_Commands.ReadHoldingRegisters;
			s.slave = SlaveAddress;
			s.address1 = (int)ci5344_digi_cal_address_t.aV_OTS1;
			s.data1 = _CalReadData;
			s.index1 = (int)ci5344_digi_cal_index_t.iV_OTS1;
			s.quantity1 = ci5344_digi_cal_memory_size / 2; // whole calibration block in registers
			s.onfinish = new InterfaceRequestFunction(this.ProcessCal);
			s.repeat = true;
			s.attempt = 0;
			_RequestList.InsertAtEnd(s);
			_CopyAlarms();
		}

		~PelbemexCI5344_Digi()
		{
			// remove all requests from request list for this device
			_RequestList.RemoveSlave(_SlaveAddress);
			// free local memory
			_ReadData = null;
			_WriteData = null;
			_CalReadData = null;
			_CalWriteData = null;
			_UnlockReadData = null;
			_UnlockWriteData = null;
		}

		/// <summary>
		/// Returns the live _ReadData array, not a copy, so anything the caller writes into it is
		/// what Process decodes next.
		/// </summary>
		public byte[] GetReadDataAddress()
		{
			return _ReadData;
		}

		// private methods
		protected void Refresh()
		{
			// Makes WritePending report true until both a data read and a calibration read have
			// succeeded again, letting a caller wait for fresh values without writing anything.
			_CalPostWritePending = true;
			_PostWritePending = true;
		}

		/// <summary>
		/// Encodes emissivity in ten-thousandths and reflected temperature in tenths, low byte
		/// first within each register, and sends ReflectedOnOff through Emissivity as one write.
		/// Example: 0.95 gives 9500 = 0x251C, stored as 0x1C, 0x25; -12.3 gives -123 = 0xFF85,
		/// stored as 0x85, 0xFF.
		/// </summary>
		protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
		{
			_WriteData[(int)ci5344_digi_index_t.iEmissivity] = (byte)((ushort)Math.Round((Emissivity * 10000), 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iEmissivity + 1] = (byte)(((ushort)Math.Round((Emissivity * 10000), 0)>>8) & 0xFF);

			// The short cast keeps negative temperatures; shifting the short right by 8 keeps the
			// sign, and masking with 0xFF yields the two's-complement high byte.
			_WriteData[(int)ci5344_digi_index_t.iReflectedTemp] = (byte)((short)Math.Round((ReflectedTemp * 10), 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iReflectedTemp + 1] = (byte)(((short)Math.Round((ReflectedTemp * 10), 0)>>8) & 0xFF);

			// The switch is written as 1 or 0; GetCalRecord prints any nonzero read-back value as
			// On.
			if (ReflectedTempEnable == true)
			{
				_WriteData[(int)ci5344_digi_index_t.iReflectedOnOff] = 0x01;
				_WriteData[(int)ci5344_digi_index_t.iReflectedOnOff + 1] = 0x00;
			}
			else
			{
				_WriteData[(int)ci5344_digi_index_t.iReflectedOnOff] = 0x00;
				_WriteData[(int)ci5344_digi_index_t.iReflectedOnOff + 1] = 0x00;
			}

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iReflectedOnOff;
			q.address2 = (int)ci5344_digi_address_t.aReflectedOnOff;
			// 8 - 6 + 1 = 3 registers from address 6, bytes 12 to 17 of _WriteData; Transmissivity
			// at address 9 is not included.
			q.quantity2 = ((int)ci5344_digi_address_t.aEmissivity - (int)ci5344_digi_address_t.aReflectedOnOff) + 1;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			// Incremented before queuing, so WritePending is already true when this method
			// returns; every write method below does the same.
			_WritePending++;
			q.repeat = false;
			q.attempt = 0;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Sends transmissivity alone in one register, scaled by 10000 like emissivity: 0.85
		/// becomes 8500 = 0x2134, stored as 0x34, 0x21.
		/// </summary>
		protected void WriteTransmissivity(float Transmissivity)
		{
			_WriteData[(int)ci5344_digi_index_t.iTransmissivity] = (byte)((ushort)Math.Round((Transmissivity * 10000), 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iTransmissivity + 1] = (byte)(((ushort)Math.Round((Transmissivity * 10000), 0)>>8) & 0xFF);

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iTransmissivity;
			q.address2 = (int)ci5344_digi_address_t.aTransmissivity;
			q.quantity2 = 1;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			_WritePending++;
			q.repeat = false;
			q.attempt = 0;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Writes sensor type, FOV code and 32-bit serial number as four registers from address 0.
		/// The serial goes low byte first: 123456 = 0x0001E240 gives 0x40, 0xE2, 0x01, 0x00 at
		/// offsets 4 to 7, which Process reassembles in the same order.
		/// </summary>
		public void WriteSerialNo_FOV(byte sentype, byte fov, uint serialno)
		{
			// Type and FOV codes are bytes, so the high byte of each register is set to 0.
			_WriteData[(int)ci5344_digi_index_t.iSenType] = sentype;
			_WriteData[(int)ci5344_digi_index_t.iSenType + 1] = (byte)0;

			_WriteData[(int)ci5344_digi_index_t.iSenFOV] = fov;
			_WriteData[(int)ci5344_digi_index_t.iSenFOV + 1] = (byte)0;

			_WriteData[(int)ci5344_digi_index_t.iSerialNo + 0] = (byte)((serialno >> 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iSerialNo + 1] = (byte)((serialno >> 8) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iSerialNo + 2] = (byte)((serialno >> 16) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iSerialNo + 3] = (byte)((serialno >> 24) & 0xFF);

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iSenType;
			q.address2 = (int)ci5344_digi_address_t.aSenType;
			// 2 - 0 + 2 = 4 registers: SenType, SenFOV and the two serial-number registers.
			q.quantity2 = ((int)ci5344_digi_address_t.aSerialNo - (int)ci5344_digi_address_t.aSenType) + 2;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Writes the range limits as signed tenths to registers 10 and 11. Example: -20 gives -200
		/// = 0xFF38, stored as 0x38, 0xFF; 500 gives 5000 = 0x1388, stored as 0x88, 0x13. Get
		/// reports them back only when the calibration Revision exceeds 1.03.
		/// </summary>
		protected void WriteTemperatureRange(float T_Low, float T_High)
		{
			_WriteData[(int)ci5344_digi_index_t.iT_Low] = (byte)((short)Math.Round((T_Low * 10), 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iT_Low + 1] = (byte)(((short)Math.Round((T_Low * 10), 0)>>8) & 0xFF);

			_WriteData[(int)ci5344_digi_index_t.iT_High] = (byte)((short)Math.Round((T_High * 10), 0) & 0xFF);
			_WriteData[(int)ci5344_digi_index_t.iT_High + 1] = (byte)(((short)Math.Round((T_High * 10), 0)>>8) & 0xFF);

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iT_Low;
			q.address2 = (int)ci5344_digi_address_t.aT_Low;
			q.quantity2 = ((int)ci5344_digi_address_t.aT_High - (int)ci5344_digi_address_t.aT_Low) + 1;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Stores two floats in the platform's byte order and writes them as 158 - 156 + 2 = 4
		/// registers from 156. ProcessCal decodes the same bytes with BitConverter.ToSingle, so
		/// values read back as written.
		/// </summary>
		public void WriteDCC(float DACA_Lo, float DACA_Hi)
		{
			byte[] b;

			// GetBytes returns the float's four bytes in machine order, and they are copied
			// unchanged into two registers.
			b = BitConverter.GetBytes(DACA_Lo);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Lo + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Lo + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Lo + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Lo + 3] = b[3];

			b = BitConverter.GetBytes(DACA_Hi);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Hi + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Hi + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Hi + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACA_Hi + 3] = b[3];

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _CalWriteData;
			q.index2 = (int)ci5344_digi_cal_index_t.iDACA_Lo;
			q.address2 = (int)ci5344_digi_cal_address_t.aDACA_Lo;
			q.quantity2 = ((int)ci5344_digi_cal_address_t.aDACA_Hi - (int)ci5344_digi_cal_address_t.aDACA_Lo) + 2;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Same layout as WriteDCC for the second pair, registers 160 to 163; Get reports these
		/// back only when SenType is 1.
		/// </summary>
		public void WriteDCC2(float DACB_Lo, float DACB_Hi)
		{
			byte[] b;

			b = BitConverter.GetBytes(DACB_Lo);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Lo + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Lo + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Lo + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Lo + 3] = b[3];

			b = BitConverter.GetBytes(DACB_Hi);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Hi + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Hi + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Hi + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iDACB_Hi + 3] = b[3];

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _CalWriteData;
			q.index2 = (int)ci5344_digi_cal_index_t.iDACB_Lo;
			q.address2 = (int)ci5344_digi_cal_address_t.aDACB_Lo;
			q.quantity2 = ((int)ci5344_digi_cal_address_t.aDACB_Hi - (int)ci5344_digi_cal_address_t.aDACB_Lo) + 2;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Sends gain and offset as two floats in registers 150 to 153 (152 - 150 + 2 = 4).
		/// Calibrate calls this only after both values pass its range checks, while a direct
		/// Command call skips those checks.
		/// </summary>
		public void WriteCalibration(float Gain, float Offset)
		{
			byte[] b;

			// write Gain
			b = BitConverter.GetBytes(Gain);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iGain + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iGain + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iGain + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iGain + 3] = b[3];

			// write Offset
			b = BitConverter.GetBytes(Offset);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOffset + 0] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOffset + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOffset + 2] = b[2];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOffset + 3] = b[3];

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _CalWriteData;
			q.index2 = (int)ci5344_digi_cal_index_t.iGain;
			q.address2 = (int)ci5344_digi_cal_address_t.aGain;
			q.quantity2 = ((int)ci5344_digi_cal_address_t.aOffset - (int)ci5344_digi_cal_address_t.aGain) + 2;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Writes the mode as a 32-bit value: the ushort fills the two low bytes and the upper two
		/// are zeroed, matching ProcessCal's ToUInt32 decode of OutputMode; on a little-endian
		/// machine mode 1 becomes 01 00 00 00.
		/// </summary>
		public void WriteMode(ushort NewMode)
		{
			byte[] b;

			b = BitConverter.GetBytes(NewMode);
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOutputMode] = b[0];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOutputMode + 1] = b[1];
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOutputMode + 2] = 0;
			_CalWriteData[(int)ci5344_digi_cal_index_t.iOutputMode + 3] = 0;

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _CalWriteData;
			q.index2 = (int)ci5344_digi_cal_index_t.iOutputMode;
			q.address2 = (int)ci5344_digi_cal_address_t.aOutputMode;
			// (164 - 164) + 2 = 2 registers, the whole four-byte OutputMode value.
			q.quantity2 = ((int)ci5344_digi_cal_address_t.aOutputMode - (int)ci5344_digi_cal_address_t.aOutputMode) + 2;
			q.repeat = false;
			q.attempt = 0;
			// Calibration mode is finished like any calibration write; any other mode goes to
			// ProcessModeWrite, which on success also has Process pause the request list.
			if (NewMode != (ushort)ci5344_digi_mode_t.MODE_CALIBRATION)
				q.onfinish = new InterfaceRequestFunction(this.ProcessModeWrite);
			else
				q.onfinish = new InterfaceRequestFunction(this.ProcessCalWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Writes hold mode, hold period and averaging period as three registers from address 12.
		/// HoldPeak maps to 2, HoldValley to 1 and anything else to 0, and periods go in tenths, so
		/// 2.5 becomes 25. Process casts the read-back code straight to ProcessingType, so the mode
		/// reads back as set only if that enum uses the same numbers.
		/// </summary>
		protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
		{
			// HoldMode
			if (HoldMode == ProcessingType.HoldPeak)
			{
				_WriteData[(int)ci5344_digi_index_t.iHoldMode] = 0x02;
				_WriteData[(int)ci5344_digi_index_t.iHoldMode + 1] = 0x00;
			}
			else if (HoldMode == ProcessingType.HoldValley)
			{
				_WriteData[(int)ci5344_digi_index_t.iHoldMode] = 0x01;
				_WriteData[(int)ci5344_digi_index_t.iHoldMode + 1] = 0x00;
			}
			else
			{
				_WriteData[(int)ci5344_digi_index_t.iHoldMode] = 0x00;
				_WriteData[(int)ci5344_digi_index_t.iHoldMode + 1] = 0x00;
			}
			// HoldPeriod
			if (HoldPeriod == 0)
			{
				// A zero period is sent as raw 1, so it reads back as 0.1 rather than 0.
				_WriteData[(int)ci5344_digi_index_t.iHoldPeriod] = 0x01;
				_WriteData[(int)ci5344_digi_index_t.iHoldPeriod + 1] = 0x00;
			}
			else
			{
				_WriteData[(int)ci5344_digi_index_t.iHoldPeriod] = (byte)((ushort)Math.Round((HoldPeriod * 10), 0) & 0xFF);
				_WriteData[(int)ci5344_digi_index_t.iHoldPeriod + 1] = (byte)(((ushort)Math.Round((HoldPeriod * 10), 0) >> 8) & 0xFF);
			}
			// AveragePeriod
			if (AveragePeriod == 0)
			{
				_WriteData[(int)ci5344_digi_index_t.iAveragePeriod] = 0x01;
				_WriteData[(int)ci5344_digi_index_t.iAveragePeriod + 1] = 0x00;
			}
			else
			{
				_WriteData[(int)ci5344_digi_index_t.iAveragePeriod] = (byte)((ushort)Math.Round((AveragePeriod * 10), 0) & 0xFF);
				_WriteData[(int)ci5344_digi_index_t.iAveragePeriod + 1] = (byte)(((ushort)Math.Round((AveragePeriod * 10), 0) >> 8) & 0xFF);
			}

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteMultipleRegisters;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iHoldMode;
			q.address2 = (int)ci5344_digi_address_t.aHoldMode;
			// (14 - 12) + 1 = 3 registers, bytes 24 to 29 of _WriteData.
			q.quantity2 = ((int)ci5344_digi_address_t.aAveragePeriod - (int)ci5344_digi_address_t.aHoldMode) + 1;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Uses a single-register write to address 4; the request goes to the current
		/// _SlaveAddress, and this method changes neither _SlaveAddress nor the queued polls.
		/// </summary>
		protected void WriteModbusAddress(byte ModbusAddress)
		{
			_WriteData[(int)ci5344_digi_index_t.iModbusAddr] = ModbusAddress;
			_WriteData[(int)ci5344_digi_index_t.iModbusAddr + 1] = 0x00;

			InterfaceRequest q = new InterfaceRequest();
			q.slave = _SlaveAddress;
			q.command = (int)Interface_Commands.WriteSingleRegister;
			q.data2 = _WriteData;
			q.index2 = (int)ci5344_digi_index_t.iModbusAddr;
			q.address2 = (int)ci5344_digi_address_t.aModbusAddr;
			q.quantity2 = 1;
			q.repeat = false;
			q.attempt = 0;
			q.onfinish = new InterfaceRequestFunction(this.ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(q);
		}

		/// <summary>
		/// Two-point calibration. With X = Table.Crunch(T), Gain = kO * Transmissivity *
		/// (Ehigh*Xhigh - Elow*Xlow) / (Vhigh - Vlow), then Offset = kO * Transmissivity * Elow *
		/// (Xlow - Xa) / Gain - Vlow. Gain outside 0.5 to 2 or offset outside -1 to 1 is rejected.
		/// Example with kO, Transmissivity, Elow and Ehigh all 1: Xhigh - Xlow = 2 over Vhigh -
		/// Vlow = 2 gives Gain 1, and Xlow - Xa = 0.5 with Vlow = 0.3 gives Offset 0.2.
		/// </summary>
		protected CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
		{
			float Xa;
			float Xlow;
			float Xhigh;

			Xa = Table.Crunch(Ta, false);
			Xlow = Table.Crunch(Tlow, false);
			Xhigh = Table.Crunch(Thigh, false);

			if (float.IsNaN(Xa) || float.IsNaN(Xlow) || float.IsNaN(Xhigh))
				return CalibrationStatus.CalibrationOutOfRange;

			// caldata.kO and data.Transmissivity are nullable, and casting either while null
			// throws InvalidOperationException, so successful data and calibration reads must come
			// first. If Vhigh equals Vlow, a nonzero numerator gives an infinity that the gain
			// limits reject, and a zero numerator gives NaN.
			float NewGain = (float)caldata.kO * (float)data.Transmissivity * (Ehigh * Xhigh - Elow * Xlow) / (Vhigh - Vlow);
			if (float.IsNaN(NewGain))
				return CalibrationStatus.CalibrationOutOfRange;
			if (NewGain > 2)
				return CalibrationStatus.CalibrationGainHigh;
			if (NewGain < 0.5)
				return CalibrationStatus.CalibrationGainLow;

			// NewGain is already limited to 0.5 through 2 here, so this division is never by zero.
			float NewOffset = (float)caldata.kO * (float)data.Transmissivity * Elow * (Xlow - Xa) / NewGain - Vlow;
			if (NewOffset > 1)
				return CalibrationStatus.CalibrationOffsetHigh;
			if (NewOffset < -1)
				return CalibrationStatus.CalibrationOffsetLow;

			// Every rejection returns before this point, so nothing is queued unless both values
			// passed.
			WriteCalibration(NewGain, NewOffset);

			return CalibrationStatus.CalibrationOK;
		}

		/// <summary>
		/// Solves the same relation for transmissivity with the stored Gain, Offset and kO: trans =
		/// Gain * (Vhigh + Offset) / kO / Ehigh / (Xhigh - Xa). Example: Gain 1, Offset 0.2, Vhigh
		/// 1.8, kO 1, Ehigh 1 and Xhigh - Xa = 2.5 give 0.8. It returns nothing and has no range
		/// check, and a NaN lookup makes it return without writing.
		/// </summary>
		protected void CalibrateTransmissivity(float Ta, float Thigh, float Ehigh, float Vhigh)
		{
			float Xa;
			float Xhigh;
			float trans;

			Xa = Table.Crunch(Ta, false);
			Xhigh = Table.Crunch(Thigh, false);
			if (float.IsNaN(Xa) || float.IsNaN(Xhigh))
				return;

			trans = (float)caldata.Gain * ((float)Vhigh + (float)caldata.Offset) / (float)caldata.kO / Ehigh / (Xhigh - Xa);
			WriteTransmissivity(trans);
		}


		/// <summary>
		/// Column names for GetCalRecord; both must list the same 19 columns in the same order.
		/// </summary>
		protected string GetCalHeader()
		{
			return "Sensor Type,Revision,Serial no.,FOV,T Low,T High,Transmissivity,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset,DACA Lo,DACA Hi,DACB Lo,DACB Hi";
		}

		/// <summary>
		/// Builds one comma-separated row matching GetCalHeader, ending with a trailing comma.
		/// Codes become names, with Error for any unknown combination, and null readings become
		/// empty fields because string.Format writes nothing for a null argument. The serial is
		/// padded to six digits inside =\"...\", so 1234 becomes =\"001234\".
		/// </summary>
		protected string GetCalRecord()
		{
			string s = "";


			// sensor type
			if (data.SenType == (ushort)SenType.CI5344)
			{
				// Sensor type 1 is named by its output type, while type 2 accepts only output type
				// 1; the names match those returned by the GetSensorTypes command.
				if (data.OutputType == (ushort)OutputType.NetworkTransmitter)
				{
					s = s + "CI5401,";
				}
				else if (data.OutputType == (ushort)OutputType.NetworkNonCertified)
				{
					s = s + "CI5402,";
				}
				else
				{
					s = s + "Error,";
				}
			}
			else if (data.SenType == (ushort)SenType.PyroMini)
			{
				if (data.OutputType == (ushort)OutputType.NetworkNonCertified)
				{
					s = s + "PyroMini-OEM-V,";
				}
				else
				{
					s = s + "Error,";
				}
			}
			else
			{
				s = s + "Error,";
			}

			// Revision
			s = s + string.Format("{0:F3},", caldata.Revision);

			// serial number
			s = s + string.Format("=\"{0:D6}\",", data.SerialNo);

			// FOV
			if (data.SenType == (ushort)SenType.CI5344)
			{
				// Type 1 accepts only the 2:1 field of view; type 2 accepts all five FieldOfView
				// codes.
				if (data.SenFOV == (ushort)FieldOfView.FOV_2_1)
				{
					s = s + "=\"2:1\",";
				}
				else
				{
					s = s + "Error,";
				}
			}
			else if (data.SenType == (ushort)SenType.PyroMini)
			{
				if (data.SenFOV == (ushort)FieldOfView.FOV_2_1)
				{
					s = s + "=\"2:1\",";
				}
				else if (data.SenFOV == (ushort)FieldOfView.FOV_15_1)
				{
					s = s + "=\"15:1\",";
				}
				else if (data.SenFOV == (ushort)FieldOfView.FOV_30_1)
				{
					s = s + "=\"30:1\",";
				}
				else if (data.SenFOV == (ushort)FieldOfView.FOV_CF)
				{
					s = s + string.Format("CF,");
				}
				else if (data.SenFOV == (ushort)FieldOfView.FOV_XCF)
				{
					s = s + "XCF,";
				}
				else
				{
					s = s + "Error,";
				}
			}
			else
			{
				s = s + "Error,";
			}

			// temperature ranges
			s = s + string.Format("{0:F1},", data.T_Low);
			s = s + string.Format("{0:F1},", data.T_High);

			// Transmissivity
			s = s + string.Format("{0:F4},", data.Transmissivity);
			
			// Emissivity
			s = s + string.Format("{0:F4},", data.Emissivity);

			// Reflected OnOff
			if (data.ReflectedOnOff == (ushort)EnableType.EnableDisable)
			{
				s = s + string.Format("Off,");
			}
			else
			{
				s = s + string.Format("On,");
			}

			//  Refelected Temp
			s = s + string.Format("{0:F1},", data.ReflectedTemp);

			// HoldMode
			if (data.HoldMode == ProcessingType.HoldOff)
			{
				// Any hold code other than the three known modes prints as Error.
				s = s + string.Format("Off,");
			}
			else if (data.HoldMode == ProcessingType.HoldPeak)
			{
				s = s + string.Format("Peak,");
			}
			else if (data.HoldMode == ProcessingType.HoldValley)
			{
				s = s + string.Format("Valley,");
			}
			else
			{
				s = s + string.Format("Error,");
			}
			
			
			// HoldPeriod
			s = s + string.Format("{0:F1},", data.HoldPeriod);

			// AveragePeriod
			s = s + string.Format("{0:F1},", data.AveragePeriod);

			// Gain
			s = s + string.Format("{0:F4},", caldata.Gain);

			// Offset
			s = s + string.Format("{0:F4},", caldata.Offset);

			// DACA_Lo
			s = s + string.Format("{0:F4},", caldata.DACA_Lo);

			// DACA_Hi
			s = s + string.Format("{0:F4},", caldata.DACA_Hi);

			// DACB_Lo
			s = s + string.Format("{0:F4},", caldata.DACB_Lo);

			// DACB_Hi
			s = s + string.Format("{0:F4},", caldata.DACB_Hi);

			// Every branch above appends exactly one field with its comma, which keeps the row
			// aligned with the header.
			return s;
		}

		/// <summary>
		/// True while any queued write is unfinished, or while a finished write or Refresh has not
		/// yet been followed by a successful read of the block it affects.
		/// </summary>
		protected bool WritePending()
		{
			return (_WritePending > 0 || _PostWritePending == true || _CalPostWritePending == true);
		}

		/// <summary>
		/// Read-and-clear: returns true once after a write reached five or more failures, then
		/// false until another such failure.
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

		protected void WriteAlarmSettings(Alarm.AlNum AlarmNo, Alarm.AlType AlarmType, Alarm.AlResetType AlarmResetType, PelbemexModbusDevice.AlTemperature AlarmTemp, float Setpoint, float Hysteresis)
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

		// properties
		public override object Get(string Name)
		{
			// Matches the name exactly and case-sensitively, in the order below, and throws
			// ArgumentException for an unknown name; a null name throws NullReferenceException at
			// the first Equals. Readings may be null after repeated read failures, and some names
			// throw when the sensor type, revision or output type does not support them.
			if (Name.Equals("SenType"))
			{
				return data.SenType;
			}
			if (Name.Equals("SenFOV"))
			{
				return data.SenFOV;
			}
			if (Name.Equals("SerialNo"))
			{
				return data.SerialNo;
			}
			if (Name.Equals("OutputType"))
			{
				return data.OutputType;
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
				// A null Revision compares false with 1.03f, so the limits also throw before the
				// first calibration read.
				if (caldata.Revision > 1.03f)
					return data.T_Low;
				else
					throw new ArgumentException();
			}
			if (Name.Equals("T_High"))
			{
				if (caldata.Revision > 1.03f)
					return data.T_High;
				else
					throw new ArgumentException();
			}
			if (Name.Equals("HoldMode"))
			{
				return data.HoldMode;
			}
			if (Name.Equals("HoldPeriod"))
			{
				return data.HoldPeriod;
			}
			if (Name.Equals("AveragePeriod"))
			{
				return data.AveragePeriod;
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
				return data.Temperature;
			}
			if (Name.Equals("SensorTemp"))
			{
				return data.SensorTemp;
			}
			if (Name.Equals("CJTemp"))
			{
				return data.CJTemp;
			}
			if (Name.Equals("Error"))
			{
				return data.Error;
			}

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
			if (Name.Equals("DACB_Lo"))
			{
				// The second DAC pair is reported only for sensor type 1.
				if (data.SenType == (ushort)SenType.CI5344)
					return caldata.DACB_Lo;
				else
					throw new ArgumentException();
			}
			if (Name.Equals("DACB_Hi"))
			{
				if (data.SenType == (ushort)SenType.CI5344)
					return caldata.DACB_Hi;
				else
					throw new ArgumentException();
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

			if (Name.Equals("RangeMin"))
			{
				return RangeMin;
			}
			if (Name.Equals("RangeMax"))
			{
				return RangeMax;
			}
			if (Name.Equals("EmissivityMin"))
			{
				return EmissivityMin;
			}
			if (Name.Equals("EmissivityMax"))
			{
				return EmissivityMax;
			}
			if (Name.Equals("match_count"))
			{
				return caldata.MatchCount;
			}
			if (Name.Equals("spike_count"))
			{
				return caldata.SpikeCount;
			}
			if (Name.Equals("OutALo"))
			{
				return 0.0f;
			}
			if (Name.Equals("OutAHi"))
			{
				// Full scale depends on OutputType: 25 for type 0 and 10 for type 1, in the units
				// that OutAUnits and OutBUnits return (mV and V).
				if (data.OutputType == (ushort)OutputType.NetworkTransmitter)
					return 25.0f;
				else if (data.OutputType == (ushort)OutputType.NetworkNonCertified)
					return 10.0f;
				else
					throw new ArgumentException("Output type not set", "Name");
			}
			if (Name.Equals("OutBLo"))
			{
				return 0.0f;
			}
			if (Name.Equals("OutBHi"))
			{
				if (data.OutputType == (ushort)OutputType.NetworkTransmitter)
					return 25.0f;
				else if (data.OutputType == (ushort)OutputType.NetworkNonCertified)
					return 10.0f;
				else
					throw new ArgumentException("Output type not set", "Name");
			}
			if (Name.Equals("OutAUnits") || Name.Equals("OutBUnits"))
			{
				if (data.OutputType == (ushort)OutputType.NetworkTransmitter)
					return "mV";
				else if (data.OutputType == (ushort)OutputType.NetworkNonCertified)
					return "V";
				else
					throw new ArgumentException("Output type not set", "Name");
			}

			throw new ArgumentException("Parameter does not exist", "Name");
		}

		/// <summary>
		/// Dispatches by exact command name and unboxes args to each method's parameter types.
		/// Unboxing needs the exact boxed type, so a double where a float is expected throws
		/// InvalidCastException, and too few arguments throw IndexOutOfRangeException. Queries
		/// return their result, commands that only queue work return null, and an unknown name
		/// throws ArgumentException.
		/// </summary>
		public override object Command(string command, params object[] args)
		{
			if (string.Equals(command, "WriteCompensation"))
			{
				this.WriteCompensation((float)args[0], (float)args[1], (bool)args[2]);
			}
			else
			{
				if (string.Equals(command, "Calibrate"))
				{
					// Returns the CalibrationStatus so the caller learns why a calibration was
					// rejected; nothing is written unless it is CalibrationOK.
					return this.Calibrate((float)args[0], (float)args[1], (float)args[2], (float)args[3], (float)args[4], (float)args[5], (float)args[6]);
				}
				if (string.Equals(command, "CalibrateTransmissivity"))
				{
					this.CalibrateTransmissivity((float)args[0], (float)args[1], (float)args[2], (float)args[3]);
				}
				else
				{
					if (string.Equals(command, "WriteTransmissivity"))
					{
						this.WriteTransmissivity((float)args[0]);
					}
					else
					{
						if (string.Equals(command, "WriteSerialNo_FOV"))
						{
							this.WriteSerialNo_FOV((byte)args[0], (byte)args[1], (uint)args[2]);
						}
						else
						{
							if (string.Equals(command, "WriteTemperatureRange"))
							{
								this.WriteTemperatureRange((float)args[0], (float)args[1]);
							}
							else
							{
								if (string.Equals(command, "WriteDCC"))
								{
									this.WriteDCC((float)args[0], (float)args[1]);
								}
								else
								{
									if (string.Equals(command, "WriteDCC2"))
									{
										this.WriteDCC2((float)args[0], (float)args[1]);
									}
									else
									{
										if (string.Equals(command, "WriteCalibration"))
										{
											this.WriteCalibration((float)args[0], (float)args[1]);
										}
										else
										{
											if (string.Equals(command, "WriteMode"))
											{
												this.WriteMode((ushort)args[0]);
											}
											else
											{
												if (string.Equals(command, "WriteProcessing"))
												{
													this.WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
												}
												else
												{
													if (string.Equals(command, "WriteModbusAddress"))
													{
														this.WriteModbusAddress((byte)args[0]);
													}
													else
													{
														if (string.Equals(command, "WriteAlarmSettings"))
														{
															this.WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2], (PelbemexModbusDevice.AlTemperature)args[3], (float)args[4], (float)args[5]);
														}
														else
														{
															if (string.Equals(command, "AcknowledgeAlarms"))
															{
																this.AcknowledgeAlarms();
															}
															else
															{
																if (string.Equals(command, "ResetAlarms"))
																{
																	this.ResetAlarms();
																}
																else
																{
																	if (string.Equals(command, "VisibleAlarms"))
																	{
																		return this.VisibleAlarm((Alarm.AlNum)args[0]);
																	}
																	if (string.Equals(command, "RelayAlarms"))
																	{
																		return this.RelayAlarm((Alarm.AlNum)args[0]);
																	}
																	if (string.Equals(command, "CheckAlarms"))
																	{
																		return this.CheckAlarms();
																	}
																	if (string.Equals(command, "WritePending"))
																	{
																		return this.WritePending();
																	}
																	if (string.Equals(command, "WriteError"))
																	{
																		return this.WriteError();
																	}
																	if (string.Equals(command, "GetCalHeader"))
																	{
																		return this.GetCalHeader();
																	}
																	if (string.Equals(command, "GetCalRecord"))
																	{
																		return this.GetCalRecord();
																	}
																	if (string.Equals(command, "Refresh"))
																	{
																		this.Refresh();
																	}
																	else
																	{
																		if (string.Equals(command, "GetSensorTypes"))
																		{
																			if (data.SenType == (ushort)SenType.CI5344 && data.OutputType == (ushort)OutputType.NetworkTransmitter)
																			{
																				return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("CI5401", (ushort)SenType.CI5344) };
																			}
																			else if (data.SenType == (ushort)SenType.CI5344 && data.OutputType == (ushort)OutputType.NetworkNonCertified)
																			{
																				return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("CI5402", (ushort)SenType.CI5344) };
																			}
																			else if (data.SenType == (ushort)SenType.PyroMini)
																			{
																				return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMini-OEM-V", (ushort)SenType.PyroMini) };
																			}
																			else
																			{
																				// Reached for SenType 0 (before the first successful
																				// read or after ten failures), for type 1 with an
																				// unknown output type, and for any other code; both
																				// sensor families are offered.
																				return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("CI5344/66", (ushort)SenType.CI5344), new PelbemexSensorTypeName("PyroMini-OEM-V", (ushort)SenType.PyroMini) };
																			}
																		}
																		if (string.Equals(command, "GetTemperatureRanges"))
																		{
																			// Type 1 has one range from RangeMin to RangeMax,
																			// type 2 has three overlapping ranges, and any other
																			// type throws.
																			if (data.SenType == (ushort)SenType.CI5344)
																			{
																				return new PelbemexTemperatureRange[] { new PelbemexTemperatureRange("Standard", RangeMin, RangeMax) };
																			}
																			else if (data.SenType == (ushort)SenType.PyroMini)
																			{
																				return new PelbemexTemperatureRange[] { new PelbemexTemperatureRange("LT", RangeMin, 100), new PelbemexTemperatureRange("MT", 0, 250), new PelbemexTemperatureRange("HT", 0, RangeMax) };
																			}
																			else
																				throw new ArgumentException();
																		}
																		if (string.Equals(command, "GetFOVs"))
																		{
																			if (data.SenType == (ushort)SenType.CI5344)
																			{
																				return new PelbemexFieldOfView[] { new PelbemexFieldOfView("21", (ushort)FieldOfView.FOV_2_1) };
																			}
																			else if (data.SenType == (ushort)SenType.PyroMini)
																			{
																				return new PelbemexFieldOfView[] {	new PelbemexFieldOfView("21", (ushort)FieldOfView.FOV_2_1),
																												new PelbemexFieldOfView("151", (ushort)FieldOfView.FOV_15_1),
																												new PelbemexFieldOfView("301", (ushort)FieldOfView.FOV_30_1),
																												new PelbemexFieldOfView("CF",  (ushort)FieldOfView.FOV_CF),
																												new PelbemexFieldOfView("XCF",  (ushort)FieldOfView.FOV_XCF) };
																			}
																			else
																				throw new ArgumentException();
																		}
																		else
																		{
																			throw new ArgumentException("Invalid command", command);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Commands that only queue work fall through to here.
			return null;
		}

		// private methods

		protected uint ProcessWrite(uint arg)
		{
			// With no failures it marks the write finished and sets _PostWritePending, so
			// WritePending holds until Process next succeeds. From one to four failures it changes
			// nothing. At five or more it latches _WriteError, still counts the write as finished
			// and returns 1, its only nonzero result.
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
			else
				return 0;
		}

		/// <summary>
		/// Handles non-calibration mode writes. On success it also sets both post-write flags and
		/// _PauseRequestPending, so Process pauses the request list after fresh data and
		/// calibration reads. At five or more failures it latches _WriteError and sets only
		/// _CalPostWritePending, with no pause request.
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
			else if (_RequestList.FailCount() >= 5)
			{
				_WriteError = true;
				_WritePending--;
				_CalPostWritePending = true;
				return 1;
			}
			else
				return 0;
		}

		/// <summary>
		/// Uses the same failure thresholds as ProcessWrite, but sets _CalPostWritePending, so
		/// WritePending holds until ProcessCal next succeeds.
		/// </summary>
		protected uint ProcessCalWrite(uint arg)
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
			else
				return 0;
		}

		
		/// <summary>
		/// Each register is stored low byte first at its index, so a value is (byte[i+1] &lt;&lt;
		/// 8) + byte[i]. Temperatures and periods are signed tenths, emissivity and transmissivity
		/// signed ten-thousandths; bytes 0x85, 0xFF give 0xFF85, which as a short is -123 and
		/// decodes to -12.3. With one to nine failures the previous values are kept; at ten or more
		/// they are cleared.
		/// </summary>
		protected override uint Process(uint arg)
		{
			if (_RequestList.FailCount() == 0)
			{
				data.SenType = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iSenType + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iSenType + 0]);
				data.SenFOV = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iSenFOV + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iSenFOV + 0]);
				// Reassembles the serial number with the byte at offset 7 as the most significant,
				// the inverse of WriteSerialNo_FOV.
				data.SerialNo = ((uint)(_ReadData[(int)ci5344_digi_index_t.iSerialNo + 3]) << 24) + ((uint)(_ReadData[(int)ci5344_digi_index_t.iSerialNo + 2]) << 16) + ((uint)(_ReadData[(int)ci5344_digi_index_t.iSerialNo + 1]) << 8) + (_ReadData[(int)ci5344_digi_index_t.iSerialNo + 0]);
				data.ModbusAddr = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iModbusAddr + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iModbusAddr + 0]);
				data.OutputType = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iOutputType + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iOutputType + 0]);
				data.ReflectedOnOff = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iReflectedOnOff + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iReflectedOnOff + 0]);
				data.ReflectedTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iReflectedTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iReflectedTemp + 0])) / 10;
				data.Emissivity = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iEmissivity + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iEmissivity + 0])) / 10000;
				data.Transmissivity = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iTransmissivity + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iTransmissivity + 0])) / 10000;
				data.T_Low = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iT_Low + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iT_Low + 0])) / 10;
				data.T_High = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iT_High + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iT_High + 0])) / 10;
				// The raw hold code is cast unchanged; a code matching none of the three modes
				// prints as Error in GetCalRecord.
				data.HoldMode = (ProcessingType)(int)(((_ReadData[(int)ci5344_digi_index_t.iHoldMode + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iHoldMode + 0]);
				data.HoldPeriod = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iHoldPeriod + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iHoldPeriod + 0])) / 10;
				data.AveragePeriod = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iAveragePeriod + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iAveragePeriod + 0])) / 10;
				data.AverageTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iAverageTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iAverageTemp + 0])) / 10;
				data.MinTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iMinTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iMinTemp + 0])) / 10;
				data.MaxTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iMaxTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iMaxTemp + 0])) / 10;
				data.FilteredTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iFilteredTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iFilteredTemp + 0])) / 10;
				// Temperature takes the unfiltered register, while FilteredTemp keeps the filtered
				// one.
				data.Temperature = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iUnfilteredTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iUnfilteredTemp + 0])) / 10;
				data.SensorTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iSensorTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iSensorTemp + 0])) / 10;
				data.CJTemp = (float)((short)(((_ReadData[(int)ci5344_digi_index_t.iCJTemp + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iCJTemp + 0])) / 10;
				data.Error = (ushort)(((_ReadData[(int)ci5344_digi_index_t.iError + 1]) << 8) + _ReadData[(int)ci5344_digi_index_t.iError + 0]);

				data_valid = true;
				// Clearing this ends the wait started by ProcessWrite, ProcessModeWrite or
				// Refresh.
				_PostWritePending = false;

				// The pause requested by a mode write is applied only when no write is queued and
				// both post-write flags are clear, which needs this read and a successful
				// calibration read.
				if (WritePending() == false && _PauseRequestPending == true)
				{
					_RequestList.IsPaused = true;
					_PauseRequestPending = false;
				}
			}
			else if (_RequestList.FailCount() >= 10)
			{
				// Codes are zeroed, nullable readings set to null and data_valid cleared; the
				// post-write flags are left as they are, so a pending wait keeps WritePending true
				// while reads fail.
				data.SenType = 0;
				data.SenFOV = 0;
				data.SerialNo = 0;
				data.ModbusAddr = 0;
				data.OutputType = 0;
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
				data.CJTemp = null;
				data.Error = 0;

				data_valid = false;
			}
			return 0;
		}

		/// <summary>
		/// Decodes floats and 32-bit counters with BitConverter, four bytes each at their cal
		/// index. When the request list reports StatusException, it queues a one-shot write of
		/// _UnlockWriteData to register 128 with InsertNext. That check comes before the
		/// ten-failure branch, so exception failures never clear caldata.
		/// </summary>
		protected uint ProcessCal(uint arg)
		{
			if (_RequestList.FailCount() == 0)
			{
				caldata.V_OTS = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iV_OTS1);
				caldata.V_OTS2 = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iV_OTS2);
				caldata.kO = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.ikO);
				caldata.Gain = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iGain);
				caldata.Offset = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iOffset);
				caldata.Revision = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iRevision);
				caldata.DACA_Lo = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iDACA_Lo);
				caldata.DACA_Hi = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iDACA_Hi);
				caldata.DACB_Lo = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iDACB_Lo);
				caldata.DACB_Hi = BitConverter.ToSingle(_CalReadData, (int)ci5344_digi_cal_index_t.iDACB_Hi);
				caldata.OutputMode = BitConverter.ToUInt32(_CalReadData, (int)ci5344_digi_cal_index_t.iOutputMode);
				caldata.FailCount = BitConverter.ToUInt32(_CalReadData, (int)ci5344_digi_cal_index_t.iFailCount);
				caldata.SuccessCount = BitConverter.ToUInt32(_CalReadData, (int)ci5344_digi_cal_index_t.iSuccessCount);
				caldata.MatchCount = BitConverter.ToUInt32(_CalReadData, (int)ci5344_digi_cal_index_t.iMatchCount);
				caldata.SpikeCount = BitConverter.ToUInt32(_CalReadData, (int)ci5344_digi_cal_index_t.iSpikeCount);

				// Ends the wait started by ProcessCalWrite, ProcessModeWrite or Refresh.
				_CalPostWritePending = false;
			}
			else if (_RequestList.Status() == Interface_Status.StatusException)
			{
				// unlock
				InterfaceRequest q = new InterfaceRequest();
				q.command = (int)Interface_Commands.WriteMultipleRegisters;
				q.slave = _SlaveAddress;
				q.address2 = (int)ci5344_digi_unlock_address_t.aMode;
				q.data2 = _UnlockWriteData;
				q.index2 = 0;
				q.quantity2 = 1;
				q.onfinish = null;
				q.repeat = false;
				q.attempt = 0;
				_RequestList.InsertNext(q);
			}
			else if (_RequestList.FailCount() >= 10)
			{
				// The floats become null and OutputMode, FailCount and SuccessCount become zero;
				// Get then returns null for the floats, and Calibrate's casts would throw until a
				// read succeeds.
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


		protected bool _CopyAlarms()
		{
			return false;
		}
	}
}
