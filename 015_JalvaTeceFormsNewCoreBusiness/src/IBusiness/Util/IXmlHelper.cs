/*
 * Declares XML utilities: signing and QR code links through caller-supplied delegates, reading
 * tags, attributes, dates and keys, stripping namespaces, signatures, special characters and tags,
 * building lot, batch, event and error XML, splitting access keys, and schema checks. Most members
 * take and return XML as strings rather than XDocument objects, so callers pass raw text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using Microsoft.Win32;
using log4net;

using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Xml Helper, as XmlHelper (015) implements it.
    /// </summary>
    public interface IXmlHelper
    {
        string XMLFileDefinition { get; }
        /// <summary>
        /// The Func's three parameter types match xmlFile, certificateName and connectionStatus,
        /// and its string result matches the return type.
        /// </summary>
        string SignXML(string xmlFile, string certificateName, bool connectionStatus, Func<string, string, bool, string> function);
        /// <summary>
        /// Same pattern as SignXML: the delegate's parameters mirror the four arguments before it.
        /// </summary>
        string AddQRCodeLink(string xmlFile, string documentKey, TorrelioCteJobVO job, ILog log, Func<string, string, TorrelioCteJobVO, ILog, string> function);
        string GetXmlWithNprot(string eXml, string eAutXml);
        string GetXmlWithDescDocOriginal(long logDocId, string eXml, LogDocumentVO parentLogDoc);
        string GetXmlWithDescDocOriginalHQL(long logDocId, string eXml, LogDocumentVO parentLogDoc);
        string GetXmlWithRePrintMessage(long logDocId, string eXml, string msgReprint, bool verifyStatus, bool hasReprintStatus);
        string GetXmlWithRePrintMessageHQL(long logDocId, string eXml, string msgReprint, bool verifyStatus, bool hasReprintStatus);
        /// <summary>
        /// The string and DateTime forms take the same XML and isNFe flag, so a caller can choose
        /// raw text or a typed value.
        /// </summary>
        string GetStringEmissionDate(string eXml, bool isNFe);
        DateTime GetEmissionDate(string eXml, bool isNFe);
        string GetRetReceptionPattern(string autXml);
        string RemoveSpecialCaracters(string texto);
        string RemoveNamespaceFromXml(string xml);
        string RemoveSpecialAndAccentedCharactersFromXml(string inputText);
        string MakeCanonical(string value);
        string UpdateLotID(string lotXml, long lotID);
        string GetCompleteDocumentKeyFromDataRow(DataRow dr);
        bool CheckWellFormedness(string xml);
        string GetRegisterIdentify(string xmlData);
        string GetTagValue(string xml, string tag);
        string GetTagValueAttribute(string xml, string tag, string attribute);
        string CreateXmlHeaderWebServices(string version);
        string GetTxtIdentify(string texto);
        string GetEventXmlERP(string documentKey, int cStat, string tpAmb, string xmlEvent);
        /// <summary>
        /// CNPJ and infEventoID are optional and default to null; the shorter overload above takes
        /// only a cStat where this one takes code, xMotivo and previousDocumentKey.
        /// </summary>
        string GetEventXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string xmlEvent, string previousDocumentKey, string CNPJ = null, string infEventoID = null);
        IList<string> GetRetEventXmls(string autXml);
        /// <summary>
        /// Adds an onlyEmitEvents flag to the one-argument form; both return an IList of XML
        /// strings.
        /// </summary>
        IList<string> GetRetEventXmls(string autXml, bool onlyEmitEvents);
        string GetAbortXml(string oldDocKey, string newDocKey);
        string RemoveSignature(string xml);
        bool TagIsValid(string xml, string tag);
        bool TagIsValid(string xml, string tag, string group);
        string ReplaceCharactersInXML(string xml);
        List<string> GetKeysFromTxt(string fileContent, string fileType);
        string RemoveExtraDocuments(string xml);
        /// <summary>
        /// isMdfe is optional and false when omitted; isNFe and useOnlyDefaultNamespace must always
        /// be given.
        /// </summary>
        string GetLotHeader(string schemaVersion, bool isNFe, string lotID, bool useOnlyDefaultNamespace, bool isMdfe = false);
        string GetValueFromXmlDataAttribute(string xmlData, string attributeName);
        Register GetIdentifyRegister(string sFormulary);
        string RemoveByteOrderMarks(string xml);
        string RemoveHTMLCharacter(string xml);
        string RemoveEmptyTagFromXml(string xml);
        string RemoveIllegalCharactersFromFileName(string fileName);
        string ReplaceValuesInTxtLine(string text, int lineNumber, int position, string newValue);
        string RemoveTagPrefix(string xml);
        /// <summary>
        /// The one-argument overload above has no isForm flag; both return a Register.
        /// </summary>
        Register GetIdentifyRegister(string sFormulary, bool isForm);
        bool ValidateDestManifestationSchemaXml(string xml, EventEnum eventKind);
        bool AttributeIsValid(string xml, string tag);
        /// <summary>
        /// log may be omitted and then is null.
        /// </summary>
        string GetBatchXml(long batchID, BatchStatusEnum status, TorrelioJobVO job, ILog log = null);
        string GetSyncBatchXml(long batchID, TorrelioJobVO job, string documentXml);
        bool ValidateSchema(string xml, string schemaFilePath, ILog log, string nameSpace = null);
        /// <summary>
        /// Ten out parameters; the overload below has nine, lacking tpEmis, so callers of either
        /// receive every part as a separate string alongside a bool result.
        /// </summary>
        bool SplitAccessKey(string accessKey, out string cuf, out string year, out string month, out string cnpj, out string model, out string series, out string docNumber, out string tpEmis, out string numericCode, out string checkDigit);
        bool SplitAccessKey(string accessKey, out string cuf, out string year, out string month, out string cnpj, out string model, out string series, out string docNumber, out string numericCode, out string checkDigit);
        string RemoveCCeFromXmlData(string xmlData);
        bool ValidReturnInu(string xmlReturned);
        string RemoveTagsByTagPaths(string xml, List<string> tagsPaths);
        string CalculateDigitVerifier(string xml);
        bool ValidateModal(string docXml, TorrelioCteJobVO cteJob, ILog log, string documentKey);
        /// <summary>
        /// Another overload takes a ProcessorEnum in place of the IErrorDTO list.
        /// </summary>
        string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, List<IErrorDTO> conversionErrors);
        /// <summary>
        /// isCancel is optional and false when omitted.
        /// </summary>
        string GetSchemaValidationErrorIntegrationXml(string documentKey, List<DocumentErrorModel> errors, bool isCancel = false);
        string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, ProcessorEnum integrationProcessType);
        string GetEntryDocumentRejectionXml(string fileName, string documentKey, RejectMessagesEnum msg);
        /// <summary>
        /// Takes a numeric code and xMotivo text where the overload above takes a
        /// RejectMessagesEnum.
        /// </summary>
        string GetEntryDocumentRejectionXml(string fileName, string documentKey, int code, string xMotivo);
        /// <summary>
        /// Returns nothing, so whatever it produces can reach callers through the processor objects
        /// in the list.
        /// </summary>
        void FillXmlDocuments(List<IBusiness.Interfaces.Processor.IProcessor> processorList);
    }
}
