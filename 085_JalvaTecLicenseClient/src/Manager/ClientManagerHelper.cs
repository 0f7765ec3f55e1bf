using JalvaTec.License.Client.Controller;
using JalvaTec.License.Client.WebLicense;
using JalvaTec.License.Log;
using JalvaTec.License.Util;
using JalvaTec.License.Util.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Net;

namespace JalvaTec.License.Client.Manager
{
    /// <summary>
    /// All traffic of the client service with the licence server (the DoOperation SOAP call, with
    /// the URL from the registry and the module's proxy), plus the station data sent along.
    /// </summary>
    internal class ClientManagerHelper
    {
        private readonly ILog _log;
        private readonly IClientServiceController _serviceController;
        private readonly WebServer _webServer = new WebServer();
        private readonly LicenseLogEvent _logEvent = new LicenseLogEvent("LicenseClientService");

        public ClientManagerHelper()
        {
        }

        public ClientManagerHelper(ILog log, IClientServiceController serviceController)
        {
            _log = log;
            _serviceController = serviceController;
        }

        /// <summary>
        /// Writes to the event log; a log that cannot be written is ignored.
        /// </summary>
        public void WriteDebugEvent(string message, EventLogEntryType eventType)
        {
            try
            {
                switch (eventType)
                {
                    case EventLogEntryType.Error:
                        _logEvent.LogError(message);
                        break;
                    case EventLogEntryType.Warning:
                        _logEvent.LogWarn(message);
                        break;
                    default:
                        _logEvent.LogInfo(message);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        public AdditionalInformation GetAdditionalInformations()
        {
            return new AdditionalInformation
            {
                SystemOperationName = Environment.OSVersion.VersionString,
                DatabaseName = _serviceController.GetDatabaseInformation()
            };
        }

        /// <summary>
        /// Reads Version and Patch of the installed eForms Connector from the registry; missing
        /// values come back empty.
        /// </summary>
        public void GetEFormsInformation(ProductCode product, out string eformsVersion, out string eformsPatch)
        {
            eformsVersion = string.Empty;
            eformsPatch = string.Empty;

            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            var path = string.IsNullOrWhiteSpace(domain) ? @"Software\JalvaTec\eForms" : @"Software\JalvaTec\eForms_" + domain;

            using (var key = Registry.LocalMachine.OpenSubKey(path + "\\Connector", false))
            {
                if (key == null)
                {
                    _log.DebugFormat("Versão do eForms não encontrada no registro para o produto {0}.", product);
                    return;
                }

                eformsVersion = Convert.ToString(key.GetValue("Version"));
                eformsPatch = Convert.ToString(key.GetValue("Patch"));
            }
        }

        /// <summary>
        /// Asks the server whether the process of the message may be sent (VerifyProcessExistence).
        /// True only when the server answers with success; an unreachable server or a refusal
        /// gives false, and the message stays pending.
        /// </summary>
        public bool VerifyWSProcessError(CrossTalkMessage message, ConnectorProxy proxy)
        {
            try
            {
                var verify = new CrossTalkMessage
                {
                    CrossTalkHeader = new CrossTalkHeader
                    {
                        ProcessCode = (int)ProcessCodeEnum.VerifyProcessExistence,
                        MessageType = (int)MessageTypeEnum.License,
                        ExchangePattern = (byte)ExchangePatternEnum.Request,
                        ContentType = "text/xml",
                        GUID = message.CrossTalkHeader.GUID,
                        DateTime = DateTime.Now,
                        Token = message.CrossTalkHeader.Token,
                        EnterpriseId = message.CrossTalkHeader.EnterpriseId
                    },
                    CrossTalkBody = new CrossTalkBody()
                };

                var response = Serializer.DeserializeXML<CrossTalkMessage>(DoOperation(verify, proxy));
                var code = response.CrossTalkBody?.EFormsResponse?.Message?.Code;
                if (code != (int)MessageCodeEnum.Sucess)
                {
                    _log.DebugFormat("Servidor recusou o processo {0}: Código {1}.", verify.CrossTalkHeader.GUID, code);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao verificar o processo no servidor. Ex: {0}", ex.Message);
                return false;
            }
        }

        public string SendStatisticsToServer(CrossTalkMessage message, ConnectorProxy proxy)
        {
            return DoOperation(message, proxy);
        }

        public string SendConfigurationToServer(CrossTalkMessage message, ConnectorProxy proxy)
        {
            return DoOperation(message, proxy);
        }

        /// <summary>
        /// A reply may offer a renewed licence; it is loaded through the support component (the
        /// console's licence screen), so here it is only reported.
        /// </summary>
        public void LicenseUpdate(CrossTalkMessage crossReturn)
        {
            var update = crossReturn.CrossTalkBody?.EFormsResponse?.LicenseUpdate;
            if (update != null && update.LicenseAvailable)
            {
                _log.Info("O servidor disponibilizou uma licença atualizada.");
                WriteDebugEvent("O servidor disponibilizou uma licença atualizada.", EventLogEntryType.Warning);
            }
        }

        private string DoOperation(CrossTalkMessage message, ConnectorProxy proxy)
        {
            _webServer.Url = RegistryUtil.GetServerUrl();
            _webServer.Proxy = CreateProxy(proxy);

            return _webServer.DoOperation(Serializer.Serialize(message));
        }

        /// <summary>
        /// Same rules as the support component's activation proxy.
        /// </summary>
        private static IWebProxy CreateProxy(ConnectorProxy connection)
        {
            if (connection == null || !connection.HasProxyServer())
            {
                return null;
            }

            var myProxy = new WebProxy(string.Format("{0}:{1}", connection.Address, connection.Port), false);
            if (connection.UsingAutentication())
            {
                myProxy.Credentials = new NetworkCredential(connection.UserName, connection.Password, connection.Domain);
            }
            else
            {
                myProxy.Credentials = null;
                myProxy.UseDefaultCredentials = true;
            }

            return myProxy;
        }
    }
}
