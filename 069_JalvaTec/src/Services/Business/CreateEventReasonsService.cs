/*
 * Implements ICreateService by pairing the ServiceConst.EventReasons key with a method that builds
 * a new EventReasonsServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EventReasons;

namespace JalvaTec.Services.Business
{
    class CreateEventReasonsService : ICreateService
    {
        public string Key()
        {
          return ServiceConst.EventReasons;
        }

        public IBusinessService Service()
        {
            return new EventReasonsServiceImpl();
        }
    }
}
