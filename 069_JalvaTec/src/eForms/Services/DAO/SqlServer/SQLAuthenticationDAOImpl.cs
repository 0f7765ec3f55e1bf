/*
 * Declares the SQL Server authentication DAO, inheriting all behavior from
 * AbstractAuthenticationDAOImpl unchanged.
 */
using JalvaTec.eForms.Remoting;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLAuthenticationDAOImpl : AbstractAuthenticationDAOImpl
	{
	}
}
