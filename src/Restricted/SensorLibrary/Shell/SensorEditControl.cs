/*
 * Fills six named StackPanels from the control template with command visuals for editing a sensor.
 * When the template is applied and a DocumentEditSite is set, the control first reports its
 * DataContext as the selection to the active document editor. Then, for each panel, it gets layout
 * content from a helper using the site's CommandContentManager and has a VisualRecycler build
 * visuals into that panel's children. DocumentEditSite must be assigned before the template is
 * applied, and DataContext must be an IViewModel.
 */
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.Restricted.SensorLibrary.ViewModel;
using NationalInstruments.Shell;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    /// <summary>Control to be used inside Sensor editor's palette.</summary>
    [TemplatePart(Name = "PART_BaseProperties", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_JSONRepresentation", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_PhysicalProperties", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_MiscellaneousProperties", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_ScalingProperties", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_ButtonsArea", Type = typeof(StackPanel))]
    internal sealed class SensorEditControl : Control
    {        
        /// <summary>
        /// Gesture location handed to every VisualRecycler this control creates.
        /// </summary>
        const string GestureLocation = "Sensor";

        /// <summary>Initializes a new instance of the class.</summary>
        public SensorEditControl()
            : base()
        {
            // Makes WPF look up the default style keyed by this type, which supplies the template
            // with the PART_ panels.
            this.DefaultStyleKey = typeof(SensorEditControl);
        }

        internal DocumentEditSite DocumentEditSite { get; set; }

        /// <summary>Invoked when the value of System.Windows.Controls.Control.Template changes.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Population happens here, after the base template is applied, so GetTemplateChild can
            // find the named parts.
            PopulateWithCommands();
        }

        private void PopulateWithCommands()
        {
            // Without an edit site there is neither an editor to notify nor a command manager to
            // ask, so the selection event and all six panels are skipped.
            if (DocumentEditSite == null)
                return;

            // Runs before any panel is filled, so the selection change is raised ahead of the
            // recycler reading the manager's SelectionContext.
            RaiseSelectionEvent();

            var basePropertiesStackPanel = this.GetTemplateChild("PART_BaseProperties") as StackPanel;
            PopulateVisuals(basePropertiesStackPanel, SensorEditControlCommandContentHelper.GetBasePropertyContent(this.DocumentEditSite.CommandContentManager));

            var jsonRepresentationStackPanel = this.GetTemplateChild("PART_JSONRepresentation") as StackPanel;
            PopulateVisuals(jsonRepresentationStackPanel, SensorEditControlCommandContentHelper.GetJsonRepresentationContent(this.DocumentEditSite.CommandContentManager));

            var physicalPropertiesStackPanel = this.GetTemplateChild("PART_PhysicalProperties") as StackPanel;
            PopulateVisuals(physicalPropertiesStackPanel, SensorEditControlCommandContentHelper.GetPhysicalPropertyContent(this.DocumentEditSite.CommandContentManager));

            var miscellaneousPropertiesStackPanel = this.GetTemplateChild("PART_MiscellaneousProperties") as StackPanel;
            PopulateVisuals(miscellaneousPropertiesStackPanel, SensorEditControlCommandContentHelper.GetMiscellaneousPropertyContent(this.DocumentEditSite.CommandContentManager));

            var scalingPropertiesStackPanel = this.GetTemplateChild("PART_ScalingProperties") as StackPanel;
            PopulateVisuals(scalingPropertiesStackPanel, SensorEditControlCommandContentHelper.GetScalingPropertyContent(this.DocumentEditSite.CommandContentManager));

            var buttonsAreaStackPanel = this.GetTemplateChild("PART_ButtonsArea") as StackPanel;
            PopulateVisuals(buttonsAreaStackPanel, SensorEditControlCommandContentHelper.GetButtonsAreaContent(this.DocumentEditSite.CommandContentManager));

        }

        private void RaiseSelectionEvent()
        {
            // The cast throws if DataContext is null or not an IViewModel. The one-item list makes
            // this control's view model the whole selection group.
            var selectionGroupChangedEventArgs = new SelectionGroupChangedEventArgs(this.DocumentEditSite.ActiveDocumentEditor, new List<IViewModel>() { (IViewModel)DataContext });
            this.DocumentEditSite.ActiveDocumentEditor.RaiseEvent(selectionGroupChangedEventArgs);
        }

        private void PopulateVisuals(StackPanel stackPanel, VisualLayoutCommandContent visualLayoutCommandContent)
        {
            // Treats the panel's Children as a plain IList, so the recycler inserts visuals in
            // collection order.
            var container = new CollectionOrderVisualCollectionProvider((IList)stackPanel.Children);
            VisualRecycler recycler = new VisualRecycler(GestureLocation);
            recycler.InitialCreateLabel = true;
            // A new recycler is made for each panel, so recycled visuals are never shared between
            // panels.
            recycler.PopulateVisuals(container, visualLayoutCommandContent.Content, this.DocumentEditSite.CommandContentManager.SelectionContext);
        }
    }
}
