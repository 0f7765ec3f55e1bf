/*
 * Loads incoming fiscal XML documents from two kinds of input connection, a directory or a
 * database table, and routes each one into the entry processing flow. Both paths follow the same
 * steps for each document. They read and normalise the XML, then run the basic, content and
 * duplicate checks. A document that fails is saved as invalid and rejected; one that passes gets
 * the specific process or the event-search process of its job. Status and, in a central
 * environment, the protocol message are recorded last. The directory path deletes each file once
 * every matching job has seen it, while the database path collects row ids and flags them
 * processed in its finally block.
 */
using Ionic.Zip;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Classe de entrada de XMLs
    /// </summary>
    public partial class EntryInputManager
    {
        /// <summary>
        /// Processa o diretório para tentar achar arquivos para carregar
        /// </summary>
        private bool ProcessFileSystem(List<JalvaTec.eForms.VO.Connection.InputConnection.InputConnectionVO> fileInputConnections, List<EntryDocumentValidateItem> processedDocuments = null)
        {
            // Becomes true once any XML file has been matched to a job on any connection; it stays
            // false when no job's input folder equals a connection path, even if that folder holds
            // files.
            bool foundFiles = false;
            // Collects every job that took a file in this call and is passed to ValidateFileBasic
            // and SaveInvalidFile; a job is added once for each file it handled.
            List<TorrelioEntryJobVO> listJobs = new List<TorrelioEntryJobVO>();
            
            //Faz a leitura das conexões de entrada por diretório
            foreach (JalvaTec.eForms.VO.Connection.InputConnection.InputConnectionVO connection in fileInputConnections)
            {
                // Filled by DecompressEntryFiles so that the ZipException handler below can log
                // and delete the archive that failed.
                string fileZipName = null;

                // Created before the try so that the zip handler has an object to mark with
                // FileZipInvalid even when no XML was read yet; inside the job loop it is replaced
                // for each job.
                FileItem currentFile = new FileItem();

                try
                {
                    // Null entries in the connection list are skipped silently, while a connection
                    // with an empty path is logged as an error below.
                    if (connection == null)
                    {
                        continue;
                    }

                    string inputFilePath = connection.inputFilePath;

                    if (string.IsNullOrEmpty(inputFilePath))
                    {
                        _log.Error("O diretório de entrada da conexão " + connection.name + " está inválido. A leitura será ignorada.");
                        continue;
                    }

                    //Verifica se o diretório de entrada existe
                    if (!Directory.Exists(connection.inputFilePath))
                    {
                        _log.Debug("Diretório inexistente. Criando repositório no caminho " + connection.inputFilePath);
                        // A missing input folder is created instead of being treated as an error,
                        // so the GetFiles call below lists an empty folder rather than throwing.
                        Directory.CreateDirectory(connection.inputFilePath);
                    }

                    //Se existir arquivos .zip, descompacta e deleta os mesmos
                    var numberOfFilesUnZipped = DecompressEntryFiles(connection.inputFilePath, out fileZipName, currentFile);

                    string[] xmlFiles = Directory.GetFiles(connection.inputFilePath, "*.xml");
                    // Caps the batch at maxDocsNumber. With 250 XML files and a limit of 100, only
                    // the first 100 names from GetFiles are processed and deleted now, and the
                    // other 150 stay in the folder for a later call.
                    var maximumFiles = xmlFiles.Length > maxDocsNumber ? maxDocsNumber : xmlFiles.Length;

                    // Each file is offered to every entry job whose input folder equals this
                    // connection's path, so two jobs reading the same folder each process the same
                    // file before it is deleted at the end of this iteration.
                    for (int i = 0; i < maximumFiles; i++)
                    {
                        // The executor must be a ThreadTORRELIOJobVO; a failed cast is not a
                        // ZipException, so it is not handled in this method.
                        foreach (TorrelioEntryJobVO job in ((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.OfType<TorrelioEntryJobVO>())
                        {
                            // Matching is an exact, case-sensitive comparison of the path strings,
                            // so the same folder written with other casing or a trailing separator
                            // counts as a different folder.
                            if (job.InputConnection == null || job.InputConnection.inputFilePath != connection.inputFilePath)
                            {
                                continue;
                            }

                            _log.DebugFormat("Buscando arquivos XML e ZIP no diretório {0} do job {1}", job.InputConnection.inputFilePath, job.jobName);
                            if (numberOfFilesUnZipped > 0)
                                _log.DebugFormat("{0} arquivo(s) zip encontrado(s) e descompactado(s) com sucesso", numberOfFilesUnZipped);

                            _log.DebugFormat("{0} arquivo(s) XML encontrado(s)", xmlFiles.Length);
                            try
                            {
                                OriginKindEnum origin = OriginKindEnum.FileSystem;
                                // Outside a central environment, a file whose full path contains
                                // "_email" is treated as coming from mail; this origin later
                                // selects the Email entry type instead of Directory.
                                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && xmlFiles[i].Contains("_email"))
                                    origin = OriginKindEnum.Email;

                                currentFile = new FileItem()
                                {
                                    Origin = origin,
                                    Job = job
                                };

                                listJobs.Add(job);
                                //Marca para rejeitar o resultado de nota transportadora = Arquivo Invalido
                                RejectMessages rejectMessage = GeneralSettings.Instance.CentralConfig.IsCentralAmbient ? RejectMessages.None : RejectMessages.InvalidSchema;
                                foundFiles = true;
                                string content = string.Empty;
                                bool freightDocument, dCollectById;
                             
                                try
                                {
                                    _log.DebugFormat("Processando arquivo: {0}", xmlFiles[i]);
                                    currentFile.FileName = xmlFiles[i];

                                    // The first read uses the job's configured encoding. If
                                    // reading, prefix removal or parsing fails, the catch tries
                                    // again once with UTF-8, and only a second failure reaches the
                                    // handler below. Parsing and writing back with
                                    // DisableFormatting turns the content into a compact XML
                                    // string with no indentation.
                                    try
                                    {
                                        content = HelperXml.RemoveByteOrderMarks(uIO.ReadFile(xmlFiles[i], FileManagement.getEncode(currentFile.Job.EncodeType)));
                                        content = HelperXml.RemoveTagPrefix(content);
                                        content = XDocument.Parse(content).ToString(SaveOptions.DisableFormatting);
                                    }
                                    catch
                                    {
                                        content = HelperXml.RemoveByteOrderMarks(uIO.ReadFile(xmlFiles[i], Encoding.UTF8));
                                        content = HelperXml.RemoveTagPrefix(content);
                                        content = XDocument.Parse(content).ToString(SaveOptions.DisableFormatting);
                                    }


                                }
                                catch (Exception ex)
                                {
                                    // content holds whatever the read steps produced before they
                                    // failed, possibly still empty, and is saved with the
                                    // rejection.
                                    currentFile.XmlContent = content;
                                    currentFile.RejectReason = rejectMessage;//Marca para rejeitar o resultado de nota transportadora = Arquivo Invalido;

                                    _log.ErrorFormat("Ocorreu um erro ao carregar o arquivo. Ele será enviado para documentos inválidos. Erro: {0}", ex);
                                    SaveInvalidFile(currentFile, listJobs);
                                    CreateIntegrationRejectProcess(currentFile);
                                    File.Delete(xmlFiles[i]);
                                    continue;
                                }

                                 // Only content that parsed without error reaches this point.
                                 // GetOnlyProc and FixProcXmlErrors below receive currentFile,
                                 // which now holds this normalised copy.
                                 currentFile.XmlContent = content;
                                 currentFile.schemaFailedDescription = string.Empty;

                                // ao chegar aqui o documento com tag procNFe em Falso
                                GetOnlyProc(currentFile);
                               
                                //Faz a normalização do XML (caso necessário) e associa o conteúdo no objeto para prosseguir no restante do fluxo
                                FixProcXmlErrors(currentFile);

                                freightDocument = false; //Marca se o documento em questão e de transportador
                                dCollectById = false; //Marca se o documento em questão e de terceiro

                                // The checks short-circuit in order. ValidateFileBasic runs first,
                                // then ValidateFile, which sets freightDocument and dCollectById
                                // through ref, and only then ProcIsDuplicated, which records the
                                // document key. A document is therefore registered as seen only
                                // after both validations pass. Any failure falls to the else
                                // branch below.
                                if (ValidateFileBasic(currentFile, listJobs) && ValidateFile(ref freightDocument, ref dCollectById, currentFile) && !ProcIsDuplicated(processedDocuments, currentFile))
                                {
                                    //Validacao cte
                                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                                    {
                                        // A CT-e whose modal has no DACTE form that is registered
                                        // and linked to the job is rejected with ModalNotFound.
                                        // continue then skips the status updates and the protocol
                                        // message for this job.
                                        if (!ValidateHasModalCTe(job, currentFile.XmlContent))
                                        {
                                            currentFile.RejectReason = RejectMessages.ModalNotFound;

                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está cadastrado, ou não está vinculado ao Entry Job.");
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                            continue;
                                        }
                                    }
                                    // Same check for CT-e OS documents, using the CT-e OS modal
                                    // lookup.
                                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                                    {
                                        if (!ValidateHasModalCTeOS(job, currentFile.XmlContent))
                                        {
                                            currentFile.RejectReason = RejectMessages.ModalNotFound;

                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está cadastrado, ou não está vinculado ao Entry Job.");
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile); 
                                            continue;
                                        }
                                    }
                                    // Event-search documents get no entry process here.
                                    // EventsHelper creates the search process from the log
                                    // document id, the connection id, the XML and the bare file
                                    // name, and a false result makes the document invalid and
                                    // rejected.
                                    if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe)
                                    {
                                        if (!EventsHelper.CreateSearchEventsProcess(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName)))
                                        {
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                    }
                                    else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTe)
                                    {
                                        // The last argument separates the two CT-e kinds: false
                                        // here for CT-e, true below for CT-e OS.
                                        if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName), false))
                                        {
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                    }
                                    else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTeOS)
                                    {
                                        if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName), true))
                                        {
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                    }
                                    else
                                    {
                                        //Busca o documento no log de NFe para gravar o CNPJ do Dest/Rem na tabela. (isso é necessário para atualizar os documentos no ED e TORRELIOMed.)
                                        var doc = _logDocumentService.FindLogDocumentByKey(currentFile.Job.id, currentFile.AcessKey);
                                        if (doc != null)
                                        {
                                            //Se encontrar o documento, extrai o CNPJ do Dest/Rem do XML e seta no documento (objeto doc)
                                            doc = SetDestCNPJOnDocument(doc, currentFile.XmlContent);

                                            //Atualiza o documento no banco de dados
                                            _logDocumentService.SetCnpjDocument(doc.DocumentId, doc.Dest);

                                            //Caso seja uma nota avulsa, extrai o CNPJ do Emit e atualiza esse campo também.
                                            if (currentFile.XmlContent.Contains("<avulsa>"))
                                            {
                                                doc = SetEmitSparseDocument(doc, currentFile.XmlContent);
                                                _logDocumentService.UpdateEmitCNPJByDocID(doc.DocumentId, doc.CNPJEmit);
                                            }
                                        }

                                        // The entry process is created only when ValidateDuplicity
                                        // accepts the document. Its entry type follows the origin
                                        // chosen above: FileSystem gives Directory and Email gives
                                        // Email.
                                        if (ValidateDuplicity(doc, currentFile))
                                        {
                                            EntryDocumentsEntryTypeEnum EntryType = origin == OriginKindEnum.FileSystem ? EntryDocumentsEntryTypeEnum.Directory : EntryDocumentsEntryTypeEnum.Email;
                                            CreateEspecificProcess(EntryType, currentFile, false);
                                        }
                                    }

                                    //Atualiza o status do documento no log de NFe
                                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && currentFile.LogDocID != 0)
                                    {
                                        if (freightDocument)
                                            MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfTransporter);

                                        if (dCollectById)
                                            MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfOutSource);
                                    }
                                }
                                else
                                {
                                    SaveInvalidFile(currentFile, listJobs);
                                    CreateIntegrationRejectProcess(currentFile);
                                }

                                //Verifica com o CENTRAL_CONFIG se o ambiente é central
                                //O envio do protocolo é realizado no momento da leitura do diretório (quando o documento chega na Central)
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    InsertProtocolMessage(currentFile);

                            }
                            catch (Exception exce)
                            {
                                // An error for one job and file is logged, the file is saved as
                                // invalid and rejected, and the loop continues with the next job.
                                _log.ErrorFormat("Erro ao ler os arquivos da pasta {0} Detalhes: {1}", connection.inputFilePath, HelperXml.FormatExceptionMsg(exce));
                                SaveInvalidFile(currentFile, listJobs);
                                CreateIntegrationRejectProcess(currentFile);
                            }
                        }

                        // The file is deleted after all matching jobs have had their turn,
                        // whatever the outcome; a file that no job matched is deleted as well.
                        File.Delete(xmlFiles[i]);
                    }
                }
                catch (ZipException zipEx)
                {
                    _log.ErrorFormat("Erro ao ler o arquivo {0}, o mesmo será excluído. Detalhes: {1}", fileZipName, HelperXml.FormatExceptionMsg(zipEx));
                    // No reject process is created in this case, unlike the failures of single
                    // files; the archive is only saved as invalid with FileZipInvalid.
                    currentFile.RejectReason = RejectMessages.FileZipInvalid;
                    SaveInvalidFile(currentFile, listJobs);
                     
                    File.Delete(fileZipName);
                }
            }

            return foundFiles;
        }

        /// <summary>
        /// Logs, against the current document's log entry, that the request to send the protocol
        /// event was made, using the pending _protocoloEnvio value. The message is written only
        /// when a protocol is pending and LogDocID is positive. The field is then cleared, so each
        /// protocol is attached to one document only. For example, with _protocoloEnvio "P1" and
        /// LogDocID 10, one success message is written for document 10, and the next call writes
        /// nothing until the field is set again.
        /// </summary>
        private void InsertProtocolMessage(FileItem currentFile)
        {
            var mensagem = String.Format(JalvaTec.Util.Extension.GetDescription(eFormsMessages.Messages.RealizadaRequisicaoEnvioEventoProtocolo), _protocoloEnvio);

            if (!string.IsNullOrEmpty(_protocoloEnvio) && currentFile.LogDocID > 0)
            {
                MessagesManager.InsertLogMessage(currentFile.processId, currentFile.LogDocID, eFormsMessages.Messages.RealizadaRequisicaoEnvioEventoProtocolo, eFormsMessages.StatusMessages.Sucesso, String.Format(JalvaTec.Util.Extension.GetDescription(eFormsMessages.Messages.RealizadaRequisicaoEnvioEventoProtocolo), _protocoloEnvio));
                _protocoloEnvio = string.Empty;
            }
        }

        /// <summary>
        /// Processa arquivos de entrada em base de dados
        /// </summary>
        private bool ProcessDatabaseFileSystem(List<EntryDocumentValidateItem> processedDocuments, DataBaseInputConnectionVO connection)
        {
            // Reads the pending rows of the connection's table for the configured job keys, groups
            // them by job key and lets each job process its own group, with the jobs running in
            // parallel. Returns true once any row was taken by a job. The finally block always
            // flags the collected row ids as processed and then pauses three seconds, including
            // after the early returns below.
            bool foundFiles = false;
            // A new service instance is bound to this connection on every call.
            DataBaseInputServiceImpl dbService = new DataBaseInputServiceImpl();
            dbService.ConnectionData = connection;
            //Lista que armazenar a lista de Jobs que serao processados, incluindo os documentos avulsos, se houver
            List<TorrelioEntryJobVO> listJobs = new List<TorrelioEntryJobVO>();
            //Processed registers (insertjobs)
            //Processados (jobs)
            List<long> processedRegisters = new List<long>();
            List<string> jobsKey = new List<string>();

            try
            {

                // Job keys are looked up by connection id. When there are none, no query is made
                // and false is returned, though the finally block still waits 3 seconds.
                var jobKeys = _instanceJobKeys.ContainsKey(connection.id) ? _instanceJobKeys[connection.id].ToList() : null;
                if (jobKeys == null)
                {
                    return foundFiles;
                }

                DataSet ds = dbService.RetrieveRows(connection.TableName, jobKeys);

                var jobFilesDict = new Dictionary<string, List<(long id, string documentContent)>>();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The ID column is read through its string form and must hold a valid
                        // integer; a bad value throws and ends the whole call through the outer
                        // catch.
                        var registerId = Convert.ToInt64(dr["ID"].ToString());
                        List<TorrelioJobVO> connectionJobs = new List<TorrelioJobVO>();

                        string jobKeyEntry = dr["JOB"].ToString();

                        // Busca a chave do job ignorando maiúsculas/minúsculas
                        string jobKey = Jobs.Keys.FirstOrDefault(k => string.Equals(k, jobKeyEntry, StringComparison.OrdinalIgnoreCase));

                        if (jobKey != null)
                        {
                            connectionJobs = Jobs.TryGetValue(jobKey, out var jobsList) ? jobsList : new List<TorrelioJobVO>();
                        }

                        string conteudo = string.Empty;

                        if (connectionJobs.Count > 0)
                        {
                            // Only the first job under the key decides the decoding: its
                            // configured encoding when one is set, otherwise
                            // uUtil.ConvertByteArrayString, which is also used when no job
                            // matches. DOCUMENTDATA must hold a byte array.
                            if (connectionJobs[0].EncodeType != JalvaTec.eForms.VO.Job.JobEncodeType.None)
                                conteudo = FileManagement.getEncode(connectionJobs[0].EncodeType).GetString((byte[])dr["DOCUMENTDATA"]);
                            else
                                conteudo = uUtil.ConvertByteArrayString((byte[])dr["DOCUMENTDATA"]);
                        }
                        else
                            conteudo = uUtil.ConvertByteArrayString((byte[])dr["DOCUMENTDATA"]);

                        // A row whose key matches no configured job is grouped under its raw text.
                        // Its id reaches processedRegisters only if some job's JobKeyEntry equals
                        // that text in the case-sensitive lookup below; otherwise the row stays
                        // pending.
                        jobKey = jobKey ?? jobKeyEntry;
                        if (!jobFilesDict.ContainsKey(jobKey))
                        {
                            jobFilesDict[jobKey] = new List<(long id, string documentContent)>();
                        }
                        jobFilesDict[jobKey].Add((registerId, conteudo));
                    }
                }
                else
                {
                    // With no pending rows the method waits 5 seconds here and 3 more in finally,
                    // 8 seconds in all, and returns false.
                    _log.Debug("Nenhum registro encontrado no banco.");
                    Thread.Sleep(5000);
                    return false;
                }

                // There is one task for each entry job, and each job handles its own rows in
                // order. The shared lists listJobs and processedRegisters are therefore changed
                // only inside lock blocks.
                Parallel.ForEach(((ThreadTORRELIOJobVO)_entryExecutorJob.Executor).TorrelioJobs.OfType<TorrelioEntryJobVO>(), 
                job => 
                {
                    // Jobs reading directories or other inputs are skipped; only jobs with a
                    // database input take rows.
                    if (!(job.InputConnection is DataBaseInputConnectionVO))
                        return;

                    var jobKeyEntry = job.JobKeyEntry;

                    if (jobFilesDict.TryGetValue(jobKeyEntry, out var files))
                    {
                        _log.DebugFormat("{0} arquivo(s) XML encontrado(s) para o JobKeyEntry {1}", files.Count, jobKeyEntry);

                        foreach (var (id, documentContent) in files)
                        {
                            var registerIds = id;
                            var conteudo = documentContent;
                            try
                            {
                                // The origin starts as Database; in a central environment it can
                                // become Email below.
                                OriginKindEnum origin = OriginKindEnum.Database;

                                FileItem currentFile = new FileItem()
                                {
                                    Job = job,
                                    Origin = origin
                                };

                                lock (listJobs)
                                {
                                    listJobs.Add(job);
                                }

                                // Unlike the directory path, an unreadable row is always marked
                                // InvalidSchema, central or not.
                                RejectMessages rejectMessage = RejectMessages.InvalidSchema; //Marca para rejeitar o resultado de nota transportadora = Arquivo Invalido
                                foundFiles = true;
                                string content = string.Empty;
                                bool freightDocument, dCollectById;
                                
                                try
                                {

                                    // In a central environment the file name comes from the
                                    // nomeArquivo element of the row's XML and is forced to end in
                                    // .xml. "nota.txt" becomes "nota.xml", a missing element gives
                                    // the row id, such as "42.xml" for row 42, and a name
                                    // containing "_email" switches the origin to Email. Outside
                                    // central mode the name is always the row id plus ".xml", and
                                    // the origin stays Database.
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    {
                                        XDocument doc = XDocument.Parse(conteudo);

                                        currentFile.FileName = doc.FindElement("nomeArquivo")?.Value;

                                        if (currentFile.FileName?.Contains(".xml") == false)
                                        {
                                            var file = Path.GetFileNameWithoutExtension(currentFile.FileName);
                                            currentFile.FileName = file + ".xml";
                                        }

                                        if (string.IsNullOrEmpty(currentFile.FileName))
                                        {
                                            currentFile.FileName = registerIds.ToString() + ".xml";
                                        }

                                        if (currentFile.FileName.Contains("_email"))
                                        {
                                            currentFile.Origin = OriginKindEnum.Email;
                                        }
                                    }
                                    else
                                        currentFile.FileName = registerIds + ".xml";


                                    _log.DebugFormat("Processando arquivo: {0}", currentFile.FileName);

                                    // Uses the same normalisation as the directory path, but on
                                    // text that is already decoded, so there is no encoding
                                    // fallback; a failure that happens again in the catch reaches
                                    // the handler below.
                                    try
                                    {
                                        content = HelperXml.RemoveByteOrderMarks(conteudo);
                                        content = HelperXml.RemoveTagPrefix(content);
                                        content = XDocument.Parse(content).ToString(SaveOptions.DisableFormatting);
                                    }
                                    catch
                                    {
                                        content = HelperXml.RemoveByteOrderMarks(conteudo);
                                        content = HelperXml.RemoveTagPrefix(content);
                                        content = XDocument.Parse(content).ToString(SaveOptions.DisableFormatting);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The decoded row text, not the partly normalised one, is
                                    // saved with the rejection. The row id is recorded so the row
                                    // is included in the SetProcessed call in finally.
                                    currentFile.XmlContent = conteudo;
                                    currentFile.RejectReason = rejectMessage; //Marca para rejeitar o resultado de nota transportadora = Arquivo Invalido

                                    _log.ErrorFormat("Ocorreu um erro ao carregar o arquivo. Ele será enviado para documentos inválidos. Erro: {0}", ex);
                                    SaveInvalidFile(currentFile, listJobs);
                                    CreateIntegrationRejectProcess(currentFile);
                                    lock (processedRegisters)
                                    {
                                        processedRegisters.Add(registerIds);
                                    }

                                    return;
                                }

                                currentFile.XmlContent = content;

                                // ao chegar aqui o documento com tag procNFe em Falso
                                GetOnlyProc(currentFile);
                                
                                //Faz a normalização do XML (caso necessário) e associa o conteúdo no objeto para prosseguir no restante do fluxo
                                FixProcXmlErrors(currentFile);
                                
                                freightDocument = false; //Marca se o documento em questão e de transportador
                                dCollectById = false; //Marca se o documento em questão e de terceiro

                                // Same short-circuit order as the directory path: ProcIsDuplicated
                                // records the key only after both validations pass.
                                if (ValidateFileBasic(currentFile, listJobs) && ValidateFile(ref freightDocument, ref dCollectById, currentFile) && !ProcIsDuplicated(processedDocuments, currentFile))
                                {
                                    //Validacao cte
                                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                                    {
                                        if (!ValidateHasModalCTe(job, currentFile.XmlContent))
                                        {
                                            currentFile.RejectReason = RejectMessages.ModalNotFound;

                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está cadastrado, ou não está vinculado ao Entry Job.");
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                            lock (processedRegisters)
                                            {
                                                processedRegisters.Add(registerIds);
                                            }
                                            // continue moves to this job's next row; the row id
                                            // was recorded first, so the rejected row is still
                                            // flagged processed.
                                            continue;
                                        }
                                    }
                                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                                    {
                                        if (!ValidateHasModalCTeOS(job, currentFile.XmlContent))
                                        {
                                            currentFile.RejectReason = RejectMessages.ModalNotFound;

                                            _log.Error("Ocorreu um erro ao processar o arquivo. O formulário DACTE do modal especificado não está cadastrado, ou não está vinculado ao Entry Job.");
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                            lock (processedRegisters)
                                            {
                                                processedRegisters.Add(registerIds);
                                            }
                                            continue;
                                        }
                                    }

                                    if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe)
                                    {
                                        if (!EventsHelper.CreateSearchEventsProcess(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName)))
                                        {
                                            SaveInvalidFile(currentFile, listJobs);
                                            CreateIntegrationRejectProcess(currentFile);
                                        }
                                    }
                                    else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTe)
                                    {
                                        if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName), false))
                                        {
                                            CreateIntegrationRejectProcess(currentFile);
                                            SaveInvalidFile(currentFile, listJobs);
                                        }
                                    }
                                    else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTeOS)
                                    {
                                        if (!EventsHelper.CreateSearchEventsProcessCTe(currentFile.Job, currentFile.LogDocID, currentFile.ConnectionId, currentFile.XmlContent, Path.GetFileName(currentFile.FileName), true))
                                        {
                                            CreateIntegrationRejectProcess(currentFile);
                                            SaveInvalidFile(currentFile, listJobs);
                                        }
                                    }
                                    else
                                    {
                                        //Busca o CNPJ do Dest/Rem via banco de dados
                                        var doc = _logDocumentService.FindLogDocumentByKey(currentFile.Job.id, currentFile.AcessKey);
                                        if (doc != null)
                                        {
                                            //Se encontrar o documento, extrai o CNPJ do Dest/Rem do XML e seta no documento (objeto doc)
                                            doc = SetDestCNPJOnDocument(doc, currentFile.XmlContent);

                                            //Atualiza o documento no banco de dados
                                            _logDocumentService.SetCnpjDocument(doc.DocumentId, doc.Dest);

                                            //Caso seja uma nota avulsa, extrai o CNPJ do Emit e atualiza esse campo também.
                                            if (currentFile.XmlContent.Contains("<avulsa>"))
                                            {
                                                doc = SetEmitSparseDocument(doc, currentFile.XmlContent);
                                                _logDocumentService.UpdateEmitCNPJByDocID(doc.DocumentId, doc.CNPJEmit);
                                            }
                                        }

                                        // The entry type is Email only for names marked "_email"
                                        // in central mode; the Database origin maps to Directory.
                                        if (ValidateDuplicity(doc, currentFile))
                                        {
                                            EntryDocumentsEntryTypeEnum EntryType = EntryDocumentsEntryTypeEnum.Directory;
                                            if (currentFile.Origin == OriginKindEnum.Email)
                                                EntryType = EntryDocumentsEntryTypeEnum.Email;

                                            CreateEspecificProcess(EntryType, currentFile, false);
                                        }
                                    }

                                    // Unlike the directory path, the transporter and outsourced
                                    // statuses are also written in central mode, whenever a log
                                    // document id exists.
                                    if (currentFile.LogDocID != 0)
                                    {
                                        if (freightDocument)
                                            MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfTransporter);
                                        if (dCollectById)
                                            MessagesManager.InsertLogStatus(0, currentFile.LogDocID, LogDocumentStatusEnum.DFeOfOutSource);
                                    }

                                    // Accepted rows, including those whose event search failed,
                                    // are recorded here; rejected rows are recorded in the else
                                    // branch.
                                    lock (processedRegisters)
                                    {
                                        processedRegisters.Add(registerIds);
                                    }
                                }
                                else
                                {
                                    CreateIntegrationRejectProcess(currentFile);
                                    SaveInvalidFile(currentFile, listJobs);
                                    lock (processedRegisters)
                                    {
                                        processedRegisters.Add(registerIds);
                                    }
                                }

                                //Verifica com o CENTRAL_CONFIG se o ambiente é central
                                //O envio do protocolo é realizado no momento da leitura do diretório (quando o documento chega na Central)
                                if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    InsertProtocolMessage(currentFile);

                            }
                            catch (Exception exce)
                            {
                                _log.ErrorFormat("Erro ao ler os arquivos Detalhes: {0}", HelperXml.FormatExceptionMsg(exce));
                                lock (processedRegisters)
                                {
                                    processedRegisters.Add(registerIds);
                                }

                                //exemplo de atraso para o próximo loop
                                Thread.Sleep(2000);
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // An error outside the row handlers, such as one in the query or the grouping, is
                // logged and followed by a 5-second pause, and finally adds 3 more seconds.
                _log.ErrorFormat("Erro ao processar arquivos do banco de dados: {0}", ex);
                //exemplo de atraso para o próximo loop
                Thread.Sleep(5000);
            }
            finally
            {
                // atualiza os arquivos que foram processados
                UpdateProcessedInputStatus(dbService, processedRegisters, connection);

                //exemplo de atraso para o próximo loop
                Thread.Sleep(3000);
            }

            return foundFiles;
        }

        /// <summary>
        /// Updates the flag to indicate that the xml had been processed in the proper input table
        /// </summary>
        /// <param name="dbService">Database wrapper</param>
        /// <param name="processedRegisters">List of registers to mark as processed</param>
        /// <param name="connection">Defines which database table to affect</param>
        private static void UpdateProcessedInputStatus(DataBaseInputServiceImpl dbService, List<long> processedRegisters, DataBaseInputConnectionVO connection)
        {
            // With no ids, no database call is made.
            if (processedRegisters.Count < 1) return;

            dbService.SetProcessed(processedRegisters, connection.TableName);

            // The list is emptied after the update, so the caller's list holds no ids once this
            // returns.
            processedRegisters.Clear();
        }
        /// <summary>
        /// Checks whether a document with the same access key and ProcessTypeEntry is being processed on this or any other job. This validation only applies for NF-e and CT-e documents and their events
        /// </summary>
        /// <param name="processedDocuments">List of already processed documents</param>
        /// <param name="currentFile">Current file being processed</param>
        /// <returns>Returns true if a document with the same access key and ProcessTypeEntry has been processed on this or any other job</returns>
        private bool ProcIsDuplicated(List<EntryDocumentValidateItem> processedDocuments, FileItem currentFile)
        {
            try
            {

                // Only these seven process types are checked; any other type is never a duplicate
                // and nothing is recorded for it.
                if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS, ProcessorEnum.EntrySearchEventsNFe,
                                                        ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS, ProcessorEnum.EntryProcCTeSimp))
                {
                    //This lock prevents multiple jobs of this thread from inserting the same key on the cache
                    lock (_lockValidateDocuments)
                    {
                        // Outside central mode, duplicates are found in the caller's in-memory
                        // list. A match needs the same access key, process type and job id, so the
                        // same key seen under another job does not count here. The key is added
                        // right after a miss inside the same lock, so of two files with one key
                        // the second is rejected. When processedDocuments is null, Any throws and
                        // the catch below returns false.
                        if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            //Try to find if the current file document key is on the cache
                            if (processedDocuments.Any(x => x.DocumentKey.Equals(currentFile.AcessKey) && x.ProcessType.Equals(currentFile.ProcessType) && x.JobId.Equals(currentFile.Job.id)))
                            {
                                _log.ErrorFormat("O proc com chave {0} já foi processado anteriormente.", currentFile.AcessKey);
                                currentFile.RejectReason = RejectMessages.Duplicated;//Documento duplicado

                                return true;
                            }

                            //Store current file key and processtype on the cache
                            processedDocuments.Add(new EntryDocumentValidateItem()
                            {
                                InsertDate = DateTime.Now,
                                DocumentKey = currentFile.AcessKey,
                                ProcessType = currentFile.ProcessType,
                                JobId = currentFile.Job.id
                            });
                        }
                        else
                        {
                            // In central mode the shared cache is used instead, keyed by the
                            // document's inf id and the job id: id "ABC" in job 7 gives the key
                            // "EntryInput_ABC_7". Parsing needs well-formed XML, and a parse error
                            // ends in the catch as not duplicated.
                            XDocument doc = XDocument.Parse(currentFile.XmlContent);
                            var id = FindDocumentInfId(doc, currentFile.ProcessType);

                            // A document with no id is never treated as a duplicate, and nothing
                            // is cached for it.
                            if (string.IsNullOrWhiteSpace(id))
                            {
                                return false;
                            }

                            id = string.Format("{0}_{1}", id, currentFile.Job.id);

                            CacheEntryInputItem cacheItem = CacheHelper.ReadFromCache<CacheEntryInputItem>($"EntryInput_{id}");

                            //Try to find if the current file document key is on the cache
                            if (cacheItem != null)
                            {
                                _log.ErrorFormat("O proc com chave {0} já foi processado anteriormente.", currentFile.AcessKey);

                                currentFile.RejectReason = RejectMessages.Duplicated;//Documento duplicado

                                return true;
                            }

                            // The cache entry stores the log document id and process id, and it is
                            // written with a lifetime of _liveTimeOnCacheInMs.
                            CacheEntryInputItem cache = new CacheEntryInputItem
                            {
                                LogDocId = currentFile.LogDocID,
                                ProcessId = currentFile.processId
                            };

                            //Store current file key and processtype on the cache
                            CacheHelper.WriteOnCache($"EntryInput_{id}", cache, TimeSpan.FromMilliseconds(_liveTimeOnCacheInMs), _cacheTimeoutInMs);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any error in the check is logged, and the document is treated as not duplicated,
                // so processing goes on.
                _log.Error("Erro ao validar duplicidade do documento " + currentFile.AcessKey + ". Detalhes: " + HelperXml.FormatExceptionMsg(e));
                return false;
            }

            return false;
        }

        /// <summary>
        /// For the three event-search types the id comes from the event itself. With a regSaida
        /// element it is "ID_regSaida_" followed by the chNFe inside it, such as "ID_regSaida_123"
        /// for chNFe 123. Otherwise it is the Id attribute of infEvento, or null when that element
        /// or attribute is missing. Other types are resolved by FindDocumentInfIdFromDocument.
        /// </summary>
        private string FindDocumentInfId(XDocument xml, ProcessorEnum processType)
        {
            if(processType.IsIn(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS, ProcessorEnum.EntrySearchEventsNFe))
            {
                if (xml.ElementExists("regSaida"))
                {
                    string keyDoc = xml.FindElementByName("regSaida")?.FindElementByName("chNFe")?.ValueOrDefault();
                    return "ID_regSaida_" + keyDoc;
                }

                return xml.FindElement("infEvento")?.Attribute("Id")?.ValueOrDefault();
            }

            return FindDocumentInfIdFromDocument(xml, processType);
        }
    }
}
