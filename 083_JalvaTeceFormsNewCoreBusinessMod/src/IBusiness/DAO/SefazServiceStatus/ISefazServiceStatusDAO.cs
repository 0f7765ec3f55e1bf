using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.SefazServiceStatus
{
    /// <summary>
    /// Sefaz Service StatusDAO, as SefazServiceStatusDAOImpl (022) implements it.
    /// </summary>
    public interface ISefazServiceStatusDAO : IDaoBase<SefazServiceStatusVO>
    {
        List<SefazServiceStatusVO> GetAllCTeUnprocessedItens();
    }
}
