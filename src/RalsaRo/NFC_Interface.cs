namespace RalsaRo
{
    public class NFC_Interface : PelbemexInterface
    {
        public NFC_Interface(string readerName) { }
        public override void SendRequest(InterfaceRequest request) { }
        public override void Dispose() { }
    }
}
