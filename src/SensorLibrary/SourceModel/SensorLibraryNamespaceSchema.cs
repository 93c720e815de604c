using Foundation;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SourceModel;

namespace NationalInstruments.SensorLibrary.SourceModel
{
    /// <summary>
    /// The namespace schema for the parsable XML namespace for this feature set.
    /// </summary>
    [PreserveAttribute( AllMembers = true )]
    [PartCreationPolicy( CreationPolicy.Shared )]
    [ParsableNamespaceSchemaAttribute( SensorLibraryNamespaceSchema.ParsableNamespaceName, SensorLibraryNamespaceSchema.CurrentVersion )]
    public sealed class SensorLibraryNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// The unique feature set name for this feature set. A feature set
        /// name is shown in the version compatibility dialog and other locations
        /// in the UI (if it is defined).
        /// </summary>
        public const string FeatureSetNameName = "SensorLibrary";

        /// <summary>
        /// The parsable namespace name for this namespace schema.
        /// </summary>
        public const string ParsableNamespaceName = "http://www.ni.com/SensorLibrary/Model";

        /// <summary>
        /// The current version of the XML namespace.
        /// </summary>
        /// <remarks>
        /// For changes to the persisted file format, a new schema version must be added to this class
        /// and an upgrade transform from the starting version. 
        /// </remarks>
        private const string CurrentVersion = "4.8.0f0";

        /// <summary>
        /// The XNamespace object for the XML namespace.
        /// </summary>
        public static readonly XNamespace XmlNamespace = XNamespace.Get(ParsableNamespaceName);

        /// <summary>
        /// Constructor a new instance of <see cref="SensorLibraryNamespaceSchema" />. This
        /// constructor should not be called manually. Only the MEF catalog should create an
        /// instance of this class.
        /// </summary>
        public SensorLibraryNamespaceSchema()
            : base(Assembly.GetExecutingAssembly())
        {
            // Version and OldestCompatibleVersion are equal, so files saved with any other schema
            // version of this namespace are not treated as compatible without an upgrade
            // transform.
            this.Version = VersionExtensions.Parse(CurrentVersion);
            this.OldestCompatibleVersion = VersionExtensions.Parse(CurrentVersion);
        }

        /// <summary>
        /// Gets the unique feature set name for this NamespaceSchema.
        /// </summary>
        public override string FeatureSetName
        {
            // FeatureSetName and NamespaceName return the same constants the attribute registers,
            // so saved elements and the parser agree on one namespace.
            get { return FeatureSetNameName; }
        }

        /// <summary>
        /// Gets the parsable namespace name for this NamespaceSchema.
        /// </summary>
        public override string NamespaceName
        {
            get { return ParsableNamespaceName; }
        }
    }
}
