/*
 * Implements ICreateService by pairing the ServiceConst.Authentication key with a method that
 * builds a new AuthenticationServiceImpl on every Service call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Authentication;

namespace JalvaTec.Services.Business
{
    class CreateAuthenticationService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.Authentication;
        }

        public IBusinessService Service()
        {
            return new AuthenticationServiceImpl();
        }
    }
}
