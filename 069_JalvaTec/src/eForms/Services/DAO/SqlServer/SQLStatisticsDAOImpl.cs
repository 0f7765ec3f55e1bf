#region NAMESPACES

using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Statistics;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	/// <summary>
	/// All behaviour comes from the base class; this SQL Server variant overrides nothing.
	/// </summary>
	public class SQLStatisticsDAOImpl : AbstractStatisticsDAOImpl
    {
    }
}
