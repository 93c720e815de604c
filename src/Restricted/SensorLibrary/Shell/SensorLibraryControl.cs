/*
 * Tree view control whose template hosts a shell toolbar. When the template is applied, it finds
 * the toolbar part, sets up a new toolbar view model for it, and, if the data context is the
 * sensor library tool window view model, passes that view model's toolbar context into the
 * toolbar's commands.
 */
using System.Windows.Controls;
using NationalInstruments.Restricted.SensorLibrary.ViewModel;
using NationalInstruments.Shell;
using NationalInstruments.Shell.AddOns;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    internal sealed class SensorLibraryControl : CBSCommon.Controls.TreeViewControl.View.TreeViewControlBase
    {
        public SensorLibraryControl()
        {
            // Makes WPF look up the style keyed by this type, which is where the template with
            // PART_ToolBar comes from.
            DefaultStyleKey = typeof(SensorLibraryControl);
        }

        internal ShellToolBar ToolBar { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ToolBar = GetTemplateChild("PART_ToolBar") as ShellToolBar;
            // A template without the toolbar part leaves ToolBar null, and no commands are wired.
            if (ToolBar == null)
            {
                return;
            }

            var toolBarVm = new ShellToolBarViewModel<SensorLibraryToolBarContent>();
            toolBarVm.Initialize(null, ToolBar);
            var toolWindowViewModel = DataContext as SensorLibraryToolWindowViewModel;
            // If the data context is not yet the tool window view model when the template applies,
            // the command update is skipped here.
            if (toolWindowViewModel != null)
                ((ShellToolBarViewModel<SensorLibraryToolBarContent>)ToolBar.ViewModel).UpdateCommands(toolWindowViewModel.ToolBarContext);
        }
    }
}
