using System;
using System.IO;
using OEM_Info;

namespace PelbeDex
{
    /// <summary>
    /// Keeps the record of each finished calibration. Every device that has a calibration
    /// sequence answers "GetCalHeader" and "GetCalRecord" with one CSV line each, built from its
    /// last polled values.
    /// </summary>
    public static class CalibrationRecorder
    {
        /// <summary>
        /// Appends the device's calibration record, preceded by the date and time, to
        /// "Calibration records.csv" in the data logging folder. The header line is written first
        /// whenever it differs from the last header in the file, so a file that already holds
        /// records of another sensor type keeps each block under its own column names.
        /// </summary>
        public static void SaveRecord(RalsaRo.GenericModbusDevice device)
        {
            string header = (string)device.Command("GetCalHeader");
            string record = (string)device.Command("GetCalRecord");

            string folder = LogFolder();
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string file = Path.Combine(folder, "Calibration records.csv");

            header = "Date,Time," + header;
            string lastheader = null;
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.StartsWith("Date,Time,"))
                        lastheader = line;
                }
            }

            using (StreamWriter writer = new StreamWriter(file, true))
            {
                if (!string.Equals(header, lastheader))
                    writer.WriteLine(header);
                DateTime now = DateTime.Now;
                writer.WriteLine(now.ToString("yyyy-MM-dd") + "," + now.ToString("HH:mm:ss") + "," + record);
            }
        }

        /// <summary>
        /// The folder DataLogging writes to: the one chosen on the data logging page, or by default
        /// the program's log folder under the user's documents.
        /// </summary>
        private static string LogFolder()
        {
            if (String.Equals(Properties.Settings.Default.daFilePath, "Not set"))
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), OEM.ProgramName + " log files");
            }
            return Properties.Settings.Default.daFilePath;
        }
    }
}
