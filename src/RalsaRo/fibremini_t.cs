/*
 * Holds one device's settings and readings as public fields with no logic. Integer codes and flags
 * are unsigned and start at zero, while floating values are nullable and start as null.
 */
using System;

namespace RalsaRo
{
    public class fibremini_t
    {
        public UInt16 SenType;
        public UInt16 SensorRange;
        public UInt32 SerialNo;

        public UInt16 FibreLength;
        public UInt16 ModbusAddr;
        public UInt16 ReflectedOnOff;
        public float? ReflectedTemp;
        public float? Emissivity;
        public float? T_Low;
        public float? T_High;
        public UInt16 LaserOnOff;

        public float? AL1SP;
        public float? AL1HYS;
        public UInt16 AL1STA0;

        public UInt16 AL2STA0;
        public float? AL2SP;
        public float? AL2HYS;

        /// <summary>
        /// A new instance gets ProcessingType.HoldOff here, whatever the enum's default value is.
        /// </summary>
        public ProcessingType HoldMode;
        public float? HoldPeriod;
        public float? AveragePeriod;
        public float? AverageTemp;
        public float? MinTemp;
        public float? MaxTemp;
        public float? FilteredTemp;
        public float? Temperature;
        public float? SensorTemp;

        public UInt16 Error;

        /// <summary>
        /// Every nullable field starts null and every integer field starts at zero, so a caller can
        /// tell a value that was never filled from a real reading of zero.
        /// </summary>
        public fibremini_t()
        {
            SenType = 0; SensorRange = 0; SerialNo = 0;

            FibreLength = 0; ModbusAddr = 0; ReflectedOnOff = 0; ReflectedTemp = null; Emissivity = null;
            T_Low = null; T_High = null; LaserOnOff = 0; AL1SP = null; AL1HYS = null; AL1STA0 = 0;
            AL2STA0 = 0; AL2SP = null; AL2HYS = null; HoldMode = ProcessingType.HoldOff; HoldPeriod = null;
            AveragePeriod = null; AverageTemp = null; MinTemp = null; MaxTemp = null; FilteredTemp = null;
            Temperature = null; SensorTemp = null; Error = 0;
        }

    }
}
