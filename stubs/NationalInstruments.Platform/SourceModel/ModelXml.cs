// Stand-in for the host platform: the XML persistence of NationalInstruments.SourceModel.Persistence.
// Each element is an XML element named by its XmlElementName, with its components nested in order
// and its set properties as attributes that the properties' serializers write and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SourceModel.Persistence
{
    internal static class ModelXml
    {
        private static readonly HashSet<Assembly> _preparedAssemblies = new HashSet<Assembly>();

        internal static void Write(SourceFile sourceFile, Stream stream) => new XDocument(ToXml(sourceFile)).Save(stream);

        /// <summary>The elements below the document's root, built through their parser factory methods.</summary>
        internal static IEnumerable<Element> Read(Stream stream, ICompositionHost host)
        {
            var root = XDocument.Load(stream).Root;
            var factories = ModelAssemblies().SelectMany(LoadableTypes)
                .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .Select(method => (method, attribute: method.GetCustomAttribute<XmlParserFactoryMethodAttribute>()))
                .Where(factory => factory.attribute != null)
                .ToDictionary(factory => XName.Get(factory.attribute.ElementName, factory.attribute.NamespaceName), factory => factory.method);
            return root.Elements().Select(xml => FromXml(xml, host, factories)).Where(element => element != null).ToList();
        }

        private static XElement ToXml(Element element)
        {
            PrepareAssembly(element.GetType().Assembly);
            var xml = new XElement(element.XmlElementName);
            var stored = element.AllSetPropertyValues.Where(pair => pair.Key is SerializablePropertySymbol)
                .Select(pair => (symbol: (SerializablePropertySymbol)pair.Key, value: pair.Value));
            var owned = Element.StaticProperties.Where(symbol => symbol.OwnerType.IsInstanceOfType(element))
                .Select(symbol => (symbol: (SerializablePropertySymbol)symbol, value: element.GetPropertyValue(symbol)));
            foreach (var (symbol, value) in stored.Concat(owned).ToList())
            {
                if (symbol.Serializer.IsSet(symbol, element, value, symbol.GetDefaultValue(element)))
                {
                    var generator = new Generator();
                    symbol.Serializer.Generate(symbol, generator, value);
                    xml.SetAttributeValue(symbol.XName, generator.Value);
                }
            }
            xml.Add(element.Components.Select(ToXml));
            return xml;
        }

        /// <summary>Null for an XML element that no factory method creates.</summary>
        private static Element FromXml(XElement xml, ICompositionHost host, Dictionary<XName, MethodInfo> factories)
        {
            if (!factories.TryGetValue(xml.Name, out var factory))
            {
                return null;
            }
            var element = (Element)factory.Invoke(null, new object[] { new ElementCreateInfo(host) });
            foreach (var attribute in xml.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration))
            {
                var symbol = Element.AttachedProperties.FirstOrDefault(candidate => candidate.XName == attribute.Name)
                    ?? Element.StaticProperties.FirstOrDefault(candidate => candidate.XName == attribute.Name && candidate.OwnerType.IsInstanceOfType(element));
                if (symbol != null && symbol.Serializer.TryParse(symbol, new Parser(attribute.Value), out var value))
                {
                    element.SetPropertyValue(symbol, value);
                }
            }
            foreach (var component in xml.Elements().Select(child => FromXml(child, host, factories)).Where(component => component != null))
            {
                element.AddComponentCore(component);
            }
            return element;
        }

        /// <summary>The loaded assemblies that build on this platform, with their property symbols exposed.</summary>
        private static IEnumerable<Assembly> ModelAssemblies()
        {
            var platform = typeof(Element).Assembly;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly == platform || assembly.GetReferencedAssemblies().Any(name => name.Name == platform.GetName().Name))
                .ToList();
            assemblies.ForEach(PrepareAssembly);
            return assemblies;
        }

        /// <summary>
        /// Runs the static initializers of the types that hold property symbols, directly or inside
        /// an object that exposes one, so that every symbol the assembly exposes is known.
        /// </summary>
        private static void PrepareAssembly(Assembly assembly)
        {
            lock (_preparedAssemblies)
            {
                if (_preparedAssemblies.Add(assembly))
                {
                    foreach (var type in LoadableTypes(assembly).Where(HoldsPropertySymbols))
                    {
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    }
                }
            }
        }

        /// <summary>False also for a type whose fields name types that cannot load here.</summary>
        private static bool HoldsPropertySymbols(Type type)
        {
            try
            {
                return !type.IsGenericTypeDefinition && type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .Any(field => IsSymbol(field.FieldType) || field.FieldType.GetProperties().Any(property => IsSymbol(property.PropertyType)));
            }
            catch (Exception exception) when (exception is FileNotFoundException || exception is TypeLoadException)
            {
                return false;
            }
        }

        private static bool IsSymbol(Type type) => typeof(PropertySymbol).IsAssignableFrom(type);

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(type => type != null);
            }
        }

        private sealed class Generator : IElementPropertyGenerator
        {
            internal string Value { get; private set; }

            public void WriteValue(string value) => Value = value;
        }

        private sealed class Parser : IElementPropertyParser
        {
            internal Parser(string propertyValue)
            {
                PropertyValue = propertyValue;
            }

            public string PropertyValue { get; }
        }
    }
}
