/*
 * Holds one radar device's readings and settings for a property grid, with attributes on each
 * public property giving its category, label, help text and, for enums, CustomEnumConverter as the
 * text converter. Readings such as firmware, gain, tilt, speed, level and discharge are pushed in
 * through the Set methods and shown through getter-only properties that format them. Settings are
 * plain get/set properties over private fields. The qos, qos2 and LevelSensorConnected values are
 * public fields, so a property-only reflection scan such as CustomPropertyTab's does not list
 * them.
 */
using System;
using System.ComponentModel;
namespace NorreRen
{
    public class DeviceProperties
    {
        // Basic info
        private String firmwareVersion;
        private String pgaGain;
        private BaudRateE baudRate;
        private SpeedUnitsE speedUnits;
        private DataProtocolE dataProtocol;
        private DataProtocol485E dataProtocol485;
        private SendFrequencyE sendFrequency;
        private VehicleDetectionE vehicleDetection;
        private int pgaLevel;
        private int sensitivityLevel;
        private AlarmConfigE alarm1;
        private AlarmConfigE alarm2;
        private int speedLimit;
        private int canAddress;
        private CANSpeedE canSpeed;
        private int tiltAngle;
        /// <summary>
        /// Starts empty so Speed and WaterSpeed show "-" until SetSpeed is called; both getters
        /// read the text as a sign character followed by the number, e.g. "+1.20".
        /// </summary>
        private String speed = "";
        private String averageSpeed;
        private FilterEnabledE filterEnabled;
        private FilterTypeE filterType;
        private int filterLen;
        private OrientationE orientation;
        private Boolean angleCompensation;
        /// <summary>
        /// Quality codes read by the QoS and QoS2 properties; an unset field is 0, which displays
        /// as "Excellent".
        /// </summary>
        public int qos;
        public int qos2;
        private int waterLevel;
        private int waterDischarge;
        /// <summary>
        /// Read by CustomPropertyDescriptor: on a DevicePropertiesWL2, the value 2 makes A420Max
        /// read-only.
        /// </summary>
        public int LevelSensorConnected;
        /// <summary>
        /// These store raw integers; the WaterLevel and WaterDischarge properties append the units
        /// when displayed.
        /// </summary>
        public void SetWaterLevel(int wl) { waterLevel = wl; }
        public void SetWaterDischarge(int wd) { waterDischarge = wd; }
        /// <summary>
        /// Only "nmea" and "sdi12" are recognised, compared case-sensitively; any other text keeps
        /// the current value.
        /// </summary>
        public void SetDataProtocol(string dp) { if (dp == "nmea") dataProtocol = DataProtocolE.nmea; if (dp == "sdi12") dataProtocol = DataProtocolE.sdi12;  }
        /// <summary>
        /// Only "hs", "modbus_rtu" and "ralsatra" are recognised; other text keeps the current
        /// value.
        /// </summary>
        public void SetDataProtocol485(string dp) { if (dp == "hs") dataProtocol485 = DataProtocol485E.hs; if (dp == "modbus_rtu") dataProtocol485 = DataProtocol485E.modbus_rtu; if (dp == "ralsatra") dataProtocol485 = DataProtocol485E.ralsatra; }
        /// <summary>
        /// Several of these setters feed getter-only properties below, which the grid shows as
        /// read-only because CustomPropertyDescriptor treats a property without a setter as
        /// read-only.
        /// </summary>
        public void SetFirmwareVersion(String fv) { firmwareVersion = fv; }
        public void SetPGAGain(String pg) { pgaGain = pg; }
        public void SetTilt(int tilt) { tiltAngle = tilt; }
        public void SetSpeed(String s) { speed = s; }
        public void SetAverageSpeed(String s) { averageSpeed = s; }
        public void SetFilterEnabled(FilterEnabledE fe) { filterEnabled = fe; }
        public void SetFilterType(FilterTypeE ft) { filterType = ft; }
        public void SetFilterLen(int fl) { filterLen = fl; }
        public void SetOrientation(OrientationE o) { orientation = o; }
        public void SetAngleCompensation(Boolean a) { angleCompensation = a; }
        /// <summary>
        /// Repaint asks the grid to repaint after this value changes; the read-only readings use
        /// it, while editable settings use None or no RefreshProperties at all.
        /// </summary>
        [Category("Basic Info"),
         DisplayName("Firmware version"),
         Description("Displays the version of the firmware loaded on the radar module."),
         RefreshProperties(RefreshProperties.Repaint)]
        public String FirmwareVersion { get { return firmwareVersion; }  }
        [Category("Basic Info"),
        DisplayName("PGA gain"),
        Description("Displays the current gain level of the integrated signal amplifier."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String PGAGain { get { return pgaGain; } }
        [Category("Basic Info"),
        DisplayName("Tilt angle"),
        Description("Displays the forward tilt angle of the radar sensor. The reported flow speed is cosine-corrected using this angle."),
        RefreshProperties(RefreshProperties.Repaint)]
        public int TiltAngle { get { return tiltAngle; } }
        /// <summary>
        /// Drops the sign character: "+1.20" shows "1.20", while "" or a lone "+" shows "-".
        /// </summary>
        [Category("Basic Info"),
        DisplayName("Measured speed"),
        Description("The flow speed measured by the sensor."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String Speed { get { return speed.Length > 1 ? speed.Substring(1) : "-"; } }
        [Category("Basic Info"),
        DisplayName("Average speed"),
        Description("The filtered flow speed."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String AverageSpeed { get { return averageSpeed; } }
        /// <summary>
        /// A leading '+' shows "Incoming" and any other first character, e.g. '-', shows
        /// "Outgoing"; empty text shows "-".
        /// </summary>
        [Category("Basic Info"),
        DisplayName("Flow direction"),
        Description("The detected flow direction."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String WaterSpeed { get { return speed.Length > 0 ? (speed[0].Equals('+') ? "Incoming" : "Outgoing") : "-"; } }
        /// <summary>
        /// Example: a stored level of 350 displays as "350 mm".
        /// </summary>
        [Category("Basic Info"),
        DisplayName("Water level"),
        Description("The detected water level."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String WaterLevel { get { return waterLevel.ToString() + " mm"; } }
        [Category("Basic Info"),
        DisplayName("QoS - angle, vibrations"),
        Description("The QoS estimate based on sensor tilt angle and vibrations."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String QoS
        {
            get
            {
                // Codes 0 to 3 map to four grades; any other code, e.g. -1 or 4, shows "N/A".
                switch (qos)
                {
                    case 0:
                        return "Excellent";
                    case 1:
                        return "Good";
                    case 2:
                        return "Low";
                    case 3:
                        return "Unacceptable";
                    default:
                        return "N/A";
                }
            }
        }
        [Category("Basic Info"),
        DisplayName("QoS - signal"),
        Description("The QoS estimate based on radar signal analysis."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String QoS2
        {
            get
            {
                // Has only three grades, so code 3, which QoS shows as "Unacceptable", shows "N/A"
                // here.
                switch (qos2)
                {
                    case 0:
                        return "Excellent";
                    case 1:
                        return "Good";
                    case 2:
                        return "Low";
                    default:
                        return "N/A";
                }
            }
        }
        /// <summary>
        /// Example: a stored discharge of 42 displays as "42 l/s".
        /// </summary>
        [Category("Basic Info"),
        DisplayName("Water discharge"),
        Description("The calculated water discharge."),
        RefreshProperties(RefreshProperties.Repaint)]
        public String WaterDischarge { get { return waterDischarge.ToString() + " l/s"; } }
        // 1) Communication
        [Category("Communication"),
        DisplayName("Serial baud rate"),
        Description("The baud rate used for all serial port communication with the radar module."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public BaudRateE BaudRate { get { return baudRate; } set { baudRate = value; } }
        /// <summary>
        /// Labelled "Serial number" in the grid and described as the RS-485 device identifier; the
        /// value is stored with no range check.
        /// </summary>
        [Category("Communication"),
        DisplayName("Serial number"),
        Description("The device identifier used on RS-485 interface."),
        RefreshProperties(RefreshProperties.None)]
        public int CANAddress { get { return canAddress; } set { canAddress = value; } }
        /// <summary>
        /// CustomEnumConverter makes the grid show and accept each member's description text rather
        /// than its name.
        /// </summary>
        [Category("Communication"),
        DisplayName("Protocol (RS-232)"),
        Description("The protocol used over RS-232 for data communication. Default is NMEA."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public DataProtocolE DataProtocol { get { return dataProtocol; } set { dataProtocol = value; } }
        [Category("Communication"),
        DisplayName("Protocol (RS-485)"),
        Description("The protocol used over RS-485 for data communication. Default is HS."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public DataProtocol485E DataProtocol485 { get { return dataProtocol485; } set { dataProtocol485 = value; } }

        /// <summary>
        /// Speed units and orientation carry no RefreshProperties attribute, unlike the
        /// Communication settings.
        /// </summary>
        [Category("Misc."),
        DisplayName("Speed units"),
        Description("Select whether the radar module outputs the speed in km/h or mph units. "),
        TypeConverter(typeof(CustomEnumConverter))]
        public SpeedUnitsE SpeedUnits { get { return speedUnits; } set { speedUnits = value; } }

        [Category("Misc."),
        DisplayName("Device orientation"),
        Description("Configure how the radar device is oriented (side-tilt). "),
        TypeConverter(typeof(CustomEnumConverter))]
        public OrientationE Orientation { get { return orientation; } set { orientation = value; } }

        
        // 3) Detection
        [Category("Detection"),
        DisplayName("Direction filter"),
        Description("Select the direction of detected objects."),
        TypeConverter(typeof(CustomEnumConverter))]
        public VehicleDetectionE VehicleDetection { get { return vehicleDetection; } set { vehicleDetection = value; } }
        /// <summary>
        /// Shown as a true/false choice; it can also be set through SetAngleCompensation.
        /// </summary>
        [Category("Detection"),
        DisplayName("Angle compensation"),
        Description("Activate/deactivate automatic angle compensation.")]
        public Boolean AngleCompensation { get { return angleCompensation; } set { angleCompensation = value; } }
        /// <summary>
        /// PGA level and sensitivity are unrestricted integers here; no range is enforced when set.
        /// </summary>
        [Category("Detection"),
        DisplayName("PGA level"),
        Description("Select the PGA level.")]
        public int PGALevel { get { return pgaLevel; } set { pgaLevel = value; } }
        [Category("Detection"),
        DisplayName("Sensitivity level"),
        Description("Configure the radar sensitivity level - more sensitivity will detect farther objects.")]
        public int SensitivityLevel { get { return sensitivityLevel; } set { sensitivityLevel = value; } }
        /// <summary>
        /// FilterType and FilterLength can be changed in the grid and also set through
        /// SetFilterType and SetFilterLen.
        /// </summary>
        [Category("Averaging"),
        DisplayName("Filter type"),
        Description("Set the data filtering algorithm."),
        TypeConverter(typeof(CustomEnumConverter))]
        public FilterTypeE FilterType { get { return filterType; } set { filterType = value; } }
        [Category("Averaging"),
        DisplayName("Filter length"),
        Description("Set the filtering window length.")]
        public int FilterLength { get { return filterLen; } set { filterLen = value; } }
    }
}
