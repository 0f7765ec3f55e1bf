/*
 * Implements ICreateService by pairing the ServiceConst.DFeConfigService key with a method that
 * builds a new DFeConfigServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DFeService;

namespace JalvaTec.Services.Business
{
    class CreateDFeConfigService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DFeConfigService;
        }

        public IBusinessService Service()
        {
            return new DFeConfigServiceImpl();
        }
    }
}
