using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// The column checks ColdManager makes on the Cold tables, handed to the Cold DAO as the other operations are.
    /// </summary>
    internal partial class ColdServiceImpl
    {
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
    }
}
