/*
 * Implements ICreateService by pairing the ServiceConst.ExportFileFormatService key with a method
 * that builds a new ExportFileFormatServiceImpl each time Service is called.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
 
namespace JalvaTec.Services.Business
{
    class CreateExportFileFormatService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.ExportFileFormatService;
        }

        public IBusinessService Service()
        {
            return new ExportFileFormatServiceImpl();
        }
    }
}
