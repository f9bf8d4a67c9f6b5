using System.Timers;

namespace RalsaRo
{
    /// <summary>
    /// Callback signature for a finished request; the uint returned reports the outcome to the
    /// request list.
    /// </summary>
    public delegate uint InterfaceRequestFunction(uint arg);

    /* Data for individual commands to the modbus interface */
    public class InterfaceRequest
    {
        /* Modbus function code */
        public byte command;
        /* Modbus slave address */
        public byte slave;

        /* Modbus common address */
        public ushort address;

        /* Additional modbus addresses and data */
        public byte[] data1;
        public int index1;
        public ushort address1;
        public ushort quantity1;
        public byte[] data2;
        public int index2;
        public ushort address2;
        public ushort quantity2;

        // Call this function when the command completes
        // Normally
        // OK -> 0
        // Fail -> 1
        public InterfaceRequestFunction onfinish;
        /// <summary>
        /// When true the request is reloaded after it finishes, giving a repeating read-back cycle.
        /// </summary>
        public bool repeat;
        public int attempt;
    }
}
