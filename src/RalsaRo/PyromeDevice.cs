/*
 * Declares the abstract PelbemexModbusDevice on top of GenericModbusDevice, with enums for
 * status-register bit masks, device mode codes and calibration result codes. Two mutable holders
 * sit beside it: pyromini_t for a device's readings and settings, and pyromini_cal_t for its
 * calibration constants. In both holders the nullable floats start as null, so a field never
 * assigned stays distinct from a real reading of zero. Integral fields start at 0.
 */
using System;

using TickCount = System.Int64;
using SystemStatusFlags = System.UInt32;
using SID = System.UInt32;

namespace RalsaRo
{
	/// <summary>
	/// base class for Pelbemex device
	/// </summary>
	public abstract class PelbemexModbusDevice : GenericModbusDevice
	{
		/*
								Status flags of dC_dF register.
								This register also contain Flags bits of the Controller.
								USHORT usDC_DF_Register_Flags_bitmap
							*/
		public enum status_flags_t
		{
            /// <summary>
            /// Each member is a single-bit mask, so 1 &lt;&lt; 0x01 is 2 and this flag is bit 1. No
            /// member uses bit 0 or bits 4 to 6, and a flag is tested by ANDing it with the
            /// register value.
            /// </summary>
            dC_dF_f             = (1 << 0x01), //(2);
			HOLDP_f             = (1 << 0x02), //(4);
			PK_VL_f             = (1 << 0x03), //(8);
			TB_EN_f             = (1 << 0x07), //(128)
		}

		public enum mode_t
		{
			/// <summary>
			/// Codes fall in groups: 0x10 for normal running, 0x20 to 0x23 for the relay modes, and
			/// 0x60 to 0x64 for current-output calibration. In that last group each 4 mA step adds
			/// one, so 4 mA is 96 and 20 mA is 100.
			/// </summary>
			Normal                  = (16),  // 0x10
			Cal_4mA                 = (96),  // 0x60
			Cal_8mA                 = (97),  // 0x61
			Cal_12mA                = (98),  // 0x62
			Cal_16mA                = (99),  // 0x63
			Cal_20mA                = (100), // 0x64
			RelayMode1              = (32),  // 0x20 
			RelayMode2              = (33),  // 0x21
			RelayMode3              = (34),  // 0x22	
			RelayMode4              = (35)   // 0x23
		}

		/*
		 * cal related codes used by Cal_Execute function
		 * and CalibrationStatusGet and CalibrationStatusSet
		 */
		public enum CalibrationStatus
		{
			/// <summary>
			/// Only this member is zero and the rest count up by one to CalibrationOutOfRange at 8,
			/// so comparing with zero separates success from every failure reason.
			/// </summary>
			CalibrationOK = 0,
			CalibrationGainLow,
			CalibrationGainHigh,
			CalibrationOffsetLow,
			CalibrationOffsetHigh,
			CalibrationLaOutOfRange,
			CalibrationLlowOutOfRange,
			CalibrationLhighOutOfRange,
			CalibrationOutOfRange
		};

		/// <summary>
		/// Constructor
		/// </summary>
		protected PelbemexModbusDevice()
		{
		}
	}

	public class pyromini_t
	{
		public ushort ModbusAddr;
		public ushort SenType;
		public ushort SenFOV;
		public uint SerialNo;
		public float? Temperature;
		public float? SensorTemp;
		public float? MaxTemp;
		public float? MinTemp;
		public float? AverageTemp;
		public float? FilteredTemp;
		public float? PCBTemp;
		public ushort ReflectedOnOff;
		public float? ReflectedTemp;
		public float? T_Low;
		public float? T_High;
		public ushort SystemStatus;
		public float AveragePeriod;
		/// <summary>
		/// Hold processing starts off with a zero period, while the alarm fields below start null
		/// or 0.
		/// </summary>
		public ProcessingType HoldMode;
		public float HoldPeriod;
		public float? Emissivity;

		public float? AL1SP, AL1HYS, AL2SP, AL2HYS;
		public ushort AL1STA0, AL2STA0, AL1STA1, AL2STA1; // Alarm status

		public pyromini_t()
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
			PCBTemp = null; 
			ReflectedOnOff = 0; 
			ReflectedTemp = null; 
			T_Low = null; 
			T_High = null; 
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
			AL1STA1 = 0;
			AL2STA1 = 0;
		}
	}

	public class pyromini_cal_t
	{
		public float? DACA_Lo;
		public float? DACA_Hi;
		public float? Gain;
		public float? Offset;
		public float? kA;
		public float? kO;
		/// <summary>
		/// Unlike the other calibration values this is a non-nullable ushort, so it starts at 0
		/// rather than null.
		/// </summary>
		public ushort Threshold;
		public float? V_ATS;
		public float? V_OTS;
		public float? L_A;
		public float? L_O;
		public uint OutputMode;

		// Constructor
		public pyromini_cal_t()
		{
			DACA_Lo = null; 
			DACA_Hi = null;
			Gain = null;
			Offset = null; 
			kA = null; 
			kO = null; 
			Threshold = 0; 
			V_ATS = null;
			V_OTS = null; 
			L_A = null; 
			L_O = null; 
			OutputMode = 0;
		}
	}
}
