using System;
using System.IO.Ports;
using System.Threading;

namespace RalsaRo
{
    /// <summary>
    /// Modbus RTU master on a serial port. SendRequest returns at once and the exchange runs on a
    /// worker thread; InterfaceRequestList reads its end through GetMode and GetStatus. Function
    /// codes 3, 6 and 16, and the 0x50 query ([slave, 0x50] answered by [slave, 0x50, slave]).
    /// A write that also carries data1 reads quantity1 registers at address1 back after the write.
    /// Registers travel high byte first and sit low byte first in data1 and data2.
    /// </summary>
    public class Modbus : PelbemexInterface
    {
        /// <summary>
        /// Time a device may take before its reply starts, on top of the time the frames take on
        /// the line.
        /// </summary>
        protected const int _ReplyTimeout = 200;

        protected string _PortName;
        protected int _Baud;
        protected Parity _Parity;
        protected StopBits _StopBits;
        protected int _DataBits;
        protected bool _Dtr;
        protected bool _Rts;
        protected SerialPort _Port;
        /// <summary>
        /// Extra time, in seconds, allowed for each reply (Modbus2.SetDelay).
        /// </summary>
        protected float _Delay;
        protected bool _Disposed;
        protected readonly object _Lock = new object();

        /// <summary>
        /// The port is opened by the first exchange, so a port that cannot be opened shows as
        /// timed-out requests.
        /// </summary>
        public Modbus(string comPort, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false)
        {
            _PortName = comPort;
            _Baud = baud;
            _Parity = parity;
            _StopBits = stopBits;
            _DataBits = dataBits;
            _Dtr = dtr;
            _Rts = rts;
        }

        public override void SendRequest(InterfaceRequest request)
        {
            status.command = (Interface_Commands)request.command;
            status.exception_code = Interface_Exception_Codes.NoException;
            status.mode = Interface_Modes.M_MB_BUSY;
            ThreadPool.QueueUserWorkItem(delegate { Run(request); });
        }

        public override void Dispose()
        {
            lock (_Lock)
            {
                _Disposed = true;
                Close();
            }
        }

        /// <summary>
        /// Runs one request on the worker thread; any failure of the port counts as a timeout.
        /// </summary>
        protected void Run(InterfaceRequest request)
        {
            Interface_Returns result;
            lock (_Lock)
            {
                try
                {
                    if (_Disposed)
                        result = Interface_Returns.R_MB_TO;
                    else
                    {
                        Open();
                        result = Exchange(request);
                    }
                }
                catch (Exception)
                {
                    result = Interface_Returns.R_MB_TO;
                }
            }
            status.return_code = result;
            Thread.MemoryBarrier();
            status.mode = Interface_Modes.M_MB_IDLE;
        }

        /// <summary>
        /// The write (FC6 or FC16) or query exchange, then the read (FC3) when the request reads.
        /// </summary>
        protected Interface_Returns Exchange(InterfaceRequest request)
        {
            byte[] reply;
            Interface_Returns result;

            if (request.command == 6 || request.command == 16)
            {
                byte[] pdu;
                if (request.command == 6)
                {
                    pdu = new byte[] { request.slave, 6, (byte)(request.address2 >> 8), (byte)request.address2, request.data2[request.index2 + 1], request.data2[request.index2] };
                }
                else
                {
                    pdu = new byte[7 + 2 * request.quantity2];
                    pdu[0] = request.slave;
                    pdu[1] = 16;
                    pdu[2] = (byte)(request.address2 >> 8);
                    pdu[3] = (byte)request.address2;
                    pdu[4] = (byte)(request.quantity2 >> 8);
                    pdu[5] = (byte)request.quantity2;
                    pdu[6] = (byte)(2 * request.quantity2);
                    for (int i = 0; i < request.quantity2; i++)
                    {
                        pdu[7 + 2 * i] = request.data2[request.index2 + 2 * i + 1];
                        pdu[8 + 2 * i] = request.data2[request.index2 + 2 * i];
                    }
                }
                result = Transact(pdu, 8, out reply);
                if (result != Interface_Returns.R_MB_OK || request.data1 == null)
                    return result;
            }
            else if (request.command != 3)
            {
                return Transact(new byte[] { request.slave, request.command }, 5, out reply);
            }

            byte[] read = { request.slave, 3, (byte)(request.address1 >> 8), (byte)request.address1, (byte)(request.quantity1 >> 8), (byte)request.quantity1 };
            result = Transact(read, 5 + 2 * request.quantity1, out reply);
            if (result == Interface_Returns.R_MB_OK)
            {
                for (int i = 0; i < request.quantity1; i++)
                {
                    request.data1[request.index1 + 2 * i] = reply[4 + 2 * i];
                    request.data1[request.index1 + 2 * i + 1] = reply[3 + 2 * i];
                }
            }
            return result;
        }

        /// <summary>
        /// Sends one frame (pdu plus CRC) and collects the reply. The reply ends at its expected
        /// length, at 5 bytes for an exception reply, or, when it is for another slave or function,
        /// at the first pause in the line.
        /// </summary>
        protected Interface_Returns Transact(byte[] pdu, int replyLength, out byte[] reply)
        {
            byte[] frame = new byte[pdu.Length + 2];
            Array.Copy(pdu, frame, pdu.Length);
            ushort crc = Crc(frame, pdu.Length);
            frame[pdu.Length] = (byte)crc;
            frame[pdu.Length + 1] = (byte)(crc >> 8);

            int char_ms = 11000 / _Baud + 1;
            int gap = Math.Max(20, 4 * char_ms);
            DateTime deadline = DateTime.Now.AddMilliseconds((frame.Length + replyLength) * 11000 / _Baud + _ReplyTimeout + _Delay * 1000);

            Discard();
            Write(frame);

            reply = new byte[261];
            int count = 0;
            int expected = replyLength;
            bool mismatch = false;
            DateTime last = DateTime.Now;
            while (count < expected)
            {
                int n = Read(reply, count, count < 3 ? 3 - count : expected - count);
                if (n > 0)
                {
                    count += n;
                    last = DateTime.Now;
                    if (count >= 2 && reply[0] == pdu[0] && reply[1] == (pdu[1] | 0x80))
                        expected = 5;
                    else if (count >= 2 && (reply[0] != pdu[0] || reply[1] != pdu[1]))
                    {
                        mismatch = true;
                        expected = reply.Length;
                    }
                    else if (count >= 3 && pdu[1] == 3)
                        expected = 5 + reply[2];
                    continue;
                }
                if (DateTime.Now > deadline || (mismatch && (DateTime.Now - last).TotalMilliseconds > gap))
                    break;
                Thread.Sleep(1);
            }

            if (count == 0)
                return Interface_Returns.R_MB_TO;
            if (count < expected && !mismatch)
                return Interface_Returns.R_MB_MM;
            if (count < 4 || Crc(reply, count - 2) != (reply[count - 2] | reply[count - 1] << 8))
                return Interface_Returns.R_MB_CRC;
            if (mismatch)
                return Interface_Returns.R_MB_MM;
            if (reply[1] == (pdu[1] | 0x80))
            {
                status.exception_code = (Interface_Exception_Codes)reply[2];
                return Interface_Returns.R_MB_EX;
            }
            if (count != replyLength)
                return Interface_Returns.R_MB_MM;
            return Interface_Returns.R_MB_OK;
        }

        /// <summary>
        /// CRC-16/MODBUS: initial value 0xFFFF, reflected polynomial 0xA001.
        /// </summary>
        protected static ushort Crc(byte[] buffer, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        protected virtual void Open()
        {
            if (_Port != null)
                return;
            SerialPort port = new SerialPort(_PortName, _Baud, _Parity, _DataBits, _StopBits);
            port.DtrEnable = _Dtr;
            port.RtsEnable = _Rts;
            port.Open();
            _Port = port;
        }

        protected virtual void Close()
        {
            if (_Port != null)
                _Port.Close();
            _Port = null;
        }

        protected virtual void Discard()
        {
            _Port.DiscardInBuffer();
        }

        protected virtual void Write(byte[] frame)
        {
            _Port.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Reads what has arrived, at most count bytes, without waiting: SerialPort.DataReceived
        /// never fires under Mono, so the line is polled.
        /// </summary>
        protected virtual int Read(byte[] buffer, int offset, int count)
        {
            int available = _Port.BytesToRead;
            if (available == 0)
                return 0;
            return _Port.Read(buffer, offset, Math.Min(available, count));
        }
    }

    /// <summary>
    /// Modbus for links with a slow far end: the LCT485 gateway passes each frame on to a sensor on
    /// its own slower line, so its reply comes late.
    /// </summary>
    public class Modbus2 : Modbus
    {
        public Modbus2(string comPort, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false) : base(comPort, baud, parity, stopBits, dataBits, dtr, rts) { }

        /// <summary>
        /// Allows each reply this many seconds more.
        /// </summary>
        public void SetDelay(float delay)
        {
            _Delay = delay;
        }
    }
}
