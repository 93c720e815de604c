namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the sensor excitation type.
    /// </summary>
    public enum ExcitationType
    {
        /// <summary>
        /// The sensor has no excitation type.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has dc voltage as its excitation.
        /// </summary>
        DCVoltage,

        /// <summary>
        /// The sensor has dc current as its excitation.
        /// </summary>
        DCCurrent,

        /// <summary>
        /// The sensor has ac voltage as its excitation.
        /// </summary>
        ACVoltage,

        /// <summary>
        /// The sensor has ac current as its excitation.
        /// </summary>
        ACCurrent
    }
}
