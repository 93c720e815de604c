/*
 * Registers the Sensor Library tool window with the shell through MEF export metadata and builds
 * its view model when the shell asks for it. The metadata asks for lazy creation on first
 * reference, docking on the right, activation by default and a weight of 0.5.
 */
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.Restricted.SensorLibrary.ViewModel;
using NationalInstruments.Shell;
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.SensorLibrary.Shell
{
    /// <summary>
    /// The UniqueID metadata takes the string constant because attribute arguments must be
    /// compile-time constants.
    /// </summary>
    [Export(typeof(IToolWindowType))]
    [ExportMetadata("UniqueID", SensorLibraryToolWindowTypeIdValue)]
    [Name("Sensor Library")]
    [ExportMetadata("SmallImagePath", "Images/SensorLibrary_16x16.png")]
    [ExportMetadata("LargeImagePath", "Images/SensorLibrary_32x32.png")]
    [ExportMetadata("DefaultCreationTime", ToolWindowCreationTime.Lazy)]
    [ExportMetadata("DefaultCreationMode", ToolWindowCreationMode.FirstReference)]
    [ExportMetadata("DefaultLocation", ToolWindowLocation.RightDockable)]
    [ExportMetadata("AssociatedDocumentType", "")]
    [ExportMetadata("ActivateByDefault", true)]
    [ExportMetadata("Weight", 0.5)]
    [ExportMetadata("ForceOpenPinned", false)]
    [PartMetadata("CodeReadiness", CodeReadiness.Release)]
    public class SensorLibraryToolWindowType : ToolWindowType
    {
        public const string SensorLibraryToolWindowTypeIdValue = "{CAB2C6E0-9F4B-4CCA-B31F-52F498528188}";
        /// <summary>
        /// Parsed from the same string as the metadata ID, so the Guid and the exported ID always
        /// agree.
        /// </summary>
        public static readonly Guid SensorLibraryToolWindowTypeId = new Guid(SensorLibraryToolWindowTypeIdValue);

        /// <summary>
        /// Filled by MEF composition before the shell calls CreateToolWindow.
        /// </summary>
        [Import]
        public IDocumentManager DocumentManager { get; set; }

        public override IToolWindowViewModel CreateToolWindow(ToolWindowEditSite editSite)
        {
            // Each call builds a new view model from the shell's edit site and the imported
            // document manager.
            return new SensorLibraryToolWindowViewModel(editSite, this.DocumentManager);
        }
    }
}
