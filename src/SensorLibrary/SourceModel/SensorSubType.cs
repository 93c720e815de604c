namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines sensor subtype.
    /// </summary>
    public enum SensorSubType
    {
        /// <summary>
        /// The sensor has no sensor sub-type.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has a voltage as sensor subtype.
        /// </summary>
        Voltage,

        /// <summary>
        /// The sensor has a current as sensor subtype.
        /// </summary>
        Current,

        /// <summary>
        /// The sensor has a resistance as sensor subtype.
        /// </summary>
        Resistance,

        /// <summary>
        /// The sensor has a thermocouple as sensor subtype.
        /// </summary>
        Thermocouple,

        /// <summary>
        /// The sensor has a RTD as a sensor subtype.
        /// </summary>
        RTD,

        /// <summary>
        /// The sensor has no sensor subtype and is set to custom.
        /// </summary>
        Custom
    }
}
