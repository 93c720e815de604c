/*
 * Supplies localized display strings for the sensor type and sub-type enums, keyed by the boxed
 * enum value. Each per-enum dictionary is built once, when the class is first used, so its strings
 * are read from the resources at that moment. A type-keyed table then selects the dictionary for a
 * given enum type.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    internal static class LocalizedEnums
    {
        internal static Dictionary<object, string> GetLocalizedValueStringPairs(Type type)
        {
            Dictionary<object, string> pairs;
            // A known enum type gets the shared static dictionary itself, so a change made by one
            // caller is seen by every later caller; any other type gets a new empty dictionary.
            if (_typeLocalizedStringsMap.TryGetValue(type, out pairs))
            {
                return pairs;
            }
            return new Dictionary<object, string>();
        }

        private static readonly Dictionary<object, string> _sensorTypeMap = new Dictionary<object, string>
        {
                { SensorType.None, LocalizedStrings.SensorTypeNone },
                { SensorType.Custom, LocalizedStrings.SensorTypeCustom },
                { SensorType.Electrical, LocalizedStrings.SensorTypeElectrical },
                { SensorType.Temperature, LocalizedStrings.SensorTypeTemperature },
        };

        private static readonly Dictionary<object, string> _sensorSubTypeMap = new Dictionary<object, string>
        {
                { SensorSubType.None, LocalizedStrings.SensorSubTypeNone },
                { SensorSubType.Voltage, LocalizedStrings.SensorSubTypeVoltage },
                { SensorSubType.Current, LocalizedStrings.SensorSubTypeCurrent },
                { SensorSubType.Resistance, LocalizedStrings.SensorSubTypeResistance },
                { SensorSubType.Thermocouple, LocalizedStrings.SensorSubTypeThermocouple },
                { SensorSubType.RTD, LocalizedStrings.SensorSubTypeRTD },
                { SensorSubType.Custom, LocalizedStrings.SensorSubTypeCustom },
        };

        /// <summary>
        /// Static field initializers run in textual order, so this table must stay below the two
        /// maps it holds, or it would store nulls.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<object, string>> _typeLocalizedStringsMap = new Dictionary<Type, Dictionary<object, string>>
        {
                { typeof(SensorType), _sensorTypeMap },
                { typeof(SensorSubType), _sensorSubTypeMap },
        };
    }
}
