// Stand-in for the host platform: NationalInstruments.Shell's tool windows, edit sites, toolbar
// and context menus. A plain host program: members keep what they are given and hand it back;
// there is no docking, menu, toolbar or rendering machinery.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using NationalInstruments.Composition;
using NationalInstruments.Design;
using NationalInstruments.SourceModel.Envoys;

namespace NationalInstruments.Shell
{
    public enum ToolWindowCreationTime
    {
        Lazy,
    }

    public enum ToolWindowCreationMode
    {
        FirstReference,
    }

    public enum ToolWindowLocation
    {
        RightDockable,
    }

    public interface IToolWindowType
    {
        IToolWindowViewModel CreateToolWindow(ToolWindowEditSite editSite);
    }

    public abstract class ToolWindowType : IToolWindowType
    {
        public abstract IToolWindowViewModel CreateToolWindow(ToolWindowEditSite editSite);
    }

    public interface IToolWindowViewModel : IViewModel
    {
    }

    public abstract class ToolWindowViewModelBase : ViewModelBase, IToolWindowViewModel
    {
        private CommandContentBuilder _toolBarContext;

        public ToolWindowEditSite EditSite { get; protected set; }

        /// <summary>The toolbar's command content, which the window's view model provides.</summary>
        public CommandContentBuilder ToolBarContext
        {
            get
            {
                if (_toolBarContext == null)
                {
                    _toolBarContext = new CommandContentBuilder();
                    (this as IProvideCommandContent)?.CreateCommandContent(_toolBarContext);
                }
                return _toolBarContext;
            }
        }
    }

    public interface IDocumentManager
    {
        Project ActiveProject { get; }
    }

    /// <summary>The host's document manager: its active project stores files through the host's file prompts.</summary>
    [Export(typeof(IDocumentManager))]
    public sealed class DocumentManager : IDocumentManager
    {
        public Project ActiveProject { get; } = new Project(new FileDialogStorageManager());
    }

    public sealed class Project
    {
        public Project(IStorageManager storageManager)
        {
            StorageManager = storageManager;
        }

        public IStorageManager StorageManager { get; }
    }

    /// <summary>The document editor that the selection belongs to.</summary>
    public sealed class DocumentEditor
    {
        private readonly DocumentEditSite _editSite;

        internal DocumentEditor(DocumentEditSite editSite)
        {
            _editSite = editSite;
        }

        public SelectionGroupChangedEventArgs Selection { get; private set; }

        /// <summary>Keeps the new selection and collects the command content its view models provide.</summary>
        public void RaiseEvent(SelectionGroupChangedEventArgs selection)
        {
            Selection = selection;
            var selectionContext = new CommandContentBuilder();
            foreach (var viewModel in selection.SelectedViewModels.OfType<ElementViewModel>())
            {
                viewModel.CreateCommandContent(selectionContext);
            }
            ((CommandContentManager)_editSite.CommandContentManager).SelectionContext = selectionContext;
        }
    }

    public sealed class SelectionGroupChangedEventArgs : EventArgs
    {
        public SelectionGroupChangedEventArgs(DocumentEditor editor, IEnumerable<IViewModel> selectedViewModels)
        {
            Editor = editor;
            SelectedViewModels = selectedViewModels;
        }

        public DocumentEditor Editor { get; }

        public IEnumerable<IViewModel> SelectedViewModels { get; }
    }

    public class DocumentEditSite
    {
        private readonly Dictionary<Guid, object> _toolWindows = new Dictionary<Guid, object>();

        public DocumentEditSite(ICompositionHost host)
        {
            Host = host;
            ActiveDocumentEditor = new DocumentEditor(this);
        }

        public ICompositionHost Host { get; }

        public ICommandContentManager CommandContentManager { get; } = new CommandContentManager();

        public DocumentEditor ActiveDocumentEditor { get; }

        public static DocumentEditSite GetEditSite(PlatformVisual visual) => visual.EditSite;

        /// <summary>Keeps the view of a tool window the host shows, under the tool window type's id.</summary>
        public void AddToolWindow(Guid toolWindowId, object view) => _toolWindows[toolWindowId] = view;

        /// <summary>The view of the tool window with the id; the stand-in docks nothing, so show changes nothing.</summary>
        public object ShowToolWindow(Guid toolWindowId, bool show) => _toolWindows.TryGetValue(toolWindowId, out var view) ? view : null;
    }

    public sealed class ToolWindowEditSite : DocumentEditSite
    {
        public ToolWindowEditSite(ICompositionHost host)
            : base(host)
        {
        }
    }

    /// <summary>A visual of the host's controls, with the edit site it belongs to.</summary>
    public sealed class PlatformVisual
    {
        public PlatformVisual(Visual visual, DocumentEditSite editSite)
        {
            Visual = visual;
            EditSite = editSite;
        }

        public Visual Visual { get; }

        public DocumentEditSite EditSite { get; }

        public AdornerLayer GetRootAdornerLayer() => AdornerLayer.GetAdornerLayer(Visual);
    }

    public interface IShellToolBarViewModel
    {
        ICommandSourceEx FindCommandSource(ICommandEx command, bool show);
    }

    /// <summary>The toolbar control a tool window's template holds.</summary>
    public class ShellToolBar : Control
    {
        public static readonly ICommandEx LeftGroupCommand = new ShellRelayCommand { UniqueId = "ShellToolBar.LeftGroup" };

        public IShellToolBarViewModel ViewModel { get; set; }
    }

    public sealed class CreateContextMenuRoutedEventArgs : RoutedEventArgs
    {
        private readonly List<ShellCommandInstance> _commands = new List<ShellCommandInstance>();

        public CreateContextMenuRoutedEventArgs()
            : base(ContextMenuSupport.CreateContextMenuEvent)
        {
        }

        /// <summary>The commands the handlers put on the menu, in order.</summary>
        public IEnumerable<ShellCommandInstance> Commands => _commands;

        public void Add(ShellCommandInstance commandInstance) => _commands.Add(commandInstance);
    }

    public static class ContextMenuSupport
    {
        public static readonly RoutedEvent CreateContextMenuEvent = EventManager.RegisterRoutedEvent(
            "CreateContextMenu", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ContextMenuSupport));

        public static void AddCreateContextMenuHandler(UIElement element, RoutedEventHandler handler) => element.AddHandler(CreateContextMenuEvent, handler);
    }

    public sealed class PlatformDispatcher
    {
        public static readonly PlatformDispatcher EmptyDispatcher = new PlatformDispatcher();

        private PlatformDispatcher()
        {
        }
    }
}
