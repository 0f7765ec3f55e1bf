/*
 * Declares an empty subclass of AbstractDatacenterDAOImpl; it overrides and adds nothing.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDatacenterDAOImpl : AbstractDatacenterDAOImpl
    {
    }
}
