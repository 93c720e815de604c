using System;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Shell;

namespace NationalInstruments.Restricted.SensorLibrary.ViewModel
{
    /// <summary>
    /// Static helpers that register and find the edit panel's content areas. Each area is tied to
    /// one shared static command instance, and the same instance is used both to add the area and
    /// to find it again.
    /// </summary>
    internal static class SensorEditControlCommandContentHelper
    {
        /// <summary>
        /// These names follow the WPF "PART_" template-part convention. The first three are used
        /// only through nameof below, so their string values are not what ends up in UniqueId.
        /// </summary>
        internal const string PARTBaseProperties = "PART_BaseProperties";
        internal const string PARTJsonRepresentation = "PART_JSONRepresentation";
        internal const string PARTPhysicalProperties = "PART_PhysicalProperties";
        internal const string PARTMiscellaneousProperties = "PART_MiscellaneousProperties";
        internal const string PARTScalingProperties = "PART_ScalingProperties";
        internal const string PARTButtonsArea = "PART_ButtonsArea";

        /// <summary>
        /// nameof gives the identifier text "PARTBaseProperties", not the constant's value
        /// "PART_BaseProperties". The same holds for the next two fields. Anything that matches
        /// areas by UniqueId must use these exact strings.
        /// </summary>
        private static readonly ICommandEx _basePropertiesContentKeyword = new ShellRelayCommand { UniqueId = nameof(PARTBaseProperties) };
        private static readonly ICommandEx _jsonRepresentationContentKeyword = new ShellRelayCommand { UniqueId = nameof(PARTJsonRepresentation) };
        private static readonly ICommandEx _physicalPropertiesContentKeyword = new ShellRelayCommand { UniqueId = nameof(PARTPhysicalProperties) };
        /// <summary>
        /// From here on, UniqueId takes the constant's value, for example
        /// "PART_MiscellaneousProperties", not the identifier name.
        /// </summary>
        private static readonly ICommandEx _miscellaneousPropertiesContentKeyword = new ShellRelayCommand { UniqueId = PARTMiscellaneousProperties };
        private static readonly ICommandEx _scalingPropertiesContentKeyword = new ShellRelayCommand { UniqueId = PARTScalingProperties };
        private static readonly ICommandEx _buttonsAreaContentKeyword = new ShellRelayCommand { UniqueId = PARTButtonsArea };

        #region Base Property Tab
        /// <summary>
        /// Makes a call to add the Base property content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddBasePropertiesContent(this ICommandPresentationContext context)
        {
            // The caller keeps the returned IDisposable for as long as the area should stay
            // registered. The builder's Command must be the same static instance that
            // GetBasePropertyContent compares against.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _basePropertiesContentKeyword });
        }

        /// <summary>
        /// Gets the Base property tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetBasePropertyContent(this ICommandContentManager manager)
        {
            // Command is typed as an interface, so == here is reference equality, not a UniqueId
            // match. Only content built from this exact static instance is found. The result is
            // null when the area was never added or the selection context holds no
            // VisualLayoutCommandContent.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _basePropertiesContentKeyword);
        }
        #endregion

        #region Json Representation
        /// <summary>
        /// Makes a call to add the JsonRepresentation content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddJsonRepresentationContent(this ICommandPresentationContext context)
        {
            // The caller owns the returned IDisposable. The keyword instance must match the one
            // used in GetJsonRepresentationContent.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _jsonRepresentationContentKeyword });
        }

        /// <summary>
        /// Gets the Json representation tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetJsonRepresentationContent(this ICommandContentManager manager)
        {
            // Matching is by reference to the static keyword. Null is returned when the JSON area
            // is not present in the current selection context.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _jsonRepresentationContentKeyword);
        }
        #endregion

        #region Physical Property Tab
        /// <summary>
        /// Makes a call to add the Physical property content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddPhysicalPropertiesContent(this ICommandPresentationContext context)
        {
            // The caller owns the returned IDisposable. The keyword instance must match the one
            // used in GetPhysicalPropertyContent.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _physicalPropertiesContentKeyword });
        }

        /// <summary>
        /// Gets the Physical property tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetPhysicalPropertyContent(this ICommandContentManager manager)
        {
            // Matching is by reference to the static keyword. Null is returned when the physical
            // area is not present.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _physicalPropertiesContentKeyword);
        }
        #endregion

        #region Miscellaneous Properties Tab
        /// <summary>
        /// Makes a call to add the Miscellaneous properties content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddMiscellaneousPropertiesContent(this ICommandPresentationContext context)
        {
            // The caller owns the returned IDisposable. The keyword instance must match the one
            // used in GetMiscellaneousPropertyContent.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _miscellaneousPropertiesContentKeyword });
        }

        /// <summary>
        /// Gets the Miscellaneous properties tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetMiscellaneousPropertyContent(this ICommandContentManager manager)
        {
            // Matching is by reference to the static keyword. Null is returned when the
            // miscellaneous area is not present.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _miscellaneousPropertiesContentKeyword);
        }
        #endregion

        #region Scaling Properties Tab
        /// <summary>
        /// Makes a call to add the Scaling properties content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddScalingPropertiesContent(this ICommandPresentationContext context)
        {
            // The caller owns the returned IDisposable. The keyword instance must match the one
            // used in GetScalingPropertyContent.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _scalingPropertiesContentKeyword });
        }

        /// <summary>
        /// Gets the Scaling properties tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetScalingPropertyContent(this ICommandContentManager manager)
        {
            // Matching is by reference to the static keyword. Null is returned when the scaling
            // area is not present.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _scalingPropertiesContentKeyword);
        }
        #endregion

        #region buttons content
        /// <summary>
        /// Makes a call to add the buttons content
        /// </summary>
        /// <param name="context">An object used to configure the CommandPresentation subsystem within a window's or control's IWindowPresentationContext data context.</param>
        /// <returns>An object used to provide a reference to the IRootCommandContentBuilder created for the window or control context.</returns>
        public static IDisposable AddButtonsAreaContent(this ICommandPresentationContext context)
        {
            // The caller owns the returned IDisposable. The keyword instance must match the one
            // used in GetButtonsAreaContent.
            return context.AddRootContentBuilder(new RootCommandContentBuilder { Command = _buttonsAreaContentKeyword });
        }

        /// <summary>
        /// Gets the buttons tab content from the CommandContentManager.
        /// </summary>
        /// <param name="manager">An object used to manage a collection of ICommandContents as well as the associated presentation parts.</param>
        /// <returns>The object representing the visual control to use to display the command.</returns>
        public static VisualLayoutCommandContent GetButtonsAreaContent(this ICommandContentManager manager)
        {
            // Matching is by reference to the static keyword. Null is returned when the buttons
            // area is not present. If several matching contents exist, only the first in the
            // collection's order is returned.
            return manager.SelectionContext.CommandContents.OfType<VisualLayoutCommandContent>().FirstOrDefault(i => i.Command == _buttonsAreaContentKeyword);

        }
        #endregion
    }
}
