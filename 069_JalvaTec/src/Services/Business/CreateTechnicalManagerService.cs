/*
 * Implements ICreateService by pairing the ServiceConst.TechnicalManagerService key with a method
 * that builds a new TechnicalManagerServiceImpl each time the Service method is called.
 */
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Core.Service;

namespace JalvaTec.Services.Business
{
  class CreateTechnicalManagerService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.TechnicalManagerService;
        }

        public IBusinessService Service()
        {
            return new TechnicalManagerServiceImpl();
        }
    }
}
