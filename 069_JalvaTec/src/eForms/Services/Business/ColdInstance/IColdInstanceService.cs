/*
 * Declares the contract for cold instance records: add, update, remove by id, list all, and single
 * lookups by id, control id, thread job id, work path or service name, plus a check step and a
 * test for whether any instance is registered.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ColdInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.ColdInstance
{
    public interface IColdInstanceService : IBusinessService
    {
        void AddColdInstance(ColdInstanceVO instance);

        void UpdateColdInstance(ColdInstanceVO instance);

        void RemoveColdInstance(long id);

        List<ColdInstanceVO> FindAllColdInstances();

        ColdInstanceVO FindColdInstanceById(long id);

        ColdInstanceVO FindColdInstanceByControlId(long controlId);

        ColdInstanceVO FindColdInstanceByThreadJobId(long threadJobId);

        ColdInstanceVO FindColdInstanceByWorkPath(string workPath);

        ColdInstanceVO FindColdInstanceByServiceName(string serviceName);

        void CheckColdInstance(ColdInstanceVO instance);

        bool HasRegisteredInstances();
    }
}
