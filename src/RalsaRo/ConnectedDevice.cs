/*
 * Holds one attached GenericModbusDevice together with a description and an integer address. The
 * parameterless constructor gives an empty description, no device and address zero.
 */
namespace RalsaRo
{
    public class ConnectedDevice
    {
        public string description;
        public GenericModbusDevice device;
        public int address;
        public ConnectedDevice()
        {
            description = "";
            device = null;
            address = 0;
        }
        ~ConnectedDevice()
        {
            device = null;
        }
        public ConnectedDevice( string Description, GenericModbusDevice Device, int Address )
        {
            description = Description;
            device = Device;
            address = Address;
        }
    }
}
