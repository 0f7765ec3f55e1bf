/*
 * SQL Server DAO for consult registers, defining no members of its own.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLConsultRegisterDAOImpl : AbstractConsultRegisterDAOImpl
    {
    }
}
