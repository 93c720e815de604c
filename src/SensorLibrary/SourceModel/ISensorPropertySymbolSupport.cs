using System.Collections.Generic;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Sensors, templates and scaling objects share this symbol-based access, so generic editors
    /// can read and write their properties without knowing the concrete type.
    /// </summary>
    public interface ISensorPropertySymbolSupport
    {
        /// <summary>
        /// Enumerates through all sensor property symbols.
        /// </summary>
        IEnumerable<ISensorPropertySymbol> SensorPropertySymbolCollection { get; }

        /// <summary>
        /// Gets the symbol value of the sensor property symbol.
        /// </summary>
        /// <param name="sensorPropertySymbol">The sensor property symbol.</param>
        /// <returns>The value of the sensor property symbol.</returns>
        object GetSymbolValue(ISensorPropertySymbol sensorPropertySymbol);

        /// <summary>
        /// Sets the symbol value of the sensor property symbol.
        /// </summary>
        /// <param name="sensorPropertySymbol">The sensor property symbol.</param>
        /// <param name="value">The new value of the sensor property symbol.</param>
        bool SetSymbolValue(ISensorPropertySymbol sensorPropertySymbol, object value);

        /// <summary>
        /// Gets whether the sensor property symbol is valid.
        /// </summary>
        /// <param name="sensorPropertySymbol">The sensor property symbol.</param>
        /// <returns>True if sensor property symbol is valid, false otherwise.</returns>
        bool IsValidSymbol(ISensorPropertySymbol sensorPropertySymbol);

        /// <summary>
        /// Adds a sensor property symbol. The result is true if it was added, false otherwise.
        /// </summary>
        bool AddSymbol(ISensorPropertySymbol sensorPropertySymbol);

        /// <summary>
        /// Removes the sensor property symbol.
        /// </summary>
        /// <param name="sensorPropertySymbol">The sensor property symbol to remove</param>
        /// <returns>True if the sensor property symbol was removed, false otherwise.</returns>
        bool RemoveSymbol(ISensorPropertySymbol sensorPropertySymbol);

        /// <summary>
        /// Removes all sensor property symbols.
        /// </summary>
        void ClearAllSymbols();

        /// <summary>
        /// Add all sensor property symbols.
        /// </summary>
        void SetAllSymbols();
    }
}
