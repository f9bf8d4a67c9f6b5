using System.Windows.Forms;

namespace PelbeDex
{
    public class Form_VoltagePopup : Form
    {
        public void Update(RalsaRo.GenericModbusDevice device) { }
    }
}
