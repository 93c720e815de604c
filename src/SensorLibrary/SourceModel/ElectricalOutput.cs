namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the electrical output type(s) of the sensor.
    /// </summary>
    public enum ElectricalOutput
    {
        /// <summary>
        /// The sensor has no electrical output type.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has voltage as the electrical output type.
        /// </summary>
        Voltage,

        /// <summary>
        /// The sensor has current as the electrical output type.
        /// </summary>
        Current,

        /// <summary>
        /// The sensor has resistance as the electrical output type.
        /// </summary>
        Resistance,

        /// <summary>
        /// The sensor has bridge as the electrical output type.
        /// </summary>
        Bridge,

        /// <summary>
        /// The sensor has encoder as the electrical output type.
        /// </summary>
        Encoder
    }
}
