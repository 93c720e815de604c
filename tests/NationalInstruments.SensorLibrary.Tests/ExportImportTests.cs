/*
 * Exports sensors and collections to .SEN files and imports them back under new names. It checks
 * each refusal of both operations and that a failure leaves the library as it was. Every test gets
 * a fresh folder under the system temp path, created when the class instance is built and deleted
 * in Dispose; xUnit builds one instance per test, so tests never share files. Rewrite makes broken
 * variants of an exported file for the import refusals.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using Xunit;
using static NationalInstruments.SensorLibrary.Tests.SensorLibraryTests;
using static NationalInstruments.SensorLibrary.Tests.TestHost;

namespace NationalInstruments.SensorLibrary.Tests
{
    public sealed class ExportImportTests : IDisposable
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SensorLibraryTests-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Read-only attributes are cleared first, because the refusal test leaves a read-only file
        /// behind and a recursive delete fails on read-only files on Windows.
        /// </summary>
        public void Dispose()
        {
            foreach (var file in Directory.GetFiles(_folder))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ExportedSensorImportsUnderAnotherNameWithItsValuesAndTheLibraryIsAsBefore()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "RTD1"), "Temperature", "RTD");
            var manager = library.GetTransactionManager(library.CustomSensorsRootScope);
            // The edit runs in a user transaction so that it lands in the undo history and can be
            // rolled back below.
            using (var transaction = manager.BeginTransaction("Edit", TransactionPurpose.User))
            {
                CloneAndJsonTests.Decorate(library.GetTemplateForSensor(sensor));
                transaction.Commit();
            }
            var fileName = Path.Combine(_folder, "RTD1.SEN");

            // The file is written now, while the decorated values are in place; the later rollback
            // does not change it.
            library.ExportSensor(sensor.QualifiedName, fileName);

            Assert.Same(sensor, library.TryGetSensor(Custom("Lab", "RTD1")));
            // Export must leave the history alone. Nothing becomes redoable, and after one
            // rollback nothing is left to undo, so the edit was the only recorded transaction.
            // Manufacturer returns to its default, the empty string.
            Assert.False(manager.HasRedoableTransactions);
            manager.RollbackLastCommittedTransaction();
            Assert.Equal(string.Empty, library.GetTemplateForSensor(sensor).Manufacturer);
            Assert.False(manager.HasUndoableTransactions);
            // Recommitting puts the decorated values back on the original before the import
            // checks.
            manager.RecommitLastRolledBackUserTransaction();

            // No Imports collection was ever created, yet the imported sensor is found there
            // afterwards under the last part of the given name.
            var imported = library.ImportSensor(fileName, Custom("Imports", "Copy of RTD1"));

            Assert.Same(imported, library.TryGetSensor(Custom("Imports", "Copy of RTD1")));
            Assert.Equal("Copy of RTD1", imported.Name);
            CloneAndJsonTests.AssertDecorated(library.GetTemplateForSensor(imported));
            Assert.NotSame(library.GetTemplateForSensor(sensor), library.GetTemplateForSensor(imported));
            // The physical measurement is not one of the decorated values; it comes out as
            // Temperature, matching the sensor type.
            Assert.Equal(PhysicalMeasurement.Temperature, library.GetTemplateForSensor(imported).PhysicalMeasurement);

            var collectionFile = Path.Combine(_folder, "Lab.SEN");
            // Exporting a collection writes its contents too: imported as "Lab 2", it still holds
            // RTD1.
            library.ExportSensor(Custom("Lab"), collectionFile);
            var collection = (ISensorCollection)library.ImportSensor(collectionFile, Custom("Imports", "Lab 2"));
            Assert.Equal("Lab 2", collection.Name);
            Assert.Equal("RTD1", Assert.Single(collection.SubSensorCollection).Name);
        }

        [Fact]
        public void ExportRefusesUnknownSensorsAndReadOnlyFilesAndKeepsTheSensorWhenWritingFails()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");
            var readOnlyFile = Path.Combine(_folder, "ReadOnly.SEN");
            File.WriteAllText(readOnlyFile, string.Empty);
            File.SetAttributes(readOnlyFile, FileAttributes.ReadOnly);

            // The expected message names the sensor by its full dotted name, root scope first.
            AssertRefused(Format(LocalizedStrings.ErrorSensorNotAvailable, "CustomSensorTemplates.Lab.V2"), () => library.ExportSensor(Custom("Lab", "V2"), Path.Combine(_folder, "V2.SEN")));
            AssertRefused(Format(LocalizedStrings.ErrorExportFileIsReadonly, readOnlyFile), () => library.ExportSensor(sensor.QualifiedName, readOnlyFile));
            // A missing folder is not turned into a SensorLibraryException; the file system's own
            // exception comes through.
            Assert.Throws<DirectoryNotFoundException>(() => library.ExportSensor(sensor.QualifiedName, Path.Combine(_folder, "Missing", "V1.SEN")));

            // After the three failures the sensor keeps its place at index 0 of Lab, and no
            // undoable transaction was recorded.
            Assert.Same(sensor, library.TryGetSensor(Custom("Lab", "V1")));
            Assert.Equal(0, ((ISensorCollection)library.TryGetSensor(Custom("Lab"))).GetIndex(sensor));
            Assert.False(library.GetTransactionManager(library.CustomSensorsRootScope).HasUndoableTransactions);
        }

        [Fact]
        public void ImportRefusesExistingNamesMissingFilesOtherFormatsAndOtherSensorCounts()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");
            var fileName = Path.Combine(_folder, "V1.SEN");
            library.ExportSensor(sensor.QualifiedName, fileName);
            var missing = Path.Combine(_folder, "Missing.SEN");

            AssertRefused(Format(LocalizedStrings.ErrorSensorAlreadyExists, "CustomSensorTemplates.Lab.V1"), () => library.ImportSensor(fileName, Custom("Lab", "V1")));
            AssertRefused(Format(LocalizedStrings.ErrorFileDoesNotExists, missing), () => library.ImportSensor(missing, Custom("Lab", "V2")));
            // The definition element is replaced by its only child, so the root holds the sensor
            // element where the definition was expected.
            AssertRefused(LocalizedStrings.ErrorImportFileHasWrongFileFormat, () => library.ImportSensor(Rewrite(fileName, "Container.SEN", definition => definition.Elements().Single()), Custom("Lab", "V2")));
            AssertRefused(LocalizedStrings.ErrorImportFileNullOrMoreSensors, () => library.ImportSensor(Rewrite(fileName, "Two.SEN", definition =>
            {
                // In LINQ to XML, adding a child that already has a parent adds a copy of it, so
                // the definition ends with two identical sensor elements.
                definition.Add(definition.Elements().Single());
                return definition;
            }), Custom("Lab", "V2")));
            AssertRefused(LocalizedStrings.ErrorImportFileNullOrMoreSensors, () => library.ImportSensor(Rewrite(fileName, "None.SEN", definition =>
            {
                // With every child removed the definition holds no sensor at all; this case and
                // the two-sensor file give the same message.
                definition.RemoveNodes();
                return definition;
            }), Custom("Lab", "V2")));

            // None of the refused imports added anything: Lab still holds only V1.
            Assert.Equal(new[] { "V1" }, ((ISensorCollection)library.TryGetSensor(Custom("Lab"))).SubSensorCollection.Select(s => s.Name));
        }

        /// <summary>Writes a copy of an exported file whose definition element is replaced.</summary>
        private string Rewrite(string exportedFile, string name, Func<XElement, XElement> replaceDefinition)
        {
            // The document is loaded fresh for each call, so the exported file itself stays
            // unchanged and can serve every case.
            var document = XDocument.Load(exportedFile);
            // Single throws unless the root has exactly one child element, taken here as the
            // definition.
            var definition = document.Root.Elements().Single();
            // The callback gets a deep copy, so it can take nodes from it or change it without
            // altering the loaded document until ReplaceWith swaps in its result.
            definition.ReplaceWith(replaceDefinition(new XElement(definition)));
            var fileName = Path.Combine(_folder, name);
            document.Save(fileName);
            return fileName;
        }
    }
}
