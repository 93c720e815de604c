using System;
using System.Collections.Generic;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// User-defined name and value pairs kept with a sensor template. Only string values are
    /// stored.
    /// </summary>
    public interface ISensorLibraryUserProperties : ICloneable
    {
        /// <summary>
        /// Enumerates through all property names.
        /// </summary>
        IEnumerable<string> PropertyNames { get; }

        /// <summary>
        /// Gets the value of the string property.
        /// </summary>
        /// <param name="name">The name of property.</param>
        /// <returns>The value of the string property.</returns>
        string GetStringValue(string name);

        /// <summary>
        /// Sets the value of the string property.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the string property.</param>
        void SetStringValue(string name, string value);

        /// <summary>
        /// Removes the string property.
        /// </summary>
        /// <param name="name">The name of the string property.</param>
        void RemoveProperty(string name);
    }
}
