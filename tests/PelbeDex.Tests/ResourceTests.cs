using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// Every form and page that reads its own .resources (icons, ImageList streams indexed by
        /// the code, button images) is created as SensorPanel_Head and SensorPanel_PyroCube create
        /// it, on those devices. MainWindow also builds Form_ConnectionList, Form_SensorList,
        /// Dialog_UARTparams and the splash logo.
        /// </summary>
        [Fact]
        public void FormsAndPagesLoadTheirResources()
        {
            ChangePageDelegate changePage = page => { };
            var list = new InterfaceRequestList(new FakeInterface());
            var head = new PelbemexHead(1, list);
            var cube = new PelbemexPyroCube(1, list);
            var logger = new DataLogging();
            Func<Control>[] create =
            {
                () => new MainWindow(),
                () => new Dialog_EnterValue(),
                () => new SplashScreen(),
                () => new ConnectionList(),
                () => new Panel_Temperature(head, changePage, new LockControl(), new Units(), logger),
                () => new Panel_Detailed(head, changePage, new LockControl(), new Units(), logger),
                () => new Panel_Unlock(changePage, new LockControl()),
                () => new Panel_Processing(head, changePage),
                () => new Panel_DCCParams(head, changePage),
                () => new Panel_Head(head, changePage, logger),
                () => new Panel_OutputTemperature(cube, changePage),
                () => new Panel_OutputType(cube, changePage),
                () => new Panel_PeakHold(cube, changePage),
            };
            foreach (var make in create)
                make().Dispose();

            // The shared bitmaps are read by key; a key the .resx lacks gives null, not an error.
            var shared = typeof(MainWindow).Assembly.GetType("PelbeDex.Properties.Resources");
            foreach (var image in shared.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                if (image.PropertyType == typeof(Bitmap))
                    Assert.True(image.GetValue(null) != null, image.Name);
        }
    }
}
