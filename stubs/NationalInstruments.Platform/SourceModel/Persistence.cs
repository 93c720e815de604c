// Stand-in for the host platform: NationalInstruments.SourceModel.Persistence, the serializers
// and schema types through which elements are written to and read from XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SourceModel.Persistence
{
    /// <summary>Marks the static method that creates the element saved under this XML name.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public sealed class XmlParserFactoryMethodAttribute : Attribute
    {
        public XmlParserFactoryMethodAttribute(string elementName, string namespaceName)
        {
            ElementName = elementName;
            NamespaceName = namespaceName;
        }

        public string ElementName { get; }

        public string NamespaceName { get; }
    }

    public interface IElementPropertyGenerator
    {
        void WriteValue(string value);
    }

    public interface IElementPropertyParser
    {
        string PropertyValue { get; }
    }

    public interface IElementPropertySerializer
    {
        void Generate(SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value);

        bool TryParse(SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value);

        bool IsSet(SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue);
    }

    /// <summary>
    /// Writes a value as invariant-culture text and reads it back as the symbol's value type;
    /// serializers of other kinds of values override Generate and TryParse.
    /// </summary>
    public abstract class BasePropertySerializer : IElementPropertySerializer
    {
        public virtual IEnumerable<NationalInstruments.DynamicProperties.ParsableNamespaceVersionCompatibility> ParsableNamespaceVersionCompatibility =>
            Enumerable.Empty<NationalInstruments.DynamicProperties.ParsableNamespaceVersionCompatibility>();

        public virtual void Generate(SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value) =>
            generator.WriteValue(Convert.ToString(value, CultureInfo.InvariantCulture));

        public virtual bool TryParse(SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
        {
            value = Convert.ChangeType(parser.PropertyValue, symbol.ValueType, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>A value is written when it differs from the default.</summary>
        public virtual bool IsSet(SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue) => !Equals(currentValue, defaultValue);

        public virtual bool TryDeepCopy(SerializablePropertySymbol symbol, Element owner, out object copiedValue)
        {
            copiedValue = owner.GetPropertyValue(symbol);
            return true;
        }

        public virtual bool AreEqual(object sourceValue, object targetValue) => Equals(sourceValue, targetValue);
    }

    public static class PropertySerializers
    {
        public static IElementPropertySerializer StringSerializer { get; } = new ValueSerializer();

        public static IElementPropertySerializer DoubleSerializer { get; } = new ValueSerializer();

        private sealed class ValueSerializer : BasePropertySerializer
        {
        }
    }

    /// <summary>Describes one XML namespace of a feature set and its schema versions.</summary>
    public abstract class NamespaceSchema
    {
        public static readonly Version VersionZero = new Version(0, 0, 0, 0);

        protected NamespaceSchema(Assembly assembly)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; }

        public Version Version { get; protected set; }

        public Version OldestCompatibleVersion { get; protected set; }

        public abstract string FeatureSetName { get; }

        public abstract string NamespaceName { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ParsableNamespaceSchemaAttribute : Attribute
    {
        public ParsableNamespaceSchemaAttribute(string namespaceName, string version)
        {
            NamespaceName = namespaceName;
            Version = version;
        }

        public string NamespaceName { get; }

        public string Version { get; }
    }

    public static class VersionExtensions
    {
        /// <summary>Reads a schema version such as "4.8.0f0": the numbers, whatever separates them.</summary>
        public static Version Parse(string text) => new Version(string.Join(".", Regex.Split(text, "[^0-9]+").Where(part => part.Length > 0)));
    }
}
