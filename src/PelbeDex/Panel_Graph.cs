using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
    public class Panel_Graph : MiddleClass
    {
        public Panel_Graph(ChangePageDelegate changepage, Series data1, Series data2, Units units, DataLogging logger) { }
        public void UpdateGraph(Series data1, Series data2) { }
        public override bool IsType(string type) { return type == "Panel_Graph"; }
        public override void UpdateData() { }
    }
}
