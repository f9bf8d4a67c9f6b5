namespace RalsaRo
{
    /// <summary>
    /// Base of every device driver: the slave address, the shared request list and the
    /// string-keyed Get and Command that the pages call.
    /// </summary>
    public abstract class GenericModbusDevice
    {
        public enum AlTemperature
        {
            AlTargetTemp,
            AlSensorTemp
        }

        protected string id;
        protected bool data_valid;
        protected byte _SlaveAddress;
        protected InterfaceRequestList _RequestList;

        protected GenericModbusDevice()
        {
        }

        public InterfaceRequestList RequestList()
        {
            return _RequestList;
        }

        public bool IsType(string type)
        {
            return string.Equals(id, type);
        }

        public virtual bool DataValid()
        {
            return data_valid;
        }

        protected abstract uint Process(uint arg);

        public abstract object Get(string Name);

        public abstract object Command(string command, params object[] args);
    }
}
