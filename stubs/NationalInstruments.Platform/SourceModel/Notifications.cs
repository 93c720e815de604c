// Stand-in for the host platform: NationalInstruments.SourceModel's change notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NationalInstruments.SourceModel
{
    public interface IModelObserver
    {
        /// <summary>A property of the element was set or cleared; the item is null for a direct write.</summary>
        void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem);

        void ComponentAdded(Element owner, Element newComponent, int insertedAtIndex, TransactionItem transactionItem);

        void ComponentRemoved(Element owner, Element oldComponent, TransactionItem transactionItem);
    }

    /// <summary>Keeps the observers of each element and tells them of its changes.</summary>
    public sealed class ModelNotificationManager
    {
        internal static readonly ModelNotificationManager Instance = new ModelNotificationManager();

        private readonly ConditionalWeakTable<Element, List<IModelObserver>> _observers = new ConditionalWeakTable<Element, List<IModelObserver>>();

        private ModelNotificationManager()
        {
        }

        public void AddObserver(Element element, IModelObserver observer) => _observers.GetOrCreateValue(element).Add(observer);

        internal void Notify(Element element, Action<IModelObserver> notification)
        {
            if (_observers.TryGetValue(element, out var observers))
            {
                foreach (var observer in observers.ToList())
                {
                    notification(observer);
                }
            }
        }
    }
}
