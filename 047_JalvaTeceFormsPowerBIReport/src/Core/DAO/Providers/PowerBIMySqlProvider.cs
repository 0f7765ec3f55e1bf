/*
 * A MySqlProvider that, when constructed, registers a factory pairing the key DAOConst.PowerBIDAO
 * with the MySQL report DAO.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL.MySql;

namespace JalvaTec.eForms.PowerBIReport.Core.DAO.Providers
{
    /// <summary>
    /// MySQL/MariaDB provider that also registers the DAO used by the report.
    /// </summary>
    public class PowerBIMySqlProvider : MySqlProvider
    {
        public PowerBIMySqlProvider()
        {
            RegisterDAO(new MySqlPowerBIDAO());
        }

        internal class MySqlPowerBIDAO : IDataBaseDAOCreate
        {
            public IDataBaseDAO GetIDatabaseDAO()
            {
                // Each call builds a new MySqlPowerBIDAOImpl.
                return new JalvaTec.eForms.PowerBIReport.DAO.MySql.MySqlPowerBIDAOImpl();
            }

            public string GetKey()
            {
                return JalvaTec.eForms.PowerBIReport.DAO.DAOConst.PowerBIDAO;
            }
        }
    }
}
