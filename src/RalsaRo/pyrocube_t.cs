/*
 * Holds one snapshot of a device's readings and configuration as public fields, with no validation
 * and no behaviour beyond resetting. Nullable float fields use null to mean no value has been
 * stored, and integer fields use 0. The constructor and Clear share one reset path, so a new
 * object starts out the same as a cleared one.
 */
namespace RalsaRo
{
    public class pyrocube_t
    {
        /// <summary>
        /// Nullable values use null to mark that nothing has been stored yet, which readers can
        /// test with HasValue before using the number.
        /// </summary>
        public float? Temperature;
        public ushort Status;
        public float? FilteredTemp;
        public float? Emissivity;
        public float? AlarmHi;
        public float? AlarmLo;
        public ushort PeakHold;
        public ushort SampleHold;
        public float? AveragePeriod;
        /// <summary>
        /// Lamp and Firmware are uint, unlike the ushort fields, so they can hold values above
        /// 65535.
        /// </summary>
        public uint Lamp;
        public ushort ExtPinFunction;
        public ushort LaserOnOff;
        public ushort ReflectedOnOff;
        public float? AlarmHysteresis;
        public ushort AlarmMode;
        public ushort JudgementSwitching;
        public ushort PeakHoldResetType;
        public float? PeakHoldResetTime;
        public float? PeakHoldDischargeLevel;
        public ushort OutputTemp;
        public ushort PeakHoldPolarity;
        public ushort SampleHoldOutput;
        public ushort SampleHoldPolarity;
        public ushort OutputType;
        public float? T_High;
        public float? T_Low;
        public ushort PolarityOnError;
        public float? CorrectionGain;
        public float? CorrectionOffset;
        public ushort BaudRate;
        public ushort Parity;
        public ushort StopBits;
        public float? EmissivitySaved;
        public float? EmissivityUnsaved;
        public float? AutoEmissivity;
        public float? ReflectedValue;
        /// <summary>
        /// This is a whole number, unlike the nullable float EmissivityUnsaved, so after Clear it
        /// reads 0 rather than having no value.
        /// </summary>
        public int ReflectionValueUnsaved;
        public float? AutoReflection;
        public ushort Initialisation;
        public uint Firmware;
        public float? RangeMax;
        public float? RangeMin;
        public float? AveragePeriodMin;

        public pyrocube_t()
        {
            // Construction goes through Clear, so both give identical starting values.
            Clear();
        }

        /// <summary>
        /// Resets every field in place, so the same instance can be reused for a fresh read, and
        /// any holder of a reference sees the emptied values.
        /// </summary>
        public void Clear()
        {
            Temperature = null;
            Status = 0;
            FilteredTemp = null;
            Emissivity = null;
            AlarmHi = null;
            AlarmLo = null;
            PeakHold = 0;
            SampleHold = 0;
            AveragePeriod = null;
            Lamp = 0;
            ExtPinFunction = 0;
            LaserOnOff = 0;
            ReflectedOnOff = 0;
            AlarmHysteresis = null;
            AlarmMode = 0;
            JudgementSwitching = 0;
            PeakHoldResetType = 0;
            PeakHoldResetTime = null;
            PeakHoldDischargeLevel = null;
            OutputTemp = 0;
            PeakHoldPolarity = 0;
            SampleHoldOutput = 0;
            SampleHoldPolarity = 0;
            OutputType = 0;
            T_High = null;
            T_Low = null;
            PolarityOnError = 0;
            CorrectionGain = null;
            CorrectionOffset = null;
            BaudRate = 0;
            Parity = 0;
            StopBits = 0;
            EmissivitySaved = null;
            EmissivityUnsaved = null;
            AutoEmissivity = null;
            // ReflectedValue is the only nullable float set to 0 rather than null, so after Clear
            // its HasValue is true.
            ReflectedValue = 0;
            ReflectionValueUnsaved = 0;
            AutoReflection = null;
            Initialisation = 0;
            Firmware = 0;
            RangeMax = null;
            RangeMin = null;
            AveragePeriodMin = null;
        }
    }
}
