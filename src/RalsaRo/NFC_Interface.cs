using System;

namespace RalsaRo
{
    /// <summary>
    /// The interface to a sensor's NFC tag on a PC/SC reader. A read request becomes READ BINARY
    /// (FF B0) and a write request UPDATE BINARY (FF D6), addressed by tag page, with quantities in
    /// 16-bit words turned into byte counts; the tag answers with its data and 90 00.
    /// </summary>
    public class NFC_Interface : PelbemexInterface
    {
        protected int _Context;
        protected int _Card;
        protected ModWinsCard.SCARD_IO_REQUEST _SendPci;

        /// <summary>
        /// Connects to the tag on the named reader. If that fails, the card handle stays 0 and
        /// every request fails in SendRequest.
        /// </summary>
        public NFC_Interface(string readerName)
        {
            int protocol = 0;

            ModWinsCard.SCardEstablishContext((int)ModWinsCard.SCARD_SCOPE.USER, 0, 0, ref _Context);
            ModWinsCard.SCardConnect(_Context, readerName, (int)ModWinsCard.SCARD_SHARE.SHARED,
                (int)ModWinsCard.SCARD_PROTOCOL.T0 | (int)ModWinsCard.SCARD_PROTOCOL.T1, ref _Card, ref protocol);
            _SendPci.dwProtocol = protocol;
            _SendPci.cbPciLength = 8;
        }

        /// <summary>
        /// Runs the whole exchange before it returns, so the request list finds the interface
        /// waiting with the result set. A failed transmit counts as a timeout, a status other
        /// than 90 00 as an exception, and a reply of the wrong length as a mismatch.
        /// </summary>
        public override void SendRequest(InterfaceRequest request)
        {
            byte[] command;
            int length;

            status.command = (Interface_Commands)request.command;
            status.mode = Interface_Modes.M_MB_BUSY;
            status.exception_code = Interface_Exception_Codes.NoException;

            if (request.command == (byte)Interface_Commands.WriteMultipleRegisters)
            {
                command = new byte[5 + request.quantity2 * 2];
                command[0] = 0xFF;
                command[1] = 0xD6;
                command[2] = (byte)(request.address2 >> 8);
                command[3] = (byte)request.address2;
                command[4] = (byte)(request.quantity2 * 2);
                Array.Copy(request.data2, request.index2, command, 5, request.quantity2 * 2);
                length = 0;
            }
            else
            {
                length = request.quantity1 * 2;
                command = new byte[] { 0xFF, 0xB0, (byte)(request.address1 >> 8), (byte)request.address1, (byte)length };
            }

            byte[] reply = new byte[length + 2];
            int replylength = reply.Length;

            if (ModWinsCard.SCardTransmit(_Card, ref _SendPci, command, command.Length, IntPtr.Zero, reply, ref replylength) != (int)ModWinsCard.SCARD_RETURN_CODE.SUCCESS)
            {
                status.return_code = Interface_Returns.R_MB_TO;
            }
            else if ((replylength < 2) || (reply[replylength - 2] != 0x90) || (reply[replylength - 1] != 0x00))
            {
                status.exception_code = Interface_Exception_Codes.SlaveFailure;
                status.return_code = Interface_Returns.R_MB_EX;
            }
            else if (replylength != length + 2)
            {
                status.return_code = Interface_Returns.R_MB_MM;
            }
            else
            {
                if (length > 0)
                    Array.Copy(reply, 0, request.data1, request.index1, length);
                status.return_code = Interface_Returns.R_MB_OK;
            }
            status.mode = Interface_Modes.M_MB_IDLE;
        }

        public override void Dispose()
        {
            ModWinsCard.SCardDisconnect(_Card, (int)ModWinsCard.SCARD_DISPOSITION.LEAVE_CARD);
            ModWinsCard.SCardReleaseContext(_Context);
        }
    }
}
