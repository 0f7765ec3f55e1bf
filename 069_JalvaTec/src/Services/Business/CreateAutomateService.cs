/*
 * Implements ICreateService by pairing the ServiceConst.Automate key with a method that returns a
 * new AutomateServiceImpl on each call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Automate;

namespace JalvaTec.Services.Business
{
    class CreateAutomateService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.Automate;
        }

        public IBusinessService Service()
        {
            return new AutomateServiceImpl();
        }
    }
}
