/*
 * Base class for the retry ("repescagem") of NSUs whose earlier distribution consult failed. The
 * constructor resolves the services and builds SEFAZ consult parameters for NFe, CTe and MDFe from
 * the configured output connections. Start launches a dedicated thread running the subclass's
 * StartProcess, which decides when to call Process. Process walks each DFe configuration, loads
 * its pending failure records, drops those started two or more days ago, orders the rest by last
 * consultation and queries each one, skipping records consulted in the past hour and stopping when
 * the consult cache reports the limit for that CNPJ and document kind. Each queried record is
 * saved back through the process service's DAO invocation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.DFeService.Manager;

public abstract class DFeNSURecapManager
{
    protected IDFeFailureService _dFeFailureService;
    protected ITorrelioJobService _jobService;
    private ILogDocumentService _logDocumentService;
    private IProcessService _processService;
    /// <summary>
    /// These three stay null when the configured output connection is missing or not of the
    /// expected type; Process then passes null to ConsultDFe for that kind.
    /// </summary>
    private DFeConsultSEFAZManager.DFeConsultManagerParameters _parametersNFe;
    private DFeConsultSEFAZManager.DFeConsultManagerParameters _parametersCTe;
    private DFeConsultSEFAZManager.DFeConsultManagerParameters _parametersMDFe;
    /// <summary>
    /// Starts at MinValue so the subclass's interval check passes on the first loop; Process sets
    /// it only after all configurations finish.
    /// </summary>
    protected DateTime _lastExecution;
    private DateTime _lastConsult;
    /// <summary>
    /// One consult manager serves all configurations and documents.
    /// </summary>
    private DFeConsultSEFAZManager manager = new();
    /// <summary>
    /// Guards Start against a second thread and is the loop condition of the subclass; Stop only
    /// clears it, so the thread exits at its next check.
    /// </summary>
    protected bool _isAlive;

    public DFeNSURecapManager()
    {
        _dFeFailureService = (IDFeFailureService) ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeFailureService);
        _lastExecution = DateTime.MinValue;
        _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        var outputNfeConnection = OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.DFeConfig.NFeOutputConnectionID);
        var outputCteConnection = OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.DFeConfig.CTeOutputConnectionID);
        var outputMdfeConnection = OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.DFeConfig.MDFeOutputConnectionID);
        // The is check filters out missing or other connection types before the overloaded
        // GetConsultParameters is chosen by the cast.
        if (outputNfeConnection is NfeConnectionVO)
            _parametersNFe = GetConsultParameters(outputNfeConnection as NfeConnectionVO);
        if (outputCteConnection is CteConnectionVO)
            _parametersCTe = GetConsultParameters(outputCteConnection as CteConnectionVO);
        if (outputMdfeConnection is MdfeConnectionVO)
            _parametersMDFe = GetConsultParameters(outputMdfeConnection as MdfeConnectionVO);
    }

    /// <summary>
    /// Assigned only in Start; Process logs through it, so Start must run before Process.
    /// </summary>
    protected log4net.ILog _log = null;

    /// <summary>
    /// Compared by subclasses with the minutes since _lastExecution.
    /// </summary>
    protected int _loopIntervalMinutes = 10;

    public void Start()
    {
        if (!_isAlive)
        {
            _isAlive = true;
            _log = LogFactory.Instance.GetLogger(LogFactory.DFeNSURecapManager);
            _log.Debug("Iniciando Gerenciador de Repescagem dos NSU não processados de DF-e...");
            // A Thread is foreground by default, so this one keeps the process running until
            // StartProcess returns.
            Thread thread = new Thread(this.StartProcess);
            thread.Name = "TLR_DFE";
            thread.Priority = ThreadPriority.Normal;
            thread.Start();
        }
    }

    public abstract void StartProcess();

    public void Stop()
    {
        _isAlive = false;
    }

    protected void Process()
    {
        // Configurations come from the DFe cache; every one is processed in each run.
        var dfeConfigurations = JalvaTec.eForms.Services.Cache.DFeService.DFeCacheManager.Instance.DFeInstance.DFeConfigurations;
        foreach (var dfeConfig in dfeConfigurations)
        {
            DFeConsultSEFAZManager.DFeConsultManagerParameters dfeParameters = null;
            // One list per configuration: ProcessReturn and each document's update append to it,
            // and the whole list is passed to InvokeDAOMethods after each document without being
            // cleared.
            List<DAOMethodInvocationItem> daoMethodInvocationList = new List<DAOMethodInvocationItem>();
            switch ((DFeDocumentKindEnum)dfeConfig.DocumentKind)
            {
                case DFeDocumentKindEnum.NFe:
                    dfeParameters = _parametersNFe;
                    break;
                case DFeDocumentKindEnum.CTe:
                    dfeParameters = _parametersCTe;
                    break;
                case DFeDocumentKindEnum.MDFe:
                    dfeParameters = _parametersMDFe;
                    break;
                // An unknown document kind leaves dfeParameters null.
                default:
                    break;
            }

            _log.DebugFormat("Buscando documentos para consultar. CNPJ: {0}", dfeConfig.Cnpj);

            // Any exception here or in the filtering escapes Process, so _lastExecution is not
            // updated and the subclass retries after its 2-second sleep.
            List<DFeFailureConsultVO> documents = _dFeFailureService.GetDocumentToProcess(dfeConfig);
            _log.DebugFormat("Foram encontrados {0} documentos para consultar. CNPJ: {1}", documents.Count, dfeConfig.Cnpj);

            // Age is counted from StartDate: a record started 50 hours ago is 2.08 days old and
            // expires, one started 47 hours ago is kept.
            var expiredDocuments = documents.Where(x => (DateTime.Now - x.StartDate).TotalDays >= 2).ToList();
            expiredDocuments.ForEach(document => _log.DebugFormat($"Documento NSU: {document.Nsu}, já excedeu a quantidade máxima de dois dias de repescagem."));
            // Expired records are only logged and dropped from this run; they are not updated or
            // saved here.
            documents = documents.Except(expiredDocuments).ToList();
            // Oldest LastConsultation first, so the records waiting longest use the limited
            // consults before the cache limit stops the loop.
            documents = documents.OrderBy(documento => documento.LastConsultation).ToList();
            // Consult cache key: the CNPJ and the numeric document kind joined by an underscore.
            string hashCnpjDocKind = $"{dfeConfig.Cnpj}_{dfeConfig.DocumentKind}";

            foreach (DFeFailureConsultVO document in documents)
            {
                try
                {
                    // A record consulted 59 minutes ago is skipped, one consulted 61 minutes ago
                    // is queried.
                    if ((DateTime.Now - document.LastConsultation).TotalHours <= 1)
                    {
                        _log.DebugFormat($"Documento com NSU {document.Nsu} do CNPJ : {dfeConfig.Cnpj} já teve uma consulta na última hora : {document.LastConsultation:yyyy-MM-dd HH:mm:ss}");
                        continue;
                    }
                    // Incremented before the cache check, so when the limit stops the loop this
                    // increment is not saved.
                    document.ConsultCount++;
                    var hasConsultInCache = JalvaTec.eForms.Services.Cache.DFeService.DFeConsultCacheManager.HasReachedConsultLimit(hashCnpjDocKind);
                    // Ends only this configuration's documents; the next configuration still runs.
                    if (hasConsultInCache)
                        break;
                    _log.DebugFormat("Processando NSU: {0}, tentativa: {1}", document.Nsu, document.ConsultCount);
                    var retDistVO = manager.ConsultDFe(dfeParameters, dfeConfig, _log, document.Nsu, true);
                    // Each consult that returns counts toward the limit, whatever status SEFAZ
                    // gave.
                    JalvaTec.eForms.Services.Cache.DFeService.DFeConsultCacheManager.AddConsultCache(hashCnpjDocKind);
                    _log.DebugFormat("Retorno da SEFAZ. cStat: {0}, xMotivo: {1}\nCNPJDest: {2}, NSU: {3}", retDistVO.cStat, retDistVO.xMotivo, dfeConfig.Cnpj, document.Nsu);
                    // Only a cStat of "138" processes the returned content and marks the document
                    // Processed. Any other status still saves the document with its new count and
                    // leaves it pending.
                    if (retDistVO.cStat.Equals("138"))
                    {
                        // An empty list of longs is passed for this call.
                        manager.ProcessReturn(retDistVO, dfeConfig, daoMethodInvocationList, new List<long>(), _log, true);
                        document.Status = DFeFailureStatusEnum.Processed;
                    }
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.UpdateDFeFailure, new object[] { document }));
                    _processService.InvokeDAOMethods(daoMethodInvocationList);
                }
                catch (Exception e)
                {
                    // Any failure saves the record with its incremented count and stops the
                    // remaining documents of this configuration.
                    _log.DebugFormat("Falha no processo de repescagem: {0}", e.Message);
                    daoMethodInvocationList.Add(new DAOMethodInvocationItem(DAOMethod.UpdateDFeFailure, new object[] { document }));
                    _processService.InvokeDAOMethods(daoMethodInvocationList);
                    break;
                }
            }
        }
        // Reached only when every configuration finished without an escaping exception.
        _lastExecution = DateTime.Now;
    }
    /// <summary>
    /// Logs each expired record and removes, in place, every record whose StartDate is two or more
    /// days old from the given list.
    /// </summary>
    private void RemoveExpiredDocuments(List<DFeFailureConsultVO> documents, List<DFeFailureConsultVO> expiredDocuments)
    {
        foreach (var expiredDocument in expiredDocuments)
        {
            _log.DebugFormat($"Documento NSU: {expiredDocument.Nsu}, já excedeu a quantidade máxima de dois dias de repescagem.");
        }
        // Documentos cuja data de consulta já passou de 2 dias são removidos da lista de documentos a serem consultados
        documents.RemoveAll(x => (DateTime.Now - x.StartDate).TotalDays >= 2);
    }
    /// <summary>
    /// NFe parameters also carry DontUseSOAPHeader; the CTe and MDFe overloads leave it at its
    /// default. Each overload sets the portal namespace of its document kind.
    /// </summary>
    private DFeConsultSEFAZManager.DFeConsultManagerParameters GetConsultParameters(NfeConnectionVO nfeConnection)
    {
        return new DFeConsultSEFAZManager.DFeConsultManagerParameters()
        {
            AmbientType = nfeConnection.ambientType,
            CabConsultDFe = nfeConnection.CabDFeConsultation,
            ConsultDFeAddress = nfeConnection.NFeDFeConsultation,
            DontUseSOAPHeader = nfeConnection.DontUseSOAPHeader,
            Xmlns = "http://www.portalfiscal.inf.br/nfe"
        };

    }
    private DFeConsultSEFAZManager.DFeConsultManagerParameters GetConsultParameters(CteConnectionVO cteConnection)
    {
        return new DFeConsultSEFAZManager.DFeConsultManagerParameters()
        {
            AmbientType = cteConnection.ambientType,
            CabConsultDFe = cteConnection.CabDFeConsultation,
            ConsultDFeAddress = cteConnection.cteDFeConsultation,
            Xmlns = "http://www.portalfiscal.inf.br/cte"
        };

    }
    private DFeConsultSEFAZManager.DFeConsultManagerParameters GetConsultParameters(MdfeConnectionVO mdfeConnection)
    {
        return new DFeConsultSEFAZManager.DFeConsultManagerParameters()
        {
            AmbientType = mdfeConnection.AmbientType,
            CabConsultDFe = mdfeConnection.CabConsultDFe,
            ConsultDFeAddress = mdfeConnection.MdfeConsultDFe,
            Xmlns = "http://www.portalfiscal.inf.br/mdfe"
        };

    }
}
