/*
 * Pairs a dynamic-property PropertySymbol with a part name and a flag that marks it as a class
 * property, all fixed at construction; the shorter constructors default the part to an empty
 * string and the flag to false, and the debugger display shows the symbol's name, the flag and the
 * part.
 */
using System.Diagnostics;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    [DebuggerDisplay("{PropertySymbol.Name}, {IsClassProperty}, {Part}")]
    internal sealed class SensorPropertySymbol : ISensorPropertySymbol
    {
        internal SensorPropertySymbol(PropertySymbol propertySymbol, string part, bool isClassProperty)
        {
            PropertySymbol = propertySymbol;
            Part = part;
            IsClassProperty = isClassProperty;
        }

        internal SensorPropertySymbol(PropertySymbol propertySymbol, string part) : this(propertySymbol, part, false) { }

        internal SensorPropertySymbol(PropertySymbol propertySymbol) : this(propertySymbol, string.Empty, false) { }

        public PropertySymbol PropertySymbol { get; }

        public bool IsClassProperty { get; }

        public string Part { get; }
    }
}
