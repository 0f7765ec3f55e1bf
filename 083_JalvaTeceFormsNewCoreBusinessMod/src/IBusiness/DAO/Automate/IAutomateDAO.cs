using System.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Automate
{
    /// <summary>
    /// Data access of AutomateVO, as AutomateDAOImpl (022) implements it.
    /// </summary>
    public interface IAutomateDAO : IDaoBase<AutomateVO>
    {
        List<AutomateVO> FindDocumentsToAutomate(long connectorInstanceId);
    }
}
