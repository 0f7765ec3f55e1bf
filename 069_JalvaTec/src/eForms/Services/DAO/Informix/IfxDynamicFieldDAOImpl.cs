/*
 * Informix dynamic field access, inheriting AbstractDynamicFieldDAOImpl unchanged.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDynamicFieldDAOImpl : AbstractDynamicFieldDAOImpl
    {
    }
}
