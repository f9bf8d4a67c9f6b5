/*
 * Declares five plain data classes that hold only public fields, with no methods or logic, so
 * callers fill and read the fields directly. Integer fields start at zero and nullable Single
 * fields start at null, which lets a consumer tell a value that was never set apart from a real
 * 0.0. The classes share no state and need no call order.
 */
using System;

namespace RalsaRo
{
    public class extemp_t
    {
        #region INITIALISE Public Variables
        public UInt16 ModbusAddr = 0;
        public UInt16 SenType = 0;
        public UInt16 SenFOV = 0;
        /// <summary>
        /// UInt32, unlike the UInt16 fields around it, so it can hold values above 65535.
        /// </summary>
        public UInt32 SerialNo = 0;
        public Single? Temperature = null;
        public Single? SensorTemp = null;
        public Single? MaxTemp = null;
        public Single? MinTemp = null;
        public Single? AverageTemp = null;
        public Single? FilteredTemp = null;
        public Single? PCBTemp = null;
        public UInt16 ReflectedOnOff = 0;
        public Single? ReflectedTemp = null;
        public Single? T_Low = null;
        public Single? T_High = null;
        public UInt16 SystemStatus = 0;
        public Single? AveragePeriod = null;
        /// <summary>
        /// Not nullable, unlike the other settings here, so a new instance reports HoldOff rather
        /// than an unset value until a caller assigns it.
        /// </summary>
        public ProcessingType HoldMode = ProcessingType.HoldOff;
        public Single? HoldPeriod = null;
        public Single? Emissivity = null;
        public Single? AL1SP = null;
        public Single? AL1HYS = null;
        public Single? AL2SP = null;
        public Single? AL2HYS = null;
        public UInt16 AL1STA0 = 0;
        public UInt16 AL2STA0 = 0;
        public UInt16 AL1STA1 = 0;
        public UInt16 AL2STA1 = 0;
        #endregion
    }


    /// <summary>
    /// Numeric settings are nullable Singles, while Threshold and OutputMode are plain integers
    /// that default to 0, so 0 in those two cannot be told apart from "not set".
    /// </summary>
    public class extemp_cal_t
    {
        public Single? DACA_Lo = null;
        public Single? DACA_Hi = null;
        public Single? Gain = null;
        public Single? Offset = null;
        public Single? kA = null;
        public Single? kO = null;
        public UInt16 Threshold = 0;
        public Single? V_ATS = null;
        public Single? V_OTS = null;
        public Single? L_A = null;
        public Single? L_O = null;
        public UInt32 OutputMode = 0;
    }

    public class extemp_comp_t
    {
        public UInt16 COMP_GAIN = 0;
        public UInt16 COMP_OFFSET = 0;
        public Single? V_OTS2 = null;
    }

    public class extemp_extra_t
    {
        public UInt16 Revision = 0;
        /// <summary>
        /// UInt32 like SerialNo, so it allows values wider than the 16-bit Revision.
        /// </summary>
        public UInt32 PCB_SerialNo = 0;
    }

    /// <summary>
    /// Every field is UInt16, so each counter and setting holds at most 65535, and a default
    /// instance reads as all zeros.
    /// </summary>
    public class extemp_lct485_t
    {
        public UInt16 RS485_BuildVersion = 0;
        public UInt16 RS485_SuccessCount = 0;
        public UInt16 RS485_ParityErrorCount = 0;
        public UInt16 RS485_FramingErrorCount = 0;
        public UInt16 RS485_NoiseErrorCount = 0;
        public UInt16 RS485_OverrunErrorCount = 0;
        public UInt16 RS485_MismatchErrorCount = 0;
        public UInt16 RS485_CRCErrorCount = 0;
        public UInt16 ExTemp_SuccessCount = 0;
        public UInt16 ExTemp_ParityErrorCount = 0;
        public UInt16 ExTemp_FramingErrorCount = 0;
        public UInt16 ExTemp_NoiseErrorCount = 0;
        public UInt16 ExTemp_OverrunErrorCount = 0;
        public UInt16 ExTemp_MismatchErrorCount = 0;
        public UInt16 ExTemp_CRCErrorCount = 0;
        public UInt16 BootCounter = 0;
        public UInt16 ModbusSlave = 0;
        public UInt16 BaudRate = 0;
        public UInt16 Parity = 0;
        public UInt16 StopBits = 0;
        public UInt16 AutoBaudRate = 0;
        public UInt16 ManagementMode = 0;
        public UInt16 FunctionRegister = 0;
    }
}
