using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.Core.IO;
using NationalInstruments.SourceModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.SourceModel
{
    /// <summary>
    /// This class provides a high level interface for accessing the Skyline Sensor API. Use this class to create, add, remove, import and export sensors.
    /// In this context a sensor is a Sensor, Sensor Collection or Sensor Template.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ISensorLibrary))]
    internal sealed class SensorLibrary : ISensorLibrary
    {
        /// <summary>
        /// Built-in sensor templates scope.
        /// </summary>
        private const string BuiltInSensorsRootScopeName = "BuiltInSensorTemplates";

        /// <summary>
        /// Custom sensor templates scope.
        /// Custom sensors are additional sensors that users can import, create and remove.
        /// </summary>
        private const string CustomSensorsRootScopeName = "CustomSensorTemplates";

        /// <summary>
        /// Temporary scope for exporting sensors.
        /// </summary>
        private const string ExportSensorRootScopeName = "ExportedSensorTemplates";

        private readonly ICompositionHost _host;
        private readonly SourceFile _builtInSensorTemplatesSourceFile;
        private readonly SourceFile _customSensorTemplatesSourceFile;
        private readonly List<ISensorContainerFactory> _containerFactories = new List<ISensorContainerFactory>();

        /// <summary>
        /// Initializes the Sensor Library.
        /// </summary>
        /// <param name="host">The composition host.</param>
        /// <param name="containerFactoryCollection">The container factory.</param>
        [ImportingConstructor]
        public SensorLibrary(
            ICompositionHost host,
            [ImportMany] IEnumerable<ISensorContainerFactory> containerFactoryCollection)
        {
            _host = host;
            _builtInSensorTemplatesSourceFile = CreateAndInitializeSourceFile(_host, BuiltInSensorsRootScopeName);
            _customSensorTemplatesSourceFile = CreateAndInitializeSourceFile(_host, CustomSensorsRootScopeName);
            // The factories are copied once. Factories composed later are not seen by
            // TryGetFactory.
            _containerFactories.AddRange(containerFactoryCollection);
        }

        #region ISensorLibrary Members
        /// <inheritdoc/>
        public string BuiltInSensorsRootScope
        {
            get { return BuiltInSensorsRootScopeName; }
        }

        /// <inheritdoc/>
        public string CustomSensorsRootScope
        {
            get { return CustomSensorsRootScopeName; }
        }

        /// <inheritdoc/>
        public IEnumerable<ISensor> GetSensorCollection(string rootScope)
        {
            if (BuiltInSensorsRootScopeName == rootScope)
            {
                return BuiltInSensorCollection;
            }
            else if (CustomSensorsRootScopeName == rootScope)
            {
                return CustomSensorCollection;
            }
            else
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingRootScope);
            }
        }

        /// <inheritdoc/>
        public ITransactionManager GetTransactionManager(string rootScope)
        {
            if (BuiltInSensorsRootScopeName == rootScope)
            {
                return _builtInSensorTemplatesSourceFile.TransactionManager;
            }
            else if (CustomSensorsRootScopeName == rootScope)
            {
                return _customSensorTemplatesSourceFile.TransactionManager;
            }
            else
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingRootScope);
            }
        }

        /// <inheritdoc/>
        public ISensor CreateSensor(QualifiedName fullName, string sensorType, string sensorSubType)
        {
            ISensor givenSensor = null;

            return CreateIfNecessaryAndAddSensor(fullName, sensorType, sensorSubType, givenSensor);
        }

        /// <inheritdoc/>
        public ISensor TryGetSensor(QualifiedName name)
        {
            SourceFile sourceFile;
            IEnumerable<ISensor> sensorCollection;

            return TryGetSensor(name, out sourceFile, out sensorCollection);
        }

        /// <inheritdoc/>
        public void RemoveSensor(QualifiedName name)
        {
            SourceFile sourceFile;
            IEnumerable<ISensor> sensorCollection;
            GetSourceFileRootCollection(name, out sourceFile, out sensorCollection);
            var scopes = name.Identifiers.Skip(1);

            // The name has to contain at least one identifier after the root scope.
            if (!scopes.Any())
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingScopeAndOrName);
            }

            var sensorCollectionOrSensor = sensorCollection.FirstOrDefault(s => scopes.First() == s.Name);
            if (sensorCollectionOrSensor == null)
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingSensorCollectionOrSensor);
            }

            scopes = scopes.Skip(1);
            // A single identifier after the root means the sensor sits directly under the root
            // definition, so it is removed there.
            if (!scopes.Any())
            {
                SensorLibraryDefinitionAction(
                    sourceFile,
                    sensorCollectionOrSensor,
                    (sld, s) => sld.Remove(s));
            }
            else
            {
                RemoveSensor(sourceFile, scopes, sensorCollectionOrSensor);
            }
        }

        /// <inheritdoc/>
        public ISensorCollection GetCollectionForSensor(ISensor sensor)
        {
            // A plain sensor gives null here instead of an exception.
            return sensor as ISensorCollection;
        }

        /// <inheritdoc/>
        public ISensorContainer GetContainerForSensor(ISensor sensor)
        {
            // This is a direct cast, so it throws InvalidCastException when the sensor is not a
            // container. A collection is one such case.
            return (ISensorContainer)sensor;
        }

        /// <inheritdoc/>
        public ISensor GetSensorForContainer(ISensorContainer sensorContainer)
        {
            return (ISensor)sensorContainer;
        }

        /// <inheritdoc/>
        public ISensorTemplate GetTemplateForSensor(ISensor sensor)
        {
            return GetContainerForSensor(sensor).SensorTemplate;
        }

        /// <inheritdoc/>
        public void ExportSensor(QualifiedName fullName, string fileName)
        {
            SourceFile sourceFile;
            IEnumerable<ISensor> sensorCollection;

            var sensor = this.TryGetSensor(fullName, out sourceFile, out sensorCollection);

            if (sensor == null)
            {
                throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorSensorNotAvailable, fullName.ToString()));
            }

            bool checkExtension = false;
            bool checkExistence = true;
            // The target file name gets an existence check but no extension check. For import it
            // is the other way round.
            SourceModelHelper.CheckFile(fileName, checkExtension, checkExistence);

            var element = (Element)sensor;
            var collection = (ISensorCollection)element.Owner;

            // A sensor belongs to one owner at a time, so it is detached from its library
            // collection before it is added to the export definition. The rollbacks at the end of
            // the method put it back.
            using (var trans = sourceFile.TransactionManager.BeginTransaction("Remove sensor", TransactionPurpose.Implicit))
            {
                collection.Remove((ISensor)element);
                trans.Commit();
            }

            // A fresh source file is built for every export. Only its definition holds the sensor,
            // so the saved file contains exactly that one sensor.
            var exportSourceFile = CreateAndInitializeSourceFile(_host, ExportSensorRootScopeName);
            var definition = (SensorLibraryDefinition)exportSourceFile.Components.First();
            using (var trans = exportSourceFile.TransactionManager.BeginTransaction("Add Sensor Template", TransactionPurpose.Implicit))
            {
                definition.Add((ISensor)element);
                trans.Commit();
            }

            try
            {
                SaveContent(exportSourceFile, fileName);
            }
            finally
            {
                // Undo the export copy first, then the removal from the library, so the sensor goes
                // back under its original owner, also when the save fails. Each rollback reverts
                // only the most recent committed transaction of its own source file.
                exportSourceFile.TransactionManager.RollbackLastCommittedTransaction();
                sourceFile.TransactionManager.RollbackLastCommittedTransaction();
            }
        }

        /// <inheritdoc/>
        public ISensor ImportSensor(string fileName, QualifiedName fullName)
        {
            SourceFile sourceFile;
            IEnumerable<ISensor> root;
            var sensor = this.TryGetSensor(fullName, out sourceFile, out root);

            // Import never overwrites. An existing sensor with the same full name raises an
            // exception.
            if (sensor != null)
            {
                throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorSensorAlreadyExists, fullName.ToString()));
            }

            bool checkExtension = true;
            bool checkExistence = false;
            SourceModelHelper.CheckFile(fileName, checkExtension, checkExistence);

            var importSourceFile = SourceFile.Create(new ElementCreateInfo(_host));
            LoadContent(importSourceFile, fileName);

            var definition = importSourceFile.Components.FirstOrDefault() as SensorLibraryDefinition;
            if (definition == null)
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorImportFileHasWrongFileFormat);
            }

            // An import file must hold exactly one top-level sensor or collection. Zero or several
            // entries are rejected.
            if (!definition.SubSensorCollection.HasExactly(1))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorImportFileNullOrMoreSensors);
            }

            var importSensor = definition.SubSensorCollection.First();
            // The imported sensor is detached from the temporary import definition so that it has
            // no owner when it is added to the target collection.
            using (var trans = importSourceFile.TransactionManager.BeginTransaction("Remove Sensor Template", TransactionPurpose.Implicit))
            {
                definition.Remove(importSensor);
                trans.Commit();
            }

            var sensorType = string.Empty;
            var sensorSubType = string.Empty;
            // Empty type strings are passed because a given sensor skips the factory lookup. Only
            // CreateSensor goes through a factory.
            CreateIfNecessaryAndAddSensor(fullName, sensorType, sensorSubType, importSensor);

            return importSensor;
        }

        #endregion

        /// <summary>
        /// Gets the built-in sensors root collection.
        /// </summary>
        private IEnumerable<ISensor> BuiltInSensorCollection
        {
            get { return ((SensorLibraryDefinition)_builtInSensorTemplatesSourceFile.Components.First()).SubSensorCollection; }
        }

        /// <summary>
        /// Gets the custom sensors root collection.
        /// </summary>
        private IEnumerable<ISensor> CustomSensorCollection
        {
            get { return ((SensorLibraryDefinition)_customSensorTemplatesSourceFile.Components.First()).SubSensorCollection; }
        }

        #region internal functions

        /// <summary>
        /// Adds the built in and custom sensors into the source file.
        /// </summary>
        /// <param name="builtInSensorTemplates">The built-in sensors root collection.</param>
        /// <param name="customSensorTemplates">The custom sensors root collection.</param>
        internal void AddContent(ISensorCollection builtInSensorTemplates, ISensorCollection customSensorTemplates)
        {
            SensorLibraryDefinitionAction(
                _builtInSensorTemplatesSourceFile,
                builtInSensorTemplates,
                (sld, s) => sld.Add(s));

            SensorLibraryDefinitionAction(
                _customSensorTemplatesSourceFile,
                customSensorTemplates,
                (sld, s) => sld.Add(s));
        }
        
        /// <summary>
        /// Save the sensors to the respective sensor templates file.
        /// </summary>
        /// <param name="builtInSensorTemplatesFileName">Built-in sensor templates file name.</param>
        /// <param name="customSensorTemplatesFileName">custom sensor templates file name.</param>
        internal void Save(string builtInSensorTemplatesFileName, string customSensorTemplatesFileName)
        {
            SaveContent(_builtInSensorTemplatesSourceFile, builtInSensorTemplatesFileName);
            SaveContent(_customSensorTemplatesSourceFile, customSensorTemplatesFileName);
        }

        /// <summary>
        /// Create sensor container.
        /// </summary>
        /// <param name="name">The sensor name.</param>
        /// <param name="sensorType">Sensor type.</param>
        /// <param name="sensorSubType">Sensor sub type.</param>
        /// <returns>The new sensor container.</returns>
        internal ISensorContainer CreateSensorContainer(string name, string sensorType, string sensorSubType)
        {
            ISensorContainerFactory factory;
            if (!TryGetFactory(sensorType, out factory))
            {
                throw new SensorLibraryException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ErrorUnsupportedSensorType, sensorType));
            }

            return factory.Create(_host, name, sensorType, sensorSubType);
        }

        /// <summary>
        /// Create a sensor container from a sensor template json string.
        /// </summary>
        /// <param name="sensorTemplateAsJson">Sensor template as Json string.</param>
        /// <returns>The new sensor container.</returns>
        internal ISensorContainer CreateSensorContainer(string sensorTemplateAsJson)
        {
            // SensorTemplate.Create parses the JSON, so malformed input fails before any container
            // is created.
            ISensorTemplate template = SensorTemplate.Create(sensorTemplateAsJson);

            var container = SensorContainer.Create(new ElementCreateInfo(_host));
            container.SetNewSensorTemplate(template);

            return container;
        }

        /// <summary>
        /// Create a new sensor collection.
        /// </summary>
        /// <param name="name">The collection name.</param>
        /// <returns>The new sensor collection.</returns>
        internal ISensorCollection CreateSensorCollection(string name)
        {
            var result = SensorCollection.Create(new ElementCreateInfo(_host));
            result.Name = name;

            return result;
        }

        #endregion

        /// <summary>
        /// Creates the new tree containing a <see cref="SensorLibraryDefinition"/> with a sensor collection name.
        /// </summary>
        /// <param name="host">The composition host.</param>
        /// <param name="name">The sensor collection name.</param>
        /// <returns> A new tree with the definition. </returns>
        private static SourceFile CreateAndInitializeSourceFile(ICompositionHost host, string name)
        {
            var info = new ElementCreateInfo(host);
            var sourceFile = SourceFile.Create(info);
            var sensorLibraryDefinition = SensorLibraryDefinition.Create(info);
            sensorLibraryDefinition.Name = name;
            // TransactionPurpose.DerivedValueUpdate is used here, whereas the changes made later
            // use Implicit.
            using (var trans = sourceFile.TransactionManager.BeginTransaction("Add Sensor Library Defintion", TransactionPurpose.DerivedValueUpdate))
            {
                sourceFile.AddDefinition(sensorLibraryDefinition);

                trans.Commit();
            }

            // DiscardAllTransactions clears the undo history, so the initial definition cannot be
            // rolled back. The first RollbackLastCommittedTransaction in ExportSensor therefore
            // undoes the export add, not this setup.
            sourceFile.TransactionManager.DiscardAllTransactions();
            return sourceFile;
        }

        /// <summary>
        /// Invokes the given <paramref name="action"/> with the parameters <paramref name="sensorCollection"/> and <paramref name="sensor"/>.
        /// </summary>
        /// <param name="sourceFile">The owning <see cref="SourceFile"/> of the <see cref="SensorCollection"/>.</param>
        /// <param name="sensorCollection">The <see cref="SensorCollection"/>.</param>
        /// <param name="sensor">The <see cref="ISensor"/>.</param>
        /// <param name="action">The action that should be invoked with the parameters <paramref name="sensorCollection"/> and <paramref name="sensor"/>.</param>
        private static void SensorCollectionAction(
            SourceFile sourceFile,
            ISensorCollection sensorCollection,
            ISensor sensor,
            Action<ISensorCollection, ISensor> action)
        {
            action(sensorCollection, sensor);
        }

        /// <summary>
        /// Invokes the given <paramref name="action"/> with the parameters <paramref name="sensorCollectionOrSensor"/>.
        /// </summary>
        /// <param name="sourceFile">The owning <see cref="SourceFile"/> of the <paramref name="sensorCollectionOrSensor"/>.</param>
        /// <param name="sensorCollectionOrSensor">The <see cref="ISensor"/> or <see cref="ISensorCollection"/>.</param>
        /// <param name="action">The action that should be invoked with the parameters <paramref name="sensorCollectionOrSensor"/>.</param>
        private static void SensorLibraryDefinitionAction(
            SourceFile sourceFile,
            ISensor sensorCollectionOrSensor,
            Action<SensorLibraryDefinition, ISensor> action)
        {
            // A null sensor is skipped silently. AddContent relies on this when a collection is
            // passed as null.
            if (sensorCollectionOrSensor == null)
            {
                return;
            }

            // Every source file built by CreateAndInitializeSourceFile has one
            // SensorLibraryDefinition, and it is the first component.
            var sensorLibraryDefinition = (SensorLibraryDefinition)sourceFile.Components.First();
            action(sensorLibraryDefinition, sensorCollectionOrSensor);
        }

        /// <summary>
        /// Saves the source file to the given file.
        /// </summary>
        /// <param name="sourceFile">The <see cref="SourceFile"/> to save.</param>
        /// <param name="sensorTemplatesFileName">The filename to where the sensor should be saved.</param>
        private static void SaveContent(SourceFile sourceFile, string sensorTemplatesFileName)
        {
            // FileMode.Create truncates an existing file, so every save replaces the previous
            // contents.
            using (var stream = LongPathFile.Open(sensorTemplatesFileName, FileMode.Create))
            {
                sourceFile.Save(stream);
            }
        }

        /// <summary>
        /// Loads the given file into the <paramref name="sourceFile"/>.
        /// </summary>
        /// <param name="sourceFile">The <see cref="SourceFile"/> in which the sensor file should be loaded.</param>
        /// <param name="sensorTemplatesFileName">The path to file which should be loaded.</param>
        private static void LoadContent(SourceFile sourceFile, string sensorTemplatesFileName)
        {
            using (var stream = LongPathFile.OpenRead(sensorTemplatesFileName))
            {
                sourceFile.LoadSynchronously(stream, new NationalInstruments.SourceModel.ModelParserOptions());
            }
        }

        /// <summary>
        /// Walks the remaining scopes down through nested collections. The result is null if a
        /// scope names a non-collection or a name is missing. With no scopes left, the current node
        /// is returned even if it is null.
        /// </summary>
        private static ISensor TryGetSensor(IEnumerable<string> scopes, ISensor sensor)
        {
            if (!scopes.Any())
            {
                return sensor;
            }

            var sensorCollection = sensor as ISensorCollection;
            if (sensorCollection == null)
            {
                return null;
            }

            var name = scopes.First();
            var collectionOrSensor = sensorCollection.SubSensorCollection.FirstOrDefault(s => name == s.Name);
            // collectionOrSensor may be null here. The recursive call returns it unchanged only
            // when no scopes remain; otherwise the null cast gives null.
            return TryGetSensor(scopes.Skip(1), collectionOrSensor);
        }

        private static void RemoveSensor(
            SourceFile sourceFile,
            IEnumerable<string> scopes,
            ISensor sensor)
        {
            var name = scopes.First();
            var collection = sensor as ISensorCollection;
            // A name can only continue below a collection.
            if (collection == null)
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingSensorCollectionOrSensor);
            }

            var sensorCollectionOrSensor = collection.SubSensorCollection.FirstOrDefault(s => name == s.Name);
            if (sensorCollectionOrSensor == null)
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingSensorCollectionOrSensor);
            }

            scopes = scopes.Skip(1);
            if (!scopes.Any())
            {
                // The target is removed from its direct parent collection, which is not
                // necessarily the root definition.
                SensorCollectionAction(
                    sourceFile,
                    collection,
                    sensorCollectionOrSensor,
                    (sc, s) => sc.Remove(s));
            }
            else
            {
                RemoveSensor(sourceFile, scopes, sensorCollectionOrSensor);
            }
        }

        /// <summary>
        /// Tries to get the sensor from the source file by the given QualifiedName.
        /// </summary>
        /// <param name="name">The QualifiedName.</param>
        /// <param name="sourceFile">The output parameter. The sourceFile which contains the sensor if found.</param>
        /// <param name="sensorCollection">The output parameter. The sensor collection which contains the sensor if found.</param>
        /// <returns>The Sensor if found or null.</returns>
        private ISensor TryGetSensor(QualifiedName name, out SourceFile sourceFile, out IEnumerable<ISensor> sensorCollection)
        {
            sourceFile = null;
            sensorCollection = null;
            try
            {
                // An unknown or empty root scope gives null here instead of an exception. Direct
                // callers of GetSourceFileRootCollection still throw.
                GetSourceFileRootCollection(name, out sourceFile, out sensorCollection);
            }
            catch (SensorLibraryException)
            {
                return null;
            }

            var scopes = name.Identifiers.Skip(1);
            // A name made of only the root scope never refers to a sensor.
            if (!scopes.Any())
            {
                return null;
            }

            var result = sensorCollection.FirstOrDefault(s => scopes.First() == s.Name);
            return TryGetSensor(scopes.Skip(1), result);
        }

        /// <summary>
        /// Gets or creates if neccessary the sensor collection by the given scopes.
        /// </summary>
        /// <param name="sourceFile">The parent sourceFile.</param>
        /// <param name="scopes">The scopes for this collection.</param>
        /// <param name="sensorCollection">The sensor collection.</param>
        /// <returns>The desired <see cref="ISensorCollection"/>.</returns>
        private ISensorCollection GetSensorCollection(
            SourceFile sourceFile,
            IEnumerable<string> scopes,
            ISensorCollection sensorCollection)
        {
            // Recursion ends when no scopes remain. The innermost collection reached so far is
            // returned.
            if (!scopes.Any())
            {
                return sensorCollection;
            }

            var currentScope = scopes.First();

            // Lookup and creation happen one level at a time, so any missing part of the path gets
            // created.
            var collection = sensorCollection.SubSensorCollection.OfType<ISensorCollection>()
                .FirstOrDefault(sc => currentScope == sc.Name);

            if (collection == null)
            {
                collection = CreateSensorCollection(currentScope);
                SensorCollectionAction(sourceFile, sensorCollection, collection, (sc, s) => sc.Add(s));
            }

            var newScope = scopes.Skip(1);
            return GetSensorCollection(sourceFile, newScope, collection);
        }

        /// <summary>
        /// Tries to get a <see cref="ISensorContainerFactory"/> for the given sensor type.
        /// </summary>
        /// <param name="sensorType">A string which specifies the sensor type.</param>
        /// <param name="sensorContainerFactory">The parameter for the sensor container factory.</param>
        /// <returns>True for success, otherwise false.</returns>
        private bool TryGetFactory(string sensorType, out ISensorContainerFactory sensorContainerFactory)
        {
            sensorContainerFactory = null;

            foreach (var factory in _containerFactories)
            {
                foreach (var collectionOfTypes in factory.SensorTypeCollection)
                {
                    // Types match ignoring case. The first factory in import order that lists the
                    // type wins, even if later factories list it as well.
                    if (collectionOfTypes.Equals(sensorType, StringComparison.OrdinalIgnoreCase))
                    {
                        sensorContainerFactory = factory;
                        return true;
                    }
                }
            }

            return false;
        }

        private void GetSourceFileRootCollectionName(
            QualifiedName fullName,
            out SourceFile sourceFile,
            out IEnumerable<ISensor> sensorCollection,
            out string sensorTemplateName)
        {
            sourceFile = null;
            sensorCollection = null;
            // The last identifier becomes the name of the sensor template. An empty value is
            // rejected before the scope count is checked.
            sensorTemplateName = fullName.Last;

            if (string.IsNullOrEmpty(sensorTemplateName))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingName);
            }

            // At least two identifiers are needed, the root scope and the sensor name.
            if (fullName.Identifiers.HasFewerThan(2))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingScope);
            }

            GetSourceFileRootCollection(fullName, out sourceFile, out sensorCollection);
        }
         
        private void GetSourceFileRootCollection(
            QualifiedName fullName,
            out SourceFile sourceFile,
            out IEnumerable<ISensor> sensorCollection)
        {
            sourceFile = null;
            sensorCollection = null;
            var rootScope = fullName.First;

            if (string.IsNullOrEmpty(rootScope))
            {
                throw new SensorLibraryException(LocalizedStrings.ErrorMissingRootScope);
            }

            if (BuiltInSensorsRootScopeName == rootScope)
            {
                sourceFile = this._builtInSensorTemplatesSourceFile;
                sensorCollection = BuiltInSensorCollection;
            }
            else if (CustomSensorsRootScopeName == rootScope)
            {
                sourceFile = this._customSensorTemplatesSourceFile;
                sensorCollection = CustomSensorCollection;
            }
            else
            {
                // Only the two root scopes held in source files are accepted. The export scope is
                // not one of them.
                throw new SensorLibraryException(LocalizedStrings.ErrorUnknowRootScope);
            }
        }

        private ISensor CreateIfNecessaryAndAddSensor(QualifiedName fullName, string sensorType, string sensorSubType, ISensor givenSensor)
        {
            SourceFile sourceFile;
            IEnumerable<ISensor> sensorCollection;
            string sensorTemplateName;

            this.GetSourceFileRootCollectionName(fullName, out sourceFile, out sensorCollection, out sensorTemplateName);
            // GetSourceFileRootCollectionName has already ensured at least two identifiers, so the
            // Count() - 1 here is never negative.
            IEnumerable<string> scopes = fullName.Identifiers.Skip(1);
            // Drop the root scope and the final identifier to leave the intermediate collection
            // path. For example, CustomSensorTemplates.A.B.S gives the path A, B.
            scopes = scopes.Take(scopes.Count() - 1);

            ISensorContainer container;
            ISensor sensor;
            bool forceNewName = false;
            if (givenSensor != null)
            {
                sensor = givenSensor;

                // An imported collection has no container; it is renamed itself.
                container = sensor as ISensorContainer;
                // An imported sensor or collection keeps the name from its file until it is renamed
                // to the last identifier of fullName once it has been added.
                forceNewName = true;
            }
            else
            {
                container = this.CreateSensorContainer(sensorTemplateName, sensorType, sensorSubType);
                sensor = this.GetSensorForContainer(container);
            }

            // With no intermediate scopes the sensor goes directly into the root definition, not
            // into a collection.
            if (!scopes.Any())
            {
                SensorLibraryDefinitionAction(
                    sourceFile,
                    sensor,
                    (sld, s) => sld.Add(s));
                if (forceNewName)
                {
                    sensor.Name = sensorTemplateName;
                }

                return this.GetSensorForContainer(container);
            }

            var currentScope = scopes.First();
            // Only collections are matched. A plain sensor with the same name as the scope does
            // not stop a new collection from being created next to it.
            var newSensorCollection = sensorCollection.OfType<ISensorCollection>()
                .FirstOrDefault(sc => currentScope == sc.Name);

            // Missing collections at the first level are created and added to the root definition.
            // Deeper levels are created by GetSensorCollection.
            if (newSensorCollection == null)
            {
                newSensorCollection = CreateSensorCollection(currentScope);

                SensorLibraryDefinitionAction(
                    sourceFile,
                    newSensorCollection,
                    (sld, s) => sld.Add(s));
            }

            scopes = scopes.Skip(1);
            newSensorCollection = GetSensorCollection(sourceFile, scopes, newSensorCollection);

            SensorCollectionAction(
                sourceFile,
                newSensorCollection,
                sensor,
                (sc, s) => sc.Add(s));

            if (forceNewName)
            {
                sensor.Name = sensorTemplateName;
            }

            return this.GetSensorForContainer(container);
        }
    }
}
