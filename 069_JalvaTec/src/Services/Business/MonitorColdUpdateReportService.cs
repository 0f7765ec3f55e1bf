using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.Core.Service;

namespace JalvaTec.Services.Business
{
  /// <summary>
  /// Classe que cria o serviço do módulo de envio de email do relatório de atualização da base COLD
  /// </summary>
  class MonitorColdUpdateReportService : ICreateService
  {
    /// <inheritdoc />
    public string Key()
    {
      return ServiceConst.MonitorColdUpdateReportService;
    }

    /// <inheritdoc />
    public IBusinessService Service()
    {
      return new ColdUpdateManagerReportServiceImpl();
    }
  }
}
