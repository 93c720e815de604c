using System;
using NationalInstruments.Core;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents a sensor item in a sensor library, composed of a sensor template and sensor container.
    /// </summary>
    public interface ISensor : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the collection.
        /// </summary>
        /// <value>The name of the collection.</value>
        string Name{ get; set; }

        /// <summary>
        /// Gets the qualified name of this collection.
        /// </summary>
        QualifiedName QualifiedName { get; }
    }
}
