/*
 * Declares the business-service contract for entry instances. It adds, updates, removes and checks
 * them, looks one up by id, control id, executor id or service name, and lists all of them; every
 * id parameter is long.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.EntryInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.EntryInstance
{
    public interface IEntryInstanceService :IBusinessService
    {
        void AddEntryInstance(EntryInstanceVO instance);
        void UpdateEntryInstance(EntryInstanceVO instance);
        void RemoveEntryInstance(long id);
        List<EntryInstanceVO> FindAllEntryInstances();
        EntryInstanceVO FindEntryInstanceById(long id);
        EntryInstanceVO FindEntryInstanceByControlId(long controlId);
        EntryInstanceVO FindEntryInstanceByExecutorId(long executorId);
        EntryInstanceVO FindEntryInstanceByServiceName(string serviceName);
        void CheckEntryInstance(EntryInstanceVO instance);
    }
}
