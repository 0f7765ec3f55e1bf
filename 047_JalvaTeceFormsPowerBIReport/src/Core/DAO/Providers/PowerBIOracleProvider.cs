/*
 * Oracle provider whose constructor registers a creator under DAOConst.PowerBIDAO. GetDAO with
 * that key then returns a new OraclePowerBIDAOImpl each time, wired to the caller's connection and
 * optional transaction.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL.Oracle;

namespace JalvaTec.eForms.PowerBIReport.Core.DAO.Providers
{
    public class PowerBIOracleProvider : OracleProvider
    {
        public PowerBIOracleProvider()
        {
            RegisterDAO(new OraclePowerBIDAO());
        }

        internal class OraclePowerBIDAO : IDataBaseDAOCreate
        {
            public IDataBaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.PowerBIReport.DAO.Oracle.OraclePowerBIDAOImpl();
            }

            public string GetKey()
            {
                return JalvaTec.eForms.PowerBIReport.DAO.DAOConst.PowerBIDAO;
            }
        }
    }
}
