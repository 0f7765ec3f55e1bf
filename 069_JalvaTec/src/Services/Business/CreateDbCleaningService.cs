/*
 * Implements ICreateService by pairing the ServiceConst.DbMaintenanceService key with a method
 * that builds a new DbMaintenanceServiceImpl on every call.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DbMaintenance;
 
namespace JalvaTec.Services.Business
{
    class CreateDbCleaningService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DbMaintenanceService;
        }

        public IBusinessService Service()
        {
            return new DbMaintenanceServiceImpl();
        }
    }
}
