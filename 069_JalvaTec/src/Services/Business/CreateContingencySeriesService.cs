/*
 * Implements ICreateService by pairing the ServiceConst.ContingencySeries key with a method that
 * returns a new ContingencySeriesServiceImpl each time Service is called.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ContingencySeries;

namespace JalvaTec.Services.Business
{
    class CreateContingencySeriesService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.ContingencySeries;
        }

        public IBusinessService Service()
        {
            return new ContingencySeriesServiceImpl();
        }
    }
}
