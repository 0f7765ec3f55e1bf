/*
 * Declares an Oracle-namespace subclass of AbstractAutomateDAOImpl that adds and overrides
 * nothing.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleAutomateDAOImpl : AbstractAutomateDAOImpl
    {
    }
}
