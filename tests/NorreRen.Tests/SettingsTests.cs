/*
 * Feeds sensor replies, Modbus bytes and display text into the settings and reading classes. The
 * tests then check the parsed fields, the request text sent back, sort order, enum text
 * conversion, and which properties a grid may show or edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorreRen.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AdminParamsReadsTheConfigReplyAndWritesItBack()
        {
            AdminParams p = new AdminParams();
            p.FromResponse("#config:200;100;50;1000;1500;250;10;3;5;60;600;10");
            // The 1500 in the fifth field is expected to come back as 1.5.
            Assert.Equal(1.5f, p.TargetSpeed_dQ);
            // Fields are zero-padded to widths 3,3,3,4,5,5,4,3,4,4,4,4,4,4, and the two fields a
            // twelve-value reply lacks are sent as 0000.
            Assert.Equal("\r\n#set_config=200;100;050;1000;01500;00250;0010;003;0005;0060;0600;0010;0000;0000\r\n", p.ToRequest());

            p.FromResponse("#config:1;2;3;4;2000;500;7;8;9;10;11;12;30;12345");
            // A fourteen-value reply fills the last two fields, and 12345 is written in full even
            // though it is wider than four digits.
            Assert.Equal("\r\n#set_config=001;002;003;0004;02000;00500;0007;008;0009;0010;0011;0012;0030;12345\r\n", p.ToRequest());

            // A reply that is not a config line leaves the earlier values in place.
            p.FromResponse("set_flow_params:OK");
            Assert.Equal(30u, p.CosineCorrectionAngle);
            Assert.Equal(12345u, p.MinimumCutoffSpeed);
        }

        [Fact]
        public void FlowParamsParsesTheSensorLines()
        {
            FlowParams fp = new FlowParams();
            // The flow_params values are, in order, height, X offset, point count and k-point
            // count.
            Assert.True(fp.ParseLine("# flow_params:500,250,3,1"));
            // With 1,3 leading, the two height,offset pairs fill indices 1 and 2, and indices 0
            // and 3 stay zero.
            Assert.True(fp.ParseLine("# flow_points:1,3,40,300,-20,700"));
            Assert.True(fp.ParseLine("# flow_coeffs:0,1,45,600"));
            Assert.True(fp.ParseLine("set_flow_points:OK"));
            // Three values follow 0,2, which is not a whole number of pairs; the line is refused,
            // and index 0 stays zero in the checks below.
            Assert.False(fp.ParseLine("# flow_points:0,2,40,300,45"));
            Assert.False(fp.ParseLine("unknown"));

            Assert.Equal(new[] { 500, 250, 3, 1 }, new[] { fp.radarHeight, fp.radarXOffset, fp.numPoints, fp.numKPoints });
            Assert.Equal(new short[] { 0, 40, -20, 0 }, fp.pointHeight.Take(4));
            Assert.Equal(new ushort[] { 0, 300, 700, 0 }, fp.pointOffset.Take(4));
            Assert.Equal(45, fp.kPointHeight[0]);
            Assert.Equal(600, fp.kCoeffVal[0]);
        }

        [Fact]
        public void FlowParamsReadsTheModbusBlockAndCompares()
        {
            // Words are big-endian, so 0xFFEC is the signed -20. Four arrays of 128 words start at
            // bytes 8, 264, 520 and 776, which makes kCoeffVal[127] the final word of the 1032
            // bytes.
            byte[] data = new byte[1032];
            data[0] = 0x01; data[1] = 0xF4;         // radar height 500
            data[5] = 2;                            // two points
            data[8] = 0xFF; data[9] = 0xEC;         // first height -20
            data[264] = 0x02; data[265] = 0xBC;     // first offset 700
            data[520] = 0x00; data[521] = 0x2D;     // first k height 45
            data[776] = 0x02; data[777] = 0x58;     // first coefficient 600
            FlowParams fp = new FlowParams();
            fp.ParseModbusResponse(data);

            Assert.Equal(500, fp.radarHeight);
            Assert.Equal(2, fp.numPoints);
            Assert.Equal(-20, fp.pointHeight[0]);
            Assert.Equal(700, fp.pointOffset[0]);
            Assert.Equal(45, fp.kPointHeight[0]);
            Assert.Equal(600, fp.kCoeffVal[0]);

            FlowParams same = new FlowParams();
            same.ParseModbusResponse(data);
            Assert.True(fp.Equals(same));
            // Changing only the last coefficient breaks equality, so the comparison reaches the
            // ends of the arrays; any argument that is not a FlowParams gives false.
            same.kCoeffVal[127] = 1;
            Assert.False(fp.Equals(same));
            Assert.False(fp.Equals("not flow params"));
        }

        [Fact]
        public void TargetsSortHighestSpeedFirst()
        {
            List<Target> targets = new[] { 5, 30, -2, 12 }.Select(s => new Target { speed = s }).ToList();
            // Sorting puts the highest speed first, and a target compares as greater than null.
            targets.Sort();
            Assert.Equal(new[] { 30, 12, 5, -2 }, targets.Select(t => t.speed));
            Assert.Equal(1, targets[0].CompareTo(null));
        }

        [Fact]
        public void EnumConverterShowsAndParsesDescriptions()
        {
            CustomEnumConverter converter = new CustomEnumConverter(typeof(MeasurementTypeE));
            // Text output uses the description, while parsing accepts either the description or
            // the member name; any other text throws.
            Assert.Equal("Speed (mm/s)", converter.ConvertTo(null, null, MeasurementTypeE.speed, typeof(string)));
            Assert.Equal(MeasurementTypeE.discharge, converter.ConvertFrom(null, null, "Discharge (l/s)"));
            Assert.Equal(MeasurementTypeE.level, converter.ConvertFrom(null, null, "level"));
            Assert.Throws<ArgumentException>(() => converter.ConvertFrom(null, null, "depth"));
        }

        [Fact]
        public void PropertyTabListsPropertiesAndLocksReadings()
        {
            DevicePropertiesWL2 wl2 = new DevicePropertiesWL2();
            PropertyDescriptorCollection props = new CustomPropertyTab().GetProperties(wl2);
            // Names are matched by case: the field qos is absent while the QoS property is listed,
            // and LevelSensorConnected is hidden.
            Assert.NotNull(props["A420Max"]);
            Assert.NotNull(props["BaudRate"]);
            Assert.Null(props["qos"]);
            Assert.Null(props["LevelSensorConnected"]);

            Assert.False(props["A420Max"].IsReadOnly);
            // Setting the value to 2 locks A420Max but leaves A420Min editable, and QoS is
            // read-only.
            wl2.LevelSensorConnected = 2;
            Assert.True(props["A420Max"].IsReadOnly);
            Assert.False(props["A420Min"].IsReadOnly);
            Assert.True(props["QoS"].IsReadOnly);

            props["A420Min"].SetValue(wl2, 20);
            Assert.Equal(20, wl2.A420Min);
        }

        [Fact]
        public void DevicePropertiesShowReadings()
        {
            DeviceProperties dp = new DeviceProperties();
            // A plus sign shows Incoming and is dropped from the speed, a minus sign shows
            // Outgoing, and empty text shows "-" in both fields.
            dp.SetSpeed("+1.2");
            Assert.Equal("1.2", dp.Speed);
            Assert.Equal("Incoming", dp.WaterSpeed);
            dp.SetSpeed("-3");
            Assert.Equal("Outgoing", dp.WaterSpeed);
            dp.SetSpeed("");
            Assert.Equal("-", dp.Speed);
            Assert.Equal("-", dp.WaterSpeed);

            dp.SetDataProtocol("sdi12");
            // The protocol name in either case ends as sdi12.
            dp.SetDataProtocol("SDI12");
            Assert.Equal(DataProtocolE.sdi12, dp.DataProtocol);

            dp.qos = 3;
            dp.qos2 = 3;
            // The same value 3 maps to different text for the two quality fields.
            Assert.Equal("Unacceptable", dp.QoS);
            Assert.Equal("N/A", dp.QoS2);
        }
    }
}
