/*
 * RTD type choices: None, six Pt-prefixed entries, and Custom.
 */
namespace NationalInstruments.SensorLibrary.SourceModel
{
    public enum RTDType
    {
        None,

        Pt3750,

        Pt3851,

        Pt3911,

        Pt3916,

        Pt3920,

        Pt3928,

        Custom
    }
}
