using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ConsultRegister DAO: the shared SQL of AbstractConsultRegisterDAOImpl runs as it stands.
    /// </summary>
    public class MySqlConsultRegisterDAOImpl : AbstractConsultRegisterDAOImpl
    {
    }
}
