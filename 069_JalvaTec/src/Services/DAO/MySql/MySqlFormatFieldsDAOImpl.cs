using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the FormatFields DAO: the shared SQL of AbstractFormatFieldsDAOImpl runs as it stands.
    /// </summary>
    public class MySqlFormatFieldsDAOImpl : AbstractFormatFieldsDAOImpl
    {
    }
}
