/*
 * Inserts or replaces the infRespTec group in NF-e, CT-e and MDF-e XML. AddTechnicalManagerTags
 * reads the issuer CNPJ and the document key, asks the technical manager service for a record by
 * CNPJ, state code and document type, and appends the group built from that record as the last
 * child of the document's info element. An existing group survives only when the caller asks to
 * keep it. Otherwise it is removed, and replaced only if a record is found. CheckOrderTags then
 * moves any agropecuario group so it comes after the newly added group.
 */
using log4net;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.TechnicalManager;
using JalvaTec.Services.Business;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Util
{
    public class TechnicalManagerHelper
    {
        #region Propriedades
        private ITechnicalManagerService _technicalManagerService;
        #endregion

        #region Construtor
        public TechnicalManagerHelper()
        {
            // The service is resolved once per helper instance, through the connector factory.
            _technicalManagerService = (ITechnicalManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TechnicalManagerService);
        }
        #endregion

        #region Metodo Publico
        public string AddTechnicalManagerTags(string xml, TorrelioJobType jobKind, int estateCode, ILog log, bool keepTechnicalManager)
        {
            log.Debug("Iniciando processamento do grupo 'infRespTec'");

            string tagmaster;
            int version;
            // The document type selects the info element that receives the group and the version
            // number passed to GetInfRespTecNode. Any other type returns the input string
            // untouched, without parsing it.
            switch (jobKind)
            {
                case TorrelioJobType.NFe:
                    tagmaster = "infNFe";
                    version = 2;
                    break;
                case TorrelioJobType.CTe:
                    tagmaster = "infCte";
                    version = 3;
                    break;
                case TorrelioJobType.MDFe:
                    tagmaster = "infMDFe";
                    version = 3;
                    break;
                default:
                    return xml;// -- Nenhum tratamento para outros tipos
            }

            var xdoc = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);

            var infEmitted = xdoc.FindElement("emit");
            var infDocument = xdoc.FindElement(tagmaster);

            // Without an emit element or the info element there is nothing to attach the group to,
            // so the parsed document is returned unchanged.
            if (infEmitted is null || infDocument is null)
                return xdoc.ToString(SaveOptions.DisableFormatting);

            // When emit has no CNPJ child, a null CNPJ is passed on to the lookup.
            var cnpjE = infEmitted.FindChild("CNPJ") != null ? infEmitted.FindChild("CNPJ").ValueOrDefault() : null;
            var key = infDocument.FindAttribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();

            // When the caller asks to keep the group and the document already has one, the
            // document is returned as it is and no lookup is made.
            var keepTechnicalManagerCondition = xdoc.FindElement("infRespTec") != null && keepTechnicalManager;

            if (keepTechnicalManagerCondition)
                return xdoc.ToString(SaveOptions.DisableFormatting);

            // Reaching this point means either the document has no infRespTec or the caller did
            // not ask to keep it.
            var findTechnicalManager = xdoc.FindElement("infRespTec") != null;

            if (!findTechnicalManager || !keepTechnicalManager)
            {
                log.Debug($"Buscando cadastro de responsável técnico para o documento {key} - CNPJ: {cnpjE?.PadLeft(14, '0')} - Estado: {estateCode} - Documento: {jobKind}");

                TechnicalManagerVO technicalManager = _technicalManagerService.GetTechnicalManager(cnpjE, estateCode, jobKind);

                if (findTechnicalManager)
                {
                    log.Debug($"Removendo tag 'infRespTec' do documento {key}");
                    // The old group is removed before the record is checked, so a failed lookup
                    // still returns the document without it.
                    xdoc.FindElement("infRespTec").Remove();
                }

                if (technicalManager is null)
                {
                    log.Debug($"Nenhum cadastro de responsável técnico encontrado para o documento {key}");
                    log.Debug($"Processamento do grupo 'infRespTec' finalizado para o documento {key}");
                    return xdoc.ToString(SaveOptions.DisableFormatting);
                }

                log.Debug($"Cadastro de responsável técnico com ID {technicalManager.Id} - {technicalManager.Contact} encontrado para o documento {key}");
                log.Debug($"Adicionando dados do grupo 'infRespTec' no documento {key}");
                // The new node uses the info element's default namespace, so it serializes without
                // an empty xmlns and lands at the end of that element.
                infDocument.Add(technicalManager.GetInfRespTecNode(key, infDocument.GetDefaultNamespace(), version));

                xdoc = CheckOrderTags(xdoc, log, key);

                log.Debug($"Processamento do grupo 'infRespTec' finalizado para o documento {key}");

            }

            return xdoc.ToString(SaveOptions.DisableFormatting);
        }
        #endregion

        #region Metodo Privado
        /// <summary>
        /// If the document has an agropecuario group, it is removed and reinserted as text just
        /// before the closing infNFe tag, so it follows the infRespTec just appended. The whole
        /// string is then parsed again, so the namespace-free element takes on the surrounding
        /// default namespace. The replace matches only the literal text "&lt;/infNFe&gt;".
        /// </summary>
        private XDocument CheckOrderTags(XDocument xdoc, ILog log, string key)
        {
            log.Debug($"Iniciando verificação da ordem das tags para a chave: {key}");

            if (xdoc.ElementExists("agropecuario"))
            {
                log.Debug($"Documento com a chave: {key} possui o grupo agropecuario");

                var elementoAgropecuario = xdoc.FindElement("agropecuario");

                xdoc.FindElement("agropecuario")?.Remove();

                var agropecuarioModified = CleanNamespace(elementoAgropecuario);

                var docScript = xdoc.ToString().Replace("</infNFe>", $"{agropecuarioModified}</infNFe>");

                xdoc = XDocument.Parse(docScript);
            }            
            
            log.Debug($"Finalizando verificação da ordem das tags para a chave: {key}");

            return xdoc;
        }

        /// <summary>
        /// Contorna o problema de um XML que possui namespaces para cada tag.
        /// Gera o elemento e todos os seus filhos sem namespace.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal static XElement CleanNamespace(XElement element)
        {
            // Rebuilds the element recursively. For example, <a:agropecuario
            // xmlns:a="..."><a:x>1</a:x></a:agropecuario> becomes
            // <agropecuario><x>1</x></agropecuario>. Namespace declarations are dropped, and other
            // attributes keep their values under their local names. An element with children keeps
            // only its child elements, so any text mixed between them is lost.
            XName name = element.Name.LocalName;

            object[] content = new object[]
            {
                element.HasElements ? (object) element.Elements().Select(CleanNamespace) : element.Value,
                element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value))
            };

            return new XElement(name, content);
        }
        #endregion
    }
}
