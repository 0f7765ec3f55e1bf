/*
 * Implements ICreateService by pairing the ServiceConst.ColdFileGeneratorInstance key with a
 * method that returns a new ColdFileGeneratorInstanceServiceImpl on each call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ColdInstance;

namespace JalvaTec.Services.Business
{
  class CreateColdFileGeneratorInstanceService : ICreateService
  {
    public string Key()
    {
      return ServiceConst.ColdFileGeneratorInstance;
    }

    public IBusinessService Service()
    {
      return new ColdFileGeneratorInstanceServiceImpl();
    }
  }
}
