namespace PelbeDex
{
    public static class CalibrationRecorder
    {
        public static void SaveRecord(RalsaRo.GenericModbusDevice device) { }
    }
}
