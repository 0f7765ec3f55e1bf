using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Department DAO: the shared SQL of AbstractDepartmentDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDepartmentDAOImpl : AbstractDepartmentDAOImpl
    {
    }
}
