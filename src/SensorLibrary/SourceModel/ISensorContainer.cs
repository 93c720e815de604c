using System;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents a collection of sensor related metadata/properties.
    /// </summary>
    public interface ISensorContainer : ICloneable
    {
        /// <summary>
        /// Gets or sets the sensor type.
        /// </summary>
        SensorType SensorType { get; set; }

        /// <summary>
        /// Gets or sets the sensor subtype.
        /// </summary>
        SensorSubType SensorSubType { get; set; }

        /// <summary>
        /// Gets the sensor template.
        /// </summary>
        ISensorTemplate SensorTemplate { get; }
    }
}
