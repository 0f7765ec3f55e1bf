/*
 * Sends notices to users about certificates that are close to expiring or already expired.
 * Schedule starts Execute once every 24 hours from the task's configured start time. Execute loads
 * certificate settings and resolves each certificate id returned by the job service.
 * ValidarCertificado then works out the whole days left and creates a notification for each
 * permissioned user when that count is 30, 15, 7 or -1 (expired). It skips any user who already
 * has a notification of the same kind for that certificate name. Expired notifications are deleted
 * after the certificate loop, and _isRunning is true only while a scheduled run is executing.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using JalvaTec.eForms.Services.Business.UserNotification;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.VO.UserNotification;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public class CertificatesNotificationTaskImpl : AbstractTaskImpl, ITask
    {
        private ITaskRunnerService _taskRunnerService;
        private CertificatesNotificationTaskVO _task;
        private ITorrelioJobService _jobService;
        private IUserNotificationService _notificationService;
        private IUserService _userService;
        private bool _isRunning;

        /// <summary>
        /// Each collaborator service is resolved from ConnectorServiceFactory once, here, and
        /// reused on every run.
        /// </summary>
        public CertificatesNotificationTaskImpl(CertificatesNotificationTaskVO task) : base()
        {
            this._task = task;
            _taskRunnerService = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _notificationService = (IUserNotificationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.UserNotificationService);
            _userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
        }

        /// <summary>
        /// Stops and disposes the timers started by Schedule.
        /// </summary>
        public void Dispose()
        {
            this.StopSchedules();
        }

        public void Execute(object config)
        {
            try
            {
                _log.Debug($"{this._task.Type.GetDescription()} - Iniciando execução da tarefa...");

                // Certificate settings are read from GeneralSettings and loaded on every run, so
                // changes take effect on the next run.
                var configurations = new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes);
                CertificatesManager.Instance.LoadConfiguration(configurations);

                var certList = _jobService.FindAllCertificates();

                certList.ForEach(certId =>
                {
                    // A certificate id that cannot be resolved is only logged and skipped.
                    var cert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certId, true);
                    if (cert == null)
                        _log.Debug($"{this._task.Type.GetDescription()} - Certificado {certId} não encontrado no ambiente, o monitoramento não será realizado.");
                    else
                    {
                        _log.Debug($"{this._task.Type.GetDescription()} - Validando certificado {certId}");
                        ValidarCertificado(cert, certId);
                    }
                });


                _log.Debug($"{this._task.Type.GetDescription()} - Excluindo notificações expiradas");
                // Runs only after every certificate has been checked. An exception while checking
                // one certificate skips the remaining certificates and this deletion.
                _notificationService.DeleteAllExpirated();
            }
            catch (Exception exc)
            {
                // Errors are logged at Debug level and not rethrown, so the scheduler callback
                // still completes normally.
                _log.Debug($"{this._task.Type.GetDescription()} - Erro ao gerar notificações de certificados expirados. Detalhes: {exc.Message}. StackTrace: {exc.StackTrace}");
            }
            _log.Debug($"{this._task.Type.GetDescription()} - Tarefa de geração de notificações de certificados expirados para o monitor encerrada");
        }

        private void ValidarCertificado(X509Certificate2 cert, string certId)
        {

            var certName = SecurityHelper.GetCertificateOriginalName(cert);

            var certExpiration = DateTime.Parse(cert.GetExpirationDateString());
            // Only certificates expiring within the next 31 days go on to the day check.
            if (certExpiration < DateTime.Now.AddDays(31))
            {
                var diff = certExpiration.Subtract(DateTime.Now);
                // Truncates to whole days, and any time already past becomes -1. For example, 15.8
                // days left gives 15, which triggers a notice, and 16.2 gives 16, which does not.
                // Every run after expiry yields -1.
                int days = diff.TotalDays < 0 ? -1 : (int)diff.TotalDays;

                _log.Debug(string.Format("{0} - O certificado {1} irá expirar em {2} dias", this._task.Type.GetDescription(), certName, days));

                if (!days.IsIn(30, 15, 7, -1))
                {
                    _log.Debug($"{this._task.Type.GetDescription()} - Não é necessário criar notificação para o certificado {certName}");
                }
                else
                {
                    var usersIds = this._userService.GetPermissionedUserIdsByCertId(certId);
                    // With no users this only logs, and the loop below does nothing.
                    if (!usersIds.Any())
                    {
                        _log.Debug($"{this._task.Type.GetDescription()} - Não foi localizado nenhum usuário permissionado para os jobs deste certificado.");
                    }

                    foreach (var userId in usersIds)
                    {
                        NotificationMessageKindEnum msgKind = NotificationMessageKindEnum.None;
                        // Maps the four trigger day counts to a message kind. Any other value
                        // leaves None, which the check below skips.
                        switch (days)
                        {
                            case -1: msgKind = NotificationMessageKindEnum.CertificateExpired; break;
                            case 7: msgKind = NotificationMessageKindEnum.CertificateExpiresIn7Days; break;
                            case 15: msgKind = NotificationMessageKindEnum.CertificateExpiresIn15Days; break;
                            case 30: msgKind = NotificationMessageKindEnum.CertificateExpiresIn30Days; break;
                        }

                        if (msgKind != NotificationMessageKindEnum.None)
                        {
                            // Fetched per user so the duplicate check covers that user's existing
                            // eMonitor notifications. Without it, an expired certificate, which
                            // yields -1 on every daily run, would create a new notice each day.
                            var notifications = this._notificationService.GetAll(NotificationReceiverKindEnum.User, userId, NotificationModuleEnum.eMonitor);

                            if (!notifications.Any(x => x.Message.Kind == msgKind && x.Message.CertName == certName))
                            {
                                _log.Debug(string.Format("{0} - Criando mensagem de notificação de expiração de certificado para o usuário {1}", this._task.Type.GetDescription(), userId));
                                var notification = CreateNotification(userId, certName, msgKind, days);
                                this._notificationService.Add(notification);
                                _log.Debug($"{this._task.Type.GetDescription()} - Notificação criada com sucesso.");
                            }
                        }
                    }
                }
            }
            else
            {
                _log.Debug($"{this._task.Type.GetDescription()} - O certificado {certName} irá expirar em mais de 30 dias. Não é necessário criar notificações.");
            }
        }

        /// <summary>
        /// Builds the notification for one user. The body includes the day count for the 7/15/30
        /// kinds and uses fixed wording for the expired kind.
        /// </summary>
        private UserNotificationVO CreateNotification(long userId, string certName, NotificationMessageKindEnum messageKind, int days)
        {
            var body = string.Empty;
            // Link stays empty for these notifications.
            var link = string.Empty;
            var title = $"Aviso de expiração do certificado {certName}";

            switch (messageKind)
            {
                case NotificationMessageKindEnum.CertificateExpiresIn7Days:
                case NotificationMessageKindEnum.CertificateExpiresIn15Days:
                case NotificationMessageKindEnum.CertificateExpiresIn30Days:
                    body = string.Format("Atenção, o seguinte certificado irá expirar em {0} dias: {1}. Providencie a atualização do mesmo.", days, certName);
                    break;
                case NotificationMessageKindEnum.CertificateExpired:
                    body = $"Atenção, o seguinte certificado está expirado: {certName}. Providencie a atualização do mesmo.";
                    break;
            }

            var userNotificationVO = new UserNotificationVO()
            {
                Module = NotificationModuleEnum.eMonitor,
                ReceiverId = userId,
                ReceiverKind = NotificationReceiverKindEnum.User,
                Message = new XmlNotificationMessageVO()
                {
                    Title = title,
                    Body = body,
                    Link = link,
                    Kind = messageKind,
                    CertName = certName
                },
                CreateDate = DateTime.Now,
                ExpirationDate = DateTime.Now.AddDays(60),
                Status = NotificationStatusEnum.Created
            };

            return userNotificationVO;
        }

        /// <summary>
        /// Reports the flag set around the scheduled callback; a direct call to Execute does not
        /// set it.
        /// </summary>
        public bool IsRunning()
        {
            return _isRunning;
        }

        public void Schedule()
        {
            // Saves the config before checking Active, so an inactive task is still saved but gets
            // no timer.
            _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.CertificatesNotification, _task, false);
            if (_task.Active)
            {
                // A 24-hour interval makes the task run daily from StartTime's hour and minute,
                // and the task's description is used in log messages.
                this.ScheduleTask(this._task.StartTime.Hour, this._task.StartTime.Minute, 24f, () =>
                {
                    this._isRunning = true;
                    this.Execute(null);
                    // Updated is reset after the run, and the reset config is saved.
                    this._task.Updated = false;
                    _taskRunnerService.UpdateConfig(TaskRunnerTypeEnum.CertificatesNotification, _task, false);
                    this._isRunning = false;
                }, _log, this._task.Type.GetDescription());

                _log.Debug($"{this._task.Type.GetDescription()} - Task {_task.Id} agendada com sucesso");
            }
        }
    }
}
