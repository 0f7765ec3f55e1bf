using System;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business.Cold;

namespace JalvaTec.Services.Business.OutputConnection
{
    /// <summary>
    /// Archive (Cold) output connection: the Cold database or web service the documents are stored
    /// through, the form and table they go to and the metadata that describes the table (the same
    /// settings 083's ColdConnectionVO keeps for the new engine).
    /// </summary>
    [Serializable]
    public class ColdConnectionVO : OutputConnectionVO
    {
        public ColdConnectionVO()
        {
            ConnectionType = OutputConnectionType.Cold;
        }

        /// <summary>Connection string of the Cold database.</summary>
        public string DatabaseConnection { get; set; }

        public string WebServiceAddress { get; set; }

        public int FormId { get; set; }

        public string Tablename { get; set; }

        public int Compiled { get; set; }

        public string MetadataFile { get; set; }

        public bool StoreNullifyDocs { get; set; }

        // The service layer reads and writes these settings under their lower-case names; they are the same values.
        public string databaseConnection { get { return DatabaseConnection; } set { DatabaseConnection = value; } }

        public string webServiceAddress { get { return WebServiceAddress; } set { WebServiceAddress = value; } }

        public int formid { get { return FormId; } set { FormId = value; } }

        public string tablename { get { return Tablename; } set { Tablename = value; } }

        public int compiled { get { return Compiled; } set { Compiled = value; } }

        public string metadataFile { get { return MetadataFile; } set { MetadataFile = value; } }

        /// <summary>Database kind of the Cold database.</summary>
        public DBProviders providerKind { get; set; }

        /// <summary>Connection string and kind of the database the web service stores the events in.</summary>
        public string WSDatabaseConnection { get; set; }

        public DBProviders WSProviderKind { get; set; }

        /// <summary>The settings kept as one XML text (CONFIGXML).</summary>
        public ColdConfigXml coldConfigXml { get; set; } = new ColdConfigXml();

        /// <summary>Name and special kind of the metadata file's table, read from the file.</summary>
        public string MetadataName { get; set; }

        public SpecialMetadataKind SpecialKind { get; set; }

        public string BiDestinationFiles { get; set; }

        public ExportFileFormatVO ExportFileFormat { get; set; }
    }
}
