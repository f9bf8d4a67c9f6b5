/*
 * Logs one string-valued tag read from a device, with a fixed name and no units.
 */
using OEM_Info;
using RalsaRo;

namespace PelbeDex
{
    public class StringLogParameter : LogParameter
    {
        protected GenericModbusDevice _device;
        protected string _tag;

        public StringLogParameter(string name, GenericModbusDevice device, string tag) : base(name)
        {
            _device = device;
            _tag = tag;
        }
        public override string GetNameString()
        {
            // The column heading is the name that was passed to the constructor.
            return _name;
        }

        public override string GetUnitsString()
        {
            return "";
        }

        public override string GetValueString()
        {
            try
            {
                // Any exception, including a value that is not a string, yields "????" instead of
                // failing the row.
                return (string)_device.Get(_tag);
            }
            catch
            {
                return "????";
            }
        }

    }
}
