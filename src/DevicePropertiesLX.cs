/*
 * Holds one device's identity, communication settings, measurement readings and tuning parameters
 * as public fields, and exposes each one through an attribute-decorated wrapper property so that a
 * PropertyGrid-style editor can group them by category and show friendly names and descriptions.
 * Values that describe the device or its readings have getters only, so an editor shows them
 * read-only. Communication and tuning values have setters that write straight into the backing
 * field. Code that fills or reads the object can use either the fields or the wrappers, because
 * both refer to the same storage.
 */
using System;
using System.IO.Ports;

using System.Windows.Forms;

using System.ComponentModel;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using WeifenLuo.WinFormsUI.Docking;

using System.IO.Compression;
#pragma warning disable 0168
#pragma warning disable 0219

namespace NorreRen
{
    /// <summary>
    /// Each wrapper property is named after its field with a leading A and keeps no state of its
    /// own, so a value written directly to a field shows up at once through its wrapper.
    /// </summary>
    public class DevicePropertiesLX {
        /// <summary>
        /// Has no initializer, so it stays null until assigned, and AfirmwareVersion returns null
        /// until then.
        /// </summary>
        public string firmwareVersion;

        /// <summary>
        /// Both serial links start at the e9600 member until another value is assigned.
        /// </summary>
        public BaudRateE baudRate232 = BaudRateE.e9600;

        public BaudRateE baudRate485 = BaudRateE.e9600;
        /// <summary>
        /// Has no initializer, so it starts at the enum's default value rather than a chosen
        /// setting.
        /// </summary>
        public ParityE parity485;
        public StopbitsE stopbits485 = StopbitsE._1;

        /// <summary>
        /// These numeric fields have no initializers and start at zero until the object is filled.
        /// </summary>
        public int modbusAddress;
        public int deviceType;
        public float measurementFrequency;
        public float levelRange;
        public float levelResolution;
        public float waterLevel;
        public float averageWaterLevel;
        public double correction;
        public double deadzoneMin;
        public double deadzoneMax;
        /// <summary>
        /// Both 4-20 mA bounds are in metres, the same unit as the deadzone values, and nothing
        /// here checks that _420min is below _420max.
        /// </summary>
        public double _420min;//in m
        public double _420max;//in m
        public double IRconstant;
        public int amplitudeThreshold;
        public int filterLen;
        public int RX_gain;

        /// <summary>
        /// Only the device type and firmware version request a Repaint refresh, so a change to
        /// either makes the grid redraw its other rows. Every other property uses None.
        /// </summary>
        [CategoryAttribute("Basic Information"),
        DisplayName("Device Type"),
        DescriptionAttribute("Device Type"),
        RefreshProperties(RefreshProperties.Repaint)]
        public int AdeviceType
        {
            get { return this.deviceType; }
        }

        [CategoryAttribute("Basic Information"),
        DisplayName("Firmware Version"),
        DescriptionAttribute("Firmware version of the device"),
        RefreshProperties(RefreshProperties.Repaint)]
        public string AfirmwareVersion
        {
            get { return this.firmwareVersion; }
        }

        [Category("Basic Information"),
        DisplayName("Antenna RX gain"),
        Description("Antenna RX gain"),
        RefreshProperties(RefreshProperties.None)]
        public int ARX_gain
        {
            get { return this.RX_gain; }
        }
                        
        /// <summary>
        /// The enum-typed communication properties use CustomEnumConverter to display and parse
        /// their values instead of the enum's default converter.
        /// </summary>
        [Category("Communication"),
        DisplayName("Serial baud rate"),
        Description("The baud rate used for serial communication over RS232"),
        RefreshProperties(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public BaudRateE AbaudRate232
        {
            get { return this.baudRate232; }
            set { this.baudRate232 = value; }
        }

        [Category("Communication"),
        DisplayName("RS485 baud rate"),
        Description("The baud rate used for serial communication over RS485"),
        RefreshProperties(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public BaudRateE AbaudRate485
        {
            get { return this.baudRate485; }
            set { this.baudRate485 = value; }
        }

        [Category("Communication"),
        DisplayName("RS485 parity"),
        Description("The settings used for serial communication over RS485"),
        RefreshProperties(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public ParityE Aparity485
        {
            get { return this.parity485; }
            set { this.parity485 = value; }
        }

        [Category("Communication"),
        DisplayName("RS485 stopbits"),
        Description("The settings used for serial communication over RS485"),
        RefreshProperties(RefreshProperties.None)]
        [TypeConverter(typeof(CustomEnumConverter))]
        public StopbitsE Astopbits485
        {
            get { return this.stopbits485; }
            set { this.stopbits485 = value; }
        }

        /// <summary>
        /// The setter stores any int, so any range check on the Modbus address has to happen where
        /// the value is sent to the device.
        /// </summary>
        [Category("Communication"),
        DisplayName("Modbus address"),
        Description("Modbus address"),
        RefreshProperties(RefreshProperties.None)]
        public int AmodbusAddress
        {
            get { return this.modbusAddress; }
            set { this.modbusAddress = value; }
        }

        /// <summary>
        /// The four Measurement properties are read-only views of values the device reports. The
        /// level range is labelled in millimetres, while the deadzone and 4-20 mA values are
        /// described in metres.
        /// </summary>
        [Category("Measurement"),
        DisplayName("Level range [mm]"),
        Description("Maximum Level Range"),
        RefreshProperties(RefreshProperties.None)]

        public float AlevelRange
        {
            get { return this.levelRange; }
        }

        [Category("Measurement"),
        DisplayName("Measurement frequency [Hz]"),
        Description("Number of measurements taken in a second"),
        RefreshProperties(RefreshProperties.None)]

        public float AmeasurementFrequency
        {
            get { return this.measurementFrequency; }
        }

        [Category("Measurement"),
        DisplayName("Water level"),
        Description("Current Water Level"),
        RefreshProperties(RefreshProperties.None)]

        public float AwaterLevel
        {
            get { return this.waterLevel; }
        }

        [Category("Measurement"),
        DisplayName("Average water level"),
        Description("Average Water Level"),
        RefreshProperties(RefreshProperties.None)]

        public float AaverageWaterLevel
        {
            get { return this.averageWaterLevel; }
        }

        /// <summary>
        /// Correction has no stated unit, and its setter stores any double as given.
        /// </summary>
        [Category("Basic Information"),
        DisplayName("Level correction"),
        Description("Level measurement is corrected using this value"),
        RefreshProperties(RefreshProperties.None)]

        public double Acorrection
        {
            get { return this.correction; }
            set { this.correction = value; }
        }

        /// <summary>
        /// The minimum and maximum have separate setters with no cross-check, so a minimum above
        /// the maximum is stored as entered.
        /// </summary>
        [Category("Basic Information"),
        DisplayName("Deadzone minimum"),
        Description("Deadzone Minimum Value (in m), level measurements under this value will be ignored"),
        RefreshProperties(RefreshProperties.None)]

        public double AdeadzoneMin
        {
            get { return this.deadzoneMin; }
            set { this.deadzoneMin = value; }
        }

        [Category("Basic Information"),
        DisplayName("Deadzone maximum"),
        Description("Deadzone Maximum Value (in m), level measurements over this value will be ignored"),
        RefreshProperties(RefreshProperties.None)]

        public double AdeadzoneMax
        {
            get { return this.deadzoneMax; }
            set { this.deadzoneMax = value; }
        }

        /// <summary>
        /// The 4-20 mA bounds appear under Communication, not Measurement, so the grid shows them
        /// next to the serial and Modbus settings.
        /// </summary>
        [Category("Communication"),
        DisplayName("4-20 mA output minimum level value"),
        Description("Level measurement in (m) which coresponds to 4mA output"),
        RefreshProperties(RefreshProperties.None)]

        public double A420min
        {
            get { return this._420min; }
            set { this._420min = value; }
        }

        [Category("Communication"),
        DisplayName("4-20 mA output maximum level value"),
        Description("Level measurement in (m) which coresponds to 20mA output"),
        RefreshProperties(RefreshProperties.None)]

        public double A420max
        {
            get { return this._420max; }
            set { this._420max = value; }
        }


        /// <summary>
        /// The tuning values from here to the end are writable ints and doubles with no validation,
        /// so zero or negative inputs are kept unchanged.
        /// </summary>
        [Category("Basic Information"),
        DisplayName("Amplitude threshold"),
        Description("Minimum Spectrum Amplitude required for peak to be registered"),
        RefreshProperties(RefreshProperties.None)]

        public int AamplitudeThreshold
        {
            get { return this.amplitudeThreshold; }
            set { this.amplitudeThreshold = value; }
        }

        [Category("Basic Information"),
        DisplayName("Filter length"),
        Description("Filter length for averaging"),
        RefreshProperties(RefreshProperties.None)]

        public int AfilterLen
        {
            get { return this.filterLen; }
            set { this.filterLen = value; }
        }

      
        /// <summary>
        /// The description names an IR filter, but no filtering uses IRconstant in this class. The
        /// class only stores and exposes the value.
        /// </summary>
        [Category("Basic Information"),
        DisplayName("IR constant"),
        Description("Constant used by IR filter"),
        RefreshProperties(RefreshProperties.None)]

        public double AIRconstant
        {
            get { return this.IRconstant; }
            set { this.IRconstant = value; }
        }
    }
}
