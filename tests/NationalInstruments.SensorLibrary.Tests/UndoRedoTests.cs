/*
 * Exercises the transaction manager of the custom sensors root scope. A move done as remove,
 * rename and insert in one user transaction is undone and redone as a unit, while an observer on
 * the source collection records the model notifications. Transactions disposed without Commit roll
 * back, implicit ones can be undone but not redone, and discarding clears the undo history without
 * reverting anything. Sensors are built with CreateSensor, whose parent path segments are then
 * looked up as collections through TryGetSensor.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using Xunit;
using static NationalInstruments.SensorLibrary.Tests.TestHost;

namespace NationalInstruments.SensorLibrary.Tests
{
    public class UndoRedoTests
    {
        [Fact]
        public void OneUndoRestoresPlaceAndNameOfAMoveAndRedoRepeatsIt()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "A"), "Electrical", "Voltage");
            library.CreateSensor(Custom("Lab", "B"), "Electrical", "Voltage");
            library.CreateSensor(Custom("Dest", "C"), "Electrical", "Voltage");
            // The two-segment paths above made Lab and Dest, which TryGetSensor returns as
            // collections.
            var lab = (ISensorCollection)library.TryGetSensor(Custom("Lab"));
            var dest = (ISensorCollection)library.TryGetSensor(Custom("Dest"));
            var manager = library.GetTransactionManager(library.CustomSensorsRootScope);
            var observer = new RecordingObserver();
            ((Element)lab).GetModelNotificationManager().AddObserver((Element)lab, observer);
            // A freshly composed library starts with no undo history for this scope.
            Assert.False(manager.HasUndoableTransactions);

            // As drag and drop moves a sensor: remove, rename and insert in one transaction.
            using (var transaction = manager.BeginTransaction("Move", TransactionPurpose.User))
            {
                lab.Remove(sensor);
                sensor.Name = "A moved";
                dest.Insert(0, sensor);
                transaction.Commit();
            }
            Assert.Equal("CustomSensorTemplates.Dest.A moved", sensor.QualifiedName.ToString());
            Assert.True(manager.HasUndoableTransactions);
            Assert.False(manager.HasRedoableTransactions);
            // The built-in root scope has its own manager, which this move did not touch.
            Assert.False(library.GetTransactionManager(library.BuiltInSensorsRootScope).HasUndoableTransactions);

            // One rollback undoes all three steps: A is back in Lab at index 0 with its old name,
            // and Dest again holds only C.
            manager.RollbackLastCommittedTransaction();
            Assert.Equal("CustomSensorTemplates.Lab.A", sensor.QualifiedName.ToString());
            Assert.Equal(0, lab.GetIndex(sensor));
            Assert.Equal(new[] { "C" }, dest.SubSensorCollection.Select(s => s.Name));
            Assert.False(manager.HasUndoableTransactions);
            Assert.True(manager.HasRedoableTransactions);
            // The observer on Lab saw the move's removal and the rollback's reinsertion at index
            // 0; the rename and the insert into Dest raised nothing on Lab.
            Assert.Equal(new[] { "removed A", "added A at 0" }, observer.Events);

            // Redo replays the whole move, leaving B alone in Lab.
            manager.RecommitLastRolledBackUserTransaction();
            Assert.Equal("CustomSensorTemplates.Dest.A moved", sensor.QualifiedName.ToString());
            Assert.Equal(new[] { "B" }, lab.SubSensorCollection.Select(s => s.Name));
            Assert.True(manager.HasUndoableTransactions);
            Assert.False(manager.HasRedoableTransactions);
        }

        [Fact]
        public void TransactionsRollBackUncommittedAndOnlyUserOnesCanBeRedone()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "A"), "Electrical", "Voltage");
            var lab = (ISensorCollection)library.TryGetSensor(Custom("Lab"));
            var manager = library.GetTransactionManager(library.CustomSensorsRootScope);

            // Disposed without Commit, the transaction rolls back both steps and adds nothing to
            // the undo history.
            using (manager.BeginTransaction("Abandoned", TransactionPurpose.User))
            {
                lab.Remove(sensor);
                sensor.Name = "Gone";
            }
            Assert.Same(sensor, library.TryGetSensor(Custom("Lab", "A")));
            Assert.False(manager.HasUndoableTransactions);

            // An Implicit transaction rolls back like a user one, but afterwards nothing can be
            // redone, since only user transactions are recommitted.
            using (var transaction = manager.BeginTransaction("Implicit", TransactionPurpose.Implicit))
            {
                library.GetTemplateForSensor(sensor).Manufacturer = "Acme";
                transaction.Commit();
            }
            manager.RollbackLastCommittedTransaction();
            Assert.Equal(string.Empty, library.GetTemplateForSensor(sensor).Manufacturer);
            Assert.False(manager.HasRedoableTransactions);

            using (var transaction = manager.BeginTransaction("Rename", TransactionPurpose.User))
            {
                sensor.Name = "Renamed";
                transaction.Commit();
            }
            // Discarding clears the history without undoing, so the following rollback changes
            // nothing and the rename stays.
            manager.DiscardAllTransactions();
            manager.RollbackLastCommittedTransaction();
            Assert.Equal("Renamed", sensor.Name);
            Assert.False(manager.HasUndoableTransactions);
        }

        /// <summary>
        /// Turns each notification into a short string so a test can compare the sequence with an
        /// array.
        /// </summary>
        private sealed class RecordingObserver : IModelObserver
        {
            internal List<string> Events { get; } = new List<string>();

            /// <summary>
            /// Property changes are recorded too, but none reach the Lab collection in the move
            /// test.
            /// </summary>
            public void ModelPropertyChanged(Element modelElement, string propertyName, TransactionItem transactionItem) => Events.Add("changed " + propertyName);

            public void ComponentAdded(Element owner, Element newComponent, int insertedAtIndex, TransactionItem transactionItem) =>
                Events.Add($"added {((ISensor)newComponent).Name} at {insertedAtIndex}");

            public void ComponentRemoved(Element owner, Element oldComponent, TransactionItem transactionItem) => Events.Add("removed " + ((ISensor)oldComponent).Name);
        }
    }
}
