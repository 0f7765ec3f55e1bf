/*
 * Informix integration access, inheriting AbstractIntegrationDAOImpl unchanged.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxIntegrationDAOImpl : AbstractIntegrationDAOImpl
    {        
    }
}
