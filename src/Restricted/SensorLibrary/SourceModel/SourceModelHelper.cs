/*
 * Helpers for the sensor library's source model that search, clone and name sensors and sensor
 * collections, and that prepare and check file names. Position and ancestry come from casting
 * sensors to Element and reading its Components and Owner links, so the objects passed in must be
 * Element instances. Both GetUniqueName overloads share one default-name table and one regex-based
 * numbering scheme. The file helpers go through LongPath and LongPathFile and turn their failures
 * into SensorLibraryException.
 */
using NationalInstruments.Core;
using NationalInstruments.Core.IO;
using NationalInstruments.SourceModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    internal static class SourceModelHelper
    {
        /// <summary>
        /// The {0} slot receives the escaped base name, so "Sensor" matches "Sensor", "Sensor 2"
        /// and "Sensor 10", but not "Sensor A".
        /// </summary>
        private const string DefaultNamePattern = "^({0})([ 0-9]*)$";
        private const string DefaultNameFormat = "{0} {1}";
        private const string CopyNamePostfix = "Copy";
        private const string CopyNamePostfixFormat = "{0} {1}";
        /// <summary>
        /// This uses a 12-hour clock (hh) followed by an AM or PM designator (tt), with underscores
        /// in place of separators that are not allowed in file names.
        /// </summary>
        private const string DateTimeFormat = "MM_dd_yyyy__hh_mm_ss_tt";

        /// <summary>
        /// This maps an interface type to the localized base name used for new items of that type.
        /// </summary>
        private static readonly Dictionary<Type, string> _typeDefaultNameMapping = new Dictionary<Type, string>()
        {
            {typeof(ISensorCollection), LocalizedStrings.NewSensorGroupDefaultName},
            {typeof(ISensor), LocalizedStrings.NewSensorDefaultName},
        };

        internal static int GetIndexSensor(this ISensorCollection sensorCollection, ISensor sensor)
        {
            // The sensor must also be an Element, otherwise this cast throws.
            var element = (Element)sensor;

            return ((Element)sensorCollection).Components.IndexOf(element);
        }

        internal static bool ContainsSensor(this ISensorCollection sensorCollection, ISensor sensor)
        {
            if (sensor == null)
            {
                return false;
            }

            // Only the direct children are compared. For nested groups, the search is passed on to
            // that collection's own Contains.
            foreach (var subSensor in sensorCollection.SubSensorCollection)
            {
                if (Equals(subSensor, sensor))
                {
                    return true;
                }

                ISensorCollection collection = subSensor as ISensorCollection;
                if (collection != null)
                {
                    if (collection.Contains(sensor))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static ISensorCollection Clone(this ISensorCollection sensorCollection, Func<ISensorCollection> sensorCollectionCreator)
        {
            // The creator supplies the new, empty collection. Only the name and the child sensors
            // are then copied into it.
            var cloned = sensorCollectionCreator();

            cloned.Name = sensorCollection.Name;
            foreach (var sensor in sensorCollection.SubSensorCollection)
            {
                // Each child is copied through its own Clone, so a nested group is copied by that
                // group's implementation.
                ISensor clonedSensor = (ISensor)sensor.Clone();
                cloned.Add(clonedSensor);
            }
            return cloned;
        }

        /// <summary>
        /// Gets the qualified name of the <paramref name="sensor"/>.
        /// </summary>
        internal static QualifiedName GetQualifiedName(this ISensor sensor)
        {
            QualifiedName qualifiedName = default(QualifiedName);

            // A null sensor yields the default QualifiedName instead of throwing.
            if (sensor == null)
            {
                return qualifiedName;
            }
            List<string> parentsName = new List<string>();
            parentsName.Add(sensor.Name);

            Element element = (Element) sensor;
            // The walk climbs the Owner chain and stops at the root or at a SourceFile. Every
            // owner passed along the way must implement ISensor. Example: sensor "T1" inside group
            // "Temps" inside a file collects ["T1", "Temps"], which the reverse turns into
            // ["Temps", "T1"].
            while (element.Owner != null && !(element.Owner is SourceFile))
            {
                element = element.Owner;
                parentsName.Add(((ISensor) element).Name);
            }
            parentsName.Reverse();

            return new QualifiedName(parentsName);
        }

        internal static string GetUniqueName(ISensorCollection sensorCollection, Type type)
        {
            string defaultName = String.Empty;
            if (!_typeDefaultNameMapping.TryGetValue(type, out defaultName))
            {
                // A type with no entry in the table gets the literal base name "???".
                defaultName = "???";
            }
            return GetUniqueName(sensorCollection, defaultName);
        }

        internal static string GetUniqueName(ISensorCollection sensorCollection, string defaultName)
        {
            string pattern = GetNamePattern(defaultName);
            // The regex is anchored, so only the base name followed by spaces and digits matches.
            // Group 2 captures the trailing spaces and digits.
            Regex regex = new Regex(String.Format(CultureInfo.InvariantCulture, DefaultNamePattern, pattern));

            List<int> numbers = new List<int>();
            foreach (var sensor in sensorCollection.SubSensorCollection)
            {
                Match match = regex.Match(sensor.Name);
                // A bare base name leaves group 2 empty. TryParse then fails and stores 0, so that
                // name occupies slot 0, while " 3" parses to 3.
                if (match.Success && 3 == match.Groups.Count)
                {
                    int value;
                    Int32.TryParse(match.Groups[2].Value, out value);
                    numbers.Add(value);
                }
            }
            // If no sibling uses the base name, the plain name is free.
            if (!numbers.Any())
            {
                return defaultName;
            }
            numbers.Sort();
            // This finds the smallest positive number that no sibling uses. Example: "Sensor",
            // "Sensor 1" and "Sensor 3" give [0, 1, 3]; the range 1..4 minus these leaves 2 and 4,
            // so the result is "Sensor 2". A lone "Sensor" gives [0], so the result is "Sensor 1".
            int lowestIndex = Enumerable.Range(1, numbers.Last() + 1).Except(numbers).FirstOrDefault();
            if (lowestIndex == 0)
            {
                // If the range yields nothing, the name falls back to one past the highest number
                // in use.
                return string.Format(CultureInfo.InvariantCulture, DefaultNameFormat, defaultName, numbers.Last() + 1);
            }

            return string.Format(CultureInfo.InvariantCulture, DefaultNameFormat, defaultName, lowestIndex);
        }

        internal static string GetCopyName(this ISensor sensor)
        {
            // Surrounding whitespace is trimmed first, so "  Probe " becomes "Probe Copy".
            return string.Format(CultureInfo.InvariantCulture, CopyNamePostfixFormat, sensor.Name.Trim(), CopyNamePostfix);
        }

        internal static string AttachCurrentUtcDate(string fileName)
        {
            // Null or empty input returns an empty string instead of a path.
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            var directoryName = LongPath.GetDirectoryName(fileName);
            var name = LongPath.GetFileNameWithoutExtension(fileName);
            var extension = LongPath.GetExtension(fileName);
            var utcNow = DateTime.UtcNow;
            var time = utcNow.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            // The timestamp goes between the base name and the extension, so "dir\log.csv" becomes
            // "dir\log_<time>.csv" and keeps its folder.
            var fileNameTime = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name, time);
            if (!string.IsNullOrEmpty(extension))
            {
                fileNameTime += extension;
            }
            return LongPath.Combine(directoryName, fileNameTime);
        }

        internal static string GetValidPath(string path)
        {
            var invalidPathChars = new string(LongPath.GetInvalidPathChars());
            var cleanedPath = path;
            // Each invalid character is removed from every place it appears. Nothing is escaped or
            // replaced with another character.
            invalidPathChars.SafeForEach(
                 c => { cleanedPath = cleanedPath.Replace(c.ToString(CultureInfo.InvariantCulture), string.Empty); });
            return cleanedPath;
        }

        internal static string GetValidFileName(string fileName)
        {
            var invalidFileNameChars = new string(LongPath.GetInvalidFileNameChars());
            var cleanedFileName = fileName;
            // This works like GetValidPath but uses the stricter file-name character set, so
            // separators such as slashes are removed as well.
            invalidFileNameChars.SafeForEach(
                 c => { cleanedFileName = cleanedFileName.Replace(c.ToString(CultureInfo.InvariantCulture), string.Empty); });
            return cleanedFileName;
        }

        internal static void CheckFile(string fileName, bool fileHasToExists, bool writeOperation)
        {
            bool fileExists;
            try
            {
                // Any of the exceptions caught below, if thrown by the check, is re-thrown as a
                // SensorLibraryException. The security, access and path-length errors keep their
                // original message.
                fileExists = LongPathFile.CheckFile(fileName);
            }
            catch (SecurityException ex)
            {
                throw new SensorLibraryException(ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new SensorLibraryException(ex.Message);
            }
            catch (PathTooLongException ex)
            {
                throw new SensorLibraryException(ex.Message);
            }
            catch (ArgumentException)
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingFileName);
            }

            // The existence rule is checked first. For a write, the read-only test runs only on a
            // file that already exists, because a new file can still be created.
            if (fileHasToExists && !fileExists)
            {
                throw new SensorLibraryException(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorFileDoesNotExists, fileName));
            }
            if (writeOperation)
            {
                if (fileExists && LongPathFile.IsReadOnly(fileName))
                {
                    throw new SensorLibraryException(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorExportFileIsReadonly, fileName));
                }
            }
        }

        #region Private methods

        /// <summary>
        /// Escapes every regex metacharacter in the text, so the name is matched literally.
        /// </summary>
        private static string GetNamePattern(string text)
        {
            return Regex.Escape(text);
        }

        #endregion
    }
}
