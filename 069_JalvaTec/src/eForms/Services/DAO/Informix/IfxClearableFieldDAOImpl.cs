/*
 * Adds no members, so all behavior comes from AbstractClearableFieldDAOImpl.
 */
using Ifx = IBM.Data.Informix;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
public class IfxClearableFieldDAOImpl : AbstractClearableFieldDAOImpl
{
}
}
