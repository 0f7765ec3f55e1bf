/*
 * Declares an internal SQL Server DAO that adds nothing of its own and inherits all behavior from
 * AbstractPowerBIDAOImpl.
 */
using log4net;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.DAO.Core;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.DAO.SqlServer
{
    class SQLPowerBIDAOImpl : AbstractPowerBIDAOImpl
    {
    }
}
