/*
 * Implements ICreateService by pairing the ServiceConst.DFeResultService key with a method that
 * builds a new DFeResultServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DFeService;

namespace JalvaTec.Services.Business
{
    class CreateDFeResultService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DFeResultService;
        }

        public IBusinessService Service()
        {
            return new DFeResultServiceImpl();
        }
    }
}
