/*
 * Converts between JSON and the numeric arrays and typed values of the sensor model. Writing goes
 * through ArrayToJsonArray, which turns a double vector or matrix into JSON text with a Json.NET
 * writer. Reading goes through JsonArrayToArray, which picks a converter from a type-keyed table
 * that the static constructor fills. MakeMethod hands out closed versions of the private
 * GetValue<T>, so callers can read a JToken as a type known only at run time, and it caches one
 * per type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    internal static class JTokenHelper
    {
        static JTokenHelper()
        {
            // GetValue is found by name with the NonPublic and Static flags, so renaming it or
            // making it public leaves this field null and makes MakeMethod fail.
            _getValueMethodInfo = typeof(JTokenHelper).GetMethod(nameof(GetValue), BindingFlags.NonPublic | BindingFlags.Static);
            // Only these two exact types have converters; JsonArrayToArray rejects every other
            // type, including double arrays of rank three or more.
            _typeJsonArrayToMapper = new Dictionary<Type, Func<JArray, object>>
            {
                    { typeof(double[]), JsonArrayToDoubleVector },
                    { typeof(double[,]), JsonArrayToDoubleMatrix }
            };
        }

        internal static MethodInfo MakeMethod(Type type)
        {
            MethodInfo getValueMethod;
            // The first request for a type builds the closed method and stores it, and later
            // requests get the same MethodInfo back from the cache.
            if (_typeGetValueMethodMapper.TryGetValue(type, out getValueMethod))
            {
                return getValueMethod;
            }

            getValueMethod = _getValueMethodInfo.MakeGenericMethod(type);
            _typeGetValueMethodMapper.Add(type, getValueMethod);
            return getValueMethod;
        }

        // Converts a scalar, 1D array, or 2D array of double into a JSON string.
        internal static string ArrayToJsonArray(Array values)
        {
            // Rank stays 0 for a null array, so null input is written as the JSON literal null.
            int rank = 0;

            if(values != null)
            {
                rank = values.GetRank();
            }

            var stringBuilder = new StringBuilder();

            using (JsonTextWriter jsonWriter = new JsonTextWriter(new StringWriter(stringBuilder, CultureInfo.InvariantCulture)))
            {
                switch (rank)
                {
                    case 0:
                        jsonWriter.WriteNull();
                        break;
                    case 1:
                        jsonWriter.WriteStartArray();
                        // Each element goes through WriteValue(object), so a vector of doubles
                        // becomes a flat array of numbers.
                        foreach (object value in values)
                        {
                            jsonWriter.WriteValue(value);
                        }
                        jsonWriter.WriteEndArray();
                        break;
                    case 2:
                        // Rank 2 input must be a double[,]; any other element type fails this
                        // cast.
                        double[,] result = (double[,])values;
                        // An array with no rows is written as [[]] so the text still has a nested,
                        // matrix shape; JsonArrayToDoubleMatrix reads that back as a 0×0 matrix,
                        // because its single row is empty.
                        if (result.GetLength(0) == 0)
                        {
                            jsonWriter.WriteStartArray();
                            jsonWriter.WriteStartArray();
                            jsonWriter.WriteEndArray();
                            jsonWriter.WriteEndArray();
                        }
                        else
                        {
                            jsonWriter.WriteStartArray();
                            // Rows are written in order, one inner array per row: a 2×3 matrix
                            // gives an outer array of two inner arrays of three numbers each, and
                            // a 3×0 matrix gives [[],[],[]].
                            for (int i = 0; i < result.GetLength(0); i++)
                            {
                                jsonWriter.WriteStartArray();
                                for (int j = 0; j < result.GetLength(1); j++)
                                {
                                    jsonWriter.WriteValue(result[i, j]);
                                }
                                jsonWriter.WriteEndArray();
                            }
                            jsonWriter.WriteEndArray();
                        }
                        break;
                    default:
                        // Ranks above 2 are written as an empty array.
                        jsonWriter.WriteStartArray();
                        jsonWriter.WriteEndArray();
                        break;
                }
            }
            return stringBuilder.ToString();
        }

        // Converts a Json Array to a constant vector or matrix.
        internal static object JsonArrayToArray(JArray jsonArray, Type type)
        {
            Func<JArray, object> jsonArrayToMapper = null;
            // Lookup is by exact type, so the converter table alone decides which array shapes can
            // be read.
            if (!_typeJsonArrayToMapper.TryGetValue(type, out jsonArrayToMapper))
            {
                throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorUnsupportedArrayType, type.Name));
            }

            return jsonArrayToMapper(jsonArray);
        }

        internal static bool IsDoubleVectorOrMatrix(Type type)
        {
            // True for an array of doubles of any rank; a jagged double[][] is false because its
            // element type is double[].
            if (!type.IsArray)
            {
                return false;
            }

            if (typeof(double) != type.GetElementType())
            {
                return false;
            }

            return true;
        }

        private static object JsonArrayToDoubleVector(JArray jsonArray)
        {
            return jsonArray.Values<double>().ToArray();
        }

        private static object JsonArrayToDoubleMatrix(JArray jsonArray)
        {
            // An empty outer array yields a 0×0 matrix.
            int outerCount = jsonArray.Children().Count();
            if (outerCount == 0)
            {
                return new double[0, 0];
            }

            // The column count comes from the first row only, and an empty first row gives 0×0
            // whatever the other rows hold; for [[1,2],[3,4],[5,6]] this gives 3 rows and 2
            // columns, filled row by row.
            int innerCount = jsonArray.Children().First().Values<double>().Count();
            if (innerCount == 0)
            {
                return new double[0, 0];
            }

            double[,] result = new double[outerCount, innerCount];

            int outerCounter = 0;
            foreach (var row in jsonArray.Children())
            {
                int innerCounter = 0;
                foreach (double value in row.Values<double>())
                {
                    result[outerCounter, innerCounter] = value;
                    innerCounter++;
                }
                outerCounter++;
            }

            return result;
        }

        private static T GetValue<T>(JToken token)
        {
            // Enum values are read as int and unboxed to T, which matches enums whose underlying
            // type is int.
            if (typeof(T).IsEnum)
            {
                return (T)(object)token.Value<int>();
            }

            return token.Value<T>();
        }

        private static readonly MethodInfo _getValueMethodInfo;
        private static readonly Dictionary<Type, MethodInfo> _typeGetValueMethodMapper = new Dictionary<Type, MethodInfo>();
        private static readonly Dictionary<Type, Func<JArray, object>> _typeJsonArrayToMapper;
    }
}
