/*
 * Extension that registers a root builder for the sensor library tool window's toolbar on a
 * presentation context. If the context is not a CommandContentBuilder, it returns null.
 */
using System;
using NationalInstruments.Core;
using NationalInstruments.Shell;
using NationalInstruments.Shell.ChildCommandContentBuilders;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    internal static class SensorLibraryToolBarContentBuilderHelpers
    {
        public static IDisposable AddSensorLibraryToolBarContent(this ICommandPresentationContext context)
            => (context as CommandContentBuilder)?.AddRootContentBuilder(
                new SensorLibraryToolBarContentBuilder(NationalInstruments.SensorLibrary.Shell.SensorLibraryToolWindowType.SensorLibraryToolWindowTypeId));
    }
}
