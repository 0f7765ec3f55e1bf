/*
 * Informix variant of the datacenter DAO, declaring only an empty constructor.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDatacenterDAOImpl : AbstractDatacenterDAOImpl
    {
        public IfxDatacenterDAOImpl()
        {
            
        }
    }
}
