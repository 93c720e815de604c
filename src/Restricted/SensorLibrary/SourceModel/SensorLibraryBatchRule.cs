/*
 * Hooks a batch rule into source model transactions; Execute views each transaction item as a
 * string-typed property item, which yields null for any other item type.
 */
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    public class SensorLibraryBatchRule : BatchRule
    {
        protected override void Execute(TransactionItem item, IRuleExecuteContext context)
        {
            var stringItem = item as TypedPropertyTransactionItem<string>;
        }
    }
}
