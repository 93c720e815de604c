using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// This class is responsible for saving and restoring all of the supported sensor properties of every supported scaling type.
    /// </summary>
    internal sealed class Scaling : Element, IScaling, ISensorPropertySymbolSupport, ICloneable
    {
        #region Class Fields

        /// <summary>
        /// This string defines the version name in the JSON.
        /// </summary>
        internal const string JSONVersionName = "Version";
        private const string ModelName = "Scaling";
        private const string JSONVersionValue = "1.00";
        private const string JSONScalingTypeName = "ScalingType";
        private const string JSONScalingSpecificSymbolsName = "ScalingSpecificSymbols";


        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        private Scaling()
        {
            _sensorPropertyStorage = new SensorPropertyStorage(this);
        }

        #endregion

        #region Public property

        /// <summary>
        /// The scaling type of the sensor. See the ScalingType type for more information on the available scaling types.
        /// </summary>
        public ScalingType ScalingType
        {
            get
            {
                // The stored value is unboxed to ScalingType, so the property must have been set
                // (by a constructor path or SetAllSymbols) to a ScalingType value before this is
                // read.
                return (ScalingType)this.GetPropertyValue(SensorPropertySymbols.ScalingTypeSymbol.PropertySymbol);
            }

            set
            {
                // The old value is captured by reading ScalingType before the new value is stored;
                // the undo action writes it back directly, so undoing does not enlist a second
                // transaction.
                TransactionRecruiter.EnlistPropertyItem(this, "ScalingType", ScalingType, value,
                     (st, rr) =>
                     {
                         //When this transaction is undone, set the scaling type back to the old value.
                         this.SetPropertyValue(SensorPropertySymbols.ScalingTypeSymbol.PropertySymbol, st);
                     },
                     TransactionHints.Visual);

                // Only the kind changes here; parameters of the old kind stay stored until
                // ScalingContainer clears them and sets defaults for the new kind.
                this.SetPropertyValue(SensorPropertySymbols.ScalingTypeSymbol.PropertySymbol, value);
            }
        }

        /// <summary>
        /// The collection of ISensorPropertySymbol corresponding to the current ScalingType.
        /// </summary>
        public IEnumerable<ISensorPropertySymbol> SensorPropertySymbolCollection
        {
            get
            {
                return GetSensorPropertySymbolCollectionForScalingType(this.ScalingType);
            }
        }

        private Element Element
        {
            get
            {
                return this;
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Get the value of a given ISensorPropertySymbol sensorPropertySymbol.
        /// </summary>
        /// <param name="sensorPropertySymbol">Identifies the property in which to get a value from</param>
        /// <returns>
        /// The value stored at the given uniquely identified PropertySymbol.
        /// null if no value was found.
        /// </returns>
        public object GetSymbolValue(ISensorPropertySymbol sensorPropertySymbol)
        {
            // A symbol outside the current kind's set reads as null even if a value is still
            // stored for it from an earlier kind.
            if (!IsValidSymbol(sensorPropertySymbol))
            {
                return null;
            }
            return Element.GetPropertyValue(sensorPropertySymbol.PropertySymbol);
        }

        /// <summary>
        /// Sets a value for a given ISensorPropertySymbol.
        /// </summary>
        /// <param name="sensorPropertySymbol">The symbol for which to set the given value.</param>
        /// <param name="value">The value to set for the given symbol.</param>
        /// <returns>True if the modification succeeded, otherwise false.</returns>
        public bool SetSymbolValue(ISensorPropertySymbol sensorPropertySymbol, object value)
        {
            // Writes for symbols the current kind does not use are refused, which keeps storage
            // limited to the active kind's parameters.
            if (!IsValidSymbol(sensorPropertySymbol))
            {
                return false;
            }

            Element.SetPropertyValue(sensorPropertySymbol.PropertySymbol, value);
            return true;
        }

        /// <summary>
        /// Determines if a given ISensorPropertySymbol is supported for the current scaling type.
        /// </summary>
        /// <param name="sensorPropertySymbol">The symbol to check</param>
        /// <returns>True if the symbol is supported for the current scaling type. False if it is not.</returns>
        public bool IsValidSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            ISensorPropertySymbol[] spSymbols = null;

            // ScalingType.None maps to null: that kind has no parameters, so no symbol is valid.
            if (!_scalingTypeSymbolMapping.TryGetValue(ScalingType, out spSymbols) || spSymbols == null)
            {
                return false;
            }

            // Membership is by reference or Equals on the shared SensorPropertySymbols instances,
            // so symbols must come from that registry to match.
            if (!spSymbols.Contains(sensorPropertySymbol))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Not supported. This functionality is not implemented for scaling.
        /// </summary>
        public bool AddSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            //Unsupported method!
            return false;
        }

        /// <summary>
        /// Not supported. This functionality is not implemented for scaling.
        /// </summary>
        public bool RemoveSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            //Unsupported method!
            return false;
        }

        /// <summary>
        /// Clears the ISensorPropertySymbol values currently stored for the current scaling type.
        /// </summary>
        public void ClearAllSymbols()
        {
            // Only the active kind's symbols are cleared; values left from other kinds are
            // untouched.
            SensorPropertySymbolCollection.SafeForEach(sps =>
            {
                Element.ClearPropertyValue(sps.PropertySymbol);
            });
        }

        /// <summary>
        /// Sets an instantiated ISensorPropertySymbol for the current scaling type. The value is set to the symbol's default value.
        /// </summary>
        public void SetAllSymbols()
        {
            // Each symbol gets its own default computed for this element, so calling this after a
            // kind change gives the new kind a full set of parameters.
            SensorPropertySymbolCollection.SafeForEach(sps => Element.SetPropertyValue(sps.PropertySymbol, sps.PropertySymbol.GetDefaultValue(Element)));
        }

        #endregion
        #region Private fields
        /// <summary>
        /// The single source of which parameters belong to each kind; a kind absent from this
        /// table, or mapped to null like None, has no parameters and every symbol check for it
        /// fails.
        /// </summary>
        private static readonly Dictionary<ScalingType, ISensorPropertySymbol[]> _scalingTypeSymbolMapping =
            new Dictionary<ScalingType, ISensorPropertySymbol[]>()
        {
            { ScalingType.None, null },

            { ScalingType.Linear, new ISensorPropertySymbol[]
                {SensorPropertySymbols.GainSymbol, SensorPropertySymbols.OffsetSymbol }},

            { ScalingType.Sensitivity, new ISensorPropertySymbol[]
                {SensorPropertySymbols.SensitivitySymbol }},

            { ScalingType.TwoPoint, new ISensorPropertySymbol[]
                {SensorPropertySymbols.X0Symbol, SensorPropertySymbols.Y0Symbol, SensorPropertySymbols.X1Symbol, SensorPropertySymbols.Y1Symbol }},

            { ScalingType.Polynomial, new ISensorPropertySymbol[]
                {SensorPropertySymbols.CoefficientsSymbol }},

            { ScalingType.Table, new ISensorPropertySymbol[]
                {SensorPropertySymbols.TableEntriesSymbol }},
        };
        #endregion


        #region Private Instance Fields

        /// <summary>
        /// Element boilerplate needed to make the properties work. Stores the property values of all supported ISensorPropertySymbol in this scaling, regardless of the scaling type.
        /// </summary>
        private readonly SensorPropertyStorage _sensorPropertyStorage;

        #endregion

        #region Public Implementation Of Element

        /// <summary>
        /// Identifier in for <see cref="Scaling"/> to be used in XML schema
        /// </summary>
        public override XName XmlElementName
        {
            get
            {
                // Must match the namespace and name in the XmlParserFactoryMethod attribute on
                // Create so saved files load back into this type.
                return XName.Get(ModelName, "http://sensors.example/SensorLibrary/Model");
            }
        }

        #endregion

        #region Management of Element property symbols

        /// <summary>
        /// Stores the 'syncronized value' for association with a 
        /// DynamicPropertySymbol.
        /// </summary>
        /// <remarks>
        /// If a proposedValue is null, the current value is set to null if it has been set,
        /// and the call is considered a no-op if it hasn't been set.
        /// </remarks>
        /// <param name="symbol">DynamicPropertySymbol associated with the property</param>
        /// <param name="value">Value of the property</param>
        /// <returns>true, if setting the value was done without error</returns>
        public override bool TrySetValue(PropertySymbol symbol, object value)
        {
            return _sensorPropertyStorage.TrySetValue(symbol, value);
        }

        /// <summary>
        /// Retrieves the 'synchronized value' for the association with a
        /// DynamicPropertySymbol. Overridden method.
        /// </summary>
        /// <param name="symbol">Dynamic property symbol associated with the property</param>
        /// <param name="value">Value of the property</param>
        /// <returns>true, if getting the value was done without error</returns>
        public override bool TryGetValue(PropertySymbol symbol, out object value)
        {
            return _sensorPropertyStorage.TryGetValue(symbol, out value);
        }

        /// <summary>
        /// Clears the 'synchronized value' for the association with a 
        /// DynamicPropertySymbol
        /// </summary>
        /// <param name="symbol">DynamicPropertySymbol associated with the property</param>
        public override void ClearValue(PropertySymbol symbol)
        {
            _sensorPropertyStorage.ClearValue(symbol);
        }

        /// <summary>
        /// Provides access to all symbols and their values that been set on the element
        /// </summary>
        public override IEnumerable<KeyValuePair<PropertySymbol, object>> AllSetPropertyValues
        {
            get { return _sensorPropertyStorage.AllSetPropertyValues; }
        }

        /// <summary>
        /// Provides access to all symbols owned by this element
        /// </summary>
        public override IEnumerable<KeyValuePair<PropertySymbol, object>> AllPropertyValues
        {
            get { return _sensorPropertyStorage.AllPropertyValues; }
        }

        #endregion
        #region XML Helpers
        /// <summary>
        /// Creates <see cref="Scaling"/> from given <see cref="Element"/>
        /// create information <see cref="IElementCreateInfo"/>
        /// </summary>
        /// <param name="elementCreateInfo">
        /// Information used for element creation <see cref="IElementCreateInfo"/>
        /// </param>
        /// <returns>Newly created <see cref="Element"/></returns>
        [XmlParserFactoryMethod("Scaling", "http://sensors.example/SensorLibrary/Model")]
        public static Scaling Create(IElementCreateInfo elementCreateInfo)
        {
            var newScaling = new Scaling();
            newScaling.Initialize(elementCreateInfo);
            return newScaling;
        }

        /// <summary>
        /// Creates a new Scaling object with the given parameters. Please note that this function
        /// assumes that the scalingType passed into this function is valid.
        /// </summary>
        public static Scaling Create(IElementCreateInfo elementCreateInfo, ScalingType scalingType)
        {
            // ScalingType is set before Initialize, so it goes through the property setter and
            // enlists an undo entry before the element is attached to a host.
            var newScaling = new Scaling() { ScalingType = scalingType };
            newScaling.Initialize(elementCreateInfo);
            return newScaling;
        }

        /// <summary>
        /// Returns a new model containing a copy of the current model.
        /// </summary>
        /// <returns>Cloned model</returns>
        public object Clone()
        {
            // The clone is built with the same kind first so that copying values afterward is not
            // rejected by IsValidSymbol-dependent logic in callers.
            var clonedScaling = Scaling.Create(new ElementCreateInfo(Host), ScalingType);

            // Only values actually set are copied; unset properties fall back to defaults in the
            // clone. SetPropertyValue on the element bypasses the kind check, so stored values of
            // other kinds are copied too.
            foreach (var keyValuePair in AllSetPropertyValues)
            {
                clonedScaling.SetPropertyValue(keyValuePair.Key, keyValuePair.Value);
            }

            return clonedScaling;
        }
        #endregion
        #region JSON Helpers

        internal static IScaling Create(String json)
        {
            if (string.IsNullOrEmpty(json))
            {
                throw new SensorLibraryException(NationalInstruments.SensorLibrary.Resources.LocalizedStrings.ErrorJSONStringIsNullOrEmpty);
            }

            var newScaling = new Scaling();

            JObject jScaling = JObject.Parse(json);

            // The kind must be set before reading parameters, because SetSymbolValue ignores
            // symbols not in the kind's set. A missing ScalingType key throws here.
            newScaling.ScalingType = (ScalingType)jScaling[JSONScalingTypeName].Value<int>();

            foreach (var property in ((JObject)jScaling[JSONScalingSpecificSymbolsName]).Properties())
            {
                // Each parameter name must resolve to a known symbol; the name written by
                // ToJsonString is PropertySymbol.Name, so both sides must use the same name.
                ISensorPropertySymbol sps = SensorPropertySymbols.GetSymbol(property.Name);

                if (JTokenHelper.IsDoubleVectorOrMatrix(sps.PropertySymbol.ValueType))
                {
                    //if the doubleMatrix type property doesn't have exactly 1 child, it's badly formatted and we won't set it
                    var jArrayCollection = property.Children<JArray>();
                    // Anything other than a single array child stores null for this symbol instead
                    // of a partial value.
                    if (jArrayCollection.HasExactly(1))
                    {
                        var ja = jArrayCollection.First();

                        object value = JTokenHelper.JsonArrayToArray(ja, sps.PropertySymbol.ValueType);

                        newScaling.SetSymbolValue(sps, value);
                    }
                    else
                    {
                        newScaling.SetSymbolValue(sps, null);
                    }
                }
                else
                {
                    // Scalar values are parsed by a method chosen from the symbol's value type and
                    // invoked statically on the raw token.
                    var parseMethod = JTokenHelper.MakeMethod(sps.PropertySymbol.ValueType);
                    object value = parseMethod.Invoke(null, new[] { property.Value });

                    newScaling.SetSymbolValue(sps, value);
                }
            }

            return newScaling;
        }

        internal string ToJsonString()
        {
            var sb = new StringBuilder();
            // Invariant culture keeps number formatting independent of the machine's locale so the
            // text reads back the same anywhere.
            using (var writer = new JsonTextWriter(new StringWriter(sb, CultureInfo.InvariantCulture)))
            {

                writer.WriteStartObject();
                writer.WritePropertyName(JSONVersionName);
                writer.WriteValue(JSONVersionValue);

                writer.WritePropertyName(JSONScalingTypeName);
                // The enum is written as its number, matching the int read back in Create.
                writer.WriteValue(ScalingType);

                writer.WritePropertyName(JSONScalingSpecificSymbolsName);
                writer.WriteStartObject();
                // Only the current kind's parameters are written; values held for other kinds are
                // dropped from the text.
                foreach (var spSymbol in this.SensorPropertySymbolCollection)
                {
                    writer.WritePropertyName(spSymbol.PropertySymbol.Name);

                    if (JTokenHelper.IsDoubleVectorOrMatrix(spSymbol.PropertySymbol.ValueType))
                    {
                        dynamic propertyValue = this.GetSymbolValue(spSymbol);
                        // Arrays are written raw, so ArrayToJsonArray must return valid JSON text
                        // or the whole document becomes unreadable.
                        writer.WriteRawValue(JTokenHelper.ArrayToJsonArray(propertyValue));
                    }
                    else
                    {
                        writer.WriteValue(this.GetSymbolValue(spSymbol));
                    }
                }
                writer.WriteEndObject();

                writer.WriteEndObject();
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Gets the ISensorPropertySymbols for the specified ScalingType.
        /// </summary>
        private static IEnumerable<ISensorPropertySymbol> GetSensorPropertySymbolCollectionForScalingType(ScalingType scalingType)
        {
            // A fresh list is returned every time, so callers may keep or change it without
            // affecting the shared mapping arrays.
            List<ISensorPropertySymbol> spCollectionToReturn = new List<ISensorPropertySymbol>();
            ISensorPropertySymbol[] spCollectionForScalingType = null;

            if (!_scalingTypeSymbolMapping.TryGetValue(scalingType, out spCollectionForScalingType))
            {
                return spCollectionToReturn;
            }

            // ScalingType.None maps to null and yields an empty list here rather than a null
            // collection.
            if (spCollectionForScalingType == null)
            {
                return spCollectionToReturn;
            }

            foreach (ISensorPropertySymbol sps in spCollectionForScalingType)
            {
                spCollectionToReturn.Add(sps);
            }
            return spCollectionToReturn;
        }
    }
}
