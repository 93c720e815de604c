/*
 * Builds the library through the composition host over the library's own assembly, and checks that
 * the library is shared, starts with both root scopes empty and refuses any other scope.
 */
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using Xunit;

namespace NationalInstruments.SensorLibrary.Tests
{
    public class CompositionTests
    {
        [Fact]
        public void ComposedLibraryStartsWithBothRootScopesEmptyAndRefusesOthers()
        {
            var host = new CompositionHost(typeof(ISensorLibrary).Assembly);
            var library = host.GetSharedExportedValue<ISensorLibrary>();

            // A second request returns the same instance, so every caller shares one library.
            Assert.Same(library, host.GetSharedExportedValue<ISensorLibrary>());
            Assert.Empty(library.GetSensorCollection(library.BuiltInSensorsRootScope));
            Assert.Empty(library.GetSensorCollection(library.CustomSensorsRootScope));
            var error = Assert.Throws<SensorLibraryException>(() => library.GetSensorCollection("OtherScope"));
            Assert.Equal(LocalizedStrings.ErrorMissingRootScope, error.Message);
            // The transaction manager lookup refuses an unknown scope too; its message is not
            // checked here.
            Assert.Throws<SensorLibraryException>(() => library.GetTransactionManager("OtherScope"));
        }
    }
}
