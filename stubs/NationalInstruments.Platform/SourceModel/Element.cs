// Stand-in for the host platform: NationalInstruments.SourceModel's element tree. Elements own
// components, store property values, record their changes in the transaction open on the source
// file they belong to, and tell their observers of each change.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.SourceModel
{
    public interface IElementCreateInfo
    {
        ICompositionHost Host { get; }
    }

    public sealed class ElementCreateInfo : IElementCreateInfo
    {
        public ElementCreateInfo(ICompositionHost host)
        {
            Host = host;
        }

        public ICompositionHost Host { get; }
    }

    public interface IOwnerComponentCollection : IList<Element>
    {
    }

    /// <summary>The components an element owns, in order.</summary>
    public sealed class OwnerComponentCollection : Collection<Element>, IOwnerComponentCollection
    {
        public OwnerComponentCollection(Element owner)
        {
            Owner = owner;
        }

        private OwnerComponentCollection(IList<Element> items)
            : base(items)
        {
        }

        /// <summary>The shared empty collection read while an element owns nothing.</summary>
        public static IOwnerComponentCollection EmptyComponents { get; } = new OwnerComponentCollection(Array.Empty<Element>());

        public Element Owner { get; }
    }

    public sealed class ModelParserOptions
    {
    }

    public abstract class Element
    {
        private static readonly Dictionary<XName, SerializablePropertySymbol> _attachedProperties = new Dictionary<XName, SerializablePropertySymbol>();
        private static readonly List<StaticPropertySymbol> _staticProperties = new List<StaticPropertySymbol>();

        private readonly Dictionary<PropertySymbol, object> _propertyValues = new Dictionary<PropertySymbol, object>();
        private OwnerComponentCollection _components;

        /// <summary>The source file this element was last removed from, while it has no owner.</summary>
        private SourceFile _leftSourceFile;

        public ICompositionHost Host { get; private set; }

        /// <summary>The element whose component this is; null while detached.</summary>
        public Element Owner { get; private set; }

        public abstract XName XmlElementName { get; }

        public virtual IEnumerable<Element> Components => (IEnumerable<Element>)_components ?? OwnerComponentCollection.EmptyComponents;

        protected virtual IOwnerComponentCollection ComponentsForModify => _components ?? (_components = new OwnerComponentCollection(this));

        public TransactionRecruiter TransactionRecruiter => TransactionRecruiter.Instance;

        public ElementServices ElementServices => new ElementServices(this);

        public virtual IEnumerable<KeyValuePair<PropertySymbol, object>> AllSetPropertyValues => _propertyValues;

        public virtual IEnumerable<KeyValuePair<PropertySymbol, object>> AllPropertyValues => _propertyValues;

        /// <summary>
        /// The source file at the top of the owner chain; for a detached element, the one it was
        /// last removed from, so that changes made to it right after a removal are recorded there.
        /// </summary>
        internal SourceFile SourceFile
        {
            get
            {
                var element = this;
                while (element.Owner != null)
                {
                    element = element.Owner;
                }
                return element as SourceFile ?? element._leftSourceFile;
            }
        }

        internal static IEnumerable<SerializablePropertySymbol> AttachedProperties => _attachedProperties.Values;

        internal static IEnumerable<StaticPropertySymbol> StaticProperties => _staticProperties;

        public static PropertySymbol ExposeAttachedProperty(XName name, IElementPropertySerializer serializer, object defaultValue, Type valueType, PropertySymbolAttributes attributes, string displayName)
        {
            var symbol = new SerializablePropertySymbol(name, serializer, defaultValue, valueType, attributes, displayName);
            _attachedProperties[name] = symbol;
            return symbol;
        }

        public static PropertySymbol ExposeStaticProperty<TElement>(string name, Func<TElement, object> getter, Action<TElement, object> setter, IElementPropertySerializer serializer, object defaultValue, PropertySymbolAttributes attributes)
            where TElement : Element
        {
            var symbol = new StaticPropertySymbol(typeof(TElement), name, element => getter((TElement)element), (element, value) => setter((TElement)element, value), serializer, defaultValue, attributes);
            _staticProperties.Add(symbol);
            return symbol;
        }

        public void Initialize(IElementCreateInfo elementCreateInfo)
        {
            Host = elementCreateInfo.Host;
        }

        public ModelNotificationManager GetModelNotificationManager() => ModelNotificationManager.Instance;

        public object GetPropertyValue(PropertySymbol symbol)
        {
            if (symbol is StaticPropertySymbol staticSymbol)
            {
                return staticSymbol.GetValue(this);
            }
            return TryGetValue(symbol, out var value) ? value : symbol.GetDefaultValue(this);
        }

        public void SetPropertyValue(PropertySymbol symbol, object value)
        {
            if (symbol is StaticPropertySymbol staticSymbol)
            {
                staticSymbol.SetValue(this, value);
            }
            else
            {
                TrySetValue(symbol, value);
            }
            ModelNotificationManager.Instance.Notify(this, observer => observer.ModelPropertyChanged(this, symbol.Name, null));
        }

        public void ClearPropertyValue(PropertySymbol symbol)
        {
            if (symbol is StaticPropertySymbol staticSymbol)
            {
                staticSymbol.SetValue(this, symbol.GetDefaultValue(this));
            }
            else
            {
                ClearValue(symbol);
            }
            ModelNotificationManager.Instance.Notify(this, observer => observer.ModelPropertyChanged(this, symbol.Name, null));
        }

        public virtual bool TrySetValue(PropertySymbol symbol, object value)
        {
            _propertyValues[symbol] = value;
            return true;
        }

        public virtual bool TryGetValue(PropertySymbol symbol, out object value) => _propertyValues.TryGetValue(symbol, out value);

        public virtual void ClearValue(PropertySymbol symbol) => _propertyValues.Remove(symbol);

        protected void AddComponent(Element component) => AddComponentCore(component);

        protected void AddComponent(Element component, TransactionHints hints) => AddComponent(component);

        protected void InsertComponent(int index, Element component) => InsertComponentCore(index, component);

        protected void RemoveComponent(Element component) => RemoveComponentCore(component);

        protected void RemoveComponent(Element component, TransactionHints hints) => RemoveComponentCore(component);

        internal void AddComponentCore(Element component) => InsertComponentCore(ComponentsForModify.Count, component);

        internal void InsertComponentCore(int index, Element component)
        {
            if (component.Owner != null)
            {
                throw new InvalidOperationException("The element is already a component of another element.");
            }
            ComponentsForModify.Insert(index, component);
            component.Owner = this;
            component._leftSourceFile = null;
            var item = new ComponentTransactionItem(this, component, index, true);
            SourceFile?.TransactionManagerCore.Record(item);
            ModelNotificationManager.Instance.Notify(this, observer => observer.ComponentAdded(this, component, index, item));
        }

        internal void RemoveComponentCore(Element component)
        {
            var index = ComponentsForModify.IndexOf(component);
            if (index < 0)
            {
                throw new ArgumentException("The element is not a component of this element.", nameof(component));
            }
            var sourceFile = SourceFile;
            ComponentsForModify.RemoveAt(index);
            component.Owner = null;
            component._leftSourceFile = sourceFile;
            var item = new ComponentTransactionItem(this, component, index, false);
            sourceFile?.TransactionManagerCore.Record(item);
            ModelNotificationManager.Instance.Notify(this, observer => observer.ComponentRemoved(this, component, item));
        }
    }

    public abstract class Content : Element
    {
    }

    public abstract class Definition : Element
    {
        protected virtual void CreateBatchRules(ICollection<ModelBatchRule> rules)
        {
        }

        internal void CollectBatchRules(ICollection<ModelBatchRule> rules) => CreateBatchRules(rules);
    }

    /// <summary>The root of a tree of elements, with its own transaction manager.</summary>
    public sealed class SourceFile : Element
    {
        private SourceFile()
        {
            TransactionManagerCore = new SourceFileTransactionManager();
        }

        public override XName XmlElementName => XName.Get(nameof(SourceFile));

        public ITransactionManager TransactionManager => TransactionManagerCore;

        internal SourceFileTransactionManager TransactionManagerCore { get; }

        public static SourceFile Create(IElementCreateInfo elementCreateInfo)
        {
            var sourceFile = new SourceFile();
            sourceFile.Initialize(elementCreateInfo);
            return sourceFile;
        }

        public void AddDefinition(Definition definition)
        {
            AddComponent(definition);
            TransactionManagerCore.AddBatchRulesOf(definition);
        }

        /// <summary>Writes the tree below this source file as one XML document.</summary>
        public void Save(System.IO.Stream stream) => ModelXml.Write(this, stream);

        /// <summary>Reads the elements of an XML document written by Save into this source file.</summary>
        public void LoadSynchronously(System.IO.Stream stream, ModelParserOptions options)
        {
            foreach (var element in ModelXml.Read(stream, Host))
            {
                if (element is Definition definition)
                {
                    AddDefinition(definition);
                }
                else
                {
                    AddComponent(element);
                }
            }
        }
    }

    public sealed class ElementServices
    {
        private readonly Element _element;

        internal ElementServices(Element element)
        {
            _element = element;
        }

        public TransactionServices GetTransactionServices() => new TransactionServices(_element.SourceFile?.TransactionManager);
    }

    public sealed class TransactionServices
    {
        internal TransactionServices(ITransactionManager transactionManager)
        {
            TransactionManager = transactionManager;
        }

        /// <summary>The manager of the source file the element belongs to.</summary>
        public ITransactionManager TransactionManager { get; }
    }
}
