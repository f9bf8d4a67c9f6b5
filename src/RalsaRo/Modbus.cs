using System.IO.Ports;

namespace RalsaRo
{
    public class Modbus : PelbemexInterface
    {
        public Modbus(string comPort, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false) { }
        public override void SendRequest(InterfaceRequest request) { }
        public override void Dispose() { }
    }

    public class Modbus2 : Modbus
    {
        public Modbus2(string comPort, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false) : base(comPort, baud, parity, stopBits, dataBits, dtr, rts) { }
        public void SetDelay(float delay) { }
    }

    public class FTDI_Modbus : PelbemexInterface
    {
        public FTDI_Modbus(string serialNumber, int baud, Parity parity, StopBits stopBits, int dataBits, bool dtr, bool rts = false) { }
        public void SetDelay(float delay) { }
        public override void SendRequest(InterfaceRequest request) { }
        public override void Dispose() { }
    }
}
