/*
 * Forwards cold-table maintenance, document status updates and relation updates to the cold DAO,
 * using a database provider chosen from ConnectionData. Also writes the text files that queue
 * documents, CTe status changes, relations, cancellations, inutilizations and extra documents.
 * Each DAO method builds its own connection through GetProvider; the methods that change data open
 * that connection and commit their transaction only when the DAO call returns. The file writers
 * share one pattern: take WorkPath or the registry directory, reject paths too long for Windows,
 * join the fields with ColdManager.BeginDataConst, build the name from ColdManager.ColdFileFormat,
 * then write under a .tmp name and rename to .txt. GetAccessKeyValue supplies the key used in
 * CreateSendProcessFile's file name, and the GetIdentifier methods read the flagged register out
 * of entry XML.
 */
using log4net;
using TORRELIO.Certificado.Sdk.Consulta;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO;
using JalvaTec.Framework.Win32;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Text;
using System.Xml;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.wsCold;

namespace JalvaTec.Services.Business.Cold
{
    partial class ColdServiceImpl : IColdService, IBusinessService
    {
        #region IColdService Members

        /// <summary>
        /// Opens the connection and begins a transaction before building the DAO so the table
        /// creation runs inside that transaction. An exception from the DAO skips CommitTransaction
        /// and propagates to the caller.
        /// </summary>
        public void CreateMetadataTable(string metadataFile, string tableName, bool allowMultiplePages)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                dbProvider.OpenConnection(conn);
                IDbTransaction tran = dbProvider.BeginTransaction(conn);
                // The DAO gets the same connection and transaction, and the provider is assigned
                // to it as well, because the DAO reaches the database through these objects.
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn, tran);
                dao.DBProvider = dbProvider;
                dao.CreateMetadataTable(metadataFile, tableName, allowMultiplePages);
                dbProvider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// This and the following DAO wrappers up to FindProcessToAdjust take a fresh connection
        /// from GetProvider and begin no transaction here. The using block disposes the connection
        /// once the DAO call returns or throws.
        /// </summary>
        public void AlterMetadataTable(string metadataFile, ColdMetadataVO alterMetadata)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.AlterMetadataTable(metadataFile, alterMetadata);
            }
        }

        public void DropMetadataTable(string tableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.DropMetadataTable(tableName);
            }
        }

        /// <summary>
        /// The result is returned from inside the using block, so the connection is disposed only
        /// after the DAO has produced the count.
        /// </summary>
        public int CountMetadataRows(string tablename)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                return dao.CountMetadataRows(tablename);
            }
        }

        public void CreateBasicDBStructure()
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.CreateBasicDBStructure();
            }
        }

        public void CreateEventTable(string coldTableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.CreateEventTable(coldTableName);
            }
        }

        public void CreateNullifyTable(string coldTableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.CreateNullifyTable(coldTableName);
            }
        }

        /// <summary>
        /// Returns the text that the DAO builds for the nullify table, for callers that need the
        /// script rather than the table itself.
        /// </summary>
        public string CreateNullifyTableScript(string coldTableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                return dao.CreateNullifyTableScript(coldTableName);
            }
        }

        public void CreateDeliveryReceiptTable(string coldTableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                dao.CreateDeliveryReceiptTable(coldTableName);
            }
        }

        /// <summary>
        /// Same as CreateNullifyTableScript, but for the delivery receipt table.
        /// </summary>
        public string CreateDeliveryReceiptTableScript(string coldTableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                return dao.CreateDeliveryReceiptTableScript(coldTableName);
            }
        }

        /// <summary>
        /// Compares the given field definitions with the existing table and returns whatever list
        /// of messages the DAO builds. The result is passed through unchanged.
        /// </summary>
        public List<string> CheckMetadataCompatibility(List<ColdFieldVO> metaFields, string tableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                return dao.CheckMetadataCompatibility(metaFields, tableName);
            }
        }

        /// <summary>
        /// Looks up stored XML by access key on the provider chosen from ConnectionData.
        /// </summary>
        public string FindCTeXml(string accessKey)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                return dao.FindCTeXml(accessKey);
            }
        }

        public DataTable FindProcessToAdjust(string tableName, int initialIndex)
        {
            // The empty table is only a starting value; when the DAO call returns, its result
            // replaces it. An exception propagates, so the empty table is never returned in that
            // case.
            DataTable reslt = new DataTable();
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn);
                dao.DBProvider = dbProvider;
                reslt = dao.FindProcessToAdjust(tableName, initialIndex);
            }

            return reslt;
        }

        public byte[] GetPDFFromWebService(string serviceUrl, int connectionId, string accessKey)
        {
            // A new web service proxy is created on every call, pointed at the URL passed in, so
            // no proxy state is kept between calls.
            ColdWebService wsCold = new ColdWebService();
            wsCold.Url = serviceUrl;
            // 600000 ms is 10 minutes, which leaves time for large PDF responses.
            wsCold.Timeout = 600000; //Timeout em 10 minutos

            return wsCold.GetPDFFiles(connectionId, accessKey);
        }

        /// <summary>
        /// Updates one field of the row whose key field equals keyValue. The update runs in its own
        /// transaction, committed only if the DAO returns.
        /// </summary>
        public void UpdateField(ColdFieldVO field, object value, string tableName, ColdFieldVO keyField, object keyValue)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                dbProvider.OpenConnection(conn);

                IDbTransaction tran = dbProvider.BeginTransaction(conn);

                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn, tran);
                dao.DBProvider = dbProvider;

                dao.UpdateField(field, value, tableName, keyField, keyValue);

                dbProvider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Applies a batch of CTe status changes inside one transaction on one connection. The
        /// caller's dictionaries collect the outcome: files still waiting for their authorization
        /// go to updatePending, and files whose update threw go to filesToUnprocess. A failure on
        /// one document is logged and does not stop the others, and the commit at the end keeps
        /// every update that succeeded.
        /// </summary>
        public void UpdateStatusCTe(ColdConnectionVO coldConnection, List<InsertProcessVO> toProcess, 
            IDictionary<string, string> filesToUnprocess, IDictionary<string, UpdatePending> updatePending)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            IProvider dbProvider = GetProvider();

            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                logger.Debug("Abrindo conexão com o banco.");
                dbProvider.OpenConnection(conn);

                // One transaction covers the whole loop, so all successful updates become visible
                // together at the single commit below.
                IDbTransaction tran = dbProvider.BeginTransaction(conn);

                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn, tran);
                dao.DBProvider = dbProvider;

                foreach (var documentState in toProcess)
                {
                    logger.Debug("Iniciando processamento de arquivo: " + documentState.FileName);

                    try
                    {
                        // A positive count means at least one row took the new status. Zero means
                        // the document the update targets is not in the table yet.
                        int returnValue = dao.UpdateStatusCTe(documentState.IdeId, coldConnection.tablename, documentState.RefAccessKey, documentState.Status);

                        if (returnValue > 0)
                        {
                            logger.Debug("Documento inserido no banco: " + documentState.FileName);

                            // Log messages and the delete permission are only recorded when the
                            // document has both a log id and a process id. Either id being zero or
                            // negative skips this step, but the status update itself still counts.
                            if (documentState.LogDocId > 0 && documentState.ProcessId > 0)
                            {
                                // Definindo messages relacionadas a status a serem atualizadas no log
                                Messages messageType = (documentState.Status == (int)ColdDocumentStatus.Authorized)
                                    ? Messages.Authorized
                                    : Messages.Denied;

                                // Only the Authorized status maps to Messages.Authorized; every
                                // other status value is logged as Denied.
                                MessagesManager.InsertLogMessage(documentState.ProcessId, documentState.LogDocId, messageType, StatusMessages.Informativo);
                                // The log document is marked as deletable only after its status
                                // has been written.
                                _logDocumentService.SetAllowDelete(documentState.LogDocId, true);
                            }
                        }
                        else
                        {
                            // The pending entry is keyed by the full path from Directory and
                            // FileName, so a file seen twice replaces its earlier entry instead of
                            // adding a duplicate.
                            UpdatePending pending = new UpdatePending();
                            pending.FullName = Path.Combine(documentState.Directory, documentState.FileName);
                            updatePending[pending.FullName] = pending;

                            logger.InfoFormat("Autorização para o Documento {0} ainda não foi inserida. Movendo documento para a lista de pendências.", documentState.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is caught per document, so the loop goes on with the next
                        // one.
                        logger.ErrorFormat("Não foi possível atualizar o status do CTe para do arquivo: {0}. Erro reportado: {1}", documentState.FileName, ex.Message);
                        logger.Info(ex.StackTrace);

                        // Unlike updatePending, this dictionary is keyed by the bare file name,
                        // with the name also used as the value.
                        filesToUnprocess[documentState.FileName] = documentState.FileName;
                    }

                }

                logger.Debug("Confirmando inserções (Commit).");
                // Reached after the whole batch, so successful updates are committed even when
                // some documents failed above. An exception outside the per-document try, such as
                // one from opening the connection, skips the commit.
                dbProvider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Links ide_id to ide_id_related in the given table, in a transaction of its own.
        /// </summary>
        public void UpdateRelatedDocument(string ide_id, string ide_id_related, string tableName)
        {
            IProvider dbProvider = GetProvider();
            using (IDbConnection conn = dbProvider.CreateConnection())
            {
                dbProvider.OpenConnection(conn);

                IDbTransaction tran = dbProvider.BeginTransaction(conn);

                IColdDAO dao = (IColdDAO)dbProvider.GetDAO(JalvaTec.Services.DAO.DAOConst.ColdDAO, conn, tran);
                dao.DBProvider = dbProvider;
                dao.UpdateRelatedDocument(ide_id, ide_id_related, tableName);

                dbProvider.CommitTransaction(tran);
            }
        }

        #endregion

        #region IProcessService Members

        /// <summary>
        /// When set, every DAO call in this class goes to the database described here instead of
        /// the shared default provider.
        /// </summary>
        public ColdConnectionVO ConnectionData { get; set; }

        /// <summary>
        /// When non-empty, the file writers use this directory and skip the registry lookup.
        /// </summary>
        public string WorkPath { get; set; }

        /// <summary>
        /// With ConnectionData null, or when no provider comes back for its providerKind, this
        /// returns the shared DatabaseContext provider. Otherwise it returns a new provider whose
        /// connection string comes from ConnectionData.databaseConnection.
        /// </summary>
        private IProvider GetProvider()
        {
            IProvider providerNew;
            // The cast to DataBaseProvider is needed to set StringConnection. A provider of
            // another type makes the cast throw InvalidCastException.
            DataBaseProvider provider =
                ConnectionData == null ? null : (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(ConnectionData.providerKind);

            if (provider == null)
            {
                providerNew = DatabaseContext.Instance.Provider;
            }
            else
            {
                // The connection string is set on the new instance only, so the shared default
                // provider is left unchanged.
                provider.StringConnection = ConnectionData.databaseConnection;
                providerNew = (IProvider)provider;
            }

            return providerNew;
        }

        /// <summary>
        /// Retorna o valor conteúdo de registro identificador da entrada
        /// </summary>
        /// <param name="xmlDataDocument">XML com informações da entrada</param>
        /// <returns>Conteúdo do registro identificador da entrada</returns>
        public string GetIdentifierFieldValue(string xmlDataDocument)
        {
            // Stays empty when no Groups node, or no register with a value, is found.
            string retorno = "";

            XmlDocument x = new XmlDocument();
            x.LoadXml(xmlDataDocument);

            XmlElement rootNode = x.DocumentElement;

            // Path walked: root, then the first Groups child, then only that node's first child,
            // which must be Formulary, then its first XMLBody, then each register inside it.
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name == "Groups")
                {
                    foreach (XmlNode formNode in node)
                    {
                        if (formNode.Name == "Formulary")
                        {
                            foreach (XmlNode itemNode in formNode.ChildNodes)
                            {
                                if (itemNode.Name == "XMLBody")
                                {
                                    foreach (XmlNode registerNode in itemNode.ChildNodes)
                                    {
                                        if (registerNode.Name == "register")
                                        {
                                            bool found = false;
                                            foreach (XmlNode attNode in registerNode.ChildNodes)
                                            {
                                                if (attNode.Name == "identify")
                                                {
                                                    // Convert.ToBoolean accepts only true or false text,
                                                    // in any case; other text throws FormatException. A
                                                    // missing text child throws on FirstChild.Value.
                                                    found = Convert.ToBoolean(attNode.FirstChild.Value);
                                                }
                                                else if (attNode.Name == "value")
                                                {
                                                    // Kept across registers. If no register is flagged,
                                                    // the method ends by returning the value of the last
                                                    // register that had one.
                                                    retorno = attNode.FirstChild.Value;
                                                }
                                            }

                                            // Checked only after all children of the register are
                                            // read, so identify may come before or after value.
                                            // For example, register(value 123, identify true)
                                            // returns "123".
                                            if (found)
                                            {
                                                return retorno;
                                            }
                                        }
                                    }

                                    // Stops after the first XMLBody, so later XMLBody siblings are
                                    // never searched.
                                    break;
                                }
                            }
                        }

                        // Sits outside the Formulary check, so only the first child of Groups is
                        // examined, whatever its name.
                        break;
                    }

                    // Only the first Groups node under the root is used.
                    break;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Retorna o nome do campo identificador da entrada
        /// </summary>
        /// <param name="xmlDataDocument">XML com informações da entrada</param>
        /// <returns>Nome do registro identificador da entrada</returns>
        public string GetIdentifierFieldName(string xmlDataDocument)
        {
            // Follows the same walk as GetIdentifierFieldValue, but collects the attribute
            // element, which holds the field name, instead of value.
            string retorno = "";

            XmlDocument x = new XmlDocument();
            x.LoadXml(xmlDataDocument);

            XmlElement rootNode = x.DocumentElement;

            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name == "Groups")
                {
                    foreach (XmlNode formNode in node)
                    {
                        if (formNode.Name == "Formulary")
                        {
                            foreach (XmlNode itemNode in formNode.ChildNodes)
                            {
                                if (itemNode.Name == "XMLBody")
                                {
                                    foreach (XmlNode registerNode in itemNode.ChildNodes)
                                    {
                                        if (registerNode.Name == "register")
                                        {
                                            bool found = false;
                                            foreach (XmlNode attNode in registerNode.ChildNodes)
                                            {
                                                if (attNode.Name == "identify")
                                                {
                                                    found = Convert.ToBoolean(attNode.FirstChild.Value);
                                                }
                                                else if (attNode.Name == "attribute")
                                                {
                                                    // As in GetIdentifierFieldValue, this survives into
                                                    // the next register. With no flagged register, the
                                                    // last attribute read is returned.
                                                    retorno = attNode.FirstChild.Value;
                                                }
                                            }

                                            if (found)
                                            {
                                                // For register(attribute CNPJ, identify true), the
                                                // result is "CNPJ".
                                                return retorno;
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        break;
                    }

                    break;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Retorna a chave de acesso do documento
        /// </summary>
        /// <param name="xmlAuthorization">Xml de Autorização da entrada</param>
        /// <param name="xmlDocument">XML do documento</param>
        /// <returns>Chave de acesso do documento</returns>
        public string GetAccessKeyValue(string xmlAuthorization, string xmlDocument)
        {
            // Keys for NFe and MDFe go to chave and CTe keys go to chaveCTe. The result prefers
            // chave whenever it is non-empty.
            XmlManipulation xml;
            string chave = string.Empty;
            string chaveCTe = string.Empty;

            if (!string.IsNullOrEmpty(xmlAuthorization))
            {
                xml = new XmlManipulation(xmlAuthorization);
                // The authorization XML is searched first, in the order chNFe, chMDFe, then chCTe.
                // Only the last of these fills chaveCTe.
                if (HelperXml.TagIsValid(xmlAuthorization, "chNFe"))
                    chave = xml.TagSeek("chNFe");
                else if (HelperXml.TagIsValid(xmlAuthorization, "chMDFe"))
                    chave = xml.TagSeek("chMDFe");
                else
                    chaveCTe = xml.TagSeek("chCTe");

                // Falls back to the document XML only when the authorization tags produced no key
                // at all.
                if (string.IsNullOrWhiteSpace(chaveCTe) && string.IsNullOrWhiteSpace(chave))
                {
                    xml = new XmlManipulation(xmlDocument);
                    // In the document, key tags are tried before the Id attribute of infMDFe,
                    // infNFe or infCte. The trailing space in the search text means an element
                    // only matches when it has attributes.
                    if (HelperXml.TagIsValid(xmlDocument, "chNFe"))
                        chave = xml.TagSeek("chNFe");
                    else if (HelperXml.TagIsValid(xmlDocument, "chMDFe"))
                        chave = xml.TagSeek("chMDFe");
                    else if (xmlDocument.IndexOf("<infMDFe ") != -1)
                        chave = xml.TagSeekAttribute(xmlDocument, "infMDFe", "Id");
                    else if (xmlDocument.IndexOf("<infNFe ") != -1)
                        chave = xml.TagSeekAttribute(xmlDocument, "infNFe", "Id");
                    else
                        chaveCTe = xml.TagSeekAttribute(xmlDocument, "infCte", "Id");
                }
            }
            else
            {
                // Without authorization XML, only the Id attributes are read, with infNFe checked
                // before infMDFe and infCte as the last choice.
                xml = new XmlManipulation(xmlDocument);
                if (xmlDocument.IndexOf("<infNFe ") != -1)
                    chave = xml.TagSeekAttribute(xmlDocument, "infNFe", "Id");
                else if (xmlDocument.IndexOf("<infMDFe ") != -1)
                    chave = xml.TagSeekAttribute(xmlDocument, "infMDFe", "Id");
                else
                    chaveCTe = xml.TagSeekAttribute(xmlDocument, "infCte", "Id");
            }

            // For an NFe, chave is set and returned. If neither chave nor chaveCTe is set, the
            // empty chaveCTe is returned.
            var returnValue = string.IsNullOrEmpty(chave) ? chaveCTe : chave;
            xml = null;
            return returnValue;
        }

        /// <summary>
        /// Verifica se é possível inserir uma entrada do tipo Coldentry a partir de uma relação de metadados dessa entrada.
        /// Esse método retorna true apenas se nenhum metadado não possuir violações.
        /// </summary>
        public bool IsValid(List<ColdMetadataValidateDetailVO> details)
        {
            // An empty list has no violations, so it returns true. The first result other than
            // None (no error) ends the check with false.
            foreach (var detail in details)
            {
                if (detail.Kind != MetadataError.None)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Cria arquivo txt para geração de documento como: CTe, NFe, MDF-e.
        /// </summary>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="xmlAuthorization">Xml de Autorização da entrada</param>
        /// <param name="xmlDocument">XML do documento compactado em BASE64</param>
        /// <param name="xmlData">XML com as informações da entrada</param>
        public string CreateSendProcessFile(int connectionId, string xmlAuthorization, string xmlDocument, string xmlData, string xmlAdditionalData, out string documentKey,
            long logDocId, long processId, bool isForbidden)
        {
            // Registry.Read falls back to an empty string, so a missing registry value reaches the
            // empty-directory check below rather than failing here.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            // The directory length plus the fixed file name size must stay within 255 characters.
            // For example, a directory of 230 characters is rejected whenever FileNameSize is
            // larger than 25. Here that case throws BusinessException.
            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";

                throw new BusinessException(message);
            }

            // documentKey is assigned before the file is written, so the caller gets the key even
            // if a later step throws.
            documentKey = GetAccessKeyValue(xmlAuthorization, xmlDocument); ;
            /****
             * Iniciando criação do conteúdo do arquivo
             ****/
            StringBuilder content = new StringBuilder();
            // File layout: each field is preceded by the BeginDataConst marker, in the order
            // connection id, document XML, entry data, additional data, authorization XML, log
            // document id, process id. Whatever parses these files depends on that order.
            content.Append(ColdManager.BeginDataConst);
            content.Append(connectionId);
            content.Append(ColdManager.BeginDataConst);
            content.Append(xmlDocument);
            content.Append(ColdManager.BeginDataConst);
            content.Append(xmlData);
            content.Append(ColdManager.BeginDataConst);
            // A null or empty additional-data value leaves an empty field between two markers, so
            // the field count stays the same.
            content.Append(string.IsNullOrEmpty(xmlAdditionalData) ? string.Empty : xmlAdditionalData);
            content.Append(ColdManager.BeginDataConst);
            content.Append(xmlAuthorization);
            content.Append(ColdManager.BeginDataConst);
            content.Append(logDocId);
            content.Append(ColdManager.BeginDataConst);
            content.Append(processId);

            // The file content is complete at this point; everything after this only decides where
            // it is written.
            string contentString = content.ToString();

            content = null;
            /****
             * Fim
             ****/
            string fileId;
            // The GUID is generated under the shared stateObject lock, so id generation is
            // serialized across threads of this instance.
            lock (stateObject)
            {
                fileId = Guid.NewGuid().ToString();
            }
            /****
            * Iniciando escrita do arquivo
            ****/
            if (string.IsNullOrEmpty(pathDir))
            {
                // Raised when both WorkPath and the registry value are empty. The content has
                // already been built at this point, but no file has been written.
                throw new System.Exception("Não foi possível encontrar a chave de registro: " + ColdManager.ColdFileDirectoryRegistry + "\\" + ColdManager.ColdFileDirectoryPath);
            }

            // Creates the directory on first use, so a configured directory that does not exist
            // yet does not stop the write.
            if (!Directory.Exists(pathDir))
                Directory.CreateDirectory(pathDir);

            // Ensures the directory ends in a separator, because ColdManager.ColdFileFormat
            // receives it as a plain string argument.
            if (!pathDir.EndsWith("\\"))
                pathDir += "\\";

            // D8 pads the connection id to eight digits; for example, 42 becomes 00000042. The
            // last argument tags the file as aut, or as den when isForbidden is true.
            string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, documentKey, !isForbidden ? "aut" : "den");
            // Content is written under the .tmp name first, then renamed to .txt, so the .txt name
            // appears only after the whole file is on disk.
            File.WriteAllText(fileName, contentString, Encoding.UTF8);
            /****
             * Fim
             ****/
            File.Move(fileName, fileName.Replace(".tmp", ".txt"));

            // The returned path is the renamed .txt path, not the .tmp path that was written.
            return fileName.Replace(".tmp", ".txt");
        }

        /// <summary>
        /// Cria arquivo txt para geração de documento forms.
        /// </summary>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="xmlData">XML com as informações da entrada</param>
        public string CreateFormsProcessFile(int connectionId, string xmlData, out string documentKey,
            long logDocId, long processID)
        {
            // Uses the same directory choice and 255-character check as CreateSendProcessFile, and
            // also throws BusinessException on a long path.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";

                throw new BusinessException(message);
            }

            // The key for the file name is the Value of the register that
            // HelperXml.GetIdentifyRegister returns for this forms data.
            documentKey = HelperXml.GetIdentifyRegister(xmlData, true, TorrelioJobType.Forms).Value;
            /****
             * Iniciando criação do conteúdo do arquivo
             ****/
            StringBuilder content = new StringBuilder();
            // Layout: marker, connection id, marker, entry data, marker, log document id, marker,
            // process id.
            content.Append(ColdManager.BeginDataConst);
            content.Append(connectionId);
            content.Append(ColdManager.BeginDataConst);
            content.Append(xmlData);
            content.Append(ColdManager.BeginDataConst);
            content.Append(logDocId);
            content.Append(ColdManager.BeginDataConst);
            content.Append(processID);

            string contentString = content.ToString();

            content = null;
            /****
             * Fim
             ****/
            string fileId;
            lock (stateObject)
            {
                fileId = Guid.NewGuid().ToString();
            }
            /****
            * Iniciando escrita do arquivo
            ****/
            if (string.IsNullOrEmpty(pathDir))
            {
                throw new System.Exception("Não foi possível encontrar a chave de registro: " + ColdManager.ColdFileDirectoryRegistry + "\\" + ColdManager.ColdFileDirectoryPath);
            }

            if (!Directory.Exists(pathDir))
                Directory.CreateDirectory(pathDir);

            if (!pathDir.EndsWith("\\"))
                pathDir += "\\";

            // Tagged frm; apart from the tag, the file name is built the same way as in
            // CreateSendProcessFile.
            string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, documentKey, "frm");

            File.WriteAllText(fileName, contentString, Encoding.UTF8);
            /****
             * Fim
             ****/
            File.Move(fileName, fileName.Replace(".tmp", ".txt"));

            return fileName.Replace(".tmp", ".txt");
        }

        /// <summary>
        /// Cria arquivo txt para atualizar os status dos documentos CTe.
        /// </summary>
        /// <param name="ide_id">Identificação do documento</param>
        /// <param name="accessKey">Chave de acesso do documento</param>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="status">Novo status do documento</param>        
        public string CreateUpdateCteFile(string ide_id, string accessKey, int connectionId,
            int status, long logDocId, long processId)
        {
            // Unlike the two writers above, the failure paths here do not throw. A long path or a
            // missing directory is written to the event viewer, and an empty string is returned.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                // Only the event viewer entry records this case; the caller sees an empty return
                // value.
                uUtil.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                /****
                * Iniciando criação do conteúdo do arquivo
                ****/
                StringBuilder content = new StringBuilder();
                // Layout: marker, connection id, marker, ide_id, marker, access key, marker,
                // status as a number, marker, log document id, marker, process id.
                content.Append(ColdManager.BeginDataConst);
                content.Append(connectionId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(ide_id);
                content.Append(ColdManager.BeginDataConst);
                content.Append(accessKey);
                content.Append(ColdManager.BeginDataConst);
                content.Append(status);
                content.Append(ColdManager.BeginDataConst);
                content.Append(logDocId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(processId);

                string contentString = content.ToString();

                content = null;
                /****
                 * Fim
                 ****/
                string fileId;
                lock (stateObject)
                {
                    fileId = Guid.NewGuid().ToString();
                }
                /****
                 * Iniciando escrita do arquivo
                 ****/
                if (string.IsNullOrEmpty(pathDir))
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de atualização Cte.");
                else
                {
                    // The directory is created here as well, but only after a non-empty path has
                    // been confirmed.
                    if (!Directory.Exists(pathDir))
                        Directory.CreateDirectory(pathDir);

                    if (!pathDir.EndsWith("\\"))
                        pathDir += "\\";

                    // The file is named after ide_id rather than the access key and tagged upcte.
                    string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, ide_id, "upcte");

                    File.WriteAllText(fileName, contentString, Encoding.UTF8);
                    /****
                     * Fim
                     ****/
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));

                    return fileName.Replace(".tmp", ".txt");
                }
            }

            // Reached only when the path was too long or empty; no file exists in that case.
            return "";
        }

        /// <summary>
        /// Cria arquivo txt para atualizar os relacionamentos de documentos.
        /// </summary>
        /// <param name="ide_id">Identificação do documento</param>
        /// <param name="ide_id_related">Identificação do documento relacionado</param>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="logDocId">Identificação do documento no log</param>
        /// <param name="processId">Identificação da job de agendamento</param>        
        public string CreateUpdateRelatedFile(string ide_id, string ide_id_related, int connectionId,
            long logDocId, long processId)
        {
            // Follows the same logging-not-throwing behavior as CreateUpdateCteFile. Here the
            // empty-directory check comes before the content is built.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                uUtil.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {

                if (string.IsNullOrEmpty(pathDir))
                {
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo" +
                        " de atualização de relacionamento.");
                }
                else
                {

                    /****
                    * Iniciando criação do conteúdo do arquivo
                    ****/
                    StringBuilder content = new StringBuilder();
                    // Layout: marker, connection id, marker, ide_id, marker, ide_id_related,
                    // marker, log document id, marker, process id.
                    content.Append(ColdManager.BeginDataConst);
                    content.Append(connectionId);
                    content.Append(ColdManager.BeginDataConst);
                    content.Append(ide_id);
                    content.Append(ColdManager.BeginDataConst);
                    content.Append(ide_id_related);
                    content.Append(ColdManager.BeginDataConst);
                    content.Append(logDocId);
                    content.Append(ColdManager.BeginDataConst);
                    content.Append(processId);

                    string contentString = content.ToString();

                    content = null;
                    /****
                     * Fim
                     ****/
                    string fileId;
                    lock (stateObject)
                    {
                        fileId = Guid.NewGuid().ToString();
                    }
                    /****
                     * Iniciando escrita do arquivo
                     ****/
                    if (!Directory.Exists(pathDir))
                        Directory.CreateDirectory(pathDir);

                    if (!pathDir.EndsWith("\\"))
                        pathDir += "\\";

                    // Named after ide_id and tagged rel.
                    string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, ide_id, "rel");

                    File.WriteAllText(fileName, contentString, Encoding.UTF8);
                    /****
                     * Fim
                     ****/
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));

                    return fileName.Replace(".tmp", ".txt");
                }
            }

            // An empty string signals that no relation file was written.
            return "";
        }

        /// <summary>
        /// Cria arquivo de cancelamento de CTe
        /// </summary>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="cancelXml">Xml de cancelamento</param>
        public string CreateCancelProcessFile(int connectionId, string cancelXml, string documentKey, long logDocId, long processId)
        {
            // A long path or an empty directory is written to the event viewer and the method
            // returns an empty string.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                uUtil.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                /****
             * Iniciando criação do conteúdo do arquivo
             ****/
                StringBuilder content = new StringBuilder();
                // Layout: marker, connection id, marker, cancellation XML, marker, log document
                // id, marker, process id.
                content.Append(ColdManager.BeginDataConst);
                content.Append(connectionId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(cancelXml);
                content.Append(ColdManager.BeginDataConst);
                content.Append(logDocId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(processId);
                string contentString = content.ToString();

                content = null;
                /****
                 * Fim
                 ****/

                string fileId;

                lock (stateObject)
                {
                    fileId = Guid.NewGuid().ToString();
                }

                /****
                 * Iniciando escrita do arquivo
                 ****/
                if (string.IsNullOrEmpty(pathDir))
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de cancelamento.");
                else
                {
                    // The target directory must already exist, because this method does not create
                    // it; otherwise File.WriteAllText throws DirectoryNotFoundException.
                    if (!pathDir.EndsWith("\\"))
                        pathDir += "\\";

                    // Named with the documentKey given by the caller and tagged can.
                    string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, documentKey, "can");

                    File.WriteAllText(fileName, contentString, Encoding.UTF8);
                    /****
                     * Fim
                     ****/
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));

                    return fileName.Replace(".tmp", ".txt");
                }
            }

            return "";
        }

        /// <summary>
        /// Cria arquivo de inutilização de CTe
        /// </summary>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="inutlXml">Xml de inutilização</param>
        public string CreateInutProcessFile(int connectionId, string inutlXml, string documentKey, long logDocId, long processId)
        {
            // Same directory handling as CreateCancelProcessFile, including the requirement that
            // the directory already exists.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                uUtil.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                /****
             * Iniciando criação do conteúdo do arquivo
             ****/
                StringBuilder content = new StringBuilder();
                // Here documentKey itself opens the content, with no marker before it. After it
                // come the marker-prefixed connection id, inutilization XML, log document id and
                // process id.
                content.Append(documentKey);
                content.Append(ColdManager.BeginDataConst);
                content.Append(connectionId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(inutlXml);
                content.Append(ColdManager.BeginDataConst);
                content.Append(logDocId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(processId);
                string contentString = content.ToString();

                content = null;
                /****
                 * Fim
                 ****/

                string fileId;

                lock (stateObject)
                {
                    fileId = Guid.NewGuid().ToString();
                }

                /****
                 * Iniciando escrita do arquivo
                 ****/
                if (string.IsNullOrEmpty(pathDir))
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de inutilização.");
                else
                {
                    if (!pathDir.EndsWith("\\"))
                        pathDir += "\\";

                    // Tagged inu and named with documentKey exactly as it was passed in.
                    string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, documentKey, "inu");

                    File.WriteAllText(fileName, contentString, Encoding.UTF8);
                    /****
                     * Fim
                     ****/
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));

                    return fileName.Replace(".tmp", ".txt");
                }
            }

            // An empty string means that a long or missing path was written to the event viewer
            // and no file was written.
            return "";
        }

        /// <summary>
        /// Cria arquivo de documento extra
        /// </summary>
        /// <param name="connectionId">Identificação da conexão de saída</param>
        /// <param name="extraDocXmlData">Xml do documento extra</param>
        public string CreateExtraDocProcessFile(int connectionId, string extraDocXmlData, string documentKey, long logDocId, long processId)
        {
            // Same directory handling and event viewer reporting as CreateCancelProcessFile; the
            // directory must already exist.
            string pathDir = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();

            if (pathDir.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                uUtil.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                /****
             * Iniciando criação do conteúdo do arquivo
             ****/
                StringBuilder content = new StringBuilder();
                // Layout: marker, connection id, marker, extra document XML, marker, log document
                // id, marker, process id.
                content.Append(ColdManager.BeginDataConst);
                content.Append(connectionId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(extraDocXmlData);
                content.Append(ColdManager.BeginDataConst);
                content.Append(logDocId);
                content.Append(ColdManager.BeginDataConst);
                content.Append(processId);
                string contentString = content.ToString();

                content = null;
                /****
                 * Fim
                 ****/

                string fileId;

                lock (stateObject)
                {
                    fileId = Guid.NewGuid().ToString();
                }

                /****
                 * Iniciando escrita do arquivo
                 ****/
                if (string.IsNullOrEmpty(pathDir))
                    uUtil.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de cancelamento.");
                else
                {
                    if (!pathDir.EndsWith("\\"))
                        pathDir += "\\";

                    // Unlike the other writers, the key goes through
                    // Extension.RemoveDocumentKeyPrefix before it becomes part of the file name.
                    // The file is tagged extdoc.
                    string fileName = string.Format(ColdManager.ColdFileFormat, pathDir, connectionId.ToString("D8"), fileId, JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey), "extdoc");

                    File.WriteAllText(fileName, contentString, Encoding.UTF8);
                    /****
                     * Fim
                     ****/
                    File.Move(fileName, fileName.Replace(".tmp", ".txt"));

                    return fileName.Replace(".tmp", ".txt");
                }
            }

            // Returned when the path was too long or empty, so no extra document file exists.
            return "";
        }

        #endregion
    }
}
