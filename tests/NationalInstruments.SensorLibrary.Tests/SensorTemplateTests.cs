/*
 * Checks how a sensor's template behaves in a freshly composed library: edits made inside one
 * committed transaction and their rollback, how changing a container's type and subtype coerces
 * measurement and unit, and which property symbols a template accepts and how adding, removing,
 * clearing and resetting them works. It also checks that user properties hold string values only,
 * and that switching the scaling kind swaps the parameters of one scaling object. Each test
 * creates its own sensor under the custom root scope and uses public calls only, apart from one
 * reflective call to a non-public generic setter.
 */
using System.Linq;
using System.Reflection;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;
using Xunit;
using static NationalInstruments.SensorLibrary.Tests.TestHost;

namespace NationalInstruments.SensorLibrary.Tests
{
    public class SensorTemplateTests
    {
        [Fact]
        public void TemplatePropertiesAreEditedInUndoableSteps()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "V1"), "Electrical", "Voltage");
            var template = library.GetTemplateForSensor(sensor);
            // The manager is taken for the custom sensors root scope because Custom puts the
            // sensor under CustomSensorTemplates.
            var manager = library.GetTransactionManager(library.CustomSensorsRootScope);

            // All five edits share one user transaction, so a single rollback undoes them
            // together; the template's Name is read back through sensor.Name.
            using (var transaction = manager.BeginTransaction("Edit", TransactionPurpose.User))
            {
                template.Name = "Probe";
                template.Manufacturer = "Acme";
                template.Model = "P-1";
                template.PhysicalMeasurement = PhysicalMeasurement.Pressure;
                template.Unit = Unit.Bar;
                transaction.Commit();
            }
            Assert.Equal("Probe", sensor.Name);
            Assert.Equal(("Acme", "P-1", PhysicalMeasurement.Pressure, Unit.Bar), (template.Manufacturer, template.Model, template.PhysicalMeasurement, template.Unit));

            // Rolling back the one commit restores the Voltage sensor's starting values: the name
            // V1 from the last path segment, empty manufacturer and model, Voltage and Volts.
            manager.RollbackLastCommittedTransaction();
            Assert.Equal("V1", sensor.Name);
            Assert.Equal((string.Empty, string.Empty, PhysicalMeasurement.Voltage, Unit.Volts), (template.Manufacturer, template.Model, template.PhysicalMeasurement, template.Unit));

            // A template built directly on the host, not through CreateSensor, starts with subtype
            // None.
            var bare = (Element)SensorTemplate.Create(new ElementCreateInfo(((Element)template).Host));
            Assert.Equal<object>(SensorSubType.None, bare.GetPropertyValue(SensorPropertySymbols.SensorSubTypeSymbol.PropertySymbol));
        }

        [Fact]
        public void ChangingTypeAndSubtypeCoercesMeasurementAndUnitByTheConstraintTable()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("V1"), "Electrical", "Voltage");
            var container = library.GetContainerForSensor(sensor);
            var template = container.SensorTemplate;

            // Under Electrical, choosing Current coerces the measurement to Current and the unit
            // to Amps.
            container.SensorSubType = SensorSubType.Current;
            Assert.Equal((PhysicalMeasurement.Current, Unit.Amps), (template.PhysicalMeasurement, template.Unit));

            container.SensorType = SensorType.Temperature;
            // Right after the type changes to Temperature no subtype constraints are in effect, so
            // this reads null until a subtype is chosen.
            Assert.Null(template.SensorTypeConstraints);
            container.SensorSubType = SensorSubType.Thermocouple;
            Assert.Equal((PhysicalMeasurement.Temperature, Unit.DegreesCelsius), (template.PhysicalMeasurement, template.Unit));
            // Thermocouple allows four temperature units, and coercion picked the first of them,
            // Celsius.
            Assert.Equal(new[] { Unit.DegreesCelsius, Unit.DegreesFahrenheit, Unit.Kelvin, Unit.DegreesRankine }, template.SensorTypeConstraints.ValidUnits);

            // A unit the new subtype allows is kept.
            template.Unit = Unit.Kelvin;
            container.SensorSubType = SensorSubType.RTD;
            Assert.Equal(Unit.Kelvin, template.Unit);
            // Custom lists no valid units, yet Kelvin and the Temperature measurement stay, so an
            // empty list does not clear the unit.
            container.SensorSubType = SensorSubType.Custom;
            Assert.Empty(template.SensorTypeConstraints.ValidUnits);
            Assert.Equal((PhysicalMeasurement.Temperature, Unit.Kelvin), (template.PhysicalMeasurement, template.Unit));
        }

        [Fact]
        public void SymbolsFollowTheTypeAndTheSymbolsAddedToATemplate()
        {
            var library = ComposeLibrary();
            var template = library.GetTemplateForSensor(library.CreateSensor(Custom("TC"), "Temperature", "Thermocouple"));

            // A Thermocouple template's symbol set holds thermocouple scaling but not RTD type.
            Assert.True(template.IsValidSymbol(SensorPropertySymbols.ThermocoupleScalingSymbol));
            Assert.True(template.SetSymbolValue(SensorPropertySymbols.ThermocoupleScalingSymbol, ThermocoupleScaling.K));
            Assert.Equal(ThermocoupleScaling.K, template.GetSymbolValue(SensorPropertySymbols.ThermocoupleScalingSymbol));
            // A symbol outside the set is refused on set and reads back null rather than a
            // default.
            Assert.False(template.IsValidSymbol(SensorPropertySymbols.RTDTypeSymbol));
            Assert.False(template.SetSymbolValue(SensorPropertySymbols.RTDTypeSymbol, RTDType.Pt3851));
            Assert.Null(template.GetSymbolValue(SensorPropertySymbols.RTDTypeSymbol));

            // AddSymbol returns false for a symbol already present, so its result tells whether
            // the set changed; RemoveSymbol does the same below.
            Assert.False(template.AddSymbol(SensorPropertySymbols.ThermocoupleScalingSymbol));
            Assert.True(template.AddSymbol(SensorPropertySymbols.RTDTypeSymbol));
            Assert.False(template.AddSymbol(SensorPropertySymbols.RTDTypeSymbol));
            Assert.Contains(SensorPropertySymbols.RTDTypeSymbol, template.SensorPropertySymbolCollection);
            Assert.True(template.SetSymbolValue(SensorPropertySymbols.RTDTypeSymbol, RTDType.Pt3851));
            Assert.True(template.RemoveSymbol(SensorPropertySymbols.RTDTypeSymbol));
            Assert.False(template.RemoveSymbol(SensorPropertySymbols.RTDTypeSymbol));
            Assert.Null(template.GetSymbolValue(SensorPropertySymbols.RTDTypeSymbol));

            template.SetSymbolValue(SensorPropertySymbols.MinimumSymbol, -5.0);
            // Clearing resets values to their defaults, None and 0.0, but keeps the name "TC"
            // taken from the path.
            template.ClearAllSymbols();
            Assert.Equal(ThermocoupleScaling.None, template.GetSymbolValue(SensorPropertySymbols.ThermocoupleScalingSymbol));
            Assert.Equal(0.0, template.GetSymbolValue(SensorPropertySymbols.MinimumSymbol));
            Assert.Equal("TC", template.GetSymbolValue(SensorPropertySymbols.NameSymbol));
            // After SetAllSymbols, Maximum is expected to read 0.0.
            template.SetAllSymbols();
            Assert.Equal(0.0, template.GetSymbolValue(SensorPropertySymbols.MaximumSymbol));
        }

        [Fact]
        public void UserPropertiesKeepStringsOnly()
        {
            var library = ComposeLibrary();
            var userProperties = library.GetTemplateForSensor(library.CreateSensor(Custom("TC"), "Temperature", "Thermocouple")).UserProperties;

            userProperties.SetStringValue("Serial", "123");
            // Setting the same key twice keeps only the last value.
            userProperties.SetStringValue("Serial", "456");
            Assert.Equal("456", userProperties.GetStringValue("Serial"));
            // "Owner" was never set and reads null, yet the next line shows it listed after
            // "Serial", so reading a name registers it.
            Assert.Null(userProperties.GetStringValue("Owner"));
            Assert.Equal(new[] { "Serial", "Owner" }, userProperties.PropertyNames);
            userProperties.RemoveProperty("Serial");
            Assert.Equal(new[] { "Owner" }, userProperties.PropertyNames);

            // The non-public generic SetPropertyValue is reached by reflection and closed over int
            // to push a non-string value.
            var setValue = typeof(SensorLibraryUserProperties).GetMethod("SetPropertyValue", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(typeof(int));
            // Invoke wraps the thrown error in TargetInvocationException; the inner
            // SensorLibraryException carries the localized unsupported-type message, and "Count"
            // is not left behind.
            var error = Assert.Throws<TargetInvocationException>(() => setValue.Invoke(userProperties, new object[] { "Count", 3 }));
            Assert.Equal(LocalizedStrings.ErrorUserPropertiesUnsupportedType, Assert.IsType<SensorLibraryException>(error.InnerException).Message);
            Assert.DoesNotContain("Count", userProperties.PropertyNames);
        }

        [Fact]
        public void SwitchingTheScalingKindSwapsItsParameterSet()
        {
            var library = ComposeLibrary();
            var scalingContainer = library.GetTemplateForSensor(library.CreateSensor(Custom("V1"), "Electrical", "Voltage")).ScalingContainer;
            var scaling = scalingContainer.Scaling;

            // The scaling of a new Voltage sensor starts with a parameter set that has X1 but not
            // Gain.
            Assert.True(scaling.SetSymbolValue(SensorPropertySymbols.X1Symbol, 2.0));
            Assert.False(scaling.SetSymbolValue(SensorPropertySymbols.GainSymbol, 3.0));

            // Switching the kind keeps the same scaling object and replaces its symbols with Gain
            // and Offset at 0.0, so X1 is no longer known and reads null.
            scalingContainer.ScalingType = ScalingType.Linear;
            Assert.Same(scaling, scalingContainer.Scaling);
            Assert.Equal(new[] { SensorPropertySymbols.GainSymbol, SensorPropertySymbols.OffsetSymbol }, scaling.SensorPropertySymbolCollection);
            Assert.Equal(0.0, scaling.GetSymbolValue(SensorPropertySymbols.GainSymbol));
            Assert.Null(scaling.GetSymbolValue(SensorPropertySymbols.X1Symbol));

            scalingContainer.ScalingType = ScalingType.TwoPoint;
            // Back on TwoPoint, X1 reads 0.0 rather than the 2.0 set earlier, so values are not
            // kept across a switch.
            Assert.Equal(0.0, scaling.GetSymbolValue(SensorPropertySymbols.X1Symbol));

            // With None the symbol set is empty, so every parameter reads null and every set
            // fails.
            scalingContainer.ScalingType = ScalingType.None;
            Assert.Equal(ScalingType.None, scaling.ScalingType);
            Assert.Empty(scaling.SensorPropertySymbolCollection);
            Assert.False(scaling.IsValidSymbol(SensorPropertySymbols.X0Symbol));
            Assert.Null(scaling.GetSymbolValue(SensorPropertySymbols.X0Symbol));
            Assert.False(scaling.SetSymbolValue(SensorPropertySymbols.X0Symbol, 1.0));
        }
    }
}
