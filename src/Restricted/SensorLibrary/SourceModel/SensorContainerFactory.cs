using System;
using System.Collections.Generic;
using NationalInstruments.Composition;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SourceModel;
using System.Linq; 
using System.ComponentModel.Composition;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// Factory for sensor containers.
    /// </summary>
    [Export(typeof(ISensorContainerFactory))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SensorContainerFactory : ISensorContainerFactory
    {
        /// <summary>
        /// Gets collection of supported sensor types in form of enum strings.
        /// </summary>
        public IEnumerable<string> SensorTypeCollection { get { return Enum.GetNames(typeof(SensorType)); } }

        /// <summary>
        /// Gets collection of supported sensor sub-types in form of enum strings.
        /// </summary>
        public IEnumerable<string> SensorSubTypeCollection { get { return Enum.GetNames(typeof(SensorSubType)); } }

        /// <summary>
        /// Creates container of a requested sensor type and sub-type.
        /// </summary>
        /// <param name="host">Composition host.</param>
        /// <param name="name">Name to assign to SensorContainer.</param>
        /// <param name="sensorType">Enum string for the requested sensor type.</param>
        /// <param name="sensorSubType">
        /// Enum string for the requested sensor sub-type.
        /// May be empty for a custom sensor type.
        /// </param>
        /// <returns>The Created SensorContainer.</returns>
        public ISensorContainer Create(ICompositionHost host, string name, string sensorType, string sensorSubType)
        {
            // Type names match exactly and case-sensitively, so "custom" is rejected where
            // "Custom" is accepted.
            int indexOfType = SensorTypeCollection.IndexOf(sensorType);
            if (-1 == indexOfType)
            {
                throw new SensorLibraryException(
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        LocalizedStrings.ErrorUnsupportedSensorType,
                        sensorType));
            }

            // GetNames and GetValues both list members in ascending value order, so the same index
            // picks the member whose name matched.
            SensorType type = Enum.GetValues(typeof(SensorType)).Cast<SensorType>().ToArray()[indexOfType];

            // None is only a starting value; both branches below overwrite it.
            SensorSubType subtype = SensorSubType.None;
            // A Custom type with a null or empty sub-type becomes the Custom sub-type; any other
            // type needs a valid sub-type name.
            if ((SensorType.Custom == type) && string.IsNullOrEmpty(sensorSubType))
            {
                subtype = SensorSubType.Custom;
            }
            else
            {
                // Names match case-sensitively and exactly; an unknown, null or empty name gives
                // -1 and throws below.
                int indexOfSubType = SensorSubTypeCollection.IndexOf(sensorSubType);
                if (-1 == indexOfSubType)
                {
                    throw new SensorLibraryException(
                        string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            LocalizedStrings.ErrorUnsupportedSensorSubType,
                            sensorSubType));
                }

                subtype = Enum.GetValues(typeof(SensorSubType)).Cast<SensorSubType>().ToArray()[indexOfSubType];
            }

            return SensorContainer.Create(new ElementCreateInfo(host), name, type, subtype);
        }
    }
}
