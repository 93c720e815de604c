/*
 * Sensor library access split into built-in and custom root scopes, each with its own sensors and
 * transaction manager. Sensors are created, looked up, removed, exported and imported by qualified
 * name. The remaining methods map between a sensor and its collection, container and template.
 */
using System.Collections.Generic;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    public interface ISensorLibrary
    {
        string BuiltInSensorsRootScope { get; }

        string CustomSensorsRootScope { get; }

        IEnumerable<ISensor> GetSensorCollection(string rootScope);

        ITransactionManager GetTransactionManager(string rootScope);

        ISensor CreateSensor(QualifiedName fullName, string sensorType, string sensorSubType);

        ISensor TryGetSensor(QualifiedName name);

        void RemoveSensor(QualifiedName name);

        ISensorCollection GetCollectionForSensor(ISensor sensor);

        ISensorContainer GetContainerForSensor(ISensor sensor);

        ISensor GetSensorForContainer(ISensorContainer sensorContainer);

        ISensorTemplate GetTemplateForSensor(ISensor sensor);

        void ExportSensor(QualifiedName fullName, string fileName);

        ISensor ImportSensor(string fileName, QualifiedName fullName);
    }
}
