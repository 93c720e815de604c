namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines where the sensor excitation originates from.
    /// </summary>
    public enum ExcitationSource
    {
        /// <summary>
        /// The sensor has no excitation.
        /// </summary>
        None,

        /// <summary>
        /// The sensor has either voltage or currrent excitation supplied by the measurement hardware.
        /// For example, LEDs and thermocouples don't require a voltage or current excitation from the measurement hardware, sensors like RTDs and strain gages do. 
        /// </summary>
        Internal,

        /// <summary>
        /// The sensor has either voltage or current excitation supplied by external hardware. 
        /// External refers to excitation that is not a part of a device's channel.
        /// For example, iepe teds sensors don't require a voltage or current excitation from the measurement hardware but have their own excitation from within the sensor.
        /// </summary>
        External
    }
}
