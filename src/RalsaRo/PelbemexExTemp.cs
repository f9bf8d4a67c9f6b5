namespace RalsaRo
{
	using System;
	using System.IO.Ports;
	using System.Windows.Forms;

	/// <summary>
	/// The LCT485 version of the ExTemp
	/// </summary>
	internal class PelbemexExTemp : PelbemexModbusDevice
	{
		private const float RangeMin =	-20.0F;
		private const float RangeMax =	1000.0F;
		private const float EmissivityMin = 0.2F;
		private const float EmissivityMax = 1.0F;
		
		protected byte []	_ReadData;		// ReadData[address]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_WriteData;		// WriteData[address]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_CalReadData;	// CalReadData[address - 62]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_CalWriteData;	// CalWriteData[address - 62]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_CompReadData;	// CompReadData[address - 116]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_CompWriteData;	// CompWriteData[address - 116]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_ExtraReadData;	// ExtraReadData[address - 126]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_ExtraWriteData;	// ExtraWriteData[address-126]  **This is actual address with slave address at zero, NOT 0x40002 format!**
		protected byte []	_LCT485ReadData;	// LCT485ReadData[address - 192];  *This is actual address with slave address at zero, NOT 0x40003 format!**
		protected byte []	_LCT485WriteData;	// LCT485WriteData[address - 192]  *This is actual address with slave address at zero, NOT 0x40003 format!**

		public extemp_t			data;
		public extemp_cal_t		caldata;
		public extemp_comp_t	compdata;
		public extemp_extra_t	extradata;
		public extemp_lct485_t	lct485;
		protected int					_WritePending;
		protected bool					_PostWritePending;
		protected bool					_CalPostWritePending;
		protected bool					_LCTPostWritePending;
		protected bool					_PauseRequestPending;
		protected bool					_WriteError;
		protected PelbeDex.LookupTables.LookUp Table;
		protected bool extra_data_valid;

		protected int address_divider = 1;

		private const int extemp_memory_size			= 46;
		private const int extemp_cal_memory_size		= 30;
		private const int extemp_comp_memory_size	= 8;
		private const int extemp_extra_memory_size	= 6;
		private const int	extemp_lct485_memory_size1	= 32;
		private const int	extemp_lct485_memory_size2	= 14;

		public PelbemexExTemp(byte SlaveAddress, InterfaceRequestList RequestList, bool WordAddressed = false)
		{
			id = OEM_Info.OEM.ExTemp;
			// The divider converts the byte offsets in the address enums into register numbers on
			// word-addressed links. Addresses 192 and above are always sent undivided.
			if (WordAddressed)
				address_divider = 2;
			else
				address_divider = 1;

			Table = new PelbeDex.LookupTables.LookUp_8to14_ExTemp();
			data_valid = false;

			data		= new extemp_t();
			caldata		= new extemp_cal_t();
			compdata	= new extemp_comp_t();
			extradata	= new extemp_extra_t();
			lct485		= new extemp_lct485_t();

			_SlaveAddress = SlaveAddress;
			_RequestList = RequestList;

			InterfaceRequest request = new InterfaceRequest();

			// Command 0x50 - Query - Retrieve the slave address
			request.command = 80;
			request.slave = SlaveAddress;
			request.repeat = false;
			request.attempt = 0;
			_RequestList.InsertAtEnd(request);

			_ReadData			= new byte[extemp_memory_size];
			_WriteData			= new byte[extemp_memory_size];
			_CalReadData		= new byte[extemp_cal_memory_size];
			_CalWriteData		= new byte[extemp_cal_memory_size];
			_CompReadData		= new byte[extemp_comp_memory_size];
			_CompWriteData		= new byte[extemp_comp_memory_size];
			_ExtraReadData		= new byte[extemp_extra_memory_size];
			_ExtraWriteData		= new byte[extemp_extra_memory_size];
			_LCT485ReadData		= new byte[extemp_memory_size];
			_LCT485WriteData	= new byte[extemp_memory_size];

			// Command 03 (Read Holding Registers) commands the modbus slave device to report back some registers
			// =========================================================================================================
			// $################# extemp_address_t Read Operational Parameters handling ################################
			request = new InterfaceRequest();
			request.command = 03;
			request.slave = SlaveAddress;

			// aModbusAddr = 0, first address of Operational Parameters of ExTemp memory map
			// divider for LCT-485 is 2, for RS-485 is 1
			request.address1 = (UInt16)((int)extemp_address_t.aModbusAddr/this.address_divider); // address 0-> LCTmemory / 2 -> RS-485 ExTemp
			// Reads are repeated requests, so this buffer is overwritten on every poll cycle.
			// Process decodes it only after a read with no failures.
			request.data1 = _ReadData; // data back from slave's read is asigned to variable _ReadData, which is in memory RAM address space
			request.index1 = (int)extemp_index_t.iModbusAddr; // index0
			request.quantity1 = extemp_memory_size / 2; // all Operational parameter memory is read through this command - full size  / 2
			request.onfinish = new InterfaceRequestFunction(Process);
			// Polls repeat indefinitely. Writes below are one-shot (repeat = false) and use
			// InsertNext so they run ahead of queued polls.
			request.repeat = true;
			request.attempt = 0;
			_RequestList.InsertAtEnd(request);
			//
			// $################# extemp_cal_address_t Read Calibration handling ################################
			//
			request = new InterfaceRequest();
			request.command = 03;
			request.slave = SlaveAddress;

			// aDACA_Lo = 62, first address of Calibration Parameters of ExTemp memory map
			// divider for LCT-485 is 2, for RS-485 is 1
			request.address1 = (UInt16)((int)extemp_cal_address_t.aDACA_Lo/this.address_divider); // address 62 -> LCTmemory / 2 -> RS-485 ExTemp
			request.data1 = _CalReadData;
			request.index1 = (int)extemp_cal_index_t.iDACA_Lo;
			request.quantity1 = extemp_cal_memory_size / 2; // all Calibration Parameter memory is read through this command - full size  / 2
			request.onfinish = new InterfaceRequestFunction(ProcessCal);
			request.repeat = true;
			request.attempt = 0;
			_RequestList.InsertAtEnd(request);

			//
			// $################# extemp_extra_address_t Read Revision handling ################################
			//
			// aRevision = 126, first address of FIRMWARE & HARDWARE REVISION + SERIAL NO  of ExTemp memory map
			// divider for LCT-485 is 2, for RS-485 is 1
			// 
			// These routines will try to read registers that do not exist because they didn't for AT40, TTD, or RTD
			request = new InterfaceRequest();
			request.command = 03;
			request.slave = SlaveAddress;
			request.address1 = (UInt16)((int)extemp_extra_address_t.aRevision/this.address_divider); // address 126 -> LCTmemory / 2 -> RS-485 ExTemp
			request.data1 = _ExtraReadData;
			request.index1 = 00000;
			request.quantity1 = extemp_extra_memory_size / 2;
			request.onfinish = new InterfaceRequestFunction(ProcessExtra);
			request.repeat = true;
			request.attempt = 0;
			_RequestList.InsertAtEnd(request);

			if (WordAddressed) // if in LCT-485 operation
			{
				//
				// $################# extemp_lct485_address_t Read Status Registers handling ################################
				//
				// aRS485_BuildVersion = 192, first address of Communications Status Check & Configuration Options of ExTemp "LCT" memory map
				// only for LCT-485 mode
				request = new InterfaceRequest();
				request.command = 03;
				request.slave = SlaveAddress; 

				// The LCT status block is already numbered in registers, so the divider is not
				// applied here or at 208.
				request.address1 = (UInt16)extemp_lct485_address_t.aRS485_BuildVersion; // address 192, no offset divider
				request.data1 = _LCT485ReadData;
				request.quantity1 = extemp_lct485_memory_size1 / 2;
				request.index1 = 00000;
				request.onfinish = new InterfaceRequestFunction(ProcessLCT485);
				request.repeat = true;
				request.attempt = 0;
				_RequestList.InsertAtEnd(request);

				//
				// $################# extemp_lct485_address_t Read LCT-485 mode handling ################################
				//
				// aModbusSlave = 208, first address of Communications Status Check & Configuration Options of ExTemp "LCT" memory map
				// from it offsets are counted according to extemp_lct485_t.data structure
				request = new InterfaceRequest();
				request.command = 03;
				request.slave = SlaveAddress;
				request.address1 = (UInt16)extemp_lct485_address_t.aModbusSlave; // address 208, no offset divider
				// Both LCT reads share _LCT485ReadData. The second read lands at index 32, so the
				// first read's 16 registers (32 bytes) must fit below it.
				request.data1 = _LCT485ReadData;
				request.quantity1 = extemp_lct485_memory_size2 / 2;
				// The index is in bytes. Register 208 is the 17th register after 192, so
				// (208-192)*2 = 32.
				request.index1 = extemp_lct485_memory_size1; // index 32
				request.onfinish = new InterfaceRequestFunction(ProcessLCT4852);
				request.repeat = true;
				request.attempt = 0;
				_RequestList.InsertAtEnd(request);
			}
		}
		~PelbemexExTemp()
		{
			// Removes every queued request for this slave, so that no callback still targets this
			// object after it is collected.
			_RequestList.RemoveSlave(_SlaveAddress);
			_ReadData			= null;
			_WriteData			= null;
			_CalReadData		= null;
			_CalReadData		= null;
			_CompReadData		= null;
			_CompWriteData		= null;
			_ExtraReadData		= null;
			_ExtraWriteData		= null;
			_LCT485ReadData		= null;
			_LCT485WriteData	= null;
			return;
		}
		// Returns a reference to memory used by Read, for free running ADC readers
		public byte [] GetReadDataAddress() 
		{ 
			return _ReadData;
		}
		protected void WriteCompensation(float Emissivity, float ReflectedTemp, bool ReflectedTempEnable)
		{
			// $################# extemp_address_t Write COMPENSATION handling ################################
			// 
			// aEmissivity & aReflectedTemp & aSystemStatus = 20, 22 & 24 - input register addresses
			// 3 registers, starting index 20, indexes 20,21,22,23,24,25

			this._WriteData[(int)extemp_address_t.aEmissivity + 0] = (byte)(ushort)Math.Round((float)(Emissivity * 10000.0F), 0); // index20 - lo byte of ushort
			this._WriteData[(int)extemp_address_t.aEmissivity + 1] = (byte)((ushort)Math.Round((float)(Emissivity * 10000.0F), 0) >> 8); // index21 - hi byte of ushort
			// Once the revision block has been read, the reflected temperature is in tenths of a
			// °C. Before that it is in tenths of a kelvin with a 273.1 offset. Process decodes it
			// using the same rule.
			if (this.extra_data_valid == true)
			{
				this._WriteData[(int)extemp_address_t.aReflectedTemp + 0] = (byte)(ushort)Math.Round((float)(ReflectedTemp * 10.0F), 0); // index22
				this._WriteData[(int)extemp_address_t.aReflectedTemp + 1] = (byte)((ushort)Math.Round((float)(ReflectedTemp * 10.0F), 0) >> 8); // index23
			}
			else
			{
				// For example, 25.0 °C becomes (25.0 + 273.1) * 10 = 2981.
				this._WriteData[(int)extemp_address_t.aReflectedTemp + 0] = (byte)(ushort)Math.Round((ReflectedTemp + 273.1) * 10.0, 0); // index22 - lo byte of ushort
				this._WriteData[(int)extemp_address_t.aReflectedTemp + 1] = (byte)((ushort)Math.Round((ReflectedTemp + 273.1) * 10.0, 0) >> 8); // index23 - hi byte of ushort
			}
			// Bit 7 of SystemStatus enables the reflected temperature. The other bits come from
			// the last polled SystemStatus, so the write relies on at least one successful poll.
			if (ReflectedTempEnable == true)
			{
				this._WriteData[(int)extemp_address_t.aSystemStatus + 0] = (byte)(this.data.SystemStatus | 0x0080); // index24
				this._WriteData[(int)extemp_address_t.aSystemStatus + 1] = (byte)(this.data.SystemStatus >> 8); // index25
			}
			else
			{
				this._WriteData[(int)extemp_address_t.aSystemStatus + 0] = (byte)(this.data.SystemStatus & 0xFF7F); // index24
				this._WriteData[(int)extemp_address_t.aSystemStatus + 1] = (byte)(this.data.SystemStatus >> 8); // index25
			}
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._WriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_address_t.aEmissivity; // address/index20 - start from lo byte emissivity
			request.address2 = (UInt16)((int)extemp_address_t.aEmissivity/this.address_divider); // 20(rs) or 10(lct)
			request.quantity2 = (UInt16)3; // 3 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessWrite);
			// _WritePending counts writes still in flight. Each write callback decrements it
			// exactly once, either on success or on final failure.
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		protected void WriteTemperatureRange (float T_Low, float T_High)
		{
			// $################# extemp_address_t Write T_Low & T_High handling ################################
			// 
			// aT_Low & aT_High = 30 & 32 - input register addresses
			// 2 registers, starting index 30, indexes 30,31,32,33
			//
			this._WriteData[(int)extemp_address_t.aT_Low + 0] = (byte)(short)Math.Round((float)(T_Low * 10.0F), 0); // index30 - lo byte of ushort
			this._WriteData[(int)extemp_address_t.aT_Low + 1] = (byte)((short)Math.Round((float)(T_Low * 10.0F), 0) >> 8); // index31 - hi byte of ushort
			this._WriteData[(int)extemp_address_t.aT_High + 0] = (byte)(short)Math.Round((float)(T_High * 10.0F), 0); // index32
			this._WriteData[(int)extemp_address_t.aT_High + 1] = (byte)((short)Math.Round((float)(T_High * 10.0F), 0) >> 8); // index33

			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._WriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_address_t.aT_Low; // address/index30 - start from lo byte T_Low
			request.address2 = (UInt16)((int)extemp_address_t.aT_Low/this.address_divider); // 30 or 15
			request.quantity2 = (UInt16)2; // 2 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		public void WriteDCC( float DACA_Lo, float DACA_Hi )
		{
			// $################# extemp_cal_address_t Write DACA_Lo & DACA_HI handling ################################
			// 
			// aDACA_Lo & aDACA_Hi = 62 & 64 - input register addresses
			// 2 registers, starting index 0, indexes 0,1,2,3

			this._CalWriteData[(int)extemp_cal_index_t.iDACA_Lo + 0] = (byte)(ushort)(DACA_Lo * 65535.0F); // index0
			this._CalWriteData[(int)extemp_cal_index_t.iDACA_Lo + 1] = (byte)((ushort)(DACA_Lo * 65535.0F) >> 8); // index1		
			this._CalWriteData[(int)extemp_cal_index_t.iDACA_Hi + 0] = (byte)(ushort)(DACA_Hi * 65535.0F); // index2
			this._CalWriteData[(int)extemp_cal_index_t.iDACA_Hi + 1] = (byte)((ushort)(DACA_Hi * 65535.0F) >> 8); // index3
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._CalWriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_cal_index_t.iDACA_Lo; // address/index0
			request.address2 = (UInt16)((int)extemp_cal_address_t.aDACA_Lo/this.address_divider); // 62 or 31
			request.quantity2 = (UInt16)2; // 2 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		public void WriteSerialNo_FOV( byte sentype, byte fov, uint serialno )
		{
			// $################# extemp_address_t Write Serial Number and FOV handling ################################
			// 
			// aSensorid = 2 - initial address
			// serial number in the low bits, sensor type from bit 20, FOV from bit 24
			uint word = serialno | (uint)fov << 24 | (uint)sentype << 20;
			_CalWriteData[2] = (byte)word; // bit0-bit7
			_CalWriteData[3] = (byte)(word>>8); // bit8-bit15
			_CalWriteData[4] = (byte)(word>>16); // bit16-bit23
			_CalWriteData[5] = (byte)(word>>24); // bit24-bit31
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();

			request.slave = _SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = _CalWriteData;
			// The packed word is staged in bytes 2..5 of the calibration write buffer, but it is
			// sent to register aSensorid in the operational map.
			request.index2 = 2; 
			request.address2 = (UInt16)((int)extemp_address_t.aSensorid/this.address_divider); // 2 or 1
			request.quantity2 = (UInt16)2;
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessWrite);
			_WritePending++;
			_RequestList.InsertNext(request);
			return;
		}
		public void WriteCalibration(float Gain, float Offset)
		{
			// $################# extemp_cal_address_t Write Gain & Offset Calibration handling ################################
			// 
			// aGain & aOffset = 66 & 68 - input register addresses

			_CalWriteData[(int)extemp_cal_index_t.iGain + 0] = (byte)(ushort)(Gain * 10000.0F); // index4
			_CalWriteData[(int)extemp_cal_index_t.iGain + 1] = (byte)((ushort)(Gain * 10000.0F) >> 8); // index5
			_CalWriteData[(int)extemp_cal_index_t.iOffset + 0] = (byte)(short)(Offset * 10000.0F); // index6
			_CalWriteData[(int)extemp_cal_index_t.iOffset + 1] = (byte)((short)(Offset * 10000.0F) >> 8); // index7
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._CalWriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_cal_index_t.iGain; 
			request.address2 = (UInt16)((int)extemp_cal_address_t.aGain/this.address_divider); // 66 or 33
			request.quantity2 = (UInt16)2; // 2 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		public void WriteMode(ushort NewMode)
		{
			// $################# extemp_cal_address_t Write MODE handling ################################
			// 
			// aMode = 90 - input register address
			_CalWriteData[(int)extemp_cal_index_t.iMode + 0] = (byte)NewMode; // index28
			_CalWriteData[(int)extemp_cal_index_t.iMode + 1] = 0x00; // index29
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 06; // write single holding register
			request.data2 = this._CalWriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_cal_index_t.iMode; 
			request.address2 = (UInt16)((int)extemp_cal_address_t.aMode/this.address_divider); // 90 or 45
			request.quantity2 = (UInt16)1; // 1 register to write mode setter
			request.repeat = false;
			request.attempt = 0;
			// Any mode other than 0x0010 goes through ProcessModeWrite. On success, that callback
			// asks for the request list to be paused once all pending writes have been read back.
			if ( NewMode != 0x0010 )
				request.onfinish = new InterfaceRequestFunction(ProcessModeWrite);
			else
				request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		public void WriteVoltageCompensation(UInt16 CompGain, UInt16 CompOffset )
		{
			// $################# extemp_comp_address_t Write Voltage Compensation & COMP Offset Calibration handling ################################
			// 
			// aCOMP_GAIN & aCOMP_OFFSET = 116 & 118 - input register addresses
			_CompWriteData[(int)extemp_comp_index_t.iCOMP_GAIN + 0] = (byte)CompGain; // index0
			_CompWriteData[(int)extemp_comp_index_t.iCOMP_GAIN + 1] = (byte)(CompGain >> 8); // index1
			_CompWriteData[(int)extemp_comp_index_t.iCOMP_OFFSET + 0] = (byte)CompOffset; // index2
			_CompWriteData[(int)extemp_comp_index_t.iCOMP_OFFSET + 1] = (byte)(CompOffset >> 8); // index3
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._CompWriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_comp_index_t.iCOMP_GAIN; 
			request.address2 = (UInt16)((int)extemp_comp_address_t.aCOMP_GAIN/this.address_divider); // 116 or 58
			request.quantity2 = (UInt16)2; // 2 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		public void WritekOkA( float kO, float kA )
		{
			// $################# extemp_cal_address_t Write kO & kA Calibration handling ################################
			// 
			// akA & akO = 70 & 72 - input register addresses
			_CalWriteData[(int)extemp_cal_index_t.ikO + 0] = (byte)(ushort)(kO * RangeMax); // index10; RangeMax=1000F
			_CalWriteData[(int)extemp_cal_index_t.ikO + 1] = (byte)((ushort)(kO * RangeMax) >> 8); // index11
			_CalWriteData[(int)extemp_cal_index_t.ikA + 0] = (byte)(ushort)(kA * RangeMax); // index8
			_CalWriteData[(int)extemp_cal_index_t.ikA + 1] = (byte)((ushort)(kA * RangeMax) >> 8); // index9
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 16; // write multiple holding registers
			request.data2 = this._CalWriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_cal_index_t.ikA; 
			request.address2 = (UInt16)((int)extemp_cal_address_t.akA/this.address_divider); // 70 or 35
			request.quantity2 = (UInt16)2; // 2 registers to write starting as per above
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessCalWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		/// <summary>
		/// Hold mode uses SystemStatus bits 2 and 3, and Process decodes it the same way: bit 2
		/// clear means off, bits 2 and 3 both set means peak, and bit 2 alone means valley.
		/// </summary>
		protected void WriteProcessing(float AveragePeriod, float HoldPeriod, ProcessingType HoldMode)
		{
			// $################# extemp_address_t Write Processing handling ################################
			// 
			// aSystemStatus, aAveragePeriod, aHoldPeriod = 24 - 28 - input register addresses

			switch (HoldMode)
			{
				case ProcessingType.HoldPeak:
				// hold type turned to HoldPeak, bits 2 and 3 set
				this._WriteData[(int)extemp_address_t.aSystemStatus + 0] = (byte)(data.SystemStatus | 12); // index24
					this._WriteData[(int)extemp_address_t.aSystemStatus + 1] = (byte)(this.data.SystemStatus >> 8); // index25
					break;
				case ProcessingType.HoldValley:
					// hold type turned to HoldValley, bit 2 set, bit 3 cleared
					this._WriteData[(int)extemp_address_t.aSystemStatus + 0] = (byte)(data.SystemStatus & 0xFFF3 | 0x0004); // index24
					this._WriteData[(int)extemp_address_t.aSystemStatus + 1] = (byte)(this.data.SystemStatus >> 8); // index25			
					break;
				case ProcessingType.HoldOff:
				default: 
					// hold type turned off, bit 2 cleared, bit 3 set
					this._WriteData[(int)extemp_address_t.aSystemStatus + 0] = (byte)(data.SystemStatus & 0xFFF3 | 0x0008); // index24
					this._WriteData[(int)extemp_address_t.aSystemStatus + 1] = (byte)(this.data.SystemStatus >> 8); // index25
					break; 
			}
			// Periods are counted in quarter seconds, and anything under 0.3 s is clamped to one
			// count (0.25 s). For example, 2.5 s becomes 10.
			if (AveragePeriod < 0.3)
			{
				this._WriteData[(int)extemp_address_t.aAveragePeriod + 0] = (byte)0x01; // index26
				this._WriteData[(int)extemp_address_t.aAveragePeriod + 1] = (byte)(0x00); // index27
			}
			else 
			{
				this._WriteData[(int)extemp_address_t.aAveragePeriod + 0] = (byte)(ushort)(AveragePeriod * 4.0F); // index26
				this._WriteData[(int)extemp_address_t.aAveragePeriod + 1] = (byte)((ushort)(AveragePeriod * 4.0F) >> 8); // index27
			}
			if (HoldPeriod < 0.3)
			{
				this._WriteData[(int)extemp_address_t.aHoldPeriod + 0] = (byte)0x01; // index28
				this._WriteData[(int)extemp_address_t.aHoldPeriod + 1] = 0x00; // index29
			}
			else
			{
				this._WriteData[(int)extemp_address_t.aHoldPeriod + 0] = (byte)(ushort)(HoldPeriod * 4.0F); // index28
				this._WriteData[(int)extemp_address_t.aHoldPeriod + 1] = (byte)((ushort)(HoldPeriod * 4.0F) >> 8); // index29
			}

			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress;
			request.command = 16; // write multiple holding registers
			request.data2 = this._WriteData; // Write to the RAM memory mirror in Operational configuration
			request.index2 = (int)extemp_address_t.aSystemStatus; 
			request.address2 = (UInt16)((int)extemp_address_t.aSystemStatus/this.address_divider); // 24 or 12
			// A single write covers SystemStatus, AveragePeriod and HoldPeriod, so it also
			// rewrites the other SystemStatus bits from the last poll.
			request.quantity2 = (UInt16)3; // 3 registers in address range 24-29
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		protected void WriteModbusAddress(byte ModbusAddress)
		{
			// $################# extemp_lct485_address_t ModbusSlave Register/LCT-485 only! handling ################################
			// 
			// aModbusSlave = 208 - input register address

			// The addresses above 200 require Closed Mode – Configuration Register bit 0 set to 1
			this._LCT485WriteData[(int)extemp_lct485_index_t.iModbusSlave + 0] = (byte)ModbusAddress; // index32
			this._LCT485WriteData[(int)extemp_lct485_index_t.iModbusSlave + 1] = 0x00; // index33
			// Write data to the memory
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress; // slaveaddress
			request.command = 6; // write single holding register
			request.data2 = this._LCT485WriteData;
			request.index2 = (int)extemp_lct485_index_t.iModbusSlave; // address/index 32
			request.address2 = (UInt16)extemp_lct485_address_t.aModbusSlave; // 208, no offset divider
			request.quantity2 = (UInt16)00001; // 1  register writing
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessLCTWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}
		protected void WritePortSettings(int baud, StopBits stopbits, Parity parity, int autobaud)
		{
			// $################# extemp_lct485_address_t BaudRate/Parity/Stopbits/Autobaud Register/LCT-485 only! handling ################################
			// 
			// aBaudRate, aParity, aStopBits, aAutoBaudrate = 209-212 - input register addresses

			// The addresses above 200 require Closed Mode – Configuration Register bit 0 set to 1
			byte [] bytes;

			// index34 + index35
			bytes = BitConverter.GetBytes((UInt16)baud);
			_LCT485WriteData[(int)extemp_lct485_index_t.iBaudRate + 0] = bytes[0]; // index34
			_LCT485WriteData[(int)extemp_lct485_index_t.iBaudRate + 1] = bytes[1]; // index35

			// index38 + index39
			if (stopbits == StopBits.Two)
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 0] = 2;
			}
			else
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 0] = 1;
			}
			_LCT485WriteData[(int)extemp_lct485_index_t.iStopBits + 1] = 0;

			// index36
			if (parity == Parity.Even) // "even" parity marked by 2
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iParity + 0] = 2;
			}
			else if (parity == Parity.Odd)  // "odd" parity marked by 1
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iParity + 0] = 1;
			}
			else   // "none" parity marked by 0
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iParity + 0] = 0;
			}
			// index37
			_LCT485WriteData[(int)extemp_lct485_index_t.iParity + 1] = 0;
			
			// 4 registers if autobaud is written as well, 3 otherwise
			// index40 + index41

			UInt16 registers = 4;
			// An autobaud of -1 means "leave unchanged": register 212 is not written and only
			// registers 209-211 are sent.
			if (autobaud == -1)
				registers = 3;
			else
			{
				_LCT485WriteData[(int)extemp_lct485_index_t.iAutoBaudRate + 0] = (byte)autobaud;
				_LCT485WriteData[(int)extemp_lct485_index_t.iAutoBaudRate + 1] = 0;
			}
			InterfaceRequest request = new InterfaceRequest();
			request.slave = this._SlaveAddress;
			request.command = 16; // write multiple holding registers
			request.data2 = _LCT485WriteData;
			request.index2 = (int)extemp_lct485_index_t.iBaudRate; // 34
			request.address2 = (UInt16)extemp_lct485_address_t.aBaudRate; // 209, no offset divider
			request.quantity2 = registers; // 4 registers to be written, 3 if without autobaud
			request.repeat = false;
			request.attempt = 0;
			request.onfinish = new InterfaceRequestFunction(ProcessLCTWrite);
			this._WritePending++;
			this._RequestList.InsertNext(request);
			return;
		}

		protected PelbemexModbusDevice.CalibrationStatus Calibrate(float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh)
		{
			// Two-point calibration: Ta is the ambient temperature, each point has a temperature,
			// emissivity and a detector voltage in microvolts. Temperatures go through the lookup
			// table first, and a NaN from the table means out of range.
			float	Tn,Tl,Th;
			float	Gain,Eff;
			// voltages are given in microvolts
			Vlow *= 1e-6F;
			Vhigh *= 1e-6F;
			Tn = Table.Crunch(Ta, false);
			Tl = Table.Crunch(Tlow, false);
			Th = Table.Crunch(Thigh, false);
			if (float.IsNaN(Tn) || float.IsNaN(Tl) || float.IsNaN(Th))
				return PelbemexModbusDevice.CalibrationStatus.CalibrationOutOfRange;
			// Gain = kO * (Ehigh*Th - Elow*Tl) / (Vhigh - Vlow) / 341760, scaled in volts. It must
			// lie between 0.5 and 2.0 or nothing is written.
			Gain = (float)caldata.kO.Value;
			Gain *= Ehigh * Th - Elow * Tl;
			Gain /= Vhigh - Vlow;
			Gain /= 341760.0F;
			if (float.IsNaN(Gain))
				return PelbemexModbusDevice.CalibrationStatus.CalibrationOutOfRange;
			if (Gain > +2.0) return PelbemexModbusDevice.CalibrationStatus.CalibrationGainHigh;
			if (Gain < +0.5) return PelbemexModbusDevice.CalibrationStatus.CalibrationGainLow;
			// The offset is derived from the low point relative to ambient, using the gain just
			// computed. After the linear mapping it must lie between -1 and 1 before
			// WriteCalibration is queued.
			Eff = (float)caldata.kO.Value * Elow * (Tl - Tn) / (Gain * 341760.0F);
			Eff = (Eff - Vlow - -1.93E-5F) / 0.0000174E0F;
			if (Eff > +1.0) return PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetHigh;
			if (Eff < -1.0) return PelbemexModbusDevice.CalibrationStatus.CalibrationOffsetLow;
			WriteCalibration(Gain, Eff);
			return PelbemexModbusDevice.CalibrationStatus.CalibrationOK;
		}
		protected void Refresh()
		{
			// Marks both read-backs as pending. WritePending then stays true until the next
			// successful operational and calibration reads clear them.
			_CalPostWritePending = true;
			_PostWritePending = true;
			return;
		}
		protected void WriteAlarmSettings(
			Alarm.AlNum AlarmNo,
			Alarm.AlType AlarmType,
			Alarm.AlResetType AlarmResetType,
			AlTemperature AlarmTemp,
			float Setpoint,
			float Hysteresis)
		{
			return;
		}
		protected void AcknowledgeAlarms()
		{
			return;
		}
		protected void ResetAlarms()
		{
			return;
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
		/// True while any write is in flight or any block written to has not yet been re-read.
		/// Callers can use this to wait until the displayed values match the device.
		/// </summary>
		protected bool WritePending()
		{
			return ((_WritePending > 0) || _PostWritePending ||
				_CalPostWritePending || _LCTPostWritePending);
		}
		protected bool WriteError()
		{
			// The error flag is consumed by reading it: it reports true once per failed write run.
			if (_WriteError)
			{
				_WriteError = false;
				return true;
			}
			else
				return false;
		}
		protected string GetCalHeader()
		{
			return "Sensor Type,Serial no.,FOV,T Low,T High,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period" +
				",Gain,Offset,DACA Lo,DACA Hi,Revision,PCB Serial no.,";

		}
		protected string GetCalRecord()
		{
			string result = "ExTemp,";
			// The ="000123" form keeps the six-digit serial as text with its leading zeros when
			// the CSV is opened as a spreadsheet.
			result += string.Format("=\"{0:D6}\",", data.SerialNo);
			switch (data.SenFOV)
			{
				case (byte)0:
				{	result += "2:1,";	break;	}
				case (byte)1:
				{	result += "15:1,";	break;	}
				case (byte)2:
				{	result += "30:1,";	break;	}
				case (byte)3:
				{	result += "CF,";	break;	}
				default:	{	result += "Error,";	break;	}
			}
			result += string.Format("{0:F1},", data.T_Low);
			result += string.Format("{0:F1},", data.T_High);
			result += string.Format("{0:F4},", data.Emissivity);
			switch (data.ReflectedOnOff)
			{
				case (byte)0:	{	result += "Off,";	break;	}
				default:	{ result += "On,"; break; }
			}
			result += string.Format("{0:F1},", data.ReflectedTemp);
			switch (data.HoldMode )
			{
				case ProcessingType.HoldOff:	{	result += "Off,";	break;	}
				case ProcessingType.HoldPeak:	{	result += "Peak,";	break;	}
				case ProcessingType.HoldValley:	{	result += "Valley,";	break;	}
				default:	{	result += "Error,";	break;	}
			}
			result += string.Format("{0:F1},", data.HoldPeriod);
			result += string.Format("{0:F1},", data.AveragePeriod);
			result += string.Format("{0:F4},", caldata.Gain);
			result += string.Format("{0:F4},", caldata.Offset);
			result += string.Format("{0:F4},", caldata.DACA_Lo);
			result += string.Format("{0:F4},", caldata.DACA_Hi);
			// Revision and PCB serial appear only after the revision block has been read
			// successfully. Before that, the columns are filled with n/a so the column count
			// matches the header.
			if (extra_data_valid == true)
			{
				result += string.Format("{0:D},", extradata.Revision);
				result += string.Format("{0:D},", extradata.PCB_SerialNo);
			}
			else
			{
				result += string.Format("n/a,n/a,");
			}
			return result;
		}
		public override object Get(string Name)
		{
			// LCT-only settings are answered only on a word-addressed link. On other links the
			// name falls through to the ArgumentException at the end.
			if (Name.Equals("ModbusAddr") && this.address_divider == 2)
				return lct485.ModbusSlave;
			// The link counters are returned boxed as float, whereas most other values keep their
			// stored types.
			if (Name.Equals("RS485_SuccessCount") )
				return (float)lct485.RS485_SuccessCount;
			if (Name.Equals("RS485_ParityErrorCount") )
				return (float)lct485.RS485_ParityErrorCount;
			if (Name.Equals("RS485_FramingErrorCount") )
				return (float)lct485.RS485_FramingErrorCount;
			if (Name.Equals("RS485_NoiseErrorCount") )
				return (float)lct485.RS485_NoiseErrorCount;
			if (Name.Equals("RS485_OverrunErrorCount") )
				return (float)lct485.RS485_OverrunErrorCount;
			if (Name.Equals("RS485_MismatchErrorCount") )
				return (float)lct485.RS485_MismatchErrorCount;
			if (Name.Equals("RS485_CRCErrorCount") )
				return (float)lct485.RS485_CRCErrorCount;
			if (Name.Equals("ExTemp_SuccessCount") )
				return (float)lct485.ExTemp_SuccessCount;
			if (Name.Equals("ExTemp_ParityErrorCount") )
				return (float)lct485.ExTemp_ParityErrorCount;
			if (Name.Equals("ExTemp_FramingErrorCount") )
				return (float)lct485.ExTemp_FramingErrorCount;
			if (Name.Equals("ExTemp_NoiseErrorCount") )
				return (float)lct485.ExTemp_NoiseErrorCount;
			if (Name.Equals("ExTemp_OverrunErrorCount") )
				return (float)lct485.ExTemp_OverrunErrorCount;
			if (Name.Equals("ExTemp_MismatchErrorCount") )
				return (float)lct485.ExTemp_MismatchErrorCount;
			if (Name.Equals("ExTemp_CRCErrorCount") )
				return (float)lct485.ExTemp_CRCErrorCount;
			if (Name.Equals("BootCounter") )
				return (float)lct485.BootCounter;
			if (Name.Equals("BaudRate") && this.address_divider == 2)
				return lct485.BaudRate;
			if (Name.Equals("Parity") && address_divider == 2)
			{
				if (lct485.Parity == (Int16)1)
					return Parity.Odd;
				else if (lct485.Parity == (Int16)2)
					return Parity.Even;
				else
					return Parity.None;
			}
			if (Name.Equals("StopBits") && address_divider == 2)
			{
				if (lct485.StopBits == (Int16)2)
					return StopBits.Two;
				else
					return StopBits.One;
			}
			if (Name.Equals("AutoBaudRate") && address_divider == 2)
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
			if (Name.Equals("AL1SP"))
				return data.AL1SP;
			if (Name.Equals("AL1HYS"))
				return data.AL1HYS;
			if (Name.Equals("AL2SP"))
				return data.AL2SP;
			if (Name.Equals("AL2HYS"))
				return data.AL2HYS;
			if (Name.Equals("AL1STA0"))
				return data.AL1STA0;
			if (Name.Equals("AL2STA0"))
				return data.AL2STA0;
			if (Name.Equals("AL1STA1"))
				return data.AL1STA1;
			if (Name.Equals("AL2STA1"))
				return data.AL2STA1;
			if (Name.Equals("DACA_Lo"))
				return caldata.DACA_Lo;
			if (Name.Equals("DACA_Hi"))
				return caldata.DACA_Hi;
			if (Name.Equals("Gain"))
				return caldata.Gain;
			if (Name.Equals("Offset"))
				return caldata.Offset;
			if (Name.Equals("kA"))
				return caldata.kA;
			if (Name.Equals("kO"))
				return caldata.kO;
			if (Name.Equals("Threshold"))
				return caldata.Threshold;
			if (Name.Equals("V_ATS"))
				return caldata.V_ATS;
			if (Name.Equals("V_OTS"))
				return caldata.V_OTS;
			if (Name.Equals("L_A"))
				return caldata.L_A;
			if (Name.Equals("L_O"))
				return caldata.L_O;
			if (Name.Equals("OutputMode"))
				return caldata.OutputMode;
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
			if (Name.Equals("OutALo"))
				return 4.0F;
			if (Name.Equals("OutAHi"))
				return 20.0F;
			if (Name.Equals("OutAUnits"))
				return "mA";
			// Revision data is only available after a successful revision read. Otherwise the name
			// is treated as unknown and throws.
			if (Name.Equals("Revision") && extra_data_valid)
				return extradata.Revision;
			if (Name.Equals("PCB_SerialNo") && extra_data_valid)
				return extradata.PCB_SerialNo;
			
			// Any name not matched above, including a conditional name whose condition fails, ends
			// up here.
			throw new ArgumentException("Parameter does not exist", "Name");
		}
		public override object Command(string command,params object[] args)
		{
			// The args are unboxed with direct casts, so each must be boxed as exactly the
			// parameter type. For example, WriteMode needs a UInt16, not an int, or an
			// InvalidCastException is thrown.
			if (string.Equals(command, "WriteCompensation"))
			{
				WriteCompensation((float)(args[0]), (float)(args[1]), (bool)(args[2]));
				return null;
			}
			if (string.Equals(command, "WriteSerialNo_FOV"))
			{
				WriteSerialNo_FOV((byte)(args[0]), (byte)(args[1]), (uint)(args[2]));
				return null;
			}
			if (string.Equals(command, "WriteTemperatureRange"))
			{
				WriteTemperatureRange((float)(args[0]), (float)(args[1]));
				return null;
			}
			if (string.Equals(command, "WriteDCC"))
			{
				WriteDCC((float)(args[0]), (float)(args[1]));
				return null;
			}
			if (string.Equals(command, "WriteCalibration"))
			{
				WriteCalibration((float)(args[0]), (float)(args[1]));
				return null;
			}
			if (string.Equals(command, "WriteMode"))
			{
				WriteMode((UInt16)(args[0]));
				return null;
			}
			if (string.Equals(command, "WriteProcessing"))
			{
				WriteProcessing((float)(args[0]), (float)(args[1]), (ProcessingType)(args[2]));
				return null;
			}
			if (string.Equals(command, "WriteModbusAddress"))
			{
				WriteModbusAddress((byte)(args[0]));
				return null;
			}
			if (string.Equals(command, "WritePortSettings"))
			{
				WritePortSettings((int)(args[0]), (StopBits)(args[1]), (Parity)(args[2]), (int)(args[3]));
				return null;
			}
			if (string.Equals(command, "WritekOkA"))
			{
				WritekOkA((float)(args[0]), (float)(args[1]));
				return null;
			}

			if (string.Equals(command, "WriteAlarmSettings"))
			{
        	    WriteAlarmSettings((Alarm.AlNum)(args[0]), (Alarm.AlType)(args[1]),
			        (Alarm.AlResetType)(args[2]), (AlTemperature)(args[3]),
			        (float)(args[4]), (float)(args[5]));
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
				return VisibleAlarm((Alarm.AlNum)(args[0]));
			}
			if (string.Equals(command, "RelayAlarms"))
			{
				return RelayAlarm((Alarm.AlNum)(args[0]));
			}
			if (string.Equals(command, "CheckAlarms"))
			{
				return CheckAlarms();
			}
			if (string.Equals(command, "WritePending"))
			{
				return WritePending();
			}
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
			if (string.Equals(command, "GetSensorTypes"))
			{
				// Sensor type code 0x0A is the value that WriteSerialNo_FOV packs into bits 20-23.
				return new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("ExTemp", (byte)(0x0A)) };
			}
			if (string.Equals(command, "GetFOVs"))
			{
				return new PelbemexFieldOfView [] {
					new PelbemexFieldOfView("21",(byte)0),
					new PelbemexFieldOfView("151",(byte)1),
					new PelbemexFieldOfView("301",(byte)2),
					new PelbemexFieldOfView("CF",(byte)3)
				};
			}
			if (string.Equals(command, "GetTemperatureRanges"))
			{
				return new PelbemexTemperatureRange [] {
					new PelbemexTemperatureRange("LT",RangeMin,100.0F),
					new PelbemexTemperatureRange("MT",0.0F,250.0F),
					new PelbemexTemperatureRange("HT",0.0F,500.0F),
					new PelbemexTemperatureRange("XT",0.0F,RangeMax)};
			}
			if (string.Equals(command, "Calibrate"))
			{
				return Calibrate((float)(args[0]), (float)(args[1]), (float)(args[2]),
					(float)(args[3]), (float)(args[4]), (float)(args[5]), (float)(args[6]));
			}
			throw new ArgumentException("Invalid command", command);
			
		}
		protected UInt32 ProcessWrite(UInt32 arg)
		{
			const int MaxFailCount		= 5;
			// Zero failures means the write just succeeded. Fewer than MaxFailCount failures
			// returns 0 without changes so the request list can retry the write.
			if (_RequestList.FailCount() == 0)
			{
				_WritePending--;
				_PostWritePending = true;
				return 0;
			}
			// On the final failure the pending count is still released and a read-back is still
			// requested. This keeps WritePending from staying true, while the error is reported
			// through WriteError.
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				_WriteError = true;
				_WritePending--;
				_PostWritePending = true;
				return 1;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;

		}
		protected UInt32 ProcessModeWrite(UInt32 arg)
		{
			const int MaxFailCount		= 5;
			if (_RequestList.FailCount() == 0)
			{
				_WritePending--;
				// The pause is not applied here. Process applies it after the next successful
				// read, once nothing else is pending.
				_PauseRequestPending = true;
				_CalPostWritePending = true;
				_PostWritePending = true;
				return 0;
			}
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				_WriteError = true;
				_WritePending--;
				// On final failure no pause is requested, so polling carries on.
				_CalPostWritePending = true;
				return 1;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;

		}
		protected UInt32 ProcessCalWrite(UInt32 arg)
		{
			const int MaxFailCount = 5;
			if (_RequestList.FailCount() == 0)
			{
				_WritePending--;
				_CalPostWritePending = true;
				return 0;
			}
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				_WriteError = true;
				_WritePending--;
				_CalPostWritePending = true;
				return 1;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		protected UInt32 ProcessLCTWrite(UInt32 arg)					// 1 == error, 0 == ok
		{
			const int MaxFailCount		= 5;
			if (_RequestList.FailCount() == 0)
			{
				_WritePending--;
				_LCTPostWritePending = true;
				return 0;
			}
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				_WriteError = true;
				_WritePending--;
				_LCTPostWritePending = true;
				return 1;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		protected override UInt32 Process(UInt32 arg)
		{
			const int				MaxFailCount		= 10;
			double					data_temp,scale = 10;
			if (_RequestList.FailCount() == 0)
			{
				// Hardware detects but does not save edges - so ensures misses not happened
				// by latest copying of data
				data.AL1STA1 = data.AL1STA0;
				data.AL2STA1 = data.AL2STA0;

				data.ModbusAddr = _ReadData[(int)extemp_address_t.aModbusAddr + 0];
				// The top nibble of byte 4 holds the sensor type. Its low nibble plus bytes 2 and
				// 3 form a 20-bit serial number, which WriteSerialNo_FOV packs the same way.
				data.SenType = (byte)(_ReadData[(int)extemp_address_t.aSensorid + 2] >> 4);
				data.SerialNo = (uint)(((_ReadData[(int)extemp_address_t.aSensorid + 2] & 0x0F) << 16) + (int)(_ReadData[(int)extemp_address_t.aSensorid + 1] << 8) + _ReadData[(int)extemp_address_t.aSensorid + 0]);
				data.SenFOV = _ReadData[(int)extemp_address_t.aSensorid + 3];

				// Each temperature is a signed 16-bit value, low byte first, in tenths of a
				// degree. The (short) cast on the high part keeps the sign. For example, hi FF lo
				// 38 gives -256 + 56 = -200, which is -20.0.
				data_temp = (short)(_ReadData[(int)extemp_address_t.aTemperature + 1] << 8) 
				      + _ReadData[(int)extemp_address_t.aTemperature + 0];
				data.Temperature = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aSensorTemp + 1] << 8) 
				      + _ReadData[(int)extemp_address_t.aSensorTemp];
				data.SensorTemp = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aMaxTemp + 1] << 8)
				      + _ReadData[(int)extemp_address_t.aMaxTemp + 0];
				data.MaxTemp = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aMinTemp + 1] << 8)
				      + _ReadData[(int)extemp_address_t.aMinTemp + 0];
				data.MinTemp = (float)(data_temp / scale);
				data_temp = (short)(_ReadData[(int)extemp_address_t.aAverageTemp + 1] << 8)
				      + _ReadData[(int)extemp_address_t.aAverageTemp + 0];
				data.AverageTemp = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aFilteredTemp + 1] << 8)
				      + _ReadData[(int)extemp_address_t.aFilteredTemp + 0];
				data.FilteredTemp = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aPCBTemp + 1] << 8)
				      + _ReadData[(int)extemp_address_t.aPCBTemp + 0];
				data.PCBTemp = (float)(data_temp / scale);

				data_temp = (short)(_ReadData[(int)extemp_address_t.aT_Low + 1] << 8) 
				      + _ReadData[(int)extemp_address_t.aT_Low +0];
				data.T_Low = (float)(data_temp / scale);
				data_temp = (short)(_ReadData[(int)extemp_address_t.aT_High + 1] << 8) 
				      + _ReadData[(int)extemp_address_t.aT_High + 0];
				data.T_High = (float)(data_temp / scale);

				data.SystemStatus = (UInt16)((_ReadData[(int)extemp_address_t.aSystemStatus + 1] << 8) 
											+ _ReadData[(int)extemp_address_t.aSystemStatus + 0]);

				// The periods are unsigned counts in quarter seconds. For example, 10 becomes 2.5
				// s.
				data_temp = (UInt16)((_ReadData[(int)extemp_address_t.aAveragePeriod + 1] << 8) 
					+ _ReadData[(int)extemp_address_t.aAveragePeriod + 0]);
				data.AveragePeriod = (float)(data_temp / 4.0);

				// The hold decode mirrors WriteProcessing: bit 2 clear means off, then bit 3
				// chooses peak or valley.
				if ((data.SystemStatus & 0x0004) == 0)	// 2 bit for Holdmode on, 3 bit for Holdmode which one
					data.HoldMode = ProcessingType.HoldOff;
				else if ((data.SystemStatus & 0x0008) != 0)
					data.HoldMode = ProcessingType.HoldPeak;
				else
					data.HoldMode = ProcessingType.HoldValley;
				if ((data.SystemStatus & 0x0080) != 0)	// bit 7: reflected temperature on
				{
					data.ReflectedOnOff = 1;
					if (extra_data_valid == true)
						data.ReflectedTemp = (float)((short)((_ReadData[(int)extemp_address_t.aReflectedTemp + 1] << 8) + _ReadData[(int)extemp_address_t.aReflectedTemp + 0]) / 10.0);
					else
						data.ReflectedTemp = (float)((short)(_ReadData[(int)extemp_address_t.aReflectedTemp + 1] << 8) + _ReadData[(int)extemp_address_t.aReflectedTemp + 0]) / 10.0F - 273.1F;
				}
				else
				{
					data.ReflectedOnOff = 0;
					// With reflected temperature off, the sensor temperature is reported in its
					// place.
					data.ReflectedTemp = data.SensorTemp;
				}
				data_temp = (UInt16)((_ReadData[(int)extemp_address_t.aHoldPeriod + 1] << 8) 
					+ _ReadData[(int)extemp_address_t.aHoldPeriod + 0]);
				data.HoldPeriod = (float)(data_temp / 4.0);

				data_temp = (UInt16)((_ReadData[(int)extemp_address_t.aEmissivity + 1] << 8) 
					+ _ReadData[(int)extemp_address_t.aEmissivity + 0]);
				data.Emissivity = (float)(data_temp / 10000.0);

				// Clearing this flag means the operational block now reflects any completed write.
				_PostWritePending = false;
				this.data_valid = true;
				// The pause requested by a mode write is applied only when no write or read-back
				// is outstanding, so that those requests are not stranded by the pause.
				if (!WritePending())
				{
					if (_PauseRequestPending)
					{
						_RequestList.IsPaused = true;
						_PauseRequestPending = false;
					}
				}
				return 0;
			}
			// After 10 consecutive failures the readings are cleared to null and data_valid is
			// dropped. Below that count, the last values are kept while retries continue.
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				data.ModbusAddr				= _SlaveAddress;
				// The sensor type is still taken from the buffer, which holds whatever the last
				// successful read left there.
				data.SenType				= (byte)(_ReadData[(int)extemp_address_t.aSensorid + 2] >> 4);
				data.SerialNo				= 0;
				data.SenFOV					= (byte)0;
				data.Temperature			= null;
				data.SensorTemp				= null;
				data.MaxTemp				= null;
				data.MinTemp				= null;
				data.AverageTemp			= null;
				data.FilteredTemp			= null;
				data.PCBTemp				= null;
				data.ReflectedTemp			= null;
				data.T_Low					= null;
				data.T_High					= null;
				data.AL1SP					= null;
				data.AL1HYS					= null;
				data.AL2SP					= null;
				data.AL2HYS					= null;
				data.SystemStatus			= (byte)0;
				data.AveragePeriod			= (float)0.0;
				data.HoldMode			    = ProcessingType.HoldOff;
				data.ReflectedOnOff         = 0;
				data.HoldPeriod				= (float)(0.0);
				data.Emissivity				= (float)(0.0);
				data.AL1STA0				= 0x00;
				data.AL2STA0				= 0x00;
				// The previous alarm state is aligned with the cleared current state only on
				// repeated failure, so the first failure after valid data leaves the last known
				// edge.
				if (!this.data_valid)
				{
					this.data.AL1STA1 = this.data.AL1STA0;
					this.data.AL2STA1 = this.data.AL2STA0;
				}
				this.data_valid = false;
				return 0;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		protected UInt32 ProcessExtra(UInt32 arg)
		{
			const int				MaxFailCount		= 5;
			if (_RequestList.FailCount() == 0)
			{
				// Revision and PCB serial are little-endian, matching BitConverter on Windows.
				// Once set, extra_data_valid switches the reflected-temperature units used in
				// reads and writes.
				extradata.Revision					= BitConverter.ToUInt16(_ExtraReadData, (int)(extemp_extra_index_t.iRevision));
				extradata.PCB_SerialNo				= BitConverter.ToUInt32(_ExtraReadData, (int)(extemp_extra_index_t.iPCB_SerialNo));
				this.extra_data_valid				= true;
			}
			// After 5 failures the revision data is marked invalid, and reflected temperature
			// falls back to the kelvin-offset encoding.
			if (_RequestList.FailCount() >= MaxFailCount)
			{			
				extradata.Revision					= 0;
				extradata.PCB_SerialNo				= 0;
				this.extra_data_valid				= false;					
				return 1;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		protected UInt32 ProcessLCT485(UInt32 arg)
		{
			const int				MaxFailCount		= 5;
			if (_RequestList.FailCount() == 0)
			{
				// Each counter is 16 bits, two bytes apart, in the order of extemp_lct485_index_t.
				lct485.RS485_BuildVersion			= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_BuildVersion));
				lct485.RS485_SuccessCount			= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_SuccessCount));
				lct485.RS485_ParityErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_ParityErrorCount));
				lct485.RS485_FramingErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_FramingErrorCount));
				lct485.RS485_NoiseErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_NoiseErrorCount));
				lct485.RS485_OverrunErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_OverrunErrorCount));
				lct485.RS485_MismatchErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_MismatchErrorCount));
				lct485.RS485_CRCErrorCount			= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iRS485_CRCErrorCount));

				lct485.ExTemp_SuccessCount			= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_SuccessCount));
				lct485.ExTemp_ParityErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_ParityErrorCount));
				lct485.ExTemp_FramingErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_FramingErrorCount));
				lct485.ExTemp_NoiseErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_NoiseErrorCount));
				lct485.ExTemp_OverrunErrorCount		= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_OverrunErrorCount));
				lct485.ExTemp_MismatchErrorCount	= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_MismatchErrorCount));
				lct485.ExTemp_CRCErrorCount			= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iExTemp_CRCErrorCount));

				lct485.BootCounter					= BitConverter.ToUInt16(_LCT485ReadData, (int)(extemp_lct485_index_t.iBootCounter));
			}
			// After 5 failures all link counters read as zero.
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				lct485.RS485_BuildVersion			= 0;
				lct485.RS485_SuccessCount			= 0;
				lct485.RS485_ParityErrorCount		= 0;
				lct485.RS485_FramingErrorCount		= 0;
				lct485.RS485_NoiseErrorCount		= 0;
				lct485.RS485_OverrunErrorCount		= 0;
				lct485.RS485_MismatchErrorCount		= 0;
				lct485.RS485_CRCErrorCount			= 0;
				lct485.ExTemp_SuccessCount			= 0;
				lct485.ExTemp_ParityErrorCount		= 0;
				lct485.ExTemp_FramingErrorCount		= 0;
				lct485.ExTemp_NoiseErrorCount		= 0;
				lct485.ExTemp_OverrunErrorCount		= 0;
				lct485.ExTemp_MismatchErrorCount	= 0;
				lct485.ExTemp_CRCErrorCount			= 0;
				lct485.BootCounter					= 0;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		protected UInt32 ProcessLCT4852(UInt32 arg)
		{
			const int				MaxFailCount		= 5;
			int						index				= 0;
			if (_RequestList.FailCount() == 0)
			{
				index								= (int)(extemp_lct485_index_t.iModbusSlave);
				lct485.ModbusSlave					= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iBaudRate);
				lct485.BaudRate						= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iParity);
				lct485.Parity						= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iStopBits);
				lct485.StopBits						= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iAutoBaudRate);
				lct485.AutoBaudRate					= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iManagementMode);
				lct485.ManagementMode				= BitConverter.ToUInt16(_LCT485ReadData, index);
				index								= (int)(extemp_lct485_index_t.iFunctionRegister);
				lct485.FunctionRegister				= BitConverter.ToUInt16(_LCT485ReadData, index);
				// This is the read-back that completes an LCT write started by WriteModbusAddress
				// or WritePortSettings.
				_LCTPostWritePending = false;
			}
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				lct485.ModbusSlave					= 0;
				lct485.BaudRate						= 0;
				lct485.Parity						= 0;
				lct485.StopBits						= 0;
				lct485.AutoBaudRate					= 0;
				lct485.ManagementMode				= 0;
				lct485.FunctionRegister				= 0;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		public UInt32 ProcessCal(UInt32 arg)
		{
			const int				MaxFailCount		= 5;
			double					data_temp;
			if (_RequestList.FailCount() == 0)
			{
				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.aGain - 62 + 1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.aGain - 62 + 0];
				caldata.Gain = (float)(data_temp/10000.0);
				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.aOffset - 62 + 1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.aOffset - 62 + 0];
				caldata.Offset = (float)(data_temp/10000.0);
				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.akA - 62 + 1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.akA - 62 + 0];
				// kA and kO are read in thousandths via RangeMax, matching WritekOkA.
				caldata.kA = (float)(data_temp/RangeMax);	// RangeMax = 1000 F;
				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.akO - 62 + 1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.akO - 62 + 0];
				caldata.kO = (float)(data_temp/RangeMax);	// RangeMax = 1000 F;

				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.aL_A-62+1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.aL_A-62+0];
				// L_A and L_O are signed values in hundredths.
				caldata.L_A = (float)(data_temp/100.0);
				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.aL_O-62+1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.aL_O-62+0];
				caldata.L_O = (float)(data_temp/100.0);

				data_temp = (short)(_CalReadData[(int)extemp_cal_address_t.aV_ATS - 62 + 1] << 8) 
				      + _CalReadData[(int)extemp_cal_address_t.aV_ATS - 62 + 0];
				// V_ATS is signed, in steps of 1e-4.
				caldata.V_ATS = (float)(data_temp * 1e-4);
				// V_OTS is a 24-bit signed value stored in three bytes. Byte 3 of the buffer is
				// overwritten with the sign extension of byte 2 before the four bytes are
				// combined. For example, bytes FE FF FF become FE FF FF FF, which is -2, so V_OTS
				// = -0.02.
				if ( (_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 2]  & 0x80) != 0)
					_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 3] = (byte)(0xff);
				else
					_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 3] = (byte)(0x00);

				// The combined value depends on byte 3 having just been sign-extended above.
				// Without that step, a negative reading would decode as a large positive number.
				data_temp = (double)(((_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 3] << 24) 
					+ (_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 2] << 16) 
					+ (_CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 1] << 8) 
					+ _CalReadData[(int)extemp_cal_address_t.aV_OTS - 62 + 0]));
				caldata.V_OTS = (float)(data_temp*.01);	// 10mV step

				// DACA values are unsigned and normalised to 0..1 over 65535, matching WriteDCC.
				data_temp = (double)(((_CalReadData[(int)extemp_cal_address_t.aDACA_Lo - 62 + 1] << 8) 
					+ _CalReadData[(int)extemp_cal_address_t.aDACA_Lo - 62 + 0]));
				caldata.DACA_Lo = (float) (data_temp / 65535.0);

				data_temp = (double)(((_CalReadData[(int)extemp_cal_address_t.aDACA_Hi - 62 + 1] << 8) 
					+ _CalReadData[(int)extemp_cal_address_t.aDACA_Hi - 62 + 0]));
				caldata.DACA_Hi = (float)(data_temp / 65535.0);

				// Byte 0x1C is index 28, the low byte of the mode register at address 90.
				// WriteMode always writes its high byte as zero.
				caldata.OutputMode = _CalReadData[0x1C];
				_CalPostWritePending = false;
			}
			else if (_RequestList.Status() == Interface_Status.StatusException) 
			{
				// query the slave address again after an exception response
				InterfaceRequest request = new InterfaceRequest();
				request.command = 80;
				request.slave = _SlaveAddress;
				request.repeat = false;
				request.attempt = 0;
				_RequestList.InsertAtEnd(request);
			}
			else if (_RequestList.FailCount() >= MaxFailCount*2)
			{
				caldata.Gain			= null;
				caldata.Offset			= null;
				caldata.kA				= null;
				caldata.kO				= null;
				caldata.L_O				= null;
				caldata.L_A				= null;
				caldata.V_ATS			= null;
				caldata.V_OTS			= null;
				caldata.DACA_Lo			= null;
				caldata.DACA_Hi			= null;
				caldata.OutputMode		= 0;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		public UInt32 ProcessComp(UInt32 arg)
		{
			const int				MaxFailCount		= 10;
			double					data_temp;
			if (_RequestList.FailCount() == 0)
			{
				compdata.COMP_GAIN			= (UInt16)((_CompReadData[(int)extemp_comp_address_t.aCOMP_GAIN - 116 + 1] << 8)
				      + _CompReadData[(int)extemp_comp_address_t.aCOMP_GAIN - 116 + 0]);
				compdata.COMP_OFFSET			= (UInt16)((_CompReadData[(int)extemp_comp_address_t.aCOMP_OFFSET - 116 + 1] << 8)
				      + _CompReadData[(int)extemp_comp_address_t.aCOMP_OFFSET - 116 + 0]);
				
				// Same 24-bit sign extension as V_OTS in ProcessCal: byte 3 takes the sign of byte
				// 2 before the 32-bit combine.
				if ( (_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 2] & 0x80) != 0)
					_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 3] = (byte)(0xff);
				else
					_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 3] = (byte)(0x00);

				data_temp = (double)(((_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 3] << 24) 
					+ (_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 2] << 16) 
					+ (_CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 1] << 8) 
					+ _CompReadData[(int)extemp_comp_address_t.aV_COMP - 116 + 0]));
				compdata.V_OTS2				= (float)(data_temp/100);
			}
			if (_RequestList.FailCount() >= MaxFailCount)
			{
				compdata.COMP_GAIN			= 0;
				compdata.COMP_OFFSET		= 0;				
				compdata.V_OTS2				= null;
			}
			// Don't do anything - function will be called again unless FailCount reaches limit
			return 0;
		}
		/// <summary>
		/// Byte offsets in the operational map. Each register is two bytes, low byte first, so each
		/// value takes an even offset.
		/// </summary>
		public enum extemp_address_t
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
			aT_High	= 32,
			aAL1SP = 34,
			aAL1HYS = 36,
			aAL1STA0 = 38,
			aAL2STA0 = 40,
			aAL2SP = 42,
			aAL2HYS = 44,
		}
		/// <summary>
		/// Byte offsets in the calibration map. The buffer index is the address minus 62, as
		/// extemp_cal_index_t lists.
		/// </summary>
		public enum extemp_cal_address_t
		{
			aDACA_Lo = 62,
			aDACA_Hi = 64,
			aGain = 66,
			aOffset = 68,
			akA = 70,
			akO = 72,
 			aThreshold = 74,
			aV_ATS = 76,
			aV_OTS = 78,
			aL_A = 82, /* DataFlash 10 */
			aL_O = 84, /* DataFlash 11 */
			aMode = 90,
		}
		public enum extemp_cal_index_t
		{
			iDACA_Lo = 0,
			iDACA_Hi = 2,
			iGain = 4,
			iOffset = 6,
			ikA = 8,
			ikO = 10,
 			iThreshold = 12,
			iV_ATS = 14,
			iV_OTS = 16,
			iL_A = 20,
			iL_O = 22,
			iMode = 28,
		}
		public enum extemp_comp_address_t
		{
			aCOMP_GAIN = 116,
			aCOMP_OFFSET = 118,
			aV_COMP = 120,
		}
		public enum extemp_comp_index_t
		{
			iCOMP_GAIN = 0,
			iCOMP_OFFSET = 2,
			iV_COMP = 4,
		}
		public enum extemp_extra_address_t  
		{
			aRevision = 126,
			aPCB_SerialNo = 128,
		}
		public enum extemp_extra_index_t
		{
			iRevision = 0,
			iPCB_SerialNo = 2,
		}
		public enum extemp_index_t
		{
			iModbusAddr = 0,
			iSensorid = 2,
			iTemperature = 6,
			iSensorTemp = 8,
			iMaxTemp = 10,
			iMinTemp = 12,
			iAverageTemp = 14,
			iFilteredTemp = 16,
			iPCBTemp = 18,
			iEmissivity = 20,
			iReflectedTemp = 22,
			iSystemStatus = 24,
			iAveragePeriod = 26,
			iHoldPeriod = 28,
			iT_Low = 30,
			iT_High	= 32,
			iAL1SP = 34,
			iAL1HYS = 36,
			iAL1STA0 = 38,
			iAL2STA0 = 40,
			iAL2SP = 42,
			iAL2HYS = 44,
		}
		/// <summary>
		/// Register numbers, one per 16-bit register. These are sent without the address divider.
		/// </summary>
		public enum extemp_lct485_address_t
		{
			aRS485_BuildVersion = 192,
			aRS485_SuccessCount = 193,
			aRS485_ParityErrorCount = 194,
			aRS485_FramingErrorCount = 195,
			aRS485_NoiseErrorCount = 196,
			aRS485_OverrunErrorCount = 197,
			aRS485_MismatchErrorCount = 198,
			aRS485_CRCErrorCount = 199,
			aExTemp_SuccessCount = 200,
			aExTemp_ParityErrorCount = 201,
			aExTemp_FramingErrorCount = 202,
			aExTemp_NoiseErrorCount = 203,
			aExTemp_OverrunErrorCount = 204,
			aExTemp_MismatchErrorCount = 205,
			aExTemp_CRCErrorCount = 206,
			aBootCounter = 207,
			aModbusSlave = 208,
			aBaudRate = 209,
			aParity = 210,
			aStopBits = 211,
			aAutoBaudRate = 212,
			aManagementMode = 213,
			aFunctionRegister = 214,
		}
		/// <summary>
		/// Byte positions in _LCT485ReadData, giving (register - 192) * 2. The second read starts
		/// at 32 for register 208.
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
			iModbusSlave = 32,
			iBaudRate = 34,
			iParity = 36,
			iStopBits = 38,
			iAutoBaudRate = 40,
			iManagementMode = 42,
			iFunctionRegister = 44,
		}
	}
}
