/*
 * Holds one sync batch: a job, the cold connections it uses, and the items to sync, grouped by an
 * int key and then keyed by a string id.
 */
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ColdSyncInputDocumentsVO
    {
        public TorrelioJobVO Job { get; set; }

        public List<ColdConnectionVO> ColdConnections { get; set; }

        //   typeForm ID,  document id,    
        public IDictionary<int, IDictionary<string, ColdSyncItemVO>> DocumentsToSync { get; set; }
    }
}
