using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Datacenter DAO: the shared SQL of AbstractDatacenterDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDatacenterDAOImpl : AbstractDatacenterDAOImpl
    {
    }
}
