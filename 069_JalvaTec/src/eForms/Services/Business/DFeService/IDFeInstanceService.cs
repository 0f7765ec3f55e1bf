/*
 * Declares the contract for DFe instance records: a settable ConnectionData property, a total
 * count, add, update, remove by id, list all, lookups by control id, service name or id, and a
 * check step.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.DFeService;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public interface IDFeInstanceService : IBusinessService
    {
        ConfigDatabaseConnectionVO ConnectionData { get; set; }

        int GetTotalDFeInstances();

        void AddDFeInstance(DFeInstanceVO instance);

        void UpdateDFeInstance(DFeInstanceVO instance);

        void RemoveDFeInstance(long id);

        List<DFeInstanceVO> FindAllDFeInstances();

        DFeInstanceVO FindDFeInstanceByControlId(long controlId);

        DFeInstanceVO FindDFeInstanceByServiceName(string serviceName);

        DFeInstanceVO FindDFeInstanceById(long id);

        void CheckDFeInstance(DFeInstanceVO instance);
    }
}
