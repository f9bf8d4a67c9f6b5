// Stand-in for Windows' device query (WMI, System.Management), which Mono does not implement.
// A search lists this machine's USB devices (from /sys/bus/usb/devices) and the FTDI stand-in's
// devices (FTDI_STUB_DEVICES, "SERIAL|DESCRIPTION|PORT" separated by ';'), each with a DeviceID in
// the Windows form USB\VID_xxxx&PID_xxxx\<serial>.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject
    {
        protected string _DeviceID;

        public ManagementBaseObject(string deviceID)
        {
            _DeviceID = deviceID;
        }

        public object GetPropertyValue(string propertyName)
        {
            return propertyName == "DeviceID" ? _DeviceID : null;
        }
    }

    public class ManagementObjectCollection : List<ManagementBaseObject>
    {
    }

    public class ManagementObjectSearcher : IDisposable
    {
        protected string _QueryString;

        public ManagementObjectSearcher(string queryString)
        {
            _QueryString = queryString;
        }

        /// <summary>
        /// The plug-and-play devices, the only query PelbeDex makes.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection devices = new ManagementObjectCollection();
            if (Directory.Exists("/sys/bus/usb/devices"))
            {
                foreach (string dir in Directory.GetDirectories("/sys/bus/usb/devices"))
                {
                    if (!File.Exists(Path.Combine(dir, "idVendor")))
                        continue;
                    string serial = File.Exists(Path.Combine(dir, "serial")) ? File.ReadAllText(Path.Combine(dir, "serial")).Trim() : Path.GetFileName(dir);
                    devices.Add(new ManagementBaseObject("USB\\VID_" + File.ReadAllText(Path.Combine(dir, "idVendor")).Trim().ToUpper() + "&PID_" + File.ReadAllText(Path.Combine(dir, "idProduct")).Trim().ToUpper() + "\\" + serial));
                }
            }
            string setting = Environment.GetEnvironmentVariable("FTDI_STUB_DEVICES") ?? "";
            foreach (string device in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                devices.Add(new ManagementBaseObject("USB\\VID_0403&PID_6001\\" + device.Split('|')[0]));
            return devices;
        }

        public void Dispose()
        {
        }
    }
}
