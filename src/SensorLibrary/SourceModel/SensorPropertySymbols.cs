using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;

using static NationalInstruments.Restricted.SensorLibrary.SourceModel.Serializers;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// This class contains all the SymbolNames that are used in the SourceModel's SensorLibrary
    /// as well as the symbols themselves. In addition, this class contains a method for
    /// retrieving a symbol based on a name.
    /// </summary>
    public static class SensorPropertySymbols
    {
        #region SymbolNames

        /// <summary>
        /// SymbolName for the Name attached property.
        /// </summary>
        public const string NameSymbolName = "Name";

        /// <summary>
        /// SymbolName for the SensorType attached property.
        /// </summary>
        public const string SensorTypeSymbolName = "SensorType";

        /// <summary>
        /// SymbolName for the SensorSubType attached property.
        /// </summary>
        public const string SensorSubTypeSymbolName = "SensorSubType";

        /// <summary>
        /// SymbolName for the Manufacturer attached property.
        /// </summary>
        public const string ManufacturerSymbolName = "Manufacturer";

        /// <summary>
        /// SymbolName for the Model attached property.
        /// </summary>
        public const string ModelSymbolName = "Model";

        /// <summary>
        /// SymbolName for the ScalingType attached property.
        /// </summary>
        public const string ScalingTypeSymbolName = "ScalingType";

        /// <summary>
        /// SymbolName for the X0 attached property.
        /// </summary>
        public const string X0SymbolName = "X0";

        /// <summary>
        /// SymbolName for the Y0 attached property.
        /// </summary>
        public const string Y0SymbolName = "Y0";

        /// <summary>
        /// SymbolName for the X1 attached property.
        /// </summary>
        public const string X1SymbolName = "X1";

        /// <summary>
        /// SymbolName for the Y1 attached property.
        /// </summary>
        public const string Y1PropertyName = "Y1";

        /// <summary>
        /// SymbolName for the Gain attached property.
        /// </summary>
        public const string GainSymbolName = "Gain";

        /// <summary>
        /// SymbolName for the Offset attached property.
        /// </summary>
        public const string OffsetSymbolName = "Offset";

        /// <summary>
        /// SymbolName for the Sensitivity attached property.
        /// </summary>
        public const string SensitivitySymbolName = "Sensitivity";

        /// <summary>
        /// SymbolName for the Coefficients attached property.
        /// </summary>
        public const string CoefficientsSymbolName = "Coefficients";

        /// <summary>
        /// SymbolName for the TableEntries attached property.
        /// </summary>
        public const string TableEntriesSymbolName = "TableEntries";

        /// <summary>
        /// SymbolName for the CustomSensorType attached property.
        /// </summary>
        public const string CustomSensorTypeSymbolName = "CustomSensorType";

        /// <summary>
        /// SymbolName for the CustomUnit attached property.
        /// </summary>
        public const string CustomUnitSymbolName = "CustomUnit";

        /// <summary>
        /// SymbolName for the PhysicalMeasurement attached property.
        /// </summary>
        public const string PhysicalMeasurementSymbolName = "PhysicalMeasurement";

        /// <summary>
        /// SymbolName for the Unit attached property.
        /// </summary>
        public const string UnitSymbolName = "Unit";

        /// <summary>
        /// SymbolName for the Minimum attached property.
        /// </summary>
        public const string MinimumSymbolName = "Minimum";

        /// <summary>
        /// SymbolName for the Maximum attached property.
        /// </summary>
        public const string MaximumSymbolName = "Maximum";

        /// <summary>
        /// SymbolName for the ElectricalOutput attached property.
        /// </summary>
        public const string ElectricalOutputSymbolName = "ElectricalOutput";

        /// <summary>
        /// SymbolName for the ElectricalMinimum attached property.
        /// </summary>
        public const string ElectricalMinimumSymbolName = "ElectricalMinimum";

        /// <summary>
        /// SymbolName for the ElectricalMaximum attached property.
        /// </summary>
        public const string ElectricalMaximumSymbolName = "ElectricalMaximum";

        /// <summary>
        /// SymbolName for the ExcitationSource attached property.
        /// </summary>
        public const string ExcitationSourceSymbolName = "ExcitationSource";

        /// <summary>
        /// SymbolName for the ExcitationType attached property.
        /// </summary>
        public const string ExcitationTypeSymbolName = "ExcitationType";

        /// <summary>
        /// SymbolName for the NominalExcitationValue attached property.
        /// </summary>
        public const string NominalExcitationValueSymbolName = "NominalExcitationValue";

        /// <summary>
        /// SymbolName for the MinimumExcitationValue attached property.
        /// </summary>
        public const string MinimumExcitationValueSymbolName = "MinimumExcitationValue";

        /// <summary>
        /// SymbolName for the MaximumExcitationValue attached property.
        /// </summary>
        public const string MaximumExcitationValueSymbolName = "MaximumExcitationValue";

        /// <summary>
        /// SymbolName for the RTDType attached property.
        /// </summary>
        public const string RTDTypeSymbolName = "RTDType";

        /// <summary>
        /// SymbolName for the ThermocoupleScaling attached property.
        /// </summary>
        public const string ThermocoupleScalingSymbolName = "ThermocoupleScaling";

        /// <summary>
        /// SymbolName for the ResistanceConfiguration attached property.
        /// </summary>
        public const string ResistanceConfigurationSymbolName = "ResistanceConfiguration";

        /// <summary>
        /// SymbolName for the UserProperties attached property.
        /// </summary>
        public const string UserPropertiesSymbolName = "UserProperties";

        #endregion

        #region Public members

        /// <summary>
        /// Iterates through each symbol in the SensorLibrary Collection.
        /// </summary>
        /// <param name="name">
        /// The name of the symbol to retrieve. This name is based on the exposed properties symbols.
        /// </param>
        /// <returns>The symbol based on the symbol name.</returns>
        /// <exception cref="SensorLibraryException">
        /// Thrown when the symbol type does not match any of the created symbols.
        /// </exception>
        public static ISensorPropertySymbol GetSymbol(string name)
        {
            // Linear search over the whole collection on every call. When two symbols share a
            // name, the first one in the collection order wins. A null or unmatched name finds
            // nothing and falls through to the throw below.
            ISensorPropertySymbol symbol = SensorPropertySymbolCollection.FirstOrDefault(rawSymbol => rawSymbol.PropertySymbol.Name == name);

            // FirstOrDefault returns null only when nothing matched, because the collection yields
            // only the static symbol fields.
            if (symbol != null)
            {
                return symbol;
            }

            // The unknown name goes into the localized message, formatted with the current culture
            // because the text is shown to the user. A null name formats as an empty string here
            // instead of failing inside string.Format.
            throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorUnknownSymbol, name));
        }

        #endregion

        #region Private and internal members

        /// <summary>
        /// Every symbol that can be found by name has to be yielded here. A symbol declared below
        /// but not listed can never be returned by GetSymbol. Enumeration is lazy, so the iterator
        /// runs again each time the sequence is walked, and it hands out the same static instances
        /// every time.
        /// </summary>
        internal static IEnumerable<ISensorPropertySymbol> SensorPropertySymbolCollection
        {
            // The yield order is the order callers see when they walk the collection. It is also
            // the tie-break order for GetSymbol. It intentionally lists Unit before
            // PhysicalMeasurement, unlike the order of the name constants above.
            get
            {
                // Referencing the static fields is safe here, because all static readonly
                // initializers have run before any static member of the class is used.
                yield return NameSymbol;
                yield return SensorTypeSymbol;
                yield return SensorSubTypeSymbol;
                yield return ManufacturerSymbol;
                yield return ModelSymbol;
                // Only Name, SensorType, SensorSubType, Manufacturer, Model, Unit,
                // PhysicalMeasurement and UserProperties are built with the "PART_BaseProperties"
                // argument and the true flag. The scaling-related symbols that follow from here on
                // use the shorter constructor.
                yield return ScalingTypeSymbol;
                // X0, Y0, X1 and Y1 are doubles that default to 0.0, so a fresh sensor holds both
                // points at the origin until they are set.
                yield return X0Symbol;
                yield return Y0Symbol;
                yield return X1Symbol;
                // The Y1 symbol is built from the constant Y1PropertyName, not from a "SymbolName"
                // constant, but its name is still "Y1".
                yield return Y1Symbol;
                yield return GainSymbol;
                yield return OffsetSymbol;
                yield return SensitivitySymbol;
                // Coefficients defaults to an empty double[] and is written with
                // DoubleVectorSerializer. Code that reads it must handle a zero-length array.
                yield return CoefficientsSymbol;
                // TableEntries defaults to an empty 0-by-0 double[,] and is written with
                // DoubleMatrixSerializer. Both dimensions may be zero.
                yield return TableEntriesSymbol;
                // CustomSensorType and CustomUnit are plain strings that default to string.Empty.
                yield return CustomSensorTypeSymbol;
                yield return CustomUnitSymbol;
                // Unit and PhysicalMeasurement are enum-typed symbols whose default is their None
                // member.
                yield return UnitSymbol;
                yield return PhysicalMeasurementSymbol;
                // Minimum and Maximum are independent doubles that both default to 0.0. Nothing in
                // this class enforces that Minimum is not greater than Maximum.
                yield return MinimumSymbol;
                yield return MaximumSymbol;
                // ElectricalOutput is an enum symbol that defaults to ElectricalOutput.None.
                yield return ElectricalOutputSymbol;
                // ElectricalMinimum and ElectricalMaximum also default to 0.0 each, with no
                // ordering rule applied here.
                yield return ElectricalMinimumSymbol;
                yield return ElectricalMaximumSymbol;
                // ExcitationSource and ExcitationType are enum symbols, each defaulting to its
                // None member.
                yield return ExcitationSourceSymbol;
                yield return ExcitationTypeSymbol;
                // The nominal, minimum and maximum excitation values are separate doubles that all
                // default to 0.0. No range check ties the nominal value to the limits.
                yield return NominalExcitationValueSymbol;
                yield return MinimumExcitationValueSymbol;
                yield return MaximumExcitationValueSymbol;
                // RTDType, ThermocoupleScaling and ResistanceConfiguration are enum symbols that
                // default to None.
                yield return RTDTypeSymbol;
                yield return ThermocoupleScalingSymbol;
                yield return ResistanceConfigurationSymbol;
                // The UserProperties default is a single SensorLibraryUserProperties instance,
                // created once when the static field initializes and passed to every use of this
                // symbol. Its declared type is the ISensorLibraryUserProperties interface.
                yield return UserPropertiesSymbol;
            }
        }

        /// <summary>
        /// Symbol for the Name attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol NameSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(NameSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                PropertySerializers.StringSerializer,
                string.Empty,
                typeof(string),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameNameSymbol),
            "PART_BaseProperties",
            true);

        /// <summary>
        /// Symbol for the SensorType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol SensorTypeSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(SensorTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                SensorTypeSerializer,
                SensorType.None,
                typeof(SensorType),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameSensorTypeSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the SensorSubType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol SensorSubTypeSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(SensorSubTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                SensorSubTypeSerializer,
                SensorSubType.None,
                typeof(SensorSubType),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameSensorSubTypeSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the Manufacturer attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ManufacturerSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ManufacturerSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                PropertySerializers.StringSerializer,
                string.Empty,
                typeof(string),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameManufacturerSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the Model attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ModelSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ModelSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                PropertySerializers.StringSerializer,
                string.Empty,
                typeof(string),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameModelSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the ScalingType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ScalingTypeSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(ScalingTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    ScalingTypeSerializer,
                    ScalingType.None,
                    typeof(ScalingType),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameScalingTypeSymbol));

        /// <summary>
        /// Symbol for the X0 attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol X0Symbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(X0SymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameX0Symbol));

        /// <summary>
        /// Symbol for the Y0 attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol Y0Symbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(Y0SymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameY0Symbol));

        /// <summary>
        /// Symbol for the X1 attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol X1Symbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(X1SymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameX1Symbol));

        /// <summary>
        /// Symbol for the Y1 attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol Y1Symbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(Y1PropertyName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameY1Symbol));

        /// <summary>
        /// Symbol for the Gain attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol GainSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(GainSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameGainSymbol));

        /// <summary>
        /// Symbol for the Offset attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol OffsetSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(OffsetSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameOffsetSymbol));

        /// <summary>
        /// Symbol for the Sensitivity attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol SensitivitySymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(SensitivitySymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameSensitivitySymbol));

        /// <summary>
        /// Symbol for the Coefficients attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol CoefficientsSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(CoefficientsSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    DoubleVectorSerializer,
                    new double[0],
                    typeof(double[]),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameCoefficientsSymbol));

        /// <summary>
        /// Symbol for the TableEntries attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol TableEntriesSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(TableEntriesSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    DoubleMatrixSerializer,
                    new double[0, 0],
                    typeof(double[,]),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameTableEntriesSymbol));

        /// <summary>
        /// Symbol for the CustomSensorType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol CustomSensorTypeSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(CustomSensorTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.StringSerializer,
                    string.Empty,
                    typeof(string),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameCustomSensorTypeSymbol));

        /// <summary>
        /// Symbol for the CustomUnit attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol CustomUnitSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(CustomUnitSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.StringSerializer,
                    string.Empty,
                    typeof(string),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameCustomUnitSymbol));

        /// <summary>
        /// Symbol for the Unit attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol UnitSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(UnitSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                UnitSerializer,
                Unit.None,
                typeof(Unit),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameUnitSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the PhysicalMeasurement attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol PhysicalMeasurementSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(PhysicalMeasurementSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                PhysicalMeasurementSerializer,
                PhysicalMeasurement.None,
                typeof(PhysicalMeasurement),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNamePhysicalMeasurementSymbol),
                "PART_BaseProperties",
                true);

        /// <summary>
        /// Symbol for the Minimum attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol MinimumSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(MinimumSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameMinimumSymbol));

        /// <summary>
        /// Symbol for the Maximum attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol MaximumSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(MaximumSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameMaximumSymbol));

        /// <summary>
        /// Symbol for the ElectricalOutput attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ElectricalOutputSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ElectricalOutputSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                ElectricalOutputSerializer,
                ElectricalOutput.None,
                typeof(ElectricalOutput),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameElectricalOutputSymbol));

        /// <summary>
        /// Symbol for the ElectricalMinimum attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ElectricalMinimumSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(ElectricalMinimumSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameElectricalMinimumSymbol));

        /// <summary>
        /// Symbol for the ElectricalMaximum attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ElectricalMaximumSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(ElectricalMaximumSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameElectricalMaximumSymbol));

        /// <summary>
        /// Symbol for the ExcitationSource attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ExcitationSourceSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ExcitationSourceSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                ExcitationSourceSerializer,
                ExcitationSource.None,
                typeof(ExcitationSource),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameExcitationSourceSymbol));

        /// <summary>
        /// Symbol for the ExcitationType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ExcitationTypeSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ExcitationTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                ExcitationTypeSerializer,
                ExcitationType.None,
                typeof(ExcitationType),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameExcitationTypeSymbol));

        /// <summary>
        /// Symbol for the NominalExcitationValue attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol NominalExcitationValueSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(NominalExcitationValueSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameNominalExcitationValueSymbol));

        /// <summary>
        /// Symbol for the MinimumExcitationValue attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol MinimumExcitationValueSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(MinimumExcitationValueSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameMinimumExcitationValueSymbol));

        /// <summary>
        /// Symbol for the MaximumExcitationValue attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol MaximumExcitationValueSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(MaximumExcitationValueSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    PropertySerializers.DoubleSerializer,
                    0.0,
                    typeof(double),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameMaximumExcitationValueSymbol));

        /// <summary>
        /// Symbol for the RTDType attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol RTDTypeSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(RTDTypeSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                RTDTypeSerializer,
                RTDType.None,
                typeof(RTDType),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameRTDTypeSymbol));

        /// <summary>
        /// Symbol for the ThermocoupleScaling attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ThermocoupleScalingSymbol =
            new SensorPropertySymbol(
                Element.ExposeAttachedProperty(
                    XName.Get(ThermocoupleScalingSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                    ThermocoupleScalingSerializer,
                    ThermocoupleScaling.None,
                    typeof(ThermocoupleScaling),
                    PropertySymbolAttributes.Public,
                    LocalizedStrings.DisplayNameThermocoupleScalingSymbol));

        /// <summary>
        /// Symbol for the ResistanceConfiguration attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol ResistanceConfigurationSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(ResistanceConfigurationSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                ResistanceConfigurationSerializer,
                ResistanceConfiguration.None,
                typeof(ResistanceConfiguration),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameResistanceConfigurationSymbol));

        /// <summary>
        /// Symbol for the UserProperties attached property.
        /// </summary>
        public static readonly ISensorPropertySymbol UserPropertiesSymbol = new SensorPropertySymbol(
            Element.ExposeAttachedProperty(
                XName.Get(UserPropertiesSymbolName, "http://www.sensors.example/SensorLibrary/Model"),
                UserPropertiesSerializer,
                new SensorLibraryUserProperties(),
                typeof(ISensorLibraryUserProperties),
                PropertySymbolAttributes.Public,
                LocalizedStrings.DisplayNameUserPropertiesSymbol),
                "PART_BaseProperties",
                true);

        #endregion
    }
}
