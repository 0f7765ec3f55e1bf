/*
 * Informix DFe instance access, inheriting AbstractDFeInstanceDAOImpl unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDFeInstanceDAOImpl : AbstractDFeInstanceDAOImpl
    {
    }
}
