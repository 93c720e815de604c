using System.Collections.Generic;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents the constraints for a sensor type.
    /// </summary>
    public interface ISensorTypeConstraints
    {
        /// <summary>
        /// Gets the physical measurment that is valid under this sensor type, set to None if user defines this.
        /// </summary>
        /// <value>The physical measurement of the sensor.</value>
        PhysicalMeasurement ValidPhysicalMeasurement { get; }

        /// <summary>
        /// Gets the collection of units valid under this sensor type, set to None if user defines this.
        /// </summary>
        /// <value>The units of the sensor.</value>
        IEnumerable<Unit> ValidUnits { get; }

        /// <summary>
        /// Gets the valid excitation type for this sensor type.
        /// </summary>
        /// <value>The excitation type of the sensor.</value>
        ExcitationType ExcitationType { get; }
    }
}
