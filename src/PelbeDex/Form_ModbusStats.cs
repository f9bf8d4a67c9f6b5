using System.Windows.Forms;

namespace PelbeDex
{
    public class Form_ModbusStats : Form
    {
        public void Update(RalsaRo.InterfaceDiagnostics diagnostics) { }
    }
}
