/*
 * Informix entry instance access, inheriting AbstractEntryInstanceDAOImpl unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxEntryInstanceDAOImpl : AbstractEntryInstanceDAOImpl
    {
    }
}
