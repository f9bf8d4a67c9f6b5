using System.Runtime.InteropServices;

namespace RalsaRo
{
    public static class ModWinsCard
    {
        public enum SCARD_SCOPE { USER = 0 }
        public enum SCARD_RETURN_CODE { SUCCESS = 0 }

        [DllImport("winscard.dll", EntryPoint = "SCardEstablishContext")]
        public static extern int SCardEstablishContext(int dwScope, int pvReserved1, int pvReserved2, ref int phContext);

        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        public static extern int SCardListReaders(int hContext, byte[] mszGroups, byte[] mszReaders, ref int pcchReaders);
    }
}
