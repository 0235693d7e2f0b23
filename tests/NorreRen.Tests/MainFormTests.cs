/*
 * Drives MainForm against a RadarDevice created with 1200. The tests check that readings reach the
 * graph and the WL2 window, and that edits made through property descriptors or the channel
 * profile editor reappear in the answers the device records. A third test uses
 * ChannelProfileEditor alone, through a subclass that turns real-unit coordinates into mouse
 * gestures.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
                // The accepted range is 1200 plus or minus five percent, 1140 to 1260.
                Assert.InRange(int.Parse(form.wl2.Speed), 1140, 1260);
                Assert.Equal("Incoming", form.wl2.WaterSpeed);

                // The value goes in as a uint through the same descriptor a property grid would
                // use, and WriteConfig then sends it.
                new CustomPropertyTab().GetProperties(form.adminParams)["NoiseTHLD"].SetValue(form.adminParams, 777u);
                form.WriteConfig();
                Assert.Equal(777u, ((AdminParams)form.adminParams).NoiseTHLD);
                // The fourth semicolon-separated field of the first recorded answer is expected to
                // hold the new value.
                Assert.Equal("777", device.ReadAnswers()[0].Split(';')[3]);
            }
        }

        [Fact]
        public void WriteSendsTheEditedChannelProfile()
        {
            RadarDevice device = new RadarDevice(1200);
            using (MainForm form = new MainForm(device))
            {
                Assert.True(form.channelEditor.SetChannelWidth(14));
                form.WriteFlowParams();
                // In the editor test, width 12 gives a last offset of 1200, so width 14 is
                // expected to end the third answer with 1400.
                Assert.EndsWith(",400,1400", device.ReadAnswers()[2]);
            }
        }

        [Fact]
        public void ChannelProfileEditorKeepsTheProfileAndChecksTheWidth()
        {
            FlowParams fp = new FlowParams { radarHeight = 400, radarXOffset = 250, numPoints = 3 };
            new short[] { 300, 350, 300 }.CopyTo(fp.pointHeight, 0);
            new ushort[] { 0, 400, 800 }.CopyTo(fp.pointOffset, 0);
            using (ClickedEditor editor = new ClickedEditor())
            {
                editor.SetFlowParams(fp);
                Assert.True(fp.Equals(editor.GetFlowParams()));

                // Both widths are refused and the last offset stays 800; width 12 is then accepted
                // and moves it to 1200, a hundred offset units per width unit.
                Assert.False(editor.SetChannelWidth(5));
                Assert.False(editor.SetChannelWidth(3));
                Assert.Equal(800, editor.GetFlowParams().pointOffset[2]);
                Assert.True(editor.SetChannelWidth(12));
                Assert.Equal(1200, editor.GetFlowParams().pointOffset[2]);

                // Coordinates use the width's units: double-clicking (12, 1) at the far end keeps
                // three points, while (4.1, 0.5) near offset 400 removes that point and leaves
                // offsets 0 and 1200.
                editor.DoubleClickAt(12, 1);
                Assert.Equal(3, editor.GetFlowParams().numPoints);
                editor.DoubleClickAt(4.1f, 0.5f);
                Assert.Equal(new ushort[] { 0, 1200 }, editor.GetFlowParams().pointOffset.Take(2));
                Assert.Equal(2, editor.GetFlowParams().numPoints);
            }
        }

        private class ClickedEditor : ChannelProfileEditor
        {
            public void DoubleClickAt(float x, float y)
            {
                // The private pixel converter is reached by reflection, so renaming it or changing
                // its parameters breaks this helper only at run time.
                Point p = (Point)typeof(ChannelProfileEditor).GetMethod("GetPointFromRealCoordinates",
                    BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { x, y });
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0);
                // The events replay a real double-click in order (move, press, double-click,
                // release), each with a click count of 2.
                OnMouseMove(e);
                OnMouseDown(e);
                OnMouseDoubleClick(e);
                OnMouseUp(e);
            }
        }
    }
}
