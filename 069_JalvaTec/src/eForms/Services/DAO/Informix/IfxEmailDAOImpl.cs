/*
 * Informix email access, inheriting AbstractEmailDAOImpl unchanged.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxEmailDAOImpl : AbstractEmailDAOImpl
    {
    }
}
