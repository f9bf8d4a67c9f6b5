using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelbeDex.Properties;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// Pages move the sensor panel as the pages themselves do, through the ChangePage they
        /// were given: forward pushes a page, back moves down the history, and the locked pages
        /// at -1001 and below are the same moves 1000 further down.
        /// </summary>
        [Fact]
        public void SensorPanelMovesForwardAndBack()
        {
            var panel = new SensorPanel_PyroMini(Ui.Connected(list => new PelbemexPyroMini(1, list)));
            var handle = panel.Handle;
            var moves = new (PageListItem move, Type shown)[]
            {
                (PageListItem.P_Graph, typeof(Panel_Graph)),
                (PageListItem.P_Settings, typeof(Panel_Settings)),
                (PageListItem.P_Emissivity, typeof(Panel_Emissivity)),
                (PageListItem.P_Previous, typeof(Panel_Settings)),
                (PageListItem.P_DataLogging, typeof(Panel_DataLogging)),
                (PageListItem.P_FinishPrevious, typeof(Panel_Settings)),
                (PageListItem.P_BackTwo, typeof(Panel_Temperature)),
                (PageListItem.P_Settings, typeof(Panel_Settings)),
                (PageListItem.P_Processing, typeof(Panel_Processing)),
                (PageListItem.P_BackTwo - 1000, typeof(Panel_Temperature)),
            };

            foreach (var (move, shown) in moves)
            {
                panel.ChangePage(move);
                Assert.IsType(shown, panel.Controls.OfType<UpdateableUserControl>().Single());
            }
        }

        /// <summary>
        /// Only the current password unlocks; a wrong one leaves the lock as it was; the
        /// temperature page offers Settings only while unlocked.
        /// </summary>
        [Fact]
        public void PasswordUnlocksAndSettingsOpenOnlyWhileUnlocked()
        {
            var device = Ui.Connected(list => new PelbemexPyroMini(1, list));
            var lockControl = new LockControl();
            // Set without Save: Mono's Save writes every setting not yet read as empty.
            string saved = Settings.Default.Password;
            Settings.Default.Password = "4321";
            try
            {
                Assert.False(lockControl.Unlock("1234"));
                Assert.False(SettingsEnabled(device, lockControl));

                Assert.True(lockControl.Unlock("4321"));
                Assert.True(lockControl.Unlock("1234"));
                Assert.True(SettingsEnabled(device, lockControl));

                lockControl.Lock();
                Assert.False(lockControl.Unlocked());
            }
            finally
            {
                Settings.Default.Password = saved;
            }
        }

        private static bool SettingsEnabled(GenericModbusDevice device, LockControl lockControl)
        {
            var page = new Panel_Temperature(device, p => { }, lockControl, new Units(), new DataLogging());
            return Ui.Find<BitmapButton>(page, "SettingsButton").Enabled;
        }

        /// <summary>
        /// The OEM menu switches the maker the devices see; any item it does not know, the
        /// Pelbemex one included, goes back to Pelbemex.
        /// </summary>
        [Fact]
        public void OemMenuSwitchesTheMaker()
        {
            using (var window = new MainWindow())
            {
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                try
                {
                    item("millerToolStripMenuItem").PerformClick();
                    Assert.Equal("Miller", OEM_Info.OEM.Name);
                }
                finally
                {
                    item("pelbemexToolStripMenuItem").PerformClick();
                }
                Assert.Equal("Pelbemex", OEM_Info.OEM.Name);
            }
        }

        /// <summary>
        /// Each saved calibration adds a dated line of the device's record to the file in the log
        /// folder, under the device's header written once.
        /// </summary>
        [Fact]
        public void CalibrationRecordIsAppendedUnderItsHeader()
        {
            var device = Ui.Connected(list => new PelbemexPyroMini(1, list));
            string saved = Settings.Default.daFilePath;
            string folder = Path.Combine(Path.GetTempPath(), "h3cal" + Guid.NewGuid().ToString("N"));
            Settings.Default.daFilePath = folder;
            try
            {
                CalibrationRecorder.SaveRecord(device);
                CalibrationRecorder.SaveRecord(device);

                string[] lines = File.ReadAllLines(Path.Combine(folder, "Calibration records.csv"));
                Assert.Equal(3, lines.Length);
                Assert.Equal("Date,Time," + device.Command("GetCalHeader"), lines[0]);
                Assert.EndsWith("," + device.Command("GetCalRecord"), lines[2]);
            }
            finally
            {
                Settings.Default.daFilePath = saved;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
