using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Pix;

namespace JalvaTec.Services.Business
{
  /// <summary>
  /// Classe utilizada para criar o serviço do módulo do PIX
  /// </summary>
  class PixService : ICreateService
  {
    /// <inheritdoc />
    public string Key()
    {
      return ServiceConst.PixService;
    }

    /// <inheritdoc />
    public IBusinessService Service()
    {
        return new PixServiceImpl();
    }
  }
}
