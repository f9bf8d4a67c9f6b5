/*
 * Supplies the Modbus base's line operations through an FTDI adapter opened by its USB serial
 * number. Open is lazy and does nothing while a handle is held. Close drops the handle, so the
 * next Open reopens it. Discard, Write and Read use the handle directly, so Open must come first.
 * Read never waits; it returns zero when nothing has arrived.
 */
using System.IO;
using System.IO.Ports;
using FTD2XX_NET;

namespace RalsaRo
{
    /// <summary>
    /// Modbus RTU through FTDI's D2XX driver, on the adapter with the given USB serial number. The
    /// framing is Modbus's; only the line is the adapter instead of a serial port.
    /// </summary>
    public class FTDI_Modbus : Modbus
    {
        /// <summary>
        /// The open adapter handle, null while closed.
        /// </summary>
        protected FTDI _Ftdi;

        /// <summary>
        /// The serial number takes the base's port name slot, which Open passes to
        /// OpenBySerialNumber.
        /// </summary>
        public FTDI_Modbus(string serialNumber, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false) : base(serialNumber, baud, parity, stopBits, dataBits, dtr, rts) { }

        protected override void Open()
        {
            if (_Ftdi != null)
                return;
            FTDI ftdi = new FTDI();
            if (ftdi.OpenBySerialNumber(_PortName) != FTDI.FT_STATUS.FT_OK)
                throw new IOException("FTDI device " + _PortName + " not opened");
            // The handle is kept before setup so that Close can still release it if a setup call
            // throws.
            _Ftdi = ftdi;
            // Parity's values (None 0, Odd 1, Even 2, Mark 3, Space 4) are D2XX's parity values.
            if (_Ftdi.SetBaudRate((uint)_Baud) != FTDI.FT_STATUS.FT_OK
                || _Ftdi.SetDataCharacteristics((byte)_DataBits, _StopBits == StopBits.Two ? FTDI.FT_STOP_BITS.FT_STOP_BITS_2 : FTDI.FT_STOP_BITS.FT_STOP_BITS_1, (byte)_Parity) != FTDI.FT_STATUS.FT_OK
                || _Ftdi.SetDTR(_Dtr) != FTDI.FT_STATUS.FT_OK
                || _Ftdi.SetRTS(_Rts) != FTDI.FT_STATUS.FT_OK)
                throw new IOException("FTDI device " + _PortName + " not set up");
        }

        protected override void Close()
        {
            if (_Ftdi != null)
                _Ftdi.Close();
            _Ftdi = null;
        }

        protected override void Discard()
        {
            // Only received bytes are dropped, so stale replies never mix into the next answer.
            _Ftdi.Purge(FTDI.FT_PURGE.FT_PURGE_RX);
        }

        protected override void Write(byte[] frame)
        {
            uint written = 0;
            // A short write counts as a failure, like a bad status.
            if (_Ftdi.Write(frame, frame.Length, ref written) != FTDI.FT_STATUS.FT_OK || written != frame.Length)
                throw new IOException("FTDI write failed");
        }

        protected override int Read(byte[] buffer, int offset, int count)
        {
            uint available = 0;
            if (_Ftdi.GetRxBytesAvailable(ref available) != FTDI.FT_STATUS.FT_OK)
                throw new IOException("FTDI status failed");
            // Returns at once instead of waiting, so the caller polls.
            if (available == 0)
                return 0;
            // With 10 bytes waiting and count 4, four are read and six stay queued for the next
            // call.
            byte[] data = new byte[System.Math.Min(available, (uint)count)];
            uint read = 0;
            if (_Ftdi.Read(data, (uint)data.Length, ref read) != FTDI.FT_STATUS.FT_OK)
                throw new IOException("FTDI read failed");
            System.Array.Copy(data, 0, buffer, offset, read);
            return (int)read;
        }
    }
}
