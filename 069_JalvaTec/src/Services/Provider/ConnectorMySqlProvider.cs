using JalvaTec.Core.DAL.MySql;
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.MySql;

namespace JalvaTec.Services.Provider
{
    public class ConnectorMySqlProvider : MySqlProvider
    {
        public ConnectorMySqlProvider(string connectionString)
            : base(connectionString)
        {
            RegisterAllDAOS();
        }

        public ConnectorMySqlProvider()
        {
            RegisterAllDAOS();
        }

        /// <summary>
        /// Registers only the input and integration keys; no factory is registered under
        /// DAOConst.ColdDAO here.
        /// </summary>
        private void RegisterAllDAOS()
        {
            RegisterDAO(new MySqlCreateDBInputDAO());
            RegisterDAO(new MySqlCreateDBIntegrationDAO());
        }

        /// <summary>
        /// Same DAOConst keys as the DB2 provider, mapped to MySQL implementations; each call
        /// returns a new instance.
        /// </summary>
        internal class MySqlCreateDBInputDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDBInputDAOImpl();
            }
        }

        internal class MySqlCreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new MySqlDBIntegrationDAOImpl();
            }
        }
    }
}
