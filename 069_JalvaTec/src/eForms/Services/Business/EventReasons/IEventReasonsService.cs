/*
 * Declares the contract for event reasons: update a whole list in one call, list all, or fetch one
 * by Int64 id.
 */
using JalvaTec.Core.Service;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.EventReasons
{
    public interface IEventReasonsService : IBusinessService
    {
        void UpdateEventReasons(List<EventReasonsVO> reasons);
        List<EventReasonsVO> FindAllEventReasons();
        EventReasonsVO FindEventReasonsById(Int64 id);
    }
}
