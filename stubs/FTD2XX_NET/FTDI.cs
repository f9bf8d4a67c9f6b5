// Stand-in for FTDI's D2XX driver wrapper.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount) { devcount = 0; return FT_STATUS.FT_OK; }
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) { return FT_STATUS.FT_OK; }
        public FT_STATUS OpenBySerialNumber(string serialnumber) { return FT_STATUS.FT_DEVICE_NOT_FOUND; }
        public FT_STATUS GetCOMPort(out string ComPortName) { ComPortName = null; return FT_STATUS.FT_DEVICE_NOT_OPENED; }
        public FT_STATUS GetSerialNumber(out string SerialNumber) { SerialNumber = null; return FT_STATUS.FT_DEVICE_NOT_OPENED; }
        public FT_STATUS Close() { return FT_STATUS.FT_OK; }
    }
}
