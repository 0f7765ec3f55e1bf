/*
 * SQL Server provider whose constructor registers a creator under DAOConst.PowerBIDAO. GetDAO with
 * that key then returns a new SQLPowerBIDAOImpl each time, wired to the caller's connection and
 * optional transaction.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL.SQLServer;

namespace JalvaTec.eForms.PowerBIReport.Core.DAO.Providers
{
    public class PowerBISQLServerProvider : SQLServerProvider
    {
        public PowerBISQLServerProvider() 
        {
            RegisterDAO(new SQLPowerBIDAO());
        }

        internal class SQLPowerBIDAO : IDataBaseDAOCreate
        {
            public IDataBaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.PowerBIReport.DAO.SqlServer.SQLPowerBIDAOImpl();
            }

            public string GetKey()
            {
                return JalvaTec.eForms.PowerBIReport.DAO.DAOConst.PowerBIDAO;
            }
        }
    }
}
