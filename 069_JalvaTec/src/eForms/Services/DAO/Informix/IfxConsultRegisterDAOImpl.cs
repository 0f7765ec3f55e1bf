using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Cadastro;
using JalvaTec.eForms.VO.ConsultRegister;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxConsultRegisterDAOImpl : AbstractConsultRegisterDAOImpl
    {
        public IfxConsultRegisterDAOImpl()
        {
            
        }        
    }
}
