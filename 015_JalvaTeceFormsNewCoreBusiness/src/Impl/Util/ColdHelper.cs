/*
 * Turns the data for each kind of document operation into a flat text record and drops it as a
 * file into a Cold work folder; it also checks that an issued document's XML agrees with its
 * companion XmlData. Every Create*File method follows the same path: pick the folder (WorkPath if
 * set, otherwise a LocalMachine registry value), reject folders too long for the file name, join
 * the fields with BeginDataConst, and draw a GUID under a static lock. It then formats the name
 * with ColdFileFormat, writes the text as UTF-8 under .tmp and renames the file to .txt. The
 * returned .txt path is the caller's handle to the record, and an empty string means nothing was
 * written. The methods differ in the fields they write, the suffix in the name, and whether a bad
 * folder throws an exception or is only logged to the Windows Event Viewer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

using JalvaTec.Framework.Win32;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.Services.Business.Cold;


namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe com métodos para geração do arquivo Cold e manipulação de informações de configuração
    /// </summary>
    public class ColdHelper : IColdHelper
    {
        /// <summary>
        /// Obtém e define o caminho de trabalho do ColdService
        /// </summary>
        public string WorkPath { get; set; }

        #region Output Arquivo Cold

        /// <summary>
        /// Salva o arquivo do evento para o post.
        /// </summary>
        /// <param name="connectionId">ConnectionId</param>
        /// <param name="eventXml">XML Evento</param>
        /// <param name="eventId">Id do Evento</param>
        /// <param name="documentKey">DocumentKey</param>
        /// <param name="tpEvento">Tipo Evento</param>
        /// <param name="nSeq">Número da Sequência</param>
        /// <returns>Caminho do arquivo para inserção no banco de dados</returns>
        public string CreateEventProcessFile(long connectionId, string eventXml, long eventId, string documentKey, EventEnum tpEvento, short nSeq, long logDocId, long processId, string extraDoc)
        {
            // WorkPath wins when set. Otherwise the registry value under ColdFileDirectoryRegistry
            // is read, and an absent value falls back to the empty default, which the empty-folder
            // check further down catches.
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdFileDirectoryRegistry, ColdFileDirectoryPath, string.Empty).ToString();
            // FileNameSize reserves 108 characters for the generated name, so a 147-character
            // folder passes (147 + 108 = 255) and a 148-character one is rejected. An empty path
            // passes this check with 0 + 108. Here the failure is logged and the method returns an
            // empty string instead of throwing.
            if (path.Length + FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                EventViewerHelper.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
                return String.Empty;
            }
            // Fields go in a fixed order, each preceded by BeginDataConst. Splitting the record on
            // that marker gives an empty first piece, then connection id, document key, event XML,
            // event id, event type, sequence, log doc id, process id and extra doc.
            StringBuilder builder = new StringBuilder();
            builder.Append(BeginDataConst);
            builder.Append(connectionId);
            builder.Append(BeginDataConst);
            builder.Append(documentKey);
            builder.Append(BeginDataConst);
            builder.Append(eventXml);
            builder.Append(BeginDataConst);
            builder.Append(eventId);
            builder.Append(BeginDataConst);
            // The event type is written as the value returned by the enum's GetHashCode, not as
            // its name.
            builder.Append(tpEvento.GetHashCode());
            builder.Append(BeginDataConst);
            builder.Append(nSeq);
            builder.Append(BeginDataConst);
            builder.Append(logDocId);
            builder.Append(BeginDataConst);
            builder.Append(processId);
            builder.Append(BeginDataConst);
            builder.Append(extraDoc);

            string content = builder.ToString();
            builder = null;
                
            string tempGuidFile;                
            // The GUID gives each record a unique file name even when the connection id and
            // document key repeat. The lock object is static, so GUID creation here is serialized
            // across instances.
            lock (_stateObject)
            {
                tempGuidFile = Guid.NewGuid().ToString();
            }

            // An empty folder is reported as a plain log entry, no file is written, and the
            // content built above is discarded.
            if (String.IsNullOrEmpty(path))
            {
                EventViewerHelper.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de evento .");
                return String.Empty;
            }

            // The trailing backslash lets ColdFileFormat place the file name directly after the
            // folder in its {0} slot.
            if (!path.EndsWith("\\")) path += "\\";            
            // With folder C:\Cold and connection id 42, the name becomes
            // C:\Cold\Document_00000042_{guid}_{documentKey}_evt.tmp; D8 pads the id to eight
            // digits. The folder must already exist, because this method writes into it without
            // creating it.
            string file = String.Format(ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, documentKey, "evt");
                
            // Cria o arquivo temporário no formato Document_{connectionId}_{guid}_{documentKey}_{*}.tmp.
            File.WriteAllText(file, content, Encoding.UTF8);

            // Faz o rename do arquivo para que ele possa ser processado.
            File.Move(file, file.Replace(".tmp", ".txt"));
            // The .tmp name does not match ColdFileSearchFormat (Document_*.txt). A reader
            // scanning with that pattern therefore sees the record only after the write has
            // finished and the rename has made it a .txt file.
            return file.Replace(".tmp", ".txt");
        }

        /// <summary>
        /// Cria o Arquivo de Processamento aprovado.
        /// </summary>
        /// <param name="connectionId">Id de Conexão</param>
        /// <param name="xmlAuthorization">XML de Autorização</param>
        /// <returns>Caminho do arquivo para inserção no banco de dados</returns>
        public string CreateSendProcessFile(long connectionId,
                                            string xmlAuthorization,
                                            string xmlDocument,
                                            string xmlData,
                                            string xmlAdditionalData,
                                            out string documentKey,
                                            long logDocId, 
                                            long processId,
                                            bool isForbidden)
        {
            // Folders are resolved the same way as for event files, but this method throws on a
            // folder that is too long or missing instead of logging.
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdFileDirectoryRegistry, ColdFileDirectoryPath, string.Empty).ToString();

            if (path.Length + FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                throw new JalvaTec.eForms.VO.BusinessException(message);
            }

            // The out documentKey is derived from the authorization and document XML before any
            // file is written, and it also becomes the fourth part of the file name.
            documentKey = JalvaTec.eForms.Services.Util.DocKeyHelper.GetAccessKeyValue(xmlAuthorization, xmlDocument);

            // After the leading separator, the record holds connection id, document XML, XmlData,
            // additional data, authorization XML, log doc id and process id.
            StringBuilder builder = new StringBuilder();
            builder.Append(BeginDataConst);
            builder.Append(connectionId);
            builder.Append(BeginDataConst);
            builder.Append(xmlDocument);
            builder.Append(BeginDataConst);
            builder.Append(xmlData);
            builder.Append(BeginDataConst);
            // This field is always present and is empty when there is no additional data, so the
            // positions of the later fields do not shift.
            builder.Append(String.IsNullOrEmpty(xmlAdditionalData) ? string.Empty : xmlAdditionalData);
            builder.Append(BeginDataConst);
            builder.Append(xmlAuthorization);
            builder.Append(BeginDataConst);
            builder.Append(logDocId);
            builder.Append(BeginDataConst);
            builder.Append(processId);

            string content = builder.ToString();
            builder = null;

            string tempGuidFile;
            lock (_stateObject)
            {
                tempGuidFile = System.Guid.NewGuid().ToString();
            }

            // A missing folder is fatal here, and the exception names the registry key and value
            // that should hold it.
            if (String.IsNullOrEmpty(path))
            {
                throw new Exception("Não foi possível encontrar a chave de registro: " + ColdFileDirectoryRegistry + "\\" + ColdFileDirectoryPath);
            }


            // The folder is created on demand, so only an unset setting stops the write, not an
            // absent directory.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            if (!path.EndsWith("\\")) path += "\\";
            // The suffix marks the outcome: aut for an authorized document, den when isForbidden
            // is true.
            string file = String.Format(ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, documentKey, !isForbidden ? "aut" : "den");

            // Cria o arquivo temporário no formato Document_{connectionId}_{guid}_{documentKey}_{*}.tmp.
            File.WriteAllText(file, content, Encoding.UTF8);
            // Faz o rename do arquivo para que ele possa ser processado.
            File.Move(file, file.Replace(".tmp", ".txt"));
            return file.Replace(".tmp", ".txt");
        }

        /// <summary>
        /// Cria o arquivo necessário para atualizar os relacionamentos dos documentos.
        /// </summary>
        /// <param name="ide_id">Id Documento</param>
        /// <param name="ide_id_related">Id Documento Relacionado</param>
        /// <param name="connectionId">Id de Conexão</param>
        /// <returns>Nome completo do arquivo criado e o conteúdo</returns>
        public string CreateUpdateRelatedFile(string ide_id, string ide_id_related, long connectionId, long logDocId, long processId)
        {
            // This method reads the registry location, size and format constants from ColdManager,
            // not from this class's own fields, so changing the fields below does not affect it.
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();
            // On an overlong folder the error is logged and control falls through to the final
            // return of an empty string.
            if (path.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                EventViewerHelper.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                if (String.IsNullOrEmpty(path)) EventViewerHelper.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de atualização de relacionamento.");
                else
                {
                    // The record holds connection id, document id, related document id, log doc id
                    // and process id, each after the separator.
                    StringBuilder builder = new StringBuilder();
                    builder.Append(ColdManager.BeginDataConst);
                    builder.Append(connectionId);
                    builder.Append(ColdManager.BeginDataConst);
                    builder.Append(ide_id);
                    builder.Append(ColdManager.BeginDataConst);
                    builder.Append(ide_id_related);
                    builder.Append(ColdManager.BeginDataConst);
                    builder.Append(logDocId);
                    builder.Append(ColdManager.BeginDataConst);
                    builder.Append(processId);

                    string content = builder.ToString();
                    builder = null;

                    string tempGuidFile;
                    lock (_stateObject)
                    {
                        tempGuidFile = System.Guid.NewGuid().ToString();
                    }

                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                    if (!path.EndsWith("\\")) path += "\\";

                    // The document id fills the key slot in the name, and rel is the suffix.
                    string file = String.Format(ColdManager.ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, ide_id, "rel");

                    // Cria o arquivo temporário no formato Document_{connectionId}_{guid}_{documentKey}_{*}.tmp.
                    File.WriteAllText(file, content, Encoding.UTF8);
                    // Faz o rename do arquivo para que ele possa ser processado.
                    File.Move(file, file.Replace(".tmp", ".txt"));
                    return file.Replace(".tmp", ".txt");
                }
            }
            // Reached only when no file was written.
            return "";
        }

        /// <summary>
        /// Cria o arquivo necessário para atualizar Id documento e Access Key do CTe automaticamente.
        /// </summary>
        /// <param name="ide_id">Id antigo</param>
        /// <param name="accessKey">Chave de acesso</param>
        /// <param name="connectionId">Id da conexão</param>
        /// <returns>Nome completo do arquivo criado</returns>
        public string CreateUpdateCteFile(string ide_id, string accessKey, long connectionId, int status, long logDocId, long processId)
        {
            // Follows the same steps as the related-documents file. The record carries connection
            // id, old document id, access key, status, log doc id and process id.
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();
            if (path.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                EventViewerHelper.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(connectionId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(ide_id);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(accessKey);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(status);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(logDocId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(processId);

                string content = builder.ToString();
                builder = null;

                string tempGuidFile;
                // Locks on stateObject, a different static object from the one the other methods
                // lock on.
                lock (stateObject)
                {
                    tempGuidFile = Guid.NewGuid().ToString();
                }

                // An empty folder is only logged, and the method then returns an empty string.
                if (String.IsNullOrEmpty(path)) EventViewerHelper.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de atualização Cte.");
                else
                {
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                    if (!path.EndsWith("\\")) path += "\\";

                    // Example name: Document_00000042_{guid}_{ide_id}_upcte.tmp in the resolved
                    // folder.
                    string file = String.Format(ColdManager.ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, ide_id, "upcte");

                    // Cria o arquivo temporário no formato Document_{connectionId}_{guid}_{ide_id}_{*}.tmp.
                    File.WriteAllText(file, content, Encoding.UTF8);

                    // Faz o rename do arquivo para que ele possa ser processado.
                    File.Move(file, file.Replace(".tmp", ".txt"));
                    return file.Replace(".tmp", ".txt");
                }
            }
            return "";
        }

        /// <summary>
        /// Verifica se o documento é válido
        /// </summary>
        public bool IsValidDocument(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage)
        {
            // Delegates to the six-argument overload with isEntryDocument set to false.
            return IsValidDocument(xmlDocument, xmlData, autXml, xmlDadosAdic, out errorMessage, false);
        }

        /// <summary>
        /// Verifica se o documento é válido
        /// </summary>
        public bool IsValidDocument(string xmlDocument, string xmlData, string autXml, string xmlDadosAdic, out string errorMessage, bool isEntryDocument)
        {
            // Parsing happens before any check, so malformed or null document XML throws instead
            // of producing a validation message.
            XDocument xmlNode = XDocument.Parse(xmlDocument);
            // Any document without CTe or MDFe opening-tag text follows the NF-e rules, which also
            // choose the date attribute and emission-date lookup used below.
            bool isNfe = !xmlDocument.Contains("<CTe ") && !xmlDocument.Contains("<MDFe ");
            // Each failed check appends a newline plus a message, so the result lists every
            // problem found and starts with a newline. Success leaves the message empty.
            errorMessage = string.Empty;

            // Only text containing one of these three opening tags is checked; any other XML
            // returns true with an empty message. Each tag test includes a trailing space, so a
            // tag written without attributes does not match.
            if (xmlDocument.Contains("<CTe ") || xmlDocument.Contains("<NFe ") || xmlDocument.Contains("<MDFe "))
            {
                // A signature counts as present if either Signature or X509Certificate appears
                // anywhere in the text.
                if (!xmlDocument.Contains("Signature") && !xmlDocument.Contains("X509Certificate"))
                    errorMessage += Environment.NewLine + "Documento sem assinatura.";

                if (string.IsNullOrEmpty(autXml))
                    errorMessage += Environment.NewLine + "Xml de autorização vazio.";

                if (string.IsNullOrEmpty(xmlData))
                    errorMessage += Environment.NewLine + "XmlData vazio.";
                // Null XmlData has already been reported above. Turning it into an empty string
                // lets the Contains checks below run on it.
                xmlData = xmlData ?? string.Empty;

                // Only tpEmis codes 1 and 3 for NF-e, and code 1 for the other types, lead to the
                // protocol check below.
                string current_tpEmis = xmlNode.FindElement("tpEmis").ValueOrDefault();
                if (isNfe)
                {
                    // For NF-e, codes 1 and 3 require an IDE_NPROT entry in XmlData; other codes
                    // skip the protocol test.
                    if (current_tpEmis == "1" || current_tpEmis == "3") // Emissão normal ou FS-DA
                    {
                        // Caso seja FS-DA, deve ter IDE_NPROT = Código de registro do EPEC.
                        if (!xmlData.Contains("IDE_NPROT"))
                            errorMessage += Environment.NewLine + "Documento sem protocolo de autorização.";
                    }
                }
                else
                {
                    if (current_tpEmis == "1")
                    {
                        // For CT-e and MDF-e with code 1, the protocol counts as missing only when
                        // neither PROTCTE_INFPROT_NPROT nor PROTMDFE_INFPROT_NPROT appears, so
                        // either one satisfies the check.
                        if (!xmlData.Contains("PROTCTE_INFPROT_NPROT") && current_tpEmis == "1" && (!xmlData.Contains("PROTMDFE_INFPROT_NPROT")))
                            errorMessage += Environment.NewLine + "Documento sem protocolo de autorização.";
                    }
                }

                // The date and key comparisons need XmlData, so an empty one leaves only the
                // messages gathered so far.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    string xmlDate = _xmlHelper.GetValueFromXmlDataAttribute(xmlData, isNfe ? "IDE_DEMI" : "IDE_DHEMI");
                    string docDate = _xmlHelper.GetStringEmissionDate(xmlDocument, isNfe);
               
                    // Without an emission date in XmlData, the method stops here, skips the date
                    // and key comparisons, and returns false because the message is now set.
                    if (string.IsNullOrEmpty(xmlDate))
                    {
                        errorMessage += Environment.NewLine + "XmlData sem Data de emissão.";
                        return string.IsNullOrEmpty(errorMessage);
                    }
                    try
                    {
                        // Each date string picks its own culture: text containing AM or PM is
                        // parsed as en_US, anything else as pt_BR, so the two sides may use
                        // different formats.
                        var enUs_or_ptBR = xmlDate.Contains("AM") || xmlDate.Contains("PM") ? DataServices.XmlData.Masks.MaskManager.en_US : DataServices.XmlData.Masks.MaskManager.pt_BR;
                        var enUs_or_ptBR2 = docDate.Contains("AM") || docDate.Contains("PM") ? DataServices.XmlData.Masks.MaskManager.en_US : DataServices.XmlData.Masks.MaskManager.pt_BR;

                        // Both dates keep only the calendar day and are turned back into text the
                        // same way, so times of day are ignored and equal days give equal strings.
                        xmlDate = Convert.ToDateTime(xmlDate, enUs_or_ptBR).Date.ToString();
                        docDate = Convert.ToDateTime(docDate, enUs_or_ptBR2).Date.ToString();

                        if (xmlDate != docDate)
                        {
                            errorMessage += Environment.NewLine + "Data de emissão do documento diverge da data do xmldata.";
                        }
                    }
                    catch
                    {
                        // A parse failure on either date is recorded as a format error instead of
                        // propagating, and the key check below still runs.
                        errorMessage += Environment.NewLine + "Data de emissão do documento ou data do xmldata está(ão) em um formato inválido.";
                    }

                    // The info element name follows the same opening-tag tests as above, with NFe
                    // tried first.
                    string nodeName = string.Empty;
                    if (xmlDocument.Contains("<NFe ")) nodeName = "infNFe";
                    else if (xmlDocument.Contains("<CTe ")) nodeName = "infCte";
                    else if (xmlDocument.Contains("<MDFe ")) nodeName = "infMDFe";

                    // The Id attribute of that element must equal the IDE_ID value in XmlData
                    // exactly, compared as text.
                    if (xmlNode.FindElement(nodeName).Attribute("Id").ValueOrDefault() != _xmlHelper.GetValueFromXmlDataAttribute(xmlData, "IDE_ID"))
                        errorMessage += Environment.NewLine + "Chave de acesso do documento diverge da chave de acesso do xmldata.";
                }
            }
            // Returns true only when no check appended a message.
            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Writes an extra-document record with connection id, extra-document XmlData, log doc id
        /// and process id, and uses the suffix extdoc.
        /// </summary>
        public string CreateExtraDocProcessFile(long connectionId, string extraDocXmlData, string documentKey, long logDocId, long processId)
        {
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();
            if (path.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                EventViewerHelper.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(connectionId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(extraDocXmlData);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(logDocId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(processId);

                string content = builder.ToString();
                builder = null;

                string tempGuidFile;
                lock (_stateObject)
                {
                    tempGuidFile = Guid.NewGuid().ToString();
                }

                if (String.IsNullOrEmpty(path)) EventViewerHelper.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de cancelamento.");
                else
                {
                    // The folder must already exist, because this method writes into it without
                    // creating it.
                    if (!path.EndsWith("\\")) path += "\\";

                    // The document key goes into the name after RemoveDocumentKeyPrefix has
                    // stripped its prefix.
                    string file = string.Format(ColdManager.ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, Extension.RemoveDocumentKeyPrefix(documentKey), "extdoc");
                    File.WriteAllText(file, content, Encoding.UTF8);
                    File.Move(file, file.Replace(".tmp", ".txt"));
                    return file.Replace(".tmp", ".txt");
                }
            }
            return "";
        }

        /// <summary>
        /// Writes a nullification record with the suffix inu. As with the extra-document file, the
        /// folder must already exist, and the key in the name has its prefix removed.
        /// </summary>
        public string CreateNullifyProcessFile(long connectionId, string inutlXml, string documentKey, long logDocId, long processId)
        {
            string path = !string.IsNullOrEmpty(WorkPath) ? WorkPath : Registry.Read(RegistryRoot.LocalMachine, ColdManager.ColdFileDirectoryRegistry, ColdManager.ColdFileDirectoryPath, string.Empty).ToString();
            if (path.Length + ColdManager.FileNameSize > 255)
            {
                string message = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
                EventViewerHelper.WriteExceptionOnEventViewer(new Exception(message), "ColdService");
            }
            else
            {
                StringBuilder builder = new StringBuilder();

                // Unlike the other records, this one begins with the document key itself rather
                // than a separator. Split on the separator, it yields key, connection id,
                // nullification XML, log doc id and process id, with no empty leading piece when
                // the key is set.
                builder.Append(documentKey);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(connectionId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(inutlXml);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(logDocId);
                builder.Append(ColdManager.BeginDataConst);
                builder.Append(processId);

                string content = builder.ToString();
                builder = null;


                string tempGuidFile;
                lock (_stateObject)
                {
                    tempGuidFile = Guid.NewGuid().ToString();
                }

                if (String.IsNullOrEmpty(path)) EventViewerHelper.WriteLogOnEventViewer("Faltou o diretório onde será gravado o arquivo de inutilização.");
                else
                {
                    if (!path.EndsWith("\\"))
                        path += "\\";

                    string file = String.Format(ColdManager.ColdFileFormat, path, connectionId.ToString("D8"), tempGuidFile, Extension.RemoveDocumentKeyPrefix(documentKey), "inu");
                    File.WriteAllText(file, content, Encoding.UTF8);
                    File.Move(file, file.Replace(".tmp", ".txt"));
                    return file.Replace(".tmp", ".txt");
                }
            }
            return "";
        }

        #endregion

        #region Atributos
        /// <summary>
        /// Reads XmlData attributes and the emission date for IsValidDocument, the only method here
        /// that uses it.
        /// </summary>
        private IXmlHelper _xmlHelper = null;
        #endregion

        #region Campos Arquivo Cold

        /// <summary>
        /// Caminho registro arquivo Cold
        /// </summary>
        public static readonly string ColdFileDirectoryRegistry = @"Software\JalvaTec\eForms\Cold";

        /// <summary>
        /// Caminho configuração arquivo Cold
        /// </summary>
        public static readonly string ColdFileDirectoryPath = "FileSaveDirectory";

        /// <summary>
        /// Tag do Commit no arquivo Cold
        /// </summary>
        public static readonly string ColdCommitBlock = "CommitBlock";

        /// <summary>
        /// Formato do nome do arquivo Cold
        /// </summary>
        public static readonly string ColdFileFormat = "{0}Document_{1}_{2}_{3}_{4}.tmp";

        /// <summary>
        /// Constante do Tipo
        /// </summary>
        public static readonly int Error = 100;

        /// <summary>
        /// Constante do Formato para a gravação do arquivo
        /// </summary>
        public static readonly string ColdUnprocessFileFormat = "{0}{1}({2}){3}";

        /// <summary>
        /// Constante da pesquisa no diretório
        /// </summary>
        public static readonly string ColdFileSearchFormat = "Document_*.txt";

        /// <summary>
        /// This regular expression matches names containing _aut. or _frm.; other suffixes written
        /// here, such as den, evt or rel, do not match.
        /// </summary>
        public static readonly string InsertPattern = @"(_aut\.)|(_frm\.)";

        /// <summary>
        /// Separador dos dados no arquivo Cold
        /// </summary>
        public static readonly string BeginDataConst = "[@begindata@]";

        /// <summary>
        /// The characters reserved for the name ColdFileFormat produces after the folder. This
        /// value is added to the folder length and compared with 255 before any file is written.
        /// </summary>
        public static readonly int FileNameSize = 108; // ColdFileFormat sem as configs.
        /// <summary>
        /// Both lock objects are static, so any lock taken on them is shared by all instances of
        /// this class.
        /// </summary>
        private static Object stateObject = new Object();
        private static Object _stateObject = new Object();
        #endregion
    }
}
