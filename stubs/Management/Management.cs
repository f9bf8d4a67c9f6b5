// Stand-in for Windows' device query (WMI), which Mono does not implement.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        public object GetPropertyValue(string propertyName) { return null; }
    }

    public class ManagementObjectCollection : List<ManagementBaseObject>
    {
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString) { }
        public ManagementObjectCollection Get() { return new ManagementObjectCollection(); }
        public void Dispose() { }
    }
}
