/*
 * SQL Server DAO for the export database config, with AbstractExportDatabaseConfigDAOImpl
 * supplying every member.
 */
#region NAMESPACES

using JalvaTec.eForms.Services.DAO.Core;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLExportDatabaseConfigDAOImpl : AbstractExportDatabaseConfigDAOImpl
    {
    }
}
