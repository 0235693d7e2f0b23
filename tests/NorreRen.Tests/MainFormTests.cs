using System.Linq;
using Xunit;

namespace NorreRen.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ReadingsReachTheWindowsAndWriteReachesTheSensor()
        {
            RadarDevice device = new RadarDevice(1200);
            using (MainForm form = new MainForm(device))
            {
                Assert.NotEmpty(form.targetsGraph.Chart().Series[0].Points);
                Assert.InRange(int.Parse(form.wl2.Speed), 1140, 1260);
                Assert.Equal("Incoming", form.wl2.WaterSpeed);

                new CustomPropertyTab().GetProperties(form.adminParams)["NoiseTHLD"].SetValue(form.adminParams, 777u);
                form.WriteConfig();
                Assert.Equal(777u, ((AdminParams)form.adminParams).NoiseTHLD);
                Assert.Equal("777", device.ReadAnswers()[0].Split(';')[3]);
            }
        }
    }
}
