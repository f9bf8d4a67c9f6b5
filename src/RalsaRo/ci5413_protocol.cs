using System;

namespace RalsaRo
{
    public class Alarm
    {
        public enum AlResetType { AlManual, AlAuto }

        public enum AlEventType { AlTriggered, AlAcknowledged, AlReset }

        public enum AlNum { AL1, AL2 }

        /// <summary>
        /// AlHigh takes the implicit value 3, and 1 is not assigned to any member. Keep these
        /// numbers as they are if they are sent over the link.
        /// </summary>
        public enum AlType { AlOff = 0, AlLow = 2, AlHigh }
    }

    /// <summary>
    /// One sensor's settings and readings. Nullable fields stay null until a value has actually
    /// been read or set, which keeps "not yet known" apart from a real zero. The ushort and uint
    /// fields have no such marker, so for them 0 also means unset.
    /// </summary>
    public class ci5413_t
    {
        public ushort SenType; /* = ftDevicePtr ^ ftIDPtr : Sensor Type Id */
        public ushort SenFOV; /* Sensor Field Of View */
        public uint SerialNo; /* Sensor Serial No. */
        public ushort SensorRange; /* Sensor Temperature Range (Deg C) */
        public ushort ModbusAddr; /* MODBUS Unit ID/Slave ID (holding reg) */

        public ushort ReflectedOnOff; /* Reflectd Temp Compensation On or Off (1 or 0) */
        public float? ReflectedTemp; /* Reflected Temperature (QTemp) (Deg C) */
        public float? Emissivity; /* (Epsilon) */
        public float? Transmissivity; /* (Tau) */

        public float? T_Low; /* MODBUS Temp Range (holding reg)(Deg C) */
        public float? T_High; /* MODBUS Temp Range (holding reg)(Deg C) */

        /// <summary>
        /// Kept as a non-null enum, so a fresh record always carries HoldOff rather than "unknown".
        /// </summary>
        public ProcessingType HoldMode; //required parameter for ci5 range elektronik MODBUS protocol
        public float? HoldPeriod; //Process Time (holding reg)(Seconds)
        public float? AveragePeriod; /* Average Time */
        public float? AverageTemp; /* Process Temp (QdecReg 226)(Deg C) */

        public float? MinTemp; /* Min Temp (QdecReg 234)Held (Deg C) */
        public float? MaxTemp; /* Max Temp (QdecReg 232)Held (Deg C) */
        public float? FilteredTemp; /* (QTfil)Filtered (Lastavg)Temp (Deg C) */
        public float? Temperature; /* Object (QAverage)Temp (Deg C) */
        public float? SensorTemp; /* Sensor (QTs)Temp (Deg C) */
        public ushort Error; /* 36 Error Status Integer */

        public float? AL1SP; /* Alarm 1 Set Point (She_MDB485_ALSTA0)(Deg C) */
        public float? AL1HYS; /* Alarm 1 Hysteresis (Deg C) */
        public float? AL2SP; /* Alarm 2 Set Point (She_MDB485_ALSTA0)(Deg C) */
        public float? AL2HYS; /* Alarm 2 Hysteresis (Deg C) */
        public ushort AL1STA0; /* Alarm 1 Status */
        public ushort AL2STA0; /* Alarm 2 Status */

        /// <summary>
        /// Every nullable field starts null so that partially filled records can be detected. A new
        /// field should follow the same rule.
        /// </summary>
        public ci5413_t() {
            SenType = 0;
            SenFOV = 0;
            SerialNo = 0;
            SensorRange = 0;
            ModbusAddr = 0;

            ReflectedOnOff = 0;
            ReflectedTemp = null;
            Emissivity = null;
            Transmissivity = null;

            HoldMode = ProcessingType.HoldOff;
            HoldPeriod = null;
            AveragePeriod = null;
            AverageTemp = null;

            MinTemp = null;
            MaxTemp = null;
            FilteredTemp = null;
            Temperature = null;
            SensorTemp = null;
            Error = 0;

            AL1SP = null;
            AL1HYS = null;
            AL2SP = null;
            AL2HYS = null;
            AL1STA0 = 0;
            AL2STA0 = 0;
        }
    };//ci5413_t;

    /// <summary>
    /// Mode starts at 0, so a default-constructed unlock record always carries Mode 0 until it is
    /// assigned.
    /// </summary>
    public class ci5413_unlock_t
    {
        public ushort Mode;

        public ci5413_unlock_t()
        {
            Mode = 0;
        }
    };


    /// <summary>
    /// Calibration values, left null until read so that a missing value is not mistaken for a gain
    /// or offset of 0. FailCount and SuccessCount start at zero.
    /// </summary>
    public class ci5413_cal_t
    {
        public float? V_OTS; // Output Gain
        public float? V_OTS2; // Output Offset
        public float? kO; // Gain * 1000
        public float? Gain;
        public float? Offset;
        public float? Revision;
        public float? DACA_Lo;  // DACA Low
        public float? DACA_Hi;  // DACA High
        public uint OutputMode;
        public uint FailCount;
        public uint SuccessCount;
        public float? Threshold;

        public ci5413_cal_t()
        {
            V_OTS = null;
            V_OTS2 = null;
            kO = null;
            Gain = null;
            Offset = null;
            Revision = null;
            DACA_Lo = null;  // DACA Low
            DACA_Hi = null;  // DACA High
            OutputMode = 0;
            FailCount = 0;
            SuccessCount = 0;
            Threshold = null;
        }
    };

    /// <summary>
    /// Both limits stay null until known. Nothing here checks that RangeLow is below RangeHigh.
    /// </summary>
    public class ci5413_range_t
    {
        public float? RangeLow;
        public float? RangeHigh;

        public ci5413_range_t()
        {
            RangeLow = null;
            RangeHigh = null;
        }
    }
}
