namespace PelbeDex
{
    public class Panel_PolarityOnError : MiddleClass
    {
        public Panel_PolarityOnError(RalsaRo.GenericModbusDevice device, ChangePageDelegate changepage) { }
        public override bool IsType(string type) { return type == "Panel_PolarityOnError"; }
        public override void UpdateData() { }
    }
}
