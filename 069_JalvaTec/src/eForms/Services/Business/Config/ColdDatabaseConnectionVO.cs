/*
 * Adds a connection name, a SpecialMetadataKind and a multiple-pages flag to the database
 * connection settings, and serializes under the XML root element named after its base class.
 */
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util.Manager;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Config
{
    [XmlRoot("ConfigDatabaseConnectionVO")]
    public class ColdDatabaseConnectionVO : ConfigDatabaseConnectionVO
    {
        public string ConnectionName { get; set; }
        public SpecialMetadataKind SpecialMetadataKind { get; set; }
        public bool AllowMultiplePages { get; set; }
    }
}
