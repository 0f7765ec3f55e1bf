/*
 * Declares an empty subclass of AbstractDynamicFieldDAOImpl; it overrides and adds nothing.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDynamicFieldDAOImpl : AbstractDynamicFieldDAOImpl
    {
    }
}
