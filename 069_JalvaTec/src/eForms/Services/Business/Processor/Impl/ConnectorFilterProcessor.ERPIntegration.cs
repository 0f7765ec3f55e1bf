/*
 * Decides, for a processed input file, which ERP integration processes to create, and reads the
 * document keys those processes need. CreateERPIntegrationProcess first requires the job to be an
 * NFe, CTe, Filter or MDFe job with a non-empty FileIntegration. It then picks a branch from
 * markers in the lower-cased input file name. Each branch either returns, creates processes
 * through ERPManager, or calls the CreateDirect helpers with keys from the private Get…Key
 * methods. Those readers return null when the document fails to parse or the key has the wrong
 * shape, and the caller checks for that before creating anything.
 */
using log4net;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using eFormsMessages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
   public partial class ConnectorFilterProcessor : FilterProcessor
   {
      /// <summary>
      /// Reads the job, file name, original document, _checkFileContentError and
      /// _errorIntegrationProcessType, which must already be set before this is called. It creates
      /// zero or more integration processes and returns nothing.
      /// </summary>
      private void CreateERPIntegrationProcess()
      {
         var jobProcessor = (FilterProcessorVO)_processorVO;

         TorrelioJobVO Job;

         // The first job type that matches and has a non-empty FileIntegration wins. Job is the
         // same object as jobProcessor.TorrelioJob, so later type tests on either give the same
         // answer.
         if (jobProcessor.TorrelioJob is TorrelioNfeJobVO && !string.IsNullOrEmpty(((TorrelioNfeJobVO)jobProcessor.TorrelioJob).FileIntegration))
            Job = (TorrelioNfeJobVO)jobProcessor.TorrelioJob;
         else if (jobProcessor.TorrelioJob is TorrelioCteJobVO && !string.IsNullOrEmpty(((TorrelioCteJobVO)jobProcessor.TorrelioJob).FileIntegration))
            Job = (TorrelioCteJobVO)jobProcessor.TorrelioJob;
         else if (jobProcessor.TorrelioJob is TorrelioFilterJobVO && !string.IsNullOrEmpty(((TorrelioFilterJobVO)jobProcessor.TorrelioJob).FileIntegration))
            Job = (TorrelioFilterJobVO)jobProcessor.TorrelioJob;
         else if (jobProcessor.TorrelioJob is TorrelioMDFeJobVO && !string.IsNullOrEmpty(((TorrelioMDFeJobVO)jobProcessor.TorrelioJob).FileIntegration))
            Job = (TorrelioMDFeJobVO)jobProcessor.TorrelioJob;
         //Se não houver sistema de integração para enviar, não cria o process ERPIntegration!
         else
            return;

         // Branches are tested in order and only the first match runs. Each test uses IndexOf > 0,
         // so a marker at the very start of the name does not count. Example: "x-ped-sit.txt"
         // stops at the "ped-sit." return and never reaches the generic ".txt" branch below.
         if (jobProcessor.InputFileName.ToLower().IndexOf("-ped-bol.") > 0)
         {
            if (Job is TorrelioNfeJobVO)
            {
               List<string> allInvoiceKeys = null;
                  // A parse failure in GetBoletoDocumentKeys gives null, which becomes an empty
                  // list here. The loop then does nothing and the debug message below is logged.
                  allInvoiceKeys = GetBoletoDocumentKeys() ?? new List<string>();

               // Each non-blank key gets its own boleto integration, and duplicate keys are not
               // removed. Example: two "20001;" lines with the same key create two integrations.
               foreach (string key in allInvoiceKeys)
               {
                  if (!string.IsNullOrWhiteSpace(key))
                     CreateDirectPedBolIntegration(key, StatusBoleto.ErroConversao);
               }

               if (!allInvoiceKeys.Where(x => !string.IsNullOrWhiteSpace(x)).Any())
                  _log.DebugFormat("A integração de erro de boleto não será criado pois ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                     jobProcessor.ProcessID,
                     jobProcessor.TorrelioJob.jobName,
                     jobProcessor.InputFileName);
            }
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("-cons.") > 0)
         {
            // Names with "-cons." never create an integration, whatever the job type.
            return;
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-inu.") > 0)
         {
            if (Job is TorrelioNfeJobVO)
            {
               string nullifyKey = null;
               // Records whether the schema-fail block below already created the schema-fail
               // integration, so the GenerateErrorIntegration block does not create it a second
               // time.
               bool failIntegrationCreated = false;

               // Both blocks require _checkFileContentError to be SchemaFailPedInu. They differ
               // only in which job flag they check, and a job with both flags set runs both.
               if (_checkFileContentError == eFormsMessages.Messages.SchemaFailPedInu && ((TorrelioNfeJobVO)Job).GenerateErrorIntegrationOnSchemaFail)
               {
                  nullifyKey =
                     GetNullifyDocumentKey((FilterProcessorVO)_processorVO);

                  if (!string.IsNullOrWhiteSpace(nullifyKey))
                     failIntegrationCreated = CreateDirectSchemaFailInutIntegration(nullifyKey);
                  else
                     _log.DebugFormat("O processo de integração de erro de Inutilização não será criado pois ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                        jobProcessor.ProcessID,
                        jobProcessor.TorrelioJob.jobName,
                        jobProcessor.InputFileName);
               }
               if (_checkFileContentError == eFormsMessages.Messages.SchemaFailPedInu && ((TorrelioNfeJobVO)Job).GenerateErrorIntegration)
               {
                  // Reuses the key from the block above when it already found one, so the document
                  // is parsed only once.
                  if (string.IsNullOrWhiteSpace(nullifyKey))
                     nullifyKey =
                      GetNullifyDocumentKey((FilterProcessorVO)_processorVO);

                  if (!string.IsNullOrWhiteSpace(nullifyKey))
                  {
                     // If the first block was skipped, or its call returned false, the schema-fail
                     // integration is attempted here. The error-details integration is created
                     // only in this block.
                     if (!failIntegrationCreated)
                        CreateDirectSchemaFailInutIntegration(nullifyKey);

                     CreateDirectErrorDetailsIntegration(nullifyKey);
                  }
                  else
                  {
                     _log.DebugFormat("O processo de integração de erro de Inutilização não será criado pois ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                        jobProcessor.ProcessID,
                        jobProcessor.TorrelioJob.jobName,
                        jobProcessor.InputFileName);
                  }
               }
            }
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-sit.") > 0)
         {
            // Names with "ped-sit.", "ped-abort." and "ped-ajuste." return without creating
            // anything.
            return;
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-can-inu.") > 0)
         {
            if (Job is TorrelioNfeJobVO)
            {
               string nullifyKey = null;
               bool failIntegrationCreated = false;

               if (_checkFileContentError == eFormsMessages.Messages.SchemaFailPedInu && ((TorrelioNfeJobVO)Job).GenerateErrorIntegrationOnSchemaFail)
               {
                  // Works like the "ped-inu." branch above and uses the same SchemaFailPedInu
                  // check, but takes a 44-character key from GetCanInuDocumentKey instead of the
                  // 41-character nullify key.
                  nullifyKey = GetCanInuDocumentKey((FilterProcessorVO)_processorVO);

                  if (!string.IsNullOrWhiteSpace(nullifyKey))
                     failIntegrationCreated = CreateDirectSchemaFailInutIntegration(nullifyKey);
                  else
                     _log.DebugFormat("O processo de integração de erro de can-inu não será criado pois ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                        jobProcessor.ProcessID,
                        jobProcessor.TorrelioJob.jobName,
                        jobProcessor.InputFileName);
               }
               if (_checkFileContentError == eFormsMessages.Messages.SchemaFailPedInu && ((TorrelioNfeJobVO)Job).GenerateErrorIntegration)
               {
                  if (string.IsNullOrWhiteSpace(nullifyKey))
                     nullifyKey = GetCanInuDocumentKey((FilterProcessorVO)_processorVO);

                  if (!string.IsNullOrWhiteSpace(nullifyKey))
                  {
                     if (!failIntegrationCreated)
                        CreateDirectSchemaFailInutIntegration(nullifyKey);

                     CreateDirectErrorDetailsIntegration(nullifyKey);
                  }
                  else
                  {
                     _log.DebugFormat("O processo de integração de erro de can-inu não será criado pois ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                        jobProcessor.ProcessID,
                        jobProcessor.TorrelioJob.jobName,
                        jobProcessor.InputFileName);
                  }
               }
            }
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-abort.") > 0)
         {
            return;
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-ajuste.") > 0)
         {
            return;
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-evt.") > 0)
         {
            // Event files produce at most one process, of type _errorIntegrationProcessType. The
            // extracted keys are only counted to decide whether to create it.
            List<string> documentKeys = new List<string>();

            // Picks the key layout from the job type and from whether the name contains ".txt".
            // Any job that is neither MDFe nor CTe, Filter jobs included, is read with the NFe
            // layouts.
            if (jobProcessor.TorrelioJob is TorrelioMDFeJobVO)
            {
               documentKeys = jobProcessor.InputFileName.ToLower().Contains(".txt")
                  ? documentKeys = HelperXml.GetKeysFromTxt(jobProcessor.OriginalDocument, TxtFileType.MDFeEventTxt)
                  : documentKeys = HelperXml.GetKeysFromXml(jobProcessor.OriginalDocument, DocumentType.MDFe);
            }
            else if (jobProcessor.TorrelioJob is TorrelioCteJobVO)
            {
               documentKeys = jobProcessor.InputFileName.ToLower().Contains(".txt")
                  ? documentKeys = HelperXml.GetKeysFromTxt(jobProcessor.OriginalDocument, TxtFileType.CTeEnvTxt)
                  : documentKeys = HelperXml.GetKeysFromXml(jobProcessor.OriginalDocument, DocumentType.CTe);
            }
            else
            {
               documentKeys = jobProcessor.InputFileName.ToLower().Contains(".txt")
                  ? documentKeys = HelperXml.GetKeysFromTxt(jobProcessor.OriginalDocument, TxtFileType.NFeEventTxt)
                  : documentKeys = HelperXml.GetKeysFromXml(jobProcessor.OriginalDocument, DocumentType.NFe);
            }

            if (documentKeys.Count > 0)
            {
               ERPManager.CreateIntegrationProcess(jobProcessor, _errorIntegrationProcessType, NewProcessStatus.NotProcessed);
            }
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-can.") > 0 && (!(jobProcessor.TorrelioJob is TorrelioFilterJobVO)))
         {
            // Only text cancellation files act here. An XML "ped-can." file still matches this
            // branch and so creates nothing. A Filter job's "ped-can.txt" skips this branch and
            // ends up in the generic ".txt" branch.
            if (jobProcessor.InputFileName.ToLower().Contains("ped-can.txt"))
            {
               // Any non-NFe job reads the CTe cancellation text layout.
               List<string> allInvoiceKeys = HelperXml.GetKeysFromTxt(jobProcessor.OriginalDocument, jobProcessor.TorrelioJob is TorrelioNfeJobVO ? TxtFileType.NFeCancTxt : TxtFileType.CTeCancTxt);
               if (allInvoiceKeys.Count > 0)
               {
                  // The cancellation process is always created first, before the optional error
                  // process.
                  ERPManager.CreateIntegrationProcess(jobProcessor, ProcessorEnum.IntegrationCancelRule11, NewProcessStatus.NotProcessed);

                  // The cast throws InvalidCastException if the job does not derive from
                  // TORRELIOEletronicJobVO.
                  if (((TORRELIOEletronicJobVO)Job).GenerateErrorIntegration)
                  {
                     ProcessorEnum processIntegration = ProcessorEnum.IntegrationConversionErrorsFromFilter;

                     // A wrong-folder error always uses IntegrationConversionErrorsFromFilter.
                     // Unlike the ".txt" branch below, this one does not check
                     // _errorIntegrationProcessType for Empty.
                     if (_checkFileContentError != eFormsMessages.Messages.NFeTypeDocumentFromWrongFolder)
                        processIntegration = _errorIntegrationProcessType;

                     ERPManager.CreateIntegrationProcess(jobProcessor, processIntegration, NewProcessStatus.NotProcessed);
                  }
               }
            }
         }
         else if (jobProcessor.InputFileName.ToLower().IndexOf("ped-print.") > 0)
         {
            ProcessOutputPedPrint();
         }
         else if (jobProcessor.InputFileName.ToLower().Contains(".txt"))
         {
            // The text layout is CTe for CTe jobs, NFe for NFe jobs, and MDFe for every other job,
            // Filter jobs included.
            List<string> allInvoiceKeys = HelperXml.GetKeysFromTxt(jobProcessor.OriginalDocument, jobProcessor.TorrelioJob is TorrelioCteJobVO ? TxtFileType.CTeEnvTxt : jobProcessor.TorrelioJob is TorrelioNfeJobVO ? TxtFileType.NFeEnvTxt : TxtFileType.MDFeEnvTxt);

            if (allInvoiceKeys.Count > 0)
            {
               // Filter jobs get only the conversion-errors process. Other jobs get
               // IntegrationSendRule10 and then possibly an error process.
               if (jobProcessor.TorrelioJob is TorrelioFilterJobVO)
               {
                  ERPManager.CreateIntegrationProcess(
                     (ProcessorVO)jobProcessor,
                     ProcessorEnum.IntegrationConversionErrorsFromFilter,
                     NewProcessStatus.NotProcessed);
               }
               else
               {
                  ERPManager.CreateIntegrationProcess(jobProcessor, ProcessorEnum.IntegrationSendRule10, NewProcessStatus.NotProcessed);

                  if (((TORRELIOEletronicJobVO)Job).GenerateErrorIntegration)
                  {
                     ProcessorEnum processIntegration = ProcessorEnum.IntegrationConversionErrorsFromFilter;

                     // The error process falls back to IntegrationConversionErrorsFromFilter when
                     // the error is a wrong-folder error or no error type was set (Empty).
                     // Example: Empty with any other error still gives
                     // IntegrationConversionErrorsFromFilter.
                     if (_checkFileContentError != eFormsMessages.Messages.NFeTypeDocumentFromWrongFolder && _errorIntegrationProcessType != ProcessorEnum.Empty)
                        processIntegration = _errorIntegrationProcessType;

                     ERPManager.CreateIntegrationProcess(jobProcessor, processIntegration, NewProcessStatus.NotProcessed);
                  }
               }
            }
         }
         else if (jobProcessor.InputFileName.ToLower().Contains(".xml") && (!(jobProcessor.TorrelioJob is TorrelioFilterJobVO)))
         {
            // XML files create a process only when the recorded error type is one of these seven
            // values. Any other value, Empty included, creates nothing.
            if (_errorIntegrationProcessType.IsEqualsAny(ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey, ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey, ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey,
               ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi, ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis,
               ProcessorEnum.IntegrationSendRule10, ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML))
            {
               var docKeys = HelperXml.GetKeysFromXml(jobProcessor.OriginalDocument,
                  jobProcessor.TorrelioJob is TorrelioNfeJobVO ?
                  DocumentType.NFe :
                  jobProcessor.TorrelioJob is TorrelioMDFeJobVO ?
                  DocumentType.MDFe :
                  DocumentType.CTe);

               // Keys that fail validation also count, so an XML whose only key is invalid still
               // gets IntegrationSendRule10.
               var invalidDocKeys = HelperXml.GetInvalidKeysFromXml(jobProcessor.OriginalDocument, (jobProcessor.TorrelioJob is TorrelioNfeJobVO) ? DocumentType.NFe : (jobProcessor.TorrelioJob is TorrelioMDFeJobVO) ? DocumentType.MDFe : DocumentType.CTe);

               if (docKeys.Count > 0 || invalidDocKeys.Count > 0)
               {
                  ERPManager.CreateIntegrationProcess(jobProcessor, ProcessorEnum.IntegrationSendRule10, NewProcessStatus.NotProcessed);
               }
            }
         }
      }

      /// <summary>
      /// Returns the NFe output connection of the job's link component. If the component is a group
      /// whose own connection is not an NFe connection, it returns the first child that has one.
      /// Otherwise it returns null.
      /// </summary>
      private NfeConnectionVO GetNFeConnection(TorrelioJobVO torrelioJob)
      {
         if (torrelioJob.TORRELIOLinkComponent == null)
            return null;
         else if (torrelioJob.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
         {
            return (NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
         }
         else if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
         {
            foreach (TORRELIOLinkComponentVO linkComp in ((TORRELIOLinkGroupVO)torrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
            {
               if (linkComp.OutputConnection is NfeConnectionVO)
               {
                  return (NfeConnectionVO)linkComp.OutputConnection;
               }
            }
         }
         return null;
      }

      /// <summary>
      /// Returns null on any exception, for example a text line with fewer than three ';' fields or
      /// XML that cannot be parsed.
      /// </summary>
      private string GetCanInuDocumentKey(FilterProcessorVO filterProcessor)
      {
         string key = string.Empty;

         try
         {
            // The test is EndsWith("txt") without a dot, so any name ending in those letters is
            // read as text.
            if (filterProcessor.InputFileName.ToLower().EndsWith("txt"))
            {
               // Takes the third ';'-separated field of the whole document, so only its first line
               // matters.
               key = filterProcessor.OriginalDocument.Split(';')[2].RemoveDocumentKeyPrefix();
            }
            else
            {
               // Only the NFeCancelOrInut process type reads chNFe. Every other process type reads
               // chCTe.
               if (filterProcessor.ProcessType == ProcessorEnum.NFeCancelOrInut)
                  key = XDocument.Parse(filterProcessor.OriginalDocument).FindElement("chNFe").ValueOrDefault();
               else
                  key = XDocument.Parse(filterProcessor.OriginalDocument).FindElement("chCTe").ValueOrDefault();
            }
         }
         catch
         {
            return null;
         }

         // Keeps the key only if it is exactly 44 characters long. Example: a 43-character value
         // gives null.
         if (string.IsNullOrWhiteSpace(key) || key.Length != 44)
            return null;

         return key;
      }

      /// <summary>
      /// Reads a 41-character inutilization key. It returns null on parse errors, when no matching
      /// line is found, or when the length is wrong.
      /// </summary>
      private string GetNullifyDocumentKey(FilterProcessorVO filterProcessor)
      {
         string key = string.Empty;

         try
         {
            if (filterProcessor.InputFileName.ToLower().EndsWith("txt"))
            {
               using (StringReader sr = new StringReader(filterProcessor.OriginalDocument))
               {
                  string line = sr.ReadLine();

                  while (line != null)
                  {
                     // Stops at the first line that starts with "00010;" or "1000" and takes its
                     // second field. "1000" has no separator after it, so a line starting with
                     // "10001;" also matches.
                     if (line.StartsWith("00010;") || line.StartsWith("1000"))
                     {
                        key = line.Split(';')[1].RemoveDocumentKeyPrefix();
                        break;
                     }

                     line = sr.ReadLine();
                  }
               }
            }
            else
            {
               // For XML, reads the Id attribute of the infInut element and removes the key
               // prefix.
               key = XDocument.Parse(filterProcessor.OriginalDocument).FindElement("infInut").FindAttribute("Id").ValueOrDefault().RemoveDocumentKeyPrefix();
            }
         }
         catch
         {
            return null;
         }

         // Example: an Id whose remainder after the prefix is 41 characters is returned. Any other
         // length gives null.
         if (string.IsNullOrWhiteSpace(key) || key.Length != 41)
            return null;

         return key;
      }

      /// <summary>
      /// Reads _filterProcessor rather than _processorVO. Returns every key found, keeps
      /// duplicates, and returns null instead of a partial list if anything throws.
      /// </summary>
      private List<string> GetBoletoDocumentKeys()
      {
         List<string> keys = new List<string>();

         try
         {
            if (_filterProcessor.InputFileName.ToLower().EndsWith("txt"))
            {
               using (StringReader sr = new StringReader(_filterProcessor.OriginalDocument))
               {
                  string line = sr.ReadLine();

                  while (line != null)
                  {
                     // Every text line starting with "20001;" adds its second field, and blank
                     // values are skipped.
                     if (line.StartsWith("20001;"))
                     {
                        string key = line.Split(';')[1].RemoveDocumentKeyPrefix();

                        if (!string.IsNullOrWhiteSpace(key))
                           keys.Add(key);
                     }

                     line = sr.ReadLine();    
                  }
               }
            }
            else
            {
               // In XML, every "chave" element contributes its text with the prefix removed.
               XDocument
                 .Parse(_filterProcessor.OriginalDocument)
                 .FindElements("chave").ToList()
                 .ForEach(x => keys.Add(x.Value.RemoveDocumentKeyPrefix()));

               // Blank values are removed only after all elements have been added.
               keys.RemoveAll(x => string.IsNullOrWhiteSpace(x));
            }
         }
         catch
         {
            return null;
         }

         return keys;
      }
   }
}
