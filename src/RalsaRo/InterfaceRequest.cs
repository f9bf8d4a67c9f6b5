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
        public InterfaceRequest next;

        public InterfaceRequest()
        {
        }

        /// <summary>
        /// A copy for requeueing: the data buffers are shared, since the devices decode their own.
        /// </summary>
        public InterfaceRequest(InterfaceRequest source)
        {
            command = source.command;
            slave = source.slave;
            address = source.address;
            data1 = source.data1;
            index1 = source.index1;
            address1 = source.address1;
            quantity1 = source.quantity1;
            data2 = source.data2;
            index2 = source.index2;
            address2 = source.address2;
            quantity2 = source.quantity2;
            onfinish = source.onfinish;
            repeat = source.repeat;
            attempt = source.attempt;
        }
    }
}
