/*
 * Exception type for Sensor Library errors. It offers the usual three public constructors plus a
 * private constructor that runtime serialization uses when rebuilding a serialized instance.
 */
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    [Serializable()]
    public sealed class SensorLibraryException : Exception
    {
        public SensorLibraryException()
          : base()
        {
        }

        public SensorLibraryException(string message)
          : base(message)
        {
        }

        public SensorLibraryException(string message, System.Exception inner)
          : base(message, inner)
        {
        }

        private SensorLibraryException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
