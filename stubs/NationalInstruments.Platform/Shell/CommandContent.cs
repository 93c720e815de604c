// Stand-in for the host platform: NationalInstruments.Shell's command content. A plain host
// program: a context keeps the commands added to it, in groups, and hands them back.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls.Shell;

namespace NationalInstruments.Shell
{
    public interface ICommandPresentationContext
    {
        void Add(ShellCommandInstance commandInstance);

        void Add(ICommandEx command, ICommandVisualFactory visualFactory);

        IDisposable AddGroup(ICommandEx command);

        IDisposable AddGroup(ICommandEx command, ICommandVisualLayoutFactory layoutFactory);

        IDisposable AddRootContentBuilder(IRootCommandContentBuilder builder);
    }

    public interface IRootCommandContentBuilder
    {
        ICommandEx Command { get; }
    }

    public class RootCommandContentBuilder : IRootCommandContentBuilder
    {
        public ICommandEx Command { get; set; }
    }

    /// <summary>A command with the visual factory it is shown with and the content grouped under it.</summary>
    public sealed class VisualLayoutCommandContent
    {
        public VisualLayoutCommandContent(ICommandEx command, ICommandVisualFactory visualFactory)
        {
            Command = command;
            VisualFactory = visualFactory;
        }

        public ICommandEx Command { get; }

        public ICommandVisualFactory VisualFactory { get; }

        /// <summary>Nested contents and command instances, in the order they were added.</summary>
        public IList<object> Content { get; } = new List<object>();
    }

    /// <summary>Keeps what a view model adds to it.</summary>
    public class CommandContentBuilder : ICommandPresentationContext
    {
        private readonly VisualLayoutCommandContent _root = new VisualLayoutCommandContent(null, null);
        private readonly Stack<VisualLayoutCommandContent> _open = new Stack<VisualLayoutCommandContent>();

        public CommandContentBuilder()
        {
            _open.Push(_root);
        }

        public IEnumerable<object> CommandContents => _root.Content;

        /// <summary>Every command added, at any depth.</summary>
        public IEnumerable<ICommandEx> Commands => CommandInstances.Select(instance => instance.Command);

        /// <summary>Every command added, at any depth, with the parameter it was added with.</summary>
        public IEnumerable<ShellCommandInstance> CommandInstances => InstancesIn(_root.Content);

        public void Add(ShellCommandInstance commandInstance) => _open.Peek().Content.Add(commandInstance);

        public void Add(ICommandEx command, ICommandVisualFactory visualFactory) => _open.Peek().Content.Add(new VisualLayoutCommandContent(command, visualFactory));

        public IDisposable AddGroup(ICommandEx command) => Open(command, null);

        public IDisposable AddGroup(ICommandEx command, ICommandVisualLayoutFactory layoutFactory) => Open(command, layoutFactory);

        public IDisposable AddRootContentBuilder(IRootCommandContentBuilder builder) => Open(builder.Command, null);

        private static IEnumerable<ShellCommandInstance> InstancesIn(IEnumerable<object> content) =>
            content.SelectMany(item => item is VisualLayoutCommandContent group
                ? new[] { group.Command }.Where(command => command != null).Select(command => new ShellCommandInstance(command)).Concat(InstancesIn(group.Content))
                : new[] { (ShellCommandInstance)item });

        private IDisposable Open(ICommandEx command, ICommandVisualFactory visualFactory)
        {
            var group = new VisualLayoutCommandContent(command, visualFactory);
            _open.Peek().Content.Add(group);
            _open.Push(group);
            return new Closer(() => _open.Pop());
        }

        private sealed class Closer : IDisposable
        {
            private Action _close;

            internal Closer(Action close)
            {
                _close = close;
            }

            public void Dispose()
            {
                _close?.Invoke();
                _close = null;
            }
        }
    }

    public interface ICommandContentManager
    {
        CommandContentBuilder SelectionContext { get; }
    }

    /// <summary>Holds the command content of the current selection.</summary>
    public sealed class CommandContentManager : ICommandContentManager
    {
        public CommandContentBuilder SelectionContext { get; internal set; } = new CommandContentBuilder();
    }

    /// <summary>Where a section's visuals go.</summary>
    public sealed class CollectionOrderVisualCollectionProvider
    {
        public CollectionOrderVisualCollectionProvider(System.Collections.IList visuals)
        {
            Visuals = visuals;
        }

        public System.Collections.IList Visuals { get; }

        /// <summary>The content the recycler was last given for these visuals.</summary>
        public IList<object> Content { get; internal set; }
    }

    /// <summary>Hands a section's content to its visual collection; the stand-in renders nothing.</summary>
    public sealed class VisualRecycler
    {
        public VisualRecycler(string gestureLocation)
        {
            GestureLocation = gestureLocation;
        }

        public string GestureLocation { get; }

        public bool InitialCreateLabel { get; set; }

        public void PopulateVisuals(CollectionOrderVisualCollectionProvider container, IList<object> content, CommandContentBuilder selectionContext)
        {
            container.Content = content;
        }
    }
}
