using System.Collections.Generic;
namespace NorreRen
{
    /// <summary>
    /// One batch of the sensor's readings: the spectrum with its search range and detected peak,
    /// and the speed readings still to be plotted.
    /// </summary>
    public class RadarDeviceInfo
    {
        public int[] specFFT;
        public int AmpIndexFromDI;
        public int AmpIndexToDI;
        public int AmpIndexDetectDI;
        public List<ChartDataPoint> velocity = new List<ChartDataPoint>();
        public List<ChartDataPoint> averageVelocity = new List<ChartDataPoint>();
    }
}
