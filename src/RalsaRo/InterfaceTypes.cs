/*
 * Shared values of the device interfaces: the function code a request carries, the busy or idle
 * mode and the result that Modbus and NFC_Interface leave in their status when an exchange ends,
 * the exception code a slave answered with, and a set of error counters.
 */
namespace RalsaRo
{
    /// <summary>
    /// The function codes a request carries, and MB_NONE for an interface with no request yet.
    /// </summary>
    public enum Interface_Commands : byte
    {
        MB_NONE = 0,
        ReadHoldingRegisters = 3,
        WriteSingleRegister = 6,
        /// <summary>
        /// Shares 6 with WriteSingleRegister, as PresetMultipleRegisters shares 16 with
        /// WriteMultipleRegisters, so turning the number back into a name may give either one.
        /// </summary>
        PresetSingleRegister = 6,
        WriteMultipleRegisters = 16,
        PresetMultipleRegisters = 16,
        // Query: retrieve the slave address
        Info = 0x50
    }

    public enum Interface_Modes
    {
        // Waiting for a request
        M_MB_IDLE,
        M_MB_BUSY
    }

    public enum Interface_Returns
    {
        R_MB_IDLE,
        /// <summary>
        /// Same 0 as R_MB_IDLE; Modbus gives R_MB_TO when no byte arrives or the port fails,
        /// R_MB_MM for a short, long or foreign reply, R_MB_CRC for a bad checksum and R_MB_EX for
        /// an exception reply.
        /// </summary>
        R_MB_INIT = R_MB_IDLE,
        R_MB_OK,
        R_MB_TO,
        R_MB_MM,
        R_MB_CRC,
        R_MB_EX
    }

    /// <summary>
    /// Modbus stores byte 2 of an exception reply as it stands, so a code above 4 has no name here;
    /// NFC_Interface reports any card status other than 90 00 as SlaveFailure.
    /// </summary>
    public enum Interface_Exception_Codes
    {
        NoException = 0,
        IllegalFunction = 1,
        IllegalDataAddress = 2,
        IllegalDataValue = 3,
        SlaveFailure = 4
    }

    public enum Interface_Status
    {
        StatusBusy,
        StatusIdle,
        StatusOK,
        StatusTimeout,
        StatusMismatch,
        StatusCRCError,
        StatusException,
        StatusUnknown
    }

    public class InterfaceDiagnostics
    {
        public int GoodCommCount;
        public int BadCommCount;
        public int BadInARowCount;
        public int BadInARowMax;
        public int TimeoutCount;
        public int ReplyMismatchCount;
        public int CRCMismatchCount;
        public int ExceptionCount;
        public int IllegalFunctionCount;
        public int IllegalDataAddressCount;
        public int IllegalDataValueCount;
        public int SlaveFailureCount;
        public int UnknownErrorCount;

        public void Reset()
        {
            GoodCommCount = BadCommCount = BadInARowCount = BadInARowMax = 0;
            TimeoutCount = ReplyMismatchCount = CRCMismatchCount = ExceptionCount = 0;
            IllegalFunctionCount = IllegalDataAddressCount = IllegalDataValueCount = 0;
            SlaveFailureCount = UnknownErrorCount = 0;
        }
    }

    public enum ProcessingType
    {
        HoldOff = 0,
        HoldValley = 1,
        HoldPeak = 2
    }

    public enum PelbemexSensorType : int
    {
        tPyroCoupleNew = 26,
        tPyroEpsilonNew = 27,
        tPyroMiniOEM = 28
    }
}
