// Stand-in for the radar sensor on its serial link: there is no device here. It keeps what a sensor
// keeps, the 14 "#config" values and a flow profile, from plain defaults, answers with the lines
// that AdminParams.FromResponse and FlowParams.ParseLine read, takes "#set_config=" requests and a
// written flow profile, and simulates readings of a fixed surface speed in mm/s.
using System;
using System.Linq;

namespace NorreRen
{
    public class RadarDevice
    {
        private const int SpectrumBins = 4096;
        private const int MmPerSecondPerBin = 2;
        private const int SearchRange = 50;

        private readonly int speed;
        private readonly Random random = new Random();
        private double average;
        private uint[] config = { 200, 100, 50, 1000, 1500, 1500, 10, 3, 5, 60, 600, 10, 30, 0 };
        private FlowParams flowParams = new FlowParams { radarHeight = 500, radarXOffset = 500, numPoints = 4 };

        public RadarDevice(int speed)
        {
            this.speed = speed;
            average = speed;
            new short[] { 400, 450, 450, 400 }.CopyTo(flowParams.pointHeight, 0);
            new ushort[] { 0, 300, 700, 1000 }.CopyTo(flowParams.pointOffset, 0);
        }

        /// <summary>
        /// The sensor's answers to a connection: its config and its flow profile.
        /// </summary>
        public string[] ReadAnswers()
        {
            FlowParams fp = flowParams;
            return new[]
            {
                ConfigAnswer(),
                "# flow_params:" + fp.radarHeight + "," + fp.radarXOffset + "," + fp.numPoints + "," + fp.numKPoints,
                "# flow_points:0," + fp.numPoints + Pairs(fp.pointHeight, fp.pointOffset, fp.numPoints),
                "# flow_coeffs:0," + fp.numKPoints + Pairs(fp.kPointHeight, fp.kCoeffVal, fp.numKPoints)
            };
        }

        private static string Pairs(short[] heights, ushort[] values, int count)
        {
            return string.Concat(Enumerable.Range(0, count).Select(i => "," + heights[i] + "," + values[i]));
        }

        /// <summary>
        /// A written flow profile replaces the one kept; the answers acknowledge its parameters and
        /// points.
        /// </summary>
        public string[] WriteFlowParams(FlowParams fp)
        {
            flowParams = new FlowParams
            {
                radarHeight = fp.radarHeight, radarXOffset = fp.radarXOffset, numPoints = fp.numPoints, numKPoints = fp.numKPoints,
                pointHeight = (short[])fp.pointHeight.Clone(), pointOffset = (ushort[])fp.pointOffset.Clone(),
                kPointHeight = (short[])fp.kPointHeight.Clone(), kCoeffVal = (ushort[])fp.kCoeffVal.Clone()
            };
            return new[] { "set_flow_params:OK", "set_flow_points:OK" };
        }

        /// <summary>
        /// A "#set_config=" request replaces the config values; the answer is the "#config" line.
        /// </summary>
        public string Request(string request)
        {
            request = request.Trim();
            if (request.StartsWith("#set_config="))
                config = request.Substring("#set_config=".Length).Split(';').Select(uint.Parse).ToArray();
            return ConfigAnswer();
        }

        private string ConfigAnswer()
        {
            return "#config:" + string.Join(";", config);
        }

        /// <summary>
        /// New readings: one speed and one average reading in mm/s, and the spectrum whose peak
        /// follows the speed.
        /// </summary>
        public RadarDeviceInfo ReadReadings()
        {
            RadarDeviceInfo rdi = new RadarDeviceInfo();
            double time = DateTime.Now.ToOADate();
            int reading = speed + (int)(speed * 0.05 * (random.NextDouble() * 2 - 1));
            average += (reading - average) / 10;
            rdi.velocity.Add(new ChartDataPoint { Data = reading.ToString("+0;-0"), Time = time });
            rdi.averageVelocity.Add(new ChartDataPoint { Data = ((int)average).ToString("+0;-0"), Time = time });

            int peak = Math.Min(Math.Abs(reading) / MmPerSecondPerBin, SpectrumBins - 2);
            rdi.specFFT = new int[SpectrumBins];
            for (int i = 0; i < SpectrumBins; i++)
                rdi.specFFT[i] = random.Next(100) + (int)(5000 * Math.Exp(-Math.Pow((i - peak) / 8.0, 2)));
            rdi.AmpIndexFromDI = Math.Max(peak - SearchRange, 0);
            rdi.AmpIndexToDI = Math.Min(peak + SearchRange, SpectrumBins - 1);
            rdi.AmpIndexDetectDI = peak;
            return rdi;
        }
    }
}
