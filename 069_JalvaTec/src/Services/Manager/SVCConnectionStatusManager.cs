using JalvaTec.eForms.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Connection;
using System.Threading.Tasks;

namespace JalvaTec.Services.Manager
{
    /// <summary>
    /// A classe responsável pelo gerenciamento da verificação e validação das conexões de saida de SVC antes de rodar a contingência
    /// </summary>
    public class SVCConnectionStatusManager
    {
        private static SVCConnectionStatusManager _instance;

        public static SVCConnectionStatusManager Instance
        {
            get
            {
                lock (_lock)
                {
                    // Created once under the lock. The constructor starts both background loops,
                    // so the first access also starts status polling and cleanup.
                    return _instance ?? (_instance = new SVCConnectionStatusManager());
                }
            }
        }

        /// <summary>
        /// Define o objeto responsável por manipular os arquivos de log
        /// </summary>
        private log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Define o serviço responsável por manipular os dados das conexões de saída
        /// </summary>
        private IOutputConnectionService _outputConnectionService = null;

        /// <summary>
        /// Constrói o objeto que guarda a informação da conexão e do seu status
        /// </summary>
        private SVCConnectionStatusManager()
        {
            _log.DebugFormat("Iniciando gerenciador de validação do status das conexões de saída em contingência SVC...");
            _svcConnectionList = new List<SVCConnectionStatusVO>();
            _outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            // Both loops run until Manager.InstanceIsAlive turns false, checking it once per pass.
            Task.Factory.StartNew(VerifySVCConnectionsStatus);
            Task.Factory.StartNew(RemoveUnverifiedConnections);

        }

        /// <summary>
        /// Lista com as conexões de saída que são utilizadas como contingência em SVC
        /// </summary>
        private List<SVCConnectionStatusVO> _svcConnectionList;

        /// <summary>
        /// Função responsável por verificar o status das conexões de saída de SVC a cada 5 minutos 
        /// </summary>
        private void VerifySVCConnectionsStatus()
        {
            while (Manager.InstanceIsAlive)
            {
                lock (_lockConnections)
                {
                    if (_svcConnectionList.Any())
                    {
                        // Only entries whose last check is at least five minutes old are queried.
                        // A new entry is dated ten minutes back, so the next pass checks it.
                        foreach (var svcConnection in _svcConnectionList.Where(x => DateTime.Now.Subtract(x.LastSEFAZVerification).TotalMinutes >= 5))
                        {
                            // The connection record is reloaded on every check, so a connection
                            // made inactive since the last pass is seen.
                            NfeConnectionVO currentConnectionRecord;
                            try
                            {
                                currentConnectionRecord = _outputConnectionService.FindNfeByCode(svcConnection.SVCConnection.id);
                            }
                            catch (Exception ex)
                            {
                                _log.Error(ex);
                                currentConnectionRecord = null;
                            }
                            // A missing record or a failed lookup counts as offline.
                            if (currentConnectionRecord == null)
                            {
                                svcConnection.IsOnline = false;
                                svcConnection.LastSEFAZVerification = DateTime.Now;
                                continue;
                            }
                            _log.DebugFormat("Validando status da conexão de saída '{0}' com o estado '{1}'", svcConnection.SVCConnection.name, currentConnectionRecord.uf);

                            svcConnection.SVCConnection = currentConnectionRecord;

                            // Only an active connection is sent a status request; any other status
                            // counts as offline without a remote call.
                            if (currentConnectionRecord.CurrentStatus == ConnectionStatus.Online)
                            {
                                try
                                {
                                    var xmlRetorno = SendXml(svcConnection);
                                    var cstat = XDocument.Parse(xmlRetorno).FindElement("cStat").ValueOrDefault();
                                    _log.DebugFormat("XML Retorno status da conexão de saída '{0}' com o estado '{1}' - XML: '{2}'", svcConnection.SVCConnection.name, currentConnectionRecord.uf, xmlRetorno);
                                    // Return codes 114, 582 and 999 count as offline; any other
                                    // code counts as online.
                                    svcConnection.IsOnline = !cstat.IsIn("114", "582", "999");
                                }
                                catch
                                {
                                    // Any failure to send, get a reply or parse it marks the
                                    // connection offline.
                                    svcConnection.IsOnline = false;
                                }
                            }
                            else
                            {
                                svcConnection.IsOnline = false;
                            }
                            // Set after every check, successful or not, so a failed connection is
                            // also retried only after five minutes.
                            svcConnection.LastSEFAZVerification = DateTime.Now;
                        }
                    }
                }
                // The whole pass, including the remote calls, holds _lockConnections. Callers of
                // IsSVCOnline and SetSVCConnectionToOffline wait until it ends.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Marca a conexão atual de SVC para offline, relizado quando da um timeout na conexão de saída.
        /// </summary>
        /// <param name="uf">Estado do WS</param>
        /// <param name="connection">Dados da conexão de SVC</param>
        public void SetSVCConnectionToOffline(int uf, NfeConnectionVO connection)
        {
            lock (_lockConnections)
            {
                // Entries are keyed by both state and connection id. The same connection used for
                // two states is tracked twice.
                var svcConnection = _svcConnectionList.Find(x => x.UF == uf && x.SVCConnection.id == connection.id);

                // An unknown pair is ignored here; only IsSVCOnline adds entries.
                if (svcConnection != null)
                {
                    svcConnection.IsOnline = false;
                }
            }
        }

        /// <summary>
        /// Função responsável por remover as conexões de saída que fizeram 20 minutos sem serem utilizadas. Esse procedimento é realizado de 1 em 1 minuto
        /// </summary>
        private void RemoveUnverifiedConnections()
        {
            while (Manager.InstanceIsAlive)
            {
                lock (_lockConnections)
                {
                    // Removal depends on LastUsage, not on the last check. After removal, the next
                    // request re-adds the pair with an unknown status and waits again.
                    _svcConnectionList.RemoveAll(x =>
                    {
                        if (DateTime.Now.Subtract(x.LastUsage).TotalMinutes >= 20)
                        {
                            _log.DebugFormat("Removendo conexão de saída '{0}' com o estado '{1}' do gerenciador de verificação de status, pois está a mais de 20 minutos sem solicitação", x.SVCConnection.name, x.UF);
                            return true;
                        }
                        return false;
                    });
                }
                // Runs once a minute, so an unused entry can stay for up to about 21 minutes.
                Thread.Sleep(1000 * 60 * 1);
            }
        }

        /// <summary>
        /// Verifica se a conexão de SVC atual está online
        /// </summary>
        /// <param name="uf"></param>
        /// <param name="connection"></param>
        /// <returns>true se a conexão está online, caso contrário false</returns>
        public bool IsSVCOnline(int uf, NfeConnectionVO connection, String certificateName)
        {
            // Blocks the caller, polling every 500 ms, until the verification loop has set a
            // status. A first request for a pair therefore waits for that pair's first remote
            // check.
            while (Manager.InstanceIsAlive)
            {
                lock (_lockConnections)
                {
                    var svcConnection = _svcConnectionList.Find(x => x.UF == uf && x.SVCConnection.id == connection.id);

                    if (svcConnection != null)
                    {
                        if (svcConnection.IsOnline.HasValue)
                        {
                            // Only an answered request counts as usage, which keeps the entry from
                            // being removed.
                            svcConnection.LastUsage = DateTime.Now;

                            return svcConnection.IsOnline.Value;
                        }
                    }
                    else
                    {
                        _svcConnectionList.Add(new SVCConnectionStatusVO(uf, connection, certificateName));
                    }
                }
                Thread.Sleep(500);
            }
            // Reached only when the manager stops before a status is known.
            return false;
        }

        /// <summary>
        /// Monta o xml de envio, serializa e envia o XML de consulta de status de operação para a UF responsável pela conexão de saída passada como parâmetro
        /// </summary>
        /// <param name="connection">Conexão de SVC na qual será teste o status</param>
        /// <returns>O XML de retorno da consulta de status</returns>
        private string SendXml(SVCConnectionStatusVO connection)
        {
            var xmlEnvio = WSNFeManager.CallServiceStatus(connection.SVCConnection, connection.CertificateName, connection.UF);

            // A null or empty reply throws, which the verification loop records as offline.
            if (xmlEnvio == null || (xmlEnvio != null && String.IsNullOrEmpty(xmlEnvio)))
                throw new Exception("Retorno da SEFAZ em branco.");

            return xmlEnvio;
        }

        /// <summary>
        /// Guards creation of the single instance.
        /// </summary>
        private static Object _lock = new Object();

        /// <summary>
        /// Guards the connection list and every entry's fields.
        /// </summary>
        private static Object _lockConnections = new Object();
    }

    /// <summary>
    /// O objeto principal que guarda a informação da conexão e do seu status
    /// </summary>
    internal class SVCConnectionStatusVO
    {

        /// <summary>
        /// Estado da URL para o serviço
        /// </summary>
        public int UF
        {
            get; set;
        }

        /// <summary>
        /// Conexão de saída atual do serviço
        /// </summary>
        public NfeConnectionVO SVCConnection
        {
            get; set;
        }

        /// <summary>
        /// Certificado a ser utilizado na conexão
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate
        {
            get; set;
        }

        public String CertificateName
        {
            get; set;
        }

        /// <summary>
        /// Estado da conexão com o serviço
        /// </summary>
        public bool? IsOnline
        {
            get; set;
        }

        /// <summary>
        /// Última solicitação para a conexão
        /// </summary>
        public DateTime LastUsage
        {
            get; set;
        }

        /// <summary>
        /// Última verificação do status das conexões entre o banco de dados e o SEFAZ
        /// </summary>
        public DateTime LastSEFAZVerification
        {
            get; set;
        }

        /// <summary>
        /// Constrói o objeto que guarda a informação da conexão e do seu status
        /// </summary>
        /// <param name="uf">estado</param>
        /// <param name="connection">conexao</param>
        public SVCConnectionStatusVO(int uf, NfeConnectionVO connection, String certificateName)
        {
            UF = uf;
            SVCConnection = connection;
            Certificate = HelperXml.GetCertificate(certificateName, false);
            CertificateName = certificateName;
            // Null means not yet checked. IsSVCOnline keeps waiting while it is null.
            IsOnline = null;
            LastUsage = DateTime.Now;
            // Ten minutes back is past the five-minute threshold, so the first check runs on the
            // next pass instead of five minutes later.
            LastSEFAZVerification = DateTime.Now.AddMinutes(-10);
        }
    }
}
