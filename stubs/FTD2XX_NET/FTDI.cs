// Stand-in for FTDI's D2XX driver wrapper (FTD2XX_NET), with the members PelbeDex calls. Its
// devices come from the environment variable FTDI_STUB_DEVICES: devices separated by ';', each
// "SERIAL|DESCRIPTION|PORT", for example "FT0001|PyroUSB|/dev/ttyUSB7". Opening a device opens
// its serial port, and reads and writes go to that port.
using System;
using System.IO.Ports;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
            public string Description;
        }

        public class FT_STOP_BITS
        {
            public const byte FT_STOP_BITS_1 = 0;
            public const byte FT_STOP_BITS_2 = 2;
        }

        public class FT_PURGE
        {
            public const uint FT_PURGE_RX = 1;
            public const uint FT_PURGE_TX = 2;
        }

        protected string _SerialNumber;
        protected SerialPort _Port;

        /// <summary>
        /// The devices named in FTDI_STUB_DEVICES, each as { serial, description, port }.
        /// </summary>
        protected static string[][] Devices()
        {
            string setting = Environment.GetEnvironmentVariable("FTDI_STUB_DEVICES") ?? "";
            return Array.ConvertAll(setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), d => d.Split('|'));
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Devices().Length;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            string[][] devices = Devices();
            for (int i = 0; i < devicelist.Length && i < devices.Length; i++)
                devicelist[i] = new FT_DEVICE_INFO_NODE { SerialNumber = devices[i][0], Description = devices[i][1] };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            string[] device = Array.Find(Devices(), d => d[0] == serialnumber);
            if (device == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            SerialPort port = new SerialPort(device[2]);
            try
            {
                port.Open();
            }
            catch (Exception)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            _Port = port;
            _SerialNumber = serialnumber;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = _Port == null ? null : _Port.PortName;
            return _Port == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetSerialNumber(out string SerialNumber)
        {
            SerialNumber = _SerialNumber;
            return _Port == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            return Call(() => _Port.BaudRate = (int)BaudRate);
        }

        /// <summary>
        /// Parity takes D2XX's values, which are those of System.IO.Ports.Parity.
        /// </summary>
        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
        {
            return Call(() =>
            {
                _Port.DataBits = DataBits;
                _Port.StopBits = StopBits == FT_STOP_BITS.FT_STOP_BITS_2 ? System.IO.Ports.StopBits.Two : System.IO.Ports.StopBits.One;
                _Port.Parity = (System.IO.Ports.Parity)Parity;
            });
        }

        public FT_STATUS SetDTR(bool Enable)
        {
            return Call(() => _Port.DtrEnable = Enable);
        }

        public FT_STATUS SetRTS(bool Enable)
        {
            return Call(() => _Port.RtsEnable = Enable);
        }

        public FT_STATUS Purge(uint purgemask)
        {
            return Call(() =>
            {
                if ((purgemask & FT_PURGE.FT_PURGE_RX) != 0)
                    _Port.DiscardInBuffer();
                if ((purgemask & FT_PURGE.FT_PURGE_TX) != 0)
                    _Port.DiscardOutBuffer();
            });
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            uint queue = 0;
            FT_STATUS result = Call(() => queue = (uint)_Port.BytesToRead);
            RxQueue = queue;
            return result;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            uint read = 0;
            // SerialPort.Read returns once at least one byte is waiting, so numBytesRead can be
            // less than numBytesToRead. D2XX's Read instead waits for all the requested bytes or
            // for its read timeout.
            FT_STATUS result = Call(() => read = (uint)_Port.Read(dataBuffer, 0, (int)numBytesToRead));
            numBytesRead = read;
            return result;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            FT_STATUS result = Call(() => _Port.Write(dataBuffer, 0, numBytesToWrite));
            numBytesWritten = result == FT_STATUS.FT_OK ? (uint)numBytesToWrite : 0;
            return result;
        }

        public FT_STATUS Close()
        {
            if (_Port != null)
                _Port.Close();
            _Port = null;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Runs an action on the open port, turning a closed device or a port error into a status.
        /// </summary>
        protected FT_STATUS Call(Action action)
        {
            if (_Port == null)
                return FT_STATUS.FT_INVALID_HANDLE;
            try
            {
                action();
            }
            catch (Exception)
            {
                return FT_STATUS.FT_IO_ERROR;
            }
            return FT_STATUS.FT_OK;
        }
    }
}
