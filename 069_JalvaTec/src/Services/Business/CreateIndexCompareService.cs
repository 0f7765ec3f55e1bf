/*
 * Implements ICreateService by pairing the ServiceConst.IndexCompareService key with a method that
 * builds a new IndexCompareServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.IndexTool;

namespace JalvaTec.Services.Business
{
    class CreateIndexCompareService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.IndexCompareService;
        }

        public IBusinessService Service()
        {
            return new IndexCompareServiceImpl();
        }
    }
}
