using System;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    public interface IScalingContainer : ICloneable
    {
        /// <summary>
        /// Gets or sets the type of scaling.
        /// </summary>
        ScalingType ScalingType { get; set; }

        /// <summary>
        /// Scaling object matching ScalingType; it exposes no setter of its own.
        /// </summary>
        IScaling Scaling { get; }
    }
}
