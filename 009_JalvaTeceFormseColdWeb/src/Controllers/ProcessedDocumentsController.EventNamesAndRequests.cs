/*
 * Builds the event-detail XML shown for processed fiscal documents, finds a document's access key
 * from the search grid, and prepares download and e-mail requests for the processed-documents
 * controller. For event display, each event's stored XML is stripped of prefixes and namespaces
 * and counted for repeating groups. It is then laid out in the order given by per-event-type
 * dictionaries from EventsHelper. The request builders copy form options and the selected
 * metadata's Cold connection into a ColdRequestVO, which the Insert methods fill with documents
 * and pass to the Cold service from ConnectorServiceFactory. The key and request helpers read the
 * currently selected metadata from StoreContext, so one must be selected in the session first. The
 * CreateSimple methods generate files directly through PDFXMLGenerator instead of inserting a
 * request.
 */
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using Telerik.Web.Mvc;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Builds an EventDisplay XML string with one Display element per event, skipping NFeCanc.
        /// A Display's child elements follow the order of the display-name dictionary for its event
        /// type. Each is named after the key plus a running counter and carries colNumber and
        /// lineCount attributes taken from the two companion dictionaries. Marker entries in the
        /// dictionary delimit groups that are repeated once per matching element of the event XML.
        /// An empty list yields a root with no Display children, and a null list throws at Count.
        /// </summary>
        private string GetDetEventNames(IList<ColdNFeEventVO> liColdNFeEvent)
        {
            //Formato Utilizado para acrescentar retorno de eventos a busca

            //<EventDisplay>
            //  <Display id="A223F218906FFB2E3700DC";tpEvento=núméro cod tpEvento>
            //    <Node1 colNumber="10" lineCount="2">Text Node1 </Node1>
            //    <Node2 colNumber="20" lineCount="1">Text Node2 </Node2>
            //  </Display>
            //</EventDisplay>
            #region Montagem XML

            XmlDocument doc = new XmlDocument();
            XmlElement raiz = doc.CreateElement("EventDisplay");

            // i indexes the whole input list, including skipped NFeCanc entries, so the cceIndex
            // written below is the position in liColdNFeEvent and not the number of Display
            // elements produced.
            for (int i = 0; i < liColdNFeEvent.Count; i++)
            {
                EventEnum tpEvento = (EventEnum)liColdNFeEvent[i].TpEvento;
                if (tpEvento == EventEnum.NFeCanc)
                {
                    continue;
                }

                XmlElement display = doc.CreateElement("Display");

                // The repeat counters are reset for every event and start at 1, so a group whose
                // count is never assigned for the event type is emitted exactly once.
                int countPending = 1;
                int countDetPag = 1;
                int countInfPrazo = 1;
                int countItensAverbados = 1;
                int countAlvarisEntregues = 1;
                string eventXml = liColdNFeEvent[i].XmlProcEvento;
                // Removing prefixes and namespaces lets the lookups below use plain local names
                // such as infEvento. Malformed event XML makes Parse throw, which aborts the whole
                // method and not just this event.
                XDocument root = XDocument.Parse(uUtil.RemoveNamespaceFromXml(JalvaTec.Services.Util.HelperXml.RemovePrefixesFromXml(eventXml)));

                #region First Cycle
                
                XmlAttribute attrId = doc.CreateAttribute("id");
                // Exit register (regSaida) and its cancellation get no id attribute. Every other type must
                // contain an infEvento element with an Id attribute; otherwise FirstOrDefault()
                // returns null and .Value throws.
                if (tpEvento != EventEnum.NFeCheckout && tpEvento != EventEnum.NFeCancCheckout)
                {
                    attrId.Value = root.FindElement("infEvento").Attributes("Id").FirstOrDefault().Value;
                    display.Attributes.Append(attrId);
                }

                // Only CTeEPEC and NFeInterestedPlayer set these flags. The generic layout branch
                // reads them to drop the CNPJ or CPF entry when the event carries no value for it,
                // so only the party id actually present is shown.
                bool isEmptyCNPJ = false;
                bool isEmptyCPF = false;

                // Each case picks the element whose occurrences become countPending, the number of
                // passes over the @FOREACH@ group. Event types with no case keep countPending at
                // 1. A count of 0 also results in one pass, because the repeat only happens while
                // the counter is above 1.
                switch (tpEvento)
                {
                    case EventEnum.CTeCCe:
                        // The correction letter's infCorrecao groups are counted, and the list
                        // position i is stored as cceIndex so the displayed block can be tied back
                        // to its entry in liColdNFeEvent.
                        countPending = root.FindElements("infCorrecao").Count();

                        attrId = doc.CreateAttribute("cceIndex");
                        attrId.Value = i.ToString();
                        display.Attributes.Append(attrId);

                        break;

                    case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                    case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                        countPending = root.FindElements("respPedido").Count();
                        countItensAverbados = root.FindElements("itemPedido").Count();

                        break;

                    case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                    case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                        countPending = root.FindElements("respCancPedido").Count();

                        break;

                    case EventEnum.CTeEPEC:
                        countPending = root.FindElements("toma4").Count();
                        // CTeEPEC looks for CNPJ and CPF with FindElement on the whole event
                        // document, whereas NFeInterestedPlayer below restricts the search to the
                        // children of detEvento.
                        isEmptyCNPJ = string.IsNullOrWhiteSpace(root.FindElement("CNPJ")?.ValueOrDefault());
                        isEmptyCPF = string.IsNullOrWhiteSpace(root.FindElement("CPF")?.ValueOrDefault());

                        break;

                    case EventEnum.MDFeDFeInclusion:
                        countPending = root.FindElements("infDoc").Count();

                        break;

                    case EventEnum.MDFeTransportPayment:
                        countPending = root.FindElements("infPag").Count();

                        break;

                    case EventEnum.MDFePaymentAlteration:
                        countPending = root.FindElements("infPag").Count();

                        break;

                    case EventEnum.CTeDeliveryReceipt:
                    case EventEnum.CTeInsuccess:
                        countPending = root.FindElements("infEntrega").Count();

                        break;

                    case EventEnum.NFeCheckout:
                        // For the exit register, the id attribute is taken from regSaida
                        // instead of infEvento.
                        attrId.Value = root.FindElement("regSaida").Attributes("Id").FirstOrDefault().Value;
                        display.Attributes.Append(attrId);

                        break;

                    case EventEnum.NFeInterestedPlayer:
                        isEmptyCNPJ = string.IsNullOrWhiteSpace(root.FindElement("detEvento").FindChild("CNPJ")?.ValueOrDefault());
                        isEmptyCPF = string.IsNullOrWhiteSpace(root.FindElement("detEvento").FindChild("CPF")?.ValueOrDefault());

                        break;

                    case EventEnum.NFeFinancialConciliation:
                        countPending = root.FindElements("detPag").Count();
                        break;
                    #endregion

                    case EventEnum.NFeAverbationForExport:
                        countPending = root.FindElements("itensAverbados").Count();
                        break;

                    case EventEnum.NFePresumedCreditAppropriation:
                        countPending = root.FindElements("gCredPresOper").Count();
                        break;

                    case EventEnum.NFeLossOrTheftEventBySupplier:
                    case EventEnum.NFeLossOrTheftEventByAcquirer:
                        countPending = root.FindElements("gPerecimento").Count();
                        break;

                    case EventEnum.NFeImportALCZFM:
                        countPending = root.FindElements("gConsumo").Count();
                        break;

                    case EventEnum.NFeItemImmobilization:
                        countPending = root.FindElements("gImobilizacao").Count();
                        break;

                    case EventEnum.NFeFuelCreditAppropriation:
                        countPending = root.FindElements("gConsumoComb").Count();
                        break;

                    case EventEnum.NFeDependentActivityCreditAppropriation:
                        countPending = root.FindElements("gCredito").Count();
                        break;
                }

                // The three dictionaries share keys: every non-marker key in dicEventos must also
                // exist in dicEventosColumns and dicEventosLines, or the indexers below throw
                // KeyNotFoundException. When dicEventos is empty, neither branch runs and no
                // Display is added for this event.
                Dictionary<String, String> dicEventos = EventsHelper.GetEventDetEventDisplayName(tpEvento);
                Dictionary<String, String> dicEventosColumns = EventsHelper.GetEventDetEventColNumberProperty(tpEvento);
                Dictionary<String, String> dicEventosLines = EventsHelper.GetEventDetEventLineCountProperty(tpEvento);

                // The two MDFe payment events are laid out per infPag instead of through
                // @FOREACH@. They use the @FOREACH1@ and @FOREACH2@ markers and add no
                // GroupSeparator elements.
                if ((tpEvento == EventEnum.MDFeTransportPayment && dicEventos.Count > 0) ||
                    (tpEvento == EventEnum.MDFePaymentAlteration && dicEventos.Count > 0))
                {
                    IEnumerable<XElement> detPag = root.FindElements("infPag");
                    // From here countPending is no longer a repeat count: it becomes the 1-based
                    // number of the infPag being processed, which is what the header-skip test
                    // below compares against 1.
                    countPending = 0;

                    int inicio;
                    if (tpEvento == EventEnum.MDFeTransportPayment) inicio = 3; else inicio = 1;

                    foreach (XElement pag in detPag)
                    {
                        countPending++;
                        // For each infPag, countInfPrazo gets the number of Comp children and
                        // countDetPag the number of infPrazo children. They drive the
                        // @ENDFOREACH1@ and @ENDFOREACH2@ jumps respectively. Example: an infPag
                        // with 3 Comp children replays the @FOREACH1@ block 3 times.
                        countInfPrazo = pag.Elements("Comp").Count();
                        countDetPag = pag.Elements("infPrazo").Count();

                        List<KeyValuePair<String, String>> lista = dicEventos.ToList();
                        int posInfPag = 1;
                        int posDetPag = 1;
                        // count restarts for every infPag and also advances on marker entries, so
                        // suffixes are not consecutive and the same element name can recur in a
                        // later infPag.
                        int count = 0;
                        for (int j = 0; j < lista.Count; j++)
                        {
                            // From the second infPag onward, the first "inicio" entries are
                            // skipped: 3 for MDFeTransportPayment and 1 for MDFePaymentAlteration. The header
                            // fields before them therefore appear only once.
                            if (countPending > 1)
                            {
                                if (j < inicio)
                                    continue;
                            }
                            count++;

                            KeyValuePair<String, String> keyInfo = lista[j];

                            if (keyInfo.Key == "@FOREACH1@")
                            {
                                posInfPag = j;
                                continue;
                            }
                            if (keyInfo.Key == "@ENDFOREACH1@")
                            {
                                if (countInfPrazo > 1)
                                {
                                    // Setting j to the marker's position makes the loop's j++
                                    // resume at the first entry after @FOREACH1@, so the block
                                    // body is replayed. Each jump lowers the counter until it
                                    // reaches 1. Example: countInfPrazo 3 gives two jumps and
                                    // three passes.
                                    j = posInfPag;
                                    countInfPrazo--;
                                }
                                continue;
                            }
                            if (keyInfo.Key == "@FOREACH2@")
                            {
                                posDetPag = j;
                                continue;
                            }
                            if (keyInfo.Key == "@ENDFOREACH2@")
                            {
                                if (countDetPag > 1)
                                {
                                    j = posDetPag;
                                    countDetPag--;
                                }
                                continue;
                            }

                            XmlElement node = doc.CreateElement(keyInfo.Key + count.ToString());
                            node.InnerText = keyInfo.Value;
                            display.AppendChild(node);

                            attrId = doc.CreateAttribute("colNumber");
                            attrId.Value = dicEventosColumns[keyInfo.Key];
                            node.Attributes.Append(attrId);

                            attrId = doc.CreateAttribute("lineCount");
                            attrId.Value = dicEventosLines[keyInfo.Key];
                            node.Attributes.Append(attrId);

                            // AppendChild on a node already in raiz moves it instead of
                            // duplicating it, so the Display still ends up once under the root. If
                            // the event has no infPag, this loop never runs and no Display is
                            // added.
                            raiz.AppendChild(display);

                        }
                    }

                }
                else if (dicEventos.Count > 0)
                {
                    List<KeyValuePair<String, String>> lista = dicEventos.ToList();
                    int posicao = 1;
                    int posicao1 = 1;
                    int posicao2 = 1;
                    int count = 0;

                    // Generic layout in dictionary order. The body between @FOREACH@ and
                    // @ENDFOREACH@ repeats countPending times, and the body between @FOREACH1@ and
                    // @ENDFOREACH1@ repeats countInfPrazo times, with a GroupSeparator element
                    // between consecutive passes. Only the MDFe branch assigns countInfPrazo, so
                    // here the inner group is emitted once.
                    for (int j = 0; j < lista.Count; j++)
                    {
                        // count advances on every entry, including markers and skipped CNPJ or CPF
                        // keys. Element suffixes are therefore unique within the Display but not
                        // consecutive.
                        count++;

                        KeyValuePair<String, String> keyInfo = lista[j];

                        if (keyInfo.Key == "@FOREACH@")
                        {
                            posicao = j;
                            continue;
                        }

                        if (keyInfo.Key == "@ENDFOREACH@")
                        {
                            if (countPending > 1)
                            {
                                // Example: three infCorrecao groups give countPending 3, so the
                                // body is emitted three times with two GroupSeparator elements
                                // between the passes.
                                j = posicao;
                                countPending--;
                                XmlElement n = doc.CreateElement("GroupSeparator");
                                display.AppendChild(n);
                            }
                            continue;
                        }

                        if (keyInfo.Key == "@FOREACH1@")
                        {
                            posicao1 = j;
                            continue;
                        }
                        if (keyInfo.Key == "@ENDFOREACH1@")
                        {
                            if (countInfPrazo > 1)
                            {
                                j = posicao1;
                                countInfPrazo--;
                                XmlElement n = doc.CreateElement("GroupSeparator");
                                display.AppendChild(n);
                            }
                            continue;
                        }

                        if (keyInfo.Key.Equals("CNPJ") && isEmptyCNPJ) continue;
                        if (keyInfo.Key.Equals("CPF") && isEmptyCPF) continue;

                        XmlElement node = doc.CreateElement(keyInfo.Key + count.ToString());
                        node.InnerText = keyInfo.Value;
                        display.AppendChild(node);

                        attrId = doc.CreateAttribute("colNumber");
                        attrId.Value = dicEventosColumns[keyInfo.Key];
                        node.Attributes.Append(attrId);

                        attrId = doc.CreateAttribute("lineCount");
                        attrId.Value = dicEventosLines[keyInfo.Key];
                        node.Attributes.Append(attrId);
                    }

                    raiz.AppendChild(display);
                }
            }

            // The root is attached only after all events are processed, and InnerXml returns it
            // without any XML declaration, since none was created.
            doc.AppendChild(raiz);

            return doc.InnerXml;

            #endregion
        }

        /// <summary>
        /// Returns the key of grid row id. For special metadata kinds it is the Id attribute of the
        /// infNFe, infCte or infMDFe element in the stored compressed XML, otherwise the value of
        /// the first identifier field. The row is fetched again and merged into the shared
        /// _gridTable, which keeps accumulating rows across calls.
        /// </summary>
        private string GetDocumentKey(int id)
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));

            var selectedMetadataData = this.GetSearchResults(new List<long>() { id });

            var gridSelectedMetadataData = this.GetSearchResults(metadata, id);
            // The fetched table is keyed on OID before the merge. Rows.Find(id) then looks the row
            // up through _gridTable's primary key, and if no row matches, dr1 is null and the
            // field access that follows throws.
            gridSelectedMetadataData.PrimaryKey = new DataColumn[] { gridSelectedMetadataData.Columns["OID"] };
            _gridTable.Merge(gridSelectedMetadataData);

            DataRow dr1 = _gridTable.Rows.Find(id);


            if (((SpecialMetadataKind)metadata.SpecialKind) != SpecialMetadataKind.None)
            {
                var field = GetXmlFieldName(metadata);
                // The grid field named by GetXmlFieldName holds the document XML in compressed
                // form, so it has to be decompressed before its access key can be read.
                var docXmlOnDb = Compression.DeCompress(dr1[field].ToString());

                return GetAccessKeyValue(metadata, docXmlOnDb);
            }
            else
            {
                // An identifier field list with no entries makes the [0] access throw.
                string idField = metadata.GetIdentifierFieldList()[0].name;
                return dr1[idField].ToString();
            }
        }

        /// <summary>
        /// Scans only the direct children of the document element for infNFe (the default), infCte
        /// (CTe, OSe, GVTe) or infMDFe (MDFe) and returns the first match's Id attribute. A
        /// matching element nested deeper is not found and the result is an empty string. A match
        /// with no Id attribute throws NullReferenceException.
        /// </summary>
        private string GetAccessKeyValue(ColdMetadataVO metadata, string docXml)
        {
            XmlDocument xmlFile = new XmlDocument();
            xmlFile.LoadXml(docXml);

            XmlNode root = xmlFile.DocumentElement;
            XmlNodeList childNodes = root.ChildNodes;

            string tp = "infNFe";
            if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.OSe || metadata.SpecialKind == SpecialMetadataKind.GVTe)
                tp = "infCte";
            if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
                tp = "infMDFe";

            foreach (XmlNode child in childNodes)
            {
                if (child.Name == tp)
                {
                    return child.Attributes["Id"].Value;
                }
            }
            return "";
        }

        #region Download/Email Management
        /// <summary>
        /// A download goes to the background when more than one document is selected, when event
        /// XML is requested, or when more than one of the four content options is checked. Example:
        /// one document with chkDanfeDacte and chkProc gives selectedImages 2 and returns true,
        /// while the same document with only chkProc returns false. chkGroupPDFs and chkOtherPDFs
        /// are not counted.
        /// </summary>
        private Boolean IsBackGroundRequestDownload(DownloadModel download)
        {
            if (download.hfCountDocs > 1 || download.chkProcEvent) return true;

            var selectedImages = 0;
            if (download.chkDanfeDacte) selectedImages++;
            if (download.chkAssociatedDocs) selectedImages++;
            if (download.chkProc) selectedImages++;
            if (download.chkProcCanc) selectedImages++;

            if (selectedImages > 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the Cold service used for inserting requests. The selected metadata's connection
        /// is cloned, and the clone, not the object held by StoreContext, gets its connection
        /// string and provider replaced with the file generator database settings from
        /// GeneralSettings.
        /// </summary>
        private IColdService GetRequestColdService()
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connection = StoreContext.GetColdConnection(this, metadata.name);

            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            coldService.ConnectionData = (ColdConnectionVO)connection.Clone();
            coldService.ConnectionData.DatabaseConnection = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            coldService.ConnectionData.providerKind = GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

            return coldService;
        }

        /// <summary>
        /// Copies the download form's checkboxes into the request options. OtherPDFs takes the
        /// associateDocs selection only when chkOtherPDFs is checked, otherwise it keeps whatever
        /// value ColdRequestVO starts with.
        /// </summary>
        private ColdRequestVO GetColdDownloadRequestVO(DownloadModel download)
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connection = StoreContext.GetColdConnection(this, metadata.name);
            var userData = StoreContext.GetCurrentUser(this);

            ColdRequestVO retorno = new ColdRequestVO();

            retorno.ColdConnectionId = connection.id;
            retorno.RequestName = download.txtRequestName;
            retorno.UserName = userData.UserName;
            retorno.Domain = userData.Domain;
            retorno.RequestDate = DateTime.Now;
            retorno.RequestData.Options.FiscalDocuments = download.chkDanfeDacte;
            retorno.RequestData.Options.AssociatedDocs = download.chkAssociatedDocs;
            retorno.RequestData.Options.ProcXml = download.chkProc;
            retorno.RequestData.Options.ProcCancXml = download.chkProcCanc;
            retorno.RequestData.Options.ProcEventoXml = download.chkProcEvent;
            retorno.RequestData.Options.AllEvents = download.AllEvents;
            retorno.RequestData.Options.GroupPDFs = download.chkGroupPDFs;
            if (download.chkOtherPDFs) retorno.RequestData.Options.OtherPDFs = download.associateDocs;
            retorno.RequestData.Options.SimplifiedHeader = download.chkSimplifiedHeader;

            return retorno;
        }

        /// <summary>
        /// Builds a BI download request with no form input: only processed and cancellation XML are
        /// requested, and DownloadBI is taken from the connection's BiDestinationFiles.
        /// </summary>
        private ColdRequestVO GetColdDownloadBIRequestVO()
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connection = StoreContext.GetColdConnection(this, metadata.name);
            var userData = StoreContext.GetCurrentUser(this);

            ColdRequestVO retorno = new ColdRequestVO();

            retorno.ColdConnectionId = connection.id;
            retorno.UserName = userData.UserName;
            retorno.Domain = userData.Domain;
            retorno.RequestDate = DateTime.Now;
            // The name joins the user name, the day, month and year, and then the hour, minute,
            // second and millisecond. The parts within each group are concatenated with no
            // separator or zero padding.
            retorno.RequestName = retorno.UserName + "_" + retorno.RequestDate.Day + retorno.RequestDate.Month + retorno.RequestDate.Year + "_" + retorno.RequestDate.Hour + retorno.RequestDate.Minute + retorno.RequestDate.Second + retorno.RequestDate.Millisecond;
            retorno.RequestData.Options.ProcXml = true;
            retorno.RequestData.Options.ProcCancXml = true;
            retorno.RequestData.Options.DownloadBI = connection.BiDestinationFiles;

            return retorno;
        }


        /// <summary>
        /// Same mapping as the download request plus a new TPEmailOptions carrying account,
        /// recipient, subject and body. GroupPDFs and OtherPDFs are not set for e-mail requests.
        /// </summary>
        private ColdRequestVO GetColdEmailRequestVO(EmailModel email)
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connection = StoreContext.GetColdConnection(this, metadata.name);
            var userData = StoreContext.GetCurrentUser(this);

            ColdRequestVO retorno = new ColdRequestVO();

            retorno.ColdConnectionId = connection.id;
            retorno.RequestName = email.txtRequestName;
            retorno.UserName = userData.UserName;
            retorno.Domain = userData.Domain;
            retorno.RequestDate = DateTime.Now;
            retorno.RequestData.Options.FiscalDocuments = email.chkDanfeDacte;
            retorno.RequestData.Options.AssociatedDocs = email.chkAssociatedDocs;
            retorno.RequestData.Options.ProcXml = email.chkProc;
            retorno.RequestData.Options.ProcCancXml = email.chkProcCanc;
            retorno.RequestData.Options.ProcEventoXml = email.chkProcEvent;
            retorno.RequestData.Options.AllEvents = email.AllEvents;
            retorno.RequestData.Options.EmailOptions = new TPEmailOptions();
            retorno.RequestData.Options.EmailOptions.EmailAccountId = email.ddlEmailAccount;
            retorno.RequestData.Options.EmailOptions.DestinationAddress = email.txtReceiver;
            retorno.RequestData.Options.EmailOptions.Subject = email.txtSubject;
            retorno.RequestData.Options.EmailOptions.Body = email.txtBody;
            retorno.RequestData.Options.SimplifiedHeader = email.chkSimplifiedHeader;

            return retorno;
        }


        /// <summary>
        /// Stores a download request through the Cold service, filled either with every document of
        /// the current search when hfIsAllSearch is set, or with the ids posted by the form.
        /// </summary>
        private void InsertRequestDownload(DownloadModel download)
        {
            var coldService = GetRequestColdService();

            ColdRequestVO creq = GetColdDownloadRequestVO(download);

            if (download.hfIsAllSearch)
            {
                creq.RequestData.Documents.AddRange(GetAllSearchData());
            }
            else
            {
                foreach (String docId in download.id)
                {
                    ColdRequestDocumentVO crd = new ColdRequestDocumentVO();
                    // Each posted id has the form OID_status: the first part is parsed as the OID
                    // and the second, after OnlyNumerics, as the status. Example: 42_3 gives OID
                    // 42 and status 3. An id without an underscore, or with a non-numeric OID,
                    // throws.
                    var docData = docId.Split('_');
                    crd.OID = Int64.Parse(docData[0]);
                    crd.Status = Int32.Parse(docData[1].OnlyNumerics());
                    creq.RequestData.Documents.Add(crd);
                }
            }

            coldService.InsertRequest(creq);
        }

        /// <summary>
        /// Follows the same flow as InsertRequestDownload, using the options from the e-mail form.
        /// </summary>
        private void InsertRequestEmail(EmailModel email)
        {
            var coldService = GetRequestColdService();

            ColdRequestVO creq = GetColdEmailRequestVO(email);

            if (email.hfIsAllSearch)
            {
                creq.RequestData.Documents.AddRange(GetAllSearchData());
            }
            else
            {
                foreach (String docId in email.id)
                {
                    ColdRequestDocumentVO crd = new ColdRequestDocumentVO();
                    var docData = docId.Split('_');
                    crd.OID = Int64.Parse(docData[0]);
                    crd.Status = Int32.Parse(docData[1].OnlyNumerics());
                    creq.RequestData.Documents.Add(crd);
                }
            }

            coldService.InsertRequest(creq);
        }

        /// <summary>
        /// Rebuilds the current search from the query arguments saved in session and asks the Cold
        /// service for the matching documents as request entries. Returns null when the metadata
        /// has allowable fields defined but StoreContext returns no permission filter for it.
        /// </summary>
        private List<ColdRequestDocumentVO> GetAllSearchData()
        {
            List<JalvaTec.Services.Business.Cold.QueryItemVO> queryArgs = new List<QueryItemVO>();
            List<QueryItemVO> queryArgsTelerikFilter = new List<QueryItemVO>();
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connection = StoreContext.GetColdConnection(this, metadata.name);

            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            // Unlike GetRequestColdService, this assigns the connection as stored, so the document
            // query runs against the connection's own database settings.
            coldService.ConnectionData = connection;

            var perms = StoreContext.GetPermissionFilter(this, metadata.oid);

            if (metadata.GetAllowebleFieldList().Count > 0 && perms.Count == 0)
                return null;

            ManifestationDocumentFilter mdf = ManifestationDocumentFilter.None;


            System.Collections.Generic.List<JalvaTec.Services.Business.Cold.QueryItemVO> arguments = StoreContext.GetFromSession(this, SessionKeys.QueryArguments) as List<QueryItemVO>;
            if (arguments != null)
            {
                // A STATUSNFE argument with value 1 sets mdf to With and one with value 2 sets it
                // to Without, and neither is forwarded as a filter; a later one overrides an
                // earlier one. STATUSNFE with any other value is forwarded like an ordinary
                // filter. Arguments whose value equals either unfilled mask pattern are dropped.
                // Every argument must be an EntryItemVO or the cast throws.
                foreach (var argument in arguments)
                {
                    if (((JalvaTec.Services.Business.Cold.EntryItemVO)argument).FieldName.ToUpper().IsIn("STATUSNFE") && ((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue == "1")
                    {
                        mdf = ManifestationDocumentFilter.With;
                    }
                    else if (((JalvaTec.Services.Business.Cold.EntryItemVO)argument).FieldName.ToUpper().IsIn("STATUSNFE") && ((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue == "2")
                    {
                        mdf = ManifestationDocumentFilter.Without;
                    }
                    else if (((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue != "___.___.___-__" && ((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue != "__.___.___/____-__")
                    {
                        queryArgs.Add(new JalvaTec.Services.Business.Cold.QueryItemVO((((JalvaTec.Services.Business.Cold.EntryItemVO)argument)).FieldName, argument.OperationString, ((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue));
                        queryArgsTelerikFilter.Add(new JalvaTec.Services.Business.Cold.QueryItemVO((((JalvaTec.Services.Business.Cold.EntryItemVO)argument)).FieldName, argument.OperationString, ((JalvaTec.Services.Business.Cold.EntryItemVO)argument).QueryValue));
                    }
                }
            }

            // When no query arguments are stored in session, the filter list is empty and mdf
            // stays None.
            return coldService.RetrieveDocumentDataToRequest(queryArgsTelerikFilter, perms, coldService.ConnectionData.Tablename, metadata, mdf);
        }

        /// <summary>
        /// Generates the files for the first posted id right away with every chosen option, and
        /// keeps only the first returned file name. An empty result makes fileList[0] throw.
        /// </summary>
        private void CreateSimpleRequestDownload(DownloadModel download)
        {
            PDFXMLGenerator pdfZip = new PDFXMLGenerator(this, download.chkDanfeDacte, download.chkAssociatedDocs, download.chkProc, download.chkProcCanc, download.chkProcEvent, download.AllEvents, download.id[0], download.chkSimplifiedHeader);
            var fileList = pdfZip.GetDocumentFile();
            download.filename = fileList[0];
        }

        /// <summary>
        /// Immediate single-document download. The generator gets false for the two options that
        /// CreateSimpleRequestDownload takes from chkDanfeDacte and chkAssociatedDocs. Instead,
        /// when documents were chosen in the grid, one PDF is built from them using the
        /// DownloadItems list kept in session and placed first in the list.
        /// </summary>
        private void CreateSimpleDownload(DownloadModel download)
        {
            List<string> fileList = new List<string>();
            PDFXMLGenerator pdfZip = new PDFXMLGenerator(this, false, false, download.chkProc, download.chkProcCanc, download.chkProcEvent, download.AllEvents, download.id[0], download.chkSimplifiedHeader);

            if (download.selectedDocumentIds != null && download.selectedDocumentIds.Length > 0)
            {
                var downloadGrid = Session[SessionKeys.DownloadItems] as System.Collections.Generic.List<DownloadDocumentGridModel>;
                var pdfFromAssociateDocs = pdfZip.GeneratePdfDocument(download.selectedDocumentIds.ToList(), downloadGrid);
                fileList.Add(pdfFromAssociateDocs);
            }

            var listFromPdf = pdfZip.GetDocumentFile();
            if (listFromPdf != null && listFromPdf.Count > 0) listFromPdf.ForEach(x => fileList.Add(x));

            // Exactly one file is returned as is, while zero or several files are packed through
            // GenerateZipFile.
            if (fileList.Count == 1) download.filename = fileList[0];
            else download.filename = GenerateZipFile(fileList);
        }
    }
    #endregion
}
