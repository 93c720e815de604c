using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{

    /// <summary>
    /// Represents a collection of ISensorCollection.
    /// </summary>
    internal sealed class SensorLibraryDefinition : Definition, ISensorCollection
    {
        /// <summary>
        /// Used both as the XML element name and in the parser factory attribute, so the two must
        /// stay equal for saved files to load.
        /// </summary>
        private const string ModelName = "SensorLibraryDefinition";
        private SensorLibraryDefinition()
        {
        }

        /// <summary>
        /// Gets SubSensorCollection.
        /// </summary>
        /// <value>
        /// The SubSensorCollection.
        /// </value>
        public System.Collections.Generic.IEnumerable<ISensor> SubSensorCollection { get { return Components.Cast<ISensor>(); } }

        /// <summary>
        /// Gets or sets ISensorLibraryDefinition name.
        /// </summary>
        /// <value>
        /// ISensorLibraryDefinition name.
        /// </value>
        public string Name
        {
            get; set;
        }
        /// <summary>
        /// Gets the qualified name of the ISensorLibraryDefinition.
        /// </summary>
        /// <value>
        /// The qualified name of the ISensorLibraryDefinition.
        /// </value>
        public NationalInstruments.Core.QualifiedName QualifiedName
        { get { return SourceModelHelper.GetQualifiedName(this); } }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <value>
        /// The name of the element.
        /// </value>
        public override XName XmlElementName { get { return XName.Get(ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName); } }

        /// <summary>
        /// Creates the batch rules.
        /// </summary>
        /// <param name="rules">An collection of ModelBatchRule.</param>
        protected override void CreateBatchRules(ICollection<ModelBatchRule> rules)
        {
            // The batch rule is registered here so it applies to every change made to this
            // library.
            rules.Add(new SensorLibraryBatchRule());
        }

        /// <summary>
        /// Creates a SensorLibraryDefinition from an IElementCreateInfo.
        /// </summary>
        /// <param name="elementCreateInfo">
        /// The IElementCreateInfo used to create the SensorLibraryDefinition.
        /// </param>
        /// <returns>
        /// The SensorLibraryDefinition just created.
        /// </returns>
        [XmlParserFactoryMethod(ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName)]
        public static SensorLibraryDefinition Create(IElementCreateInfo elementCreateInfo)
        {
            // The constructor is private; Create is the only way to build an instance, and
            // Initialize must run before use.
            var sensorLibraryDefinition = new SensorLibraryDefinition();
            sensorLibraryDefinition.Initialize(elementCreateInfo);
            return sensorLibraryDefinition;
        }

        /// <summary>
        /// Add sensor to the collection.
        /// </summary>
        /// <param name="sensor">
        /// Sensor to add.
        /// </param>
        public void Add(ISensor sensor)
        {
            // The cast throws InvalidCastException if the sensor is not an Element, so only
            // sensors that are model elements can be stored here.
            var element = (Element)sensor;
            AddComponent(element, TransactionHints.Visual);
        }

        /// <summary>
        /// Puts the sensor at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index where sensor is inserted.
        /// </param>
        /// <param name="sensor">
        /// Sensor to insert.
        /// </param>
        public void Insert(int index, ISensor sensor)
        {
            // An index below zero or at or past the end is not an error; the sensor is appended
            // instead, so callers may pass any integer.
            if (0 > index || index >= Components.Count())
            {
                Add(sensor);
                return;
            }

            // Unlike Add and Remove, this insertion passes no TransactionHints.Visual.
            var element = (Element)sensor;
            InsertComponent(index, element);
        }

        /// <summary>
        /// Remove sensor from the collection.
        /// </summary>
        /// <param name="sensor">
        /// Sensor to remove.
        /// </param>
        public void Remove(ISensor sensor)
        {
            // Same cast rule as Add; a sensor that is not an Element throws before anything is
            // removed.
            var element = (Element)sensor;
            RemoveComponent(element, TransactionHints.Visual);
        }

        /// <summary>
        /// Gets the index of a given sensor.
        /// </summary>
        /// <param name="sensor">
        /// Sensor to get index.
        /// </param>
        /// <returns>
        /// The index.
        /// </returns>
        public int GetIndex(ISensor sensor)
        {
            return SourceModelHelper.GetIndexSensor(this, sensor);
        }

        /// <summary>
        /// Check whether the collection contains a given sensor.
        /// </summary>
        /// <param name="sensor">
        /// Sensor to check.
        /// </param>
        /// <returns>
        /// True if the sensor belongs to the collection.
        /// </returns>
        public bool Contains(ISensor sensor)
        {
            return SourceModelHelper.ContainsSensor(this, sensor);
        }

        /// <summary>
        /// Clone the SensorLibraryDefinition instance.
        /// </summary>
        /// <returns>The Cloned SensorLibraryDefinition instance.</returns>
        public object Clone()
        {
            // The factory builds an empty library on the same Host, which SourceModelHelper.Clone
            // fills from this instance.
            return SourceModelHelper.Clone(this, () => Create(new ElementCreateInfo(Host)));
        }

        /// <summary>
        /// A static property symbol, which represents Name.
        /// </summary>
        public static readonly PropertySymbol NamePropertySymbol = ExposeStaticProperty(
            "Name",
            (SensorLibraryDefinition obj) => obj.Name,
            (obj, val) => obj.Name = (string)val,
            PropertySerializers.StringSerializer,
            string.Empty,
            PropertySymbolAttributes.None);

    }
}
