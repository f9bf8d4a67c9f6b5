/*
 * Drives one pyrometer over Modbus through a shared request list. The constructor schedules a
 * repeating read of the main register block. When the register base is zero, it also schedules
 * reads of the calibration block and the delta-T register. Process, ProcessCal and ProcessDeltaT
 * decode the raw bytes from these reads into the public data, caldata and deltaTdata records.
 * Write methods fill slices of _WriteData or _CalWriteData and queue one-shot requests at the
 * front of the list. Their completion handlers decrement _WritePending and raise a post-write flag
 * that the next successful read clears, so WritePending stays true until fresh values have been
 * read back. Callers reach everything through the string-keyed Get and Command dispatchers, and
 * Calibrate writes a gain and offset only when both fall inside fixed limits.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;     // For P/Invoke and Marshal.
using System.Threading;                   // For Thread and Monitor.

namespace RalsaRo
{
	internal class PelbemexPyroMiniBus : PelbemexModbusDevice
	{

        /// <summary>
        /// These four limits are only reported through Get; nothing in this class compares written
        /// values with them.
        /// </summary>
        private const float RangeMin = -20.0f;          // Minimum range of device, °C
        private const float RangeMax = 1000.0f;         // Maximum range of device, °C

        private const float EmissivityMin = 0.2f;       // Minimun emissivity
        private const float EmissivityMax = 1.0f;       // Maximum emissivity

        /// <summary>
        /// Register numbers of the main block, relative to address_offset. SerialNo is a 32-bit
        /// value spanning registers 2 and 3, which is why ModbusAddr starts at 4.
        /// </summary>
        public enum pyrominibus_address_t : int
		{
			aSenType =				0,
			aSenFOV =				1,
            aSerialNo =				2,
			aModbusAddr =			4,
			aReflectedOnOff =		5,
			aReflectedTemp =		6,
			aEmissivity =			7,
			aHoldMode =				8,
			aHoldPeriod =			9,
			aAveragePeriod =		10,
			aAverageTemp =			11,
			aMinTemp =				12,
			aMaxTemp =				13,
			aFilteredTemp =			14,
			aUnfilteredTemp =		15,
			aSensorTemp =			16,
			aError =				17,
		}

		/// <summary>
		/// Byte offsets of the same fields inside _ReadData and _WriteData. Each is twice its
		/// register number because a register holds two bytes, low byte first as Process decodes
		/// them.
		/// </summary>
		public enum pyrominibus_index_t : int
		{
			iSenType =				0,
			iSenFOV =				2,
			iSerialNo =				4,
			iModbusAddr =			8,
			iReflectedOnOff =		10,
			iReflectedTemp =		12,
			iEmissivity =			14,
			iHoldMode =				16,
			iHoldPeriod =			18,
			iAveragePeriod =		20,
			iAverageTemp =			22,
			iMinTemp =				24,
			iMaxTemp =				26,
			iFilteredTemp =			28,
			iUnfilteredTemp =		30,
			iSensorTemp =			32,
			iError =				34,
		}

        /// <summary>
        /// Calibration registers read from 0x90 (144) upward. Each entry is a four-byte float
        /// spanning two registers, so the numbers step by two.
        /// </summary>
        public enum pyrominibus_cal_address_t : int
        {
            aV_OTS1 =               144,
            aV_OTS2 =               146,
            akO =                   148,
            aGain =                 150,
            aOffset =               152,
            aRevision =             154,
            amatch_count =          156,
            aspike_count =          158,
            
        }

        /// <summary>
        /// Byte offsets inside _CalReadData and _CalWriteData, four per float. The 24-byte buffer
        /// covers the first six entries, which are all that ProcessCal decodes.
        /// </summary>
        public enum pyrominibus_cal_index_t : int
        {
            iV_OTS1 =               0,
            iV_OTS2 =               4,
            ikO =                   8,
            iGain =                 12,
            iOffset =               16,
            iRevision =             20,
            imatch_count =          24,
            ispike_count =          28,
         }

        /// <summary>
        /// Single register written with the two bytes of _UnlockWriteData, sent at address_offset +
        /// 0x80 by the constructor and by ProcessCal.
        /// </summary>
        public enum pyrominibus_unlock_address_t : int
        {
            aMode = 128,
        }

        public enum pyrominibus_unlock_index_t : int
        {
            iMode = 0,
        }

        /// <summary>
        /// DeltaT sits at register 18 (0x12), just past the 18-register main block, and is read on
        /// its own by a one-register request.
        /// </summary>
        public enum pyrominibus_deltaT_address_t : int
        {
            aDeltaT =               18,
        }

        public enum pyrominibus_deltaT_index_t : int
        {
            iDeltaT =               0,
        }


       
        /// <summary>
        /// Buffer sizes in bytes; requests use half of each as the register count, so 36 bytes
        /// means 18 registers.
        /// </summary>
        private const int pyrominibus_memory_size = 36;
        private const int pyrominibus_cal_memory_size = 24;
        private const int pyrominibus_unlock_memory_size = 2;
        private const int pyrominibus_deltaT_memory_size = 2;
        /// <summary>
        /// Filled by the repeating main-block read and decoded by Process; GetReadDataAddress hands
        /// out this same array.
        /// </summary>
        protected byte[] _ReadData;
		/// <summary>
		/// Same layout as _ReadData. Each write method fills only its own byte slice and sends just
		/// those registers, so the other bytes keep whatever an earlier write left there.
		/// </summary>
		protected byte[] _WriteData;
        protected byte[] _CalReadData;
        /// <summary>
        /// Only bytes 12 to 19, the gain and offset floats, are filled, by WriteCalibration.
        /// </summary>
        protected byte[] _CalWriteData;
        protected byte[] _UnlockReadData;
        protected byte[] _UnlockWriteData;
        /// <summary>
        /// Two bytes of the DeltaT register, low byte first.
        /// </summary>
        protected byte[] _DeltaTReadData;
        public pyrousb_t data;
        public pyrousb_cal_t caldata;
        public pyrousb_unlock_t unlockdata;
        public pyrominibus_deltaT_t deltaTdata;
		/// <summary>
		/// Count of queued writes not yet finished. Each write method adds one, and ProcessWrite or
		/// ProcessCalWrite removes one on success or after ten failures.
		/// </summary>
		protected int _WritePending;
        /// <summary>
        /// Set when a main-block write finishes or Refresh is called, and cleared by the next
        /// successful Process. This keeps WritePending true until values have been read back.
        /// </summary>
        protected bool _PostWritePending;
        /// <summary>
        /// Same role for the calibration block; only ProcessCal clears it.
        /// </summary>
        protected bool _CalPostWritePending;
        /// <summary>
        /// Latched by the write handlers after ten failures and cleared by the first WriteError
        /// call that sees it.
        /// </summary>
        protected bool _WriteError;
        /// <summary>
        /// Base register added to every request address. When it is nonzero, Constructor schedules
        /// only the main-block read.
        /// </summary>
        protected ushort address_offset;
        protected PelbeDex.LookupTables.LookUp Table;

        public PelbemexPyroMiniBus(byte SlaveAddress, InterfaceRequestList RequestList, ushort AddressOffset)
        {
            // Must be set before Constructor runs, because Constructor chooses which requests to
            // schedule from it. The two-argument constructor leaves it at zero.
            address_offset = AddressOffset;
            Constructor(SlaveAddress, RequestList);
        }


		protected void Constructor(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            id = OEM_Info.OEM.PyroMiniBus;
			
            // Used only by Calibrate, to turn the reference and ambient temperatures into the
            // values weighted by emissivity.
            Table = new PelbeDex.LookupTables.LookUp_8to14_Heimann();

            // Stays false until the first main-block read with no failures.
            data_valid = false;
            
            data = new pyrousb_t();
            caldata = new pyrousb_cal_t();
            unlockdata = new pyrousb_unlock_t();
            deltaTdata = new pyrominibus_deltaT_t();
            
            _SlaveAddress = SlaveAddress;
            _RequestList = RequestList;
			_ReadData = new byte[pyrominibus_memory_size];
			_WriteData = new byte[pyrominibus_memory_size];
            _CalReadData = new byte[pyrominibus_cal_memory_size];
            _CalWriteData = new byte[pyrominibus_cal_memory_size];
            _UnlockReadData = new byte[pyrominibus_unlock_memory_size];
            _UnlockWriteData = new byte[pyrominibus_unlock_memory_size] { 0xCA, 0xCA };
            _DeltaTReadData = new byte[pyrominibus_deltaT_memory_size];

            InterfaceRequest IndependentRequest;
            // Calibration, delta-T and unlock traffic is scheduled only for a device at register
            // base zero.
            if (address_offset == 0)
            {
                // Placed at the front of the list and sent once. It is a 0x10 request whose second
                // block writes the unlock bytes to register 0x80, ahead of the calibration read
                // appended next.
                _RequestList.InsertNext(new InterfaceRequest { command = 0x10, slave = SlaveAddress, address1 = (ushort)address_offset, data1 = _ReadData, index1 = 0, quantity1 = (ushort)(pyrominibus_memory_size / 2), address2 = (ushort)(address_offset + 0x80), data2 = _UnlockWriteData, index2 = 0, quantity2 = 1, onfinish = null, repeat = false, attempt = 0 });
                // Repeating read (function 3) of 12 registers from 0x90 into _CalReadData, decoded
                // by ProcessCal.
                IndependentRequest = new InterfaceRequest { command = 3, slave = SlaveAddress, address1 = (ushort)(address_offset + 0x90), data1 = _CalReadData, index1 = 0, quantity1 = pyrominibus_cal_memory_size / 2, onfinish = (InterfaceRequestFunction)ProcessCal, repeat = true, attempt = 0 };
                _RequestList.InsertAtEnd(IndependentRequest);
                // Repeating one-register read of DeltaT at 0x12 into _DeltaTReadData, decoded by
                // ProcessDeltaT.
                IndependentRequest = new InterfaceRequest { command = 3, slave = SlaveAddress, address1 = (ushort)(address_offset + 0x12), quantity1 = 1, index1 = 0, data1 = _DeltaTReadData, onfinish = (InterfaceRequestFunction)ProcessDeltaT, repeat = true, attempt = 0 };
                _RequestList.InsertAtEnd(IndependentRequest);
            }
            // Scheduled at every base: a repeating read of all 18 main registers, with Process
            // handling both success and failure.
            IndependentRequest = new InterfaceRequest { command = 3, slave = SlaveAddress, address1 = (ushort)address_offset, data1 = _ReadData, index1 = 0, quantity1 = (ushort)(pyrominibus_memory_size / 2), onfinish = (InterfaceRequestFunction)Process, repeat = true, attempt = 0 };
            _RequestList.InsertAtEnd(IndependentRequest);
            _CopyAlarms();

        }

        public PelbemexPyroMiniBus(byte SlaveAddress, InterfaceRequestList RequestList)
        {
            Constructor(SlaveAddress, RequestList);
        }

		~PelbemexPyroMiniBus()
		{
			// Removes the requests registered under this slave address from the shared list.
			_RequestList.RemoveSlave(_SlaveAddress);
            _ReadData = null;
            _WriteData = null;
            _CalReadData = null;
            _CalWriteData = null;
            _UnlockReadData = null;
            _UnlockWriteData = null;
            _DeltaTReadData = null;
        }

		/// <summary>
		/// Returns the field itself, so the caller and this object share one array.
		/// </summary>
		public byte[] GetReadDataAddress()
		{
			return _ReadData;
		}

        /// <summary>
        /// Raises both post-write flags without writing anything. WritePending then reports true
        /// until the next main read succeeds and, at base zero, the next calibration read does too.
        /// </summary>
        protected void Refresh()
        {
            _CalPostWritePending = true;
            _PostWritePending = true;
        }

        /// <summary>
        /// Packs emissivity, reflected temperature and its enable flag into registers 5 to 7.
        /// Emissivity is scaled by 10000 and temperature by 10, both rounded: 0.95 becomes 9500
        /// (bytes 0x1C, 0x25), and -12.3 becomes -123, stored as 0x85, 0xFF in two's complement.
        /// </summary>
        protected void WriteCompensation( float Emissivity, float ReflectedTemp, bool ReflectedTempEnable )
		{
            
            _WriteData[14] = (byte)(ushort)(Math.Round(Emissivity * 10000, 0));
            _WriteData[15] = (byte)((ushort)(Math.Round(Emissivity * 10000, 0)) >> 8);
			_WriteData[12] = (byte)(short)(Math.Round(ReflectedTemp * 10, 0));
			_WriteData[13] = (byte)((short)(Math.Round(ReflectedTemp * 10, 0)) >> 8);
            if (ReflectedTempEnable == true)
            {
                _WriteData[10] = 0x01;
                _WriteData[11] = 0x00;
            }
            else
            {
                _WriteData[10] = 0x00;
                _WriteData[11] = 0x00;
            }
            // Writes three registers from byte 10 of _WriteData, starting at base + 5. The first
            // block also names the main read buffer, and ProcessWrite handles completion.
            _RequestList.InsertNext(new InterfaceRequest { slave = this._SlaveAddress, command = 0x10, address1 = (ushort)address_offset, index1 = 0, data1 = _ReadData, quantity1 = pyrominibus_memory_size/2, data2 = _WriteData, index2 = 10, address2 = (ushort)(address_offset+5), quantity2 = 3, onfinish = (InterfaceRequestFunction)ProcessWrite, repeat = false, attempt = 0 });
            _WritePending++;
		}
        /// <summary>
        /// Writes the sensor type, the FOV code and the 32-bit serial into registers 0 to 3, each
        /// low byte first. Serial 123456 (0x0001E240) is stored as 0x40, 0xE2, 0x01, 0x00.
        /// </summary>
        public void WriteSerialNo_FOV(byte sentype, byte fov, uint serialno)
        {
            _WriteData[0] = sentype;
            _WriteData[1] = 0x00;            
            
            _WriteData[2] = fov;
            _WriteData[3] = 0x00;

            _WriteData[4] = (byte)(serialno);
            _WriteData[5] = (byte)(serialno >> 8);
            _WriteData[6] = (byte)(serialno >> 16);
            _WriteData[7] = (byte)(serialno >> 24);

            _RequestList.InsertNext(new InterfaceRequest { slave = this._SlaveAddress, command = 0x10, address1 = (ushort)address_offset, index1 = 0, data1 = _ReadData, quantity1 = pyrominibus_memory_size/2, data2 = _WriteData, index2 = 0, address2 = (ushort)(address_offset), quantity2 = 4, repeat = false, attempt = 0, onfinish = (InterfaceRequestFunction)ProcessWrite });
            _WritePending++;
        }

        protected void WriteTemperatureRange( float T_Low, float T_High )
		{
            
		}

        public void WriteDCC(ushort DACA_Lo, ushort DACA_Hi)
		{
            
        }

        /// <summary>
        /// Stores gain and offset as raw floats in BitConverter's host byte order, the same order
        /// ProcessCal reads them back with. It writes the four registers at 0x96, which is aGain.
        /// </summary>
        public void WriteCalibration( float Gain, float Offset )
        {
            byte[] gain = System.BitConverter.GetBytes(Gain);
            byte[] offset = System.BitConverter.GetBytes(Offset);
            _CalWriteData[12] = gain[0];
            _CalWriteData[13] = gain[1];
            _CalWriteData[14] = gain[2];
            _CalWriteData[15] = gain[3];
            _CalWriteData[16] = offset[0];
            _CalWriteData[17] = offset[1];
            _CalWriteData[18] = offset[2];
            _CalWriteData[19] = offset[3];
            // Only a write block is given here. Completion goes to ProcessCalWrite, so the
            // calibration post-write flag is raised rather than the main one.
            _RequestList.InsertNext(new InterfaceRequest { slave = this._SlaveAddress, command = 0x10, data2 = _CalWriteData, index2 = 12, address2 = (ushort)(address_offset+0x96), quantity2 = 4, repeat = false, attempt = 0, onfinish = (InterfaceRequestFunction)ProcessCalWrite });
            _WritePending++;
        }

		public void WriteMode( mode_t NewMode )
		{
            
		}

		/// <summary>
		/// Encodes the hold mode into register 8 as peak 2, valley 1 and anything else 0. The hold
		/// and average periods go into registers 9 and 10, scaled by 10.
		/// </summary>
		protected void WriteProcessing( float AveragePeriod, float HoldPeriod, ProcessingType HoldMode )
		{
			switch ( HoldMode )
			{
				case ProcessingType.HoldPeak:
					_WriteData[16] = 0x02;
					_WriteData[17] = 0x00;
					break;
				case ProcessingType.HoldValley:
					_WriteData[16] = 0x01;
					_WriteData[17] = 0x00;
					break;
				case ProcessingType.HoldOff:
				default:
					_WriteData[16] = 0x00;
					_WriteData[17] = 0x00;
					break;
			}

			
				// A zero period is sent as 1 rather than 0. Other values are truncated by the
				// cast, not rounded as in WriteCompensation: 2.5 becomes 25 (0x19, 0x00).
				if ( AveragePeriod == 0 )
				{
					_WriteData[20] = 0x01;
					_WriteData[21] = 0x00;
				}
				else
				{
					_WriteData[20] = (byte)( ( ushort)(AveragePeriod * 10));
					_WriteData[21] = (byte)(((ushort)(AveragePeriod * 10)) >> 8);
				}
				if ( HoldPeriod == 0 )
				{
					_WriteData[18] = 0x01;
					_WriteData[19] = 0x00;
				}
				else
				{
					_WriteData[18] = (byte)( ( ushort)(HoldPeriod * 10));
					_WriteData[19] = (byte)(((ushort)(HoldPeriod * 10)) >> 8);
				}

            // Three registers from byte 16 of _WriteData at base + 8, covering mode, hold period
            // and average period in that order.
            _RequestList.InsertNext(new InterfaceRequest { slave = this._SlaveAddress, command = 0x10, address1 = (ushort)address_offset, index1 = 0, data1 = _ReadData, quantity1 = pyrominibus_memory_size / 2, data2 = _WriteData, index2 = 16, address2 = (ushort)(address_offset + 8), quantity2 = 3, repeat = false, attempt = 0, onfinish = (InterfaceRequestFunction)ProcessWrite });
            _WritePending++;
		}

		/// <summary>
		/// Writes the new address to register 4 with function 6, which sets a single register. The
		/// request still targets the current _SlaveAddress, and this method does not change that
		/// field.
		/// </summary>
		protected void WriteModbusAddress( byte ModbusAddress )
		{
			_WriteData[8] = ModbusAddress;
			_WriteData[9] = 0x00;

            _RequestList.InsertNext(new InterfaceRequest { slave = this._SlaveAddress, command = 0x06, data2 = _WriteData, index2 = 8, address2 = (ushort)(address_offset + 4), quantity2 = 1, repeat = false, attempt = 0, onfinish = (InterfaceRequestFunction)ProcessWrite });
            _WritePending++;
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


        protected bool VisibleAlarm( Alarm.AlNum Number )
        {
            return false;
        }

        protected bool RelayAlarm( Alarm.AlNum Number )
        {
            return false;
        }

        protected bool CheckAlarms()
        {
            return false;
        }

		/// <summary>
		/// True while any write is outstanding or its read-back has not arrived. The calibration
		/// flag counts only at base zero, because ProcessCal is the only place that clears it and
		/// is scheduled only then.
		/// </summary>
		protected bool WritePending()
		{
            return ((_WritePending > 0) || (_PostWritePending || (_CalPostWritePending && address_offset == 0)));
		}

		/// <summary>
		/// Reports a latched write failure once and clears it, so a second call returns false until
		/// another write fails.
		/// </summary>
		protected bool WriteError()
		{
			if ( _WriteError )
			{
				_WriteError = false;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Ta goes through the same table as the two reference temperatures. Any NaN from the
		/// table, or a kO that has not been read, ends the calibration before anything is written.
		/// </summary>
		protected CalibrationStatus Calibrate( float Ta, float Tlow, float Elow, float Vlow, float Thigh, float Ehigh, float Vhigh )
		{
			float BBlow = Table.Crunch( Tlow, false );
			float BBhigh = Table.Crunch( Thigh, false );
			float BBa = Table.Crunch( Ta, false );
			if( float.IsNaN( BBlow ) || float.IsNaN( BBhigh ) || float.IsNaN( BBa ) || !caldata.kO.HasValue )
			{
				return CalibrationStatus.CalibrationOutOfRange;
			}
            // Gain scales the radiance difference between the two points by kO over the signal
            // difference; Vhigh equal to Vlow divides by zero and gives infinity or NaN. An
            // infinite result hits the gain-high check, and NaN is out of range.
            float Gain = (float)(caldata.kO * (Ehigh * BBhigh - Elow * BBlow) / (Vhigh - Vlow));
            if (float.IsNaN(Gain))
            {
                return CalibrationStatus.CalibrationOutOfRange;
            }
			// Accepted gains run from 0.5 to 2.0 inclusive. With kO 1, both emissivities 1, table
			// values 3 and 1, and signals 2.5 and 0.5, Gain is (3 - 1) / (2.5 - 0.5) = 1.
			if( Gain > 2.0F )
			{
				return CalibrationStatus.CalibrationGainHigh;
			}
			else if( Gain < 0.5F )
			{
				return CalibrationStatus.CalibrationGainLow;
			}
            // Continuing that example with a table value of 0.5 at Ta, Offset is 1 × 1 × (1 - 0.5)
            // / 1 - 0.5 = 0, inside the accepted range of -1 to 1.
            float Offset = (float)(caldata.kO * Elow * (BBlow - BBa) / Gain - Vlow);
			if( Offset > 1.0F )
			{
				return CalibrationStatus.CalibrationOffsetHigh;
			}
			else if( Offset < -1.0F )
			{
				return CalibrationStatus.CalibrationOffsetLow;
			}
			// Only a result that passes both range checks is queued for writing; every other
			// status leaves the device untouched.
			WriteCalibration( Gain, Offset );
			return CalibrationStatus.CalibrationOK;
		}

        /// <summary>
        /// The three extra columns appear only for sensor type 0x11 with a Revision of at least
        /// 1.07. A null Revision compares false, so they are left out until calibration data has
        /// been read. GetCalRecord applies the same test, so the columns line up.
        /// </summary>
        protected string GetCalHeader()
        {
            string temp = "";
            temp = "Sensor Type,Serial no.,FOV,Modbus Addr.,Emissivity,Reflected OnOff,Reflected Temp.,Hold Mode,Hold Period,Average Period,Gain,Offset";
            if (data.SenType == 0x11)
            {
                if (caldata.Revision >= 1.07f)
                {
                    temp += ",Filtered Temp.,Sensor Temp.,DeltaT";
                }
            }
            return (temp);
        }

        /// <summary>
        /// Builds one CSV row in the column order of GetCalHeader, ending every field, including
        /// the last, with a comma. Unknown type or FOV codes print Error.
        /// </summary>
        protected string GetCalRecord()
        {
            string temp = "";
            if (data.SenType == 0x11)
            {
                temp = "PyroMiniBus,";
            }
            else if (data.SenType == 0x10)
            {
                temp = "PyroMiniUSB,";
            }
            else
            {
                temp = "Error,";
            }
            // Serial 1234 is written as ="001234": a quoted formula text of six digits with
            // leading zeros.
            temp += string.Format("=\"{0:D6}\",",data.SerialNo);
            if (data.SenFOV == 0x00)
            {
                temp += "=\"2:1\",";
            }
            else if (data.SenFOV == 0x01)
            {
                temp += "=\"20:1\",";
            }
            else if (data.SenFOV == 0x02)
            {
                temp += "=\"XCF\",";
            }
            else
            {
                temp += "Error,";
            }
            temp += string.Format("{0:D3},", data.ModbusAddr);
            // Nullable readings cleared after failures format as empty fields.
            temp += string.Format("{0:F4},", data.Emissivity);
            if (data.ReflectedOnOff == 0x00)
            {
                temp += "Off,";
            }
            else
            {
                temp += "On,";
            }
            temp += string.Format("{0:F1},", data.ReflectedTemp);
            if (data.HoldMode == ProcessingType.HoldOff)
            {
                temp += "Off,";
            }
            else if (data.HoldMode == ProcessingType.HoldPeak)
            {
                temp += "Peak,";
            }
            else if (data.HoldMode == ProcessingType.HoldValley)
            {
                temp += "Valley,";
            }
            else
            {
                temp += "Error,";
            }
            temp += string.Format("{0:F1},", data.HoldPeriod);
            temp += string.Format("{0:F1},", data.AveragePeriod);
            temp += string.Format("{0:F4},", caldata.Gain);
            temp += string.Format("{0:F4},", caldata.Offset);
            if (data.SenType == 0x11)
            {
                if (caldata.Revision >= 1.07f)
                {
                    temp += string.Format("{0:F1},", data.FilteredTemp);
                    temp += string.Format("{0:F1},", data.SensorTemp);
                    temp += string.Format("{0:F1},", deltaTdata.DeltaT);
                }
             }
            return (temp);
        }

        /// <summary>
        /// Returns the named value boxed; cleared nullable readings box to null. ModbusAddr is
        /// offered only when IsType does not report PyroMiniUSB, which Process sets from SenType.
        /// Any name that matches nothing throws ArgumentException.
        /// </summary>
        public override object Get(string Name)
        {
            if (Name.Equals("SenType"))
            {
                return (data.SenType);
            }
            if (Name.Equals("SenFOV"))
            {
                return (data.SenFOV);
            }
            if (Name.Equals("SerialNo"))
            {
                return (data.SerialNo);
            }
            if (IsType(OEM_Info.OEM.PyroMiniUSB) == false)
            {
                if (Name.Equals("ModbusAddr"))
                {
                    return (data.ModbusAddr);
                }
            }
            if (Name.Equals("ReflectedOnOff"))
            {
                return (data.ReflectedOnOff);
            }
            if (Name.Equals("HoldMode"))
            {
                return (data.HoldMode);
            }
            if (Name.Equals("Error"))
            {
                return (data.Error);
            }
            if (Name.Equals("Error_F"))
            {
                return ((float)data.Error);
            }
            if (Name.Equals("AL1STA0"))
            {
                return (data.AL1STA0);
            }
            if (Name.Equals("AL2STA0"))
            {
                return (data.AL2STA0);
            }

            if (Name.Equals("ReflectedTemp"))
            {
                return (data.ReflectedTemp);
            }
            if (Name.Equals("Emissivity"))
            {
                return (data.Emissivity);
            }
            if (Name.Equals("HoldPeriod"))
            {
                return (data.HoldPeriod);
            }
            if (Name.Equals("AveragePeriod"))
            {
                return (data.AveragePeriod);
            }
            if (Name.Equals("AverageTemp"))
            {
                return (data.AverageTemp);
            }
            if (Name.Equals("MinTemp"))
            {
                return (data.MinTemp);
            }
            if (Name.Equals("MaxTemp"))
            {
                return (data.MaxTemp);
            }
            if (Name.Equals("FilteredTemp"))
            {
                return (data.FilteredTemp);
            }
            if (Name.Equals("Temperature"))
            {
                return (data.Temperature);
            }
            if (Name.Equals("SensorTemp"))
            {
                return (data.SensorTemp);
            }
            if (Name.Equals("AL1SP"))
            {
                return (data.AL1SP);
            }
            if (Name.Equals("AL1HYS"))
            {
                return (data.AL1HYS);
            }
            if (Name.Equals("AL2SP"))
            {
                return (data.AL2SP);
            }
            if (Name.Equals("AL2HYS"))
            {
                return (data.AL2HYS);
            }
            if (Name.Equals("V_OTS"))
            {
                return (caldata.V_OTS);
            }
            if (Name.Equals("V_OTS2"))
            {
                return (caldata.V_OTS2);
            }
            if (Name.Equals("kO"))
            {
                return (caldata.kO);
            }
            if (Name.Equals("Gain"))
            {
                return (caldata.Gain);
            }
            if (Name.Equals("Offset"))
            {
                return (caldata.Offset);
            }
            if (Name.Equals("RangeMin"))
            {
                return (RangeMin);
            }
            if (Name.Equals("RangeMax"))
            {
                return (RangeMax);
            }
            if (Name.Equals("EmissivityMin"))
            {
                return (EmissivityMin);
            }
            if (Name.Equals("EmissivityMax"))
            {
                return (EmissivityMax);
            }
            if (Name.Equals("DeltaT"))
            {
                return (deltaTdata.DeltaT);
            }
            throw (new System.ArgumentException("Parameter does not exist", "Name"));
        }

        /// <summary>
        /// Dispatches by exact command name and casts args by position. Each argument must be boxed
        /// as exactly the expected type, since unboxing a double where a float is expected throws
        /// InvalidCastException. Action commands return null, queries return their result, and
        /// unknown names throw ArgumentException.
        /// </summary>
        public override object Command( string command, params object[] args)
        {
            if (string.Equals(command, "WriteCompensation"))
            {
                this.WriteCompensation( (float)args[0], (float)args[1], (bool)args[2] );
                return (null);
            }
            if (string.Equals(command, "Calibrate"))
            {
                return (this.Calibrate((float)args[0],( float)args[1],( float)args[2],( float)args[3],( float)args[4],(float)args[5],( float)args[6]));
            }
            if (string.Equals(command, "WriteSerialNo_FOV"))
            {
                this.WriteSerialNo_FOV((byte)args[0], (byte)args[1], (uint)args[2]);
                return (null);
            }
            if (string.Equals(command, "WriteTemperatureRange"))
            {
                this.WriteTemperatureRange((float)args[0], (float)args[1]);
                return (null);
            }
            if (string.Equals(command, "WriteDCC"))
            {
                this.WriteDCC((ushort)args[0], (ushort)args[1]);
                return (null);
            }
            if (string.Equals(command, "WriteCalibration"))
            {
                this.WriteCalibration((float)args[0], (float)args[1]);
                return (null);
            }
            if (string.Equals(command, "WriteMode"))
            {
                this.WriteMode((mode_t)args[0]);
                return (null);
            }
            if (string.Equals(command, "WriteProcessing"))
            {
                this.WriteProcessing((float)args[0], (float)args[1], (ProcessingType)args[2]);
                return (null);
            }
            if (string.Equals(command, "WriteModbusAddress"))
            {
                this.WriteModbusAddress((byte)args[0]);
                return (null);
            }
            if (string.Equals(command, "WriteAlarmSettings"))
            {
                this.WriteAlarmSettings((Alarm.AlNum)args[0], (Alarm.AlType)args[1], (Alarm.AlResetType)args[2], (AlTemperature)args[3], (float)args[4], (float)args[5]);
                return (null);
            }
            if (string.Equals(command, "AcknowledgeAlarms"))
            {
                this.AcknowledgeAlarms();
                return (null);
            }
            if (string.Equals(command, "ResetAlarms"))
            {
                this.ResetAlarms();
                return (null);
            }
            // The plural command names map to the singular methods.
            if (string.Equals(command, "VisibleAlarms"))
            {
                return (this.VisibleAlarm((Alarm.AlNum)args[0]));
            }
            if (string.Equals(command, "RelayAlarms"))
            {
                return (this.RelayAlarm((Alarm.AlNum)args[0]));
            }
            if (string.Equals(command, "CheckAlarms"))
            {
                return (this.CheckAlarms());
            }
            if (string.Equals(command, "WritePending"))
            {
                return (this.WritePending());
            }
            if (string.Equals(command, "WriteError"))
            {
                return (this.WriteError());
            }
            if ( string.Equals( command, "GetCalHeader" ) )
            {
                return ( this.GetCalHeader() );
            }
            if ( string.Equals( command, "GetCalRecord" ) )
            {
                return ( this.GetCalRecord() );
            }
            if (string.Equals(command, "Refresh"))
            {
                this.Refresh();
                return (null);
            }
            // Sensor type 0x11 or 0x10 offers only that type; any other SenType value lists both.
            if (string.Equals(command, "GetSensorTypes"))
            {
                if (data.SenType == 0x11)
                {
                    return (new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMiniBus", (ushort)0x11) });
                }
                else if (data.SenType == 0x10)
                {
                    return (new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMiniUSB", (ushort)0x10) });
                }
                return (new PelbemexSensorTypeName[] { new PelbemexSensorTypeName("PyroMiniBus", (ushort)0x11),
                                             new PelbemexSensorTypeName("PyroMiniUSB", (ushort)0x10)});
            }
            // PyroMini: FOV must be in 2:1, 20:1 or XCF
            if (string.Equals(command, "GetFOVs"))
            {
                // Codes 0, 1 and 2 are the SenFOV values that GetCalRecord prints as 2:1, 20:1 and
                // XCF.
                return (new PelbemexFieldOfView[] { new PelbemexFieldOfView("21", (ushort)0),
                                         new PelbemexFieldOfView("201", (ushort)1),
                                         new PelbemexFieldOfView("XCF", (ushort)2)});
            }
            throw (new System.ArgumentException("Invalid command", command));
        }

		/// <summary>
		/// Runs when a main-block write finishes or fails. On success it decrements the pending
		/// count and waits for read-back. Ten or more failures also latch _WriteError and return 1,
		/// while fewer failures return 0 and leave the count untouched.
		/// </summary>
		protected uint ProcessWrite( uint arg )
        {
            if ( _RequestList.FailCount() == 0 )
            {
				_WritePending--;
                _PostWritePending = true;
            }
            else if ( _RequestList.FailCount() >= 10 )
            {
				_WriteError = true;
				_WritePending--;
                _PostWritePending = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same handling as ProcessWrite, but it raises the calibration post-write flag, so
        /// WritePending waits for ProcessCal.
        /// </summary>
        protected uint ProcessCalWrite(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                _WritePending--;
                _CalPostWritePending = true;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                _WriteError = true;
                _WritePending--;
                _CalPostWritePending = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Decodes the main registers only when the last attempt had no failures. With one to nine
        /// failures the previous values stay, and at ten or more they are cleared.
        /// </summary>
        protected override uint Process( uint arg )
		{
            if ( _RequestList.FailCount() == 0 )
            {

                // Sensor type 0x10 switches the identity to PyroMiniUSB, which makes Get hide
                // ModbusAddr; any other value restores PyroMiniBus.
                data.SenType = (ushort)(((ushort)_ReadData[(int)pyrominibus_index_t.iSenType + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iSenType]);
                if (data.SenType == 0x10)
                {
                    id = OEM_Info.OEM.PyroMiniUSB;
                }
                else
                {
                    id = OEM_Info.OEM.PyroMiniBus;
                }
                data.SenFOV = (ushort)(((ushort)_ReadData[(int)pyrominibus_index_t.iSenFOV + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iSenFOV]);
                // The serial is assembled from four bytes, low first, matching the layout
                // WriteSerialNo_FOV writes.
                data.SerialNo = (uint)((uint)_ReadData[(int)pyrominibus_index_t.iSerialNo + 3] << 24) + (uint)((uint)_ReadData[(int)pyrominibus_index_t.iSerialNo + 2] << 16) + (uint)((uint)_ReadData[(int)pyrominibus_index_t.iSerialNo + 1] << 8) + (uint)_ReadData[(int)pyrominibus_index_t.iSerialNo];
                data.ModbusAddr = (ushort)(((ushort)_ReadData[(int)pyrominibus_index_t.iModbusAddr + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iModbusAddr]);
                data.ReflectedOnOff = (ushort)(((ushort)_ReadData[(int)pyrominibus_index_t.iReflectedOnOff + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iReflectedOnOff]);
                // Temperatures and periods are signed 16-bit tenths: bytes 0x85, 0xFF give -123,
                // so -12.3. Emissivity uses ten-thousandths, so 9500 reads as 0.95.
                data.ReflectedTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iReflectedTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iReflectedTemp])) / 10;
                data.Emissivity = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iEmissivity + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iEmissivity])) / 10000;
                data.HoldMode = (ProcessingType)(((ushort)_ReadData[(int)pyrominibus_index_t.iHoldMode + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iHoldMode]);
                data.HoldPeriod = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iHoldPeriod + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iHoldPeriod])) / 10;
                data.AveragePeriod = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iAveragePeriod + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iAveragePeriod])) / 10;
                data.AverageTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iAverageTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iAverageTemp])) / 10;
                data.MinTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iMinTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iMinTemp])) / 10;
                data.MaxTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iMaxTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iMaxTemp])) / 10;
                data.FilteredTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iFilteredTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iFilteredTemp])) / 10;
                // The unfiltered register feeds the Temperature value.
                data.Temperature = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iUnfilteredTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iUnfilteredTemp])) / 10;
                data.SensorTemp = ((float)(short)(((ushort)_ReadData[(int)pyrominibus_index_t.iSensorTemp + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iSensorTemp])) / 10;
                data.Error = (ushort)(((ushort)_ReadData[(int)pyrominibus_index_t.iError + 1] << 8) + (ushort)_ReadData[(int)pyrominibus_index_t.iError]);

                // A successful read after a main write means the new values are now in data, so
                // the read-back wait ends here.
                _PostWritePending = false;

                data_valid = true;
            }
            else if ( _RequestList.FailCount() >= 10 )
			{

                // Integer fields fall back to zero and measured values to null, and data_valid
                // marks the record as unusable.
                data.SenType = 0;
                data.SenFOV = 0;
                data.SerialNo = 0;
                data.ModbusAddr = 0;
                data.ReflectedOnOff = 0;
                data.ReflectedTemp = null;
                data.Emissivity = null;
                data.HoldMode = 0;
                data.HoldPeriod = null;
                data.AveragePeriod = null;
                data.AverageTemp = null;
                data.MinTemp = null;
                data.MaxTemp = null;
                data.FilteredTemp = null;
                data.Temperature = null;
                data.SensorTemp = null;
                data.Error = (ushort)0;

                data_valid = false;
			}
            return 0;
        }

        protected uint ProcessCal(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                // Floats are read in host byte order, matching WriteCalibration.
                caldata.V_OTS = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.iV_OTS1);
                caldata.V_OTS2 = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.iV_OTS2);
                caldata.kO = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.ikO);
                caldata.Gain = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.iGain);
                caldata.Offset = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.iOffset);
                caldata.Revision = BitConverter.ToSingle(_CalReadData, (int)pyrominibus_cal_index_t.iRevision);
                _CalPostWritePending = false;
            }
            else if (_RequestList.Status() == Interface_Status.StatusException)
            {
                // An exception status skips the failure-count branch and queues the constructor's
                // unlock write at the front of the list again, leaving the last values in place.
                _RequestList.InsertNext(new InterfaceRequest { command = 0x10, slave = _SlaveAddress, address2 = (ushort)(address_offset + 0x80), data2 = _UnlockWriteData, index2 = 0, quantity2 = 1, onfinish = null, repeat = false, attempt = 0 });
            }
            else if (_RequestList.FailCount() >= 10)
            {
                // Reached only without an exception status. Clearing kO here makes Calibrate
                // return out of range until a later read succeeds.
                caldata.V_OTS = null;
                caldata.V_OTS2 = null;
                caldata.kO = null;
                caldata.Gain = null;
                caldata.Offset = null;
                caldata.Revision = null;
            }
            return 0;
        }

        /// <summary>
        /// DeltaT is signed tenths like the main temperatures. An exception status returns 1 and
        /// keeps the last value, while ten or more other failures set it to null.
        /// </summary>
        protected uint ProcessDeltaT(uint arg)
        {
            if (_RequestList.FailCount() == 0)
            {
                deltaTdata.DeltaT = ((float)(short)(((ushort)_DeltaTReadData[(int)pyrominibus_deltaT_index_t.iDeltaT + 1] << 8) + (ushort)_DeltaTReadData[(int)pyrominibus_deltaT_index_t.iDeltaT])) / 10;
            }
            else if (_RequestList.Status() == Interface_Status.StatusException)
            {
                return 1;
            }
            else if (_RequestList.FailCount() >= 10)
            {
                deltaTdata.DeltaT = null;
            }
            return 0;
        }
        protected bool _CopyAlarms()
        {
            return (false);
        }

    }
}
