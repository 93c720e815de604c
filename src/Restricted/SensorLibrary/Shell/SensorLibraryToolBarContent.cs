/*
 * Toolbar content tied to one tool window by its id. To resolve a command source, it asks the edit
 * site to show that window (or not, per the flag). It then takes the window's SensorLibraryControl
 * and hands the request to the tool window view model held in that control's data context.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.Restricted.SensorLibrary.ViewModel;
using NationalInstruments.Shell;
using NationalInstruments.Shell.AddOns;
using NationalInstruments.Shell.ChildCommandContentBuilders;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    /// <summary>
    /// Represents a SensorLibraryToolBarContent that holds ToolBar Content.
    /// </summary>
    internal sealed class SensorLibraryToolBarContent : ShellToolBarContent
    {
        /// <summary>
        /// Set once at construction and used to locate the matching tool window on every lookup.
        /// </summary>
        private Guid WindowId { get; }

        internal SensorLibraryToolBarContent(IEnumerable<VisualLayoutCommandContent> groups, Guid toolWindowId)
            : base(groups)
        {
            WindowId = toolWindowId;
        }

        /// <summary>
        /// The window's DataContext must be a SensorLibraryToolWindowViewModel for the lookup to
        /// reach it.
        /// </summary>
        public override ICommandSourceEx FindCommandSource(
            ICommandEx command,
            DocumentEditSite editSite,
            bool show)
            => (editSite.ShowToolWindow(WindowId, show).AsType<SensorLibraryControl>().DataContext as SensorLibraryToolWindowViewModel).FindCommandSource(command, editSite, show);
    }
}
