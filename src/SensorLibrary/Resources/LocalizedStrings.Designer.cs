namespace NationalInstruments.SensorLibrary.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NationalInstruments.SensorLibrary.Resources.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string DialogTitleExportSensor {
            get {
                return ResourceManager.GetString("DialogTitleExportSensor", resourceCulture);
            }
        }
        
        public static string DialogTitleImportSensor {
            get {
                return ResourceManager.GetString("DialogTitleImportSensor", resourceCulture);
            }
        }
        
        public static string DisplayNameCoefficientsSymbol {
            get {
                return ResourceManager.GetString("DisplayNameCoefficientsSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameCustomSensorTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameCustomSensorTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameCustomUnitSymbol {
            get {
                return ResourceManager.GetString("DisplayNameCustomUnitSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameElectricalMaximumSymbol {
            get {
                return ResourceManager.GetString("DisplayNameElectricalMaximumSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameElectricalMinimumSymbol {
            get {
                return ResourceManager.GetString("DisplayNameElectricalMinimumSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameElectricalOutputSymbol {
            get {
                return ResourceManager.GetString("DisplayNameElectricalOutputSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameExcitationSourceSymbol {
            get {
                return ResourceManager.GetString("DisplayNameExcitationSourceSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameExcitationTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameExcitationTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameGainSymbol {
            get {
                return ResourceManager.GetString("DisplayNameGainSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameManufacturerSymbol {
            get {
                return ResourceManager.GetString("DisplayNameManufacturerSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameMaximumExcitationValueSymbol {
            get {
                return ResourceManager.GetString("DisplayNameMaximumExcitationValueSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameMaximumSymbol {
            get {
                return ResourceManager.GetString("DisplayNameMaximumSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameMinimumExcitationValueSymbol {
            get {
                return ResourceManager.GetString("DisplayNameMinimumExcitationValueSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameMinimumSymbol {
            get {
                return ResourceManager.GetString("DisplayNameMinimumSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameModelSymbol {
            get {
                return ResourceManager.GetString("DisplayNameModelSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameNameSymbol {
            get {
                return ResourceManager.GetString("DisplayNameNameSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameNominalExcitationValueSymbol {
            get {
                return ResourceManager.GetString("DisplayNameNominalExcitationValueSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameOffsetSymbol {
            get {
                return ResourceManager.GetString("DisplayNameOffsetSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNamePhysicalMeasurementSymbol {
            get {
                return ResourceManager.GetString("DisplayNamePhysicalMeasurementSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNamePropertiesSymbol {
            get {
                return ResourceManager.GetString("DisplayNamePropertiesSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameResistanceConfigurationSymbol {
            get {
                return ResourceManager.GetString("DisplayNameResistanceConfigurationSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameRTDTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameRTDTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameScalingTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameScalingTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameSensitivitySymbol {
            get {
                return ResourceManager.GetString("DisplayNameSensitivitySymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameSensorSubTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameSensorSubTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameSensorTypeSymbol {
            get {
                return ResourceManager.GetString("DisplayNameSensorTypeSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameTableEntriesSymbol {
            get {
                return ResourceManager.GetString("DisplayNameTableEntriesSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameThermocoupleScalingSymbol {
            get {
                return ResourceManager.GetString("DisplayNameThermocoupleScalingSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameUnitSymbol {
            get {
                return ResourceManager.GetString("DisplayNameUnitSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameUserPropertiesSymbol {
            get {
                return ResourceManager.GetString("DisplayNameUserPropertiesSymbol", resourceCulture);
            }
        }
        
        public static string DisplayNameX0Symbol {
            get {
                return ResourceManager.GetString("DisplayNameX0Symbol", resourceCulture);
            }
        }
        
        public static string DisplayNameX1Symbol {
            get {
                return ResourceManager.GetString("DisplayNameX1Symbol", resourceCulture);
            }
        }
        
        public static string DisplayNameY0Symbol {
            get {
                return ResourceManager.GetString("DisplayNameY0Symbol", resourceCulture);
            }
        }
        
        public static string DisplayNameY1Symbol {
            get {
                return ResourceManager.GetString("DisplayNameY1Symbol", resourceCulture);
            }
        }
        
        public static string ErrorExportFileIsReadonly {
            get {
                return ResourceManager.GetString("ErrorExportFileIsReadonly", resourceCulture);
            }
        }
        
        public static string ErrorFileDoesNotExists {
            get {
                return ResourceManager.GetString("ErrorFileDoesNotExists", resourceCulture);
            }
        }
        
        public static string ErrorImportFileHasWrongFileFormat {
            get {
                return ResourceManager.GetString("ErrorImportFileHasWrongFileFormat", resourceCulture);
            }
        }
        
        public static string ErrorImportFileNullOrMoreSensors {
            get {
                return ResourceManager.GetString("ErrorImportFileNullOrMoreSensors", resourceCulture);
            }
        }
        
        public static string ErrorJSONStringIsNullOrEmpty {
            get {
                return ResourceManager.GetString("ErrorJSONStringIsNullOrEmpty", resourceCulture);
            }
        }
        
        public static string ErrorMissingFileName {
            get {
                return ResourceManager.GetString("ErrorMissingFileName", resourceCulture);
            }
        }
        
        public static string ErrorMissingName {
            get {
                return ResourceManager.GetString("ErrorMissingName", resourceCulture);
            }
        }
        
        public static string ErrorMissingRootScope {
            get {
                return ResourceManager.GetString("ErrorMissingRootScope", resourceCulture);
            }
        }
        
        public static string ErrorMissingScope {
            get {
                return ResourceManager.GetString("ErrorMissingScope", resourceCulture);
            }
        }
        
        public static string ErrorMissingScopeAndOrName {
            get {
                return ResourceManager.GetString("ErrorMissingScopeAndOrName", resourceCulture);
            }
        }
        
        public static string ErrorMissingSensorCollectionOrSensor {
            get {
                return ResourceManager.GetString("ErrorMissingSensorCollectionOrSensor", resourceCulture);
            }
        }
        
        public static string ErrorSensorAlreadyExists {
            get {
                return ResourceManager.GetString("ErrorSensorAlreadyExists", resourceCulture);
            }
        }
        
        public static string ErrorSensorNotAvailable {
            get {
                return ResourceManager.GetString("ErrorSensorNotAvailable", resourceCulture);
            }
        }
        
        public static string ErrorUnknownSymbol {
            get {
                return ResourceManager.GetString("ErrorUnknownSymbol", resourceCulture);
            }
        }
        
        public static string ErrorUnknowRootScope {
            get {
                return ResourceManager.GetString("ErrorUnknowRootScope", resourceCulture);
            }
        }
        
        public static string ErrorUnsupportedArrayType {
            get {
                return ResourceManager.GetString("ErrorUnsupportedArrayType", resourceCulture);
            }
        }
        
        public static string ErrorUnsupportedSensorSubType {
            get {
                return ResourceManager.GetString("ErrorUnsupportedSensorSubType", resourceCulture);
            }
        }
        
        public static string ErrorUnsupportedSensorType {
            get {
                return ResourceManager.GetString("ErrorUnsupportedSensorType", resourceCulture);
            }
        }
        
        public static string ErrorUnsupportedSymbolType {
            get {
                return ResourceManager.GetString("ErrorUnsupportedSymbolType", resourceCulture);
            }
        }
        
        public static string ErrorUserPropertiesTypeMismatch {
            get {
                return ResourceManager.GetString("ErrorUserPropertiesTypeMismatch", resourceCulture);
            }
        }
        
        public static string ErrorUserPropertiesUnsupportedType {
            get {
                return ResourceManager.GetString("ErrorUserPropertiesUnsupportedType", resourceCulture);
            }
        }

        public static string ImportFilter {
            get {
                return ResourceManager.GetString("ImportFilter", resourceCulture);
            }
        }

        public static string MenuTitleAddSensor {
            get {
                return ResourceManager.GetString("MenuTitleAddSensor", resourceCulture);
            }
        }
        
        public static string MenuTitleAddSensorCollection {
            get {
                return ResourceManager.GetString("MenuTitleAddSensorCollection", resourceCulture);
            }
        }
        
        public static string MenuTitleCollapseAll {
            get {
                return ResourceManager.GetString("MenuTitleCollapseAll", resourceCulture);
            }
        }
        
        public static string MenuTitleExpandAll {
            get {
                return ResourceManager.GetString("MenuTitleExpandAll", resourceCulture);
            }
        }
        
        public static string MenuTitleExportSensor {
            get {
                return ResourceManager.GetString("MenuTitleExportSensor", resourceCulture);
            }
        }
        
        public static string MenuTitleImportSensor {
            get {
                return ResourceManager.GetString("MenuTitleImportSensor", resourceCulture);
            }
        }
        
        public static string MenuTitleRemoveSensor {
            get {
                return ResourceManager.GetString("MenuTitleRemoveSensor", resourceCulture);
            }
        }
        
        public static string MenuTitleRemoveSensorCollection {
            get {
                return ResourceManager.GetString("MenuTitleRemoveSensorCollection", resourceCulture);
            }
        }
        
        public static string MenuTitleRenameSensor {
            get {
                return ResourceManager.GetString("MenuTitleRenameSensor", resourceCulture);
            }
        }
        
        public static string NewSensorDefaultName {
            get {
                return ResourceManager.GetString("NewSensorDefaultName", resourceCulture);
            }
        }
        
        public static string NewSensorGroupDefaultName {
            get {
                return ResourceManager.GetString("NewSensorGroupDefaultName", resourceCulture);
            }
        }
        
        public static string SensorSubTypeCurrent {
            get {
                return ResourceManager.GetString("SensorSubTypeCurrent", resourceCulture);
            }
        }
        
        public static string SensorSubTypeCustom {
            get {
                return ResourceManager.GetString("SensorSubTypeCustom", resourceCulture);
            }
        }
        
        public static string SensorSubTypeNone {
            get {
                return ResourceManager.GetString("SensorSubTypeNone", resourceCulture);
            }
        }
        
        public static string SensorSubTypeResistance {
            get {
                return ResourceManager.GetString("SensorSubTypeResistance", resourceCulture);
            }
        }
        
        public static string SensorSubTypeRTD {
            get {
                return ResourceManager.GetString("SensorSubTypeRTD", resourceCulture);
            }
        }
        
        public static string SensorSubTypeThermocouple {
            get {
                return ResourceManager.GetString("SensorSubTypeThermocouple", resourceCulture);
            }
        }
        
        public static string SensorSubTypeVoltage {
            get {
                return ResourceManager.GetString("SensorSubTypeVoltage", resourceCulture);
            }
        }
        
        public static string SensorTypeCustom {
            get {
                return ResourceManager.GetString("SensorTypeCustom", resourceCulture);
            }
        }
        
        public static string SensorTypeElectrical {
            get {
                return ResourceManager.GetString("SensorTypeElectrical", resourceCulture);
            }
        }
        
        public static string SensorTypeNone {
            get {
                return ResourceManager.GetString("SensorTypeNone", resourceCulture);
            }
        }
        
        public static string SensorTypeTemperature {
            get {
                return ResourceManager.GetString("SensorTypeTemperature", resourceCulture);
            }
        }
    }
}
