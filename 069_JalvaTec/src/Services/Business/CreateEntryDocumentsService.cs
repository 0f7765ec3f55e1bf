/*
 * Implements ICreateService by pairing the ServiceConst.EntryDocument key with a method that
 * builds a new EntryDocumentsServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EntryDocuments;

namespace JalvaTec.Services.Business
{
    class CreateEntryDocumentsService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.EntryDocument;
        }

        public IBusinessService Service()
        {
            return new EntryDocumentsServiceImpl();
        }
    }
}
