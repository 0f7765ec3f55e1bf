/*
 * Extends IXmlHelper with CTe XML work. It builds request XMLs for cancel, consult, nullify and
 * EPEC from a CteConnectionVO or from raw values, signs them, and checks keys and IDs. It also
 * adds QR code data and builds the return XMLs handed back to the ERP. Nearly all members pass XML
 * as strings; a few work on an XDocument, an XmlNode or a StringBuilder the caller supplies. The
 * signing members share the (xml, certificate name, connStatus) to string shape that
 * ValidateAndSignXml expects as its delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using log4net;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Xml HelperC Te, as XmlHelperCTe (017) implements it.
    /// </summary>
    public interface IXmlHelperCTe : IXmlHelper
    {
        string QrCodeCTeURL { get; set; }
        /// <summary>
        /// Read-only, unlike QrCodeCTeURL above.
        /// </summary>
        string CTeBatchFooter { get; }
        string ReplaceFDFCSTAndTpDocValues(string fdf, string xmlCTe);
        string GetRetReceptionPatternCTe(string autXml);
        string GetRetReceptionPatternCTe(string autXml, string chCTe);
        string GetRetCancPatternCTe(string autXml, string cabVersionCanc);
        string GetXmlCancB2B(string cancXml, string retCancXml, string version);
        string GetXmlEventB2B(string eventXml, string retEventXml);
        string GetXmlEventB2B(string eventXml, string retEventXml, string version);
        bool IsValidCTeNullifyID(string xmlNullify);
        /// <summary>
        /// Same (xml, certificate name, connStatus) to string shape as SignXmlEventCTe,
        /// SignEPECCTe, SignCTe and SignXmlCancCTe, so any of them fits the function parameter of
        /// ValidateAndSignXml.
        /// </summary>
        string SignXmlNullifyCTe(string xmlNullify, string certificateName, bool connStatus);
        string SignXmlEventCTe(string xmlEvent, string certificateName, bool connStatus);
        string SignEPECCTe(string xmlEPEC, string certName, bool connStatus);
        /// <summary>
        /// xmlToSign is passed by ref, so the implementation can replace the caller's string, for
        /// example with the output of function. The bool result reports the outcome, so callers
        /// should check it rather than infer success from the string.
        /// </summary>
        bool ValidateAndSignXml(ref string xmlToSign, ILog log, IProcessorDTO processorDTO, Func<string, string, bool, string> function);
        bool IsValidCTeKey103(string xmlCte);
        /// <summary>
        /// IsValidCTeKey103 and IsValidCTeKey are distinct from the lower-case isValidCTeKey and
        /// isValidCTeKey103 below, because C# names are case-sensitive.
        /// </summary>
        bool IsValidCTeKey(string xmlCte);
        string CreateXmlCancelCTe(CteConnectionVO cteConnection, string chCTe, string nProt, string just);
        /// <summary>
        /// Three overloads: with a connection, with a connection and tpConsulta, or with only the
        /// key and tpConsulta.
        /// </summary>
        string CreateXmlConsultCTe(CteConnectionVO cteConnection, string chCTe);
        string CreateXmlConsultCTe(CteConnectionVO cteConnection, string chCTe, string tpConsulta);
        string CreateXmlConsultCTe(string chCTe, string tpConsulta);
        string GetcOrgao(string cUF, string key);
        /// <summary>
        /// Takes the connection and two bool switches, updateHourOnDhEmiForEpec and
        /// addvICMSSTOnEPEC. CreateXmlEPEC also receives these, together with tbAmb and certName.
        /// </summary>
        string CreateEPECAnyXML(string xml, string cUF, CteConnectionVO connection, bool updateHourOnDhEmiForEpec, bool addvICMSSTOnEPEC);
        void BuildTomaXML(StringBuilder sb, string toma, string UF, string IE, string CNPJ, string CPF, CteConnectionVO connection);
        string FindEpecICMS(string xml);
        XmlNode GetXmlNode(string xml, string group);
        string CreateXmlCanInuCTe(string chCTe, string justCanc, string justInut);
        string CreateXmlInutCTe(CteConnectionVO nfeConnection, string chNFe, string ID, string just);
        string CreateXmlInutCTe(string cabNullify, string ambientType, string chCTe, string ID, string just);
        int GetNIniFromNullifyID(string ID);
        string AdjustCTeQRCodeTags(XDocument xDoc);
        string GenerateQRCodeForCTe(string xmlCTe, string documentKey, string tpAmb, XDocument xdoc, bool isContingency, string certificateName);
        string CalcImgHash(XDocument xDoc, string ImgBase64);
        string AddElement(string xml, string value, string NameNode, string AfterNode);
        /// <summary>
        /// Two overloads: one takes start and end numbers, the other only the document key.
        /// </summary>
        string GetInutIDCTe(string documentKey, string numIni, string numFin);
        string GetInutIDCTe(string documentKey);
        /// <summary>
        /// nProt is optional and defaults to an empty string.
        /// </summary>
        string GetEPECXmlERP(string documentKey, int cStat, string CNPJ, string tpAmb, DateTime dhRegEvento, string nProt = "");
        string GetCompleteXmlCancCTe(string cancXml, string documentKey, string cabVersionCanc, bool authorized);
        /// <summary>
        /// autorized defaults to false.
        /// </summary>
        string GetFakeCTeInutXml(string ID, string version, int tpAmb, int cStat, string xMotivo, bool autorized = false);
        string GetCompleteXmlInutCTe(string nullifyXml, string ID, string cabVersionInut, bool authorized);
        /// <summary>
        /// The next overload adds xMotivo; this one takes none.
        /// </summary>
        string GetNullifyXmlERP(string pedNullifyXml, int cStat, DocumentKindEnum docType, string cabVersionInut, string tpAmb);
        string GetNullifyXmlERP(string pedNullifyXml, int cStat, string xMotivo, DocumentKindEnum docType, string cabVersionInut, string tpAmb);
        string CreateXmlEventCanc(string xml, string xJust, CteConnectionVO connection, string xmlTimeLimit, string xmlAddData);
        bool IsCTeContingency(string xml);
        /// <summary>
        /// Takes only the tpEmis string. AbstractBatchProcessor passes the processor's TpEmis and
        /// forwards the bool to GetFormsProcessorDTO.
        /// </summary>
        bool IsCTeContingencyEmis(string tpEmis);
        CteConnectionVO GetCTeConnectionFromJob(TorrelioCteJobVO job);
        /// <summary>
        /// removeSpecificEventNamespaces defaults to false.
        /// </summary>
        string InsertXmlnsCTeTags(string xml, bool removeSpecificEventNamespaces = false);
        List<string> GetInvalidKeysFromXml(string xmlContent);
        bool isValidCTeKey(string xmlCte);
        bool isValidCTeKey103(string xmlCte);
        List<string> GetKeysFromXml(string xmlContent);
        /// <summary>
        /// Four overloads, chosen by what the caller has: a code string with a previous key, or an
        /// int cstat with optional dhRecbto, xMotivo and nProt.
        /// </summary>
        string GetCancelXmlERP(string documentKey, string version, string code, string xMotivo, string previousDocumentKey, string tpAmb);
        string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb);
        string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb, DateTime dhRecbto, string xMotivo, long nProt);
        string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb, DateTime dhRecbto, string xMotivo);
        /// <summary>
        /// Four overloads. The first two take a code and xMotivo, the last two a cstat and
        /// logDocId; tpEmis and nProt appear only where the signature lists them.
        /// </summary>
        string GetSendXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string tpEmis);
        string GetSendXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string previousDocumentKey, string tpEmis, string nProt);
        string GetSendXmlERP(string documentKey, int cstat, string tpAmb, long logDocId, string tpEmis, string nProt);
        string GetSendXmlERP(string documentKey, int cstat, string tpAmb, long logDocId);
        string CstatCompability(TorrelioJobVO job, string xml);
        string SignCTe(string xmlCTe, string certName, bool connStatus);
        string AddQRCodeLink(string xmlCTe, string documentKey, TorrelioCteJobVO job, ILog log);
        string SignXmlCancCTe (string xmlCanc, string certificateName, bool connStatus);
        /// <summary>
        /// Each pair takes either the processor DTO or a bare logDocId. The HQL variants have the
        /// same inputs.
        /// </summary>
        string GetXmlWithNRegEPEC(IProcessorDTO processor, string eXml);
        string GetXmlWithNRegEPECHQL(IProcessorDTO processor, string eXml);
        string GetXmlWithNRegEPEC(long logDocId, string eXml);
        string GetXmlWithNRegEPECHQL(long logDocId, string eXml);
        string CreateXmlExtraDocFromProcEventCTe(string procEventCTe);
        string CreateXmlDataFromProcEventCTe(string procEventCTe, TorrelioCteJobVO job);
        string GetPedConsultADeXml(bool production, string CNPJEmit, string protReceb);
        string GetPedReturnADeXml(bool production, string CNPJEmit, string protReceb);
        string ConvertADeReturn(string newADeReturn);
        string CreateXmlEPEC(string xmlCTe, string cUF, string tbAmb, string certName, CteConnectionVO connection, bool updateHourOnDhEmiForEpec, bool addvICMSSTOnEPEC);
        string RemoveDacteForFdf(string xmlData);
        string RemoveDacteFormulary(string xmlData);
        string GetCCeFormularyFromXmlData(string xmlData);
        string RemoveCCeFormularyFromXmlData(string xmlData);
        string RemoveDacteInfoFromCceXmlData(string xmlData);
        string CreateProcCTe(string autXml, string retXml);
        string CreateProcEventoCTe (string eventXml, string retEventXml);
        string CreateProcInutCTe (string inutXml, string retInutXml);
        /// <summary>
        /// strRecRecepcao is optional and defaults to null.
        /// </summary>
        string GetDynamicMessage(int cstat, string xMotivo, string strRecRecepcao = null);
        string RemoveSpecialCharacters(string input);
        string VerifyWSReturn(XmlNode ret);
        string MountInfProt(string docXml, int cstat, string xMotivo);
    }
}
