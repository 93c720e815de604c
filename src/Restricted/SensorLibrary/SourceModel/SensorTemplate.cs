/*
 * Describes one sensor template as a model element: its basic fields (name, type and subtype,
 * measurement, unit, manufacturer, model, user properties), a set of sensor-specific symbols and a
 * single scaling container held as an owned component. Every value is read and written through the
 * element's property API, and the overrides for TrySetValue, TryGetValue, ClearValue and the value
 * enumerations send all of it to one SensorPropertyStorage. Which symbols a template accepts comes
 * from a static table keyed by SensorType and SensorSubType, plus the symbols added to that
 * instance. Changing the type or subtype looks up a constraints table and may rewrite the
 * measurement, unit and excitation type to match. ToJsonString and Create(string) turn the
 * template into a JSON document with Version, BasicSymbols and SensorSpecificSymbols sections and
 * read it back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.PlatformFramework;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// This class represents Sensor Template.
    /// </summary>
    [DebuggerDisplay("{Name}, {SensorType}, {SensorSubType}")]
    internal sealed class SensorTemplate : Element, ISensorTemplate, ISensorPropertySymbolSupport, ICloneable
    {
        public string Name
        {
            get => (string)Element.GetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol);
            set
            {
                // Name is read before the new value is stored, so the enlisted item gets the prior
                // value next to the new one; the lambda lets the transaction put a value back
                // without running this setter again.
                TransactionRecruiter.EnlistPropertyItem(this, "Name", Name, value,
                    (n, _) => Element.SetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol, n),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol, value);
            }
        }

        public SensorType SensorType
        {
            get => (SensorType)Element.GetPropertyValue(SensorPropertySymbols.SensorTypeSymbol.PropertySymbol);
            internal set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "SensorType", SensorType, value,
                    (st, _) => Element.SetPropertyValue(SensorPropertySymbols.SensorTypeSymbol.PropertySymbol, st),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.SensorTypeSymbol.PropertySymbol, value);
                // The value has to be stored before this call, because the constraints lookup
                // reads the current SensorType and SensorSubType.
                OnSensorTypeChanged();
            }
        }

        public SensorSubType SensorSubType
        {
            get => (SensorSubType)Element.GetPropertyValue(SensorPropertySymbols.SensorSubTypeSymbol.PropertySymbol);
            internal set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "SensorSubType", SensorSubType, value,
                    (st, _) => Element.SetPropertyValue(SensorPropertySymbols.SensorSubTypeSymbol.PropertySymbol, st),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.SensorSubTypeSymbol.PropertySymbol, value);
                // The object initializer in Create sets SensorType and then SensorSubType, so this
                // runs twice. On the first call the pair can be mismatched, for example
                // Temperature with a Voltage subtype; that pair has no constraints entry, so
                // nothing is changed until the subtype matches.
                OnSensorTypeChanged();
            }
        }

        /// <summary>
        /// Two-level lookup that yields null when the type is absent, when it maps to null
        /// (SensorType.None) or when the subtype has no entry. For example, Electrical with Current
        /// finds the constraints built from PhysicalMeasurement.Current and Unit.Amps.
        /// </summary>
        public ISensorTypeConstraints SensorTypeConstraints => _sensorConstraintsMapping.TryGetValue(SensorType, out Dictionary<SensorSubType, ISensorTypeConstraints> sensorSubTypeTypeMapping) && sensorSubTypeTypeMapping != null ? sensorSubTypeTypeMapping.TryGetValue(SensorSubType, out ISensorTypeConstraints sensorTypeConstraints) ? sensorTypeConstraints : null : null;

        public PhysicalMeasurement PhysicalMeasurement
        {
            get => (PhysicalMeasurement)Element.GetPropertyValue(SensorPropertySymbols.PhysicalMeasurementSymbol.PropertySymbol);
            set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "PhysicalMeasurement", PhysicalMeasurement, value,
                    (pm, _) => Element.SetPropertyValue(SensorPropertySymbols.PhysicalMeasurementSymbol.PropertySymbol, pm),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.PhysicalMeasurementSymbol.PropertySymbol, value);
            }
        }

        public Unit Unit
        {
            get => (Unit)Element.GetPropertyValue(SensorPropertySymbols.UnitSymbol.PropertySymbol);
            set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "Unit", Unit, value,
                    (u, _) => Element.SetPropertyValue(SensorPropertySymbols.UnitSymbol.PropertySymbol, u),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.UnitSymbol.PropertySymbol, value);
            }
        }

        public string Manufacturer
        {
            get => (string)Element.GetPropertyValue(SensorPropertySymbols.ManufacturerSymbol.PropertySymbol);
            set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "Manufacturer", Manufacturer, value,
                    (m, _) => Element.SetPropertyValue(SensorPropertySymbols.ManufacturerSymbol.PropertySymbol, m),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.ManufacturerSymbol.PropertySymbol, value);
            }
        }

        public string Model
        {
            get => (string)Element.GetPropertyValue(SensorPropertySymbols.ModelSymbol.PropertySymbol);
            set
            {
                TransactionRecruiter.EnlistPropertyItem(this, "Model", Model, value,
                    (m, _) => Element.SetPropertyValue(SensorPropertySymbols.ModelSymbol.PropertySymbol, m),
                    TransactionHints.Visual);
                Element.SetPropertyValue(SensorPropertySymbols.ModelSymbol.PropertySymbol, value);
            }
        }

        /// <summary>
        /// Stored like the other values, but the private setter does not enlist a transaction item;
        /// the constructor and Create(string) set it directly.
        /// </summary>
        public ISensorLibraryUserProperties UserProperties
        {
            get => (ISensorLibraryUserProperties)Element.GetPropertyValue(SensorPropertySymbols.UserPropertiesSymbol.PropertySymbol);
            private set => Element.SetPropertyValue(SensorPropertySymbols.UserPropertiesSymbol.PropertySymbol, value);
        }

        /// <summary>
        /// The container is whatever owned component comes first, and it is null until one is
        /// added. AddScalingContainer adds one only when none exists, and SetNewScalingContainer
        /// removes the old one first, so these two helpers keep at most one.
        /// </summary>
        public IScalingContainer ScalingContainer => (IScalingContainer)Components.FirstOrDefault();

        /// <summary>
        /// Gives the symbols fixed by the current type and subtype, followed by the symbols added
        /// to this instance. The fixed part is empty for pairs without a mapping. Serialization and
        /// ClearSetAllSymbols both walk this sequence.
        /// </summary>
        public IEnumerable<ISensorPropertySymbol> SensorPropertySymbolCollection => GetSensorPropertySymbolCollectionForSensorType(SensorType, SensorSubType).Concat(_userSymbols);

        /// <summary>
        /// Gives this instance typed as Element, so that the property reads and writes bind to the
        /// base element API.
        /// </summary>
        private Element Element => this;

        private SensorTemplate()
        {
            // The storage backs the value overrides below, so it is created before the first
            // property write, which is setting UserProperties to an empty instance.
            _sensorPropertyStorage = new SensorPropertyStorage(this);
            UserProperties = new SensorLibraryUserProperties();
        }

        /// <summary>
        /// Creates an instance of <see cref="SensorTemplate"/>.
        /// </summary>
        /// <param name="elementCreateInfo">The creation info object for this <see cref="SensorTemplate"/> instance.</param>
        [XmlParserFactoryMethod(ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName)]
        public static SensorTemplate Create(IElementCreateInfo elementCreateInfo)
        {
            // Used by the XML parser; unlike the overload that takes a type and subtype, it adds
            // no scaling container.
            SensorTemplate sensorTemplate = new SensorTemplate();
            sensorTemplate.Initialize(elementCreateInfo);
            return sensorTemplate;
        }

        /// <summary>
        /// Creates an instance of <see cref="SensorTemplate"/>.
        /// </summary>
        /// <param name="elementCreateInfo">The creation info object for this <see cref="SensorTemplate"/> instance.</param>
        /// <param name="sensorType">Sensor type of this template object.</param>
        /// <param name="sensorSubType">Sensor sub type of this template object.</param>
        public static SensorTemplate Create(IElementCreateInfo elementCreateInfo,
            SensorType sensorType, SensorSubType sensorSubType)
        {
            // The type and subtype are set before Initialize, and each setter applies the
            // constraints of the pair. The scaling container is added afterwards and is a
            // two-point container.
            SensorTemplate sensorTemplate = new SensorTemplate() { SensorType = sensorType, SensorSubType = sensorSubType };
            sensorTemplate.Initialize(elementCreateInfo);
            sensorTemplate.AddScalingContainer();
            return sensorTemplate;
        }

        /// <summary>
        /// Creates an instance of <see cref="SensorTemplate"/> from json String.
        /// </summary>
        /// <param name="json">Json string with the description of the sensor.</param>
        internal static ISensorTemplate Create(string json)
        {
            // Only null or empty input is caught here; any other malformed text fails in
            // JObject.Parse.
            if (string.IsNullOrEmpty(json))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorJSONStringIsNullOrEmpty);
            }

            SensorTemplate sensorTemplate = new SensorTemplate();
            var parsedObject = JObject.Parse(json);

            var jsonVersion = parsedObject["Version"];

            var jbasicObject = parsedObject[JSONBasicSymbolsName];

            sensorTemplate.Name = jbasicObject["Name"].Value<string>();
            // Enums are stored as integers and cast back. SensorType and SensorSubType are set
            // before PhysicalMeasurement and Unit, so a measurement or unit changed by the
            // constraints is then overwritten with the saved value.
            sensorTemplate.SensorType = (SensorType)jbasicObject["SensorType"].Value<int>();
            sensorTemplate.SensorSubType = (SensorSubType)jbasicObject["SensorSubType"].Value<int>();
            sensorTemplate.PhysicalMeasurement = (PhysicalMeasurement)jbasicObject["PhysicalMeasurement"].Value<int>();
            sensorTemplate.Unit = (Unit)jbasicObject["Unit"].Value<int>();
            sensorTemplate.Manufacturer = jbasicObject["Manufacturer"].Value<string>();
            sensorTemplate.Model = jbasicObject["Model"].Value<string>();

            // User properties and the scaling container are stored as JSON strings nested inside
            // BasicSymbols, and each is parsed by its own Create method.
            string userPropertyContainer = jbasicObject[JSONUserPropertiesName].Value<string>();
            sensorTemplate.UserProperties = SensorLibraryUserProperties.Create(userPropertyContainer);

            string scaleContainer = jbasicObject[JSONScalingContainerName].Value<string>();
            IScalingContainer jsonScalingContainer = Restricted.SensorLibrary.SourceModel.ScalingContainer.Create(scaleContainer);
            // A template built here has no container yet, so this only adds the parsed one.
            sensorTemplate.SetNewScalingContainer(jsonScalingContainer);

            // Each property name in this section is looked up as a symbol. The JSON token is
            // converted to that symbol's value type through a generic method from JTokenHelper,
            // invoked by reflection with a null target, so that method must be static.
            var jobj = (JObject)parsedObject[JSONSensorSpecificSymbolsName];

            IEnumerable<JProperty> properties = jobj.Properties(); // gets all properties
            foreach (JProperty prop in properties)
            {
                ISensorPropertySymbol symbol = SensorPropertySymbols.GetSymbol(prop.Name);
                MethodInfo toMethodGeneric = JTokenHelper.MakeMethod(symbol.PropertySymbol.ValueType);
                object value = toMethodGeneric.Invoke(null, new object[] { prop.Value });
                // A symbol that does not belong to this type and subtype was a user-added one, so
                // it is added again; AddSymbol refuses the symbols the type already provides.
                sensorTemplate.AddSymbol(symbol);
                // After AddSymbol the symbol is either one the type provides or a user symbol, so
                // IsValidSymbol passes and the value is stored.
                sensorTemplate.SetSymbolValue(symbol, value);
            }

            return sensorTemplate;
        }

        /// <summary>
        /// Returns Json representation of this <see cref="SensorTemplate"/>.
        /// </summary>
        internal string ToJsonString()
        {
            StringBuilder sb = new StringBuilder();
            // The writer uses the invariant culture, so numbers are formatted the same way
            // whatever the current culture is.
            StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);

            using (JsonTextWriter jsonTextWriter = new JsonTextWriter(sw))
            {
                jsonTextWriter.WriteStartObject();

                //write version
                jsonTextWriter.WritePropertyName("Version");
                jsonTextWriter.WriteValue(JSONVersionValue);

                //Basic Symbols Tag
                jsonTextWriter.WritePropertyName(JSONBasicSymbolsName);
                jsonTextWriter.WriteStartObject();

                //write basic symbol.
                jsonTextWriter.WritePropertyName("Name");
                jsonTextWriter.WriteValue(Name);

                jsonTextWriter.WritePropertyName("SensorType");
                // The enum is boxed and written through WriteValue(object), which writes its
                // underlying integer; Create(string) reads that integer back with Value<int>.
                jsonTextWriter.WriteValue(SensorType);

                jsonTextWriter.WritePropertyName("SensorSubType");
                jsonTextWriter.WriteValue(SensorSubType);

                jsonTextWriter.WritePropertyName("PhysicalMeasurement");
                jsonTextWriter.WriteValue(PhysicalMeasurement);

                jsonTextWriter.WritePropertyName("Unit");
                jsonTextWriter.WriteValue(Unit);

                jsonTextWriter.WritePropertyName("Manufacturer");
                jsonTextWriter.WriteValue(Manufacturer);

                jsonTextWriter.WritePropertyName("Model");
                jsonTextWriter.WriteValue(Model);

                // Serialization needs a user properties object, so a null one is replaced with an
                // empty instance on the template itself before it is written.
                if (UserProperties == null)
                {
                    UserProperties = new SensorLibraryUserProperties();
                }

                string jsonParsedUserProperties = ((SensorLibraryUserProperties)UserProperties).ToJsonString();
                jsonTextWriter.WritePropertyName(JSONUserPropertiesName);
                jsonTextWriter.WriteValue(jsonParsedUserProperties);

                // Both the user properties and the scaling container are cast to their concrete
                // classes to reach ToJsonString, so a scaling container must be present and of
                // that class.
                string jsonParsedScalingProperties = ((ScalingContainer)ScalingContainer).ToJsonString();
                jsonTextWriter.WritePropertyName(JSONScalingContainerName);
                jsonTextWriter.WriteValue(jsonParsedScalingProperties);

                jsonTextWriter.WriteEndObject();
                //Basic Symbols Tag

                //Sensor Specific Object Tag
                jsonTextWriter.WritePropertyName(JSONSensorSpecificSymbolsName);
                jsonTextWriter.WriteStartObject();

                foreach (ISensorPropertySymbol symbol in SensorPropertySymbolCollection)
                {
                    // Symbols flagged IsClassProperty are left out of this section. Create(string)
                    // reads back exactly the names written here and adds any that the type does
                    // not provide as user symbols.
                    if (!symbol.IsClassProperty)
                    {
                        jsonTextWriter.WritePropertyName(symbol.PropertySymbol.Name);
                        // Every symbol in the collection is valid for this template, so
                        // GetSymbolValue returns the stored value and not the null it gives for
                        // unknown symbols.
                        jsonTextWriter.WriteValue(GetSymbolValue(symbol));
                    }
                }

                jsonTextWriter.WriteEndObject();
                //Sensor Specific Object Tag

                jsonTextWriter.WriteEndObject();
            }

            return sb.ToString();
        }

        /// <summary>
        /// The owned collection is created lazily on the first modification. Until then Components
        /// is empty and ScalingContainer is null.
        /// </summary>
        protected override IOwnerComponentCollection ComponentsForModify => _ownerComponents ?? (_ownerComponents = new OwnerComponentCollection(this));

        public override IEnumerable<Element> Components => _ownerComponents ?? OwnerComponentCollection.EmptyComponents;

        public override XName XmlElementName => XName.Get(ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName);

        // This method overrides on base class to set to dynamic property support class.
        public override bool TrySetValue(PropertySymbol symbol, object value)
        {
            // Property values live in _sensorPropertyStorage rather than in base element storage;
            // all five overrides forward to it.
            return _sensorPropertyStorage.TrySetValue(symbol, value);
        }

        // This method overrides on the base class to get all the set properties
        // This message is sent to get all the AllSetPropertyValues values.
        public override IEnumerable<KeyValuePair<PropertySymbol, object>> AllSetPropertyValues
        {
            get
            {
                // Entries are produced lazily from the storage, so each enumeration reflects the
                // values at that moment.
                foreach (KeyValuePair<PropertySymbol, object> kvp in _sensorPropertyStorage.AllSetPropertyValues)
                {
                    yield return kvp;
                }
            }
        }

        // This method overrides on the base class to get all the properties
        // This message is sent to get all the properties.
        public override IEnumerable<KeyValuePair<PropertySymbol, object>> AllPropertyValues
        {
            get
            {
                foreach (KeyValuePair<PropertySymbol, object> kvp in _sensorPropertyStorage.AllPropertyValues)
                {
                    yield return kvp;
                }
            }
        }

        // This method overrides on the base class to get the properties value from the dynamic class.
        public override bool TryGetValue(PropertySymbol symbol, out object value)
        {
            return _sensorPropertyStorage.TryGetValue(symbol, out value);
        }

        // This method overrides on the base class to clear a property value.
        public override void ClearValue(PropertySymbol symbol)
        {
            _sensorPropertyStorage.ClearValue(symbol);
        }

        public object Clone()
        {
            // The parser-style Create adds no scaling container, so the cloned container is
            // attached here. The source template must have a container, since Clone is called on
            // it directly.
            var sensorTemplate = Create(new ElementCreateInfo(Host));
            var newScaleContainer = (IScalingContainer)ScalingContainer.Clone();
            sensorTemplate.SetNewScalingContainer(newScaleContainer);

            foreach (KeyValuePair<PropertySymbol, object> keyValuePair in AllSetPropertyValues)
            {
                // User properties are cloned rather than shared, so edits to the copy's user
                // properties do not reach the source.
                if (Equals(SensorPropertySymbols.UserPropertiesSymbol.PropertySymbol, keyValuePair.Key))
                {
                    sensorTemplate.UserProperties = (ISensorLibraryUserProperties)UserProperties.Clone();
                    continue;
                }

                // The value is written straight through SetPropertyValue, which does not run the
                // SensorType and SensorSubType setters, so no transaction item is enlisted and no
                // constraint adjustment runs. The copy keeps exactly the source's values.
                sensorTemplate.SetPropertyValue(keyValuePair.Key, keyValuePair.Value);
            }

            // copy the custom symbols and symbol value, if any
            foreach (ISensorPropertySymbol symbol in _userSymbols)
            {
                // User symbols are added to the copy before their values are set, because
                // SetSymbolValue refuses symbols that the copy's type does not provide.
                object value = GetSymbolValue(symbol);
                sensorTemplate.AddSymbol(symbol);
                sensorTemplate.SetSymbolValue(symbol, value);
            }

            return sensorTemplate;
        }

        #region ISensorPropertySymbolSupport

        /// <inheritdoc/>
        public object GetSymbolValue(ISensorPropertySymbol sensorPropertySymbol)
        {
            // A null result can mean either a symbol this template does not accept or a stored
            // null value.
            if (!IsValidSymbol(sensorPropertySymbol))
            {
                return null;
            }

            return Element.GetPropertyValue(sensorPropertySymbol.PropertySymbol);
        }

        /// <inheritdoc/>
        public bool SetSymbolValue(ISensorPropertySymbol sensorPropertySymbol, object value)
        {
            if (!IsValidSymbol(sensorPropertySymbol))
            {
                return false;
            }

            Element.SetPropertyValue(sensorPropertySymbol.PropertySymbol, value);
            return true;
        }

        /// <inheritdoc/>
        public bool IsValidSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            // User symbols are checked first, then the symbols for the current type and subtype.
            // For example, on Temperature with RTD, RTDTypeSymbol is valid, but
            // ThermocoupleScalingSymbol is valid only after it has been added.
            if (_userSymbols.Contains(sensorPropertySymbol))
            {
                return true;
            }

            if (!_sensorSymbolMapping.TryGetValue(SensorType, out var ssMapping) ||
                ssMapping == null ||
                !ssMapping.TryGetValue(SensorSubType, out var symbols) ||
                !symbols.Contains(sensorPropertySymbol))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public bool AddSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            // Refuses both duplicates and symbols the type already provides. For example,
            // ResistanceConfigurationSymbol is refused on Electrical with Resistance but added on
            // Electrical with Voltage.
            if (IsValidSymbol(sensorPropertySymbol))
            {
                return false;
            }

            _userSymbols.Add(sensorPropertySymbol);
            return true;
        }

        /// <inheritdoc/>
        public bool RemoveSymbol(ISensorPropertySymbol sensorPropertySymbol)
        {
            // Type-provided symbols pass the check but are not in _userSymbols, so Remove returns
            // false for them; only user symbols are actually removed. Any value stored for a
            // removed symbol is left in place.
            if (!IsValidSymbol(sensorPropertySymbol))
            {
                return false;
            }

            return _userSymbols.Remove(sensorPropertySymbol);
        }

        /// <inheritdoc/>
        public void ClearAllSymbols()
        {
            // Both this method and SetAllSymbols walk SensorPropertySymbolCollection and skip
            // IsClassProperty symbols. This one clears each value, while SetAllSymbols writes each
            // symbol's default value for this element.
            ClearSetAllSymbols(sps => Element.ClearPropertyValue(sps.PropertySymbol));
        }

        /// <inheritdoc/>
        public void SetAllSymbols()
        {
            ClearSetAllSymbols(sps => Element.SetPropertyValue(sps.PropertySymbol, sps.PropertySymbol.GetDefaultValue(Element)));
        }
        #endregion

        /// <summary>
        /// Returns a fresh list, so callers cannot change the static arrays. The list is empty for
        /// SensorType.None, for an unmapped type, or for a subtype the type does not list.
        /// </summary>
        private static IEnumerable<ISensorPropertySymbol> GetSensorPropertySymbolCollectionForSensorType(SensorType sensorType, SensorSubType sensorSubType)
        {
            List<ISensorPropertySymbol> sensorPropertySymbolCollections = new List<ISensorPropertySymbol>();
            if (!_sensorSymbolMapping.TryGetValue(sensorType, out var ssMapping) ||
               ssMapping == null)
            {
                return sensorPropertySymbolCollections;
            }

            ISensorPropertySymbol[] symbolsForSensors = null;
            if (!ssMapping.TryGetValue(sensorSubType, out symbolsForSensors) ||
                symbolsForSensors == null)
            {
                return sensorPropertySymbolCollections;
            }

            foreach (ISensorPropertySymbol symbol in symbolsForSensors)
            {
                sensorPropertySymbolCollections.Add(symbol);
            }

            return sensorPropertySymbolCollections;
        }

        private void AddScalingContainer()
        {
            // Does nothing when a container exists; otherwise it creates a two-point container and
            // takes ownership of it as a component.
            if (ScalingContainer != null)
            {
                return;
            }

            ScalingContainer newScalingContainer =
                Restricted.SensorLibrary.SourceModel.ScalingContainer.Create(new ElementCreateInfo(Host), ScalingType.TwoPoint);
            AddComponent(newScalingContainer);
        }

        private void SetNewScalingContainer(IScalingContainer scalingContainer)
        {
            // The old container is removed before the new one is added, so ScalingContainer, which
            // reads the first component, returns the new one.
            if (ScalingContainer != null)
            {
                RemoveComponent((Element)ScalingContainer);
            }

            AddComponent((Element)scalingContainer);
        }

        private void OnSensorTypeChanged()
        {
            var sensorTypeConstraint = SensorTypeConstraints;
            if (sensorTypeConstraint != null)
            {
                // PhysicalMeasurement.None in the constraints means no required measurement. Any
                // other value replaces a different current measurement.
                if (sensorTypeConstraint.ValidPhysicalMeasurement != PhysicalMeasurement.None &&
                    sensorTypeConstraint.ValidPhysicalMeasurement != PhysicalMeasurement)
                {
                    PhysicalMeasurement =
                        sensorTypeConstraint.ValidPhysicalMeasurement;
                }

                // An empty unit list means any unit is allowed. Otherwise a unit outside the list
                // becomes the first listed; for example, if a pair's constraints list only Amps, a
                // template in Volts is switched to Amps.
                if (sensorTypeConstraint.ValidUnits.Any() &&
                    !sensorTypeConstraint.ValidUnits.Contains(Unit))
                {
                    Unit =
                        sensorTypeConstraint.ValidUnits.First();
                }

                if (sensorTypeConstraint.ExcitationType != ExcitationType.None)
                {
                    // Every pair with a constraints entry also has a symbol mapping that includes
                    // ExcitationTypeSymbol, so this read is valid. On Electrical with Resistance,
                    // the excitation type is set to DCCurrent when it differs.
                    var excitationType = (ExcitationType)GetSymbolValue(SensorPropertySymbols.ExcitationTypeSymbol);
                    if (sensorTypeConstraint.ExcitationType != excitationType)
                    {
                        SetSymbolValue(SensorPropertySymbols.ExcitationTypeSymbol,
                            sensorTypeConstraint.ExcitationType);
                    }
                }
            }
        }

        private void ClearSetAllSymbols(Action<ISensorPropertySymbol> action)
        {
            foreach (var sensorPropertySymbol in SensorPropertySymbolCollection)
            {
                if (!sensorPropertySymbol.IsClassProperty)
                {
                    action(sensorPropertySymbol);
                }
            }
        }

        // collection of owned components that are destroyed when this element is destroyed.
        private OwnerComponentCollection _ownerComponents;
        /// <summary>
        /// Holds every property value of this template and backs the value overrides.
        /// </summary>
        private readonly SensorPropertyStorage _sensorPropertyStorage;

        /// <summary>
        /// Symbols added to this instance beyond the ones its type provides. They are kept in
        /// insertion order, which is the order used when the template is serialized.
        /// </summary>
        private readonly List<ISensorPropertySymbol> _userSymbols = new List<ISensorPropertySymbol>();

        /// <summary>
        /// Used both for the XML element name and for the parser factory attribute on Create.
        /// </summary>
        private const string ModelName = "SensorTemplate";
        private const string JSONVersionValue = "1.00";
        private const string JSONBasicSymbolsName = "BasicSymbols";
        private const string JSONSensorSpecificSymbolsName = "SensorSpecificSymbols";
        /// <summary>
        /// This constant and the one below are the keys under BasicSymbols that hold the nested
        /// JSON strings for the scaling container and the user properties.
        /// </summary>
        private const string JSONScalingContainerName = "JSONScalingContainerName";
        private const string JSONUserPropertiesName = "JSONUserPropertiesName";

        #region Private Static Fields

        /// <summary>
        /// The base symbols that every mapped type and subtype pair includes.
        /// </summary>
        private static readonly List<ISensorPropertySymbol> _sensorBaseTypeSymbolMapping = new List<ISensorPropertySymbol>()
        {
            SensorPropertySymbols.NameSymbol,
            SensorPropertySymbols.SensorTypeSymbol,
            SensorPropertySymbols.SensorSubTypeSymbol,
            SensorPropertySymbols.PhysicalMeasurementSymbol,
            SensorPropertySymbols.UnitSymbol,
            SensorPropertySymbols.ManufacturerSymbol,
            SensorPropertySymbols.ModelSymbol,
            SensorPropertySymbols.UserPropertiesSymbol,
            SensorPropertySymbols.MinimumSymbol,
            SensorPropertySymbols.MaximumSymbol,
            SensorPropertySymbols.ElectricalOutputSymbol,
            SensorPropertySymbols.ElectricalMinimumSymbol,
            SensorPropertySymbols.ElectricalMaximumSymbol,
            SensorPropertySymbols.ExcitationSourceSymbol,
            SensorPropertySymbols.ExcitationTypeSymbol,
            SensorPropertySymbols.NominalExcitationValueSymbol,
            SensorPropertySymbols.MinimumExcitationValueSymbol,
            SensorPropertySymbols.MaximumExcitationValueSymbol,
        };

        private static readonly List<ISensorPropertySymbol> _sensorCustomTypeSymbolMapping = new List<ISensorPropertySymbol>()
        {
            SensorPropertySymbols.CustomSensorTypeSymbol,
            SensorPropertySymbols.CustomUnitSymbol,
        };

        /// <summary>
        /// ResistanceConfigurationSymbol appears in both the RTD list and the resistance list, so
        /// RTD and Electrical Resistance templates both accept it.
        /// </summary>
        private static readonly List<ISensorPropertySymbol> _sensorRTDTypeSymbolMapping = new List<ISensorPropertySymbol>()
        {
            SensorPropertySymbols.RTDTypeSymbol,
            SensorPropertySymbols.ResistanceConfigurationSymbol,
        };

        private static readonly List<ISensorPropertySymbol> _sensorThermocoupleTypeSymbolMapping = new List<ISensorPropertySymbol>()
        {
            SensorPropertySymbols.ThermocoupleScalingSymbol,
        };

        private static readonly List<ISensorPropertySymbol> _sensorResistanceTypeSymbolMapping = new List<ISensorPropertySymbol>()
        {
            SensorPropertySymbols.ResistanceConfigurationSymbol,
        };

        /// <summary>
        /// Static fields are initialized in textual order, so the lists above must stay declared
        /// before this table; otherwise they would still be null when Concat runs here.
        /// SensorType.None maps to null, which the lookups treat the same as a missing entry.
        /// </summary>
        private static readonly Dictionary<SensorType, Dictionary<SensorSubType, ISensorPropertySymbol[]>> _sensorSymbolMapping =
            new Dictionary<SensorType, Dictionary<SensorSubType, ISensorPropertySymbol[]>>()
            {
                {
                    SensorType.None, null
                },
                {
                    SensorType.Custom, new Dictionary<SensorSubType, ISensorPropertySymbol[]>() {
                            { SensorSubType.Custom,
                                    _sensorBaseTypeSymbolMapping.Concat(_sensorCustomTypeSymbolMapping).ToArray()} }
                },
                {
                    SensorType.Electrical, new Dictionary<SensorSubType, ISensorPropertySymbol[]>()
                    {
                        { SensorSubType.Voltage, _sensorBaseTypeSymbolMapping.ToArray() },
                        { SensorSubType.Current, _sensorBaseTypeSymbolMapping.ToArray() },
                        { SensorSubType.Resistance, _sensorBaseTypeSymbolMapping.Concat(_sensorResistanceTypeSymbolMapping).ToArray() },
                    }
                },
                {
                    SensorType.Temperature, new Dictionary<SensorSubType, ISensorPropertySymbol[]>()
                    {
                        { SensorSubType.Thermocouple, _sensorBaseTypeSymbolMapping.Concat(_sensorThermocoupleTypeSymbolMapping).ToArray() },
                        { SensorSubType.RTD, _sensorBaseTypeSymbolMapping.Concat(_sensorRTDTypeSymbolMapping).ToArray() },
                        { SensorSubType.Custom, _sensorBaseTypeSymbolMapping.Concat(_sensorCustomTypeSymbolMapping).ToArray() },
                    }
                },
            };

        /// <summary>
        /// The keys match those of _sensorSymbolMapping pair for pair. A pair missing here gets no
        /// constraint adjustment, and Custom with Custom gets constraints built with no arguments.
        /// </summary>
        private static readonly Dictionary<SensorType, Dictionary<SensorSubType, ISensorTypeConstraints>>
                       _sensorConstraintsMapping = new Dictionary<SensorType, Dictionary<SensorSubType, ISensorTypeConstraints>>()
                       {
                           {SensorType.None, null},
                           {SensorType.Custom, new Dictionary<SensorSubType, ISensorTypeConstraints>()
                               {
                                    {SensorSubType.Custom, new SensorTypeConstraints()}
                               }
                           },
                           {SensorType.Electrical, new Dictionary<SensorSubType, ISensorTypeConstraints>()
                               {
                                    {SensorSubType.Voltage, new SensorTypeConstraints(PhysicalMeasurement.Voltage, Unit.Volts)},
                                    {SensorSubType.Current, new SensorTypeConstraints(PhysicalMeasurement.Current, Unit.Amps)},
                                    {SensorSubType.Resistance, new SensorTypeConstraints(PhysicalMeasurement.Resistance, new[] { Unit.Ohms }, ExcitationType.DCCurrent)}
                               }
                           },
                           {SensorType.Temperature, new Dictionary<SensorSubType, ISensorTypeConstraints>()
                               {
                                    {SensorSubType.Thermocouple, new SensorTypeConstraints(
                                            PhysicalMeasurement.Temperature,
                                            Unit.DegreesCelsius,
                                            Unit.DegreesFahrenheit,
                                            Unit.Kelvin,
                                            Unit.DegreesRankine)},
                                    {SensorSubType.RTD, new SensorTypeConstraints(
                                            PhysicalMeasurement.Temperature,
                                            Unit.DegreesCelsius,
                                            Unit.DegreesFahrenheit,
                                            Unit.Kelvin,
                                            Unit.DegreesRankine)},
                                    {SensorSubType.Custom, new SensorTypeConstraints(PhysicalMeasurement.Temperature)}
                               }
                           },
                       };
        #endregion
    }
}
