/*
 * Implements ICreateService by pairing the ServiceConst.ExportDatabaseConfig key with a method
 * that builds a new ExportDatabaseConfigServiceImpl each time Service is called.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ExportDatabaseConfig;

namespace JalvaTec.Services.Business
{
    class CreateExportDatabaseConfigService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.ExportDatabaseConfig;
        }

        public IBusinessService Service()
        {
            return new ExportDatabaseConfigServiceImpl();
        }
    }
}
