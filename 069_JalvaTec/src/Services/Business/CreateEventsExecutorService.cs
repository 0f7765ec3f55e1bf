/*
 * Implements ICreateService by pairing the ServiceConst.EventsExecutor key with a method that
 * builds a new EventsExecutorServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EventsExecutor;

namespace JalvaTec.Services.Business
{
    class CreateEventsExecutorService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.EventsExecutor;
        }

        public IBusinessService Service()
        {
            return new EventsExecutorServiceImpl();
        }
    }
}
