namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// Defines the unit.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// The unit is set to none.
        /// </summary>
        None,

        /// <summary>
        /// The unit is set to volts.
        /// </summary>
        Volts,

        /// <summary>
        /// The unit is set to volts peak to peak.
        /// </summary>
        VoltsPeakToPeak,

        /// <summary>
        /// The unit is set to volts squared.
        /// </summary>
        VoltsSquared,

        /// <summary>
        /// The unit is set to volts over volts.
        /// </summary>
        VoltsOverVolts,

        /// <summary>
        /// The unit is set to volts db.
        /// </summary>
        VoltsDb,

        /// <summary>
        /// The unit is set to amperes.
        /// </summary>
        Amps,

        /// <summary>
        /// The unit is set to seconds.
        /// </summary>
        Seconds,

        /// <summary>
        /// The unit is set to ohms.
        /// </summary>
        Ohms,

        /// <summary>
        /// The unit is set to hertz.
        /// </summary>
        Hertz,

        /// <summary>
        /// The unit is set to revolutions per minute.
        /// </summary>
        RevolutionsPerMinute,

        /// <summary>
        /// The unit is set to percent.
        /// </summary>
        Percent,

        /// <summary>
        /// The unit is set to pixels.
        /// </summary>
        Pixels,

        /// <summary>
        /// The unit is set to samples.
        /// </summary>
        Samples,

        /// <summary>
        /// The unit is set to frames.
        /// </summary>
        Frames,

        /// <summary>
        /// The unit is set to divisions.
        /// </summary>
        Divisions,

        /// <summary>
        /// The unit is set to bits.
        /// </summary>
        Bits,

        /// <summary>
        /// The unit is set to hertz per div.
        /// </summary>
        HertzPerDiv,

        /// <summary>
        /// The unit is set to degrees celsius.
        /// </summary>
        DegreesCelsius,

        /// <summary>
        /// The unit is set to degrees fahrenheit.
        /// </summary>
        DegreesFahrenheit,

        /// <summary>
        /// The unit is set to degrees rankine.
        /// </summary>
        DegreesRankine,

        /// <summary>
        /// The unit is set to kelvin.
        /// </summary>
        Kelvin,

        /// <summary>
        /// The unit is set to ounce inch.
        /// </summary>
        OunceInch,

        /// <summary>
        /// The unit is set to pound inch.
        /// </summary>
        PoundInch,

        /// <summary>
        /// The unit is set to pound foot.
        /// </summary>
        PoundFoot,

        /// <summary>
        /// The unit is set to pounds.
        /// </summary>
        Pounds,

        /// <summary>
        /// The unit is set to pounds per square inch.
        /// </summary>
        PoundsPerSquareInch,

        /// <summary>
        /// The unit is set to newton meter.
        /// </summary>
        NewtonMeter,

        /// <summary>
        /// The unit is set to newton.
        /// </summary>
        Newton,

        /// <summary>
        /// The unit is set to kilogram force.
        /// </summary>
        KilogramForce,

        /// <summary>
        /// The unit is set to pascals.
        /// </summary>
        Pascal,

        /// <summary>
        /// The unit is set to atmospheres.
        /// </summary>
        Atmospheres,

        /// <summary>
        /// The unit is set to bar.
        /// </summary>
        Bar,

        /// <summary>
        /// The unit is set to gravity.
        /// </summary>
        Gravity,

        /// <summary>
        /// The unit is set to meters per second squared.
        /// </summary>
        MetersPerSecondSquared,

        /// <summary>
        /// The unit is set to meters per second.
        /// </summary>
        MetersPerSecond,

        /// <summary>
        /// The unit is set to meters.
        /// </summary>
        Meters,

        /// <summary>
        /// The unit is set to microns.
        /// </summary>
        Microns,

        /// <summary>
        /// The unit is set to inches per second squared.
        /// </summary>
        InchesPerSecondSquared,

        /// <summary>
        /// The unit is set to inches per second.
        /// </summary>
        InchesPerSecond,

        /// <summary>
        /// The unit is set to inches.
        /// </summary>
        Inches,

        /// <summary>
        /// The unit is set to mils.
        /// </summary>
        Mils,

        /// <summary>
        /// The unit is set to strain.
        /// </summary>
        Strain,

        /// <summary>
        /// The unit is set to millivolts.
        /// </summary>
        Millivolts,

        /// <summary>
        /// The unit is set to millivolts per volt.
        /// </summary>
        MillivoltsPerVolt,

        /// <summary>
        /// The unit is set to from custom scale.
        /// </summary>
        FromCustomScale,

        /// <summary>
        /// The unit is set to millimeters per second.
        /// </summary>
        MillimetersPerSecond,

        /// <summary>
        /// The unit is set to millimeters.
        /// </summary>
        Millimeters,

        /// <summary>
        /// The unit is set to custom.
        /// </summary>
        Custom
    }
}
