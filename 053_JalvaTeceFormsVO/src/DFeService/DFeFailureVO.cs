/*
 * Groups the failed NSUs of one DFe configuration under a shared status. The constructor supplies
 * a fresh configuration, an empty NSU list and the NotProcessed status.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.DFeService
{
    public class DFeFailureVO
    {
        public DFeFailureVO()
        {
            this.DFeConfig = new DFeConfigVO();
            this.NsuFailure = new List<long>();
            this.Status = DFeFailureStatusEnum.NotProcessed;
        }

        public DFeConfigVO DFeConfig { get; set; }

        public List<long> NsuFailure { get; set; }

        public DFeFailureStatusEnum Status { get; set; }
    }
}
