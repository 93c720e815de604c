/*
 * Presents one sensor as a tree view item and keeps the tree in step with the model. Each item
 * registers as an observer of its sensor's model element. Property changes refresh the display
 * name, added components get a new sub-tree at their model index, and removed components drop the
 * matching child item. Holding Left Alt while selecting opens a popup editor for the sensor at the
 * mouse. A rename makes the name unique among siblings before it writes the name to the model
 * inside a user transaction.
 */
using System;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using NationalInstruments.CBSCommon.Controls;
using NationalInstruments.CBSCommon.Controls.TreeViewControl.ViewModels;
using NationalInstruments.Core;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.ViewModel
{
    internal sealed class SensorTreeViewItemViewModel : TreeViewItemViewModel, ISensorTreeViewItemViewModel, IModelObserver
    {
        public SensorTreeViewItemViewModel(ISensor sensor, bool isAddRemoveRenameAllowed, SensorTreeViewItemViewModel parentViewModel)
            : base(sensor, sensor.Name, parentViewModel)
        {
            Sensor = sensor;
            IsAddRemoveRenameAllowed = isAddRemoveRenameAllowed;
            // Registration happens in the constructor, so the sensor must already resolve to a
            // model element here; each item, including every one built for an added component,
            // observes its own element.
            RegisterAsModelObserver();
            AttachService(new SensorTreeViewDragDropSupport(this));
        }
        public ISensor Sensor
        {
            get;
        }

        public bool IsAddRemoveRenameAllowed
        {
            get;
        }

        /// <summary>
        /// A collection is observed directly; any other sensor must be an ISensorContainer, whose
        /// template is observed instead, or this cast throws.
        /// </summary>
        private Element Element => Sensor is ISensorCollection ? (Element)Sensor : (Element)((ISensorContainer)Sensor).SensorTemplate;

        private PopupAdorner _popupAdorner;

        public override void OnItemSelected(PlatformVisual treeViewItem)
        {
            base.OnItemSelected(treeViewItem);

            // Only the left Alt key opens the editor, and if the item has no root adorner layer
            // the selection ends without a popup.
            if (Keyboard.IsKeyDown(Key.LeftAlt))
            {
                var rootAdornerLayer = treeViewItem.GetRootAdornerLayer();
                if (rootAdornerLayer == null)
                {
                    return;
                }

                var editControlViewModel = new SensorEditControlViewModel(DocumentEditSite.GetEditSite(treeViewItem), Sensor);
                _popupAdorner = new PopupAdorner
                {
                    AdornerLayer = rootAdornerLayer, // Required; thus we must feed this in. Remaining items shown here are just eye candy.
                    AdornerContent = editControlViewModel.View, // this isn't a ViewModel, but a System.Windows.Controls.Control
                    PlacementTarget = treeViewItem, // Required; thus we must feed this in
                    Placement = Placement.Mouse,
                    IsOpen = true,
                    Focusable = true,
                };
                // Keyboard focus moves into the popup so the edit control can take typing at once.
                Keyboard.Focus(_popupAdorner);
            }
        }

        public override bool CanRename => IsAddRemoveRenameAllowed;

        public override void OnRenameItem(string newDisplayName)
        {
            // An unchanged name returns before any transaction is opened; the comparison is
            // case-sensitive, so a change only in case still renames.
            if (newDisplayName.Equals(Sensor.Name))
            {
                return;
            }

            // Set the view model's display name to the new name to ensure it starts as a numbered name (relative to siblings)
            DisplayName = GetUniqueName(newDisplayName);

            // Sensor.Name takes the uniquified DisplayName rather than the raw input, so the model
            // and the item hold the same numbered name.
            using (var tx = GetTransactionManager().BeginTransaction("Renaming sensor", TransactionPurpose.User))
            {
                Sensor.Name = DisplayName;
                tx.Commit();
            }
        }

        private void RegisterAsModelObserver()
        {
            var element = Element;
            element.GetModelNotificationManager().AddObserver(element, this);
        }

        public void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem)
        {
            // Any property change on the observed element resets the display name from the sensor,
            // so the item shows the model's name.
            DisplayName = Sensor.Name;
        }

        public void ComponentAdded(Element owner, Element newComponent, int insertedAtIndex, TransactionItem transactionItem)
        {
            // The new component must be an ISensor and this item's sensor an ISensorCollection,
            // since CreateViewModels reads the insertion index from that collection.
            CreateViewModels((ISensor)newComponent, IsAddRemoveRenameAllowed, this);
        }

        public void ComponentRemoved(Element owner, Element oldComponent, TransactionItem transactionItem)
        {
            var oldSensor = (ISensor)oldComponent;
            // The child item is matched by sensor equality, and every child is cast to
            // SensorTreeViewItemViewModel, so a child of any other type makes the cast throw.
            var removedTreeViewItemViewModel = Children.Cast<SensorTreeViewItemViewModel>().FirstOrDefault(vm => Equals(oldSensor, vm.Sensor));
            RemoveChild(removedTreeViewItemViewModel);
        }

        public bool ModelDetached(Element modelElement)
        {
            // Nothing to do here
            return true;
        }

        private static void CreateViewModels(ISensor sensor, bool isAddRemoveRenameAllowed, SensorTreeViewItemViewModel parentViewModel)
        {
            // The new item registers itself as an observer, goes in at the index the parent
            // collection reports, and then has its own sub-sensors built recursively in order; a
            // collection holding two leaves adds the collection item, then its two children, then
            // expands.
            var sensorTreeViewItemViewModel = new SensorTreeViewItemViewModel(sensor, isAddRemoveRenameAllowed, parentViewModel);
            var index = ((ISensorCollection)parentViewModel.Sensor).GetIndex(sensor);
            parentViewModel.InsertChild(index, sensorTreeViewItemViewModel);

            var sensorCollection = sensor as ISensorCollection;
            if (sensorCollection == null)
            {
                return;
            }

            foreach (var subSensor in sensorCollection.SubSensorCollection)
            {
                CreateViewModels(subSensor, isAddRemoveRenameAllowed, sensorTreeViewItemViewModel);
            }

            // Only items for collections are expanded, because leaves return before this line.
            sensorTreeViewItemViewModel.IsExpanded = true;
        }

        private ITransactionManager GetTransactionManager() => Element.ElementServices.GetTransactionServices().TransactionManager;

        /// <summary>
        /// A collection's name, like a leaf's, is made unique among its parent's sub-sensors; an
        /// item without a parent keeps the name as given.
        /// </summary>
        private string GetUniqueName(string defaultName)
        {
            var parentViewModel = Parent as SensorTreeViewItemViewModel;
            if (parentViewModel == null)
            {
                return defaultName;
            }
            var sensorCollection = (ISensorCollection)parentViewModel.Sensor;
            return SourceModelHelper.GetUniqueName(sensorCollection, defaultName);
        }
    }
}
