using System.Collections.Generic;

namespace RalsaRo
{
    /// <summary>
    /// An open port: its interface, the request list that runs on it and the devices found on it.
    /// </summary>
    public class ConnectedPort : System.IDisposable
    {
        public string description;
        public string comport;
        public PelbemexInterface pelbemex_interface;
        public InterfaceRequestList request_list;
        public bool multidrop;
        public List<ConnectedDevice> devices = new List<ConnectedDevice>();

        public ConnectedPort(string Description, string Comport, PelbemexInterface Interface, InterfaceRequestList RequestList, bool Multidrop)
        {
            description = Description;
            comport = Comport;
            pelbemex_interface = Interface;
            request_list = RequestList;
            multidrop = Multidrop;
        }

        public void AddDevice(ConnectedDevice device)
        {
            devices.Add(device);
        }

        /// <summary>
        /// Releases the port, through the request list that owns the interface, so that it can be
        /// opened again.
        /// </summary>
        public void Dispose()
        {
            if (request_list != null)
                request_list.Dispose();
            request_list = null;
        }
    }

    /// <summary>
    /// A port found by the search, and where it stands in the list of connected ports (-1 when it
    /// is not connected).
    /// </summary>
    public class PortInfo
    {
        public string description;
        public string comport;
        public string serialno;
        public ConnectedPort[] connected_port_list;
        public int index;

        public PortInfo(string Description, string Comport, string SerialNo, ConnectedPort[] ConnectedPorts)
        {
            description = Description;
            comport = Comport;
            serialno = SerialNo;
            connected_port_list = ConnectedPorts;
            index = -1;
            if (ConnectedPorts != null)
                index = System.Array.FindIndex(ConnectedPorts, p => p != null && p.comport == Comport);
        }
    }
}
