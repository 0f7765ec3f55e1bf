/*
 * Schedules periodic DF-e distribution consultations for the items a subclass loads, and works out
 * the NSU each new item starts from. Start runs the subclass's Initialize on a background thread.
 * Process is a polling loop: it waits for the database, reloads jobs and configuration when the
 * entry cache time moves ahead, and hands each item that is due to
 * CreateAndEnqueueNewDFeConsultProcessor. All of this runs under the static _processObject lock,
 * which EnqueueItemToConsult also takes when it puts items back. CreateNewDestConsultItem picks
 * the starting NSU by querying the distribution web service. The concrete subclass type (NFe,
 * MDFe, CTe or CTeOS) decides which endpoint is called and which XML elements carry a document's
 * date.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeDistribuicaoDFe;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager
{
    public abstract class AbstractDFeConsultManager
    {
        /// <summary>
        /// Settings for one consultation, built by the subclass in GetDFeConsultManagerParameters
        /// and read by the NSU lookups and by ConsultDFe to build the request and reach the
        /// service.
        /// </summary>
        protected class DFeConsultManagerParameters
        {
            public string CNPJ { get; set; }
            /// <summary>
            /// Only read on the ConsultByAuthDate path, and compared by calendar date only, so the
            /// time of day is ignored.
            /// </summary>
            public DateTime DateToGetNSU { get; set; }
            /// <summary>
            /// Sent as the request's versao and also passed to the web service managers.
            /// </summary>
            public string CabConsultDFe { get; set; }
            public string ConsultDFeAddress { get; set; }
            /// <summary>
            /// Sent as cUFAutor for NFe, CTe and CTeOS; MDFe requests leave cUFAutor null.
            /// </summary>
            public int UF { get; set; }
            public long ConnectionId { get; set; }
            public int AmbientType { get; set; }
            public Boolean DontUseSOAPHeader { get; set; }
            /// <summary>
            /// Chooses the starting NSU in CreateNewDestConsultItem, but it has no effect when
            /// UseDFeServiceToConsultDFe is on.
            /// </summary>
            public DFeConsultKindEnum DFeConsultKind { get; set; }
            public String CertificateName { get; set; }
            public Int64 JobId { get; set; }
        }

        protected static Object _lockObject = new Object();

        /// <summary>
        /// Static, so one lock is shared by every manager instance of every subclass; it guards
        /// _itemsToConsult and _itemsBeingConsulted in Process and in EnqueueItemToConsult.
        /// </summary>
        protected static Object _processObject = new Object();

        /// <summary>
        /// Resolved once in the constructor; CreateNewDestConsultItem uses it to persist each new
        /// item.
        /// </summary>
        protected IEntryDestConsultService _consultService;

        protected abstract void Initialize();

        protected abstract void LoadJobs();

        protected abstract void UpdateConfiguration();

        protected abstract void CreateAndEnqueueNewDFeConsultProcessor(DFeConsultVO dfeConsultItem);

        protected abstract DFeConsultManagerParameters GetDFeConsultManagerParameters(String cnpj, Object job, Object connection);

        protected abstract String InstanceName();

        protected ILog log = LogFactory.Instance.GetLogger(LogFactory.ConsultaDFe);

        /// <summary>
        /// Replaced with the cache's list each time Process sees a newer cache time.
        /// </summary>
        protected List<EntryExecutorJob> _allEntryExecutors = new List<EntryExecutorJob>();
        protected List<TorrelioEntryJobVO> _allEntryNFeJobs = new List<TorrelioEntryJobVO>();
        protected List<TorrelioEntryCTeOSJobVO> _allEntryCTeOSJobs = new List<TorrelioEntryCTeOSJobVO>();
        protected List<TorrelioEntryCTeJobVO> _allEntryCTeJobs = new List<TorrelioEntryCTeJobVO>();
        protected List<TorrelioEntryMDFeJobVO> _allEntryMDFeJobs = new List<TorrelioEntryMDFeJobVO>();
        /// <summary>
        /// Items waiting for their next consultation; after each pass, any item also found in
        /// _itemsBeingConsulted is removed from this list.
        /// </summary>
        protected List<DFeConsultVO> _itemsToConsult = new List<DFeConsultVO>();
        /// <summary>
        /// Items in flight; EnqueueItemToConsult takes an item out of this list and returns it to
        /// _itemsToConsult.
        /// </summary>
        protected List<DFeConsultVO> _itemsBeingConsulted = new List<DFeConsultVO>();

        /// <summary>
        /// Starting at MinValue makes the first pass reload jobs as soon as the cache reports any
        /// later time.
        /// </summary>
        private DateTime _lastCacheUpdate = DateTime.MinValue;

        public AbstractDFeConsultManager()
        {
            // The cast throws if the factory returns a service of another type, so construction
            // fails instead of failing later.
            _consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryDestConsultService);
        }

        /// <summary>
        /// Returns at once; Initialize runs on a background thread, so it does not keep the process
        /// alive on shutdown.
        /// </summary>
        public void Start()
        {
            log.Debug("Iniciando o Gerenciador de Consulta de Documentos Fiscais Eletrônicos.");
            Thread _initTh = new System.Threading.Thread(Initialize);
            _initTh.IsBackground = true;
            _initTh.Name = "GCDFe";
            _initTh.Priority = ThreadPriority.Normal;
            _initTh.Start();

        }

        /// <summary>
        /// Loops while the entry manager instance is alive. Every exception is logged and the loop
        /// goes on, so one failing pass never stops consultation.
        /// </summary>
        protected void Process()
        {
            log.DebugFormat("Iniciando o processamento de {0} item(ns) de consulta.", _itemsToConsult.Count);
            log.DebugFormat("Iniciando o processamento de {0} item(ns) de consulta.", _itemsToConsult.Count);
            while (EntryManager.EntryManager.InstanceIsAlive) //Inicio do loop de processamento
            {
                try
                {
                    // While the database is offline the loop only sleeps 10 seconds and checks
                    // again; no cache refresh or dispatch happens.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        System.Threading.Thread.Sleep(10000);
                        continue;
                    }

                    #region Mantem o cache atualizado
                    // Refreshes only when the cache time is newer and no update is in progress, so
                    // a half-built cache is never read. The timestamp is stored last, so if
                    // LoadJobs or UpdateConfiguration throws, the next pass tries again.
                    if ((this._lastCacheUpdate < EntryCacheManager.Instance.InstanceCacheTime) && (!EntryCacheManager.Instance.CacheUpdateInProcess))  //Caso seja detectada atualização no cache
                    {
                        log.Debug(InstanceName() + ": Atualizando cache");
                        LoadJobs();
                        UpdateConfiguration();
                        _allEntryExecutors = EntryCacheManager.Instance.EntryExecutorJobList;
                        this._lastCacheUpdate = EntryCacheManager.Instance.InstanceCacheTime;
                        log.Debug(InstanceName() + ": Cache atualizando. O processamento iniciará em instântes.");
                        // Waits 10 seconds after a refresh before items are dispatched.
                        System.Threading.Thread.Sleep(10000);
                    }
                    #endregion Fim atualização de cache

                    #region Aguarda 30 segundos caso não haja itens
                    // With no items, this extra 30 second wait plus the one at the end of the pass
                    // makes an idle pass take about a minute.
                    if (_itemsToConsult.Count == 0)
                        Thread.Sleep(30000);
                    #endregion Aguarda 30 segundos caso não haja itens

                    lock (_processObject)
                    {
                        log.DebugFormat("Iniciando o processamento de {0} item(ns) de consulta.", _itemsToConsult.Count);
                        // The list is enumerated directly, so
                        // CreateAndEnqueueNewDFeConsultProcessor must not add to or remove from
                        // _itemsToConsult, or the foreach throws.
                        foreach (DFeConsultVO item in _itemsToConsult)
                        {
                            TimeSpan diffTime = DateTime.Now.Subtract(item.LastConsultation);

                            // 20 minutos para o DFeService e 60 minutos para o ConsultDistribuicaoDFe
                            int maxWaitTime = GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe ? 20 : 60;

                            // An item is due once its wait has passed or when it is a manual
                            // consult. Example: with the DF-e service on, the limit is 20; an item
                            // last consulted 15 minutes ago is skipped, one consulted 25 minutes
                            // ago is dispatched.
                            if ((diffTime.TotalMinutes <= maxWaitTime) && (!item.ManualConsult))
                                continue;

                            CreateAndEnqueueNewDFeConsultProcessor(item);
                        }

                        // Uses Contains and therefore DFeConsultVO equality. Dispatched items the
                        // subclass did not mark as in flight stay queued and are checked again
                        // next pass.
                        if (_itemsToConsult.Count > 0)
                            _itemsToConsult.RemoveAll(item => _itemsBeingConsulted.Contains(item));
                    }

                    System.Threading.Thread.Sleep(30000);
                }
                catch (Exception e)
                {
                    log.Error("Erro no processamento do Gerenciador de Consulta de Documentos Fiscais Eletrônicos", e);
                }
            }//Fim do loop de processamento
        }

        /// <summary>
        /// Sets the item's starting NSU, persists it through the consult service and returns the
        /// same instance. Any failure, including web service errors from the NSU search, is logged
        /// with the CNPJ, connection and job, then rethrown to the caller.
        /// </summary>
        protected DFeConsultVO CreateNewDestConsultItem(DFeConsultManagerParameters parameters, DFeConsultVO item)
        {
            try
            {
                // With the DF-e service on, every item starts at NSU 0 whatever consult kind is
                // configured.
                if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
                {
                    item.Nsu = 0;
                }
                else
                {
                    // A kind not listed here leaves the item's Nsu as it was.
                    switch (parameters.DFeConsultKind)
                    {
                        case DFeConsultKindEnum.FirstNSU:
                            item.Nsu = 0;
                            break;
                        case DFeConsultKindEnum.LastNSU:
                            item.Nsu = GetMaxNSU(parameters);
                            break;
                        case DFeConsultKindEnum.ConsultByAuthDate:
                            item.Nsu = GetNSUFromDate(parameters);
                            break;
                    }
                }
                _consultService.InsertDestConsultItem(item);

                return item;
            }
            catch (Exception e)
            {
                this.log.DebugFormat("Não será criado processo de consulta para o cnpj: {0}, conexão: {1}, job: {2}, pois ocorreu o seguinte erro:", parameters.CNPJ, parameters.ConnectionId, parameters.JobId);
                uUtil.LogAllInnerException(e, this.log);

                throw e;
            }
        }

        protected void ItemsOrConfigNotFoundLog()
        {
            log.Debug("Não foram encontrados itens ou configurações necessárias para iniciar a consulta.");
        }

        /// <summary>
        /// Estimates the NSU of the first document received on DateToGetNSU by interpolating
        /// between probes. countConsult is shared by reference with GetNextValidDate, so probes
        /// made there count toward the limit of four. Each probe also waits 3 seconds inside
        /// ConsultDFe.
        /// </summary>
        private Int64 GetNSUFromDate(DFeConsultManagerParameters parameters)
        {
            Int32 countConsult = 0;
            log.DebugFormat("Obtendo o NSU para o Job: {0}, CNPJ: {1}, Conexão NFe: {2}, Data: {3}", parameters.JobId, parameters.CNPJ, parameters.ConnectionId, parameters.DateToGetNSU.Date.ToString());
            Int64 nsu = 0;
            // The first probe, at NSU 0, gives both maxNSU and the oldest documents available.
            RetDistDFeVO retDeserialized = ConsultDFe(parameters, nsu);
            RegisterConsultAttempt(ref countConsult, parameters.CNPJ);
            Int64 maxnsu = Convert.ToInt64(retDeserialized.maxNSU);
            // Example: a maxNSU of 800 returns 0, so the consultation reads from the start.
            if (maxnsu < 1000) //Menos de 1000 notas no servidor, não recupera o primeiro NSU.
                return 0;
            DateTime firstValidDocumentDate = GetNextValidDate(retDeserialized, parameters, ref nsu, maxnsu, ref countConsult);
            DateTime firstDFeDocumentDate = firstValidDocumentDate;
            // A target date before the oldest available document also means starting at 0.
            if (parameters.DateToGetNSU < firstValidDocumentDate)
            {
                log.Debug("A data do primeiro recebimento é maior que a data desejada, o NSU obtido é: " + 0.ToString());
                return 0;
            }
            //Calcula o próximo NSU estimado a partir de uma media aritmetica simples!
            DateTime endDocumentDateOfSearch = DateTime.Now;
            // Here the target is on or after the first date, so the rate comes from the span
            // between that date and now. Example: maxnsu 10000 over 100 days gives 100 per day; a
            // target 30 days after the first date gives 3000, which is returned as 2999.
            nsu = GetEstimatedNSU(maxnsu, firstDFeDocumentDate, firstValidDocumentDate, endDocumentDateOfSearch, parameters.DateToGetNSU);
            retDeserialized = ConsultDFe(parameters, nsu);
            RegisterConsultAttempt(ref countConsult, parameters.CNPJ);
            DateTime foundDate = GetNextValidDate(retDeserialized, parameters, ref nsu, maxnsu, ref countConsult);
            // result holds the latest probe that landed before the target date, and resultNsu
            // marks a probe that landed on or after it. Once probes fall on both sides, the
            // earlier one is returned, so the consultation starts just before the target.
            dynamic result = null;
            dynamic resultNsu = null;
            // Ends when the found date equals the target or four probes have been counted,
            // including probes made inside GetNextValidDate.
            while ((foundDate.Date != parameters.DateToGetNSU.Date) && countConsult < 4)  //Laço que busca o próximo NSU
            {
                log.DebugFormat("NSU estimado para a data {0}: {1}, data encontrada: {2}", parameters.DateToGetNSU.Date.ToString(), nsu, foundDate.Date.ToString());
                //Caso o NSU estimado tenha alcançado o maior NSU
                if (nsu >= maxnsu || foundDate == DateTime.MinValue)
                {
                    // The estimate ran past the newest document, or the probe found no dated
                    // document. The last probe that fell short is used if there is one; otherwise
                    // the loop ends and the method returns 0.
                    if (result != null)
                    {
                        log.DebugFormat("NSU obtido referente à data {0} : {1}", result.NSU, result.FoundDate.Date.ToString());
                        return result.NSU;
                    }
                    break;
                }
                else
                {
                    //Caso a data encontrada seja menor que a desejada
                    if (foundDate.Date < parameters.DateToGetNSU.Date)
                    {
                        // An earlier probe overshot and this one falls short, so the search has
                        // straddled the target and this NSU is used.
                        if (resultNsu != null)
                        {
                            if (result == null)
                            {
                                result = new System.Dynamic.ExpandoObject();
                                result.NSU = nsu;
                                result.FoundDate = foundDate;
                            }
                            log.DebugFormat("NSU obtido referente à data {0} : {1}", result.NSU, result.FoundDate.Date.ToString());
                            return result.NSU;
                        }
                        result = new System.Dynamic.ExpandoObject();
                        result.NSU = nsu;
                        result.FoundDate = foundDate;
                        //Estima o novo NSU para o intervalo depois do NSU encontrado
                        long nsuForSearch = maxnsu - nsu;
                        DateTime firstDFeDocumentSearchDate = firstDFeDocumentDate;
                        DateTime firstValidSearchDate = foundDate;
                        DateTime endDocumentSearchDate = endDocumentDateOfSearch;
                        long estimatedNSU = GetEstimatedNSU(nsuForSearch, firstDFeDocumentSearchDate, firstValidSearchDate, endDocumentSearchDate, parameters.DateToGetNSU.Date);
                        nsu += estimatedNSU;
                    }
                    else
                    {
                        // This probe overshot after an earlier one fell short, so the earlier,
                        // undershooting NSU is returned.
                        if (result != null)
                        {
                            log.DebugFormat("NSU obtido referente à data {0} : {1}", result.NSU, result.FoundDate.Date.ToString());
                            return result.NSU;
                        }
                        resultNsu = new System.Dynamic.ExpandoObject();
                        resultNsu.NSU = nsu;
                        resultNsu.FoundDate = foundDate;
                        //Estima o novo NSU para o intervalo antes do NSU encontrado
                        long nsuForSearch = nsu;
                        DateTime firstDFeDocumentSearchDate = firstDFeDocumentDate;
                        DateTime firstValidSearchDate = foundDate;
                        DateTime endDocumentSearchDate = endDocumentDateOfSearch;
                        long estimatedNSU = GetEstimatedNSU(nsuForSearch, firstDFeDocumentSearchDate, firstValidSearchDate, endDocumentSearchDate, parameters.DateToGetNSU.Date);
                        nsu += estimatedNSU;
                        // Clamped so a large backward step never asks for a negative NSU.
                        nsu = (nsu < 0 ? 0 : nsu);
                    }
                    retDeserialized = ConsultDFe(parameters, nsu);
                    RegisterConsultAttempt(ref countConsult, parameters.CNPJ);
                    foundDate = GetNextValidDate(retDeserialized, parameters, ref nsu, maxnsu, ref countConsult);
                }
            }
            // The search budget is spent, so the last probed NSU that found a date is returned
            // whichever side of the target date it landed on.
            if (countConsult >= 4 && foundDate != DateTime.MinValue) //Excedeu o máximo de buscas então pega a última nota encontrada!
            {
                log.DebugFormat("Excedidas as tentativas de consulta. NSU obtido {0} referente à data: {1}", nsu, foundDate.Date.ToString());
                return nsu;
            }
            else if (foundDate.Date == parameters.DateToGetNSU.Date)
            {
                log.DebugFormat("NSU obtido referente à data {0} : {1}", nsu, foundDate.Date.ToString());
                return nsu;
            }

            // Reached when no probe matched the target and the search stopped without a usable
            // date or an earlier undershoot.
            log.Debug("Obtido o NSU 0 para a data desejada.");
            return 0;
        }

        /// <summary>
        /// Takes the counter by reference so every probe, wherever it is made, counts toward the
        /// same search limit.
        /// </summary>
        private void RegisterConsultAttempt(ref int count, String cnpj)
        {
            count++;
            log.DebugFormat("Tentativa {0} de consulta para busca do NSU para o CNPJ {1}", count, cnpj);
        }

        /// <summary>
        /// Returns the first usable date in the batch. If there is none, it moves nsu forward by
        /// the batch size and probes again; the advanced nsu reaches the caller through ref. It
        /// gives MinValue when maxnsu is passed or the probe count reaches three.
        /// </summary>
        private DateTime GetNextValidDate(RetDistDFeVO lastRetDeserialized, DFeConsultManagerParameters parameters, ref long nsu, long maxnsu, ref Int32 countConsult)
        {
            //Valida se o retorno possui de fato NFe a serem listadas
            DateTime result = GetDateFromFirstValidDocument(lastRetDeserialized);

            //Caso o resultado seja vazio, devido a datas menores que 90 dias retornadas somente para emitentes, busca a próxima data válida!
            if (result == DateTime.MinValue)
            {
                while (countConsult < 3)
                {
                    // Example: nsu 2999 with a batch of 50 documents moves on to 3049.
                    nsu += lastRetDeserialized.loteDistDFeInt.docZip.Count;
                    if (nsu >= maxnsu)
                        return DateTime.MinValue;

                    lastRetDeserialized = ConsultDFe(parameters, nsu);
                    RegisterConsultAttempt(ref countConsult, parameters.CNPJ);

                    result = GetDateFromFirstValidDocument(lastRetDeserialized);
                    if (result != DateTime.MinValue)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Throws when cStat is not "138" or the batch is empty. These exceptions end the NSU
        /// search and reach CreateNewDestConsultItem, which logs and rethrows them.
        /// </summary>
        private DateTime GetDateFromFirstValidDocument(RetDistDFeVO retDeserialized)
        {
            if (retDeserialized.cStat != "138")
                throw new Exception("A busca de DF-e não retornou o Cstat 138, o processo de criação de DF-e foi interrompido. Cstat: " + retDeserialized.cStat);
            if (retDeserialized.loteDistDFeInt.docZip.Count == 0)
                throw new Exception("A busca de DF-e não retornou documentos, o processo de criação de DF-e foi interrompido. Cstat: " + retDeserialized.cStat);

            foreach (DocZip resNFEVO in retDeserialized.loteDistDFeInt.docZip)
            {
                // Documents are matched by root tag text, so document types that do not fit this
                // manager are skipped.
                String docZipUnzip = resNFEVO.Value.ToString();

                //Somente documentos validos devem ser considerados na contagem!
                if (this is NFeDFeConsultManager)
                {
                    // For NFe, summaries and event summaries all give their date from the first
                    // dhRecbto element found.
                    if (docZipUnzip.Contains("<resNFe") || docZipUnzip.Contains("<resEvento") || docZipUnzip.Contains("<resMDFe"))
                    {
                        XDocument Document = XDocument.Parse(uUtil.RemoveNamespaceFromXml(docZipUnzip));
                        return Convert.ToDateTime(Document.FindElement("dhRecbto").ValueOrDefault());
                    }
                    continue;
                }
                if (this is MDFeDFeConsultManager)
                {
                    if (docZipUnzip.Contains("<mdfeProc"))
                    {
                        // An MDFe document's date is the receipt time inside protMDFe; an MDFe
                        // event uses the registration time inside retEventoMDFe.
                        XElement protMDFe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(docZipUnzip)).FindElement("protMDFe");
                        return Convert.ToDateTime(protMDFe.FindChild("dhRecbto").ValueOrDefault());
                    }
                    if (docZipUnzip.Contains("<procEventoMDFe"))
                    {
                        XElement retEventoMDFe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(docZipUnzip)).FindElement("retEventoMDFe");
                        return Convert.ToDateTime(retEventoMDFe.FindChild("dhRegEvento").ValueOrDefault());
                    }
                    continue;

                }
                if (this is CTeDFeConsultManager || this is CTeOSDFeConsultManager)
                {
                    if (docZipUnzip.Contains("<cteProc"))
                    {
                        // CTe and CTeOS follow the same pattern: protCTe's receipt time for
                        // documents, retEventoCTe's registration time for events.
                        XElement protCTe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(docZipUnzip)).FindElement("protCTe");
                        return Convert.ToDateTime(protCTe.FindChild("dhRecbto").ValueOrDefault());
                    }
                    if (docZipUnzip.Contains("<procEventoCTe"))
                    {
                        XElement retEventoCTe = XDocument.Parse(uUtil.RemoveNamespaceFromXml(docZipUnzip)).FindElement("retEventoCTe");
                        return Convert.ToDateTime(retEventoCTe.FindChild("dhRegEvento").ValueOrDefault());
                    }
                    continue;
                }
            }

            // Returned when no document in the batch has a type this manager handles;
            // GetNextValidDate then moves past the batch.
            return DateTime.MinValue;
        }

        /// <summary>
        /// A single probe at NSU 0 is enough, since every distribution response carries maxNSU;
        /// unlike the date search, cStat is not checked here.
        /// </summary>
        private Int64 GetMaxNSU(DFeConsultManagerParameters parameters)
        {
            log.DebugFormat("Obtendo último NSU para o Job: {0}, CNPJ: {1}, Conexão NFe: {2}", parameters.JobId, parameters.CNPJ, parameters.ConnectionId);

            RetDistDFeVO retDeserialized = ConsultDFe(parameters, 0);

            Int64 maxNSU = Convert.ToInt64(retDeserialized.maxNSU);

            log.Debug("Maior NSU obtido: " + maxNSU.ToString());

            return maxNSU;
        }

        /// <summary>
        /// Builds the distribution request for one NSU, sends it to the service type that matches
        /// the subclass, and deserializes the reply. The NSU is padded to 15 digits, so 2999 is
        /// sent as "000000000002999".
        /// </summary>
        private RetDistDFeVO ConsultDFe(DFeConsultManagerParameters parameters, Int64 nsu)
        {
            // Each call first sleeps 3 seconds, which spaces out the back-to-back probes of the
            // NSU search.
            Thread.Sleep(3000);

            ConsDistDFeVO consDistDFeVO = new ConsDistDFeVO()
            {
                versao = parameters.CabConsultDFe,
                tpAmb = Convert.ToString(parameters.AmbientType),
                cUFAutor = this is MDFeDFeConsultManager ? null : Convert.ToString(parameters.UF),
                CNPJ = parameters.CNPJ,
                distNSU = new distNSUVO() { ultNSU = Convert.ToString(nsu).PadLeft(15, '0') }
            };

            string consultDFeXml = CoreUtil.SerializeWithoutNamespace(consDistDFeVO);

            // The subclass type chooses the endpoint; any manager that is neither MDFe nor
            // CTe/CTeOS goes through the NFe branch.
            if (this is MDFeDFeConsultManager)
            {
                consultDFeXml = DataServiceHelper.InsertXmlnsMDFeTags(consultDFeXml);

                // The client is disposed when the call returns or throws.
                using (MDFeDistribuicaoDFe wsDistDFe = WSMDFeManager.GetDistribuicaoDFe(parameters.ConsultDFeAddress, parameters.CertificateName, parameters.UF.ToString(), parameters.CabConsultDFe))
                {
                    XmlNode wsDistDFeResult = wsDistDFe.mdfeDistDFeInteresse(HelperXml.GetXmlNode(consultDFeXml, "distDFeInt"));

                    RetDistDFeVO retDeserialized = DFeHelper.DeserializeXmlReturned(wsDistDFeResult.OuterXml, false);

                    return retDeserialized;
                }
            }
            if (this is CTeDFeConsultManager || this is CTeOSDFeConsultManager)
            {
                consultDFeXml = DataServiceHelper.InsertXmlnsCTeTags(consultDFeXml);

                using (CTeDistribuicaoDFe wsDistDFe = WSCTeManager.GetDistribuicaoDFe(parameters.ConsultDFeAddress, parameters.CertificateName, parameters.UF.ToString(), parameters.CabConsultDFe))
                {
                    XmlNode wsDistDFeResult = wsDistDFe.cteDistDFeInteresse(HelperXml.GetXmlNode(consultDFeXml, "distDFeInt"));

                    RetDistDFeVO retDeserialized = DFeHelper.DeserializeXmlReturned(wsDistDFeResult.OuterXml, false);

                    return retDeserialized;
                }
            }
            else //NFe
            {
                consultDFeXml = DataServiceHelper.InsertXmlnsNFeTags(consultDFeXml);

                string dfeDocument = WSNFeManager.CallDFeConsult(parameters.AmbientType, parameters.ConsultDFeAddress, parameters.CabConsultDFe, parameters.DontUseSOAPHeader, parameters.CertificateName, parameters.UF, consultDFeXml);

                RetDistDFeVO retDeserialized = DFeHelper.DeserializeXmlReturned(dfeDocument, false);

                return retDeserialized;
            }
        }

        /// <summary>
        /// Linear interpolation: documents per day over a reference span, times the days from
        /// firstDocumentDate to the target. Spans are measured with TimeSpan.Days, which truncates
        /// toward zero, and a zero-day span counts as 1, which avoids division by zero.
        /// </summary>
        protected Int64 GetEstimatedNSU(Int64 maxNSU, DateTime firstDFeDocumentDate, DateTime firstDocumentDate, DateTime endDocumentDate, DateTime dateTimeToGetNSU)
        {
            TimeSpan diffInDaysTime = new TimeSpan();
            // A target before the anchor date uses the span before the anchor; otherwise the span
            // from the anchor to endDocumentDate is used.
            if (dateTimeToGetNSU < firstDocumentDate)
            {
                diffInDaysTime = (firstDocumentDate - firstDFeDocumentDate);
            }
            else
            {
                diffInDaysTime = (endDocumentDate - firstDocumentDate);
            }
            double diffInDays = (diffInDaysTime.Days == 0 ? 1 : diffInDaysTime.Days);

            double notesForEachDay = maxNSU / diffInDays;

            diffInDaysTime = (dateTimeToGetNSU - firstDocumentDate);
            // Zero days becomes 1, so a target on the anchor's own date still moves one day's
            // worth forward.
            long estimatedDate = (diffInDaysTime.Days == 0 ? 1 : diffInDaysTime.Days);

            long estimatedNSU = Convert.ToInt64(estimatedDate * notesForEachDay);
            // Estimates above 1 or below 0 are reduced by one; 0 and 1 both become 1. Example:
            // 3000 gives 2999, -300 gives -301 and 0 gives 1.
            return (estimatedNSU > 1 || estimatedNSU < 0 ? estimatedNSU - 1 : 1);
        }

        /// <summary>
        /// Takes the item out of the in-flight list and queues it again, never twice. It shares
        /// Process's lock, so it waits while a dispatch pass is running.
        /// </summary>
        public void EnqueueItemToConsult(DFeConsultVO consultItem)
        {
            lock (_processObject)
            {
                _itemsBeingConsulted.Remove(consultItem);

                if (!_itemsToConsult.Contains(consultItem))
                    _itemsToConsult.Add(consultItem);
            }
        }
    }

}
