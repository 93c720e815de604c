namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the resistance configuration available for the sensor.
    /// </summary>
    public enum ResistanceConfiguration
    {
        /// <summary>
        /// The sensor has no resistance configuration.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has the option of providing two-wire as its resistance configuration.
        /// </summary>
        TwoWire,

        /// <summary>
        /// The sensor has the option of providing three-wire as its resistance configuration.
        /// </summary>
        ThreeWire,

        /// <summary>
        /// The sensor has the option of providing four-wire as its resistance configuration.
        /// </summary>
        FourWire
    }
}
