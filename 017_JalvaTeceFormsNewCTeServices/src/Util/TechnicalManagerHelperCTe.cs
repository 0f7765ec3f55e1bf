/*
 * Sets the infRespTec group of a CT-e from a registered record for the issuer's CNPJ, state and
 * job kind. An existing group is kept only when keepTechnicalManager is true. Otherwise it is
 * removed and replaced with the registered data, or simply dropped when no record is found.
 * Whitespace is preserved on load and formatting is disabled on output, so the rest of the
 * document keeps its exact layout.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using System;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    public class TechnicalManagerHelperCTe : ITechnicalManagerHelper
    {
        private IServicesPool _pool = null;

        public TechnicalManagerHelperCTe()
        {
        }

        public string AddTechnicalManagerTags(string xml, TorrelioJobTypeEnum jobKind, int estateCode, ILog log, bool keepTechnicalManager = false)
        {
            log.Debug($"Iniciando processamento do grupo 'infRespTec'");

            XDocument xmlDocument = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);
            string cnpj = xmlDocument.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
            string documentKey = xmlDocument.FindElement("infCte").FindAttribute("Id").ValueOrDefault()?.RemoveDocumentKeyPrefix();
            XElement infRespTec = xmlDocument.FindElement("infRespTec");

            // With keep set and a group already present, the document is returned unchanged apart
            // from re-serialization.
            if (infRespTec != null && keepTechnicalManager)
            {
                log.Debug("Grupo 'infRespTec' presente no XML");
                log.Debug($"Processamento do grupo 'infRespTec' finalizado para o documento {documentKey}");
                return xmlDocument.ToString(SaveOptions.DisableFormatting);
            }

            if (infRespTec == null || !keepTechnicalManager)
            {
                log.Debug($"Buscando cadastro de responsável técnico para o documento {documentKey} - CNPJ:  {cnpj.ToString().PadLeft(14, '0')} - Estado: {estateCode} - Documento: {jobKind.ToString()}");
                JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager.TechnicalManagerVO technicalManager = null;

                try
                {
                    // Any exception from the lookup is swallowed, so the document is handled as if
                    // no record exists.
                    technicalManager = _pool.TechnicalManagerService.GetTechnicalManager(cnpj, estateCode, jobKind);
                }
                catch (Exception)
                { }

                // Removal happens before the lookup result is checked. A document with
                // keepTechnicalManager false and no registered record therefore ends up without
                // any infRespTec.
                if (infRespTec != null)
                {
                    log.Debug($"Removendo tag 'infRespTec' do documento {documentKey}");
                    infRespTec.Remove();
                }

                // No record means the document goes out without an infRespTec group.
                if (technicalManager == null)
                {
                    log.Debug($"Nenhum cadastro de responsável técnico encontrado para o documento {documentKey}");
                    log.Debug($"Processamento do grupo 'infRespTec' finalizado para o documento {documentKey}");
                    return xmlDocument.ToString(SaveOptions.DisableFormatting);
                }

                log.Debug($"Cadastro de responsável técnico com ID {technicalManager.Id} - {technicalManager.Contact} encontrado para o documento {documentKey}");
                XElement infCte = xmlDocument.FindElement("infCte");
                log.Debug($"Adicionando dados do grupo 'infRespTec' no documento {documentKey}");
                // The new node uses infCte's default namespace so that it stays in the CTe
                // namespace.
                // idCSRT takes 3 digits in the CT-e layout (the Connector's helper uses the same size for CT-e).
                infCte.Add(technicalManager.GetInfRespTecNode(documentKey, infCte.GetDefaultNamespace(), 3));

                log.Debug($"Processamento do grupo 'infRespTec' finalizado para o documento {documentKey}");
            }

            return xmlDocument.ToString(SaveOptions.DisableFormatting);
        }
    }
}
