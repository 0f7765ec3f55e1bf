/*
 * Reads fields out of fiscal document keys by fixed character positions, and finds the key inside
 * authorization or document XML. Most getters first strip the key's text prefix with
 * RemoveDocumentKeyPrefix and then take a fixed Substring, so a key that is too short throws
 * ArgumentOutOfRangeException. GetModFromDocumentKeyNFe and GetDocumentNumberCutFields catch
 * failures and return 0 or false instead. PutPrefixDocumentKeyByModel goes the other way, adding a
 * prefix to a bare key.
 */
using System;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util
{
    public static class DocKeyHelper
    {
        #region Document Key Getters
        /// <summary>
        /// Extração do modelo do documento através da chave.
        /// Posição 20(Indice U base 0)    Tamanho 2
        /// </summary>
        public static int GetModFromDocumentKeyNFe(string docKey)
        {
            try
            {
                // Any failure, such as a short key or non-digit characters, returns 0 rather than
                // throwing, so callers see 0 for an unreadable key.
                return Convert.ToInt32(docKey.RemoveDocumentKeyPrefix().Substring(20, 2));
            }
            catch
            {
                return 0;
            }
        }

        public static string GeDocumentKeyFromIDe(string documentKey)
        {
            // Skips six characters of the stripped value and returns the next 44, so it needs at
            // least 50 characters after the prefix is removed.
            return documentKey.RemoveDocumentKeyPrefix().Substring(6, 44);
        }

        public static string GeDocumentNseqFromIDe(string documentKey)
        {
            // Unlike the other getters it does not strip the prefix. It returns everything from
            // index 52 to the end of the value as given.
            return documentKey.Substring(52);
        }

        public static string GetEmissionTypeFromDocumentKey(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
        }

        public static string GetCNPJFromDocumentKey(string documentKey)
        {
            // Characters 6 to 19 of the stripped key, 14 in all.
            return documentKey.RemoveDocumentKeyPrefix().Substring(6, 14);
        }

        public static string GetMonthFromDocumentKey(string documentKey)
        {
            // The two characters at indices 4 and 5 of the stripped key.
            return documentKey.RemoveDocumentKeyPrefix().Substring(4, 2);
        }
        /// <summary>
        /// Extração do Número do Documento através da chave.
        /// Posição 25(Indice U base 0)    Tamanho 9
        /// </summary>
        public static string GetDocumentNumberFromDocumentKey(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(25, 9);
        }

        /// <summary>
        /// Extração do Série do Documento através da chave.
        /// Posição 22(Indice U base 0)    Tamanho 3
        /// </summary>
        public static string GetSerieFromDocumentKey(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(22, 3);
        }
        /// <summary>
        /// Extração do Número inicial da Inutilizacao através da chave.
        /// Posição 23(Indice U base 0)    Tamanho 9
        /// </summary>
        public static string GetStartDocNumberFromInutDocKey(string documentKey)
        {
            // The Inut getters read the start number at 23 and the series at 20. Each is two
            // places earlier than the matching document-key getter, which uses 25 and 22.
            return documentKey.RemoveDocumentKeyPrefix().Substring(23, 9);
        }

        /// <summary>
        /// Extração do Série do Documento através da chave.
        /// Posição 20(Indice U base 0)    Tamanho 3
        /// </summary>
        public static string GetSerieFromInutDocKey(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(20, 3);
        }

        /// <summary>
        /// Extração do Código do documento através da chave.
        /// Posição 35(Indice U base 0)    Tamanho 8
        /// </summary>
        public static string GetDocumentCodeFromDocumentKey(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(35, 8);
        }

        /// <summary>
        /// With authorization XML, the key is first taken from its chNFe, chMDFe or chCTe element,
        /// chosen by a search of the raw text. If that value is empty or blank, the document XML is
        /// parsed and searched the same way, except that the last fallback reads the ID attribute
        /// of infCTe. Without authorization XML, the ID attribute of infNFe, infMDFe or infCte in
        /// the document is returned as is.
        /// </summary>
        public static string GetAccessKeyValue(string xmlAuthorization, string xmlDocument)
        {
            string accessKeyValue = string.Empty;
            XDocument xDocument = null;
            if (!String.IsNullOrEmpty(xmlAuthorization))
            {
                xDocument = XDocument.Parse(xmlAuthorization);
                if (xmlAuthorization.IndexOf("<chNFe ") != -1)
                    accessKeyValue = xDocument.FindElement("chNFe").ValueOrDefault();
                else if (xmlAuthorization.IndexOf("<chMDFe ") != -1)
                    accessKeyValue = xDocument.FindElement("chMDFe").ValueOrDefault();
                else
                    accessKeyValue = xDocument.FindElement("chCTe").ValueOrDefault();

                if (string.IsNullOrWhiteSpace(accessKeyValue))
                {
                    xDocument = XDocument.Parse(xmlDocument);
                    if (xmlDocument.IndexOf("<chNFe ") != -1)
                        accessKeyValue = xDocument.FindElement("chNFe").ValueOrDefault();
                    else if (xmlDocument.IndexOf("<chMDFe ") != -1)
                        accessKeyValue = xDocument.FindElement("chMDFe").ValueOrDefault();
                    else
                        accessKeyValue = xDocument.FindElement("infCTe").FindAttribute("ID").Value;
                }
            }
            else
            {
                xDocument = XDocument.Parse(xmlDocument);
                if (xmlDocument.IndexOf("<infNFe ") != -1)
                    accessKeyValue = xDocument.FindElement("infNFe").FindAttribute("ID").Value;
                else if (xmlDocument.IndexOf("<infMDFe ") != -1)
                    accessKeyValue = xDocument.FindElement("infMDFe").FindAttribute("ID").Value;
                else
                    accessKeyValue = xDocument.FindElement("infCte").FindAttribute("ID").Value;
            }
            xDocument = null;

            return accessKeyValue;
        }

        /// <summary>
        /// The outputs are cleared first, so a false return for an unsupported length leaves them
        /// empty. The stripped key is cut to 44 characters, and its length then picks the layout:
        /// 44 reads from offset 6, 41 from offset 4 and 39 from offset 2. Each layout reads, in a
        /// row, cnpj (14 characters), model (2), serie (3) and number (9). For a 41-character key
        /// that gives cnpj 4-17, model 18-19, serie 20-22 and number 23-31.
        /// </summary>
        public static bool GetDocumentNumberCutFields(string accessKey, out string cnpj, out string model, out string serie, out string docNumber)
        {
            cnpj = string.Empty;
            model = string.Empty;
            serie = string.Empty;
            docNumber = string.Empty;

            try
            {
                accessKey = accessKey.RemoveDocumentKeyPrefix();
                if (accessKey.Length > 44)
                    accessKey = accessKey.Substring(0, 44);
                if (accessKey.Length == 44)
                {
                    //NFe + CTe
                    cnpj = accessKey.Substring(6, 14);
                    model = accessKey.Substring(20, 2);
                    serie = accessKey.Substring(22, 3);
                    docNumber = accessKey.Substring(25, 9);
                }
                else if (accessKey.Length == 41)
                {
                    //MDFe
                    cnpj = accessKey.Substring(4, 14);
                    model = accessKey.Substring(18, 2);
                    serie = accessKey.Substring(20, 3);
                    docNumber = accessKey.Substring(23, 9);
                }
                else if (accessKey.Length == 39)
                {
                    //Evento
                    cnpj = accessKey.Substring(2, 14);
                    model = accessKey.Substring(16, 2);
                    serie = accessKey.Substring(18, 3);
                    docNumber = accessKey.Substring(21, 9);
                }
                else
                    return false;


            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Coloca o prefixo na chave dependendo do Modelo.
        /// </summary>
        public static string PutPrefixDocumentKeyByModel(string documentKey)
        {
            // Reads the model at index 20 of the value as given, so it expects a bare key without
            // a prefix. Model 57 gets the CTe prefix, 58 gets MDFe, and any other model gets NFe.
            // Null or blank input returns an empty string, and a non-blank value shorter than 22
            // characters throws.
            if (!string.IsNullOrWhiteSpace(documentKey))
            {
                var model = documentKey.Substring(20, 2);
                switch (model)
                {
                    case "57": return String.Concat("CTe", documentKey);
                    case "58": return String.Concat("MDFe", documentKey);
                    default: return String.Concat("NFe", documentKey);
                }
            }
            return String.Empty;
        }
        #endregion
    }
}
