/*
 * Groups three field-only data holders, for sensor settings, calibration values and a temperature
 * reading, with nothing checked or derived here.
 */
using System;

namespace RalsaRo
{
    public class pyronfc_t
    {
        /// <summary>
        /// Nullable floats start as null, so an unset value stays distinct from a real 0.0; the
        /// integer fields start at zero instead.
        /// </summary>
        public float? Emissivity;
        public float? ReflectedTemp;
        public UInt16 ReflectedOnOff;
        public float? T_Low;
        public float? T_High;
        public float? AveragePeriod;
        public float? HoldPeriod;
        /// <summary>
        /// This is the only field with an explicit starting value, so each new instance begins in
        /// HoldOff.
        /// </summary>
        public ProcessingType HoldMode = ProcessingType.HoldOff;
        public UInt16 OutputSelect;
        public float? Setpoint;
        public float? Hysteresis;
        public UInt32 AlarmType;
        public UInt16 SenFOV;
    } // public class pyronfc_t

    public class pyronfc_cal_t
    {
        public UInt32 SerialNo;
        public float? Gain;
        public float? Offset;
        public float? DACA_Lo;
        public float? DACA_Hi;
        public float? DACB_Lo;
        public float? DACB_Hi;
        public UInt32 CalVersion;
        public float? kO;				// Optics constant returned to host
        public UInt32 DAC_Set;
        public float? Threshold;
        public float? DACC_Lo;                 // Add for dual head sensors
        public UInt32 Thermocouple;		// For h/w v2
        public UInt16 SenType;
    } // public class pyronfc_cal_t

    public class pyronfc_temp_t
    {
        /// <summary>
        /// Each reading stays null until it is assigned.
        /// </summary>
        public float? Temperature;
        public float? V_OTS;
        public float? SensorTemp;
    } // public class pyronfc_temp_t
} // namespace RalsaRo
