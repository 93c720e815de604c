/*
 * Thermocouple scaling choices: None or one of eight letter-named types.
 */
namespace NationalInstruments.SensorLibrary.SourceModel
{
    public enum ThermocoupleScaling
    {
        None,

        J,

        K,

        N,

        R,

        S,

        T,

        B,

        E
    }
}
