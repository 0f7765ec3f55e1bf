/*
 * Turns processed fiscal and form XML documents into rows of a cold-storage table, then queues
 * follow-up file-generation requests for the stored rows. CreateEventProcessFile writes one event
 * as a delimited text record into a work directory for later cold processing. InsertDocumentInCold
 * runs every InsertProcessVO inside one database transaction with one prepared insert command,
 * checking duplicate keys and registered layouts for each split document. After the commit it
 * hands the stored items to CreateColdFileGeneratorRequest, which groups and batches them and maps
 * them through GetStatusByKindEnum, ValidateColdRepositoryOptions and CreateColdDownloadRequestVO.
 * The resulting requests are inserted through a second cold service built by
 * GetRequestColdService, and the shared _validLayouts set caches layout names already confirmed so
 * the database is not asked again.
 */
using JalvaTec.eForms.Remoting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Base;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.EntryDocuments;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eFormsMessages;
using JalvaTec.Framework;
using JalvaTec.Framework.Win32;
using JalvaTec.License.SupportComponent;
using JalvaTec.License.VO;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.GoogleMail;

namespace JalvaTec.Services.Business.Cold
{
    internal partial class ColdServiceImpl : IColdService
    {
        /// <summary>
        /// Serializes one event as fields separated by ColdManager.BeginDataConst and writes it to
        /// a uniquely named file in the cold work directory; returns the final file path, or an
        /// empty string when the path is too long or no directory is configured.
        /// </summary>
        public string CreateEventProcessFile(int connectionId, string eventXml, long eventId, string documentKey,
                                             EventEnum tpEvento, short nSeq, long logDocId, long processId,
                                             string extraDoc)
        {
            // Este método deverá validar se o diretório de trabalho está preenchido, caso não então ler o registry.
            string dataDir;
            // A non-empty WorkPath takes precedence; otherwise the directory is read from the
            // local-machine registry with an empty string as default, which leads to the
            // missing-directory branch further down.
            if (!string.IsNullOrEmpty(WorkPath))
                dataDir = WorkPath;
            else
                dataDir = JalvaTec.Framework.Win32.Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry,
                                        ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            // Reserves ColdManager.FileNameSize characters for the generated name, so the longest
            // accepted directory has 255 minus that size characters; a longer one produces no file
            // at all.
            if (dataDir.Length + ColdManager.FileNameSize > 255)
            {
                //As propriedades de visualização exigem que um caminho de arquivo tenha 255 caracteres ou menos de 255 caracteres.
                // Assim, se você tiver o caminho da pasta com X caracteres, para respeitar o limite de 255, então seu nome de arquivo
                // deverá ter 255- X.
                // Essa exceção ocorre pois ao atingir a propriedade FullName, que limita o tamanho do path, não é possivel criar o arquivo.

                string message =
                    "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                // The exception is only built to be reported to the event viewer and is not
                // thrown, so the caller sees nothing but the empty return value at the end.
                Exception exceptionToThrow = new Exception(message);
                uUtil.WriteExceptionOnEventViewer(exceptionToThrow, "ColdService");
            }
            else
            {
                StringBuilder stbEventoProcesamentoFile = new StringBuilder();
                // Each field is preceded by the separator, so the record begins with it and holds
                // nine fields in this order; adding or reordering fields changes the layout of
                // every event file written.
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(connectionId);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(documentKey);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(eventXml);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(eventId);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                // The event type is written as the enum's GetHashCode value, the same integer form
                // that GetStatusByKindEnum and CreateColdDownloadRequestVO compare tpEvento
                // against.
                stbEventoProcesamentoFile.Append(tpEvento.GetHashCode());
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(nSeq);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(logDocId);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                stbEventoProcesamentoFile.Append(processId);
                stbEventoProcesamentoFile.Append(ColdManager.BeginDataConst);
                // A null extraDoc appends nothing, so the record then ends with a bare separator.
                stbEventoProcesamentoFile.Append(extraDoc);
                //Caso seja alterado o tipo de evento aqui devera ser alterado no processamento do cold
                string stringEventoProcesamentoFile = stbEventoProcesamentoFile.ToString();
                stbEventoProcesamentoFile = null;
                String uniqueGuidKey = null;
                // The GUID that makes the file name unique is generated while holding the shared
                // stateObject lock.
                lock (stateObject)
                {
                    uniqueGuidKey = Guid.NewGuid().ToString();
                }
                // Reached when both WorkPath and the registry value are empty; the event is only
                // logged and no file is written.
                if (String.IsNullOrEmpty(dataDir))
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de evento .");
                else
                {
                    // Guarantees a trailing backslash before the directory is passed into
                    // ColdManager.ColdFileFormat.
                    if (!dataDir.EndsWith("\\"))
                        dataDir += "\\";

                    // The connection id is zero-padded to eight digits, so 42 becomes "00000042";
                    // the GUID keeps names distinct even for the same connection and document key.
                    string fileName = String.Format(ColdManager.ColdFileFormat, dataDir,
                                                    connectionId.ToString("D8"),
                                                    uniqueGuidKey, documentKey, "evt");
                    // The full content is written first and only then renamed with ".tmp" replaced
                    // by ".txt", so when the formatted name contains ".tmp" the .txt file appears
                    // only once its content is complete.
                    File.WriteAllText(fileName, stringEventoProcesamentoFile, Encoding.UTF8);
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));
                    // The returned path is computed the same way as the rename target, so it names
                    // the moved file.
                    return fileName.Replace(".tmp", ".txt");
                }
            }
            // Returned both for a too-long directory path and for a missing directory.
            return "";
        }


        /// <summary>
        /// Inserts every item of toProcess into the cold table inside one transaction; per-item
        /// failures are either rethrown (throwExceptionForEachItem) or recorded in filesToUnprocess
        /// and skipped, and the commit happens only after the whole list has been walked.
        /// </summary>
        public void InsertDocumentInCold(OutputConnection.ColdConnectionVO coldConnection, ColdMetadataVO metadata,
                                         string coldInsertQuery, List<InsertProcessVO> toProcess,
                                         IDictionary<string, string> filesToUnprocess, bool throwExceptionForEachItem,
                                         bool isForbidden)
        {
            Oblato.Parser.XmlManipulation xmlManipulation = new Oblato.Parser.XmlManipulation();
            // Collects items reported as stored, including fiscal documents whose access key was
            // already present, for the file-generation requests built after the commit.
            List<InsertProcessVO> inserteds = new List<InsertProcessVO>();
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            // One entry list is reused for every document; each path below clears it after an
            // insert, a duplicate or an error so values do not carry into the next document.
            var entryItems = new List<EntryItemVO>();

            IDictionary<string, ColdFieldVO> dict = new Dictionary<string, ColdFieldVO>();

            // Indexes metadata fields by name for BuildDataList; when a name repeats, the last
            // field wins.
            metadata.fields.ForEach(field => { dict[field.name] = field; });
            IProvider provider = GetProvider();
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                log.Debug("Abrindo conexão com o banco.");
                provider.OpenConnection(connection);
                // Oracle connections use the provider's default isolation level; all other
                // databases use read uncommitted.
                IDbTransaction transaction = connection is OracleConnection ? provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
                try
                {
                    // The DAO is created on this connection and transaction, so the checks and
                    // inserts below all run within the same uncommitted batch.
                    IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection, transaction);
                    //Necessário para incluir o schema do banco nas queries de validação de layout
                    dao.DBProvider = provider;
                    var parameters = new DataBaseParameters(provider);
                    // The insert command and its parameters are prepared once from metadata and
                    // coldInsertQuery and reused for every document in the batch.
                    using (IDbCommand command = dao.CreateInsertColdParameters(metadata, parameters, coldInsertQuery))
                    {
                        foreach (InsertProcessVO inProc in toProcess)
                        {
                            log.Debug("Iniciando processamento de arquivo: " + inProc.FileName);
                            try
                            {
                                // Filled by CreateXmlDataList with associated documents, which
                                // later become extra entry items and are checked for registered
                                // layouts.
                                var xmlAssociatedDataList = new List<string>();
                                //Cria lista de documentos XML contendo Nota Fiscal e Documentos unidos (uniões que criam NodeKey).
                                //Caso haja somente um documento, a lista terá sempre o item 0.
                                //Caso haja vários documentos, um para cada imagem será criado.
                                List<string> xmlDataList = CreateXmlDataList(inProc.XmlData, metadata,
                                                                             xmlAssociatedDataList);
                                // Counts split documents of this item already handled; only
                                // sequence 0 is checked for a duplicate access key.
                                short currentSequence = 0;

                                // Decides whether the item is reported as stored; a fiscal
                                // duplicate also sets it, so an access key already in the table
                                // still leads to the Colded status and to inclusion in inserteds.
                                bool somethingIsWritten = false;
                                foreach (string xmlDataDocument in xmlDataList)
                                {
                                    bool isFirstSequence = currentSequence == 0;
                                    // Fills entryItems from the split document together with the
                                    // authorized, original and additional XML of the item;
                                    // isFirstSequence and isForbidden are passed through
                                    // unchanged.
                                    BuildDataList(xmlDataDocument, metadata, inProc.XmlAuthorized, inProc.XmlDocument,
                                                  inProc.XmlAdditional, entryItems, dict, isFirstSequence, isForbidden);

                                    // NFe, CTe, CTeOS, CTeEntrada and MDFe documents are checked
                                    // by access key; every other kind is checked by identifier
                                    // fields and hash code.
                                    if (metadata.SpecialKind.IsIn(SpecialMetadataKind.NFe, SpecialMetadataKind.CTe,
                                                                  SpecialMetadataKind.CTeOS, SpecialMetadataKind.CTeEntrada,
                                                                  SpecialMetadataKind.MDFe))
                                    {
                                        // When the key already exists, the remaining split
                                        // documents of this item are skipped by the break and no
                                        // row is inserted, yet the item still counts as written.
                                        if (isFirstSequence && Duplicated(xmlDataDocument, entryItems, coldConnection.tablename, dao, currentSequence))
                                        {
                                            //Evitar duplicidade de DOC / DOCNODEKEY somente para documentos fiscais
                                            log.ErrorFormat(
                                                "O documento {0} não possui chave válida pois a mesma já se encontra na base de dados.",
                                                inProc.FileName);
                                            ClearEntryItem(entryItems);
                                            xmlAssociatedDataList.Clear();
                                            somethingIsWritten = true;
                                            break;
                                        }

                                        // Extra documents are added as entry items before their
                                        // layouts are validated; a missing layout throws and ends
                                        // this item in the catch below.
                                        AddExtraDocumentsEntryItem(entryItems, xmlAssociatedDataList);
                                        ExtraDocumentLayoutsExistis(xmlAssociatedDataList, dao);
                                    }
                                    else
                                    {
                                        //Evitar duplicidade de DOC / DOCNODEKEY somente para documentos gerados no eForms
                                        if (FormsDocumentDuplicated(metadata, entryItems, coldConnection.tablename, dao))
                                        {
                                            // A form document already present stops this item
                                            // without setting somethingIsWritten, so unless an
                                            // earlier sequence was inserted it is neither marked
                                            // Colded nor added to inserteds.
                                            log.ErrorFormat(
                                                "O documento {0} não possui chave válida pois a mesma já se encontra na base de dados - Forms.",
                                                inProc.FileName);
                                            ClearEntryItem(entryItems);
                                            xmlAssociatedDataList.Clear();
                                            break;
                                        }
                                    }

                                    // The layout name comes from the split document and is checked
                                    // against the _validLayouts cache first, so the database is
                                    // queried at most once per confirmed name.
                                    string formName = GetFormName(xmlDataDocument);
                                    //Se a coluna de layout não existe ou não há dados dentro dela e o documento não for do tipo CTe Entrada
                                    //então irá parar o processo de inserção.
                                    if (metadata.SpecialKind != SpecialMetadataKind.CTeEntrada &&
                                        !_validLayouts.Contains(formName) &&
                                        !LayoutExists(formName, dao))
                                    {
                                        // The missing layout is logged against the process only
                                        // when both ids are positive; the BusinessException thrown
                                        // next is caught by the per-item handler below.
                                        if (inProc.LogDocId > 0 && inProc.ProcessId > 0)
                                            MessagesManager.InsertLogMessage(inProc.ProcessId, inProc.LogDocId,
                                                                             Messages.LayoutNoRegistered,
                                                                             StatusMessages.RelatedToError);
                                        throw new BusinessException(string.Format("O layout '{0}' não foi cadastrado. " +
                                                                                      "O arquivo de layout referente a este documento deve ser importado para o sistema.",
                                                                                  formName));
                                    }

                                    // Caches the confirmed name; for CTeEntrada the name is cached
                                    // even though LayoutExists was never called for it.
                                    if (!_validLayouts.Contains(formName))
                                    {
                                        _validLayouts.Add(formName);
                                    }

                                    // Executes the prepared insert with the current entry items;
                                    // nothing is committed until every item has been processed.
                                    dao.ExecuteInsertPreparedCommand(command, parameters, entryItems, metadata, coldConnection.tablename);
                                    log.Debug("Documento inserido no banco: " + inProc.FileName);
                                    somethingIsWritten = true;
                                    ClearEntryItem(entryItems);
                                    xmlAssociatedDataList.Clear();
                                    currentSequence++;
                                }
                                // A document split into three pieces with no duplicate inserts
                                // three rows and is reported once here.
                                if (somethingIsWritten)
                                {
                                    // Status and delete permission are touched only for items
                                    // linked to a log document and a process; Colded is added only
                                    // if that log document does not already have it.
                                    if (inProc.LogDocId > 0 && inProc.ProcessId > 0)
                                    {
                                        if (!_logDocumentService.HasStatus(inProc.LogDocId, LogDocumentStatusEnum.Colded))
                                        {
                                            MessagesManager.InsertLogMessageAndStatus(inProc.ProcessId, inProc.LogDocId, LogDocumentStatusEnum.Colded,
                                                                                      Messages.DocumentIntoCold,
                                                                                      StatusMessages.RelatedToSuccess);
                                        }
                                        _logDocumentService.SetAllowDelete(inProc.LogDocId, true);
                                        // DocumentKey is set from the access key with its prefix
                                        // removed; CreateColdFileGeneratorRequest skips items
                                        // whose key is blank unless they are Nullify.
                                        inProc.DocumentKey = GetAccessKeyValue(inProc.XmlAuthorized, inProc.XmlDocument).RemoveDocumentKeyPrefix();
                                    }
                                    inserteds.Add(inProc);
                                }
                                xmlDataList.Clear();
                            }
                            catch (Exception ex)
                            {
                                // Clearing here matters because the exception may have left partly
                                // built values from BuildDataList in the shared list.
                                ClearEntryItem(entryItems);
                                log.ErrorFormat(
                                    "Documento: {0}, não pode ser processado. Erro apresentado: {1}. O documento será enviado para a pasta de documentos não processados",
                                    inProc.FileName, ex.Message);
                                log.Info(ex.StackTrace);
                                // Rethrowing leaves the batch loop; the outer catch logs and
                                // rethrows as well, so the commit is skipped for the whole batch.
                                if (throwExceptionForEachItem)
                                    throw;
                                // Otherwise the file is recorded by name as both key and value and
                                // the loop continues; rows already inserted for earlier sequences
                                // of this item remain in the transaction and are committed with
                                // the batch.
                                filesToUnprocess[inProc.FileName] = inProc.FileName;
                            }
                            log.Debug("Concluído processamento de arquivo: " + inProc.FileName);
                        }
                    }
                    log.Debug("Confirmando inserções (Commit).");
                    // Commits every row of the batch; requests are built only after this point.
                    provider.CommitTransaction(transaction);

                    // Requests come only from inserteds, so form duplicates with nothing inserted
                    // and items that failed never get one.
                    CreateColdFileGeneratorRequest(coldConnection, inserteds, log);
                }
                catch (System.Exception ex)
                {
                    // Logs the cause and rethrows to the caller; in this case the commit above is
                    // skipped.
                    log.Debug("Ocorreu uma exceção que causou um Rollback: " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Turns the inserted items into directory file-generation requests, grouped by kind and
        /// split into batches of at most ten documents each.
        /// </summary>
        private void CreateColdFileGeneratorRequest(OutputConnection.ColdConnectionVO coldConnection, List<InsertProcessVO> insertedDocs, log4net.ILog log)
        {
            // Does nothing unless directory generation is enabled for this connection, something
            // was inserted and ColdConfigExists finds a file-generator database configured.
            if (coldConnection.coldConfigXml.directoryDocsGeneratorConfig.UseDirecotryDocsGenerator && insertedDocs.Count > 0 && ColdConfigExists())
            {
                // Cria requisição de geração de arquivo para cada agrupamento de documento
                var docsGroup = insertedDocs.GroupBy(d => new { d.KindEnum, TpEvento = d.KindEnum == InsertProcessEnum.Event ? d.TpEvento : 0 });
                foreach (var docs in docsGroup)
                {
                    List<InsertProcessVO> docsList = docs.ToList();
                    // Splits each group into batches of ten; 23 items give batches starting at 0,
                    // 10 and 20 holding 10, 10 and 3 documents.
                    for (int index = 0; index < docsList.Count; index += 10)
                    {
                        List<InsertProcessVO> subDocsList = docsList.Skip(index).Take(10).ToList();
                        ColdRequestVO coldRequest = null;
                        foreach (InsertProcessVO doc in subDocsList)
                        {
                            // A document qualifies when it has a key (Nullify items are found by
                            // range fields instead) and its kind's output option is enabled for
                            // this connection.
                            if ((!string.IsNullOrWhiteSpace(doc.DocumentKey) || doc.KindEnum == InsertProcessEnum.Nullify) &&
                                ValidateColdRepositoryOptions(doc, coldConnection))
                            {
                                try
                                {
                                    log.DebugFormat("Criando requisição cold para salvar cópia em repositório para o documento {0}", doc.DocumentKey);
                                    long docOid; 
                                    // Nullify items are looked up in the table with the "_INUT"
                                    // suffix by CNPJ, number range, series and model; all others
                                    // by access key in the main table.
                                    if(doc.KindEnum == InsertProcessEnum.Nullify)
                                        docOid = GetNullifyID(coldConnection.tablename + "_INUT", doc.NullifyFields.Cnpj, doc.NullifyFields.NNFIni,
                                                                    doc.NullifyFields.NNFEnd, doc.NullifyFields.Serie, doc.NullifyFields.Model);
                                    else
                                        docOid = GetDocumentOID(doc.DocumentKey, coldConnection.tablename);
                                    // Cria a requisição caso ela não exista com a primeira chave válida
                                    if (coldRequest == null)
                                        coldRequest = CreateColdDownloadRequestVO(coldConnection, doc.KindEnum, doc.TpEvento);
                                    // The request was created from the first qualifying document
                                    // even if its OID is zero; a document is added to it only with
                                    // a positive OID.
                                    if (docOid > 0)
                                    {
                                        var coldRequestDocument = new ColdRequestDocumentVO()
                                        {
                                            OID = docOid,
                                            EventId = 0,
                                            Status = GetStatusByKindEnum(doc.KindEnum, doc.TpEvento)
                                        };
                                        // The status follows the same kind and event-type mapping
                                        // used for every document in this group.
                                        coldRequest.RequestData.Documents.Add(coldRequestDocument);
                                        log.DebugFormat("Documento {0} adicionado à requisição", doc.DocumentKey);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed lookup only drops this document; the rest of the
                                    // batch still goes into the request.
                                    log.DebugFormat("Ocorreu um erro ao gerar a requisição cold do documento {0}. Detalhes: {1}{2}", doc.DocumentKey, ex.Message, ex.StackTrace);
                                }
                            }
                        }

                        // Requests with no documents are discarded, so a batch whose documents all
                        // lacked an OID creates nothing.
                        if (coldRequest != null && coldRequest.RequestData.Documents.Count > 0)
                        {
                            // Each request is inserted through a newly obtained service pointed at
                            // the file-generator database.
                            IColdService coldService = GetRequestColdService(coldConnection);
                            coldService.InsertRequest(coldRequest);
                            log.DebugFormat("Requisição cold com {0} documentos criada com sucesso", coldRequest.RequestData.Documents.Count);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a document kind to the status stored on a request document: Authorize and ExtraDoc
        /// give 100, Forbidden 110, Cancel 101, Nullify 102 and any unlisted kind 0.
        /// </summary>
        private int GetStatusByKindEnum(InsertProcessEnum kindEnum, int tpEvento)
        {
            switch (kindEnum)
            {
                case InsertProcessEnum.Authorize:
                case InsertProcessEnum.ExtraDoc:
                    return 100;

                case InsertProcessEnum.Forbidden:
                    return 110;

                case InsertProcessEnum.Cancel:
                    return 101;

                case InsertProcessEnum.Event:
                    // Cancellation-type events (NFeCanc, SubstitutionTag,
                    // CANCELAMENTO_POR_SUBSTITUICAO) share Cancel's 101; any other event type
                    // gives 135.
                    if (tpEvento == EventEnum.NFeCanc.GetHashCode() || tpEvento == EventEnum.SubstitutionTag.GetHashCode() || tpEvento == EventEnum.CANCELAMENTO_POR_SUBSTITUICAO.GetHashCode())
                        return 101;
                    else
                        return 135;

                case InsertProcessEnum.Nullify:
                    return 102;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Decides whether the connection's directory generator config asks for any output for this
        /// kind; a false result keeps the document out of the request.
        /// </summary>
        private bool ValidateColdRepositoryOptions(InsertProcessVO doc, OutputConnection.ColdConnectionVO coldConnection)
        {
            switch (doc.KindEnum)
            {
                // Authorize qualifies when any one of its four PDF or XML outputs is enabled.
                case InsertProcessEnum.Authorize:
                    return coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe ||
                           coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DocsAssociated ||
                           coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Proc ||
                           coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Canc;
                
                case InsertProcessEnum.Cancel:
                    return coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe ||
                           coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Canc;

                case InsertProcessEnum.Forbidden:
                    return coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Forbidden;

                case InsertProcessEnum.Event:
                    return coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Event;

                case InsertProcessEnum.ExtraDoc:
                    // ExtraDoc qualifies whatever the config says.
                    return true;

                case InsertProcessEnum.Nullify:
                    return coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Nullify;

                default:
                    // Unlisted kinds never qualify.
                    return false;
            }
        }

        private bool ColdConfigExists()
        {
            // True when a cold config exists and its file-generator connection names a database or
            // a user; both empty counts as not configured.
            return GeneralSettings.Instance.ColdConfig != null && 
                (!string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Database) ||
                !string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.User));
        }

        /// <summary>
        /// Builds and inserts a request holding one document for a single OID, with the same status
        /// mapping as GetStatusByKindEnum; a non-positive OID does nothing.
        /// </summary>
        private void CreateDirectoryDocument(OutputConnection.ColdConnectionVO coldConnection, long oid, InsertProcessEnum docType, int tpEvento)
        {
            if(oid > 0)
            {
                IColdService coldService = GetRequestColdService(coldConnection);

                int status = 0;
                switch (docType)
                {
                    case InsertProcessEnum.Authorize:
                    case InsertProcessEnum.ExtraDoc:
                        status = 100;
                        break;
                    case InsertProcessEnum.Forbidden:
                        status = 110;
                        break;
                    case InsertProcessEnum.Cancel:
                        status = 101;
                        break;
                    case InsertProcessEnum.Event:
                        if (tpEvento.IsEqualsAny(EventEnum.NFeCanc.GetHashCode(), EventEnum.SubstitutionTag.GetHashCode(), EventEnum.CANCELAMENTO_POR_SUBSTITUICAO.GetHashCode()))
                            status = 101;
                        else
                            status = 135;
                        break;
                    case InsertProcessEnum.Nullify:
                        status = 102;
                        break;
                }

                var request = CreateColdDownloadRequestVO(coldConnection, docType, tpEvento);

                var coldRequestDocument = new ColdRequestDocumentVO()
                {
                    OID = oid,
                    EventId = 0,
                    Status = status
                };
                request.RequestData.Documents.Add(coldRequestDocument);

                coldService.InsertRequest(request);
            }
        }

        /// <summary>
        /// Creates a request stamped with the current local time and marked as a directory request
        /// for this connection, then copies only the options relevant to the kind; options a kind
        /// does not set keep the values a new ColdRequestVO starts with.
        /// </summary>
        private ColdRequestVO CreateColdDownloadRequestVO(OutputConnection.ColdConnectionVO coldConnection, InsertProcessEnum docType, int tpEvento)
        {
            ColdRequestVO request = new ColdRequestVO();
            request.ColdConnectionId = coldConnection.id;
            request.RequestDate = DateTime.Now;
            request.RequestData.Options.DirectoryOptions = new TPDirectoryOptions()
            {
                DirectoryRequest = true,
                ColdConnectionId = coldConnection.id
            };
            switch (docType)
            {
                case InsertProcessEnum.Authorize:
                    request.RequestData.Options.FiscalDocuments = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe;
                    request.RequestData.Options.AssociatedDocs = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DocsAssociated;
                    request.RequestData.Options.ProcXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Proc;
                    request.RequestData.Options.ProcCancXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Canc;
                    request.RequestData.Options.SimplifiedHeader = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace;
                    break;
                case InsertProcessEnum.Cancel:
                    request.RequestData.Options.FiscalDocuments = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe;
                    request.RequestData.Options.ProcCancXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Canc;
                    request.RequestData.Options.SimplifiedHeader = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace;
                    break;
                case InsertProcessEnum.Forbidden:
                    request.RequestData.Options.ProcXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Forbidden;
                    request.RequestData.Options.SimplifiedHeader = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace;
                    break;
                // AllEvents is set to false; for cancellation-type events FiscalDocuments also
                // follows the DanfeDacteDamdfe setting, as in a Cancel request.
                case InsertProcessEnum.Event:
                    request.RequestData.Options.ProcEventoXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Event;
                    request.RequestData.Options.SimplifiedHeader = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace;
                    request.RequestData.Options.AssociatedDocs = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DocsAssociated;
                    request.RequestData.Options.AllEvents = false;
                    if (tpEvento.IsEqualsAny(EventEnum.NFeCanc.GetHashCode(), EventEnum.SubstitutionTag.GetHashCode(), EventEnum.CANCELAMENTO_POR_SUBSTITUICAO.GetHashCode()))
                        request.RequestData.Options.FiscalDocuments = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe;
                    break;
                // ExtraDoc requests set no SimplifiedHeader or XML options, only the two PDF
                // options.
                case InsertProcessEnum.ExtraDoc:
                    request.RequestData.Options.FiscalDocuments = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe;
                    request.RequestData.Options.AssociatedDocs = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DocsAssociated;
                    break;
                case InsertProcessEnum.Nullify:
                    request.RequestData.Options.ProcInutXml = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Nullify;
                    request.RequestData.Options.SimplifiedHeader = coldConnection.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace;
                    break;
            }
            return request;
        }

        /// <summary>
        /// Returns a cold service from the factory that writes to the file-generator database from
        /// GeneralSettings instead of the insert connection's database; the changes are made on
        /// coldConnection.Clone() rather than on the caller's object.
        /// </summary>
        private IColdService GetRequestColdService(OutputConnection.ColdConnectionVO coldConnection)
        {
            var coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = (OutputConnection.ColdConnectionVO)coldConnection.Clone();
            // Needs GeneralSettings.Instance.ColdConfig to be set; CreateColdFileGeneratorRequest
            // calls this only after ColdConfigExists has confirmed it.
            coldService.ConnectionData.databaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;
            return coldService;
        }

        //Trecho responsável em validar existência dos layouts da lista grandeXmlFiscalAssociado
        private void ExtraDocumentLayoutsExistis(List<string> associatedXmlDataList, IColdDAO dao)
        {
            // Same check as for the main document, without the CTeEntrada exemption or the log
            // message; the first unregistered layout throws, so later ones are not checked.
            foreach (var associatedXmlData in associatedXmlDataList)
            {
                string formName = GetFormName(associatedXmlData);
                if (!_validLayouts.Contains(formName) &&
                    !LayoutExists(formName, dao))
                {
                    throw new BusinessException(string.Format("O layout '{0}' não foi cadastrado. " +
                                                              "O arquivo de layout referente a este documento deve ser importado para o sistema.",
                                                              formName));
                }
                if (!_validLayouts.Contains(formName))
                {
                    _validLayouts.Add(formName);
                }
            }
        }

        /// <summary>
        /// True when the DAO's ValidateDocumentLayoutInsert returns false for a layout with this
        /// name.
        /// </summary>
        private bool LayoutExists(string layoutID, IColdDAO dao)
        {
            var layoutVO = new DocumentLayoutVO();
            layoutVO.Name = layoutID;
            return !dao.ValidateDocumentLayoutInsert(layoutVO);
        }

        /// <summary>
        /// Builds a map from identifier field name to value using the first matching entry for each
        /// field; identifier fields with no entry are left out, and a name repeated in the
        /// identifier list makes Dictionary.Add throw.
        /// </summary>
        public bool FormsDocumentDuplicated(ColdMetadataVO metadata, List<EntryItemVO> entryItems, string tableName, IColdDAO dao)
        {
            List<ColdFieldVO> documentIdentifierFieldList = metadata.GetIdentifierFieldList();
            IDictionary<string, object> documentIdentifiers = new Dictionary<string, object>();
            foreach (ColdFieldVO field in documentIdentifierFieldList)
            {
                foreach (EntryItemVO entryItem in entryItems)
                {
                    if (entryItem.FieldName == field.name)
                    {
                        documentIdentifiers.Add(field.name, entryItem.QueryValue);
                        break;
                    }
                }
            }
            // The HASHCODE entry is parsed as Int32; with no such entry the check uses 0, and a
            // non-numeric value throws and ends the item in the caller's catch.
            int hashCodeMetadata = 0;
            foreach (EntryItemVO item in entryItems)
            {
                if (item.FieldName == "HASHCODE")
                {
                    hashCodeMetadata = Convert.ToInt32(item.QueryValue);
                    break;
                }
            }
            // Reported as duplicate when the DAO rejects this hash code and identifier set for the
            // table.
            return !dao.ValidateDocumentHashCode(hashCodeMetadata, documentIdentifierFieldList, documentIdentifiers, tableName);
        }

        /// <summary>
        /// Only the IDE_ID entry is used as the access key; when it is missing an empty key is
        /// passed to AccessKeyExists.
        /// </summary>
        public bool Duplicated(string xmlData, List<EntryItemVO> entryItems, string tableName, IColdDAO dao, short docSequence)
        {
            string acessKey = string.Empty;
            foreach (EntryItemVO item in entryItems)
            {
                if (item.FieldName == "IDE_ID")
                {
                    acessKey = item.QueryValue;
                    break;
                }
            }
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            log.DebugFormat("Verificando duplicidade de chave de acesso: {0} - Tabela: {1} - Sequência do documento: {2}", acessKey, tableName, docSequence);
            return dao.AccessKeyExists(acessKey, tableName);
        }

        /// <summary>
        /// Opens its own connection and transaction, separate from any batch in
        /// InsertDocumentInCold, runs the single lookup and commits.
        /// </summary>
        public bool HasDuplicatedRegister(string documentKey, string tableName)
        {
            bool result = false;

            IProvider provider = GetProvider();

            using (IDbConnection connection = provider.CreateConnection(null))
            {
                provider.OpenConnection(connection);
                // Same isolation choice as the batch insert: default for Oracle, read uncommitted
                // otherwise.
                IDbTransaction transaction = connection is OracleConnection ? provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection, transaction);
                //Necessário para incluir o schema do banco nas queries de validação de layout
                dao.DBProvider = provider;

                result = dao.HasDuplicatedRegister(documentKey, tableName);
                provider.CommitTransaction(transaction);
            }

            return result;
        }
        
        //Estava causando problemas devido à ID ser case sensitive, dessa forma é substituido para escrita em maiusculo,
        //que é a forma correta e o que queremos para o processamento.
        private string AdjustERPControlField(string xmlDataDocument)
        {
            // Case-insensitive and unanchored, so "dadosadic_ERPCONTROL" becomes
            // "DADOSADIC_ErpControl" wherever it occurs in the text, including inside longer
            // names.
            return Regex.Replace(xmlDataDocument, "dadosadic_erpcontrol", "DADOSADIC_ErpControl", RegexOptions.IgnoreCase);
        }
    }
}
