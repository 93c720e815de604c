/*
 * Reports the sensor type and subtype names it offers, and creates a named sensor container for a
 * given type and subtype in a composition host.
 */
using System.Collections.Generic;
using NationalInstruments.Composition;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    public interface ISensorContainerFactory
    {
        IEnumerable<string> SensorTypeCollection { get; }

        IEnumerable<string> SensorSubTypeCollection { get; }

        ISensorContainer Create(ICompositionHost host, string name, string sensorType, string sensorSubType);
    }
}
