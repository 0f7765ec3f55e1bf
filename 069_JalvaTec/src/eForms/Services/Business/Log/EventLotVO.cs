/*
 * Plain data for one event lot: the lot and job ids start at VO.Util.InitField.iNumberOpt, the
 * status at Created, ReturnDate at DateTime.MinValue, and the event process id list empty rather
 * than null.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Log;

namespace JalvaTec.eForms.Services.Business.Log
{
    public class EventLotVO
    {
        public long Lotid = VO.Util.InitField.iNumberOpt;
        public LotStatus Status = LotStatus.Created;
        public int Jobid = VO.Util.InitField.iNumberOpt;
        public DateTime ReturnDate = DateTime.MinValue;
        public List<long> EventProcessIdList = new List<long>();
    }
}
