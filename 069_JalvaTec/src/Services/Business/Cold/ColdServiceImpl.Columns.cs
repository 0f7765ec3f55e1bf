using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using Oblato.Parser;

namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// The table and column checks ColdManager makes on the Cold tables, handed to the Cold DAO as the other operations
    /// are; the metadata's cancel and status fields (its additional parameters "cancelfield"/"statusfield" name them) and
    /// the access key of a cancellation XML, for CancelDocumentInCold.
    /// </summary>
    internal partial class ColdServiceImpl
    {
        public bool TableExists(string tableName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.FindTable(tableName);
            }
        }

        /// <summary>
        /// Whether the table the connection names (its TableName) stands in the database that connection points at,
        /// on a provider of its own as the connection tests take it.
        /// </summary>
        public bool TableExists(JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO connection)
        {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(connection.Provider);
            ((DataBaseProvider)provider).StringConnection = connection.ConnectionString;
            using (IDbConnection dbConnection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, dbConnection);
                coldDAO.DBProvider = provider;
                return coldDAO.FindTable(connection.TableName);
            }
        }

        public bool ColumnExists(string tableName, string fieldName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.ColumnExists(tableName, fieldName);
            }
        }

        public void AddColumn(string tableName, string columnName, string sqlDataType, string oraDataType, string ifxDataType)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                coldDAO.AddColumn(tableName, columnName, sqlDataType, oraDataType, ifxDataType);
            }
        }

        private ColdFieldVO GetCancelFieldFromMetadata(ColdMetadataVO metadata)
        {
            return metadata.findFieldByName(metadata.AdditionalAttributes["cancelfield"]);
        }

        private ColdFieldVO GetStatusFieldFromMetadata(ColdMetadataVO metadata)
        {
            return metadata.findFieldByName(metadata.AdditionalAttributes["statusfield"]);
        }

        /// <summary>
        /// The key of the cancelled document (chNFe, chCTe or chMDFe of the cancellation or its event), with the
        /// prefix the Cold stores in IDE_ID.
        /// </summary>
        private string GetAccessKeyCancelamento(string cancelXml)
        {
            XmlManipulation xml = new XmlManipulation(cancelXml);
            string key = string.Empty;
            foreach (string tag in new[] { "chNFe", "chCTe", "chMDFe" })
            {
                if (HelperXml.TagIsValid(cancelXml, tag))
                {
                    key = xml.TagSeek(tag);
                    break;
                }
            }
            return HelperXml.MountDocumentKeyWithPrefix(key);
        }
    }
}
