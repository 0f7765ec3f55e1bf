/*
 * Declares the PowerBI writes in parallel sets for NFe and CT-e. Each set has emission and
 * reception inserts. It also pairs a call that lists event ids for a document key with an update
 * taking an id list and proc text.
 */
using JalvaTec.eForms.VO.PowerBI.NFe;
using System.Collections.Generic;
using JalvaTec.eForms.VO.PowerBI.CTe;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IPowerBIDAO
    {
        /// <summary>
        /// Methods to NFe.
        /// </summary>
        void InsertNFeEmissionPowerBI(NFeEmissionPowerBIVO nfe);
        void InsertNFeReceptionPowerBI(NFeReceptionPowerBIVO nfe);
        /// <summary>
        /// Takes a list of ids, so one proc NFe string is written for several rows in a single
        /// call.
        /// </summary>
        void UpdateProcNFeReceptionPowerBI(List<long> ids, string procNFe);
        List<long> GetEventsWithoutProcNFe(string docKey);

        /// <summary>
        /// Methods to CT-e.
        /// </summary>
        void InsertCTeEmissionPowerBI(CTeEmissionPowerBIVO cte);
        void InsertCTeReceptionPowerBI(CTeReceptionPowerBIVO cte);
        /// <summary>
        /// The CT-e counterpart of the NFe update above, again one proc string for a list of ids.
        /// </summary>
        void UpdateProcCTeReceptionPowerBI(List<long> ids, string procCTe);
        List<long> GetEventsWithoutProcCTe(string docKey);
    }
}
