// Stand-in for the host platform: NationalInstruments.SourceModel's transactions. Each source file
// has one manager; changes made while a transaction is open on it are recorded, and committed
// transactions can be rolled back and recommitted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.SourceModel
{
    public enum TransactionPurpose
    {
        User,
        Implicit,
        DerivedValueUpdate,
        LoadFromFile,
        InternalUpdate,
    }

    [Flags]
    public enum TransactionHints
    {
        None = 0,
        Visual = 1,
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    public interface ITransactionManager
    {
        bool HasUndoableTransactions { get; }

        bool HasRedoableTransactions { get; }

        ITransaction BeginTransaction(string name, TransactionPurpose purpose);

        void RollbackLastCommittedTransaction();

        void RecommitLastRolledBackUserTransaction();

        void DiscardAllTransactions();
    }

    public interface IRuleExecuteContext
    {
    }

    /// <summary>A rule a definition registers; the manager runs it on each recorded item at commit.</summary>
    public abstract class ModelBatchRule
    {
        protected abstract void Execute(TransactionItem item, IRuleExecuteContext context);

        internal void Run(TransactionItem item, IRuleExecuteContext context) => Execute(item, context);
    }

    public abstract class BatchRule : ModelBatchRule
    {
    }

    /// <summary>One recorded change, which can be undone and redone.</summary>
    public abstract class TransactionItem
    {
        internal abstract void Undo();

        internal abstract void Redo();
    }

    public sealed class TypedPropertyTransactionItem<T> : TransactionItem
    {
        private readonly T _oldValue;
        private readonly T _newValue;
        private readonly Action<T, TransactionItem> _setter;

        internal TypedPropertyTransactionItem(T oldValue, T newValue, Action<T, TransactionItem> setter)
        {
            _oldValue = oldValue;
            _newValue = newValue;
            _setter = setter;
        }

        internal override void Undo() => _setter(_oldValue, this);

        internal override void Redo() => _setter(_newValue, this);
    }

    internal sealed class ComponentTransactionItem : TransactionItem
    {
        private readonly Element _owner;
        private readonly Element _component;
        private readonly int _index;
        private readonly bool _added;

        internal ComponentTransactionItem(Element owner, Element component, int index, bool added)
        {
            _owner = owner;
            _component = component;
            _index = index;
            _added = added;
        }

        internal override void Undo() => Apply(!_added);

        internal override void Redo() => Apply(_added);

        private void Apply(bool add)
        {
            if (add)
            {
                _owner.InsertComponentCore(_index, _component);
            }
            else
            {
                _owner.RemoveComponentCore(_component);
            }
        }
    }

    /// <summary>Enlists property changes in the transaction open on the owner's source file.</summary>
    public sealed class TransactionRecruiter
    {
        internal static readonly TransactionRecruiter Instance = new TransactionRecruiter();

        private TransactionRecruiter()
        {
        }

        /// <summary>Undo calls setter(oldValue, item) and redo setter(newValue, item).</summary>
        public void EnlistPropertyItem<T>(Element owner, string propertyName, T oldValue, T newValue, Action<T, TransactionItem> setter, TransactionHints hints)
        {
            owner.SourceFile?.TransactionManagerCore.Record(new TypedPropertyTransactionItem<T>(oldValue, newValue, setter));
        }
    }

    internal sealed class SourceFileTransactionManager : ITransactionManager
    {
        /// <summary>True while items are undone or redone, so that their changes are not recorded again.</summary>
        [ThreadStatic]
        private static bool _replaying;

        private readonly List<Transaction> _undoHistory = new List<Transaction>();
        private readonly List<Transaction> _redoHistory = new List<Transaction>();
        private readonly List<ModelBatchRule> _batchRules = new List<ModelBatchRule>();
        private Transaction _openTransaction;

        public bool HasUndoableTransactions => _undoHistory.Any();

        public bool HasRedoableTransactions => _redoHistory.Any();

        public ITransaction BeginTransaction(string name, TransactionPurpose purpose)
        {
            if (_openTransaction != null)
            {
                throw new InvalidOperationException("A transaction is already open on this source file.");
            }
            _openTransaction = new Transaction(this, purpose);
            return _openTransaction;
        }

        public void RollbackLastCommittedTransaction()
        {
            var transaction = Pop(_undoHistory);
            if (transaction == null)
            {
                return;
            }
            Replay(transaction.Items.AsEnumerable().Reverse(), item => item.Undo());
            if (transaction.Purpose == TransactionPurpose.User)
            {
                _redoHistory.Add(transaction);
            }
        }

        public void RecommitLastRolledBackUserTransaction()
        {
            var transaction = Pop(_redoHistory);
            if (transaction == null)
            {
                return;
            }
            Replay(transaction.Items, item => item.Redo());
            _undoHistory.Add(transaction);
        }

        public void DiscardAllTransactions()
        {
            _undoHistory.Clear();
            _redoHistory.Clear();
        }

        internal void AddBatchRulesOf(Definition definition) => definition.CollectBatchRules(_batchRules);

        internal void Record(TransactionItem item)
        {
            if (_openTransaction != null && !_replaying)
            {
                _openTransaction.Items.Add(item);
            }
        }

        private static Transaction Pop(List<Transaction> history)
        {
            var transaction = history.LastOrDefault();
            if (transaction != null)
            {
                history.RemoveAt(history.Count - 1);
            }
            return transaction;
        }

        private static void Replay(IEnumerable<TransactionItem> items, Action<TransactionItem> action)
        {
            _replaying = true;
            try
            {
                foreach (var item in items.ToList())
                {
                    action(item);
                }
            }
            finally
            {
                _replaying = false;
            }
        }

        private sealed class Transaction : ITransaction, IRuleExecuteContext
        {
            private readonly SourceFileTransactionManager _manager;

            internal Transaction(SourceFileTransactionManager manager, TransactionPurpose purpose)
            {
                _manager = manager;
                Purpose = purpose;
            }

            internal TransactionPurpose Purpose { get; }

            internal List<TransactionItem> Items { get; } = new List<TransactionItem>();

            public void Commit()
            {
                if (_manager._openTransaction != this)
                {
                    throw new InvalidOperationException("The transaction is not open.");
                }
                foreach (var item in Items.ToList())
                {
                    foreach (var rule in _manager._batchRules)
                    {
                        rule.Run(item, this);
                    }
                }
                _manager._openTransaction = null;
                _manager._undoHistory.Add(this);
                _manager._redoHistory.Clear();
            }

            /// <summary>Rolls back what was recorded when the transaction was not committed.</summary>
            public void Dispose()
            {
                if (_manager._openTransaction != this)
                {
                    return;
                }
                _manager._openTransaction = null;
                Replay(Items.AsEnumerable().Reverse(), item => item.Undo());
            }
        }
    }
}
