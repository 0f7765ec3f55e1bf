/*
 * Pulls mail for an entry job, or for one shared mailbox serving a list of jobs, and turns each
 * XML attachment into an entry process or a rejection. ProcessEmail drives the flow. It saves and
 * deletes mails with an invalid subject, then expands zip attachments through
 * GetAttachmentsToProcess and decodes every attachment with GetXmlContent. Each attachment then
 * passes ValidateFileBasic. Survivors are retried once per job: GetOnlyProc first cuts out the
 * proc element, FixProcXmlErrors then repairs it, and ValidateFile and the duplicate checks run
 * last. A single mutable FileItem carries the current attachment's state between these steps and
 * into SaveInvalidEmail and the reject and process creators. DecompressEntryFiles and
 * FindDocumentInfIdFromDocument are separate helpers for zips on disk and for reading a document
 * key.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using Oblato.Parser;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Ionic.Zip;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Util;
using System.Linq;
using System.Text;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using log4net;
using System.Diagnostics;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.Events;
using Newtonsoft.Json;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {

        #region Metodos Privados

        /// <summary>
        /// Metodo que busca o id do documento dentro dos XMLs, e devolve o mesmo(valor sem o prefixo padrao)
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="processType"></param>
        /// <returns></returns>
        private string FindDocumentInfIdFromDocument(XDocument xml, ProcessorEnum processType)
        {
            // Stays empty when the process type matches no branch. If the chosen element or its Id
            // attribute is missing, the null-conditional chain leaves id null instead.
            string id = string.Empty;

            // NF-e procs read infNFe, both cancellation types read infCanc, and CT-e, simplified
            // CT-e and CT-e OS read infCte; RemoveDocumentKeyPrefix then strips the prefix from
            // the Id value.
            if (processType == ProcessorEnum.EntryProcNFe && processType != ProcessorEnum.EntrySearchEventsNFe)
                id = xml.FindElement("infNFe")?.Attribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();
            else if (processType == ProcessorEnum.EntryProcCancNFe)
                id = xml.FindElement("infCanc")?.Attribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();
            else if (processType.IsEqualsAny(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeSimp) && !processType.IsEqualsAny(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
                id = xml.FindElement("infCte")?.Attribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix(); 
            else if (processType == ProcessorEnum.EntryProcCancCTe)
                id = xml.FindElement("infCanc")?.Attribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix(); 
            else if (processType == ProcessorEnum.EntryProcCTeOS)
                id = xml.FindElement("infCte")?.Attribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();

            return id;
        }

        /// <summary>
        /// Descomprime os arquivos presentes no caminho informado
        /// </summary>
        /// <param name="inputFilePath"></param>
        /// <param name="fileName"></param>
        private int DecompressEntryFiles(string inputFilePath, out string fileName, FileItem currentFile)
        {
            // Only archives directly inside the folder are found, because GetFiles without a
            // search option does not descend into subfolders.
            var zipFilenames = Directory.GetFiles(inputFilePath, "*.zip");
            foreach (string file in zipFilenames)
            {
                // Records the archive being handled on the shared FileItem, so whatever reads
                // currentFile afterwards knows which zip was involved.
                currentFile.FileName = file;

                try
                {
                    using (ZipFile oZip = ZipFile.Read(file))
                    {
                        // The trailing separator makes the StartsWith test compare whole folder
                        // names. Without it, a base of "in" would also accept a target under a
                        // sibling folder "input".
                        string basePath = Path.GetFullPath(inputFilePath);
                        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            basePath += Path.DirectorySeparatorChar;

                        // Every entry is checked before anything is extracted, so one entry
                        // resolving outside the folder aborts the whole archive with nothing
                        // written.
                        foreach (ZipEntry oEntry in oZip.Entries)
                        {
                            string targetPath = Path.GetFullPath(Path.Combine(basePath, oEntry.FileName));
                            if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                                throw new ZipException(string.Format("Entrada {0} fora da pasta de destino.", oEntry.FileName));
                        }

                        // Existing files with the same names are replaced without notice.
                        oZip.ExtractAll(inputFilePath, ExtractExistingFileAction.OverwriteSilently);
                    }
                    // The archive is removed only after a successful extraction; on a ZipException
                    // it stays in the folder.
                    File.Delete(file);
                }
                catch (ZipException exc)
                {
                    // The failing archive path goes into the out parameter before the exception is
                    // rethrown.
                    fileName = file;
                    throw exc;
                }
            }

            // On success the out name is empty and the count is the number of archives found, all
            // of which were extracted and deleted.
            fileName = string.Empty;
            return zipFilenames.Length;
        }

        /// <summary>
        /// Processa um email
        /// </summary>
        /// <param name="email"></param>
        private bool ProcessEmail(object jobs, List<EntryDocumentValidateItem> processedDocuments)
        {
            // Becomes true once any email yields at least one attachment that passed the basic
            // validation and entered the per-job loop; this is the method's result.
            bool assignment = false;
            // Verifica se uma lista de jobs foi passada como parametro
            bool jobsList = false;

            int jobId = 0;
            int sharedAccount = 0;

            FileItem currentFile = null;
            List<TorrelioEntryJobVO> Job = new List<TorrelioEntryJobVO>();

            // A list means a shared mailbox used by several jobs. Only its first job supplies the
            // account ids, so the list must hold at least one job.
            if (jobs is List<TorrelioEntryJobVO>)
            {
                Job.AddRange((List<TorrelioEntryJobVO>)jobs); ;

                // Busca o id do job que está na lista
                TorrelioJobType jobType = (TorrelioJobType)Job[0].kind;
                TorrelioEntryJobVO currentJob = Job[0];
                GetEmailAccountsIds(currentJob, jobType, ref jobId, ref sharedAccount);

                _log.DebugFormat("Buscando emails da conta {0} (compartilhada)", sharedAccount);

                jobsList = true;
            }
            else
            {
                // Anything other than a list is treated as a single job; the following Job[0].kind
                // read needs it to be a TorrelioEntryJobVO.
                Job.Add(jobs as TorrelioEntryJobVO);

                TorrelioJobType jobType = (TorrelioJobType)Job[0].kind;
                TorrelioEntryJobVO currentJob = Job[0];
                GetEmailAccountsIds(currentJob, jobType, ref jobId, ref sharedAccount);

                _log.DebugFormat("Buscando emails da conta {0} do job {1}", jobId, currentJob.jobName);
            }

            // Pega as mensagens de correio eletronico
            EntryMailManager mailManager = new EntryMailManager(jobsList ? sharedAccount : jobId);
            mailManager.Connect();

            List<EntryEmailVO> emails = new List<EntryEmailVO>();
            List<EntryEmailVO> emailsInvalidos = new List<EntryEmailVO>();

            // ReceiveMail fills both lists; the second holds the mails handled as invalid in the
            // loop below.
            mailManager.ReceiveMail(emails, emailsInvalidos);

            // Verifica se tem e-mails com assunto inválido
            foreach (EntryEmailVO mail in emailsInvalidos)
            {
                // Cria o processo de rejeição de e-mail
                currentFile = new FileItem()
                {
                    Email = mail,
                    Origin = OriginKindEnum.Email,
                    Job = Job[0],
                    FileName = string.Format("{0}_{1}", mail.AddressEmail, DateTime.Now.ToString("yyMMddHHmmssfff"))
                };

                // Each invalid mail is stored under the first job and then deleted from the
                // mailbox, so it is not fetched again on the next run.
                SaveInvalidEmail(currentFile, Job);

                mailManager.DeleteEmail(mail);
            }

            // Holds the subject of the email whose attachment read raised a ZipException; the
            // ZipException handler in the job loop uses it in its log line.
            string zipEmail = string.Empty;
            try
            {
                foreach (EntryEmailVO email in emails)
                {
                    List<EmailAttachmentVO> attachmentsEmail = new List<EmailAttachmentVO>();
                    List<EmailAttachmentVO> okAttachmentsList = new List<EmailAttachmentVO>();
                    // Handed to GetAttachmentsToProcess, which writes each attachment name into it
                    // so a failed zip is saved under its own name.
                    currentFile = new FileItem
                    {
                        Email = email,
                        Origin = OriginKindEnum.Email,
                        Job = Job[0] //Guarda o primeiro job para salvar o email invalido
                    };

                    try
                    {
                        GetAttachmentsToProcess(email, attachmentsEmail, currentFile, Job);
                        zipEmail = string.Empty;
                    }
                    catch (ZipException)
                    {
                        // The mail is deleted here, but attachments already collected for it still
                        // go through the loops below.
                        zipEmail = email.Subject;
                        mailManager.DeleteEmail(email);
                    }

                    // Cleared so this email's first-pass FileItem is not carried into the
                    // attachment loop.
                    currentFile = null;

                    // First pass: every decoded attachment is checked once against the whole job
                    // list. Failures are saved as invalid and get a reject process; passes are
                    // kept for the per-job pass.
                    foreach (EmailAttachmentVO attach in attachmentsEmail)
                    {
                        try
                        {
                            currentFile = new FileItem()
                            {
                                Email = email,
                                Origin = OriginKindEnum.Email,
                                Job = Job[0], //Guarda o primeiro job para salvar o email invalido
                                FileName = attach.FileName
                            };
                            // The decoded text fills XmlContent before validation.
                            currentFile.XmlContent = GetXmlContent(attach);

                            if (!ValidateFileBasic(currentFile, Job))
                            {

                                _log.DebugFormat("Documento {0} inválido.", currentFile.FileName);

                                SaveInvalidEmail(currentFile, Job);
                                CreateIntegrationRejectProcess(currentFile);
                            }
                            else
                            {
                                okAttachmentsList.Add(attach); // Adiciona lista de Anexos! pois o arquivo deu ok no File Validate
                            }

                            currentFile = null;
                        }
                        catch
                        {
                            _log.ErrorFormat("Ocorreu um erro ao obter os dados do anexo {0}. Ele será salvo na pasta de entradas inválidas.", currentFile.FileName);

                            SaveInvalidEmail(currentFile, Job);
                        }
                    }

                    // Só irá entrar se tiver Arquivo válido (OK) na lista!
                    if (okAttachmentsList != null && okAttachmentsList.Count > 0)
                    {
                        // inputConsistency maps each file name to whether some job settled it,
                        // either accepted or rejected for good. jobVerified keeps copies rejected
                        // only because the CNPJ was not registered, deferred until every job has
                        // tried.
                        Dictionary<string, bool> inputConsistency = new Dictionary<string, bool>();
                        var jobVerified = new List<FileItem>();

                        // Every job in the list gets a chance at every valid attachment, so a
                        // document belonging to another job's CNPJ is not rejected by the first
                        // job alone.
                        foreach (TorrelioEntryJobVO currentJob in Job)
                        {
                            try
                            {
                                assignment = true;

                                if (jobsList)
                                    _log.Debug("Processando menssagem: " + email.NameEmail +
                                        ", Com email compartilhado, através do Job: " + currentJob.jobName);
                                else
                                    _log.Debug("Processando menssagem: " + email.NameEmail +
                                        " através do Job: " + currentJob.jobName);

                                // One FileItem per job is reused for all attachments; FileName and
                                // LogDocID are reset per attachment below.
                                currentFile = new FileItem()
                                {
                                    Email = email,
                                    Origin = OriginKindEnum.Email,
                                    Job = currentJob
                                };

                                if (jobsList)
                                {
                                    //Atualizo o currentfile com a lista de jobs envolvidos com o email compartilhado!
                                    currentFile.JobList = jobs as List<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO>;
                                }

                                foreach (EmailAttachmentVO attach in okAttachmentsList)
                                {
                                    _log.Debug("Processando anexo: " + attach.FileName);

                                    currentFile.FileName = attach.FileName;
                                    // Cleared so a log id from the previous attachment cannot
                                    // trigger the transporter and outsource status inserts further
                                    // down.
                                    currentFile.LogDocID = 0;

                                    // The content is decoded again from the attachment, since the
                                    // first-pass FileItem was discarded.
                                    string xmlContent = GetXmlContent(attach);

                                    // Set only on first sight, so a true recorded by an earlier
                                    // job is never reset to false.
                                    if (!inputConsistency.ContainsKey(currentFile.FileName))
                                        inputConsistency[currentFile.FileName] = false;

                                    // Only names ending in .xml, compared case-insensitively, are
                                    // normalized; other attachments keep their decoded text as is.
                                    if (currentFile.FileName.ToLower().EndsWith(".xml"))
                                    {
                                        try
                                        {
                                            try
                                            {
                                                // Prefixes are stripped and the document is
                                                // re-serialized without indentation. If either step
                                                // fails, the text is kept as it was and the parse is
                                                // left to GetOnlyProc.
                                                xmlContent = HelperXml.RemoveTagPrefix(xmlContent);
                                                xmlContent = XDocument.Parse(xmlContent).ToString(SaveOptions.DisableFormatting);
                                            }
                                            catch
                                            {
                                            }

                                            currentFile.XmlContent = xmlContent;

                                            // GetOnlyProc must run first, because FixProcXmlErrors
                                            // picks its branch from tags in the extracted proc
                                            // element.
                                            GetOnlyProc(currentFile);

                                            FixProcXmlErrors(currentFile);
                                        }
                                        catch (Exception e)
                                        {
                                            // A parse or repair failure rejects the file as an
                                            // invalid schema. continue skips the validation, the
                                            // consistency update and the file deletion for this
                                            // attachment.
                                            currentFile.RejectReason = RejectMessages.InvalidSchema;
                                            currentFile.XmlContent = xmlContent;
                                            _log.ErrorFormat("Ocorreu um erro ao carregar o arquivo. Ele será enviado para documentos inválidos. Erro: {0}", e);
                                            SaveInvalidEmail(currentFile, Job);
                                            CreateIntegrationRejectProcess(currentFile);
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        currentFile.XmlContent = xmlContent;
                                    }

                                    // ValidateFile sets these by reference; they add extra log
                                    // statuses once the document has a log id.
                                    bool hqTransporter = false;
                                    bool hqOutSource = false;

                                    // processedDocuments is the caller's list, so a document that
                                    // ProcIsDuplicated finds in it is routed to the rejection
                                    // branch even when ValidateFile accepted it.
                                    if (ValidateFile(ref hqTransporter, ref hqOutSource, currentFile) && !ProcIsDuplicated(processedDocuments, currentFile))
                                    {
                                        // CT-e and CT-e OS need the DACTE form of the document's
                                        // modal to be linked to the current job, otherwise the
                                        // file is rejected.
                                        if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe && !ValidateHasModalCTe(currentJob, currentFile.XmlContent))
                                        {
                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está " +
                                                "cadastrado, ou não está vinculado ao Entry Job.");

                                            SaveInvalidEmail(currentFile, Job);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                        else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS && !ValidateHasModalCTeOS(currentJob, currentFile.XmlContent))
                                        {
                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está " +
                                                "cadastrado, ou não está vinculado ao Entry Job.");

                                            SaveInvalidEmail(currentFile, Job);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                        else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe)
                                        {
                                            //Cria o email no formato certo e move para a entry folder... (simula o Layout Email!!!)
                                            if (!EventsHelper.CreateSearchEventsProcess(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId,
                                                currentFile.XmlContent, Path.GetFileName(currentFile.FileName)))
                                            {
                                                SaveInvalidEmail(currentFile, Job);
                                                CreateIntegrationRejectProcess(currentFile);
                                            }
                                        }
                                        else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTe)
                                        {
                                            //Cria o email no formato certo e move para a entry folder... (simula o Layout Email!!!)
                                            if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID,
                                                currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName)))
                                            {
                                                SaveInvalidEmail(currentFile, Job);
                                                CreateIntegrationRejectProcess(currentFile);
                                            }
                                        }
                                        else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTeOS)
                                        {
                                            //Cria o email no formato certo e move para a entry folder... (simula o Layout Email!!!)
                                            if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID,
                                                currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName), true))
                                            {
                                                SaveInvalidEmail(currentFile, Job);
                                                CreateIntegrationRejectProcess(currentFile);
                                            }
                                        }
                                        else
                                        {
                                            // An existing log document for this job and access key
                                            // gets its destination CNPJ refreshed, and for
                                            // documents with an avulsa tag also its emitter CNPJ.
                                            // ValidateDuplicity then gets the record, which may be
                                            // null, to decide whether a new process is created.
                                            LogDocumentVO entryDoc = _logDocumentService.FindLogDocumentByKey(currentFile.Job.id, currentFile.AcessKey);
                                            if (entryDoc != null)
                                            {
                                                entryDoc = SetDestCNPJOnDocument(entryDoc, currentFile.XmlContent);
                                                _logDocumentService.SetCnpjDocument(entryDoc.DocumentId, entryDoc.Dest);

                                                if (currentFile.XmlContent.Contains("<avulsa>"))
                                                {
                                                    entryDoc = SetEmitSparseDocument(entryDoc, currentFile.XmlContent);
                                                    _logDocumentService.UpdateEmitCNPJByDocID(entryDoc.DocumentId, entryDoc.CNPJEmit);
                                                }
                                            }

                                            if (ValidateDuplicity(entryDoc, currentFile))
                                                CreateEspecificProcess(EntryDocumentsEntryTypeEnum.Email, currentFile, false);
                                        }

                                        // LogDocID was reset for this attachment, so a nonzero
                                        // value here was set by the steps above for this same
                                        // file.
                                        if (currentFile.LogDocID != 0)
                                        {
                                            if (hqTransporter)
                                                MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfTransporter);
                                            if (hqOutSource)
                                                MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfOutSource);
                                        }

                                        // Marked settled even when the modal checks rejected the
                                        // file, so its deferred copies from other jobs are not
                                        // rejected again.
                                        inputConsistency[currentFile.FileName] = true;
                                    }
                                    else
                                    {
                                        // In the central environment a process flagged with true
                                        // is created before rejecting, unless the item already has
                                        // one.
                                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                        {
                                            if (currentFile.processId == 0)
                                                CreateEspecificProcess(EntryDocumentsEntryTypeEnum.Email, currentFile, true);
                                        }

                                        // A rejection for unregistered CNPJ is only deferred as a
                                        // clone, since a later job may own that CNPJ. Any other
                                        // reason is rejected and settled now.
                                        if (currentFile.RejectReason != RejectMessages.CnpjNotRegistred)
                                        {
                                            SaveInvalidEmail(currentFile, Job);
                                            CreateIntegrationRejectProcess(currentFile);
                                            inputConsistency[currentFile.FileName] = true;
                                        }
                                        else
                                        {
                                            jobVerified.Add(currentFile.Clone(currentFile));
                                        }
                                    }

                                    // Only a bare file name with no folder part that exists in the
                                    // working directory is deleted. "nota.xml" qualifies, while a
                                    // zip entry named "sub/nota.xml" does not.
                                    if (Path.GetFileName(currentFile.FileName) == currentFile.FileName && File.Exists(currentFile.FileName))
                                        File.Delete(currentFile.FileName);
                                }
                            }
                            catch (ZipException e)
                            {
                                // Logs the subject stored in zipEmail and deletes the mail; the
                                // remaining jobs still run for this email.
                                _log.ErrorFormat("Erro ao ler o e-mail {0}, o mesmo será excluído. Detalhes: {1}",
                                    zipEmail, HelperXml.FormatExceptionMsg(e));
                                mailManager.DeleteEmail(email);
                            }
                        }

                        // Files that no job settled get every deferred copy rejected. For example,
                        // two jobs both refusing nota.xml for an unregistered CNPJ leave two
                        // copies, and both are saved and rejected.
                        foreach (KeyValuePair<string, bool> consistency in inputConsistency)
                        {
                            string key = consistency.Key;
                            bool value = consistency.Value;

                            foreach (FileItem entryDoc in jobVerified)
                            {
                                if (entryDoc.FileName == key && !value)
                                {
                                    currentFile = entryDoc;
                                    SaveInvalidEmail(currentFile, Job);
                                    CreateIntegrationRejectProcess(currentFile);
                                }
                            }
                        }
                    }

                    // Every email that completes the steps above is deleted, whether its
                    // attachments were accepted or rejected.
                    mailManager.DeleteEmail(email);
                }

                //Desconecta do serviço de correio eletrônico
                mailManager.Close();
            }
            catch (Exception e)
            {
                // Any exception that escapes is logged and swallowed, so the method still returns
                // assignment.
                _log.Error(HelperXml.FormatExceptionMsg(e));
            }

            return assignment;
        }

        /// <summary>
        /// The encoding name is compared case-insensitively. uuencoded attachments are decoded from
        /// EncodedFileData; all others come from FileData using the detected text encoding.
        /// </summary>
        private string GetXmlContent(EmailAttachmentVO attach)
        {
            if (!string.IsNullOrEmpty(attach.AttachmentEncode) && attach.AttachmentEncode.ToLower().Equals("uuencode"))
            {
                return EncodingManager.UUDecode(attach.EncodedFileData);
            }
            else
            {
                var encoding = EncodingManager.DetectTextByteArrayEncoding(attach.FileData);
                string xmlContent = encoding.GetString(attach.FileData);

                // Every NUL character is removed before byte order marks are stripped.
                if (xmlContent.IndexOf("\0") > -1)
                    xmlContent = xmlContent.Replace("\0", "");

                return HelperXml.RemoveByteOrderMarks(xmlContent);
            }
        }

        /// <summary>
        /// Obtem os attachments de um e-mail, e adiciona na lista de a processar
        /// </summary>
        private void GetAttachmentsToProcess(EntryEmailVO mail, List<EmailAttachmentVO> attachmentsEmail, FileItem currentFile, List<JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO> listJobs)
        {
            // Zip attachments are expanded in memory and replaced by their entries; other
            // attachments pass through unchanged.
            foreach (EmailAttachmentVO attach in mail.Attachments)
            {
                // Set before any work, so a failure below is saved under this attachment's name.
                currentFile.FileName = attach.FileName;

                if (attach.FileName.ToLower().EndsWith(".zip"))
                {
                    try
                    {
                        Stream memoryStream = new MemoryStream(attach.FileData);
                        using (ZipFile oZip = ZipFile.Read(memoryStream))
                        {
                            // Each entry becomes a new attachment with only FileData and FileName
                            // set. Its name may include a folder path, and a zip inside a zip is
                            // added as an entry without being expanded.
                            foreach (ZipEntry oEntry in oZip.Entries)
                            {
                                EmailAttachmentVO fileZip = new EmailAttachmentVO();
                                MemoryStream memoryStreamAttach = new MemoryStream();
                                oEntry.Extract(memoryStreamAttach);

                                fileZip.FileData = memoryStreamAttach.GetBuffer();
                                fileZip.FileName = oEntry.FileName;

                                attachmentsEmail.Add(fileZip);
                            }
                        }
                    }
                    catch (BadPasswordException e)
                    {
                        // Password-protected and unreadable archives are saved as invalid with
                        // FileZipInvalid. Entries added before the failure stay in the list.
                        _log.DebugFormat("Erro processando o arquivo {0}, sem acesso ao conteúdo. Detalhes: {1}",
                            attach.FileName, HelperXml.FormatExceptionMsg(e));
                        currentFile.RejectReason = RejectMessages.FileZipInvalid;
                        SaveInvalidEmail(currentFile, listJobs);
                    }
                    catch (ZipException e)
                    {
                        _log.DebugFormat("Erro processando o arquivo {0}. Detalhes: {1}", attach.FileName, HelperXml.FormatExceptionMsg(e));
                        currentFile.RejectReason = RejectMessages.FileZipInvalid;
                        SaveInvalidEmail(currentFile, listJobs);
                    }
                    catch (Exception e)
                    {
                        // Other failures are saved as invalid without setting a reject reason.
                        _log.DebugFormat("Erro processando o arquivo {0}. Detalhes: {1}", attach.FileName, HelperXml.FormatExceptionMsg(e));
                        SaveInvalidEmail(currentFile, listJobs);
                    }
                }
                else
                {
                    attachmentsEmail.Add(attach);
                }
            }
        }

        /// <summary>
        /// Parses the content first, so malformed XML throws here and the caller rejects the file.
        /// </summary>
        private void GetOnlyProc(FileItem currentFile)
        {
            XmlDocument xmlRead = new XmlDocument();
            xmlRead.LoadXml(currentFile.XmlContent);
            XmlElement xmlContent = xmlRead.DocumentElement;
            string body = string.Empty;

            // The first tag name found as a substring wins. An inutilization document is looked up
            // under the cancellation tag name.
            if (currentFile.XmlContent.IndexOf("nfeProc") != -1) body = "nfeProc";
            else if (currentFile.XmlContent.IndexOf("cteSimpProc") != -1) body = "cteSimpProc";
            else if (currentFile.XmlContent.IndexOf("cteProc") != -1) body = "cteProc";
            else if (currentFile.XmlContent.IndexOf("cteOSProc") != -1) body = "cteOSProc";
            else if (currentFile.XmlContent.IndexOf("procCancNFe") != -1) body = "procCancNFe";
            else if (currentFile.XmlContent.IndexOf("procInutNFe") != -1) body = "procCancNFe"; //alterado pois eh tratado igual
            else if (currentFile.XmlContent.IndexOf("procEventoNFe") != -1) body = "procEventoNFe";
            else if (currentFile.XmlContent.IndexOf("procCancCTe") != -1) body = "procCancCTe";

            // When the chosen element exists, the content becomes its first occurrence, dropping
            // whatever encloses it. With no match the content is left unchanged.
            XmlNodeList procList = xmlContent.GetElementsByTagName(body);
            if (procList.Count > 0)
                currentFile.XmlContent = procList[0].OuterXml;

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (currentFile.XmlContent.IndexOf("<dadosAdic") != -1)
                {
                    // The first dadosAdic element is read from the originally parsed document and
                    // stored in ExtraData, then removed from the extracted content.
                    // XDocument.ToString re-serializes the result with indentation.
                    currentFile.ExtraData = xmlContent.GetElementsByTagName("dadosAdic")[0].OuterXml;

                    XDocument xmlContentRemoveDadosAdic = XDocument.Parse(currentFile.XmlContent);
                    xmlContentRemoveDadosAdic.FindElement("dadosAdic").Remove();
                    currentFile.XmlContent = xmlContentRemoveDadosAdic.ToString();
                }
            }
        }

        /// <summary>
        /// Repairs the proc text with string replacements, so each step works on raw text rather
        /// than on a parsed document.
        /// </summary>
        private void FixProcXmlErrors(FileItem currentFile)
        {
            XmlManipulation mp = new XmlManipulation();

            // Fixes the casing of every protNfe occurrence, closing tags included.
            currentFile.XmlContent = currentFile.XmlContent.Replace("protNfe", "protNFe");

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // In the central environment a quote is inserted before each closing xJust tag,
                // unless one already sits there.
                if (!currentFile.XmlContent.Contains("\"</xJust>"))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("</xJust>", "\"</xJust>");
            }

            // Computed once, before the branch edits, from the root element's namespace; an empty
            // namespace triggers the xmlns insertion below.
            bool nsDefined = !string.IsNullOrEmpty(XDocument.Parse(currentFile.XmlContent).Root.Name.Namespace.NamespaceName);
            string versao = string.Empty;

            // Only the first matching tag name is repaired, checked in this order.
            if (currentFile.XmlContent.IndexOf("nfeProc") != -1)
            {
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "nfeProc", "versao");
                // The replacement targets "<nfeProc " followed by a space, so it only takes effect
                // when the root tag carries an attribute after its name.
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<nfeProc ", "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" ");

                string versaoProt = mp.TagSeekAttribute(currentFile.XmlContent, "protNFe", "versao");
                // A protNFe with no versao attribute gets the root's versao value inserted.
                if (string.IsNullOrEmpty(versaoProt))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<protNFe", "<protNFe versao=\"" + versao + "\"");

                if (currentFile.XmlContent.Contains("<cStat>101<"))
                {
                    // A cStat of 101 becomes 100. Every occurrence of the current xMotivo text in
                    // the whole content is replaced by the authorization message.
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cStat>101<", "<cStat>100<");
                    currentFile.XmlContent = currentFile.XmlContent.Replace(mp.TagSeek(currentFile.XmlContent, "xMotivo"), "Autorizado o uso da NF-e");
                }
            }
            else if (currentFile.XmlContent.IndexOf("cteProc") != -1)
            {
                // Same repairs for cteProc, using the CT-e namespace and protCTe.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "cteProc", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cteProc ", "<cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                string versaoProt = mp.TagSeekAttribute(currentFile.XmlContent, "protCTe", "versao");
                if (string.IsNullOrEmpty(versaoProt))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<protCTe", "<protCTe versao=\"" + versao + "\"");

                if (currentFile.XmlContent.Contains("<cStat>101<"))
                {
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cStat>101<", "<cStat>100<");
                    currentFile.XmlContent = currentFile.XmlContent.Replace(mp.TagSeek(currentFile.XmlContent, "xMotivo"), "Autorizado o uso da CT-e");
                }
            }
            else if (currentFile.XmlContent.IndexOf("cteOSProc") != -1)
            {
                // Same repairs for cteOSProc, which also uses protCTe.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "cteOSProc", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cteOSProc ", "<cteOSProc xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                string versaoProt = mp.TagSeekAttribute(currentFile.XmlContent, "protCTe", "versao");
                if (string.IsNullOrEmpty(versaoProt))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<protCTe", "<protCTe versao=\"" + versao + "\"");

                if (currentFile.XmlContent.Contains("<cStat>101<"))
                {
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cStat>101<", "<cStat>100<");
                    currentFile.XmlContent = currentFile.XmlContent.Replace(mp.TagSeek(currentFile.XmlContent, "xMotivo"), "Autorizado o uso da CT-e");
                }
            }
            else if (currentFile.XmlContent.IndexOf("procCancNFe") != -1)
            {
                // Cancellation procs copy the root versao into cancNFe and retCancNFe when those
                // lack one; no status rewrite is done.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "procCancNFe", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<procCancNFe ", "<procCancNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" ");

                string versaoProtCanc = mp.TagSeekAttribute(currentFile.XmlContent, "cancNFe", "versao");
                if (string.IsNullOrEmpty(versaoProtCanc))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cancNFe", "<cancNFe versao=\"" + versao + "\"");

                string versaoRetCanc = mp.TagSeekAttribute(currentFile.XmlContent, "retCancNFe", "versao");
                if (string.IsNullOrEmpty(versaoRetCanc))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<retCancNFe", "<retCancNFe versao=\"" + versao + "\"");
            }
            else if (currentFile.XmlContent.IndexOf("procEventoNFe") != -1)
            {
                // Event procs copy the root versao into evento and retEvento when missing.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "procEventoNFe", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<procEventoNFe ", "<procEventoNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" ");

                string versaoEvento = mp.TagSeekAttribute(currentFile.XmlContent, "evento", "versao");
                if (string.IsNullOrEmpty(versaoEvento))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<evento", "<evento versao=\"" + versao + "\"");

                string versaoretEvento = mp.TagSeekAttribute(currentFile.XmlContent, "retEvento", "versao");
                if (string.IsNullOrEmpty(versaoretEvento))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<retEvento", "<retEvento versao=\"" + versao + "\"");
            }
            else if (currentFile.XmlContent.IndexOf("procEventoCTe") != -1)
            {
                // CT-e event procs copy the root versao into eventoCTe and retEventoCTe when
                // missing.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "procEventoCTe", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<procEventoCTe ", "<procEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                string versaoEvento = mp.TagSeekAttribute(currentFile.XmlContent, "eventoCTe", "versao");
                if (string.IsNullOrEmpty(versaoEvento))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<eventoCTe", "<eventoCTe versao=\"" + versao + "\"");

                string versaoretEvento = mp.TagSeekAttribute(currentFile.XmlContent, "retEventoCTe", "versao");
                if (string.IsNullOrEmpty(versaoretEvento))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<retEventoCTe", "<retEventoCTe versao=\"" + versao + "\"");
            }
            else if (currentFile.XmlContent.IndexOf("procCancCTe") != -1)
            {
                // CT-e cancellation procs copy the root versao into cancCTe and retCancCTe when
                // missing.
                versao = mp.TagSeekAttribute(currentFile.XmlContent, "procCancCTe", "versao");
                if (!nsDefined)
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<procCancCTe ", "<procCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                string versaoProtCanc = mp.TagSeekAttribute(currentFile.XmlContent, "cancCTe", "versao");
                if (string.IsNullOrEmpty(versaoProtCanc))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<cancCTe", "<cancCTe versao=\"" + versao + "\"");

                string versaoRetCanc = mp.TagSeekAttribute(currentFile.XmlContent, "retCancCTe", "versao");
                if (string.IsNullOrEmpty(versaoRetCanc))
                    currentFile.XmlContent = currentFile.XmlContent.Replace("<retCancCTe", "<retCancCTe versao=\"" + versao + "\"");
            }
        }

        /// <summary>
        /// Validações iniciais do xml e do schema
        /// </summary>
        /// <param name="currentFile"></param>
        /// <returns></returns>
        private bool ValidateFileBasic(FileItem currentFile, List<TorrelioEntryJobVO> listJobs)
        {
            // Runs the checks in order and stops at the first failure. Each check is expected to
            // set its own reject reason; an exception only logs and returns false.
            try
            {
                _log.DebugFormat("Iniciando validação inicial do arquivo: {0} ", currentFile.FileName);

                if (!ValidateFileType(currentFile))
                    return false;

                // The out arguments pass isOSType before isCTeSimplificado, matching
                // ValidateProcessType's parameter order.
                bool isProcessType, isCTeSimplificado, isOSType;
                if (!ValidateProcessType(out isProcessType, out isOSType, out isCTeSimplificado, currentFile))
                    return false;

                if (!ValidateDocumentType(isProcessType, isCTeSimplificado, currentFile, listJobs))
                    return false;

                // LoadValues runs only after the type checks have passed and before the digest and
                // schema steps.
                currentFile.LoadValues();

                if (!ValidateDocumentDigval(currentFile))
                    return false;

                if (!ValidateSchema(currentFile))
                    return false;

                // A second schema check uses the SchemaPath and XSDName set by the earlier steps
                // and writes the failure text into schemaFailedDescription.
                if (!EntrySchemaValidationManager.GetInstance().ValidateSchema(
                    currentFile.SchemaPath, currentFile.XmlContent, currentFile.XSDName,
                    null, out currentFile.schemaFailedDescription))
                {
                    currentFile.RejectReason = RejectMessages.InvalidSchema;
                    return false;
                }

                // CT-e and CT-e OS documents get one more type-specific check after the schema
                // passes.
                if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                    if (!ValidateEntryProcCTe(currentFile)) return false;

                if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                    if (!ValidateEntryProcCTeOS(currentFile)) return false;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro validando o documento {0} Detalhes: {1}", currentFile.FileName, HelperXml.FormatExceptionMsg(e));
                return false;
            }

            _log.DebugFormat("Finalizando validação inicial do arquivo: {0} ", currentFile.FileName);
            return true;
        }

        #endregion
    }
}
