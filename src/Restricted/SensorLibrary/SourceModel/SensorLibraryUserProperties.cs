/*
 * Holds a sensor's user-defined name/value properties in a dictionary, and string is the only
 * value type the typed accessors accept. Create rebuilds an instance from JSON and ToJsonString
 * writes one out. Both use an object with a Version and a UserProperties array of [name, value]
 * pairs, so the two methods must keep the same layout. Clone gives an instance with its own copy
 * of the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    internal sealed class SensorLibraryUserProperties : ISensorLibraryUserProperties, ICloneable
    {
        public IEnumerable<string> PropertyNames
        {
            get { return _userProperties.Keys; }
        }

        public void SetStringValue(string name, string value)
        {
            SetPropertyValue(name, value);
        }

        public string GetStringValue(string name)
        {
            return GetPropertyValue<string>(name);
        }

        public void RemoveProperty(string name)
        {
            if (!_userProperties.ContainsKey(name))
            {
                return;
            }
            _userProperties.Remove(name);
        }

        public object Clone()
        {
            // The new dictionary holds the same name/value pairs, so adding or removing properties
            // on the clone leaves this instance unchanged; _supportedTypes comes from the new
            // instance's own initializer.
            return new SensorLibraryUserProperties()
            {
                _userProperties = new Dictionary<string, object>(_userProperties),
            };
        }

        internal static ISensorLibraryUserProperties Create(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorJSONStringIsNullOrEmpty);
            }

            var instance = new SensorLibraryUserProperties();
            var root = JObject.Parse(json);
            // Version is not read; only the UserProperties array is used.
            var propertyArray = root["UserProperties"];

            foreach (var pair in propertyArray.Children())
            {
                // Pairs with no children are skipped, which is how the single empty inner array
                // written for an empty dictionary, as in {"Version":"1.00","UserProperties":[[]]},
                // reads back as no properties.
                if (pair.Children().Any())
                {
                    var firstValue = pair.Children().First();
                    var name = firstValue.Value<string>(); // Name is always of type string
                    var value = firstValue.Next.Value<string>(); // The types of the value must be supported
                    // A name that appears twice in the JSON keeps its last value, since setting an
                    // existing name overwrites it.
                    instance.SetStringValue(name, value);
                }
            }

            return instance;
        }

        internal string ToJsonString()
        {
            var stringBuilder = new StringBuilder();
            using (var jsonTextWriter = new JsonTextWriter(new StringWriter(stringBuilder, CultureInfo.InvariantCulture)))
            {
                jsonTextWriter.WriteStartObject();
                // Version
                jsonTextWriter.WritePropertyName("Version");
                jsonTextWriter.WriteValue(JSONVersionValue);
                // UserProperties
                jsonTextWriter.WritePropertyName("UserProperties");
                jsonTextWriter.WriteStartArray(); // UserProperties
                if (!_userProperties.Any())
                {
                    // Empty dictionary
                    // Write empty array
                    jsonTextWriter.WriteStartArray();
                    jsonTextWriter.WriteEndArray();
                }
                else
                {
                    // Each property becomes a two-element array, so a single property a with value
                    // x is written as {"Version":"1.00","UserProperties":[["a","x"]]}; order
                    // follows the dictionary's enumeration.
                    foreach (var pair in _userProperties)
                    {
                        jsonTextWriter.WriteStartArray();
                        jsonTextWriter.WriteValue(pair.Key);
                        jsonTextWriter.WriteValue(pair.Value);
                        jsonTextWriter.WriteEndArray();
                    }
                }
                jsonTextWriter.WriteEndArray();
                jsonTextWriter.WriteEndObject();
            }

            return stringBuilder.ToString();
        }

        private void SetPropertyValue<T>(string name, T value)
        {
            // The check uses the compile-time T, so only the string calls from SetStringValue pass
            // it.
            if (!_supportedTypes.Contains(typeof(T)))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorUserPropertiesUnsupportedType);
            }
            if (!_userProperties.ContainsKey(name))
            {
                _userProperties.Add(name, value);
                return;
            }
            _userProperties[name] = value;
        }

        private T GetPropertyValue<T>(string name)
        {
            if (!_supportedTypes.Contains(typeof(T)))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorUserPropertiesUnsupportedType);
            }
            T value = default(T);
            // Reading a missing name adds it with default(T), which is null for string, so a read
            // alone makes the name appear in PropertyNames and in the ToJsonString output.
            if (!_userProperties.ContainsKey(name))
            {
                _userProperties.Add(name, value);
                return value;
            }

            // A stored null can't be type-checked, so it is returned as default(T).
            if (_userProperties[name] == null)
            {
                return value;
            }

            // There is a existing <name, object> pair. Check its type
            var objectType = _userProperties[name].GetType();
            var expectedType = typeof(T);

            // The stored value's exact run-time type must equal T, so derived types are refused
            // too, and the error names both types.
            if (expectedType != objectType)
            {
                throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorUserPropertiesTypeMismatch, objectType.Name, expectedType.Name));
            }

            value = (T)_userProperties[name];
            return value;
        }

        private const string JSONVersionValue = "1.00";
        private Dictionary<string, object> _userProperties = new Dictionary<string, object>();
        private readonly List<Type> _supportedTypes = new List<Type> { typeof(string) };
    }
}
