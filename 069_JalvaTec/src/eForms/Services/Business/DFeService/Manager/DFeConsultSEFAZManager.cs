/*
 * Runs one background polling loop per certificate. For every configured CNPJ and document kind
 * (NF-e, CT-e, MDF-e), the loop asks the SEFAZ distribution web service for documents after a
 * stored NSU cursor and queues the results as DAO invocations. The constructor loads the
 * certificate and builds per-kind connection parameters, and Start spawns a thread that runs
 * StartProcess. StartProcess seeds a first NSU through GetStartNSU and gates each config by its
 * LastConsultation time. It then calls ConsultDFe repeatedly, classifying each batch with
 * ProcessReturn, until the cursor catches up with maxNSU. All DAO work goes into one list that
 * StartProcess creates and passes down to the methods it calls. ConsultDFe keeps calls at least a
 * second apart through a field shared by every config of the certificate.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeDistribuicaoDFe;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Security;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.Events;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager
{
    public partial class DFeConsultSEFAZManager
    {
        /// <summary>
        /// Appears only in the thread name that Start builds.
        /// </summary>
        private long _dfeInstanceId;
        private ILog _log;
        private IProcessService _processService;
        /// <summary>
        /// Assigned on each GetInstanceId call, not in the constructor.
        /// </summary>
        private ILogDocumentService _logDocumentService;
        /// <summary>
        /// Each of the three parameter sets stays null when its connection id does not resolve to
        /// the matching connection type; configs of that kind then run with null parameters.
        /// </summary>
        private DFeConsultManagerParameters _parametersNFe;
        private DFeConsultManagerParameters _parametersCTe;
        private DFeConsultManagerParameters _parametersMDFe;
        private IDFeInstanceService _dfeInstanceService;
        /// <summary>
        /// UTC time at which the last web service call returned; ConsultDFe waits until a full
        /// second has passed since then. It starts at DateTime.MinValue, so the first call never
        /// waits.
        /// </summary>
        private DateTime _lastConsult;
        /// <summary>
        /// Key into both DFeConfigsGrouppedsByCertificate and StartedCertificateThread, so it must
        /// match the name the cache groups configs under.
        /// </summary>
        private string _certificateName;
        /// <summary>
        /// Set true after any return from SEFAZ and false only when a config exhausts its retries.
        /// Because it is a field, its value carries from one config to the next. After each
        /// config's retry loop, a false value makes StartProcess write a synthetic error return.
        /// </summary>
        private bool _sefazReturnOccurred;
        /// <summary>
        /// Set only by the parameterless-free constructor; it is what ValidCertificate reports on.
        /// </summary>
        private X509Certificate2 _certObject;

        /// <summary>
        /// True only when the constructor loaded the certificate; an instance from the
        /// parameterless constructor reports false.
        /// </summary>
        public bool ValidCertificate()
        {
            return _certObject != null;
        }

        private object _lock = new object();
        /// <summary>
        /// Filled during a pass with configs whose consultation met a MissingCertificateException.
        /// After the pass, each one has its LastConsultation pushed forward, and then the list is
        /// cleared.
        /// </summary>
        private List<DFeConfigVO> _missingCertConfigs = new List<DFeConfigVO>();

        /// <summary>
        /// Loads the certificate before anything else; on BusinessException it logs and rethrows,
        /// so no manager exists for a certificate that cannot be loaded. It then resolves the three
        /// output connections and builds consult parameters only for those of the expected type.
        /// </summary>
        public DFeConsultSEFAZManager(string certName, long dfeInstanceId, long nfeConnectionId, long cteConnectionId, long mdfeConnectionId)
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.DFeConsultSEFAZManager);

            _dfeInstanceService = (IDFeInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeInstanceService);

            _certificateName = certName;

            try
            {
                _certObject = HelperXml.GetCertificate(certName, false);
            }
            catch (BusinessException ex)
            {
                _log.Error("Não foi possível carregar o certificado " + certName + ". Ex.: " + ex.Message + ". As consultas desse certificado não serão realizadas.");
                throw ex;
            }

            _dfeInstanceId = dfeInstanceId;
            _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

            OutputConnectionVO nfeConnection = OutputConnectionManager.Instance.GetOutputConnection(nfeConnectionId);
            OutputConnectionVO cteConnection = OutputConnectionManager.Instance.GetOutputConnection(cteConnectionId);
            OutputConnectionVO mdfeConnection = OutputConnectionManager.Instance.GetOutputConnection(mdfeConnectionId);

            // The type test is false for a null connection, so an unknown connection id leaves
            // that kind's parameters null rather than throwing here.
            if (nfeConnection is NfeConnectionVO)
                _parametersNFe = this.GetConsultParameters(nfeConnection as NfeConnectionVO);

            if (cteConnection is CteConnectionVO)
                _parametersCTe = this.GetConsultParameters(cteConnection as CteConnectionVO);

            if (mdfeConnection is MdfeConnectionVO)
                _parametersMDFe = this.GetConsultParameters(mdfeConnection as MdfeConnectionVO);
        }

        /// <summary>
        /// Leaves every field at its default, including the logger, the services and the
        /// certificate.
        /// </summary>
        public DFeConsultSEFAZManager()
        {

        }

        /// <summary>
        /// Starts the polling thread and returns at once; the loop in StartProcess runs until the
        /// instance stops or no configs remain for this certificate. The thread is not marked as
        /// background, so it keeps the process alive while its loop runs.
        /// </summary>
        public void Start(int threadId)
        {
            // For example, thread 3 of instance 42 is named "TCS_3_I_42".
            var threadname = "TCS_" + threadId.ToString() + "_I_" + _dfeInstanceId.ToString();
            var t = new Thread(new ThreadStart(StartProcess))
            {
                Name = threadname,
                Priority = ThreadPriority.Highest,
            };
            t.Start();

        }

        /// <summary>
        /// Outer loop: each pass waits out a cache reload and reads this certificate's configs,
        /// ending the thread when there are none. It then consults each distinct config and finally
        /// postpones configs with a missing certificate. Any exception that escapes ends the
        /// thread, and the finally block always removes the certificate from
        /// StartedCertificateThread.
        /// </summary>
        private void StartProcess()
        {
            try
            {
                // Created once per thread and reused by every config and every pass; each
                // InvokeDAOMethods call receives the list as it stands at that moment.
                List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();
                
                // Read once at thread start, so this loop does not see later changes. ConsultDFe
                // and GetCTeReturnKind, by contrast, read the setting on every call.
                var isCentralAmbient = JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                while (DFeInstanceManager.Instance.InstanceIsAlive)
                {
                    // Polls every 500 ms so that the grouped dictionary is not read while the
                    // cache is being replaced.
                    while (DFeCacheManager.Instance.LoadingNewCache)
                    {
                        Thread.Sleep(500);
                    }
                    
                    // TryGetValue leaves the list null when the certificate has no entry; the next
                    // check treats that the same as an empty list.
                    DFeCacheManager.Instance.DFeConfigsGrouppedsByCertificate.TryGetValue(_certificateName, out List<DFeConfigVO> dfeConfigList);
                    
                    if (dfeConfigList == null || !dfeConfigList.Any())
                    {
                        // With nothing left to consult, the certificate is deregistered and the
                        // outer loop ends; the finally block then runs the same removal again.
                        _log.DebugFormat("Encerrando thread de consulta para o certificado: {0} pois não há mais CNPJS a serem consultados", _certificateName);
                        DFeInstanceManager.Instance.StartedCertificateThread.Remove(_certificateName);
                        break;
                    }
               
                    // Distinct removes duplicate entries as DFeConfigVO's own equality defines
                    // them, so a config listed twice is consulted once per pass.
                    foreach (var dfeConfig in dfeConfigList.Distinct())
                    {
                        try
                        {
                            // In the central ambient, once another part of the program drops this
                            // certificate from the registry, every remaining config is skipped.
                            // The outer loop keeps running until the config list empties or the
                            // instance stops.
                            if (isCentralAmbient && !DFeInstanceManager.Instance.StartedCertificateThread.Contains(_certificateName))
                            {
                                continue;
                            }

                            // Any DocumentKind other than the three handled below leaves the
                            // parameters null; ConsultDFe then fails with a
                            // NullReferenceException, which the retry loop reports as an
                            // unconfigured web service.
                            DFeConsultSEFAZManager.DFeConsultManagerParameters parameters = null;

                            switch (dfeConfig.DocumentKind)
                            {
                                case DFeDocumentKindEnum.NFe:
                                    parameters = _parametersNFe;
                                    break;
                                case DFeDocumentKindEnum.CTe:
                                    parameters = _parametersCTe;
                                    break;
                                case DFeDocumentKindEnum.MDFe:
                                    parameters = _parametersMDFe;
                                    break;
                            }

                            // DateTime.MinValue marks a config that was never consulted. Its
                            // starting NSU is seeded and both the NSU and a LastConsultation of
                            // now are persisted. Because LastConsultation is now set to now, the
                            // one-hour gate below skips this config on this pass unless the
                            // advance branch moves it back.
                            if (dfeConfig.LastConsultation == DateTime.MinValue)
                            {
                                GetStartNSU(parameters, dfeConfig);
                                dfeConfig.LastConsultation = DateTime.Now;
                                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateNSUDFeConfig, new object[] { dfeConfig }));
                                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateLastConsultDFeConfig, new object[] { dfeConfig }));
                                _processService.InvokeDAOMethods(sameTransactionMethods);                                
                            }
                            
                            TimeSpan timeSpan;
                            //Se passou 15 minutos da última consulta, antecipa o processo (se habilitado).
                            if (dfeConfig.AdvanceConsult == true && dfeConfig.CanAdvanceConsult == true && dfeConfig.ImproperConsumption == false)
                            {
                                // UpdateLastConsultation stores the finish time plus 15 minutes,
                                // so subtracting 15 minutes here gives minutes since the last
                                // consultation ended. Example: it ended at 10:00 (stored 10:15),
                                // now is 10:40, elapsed 40 minutes. With DFeWaitingTimeAttempts
                                // 30, LastConsultation moves back two hours to 08:15, the one-hour
                                // gate passes, and the consultation runs now. A null setting makes
                                // the comparison false, so nothing is advanced.
                                timeSpan = DateTime.Now.Subtract(dfeConfig.LastConsultation.AddMinutes(-15));
                                double? dFeWaitingTimeAttempts = DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeWaitingTimeAttempts;
                                if (timeSpan.TotalMinutes > dFeWaitingTimeAttempts && dFeWaitingTimeAttempts != null)
                                {
                                    _log.DebugFormat("O processo de consulta do CNPJ: {0} será antecipado pois está habilitado.", dfeConfig.Cnpj);
                                    // Clearing CanAdvanceConsult makes the advance happen once
                                    // until it is set again elsewhere; ImproperConsumption set by
                                    // a 656 return also blocks it.
                                    dfeConfig.LastConsultation = dfeConfig.LastConsultation.AddHours(-2);
                                    //Indica que a consulta já foi antecipada.
                                    dfeConfig.CanAdvanceConsult = false;
                                }
                            }

                            // The gate requires one hour past LastConsultation, which is 75
                            // minutes after the previous consultation ended, given the 15-minute
                            // offset. The 100 ms sleep before continue keeps a pass over waiting
                            // configs from spinning.
                            timeSpan = DateTime.Now.Subtract(dfeConfig.LastConsultation);

                            //Se passou uma hora desde a ultima consulta e a ultima consulta nao for a primeira devo realizar uma nova consulta
                            if (timeSpan.TotalHours < 1 && dfeConfig.LastConsultation != DateTime.MinValue)
                            {
                                Thread.Sleep(100);
                                continue;
                            }

                            // Counts failed attempts for this config across both retry catches. It
                            // is not reset on success, so at most three retries happen in total
                            // before the loop gives up.
                            int countTentativas = 0;

                            // Each iteration is one consultation. The loop ends when the config is
                            // caught up (ultNSU equals maxNSU, cStat 137 or 656, or the returned
                            // ultNSU equals the stored NSU). It also ends when the config is
                            // removed, a certificate is missing, or retries run out.
                            while (true)
                            {
                                // Holds only this batch's NSUs, so the recap check looks for gaps
                                // inside one return.
                                List<long> nsuList = new List<long>();

                                // The interval is in seconds and is read from the cache on every
                                // iteration, so configuration changes apply without restarting the
                                // thread.
                                int consultInterval = DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeConsultInterval;
                                Thread.Sleep(consultInterval * 1000);

                                while (DFeCacheManager.Instance.LoadingNewCache)
                                    Thread.Sleep(500);

                                // Contains uses the config's equality, so a config that was
                                // replaced by a modified one in a reloaded cache also stops being
                                // consulted here.
                                if (!DFeCacheManager.Instance.DFeConfigsGrouppedsByCertificate.ContainsKey(_certificateName) || !DFeCacheManager.Instance.DFeConfigsGrouppedsByCertificate[_certificateName].Contains(dfeConfig))
                                {
                                    _log.DebugFormat("O processo será abortado pois a configuração com CNPJ: {0} e certificado: {1} foi removida ou modificada.", dfeConfig.Cnpj, dfeConfig.Certificate);
                                    break;
                                }

                                try
                                {
                                    // Builds a key like "123_NFe" from a CNPJ "00123" by stripping
                                    // leading zeros; GetMaxNSU caches its key without this
                                    // trimming.
                                    var keyConsultado = $"{dfeConfig.Cnpj}_{dfeConfig.DocumentKind}".TrimStart('0');
                                    RetDistDFeVO retDeserialized = ConsultDFe(parameters, dfeConfig, _log);
                                    try
                                    {
                                        // The cache write is best effort: a failure only logs and
                                        // the consultation result is still processed.
                                        DFeConsultCacheManager.AddConsultCache(keyConsultado);
                                    }
                                    catch
                                    {
                                        _log.DebugFormat("Falha ao adicionar chave consulta no Redis");
                                    }
               

                                    _log.DebugFormat("Retorno da SEFAZ. cStat: {0}, xMotivo: {1}\nCNPJDest: {2}, ultNSU: {3}, maxNSU: {4}", retDeserialized.cStat, retDeserialized.xMotivo, dfeConfig.Cnpj, retDeserialized.ultNSU, retDeserialized.maxNSU);

                                    _sefazReturnOccurred = true;

                                    // An unchanged ultNSU means nothing new arrived, so the loop
                                    // stops without saving. long.Parse throws on a missing or
                                    // non-numeric ultNSU, which the generic catch counts as a
                                    // failed attempt.
                                    if (dfeConfig.NSU == long.Parse(retDeserialized.ultNSU))
                                    {
                                        _log.DebugFormat("Não será dado continuidade ao processo, pois o NSU {0} já foi processado anteriormente", dfeConfig.NSU);

                                        //NSU já foi consultado anteriormente. 
                                        if (retDeserialized.cStat.Equals("656") && dfeConfig.AdvanceConsult)
                                        {
                                            // A 656 return with an unchanged NSU flags the config,
                                            // so the advance branch above stops firing for it
                                            // until a 137 or 138 clears the flag.
                                            _log.DebugFormat("Consumo indevido para o CNPJ " + dfeConfig.Cnpj + ", não será antecipado a consulta.");
                                            dfeConfig.ImproperConsumption = true;
                                        }

                                        break;
                                    }
                                    //Ambiente central: Buscar o último NSU do CNPJ, para evitar o processamento de NSUS desnecessário (processo lento).
                                    else if (isCentralAmbient && dfeConfig.ConsultKind == DFeConsultKindEnum.LastNSU && dfeConfig.NSU == 0 && Convert.ToInt64(retDeserialized.maxNSU) > 0)
                                    {
                                        // Jumps the cursor to maxNSU without storing any document,
                                        // so nsuList stays empty and no recap runs. The 137/138
                                        // block below then leaves the cursor at maxNSU, because
                                        // ultNSU cannot exceed it.
                                        dfeConfig.NSU = Convert.ToInt64(retDeserialized.maxNSU);
                                    }
                                    else if (retDeserialized.cStat.Equals("138"))
                                    {
                                        // Only cStat 138 carries a document batch; this queues the
                                        // inserts and fills nsuList.
                                        ProcessReturn(retDeserialized, dfeConfig, sameTransactionMethods, nsuList, _log, false);
                                    }

                                    // This must run before the cursor moves below, because
                                    // ProcessRecap measures gaps from the stored NSU up to the
                                    // highest NSU received.
                                    if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap == true && nsuList.Count > 0)
                                    {
                                        DFeFailureVO dFeFailure = new DFeFailureVO();
                                        dFeFailure.DFeConfig = dfeConfig;

                                        ProcessRecap(dFeFailure, nsuList, sameTransactionMethods);
                                    }

                                    _log.DebugFormat("NSU DFeConfig {0} - NSU ultNSU Retorno {1} - NSU maxNSU {2}", dfeConfig.NSU, retDeserialized.ultNSU, retDeserialized.maxNSU);

                                    // Throwing sends a 999 return into the generic catch, so it
                                    // uses one of the three retries.
                                    if (retDeserialized.cStat.Equals("999"))
                                    {
                                        throw new Exception("Erro ao realizar consulta de DF-e.");
                                    }

                                    // Only 137 and 138 move the cursor, and only forward to
                                    // ultNSU. Other statuses are still persisted below with the
                                    // cursor unchanged.
                                    if (retDeserialized.cStat.Equals("138") || retDeserialized.cStat.Equals("137"))
                                    {
                                        if (Convert.ToInt64(retDeserialized.ultNSU) > dfeConfig.NSU)
                                        {
                                            dfeConfig.NSU = Convert.ToInt64(retDeserialized.ultNSU);
                                        }
                                        //Verifica se a última consulta realizada foi nos nsu's futuros.
                                        else if (Convert.ToInt64(retDeserialized.ultNSU) == Convert.ToInt64(retDeserialized.maxNSU) && Convert.ToInt64(retDeserialized.maxNSU) < dfeConfig.NSU)
                                        {
                                            // Covers a cursor that is already past the end, as an
                                            // estimated start can be. Example: stored NSU 5000 and
                                            // ultNSU = maxNSU = 4200 gives a cursor of 4199, so
                                            // the next run reads from there.
                                            if (Convert.ToInt64(retDeserialized.ultNSU) > 1)
                                                dfeConfig.NSU = Convert.ToInt64(retDeserialized.ultNSU) - 1;
                                        }

                                        if (dfeConfig.AdvanceConsult)
                                        {
                                            // A normal 137/138 return lifts a previous
                                            // improper-consumption flag, so advancing can happen
                                            // again.
                                            dfeConfig.ImproperConsumption = false;
                                        }
                                    }

                                    _log.DebugFormat("NSU DFeConfig {0} - NSU ultNSU Retorno {1} - NSU maxNSU {2}", dfeConfig.NSU, retDeserialized.ultNSU, retDeserialized.maxNSU);
                                    
                                    // The cursor is saved after every iteration, so an interrupted
                                    // loop resumes from the last batch that was persisted.
                                    sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.UpdateNSUDFeConfig, new object[] { dfeConfig }));
                                    _processService.InvokeDAOMethods(sameTransactionMethods);

                                    // An ultNSU equal to maxNSU means the config is caught up; 137
                                    // and 656 also end this config's loop for this pass.
                                    if (Convert.ToInt64(retDeserialized.ultNSU) == Convert.ToInt64(retDeserialized.maxNSU) || retDeserialized.cStat.Equals("656") || retDeserialized.cStat.Equals("137"))
                                    {
                                        if (retDeserialized.cStat.Equals("656") && dfeConfig.AdvanceConsult)
                                        {
                                            _log.DebugFormat("Consumo indevido para o CNPJ " + dfeConfig.Cnpj + ", não será antecipado a consulta.");
                                            dfeConfig.ImproperConsumption = true;
                                        }

                                        break;
                                    }
                                }
                                catch (MissingCertificateException ex)
                                {
                                    // The config is queued for postponement at the end of the
                                    // pass; after break it still passes through
                                    // UpdateLastConsultation below.
                                    _log.ErrorFormat("Certificado ausente para o CNPJ {0}. Exceção: {1}", dfeConfig.Cnpj, ex.ToString());
                                    _missingCertConfigs.Add(dfeConfig);
                                    break;
                                }
                                catch (NullReferenceException)
                                {
                                    // A NullReferenceException is reported as an unconfigured web
                                    // service for this document kind; null parameters surface this
                                    // way from ConsultDFe. Attempts 0 to 2 wait one second and
                                    // retry, so the fourth failure aborts.
                                    if (countTentativas < 3)
                                    {
                                        _log.DebugFormat("Erro ao realizar consulta DF-e. Configurar WS de " + dfeConfig.DocumentKind.ToString() + " em \"Configurações\\DFe\"");
                                        countTentativas++;
                                        Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        _sefazReturnOccurred = false;
                                        _log.DebugFormat("Processo para consulta de DF-e abortado, pois atingiu o limite de 3 tentativas.");
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any other failure, including the thrown 999 and parse
                                    // errors, shares the same attempt counter and one-second
                                    // pause.
                                    _log.DebugFormat("Ocorreu um erro na consulta. Realizando tentativa {0} de consulta no DF-e.", countTentativas);

                                    if (countTentativas < 3)
                                    {
                                        _log.DebugFormat("Erro ao realizar consulta DF-e. Detalhes: {0}", ex);
                                        countTentativas++;
                                        Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        _sefazReturnOccurred = false;
                                        _log.DebugFormat("Processo para consulta de DF-e abortado, pois atingiu o limite de 3 tentativas.");
                                        break;
                                    }
                                }

                            }

                            // Outside the central ambient, a config whose retries ran out keeps a
                            // synthetic 999 return as its LastReturnXml. In the central ambient,
                            // raw returns are recorded by ConsultDFe instead.
                            if (!_sefazReturnOccurred && parameters != null && !JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                dfeConfig.LastReturnXml = this.GenerateLastReturnXmlErroNaoCatalogado(parameters.AmbientType);
                            }

                            // Every config that reached the retry loop, whatever its outcome, is
                            // pushed back so that the one-hour gate holds it until the next
                            // window.
                            UpdateLastConsultation(dfeConfig, sameTransactionMethods);
                        }
                        catch (MissingCertificateException)
                        {
                            // A missing certificate raised before the retry loop, for example from
                            // GetStartNSU, ends the whole pass. Configs later in the list wait for
                            // the next pass.
                            _missingCertConfigs.Add(dfeConfig);
                            break;
                        }
                    }


                    foreach (var missingCertDFeConfig in _missingCertConfigs)
                    {
                        // Postpones each affected config by the same rule as a normal
                        // consultation, so it is tried again only after the gate opens.
                        UpdateLastConsultation(missingCertDFeConfig, sameTransactionMethods);
                        _log.ErrorFormat("Certificado {0} com falha para o CNPJ {1} e tentará após 1 hora.", _certificateName, missingCertDFeConfig.Cnpj);
                    }

                    // Cleared so that the next pass does not postpone the same configs again.
                    _missingCertConfigs.Clear();
                }
            }
            catch (Exception improvedException)
            {
                // Any exception that reaches here ends the thread for good; the finally block
                // still deregisters the certificate.
                _log.ErrorFormat("Thread do certificado {0} terminou inesperadamente. Exceção: {1}", _certificateName, improvedException.ToString());
                uUtil.LogAllInnerException(improvedException, _log, false);
            }
            finally
            {
                DFeInstanceManager.Instance.StartedCertificateThread.Remove(_certificateName);
                _log.DebugFormat("Thread para o certificado {0} foi finalizada. Removido da lista StartedCertificateThread.", _certificateName);
            }
        }

        /// <summary>
        /// Builds a return shaped like CreateLastReturnXml's output, with a ConsultaDFe root, cStat
        /// 999 and zeroed NSUs, so readers of LastReturnXml see one format. dhResp is local time as
        /// written by XElement.
        /// </summary>
        private string GenerateLastReturnXmlErroNaoCatalogado(int tipoAmbiente)
        {
            XDocument xDok = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("ConsultaDFe", new XElement("tpAmb", tipoAmbiente), new XElement("cStat", "999"),
                    new XElement("xMotivo", "Erro não catalogado. Entre em contato com o suporte."), new XElement("dhResp", DateTime.Now),
                    new XElement("ultNSU", "000000000000000"), new XElement("maxNSU", "000000000000000")));

            return xDok.ToString();
        }

        /// <summary>
        /// Stores the finish time plus 15 minutes. With the one-hour gate in StartProcess, the next
        /// regular consultation comes 75 minutes after this one; the advance branch subtracts the
        /// 15 minutes back.
        /// </summary>
        private void UpdateLastConsultation(DFeConfigVO dfeConfig, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            dfeConfig.LastConsultation = DateTime.Now.AddMinutes(15);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateLastConsultDFeConfig, new object[] { dfeConfig }));
            _processService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Sorts the batch and records every NSU from cursor+1 to the highest received that is
        /// missing from it. Example: cursor 100 and batch [104, 101, 107, 102] give failures 103,
        /// 105 and 106. One InsertDFeFailure is queued only when a gap exists. The caller
        /// guarantees nsuList is not empty.
        /// </summary>
        private void ProcessRecap(DFeFailureVO dFeFailure, List<long> nsuList, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            nsuList.Sort();

            long maxNsu = nsuList[nsuList.Count - 1];

            long nsu = dFeFailure.DFeConfig.NSU;

            //obtém lista de nsu's faltantes n dfe artefato para capturarmos novamente posteriormente.
            for (long i = nsu + 1; i <= maxNsu; i++)
            {
                if (!nsuList.Contains(i))
                    dFeFailure.NsuFailure.Add(i);
            }

            //se não há nsu's faltantes não precisamos fazer essa inclusão
            if (dFeFailure.NsuFailure.Count() > 0)
            {
                sameTransactionMethods.Add(new JalvaTec.Services.Business.Process.DAOMethodInvocationItem(JalvaTec.Services.Business.Process.DAOMethod.InsertDFeFailure, new object[] { dFeFailure }));
            }
        }

        /// <summary>
        /// Stores each document of a 138 return as a DFe result of the config's CNPJ (kind by the config's document kind,
        /// key from its ch*/inf* element) and lists its NSU for the recap; a recipient manifestation of an NF-e this
        /// installation issued is also queued as a manifestation result of the issuing instance. Documents of no known
        /// kind are kept out of the results but their NSU still counts as received.
        /// </summary>
        public void ProcessReturn(RetDistDFeVO retDeserialized, DFeConfigVO dfeConfig, List<DAOMethodInvocationItem> sameTransactionMethods, List<long> nsuList, ILog log, bool recap)
        {
            // A return without a batch adds nothing, leaving nsuList empty for the recap check.
            if (retDeserialized.loteDistDFeInt == null)
                return;

            foreach (DocZip docZip in retDeserialized.loteDistDFeInt.docZip)
            {
                nsuList.Add(docZip.NSU);
                // Parsing throws on a malformed document, which aborts the whole batch and falls
                // into StartProcess's retry handling.
                XDocument xDocZip = XDocument.Parse(docZip.Value);

                DFeReturnKindEnum kind;
                // Classification follows the config's document kind, not the document's own root,
                // so every document of a CT-e config is tested only against CT-e shapes.
                if (dfeConfig.DocumentKind == DFeDocumentKindEnum.CTe)
                    kind = GetCTeReturnKind(docZip.Value, xDocZip);
                else if (dfeConfig.DocumentKind == DFeDocumentKindEnum.MDFe)
                    kind = GetMDFeResultKind(docZip.Value, xDocZip);
                else
                    kind = GetNFeReturnKind(docZip.Value, xDocZip);

                if (kind == DFeReturnKindEnum.Empty)
                {
                    log.DebugFormat("O documento do NSU {0} do CNPJ {1} não é de um tipo tratado e não será armazenado.", docZip.NSU, dfeConfig.Cnpj);
                    continue;
                }

                string documentKey = GetDocZipDocumentKey(xDocZip);
                log.DebugFormat("Armazenando o documento {0} (NSU {1}, tipo {2}) do CNPJ {3}.", documentKey, docZip.NSU, kind, dfeConfig.Cnpj);

                var dfeResult = new DFeResultVO
                {
                    Cnpj = dfeConfig.Cnpj,
                    DocumentKey = documentKey,
                    NSU = docZip.NSU,
                    ReceiveDate = DateTime.Now,
                    Document = docZip.Value,
                    DocumentKind = kind,
                    Reprocess = docZip.Reprocess
                };
                // The recap flag travels with the insert so that the DAO can tell documents
                // fetched by single-NSU requests apart.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertDFeResult, new object[] { dfeResult, recap }));

                if (dfeConfig.DocumentKind == DFeDocumentKindEnum.NFe && kind.IsIn(DFeReturnKindEnum.NFeOperationConfirmEvent, DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                        DFeReturnKindEnum.NFeOperationUnknownEvent, DFeReturnKindEnum.NFeOperationNotConfirmedEvent))
                {
                    // A positive id means the document key was found in the document log; only
                    // then is a pending manifestation result queued.
                    long instanceId = GetInstanceId(documentKey);
                    if (instanceId > 0)
                    {
                        var manifestation = new DFeManifestationResultVO
                        {
                            Cnpj = dfeConfig.Cnpj,
                            Date = DateTime.Now,
                            DocumentKey = documentKey,
                            Status = DFeManifestationStatusEnum.Pending,
                            InstanceId = instanceId,
                            Document = docZip.Value,
                            Kind = kind,
                            Integrate = dfeConfig.IntegrateManifestationResult
                        };
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertDFeManifestationResult, new object[] { manifestation }));
                    }
                }
            }
        }

        /// <summary>
        /// The access key a distribution document is about, without prefix: its chNFe/chCTe/chMDFe, else the Id of its
        /// infNFe/infCte/infMDFe.
        /// </summary>
        private static string GetDocZipDocumentKey(XDocument xDocZip)
        {
            XElement key = xDocZip.Descendants().FirstOrDefault(x => x.Name.LocalName == "chNFe" || x.Name.LocalName == "chCTe" || x.Name.LocalName == "chMDFe");
            if (key != null)
                return key.Value.RemoveDocumentKeyPrefix();

            XElement inf = xDocZip.Descendants().FirstOrDefault(x => x.Name.LocalName == "infNFe" || x.Name.LocalName == "infCte" || x.Name.LocalName == "infMDFe");
            // With neither element present, an empty key is stored.
            return (inf?.Attribute("Id")?.Value ?? string.Empty).RemoveDocumentKeyPrefix();
        }

        /// <summary>
        /// Resolves the log-document service on every call and returns the id of the instance that
        /// logged this key; callers treat values above zero as found.
        /// </summary>
        private long GetInstanceId(string documentKey)
        {
            _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
            long idInstance = _logDocumentService.GetInstanceId(documentKey);
            return idInstance;
        }

        /// <summary>
        /// Tests the raw text in order: summary, processed NF-e, then events. The first match wins,
        /// so a document containing several of these markers takes the earliest one. Events are
        /// mapped by their tpEvento code, and any code not listed yields Empty, which ProcessReturn
        /// does not store.
        /// </summary>
        private DFeReturnKindEnum GetNFeReturnKind(string xmlItem, XDocument xDocZip)
        {
            if (xmlItem.Contains("<resNFe"))
            {
                return DFeReturnKindEnum.resNFe;
            }
            else if (xmlItem.Contains("<nfeProc"))
            {
                return DFeReturnKindEnum.procNFe;
            }
            else if (xmlItem.Contains("<procEventoNFe") || xmlItem.Contains("<resEvento"))
            {
                var tpEvento = string.Empty;

                tpEvento = (xDocZip.FindElement("tpEvento")).ValueOrDefault();

                EventEnum eventType = EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

                switch (eventType)
                {
                    case EventEnum.NFeCCe:
                        {
                            return DFeReturnKindEnum.NFeCCeEvent;
                        }
                    case EventEnum.NFeOperationConfirm:
                        {
                            return DFeReturnKindEnum.NFeOperationConfirmEvent;
                        }

                    // This event type and NFeOperationNotConfirmed both map to the same return
                    // kind.
                    case EventEnum.MANIFESTACAODESTINATARIO_EVENTO_NAO_REALIZADO:
                        {
                            return DFeReturnKindEnum.NFeOperationNotConfirmedEvent;
                        }
                    case EventEnum.NFeCanc:
                        {
                            return DFeReturnKindEnum.NFeCancEvent;
                        }
                    case EventEnum.NFeOperationUnknown:
                        {
                            return DFeReturnKindEnum.NFeOperationUnknownEvent;

                        }
                    case EventEnum.NFeOperationNotConfirmed:
                        {
                            return DFeReturnKindEnum.NFeOperationNotConfirmedEvent;
                        }
                    case EventEnum.NFeEPEC:
                        {
                            return DFeReturnKindEnum.NFeEPECEvent;
                        }
                    case EventEnum.NFeOperationKnowledge:
                        {
                            return DFeReturnKindEnum.NFeOperationKnowledgeEvent;
                        }
                    case EventEnum.INUTILIZACAO:
                        {
                            return DFeReturnKindEnum.EVENTOINUTILIZACAONFE;
                        }
                    case EventEnum.CANCELAMENTO_POR_SUBSTITUICAO:
                        {
                            return DFeReturnKindEnum.EVENTOCANCELAMENTOPORSUBSTITUICAONFE;
                        }
                    case EventEnum.AUTORIZACAO_USO_EXTERNO:
                        {
                            return DFeReturnKindEnum.EVENTOAUTORIZACAOUSOEXTERNONFE;
                        }
                    case EventEnum.EVENTOCANCELNFCOM:
                        {
                            return DFeReturnKindEnum.PROCEVENTOATUALIZAXMLAUTCANCELAMENTOEVENTOCANCELACAONFCOM;
                        }
                    case EventEnum.CANCELAMENTONFCOM:
                        {
                            return DFeReturnKindEnum.PROCEVENTOATUALIZAXMLAUTCANCELAMENTONFCOM;
                        }
                    // This and PROCINCLUSAODFE both map to MDFeDFeInclusionEvent.
                    case EventEnum.MDFeDFeInclusion:
                        {
                            return DFeReturnKindEnum.MDFeDFeInclusionEvent;
                        }
                    case EventEnum.PROCINCLUSAODFE:
                        {
                            return DFeReturnKindEnum.MDFeDFeInclusionEvent;
                        }
                    case EventEnum.EVENTODESCONHECIMENTOTRANSPORTE:
                        {
                            return DFeReturnKindEnum.EVENTODESCONHECIMENTOTRANSPORTE;
                        }
                    case EventEnum.CANCELCANCELAMENTODFE:
                        {
                            return DFeReturnKindEnum.PROCEVENTOCANCELCANCELAMENTODFE;
                        }
                    case EventEnum.CANCELINCLUSAODFE:
                        {
                            return DFeReturnKindEnum.PROCEVENTOCANCELINCLUSAODFE;
                        }

                    case EventEnum.NFeRequestOfExtensionFirstTime:
                        return DFeReturnKindEnum.NFeRequestOfExtensionFirstTime;
                    case EventEnum.NFeCancelOfRequestOfExtensionFirstTime:
                        return DFeReturnKindEnum.NFeCancelOfRequestOfExtensionFirstTime;
                    case EventEnum.CREDITO_OUTORGADO:
                        return DFeReturnKindEnum.PROCEVENTOCREDITOOUTORGADO;
                    case EventEnum.CANCELAMENTO_CREDITO_OUTORGADO:
                        return DFeReturnKindEnum.PROCEVENTOCANCELCREDITOOUTORGADO;
                    case EventEnum.NFeEffectivePayment:
                        return DFeReturnKindEnum.NFeEffectivePaymentEvent;
                    case EventEnum.NFeImportALCZFM:
                        return DFeReturnKindEnum.NFeImportALCZFMEvent;
                    case EventEnum.NFeLossOrTheftEventBySupplier:
                        return DFeReturnKindEnum.NFeLossOrTheftEventBySupplierEvent;
                    case EventEnum.NFeNoSupplyWithAdvancePayment:
                        return DFeReturnKindEnum.NFeNoSupplyWithAdvancePaymentEvent;
                    case EventEnum.NFeUpdateEstimatedDeliveryDate:
                        return DFeReturnKindEnum.PROCEVENTOATUALIZACAOPREVISAOENTREGA;
                    case EventEnum.NFePresumedCreditAppropriation:
                        return DFeReturnKindEnum.NFePresumedCreditAppropriationEvent;
                    case EventEnum.DESTINACAO_CONSUMO_PESSOAL:
                        return DFeReturnKindEnum.PROCEVENTODESTINACAOCONSUMOPESSOAL;
                    case EventEnum.NFeLossOrTheftEventByAcquirer:
                        return DFeReturnKindEnum.NFeLossOrTheftEventByAcquirerEvent;
                    case EventEnum.NFeDebitAcceptanceByCreditNote:
                        return DFeReturnKindEnum.NFeDebitAcceptanceByCreditNoteEvent;
                    case EventEnum.NFeItemImmobilization:
                        return DFeReturnKindEnum.NFeItemImmobilizationEvent;
                    case EventEnum.NFeFuelCreditAppropriation:
                        return DFeReturnKindEnum.NFeFuelCreditAppropriationEvent;
                    case EventEnum.NFeDependentActivityCreditAppropriation:
                        return DFeReturnKindEnum.NFeDependentActivityCreditAppropriationEvent;
                    case EventEnum.NFeIBSTransfer:
                        return DFeReturnKindEnum.NFeIBSTransferEvent;
                }


            }

            return DFeReturnKindEnum.Empty;
        }

        /// <summary>
        /// Processed CT-e, simplified CT-e and CT-e OS documents are recognised by their root
        /// markers. Events are mapped by tpEvento, first with the model 67 table when GetMod
        /// reports 67, then with the general CT-e table. A model 67 event that the first table does
        /// not match falls through to the general one. Unmatched events yield Empty.
        /// </summary>
        private DFeReturnKindEnum GetCTeReturnKind(string xmlItem, XDocument xDocZip)
        {

            if (xmlItem.Contains("<cteSimpProc"))
            {
                return DFeReturnKindEnum.procCTeSimp;
            }
            else if (xmlItem.Contains("<cteProc"))
            {
                return DFeReturnKindEnum.procCTe;
            }
            else if (xmlItem.Contains("<cteOSProc"))
            {
                return DFeReturnKindEnum.ProcCTeOS;
            }
            else
            {
                //verifica de CTe OS
                if (HelperXml.GetMod(xmlItem) == "67")
                {
                    // Only events get the model 67 mapping, where CCe and cancellation map to
                    // their CT-e OS kinds; other model 67 documents reach Empty.
                    if (xmlItem.Contains("<procEventoCTe"))
                    {
                        var tpEvento = string.Empty;

                        tpEvento = (xDocZip.FindElement("tpEvento")).ValueOrDefault();

                        EventEnum eventType = EventsHelper.GetCTeEventTypeByTpEventoCode(tpEvento);

                        switch (eventType)
                        {
                            case EventEnum.CTeCCe:
                                return DFeReturnKindEnum.CTeOSCCeEvent;
                            case EventEnum.CTeCanc:
                                return DFeReturnKindEnum.CTeOSCancEvent;
                            case EventEnum.CTeGTV:
                                return DFeReturnKindEnum.PROCEVENTOGTVCTE;
                            case EventEnum.CTeEPEC:
                                return DFeReturnKindEnum.CTeEPECEvent;
                            case EventEnum.CTeMultimodal:
                                return DFeReturnKindEnum.EVENTOMULTIMODALCTE;
                            case EventEnum.CTeInsuccess:
                                return DFeReturnKindEnum.CTeInsuccess;
                            case EventEnum.EVENTOCIENCIA_OPERACAO_CTE:
                                return DFeReturnKindEnum.EVENTOCIENCIAOPERACAOCTE;
                            case EventEnum.EVENTOINUTILIZACAO_CTE:
                                return DFeReturnKindEnum.EVENTOINUTILIZACAOCTE;
                            case EventEnum.EVENTOCTE_SUBSTITUICAO:
                                return DFeReturnKindEnum.PROCEVENTOCTESUBSTITUICAO;
                            case EventEnum.EVENTOCONFIRMAPRESTACAO_CTE:
                                return DFeReturnKindEnum.EVENTOCONFIRMAPRESTACAOCTE;
                        }

                        //Eventos que só chegam no DF-e na Central
                        if(JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            // These event kinds are stored only in the central ambient; elsewhere
                            // they yield Empty and are skipped by ProcessReturn.
                            switch (eventType)
                            {
                                case EventEnum.EVENTORECHAMADAPAGAMENTO_CTE:
                                    return DFeReturnKindEnum.PROCEVENTORECHAMADAPAGAMENTO_CTE;
                                case EventEnum.EVENTOALTERACAO_CONTRATO_CTE:
                                    return DFeReturnKindEnum.PROCEVENTOALTERACAO_CONTRATO_CTE;
                                case EventEnum.EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA:
                                    return DFeReturnKindEnum.PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA;
                                case EventEnum.EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT:
                                    return DFeReturnKindEnum.PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT;
                            }
                        }

                    }
                }

                //verifica de CTe 
                if (xmlItem.Contains("<procEventoCTe"))
                {
                    // Also reached by model 67 events unmatched above, so for them the two MDF-e
                    // link events are mapped here even outside the central ambient.
                    var tpEvento = string.Empty;
                    tpEvento = (xDocZip.FindElement("tpEvento")).ValueOrDefault();
                    EventEnum eventType = EventsHelper.GetCTeEventTypeByTpEventoCode(tpEvento);
                    switch (eventType)
                    {
                        case EventEnum.CTeCCe:
                            return DFeReturnKindEnum.CTeCCeEvent;

                        case EventEnum.CTeCanc:
                            return DFeReturnKindEnum.CTeCancEvent;

                        case EventEnum.CTeEPEC:
                            return DFeReturnKindEnum.CTeEPECEvent;

                        case EventEnum.CTeMultimodal:
                            return DFeReturnKindEnum.EVENTOMULTIMODALCTE;

                        case EventEnum.EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT:
                            return DFeReturnKindEnum.PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT;

                        case EventEnum.EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA:
                            return DFeReturnKindEnum.PROCEVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA;

                        case EventEnum.CTeGTV:
                            return DFeReturnKindEnum.PROCEVENTOGTVCTE;

                        case EventEnum.CTeInsuccess:
                            return DFeReturnKindEnum.CTeInsuccess;

                        case EventEnum.EVENTOCIENCIA_OPERACAO_CTE:
                            return DFeReturnKindEnum.EVENTOCIENCIAOPERACAOCTE;

                        case EventEnum.EVENTOINUTILIZACAO_CTE:
                            return DFeReturnKindEnum.EVENTOINUTILIZACAOCTE;
                            
                        case EventEnum.EVENTOCTE_SUBSTITUICAO:
                            return DFeReturnKindEnum.PROCEVENTOCTESUBSTITUICAO;

                        case EventEnum.EVENTOCONFIRMAPRESTACAO_CTE:
                            return DFeReturnKindEnum.EVENTOCONFIRMAPRESTACAOCTE;
                    }

                    //Eventos que só chegam no DF-e na Central
                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        switch (eventType)
                        {
                            case EventEnum.EVENTORECHAMADAPAGAMENTO_CTE:
                                return DFeReturnKindEnum.PROCEVENTORECHAMADAPAGAMENTO_CTE;
                            case EventEnum.EVENTOALTERACAO_CONTRATO_CTE:
                                return DFeReturnKindEnum.PROCEVENTOALTERACAO_CONTRATO_CTE;
                        }
                    }
                }
            }

            return DFeReturnKindEnum.Empty;
        }
        /// <summary>
        /// Only processed MDF-e documents and five event types are recognised; everything else
        /// yields Empty.
        /// </summary>
        private DFeReturnKindEnum GetMDFeResultKind(string xmlItem, XDocument xDocZip)
        {
            if (xmlItem.Contains("<mdfeProc"))
            {
                return DFeReturnKindEnum.procMDFe;
            }
            else if (xmlItem.Contains("<procEventoMDFe"))
            {
                var tpEvento = string.Empty;

                tpEvento = (xDocZip.FindElement("tpEvento")).ValueOrDefault();

                EventEnum eventType = EventsHelper.GetMDFeEventTypeByTpEventoCode(tpEvento);

                switch (eventType)
                {
                    case EventEnum.MDFeCancel:
                        {
                            return DFeReturnKindEnum.MDFeCancelEvent;
                        }
                    case EventEnum.MDFeClosing:
                        {
                            return DFeReturnKindEnum.MDFeClosingEvent;
                        }
                    case EventEnum.EVENTOPENDINC_MDFE:
                        {
                            return DFeReturnKindEnum.EVENTOPENDINCMDFE;
                        }
                    case EventEnum.EVENTOINCLUSAONFFORAMDFE:
                        {
                            return DFeReturnKindEnum.EVENTOINCLUSAONFFORAMDFE;
                        }
                    case EventEnum.EVENTOFORCA_INTERROMPERCONTRATO_MDFE:
                        {
                            return DFeReturnKindEnum.PROCEVENTOFORCA_INTERROMPERCONTRATO_MDFE;
                        }
                }
            }

            return DFeReturnKindEnum.Empty;
        }

        /// <summary>
        /// Builds the distDFeInt request. A regular request carries distNSU with the stored cursor
        /// as ultNSU, asking for documents after it; the nsu argument is then ignored. A recap
        /// request carries consNSU with the given nsu. NSUs are zero-padded to 15 digits (1234
        /// becomes "000000000001234") and the CNPJ to 14.
        /// </summary>
        private string GetDFeSendXml(DFeConfigVO dfeConfig, DFeConsultManagerParameters parameters, long nsu = -1, bool recap = false)
        {
            _log.DebugFormat("Iniciando busca de XML de envio");

            ConsDistDFeVO varConsDistDFe = new ConsDistDFeVO();
            varConsDistDFe.versao = parameters.CabConsultDFe;
            varConsDistDFe.tpAmb = parameters.AmbientType.ToString();
            // MDF-e requests omit cUFAutor by leaving it null; the other kinds send the config's
            // UF.
            varConsDistDFe.cUFAutor = dfeConfig.DocumentKind == DFeDocumentKindEnum.MDFe ? null : dfeConfig.UF.ToString();
            varConsDistDFe.CNPJ = dfeConfig.Cnpj.ToString().PadLeft(14, '0');

            if (!recap)
            {
                distNSUVO varDistNSU = new distNSUVO();
                varDistNSU.ultNSU = Convert.ToString(dfeConfig.NSU).PadLeft(15, '0');
                varConsDistDFe.distNSU = varDistNSU;
            }
            else
            {
                consNSUVO varDistNSU = new consNSUVO();
                varDistNSU.NSU = Convert.ToString(nsu).PadLeft(15, '0');
                varConsDistDFe.consNSU = varDistNSU;
            }


            String xml = CoreUtil.SerializeWithoutNamespace(varConsDistDFe);

            // The namespace is added by text replacement, which requires the serializer to write
            // the root as "<distDFeInt " followed by attributes; otherwise no namespace is added.
            return xml.Replace("<distDFeInt ", "<distDFeInt xmlns='" + parameters.Xmlns + "' ");
        }

        private void GetStartNSU(DFeConsultManagerParameters parameters, DFeConfigVO dfeConfig)
        {
            // FirstNSU reads from the start, LastNSU skips straight to the current
            // maxNSU and ConsultByAuthDate estimates. Any other kind leaves the NSU unchanged.
            switch (dfeConfig.ConsultKind)
            {
                case DFeConsultKindEnum.FirstNSU:
                    {
                        dfeConfig.NSU = 0;
                        break;
                    }
                case DFeConsultKindEnum.LastNSU:
                    {
                        // GetMaxNSU returns 0 when the consultation fails, so a LastNSU config
                        // that cannot be probed starts from the beginning.
                        dfeConfig.NSU = this.GetMaxNSU(parameters, dfeConfig);
                        break;
                    }
                case DFeConsultKindEnum.ConsultByAuthDate:
                    {
                        try
                        {
                            // Any failure except a missing certificate falls back to NSU 0; a
                            // MissingCertificateException propagates to StartProcess, which ends
                            // the pass.
                            dfeConfig.NSU = GetNSUFromDate(parameters, dfeConfig);
                        }
                        catch (Exception ex) when (!(ex is MissingCertificateException))
                        {
                            _log.DebugFormat("Não foi possível obter o NSU pela data para o CNPJ: {0}. Detalhes: {1}", dfeConfig.Cnpj, ex);
                            dfeConfig.NSU = 0;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Estimates an NSU near StartConsultDate within a small budget of consultations. It probes
        /// from NSU 0 to learn maxNSU and the date of the first datable document. It then jumps by
        /// proportional estimates and remembers the last probe before and after the target date.
        /// The result is the probe that bracketed or matched the date, or 0. The attempt counter is
        /// shared with GetNextValidDate.
        /// </summary>
        private long GetNSUFromDate(DFeConsultManagerParameters parameters, DFeConfigVO dfeConfig)
        {
            int count = 0;

            _log.DebugFormat("Obtendo o NSU para o CNPJ: {0}, Data: {1}", dfeConfig.Cnpj, dfeConfig.StartConsultDate.Date.ToString());

            long staringNsu = 0;
            // ConsultDFe sends dfeConfig.NSU in regular requests and only logs the nsu argument,
            // so each probe sets the config's NSU before consulting.
            dfeConfig.NSU = staringNsu;
            RetDistDFeVO startingRetDeserialized = ConsultDFe(parameters, dfeConfig, _log, staringNsu);
            RegisterConsultAttempt(ref count, dfeConfig.Cnpj);
            long maxnsu = Convert.ToInt64(startingRetDeserialized.maxNSU);

            // Below 1000 NSUs, reading everything from the start is taken as cheap enough, so no
            // estimate is made.
            if (maxnsu < 1000)
                return 0;

            // The same date goes into both variables; the first-document date stays fixed while
            // later probes compare against new dates.
            DateTime firstValidDate = this.GetNextValidDate(startingRetDeserialized, parameters, dfeConfig, ref staringNsu, maxnsu, ref count);
            DateTime firstDocumentDate = firstValidDate;

            //se a data pedida for menor que a data do documento retorna 0
            if (dfeConfig.StartConsultDate < firstValidDate)
            {
                _log.Debug("A data do primeiro recebimento é maior que a data desejada, o NSU obtido é: " + 0.ToString());

                return 0;
            }

            DateTime lastUtcDateTime = DateTime.Now;

            // The first estimate is proportional over the whole range. Example: maxnsu 10000,
            // first document 100 days ago, target 40 days after it. That gives 100 NSUs a day, and
            // 40 × 100 − 1 = 3999.
            staringNsu = GetEstimatedNSU(maxnsu, firstDocumentDate, firstValidDate, lastUtcDateTime, dfeConfig.StartConsultDate);
            dfeConfig.NSU = staringNsu;

            startingRetDeserialized = ConsultDFe(parameters, dfeConfig, _log, staringNsu);
            RegisterConsultAttempt(ref count, dfeConfig.Cnpj);

            DateTime consultedDateTime = this.GetNextValidDate(startingRetDeserialized, parameters, dfeConfig, ref staringNsu, maxnsu, ref count);
            dynamic lastBelowDate = null, lastAboveDate = null;

            // Stops when a probe lands on the target day or four consultations have been counted,
            // including those made inside GetNextValidDate.
            while (consultedDateTime.Date != dfeConfig.StartConsultDate.Date && count < 4)
            {
                _log.DebugFormat("NSU estimado para a data {0}: {1}, data encontrada: {2}", dfeConfig.StartConsultDate.Date.ToString(), staringNsu, consultedDateTime.Date.ToString());

                //passou do último NSU disponível
                if (staringNsu >= maxnsu || consultedDateTime == DateTime.MinValue)
                {
                    // Past maxNSU, or with no datable document, the last probe below the target is
                    // the best start; without one, the loop exits to the fallbacks.
                    if (lastBelowDate != null)
                    {
                        _log.DebugFormat("NSU obtido referente à data {0} : {1}", lastBelowDate.NSU, lastBelowDate.FoundDate.Date.ToString());

                        return lastBelowDate.NSU;
                    }

                    break;
                }

                //está fora da faixa
                if (consultedDateTime.Date < dfeConfig.StartConsultDate.Date)
                {
                    //já esteve além da faixa: usa o NSU anterior à data desejada
                    if (lastAboveDate != null)
                    {
                        // A probe below the target after one above it brackets the date, so the
                        // below NSU is returned; starting earlier only means reading a few extra
                        // documents.
                        if (lastBelowDate == null)
                        {
                            lastBelowDate = new ExpandoObject();
                            lastBelowDate.NSU = staringNsu;
                            lastBelowDate.FoundDate = consultedDateTime;
                        }

                        _log.DebugFormat("NSU obtido referente à data {0} : {1}", lastBelowDate.NSU, lastBelowDate.FoundDate.Date.ToString());

                        return lastBelowDate.NSU;
                    }

                    lastBelowDate = new ExpandoObject();
                    lastBelowDate.NSU = staringNsu;
                    lastBelowDate.FoundDate = consultedDateTime;

                    // Steps forward in proportion over what is left. Example: probe 3999 dated 5
                    // days before the target, 6000 NSUs remaining and 60 days from that date to
                    // now. That gives 100 a day and a step of 5 × 100 − 1 = 499.
                    var consultInterval = this.GetEstimatedNSU(maxnsu - staringNsu, firstDocumentDate, consultedDateTime, lastUtcDateTime, dfeConfig.StartConsultDate.Date);

                    staringNsu += consultInterval;
                    dfeConfig.NSU = staringNsu;
                    startingRetDeserialized = ConsultDFe(parameters, dfeConfig, _log, staringNsu);
                    RegisterConsultAttempt(ref count, dfeConfig.Cnpj);
                    consultedDateTime = this.GetNextValidDate(startingRetDeserialized, parameters, dfeConfig, ref staringNsu, maxnsu, ref count);
                }
                else
                {
                    //está além da faixa.
                    if (lastBelowDate != null)
                    {
                        // Once one probe was below and this one is above, the earlier below NSU is
                        // returned.
                        _log.DebugFormat("NSU obtido referente à data {0} : {1}", lastBelowDate.NSU, lastBelowDate.FoundDate.Date.ToString());

                        return lastBelowDate.NSU;
                    }

                    lastAboveDate = new ExpandoObject();
                    lastAboveDate.NSU = staringNsu;
                    lastAboveDate.FoundDate = consultedDateTime;

                    // Steps backward. The difference in days is negative, so the step is too.
                    // Example: probe 4000 dated day 50 from the first document, target day 40.
                    // That gives 80 a day, a product of −800 and a step of −801, so the next probe
                    // is 3199. The next line clamps at zero.
                    var consultInterval = this.GetEstimatedNSU(staringNsu, firstDocumentDate, consultedDateTime, lastUtcDateTime, dfeConfig.StartConsultDate.Date);

                    staringNsu += consultInterval;
                    staringNsu = staringNsu < 0 ? 0 : staringNsu;
                    dfeConfig.NSU = staringNsu;

                    startingRetDeserialized = ConsultDFe(parameters, dfeConfig, _log, staringNsu);
                    RegisterConsultAttempt(ref count, dfeConfig.Cnpj);

                    consultedDateTime = this.GetNextValidDate(startingRetDeserialized, parameters, dfeConfig, ref staringNsu, maxnsu, ref count);

                }
            }

            // With the budget spent, the last estimate that found a date is returned even though
            // its date did not match.
            if (count >= 4 && consultedDateTime != DateTime.MinValue)
            {
                // The last estimate that found a date is returned even though its date did not
                // match.
                _log.DebugFormat("Excedidas as tentativas de consulta. NSU obtido {0} referente à data: {1}", staringNsu, consultedDateTime.Date.ToString());

                return staringNsu;
            }

            if (consultedDateTime.Date == dfeConfig.StartConsultDate.Date)
            {
                _log.DebugFormat("NSU obtido referente à data {0} : {1}", staringNsu, consultedDateTime.Date.ToString());

                return staringNsu;
            }

            // Reached when no probe matched or bracketed the date and the budget was not the
            // reason; reading starts from the beginning.
            _log.Debug("Obtido o NSU 0 para a data desejada.");

            return 0;
        }

        /// <summary>
        /// Increments the caller's counter by reference, so GetNSUFromDate and GetNextValidDate
        /// spend one shared budget of consultations.
        /// </summary>
        private void RegisterConsultAttempt(ref int count, string cnpj)
        {
            count = ++count;
            _log.DebugFormat("Tentativa {0} de consulta para busca do NSU para o CNPJ {1}", count, cnpj);
        }

        /// <summary>
        /// Percorre os docZips retornados, procurando a data do primeiro documento que não seja cancelamento ou evento.
        /// </summary>
        /// <param name="lastRetDeserialized">Retorno da consulta sefaz</param>
        /// <param name="parameters">Dados da conexão</param>
        /// <param name="dfeConfig">Dados do dfe</param>
        /// <param name="nsu">parâmetro nsu passado nas consultas recursivas</param>
        /// <returns></returns>
        private DateTime GetNextValidDate(RetDistDFeVO lastRetDeserialized, DFeConsultManagerParameters parameters, DFeConfigVO dfeConfig, ref long nsu, long maxnsu, ref int countConsult)
        {
            // When the batch holds no datable document, the NSU is moved past the batch by its
            // document count and a new consultation is made, while fewer than three are counted.
            // It returns MinValue when stepping reaches maxnsu or the budget runs out. The ref nsu
            // tells the caller where the returned date came from.
            DateTime firstValidDate = this.GetDateFromFirstValidDocument(lastRetDeserialized, dfeConfig);

            if (firstValidDate == DateTime.MinValue)
            {
                while (countConsult < 3)
                {
                    nsu += lastRetDeserialized.loteDistDFeInt.docZip.Count;

                    if (nsu >= maxnsu)
                        return DateTime.MinValue;

                    dfeConfig.NSU = nsu;
                    lastRetDeserialized = ConsultDFe(parameters, dfeConfig, _log, nsu);
                    RegisterConsultAttempt(ref countConsult, dfeConfig.Cnpj);

                    firstValidDate = GetDateFromFirstValidDocument(lastRetDeserialized, dfeConfig);

                    if (firstValidDate != DateTime.MinValue)
                    {
                        break;
                    }
                }
            }

            return firstValidDate;
        }

        /// <summary>
        /// Obtém a data do primeiro documento que não seja um evento de cancelmento ou encerramento
        /// </summary>
        /// <param name="retDeserialized">objeto com os docs retornados</param>
        /// <param name="dfeConfig">configurações dfe</param>
        /// <returns>retorna a data do primeiro documento que não é um evento de cancelamento ou encerramento. Se não encontrar retornar DateTime.MinValue</returns>
        private DateTime GetDateFromFirstValidDocument(RetDistDFeVO retDeserialized, DFeConfigVO dfeConfig)
        {
            // A non-138 status or an empty batch throws instead of returning MinValue. The
            // exception leaves GetNSUFromDate, and GetStartNSU then falls back to 0.
            if (retDeserialized.cStat != "138")
                throw new Exception("A busca de DF-e não retornou o Cstat 138, o processo de criação de DF-e foi interrompido. Cstat: " + retDeserialized.cStat);

            if (retDeserialized.loteDistDFeInt.docZip.Count == 0)
                throw new Exception("A busca de DF-e não retornou documentos, o processo de criação de DF-e foi interrompido. Cstat: " + retDeserialized.cStat);

            //percorre todos os docs apenas para obter a data do retorno. Esse processo é necessário
            //pois se o primeiro doc for do tipo cancelamento ou encerramento, não temos como determinar a data.
            foreach (DocZip docZip in retDeserialized.loteDistDFeInt.docZip)
            {
                // Only certain document shapes carry a usable date: NF-e summaries use dhRecbto,
                // and processed CT-e/MDF-e use their protocol's dhRecbto. Their events use
                // dhRegEvento of the event return. Namespaces are removed before parsing, and the
                // first matching document ends the search.
                var xmlItem = docZip.Value.ToString();
                if (dfeConfig.DocumentKind == DFeDocumentKindEnum.NFe)
                {
                    if (xmlItem.Contains("<resNFe") || xmlItem.Contains("<resEvento") || xmlItem.Contains("<resMDFe"))
                    {
                        XDocument xDocZip = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                        return Convert.ToDateTime(xDocZip.FindElement("dhRecbto").ValueOrDefault());
                    }
                }
                else if (dfeConfig.DocumentKind == DFeDocumentKindEnum.CTe)
                {
                    if (xmlItem.Contains("<cteProc"))
                    {
                        XDocument xDocZip = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                        XElement retCTe = xDocZip.FindElement("protCTe");
                        return Convert.ToDateTime(retCTe.FindChild("dhRecbto").ValueOrDefault());
                    }
                    else if (xmlItem.Contains("<procEventoCTe"))
                    {
                        XDocument xDocZip = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                        XElement retCTe = xDocZip.FindElement("retEventoCTe");
                        return Convert.ToDateTime(retCTe.FindChild("dhRegEvento").ValueOrDefault());
                    }
                }
                else if (dfeConfig.DocumentKind == DFeDocumentKindEnum.MDFe)
                {
                    if (xmlItem.Contains("<mdfeProc"))
                    {
                        XDocument xDocZip = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                        XElement retMDFe = xDocZip.FindElement("protMDFe");
                        return Convert.ToDateTime(retMDFe.FindChild("dhRecbto").ValueOrDefault());
                    }
                    else if (xmlItem.Contains("<procEventoMDFe"))
                    {
                        XDocument xDocZip = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
                        XElement retMDFe = xDocZip.FindElement("retEventoMDFe");
                        return Convert.ToDateTime(retMDFe.FindChild("dhRegEvento").ValueOrDefault());
                    }
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Obtém o NSU estimado para a data informada, proporcional à quantidade de NSU's por dia.
        /// </summary>
        /// <param name="maxNSU">quantidade de NSU's do período</param>
        /// <param name="dateTimeToGetNSU">data para a qual se deseja o NSU</param>
        /// <returns></returns>
        protected long GetEstimatedNSU(long maxNSU, DateTime firstDFeDocumentDate, DateTime firstDocumentDate, DateTime endDocumentDate, DateTime dateTimeToGetNSU)
        {
            // For a target before the reference date, the rate comes from the span between the two
            // document dates; otherwise it comes from the reference date to the end date. A
            // zero-day span counts as one day, so the division is never by zero.
            TimeSpan consultedPeriod = dateTimeToGetNSU < firstDocumentDate ? firstDocumentDate - firstDFeDocumentDate : endDocumentDate - firstDocumentDate;

            double estimatedNSUAvegare = consultedPeriod.Days == 0 ? 1 : consultedPeriod.Days;

            var rateNSU = maxNSU / estimatedNSUAvegare;

            // A zero-day distance also counts as one day, so a target on the reference day still
            // moves one day's worth forward.
            var differenceBetweenDays = (dateTimeToGetNSU - firstDocumentDate).Days == 0 ? 1 : (dateTimeToGetNSU - firstDocumentDate).Days;

            long toReturn = Convert.ToInt64(differenceBetweenDays * rateNSU);

            //Se o resultado da estimativa ficar entre 0 e 1, retorna 1 pois não podemos zerar por alguma falha.
            if (toReturn <= 1 && toReturn >= 0)
                return 1;

            // Every other result is reduced by one, so negative estimates step back one NSU
            // further. Convert.ToInt64 rounds the product to the nearest whole number.
            return toReturn - 1;
        }

        /// <summary>
        /// Faz a consulta do maxNSU no DFeInteresse.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="dfeConfig"></param>
        /// <returns></returns>
        private long GetMaxNSU(DFeConsultManagerParameters parameters, DFeConfigVO dfeConfig)
        {
            // Only maxNSU is read from the return, and the cursor is set to it, so a LastNSU
            // config skips straight to new documents. Any failure, including a missing
            // certificate, is caught and yields 0.
            try
            {
                _log.DebugFormat("Obtendo último NSU para o CNPJ: {0}", dfeConfig.Cnpj);

                long staringNsu = 0;
                RetDistDFeVO retDeserialized = ConsultDFe(parameters, dfeConfig, _log, staringNsu);

                long nsu = Convert.ToInt64(retDeserialized.maxNSU);

                var key = $"{dfeConfig.Cnpj}_{dfeConfig.DocumentKind}";

                DFeConsultCacheManager.AddConsultCache(key);

                _log.Debug("Maior NSU obtido: " + nsu.ToString());

                return nsu;
            }
            catch
            {
                _log.DebugFormat("Não foi possível consultar o último NSU para o CNPJ: {0}", dfeConfig.Cnpj);
                return 0;
            }
        }

        /// <summary>
        /// Sends one distribution request and returns the deserialized result. It first waits for
        /// the one-second spacing since the previous call made on this manager. It then builds the
        /// request and calls the web service for the config's document kind, adding an extra pause
        /// and a tracking item in the central ambient. Finally it records the raw return. Errors
        /// are logged and rethrown with their original stack.
        /// </summary>
        public RetDistDFeVO ConsultDFe(DFeConsultManagerParameters parameters, DFeConfigVO dfeConfig, ILog log, long nsu = -1, bool recap = false)
        {
            try
            {
                // The log shows the config's cursor when positive, and the nsu argument otherwise.
                _log.DebugFormat("Processando consulta do parâmetro NSU {0}", dfeConfig.NSU > 0 ? (dfeConfig.NSU.ToString()) : nsu.ToString());

                // Polls every 300 ms until a second has passed since _lastConsult, which is shared
                // by all configs of this certificate.
                while (DateTime.UtcNow.Subtract(_lastConsult).TotalSeconds < 1)
                {
                    Thread.Sleep(300);
                }

                if (recap)
                    log.DebugFormat("Consultando DF-e no endereço: {0}, UF: {1}, CNPJ: {2}, CERTIFICADO: {3}, NSU: {4}", parameters.ConsultDFeAddress, dfeConfig.UF, dfeConfig.Cnpj, dfeConfig.Certificate, nsu);
                else
                    log.DebugFormat("Consultando DF-e no endereço: {0}, UF: {1}, CNPJ: {2}, CERTIFICADO: {3}, NSU: {4}", parameters.ConsultDFeAddress, dfeConfig.UF, dfeConfig.Cnpj, dfeConfig.Certificate, dfeConfig.NSU);

                string xmlSend = this.GetDFeSendXml(dfeConfig, parameters, nsu, recap);

                LogFactory.Instance.GetLogger(LogFactory.WSParams).DebugFormat("Parâmetros passado ao WS: {0}", xmlSend);
                string xmlResult = string.Empty;


                ConsultItemVO consultItem = new ConsultItemVO();
                // In the central ambient every call waits another 1.5 s on top of the one-second
                // spacing.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    log.Debug("Aguardando intervalo mínimo para a consulta DFe.");
                    Thread.Sleep(1500);
                }

                if (dfeConfig.DocumentKind == DFeDocumentKindEnum.NFe)
                {
                    if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        consultItem.Key = null;
                        consultItem.Identifier = Convert.ToString(Guid.NewGuid());
                        consultItem.FileName = string.Format("{0}_dfe-aut.xml", DateTime.Now.Ticks);
                        consultItem.TpEvent = "0";
                        consultItem.KindJob = 10;
                        consultItem.DfeConsultCNPJ = Convert.ToString(dfeConfig.Cnpj);
                        log.Debug("Aguardando retorno da consulta DFe. Tipo documento: NFe");
                        xmlResult = WSNFeManager.CallDFeConsult(parameters.AmbientType, parameters.ConsultDFeAddress, parameters.CabConsultDFe, parameters.DontUseSOAPHeader, dfeConfig.Certificate, dfeConfig.UF, xmlSend, consultItem);
                        log.Debug("Retornando a consulta DFe.");
                    }
                    else
                    {
                        DateTime dtInicio = DateTime.Now;
                        this._log.DebugFormat("Iniciando chamada de consulta NF-e.");
                        xmlResult = WSNFeManager.CallDFeConsult(parameters.AmbientType, parameters.ConsultDFeAddress, parameters.CabConsultDFe, parameters.DontUseSOAPHeader, dfeConfig.Certificate, dfeConfig.UF, xmlSend);
                        DateTime dtFinal = DateTime.Now;
                        TimeSpan tsExecucao = dtFinal - dtInicio;
                        this._log.DebugFormat("Tempo de execução da chamada WS: {0} ms", tsExecucao.TotalMilliseconds);
                    }
                }
                else if (dfeConfig.DocumentKind == DFeDocumentKindEnum.CTe)
                {
                    // The CT-e client is created outside the try, so it is disposed by the finally
                    // block only after it was created.
                    var cteDistribuicaoDFe = WSCTeManager.GetDistribuicaoDFe(parameters.ConsultDFeAddress, dfeConfig.Certificate, dfeConfig.UF.ToString(), parameters.CabConsultDFe);
                    try
                    {
                        if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            consultItem.Key = null;
                            consultItem.Identifier = Convert.ToString(Guid.NewGuid());
                            consultItem.FileName = string.Format("{0}_dfe-aut.xml", DateTime.Now.Ticks);
                            consultItem.KindJob = 11;
                            consultItem.DfeConsultCNPJ = Convert.ToString(dfeConfig.Cnpj);
                            log.Debug("Aguardando retorno da consulta DFe. Tipo documento: CTe");
                            xmlResult = WSCTeManager.ReturnDistribuicaoDFeAndGenerateSoapCTe(consultItem, cteDistribuicaoDFe, xmlSend, parameters.ConsultDFeAddress, parameters.CabConsultDFe, dfeConfig.UF);
                            log.Debug("Retornando a consulta DFe.");
                        }
                        else
                        {
                            this._log.DebugFormat("Iniciando chamada de consulta CT-e.");
                            var xmlNodeResult = cteDistribuicaoDFe.cteDistDFeInteresse(HelperXml.GetXmlNode(xmlSend, "distDFeInt"));
                            xmlResult = xmlNodeResult.OuterXml;
                        }
                    }
                    finally
                    {
                        if (cteDistribuicaoDFe != null)
                            cteDistribuicaoDFe.Dispose();
                    }

                }

                else if (dfeConfig.DocumentKind == DFeDocumentKindEnum.MDFe)
                {
                    // The MDF-e client is disposed by the using block, whichever branch ran.
                    using (var mdfeDistribuicaoDFe = WSMDFeManager.GetDistribuicaoDFe(parameters.ConsultDFeAddress, dfeConfig.Certificate, dfeConfig.UF.ToString(), parameters.CabConsultDFe))
                    {
                        if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            consultItem.Identifier = Convert.ToString(Guid.NewGuid());
                            consultItem.FileName = string.Format("{0}_dfe-aut.xml", DateTime.Now.Ticks);
                            consultItem.KindJob = 9;
                            consultItem.DfeConsultCNPJ = Convert.ToString(dfeConfig.Cnpj);
                            log.Debug("Aguardando retorno da consulta DFe. Tipo documento: MDFe");
                            xmlResult = WSMDFeManager.ReturnDistribuicaoDFeAndGenerateSoapMDFe(consultItem, mdfeDistribuicaoDFe, xmlSend, parameters.ConsultDFeAddress, parameters.CabConsultDFe, dfeConfig.UF);
                            log.Debug("Retornando a consulta DFe.");
                        }
                        else
                        {
                            this._log.DebugFormat("Iniciando chamada de consulta MDF-e.");
                            var xmlNodeResult = mdfeDistribuicaoDFe.mdfeDistDFeInteresse(HelperXml.GetXmlNode(xmlSend, "distDFeInt"));
                            xmlResult = xmlNodeResult.OuterXml;
                        }
                    }
                }

                LogFactory.Instance.GetLogger(LogFactory.WSParams).DebugFormat("XML retornado: {0}", xmlResult);

                // Set only after a successful call, so the spacing counts from the end of the last
                // call that returned.
                _lastConsult = DateTime.UtcNow;

                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (_processService == null)
                        _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

                    short consultKind = 0;

                    // Classifies the request by its content: recap requests built by GetDFeSendXml
                    // carry consNSU (1), and regular ones carry distNSU (2).
                    if (xmlSend.IndexOf("consChNFe") > 0)
                        consultKind = 0;
                    else if (xmlSend.IndexOf("consNSU") > 0)
                        consultKind = 1;
                    else if (xmlSend.IndexOf("distNSU") > 0)
                        consultKind = 2;

                    //DF-e Artefato (consulta distribuiçção)
                    bool storeReturns = false;

                    // Regular distNSU returns are stored only when the config asks for it; any
                    // other request kind is always stored.
                    if (consultKind != 2 || dfeConfig.StoreReturns)
                        storeReturns = true;

                    // Recap requests are recorded under their specific NSU; regular ones under the
                    // config's cursor.
                    if (recap)
                        _processService.InsertDFeReturns(dfeConfig.Cnpj, nsu, dfeConfig.DocumentKind.GetHashCode(), 1, storeReturns, xmlResult, consultKind, xmlSend, consultItem?.FileName, consultItem?.Identifier, false);
                    else
                        _processService.InsertDFeReturns(dfeConfig.Cnpj, dfeConfig.NSU, dfeConfig.DocumentKind.GetHashCode(), 1, storeReturns, xmlResult, consultKind, xmlSend, consultItem?.FileName, consultItem?.Identifier, false);
                }
                else
                {
                    log.Debug("Criando o LastReturnXml");
                    // Outside the central ambient, only a trimmed copy of the return is kept, on
                    // the config itself.
                    dfeConfig.LastReturnXml = this.CreateLastReturnXml(xmlResult);
                    log.Debug("Finalizada Criação do LastReturnXml");
                }

                return DFeHelper.DeserializeXmlReturned(xmlResult, false);

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Ocorreu erro na chamada de consulta DF-e: {0}", ex.StackTrace.ToString());

                throw;

            }
        }

        /// <summary>
        /// Removes namespaces and renames the root to ConsultaDFe, keeping its child elements but
        /// not the root's attributes. It then drops verAplic and the document batch, giving the
        /// same shape as the synthetic 999 return.
        /// </summary>
        private string CreateLastReturnXml(string xmlReturned)
        {
            string xmlSemNS = xmlReturned.RemoveNamespaceFromXml();
            XDocument newDocument = XDocument.Parse(xmlSemNS);
            XElement innerRootXml = newDocument.Root;
            XElement innerConsultaWSDFeElement = new XElement("ConsultaDFe", innerRootXml.Elements());

            innerRootXml.ReplaceWith(innerConsultaWSDFeElement);
            newDocument.Descendants("verAplic").Remove();

            //por questão de segurança e de armazenamento devemos tirar o loteDistDFeInt e os docZip de cada documento consultado
            XElement loteDistDFeIntXml = newDocument.Descendants("loteDistDFeInt").FirstOrDefault();

            // A return without a batch, such as 137, has nothing to remove, and the
            // null-conditional skips it.
            loteDistDFeIntXml?.Remove();

            return newDocument.ToString();
        }

        /// <summary>
        /// Each overload maps its connection's fields and fixes the namespace that GetDFeSendXml
        /// injects. Only the NF-e overload sets DontUseSOAPHeader; the CT-e and MDF-e ones leave it
        /// false.
        /// </summary>
        private DFeConsultManagerParameters GetConsultParameters(NfeConnectionVO nfeConnection)
        {
            DFeConsultManagerParameters val = new DFeConsultManagerParameters();

            val.AmbientType = nfeConnection.ambientType;
            val.CabConsultDFe = nfeConnection.CabDFeConsultation;
            val.ConsultDFeAddress = nfeConnection.NFeDFeConsultation;
            val.DontUseSOAPHeader = nfeConnection.DontUseSOAPHeader;

            val.Xmlns = "http://www.portalfiscal.inf.br/nfe";

            return val;
        }

        private DFeConsultManagerParameters GetConsultParameters(CteConnectionVO cteConnection)
        {
            DFeConsultManagerParameters val = new DFeConsultManagerParameters();

            val.AmbientType = cteConnection.ambientType;
            val.CabConsultDFe = cteConnection.CabDFeConsultation;
            val.ConsultDFeAddress = cteConnection.cteDFeConsultation;

            val.Xmlns = "http://www.portalfiscal.inf.br/cte";

            return val;
        }

        private DFeConsultManagerParameters GetConsultParameters(MdfeConnectionVO mdfeConnection)
        {
            DFeConsultManagerParameters val = new DFeConsultManagerParameters();

            val.AmbientType = mdfeConnection.AmbientType;
            val.CabConsultDFe = mdfeConnection.CabConsultDFe;
            val.ConsultDFeAddress = mdfeConnection.MdfeConsultDFe;

            val.Xmlns = "http://www.portalfiscal.inf.br/mdfe";

            return val;
        }

        private string ValidateCTeOSDocument(string xmlItem)
        {
            string mod = HelperXml.GetMod(xmlItem);
            XDocument xDocZip = XDocument.Parse(xmlItem);
            if (mod == "67")
            {
                if (!xmlItem.Contains("<procEventoCTe"))
                {
                    xmlItem = xmlItem.Replace("cteProc", "cteOSProc");
                    xmlItem = xmlItem.Replace("<CTeOSOS", "<CTeOS");
                    xmlItem = xmlItem.Replace("</CTeOSOS", "</CTeOS");

                    xDocZip = XDocument.Parse(xmlItem);
                }
            }

            return xDocZip.ToString();
        }

        /// <summary>
        /// One set per document kind, built in the constructor from the output connection.
        /// AmbientType feeds the request's tpAmb and the synthetic error return; Xmlns is injected
        /// into the request root.
        /// </summary>
        public class DFeConsultManagerParameters
        {
            public string CabConsultDFe { get; set; }

            public string ConsultDFeAddress { get; set; }

            public int AmbientType { get; set; }

            public bool DontUseSOAPHeader { get; set; }

            public string Xmlns { get; set; }
        }
    }
}
