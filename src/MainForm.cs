/*
 * Builds the MDI main window around a RadarDevice. On construction it reads the device's answers,
 * sorts them into an AdminParams and a FlowParams for the channel editor, and opens four child
 * windows. A 500 ms timer polls readings and pushes them into the speed graph, the spectrum and
 * the WL2 property object. The settings child switches its PropertyGrid between three objects by
 * combo index, and its Write button sends the admin config and reads the answer back. The channel
 * child mirrors the editor's selected point in four text boxes: Apply pushes their values back,
 * and Write sends the whole profile and warns about answer lines that FlowParams rejects.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NorreRen
{
    /// <summary>
    /// The main window. The surface velocity and spectrum windows, the settings grid and the
    /// channel profile editor open as MDI children and show what the radar sensor answers.
    /// </summary>
    public class MainForm : Form
    {
        private readonly RadarDevice device;
        internal readonly TargetsGraph targetsGraph = new TargetsGraph();
        private readonly FFTSpectrum fftSpectrum = new FFTSpectrum();
        internal readonly DevicePropertiesWL2 wl2 = new DevicePropertiesWL2();
        private readonly DevicePropertiesLX lx = new DevicePropertiesLX();
        /// <summary>
        /// AdminParams is a struct: the grid edits this boxed copy, and Write sends it.
        /// </summary>
        internal object adminParams;
        private readonly PropertyGrid grid = new PropertyGrid();
        private readonly ComboBox gridChoice = new ComboBox();
        internal readonly ChannelProfileEditor channelEditor = new ChannelProfileEditor();
        private readonly TextBox xBox = new TextBox(), yBox = new TextBox(), kBox = new TextBox(), widthBox = new TextBox();
        private readonly Timer readingsTimer = new Timer();

        public MainForm(RadarDevice device)
        {
            this.device = device;
            Text = "NorreRen";
            IsMdiContainer = true;
            ClientSize = new Size(1280, 800);

            AdminParams admin = new AdminParams();
            FlowParams flowParams = new FlowParams();
            // Each answer line goes to exactly one parser: lines starting with "#config" go to
            // AdminParams.FromResponse, and every other line goes to FlowParams.ParseLine, whose
            // result is ignored here.
            foreach (string line in device.ReadAnswers())
            {
                if (line.StartsWith("#config"))
                    admin.FromResponse(line);
                else
                    flowParams.ParseLine(line);
            }
            // Boxing happens only after parsing. AdminParams is a struct, so boxing it before the
            // loop would store the still-empty value.
            adminParams = admin;
            channelEditor.SetFlowParams(flowParams);

            Form settings = new Form { Text = "Settings", ClientSize = new Size(400, 500) };
            grid.Dock = DockStyle.Fill;
            grid.PropertyTabs.AddTabType(typeof(CustomPropertyTab));
            gridChoice.Dock = DockStyle.Top;
            gridChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            // The item order must match the array that ShowSettings indexes by SelectedIndex: 0 is
            // WL2, 1 is LX, 2 is Admin.
            gridChoice.Items.AddRange(new object[] { "WL2", "LX", "Admin" });
            gridChoice.SelectedIndexChanged += (s, e) => ShowSettings();
            Button write = new Button { Text = "Write", Dock = DockStyle.Bottom };
            write.Click += (s, e) => WriteConfig();
            settings.Controls.AddRange(new Control[] { grid, gridChoice, write });

            Form channel = new Form { Text = "Channel Profile", ClientSize = new Size(520, 360) };
            channelEditor.Dock = DockStyle.Fill;
            channelEditor.pointSelectionChangeEventHandler += ShowPoint;
            FlowLayoutPanel boxes = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            Button apply = new Button { Text = "Apply" };
            apply.Click += (s, e) => ApplyPoint();
            Button writeProfile = new Button { Text = "Write" };
            writeProfile.Click += (s, e) => WriteFlowParams();
            foreach (TextBox box in new[] { xBox, yBox, kBox, widthBox })
                box.Width = 60;
            boxes.Controls.AddRange(new Control[] { new Label { Text = "X", AutoSize = true }, xBox,
                new Label { Text = "Y", AutoSize = true }, yBox, new Label { Text = "k", AutoSize = true }, kBox,
                new Label { Text = "Width", AutoSize = true }, widthBox, apply, writeProfile });
            channel.Controls.AddRange(new Control[] { channelEditor, boxes });
            // Fills the boxes before any point is picked, with zero for x, y and k and the
            // editor's current width, so Apply has numbers to parse from the start.
            ShowPoint(channelEditor, new ChannelProfileEditor.PointSelectionChangeEventArgs(0, 0, 0, false, false, channelEditor.GetChannelWidth()));

            targetsGraph.ClearChart(true);
            // One read before the timer starts fills the charts at once. Setting SelectedIndex
            // from -1 to 0 raises SelectedIndexChanged, which puts WL2 in the grid.
            ReadReadings();
            gridChoice.SelectedIndex = 0;
            readingsTimer.Interval = 500;
            readingsTimer.Tick += (s, e) => ReadReadings();
            readingsTimer.Start();

            foreach (Form child in new Form[] { targetsGraph, fftSpectrum, settings, channel })
            {
                child.MdiParent = this;
                child.Show();
            }
            // Tiling waits for Shown so that it uses the main window as it is first displayed,
            // with all four children open.
            Shown += (s, e) => LayoutMdi(MdiLayout.TileVertical);
        }

        private void ShowSettings()
        {
            // The array is built again on every call, so the grid always gets the current
            // adminParams box, which WriteConfig replaces.
            grid.SelectedObject = new object[] { wl2, lx, adminParams }[gridChoice.SelectedIndex];
        }

        /// <summary>
        /// Sends the edited settings to the sensor and shows what it answers.
        /// </summary>
        internal void WriteConfig()
        {
            // Unboxes a copy, fills it from the sensor's answer to the request built from the
            // edited values, and boxes it again. Because the copy is a struct, the grid would keep
            // the old values without the reassignment.
            AdminParams admin = (AdminParams)adminParams;
            admin.FromResponse(device.Request(admin.ToRequest()));
            adminParams = admin;
            ShowSettings();
        }

        internal void ReadReadings()
        {
            RadarDeviceInfo rdi = device.ReadReadings();
            // Only the last reading of each batch reaches WL2, and an empty list leaves its speed
            // unchanged. The lists are read before UpdateChart, which, as ChartTests checks,
            // empties both of them.
            if (rdi.velocity.Count > 0)
                wl2.SetSpeed(rdi.velocity.Last().Data);
            if (rdi.averageVelocity.Count > 0)
                wl2.SetAverageSpeed(rdi.averageVelocity.Last().Data);
            // Readings are divided by the 1000, so 1500 mm/s plots as 1.5, as ChartTests asserts.
            targetsGraph.UpdateChart(rdi, 1000);
            fftSpectrum.UpdateChart(rdi);
            // Refreshing resets the grid's selection, so not while the user works in it.
            if (!grid.ContainsFocus)
                grid.Refresh();
        }

        private void ShowPoint(object source, ChannelProfileEditor.PointSelectionChangeEventArgs e)
        {
            xBox.Text = e.x.ToString();
            yBox.Text = e.y.ToString();
            kBox.Text = e.k.ToString();
            widthBox.Text = e.channelWidth.ToString();
        }

        private void ApplyPoint()
        {
            float x, y, k, width;
            // All four boxes must parse before anything changes, so one bad box leaves the editor
            // untouched. float.TryParse reads the text in the current culture.
            if (!float.TryParse(xBox.Text, out x) || !float.TryParse(yBox.Text, out y)
                || !float.TryParse(kBox.Text, out k) || !float.TryParse(widthBox.Text, out width))
            {
                Refuse("Not a number");
                return;
            }
            channelEditor.setCoordinatesOfSelectedPoint(x, y, k);
            // The width is sent only when it differs from the editor's. If the editor refuses it,
            // Refuse puts the editor's width back in the box.
            if (width != channelEditor.GetChannelWidth() && !channelEditor.SetChannelWidth(width))
                Refuse("Channel width refused");
        }

        /// <summary>
        /// Sends the edited channel profile to the sensor and warns of an answer it does not accept.
        /// </summary>
        internal void WriteFlowParams()
        {
            FlowParams flowParams = channelEditor.GetFlowParams();
            // Each answer line is checked with ParseLine on the profile just sent. Every line that
            // returns false gets its own warning box.
            foreach (string line in device.WriteFlowParams(flowParams))
            {
                if (!flowParams.ParseLine(line))
                    Refuse(line);
            }
        }

        private void Refuse(string message)
        {
            MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Every warning resets the width box to the editor's width, including "Not a number"
            // and rejected answer lines.
            widthBox.Text = channelEditor.GetChannelWidth().ToString();
        }
    }
}
