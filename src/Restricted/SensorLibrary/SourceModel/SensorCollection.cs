using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents a sensorcollection element.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    internal sealed class SensorCollection : Content, ISensorCollection, ISensor, ICloneable
    {
        private const string ModelName = "SensorCollection";
        private OwnerComponentCollection _ownerComponents;

        /// <summary>
        /// Private constructor to ensure use of <see cref="Create" />
        /// </summary>
        private SensorCollection()
        {
        }


        /// <summary>
        /// Gets all the sub sensors
        /// </summary>
        public IEnumerable<ISensor> SubSensorCollection
        {
            get
            {
                foreach (var component in Components)
                    yield return ((ISensor)component);
            }
        }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return (string)this.GetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol); }
            set
            {
                // Enlists the old and new names with the transaction before assigning, so an undo
                // can put the old name back through the same setter call.
                this.TransactionRecruiter.EnlistPropertyItem(this, "Name", this.Name, value,
                (n, _) => this.SetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol, n), TransactionHints.Visual);
                // Runs after the enlist call so that the recorded old value is still the name from
                // before this assignment.
                this.SetPropertyValue(SensorPropertySymbols.NameSymbol.PropertySymbol, value);
            }
        }

        /// <summary>
        /// Gets the QualifiedName.
        /// </summary>
        public QualifiedName QualifiedName
        {
            get { return SourceModelHelper.GetQualifiedName(this); }
        }

        /// <summary>
        /// Gets the xml element name of this source element.
        /// </summary>
        public override XName XmlElementName
        {
            // The XmlParserFactoryMethod attribute on Create uses the same element name and
            // namespace, so loading and saving match only while the two stay the same.
            get { return XName.Get(ModelName, "http://www.sensors.example/SensorLibrary/Model"); }
        }

        /// <summary>
        /// Method called by the Xml loader factory to create this element.
        /// </summary>
        /// <param name="elementCreateInfo">The element creation info.</param>
        /// <returns>A newly created element.</returns>
        [NationalInstruments.SourceModel.Persistence.XmlParserFactoryMethod(ModelName, "http://www.sensors.example/SensorLibrary/Model")]
        public static SensorCollection Create(IElementCreateInfo elementCreateInfo)
        {
            // The constructor is private, so the XML loader and Clone both create instances only
            // through this method.
            var sensorcollection = new SensorCollection();
            sensorcollection.Initialize(elementCreateInfo);
            return sensorcollection;
        }

        /// <summary>
        /// Adds the given sensor to this group.
        /// </summary>
        /// <param name="sensor">The sensor to add.</param>
        public void Add(ISensor sensor)
        {
            Element element = (Element)sensor;
            AddComponent(element, TransactionHints.Visual);
        }

        /// <summary>
        /// Insert the sensor at the given postion.
        /// </summary>
        /// <param name="index">The index to insert.</param>
        /// <param name="sensor">The sensor to add.</param>
        public void Insert(int index, ISensor sensor)
        {
            // Count() walks the whole component sequence on every insert.
            var count = Components.Count();
            // An index that is negative or not below the count appends the sensor instead of
            // throwing. For example, with 3 components, index 3 or -1 adds the sensor at the end.
            if (index < 0 || index >= count)
            {
                Add(sensor);
                return;
            }
            // The cast throws when the ISensor is not an Element.
            Element element = (Element)sensor;
            InsertComponent(index, element);
        }

        /// <summary>
        /// Removes the specified sensor from this group.
        /// </summary>
        /// <param name="sensor">The sensor to remove.</param>
        public void Remove(ISensor sensor)
        {
            // The cast throws when the ISensor is not an Element.
            Element element = (Element)sensor;
            RemoveComponent(element, TransactionHints.Visual);
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <param name="sensor">The sensor.</param>
        public int GetIndex(ISensor sensor)
        {
            return SourceModelHelper.GetIndexSensor(this, sensor);
        }

        /// <summary>
        /// Determines if the collection contains the specified sensor. 
        /// </summary>
        /// <param name="sensor">The sensor to search for.</param>
        public bool Contains(ISensor sensor)
        {
            return SourceModelHelper.ContainsSensor(this, sensor);
        }

        /// <summary>
        /// Required override.
        /// </summary>
        public override IEnumerable<Element> Components
        {
            get
            {
                // Until the first change the backing collection does not exist, so reads return
                // the shared empty collection.
                return _ownerComponents ?? OwnerComponentCollection.EmptyComponents;
            }
        }

        /// <summary>
        /// Clone the Sensor Collection.
        /// </summary>
        public object Clone()
        {
            // The factory makes the copy in the same Host as this collection.
            return SourceModelHelper.Clone(this, () => Create(new ElementCreateInfo(Host)));
        }

        /// <summary>
        /// Required override.
        /// </summary>
        protected override IOwnerComponentCollection ComponentsForModify
        {
            // Created on first change, so a collection that is never modified allocates no
            // component storage.
            get { return _ownerComponents ?? (_ownerComponents = new OwnerComponentCollection(this)); }
        }
    }
}
