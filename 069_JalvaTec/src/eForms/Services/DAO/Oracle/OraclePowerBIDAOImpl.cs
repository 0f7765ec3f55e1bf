/*
 * Oracle Power BI data access, taking every behavior from its base.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    class OraclePowerBIDAOImpl : AbstractPowerBIDAOImpl
    {
    }
}
