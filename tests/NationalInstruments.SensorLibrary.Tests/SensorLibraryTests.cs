/*
 * Covers creating, finding, removing and moving sensors in a freshly composed library, including
 * each refusal with its localized message and the fact that refused calls leave the tree
 * unchanged. A qualified name runs from a root scope through collections to the sensor, and
 * CreateSensor builds missing collections on the way. AssertRefused and Format are shared with
 * ExportImportTests, which imports them statically.
 */
using System;
using System.Globalization;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using Xunit;
using static NationalInstruments.SensorLibrary.Tests.TestHost;

namespace NationalInstruments.SensorLibrary.Tests
{
    public class SensorLibraryTests
    {
        [Fact]
        public void CreateSensorBuildsMissingCollectionsAndAConstrainedTemplate()
        {
            var library = ComposeLibrary();

            var sensor = library.CreateSensor(Custom("Lab", "Rig", "TC1"), "Temperature", "Thermocouple");
            library.CreateSensor(Custom("Lab", "Rig", "RTD1"), "Temperature", "RTD");

            // Lab and Rig are made by the first call and reused by the second. Siblings keep their
            // creation order, TC1 before RTD1.
            var lab = Assert.IsAssignableFrom<ISensorCollection>(Assert.Single(library.GetSensorCollection(library.CustomSensorsRootScope)));
            Assert.Equal("Lab", lab.Name);
            var rig = Assert.IsAssignableFrom<ISensorCollection>(Assert.Single(lab.SubSensorCollection));
            Assert.Equal(new[] { "TC1", "RTD1" }, rig.SubSensorCollection.Select(s => s.Name));
            Assert.Same(sensor, rig.SubSensorCollection.First());
            Assert.Empty(library.GetSensorCollection(library.BuiltInSensorsRootScope));

            // Type and subtype are passed as strings and end up as enum values on the container.
            var container = library.GetContainerForSensor(sensor);
            Assert.Equal(SensorType.Temperature, container.SensorType);
            Assert.Equal(SensorSubType.Thermocouple, container.SensorSubType);
            var template = library.GetTemplateForSensor(sensor);
            Assert.Equal("TC1", template.Name);
            // The template starts with defaults that follow from its type: a thermocouple measures
            // Temperature in degrees Celsius with two-point scaling.
            Assert.Equal(PhysicalMeasurement.Temperature, template.PhysicalMeasurement);
            Assert.Equal(Unit.DegreesCelsius, template.Unit);
            Assert.Equal(ScalingType.TwoPoint, template.ScalingContainer.ScalingType);
        }

        [Fact]
        public void CreateSensorOfTypeCustomWithoutSubtypeGetsSubtypeCustom()
        {
            var library = ComposeLibrary();

            // One part after the root scope places the sensor directly in the root. Type Custom
            // with an empty subtype gives subtype Custom and no physical measurement.
            var sensor = library.CreateSensor(Custom("Mine"), "Custom", string.Empty);

            Assert.Same(sensor, Assert.Single(library.GetSensorCollection(library.CustomSensorsRootScope)));
            var template = library.GetTemplateForSensor(sensor);
            Assert.Equal(SensorType.Custom, template.SensorType);
            Assert.Equal(SensorSubType.Custom, template.SensorSubType);
            Assert.Equal(PhysicalMeasurement.None, template.PhysicalMeasurement);
        }

        [Fact]
        public void CreateSensorRefusesMissingNamesScopesAndUnsupportedTypes()
        {
            var library = ComposeLibrary();

            // Each case tests one part of the name or one type: an empty last part, no scope
            // before the sensor, an empty root scope and an unknown root scope. Then come a type
            // and a subtype that the library does not support, each named in its message.
            AssertRefused(LocalizedStrings.ErrorMissingName, () => library.CreateSensor(Custom("Lab", string.Empty), "Electrical", "Voltage"));
            AssertRefused(LocalizedStrings.ErrorMissingScope, () => library.CreateSensor(new QualifiedName("Lone"), "Electrical", "Voltage"));
            AssertRefused(LocalizedStrings.ErrorMissingRootScope, () => library.CreateSensor(new QualifiedName(string.Empty, "S"), "Electrical", "Voltage"));
            AssertRefused(LocalizedStrings.ErrorUnknowRootScope, () => library.CreateSensor(new QualifiedName("Elsewhere", "S"), "Electrical", "Voltage"));
            AssertRefused(Format(LocalizedStrings.ErrorUnsupportedSensorType, "Pressure"), () => library.CreateSensor(Custom("Lab", "S"), "Pressure", "Voltage"));
            AssertRefused(Format(LocalizedStrings.ErrorUnsupportedSensorSubType, "Strain"), () => library.CreateSensor(Custom("Lab", "S"), "Electrical", "Strain"));

            // Even the calls with a valid name and a refused type left no Lab collection behind.
            Assert.Empty(library.GetSensorCollection(library.CustomSensorsRootScope));
        }

        [Fact]
        public void TryGetSensorFindsSensorsByFullNameAndTheirQualifiedNameLeadsBack()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");

            Assert.Equal("CustomSensorTemplates.Lab.V1", sensor.QualifiedName.ToString());
            // The qualified name a sensor reports leads back to the same object, and collections
            // are found the same way.
            Assert.Same(sensor, library.TryGetSensor(sensor.QualifiedName));
            Assert.IsAssignableFrom<ISensorCollection>(library.TryGetSensor(Custom("Lab")));
            // Lookups return null rather than throwing for a missing sensor, a path that continues
            // below a sensor, the root scope alone and an unknown root scope.
            Assert.Null(library.TryGetSensor(Custom("Lab", "V2")));
            Assert.Null(library.TryGetSensor(Custom("Lab", "V1", "Below")));
            Assert.Null(library.TryGetSensor(new QualifiedName("CustomSensorTemplates")));
            Assert.Null(library.TryGetSensor(new QualifiedName("Elsewhere", "Lab", "V1")));
        }

        [Fact]
        public void RemoveSensorRemovesAtTheTopOfAScopeAndNested()
        {
            var library = ComposeLibrary();
            library.CreateSensor(Custom("Lab", "Sub", "V2"), "Electrical", "Voltage");
            library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");
            library.CreateSensor(Custom("Top"), "Electrical", "Current");

            library.RemoveSensor(Custom("Lab", "Sub", "V2"));
            // Removing the only sensor of Sub leaves Sub in place, empty.
            Assert.Empty(((ISensorCollection)library.TryGetSensor(Custom("Lab", "Sub"))).SubSensorCollection);

            library.RemoveSensor(Custom("Top"));
            Assert.Equal(new[] { "Lab" }, library.GetSensorCollection(library.CustomSensorsRootScope).Select(s => s.Name));

            // Removing a collection takes what it holds with it, here Sub and V1.
            library.RemoveSensor(Custom("Lab"));
            Assert.Empty(library.GetSensorCollection(library.CustomSensorsRootScope));
        }

        [Fact]
        public void RemoveSensorRefusesNamesWithAMissingPart()
        {
            var library = ComposeLibrary();
            library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");

            // With no parts after the root scope, the message is ErrorMissingScopeAndOrName.
            AssertRefused(LocalizedStrings.ErrorMissingScopeAndOrName, () => library.RemoveSensor(Custom()));
            AssertRefused(LocalizedStrings.ErrorUnknowRootScope, () => library.RemoveSensor(new QualifiedName("Elsewhere", "Lab")));
            // A missing collection, a missing sensor, a path below a sensor and an empty last part
            // all give the same message.
            AssertRefused(LocalizedStrings.ErrorMissingSensorCollectionOrSensor, () => library.RemoveSensor(Custom("Hall")));
            AssertRefused(LocalizedStrings.ErrorMissingSensorCollectionOrSensor, () => library.RemoveSensor(Custom("Lab", "V2")));
            AssertRefused(LocalizedStrings.ErrorMissingSensorCollectionOrSensor, () => library.RemoveSensor(Custom("Lab", "V1", "X")));
            AssertRefused(LocalizedStrings.ErrorMissingSensorCollectionOrSensor, () => library.RemoveSensor(Custom("Lab", "V1", string.Empty)));

            Assert.NotNull(library.TryGetSensor(Custom("Lab", "V1")));
        }

        [Fact]
        public void NavigationAndCollectionOperationsFollowTheTree()
        {
            var library = ComposeLibrary();
            var first = library.CreateSensor(Custom("Lab", "A"), "Electrical", "Current");
            var nested = library.CreateSensor(Custom("Lab", "Sub", "N"), "Electrical", "Voltage");
            var moved = library.CreateSensor(Custom("Other", "B"), "Electrical", "Voltage");
            // GetCollectionForSensor gives the collection for a collection item and null for a
            // plain sensor, as the check on first below shows.
            var lab = library.GetCollectionForSensor(library.TryGetSensor(Custom("Lab")));
            var other = library.GetCollectionForSensor(library.TryGetSensor(Custom("Other")));

            Assert.Null(library.GetCollectionForSensor(first));
            var container = library.GetContainerForSensor(first);
            Assert.Same(first, library.GetSensorForContainer(container));
            Assert.Same(container.SensorTemplate, library.GetTemplateForSensor(first));
            // Asking for the container of a collection fails with InvalidCastException, not with a
            // SensorLibraryException.
            Assert.Throws<InvalidCastException>(() => library.GetContainerForSensor(lab));

            // B is removed from Other before it goes into Lab. Inserting at 0 puts it ahead of A
            // and Sub, so A moves to index 1 and B's qualified name now runs through Lab.
            other.Remove(moved);
            Assert.False(other.Contains(moved));
            lab.Insert(0, moved);
            Assert.Equal(0, lab.GetIndex(moved));
            Assert.Equal(1, lab.GetIndex(first));
            Assert.Equal("CustomSensorTemplates.Lab.B", moved.QualifiedName.ToString());

            var appended = library.CreateSensor(Custom("Other", "C"), "Electrical", "Voltage");
            other.Remove(appended);
            // An index past the end appends: Lab holds B, A and Sub, so C lands at 3 rather than
            // 99. Add then puts D at 4.
            lab.Insert(99, appended);
            Assert.Equal(3, lab.GetIndex(appended));
            var added = library.CreateSensor(Custom("Other", "D"), "Electrical", "Voltage");
            other.Remove(added);
            lab.Add(added);
            Assert.Equal(4, lab.GetIndex(added));

            // Contains searches nested collections, so N inside Sub counts. GetIndex only looks at
            // direct children and gives -1.
            Assert.True(lab.Contains(nested));
            Assert.Equal(-1, lab.GetIndex(nested));
            lab.Remove(moved);
            Assert.False(lab.Contains(moved));
            Assert.Equal(-1, lab.GetIndex(moved));
        }

        /// <summary>
        /// Assert.Throws matches the exact exception type, so a subclass of SensorLibraryException
        /// would fail here, and the message must equal the expected text exactly.
        /// </summary>
        internal static void AssertRefused(string message, Action action) =>
            Assert.Equal(message, Assert.Throws<SensorLibraryException>(action).Message);

        /// <summary>
        /// Fills the placeholders of a localized message using the current culture, giving the text
        /// the library is expected to produce.
        /// </summary>
        internal static string Format(string format, params object[] values) => string.Format(CultureInfo.CurrentCulture, format, values);
    }
}
