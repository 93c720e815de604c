/*
 * Pairs a dynamic-property PropertySymbol with a class-property flag and a Part string.
 */
using NationalInstruments.DynamicProperties;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    public interface ISensorPropertySymbol
    {
        PropertySymbol PropertySymbol { get; }

        bool IsClassProperty { get; }

        string Part { get; }
    }
}
