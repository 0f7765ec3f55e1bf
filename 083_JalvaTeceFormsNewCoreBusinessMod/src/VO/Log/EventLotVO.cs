/*
 * Plain holder for an event batch: its id, status, job id, return date and the ids of the event
 * processes it contains.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Log
{
    public class EventLotVO
    {
        /// <summary>
        /// Ids start at -1 as "not assigned", ReturnDate starts at MinValue, and the id list starts
        /// empty and not null, so callers can add to it right away.
        /// </summary>
        public EventLotVO()
        {
            Lotid = -1;
            Status = BatchStatusEnum.Created;
            Jobid = -1;
            ReturnDate = DateTime.MinValue;
            EventProcessIdList = new List<long>();
        }

        public long Lotid { get; set; }
        public BatchStatusEnum Status { get; set; }
        public int Jobid { get; set; }
        public DateTime ReturnDate { get; set; }
        public List<long> EventProcessIdList { get; set; }
    }
}
