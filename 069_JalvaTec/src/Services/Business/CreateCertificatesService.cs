/*
 * Implements ICreateService by pairing the ServiceConst.CertificateService key with a method that
 * builds a new CertificatesServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Certificates;

namespace JalvaTec.Services.Business
{
    class CreateCertificatesService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.CertificateService;
        }

        public IBusinessService Service()
        {
            return new CertificatesServiceImpl();
        }
    }
}
