// Stand-in for System.Windows.Forms.DataVisualization, whose Mono build is an empty shell.
using System.Collections.Generic;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint
    {
        public double XValue;
        public double[] YValues;
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void AddXY(object xValue, object yValue)
        {
            double x = xValue is DateTime ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue);
            double y = yValue == null ? double.NaN : Convert.ToDouble(yValue);
            Add(new DataPoint { XValue = x, YValues = new[] { y } });
        }
    }

    public class Series
    {
        public DataPointCollection Points { get; } = new DataPointCollection();
    }
}
