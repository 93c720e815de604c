/*
 * Checks three things: that cloning a sensor or a collection gives an independent deep copy
 * outside the library, how copy names and unique sibling names are formed, and that a template's
 * JSON lists its values and reads back into an equal template. Decorate and AssertDecorated are a
 * pair. The first moves a Temperature RTD template off its defaults in every part, and the second
 * checks exactly those values. ExportImportTests reuses both.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.SourceModel;
using Xunit;
using static NationalInstruments.SensorLibrary.Tests.TestHost;

namespace NationalInstruments.SensorLibrary.Tests
{
    public class CloneAndJsonTests
    {
        [Fact]
        public void CloneOfASensorIsADeepCopyIndependentOfTheOriginal()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "RTD1"), "Temperature", "RTD");
            var template = library.GetTemplateForSensor(sensor);
            Decorate(template);

            var copy = (ISensor)sensor.Clone();
            var copyTemplate = library.GetTemplateForSensor(copy);

            Assert.Equal("RTD1", copy.Name);
            // The copy's qualified name is only its own name, not the original's dotted path from
            // the root scope, so the clone is expected to stand apart from any collection.
            Assert.Equal("RTD1", copy.QualifiedName.ToString());
            AssertDecorated(copyTemplate);
            Assert.NotSame(template, copyTemplate);

            // Each edit below touches a different part of the copy: its name, a basic template
            // value, a user property and a scaling symbol. The original must keep every decorated
            // value, which shows that none of these parts is shared.
            copy.Name = "RTD2";
            copyTemplate.Manufacturer = "Other";
            copyTemplate.UserProperties.SetStringValue("Serial", "999");
            copyTemplate.ScalingContainer.Scaling.SetSymbolValue(SensorPropertySymbols.GainSymbol, 7.0);
            Assert.Equal("RTD1", sensor.Name);
            AssertDecorated(template);

            // The copy's template follows its container: the subtype set on the container shows up
            // in the template, while the sensor type stays Temperature.
            library.GetContainerForSensor(copy).SensorSubType = SensorSubType.Thermocouple;
            Assert.Equal((SensorType.Temperature, SensorSubType.Thermocouple), (copyTemplate.SensorType, copyTemplate.SensorSubType));
        }

        [Fact]
        public void CloneOfACollectionCopiesItsSensors()
        {
            var library = ComposeLibrary();
            var original = library.CreateSensor(Custom("Lab", "Sub", "A"), "Electrical", "Voltage");
            var lab = (ISensorCollection)library.TryGetSensor(Custom("Lab"));

            // Cloning the top collection copies its whole subtree, two levels down to A.
            var copy = (ISensorCollection)lab.Clone();

            Assert.Equal("Lab", copy.Name);
            var sub = Assert.IsAssignableFrom<ISensorCollection>(Assert.Single(copy.SubSensorCollection));
            var copied = Assert.Single(sub.SubSensorCollection);
            // Inside the clone the path starts at the cloned collection, as "Lab.Sub.A", with no
            // root scope in front.
            Assert.Equal("Lab.Sub.A", copied.QualifiedName.ToString());
            Assert.NotSame(original, copied);
            // The custom root scope still holds only the original Lab, so cloning added nothing to
            // the library.
            Assert.Single(library.GetSensorCollection(library.CustomSensorsRootScope));
        }

        [Fact]
        public void CopyAndUniqueNamesCountUpAmongSiblings()
        {
            var library = ComposeLibrary();
            var sensor = library.CreateSensor(Custom("Lab", "Sub", "A"), "Electrical", "Voltage");
            var lab = (ISensorCollection)library.TryGetSensor(Custom("Lab"));

            // For sensor A the copy name is "A Copy". A sits under Sub, not directly under Lab, so
            // that name is already unique among Lab's children and comes back unchanged.
            Assert.Equal("A Copy", SourceModelHelper.GetCopyName(sensor));
            Assert.Equal("A Copy", SourceModelHelper.GetUniqueName(lab, SourceModelHelper.GetCopyName(sensor)));
            // With no sibling of that name, the name made from the type is used without a number.
            Assert.Equal("Sensor", SourceModelHelper.GetUniqueName(lab, typeof(ISensor)));

            library.CreateSensor(Custom("Lab", "Sensor"), "Electrical", "Voltage");
            library.CreateSensor(Custom("Lab", "Sensor 2"), "Electrical", "Voltage");
            // Sensor and Sensor 2 are taken, so counting starts at 1 and the lowest free number
            // wins, "Sensor 1". Once that is taken too, 1 and 2 are skipped and the result is
            // "Sensor 3".
            Assert.Equal("Sensor 1", SourceModelHelper.GetUniqueName(lab, typeof(ISensor)));
            library.CreateSensor(Custom("Lab", "Sensor 1"), "Electrical", "Voltage");
            Assert.Equal("Sensor 3", SourceModelHelper.GetUniqueName(lab, typeof(ISensor)));
            Assert.Equal("Sensor Collection", SourceModelHelper.GetUniqueName(lab, typeof(ISensorCollection)));
            // A taken name gets " 1" even when it belongs to a collection, and a name with a sign
            // and spaces, "+5 V", is numbered the same way.
            Assert.Equal("Sub 1", SourceModelHelper.GetUniqueName(lab, "Sub"));
            library.CreateSensor(Custom("Lab", "+5 V"), "Electrical", "Voltage");
            Assert.Equal("+5 V 1", SourceModelHelper.GetUniqueName(lab, "+5 V"));
        }

        [Fact]
        public void TemplateJsonShowsItsValuesAndReadsBack()
        {
            var library = ComposeLibrary();
            var template = library.GetTemplateForSensor(library.CreateSensor(Custom("Lab", "RTD1"), "Temperature", "RTD"));
            Decorate(template);
            template.AddSymbol(SensorPropertySymbols.ThermocoupleScalingSymbol);
            template.SetSymbolValue(SensorPropertySymbols.ThermocoupleScalingSymbol, ThermocoupleScaling.K);

            // Enum values are written as integers, as the casts in the asserts show. Basic values
            // sit under BasicSymbols and the RTD type under SensorSpecificSymbols.
            var json = ((SensorTemplate)template).ToJsonString();

            var basic = JObject.Parse(json)["BasicSymbols"];
            Assert.Equal("RTD1", (string)basic["Name"]);
            Assert.Equal((int)SensorType.Temperature, (int)basic["SensorType"]);
            Assert.Equal("Acme", (string)basic["Manufacturer"]);
            Assert.Equal((int)RTDType.Pt3851, (int)JObject.Parse(json)["SensorSpecificSymbols"]["RTDType"]);
            // Reading back restores the name, the subtype and every decorated value. It also
            // restores the thermocouple scaling symbol that was added to this RTD template by
            // hand.
            var read = SensorTemplate.Create(json);
            Assert.Equal(("RTD1", SensorSubType.RTD), (read.Name, read.SensorSubType));
            AssertDecorated(read);
            Assert.Equal(ThermocoupleScaling.K, read.GetSymbolValue(SensorPropertySymbols.ThermocoupleScalingSymbol));
        }

        /// <summary>Gives a template values away from its defaults in each of its parts.</summary>
        internal static void Decorate(ISensorTemplate template)
        {
            template.Manufacturer = "Acme";
            template.Unit = Unit.Kelvin;
            template.SetSymbolValue(SensorPropertySymbols.RTDTypeSymbol, RTDType.Pt3851);
            template.UserProperties.SetStringValue("Serial", "123");
            template.ScalingContainer.ScalingType = ScalingType.Linear;
            template.ScalingContainer.Scaling.SetSymbolValue(SensorPropertySymbols.GainSymbol, 2.5);
        }

        internal static void AssertDecorated(ISensorTemplate template)
        {
            // This line ties the pair to templates created with type Temperature and subtype RTD;
            // a template of any other kind fails here even when it was decorated.
            Assert.Equal((SensorType.Temperature, SensorSubType.RTD), (template.SensorType, template.SensorSubType));
            Assert.Equal(("Acme", Unit.Kelvin), (template.Manufacturer, template.Unit));
            Assert.Equal(RTDType.Pt3851, template.GetSymbolValue(SensorPropertySymbols.RTDTypeSymbol));
            Assert.Equal("123", template.UserProperties.GetStringValue("Serial"));
            Assert.Equal(ScalingType.Linear, template.ScalingContainer.ScalingType);
            Assert.Equal(2.5, template.ScalingContainer.Scaling.GetSymbolValue(SensorPropertySymbols.GainSymbol));
        }
    }
}
