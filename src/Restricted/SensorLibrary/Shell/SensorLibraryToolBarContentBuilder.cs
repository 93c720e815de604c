/*
 * Builder that stores a tool window id. When the framework asks it for toolbar content, it wraps
 * the supplied left and right groups in SensorLibraryToolBarContent carrying that id, so the
 * content can later find its window.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Shell;
using NationalInstruments.Shell.ChildCommandContentBuilders;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    /// <summary>
    /// Represents the Builder central to the framework's implementation of ToolBarContents.
    /// </summary>
    internal sealed class SensorLibraryToolBarContentBuilder : ShellToolBarContentBuilder
    {
        private Guid WindowId { get; }

        internal SensorLibraryToolBarContentBuilder(Guid toolWindowId)
        {
            WindowId = toolWindowId;
        }

        protected override ShellToolBarContent CreateShellToolBarContent(
            IEnumerable<VisualLayoutCommandContent> leftAndRightGroups)
            => new SensorLibraryToolBarContent(leftAndRightGroups, WindowId);
    }
}
