/*
 * Implements ICreateService by pairing the ServiceConst.EntryDestConsultService key with a method
 * that builds a new EntryDestConsultServiceImpl each time Service is called.
 */
using JalvaTec.Core.Service;

using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;

namespace JalvaTec.Services.Business
{
    class CreateDestConsultService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.EntryDestConsultService;
        }

        public IBusinessService Service()
        {
            return new EntryDestConsultServiceImpl();
        }
    }
}
