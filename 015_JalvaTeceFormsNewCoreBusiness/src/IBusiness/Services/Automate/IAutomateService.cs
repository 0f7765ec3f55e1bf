/*
 * Service over AutomateVO entities. Beyond the IServiceBase members, it adds a lookup that returns
 * the AutomateVO list for one connector instance id.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Automate
{
    /// <summary>
    /// Automate Service, as AutomateServiceImpl (015) implements it.
    /// </summary>
    public interface IAutomateService : IServiceBase<AutomateVO>
    {
        List<AutomateVO> FindDocumentsToAutomate(long connectorInstanceId);
    }
}
