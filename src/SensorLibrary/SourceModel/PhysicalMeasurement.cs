namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the physical measurement the sensor is measuring.
    /// </summary>
    public enum PhysicalMeasurement
    {
        /// <summary>
        /// The sensor doesn't have any physical measurement type.
        /// </summary>
        None,

        /// <summary>
        /// The sensor measures voltage.
        /// </summary>
        Voltage,

        /// <summary>
        /// The sensor measures current.
        /// </summary>
        Current,

        /// <summary>
        /// The sensor measures resistance.
        /// </summary>
        Resistance,

        /// <summary>
        /// The sensor measures temperature.
        /// </summary>
        Temperature,

        /// <summary>
        /// The sensor measures humidity.
        /// </summary>
        Humidity,

        /// <summary>
        /// The sensor measures acceleration.
        /// </summary>
        Acceleration,

        /// <summary>
        /// The sensor measures force.
        /// </summary>
        Force,

        /// <summary>
        /// The sensor measures pressure.
        /// </summary>
        Pressure,

        /// <summary>
        /// The sensor measures strain.
        /// </summary>
        Strain,

        /// <summary>
        /// The sensor measures torque.
        /// </summary>
        Torque,

        /// <summary>
        /// The sensor measures sound pressure.
        /// </summary>
        SoundPressure,

        /// <summary>
        /// The sensor measures linear position.
        /// </summary>
        LinearPosition,

        /// <summary>
        /// The sensor measures linear velocity.
        /// </summary>
        LinearVelocity,

        /// <summary>
        /// The sensor measures angular position.
        /// </summary>
        AngularPosition,

        /// <summary>
        /// The sensor measures angular velocity.
        /// </summary>
        AngularVelocity,

        /// <summary>
        /// The sensor measures frequency.
        /// </summary>
        Frequency
    }
}
