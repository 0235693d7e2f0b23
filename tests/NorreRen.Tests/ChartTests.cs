/*
 * Tests TargetsGraph and FFTSpectrum without a device. Each test builds a RadarDeviceInfo by hand,
 * feeds it through UpdateChart, and checks the resulting series points, point colours, axis limits
 * or CSV export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace NorreRen.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// All readings of a batch share one Time, so any spacing between their points comes from
        /// UpdateChart.
        /// </summary>
        private static List<ChartDataPoint> Readings(double time, params string[] data)
        {
            return data.Select(d => new ChartDataPoint { Data = d, Time = time }).ToList();
        }

        [Fact]
        public void TargetsGraphPlotsReadingsSpreadOverTheBatch()
        {
            using (TargetsGraph graph = new TargetsGraph())
            {
                Series velocity = graph.Chart().Series[0];
                RadarDeviceInfo rdi = new RadarDeviceInfo();
                rdi.velocity = Readings(DateTime.Now.ToOADate(), "1500");
                rdi.averageVelocity = Readings(DateTime.Now.ToOADate(), "1400");
                // The first batch plots 1500 as 1.5, divided by the 1000 argument, and its average
                // becomes Series[1]'s only point.
                graph.UpdateChart(rdi, 1000);

                double incoming = DateTime.Now.AddSeconds(2).ToOADate();
                // The "x" reading is not plotted but still keeps its time slot. The asserted gap
                // between the 2000 and 4000 points is twice the step, and the batch time lies four
                // steps after the 1000 point.
                rdi.velocity = Readings(incoming, "1000", "2000", "x", "4000");
                graph.UpdateChart(rdi, 1000);

                // UpdateChart empties both lists it reads, so the average list set before the
                // first call adds nothing on the second.
                Assert.Empty(rdi.velocity);
                Assert.Empty(rdi.averageVelocity);
                Assert.Single(graph.Chart().Series[1].Points);
                Assert.Equal(new[] { 1.5, 1, 2, 4 }, velocity.Points.Select(p => p.YValues[0]));
                double step = velocity.Points[2].XValue - velocity.Points[1].XValue;
                Assert.True(step > 0);
                Assert.Equal(2 * step, velocity.Points[3].XValue - velocity.Points[2].XValue, 9);
                Assert.Equal(incoming, velocity.Points[1].XValue + 4 * step, 9);
            }
        }

        [Fact]
        public void TargetsGraphScalesOnSelectionAndClear()
        {
            using (TargetsGraph graph = new TargetsGraph())
            {
                ChartArea area = graph.Chart().ChartAreas[0];
                RadarDeviceInfo rdi = new RadarDeviceInfo();
                rdi.velocity = Readings(DateTime.Now.ToOADate(), "20000");
                rdi.averageVelocity = Readings(DateTime.Now.ToOADate(), "2500");
                graph.UpdateChart(rdi, 1000);

                area.AxisY.ScaleView.Zoom(1.23789, 2.5);
                // The handler copies the zoomed Y range to AxisY2's limits and clears the zoom.
                // The minimum 1.23789 comes back as 1.237, cut to three decimals rather than
                // rounded.
                graph.chart_liveTargets_SelectionRangeChanged(null, new CursorEventArgs(area.AxisY));
                Assert.Equal(new[] { 1.237, 2.5 }, new[] { area.AxisY2.Minimum, area.AxisY2.Maximum });
                Assert.False(area.AxisY.ScaleView.IsZoomed);

                // A selection only 0.00001 wide is not applied: AxisY2 returns to 0 to 20, which
                // matches the plotted 20000 reading divided by 1000.
                area.AxisY.ScaleView.Zoom(1, 1.00001);
                graph.chart_liveTargets_SelectionRangeChanged(null, new CursorEventArgs(area.AxisY));
                Assert.Equal(new[] { 0.0, 20 }, new[] { area.AxisY2.Minimum, area.AxisY2.Maximum });

                graph.ClearChart(true);
                Assert.Empty(graph.Chart().Series[0].Points);
                Assert.Empty(graph.Chart().Series[1].Points);
                Assert.Equal(new[] { 0.0, 22 }, new[] { area.AxisY.Minimum, area.AxisY.Maximum });

                rdi.velocity = Readings(DateTime.Now.ToOADate(), "1000");
                graph.UpdateChart(rdi, 1000);
                // There is no assertion here: the scroll handler must simply run with a null
                // sender and null arguments without throwing.
                graph.vScrollBar_vehiclesGraph_Scroll(null, null);
            }
        }

        [Fact]
        public void FFTSpectrumMarksTheSearchRangeAndPeak()
        {
            using (FFTSpectrum fft = new FFTSpectrum())
            {
                Series spectrum = fft.Controls.OfType<Chart>().Single().Series[0];
                RadarDeviceInfo rdi = new RadarDeviceInfo();
                rdi.specFFT = Enumerable.Range(0, 4096).Select(i => 3 * i).ToArray();
                rdi.AmpIndexFromDI = 100;
                rdi.AmpIndexToDI = 200;
                rdi.AmpIndexDetectDI = 198;
                fft.UpdateChart(rdi);

                // 4096 bins give 4095 points. Point i carries X = i + 1 and Y = specFFT[i], so
                // point 10 is (11, 30) and the last bin is not plotted.
                Assert.Equal(4095, spectrum.Points.Count);
                Assert.Equal(11, spectrum.Points[10].XValue);
                Assert.Equal(30, spectrum.Points[10].YValues[0]);
                // With from = 100, to = 200 and detect = 198, the checked points are red within
                // two of from (98 to 102), green within two of detect (196 to 200), and red at
                // 201, which is inside the two around to but past the green.
                Assert.True(spectrum.Points[97].Color.IsEmpty);
                Assert.Equal("Red", spectrum.Points[98].Color.Name);
                Assert.Equal("Red", spectrum.Points[102].Color.Name);
                Assert.Equal("Green", spectrum.Points[196].Color.Name);
                Assert.Equal("Green", spectrum.Points[200].Color.Name);
                Assert.Equal("Red", spectrum.Points[201].Color.Name);

                // A null spectrum leaves the previous points in place.
                rdi.specFFT = null;
                fft.UpdateChart(rdi);
                Assert.Equal(4095, spectrum.Points.Count);
            }
        }

        [Fact]
        public void FFTSpectrumSavesTheSpectrumAsCsv()
        {
            using (FFTSpectrum fft = new FFTSpectrum())
            {
                RadarDeviceInfo rdi = new RadarDeviceInfo();
                rdi.specFFT = Enumerable.Range(0, 4096).Select(i => 3 * i).ToArray();
                fft.UpdateChart(rdi);

                string csv = Path.GetTempFileName();
                fft.SaveCsv(csv);
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal(4095, lines.Length);
                // Each line is "X,Y" for one point. The last line, 4095,12282, is bin 4094 with
                // value 3 × 4094.
                Assert.Equal("1,0", lines[0]);
                Assert.Equal("4095,12282", lines[4094]);
            }
        }
    }
}
