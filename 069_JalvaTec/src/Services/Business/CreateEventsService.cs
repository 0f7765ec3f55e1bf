/*
 * Implements ICreateService by pairing the ServiceConst.EventsService key with a method that
 * returns a new EventServiceImpl on each call.
 */
using JalvaTec.Core.Service;

using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.Services.Business
{
    class CreateEventsService : ICreateService
    {

        public string Key()
        {
            return ServiceConst.EventsService;
        }

        public IBusinessService Service()
        {
            return new EventServiceImpl();
        }
    }
}
