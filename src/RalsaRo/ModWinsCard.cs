using System;
using System.Runtime.InteropServices;

namespace RalsaRo
{
    /// <summary>
    /// The PC/SC calls of winscard.dll, declared with Windows' 32-bit types: handles and lengths
    /// are int, and reader names are ANSI.
    /// </summary>
    public static class ModWinsCard
    {
        public enum SCARD_SCOPE { USER = 0 }
        public enum SCARD_RETURN_CODE { SUCCESS = 0 }
        public enum SCARD_SHARE { SHARED = 2 }
        public enum SCARD_PROTOCOL { T0 = 1, T1 = 2 }
        public enum SCARD_DISPOSITION { LEAVE_CARD = 0 }

        /// <summary>
        /// The protocol header of a transmit: the protocol in use and the size of this structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SCARD_IO_REQUEST
        {
            public int dwProtocol;
            public int cbPciLength;
        }

        [DllImport("winscard.dll", EntryPoint = "SCardEstablishContext")]
        public static extern int SCardEstablishContext(int dwScope, int pvReserved1, int pvReserved2, ref int phContext);

        [DllImport("winscard.dll", EntryPoint = "SCardReleaseContext")]
        public static extern int SCardReleaseContext(int hContext);

        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        public static extern int SCardListReaders(int hContext, byte[] mszGroups, byte[] mszReaders, ref int pcchReaders);

        [DllImport("winscard.dll", EntryPoint = "SCardConnectA", CharSet = CharSet.Ansi)]
        public static extern int SCardConnect(int hContext, string szReader, int dwShareMode, int dwPreferredProtocols, ref int phCard, ref int pdwActiveProtocol);

        [DllImport("winscard.dll", EntryPoint = "SCardDisconnect")]
        public static extern int SCardDisconnect(int hCard, int dwDisposition);

        [DllImport("winscard.dll", EntryPoint = "SCardTransmit")]
        public static extern int SCardTransmit(int hCard, ref SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, byte[] pbRecvBuffer, ref int pcbRecvLength);
    }
}
