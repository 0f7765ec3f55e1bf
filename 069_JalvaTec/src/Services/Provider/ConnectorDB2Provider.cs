/*
 * Supplies the DB2 provider with DAO factories, each pairing a DAOConst key with the construction
 * of a DB2 implementation. Both constructors register the same three factories right after the
 * base constructor finishes, so every instance holds them before first use.
 */
using JalvaTec.Core.DAL.DB2;
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.DB2;

namespace JalvaTec.Services.Provider
{
    public class ConnectorDB2Provider : DB2Provider
    {
        public ConnectorDB2Provider(string connectionString)
            : base(connectionString)
        {
            // The base constructor runs before this body, so registration acts on a base provider
            // that has already taken the connection string.
            RegisterAllDAOS();
        }

        public ConnectorDB2Provider()
        {
            RegisterAllDAOS();
        }

        private void RegisterAllDAOS()
        {
            RegisterDAO(new DB2CreateDBInputDAO());
            RegisterDAO(new DB2CreateColdDAO());
            RegisterDAO(new DB2CreateDBIntegrationDAO());
        }

        #region Implementations of IDatabaseDAOCreate

        /// <summary>
        /// Each call to GetIDatabaseDAO builds a new instance, and the factory keeps no fields, so
        /// it never hands back the same DAO twice.
        /// </summary>
        internal class DB2CreateDBInputDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DBInputDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new DB2DBInputDAOImpl();
            }
        }

        internal class DB2CreateColdDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.ColdDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new DB2ColdDAOImpl();
            }
        }

        internal class DB2CreateDBIntegrationDAO : IDatabaseDAOCreate
        {
            public string GetKey()
            {
                return DAOConst.DatabaseIntegrationDAO;
            }

            public IDatabaseDAO GetIDatabaseDAO()
            {
                return new DB2DBIntegrationDAOImpl();
            }
        }
        #endregion
    }
}
