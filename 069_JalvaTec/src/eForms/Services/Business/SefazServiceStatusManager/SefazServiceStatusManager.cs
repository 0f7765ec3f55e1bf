/*
 * Polls pending SEFAZ service-status consults on a background thread every 20 seconds while the
 * application manager instance is alive. Each pass loads a fresh batch into _consults.
 * ProcessItens then resolves each item's job by branch ID and its NF-e connection from values in
 * the request XML. ConsultServiceStatus calls the web service and sets the response and status.
 * UpdateItens then writes the whole batch back. An exception escaping a pass is logged and skips
 * that pass's update.
 */
using log4net;
using JalvaTec.eForms.Services.Business.SefazServiceStatus;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.SefazServiceStatusManager
{
    public class SefazServiceStatusManager
    {
        private readonly IOutputConnectionService _connectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        private readonly IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private readonly ITorrelioJobService _jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        /// <summary>
        /// Replaced on each pass by GetConsultItens; ProcessItens mutates these same items and
        /// UpdateItens saves this list.
        /// </summary>
        private List<SefazServiceStatusVO> _consults;
        private Thread _serviceStatusThread;

        /// <summary>
        /// Creates a background thread named TSSS running Process; the loop ends only when the
        /// manager instance is no longer alive.
        /// </summary>
        public void Start()
        {
            _serviceStatusThread = new Thread(new ThreadStart(Process))
            {
                IsBackground = true,
                Name = "TSSS",
                Priority = ThreadPriority.Normal
            };

            _serviceStatusThread.Start();
        }

        public void Process()
        {
            while (JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    GetConsultItens();
                    ProcessItens();
                    UpdateItens();
                }
                catch (Exception ex)
                {
                    _log.Error($"Erro ao processar a consulta de status do serviço da SEFAZ. Ex.: {ex.Message}. Stack: {ex.StackTrace}.");
                }

                Thread.Sleep(20000);
            }
        }

        private void GetConsultItens()
        {
            _consults = new List<SefazServiceStatusVO>();
            _consults.AddRange(_processService.GetSefazServiceStatusConsultItens());
        }

        private void ProcessItens()
        {
            if (_consults.Any())
            {
                _log.Debug($"Iniciando processamento de {_consults.Count} consultas de status de serviço da SEFAZ.");

                foreach (var item in _consults)
                {
                    // Stamped before any lookup, so items that fail early still carry a consult
                    // time; a successful call stamps it again.
                    item.ConsultDate = DateTime.Now;

                    // The branch ID is narrowed to int to look the job up by code.
                    var job = _jobService.FindTorrelioJobByCode((int)item.IdFilial);

                    if (job == null)
                    {
                        _log.Error($"Filial não encontrada para a consulta de status de serviço ID {item.Id}.");
                        item.Status = ConsultServiceStatusEnum.Error;
                        break;
                    }

                    // The request XML is parsed once per value: the versao attribute of
                    // consStatServ, tpAmb (defaulting to "2" when absent) and cUF. Convert.ToInt32
                    // turns a null UF code into 0.
                    var version = XDocument.Parse(item.ConsultXml).FindElement("consStatServ")?.FindAttribute("versao")?.ValueOrDefault();
                    var environment = XDocument.Parse(item.ConsultXml).FindElement("tpAmb")?.Value ?? "2";
                    var ufCode = XDocument.Parse(item.ConsultXml).FindElement("cUF")?.ValueOrDefault();
                    var connection = _connectionService.FindNfeByCabUFAmbient(version, Convert.ToInt32(ufCode), Convert.ToInt32(environment), false);

                    if (connection == null)
                    {
                        _log.Error($"Conexão não encontrada com a versão {version}, UF {ufCode} e ambiente {environment}.");
                        item.Status = ConsultServiceStatusEnum.Error;
                        break;
                    }

                    item.RetXml = ConsultServiceStatus(item, connection, job.CertName, ufCode);
                }
            }
        }

        private string ConsultServiceStatus(SefazServiceStatusVO item, NfeConnectionVO connection, string certificateName, string ufCode)
        {
            try
            {
                _log.Debug($"Disparando consulta de status de serviço para a conexão {connection.name} com o certificado {certificateName}.");
                var result = WSNFeManager.CallServiceStatus(connection, certificateName, Convert.ToInt32(ufCode), item.ConsultXml);
                _log.Debug($"Retorno da consulta de status de serviço ID {item.Id}: {result}");
                item.ConsultDate = DateTime.Now;

                // Success only requires a cStat element in the response; its value is not
                // examined.
                if (XDocument.Parse(result).ElementExists("cStat"))
                    item.Status = ConsultServiceStatusEnum.Sucess;
                else
                    item.Status = ConsultServiceStatusEnum.Error;

                return result;
            }
            catch (Exception ex)
            {
                // Communication errors do not propagate: the item is marked Error, and a fixed
                // message is returned and stored as its RetXml.
                _log.Error($"Erro ao disparar consulta de status do serviço para a conexão {connection.name} e certificado {certificateName}. Ex.: {ex.Message}. Stack: {ex.StackTrace}.");
                item.Status = ConsultServiceStatusEnum.Error;
                return "Falha de comunicação com o WebService de status de serviço.";
            }
        }

        private void UpdateItens()
        {
            // An empty batch skips the database update.
            if (_consults.Any())
            {
                _log.Debug($"Atualizando {_consults.Count} consultas de status de serviço na base de processamento.");
                _processService.UpdateSefazServiceStatusConsultItens(_consults);
            }
        }
    }
}
