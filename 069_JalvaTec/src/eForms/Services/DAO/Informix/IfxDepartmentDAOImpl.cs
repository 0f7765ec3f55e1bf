/*
 * Informix department access, inheriting AbstractDepartmentDAOImpl unchanged.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDepartmentDAOImpl : AbstractDepartmentDAOImpl
    {
    }
}
