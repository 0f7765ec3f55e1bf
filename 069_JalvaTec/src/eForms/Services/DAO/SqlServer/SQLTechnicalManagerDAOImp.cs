/*
 * SQL Server technical manager DAO that adds only a parameterless constructor chaining to its
 * base, inheriting everything else.
 */
using log4net;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLTechnicalManagerDAOImp : AbstractTechnicalManagerDAOImpl
	{
		#region Constructor

		public SQLTechnicalManagerDAOImp() : base()
		{
		}

		#endregion
    }
}
