/*
 * Informix data access for cache-update events, using only the inherited abstract behaviour.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
	public class IfxCacheUpdateEventDAOImpl: AbstractCacheUpdateEventDAOImpl
	{
    }
}
