// Stand-in for the host platform: NationalInstruments.DynamicProperties, the symbols that name
// the properties an element stores.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.DynamicProperties
{
    [Flags]
    public enum PropertySymbolAttributes
    {
        None = 0,
        Public = 1,
    }

    /// <summary>Names one property; symbols compare by reference.</summary>
    public abstract class PropertySymbol
    {
        private readonly object _defaultValue;

        protected PropertySymbol(string name, Type valueType, object defaultValue, PropertySymbolAttributes attributes, string displayName)
        {
            Name = name;
            ValueType = valueType;
            _defaultValue = defaultValue;
            Attributes = attributes;
            DisplayName = displayName;
        }

        public string Name { get; }

        public Type ValueType { get; }

        public string DisplayName { get; }

        public PropertySymbolAttributes Attributes { get; }

        /// <summary>The value an owner has for this property while none is stored.</summary>
        public object GetDefaultValue(object owner) => _defaultValue;
    }

    /// <summary>A symbol whose values a serializer writes to and reads from an XML attribute.</summary>
    public class SerializablePropertySymbol : PropertySymbol
    {
        internal SerializablePropertySymbol(XName xmlName, IElementPropertySerializer serializer, object defaultValue, Type valueType, PropertySymbolAttributes attributes, string displayName)
            : base(xmlName.LocalName, valueType, defaultValue, attributes, displayName)
        {
            XName = xmlName;
            Serializer = serializer;
        }

        public XName XName { get; }

        public IElementPropertySerializer Serializer { get; }
    }

    /// <summary>A property that its owner type keeps itself, read and written through a getter and a setter.</summary>
    internal sealed class StaticPropertySymbol : SerializablePropertySymbol
    {
        private readonly Func<Element, object> _getter;
        private readonly Action<Element, object> _setter;

        internal StaticPropertySymbol(Type ownerType, string name, Func<Element, object> getter, Action<Element, object> setter, IElementPropertySerializer serializer, object defaultValue, PropertySymbolAttributes attributes)
            : base(XName.Get(name), serializer, defaultValue, typeof(object), attributes, name)
        {
            OwnerType = ownerType;
            _getter = getter;
            _setter = setter;
        }

        internal Type OwnerType { get; }

        internal object GetValue(Element element) => _getter(element);

        internal void SetValue(Element element, object value) => _setter(element, value);
    }

    /// <summary>A store of property values kept apart from the element's own.</summary>
    public interface IPropertyLocalStorage
    {
        bool TrySetValue(PropertySymbol symbol, object value);

        bool TryGetValue(PropertySymbol symbol, out object value);

        void ClearValue(PropertySymbol symbol);

        bool IsSet(PropertySymbol symbol);

        IEnumerable<KeyValuePair<PropertySymbol, object>> AllSetPropertyValues { get; }

        IEnumerable<KeyValuePair<PropertySymbol, object>> AllPropertyValues { get; }

        IEnumerable<PropertySymbol> AllProperties { get; }
    }

    /// <summary>Says that properties written under a namespace at a version can be parsed.</summary>
    public sealed class ParsableNamespaceVersionCompatibility
    {
        public ParsableNamespaceVersionCompatibility(string namespaceName, Version version)
        {
            NamespaceName = namespaceName;
            Version = version;
        }

        public string NamespaceName { get; }

        public Version Version { get; }
    }
}
