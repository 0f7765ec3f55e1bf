/*
 * Declares event reason storage on IDatabaseDAO: a batch update taking a whole list, a full
 * listing and a lookup by id.
 */
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.EventReasons;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IEventReasonsDAO : IDatabaseDAO
    {
        void UpdateEventReasons(List<EventReasonsVO> reasons);
        List<EventReasonsVO> FindAllEventReasons();
        EventReasonsVO FindEventReasonsByID(long id);
    }
}
