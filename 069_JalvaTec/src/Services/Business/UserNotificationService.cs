using JalvaTec.eForms.Services.Business.UserNotification;
using JalvaTec.Core.Service;

namespace JalvaTec.Services.Business
{
  /// <summary>
  /// Classe utilizada para criar o serviço do módulo de notificação do usuário
  /// </summary>
  class UserNotificationService : ICreateService
  {
    /// <inheritdoc />
    public string Key()
    {
      return ServiceConst.UserNotificationService;
    }

    /// <inheritdoc />
    public IBusinessService Service()
    {
      return new UserNotificationServiceImpl();
    }
  }
}
