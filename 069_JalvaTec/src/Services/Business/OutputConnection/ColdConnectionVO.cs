using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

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
    }
}
