/*
 * Implements ICreateService by pairing the ServiceConst.LogoService key with a method that returns
 * a new LogoServiceImpl on each call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Logos;
 
namespace JalvaTec.Services.Business
{
    class CreateLogoService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.LogoService;
        }

        public IBusinessService Service()
        {
            return new LogoServiceImpl();
        }
    }
}
