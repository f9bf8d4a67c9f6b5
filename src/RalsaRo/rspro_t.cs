namespace RalsaRo
{
    using System;
    using System.Windows.Forms;

    using FTD2XX_NET;

    using System.Security.Cryptography;

    /// <summary>
    /// Plain field holder for one sensor's settings and readings. Single? fields stay null until a
    /// value has been read from the device, so a null means unknown rather than zero.
    /// </summary>
    public class rspro_t
    {
        public ushort SenType;
        public ushort SenFOV;
        public uint SerialNo;
        public ushort ModbusAddr;
        public ushort OutputSelect;           // Output select on/off         cf 4
        public ushort ReflectedOnOff;         // Reflected Temp. On/Off       cf 1
        public Single? ReflectedTemp;         // Reflected Temp
        public Single? Emissivity;            // Emissivity
        public Single? Transmissivity;        // Transmissivity
        public Single? T_Low;                 // Analog Out Read 2
        public Single? T_High;                // Analog Out Read 1
        public ushort Alarm;                  // 1 = alarm on  cf 1
        /// <summary>
        /// Signed, so the alarm set point can hold a below-zero temperature, unlike the unsigned
        /// setting fields around it.
        /// </summary>
        public Int16 AlarmSetPoint;           // 0 Alarm set point
        public ushort Hysteresis;             // HHHH hysterises had
        public ushort AlarmManualAcknowledge; // 1 = manual acknowledge
        public ushort AlarmManualReset;       // 1 = manual reset
        public ushort CFDegree;               // 0 Degree C 1 Degree F
        public ushort SelectedDisplayedTemp;  // 00 target 01 Trans 02 Ambiant 03 Temp Alarm Set
        public ushort DisplaySettings;        // 0 normal 1 reserved 2 flip display 3 flip erred
        public ushort AltOutputMode;          // 00 normal 01 temp alarm 10 Fault 11 Reserved
        public ushort VoltageRange;           // 0 0-5v 1=0-10v 2=0-20ma 3=4-20ma 4=unused
        public ushort OffDelay;               // 0 none 1 50sec 2 100 sec 3 150 sec
        /// <summary>
        /// Defaults to HoldOff, so a new instance that has not been read from the device reports no
        /// hold or peak processing.
        /// </summary>
        public ProcessingType HoldMode = ProcessingType.HoldOff;       // 0 off  1 HOLD 2 PEAK

        public Single? HoldPeriod;
        public Single? AveragePeriod;
        public Single? AverageTemp;
        public Single? MinTemp;
        public Single? MaxTemp;
        public Single? FilteredTemp;
        public Single? Temperature;          // Target Temperature
        public Single? SensorTemp;
        public ushort Error;                 // = 0
    }

    /// <summary>
    /// Its own class so the unlock code can be written to the device apart from the settings.
    /// </summary>
    public class rspro_unlock_t
    {
        public ushort Mode;                 // Write 1234 to access cals
    }

    /// <summary>
    /// Calibration values, reached only after the unlock code is written. The counters and
    /// OutputMode are not nullable, so they read as 0 before any read.
    /// </summary>
    public class rspro_cal_t
    {
        public Single? V_OTS, V_OTS2, kO, Gain, Offset;
        public Single? Revision;
        public Single? DACA_Lo, DACA_Hi;
        public Single? DACB_Lo, DACB_Hi;
        public UInt32 OutputMode;
        public UInt32 FailCount;
        public UInt32 SuccessCount;
        public Single? Threshold;
    }
}
