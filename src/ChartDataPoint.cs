/*
 * Holds one chart sample, a string value paired with its numeric time.
 */
namespace NorreRen
{
    public class ChartDataPoint
    {
        public string Data;
        public double Time;

        public ChartDataPoint()
        {
        }
    }
}
