/*
 * Implements ICreateService by pairing the ServiceConst.Datacenter key with a method that builds a
 * new DatacenterServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Datacenter;

namespace JalvaTec.Services.Business
{
    class CreateDatacenterService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.Datacenter;
        }

        public IBusinessService Service()
        {
            return new DatacenterServiceImpl();
        }
    }
}
