/*
 * Validation steps for incoming NF-e, CT-e, CT-e OS and MDF-e XML files, all working on one
 * FileItem. They cover modal-specific CT-e schemas, event detail schemas, output connection
 * lookup, duplicate detection against earlier log records, blocking of documents already handled
 * by another job, and access-key extraction. Each method reads the item's XmlContent and
 * ProcessType and writes its outcome back onto the item (RejectReason, InvalidType,
 * schemaFailedDescription, ConnectionId, LogDocID, processId), returning false to reject. Schema
 * checks build a folder from EntryDocumentsFolder plus the version without dots and hand off to
 * the EntrySchemaValidationManager singleton. Several branches depend on the central-ambient flag
 * in GeneralSettings.
 */
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.License.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Remoting;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using PowerBI;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Web;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Gerencia o início do processo de validação de XML de NF-e de entrada
    /// </summary>
    public partial class EntryInputManager
    {
        #region Métodos de validação
        /// <summary>
        /// Validates the modal-specific part of a CT-e against its own XSD and returns true when no
        /// such check applies. The normal-CT-e branch is tested first, so a file with infCTeNorm
        /// and a version other than "1.03" never reaches the simplified branch. A version "1.03"
        /// file with infCTeNorm falls through to the CTeSimp test and otherwise returns true.
        /// </summary>
        private bool ValidateEntryProcCTe(FileItem currentFile)
        {
            XmlManipulation util = new XmlManipulation();
            // The version comes from the versao attribute of infCte and feeds both the schema
            // folder and the schema file name. For example, "3.00" gives folder suffix "300" and a
            // file name ending in "3.00.xsd".
            string version = util.TagSeekAttribute(currentFile.XmlContent, "infCte", "versao");

            //Valida o schema específico do modal
            if (version != "1.03" && currentFile.XmlContent.Contains("infCTeNorm"))
            {
                _log.Debug("Validando modal específico do CT-e.");
                XmlManipulation modalCTeManipulacao = new XmlManipulation(currentFile.XmlContent);

                // Extracts the infModal element, including its attributes, as raw XML text, so the
                // modal block can be validated on its own.
                string xmlInfModal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "infModal");

                // Dots are removed only from the folder part. For version "4.00" the folder is
                // EntryDocumentsFolder\schemas\cte\400, while the file name keeps "4.00".
                string folderSchema = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\cte\"
                                      + version.Replace(".", "");

                string schemaFile = string.Empty;
                xmlInfModal = xmlInfModal.Trim();
                // The modal code selects both the XSD and the root element that needs its
                // namespace restored. "01" is road, "02" air, "03" waterway, "04" rail, "05"
                // pipeline and "06" multimodal.
                string modal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "modal");
                string nameSpace = "http://www.portalfiscal.inf.br/cte";

                // Strips namespaces from the fragment. Each case below then adds the CT-e default
                // namespace back onto the modal's root tag by plain string replacement, so the
                // fragment validates against the target namespace passed to ValidateSchema.
                xmlInfModal = uUtil.RemoveNamespaceFromXml(xmlInfModal);

                switch (modal)
                {
                    case "01":
                        schemaFile = XsdsNames.cteModalRodoviario.GetDescription() + version + ".xsd";
                        // Replace acts on every occurrence of the text "<rodo" in the fragment,
                        // not only on the first tag.
                        xmlInfModal = xmlInfModal.Replace("<rodo", "<rodo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "02":
                        schemaFile = XsdsNames.cteModalAereo.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aereo", "<aereo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "03":
                        schemaFile = XsdsNames.cteModalAquaviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aquav", "<aquav" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "04":
                        schemaFile = XsdsNames.cteModalFerroviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<ferrov", "<ferrov" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "05":
                        schemaFile = XsdsNames.cteModalDutoviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<duto", "<duto" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;
                    // The multimodal code "06" exists only in this normal-CT-e branch. The
                    // simplified branch below handles codes "01" to "03" only.
                    case "06":
                        schemaFile = XsdsNames.cteMultiModal.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<multimodal", "<multimodal" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;
                }

                // The failure text is written straight into the item's schemaFailedDescription
                // field through the out parameter, whether or not the document is later rejected.
                bool validateModal = EntrySchemaValidationManager.GetInstance().ValidateSchema(folderSchema, xmlInfModal, schemaFile, nameSpace, out currentFile.schemaFailedDescription);

                // RejectReason is set to InvalidSchema only in the central ambient. Elsewhere the
                // method still returns false, but leaves RejectReason unchanged.
                if (!validateModal && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    _log.Debug("O schema específico do modal " + schemaFile + " é inválido.");
                    currentFile.RejectReason = RejectMessages.InvalidSchema;
                }
                return validateModal;
            }
            //Valida CT-e Simplificado apenas fora do ambiente central
            else if (currentFile.XmlContent.Contains("CTeSimp") && !GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Runs only outside the central ambient, which is the opposite of the CTeSimp
                // condition in ValidateEntryProcCTeOS.
                _log.Debug("Validando modal específico do CT-e Simplificado.");
                XmlManipulation modalCTeManipulacao = new XmlManipulation(currentFile.XmlContent);

                // For the simplified CT-e the fragment is the ide element rather than infModal.
                // The modal-specific replacements below are then applied to that text.
                string xmlInfModal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "ide");

                string folderSchema = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\cte\"
                                      + version.Replace(".", "");

                string schemaFile = string.Empty;
                xmlInfModal = xmlInfModal.Trim();
                string modal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "modal");
                string nameSpace = "http://www.portalfiscal.inf.br/cte";

                xmlInfModal = uUtil.RemoveNamespaceFromXml(xmlInfModal);

                // Only road, air and waterway modal codes get a schema file name here.
                switch (modal)
                {
                    case "01":
                        schemaFile = XsdsNames.cteModalRodoviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<rodo", "<rodo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "02":
                        schemaFile = XsdsNames.cteModalAereo.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aereo", "<aereo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "03":
                        schemaFile = XsdsNames.cteModalAquaviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aquav", "<aquav" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;
                }

                // Unlike the normal branch, a failure here sets no RejectReason. Only
                // schemaFailedDescription is filled.
                return EntrySchemaValidationManager.GetInstance().ValidateSchema(folderSchema, xmlInfModal, schemaFile, nameSpace, out currentFile.schemaFailedDescription);
            }
            else return true; // caso não tenha o "infCTeNorm" será sempre true.
        }

        /// <summary>
        /// CT-e OS counterpart of ValidateEntryProcCTe. It validates the road OS modal only when
        /// the service type calls for it, and returns true whenever there is nothing specific to
        /// check. Unlike the CT-e method, this one applies no version "1.03" exclusion.
        /// </summary>
        private bool ValidateEntryProcCTeOS(FileItem currentFile)
        {
            XmlManipulation util = new XmlManipulation();
            string version = util.TagSeekAttribute(currentFile.XmlContent, "infCte", "versao");

            // Valida o schema específico do modal
            if (currentFile.XmlContent.Contains("infCTeNorm"))
            {
                _log.Debug("Validando modal específico do CT-e.");
                XmlManipulation modalCTeManipulacao = new XmlManipulation(currentFile.XmlContent);

                // A missing or blank infModal returns true straight away, because a CT-e OS
                // without a modal block has nothing modal-specific to validate.
                string xmlInfModal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "infModal");

                // Caso não exista Modal retorna sucesso
                if (string.IsNullOrWhiteSpace(xmlInfModal))
                    return true;

                // Same folder rule as for CT-e: EntryDocumentsFolder\schemas\cte plus the version
                // without dots.
                string folderSchema = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\cte\"
                                      + version.Replace(".", "");

                string schemaFile = string.Empty;
                xmlInfModal = xmlInfModal.Trim();
                string modal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "modal");
                string nameSpace = "http://www.portalfiscal.inf.br/cte";

                xmlInfModal = uUtil.RemoveNamespaceFromXml(xmlInfModal);

                switch (modal)
                {
                    case "01":
                        // tpServ is read only for modal "01". Its value decides whether the road
                        // OS schema applies.
                        var tpServ = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "tpServ");

                        // Only service types "6" and "8" are validated against the rodoOS schema.
                        // For example, tpServ "7" takes the else branch and returns true without
                        // any schema check.
                        if (tpServ.IsIn("6", "8"))
                        {
                            schemaFile = XsdsNames.cteModalRodoviarioOS.GetDescription() + version + ".xsd";
                            xmlInfModal = xmlInfModal.Replace("<rodoOS", "<rodoOS" + " " + "xmlns=\"" + nameSpace + "\"");
                        }
                        else
                        {
                            // This return leaves the method before ValidateSchema, so
                            // schemaFailedDescription is not touched for these service types.
                            return true; //Caso não tenha um modalRodoviarioOS retorna sucesso
                        }

                        break;
                }

                // Failure sets no RejectReason here; the caller only gets false and the
                // description through the out field.
                bool validateModal = EntrySchemaValidationManager.GetInstance().ValidateSchema(folderSchema, xmlInfModal, schemaFile, nameSpace, out currentFile.schemaFailedDescription);

                return validateModal;
            }
            //Valida CT-e Simplificado apenas no ambiente central
            else if (currentFile.XmlContent.Contains("CTeSimp") && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Unlike ValidateEntryProcCTe, the simplified check in the OS path runs only
                // inside the central ambient.
                _log.Debug("Validando modal específico do CT-e Simplificado.");
                XmlManipulation modalCTeManipulacao = new XmlManipulation(currentFile.XmlContent);

                string xmlInfModal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "ide");

                string folderSchema = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\cte\"
                                      + version.Replace(".", "");

                string schemaFile = string.Empty;
                xmlInfModal = xmlInfModal.Trim();
                string modal = modalCTeManipulacao.TagSeekWithAttribute(currentFile.XmlContent, "modal");
                string nameSpace = "http://www.portalfiscal.inf.br/cte";

                xmlInfModal = uUtil.RemoveNamespaceFromXml(xmlInfModal);

                switch (modal)
                {
                    case "01":
                        schemaFile = XsdsNames.cteModalRodoviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<rodo", "<rodo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "02":
                        schemaFile = XsdsNames.cteModalAereo.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aereo", "<aereo" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;

                    case "03":
                        schemaFile = XsdsNames.cteModalAquaviario.GetDescription() + version + ".xsd";
                        xmlInfModal = xmlInfModal.Replace("<aquav", "<aquav" + " " + "xmlns=\"" + nameSpace + "\"");
                        break;
                }

                // The result of the simplified check is returned directly, with no reject reason
                // recorded.
                return EntrySchemaValidationManager.GetInstance().ValidateSchema(folderSchema, xmlInfModal, schemaFile, nameSpace, out currentFile.schemaFailedDescription);
            }
            else return true; // caso não tenha o "infCTeNorm" será sempre true.
        }

        /// <summary>
        /// Validates the detEvento payload of an NF-e, CT-e or CT-e OS event against the XSD for
        /// its event type code. The process type picks the namespace, the schema folder and how the
        /// fragment is cut out. NF-e validates the whole detEvento element, while CT-e and CT-e OS
        /// validate only the event-specific child inside detEvento.
        /// </summary>
        private bool ValidateSchemaSpecificEvent(FileItem currentFile)
        {
            XmlManipulation util = new XmlManipulation();
            // tpEvento is the six-digit event code. In every branch it is the only key used to
            // choose the schema file name.
            string tpEvento = util.TagSeek(currentFile.XmlContent, "tpEvento");
            string eventXml = string.Empty;
            string folderSchemaEventos = string.Empty;
            string schemaFile = string.Empty;
            string targetNamespace = "";
            // The whole content is parsed up front. Malformed XML makes XDocument.Parse throw
            // before any branch runs, and the exception leaves this method.
            XDocument xDoc = XDocument.Parse(currentFile.XmlContent);

            // If the process type matches none of the three event types, every string stays empty,
            // and ValidateSchema at the end still runs with an empty folder, XML, schema and
            // namespace.
            if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe)
            {
                targetNamespace = "http://www.portalfiscal.inf.br/nfe";

                // For NF-e events the version comes from procEventoNFe, not from the inner event,
                // and is used for both folder and file name.
                string versao = util.TagSeekAttribute(currentFile.XmlContent, "procEventoNFe", "versao");

                // For example, versao "1.00" gives folder
                // EntryDocumentsFolder\schemas\eventosNFe\100 and a schema file name ending in
                // "1.00.xsd".
                folderSchemaEventos = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\eventosNFe\"
                                      + versao.Replace(".", "");

                // Each NF-e event code maps to exactly one schema description. Codes not listed
                // leave schemaFile empty.
                switch (tpEvento)
                {
                    case "110111":
                        schemaFile = XsdsEventNames.nfeEventCanc.GetDescription() + versao + ".xsd";
                        break;

                    case "110110":
                        schemaFile = XsdsEventNames.nfeEventCCe.GetDescription() + versao + ".xsd";
                        break;

                    case "110130":
                        schemaFile = XsdsEventNames.nfeEventDeliveryReceipt.GetDescription() + versao + ".xsd";
                        break;

                    case "110131":
                        schemaFile = XsdsEventNames.nfeEventCancDeliveryReceipt.GetDescription() + versao + ".xsd";
                        break;

                    case "110192":
                        schemaFile = XsdsEventNames.nfeEventDeliveryInsucess.GetDescription() + versao + ".xsd";
                        break;

                    case "110193":
                        schemaFile = XsdsEventNames.nfeEventCancDeliveryInsucess.GetDescription() + versao + ".xsd";
                        break;

                    case "110750":
                        schemaFile = XsdsEventNames.nfeEventFinancial.GetDescription() + versao + ".xsd";
                        break;

                    case "110751":
                        schemaFile = XsdsEventNames.nfeEventCancelFinancial.GetDescription() + versao + ".xsd";
                        break;

                    case "112110":
                        schemaFile = XsdsEventNames.nfeEffectivePayment.GetDescription() + versao + ".xsd";
                        break;

                    case "112120":
                        schemaFile = XsdsEventNames.nfeImportALCZFM.GetDescription() + versao + ".xsd";
                        break;

                    case "112130":
                        schemaFile = XsdsEventNames.nfeLossOrTheftEventBySupplier.GetDescription() + versao + ".xsd";
                        break;

                    case "112140":
                        schemaFile = XsdsEventNames.nfeNoSupplyWithAdvancePayment.GetDescription() + versao + ".xsd";
                        break;

                    case "211110":
                        schemaFile = XsdsEventNames.nfePresumedCreditAppropriation.GetDescription() + versao + ".xsd";
                        break;

                    case "211124":
                        schemaFile = XsdsEventNames.nfeLossOrTheftEventByAcquirer.GetDescription() + versao + ".xsd";
                        break;

                    case "211128":
                        schemaFile = XsdsEventNames.nfeDebitAcceptanceByCreditNote.GetDescription() + versao + ".xsd";
                        break;

                    case "211130":
                        schemaFile = XsdsEventNames.nfeItemImmobilization.GetDescription() + versao + ".xsd";
                        break;

                    case "211140":
                        schemaFile = XsdsEventNames.nfeFuelCreditAppropriation.GetDescription() + versao + ".xsd";
                        break;

                    case "211150":
                        schemaFile = XsdsEventNames.nfeDependentActivityCreditAppropriation.GetDescription() + versao + ".xsd";
                        break;

                    case "212110":
                        schemaFile = XsdsEventNames.nfeIBSTransfer.GetDescription() + versao + ".xsd";
                        break;

                    case "212120":
                        schemaFile = XsdsEventNames.nfeCBSTransfer.GetDescription() + versao + ".xsd";
                        break;

                    case "412120":
                        schemaFile = XsdsEventNames.nfeIBSTransferFisco.GetDescription() + versao + ".xsd";
                        break;

                    case "412130":
                        schemaFile = XsdsEventNames.nfeCBSTransferFisco.GetDescription() + versao + ".xsd";
                        break;

                    case "110001":
                        schemaFile = XsdsEventNames.nfeGenericCancellationEvent.GetDescription() + versao + ".xsd";
                        break;

                    case "110300":
                        schemaFile = XsdsEventNames.NFePaymentLink.GetDescription() + versao + ".xsd";
                        break;
                }

                // The fragment is the detEvento element found under evento/infEvento, serialized
                // through XElement.ToString, so it keeps its namespace declarations for
                // validation.
                eventXml = xDoc.FindElement("evento").FindChild("infEvento").FindChild("detEvento").ToString();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTe)
            {
                targetNamespace = "http://www.portalfiscal.inf.br/cte";

                // For CT-e events this value is replaced a few lines below by the fragment taken
                // from the parsed document.
                eventXml = util.TagSeekWithAttribute(currentFile.XmlContent, "detEvento");

                string versao = util.TagSeekAttribute(currentFile.XmlContent, "procEventoCTe", "versao");

                // CT-e and CT-e OS events share the eventosCTe schema folder, and both take the
                // version from procEventoCTe.
                folderSchemaEventos = RegConfig.Instance.EntryDocumentsFolder + @"\schemas\eventosCTe\" + versao.Replace(".", "");

                string nameSpaceEvent = string.Empty;
                // Besides the XSD, each CT-e event code names the child element of detEvento that
                // holds the event body, such as evCancCTe for cancellation "110111". That name is
                // used in the FindChild chain below.
                switch (tpEvento)
                {
                    case "110111":
                        schemaFile = XsdsEventNames.cteEventtCanc.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCancCTe";
                        break;

                    case "110110":
                        schemaFile = XsdsEventNames.cteEventCCe.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCCeCTe";
                        break;

                    case "110160":
                        schemaFile = XsdsEventNames.cteEventtMultimodal.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evRegMultimodal";
                        break;
                    case "110180":
                        schemaFile = XsdsEventNames.cteEventCE.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCECTe";
                        break;

                    case "110181":
                        schemaFile = XsdsEventNames.cteEventCancCE.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCancCECTe";
                        break;

                    case "110190":
                        schemaFile = XsdsEventNames.cteEventInsuccess.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evIECTe";
                        break;

                    case "110191":
                        schemaFile = XsdsEventNames.cteEventCancelInsuccess.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCancIECTe";
                        break;
                    // Eventos de vínculo de cobrança
                    case "110300":
                        schemaFile = XsdsEventNames.ctePaymentLink.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evVincPgto";
                        break;

                    case "110301":
                        schemaFile = XsdsEventNames.cteCancelPaymentLink.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCancVincPgto";
                        break;
                }

                // Validates only the event-specific child, for example evCCeCTe for code "110110",
                // rather than the whole detEvento.
                eventXml = xDoc.FindElement("eventoCTe").FindChild("infEvento").FindChild("detEvento").FindChild(nameSpaceEvent).ToString();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsCTeOS)
            {
                targetNamespace = "http://www.portalfiscal.inf.br/cte";

                eventXml = util.TagSeekWithAttribute(currentFile.XmlContent, "detEvento");

                string versao = util.TagSeekAttribute(currentFile.XmlContent, "procEventoCTe", "versao");

                folderSchemaEventos = RegConfig.Instance.EntryDocumentsFolder
                                      + @"\schemas\eventosCTe\"
                                      + versao.Replace(".", "");

                string nameSpaceEvent = string.Empty;
                // CT-e OS events accept three codes. Cancellation and correction use the same
                // schemas and child names as CT-e, and "110170" maps to evGTV.
                switch (tpEvento)
                {
                    case "110111":
                        schemaFile = XsdsEventNames.cteEventtCanc.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCancCTe";
                        break;
                    case "110110":
                        schemaFile = XsdsEventNames.cteEventCCe.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evCCeCTe";
                        break;
                    case "110170":
                        schemaFile = XsdsEventNames.cteEventGTV.GetDescription() + versao + ".xsd";
                        nameSpaceEvent = "evGTV";
                        break;
                }

                // Same extraction path as CT-e: eventoCTe/infEvento/detEvento and then the
                // event-specific child.
                eventXml = xDoc.FindElement("eventoCTe").FindChild("infEvento").FindChild("detEvento").FindChild(nameSpaceEvent).ToString();
            }

            // Failure details go into schemaFailedDescription through the out field. No
            // RejectReason is set in this method.
            return EntrySchemaValidationManager.GetInstance().ValidateSchema(folderSchemaEventos, eventXml, schemaFile, targetNamespace, out currentFile.schemaFailedDescription);
        }

        /// <summary>
        /// Finds the registered output connection for the document and stores its id on the item.
        /// It returns false with ConnectionNotFound when none exists. The flags are checked in a
        /// fixed priority, NF-e then CT-e OS then MDF-e, and anything else is treated as CT-e, so
        /// the first true flag wins.
        /// </summary>
        private bool ValidateOutputconnection(bool isNFeProcess, bool isCTeOSPRocess, bool isMDFeProcess, FileItem currentFile)
        {
            _log.Debug("Validando existência da conexão de saída");
            OutputConnectionVO connection = null;

            // The NF-e lookup is delegated to GetNFeConnection in this class, which receives the
            // whole item.
            if (isNFeProcess)
            {
                connection = GetNFeConnection(currentFile);
            }
            else if (isCTeOSPRocess)
            {
                //Seleciona a conexão com os dados do CTe com o tipo específico (Por enquanto apenas OS)
                connection = _outputConService.GetCteOSConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe, currentFile.ProcessType);
            }
            else if (isMDFeProcess)
            {
                // The MDF-e lookup always passes false for the cancellation argument. The CT-e and
                // CT-e OS lookups pass true only when the process type is EntryProcCancCTe.
                connection = _outputConService.GetMdfeConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, false);
            }
            else
            {
                //Seleciona a conexão do CT-e com base no Job, tpEmis, versão, UF e tpAmb
                connection = _outputConService.GetCteConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe, currentFile.ProcessType);
            }

            // A missing connection rejects the document before any processing. The log line lists
            // the version, tpAmb, UF and tpEmis that were used in the lookup.
            if (connection == null)
            {
                currentFile.RejectReason = RejectMessages.ConnectionNotFound;
                _log.DebugFormat("Não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: versão {0}, tpAmb {1}, UF {2} e tpEmis {3}. O documento {4} não será processado.", currentFile.Version, currentFile.tpAmb, currentFile.UF, currentFile.tpEmis, currentFile.AcessKey);
                return false;
            }

            // ConnectionId is only assigned when a connection is found, so on failure it keeps
            // whatever value it had before.
            currentFile.ConnectionId = connection.id;

            return true;
        }

        /// <summary>
        /// Decides whether the incoming file duplicates a document already in the log, using the
        /// statuses of the previous log entry and the existing process for the same access key and
        /// process type. Returns false and saves an invalid-tab entry when the file is a duplicate.
        /// A null previousLog, or any of the three event-search process types, skips every check
        /// and returns true.
        /// </summary>
        private bool ValidateDuplicity(LogDocumentVO previousLog, FileItem currentFile)
        {
            bool isCentralAmbient = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

            // Event files are excluded because several events can legitimately share an access key
            // with an earlier document.
            if (previousLog != null && !currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                // LogDocID is linked to the previous document before any rejection decision, so it
                // stays set even when the method returns true.
                currentFile.LogDocID = previousLog.DocumentId;
                // May return null. The invoice and cancellation checks below reject only when a
                // process exists, while the cancelled-and-authorized check does not need one.
                NewProcessVO currentProcess = _processService.GetProcess(currentFile.AcessKey, currentFile.ProcessType);

                // In the central ambient, content containing "<origem>10" records an
                // ImportedDocument status and a success message on the previous document. This
                // happens before the duplicate checks, so it is recorded even if the file is then
                // rejected.
                if (isCentralAmbient && currentFile.XmlContent.Contains("<origem>10"))
                {
                    // The message family is chosen from the access key text: a key containing
                    // "NFe" uses the NF-e factory, and any other key uses the CT-e factory.
                    JalvaTec.eFormsMessages.MessageFactoryType factoryType = currentFile.AcessKey.Contains("NFe") ? JalvaTec.eFormsMessages.MessageFactoryType.NFe : JalvaTec.eFormsMessages.MessageFactoryType.CTe;
                    MessagesManager.InsertLogMessageAndStatus(
                        currentFile.processId,
                        currentFile.LogDocID,
                        LogDocumentStatusEnum.ImportedDocument,
                        factoryType,
                        JalvaTec.eFormsMessages.StatusMessages.Sucesso,
                        0,
                        (int)JalvaTec.eFormsMessages.Messages.ImportedDocument,
                        "Documento Importado"
                    );
                }

                // A previous document that has both EntryCancelled and EntryAuthorized is treated
                // as fully finished. Any non-event file with the same key is rejected, whatever
                // its process type.
                if (_logDocumentService.HasStatus(previousLog.DocumentId, LogDocumentStatusEnum.EntryCancelled)
                    && _logDocumentService.HasStatus(previousLog.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                {
                    currentFile.RejectReason = RejectMessages.Duplicated;
                    currentFile.InvalidType = InvalidTypeEnum.Duplicated;

                    // The informative duplicate message is logged only in the central ambient.
                    // When no process exists, 0 is used as the process id.
                    if (isCentralAmbient)
                    {
                        MessagesManager.InsertLogMessage(previousLog.DocumentId, currentProcess?.ProcessID ?? 0, JalvaTec.eFormsMessages.Messages.DocumentReceivedIsDuplicatedThirdParties, JalvaTec.eFormsMessages.StatusMessages.Informativo, null);

                        // If the item has no process yet, CreateEspecificProcess creates one with
                        // the Directory entry type, so the rejection has a process to attach to.
                        if (currentFile.processId == 0)
                            CreateEspecificProcess(EntryDocumentsEntryTypeEnum.Directory, currentFile, true);
                    }

                    _log.DebugFormat("O documento {0} possui status de cancelado e será descartado.", currentFile.AcessKey);
                    // Each duplicate path ends the same way: it saves the item to the invalid tab
                    // with "Não disponível" and returns false.
                    SaveInvalidTab("Não disponível", currentFile);
                    return false;
                }

                // Authorization files and cancellation files are checked against different
                // statuses. Any other process type reaching this point passes both checks and
                // returns true.
                bool isEntryProcInvoice = currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS, ProcessorEnum.EntryProcCTeSimp);
                bool isEntryProcCancInvoice = currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCancNFe, ProcessorEnum.EntryProcCancCTe);

                if (isEntryProcInvoice)
                {
                    // An authorization file is a duplicate only when a process already exists and
                    // the previous document is already EntryAuthorized.
                    if (currentProcess != null && _logDocumentService.HasStatus(previousLog.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                    {
                        currentFile.RejectReason = RejectMessages.Duplicated;
                        currentFile.InvalidType = InvalidTypeEnum.Duplicated;

                        if (isCentralAmbient)
                        {
                            MessagesManager.InsertLogMessage(currentProcess.ProcessID, previousLog.DocumentId, JalvaTec.eFormsMessages.Messages.DocumentReceivedIsDuplicatedThirdParties, JalvaTec.eFormsMessages.StatusMessages.Informativo, null);

                            // In the central ambient the item adopts the existing process id when
                            // it has none, instead of creating a new process.
                            if (currentFile.processId == 0)
                                currentFile.processId = currentProcess.ProcessID;
                        }

                        _log.DebugFormat("O documento {0} já foi processado anteriormente e será descartado.", currentFile.AcessKey);
                        SaveInvalidTab("Não disponível", currentFile);
                        return false;
                    }
                }
                else if (isEntryProcCancInvoice)
                {
                    // A cancellation file is a duplicate only when a process already exists and
                    // the previous document is already EntryCancelled.
                    if (currentProcess != null && _logDocumentService.HasStatus(previousLog.DocumentId, LogDocumentStatusEnum.EntryCancelled))
                    {
                        currentFile.RejectReason = RejectMessages.Duplicated;
                        currentFile.InvalidType = InvalidTypeEnum.Duplicated;

                        if (isCentralAmbient)
                        {
                            MessagesManager.InsertLogMessage(previousLog.DocumentId, currentProcess.ProcessID, JalvaTec.eFormsMessages.Messages.DocumentReceivedIsDuplicatedThirdParties, JalvaTec.eFormsMessages.StatusMessages.Informativo, null);

                            if (currentFile.processId == 0)
                                currentFile.processId = currentProcess.ProcessID;
                        }

                        _log.DebugFormat("O documento {0} já foi processado anteriormente e será descartado.", currentFile.AcessKey);
                        SaveInvalidTab("Não disponível", currentFile);
                        return false;
                    }
                }
            }
            // Reached when there is no previous log, for event files, or when none of the
            // duplicate conditions matched.
            return true;
        }

        /// <summary>
        /// Rejects NF-e, CT-e and simplified CT-e files whose access key was already processed by
        /// another job, but only when the job's XMLConfig has BlockDocumentsDuplicate set. Jobs
        /// that are not one of the three Torrelio entry job types always pass.
        /// </summary>
        private bool ValidateDocumentProcessOtherJobDuplicate(FileItem currentFile)
        {
            _log.Debug("Validando se o Job permite documento já processado por outro Job.");
            bool allowDocumentProcessOtherJob = false;

            // allowDocumentProcessOtherJob holds the job's BlockDocumentsDuplicate value. When it
            // is true, the cross-job check below runs.
            if (currentFile.Job is TorrelioEntryNFeJobVO)
            {
                allowDocumentProcessOtherJob = (currentFile.Job as TorrelioEntryNFeJobVO).XMLConfig.BlockDocumentsDuplicate;
            }
            else if (currentFile.Job is TorrelioEntryCTeJobVO)
            {
                allowDocumentProcessOtherJob = (currentFile.Job as TorrelioEntryCTeJobVO).XMLConfig.BlockDocumentsDuplicate;
            }
            else if (currentFile.Job is TorrelioEntryCTeOSJobVO)
            {
                allowDocumentProcessOtherJob = (currentFile.Job as TorrelioEntryCTeOSJobVO).XMLConfig.BlockDocumentsDuplicate;
            }

            // CT-e OS jobs read the flag, but process type EntryProcCTeOS is not in this list, so
            // the cross-job check is skipped for those files.
            if (allowDocumentProcessOtherJob && currentFile.ProcessType.IsIn(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcCTeSimp))
            {
                // The lookup uses the access key after RemoveDocumentKeyPrefix, not the raw
                // AcessKey stored on the item.
                if (_logDocumentService.ContainsDocumentsProcessOtherJob(currentFile.AcessKey.RemoveDocumentKeyPrefix()))
                {
                    currentFile.RejectReason = RejectMessages.BlockDocumentOutherJoin;
                    _log.DebugFormat("O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.", currentFile.AcessKey, currentFile.Job.jobName);
                    return false;
                }
            }

            // Returns true when blocking is off, the process type is not covered, or no other job
            // has processed the key.
            return true;
        }


        #endregion

        /// <summary>
        /// Reads the access key from the parsed XML according to the process type. Authorization
        /// files take it from infProt, and cancellation files from retCancNFe or retCancCTe. Any
        /// other process type, including every event type, returns an empty string. Malformed XML
        /// makes XDocument.Parse throw before any branch runs.
        /// </summary>
        private string GetKeyDocument(FileItem currentFile)
        {
            string key = string.Empty;
            XDocument xDoc = XDocument.Parse(currentFile.XmlContent);

            // The second condition adds nothing to the first: once ProcessType equals
            // EntryProcNFe, it cannot also equal EntrySearchEventsNFe.
            if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe && currentFile.ProcessType != ProcessorEnum.EntrySearchEventsNFe)
            {
                key = xDoc.FindElement("infProt")
                          .FindChild("chNFe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCancNFe)
            {
                key = xDoc.FindElement("retCancNFe")
                          .FindChild("chNFe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe && !currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                key = xDoc.FindElement("infProt")
                          .FindChild("chCTe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe)
            {
                key = xDoc.FindElement("retCancCTe")
                          .FindChild("chCTe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
            {
                key = xDoc.FindElement("infProt")
                          .FindChild("chCTe").ValueOrDefault();
            }

            // The value is empty when no branch matched, for example for EntryProcCTeSimp or MDF-e
            // process types.
            return key;
        }


    }
}
