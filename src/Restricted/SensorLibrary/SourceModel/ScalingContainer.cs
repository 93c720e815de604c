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
using static NationalInstruments.Restricted.SensorLibrary.SourceModel.Scaling;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// Holds exactly one Scaling as its first component; changing the kind works on that component
    /// rather than replacing it.
    /// </summary>
    internal sealed class ScalingContainer : Element, IScalingContainer, ICloneable
    {
        /// <summary>
        /// Identifier in for <see cref="ScalingContainer"/> to be used in XML schema
        /// </summary>
        private const string ModelName = "ScalingContainer";

        /// <summary>
        /// The Version does not change in the other JSONs in this assembly. Only what goes into the Version field changes
        /// in each case.
        /// </summary>
        private const string JSONVersionValue = "1.00";

        /// <summary>
        /// Specifies the property name for the JSONScaling property.
        /// </summary>
        private const string JSONScalingName = "JSONScalingName";

        private OwnerComponentCollection _ownerComponents;

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        private ScalingContainer()
        {
        }

        #endregion
        #region Public properties

        /// <summary>
        /// The scaling type of the sensor.
        /// </summary>
        public ScalingType ScalingType
        {
            // Throws if no Scaling component has been added yet, since Scaling is then null.
            get { return this.Scaling.ScalingType; }
            set { this.OnScalingTypeChanged(value); }
        }

        /// <summary>
        /// The IScaling instance associated with the current ScalingType.
        /// </summary>
        public IScaling Scaling
        {
            // Null until a scaling is added by OnScalingTypeChanged or SetNewScaling.
            get { return (IScaling)Components.FirstOrDefault(); }
        }

        #endregion

        #region Public Override Methods

        /// <summary>
        /// Identifier in for <see cref="ScalingContainer"/> to be used in XML schema
        /// </summary>
        public override XName XmlElementName
        {
            get
            {
                return XName.Get(ModelName, "http://sensors.example/SensorLibrary/Model");
            }
        }

        #endregion

        #region XML Helpers

        /// <summary>
        /// Creates <see cref="ScalingContainer"/> from given <see cref="Element"/>
        /// create information <see cref="IElementCreateInfo"/>
        /// </summary>
        /// <param name="elementCreateInfo">Information used for element creation <see cref="IElementCreateInfo"/></param>
        /// <returns>Newly created <see cref="Element"/></returns>
        [XmlParserFactoryMethod("ScalingContainer", "http://sensors.example/SensorLibrary/Model")]
        public static ScalingContainer Create(IElementCreateInfo elementCreateInfo)
        {
            var newScalingContainer = new ScalingContainer();
            newScalingContainer.Initialize(elementCreateInfo);
            return newScalingContainer;
        }

        /// <summary>
        /// Creates a new ScalingContainer object with the given parameters. Please note that this function
        /// assumes that the scalingType passed into this function is valid.
        /// </summary>
        public static ScalingContainer Create(IElementCreateInfo elementCreateInfo, ScalingType scalingType)
        {
            var newScalingContainer = new ScalingContainer();
            newScalingContainer.Initialize(elementCreateInfo);
            // Set after Initialize, because the setter may create the child Scaling using Host,
            // which Initialize provides.
            newScalingContainer.ScalingType = scalingType;
            return newScalingContainer;
        }

        /// <summary>
        /// Provides access to the owned elements.
        /// </summary>
        public override IEnumerable<Element> Components
        {
            // Reads never allocate; the collection is created only when a component is added
            // through ComponentsForModify.
            get { return _ownerComponents ?? OwnerComponentCollection.EmptyComponents; }
        }

        #endregion
        #region Public implementation of ICloneable

        /// <summary>
        /// Returns a new model containing a copy of the current model.
        /// </summary>
        public object Clone()
        {
            var clonedScalingContainer = ScalingContainer.Create(new ElementCreateInfo(Host));
            var clonedScaling = (IScaling)this.Scaling.Clone();
            clonedScalingContainer.SetNewScaling(clonedScaling);

            return clonedScalingContainer;
        }

        #endregion

        #region JSON Helpers
        /// <summary>
        /// The inner scaling is stored as a JSON string nested in a string property, so it is
        /// parsed twice: once here and once in Scaling.Create.
        /// </summary>
        internal static IScalingContainer Create(String json)
        {
            if (string.IsNullOrEmpty(json))
            {
                throw new SensorLibraryException(NationalInstruments.SensorLibrary.Resources.LocalizedStrings.ErrorJSONStringIsNullOrEmpty);
            }

            var newScalingContainer = new ScalingContainer();

            JObject jScaling = JObject.Parse(json);

            var scaling = NationalInstruments.Restricted.SensorLibrary.SourceModel.Scaling.Create(jScaling[JSONScalingName].Value<string>());

            newScalingContainer.SetNewScaling(scaling);


            return newScalingContainer;
        }

        internal string ToJsonString()
        {
            var sb = new StringBuilder();
            using (var jsonWriter = new JsonTextWriter(new StringWriter(sb, CultureInfo.InvariantCulture)))
            {
                jsonWriter.WriteStartObject();
                jsonWriter.WritePropertyName(JSONVersionName);
                jsonWriter.WriteValue(JSONVersionValue);

                // The cast assumes the held IScaling is a Scaling; another implementation would
                // throw here.
                var scalingString = ((Scaling)this.Scaling).ToJsonString();
                jsonWriter.WritePropertyName(JSONScalingName);
                jsonWriter.WriteValue(scalingString);

                jsonWriter.WriteEndObject();
            }

            return sb.ToString();
        }
        #endregion

        #region Element overrides

        /// <summary>
        /// Gets collection of owned components. <see cref="Element.ComponentsForModify"/>
        /// </summary>
        protected override IOwnerComponentCollection ComponentsForModify
        {
            get { return _ownerComponents ?? (_ownerComponents = new OwnerComponentCollection(this)); }
        }

        #endregion

        private void OnScalingTypeChanged(ScalingType newScalingType)
        {
            // First assignment creates the Scaling with the requested kind and fills its defaults;
            // the equality check below then returns early since the kinds already match.
            if (this.Scaling == null)
            {
                var sc = NationalInstruments.Restricted.SensorLibrary.SourceModel.Scaling.Create(new NationalInstruments.SourceModel.ElementCreateInfo(Host), newScalingType);
                this.AddComponent(sc);
                DecorateScaling(null, this.Scaling);
            }

            // Setting the same kind again is a no-op, so existing parameter values are not reset
            // to defaults.
            if (this.ScalingType == newScalingType)
            {
                return;
            }

            // The clone records the old kind's symbol set before the kind changes, so
            // DecorateScaling knows which values to clear.
            var oldScaling = (ISensorPropertySymbolSupport)this.Scaling.Clone();
            ((Scaling)this.Scaling).ScalingType = newScalingType;
            var newScaling = this.Scaling;

            //switching scaling types now, which means we need to decorate properly.
            this.DecorateScaling(oldScaling, newScaling);
        }

        private void DecorateScaling(ISensorPropertySymbolSupport oldSymbolSupport, ISensorPropertySymbolSupport newSymbolSupport)
        {
            if (oldSymbolSupport != null)
            {
                // Clearing happens on the live scaling using the old kind's symbols, so the old
                // parameters do not linger in storage after the switch.
                var elementToClear = (Element)newSymbolSupport;
                foreach (var entry in oldSymbolSupport.SensorPropertySymbolCollection)
                {
                    elementToClear.ClearPropertyValue(entry.PropertySymbol);
                }
            }

            //Put all of the ISensorPropertySymbols into this scaling.
            if (newSymbolSupport != null)
            {
                // Defaults are written for the new kind after the old values are cleared;
                // reversing these steps would clear parameters the two kinds share.
                newSymbolSupport.SetAllSymbols();
            }
        }

        private void SetNewScaling(IScaling scaling)
        {
            if (this.Scaling != null)
            {
                // Any existing scaling is removed first so the container never holds two
                // components, since Scaling reads only the first.
                this.RemoveComponent((Element)this.Scaling);
            }

            this.AddComponent((Element)scaling);
        }
    }
}
