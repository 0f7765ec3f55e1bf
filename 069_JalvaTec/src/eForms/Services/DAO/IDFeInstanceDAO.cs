/*
 * Declares create, update, remove and lookup calls for DFeInstanceVO records on top of
 * IDatabaseDAO. Single-record lookups go by id, control id or service name, and a separate call
 * returns an int count.
 */
using JalvaTec.Core.DAO;
using System.Collections.Generic;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.DAO
{
	public interface IDFeInstanceDAO : IDatabaseDAO
	{
		void AddDFeInstance(DFeInstanceVO instance);
		void UpdateDFeInstance(DFeInstanceVO instance);
		void RemoveDFeInstance(long id);
		List<DFeInstanceVO> FindAllDFeInstances();
        DFeInstanceVO FindDFeInstanceByControlId(long controlId);
        DFeInstanceVO FindDFeInstanceByServiceName(string serviceName);
        DFeInstanceVO FindDFeInstanceById(long id);
        int GetTotalDFeInstances();
    }
}
