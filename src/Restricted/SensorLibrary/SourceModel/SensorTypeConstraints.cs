/*
 * Holds what one sensor type accepts: a physical measurement, a list of units and an excitation
 * type. All three are set at construction and exposed read-only through ISensorTypeConstraints.
 */
using NationalInstruments.SensorLibrary.SourceModel;
using System.Collections.Generic;


namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{

    internal sealed class SensorTypeConstraints : ISensorTypeConstraints
    {
        private readonly List<Unit> _validUnits = new List<Unit>();

        /// <summary>
        /// The shorter constructors all chain to the three-argument one, which defaults to no
        /// measurement, an empty unit list and ExcitationType.None.
        /// </summary>
        internal SensorTypeConstraints() : this(PhysicalMeasurement.None, new Unit[0], ExcitationType.None)
        {
        }

        internal SensorTypeConstraints(PhysicalMeasurement validPhysicalMeasurement) : this(validPhysicalMeasurement, new Unit[0], ExcitationType.None)
        {
        }

        internal SensorTypeConstraints(PhysicalMeasurement validPhysicalMeasurement, params Unit[] validUnits) : this(validPhysicalMeasurement, validUnits, ExcitationType.None)
        {
        }

        internal SensorTypeConstraints(PhysicalMeasurement validPhysicalMeasurement, Unit[] validUnits, ExcitationType excitationType)
        {
            ValidPhysicalMeasurement = validPhysicalMeasurement;
            // The units are copied into the private list, so later changes to the caller's array
            // do not alter these constraints.
            _validUnits.AddRange(validUnits);
            ExcitationType = excitationType;
        }

        public PhysicalMeasurement ValidPhysicalMeasurement { get; }
        public IEnumerable<Unit> ValidUnits
        {
            get { return _validUnits; }
        }

        public ExcitationType ExcitationType { get; }
    }
}
