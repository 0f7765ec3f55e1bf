using JalvaTec.eForms.SEFAZ.WebReferences.Exceptions;
using Microsoft.Win32;
using System.Xml;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Helper
{
    /// <summary>
    /// Shared helpers for the web service callers: the root element names of each request, lookup
    /// of the request node and checks on the reply and on the installed runtime.
    /// </summary>
    internal static class WSHelper
    {
        #region Const

        /// <summary>
        /// Root element names of the request XML documents, passed as the group to GetXmlNode; each
        /// must match the root name exactly, case included, or the lookup yields null.
        /// </summary>
        public const string XmlNodeNameNFeReceipt = "enviNFe";
        public const string XmlNodeNameNFeRetReceipt = "consReciNFe";
        public const string XmlNodeNameNFeConsult = "consSitNFe";
        public const string XmlNodeNameNFeNullify = "inutNFe";
        public const string XmlNodeNameNFeRegisterConsult = "ConsCad";
        public const string XmlNodeNameNFeServiceStatus = "consStatServ";
        public const string XmlNodeNameNFeReceiptEvent = "envEvento";
        public const string XmlNodeNameNFeDownload = "downloadNFe";
        public const string XmlNodeNameNFeDestConsult = "consNFeDest";
        public const string XmlNodeNameNFeCancel = "cancNFe";
        /// <summary>
        /// The NF-e and CT-e distribution requests share the same root name, so this constant and
        /// XmlNodeNameCTeConsultDFe hold the same value.
        /// </summary>
        public const string XmlNodeNameNFeDFeConsult = "distDFeInt";
        public const string XmlNodeNameNFeCheckout = "envRegSaida";
        public const string XmlNodeNameNFeCancCheckout = "cancRegSaida";

        public const string XmlNodeNameCTeReceipt = "enviCTe";
        public const string XmlNodeNameCTeRetReceipt = "consReciCTe";
        public const string XmlNodeNameCTeNullify = "inutCTe";

        public const string XmlNodeNameCTeEventReceipt = "eventoCTe";
        public const string XmlNodeNameCTeConsult = "consSitCTe";
        public const string XmlNodeNameCTeServiceStatus = "consStatServCte";
        public const string XmlNodeNameCTeConsultDFe = "distDFeInt";

        public const string XmlNodeNameMDFeReceipt = "enviMDFe";
        public const string XmlNodeNameMDFeRetReceipt = "consReciMDFe";
        public const string XmlNodeNameMDFeConsult = "consSitMDFe";
        public const string XmlNodeNameMDFeServiceStatus = "consStatServMDFe";

        public const string XmlNodeNameMDFeEventReceipt = "eventoMDFe";
        public const string XmlNodeNameMDFeDistribuicaoDFe = "mdfeConsultaDFe";

        public const string XmlNodeNameMDFeConsultDocNotClosed = "consMDFeNaoEnc";

        #endregion

        /// <summary>
        /// Busca o nó XML que contém os principais dados do Webservice.
        /// </summary>
        /// <param name="xml">XML a ser pesquisado</param>
        /// <param name="group">No a ser pesquisado</param>
        /// <returns>Nó do XML</returns>
        public static XmlNode GetXmlNode(this string xml, string group)
        {
            // LoadXml throws XmlException on malformed or empty input, so a bad request string
            // fails here before any service is contacted.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // The indexer matches only a direct child of the document by qualified name, so a root
            // with a prefix or a different name returns null rather than throwing.
            return doc[group];
        }

        /// <summary>
        /// Verifica se o retorno do WS é nulo.
        /// </summary>
        /// <param name="ret">Nó de retorno do WebService</param>
        /// <returns>Xml do retorno do WebService</returns>
        public static string VerifyWSReturn(this XmlNode ret)
        {
            // A null reply node is turned into an exception so callers always receive either the
            // reply's outer XML or an error, never null.
            if (ret == null)
            {
                throw new NullReturnException("WebService retornou nulo.");
            }
            else
            {
                return ret.OuterXml;
            }
        }

        /// <summary>
        /// Verifica se a versão do .NET Framework atende o mínimo necessário.
        /// </summary>
        /// <returns>Retorno se a versão do framework é válida ou não</returns>
        public static bool ValidDotVersion()
        {
            bool isValid = false;
            // The 32-bit registry view is opened explicitly so the same key is read whether the
            // process runs as 32 or 64 bit.
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                // Checking the version using >= enables forward compatibility.
                if (key != null && key.GetValue("Release") != null)
                    isValid = CheckDotVersion((int)key.GetValue("Release"));
                // Runtimes without the setup key (Mono) are judged by their own version: 4.0.30319.17001
                // and later are 4.5 or newer.
                else
                    isValid = System.Environment.Version >= new System.Version(4, 0, 30319, 17001);
            }
            return isValid;
        }
        private static bool CheckDotVersion(int releaseKey)
        {
            // Release 378389 is the lowest value accepted; any larger release number, as later
            // runtimes write, also passes.
            if (releaseKey >= 378389) // If the version is logger or equals that than 4.5, 4.5.1 or 4.5.2
                return true;
            else
                return false;
        }
    }
}
