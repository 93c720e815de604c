// Stand-in for the host platform: NationalInstruments.Shell.AddOns and .ChildCommandContentBuilders,
// the toolbar's view model and content. A plain host program: no toolbar machinery.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Shell.AddOns
{
    public sealed class ShellToolBarViewModel<TContent> : IShellToolBarViewModel
        where TContent : NationalInstruments.Shell.ChildCommandContentBuilders.ShellToolBarContent
    {
        private CommandContentBuilder _commands;

        public void Initialize(object owner, ShellToolBar toolBar) => toolBar.ViewModel = this;

        public void UpdateCommands(CommandContentBuilder commands) => _commands = commands;

        public ICommandSourceEx FindCommandSource(ICommandEx command, bool show) =>
            _commands?.CommandInstances.FirstOrDefault(item => CommandHelpers.AreEqual(command, item.Command));
    }
}

namespace NationalInstruments.Shell.ChildCommandContentBuilders
{
    /// <summary>The groups of a toolbar.</summary>
    public abstract class ShellToolBarContent
    {
        protected ShellToolBarContent(IEnumerable<VisualLayoutCommandContent> groups)
        {
            Groups = groups.ToList();
        }

        public IEnumerable<VisualLayoutCommandContent> Groups { get; }

        public abstract ICommandSourceEx FindCommandSource(ICommandEx command, DocumentEditSite editSite, bool show);
    }

    /// <summary>Root builder of a toolbar; the host turns its groups into a ShellToolBarContent.</summary>
    public abstract class ShellToolBarContentBuilder : IRootCommandContentBuilder
    {
        public ICommandEx Command => null;

        protected abstract ShellToolBarContent CreateShellToolBarContent(IEnumerable<VisualLayoutCommandContent> leftAndRightGroups);
    }
}
