/*
 * Implements ICreateService by pairing the ServiceConst.MDFeControlService key with a method that
 * builds a new MDFeControlServiceImpl on every call.
 */
using JalvaTec.Core.Service;

using JalvaTec.eForms.Services.Business.MDFeControl;

namespace JalvaTec.Services.Business
{
    class CreateMDFeControlService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.MDFeControlService;
        }

        public IBusinessService Service()
        {
            return new MDFeControlServiceImpl();
        }
    }
}
