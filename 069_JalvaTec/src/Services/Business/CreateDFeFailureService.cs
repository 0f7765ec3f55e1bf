/*
 * Implements ICreateService by pairing the ServiceConst.DFeFailureService key with a method that
 * builds a new DFeFailureServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DFeService;

namespace JalvaTec.Services.Business
{
    class CreateDFeFailureService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DFeFailureService;
        }

        public IBusinessService Service()
        {
            return new DFeFailureServiceImpl();
        }
    }
}
