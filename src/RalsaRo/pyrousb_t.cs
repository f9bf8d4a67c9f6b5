/*
 * Defines plain containers for pyrometer data: device identity, configuration, readings, alarm
 * values, an unlock mode, calibration figures, user range limits and a temperature difference. The
 * classes hold public fields only, with no logic, so callers fill and read them directly. A new
 * object holds zero in its integer fields and null in its nullable floats, which keeps a real zero
 * reading apart from a value never filled in.
 */
namespace RalsaRo
{
    #region Pyrometer structure and status data for USB
    // A custom object for the pyrometer device
    public class pyrousb_t
    {
        public ushort SenType;
        public ushort SenFOV;
        public uint SerialNo;
        public ushort SensorRange;

        public ushort ModbusAddr;
        public ushort ReflectedOnOff;
        public float? ReflectedTemp;

        public float? Emissivity;
        public float? Transmissivity;
        public float? T_Low;
        public float? T_High;

        public ProcessingType HoldMode;
        public float? HoldPeriod;
        public float? AveragePeriod;
        public float? AverageTemp;
        public float? MinTemp;
        public float? MaxTemp;
        public float? FilteredTemp;

        public float? Temperature;
        public float? SensorTemp;
        public ushort Error;

        public float? AL1SP;
        public float? AL1HYS;
        public float? AL2SP;
        public float? AL2HYS;
        public ushort AL1STA0;
        public ushort AL2STA0;

        /// <summary>
        /// HoldMode starts at ProcessingType.HoldOff instead of being left to its default value.
        /// </summary>
        public pyrousb_t()
        {
            SenType = 0;
            SenFOV = 0;
            SerialNo = 0;
            SensorRange = 0;

            ModbusAddr = 0;
            ReflectedOnOff = 0;
            ReflectedTemp = null;

            // T_Low and T_High are not assigned here, but as nullable fields they still start
            // null.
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

    }

    // A custom object for the unlock values
    public class pyrousb_unlock_t
    {
        /// <summary>
        /// Mode starts at zero through the constructor and has no range check.
        /// </summary>
        public ushort Mode;

        public pyrousb_unlock_t()
        {
            Mode = 0;
        }
    }

    // A custom object for the Calibration
    public class pyrousb_cal_t
    {
        public float? V_OTS;
        public float? V_OTS2;
        public float? kO;
        public float? Gain;
        public float? Offset;
        public float? Revision;
        public float? DACA_Lo;
        public float? DACA_Hi;
        public uint OutputMode;
        /// <summary>
        /// FailCount and SuccessCount are plain uint fields that start at zero; nothing here bounds
        /// or increments them, so callers own their updates.
        /// </summary>
        public uint FailCount;
        public uint SuccessCount;
        public float? Threshold;

        public pyrousb_cal_t()
        {
            V_OTS = null;
            V_OTS2 = null;
            kO = null;
            Gain = null;
            Offset = null;
            Revision = null;
            DACA_Lo = null;
            DACA_Hi = null;
            OutputMode = 0;
            FailCount = 0;
            SuccessCount = 0;
            Threshold = null;
        }
    }

    // A custom object for user ranges
    public class pyrousb_range_t
    {
        /// <summary>
        /// Both limits start null, and nothing here checks that RangeLow stays below RangeHigh.
        /// </summary>
        public float? RangeLow;
        public float? RangeHigh;
        public pyrousb_range_t()
        {
            RangeLow = null;
            RangeHigh = null;
        }
    }

    // The PyroMiniBus temperature difference, the one block that has no USB sibling
    public class pyrominibus_deltaT_t
    {
        /// <summary>
        /// No constructor is declared, so DeltaT starts null as the field default, like the
        /// nullable floats in the other classes.
        /// </summary>
        public float? DeltaT;
    }

    #endregion Pyrometer structure and status data for USB
}
