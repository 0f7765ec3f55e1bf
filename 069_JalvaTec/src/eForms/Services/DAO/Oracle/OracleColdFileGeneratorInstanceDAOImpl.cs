/*
 * Declares an empty subclass of AbstractColdFileGeneratorInstanceDAOImpl; it overrides and adds
 * nothing.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleColdFileGeneratorInstanceDAOImpl : AbstractColdFileGeneratorInstanceDAOImpl
    {
    }
}
