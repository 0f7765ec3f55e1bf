/*
 * Implements ICreateService by pairing the ServiceConst.FormatFields key with a method that builds
 * a new FormatFieldsServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.FormatFields;

namespace JalvaTec.Services.Business
{
    class CreateFormatFieldsService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.FormatFields;
        }

        public IBusinessService Service()
        {
            return new FormatFieldsServiceImpl();
        }
    }
}
