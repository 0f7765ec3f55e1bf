/*
 * Oracle-specific clearable-field DAO that adds no members, so all behaviour comes from
 * AbstractClearableFieldDAOImpl.
 */
using JalvaTec.Services.DAO.Core;
using JalvaTec.Core.DAL;
using System.Data.OracleClient;


namespace JalvaTec.Services.DAO.Oracle {
    public class OracleClearableFieldDAOImpl : AbstractClearableFieldDAOImpl {
        public OracleClearableFieldDAOImpl() {

        }

    }
}
