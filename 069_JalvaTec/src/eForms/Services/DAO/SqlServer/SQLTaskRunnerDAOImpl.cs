/*
 * SQL Server task runner DAO whose only member is a parameterless constructor calling the base
 * one.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLTaskRunnerDAOImpl : AbstractTaskRunnerDAOImpl
    {
		#region Constructors

		public SQLTaskRunnerDAOImpl() : base()
		{
		}

		#endregion
	}
}
