/*
 * Runs a background loop that collects usage statistics from pluggable modules, saves them as
 * transmission lots, sends pending lots to a server and periodically uploads configuration-table
 * snapshots. Start reads settings, waits for a working database connection and starts one worker
 * thread. Each pass scans the DLLs beside the executing assembly for classes implementing
 * ILicenseClient. For each such class, statistics are saved in lots and all pending lots are sent.
 * The configuration upload then runs with the proxy and product of the last class found. Stop
 * clears Executing and pulses the shared lock, so the wait between passes ends early.
 */
using JalvaTec.License.Client.Controller;
using JalvaTec.License.Core.DAL;
using JalvaTec.License.Log;
using JalvaTec.License.Util;
using JalvaTec.License.Util.ExceptionExtension;
using JalvaTec.License.Util.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace JalvaTec.License.Client.Manager
{
    public class LicenseClientManager
    {
        /// <summary>
        /// Lock shared by ProcessWait and Stop; Monitor.Wait and Monitor.Pulse must both be called
        /// while holding it.
        /// </summary>
        private readonly Object _threadLoker = new Object();
        /// <summary>
        /// Volatile, so the worker thread sees the false written by Stop; Execute checks it before
        /// every pass.
        /// </summary>
        public volatile bool Executing = true;
        private IClientServiceController _serviceController;
        private AdditionalInformation _addInformation;
        private ClientManagerHelper _clientManager;
        /// <summary>
        /// Milliseconds ProcessWait pauses between passes.
        /// </summary>
        private int _processingInterval;
        private int _configProcessInterval;
        /// <summary>
        /// Number of statistics requested from a module per lot, kept between 100 and 100000.
        /// </summary>
        private int _statisticLot;
        private Thread _mainThread;
        private ILog _log;

        public void Start()
        {
            // A helper without a log is created first so debug events can be written before the
            // logger exists; it is replaced once the log and service controller are ready.
            this._clientManager = new ClientManagerHelper();
            _processingInterval = Convert.ToInt32(ConfigurationManager.AppSettings["ProcessingInterval"]);
            _clientManager.WriteDebugEvent("Interval:" + _processingInterval.ToString(), EventLogEntryType.Information);
            // A missing or non-positive setting falls back to 10000 ms; Convert.ToInt32 of a
            // missing key gives 0, which lands here.
            if (_processingInterval < 1)
            {
                _processingInterval = 10000;
            }

            _statisticLot = Convert.ToInt32(ConfigurationManager.AppSettings["StatisticLot"]);
            // Clamped to 100..100000. For example, a missing key gives 0 and becomes 100, and
            // 250000 becomes 100000.
            if (_statisticLot > 100000)
            {
                _statisticLot = 100000;
            }
            if (_statisticLot < 100)
            {
                _statisticLot = 100;
            }

            _clientManager.WriteDebugEvent("Lot:" + _statisticLot.ToString(), EventLogEntryType.Information);

            _serviceController = new ClientServiceControllerImpl();
            _clientManager.WriteDebugEvent("Criando log.", EventLogEntryType.Information);
            _log = LicenseLogFactory.Instance.GetLogger("LicenseClient");
            _clientManager.WriteDebugEvent("Log criado.", EventLogEntryType.Information);
            _log.Debug("Validando conexão com a base de dados");
            // Blocks Start until the "LicenseContext" connection test passes, retrying every five
            // minutes; the returned value is not used.
            ValidateConnectionString();
            _log.Debug("Validação da conexão concluida");
            this._clientManager = new ClientManagerHelper(_log, _serviceController);

            // Host information is read once here and reused for every lot; FindStatisticsSend
            // reloads it only if this call returned null.
            _addInformation = _clientManager.GetAdditionalInformations();

            // One named thread runs Execute, and Start returns as soon as it has started.
            this._mainThread = new Thread(Execute)
            {
                Name = "LicenseClientThread",
                Priority = ThreadPriority.Highest
            };
            this._mainThread.Start();
        }

        public void Execute()
        {
            try
            {
                // Each pass ends in ProcessWait, so Executing is checked again after the interval
                // or after Stop wakes the thread.
                while (Executing)
                {
                    GetAllDllProcess();
                }
            }
            catch (Exception ex)
            {
                // An exception that escapes a pass ends the loop and the thread, and is written
                // only as a debug event.
                string msg = string.Format("Erro ao capturar dlls dos processos. Ex: {0}", ex.Message);
                _clientManager.WriteDebugEvent(msg, EventLogEntryType.Error);
            }
        }
        public void Stop()
        {
            lock (_threadLoker)
            {
                // Setting the flag and pulsing under the same lock wakes a thread blocked in
                // ProcessWait, so it exits without waiting out the full interval.
                Executing = false;
                Monitor.Pulse(_threadLoker);
            }
        }

        ///<summary>
        ///Método responsável por carregar as assembliesno diretório e 
        ///verificar se são processos que implementam a ILicense, caso seja executa também
        ///o método FindStatisticsSend onde são encontradas as estatisticas e enviadas para o servidor.
        ///</summary>
        private void GetAllDllProcess()
        {
            try
            {
                List<string> assemblies = GetAssemblies();
                // Proxy and product keep the values of the last matching class across all
                // assemblies; if none is found, ProcessConfiguration receives a null proxy and
                // NFe.
                ConnectorProxy proxy = null;
                ProductCode product = ProductCode.NFe;
                foreach (var assemblyStr in assemblies)
                {
                    try
                    {
                        // Every DLL in the directory is loaded; assemblies whose types cannot be
                        // loaded throw ReflectionTypeLoadException and are skipped without a log
                        // entry.
                        var assembly = Assembly.LoadFrom(assemblyStr);

                        
                        foreach (var type in assembly.GetTypes())
                        {

                            // Classes are matched by the interface's full name and created through
                            // their parameterless constructor. Statistics are stored before
                            // sending, so the send step also picks up lots left from earlier
                            // passes.
                            if (type.IsClass && type.GetInterface("JalvaTec.License.Client.Manager.ILicenseClient") != null)
                            {
                                _log.DebugFormat("Iniciando processamento do modulo: ", type.Name);
                                ILicenseClient client = (ILicenseClient)Activator.CreateInstance(type);
                                
                                product = FindProductByType(type);
                                proxy = client.GetProxy();
                                FindStatisticsSend(client, product);
                                SendStatisticsToServer(client, proxy);
                            }
                        }
                    }
                    catch (ReflectionTypeLoadException)
                    {
                        //Não irá logar erro de DLL que não implementam ILicense
                    }
                    catch (LicenseNotFoundException ex)
                    {
                        _log.Error(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        // Other failures log each exception along the InnerException chain, then
                        // the assembly path, and scanning continues with the next DLL.
                        for (Exception inner = ex; inner != null; inner = inner.InnerException)
                        {
                            _log.ErrorFormat("Falha no processo de captura de estatísticas. Ex: {0}. ST:{1}.", inner.Message, inner.StackTrace);
                        }
                        _log.ErrorFormat("Erro acontece em: {0}", assemblyStr);
                    }
                }

                // Runs once per pass after all assemblies, even when no module was found.
                ProcessConfiguration(proxy,product);

            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro ao capturar dlls dos processos. Ex: {0}", ex.Message);
                _clientManager.WriteDebugEvent(msg, EventLogEntryType.Error);
                _log.ErrorFormat("Erro ao capturar dlls dos processos. Ex: {0}. ", ex.Message);
            }
            finally
            {
                // The wait sits in finally, so a failed pass still pauses for the interval before
                // the next one.
                ProcessWait();
            }
        }

        ///<summary>
        ///Método que busca as estatisticas conforme a quantidade de lot setada em app.config até 
        ///o lot retornar vazio do Controller.
        ///</summary>
        private void FindStatisticsSend(ILicenseClient client, ProductCode product)
        {
            try
            {
                _log.Debug("Iniciando a captura das estatisticas");

                if (_addInformation == null)
                {
                    _addInformation = _clientManager.GetAdditionalInformations();
                }
                string eformsVersion;
                string eformsPatch;
                // Version and patch are looked up once per module and stamped onto the header of
                // every lot.
                _clientManager.GetEFormsInformation(product, out eformsVersion, out eformsPatch);

                bool executit = true;
                while (executit)
                {
                    _log.Debug("Iniciando a busca do Lot de estatisticas");
                    ProcessStatisticVO statistics = client.Process(_statisticLot);
                    // Lots are requested until one comes back smaller than _statisticLot. With a
                    // lot size of 100, counts of 100, 100 and 40 make three lots. That last,
                    // smaller lot, even one of zero, is still saved and passed to
                    // UpdateProcessedStatistics.
                    if (statistics.LotCount < _statisticLot)
                    {
                        executit = false;
                    }
                    _log.Debug("Adicionando informações ao crosstalk.");
                    statistics.CrossTalkMessage.CrossTalkHeader.EFormsVersion = eformsVersion;
                    statistics.CrossTalkMessage.CrossTalkHeader.EFormsPatch = eformsPatch;
                    statistics.CrossTalkMessage.CrossTalkHeader.AdditionalInformation = _addInformation;

                    _log.Debug("Salvando lot para envio.");
                    // Saving first means the module is told its statistics were processed only
                    // after their lot is stored.
                    _serviceController.SaveLotTransmission(statistics.CrossTalkMessage);
                    _log.Debug("Atualizando estatisticas.");
                    client.UpdateProcessedStatistics(statistics);
                    _log.Debug("Estatisticas atualizadas.");
                }
                _log.Debug("Finalizado a captura das estatisticas");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao capturar as estatisticas. Ex: {0}. ", ex.Message);
                _clientManager.WriteDebugEvent(ex.Message, EventLogEntryType.Error);
                // Rethrown so GetAllDllProcess logs the assembly and skips the send step for this
                // module.
                throw ex;
            }
        }

        ///<summary>
        ///Método retorna a lista de CrossTalk em base 64 este é convertido em objeto
        ///para envio para o servidor, após retorno com sucesso da atualização de token na licença
        ///de origem é atualizado os registros das estatisticas para terem seu envio consistido.
        ///</summary>
        private void SendStatisticsToServer(ILicenseClient client, ConnectorProxy proxy)
        {
            try
            {               
                _log.Debug("Iniciando processo de envio dos Lots");
                // Reads every lot still at status 0, including lots saved in earlier passes or by
                // other modules, and sends each through the current module's proxy.
                List<LicenseTransmissionVO> lotList = _serviceController.GetLotForTransmission();
                foreach (var lot in lotList)
                {
                    _log.Debug("Iniciando verificação do processo");
                    // Lots that fail this check are not sent now; they stay pending unless they
                    // are older than three months.
                    if (_clientManager.VerifyWSProcessError(lot.CrossTalkEmission, proxy))
                    {
                        _log.Debug("Tentando enviar estatísticas para o servidor");
                        string response = String.Empty;
                        try
                        {
                            response = _clientManager.SendStatisticsToServer(lot.CrossTalkEmission, proxy);
                        }
                        catch (Exception ex)
                        {
                            _log.ErrorFormat("Erro ao enviar estatísticas para servidor. Ex: {0}. ", ex.Message);
                            // A send failure is rethrown, which stops the remaining lots in this
                            // pass.
                            throw ex;
                        }
                        
                        _log.Debug("Processando retorno do servidor.");
                        CrossTalkMessage crossReturn = Serializer.DeserializeXML<CrossTalkMessage>(response);
                        // A response code other than 100 is only logged; the lot keeps status 0
                        // and is tried again on a later pass. A reply with no body or no response
                        // counts as success.
                        if (crossReturn.CrossTalkBody != null && crossReturn.CrossTalkBody.EFormsResponse != null && crossReturn.CrossTalkBody.EFormsResponse.Message.Code != 100)
                        {
                            _log.DebugFormat("Erro no envio de estatísticas: Codigo: {0} Descrição: {1}, Observação: {2}", crossReturn.CrossTalkBody.EFormsResponse.Message.Code, crossReturn.CrossTalkBody.EFormsResponse.Message.Description, crossReturn.CrossTalkBody.EFormsResponse.Message.Observation);
                        }
                        else
                        {
                            _log.Debug("Lot de estatísticas inseridas com sucesso.");
                            _log.Debug("Finalizando processo de garantia de consistência.");
                            lot.CrossTalkReturn = crossReturn;
                            // Status 1 removes the lot from later GetLotForTransmission reads; the
                            // token and license updates follow only after the lot is stored as
                            // processed.
                            lot.Status = 1; //Processado
                            _serviceController.UpdateLicenseTransmission(lot);
                            _log.Debug("Atualizado registros de transmissão.");
                            _serviceController.UpdateTokenLicense(lot);
                            _log.Debug("Atualizado Token.");
                            _clientManager.LicenseUpdate(crossReturn);
                            // Pauses five seconds after each successful lot before the next send.
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        // For example, a lot whose header time is four months old is closed with
                        // status 2 and is no longer read, while a lot two months old stays at
                        // status 0.
                        if(lot.CrossTalkEmission.CrossTalkHeader.DateTime < DateTime.Now.AddMonths(-3))
                        {
                            _log.Debug("O registro de transmissão com data inferior à 3 meses, ele será finalizado com status de erro.");
                            lot.Status = 2;
                            _serviceController.UpdateLicenseTransmission(lot);
                        }
                    }
                }
                _log.Debug("Finalizado processo de envio dos Lots");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao enviar estatísticas para servidor. Ex: {0}. ", ex.Message);
                _clientManager.WriteDebugEvent(ex.Message, EventLogEntryType.Error);
                throw ex;
            }
        }
        private ProductCode FindProductByType(Type tp)
        {
            // Maps by class name only; any other name falls back to NFe.
            switch (tp.Name)
            {
                case "ClientNFeController":
                    return ProductCode.NFe;
                case "ClientCTeController":
                    return ProductCode.CTe;
                case "ClientMDFeController":
                    return ProductCode.MDFe;
                case "ClientNFCeController":
                    return ProductCode.NFCe;
                case "ClientNFSeController":
                    return ProductCode.NFSe;
                default:
                    return ProductCode.NFe;
            }
        }
        ///<summary>
        ///Método que busca os arquivos no diretório, e retorna a lista de dll encontradas no diretório.
        ///</summary>
        private List<String> GetAssemblies()
        {
            // Looks only in the folder of the running assembly, without subfolders; a null
            // directory gives an empty list.
            var codeBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            List<String> asmLst = new List<String>();

            _log.DebugFormat("Procurando dlls no diretório {0}.", codeBase);

            if (codeBase != null)
            {
                var files = Directory.GetFiles(codeBase, "*.dll");
                asmLst.AddRange(files);
            }
            return asmLst;
        }
        ///<summary>
        ///Método que espera o tempo de processamento configurado no app.config.
        ///</summary>
        private void ProcessWait()
        {
            lock (_threadLoker)
            {
                // Returns after _processingInterval milliseconds, or earlier when Stop pulses the
                // lock.
                Monitor.Wait(_threadLoker, _processingInterval);
            }
        }

        private bool ValidateConnectionString()
        {
            // Recurses after a five-minute sleep on each failure, so it can only return true and
            // blocks the calling thread until the database answers.
            if (DataBaseContextManager.Instance.TestConnection("LicenseContext"))
            {
                return true;
            }
            _log.Debug("Não foi possivel estabelecer comunicação com a base de dados. Nova tentativa sera realizada em 5 minutos.");
            Thread.Sleep(300000);
            return ValidateConnectionString();
        }

        private void ProcessConfiguration(ConnectorProxy proxy, ProductCode product)
        {
            try
            {
                ConfigLicensePackageVO configuration = _serviceController.GetDataPackageConfig();
                // Runs only when enabled and the last upload is older than ProcessInterval days.
                // With ProcessInterval 7, a LastTransmission ten days ago runs the upload, and one
                // three days ago does not.
                if (configuration.Enable)
                {
                    if (configuration.LastTransmission < DateTime.Now.AddDays(-configuration.ProcessInterval))
                    {
                        _log.DebugFormat("Iniciado busca de configurações no banco de dados", new object[] { });
                        List<CrossTalkMessage> packageList = FindConfiguration(configuration, product);
                        foreach (var package in packageList)
                        {
                            _log.DebugFormat(string.Format("Enviando pacote {0} de {1} para o servidor", package.CrossTalkHeader.PackageNumber, package.CrossTalkHeader.TotalPackages), new object[] { });

                            // Packages are sent in order. The first rejected package stops the
                            // upload and leaves LastTransmission unchanged, so the whole set is
                            // rebuilt and sent on a later pass.
                            if (!SendConfigurationToServer(package, proxy, configuration))
                            {
                                _log.DebugFormat("Configurações não enviadas, ocorreu um erro no envio dos pacotes.", new object[] { });
                                return;
                            }
                            Thread.Sleep(3000);
                        }
                        _log.DebugFormat("Processo de envio das configurações finalizado", new object[] { });
                        // Stamped only after every package is accepted. An empty list, such as an
                        // oversized snapshot discarded by FindConfiguration, also stamps it.
                        // Enable, possibly changed by SendConfigurationToServer, is saved in the
                        // same update.
                        configuration.LastTransmission = DateTime.Now;
                        _serviceController.UpdatePackageConfig(configuration);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged along the inner chain and not rethrown, so the pass
                // continues to ProcessWait.
                for (Exception inner = ex; inner != null; inner = inner.InnerException)
                {
                    _log.ErrorFormat("Falha no envio das configurações. Ex: {0}. ST:{1}.", inner.Message, inner.StackTrace);
                }
            }
        }

        private List<CrossTalkMessage> FindConfiguration(ConfigLicensePackageVO config, ProductCode product)
        {
            byte[] configPackage = _serviceController.GetConfiguration(config.TablesConfig);
            
            // 5242880 bytes is 5 × 1024 × 1024; a larger compressed snapshot is dropped and an
            // empty list is returned.
            if(configPackage.Length > 5242880)
            {
                _log.DebugFormat(string.Format("O pacote excedeu o limite de 5 MB e será descartado. Total de bytes {0}", configPackage.Length), new object[] { });
                return new List<CrossTalkMessage>();
            }


            LicenseVO license = _serviceController.GetLastLicense();
            string lastToken = _serviceController.GetLastToken();

            List<CrossTalkMessage> packageList = new List<CrossTalkMessage>();
            // All packages of one upload carry this same new GUID, and PackageNumber counts from 1
            // against TotalPackages. With three chunks the messages are 1, 2 and 3 of 3, and only
            // the first carries the compressed registry XML.
            Guid licenseGUID = Guid.NewGuid();
            short contPackage = 1;

            var packages = Utility.SplitByteArray(configPackage, 250000);
            foreach (var package in packages)
            {
                CrossTalkMessage message = new CrossTalkMessage()
                {
                    CrossTalkBody = new CrossTalkBody()
                    {
                        Configuration = Convert.ToBase64String(package),
                        Registry = contPackage == 1 ? MountXmlRegistry(config.RegistryConfig) : string.Empty
                    },
                    CrossTalkHeader = new CrossTalkHeader()
                    {
                        ResponseCode = 200,
                        ResponseCodeMessage = "Processamento realizado com sucesso",
                        ProcessCode = 1003,
                        MessageType = 100,
                        ExchangePattern = 1,
                        ContentType = "text/xml",
                        GUID = licenseGUID,
                        DateTime = DateTime.Now,
                        Token = lastToken,
                        PackageNumber = contPackage,
                        TotalPackages = (short)packages.Count,
                        ProductCode = (short)product.GetHashCode(),
                        LicenseName = license.Name,
                        LicenseGUID = license.LicenseId
                    }
                };

                packageList.Add(message);
                contPackage++;
            }
            return packageList;
        }

        private string MountXmlRegistry(List<string> registryConfig)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<RegistryConfig>");
            foreach (var register in registryConfig)
            {
                xml.Append(RegistryUtil.MountXmlWithRegisters(register));
            }
            xml.Append("</RegistryConfig>");

            // An empty registry list yields just the RegistryConfig root before compression.
            return Compression.Compress(xml.ToString(), Encoding.UTF8);
        }

        private bool SendConfigurationToServer(CrossTalkMessage message, ConnectorProxy proxy, ConfigLicensePackageVO config)
        {
            // When the check fails, nothing is sent and false is returned, which also stops the
            // upload in ProcessConfiguration.
            if (_clientManager.VerifyWSProcessError(message, proxy))
            {
                _log.Debug("Tentando enviar configurações para o servidor.");
                String response = String.Empty;
                try
                {
                    response = _clientManager.SendConfigurationToServer(message, proxy);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro ao enviar estatísticas para servidor. Ex: {0}. ", ex.Message);
                    throw ex;
                }

                _log.Debug("Processando retorno do servidor.");
                CrossTalkMessage crossReturn = Serializer.DeserializeXML<CrossTalkMessage>(response);
                // Any code other than 100 makes the method return false.
                if (crossReturn.CrossTalkBody?.EFormsResponse?.Message.Code != 100)
                {
                    _log.DebugFormat("Erro no envio dos pacotes de configuração: Código: {0} Descrição: {1}, Observação: {2}", crossReturn.CrossTalkBody.EFormsResponse.Message.Code, crossReturn.CrossTalkBody.EFormsResponse.Message.Description, crossReturn.CrossTalkBody.EFormsResponse.Message.Observation);
                    return false;
                }
                // On success, the server's TransferConfigStatus, or true when it is missing,
                // becomes config.Enable. ProcessConfiguration saves it after the last package, so
                // a false value turns the upload off for later passes.
                config.Enable = crossReturn.CrossTalkBody?.EFormsResponse?.TransferConfigStatus ?? true;
                _log.Debug("Pacote de configurações enviado com sucesso.");
                return true;
            }
            return false;
        }
    }
}
