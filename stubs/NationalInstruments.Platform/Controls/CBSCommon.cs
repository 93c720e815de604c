// Stand-in for the host platform: NationalInstruments.CBSCommon.Controls, its tree view and popup.
// A plain host program: view models keep their items and flags; the controls draw nothing of
// their own beyond their templates.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NationalInstruments.CBSCommon.Controls.TreeViewControl.ViewModels;
using NationalInstruments.Shell;

namespace NationalInstruments.CBSCommon.Controls
{
    public enum Placement
    {
        Mouse,
    }

    /// <summary>A popup shown in an adorner layer.</summary>
    public sealed class PopupAdorner : UIElement
    {
        public AdornerLayer AdornerLayer { get; set; }

        public object AdornerContent { get; set; }

        public PlatformVisual PlacementTarget { get; set; }

        public Placement Placement { get; set; }

        public bool IsOpen { get; set; }
    }
}

namespace NationalInstruments.CBSCommon.Controls.TreeViewControl
{
    public static class TreeViewServiceHelper
    {
        public static void ExpandAll(IEnumerable<ITreeViewItem> items) => SetExpanded(items, true);

        public static void CollapseAll(IEnumerable<ITreeViewItem> items) => SetExpanded(items, false);

        /// <summary>The selected items at any depth.</summary>
        public static IEnumerable<ITreeViewItem> GetSelectedItems(IEnumerable<ITreeViewItem> items) =>
            items.SelectMany(item => (item.IsSelected ? new[] { item } : Enumerable.Empty<ITreeViewItem>()).Concat(GetSelectedItems(item.Children)));

        private static void SetExpanded(IEnumerable<ITreeViewItem> items, bool isExpanded)
        {
            foreach (var item in items)
            {
                item.IsExpanded = isExpanded;
                SetExpanded(item.Children, isExpanded);
            }
        }
    }
}

namespace NationalInstruments.CBSCommon.Controls.TreeViewControl.ViewModels
{
    public interface ITreeViewItem
    {
        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        IEnumerable<ITreeViewItem> Children { get; }
    }

    public interface ITreeViewViewModel
    {
    }

    public class TreeViewItemViewModel : ITreeViewItem, INotifyPropertyChanged
    {
        private readonly List<object> _services = new List<object>();
        private string _displayName;
        private bool _isExpanded;
        private bool _isSelected;

        public TreeViewItemViewModel(object model, string displayName, TreeViewItemViewModel parent)
        {
            Model = model;
            _displayName = displayName;
            Parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Model { get; }

        public TreeViewItemViewModel Parent { get; }

        public ObservableCollection<TreeViewItemViewModel> Children { get; } = new ObservableCollection<TreeViewItemViewModel>();

        IEnumerable<ITreeViewItem> ITreeViewItem.Children => Children;

        public IEnumerable<object> Services => _services;

        public string DisplayName
        {
            get => _displayName;
            set => Set(ref _displayName, value, nameof(DisplayName));
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(ref _isExpanded, value, nameof(IsExpanded));
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value, nameof(IsSelected));
        }

        public virtual bool CanRename => false;

        public void AddChild(TreeViewItemViewModel child) => Children.Add(child);

        public void InsertChild(int index, TreeViewItemViewModel child) => Children.Insert(index, child);

        public void RemoveChild(TreeViewItemViewModel child) => Children.Remove(child);

        public void AttachService(object service) => _services.Add(service);

        public virtual void OnItemSelected(PlatformVisual treeViewItem)
        {
        }

        public virtual void OnRenameItem(string newDisplayName)
        {
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace NationalInstruments.CBSCommon.Controls.TreeViewControl.ViewModels.Services
{
    public interface IDragDropSupport
    {
        bool CanBeDropped(ITreeViewItem targetItem, bool copyItem);

        bool CanDrag();

        bool CanDrop(IDataObject itemToDrop, bool copyItem);

        void OnDrag(IDataObject dragData);

        void OnDrop(IDataObject dropData, bool copyItem, string dragDropDataFormat);
    }
}

namespace NationalInstruments.CBSCommon.Controls.TreeViewControl.View
{
    /// <summary>A tree control whose look comes from its template.</summary>
    public class TreeViewControlBase : Control
    {
    }

    public class TreeViewItemControlBase : Control
    {
        public bool IsRenaming { get; private set; }

        public void StartRename() => IsRenaming = true;
    }
}
