/*
 * Declares a contract with parallel NFe and CTe halves: insert emission and reception records, and
 * read event ids for a document key that lack the proc XML. The List<long> those reads return has
 * the same type as the ids list that the update methods take with the proc XML.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.PowerBI;
using JalvaTec.eForms.VO.PowerBI.CTe;
using JalvaTec.eForms.VO.PowerBI.NFe;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.PowerBI
{
    public interface IPowerBIService : IBusinessService
    {
        void InsertNFeEmissionPowerBI(NFeEmissionPowerBIVO nfe);
        void InsertNFeReceptionPowerBI(NFeReceptionPowerBIVO nfe);
        void UpdateProcNFeReceptionPowerBI(List<long> ids, string procNFe);
        List<long> GetEventsWithoutProcNFe(string docKey);

        void InsertCTeEmissionPowerBI(CTeEmissionPowerBIVO cte);
        void InsertCTeReceptionPowerBI(CTeReceptionPowerBIVO cte);
        void UpdateProcCTeReceptionPowerBI(List<long> ids, string procCTe);
        List<long> GetEventsWithoutProcCTe(string docKey);
    }
}
