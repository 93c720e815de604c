using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents a collection of sensors that can be nested in the sensor library's directory structure.
    /// </summary>
    public interface ISensorCollection : ISensor
    {
        /// <summary>
        /// Enumerates through all sensors.
        /// </summary>
        IEnumerable<ISensor> SubSensorCollection { get; }

        /// <summary>
        /// Adds an sensor item to the end of this collection.
        /// </summary>
        /// <param name="sensor">The sensor item to add.</param>
        void Add(ISensor sensor);

        /// <summary>
        /// Inserts an sensor item into this collection at the specific index.
        /// </summary>
        /// <param name="index">The location to insert the sensor item.</param>
        /// <param name="sensor">The sensor item to insert.</param>
        void Insert(int index, ISensor sensor);

        /// <summary>
        /// Removes the sensor item from this collection.
        /// </summary>
        /// <param name="sensor">The sensor item to remove.</param>
        void Remove(ISensor sensor);

        /// <summary>
        /// Gets the index of a sensor item.
        /// </summary>
        /// <param name="sensor">The sensor item of the index to obtain.</param>
        /// <returns>The index of the specified sensor item.</returns>
        int GetIndex(ISensor sensor);

        /// <summary>
        /// Determines whether this collection contains a sensor item.
        /// </summary>
        /// <param name="sensor">The sensor item to locate in this collection.</param>
        bool Contains(ISensor sensor);
    }
}
