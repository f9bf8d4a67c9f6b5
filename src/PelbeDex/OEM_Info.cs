using System.Drawing;

namespace OEM_Info
{
    public enum OEM_Name
    {
        OEM_Pelbemex,
        OEM_Omega,
        OEM_Zensalia,
        OEM_MITEZA,
        OEM_SensorPartners,
        OEM_Dalsatec,
        OEM_Miller,
        OEM_ProcessSensors
    }

    /// <summary>
    /// The maker the program runs for: its name and logo, the device names the program shows and
    /// the device types it offers. The device names double as the device ids.
    /// </summary>
    public static class OEM
    {
        public static string ProgramName = "PelbeDex";
        public static string Name = "Pelbemex";
        public static Image Logo = PelbeDex.Properties.Resources.Pelbemex_Electronics_Limited_Logo_2013_543px_White_on_Black;

        public static string PyroMini = "PyroMini";
        public static string PyroMiniBus = "PyroMiniBus";
        public static string PyroMiniUSB = "PyroMiniUSB";
        public static string PyroUSB = "PyroUSB";
        public static string PyroBus = "PyroBus";
        public static string PyroCube = "PyroCube";
        public static string PyroNFC = "PyroNFC";
        public static string FibreMini = "FibreMini";
        public static string ExTemp = "ExTemp";
        public static string ExTempMini = "ExTempMini";
        public static string CI5344_Digi = "CI5344";

        // The USB descriptions of the adapters that hold a sensor
        public static string PyroMiniUSB_USBName = PyroMiniUSB;
        public static string PyroUSB_USBName = PyroUSB;

        public static bool PyroMini_Supported = true;
        public static bool PyroMiniBus_Supported = true;
        public static bool PyroNFC_Supported = true;
        public static bool PyroBus_Supported = true;
        public static bool PyroCube_Supported = true;
        public static bool FibreMini_Supported = true;
        public static bool ExTemp_Supported = true;
        public static bool ExTempMini_Supported = true;

        private static readonly string[] names = { "Pelbemex", "Omega", "Zensalia", "MITEZA", "Sensor Partners", "Dalsatec", "Miller", "Process Sensors" };

        public static void Set(OEM_Name oem)
        {
            Name = names[(int)oem];
            // Omega is the only other maker with a logo of its own.
            Logo = (oem == OEM_Name.OEM_Omega) ? PelbeDex.Properties.Resources.OmegaLogo : PelbeDex.Properties.Resources.Pelbemex_Electronics_Limited_Logo_2013_543px_White_on_Black;
        }
    }

    /// <summary>
    /// The sensor-type codes of the ExTemp family.
    /// </summary>
    public static class SenType
    {
        public const int ExTemp8 = 0x0A;
        public const int ExTemp2 = 0x0B;
    }
}
