/*
 * Tracks one NSU whose consultation failed: how many times it was consulted, the start and last
 * consultation times, and a status that starts as NotProcessed.
 */
using System;

namespace JalvaTec.eForms.VO.DFeService
{
    public class DFeFailureConsultVO
    {
        public DFeFailureConsultVO()
        {
            this.Status = DFeFailureStatusEnum.NotProcessed;
        }

        public long Id { get; set; }

        public long Nsu { get; set; }

        public int ConsultCount { get; set; }

        public DFeFailureStatusEnum Status { get; set; }

        public DateTime LastConsultation { get; set; }

        public DateTime StartDate { get; set; }
    }
}
