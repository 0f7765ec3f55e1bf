/*
 * Implements ICreateService by pairing the ServiceConst.DFeInstanceService key with a method that
 * builds a new DFeInstanceServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DFeService;

namespace JalvaTec.Services.Business
{
    class CreateDFeInstanceService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DFeInstanceService;
        }

        public IBusinessService Service()
        {
            return new DFeInstanceServiceImpl();
        }
    }
}
