/*
 * Model element that holds at most one sensor template as its first component and reads its name
 * and types through that template. Setting the type or subtype calls OnSensorTypesChanged. While
 * no template exists, that call creates one once both values are set. After that, it pushes the
 * new pair into the existing template and then clears and re-applies the template's symbols. The
 * component collection is created only on first modification.
 */
using NationalInstruments.Core;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Represents an element in the model that represents a sensor container
    /// </summary>
    [DebuggerDisplay("{Name}, {SensorType}, {SensorSubType}")]
    public class SensorContainer : Element, ISensor, ICloneable, ISensorContainer
    {
        /// <summary>
        /// Hides the base ModelName so that the XML element name and the parser factory attribute
        /// both use this value.
        /// </summary>
        private new const string ModelName = "SensorContainer";
        /// <summary>
        /// Stays null until ComponentsForModify is first read. Until then, Components returns the
        /// shared empty collection.
        /// </summary>
        private OwnerComponentCollection _ownerComponents;

        #region Element Properties
        /// <summary>
        /// Gets the XName of the XML element for this element.
        /// </summary>
        public override XName XmlElementName
        {
            get
            {
                return XName.Get(SensorContainer.ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName);
            }
        }
        #endregion

        /// <summary>
        /// These backing values matter only while no template exists. Once a template is attached,
        /// the getters read from it instead.
        /// </summary>
        private SensorType _sensorType;
        private SensorSubType _sensorSubType;

        #region Constructor

        /// <summary>
        /// Creates a new sensor container.  This constructor is required by the model source code generator.
        /// </summary>
        /// <param name="elementCreateInfo">An IElementCreateInfo object with information about
        /// how to initialize the element.  Most often the sensor container
        /// is created by the editing framework and this element create information
        /// comes from the framework.</param>
        [XmlParserFactoryMethodAttribute(SensorContainer.ModelName, SensorLibraryNamespaceSchema.ParsableNamespaceName)]
        public static SensorContainer Create(IElementCreateInfo elementCreateInfo)
        {
            // The constructor is private, so every instance is made through Create and initialized
            // from the create info before it is used.
            SensorContainer sensorContainer = new SensorContainer();
            sensorContainer.Initialize(elementCreateInfo);
            return sensorContainer;
        }

        /// <summary>
        /// Creates a new sensor container.
        /// </summary>
        public static SensorContainer Create(IElementCreateInfo elementCreateInfo, string name, SensorType sensorType, SensorSubType sensorSubType)
        {
            SensorContainer sensorContainer = new SensorContainer();
            sensorContainer.Initialize(elementCreateInfo);

            // The type is set first because OnSensorTypesChanged returns early while the subtype
            // is still None. Setting the subtype then creates the template, and the name is
            // assigned last because it is stored on that template.
            sensorContainer.SensorType = sensorType;
            sensorContainer.SensorSubType = sensorSubType;
            sensorContainer.Name = name;

            return sensorContainer;
        }
        #endregion

        public virtual object Clone()
        {
            // The clone starts empty on the same Host and receives a cloned copy of this template.
            // Its type and subtype therefore come from that copy, not from the backing fields.
            SensorContainer clone = SensorContainer.Create(new ElementCreateInfo(Host));
            ISensorTemplate cloneTemplate = (ISensorTemplate)this.SensorTemplate.Clone();
            clone.SetNewSensorTemplate(cloneTemplate);
            return clone;
        }

        #region Properties

        private SensorContainer() { }

        public string Name
        {
            get
            {
                // The name has no field of its own; it lives on the template.
                return SensorTemplate.Name;
            }

            set
            {
                SensorTemplate.Name = value;
            }
        }

        public QualifiedName QualifiedName
        {
            get
            {
                return SourceModelHelper.GetQualifiedName(this);
            }
        }

        public NationalInstruments.SensorLibrary.SourceModel.SensorType SensorType
        {
            get
            {
                // Before a template exists this returns the last assigned _sensorType. After one
                // is attached, the template's value wins.
                return this.SensorTemplate == null ? _sensorType : SensorTemplate.SensorType;
            }
            set
            {
                _sensorType = value;
                // Sends the new type together with the current subtype, which is read through the
                // template if one exists.
                OnSensorTypesChanged(_sensorType, SensorSubType);
            }
        }

        public NationalInstruments.SensorLibrary.SourceModel.SensorSubType SensorSubType
        {
            get
            {
                return this.SensorTemplate == null ? _sensorSubType : SensorTemplate.SensorSubType;
            }
            set
            {
                _sensorSubType = value;
                OnSensorTypesChanged(SensorType, _sensorSubType);
            }
        }

        public ISensorTemplate SensorTemplate
        {
            // Returns null when there are no components or when the first component is not an
            // ISensorTemplate.
            get { return Components.FirstOrDefault() as ISensorTemplate; }
        }

        public override IEnumerable<Element> Components
        {
            get { return _ownerComponents ?? OwnerComponentCollection.EmptyComponents; }
        }

        # endregion Properties

        # region Helper Methods

        internal void SetNewSensorTemplate(ISensorTemplate sensorTemplate)
        {
            // The old template is removed before the new one is added, so exactly one template
            // remains and it stays first.
            if (this.SensorTemplate != null)
            {
                this.RemoveComponent((Element)this.SensorTemplate);
            }
            this.AddComponent((Element)sensorTemplate);
        }

        protected override IOwnerComponentCollection ComponentsForModify
        {
            get { return _ownerComponents ?? (_ownerComponents = new OwnerComponentCollection(this)); }
        }

        protected virtual void OnSensorTypesChanged(SensorType newSensorType, SensorSubType newSensorSubType)
        {
            // Both values must be set. For example, type set while subtype is still None leaves
            // the container unchanged.
            if (newSensorType == SensorType.None || newSensorSubType == SensorSubType.None)
                return;

            // It is a new Sensor
            if (this.SensorTemplate == null)
            {
                // Create new sensor based on type and subtype
                ISensorTemplate sensorTemplate = NationalInstruments.Restricted.SensorLibrary.SourceModel.SensorTemplate.Create(new ElementCreateInfo(Host), newSensorType, newSensorSubType);
                // The template is attached before decorating because DecorateSensorTemplate reads
                // it back through the SensorTemplate property.
                SetNewSensorTemplate(sensorTemplate);
                DecorateSensorTemplate(null, SensorTemplate);
            }
            // Check if the new types are the same as existing ones.
            // In this case we have nothing to do
            if (this.SensorType == newSensorType && this.SensorSubType == newSensorSubType)
            {
                // The comparison goes through the getters, which read the template once one
                // exists.
                return;
            }
            // Handle type change by subtype
            ISensorPropertySymbolSupport oldSymbolSupport = this.SensorTemplate;
            ((NationalInstruments.Restricted.SensorLibrary.SourceModel.SensorTemplate)this.SensorTemplate).SensorType = newSensorType;
            ((NationalInstruments.Restricted.SensorLibrary.SourceModel.SensorTemplate)this.SensorTemplate).SensorSubType = newSensorSubType;
            // This is the same object as oldSymbolSupport. It is captured before and after the
            // type change so its symbols are cleared and then set again for the new types.
            ISensorPropertySymbolSupport newSymbolSupport = this.SensorTemplate;
            DecorateSensorTemplate(oldSymbolSupport, newSymbolSupport);
        }

        #region Symbol Creation and Clearing
        
        protected virtual void DecorateSensorTemplate(ISensorPropertySymbolSupport oldSymbolSupport, ISensorPropertySymbolSupport newSymbolSupport)
        {
            // A null old value means first decoration, so there is nothing to clear.
            if (oldSymbolSupport != null)
            {
                oldSymbolSupport.ClearAllSymbols();
            }
            if (newSymbolSupport != null)
            {
                newSymbolSupport.SetAllSymbols();
            }
        }
        #endregion
        #endregion

    }
}
