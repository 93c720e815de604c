using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.SensorLibrary.Tests
{
    /// <summary>Composes the library through the stand-in host, as the host program does.</summary>
    internal static class TestHost
    {
        internal static ISensorLibrary ComposeLibrary() =>
            new CompositionHost(typeof(ISensorLibrary).Assembly).GetSharedExportedValue<ISensorLibrary>();

        /// <summary>A full name under the custom sensors root scope.</summary>
        internal static QualifiedName Custom(params string[] path) =>
            new QualifiedName(new[] { "CustomSensorTemplates" }.Concat(path));
    }
}
