using System;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents a template that defines default property values of its associated sensor container.
    /// </summary>
    public interface ISensorTemplate : ISensorPropertySymbolSupport, ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the template.
        /// </summary>
        /// <value>The name of the template.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the sensor type.
        /// </summary>
        SensorType SensorType { get; }

        /// <summary>
        /// Gets the sensor subtype.
        /// </summary>
        SensorSubType SensorSubType { get; }

        /// <summary>
        /// Gets the sensor type constraints.
        /// </summary>
        ISensorTypeConstraints SensorTypeConstraints { get; }

        /// <summary>
        /// Gets or sets the physical measurement of the sensor.
        /// </summary>
        PhysicalMeasurement PhysicalMeasurement { get; set; }

        /// <summary>
        /// Gets or sets the unit of the sensor.
        /// </summary>
        Unit Unit { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer of the sensor.
        /// </summary>
        string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the name of the model of the sensor.
        /// </summary>
        string Model { get; set; }

        /// <summary>
        /// Gets the Sensor Library User Properties.
        /// </summary>
        ISensorLibraryUserProperties UserProperties { get; }

        /// <summary>
        /// The scaling container.
        /// </summary>
        IScalingContainer ScalingContainer { get; }
    }
}
