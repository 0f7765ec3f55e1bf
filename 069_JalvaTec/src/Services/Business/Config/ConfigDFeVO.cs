/*
 * Holds DFe service settings: the database connection and provider, one output connection id per
 * document type, NSU store days and result-cleanup limits.
 */
using System.Data.SqlClient;
using System.Xml.Serialization;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Core.DAL;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigDFeVO
    {
        /// <summary>
        /// Defaults assume a SQL Server provider, a first-time configuration and cleanup values of
        /// 24 and 10000. The three output connection ids, the NSU days and both service flags start
        /// at zero or false.
        /// </summary>
        public ConfigDFeVO() : base()
        {
            DFeDabaseConnection = new ConfigDatabaseConnectionVO();
            Provider = DBProviders.SQLServer;
            FirstTimeConfig = true;
            ConvertFilePedDownToPedDFe = false;

            DFeCleanResultsInterval = 24;
            DFeCleanResultsQuantity = 10000;

        }

        public bool UseDFeServiceToConsultDFe { get; set; }
        public bool DFeServiceTablesInOtherDatabase { get; set; }

        public DBProviders Provider { get; set; }
        public ConfigDatabaseConnectionVO DFeDabaseConnection { get; set; }

        public int NFeOutputConnectionID { get; set; }
        public int MDFeOutputConnectionID { get; set; }
        public int CTeOutputConnectionID { get; set; }

        public int DFeNSUStoreDays { get; set; }

        public bool FirstTimeConfig { get; set; }
        public bool ConvertFilePedDownToPedDFe { get; set; }

        public int DFeCleanResultsInterval { get; set; }
        public int DFeCleanResultsQuantity { get; set; }

    }
}
