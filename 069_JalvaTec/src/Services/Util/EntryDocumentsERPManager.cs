/*
 * Sends an ERP return XML for an entry document to an integration implementation loaded from a
 * configured file, and builds integration data from stored process records. The public Integrate
 * overloads check several things in order: that an integration and a file exist, that the
 * integration's flag for the situation is on, and, for default-type integrations, that a file-name
 * pattern is set. Only then do they dispatch to the loaded implementation by situation.
 * GetIntegrationData picks the stored XML and call type from the process records of a log document
 * and hands them to the same kind of implementation. Service instances are held in static fields
 * shared by all calls.
 */
using System;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Util
{
  /// <summary>
  /// Holds no state apart from the static service fields, and every member is static.
  /// </summary>
  public class EntryDocumentsERPManager
  {
    #region atributos de classes de serviço
    /// <summary>
    /// Created once when the type is first used and shared by all calls; the process service comes
    /// from the general service factory, while the next two come from the connector factory.
    /// </summary>
    private static IProcessService _processService
      = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

    private static ILogDocumentService _logDocumentService
      = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

    private static IIntegrationService _integrationService
      = (IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
    #endregion

    /// <summary>
    /// Returns false when nothing could be integrated because setup or the implementation is
    /// missing. Returns true both after dispatching and when the situation is switched off for this
    /// integration, so callers see a disabled situation as success.
    /// </summary>
    public static bool Integrate(string xmlData, ERPSituationNote eERP, AbstractIntegrationVO integration, string fileIntegration, int jobId)
    {
      ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);

      // An empty file path is treated the same as having no integration: nothing is loaded and the
      // result is false.
      if (integration == null || String.IsNullOrEmpty(fileIntegration))
      {
        log.DebugFormat("Não será gerada a integração, pois o Job {0} não possui integração configurada.", jobId);
        return false;
      }

      // The flags are read from a fresh lookup of the integration by its Id through the
      // integration service, not from the object passed in.
      if (!CanGenerateIntegration(integration.Id, eERP))
      {
        log.DebugFormat("Não será gerada a {0}, pois não está configurado para integrar o documento.", GetERPEnumDescription(eERP));
        return true;
      }

      log.DebugFormat("************************INTEGRAÇÃO*********************************");
      // Propriedades que não existem no DefaultIntegration
      if (integration.Type == JalvaTec.Services.Business.Integration.IntegrationType.Default &&
          !CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)integration))
        return false;

      string dllFile = fileIntegration;

      // The implementation is resolved from the file path on every call; a null result means the
      // file gave no integration interface, and the raw XML is then logged at debug level.
      AbstractEntryDocuments eletroniDocEntryAbstract = EntryDocumentFactory.GetEletroniEntryAbstract(dllFile);

      if (eletroniDocEntryAbstract == null)
      {
        log.ErrorFormat("Não foi possível obter a interface de integração do arquivo {0}", dllFile);
        log.DebugFormat("Integração não realizada para o retorno {0}", xmlData);
        return false;
      }

      // Each situation maps to the method of the same name on the implementation, and every one
      // receives the XML and the job id; a value not listed here calls nothing yet still returns
      // true.
      switch (eERP)
      {
        case ERPSituationNote.Send:
          log.Debug("Executando Retorno de envio.");
          eletroniDocEntryAbstract.Send(xmlData, jobId);
          break;
        case ERPSituationNote.Cancel:
          log.Debug("Executando Retorno de cancelamento.");
          eletroniDocEntryAbstract.Cancel(xmlData, jobId);
          break;
        case ERPSituationNote.Reject:
          log.DebugFormat("Retorno de rejeição: {0}", xmlData);
          eletroniDocEntryAbstract.Reject(xmlData, jobId);
          break;
        case ERPSituationNote.CancelCut:
          log.Debug("Executando Retorno de cancelamento reduzido.");
          eletroniDocEntryAbstract.CancelCut(xmlData, jobId);
          break;
        case ERPSituationNote.Event:
          log.Debug("Executando Retorno de evento.");
          eletroniDocEntryAbstract.Event(xmlData, jobId);
          break;
        case ERPSituationNote.ProcEvent:
          log.Debug("Executando Retorno de procEvento.");
          eletroniDocEntryAbstract.ProcEvent(xmlData, jobId);
          break;
        case ERPSituationNote.DestConsult:
          log.Debug("Executando Retorno de consulta de documentos destinados.");
          eletroniDocEntryAbstract.DestConsult(xmlData, jobId);
          break;
        case ERPSituationNote.AuditorNFe:
          log.Debug("Executando Retorno de consulta do Auditor NF-e.");
          eletroniDocEntryAbstract.AuditorNFe(xmlData, jobId);
          break;
        case ERPSituationNote.DFe:
          log.Debug("Executando Retorno de consulta de distribuição DFe.");
          eletroniDocEntryAbstract.DFe(xmlData, jobId);
          break;
        case ERPSituationNote.ADe:
          log.Debug("Executando Retorno de ADe.");
          eletroniDocEntryAbstract.ADe(xmlData, jobId);
          break;
      }

      return true;
    }


    /// <summary>
    /// Takes the integration, file path and job id from the entry job and passes them to the main
    /// overload.
    /// </summary>
    public static bool Integrate(string xmlData, ERPSituationNote eERP, TorrelioEntryJobVO entryJob)
    {
      // Ajustando xml, ERP de emissão aceita mais que um cstat para informar situação de cancelamento
      if (eERP != ERPSituationNote.Reject)
        xmlData = HelperXml.CstatCompability(entryJob, xmlData);

      // Rejection XML reaches the main overload unchanged; every other situation passes the XML
      // adjusted above.
      return Integrate(xmlData, eERP, entryJob.Integration, entryJob.FileIntegration, entryJob.id);
    }

    #region Metodos privados

    /// <summary>
    /// Retorna o texto do ENUM ERPSituationNote
    /// </summary>
    private static string GetERPEnumDescription(ERPSituationNote erpEnum)
    {
      // Used only for log text; a value not listed gives an empty string, which leaves a blank
      // name in the message.
      switch (erpEnum)
      {
        case ERPSituationNote.Send:
          return "integração de envio";
        case ERPSituationNote.Cancel:
          return "integração de cancelamento";
        case ERPSituationNote.CancelCut:
          return "integração de cancelamento reduzido";
        case ERPSituationNote.DestConsult:
          return "integração de consulta de documentos destinados";
        case ERPSituationNote.Event:
          return "integração de evento";
        case ERPSituationNote.ProcEvent:
          return "integração de procEvento";
        case ERPSituationNote.Reject:
          return "integração de rejeição";
        case ERPSituationNote.AuditorNFe:
          return "integração auditor NF-e";
        case ERPSituationNote.DFe:
          return "integração DFe";
        case ERPSituationNote.ADe:
          return "integração ADe";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Verifica se o tipo de retorno deve ser gerado
    /// </summary>
    private static bool CanGenerateIntegration(long integrationId, ERPSituationNote erpEnum)
    {
      // Each situation reads its own flag, with Reject mapped to IntegrateReturnError and
      // CancelCut to IntegrateReturnCancCut.
      AbstractIntegrationVO Integration = _integrationService.GetIntegration(integrationId);

      switch (erpEnum)
      {
        case ERPSituationNote.Send:
          return Integration.IntegrateReturnSend;
        case ERPSituationNote.Cancel:
          return Integration.IntegrateReturnCancel;
        case ERPSituationNote.CancelCut:
          return Integration.IntegrateReturnCancCut;
        case ERPSituationNote.DestConsult:
          return Integration.IntegrateReturnConsDest;
        case ERPSituationNote.Event:
          return Integration.IntegrateReturnEvent;
        case ERPSituationNote.ProcEvent:
          return Integration.IntegrateReturnProcEvent;
        case ERPSituationNote.Reject:
          return Integration.IntegrateReturnError;
        case ERPSituationNote.AuditorNFe:
          return Integration.IntegrateReturnAuditorNFe;
        case ERPSituationNote.DFe:
          return Integration.IntegrateReturnDFe;
        case ERPSituationNote.ADe:
          return Integration.IntegrateReturnADe;
        // A situation not listed is allowed, so Integrate goes on to its later checks for it.
        default:
          return true;
      }
    }

    /// <summary>
    /// Finds the stored XML for a log document and asks the implementation in dllFile to turn it
    /// into integration data, with the file name returned through dataFileName. A cancellation
    /// process takes precedence over the entry process. Example: with no cancellation process, an
    /// entry process and the EntryCancelled status, that process's AutXml is sent with
    /// CallType.CancCut; without the status, its Document is sent with CallType.Send.
    /// </summary>
    public static string GetIntegrationData(string dllFile, out string dataFileName, long logDocID, int entryJobID)
    {
      // The out parameter is set first so it holds an empty string on every early null return.
      dataFileName = String.Empty;

      string xmlOriginal = String.Empty;
      // A positive id means a matching process was found; zero or less is treated as none, which
      // sends the search on to the entry process.
      long processID = _processService.GetProcess(logDocID, ProcessorEnum.EntryERPIntegrationProcCanc);
      CallType type = CallType.Send;

      if (processID > 0)
      {
        xmlOriginal = _processService.GetProcess(processID).Document;
        type = CallType.Canc;
      }
      else
      {
        processID = _processService.GetProcess(logDocID, ProcessorEnum.EntryERPIntegrationProc);

        if (processID > 0)
        {
          // The status of the log document decides whether the entry process is read as a
          // cancellation protocol or as the original send.
          if (_logDocumentService.HasStatus(logDocID, LogDocumentStatusEnum.EntryCancelled))
          {
            /* Caso a nota esteja como cancelada a geração dos detalhes ERP será
            * referente ao protocolo de cancelamento, portanto, utilizar
            * o conteúdo da tabela ProcessData na coluna AuthXml */
            dataFileName = String.Empty;
            xmlOriginal = _processService.GetProcess(processID).AutXml;
            type = CallType.CancCut;
          }
          else
          {
            dataFileName = String.Empty;
            xmlOriginal = _processService.GetProcess(processID).Document;
            type = CallType.Send;
          }
        }
      }

      // Null is returned when neither process exists or the chosen column is empty, and again
      // below when the implementation cannot be loaded.
      if (string.IsNullOrEmpty(xmlOriginal))
        return null;

      AbstractEntryDocuments eletroniDocEntryAbstract = EntryDocumentFactory.GetEletroniEntryAbstract(dllFile);

      if (eletroniDocEntryAbstract == null)
        return null;

      // dataFileName is overwritten here by the implementation's output, and the call type chosen
      // above tells it which kind of XML it receives.
      return eletroniDocEntryAbstract.GetIntegrationData(xmlOriginal, entryJobID, out dataFileName, type);
    }

    /// <summary>
    /// Faz validações específicas para a integração default
    /// </summary>
    private static bool CheckDefaultIntegrationFields(ERPSituationNote eERP, DefaultIntegrationVO integration)
    {      
      // Checks only the pattern that belongs to the given situation; an empty pattern logs and
      // returns false. Cancel uses PatternFileNameCanc, CancelCut uses PatternFileNameCanc2 and
      // Reject uses PatternFileNameError.
      ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);

      if (eERP == ERPSituationNote.Cancel && string.IsNullOrEmpty(integration.PatternFileNameCanc))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do cancelamento");
        return false;
      }
      else if (eERP == ERPSituationNote.CancelCut && string.IsNullOrEmpty(integration.PatternFileNameCanc2))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do cancelamento resumido");
        return false;
      }
      else if (eERP == ERPSituationNote.Reject && string.IsNullOrEmpty(integration.PatternFileNameError))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno de rejeição");
        return false;
      }
      else if (eERP == ERPSituationNote.Send && string.IsNullOrEmpty(integration.PatternFileNameEnv))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do envio");
        return false;
      }
      else if (eERP == ERPSituationNote.Event && string.IsNullOrEmpty(integration.PatternFileNameEvent))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do evento");
        return false;
      }
      else if (eERP == ERPSituationNote.ProcEvent && string.IsNullOrEmpty(integration.PatternFileNameProcEvent))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do procEvento");
        return false;
      }
      else if (eERP == ERPSituationNote.AuditorNFe && string.IsNullOrEmpty(integration.PatternFileNameAuditorNFe))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno do Auditor NF-e");
        return false;
      }
      else if (eERP == ERPSituationNote.DFe && string.IsNullOrEmpty(integration.PatternFileNameDFe))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno da distribuição DFe");
        return false;
      }
      else if (eERP == ERPSituationNote.ADe && string.IsNullOrEmpty(integration.PatternFileNameADe))
      {
        log.DebugFormat("Integração não realizada, nomeclatura em branco para a configuração do retorno de ADe");
        return false;
      }

      // Reached when the pattern for the situation is set, or when the situation has no pattern
      // check here.
      return true;
    }

    #endregion
  }
}
