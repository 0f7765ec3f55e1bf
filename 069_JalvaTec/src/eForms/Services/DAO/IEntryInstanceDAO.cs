/*
 * Declares internal create, update, remove and lookup calls for EntryInstanceVO records on
 * IDatabaseDAO. Single-record lookups go by id, control id, executor id or service name, and one
 * call lists all instances.
 */
using JalvaTec.Core.DAO;
using System.Collections.Generic;
using JalvaTec.eForms.VO.EntryInstance;

namespace JalvaTec.eForms.Services.DAO
{
	internal interface IEntryInstanceDAO : IDatabaseDAO
	{
		void AddEntryInstance(EntryInstanceVO instance);
		void UpdateEntryInstance(EntryInstanceVO instance);
		void RemoveEntryInstance(long id);
		List<EntryInstanceVO> FindAllEntryInstances();
		EntryInstanceVO FindEntryInstanceById(long id);
        EntryInstanceVO FindEntryInstanceByControlId(long controlId);
        EntryInstanceVO FindEntryInstanceByExecutorId(long executorId);
        EntryInstanceVO FindEntryInstanceByServiceName(string serviceName);
	}
}
