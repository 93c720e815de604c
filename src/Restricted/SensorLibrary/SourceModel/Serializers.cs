/*
 * Provides one shared serializer per sensor-library property kind, each turning a model value into
 * text for a persisted element and back again. Eleven of them handle enums. They write the member
 * name and read it back through ParseEnum. They treat the enum's None member as unset, deep-copy
 * by a name round trip, and compare by exact runtime type and value. Two write double arrays as
 * JSON array text, and one hands user properties to that type's own JSON methods. Each public
 * property creates its private implementation on first read and then returns that cached instance,
 * and every implementation derives from one base that declares the single namespace and schema
 * version they can parse.
 */
namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    using NationalInstruments.DynamicProperties;
    using NationalInstruments.SensorLibrary.SourceModel;
    using NationalInstruments.SourceModel;
    using NationalInstruments.SourceModel.Persistence;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Generates and parses DynamicProperties for SensorLibrary Source Model
    /// </summary>
    public static class Serializers
    {
        /// <summary>
        /// Backing fields for the public properties below. Each stays null until its property is
        /// first read, then holds the one instance that property returns from then on.
        /// </summary>
        private static IElementPropertySerializer _sensorTypeSerializer;
        private static IElementPropertySerializer _sensorSubTypeSerializer;
        private static IElementPropertySerializer _scalingTypeSerializer;
        private static IElementPropertySerializer _unitSerializer;
        private static IElementPropertySerializer _physicalMeasurementSerializer;
        private static IElementPropertySerializer _electricalOutputSerializer;
        private static IElementPropertySerializer _excitationSourceSerializer;
        private static IElementPropertySerializer _excitationTypeSerializer;
        private static IElementPropertySerializer _rtdTypeSerializer;
        private static IElementPropertySerializer _thermocoupleScalingSerializer;
        private static IElementPropertySerializer _resistanceConfigurationSerializer;
        private static IElementPropertySerializer _doubleVectorSerializer;
        private static IElementPropertySerializer _doubleMatrixSerializer;
        private static IElementPropertySerializer _userPropertiesSerializer;

        /// <summary>
        /// The serializer for SensorType
        /// </summary>
        public static IElementPropertySerializer SensorTypeSerializer
        {
            // The first read finds the field null and stores a new instance; every later read
            // skips the branch and returns that same object, so all callers share one serializer.
            get
            {
                if (_sensorTypeSerializer == null)
                {
                    _sensorTypeSerializer = new SensorTypeSerializerImplementation();
                }

                return _sensorTypeSerializer;
            }
        }

        /// <summary>
        /// The serializer for SensorSubType
        /// </summary>
        public static IElementPropertySerializer SensorSubTypeSerializer
        {
            get
            {
                if (_sensorSubTypeSerializer == null)
                {
                    // Sharing one instance across all elements works because the implementation
                    // classes in this file declare no fields of their own; everything they need
                    // arrives through method arguments.
                    _sensorSubTypeSerializer = new SensorSubTypeSerializerImplementation();
                }

                return _sensorSubTypeSerializer;
            }
        }

        /// <summary>
        /// The serializer for ScalingType
        /// </summary>
        public static IElementPropertySerializer ScalingTypeSerializer
        {
            get
            {
                if (_scalingTypeSerializer == null)
                {
                    _scalingTypeSerializer = new ScalingTypeSerializerImplementation();
                }

                return _scalingTypeSerializer;
            }
        }

        /// <summary>
        /// The serializer for Unit
        /// </summary>
        public static IElementPropertySerializer UnitSerializer
        {
            get
            {
                if (_unitSerializer == null)
                {
                    // Same lazy pattern as the getters above; only the concrete implementation
                    // type differs.
                    _unitSerializer = new UnitSerializerImplementation();
                }

                return _unitSerializer;
            }
        }

        /// <summary>
        /// The serializer for PhysicalMeasurement
        /// </summary>
        public static IElementPropertySerializer PhysicalMeasurementSerializer
        {
            get
            {
                if (_physicalMeasurementSerializer == null)
                {
                    // Nothing is created until this property is read, so a run that never touches
                    // this property never constructs this serializer.
                    _physicalMeasurementSerializer = new PhysicalMeasurementSerializerImplementation();
                }

                return _physicalMeasurementSerializer;
            }
        }

        /// <summary>
        /// The serializer for ElectricalOutput
        /// </summary>
        public static IElementPropertySerializer ElectricalOutputSerializer
        {
            get
            {
                if (_electricalOutputSerializer == null)
                {
                    _electricalOutputSerializer = new ElectricalOutputSerializerImplementation();
                }

                return _electricalOutputSerializer;
            }
        }

        /// <summary>
        /// The serializer for ExcitationSource
        /// </summary>
        public static IElementPropertySerializer ExcitationSourceSerializer
        {
            get
            {
                if (_excitationSourceSerializer == null)
                {
                    _excitationSourceSerializer = new ExcitationSourceSerializerImplementation();
                }

                return _excitationSourceSerializer;
            }
        }

        /// <summary>
        /// The serializer for ExcitationType
        /// </summary>
        public static IElementPropertySerializer ExcitationTypeSerializer
        {
            get
            {
                if (_excitationTypeSerializer == null)
                {
                    _excitationTypeSerializer = new ExcitationTypeSerializerImplementation();
                }

                return _excitationTypeSerializer;
            }
        }

        /// <summary>
        /// The serializer for RTDType
        /// </summary>
        public static IElementPropertySerializer RTDTypeSerializer
        {
            get
            {
                if (_rtdTypeSerializer == null)
                {
                    _rtdTypeSerializer = new RTDTypeSerializerImplementation();
                }

                return _rtdTypeSerializer;
            }
        }

        /// <summary>
        /// The serializer for ThermocoupleScaling
        /// </summary>
        public static IElementPropertySerializer ThermocoupleScalingSerializer
        {
            get
            {
                if (_thermocoupleScalingSerializer == null)
                {
                    _thermocoupleScalingSerializer = new ThermocoupleScalingSerializerImplementation();
                }

                return _thermocoupleScalingSerializer;
            }
        }

        /// <summary>
        /// The serializer for ResistanceConfiguration
        /// </summary>
        public static IElementPropertySerializer ResistanceConfigurationSerializer
        {
            get
            {
                if (_resistanceConfigurationSerializer == null)
                {
                    _resistanceConfigurationSerializer = new ResistanceConfigurationSerializerImplementation();
                }

                return _resistanceConfigurationSerializer;
            }
        }

        /// <summary>
        /// The serializer for DoubleVector
        /// </summary>
        public static IElementPropertySerializer DoubleVectorSerializer
        {
            get
            {
                if (_doubleVectorSerializer == null)
                {
                    // The vector and matrix serializers below are separate classes because each
                    // casts to and rebuilds a different array rank.
                    _doubleVectorSerializer = new DoubleVectorSerializerImplementation();
                }

                return _doubleVectorSerializer;
            }
        }

        /// <summary>
        /// The serializer for DoubleMatrix
        /// </summary>
        public static IElementPropertySerializer DoubleMatrixSerializer
        {
            get
            {
                if (_doubleMatrixSerializer == null)
                {
                    _doubleMatrixSerializer = new DoubleMatrixSerializerImplementation();
                }

                return _doubleMatrixSerializer;
            }
        }

        /// <summary>
        /// The serializer for UserProperties
        /// </summary>
        public static IElementPropertySerializer UserPropertiesSerializer
        {
            get
            {
                if (_userPropertiesSerializer == null)
                {
                    // Returns the user-properties serializer, which delegates its text format to
                    // SensorLibraryUserProperties rather than to ParseEnum or JTokenHelper.
                    _userPropertiesSerializer = new UserPropertiesSerializerImplementation();
                }

                return _userPropertiesSerializer;
            }
        }

        /// <summary>
        /// Maps a stored member name back to its enum value by exact, case-sensitive comparison
        /// against the declared names. Example: ParseEnum&lt;SensorType&gt;("None") returns
        /// SensorType.None, while "none" or an empty string matches no name and falls through to
        /// default(SensorType).
        /// </summary>
        private static T ParseEnum<T>(string serializedValue) where T : struct, IConvertible
        {
            // Names and values are paired by index below. This holds because Enum.GetNames and
            // Enum.GetValues list the members in the same order, sorted by underlying value. T
            // must be an enum in practice: both calls throw ArgumentException for any other type,
            // even though the struct and IConvertible constraint admits some.
            var serializedValues = Enum.GetNames(typeof(T));
            var underlyingValues = Enum.GetValues(typeof(T)).Cast<T>().ToArray();
            // Linear scan where the first matching name wins. A null serializedValue matches
            // nothing, because no declared name is null.
            for (int i = 0; i < serializedValues.Length; i++)
            {
                if (serializedValue == serializedValues[i])
                {
                    return underlyingValues[i];
                }
            }

            // Reached when nothing matched. The result is the zero value of T, which is a named
            // member only if the enum declares one with underlying value 0, and the caller cannot
            // tell it apart from a real match.
            return default(T);
        }

        // Parent serializer for all SensorLibrary serializer implementations - takes care of shared functionality
        private class BaseSensorLibraryPropertySerializer : BasePropertySerializer
        {
            /// <summary>
            /// Every implementation below inherits this list unchanged, so editing it changes the
            /// declared compatibility of all fourteen serializers at once.
            /// </summary>
            public override IEnumerable<NationalInstruments.DynamicProperties.ParsableNamespaceVersionCompatibility> ParsableNamespaceVersionCompatibility
            {
                get
                {
                    // Yields exactly one entry, pairing the sensor-library model namespace with
                    // schema version zero. Because this is an iterator, each enumeration
                    // constructs a fresh compatibility object.
                    yield return new NationalInstruments.DynamicProperties.ParsableNamespaceVersionCompatibility("http://www.vendor.example/SensorLibrary/Model", NationalInstruments.SourceModel.Persistence.NamespaceSchema.VersionZero);
                }
            }
        }

        /// <summary>
        /// Persists a SensorType as its member name. The ten enum serializers after it follow the
        /// same five-method pattern and differ only in the enum type they cast to.
        /// </summary>
        private class SensorTypeSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            /// <summary>
            /// Writes value.ToString(), which for a defined member is its name, the same text
            /// ParseEnum searches for. A boxed value of any other type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                SensorType sensorType = (SensorType)value;
                generator.WriteValue(sensorType.ToString());
            }

            /// <summary>
            /// Always reports success. An unrecognized name does not fail the parse but yields
            /// default(SensorType) from ParseEnum, so the return value alone does not show whether
            /// the text matched a name.
            /// </summary>
            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<SensorType>(parser.PropertyValue);
                return true;
            }

            /// <summary>
            /// Treats SensorType.None as the unset state. The defaultValue argument is not
            /// consulted, so any other member counts as set.
            /// </summary>
            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (SensorType)currentValue != SensorType.None;
            }

            /// <summary>
            /// Reads the current value from the owner and copies it by a name round trip through
            /// ToString and ParseEnum. A defined member comes back unchanged. A number with no
            /// name, such as (SensorType)99 when 99 is not declared, prints as "99", matches no
            /// name, and the copy becomes default(SensorType).
            /// </summary>
            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var sensorTypeToCopy = (SensorType)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<SensorType>(sensorTypeToCopy.ToString());
                return true;
            }

            /// <summary>
            /// Both arguments must be non-null, since GetType is called on each. Different runtime
            /// types are unequal, and that check comes before the casts because unboxing to a
            /// different enum type would throw InvalidCastException.
            /// </summary>
            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (SensorType)sourceValue;
                var targetTypedValue = (SensorType)targetValue;
                // Both are SensorType at this point, so the result is plain enum equality on the
                // underlying values.
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// SensorSubType counterpart of the SensorType serializer. SensorSubType.None is its unset
        /// value, and the fallback for an unknown name is default(SensorSubType).
        /// </summary>
        private class SensorSubTypeSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                SensorSubType sensorSubType = (SensorSubType)value;
                generator.WriteValue(sensorSubType.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<SensorSubType>(parser.PropertyValue);
                return true;
            }

            /// <summary>
            /// The defaultValue argument is ignored here too. A property whose declared default is
            /// some member other than None still counts as set when it holds that default.
            /// </summary>
            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (SensorSubType)currentValue != SensorSubType.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                // The value is read from the owner element through the symbol, not passed in. The
                // symbol must therefore resolve to a SensorSubType on that element, or the cast
                // throws.
                var sensorSubTypeToCopy = (SensorSubType)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<SensorSubType>(sensorSubTypeToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (SensorSubType)sourceValue;
                var targetTypedValue = (SensorSubType)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Stores a ScalingType by name, with ScalingType.None treated as unset.
        /// </summary>
        private class ScalingTypeSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            /// <summary>
            /// The text written here must match a declared ScalingType name exactly, including
            /// case, for TryParse to restore the same member later.
            /// </summary>
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ScalingType scaleType = (ScalingType)value;
                generator.WriteValue(scaleType.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<ScalingType>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (ScalingType)currentValue != ScalingType.None;
            }

            /// <summary>
            /// Because the copy goes through the name, copiedValue is a new boxed value of the same
            /// member, not the box stored on the owner.
            /// </summary>
            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var scaleTypeToCopy = (ScalingType)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<ScalingType>(scaleTypeToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ScalingType)sourceValue;
                var targetTypedValue = (ScalingType)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Unit values persist by name. Renaming a Unit member changes the persisted text, and
        /// stored text holding the old name then loads as default(Unit).
        /// </summary>
        private class UnitSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                Unit unit = (Unit)value;
                generator.WriteValue(unit.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<Unit>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (Unit)currentValue != Unit.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                // Same round trip as the other enum copies: a declared Unit comes back as itself,
                // and an undeclared number comes back as default(Unit).
                var unitToCopy = (Unit)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<Unit>(unitToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (Unit)sourceValue;
                var targetTypedValue = (Unit)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// PhysicalMeasurement values persist by name only. Reordering members or changing their
        /// numbers leaves the written text unchanged, but renaming a member does not.
        /// </summary>
        private class PhysicalMeasurementSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                PhysicalMeasurement physicalMeasurement = (PhysicalMeasurement)value;
                generator.WriteValue(physicalMeasurement.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<PhysicalMeasurement>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (PhysicalMeasurement)currentValue != PhysicalMeasurement.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var PhysicalMeasurementToCopy = (PhysicalMeasurement)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<PhysicalMeasurement>(PhysicalMeasurementToCopy.ToString());
                return true;
            }

            /// <summary>
            /// Two boxed PhysicalMeasurement values are equal only when their underlying values
            /// match. A boxed int holding the same number is a different runtime type and compares
            /// unequal.
            /// </summary>
            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (PhysicalMeasurement)sourceValue;
                var targetTypedValue = (PhysicalMeasurement)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// ElectricalOutput serializer on the shared enum pattern, with ElectricalOutput.None as
        /// the unset value.
        /// </summary>
        private class ElectricalOutputSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ElectricalOutput electricalOutput = (ElectricalOutput)value;
                generator.WriteValue(electricalOutput.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<ElectricalOutput>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                // None is the only member treated as unset; every other ElectricalOutput member,
                // including any with value 0 other than None, is reported as set.
                return (ElectricalOutput)currentValue != ElectricalOutput.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var ElectricalOutputToCopy = (ElectricalOutput)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<ElectricalOutput>(ElectricalOutputToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ElectricalOutput)sourceValue;
                var targetTypedValue = (ElectricalOutput)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// ExcitationSource serializer on the shared enum pattern, with ExcitationSource.None as
        /// the unset value.
        /// </summary>
        private class ExcitationSourceSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ExcitationSource excitationSource = (ExcitationSource)value;
                generator.WriteValue(excitationSource.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                // parser.PropertyValue is matched as is, with no trimming. Surrounding whitespace,
                // as in " None", makes the name unrecognized and yields default(ExcitationSource).
                value = ParseEnum<ExcitationSource>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (ExcitationSource)currentValue != ExcitationSource.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var ExcitationSourceToCopy = (ExcitationSource)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<ExcitationSource>(ExcitationSourceToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ExcitationSource)sourceValue;
                var targetTypedValue = (ExcitationSource)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// ExcitationType serializer on the shared enum pattern, with ExcitationType.None as the
        /// unset value.
        /// </summary>
        private class ExcitationTypeSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ExcitationType excitationType = (ExcitationType)value;
                generator.WriteValue(excitationType.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<ExcitationType>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (ExcitationType)currentValue != ExcitationType.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                // The cast expects the owner's stored value for this symbol to be a boxed
                // ExcitationType; a null or differently typed value throws here before any copy is
                // made.
                var ExcitationTypeToCopy = (ExcitationType)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<ExcitationType>(ExcitationTypeToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ExcitationType)sourceValue;
                var targetTypedValue = (ExcitationType)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// RTDType serializer on the shared enum pattern, with RTDType.None as the unset value.
        /// </summary>
        private class RTDTypeSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                RTDType rtdType = (RTDType)value;
                generator.WriteValue(rtdType.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                // A null PropertyValue is not an error here. It matches no declared name and
                // yields default(RTDType), while TryParse still returns true.
                value = ParseEnum<RTDType>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (RTDType)currentValue != RTDType.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var RTDTypeToCopy = (RTDType)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<RTDType>(RTDTypeToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (RTDType)sourceValue;
                var targetTypedValue = (RTDType)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// ThermocoupleScaling serializer on the shared enum pattern, with ThermocoupleScaling.None
        /// as the unset value.
        /// </summary>
        private class ThermocoupleScalingSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ThermocoupleScaling thermocoupleScaling = (ThermocoupleScaling)value;
                generator.WriteValue(thermocoupleScaling.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<ThermocoupleScaling>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                // Whether the property counts as set depends only on the current value, not on the
                // element or symbol passed in.
                return (ThermocoupleScaling)currentValue != ThermocoupleScaling.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var ThermocoupleScalingToCopy = (ThermocoupleScaling)owner.GetPropertyValue(symbol);
                copiedValue = ParseEnum<ThermocoupleScaling>(ThermocoupleScalingToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ThermocoupleScaling)sourceValue;
                var targetTypedValue = (ThermocoupleScaling)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// ResistanceConfiguration serializer on the shared enum pattern, with
        /// ResistanceConfiguration.None as the unset value.
        /// </summary>
        private class ResistanceConfigurationSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                ResistanceConfiguration resistanceConfiguration = (ResistanceConfiguration)value;
                generator.WriteValue(resistanceConfiguration.ToString());
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                value = ParseEnum<ResistanceConfiguration>(parser.PropertyValue);
                return true;
            }

            public override bool IsSet(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element element, object currentValue, object defaultValue)
            {
                return (ResistanceConfiguration)currentValue != ResistanceConfiguration.None;
            }

            public override bool TryDeepCopy(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, Element owner, out object copiedValue)
            {
                var ResistanceConfigurationToCopy = (ResistanceConfiguration)owner.GetPropertyValue(symbol);
                // Name round trip as in the other enum serializers. For a declared member, copying
                // is equivalent to returning the value itself.
                copiedValue = ParseEnum<ResistanceConfiguration>(ResistanceConfigurationToCopy.ToString());
                return true;
            }

            public override bool AreEqual(object sourceValue, object targetValue)
            {
                var sourceType = sourceValue.GetType();
                var targetType = targetValue.GetType();
                if (sourceType != targetType)
                {
                    return false;
                }

                var sourceTypedValue = (ResistanceConfiguration)sourceValue;
                var targetTypedValue = (ResistanceConfiguration)targetValue;
                if (sourceTypedValue != targetTypedValue)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Persists a one-dimensional double array as JSON array text built by JTokenHelper. Only
        /// Generate and TryParse are overridden, so set detection, deep copy and equality come from
        /// BasePropertySerializer rather than from the enum-style logic above.
        /// </summary>
        private class DoubleVectorSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                // A null value is written as the empty array, so null and an empty double[]
                // produce the same text and cannot be told apart after reading.
                double[] data = new double[0];
                if (value != null)
                {
                    // Any non-null value must be a double[]; another type, including a double[,],
                    // makes this cast throw.
                    data = (double[])value;
                }

                string serializedValue = JTokenHelper.ArrayToJsonArray(data);
                generator.WriteValue(serializedValue);
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                // JArray.Parse requires the text to be a JSON array. An object, a bare number or
                // malformed text throws a JsonReaderException rather than making TryParse return
                // false, so the method only ever returns true.
                var jArray = Newtonsoft.Json.Linq.JArray.Parse(parser.PropertyValue);
                // The target type passed here is what tells JTokenHelper to rebuild a double[]
                // from the parsed tokens.
                value = JTokenHelper.JsonArrayToArray(jArray, typeof(double[]));
                return true;
            }
        }

        /// <summary>
        /// Same scheme as the vector serializer for a rectangular double[,]. The rank-2 array and
        /// the double[,] type are what JTokenHelper receives on the write and read sides
        /// respectively.
        /// </summary>
        private class DoubleMatrixSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                // A null value becomes a 0 by 0 matrix, so null and an empty matrix write the same
                // text.
                double[,] data = new double[0, 0];
                if (value != null)
                {
                    // Only a true rank-2 array passes this cast. A jagged double[][] or a
                    // one-dimensional array throws InvalidCastException.
                    data = (double[,])value;
                }

                string serializedValue = JTokenHelper.ArrayToJsonArray(data);
                generator.WriteValue(serializedValue);
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                // Parsing fails with an exception rather than false for text that is not a JSON
                // array, just as in the vector serializer.
                var jArray = Newtonsoft.Json.Linq.JArray.Parse(parser.PropertyValue);
                value = JTokenHelper.JsonArrayToArray(jArray, typeof(double[,]));
                return true;
            }
        }

        /// <summary>
        /// Delegates both directions to SensorLibraryUserProperties, which owns the JSON format.
        /// Generate writes its ToJsonString output and TryParse rebuilds an instance with Create
        /// from that text.
        /// </summary>
        private class UserPropertiesSerializerImplementation : BaseSensorLibraryPropertySerializer
        {
            public override void Generate(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyGenerator generator, object value)
            {
                // Unlike the array serializers there is no substitute for null, so Generate
                // expects a non-null SensorLibraryUserProperties.
                var serializedValue = ((SensorLibraryUserProperties)value).ToJsonString();
                generator.WriteValue(serializedValue);
            }

            public override bool TryParse(NationalInstruments.DynamicProperties.SerializablePropertySymbol symbol, IElementPropertyParser parser, out object value)
            {
                // The method reports true regardless of what Create returns, so any failure inside
                // Create shows up only if Create itself throws.
                value = SensorLibraryUserProperties.Create(parser.PropertyValue);
                return true;
            }
        }
    }
}
