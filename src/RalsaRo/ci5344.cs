/*
 * Three plain data holders with public fields and no methods besides their constructors. Each
 * constructor puts its object in a blank state: integer fields become 0, nullable float fields
 * become null, and the enum field becomes ProcessingType.HoldOff. A null float therefore marks a
 * value that has not been set, which stays distinct from a real 0.0.
 */
using System.Windows.Forms;
using System.Media;
using System.Runtime;
using Microsoft.Win32.SafeHandles;
using FTD2XX_NET;
using System.Management;

namespace RalsaRo
{
    public class ci5344_digi_t
    {
        public ushort SenType;
        public ushort SenFOV;
        public uint SerialNo;
        public ushort ModbusAddr;
        public ushort OutputType;
        public ushort ReflectedOnOff;
        /// <summary>
        /// Nullable floats let null mean "no value", so a reading of 0.0 is never confused with an
        /// unfilled field.
        /// </summary>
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
        public float? CJTemp;
        public ushort Error;

        public float? AL1SP;
        public float? AL1HYS;
        public float? AL2SP;
        public float? AL2HYS;

        public ushort AL1STA0;
        public ushort AL2STA0;

        /// <summary>
        /// T_Low and T_High are not assigned here, but as nullable fields they still start as null,
        /// the same as the other floats.
        /// </summary>
        public ci5344_digi_t()
        {
            SenType = 0;
            SenFOV = 0;
            SerialNo = 0;
            ModbusAddr = 0;
            OutputType = 0;
            ReflectedOnOff = 0;
            ReflectedTemp = null;
            Emissivity = null;
            Transmissivity = null;
            // HoldMode is a non-nullable enum, so it cannot start as null and takes
            // ProcessingType.HoldOff as its blank value.
            HoldMode = ProcessingType.HoldOff;
            HoldPeriod = null;
            AveragePeriod = null;
            AverageTemp = null;
            MinTemp = null;
            MaxTemp = null;
            FilteredTemp = null;
            Temperature = null;
            SensorTemp = null;
            CJTemp = null;
            Error = 0;
            AL1SP = null;
            AL1HYS = null;
            AL2SP = null;
            AL2HYS = null;

            AL1STA0 = 0;
            AL2STA0 = 0;
        }
    }

    /// <summary>
    /// Mode starts at 0 through the constructor, the same value a ushort field would get by
    /// default.
    /// </summary>
    public class ci5344_digi_unlock_t
    {
        public ushort Mode;

        public ci5344_digi_unlock_t()
        {
            Mode = 0;
        }
    }

    /// <summary>
    /// Calibration values are nullable so unset entries stay null, while OutputMode and the
    /// counters start at 0.
    /// </summary>
    public class ci5344_digi_cal_t
    {
        // Calibration Variables
        public float? V_OTS;
        public float? V_OTS2;
        public float? kO;
        public float? Gain;
        public float? Offset;
        public float? Revision;

        public float? DACA_Lo;
        public float? DACA_Hi;
        public float? DACB_Lo;
        public float? DACB_Hi;

        public uint OutputMode;

        /// <summary>
        /// The counters are uint, so they cannot hold negative values, and in an unchecked context
        /// an increment past uint.MaxValue wraps to 0.
        /// </summary>
        public uint FailCount;
        public uint SuccessCount;
        public uint MatchCount;
        public uint SpikeCount;

        public ci5344_digi_cal_t()
        {
            V_OTS = null;
            V_OTS2 = null;
            kO = null;
            Gain = null;
            Offset = null;
            Revision = null;

            DACA_Lo = null;
            DACA_Hi = null;
            DACB_Lo = null;
            DACB_Hi = null;

            OutputMode = 0;

            FailCount = 0;
            SuccessCount = 0;
            MatchCount = 0;
            SpikeCount = 0;
        }
    }
}
