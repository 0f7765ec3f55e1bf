/*
 * Informix variant of the consult register DAO, declaring only an empty public constructor.
 */
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxConsultRegisterDAOImpl : AbstractConsultRegisterDAOImpl
    {
        public IfxConsultRegisterDAOImpl()
        {
            
        }        
    }
}
