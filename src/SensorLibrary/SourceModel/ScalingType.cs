namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the type of scaling the sensor has.
    /// </summary>
    public enum ScalingType
    {
        /// <summary>
        /// The sensor's scaling type is set to none.
        /// </summary>
        None,

        /// <summary>
        /// The sensor's scaling type is set to two point.
        /// </summary>
        TwoPoint,

        /// <summary>
        /// The sensor's scaling type is set to linear.
        /// </summary>
        Linear,

        /// <summary>
        /// The sensor's scaling type is set to sensitivity.
        /// </summary>
        Sensitivity,

        /// <summary>
        /// The sensor's scaling type is set to polynomial.
        /// </summary>
        Polynomial,

        /// <summary>
        /// The sensor's scaling type is set to table.
        /// </summary>
        Table
    }
}
