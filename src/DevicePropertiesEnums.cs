/*
 * Holds the choice lists for the device settings as enums. Each member's Description attribute
 * carries its display text, which may differ from the member name, as "Modbus RTU" does for
 * modbus_rtu. A member's underlying value is its position in the list, not the quantity it names.
 */
using System.ComponentModel;
namespace NorreRen
{
    /// <summary>
    /// Each rate is the member's position, not the rate itself: e1200 is 0, e9600 is 3 and e115200
    /// is 7.
    /// </summary>
    public enum BaudRateE
    {
        [Description("1200")] e1200,
        [Description("2400")] e2400,
        [Description("4800")] e4800,
        [Description("9600")] e9600,
        [Description("19200")] e19200,
        [Description("38400")] e38400,
        [Description("57600")] e57600,
        [Description("115200")] e115200
    }
    public enum SpeedUnitsE
    {
        [Description("km/h")] kmh,
        [Description("mph")] mph
    }
    public enum DataProtocolE
    {
        [Description("NMEA")] nmea,
        [Description("SDI-12")] sdi12
    }
    public enum DataProtocol485E
    {
        [Description("HS")] hs,
        [Description("Modbus RTU")] modbus_rtu,
        [Description("Ralsatra")] ralsatra
    }
    public enum SendFrequencyE { normal }
    public enum VehicleDetectionE
    {
        [Description("Incoming")] incoming,
        [Description("Outgoing")] outgoing
    }
    public enum AlarmConfigE { off }
    public enum CANSpeedE { normal }
    public enum FilterEnabledE { disabled, enabled }
    public enum FilterTypeE
    {
        [Description("Average")] average
    }
    public enum OrientationE
    {
        [Description("Normal")] normal
    }
    public enum MeasurementTypeE
    {
        [Description("Level (mm)")] level,
        [Description("Speed (mm/s)")] speed,
        [Description("Discharge (l/s)")] discharge
    }
    public enum AlarmAnalogWiringE
    {
        [Description("Standard")] standard
    }
    public enum ParityE
    {
        [Description("None")] none,
        [Description("Odd")] odd,
        [Description("Even")] even
    }
    public enum StopbitsE
    {
        /// <summary>
        /// The underscore is there only because a C# identifier cannot begin with a digit; the
        /// Description holds the digit itself.
        /// </summary>
        [Description("1")] _1,
        [Description("2")] _2
    }
}
