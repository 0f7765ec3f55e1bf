/*
 * Informix export database configuration access, inheriting AbstractExportDatabaseConfigDAOImpl
 * unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxExportDatabaseConfigDAOImpl : AbstractExportDatabaseConfigDAOImpl
    {
    }
}
