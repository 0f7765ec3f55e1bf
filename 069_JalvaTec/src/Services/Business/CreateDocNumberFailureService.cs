/*
 * Implements ICreateService by pairing the ServiceConst.DocNumberFailureService key with a method
 * that builds a new DocNumberFailureServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Department;

namespace JalvaTec.Services.Business
{
    class CreateDocNumberFailureService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DocNumberFailureService;
        }

        public IBusinessService Service()
        {
            return new DocNumberFailureServiceImpl();
        }
    }
}
