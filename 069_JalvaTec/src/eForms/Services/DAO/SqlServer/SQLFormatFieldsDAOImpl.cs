/*
 * SQL Server DAO for format fields. The class adds nothing, so AbstractFormatFieldsDAOImpl
 * provides all of its behavior.
 */
#region NAMESPACES

using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.Process;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLFormatFieldsDAOImpl : AbstractFormatFieldsDAOImpl
	{
    }
}
