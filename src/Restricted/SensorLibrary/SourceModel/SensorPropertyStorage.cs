/*
 * Keeps a sensor's property values in a dictionary keyed by PropertySymbol, while the set of
 * properties that exist comes from the ISensorPropertySymbolSupport passed in. Setting adds or
 * overwrites an entry and clearing removes it. IsSet only tests whether a key is present, so a
 * value explicitly set to null still counts as set. AllSetPropertyValues reports only stored
 * entries, whereas AllPropertyValues and AllProperties walk the support's symbol collection.
 */
using NationalInstruments.DynamicProperties;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.SourceModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    internal sealed partial class SensorPropertyStorage : IPropertyLocalStorage
    {
        internal SensorPropertyStorage(ISensorPropertySymbolSupport sensorPropertySymbolSupport)
        {
            _sensorPropertySymbolSupport = sensorPropertySymbolSupport;
        }

        private readonly ISensorPropertySymbolSupport _sensorPropertySymbolSupport;
        private readonly Dictionary<PropertySymbol, object> _propertyStorage = new Dictionary<PropertySymbol, object>();

        /// <summary>
        /// Always succeeds: a new symbol is added and an existing one is overwritten.
        /// </summary>
        public bool TrySetValue(PropertySymbol symbol, object value)
        {
            if (!IsSet(symbol))
            {
                _propertyStorage.Add(symbol, value);
                return true;
            }
            _propertyStorage[symbol] = value;
            return true;
        }

        public bool TryGetValue(PropertySymbol symbol, out object value)
        {
            value = null;
            if (!IsSet(symbol))
            {
                return false;
            }
            value = _propertyStorage[symbol];
            return true;
        }

        public void ClearValue(PropertySymbol symbol)
        {
            if (!IsSet(symbol))
            {
                return;
            }
            _propertyStorage.Remove(symbol);
        }

        public bool IsSet(PropertySymbol symbol)
        {
            return _propertyStorage.ContainsKey(symbol);
        }

        public IEnumerable<KeyValuePair<PropertySymbol, object>> AllSetPropertyValues
        {
            get
            {
                // Entries are yielded lazily from the live dictionary, so setting or clearing a
                // value while a caller is still enumerating makes the enumeration throw.
                foreach (var keyValuePair in _propertyStorage)
                {
                    yield return keyValuePair;
                }
            }
        }

        public IEnumerable<KeyValuePair<PropertySymbol, object>> AllPropertyValues
        {
            get
            {
                // Builds one entry per symbol in the support's collection, with null for unset
                // symbols, so an unset symbol and one set to null look the same here. Stored
                // values whose symbol is not in that collection are left out, and a symbol
                // repeated in the collection makes Add throw.
                var propertyValuePairsCollection = new Dictionary<PropertySymbol, object>();
                foreach (var sensorPropertySymbol in _sensorPropertySymbolSupport.SensorPropertySymbolCollection)
                {
                    object value = null;
                    var symbol = sensorPropertySymbol.PropertySymbol;
                    if (IsSet(symbol))
                    {
                        value = _propertyStorage[symbol];
                    }
                    propertyValuePairsCollection.Add(symbol, value);
                }
                return propertyValuePairsCollection;
            }

        }

        public IEnumerable<PropertySymbol> AllProperties
        {
            get
            {
                // The projection is lazy, so each enumeration reflects the support's collection at
                // that time.
                return _sensorPropertySymbolSupport.SensorPropertySymbolCollection.Select(sensorPropertySymbol => sensorPropertySymbol.PropertySymbol);
            }
        }
    }
}
