using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazStatusConsult
{
    /// <summary>
    /// Sefaz Status ConsultDAO, as SefazStatusConsultDAOImpl (022) implements it.
    /// </summary>
    public interface ISefazStatusConsultDAO : IDaoBase<SefazStatusConsultVO>
    {
        SefazStatusConsultVO FindRegisterPendingConsultByKey(String documentKey);
    }
}
