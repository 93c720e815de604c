/*
 * Cloneable scaling settings that report their ScalingType and support property symbols.
 */
using System;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    public interface IScaling : ISensorPropertySymbolSupport, ICloneable
    {
        ScalingType ScalingType { get; }
    }
}
