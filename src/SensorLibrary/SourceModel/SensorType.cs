namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines sensor type.
    /// </summary>
    public enum SensorType
    {
        /// <summary>
        /// The sensor has no sensor type.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has a custom sensor type.
        /// </summary>
        Custom,

        /// <summary>
        /// The sensor has an electrical sensor type.
        /// </summary>
        Electrical,

        /// <summary>
        /// The sensor has a temperature sensor type.
        /// </summary>
        Temperature
    }
}
