/*
 * Exposes a tree item's sensor and whether it may be added, removed or renamed.
 */
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.ViewModel
{
    public interface ISensorTreeViewItemViewModel
    {
        ISensor Sensor { get; }
        bool IsAddRemoveRenameAllowed { get; }
    }
}
