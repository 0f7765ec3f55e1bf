/*
 * Informix DFe configuration access, inheriting AbstractDFeConfigDAOImpl unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDFeConfigDAOImpl : AbstractDFeConfigDAOImpl
    {
    }
}
