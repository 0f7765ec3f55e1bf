/*
 * Builds, as plain strings, the XML requests sent to SEFAZ: document consults, taxpayer registry
 * consults, number nullifications, and a combined cancel-or-nullify request. The NFe, CTe and MDFe
 * consult entry points differ only in root, namespace and key tag, and all of them pass through
 * ConsultXml. The connection overloads take the layout version and environment from the
 * connection; the TXT overloads receive them as strings. Keys have their prefix stripped with
 * RemoveDocumentKeyPrefix before they go into a tag, except in the cancel-or-nullify requests,
 * which keep the key as given.
 */
using System;
using System.Xml;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using DataServiceExtensions = JalvaTec.eForms.DataServices.Extensions.DataServiceExtensions;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The requests sent to SEFAZ (consult, taxpayer registry, nullification) built from the output
    /// connection's layout versions and environment.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// A null or empty tpConsulta leaves the tpConsulta element out of the request (see
        /// ConsultXml).
        /// </summary>
        public static string CreateXmlConsult(NfeConnectionVO connection, string documentKey, string tpConsulta = null)
        {
            return ConsultXml("consSitNFe", "http://www.portalfiscal.inf.br/nfe", connection.CabConsultation, connection.ambientType, "chNFe", documentKey, tpConsulta);
        }

        public static string CreateXmlConsultCTe(CteConnectionVO connection, string documentKey, string tpConsulta = null)
        {
            return ConsultXml("consSitCTe", "http://www.portalfiscal.inf.br/cte", connection.CabConsultation, connection.ambientType, "chCTe", documentKey, tpConsulta);
        }

        /// <summary>The consult request of a TXT consult file, which carries its own environment and layout version.</summary>
        public static string CreateXmlConsult(string documentKey, string tpConsulta, string tpAmb, string versao)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric tpAmb, and a null tpAmb
            // becomes 0.
            return ConsultXml("consSitNFe", "http://www.portalfiscal.inf.br/nfe", versao, Convert.ToInt32(tpAmb), "chNFe", documentKey, tpConsulta);
        }

        public static string CreateXmlConsultCTe(string documentKey, string tpConsulta, string tpAmb, string versao)
        {
            return ConsultXml("consSitCTe", "http://www.portalfiscal.inf.br/cte", versao, Convert.ToInt32(tpAmb), "chCTe", documentKey, tpConsulta);
        }

        public static string CreateXmlConsultMDFe(MdfeConnectionVO connection, string documentKey, string tpConsulta = null)
        {
            // Same request as the NFe and CTe consults, but the environment comes from the MDFe
            // connection's AmbientType property.
            return ConsultXml("consSitMDFe", "http://www.portalfiscal.inf.br/mdfe", connection.CabConsultation, connection.AmbientType, "chMDFe", documentKey, tpConsulta);
        }

        private static string ConsultXml(string root, string ns, string version, int tpAmb, string keyTag, string documentKey, string tpConsulta)
        {
            // The children are written in a fixed order (tpAmb, xServ, key); a null key yields an
            // empty key element instead of an exception.
            string xml = XMLFileDefinition + "<" + root + " versao=\"" + version + "\" xmlns=\"" + ns + "\"><tpAmb>" + tpAmb + "</tpAmb><xServ>CONSULTAR</xServ><"
                + keyTag + ">" + DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey ?? string.Empty) + "</" + keyTag + ">";
            // tpConsulta is appended only after the key, so it is always the last child.
            if (!string.IsNullOrEmpty(tpConsulta))
                xml += "<tpConsulta>" + tpConsulta + "</tpConsulta>";
            return xml + "</" + root + ">";
        }

        /// <summary>
        /// Taxpayer registry consult (ConsCad) by CNPJ, CPF or state registration, in the state
        /// given by its IBGE code.
        /// </summary>
        public static string CreateXmlConsultRegister(NfeConnectionVO connection, string cnpj, string cpf, string ie, string version, int? uf)
        {
            // A uf that is a defined NFeStatesEnum value is written as the enum name; any other
            // number is written as the number itself, and a null uf gives an empty UF element.
            string xml = XMLFileDefinition + "<ConsCad versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infCons><xServ>CONS-CAD</xServ><UF>"
                + (uf.HasValue && Enum.IsDefined(typeof(NFeStatesEnum), uf.Value) ? ((NFeStatesEnum)uf.Value).ToString() : Convert.ToString(uf)) + "</UF>";
            // Only one identifier is written, in priority order CNPJ, then CPF, then IE; if all
            // three are blank, infCons carries no identifier.
            if (!string.IsNullOrWhiteSpace(cnpj)) xml += "<CNPJ>" + cnpj + "</CNPJ>";
            else if (!string.IsNullOrWhiteSpace(cpf)) xml += "<CPF>" + cpf + "</CPF>";
            else if (!string.IsNullOrWhiteSpace(ie)) xml += "<IE>" + ie + "</IE>";
            return xml + "</infCons></ConsCad>";
        }

        /// <summary>
        /// Nullification request of one number (the number range of the Id), with the state, year,
        /// CNPJ, model and series of the key.
        /// </summary>
        public static string CreateXmlInutNFe(NfeConnectionVO connection, string documentKey, string id, string just)
        {
            // The stripped key is read by the standard key positions: cUF at 0, the first two
            // digits of AAMM as ano (the month at 4–5 is skipped), CNPJ at 6, mod at 20 and serie
            // at 22.
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            // ID + cUF(2) + ano(2) + CNPJ(14) + mod(2) + serie(3) = 25 characters before the numbers.
            long nIni = Convert.ToInt64(id.Substring(25, 9));
            // The Id must have at least 43 characters, or Substring throws; for example, with a
            // start number of 000000010 at 25 and an end number of 000000015 at 34, nIni is 10 and
            // nFin is 15.
            long nFin = Convert.ToInt64(id.Substring(34, 9));
            // Convert.ToInt32 drops the leading zeros of the series, so "001" is written as 1.
            return XMLFileDefinition + "<inutNFe versao=\"" + connection.CabNullify + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infInut Id=\"" + id + "\"><tpAmb>"
                + connection.ambientType + "</tpAmb><xServ>INUTILIZAR</xServ><cUF>" + key.Substring(0, 2) + "</cUF><ano>" + key.Substring(2, 2) + "</ano><CNPJ>"
                + key.Substring(6, 14) + "</CNPJ><mod>" + key.Substring(20, 2) + "</mod><serie>" + Convert.ToInt32(key.Substring(22, 3)) + "</serie><nNFIni>" + nIni
                + "</nNFIni><nNFFin>" + nFin + "</nNFFin><xJust>" + just + "</xJust></infInut></inutNFe>";
        }

        public static string CreateXmlInutCTe(CteConnectionVO connection, string documentKey, string id, string just)
        {
            string key = DataServiceExtensions.RemoveDocumentKeyPrefix(documentKey);
            // ID + cUF(2) + CNPJ(14) + mod(2) + serie(3) = 23 characters before the numbers.
            long nIni = Convert.ToInt64(id.Substring(23, 9));
            // The CTe Id has no year, so the numbers sit at 23 and 32 and the Id needs 41
            // characters; ano is still taken from the key.
            long nFin = Convert.ToInt64(id.Substring(32, 9));
            return XMLFileDefinition + "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + connection.CabNullify + "\"><infInut Id=\"" + id + "\"><tpAmb>"
                + connection.ambientType + "</tpAmb><xServ>INUTILIZAR</xServ><cUF>" + key.Substring(0, 2) + "</cUF><ano>" + key.Substring(2, 2) + "</ano><CNPJ>"
                + key.Substring(6, 14) + "</CNPJ><mod>" + key.Substring(20, 2) + "</mod><serie>" + Convert.ToInt32(key.Substring(22, 3)) + "</serie><nCTIni>" + nIni
                + "</nCTIni><nCTFin>" + nFin + "</nCTFin><xJust>" + just + "</xJust></infInut></inutCTe>";
        }

        /// <summary>
        /// Request to cancel a document or, when it can't be cancelled, nullify its number.
        /// </summary>
        public static string CreateXmlCanInuNFe(string documentKey, string justCanc, string justInut)
        {
            // GetIdentifyRegister recognises this root by its text and reads chNFe back; for a
            // form it strips the prefix and takes the nine digits at 25.
            return "<nfeCancInut><chNFe>" + documentKey + "</chNFe><xMotivoCanc>" + justCanc + "</xMotivoCanc><xMotivoInut>" + justInut + "</xMotivoInut></nfeCancInut>";
        }

        public static string CreateXmlCanInuCTe(string documentKey, string justCanc, string justInut)
        {
            return "<cteCancInut><chCTe>" + documentKey + "</chCTe><xMotivoCanc>" + justCanc + "</xMotivoCanc><xMotivoInut>" + justInut + "</xMotivoInut></cteCancInut>";
        }
    }
}
