/*
 * SQL Server logo DAO with an empty body; everything comes from AbstractLogoDAO.
 */
using log4net;
using JalvaTec.eForms.Services.DAO.Core;
using System.Data.SqlClient;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLLogoDAOImpl : AbstractLogoDAO
	{        
    }
}
