/*
 * Extends the device settings with configuration of a primary and a secondary 4-20 mA analog
 * output and of water-level handling: a Manning formula threshold, a calibration offset and a
 * deadzone range. Each is a plain get/set property in the "Misc." category, with enum values shown
 * through CustomEnumConverter. A420Max is the one setting whose editability changes with state:
 * CustomPropertyDescriptor makes it read-only while the inherited LevelSensorConnected field is 2.
 */
using System.ComponentModel;
namespace NorreRen
{
    public class DevicePropertiesWL2 : DeviceProperties
    {
        
        // 2) Misc.
        private MeasurementTypeE measurementType;
        private int a420Min;
        private int a420Max;
        private MeasurementTypeE measurementTypeSec;
        private int a420MinSec;
        private int a420MaxSec;
        private AlarmAnalogWiringE a420secWiring;
        private int aManningLevel;
        private int levelCorrection;
        private int levelDeadzone_min;
        private int levelDeadzone_max;
        /// <summary>
        /// Chooses which measurement drives the output; per the help text, A420Min and A420Max are
        /// then in mm, mm/s or l/s to match.
        /// </summary>
        [Category("Misc."),
        DisplayName("4-20mA Measurement"),
        Description("Select which value will be sent to 4-20 analog output."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public MeasurementTypeE MeasurementType { get { return measurementType; } set { measurementType = value; } }
        /// <summary>
        /// No check keeps A420Min below A420Max; both are stored exactly as entered.
        /// </summary>
        [Category("Misc."),
        DisplayName("4-20mA - Value for 4 mA"),
        Description("The measured value (in mm, mm/s or l/s) that will yield 4 mA output."),
        RefreshProperties(RefreshProperties.None)]
        public int A420Min { get { return a420Min; } set { a420Min = value; } }
        /// <summary>
        /// Becomes read-only in the grid when LevelSensorConnected is 2, even though it keeps its
        /// setter, so code can still assign it.
        /// </summary>
        [Category("Misc."),
        DisplayName("4-20mA - Value for 20 mA"),
        Description("The measured value (in mm, mm/s or l/s) that will yield 20 mA output."),
        RefreshProperties(RefreshProperties.None)]
        public int A420Max { get { return a420Max; } set { a420Max = value; } }
        /// <summary>
        /// The Sec properties mirror the primary output's three settings for the secondary output,
        /// which also has a connection type.
        /// </summary>
        [Category("Misc."),
        DisplayName("Sec. 4-20mA Measurement"),
        Description("Select which value will be sent to secondary 4-20 analog output."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public MeasurementTypeE MeasurementTypeSec { get { return measurementTypeSec; } set { measurementTypeSec = value; } }
        [Category("Misc."),
        DisplayName("Sec. 4-20mA - Value for 4 mA"),
        Description("The measured value (in mm, mm/s or l/s) that will yield 4 mA output."),
        RefreshProperties(RefreshProperties.None)]
        public int A420MinSec { get { return a420MinSec; } set { a420MinSec = value; } }
        [Category("Misc."),
        DisplayName("Sec. 4-20mA - Value for 20 mA"),
        Description("The measured value (in mm, mm/s or l/s) that will yield 20 mA output."),
        RefreshProperties(RefreshProperties.None)]
        public int A420MaxSec { get { return a420MaxSec; } set { a420MaxSec = value; } }
        [Category("Misc."),
        DisplayName("Sec. 4-20mA - Connection type"),
        Description("Select the connection type of the secondary 4-20mA output."),
        RefreshProperties(RefreshProperties.None),
        TypeConverter(typeof(CustomEnumConverter))]
        public AlarmAnalogWiringE A420secWiring { get { return a420secWiring; } set { a420secWiring = value; } }
        /// <summary>
        /// Level below which, per its help text, flow is computed with the Manning formula; the
        /// value is only stored here.
        /// </summary>
        [Category("Misc."),
        DisplayName("Manning Level"),
        Description("Water Level under which Manning formula is used to calculate flow"),
        RefreshProperties(RefreshProperties.None)]
        public int AManningLevel { get { return aManningLevel; } set { aManningLevel = value; } }
        /// <summary>
        /// Offset in millimetres for the measured level; it can be negative, as the field is a
        /// signed int.
        /// </summary>
        [Category("Misc."),
        DisplayName("Level calibration offset (mm)"),
        Description("The calibration offset of measured level, in milimmeters."),
        RefreshProperties(RefreshProperties.None)]
        public int LevelCorrection { get { return levelCorrection; } set { levelCorrection = value; } }
        /// <summary>
        /// The two deadzone bounds are independent ints; nothing here requires the minimum to be
        /// below the maximum.
        /// </summary>
        [Category("Misc."),
        DisplayName("Deadzone minimum (mm)"),
        Description("Deadzone Minimum Value (in mm), level measurements over this value will be ignored"),
        RefreshProperties(RefreshProperties.None)]
        public int LevelDeadzoneMin { get { return levelDeadzone_min; } set { levelDeadzone_min = value; } }
        [Category("Misc."),
        DisplayName("Deadzone maximum (mm)"),
        Description("Deadzone Maximum Value (in mm), level measurements over this value will be ignored"),
        RefreshProperties(RefreshProperties.None)]
        public int LevelDeadzoneMax { get { return levelDeadzone_max; } set { levelDeadzone_max = value; } }
    }
}
