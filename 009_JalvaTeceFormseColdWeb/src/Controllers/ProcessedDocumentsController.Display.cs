/*
 * Displays one processed document chosen by its grid id. It finds the row in the controller's
 * cached `_gridTable`, merges in that document's full search columns, and then works by the
 * metadata's `SpecialKind`. PDF kinds get a URL to `DisplayPDF`. NFe, the CTe family and MDFe get
 * their stored XML decompressed, cleaned of prefixes and namespaces, and enriched with status,
 * table index, protocol, emission type and related-id elements; the result goes to
 * `SetXmlContent`, and an XSLT URL is chosen by document version. Results reach the caller through
 * controller fields such as `_showData`, `_showNavigation`, `_xslUrl`, `_FDF` and `_alerts`.
 * `DisplayPDF` builds a single-document download file, streams it back inline and deletes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Xml;
using JalvaTec.eForms.eColdWeb;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Cold;
using Oblato.Parser;
using System.Data;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Action Methods

        /// <summary>
        /// Every exception inside the body is caught, logged and turned into a Portuguese alert in
        /// `_alerts`, so the action returns the default view in every case. When `_gridTable` is
        /// null, no lookup happens and only `_showNavigation` is cleared.
        /// </summary>
        [Authorize]
        public ActionResult Display(int id)
        {
            try
            {
                // `_gridTable` holds rows from an earlier search, and `id` is matched against its
                // primary key. `Rows.Find` throws when the table has no primary key, and the catch
                // block below reports that as an alert.
                if (_gridTable != null)
                {
                    var tbl = _gridTable;
                    var selRow = tbl.Rows.Find(id);
                    if (selRow == null)
                    {
                        // A missing row clears `_showData` and returns before `_showNavigation` is
                        // assigned, so that field keeps its previous value.
                        _showData = false;
                        return View();
                    }

                    _showData = true;
                    var xmlUtil = new XmlManipulation();
                    // The metadata is the one currently selected in `StoreContext`. Its
                    // `SpecialKind` picks the branch below, and its `HasEvent` flag decides
                    // whether event data is fetched.
                    var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
                    string statusfield = string.Empty;
                    string xmlfieldAuthorization = string.Empty;
                    string cancelfield = string.Empty;
                    string contentAuthorization = string.Empty;
                    string contentCancel = string.Empty;
                    string idRelatedFieldContent = string.Empty;
                    // `oid` is read from the grid row before the merge. It is the key used both
                    // for `GetSearchResults` and for every event lookup below.
                    long oid = Convert.ToInt64(selRow["OID"]);
                    // `&&` short-circuits, so `ShowEventos` is only queried when the metadata
                    // declares events; otherwise `hasEvents` is false.
                    bool hasEvents = metadata.HasEvent && ShowEventos(metadata, oid);
                    string statusContent = string.Empty;
                    
                    // PDF kinds skip all XML work: `_FDF` is cleared and the view receives a URL
                    // to `DisplayPDF` for this OID. Because the else branch is skipped, the
                    // status, authorization and related-id strings stay empty, and none of the
                    // later kind checks match.
                    if (metadata.SpecialKind == SpecialMetadataKind.PDF)
                    {
                        _FDF = string.Empty;
                        ViewBag.PDF = Url.Action("DisplayPDF", "ProcessedDocuments", new { oid = selRow["OID"].ToString() });
                    }
                    
                    else
                    {
                        // Gives `dataS` an `OID` primary key so `Merge` can match its rows to
                        // existing rows by key and update them in place rather than append.
                        // `selRow` is then looked up again so the reads below see the row as it
                        // now stands in `tbl`.
                        var dataS = GetSearchResults(metadata, oid);
                        dataS.PrimaryKey = new DataColumn[] { dataS.Columns["OID"] };
                        tbl.Merge(dataS);
                        selRow = tbl.Rows.Find(id);
                    
                        // Column names come from the metadata. The authorization read here is
                        // still compressed; each branch below decompresses it only when it is
                        // non-empty.
                        statusfield = GetStatusFieldName(metadata);
                        xmlfieldAuthorization = GetXmlFieldAuthorization(metadata);
                        contentAuthorization = selRow[xmlfieldAuthorization].ToString();
                        cancelfield = GetXmlFieldCancel(metadata);

                        // The indexer throws if `_IDRelatedFieldName` is not a column of the
                        // merged table. A `DBNull` value gives an empty string from `ToString`, so
                        // only a non-empty related id is kept.
                        var idRelatedField = selRow[_IDRelatedFieldName];
                        statusContent = selRow[statusfield].ToString();
                        if (idRelatedField != null && !string.IsNullOrEmpty(idRelatedField.ToString()))
                        {
                            idRelatedFieldContent = idRelatedField.ToString();
                        }
                    }

                    // NFe path. Its steps, in order: decompress and clean the XML, pick the
                    // stylesheet, read the digest and emission type, fold any cancellation into
                    // the authorization, add status, then add index, additional data, protocol and
                    // ide elements.
                    if (metadata.SpecialKind == SpecialMetadataKind.NFe)
                    {
                        string xmlfield = GetXmlFieldName(metadata);
                        string xmlContent = selRow[xmlfield].ToString();
                        string adictionalField = GetAdditionalDataFieldName(metadata);
                        string adictionalContent = selRow[adictionalField].ToString();

                        // The main XML is always decompressed. The additional data and
                        // authorization are decompressed only when non-empty, so an empty column
                        // stays an empty string.
                        xmlContent = Compression.DeCompress(xmlContent);

                        if (!string.IsNullOrEmpty(adictionalContent))
                            adictionalContent = Compression.DeCompress(adictionalContent);
                        if (!string.IsNullOrEmpty(contentAuthorization))
                            contentAuthorization = Compression.DeCompress(contentAuthorization);

                        // Prefixes are removed first and namespaces second, so that later lookups
                        // by plain local names such as `infNFe`, `Id` and `DigestValue` match.
                        xmlContent = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(xmlContent));

                        // `ExecuteXMLReader` leaves its output in `XMLResult`, which replaces
                        // `xmlContent` before any version or tag is read from it.
                        xmlUtil.ExecuteXMLReader(xmlContent, "NFe", "NFe", true);
                        xmlContent = xmlUtil.XMLResult;
                        // For a version string v read from `infNFe`, the stylesheet URL is the NFe
                        // prefix, followed by v, followed by `.xslt`.
                        _xslUrl = _nfeTransformSourcePrefixP + GetDocumentVersion(xmlContent, "infNFe") + ".xslt";
                        xmlContent = FormatDate(xmlContent);
                        // The digest and the `infNFe` `Id` are read before any elements are added.
                        // The emission type is derived from that `Id` by `UtilityWeb`.
                        string dig = xmlUtil.TagSeek(xmlContent, "DigestValue");
                        string idKeyField = xmlUtil.TagSeekAttribute(xmlContent, "infNFe", "Id");
                        string emissionMode = UtilityWeb.GetEmissionTypeFromDocKey(idKeyField);

                        //Check CancellEvent
                        ColdNFeEventVO cancellEvent = null;
                        // Only for metadata with events: the cold service is bound to this
                        // metadata's connection, and the last event with `TpEvento` 1 for this OID
                        // is taken as the cancel event. `LastOrDefault` yields null when none
                        // matches.
                        if (metadata.HasEvent)
                        {
                            IColdService service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                            service.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                            cancellEvent = service
                                .FindEventsByOid(oid, service.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 1);
                        }

                        //Cancelada
                        if (statusContent == "101" || cancellEvent != null)
                        {
                            // A document counts as cancelled when its row status is 101 or a
                            // cancel event exists. The cancel column is decompressed, and
                            // `GetInfCanc` extracts an `infCanc` fragment from it. When that
                            // yields nothing, an `infCanc` is built from the event instead.
                            string contentCancelRemovedPrefixes = selRow[cancelfield].ToString();
                            contentCancelRemovedPrefixes = Compression.DeCompress(contentCancelRemovedPrefixes);
                            string infcanc = GetInfCanc(contentCancelRemovedPrefixes, metadata.SpecialKind);
                            XElement element = new XElement("infCanc");
                            if (!string.IsNullOrEmpty(infcanc))
                            {
                                // A stored `infCanc` takes priority over the event data; the event
                                // is then used only to trigger this block.
                                element = XDocument.Parse(infcanc).Element("infCanc");
                            }
                            else if (cancellEvent != null)
                            {
                                // The event XML is cleaned the same way as the main XML, so
                                // `FindElement` can locate `retEvento` and its `infEvento` by
                                // local name.
                                cancellEvent.XmlProcEvento = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(cancellEvent.XmlProcEvento));
                                element.Add(new XElement("nProt", cancellEvent.NProt));
                                // `ToString("s")` writes the registration time in sortable ISO
                                // form without an offset. For example, 5 March 2021 14:30:00
                                // becomes `2021-03-05T14:30:00`.
                                element.Add(new XElement("dhRecbto", cancellEvent.DhRegEvento.ToString("s")));
                                XDocument docElement = XDocument.Parse(cancellEvent.XmlProcEvento);
                                XElement docEvent = docElement.FindElement("retEvento")
                                    .FindChild("infEvento");
                                var codeEvent = docEvent.FindChild("cStat").Value;
                                // An event `cStat` of 155 is written as 151, and any other value
                                // as 101. For example, an event `cStat` of 135 produces 101.
                                element.Add(new XElement("cStat", codeEvent == "155" ? "151" : "101"));
                                var descriptionEvent = docEvent.FindChild("xMotivo").Value;
                                // `xEvento` is optional. When it is present and non-empty, its
                                // text is replaced by `ChangeCancelDescriptionValue` for `infNFe`
                                // and used as `xMotivo`; otherwise the event's own `xMotivo` is
                                // used.
                                var descriptionEvent2 = docEvent.FindChild("xEvento") == null ? string.Empty : docEvent.FindChild("xEvento").Value;
                                if (!String.IsNullOrEmpty(descriptionEvent2))
                                    descriptionEvent2 = ChangeCancelDescriptionValue("infNFe");
                                element.Add(new XElement("xMotivo", string.IsNullOrEmpty(descriptionEvent2) ? descriptionEvent : descriptionEvent2));
                            }

                            // The authorization must parse as XML, and an empty string throws
                            // "Root element is missing", which the catch block reports. When its
                            // root is not `protNFe`, it is wrapped in a new `protNFe`, so that
                            // `infCanc` becomes a child. The result is serialized without
                            // indentation.
                            XElement xprotNFe = XDocument.Parse(contentAuthorization).Element("protNFe");
                            if (xprotNFe == null)
                            {
                                xprotNFe = new XElement("protNFe");
                                xprotNFe.Add(XElement.Parse(contentAuthorization));
                            }

                            xprotNFe.Add(element);
                            contentAuthorization = xprotNFe.ToString(SaveOptions.DisableFormatting);
                        }

                        //Denegada
                        if (statusContent == "110")
                        {
                            // Status 110 forces the text "Uso denegado" with the row's status and
                            // digest. Every other status, including a cancelled one, takes `cStat`
                            // and `xMotivo` from the authorization via `TagSeek`.
                            xmlContent = AddStatusAndDigestValueTagsToXML(xmlContent, statusContent, "Uso denegado", dig,
                                "infNFe");
                        }
                        else
                        {
                            xmlContent = AddStatusAndDigestValueTagsToXML(xmlContent, xmlUtil.TagSeek(contentAuthorization, "cStat"),
                            xmlUtil.TagSeek(contentAuthorization, "xMotivo"), dig, "infNFe");
                        }
                        

                        // A linear scan for `selRow`'s position in `tbl`. `DataRow` equality is by
                        // reference, so this is the merged row's index, or `Rows.Count` if it is
                        // not found. For example, the third row gives 2.
                        int tableIndex = 0;
                        for (tableIndex = 0; tableIndex < tbl.Rows.Count; tableIndex++)
                        {
                            if (tbl.Rows[tableIndex].Equals(selRow))
                                break;
                        }

                        // Elements are added in this order: `TableIndex` under `infNFe`,
                        // additional data, the protocol built above, then `emissionType` under
                        // `ide`.
                        xmlContent = AddElementToXML(xmlContent, "TableIndex", tableIndex.ToString(), "infNFe");
                        xmlContent = AppendAdditionalDataToXml("NFe", "infNFe", xmlContent, adictionalContent, metadata.SpecialKind);
                        xmlContent = AddProtToXML(xmlContent, contentAuthorization, SpecialMetadataKind.NFe);
                        xmlContent = AddElementToXML(xmlContent, "emissionType", emissionMode, "infNFe", "ide");
                        if (!string.IsNullOrEmpty(idRelatedFieldContent))
                        {
                            // The related id is displayed as the key, " - ", and the emission type
                            // derived from that same key.
                            idRelatedFieldContent = idRelatedFieldContent + " - " + UtilityWeb.GetEmissionTypeFromDocKey(idRelatedFieldContent);
                            xmlContent = AddElementToXML(xmlContent, "ideIdRelated", idRelatedFieldContent, "infNFe", "ide");
                        }

                        // With events, a `show_evento` element holding "True" or "False" from
                        // `hasEvents` is appended to the document root before the XML is handed to
                        // `SetXmlContent`. Without events, the XML goes as it is.
                        if (metadata.HasEvent)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xmlContent);
                            XmlElement eventXml = doc.CreateElement("show_evento");
                            eventXml.InnerText = Convert.ToString(hasEvents);
                            doc.DocumentElement.AppendChild(eventXml);
                            SetXmlContent(doc.InnerXml);
                        }
                        else SetXmlContent(xmlContent);
                    }

                    // CTe, simplified CTe and CTeOS share one path. Unlike NFe, this path has no
                    // `ExecuteXMLReader` step, no date formatting, no digest and no additional
                    // data.
                    if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeSimp ||
                        metadata.SpecialKind == SpecialMetadataKind.CTeOS)
                    {
                        string xmlfield = GetXmlFieldName(metadata);
                        string xmlContent = selRow[xmlfield].ToString();
                       
                        xmlContent = Compression.DeCompress(xmlContent);

                        if (!string.IsNullOrEmpty(contentAuthorization))
                            contentAuthorization = Compression.DeCompress(contentAuthorization);

                        xmlContent = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(xmlContent));

                        // The check is a plain substring match anywhere in the XML: text
                        // containing "CTeSimp" uses the simplified prefix, and anything else uses
                        // the CTe prefix. A CTeOS kind then overrides either choice.
                        if (xmlContent.Contains("CTeSimp"))
                        {
                            _xslUrl = _cteSimpTransformSourcePrefixP + GetDocumentVersion(xmlContent, "infCte") + ".xslt";
                        }
                        else
                        {
                            _xslUrl = _cteTransformSourcePrefixP + GetDocumentVersion(xmlContent, "infCte") + ".xslt";
                        }

                        if (metadata.SpecialKind == SpecialMetadataKind.CTeOS)
                            _xslUrl = _cteOSTransformSourcePrefixP + GetDocumentVersion(xmlContent, "infCte") + ".xslt";

                        // The emission type comes from the `infCte` `Id`, as in the NFe path.
                        // Status comes straight from the row, with empty reason and digest.
                        string idKeyField = xmlUtil.TagSeekAttribute(xmlContent, "infCte", "Id");
                        string emissionMode = UtilityWeb.GetEmissionTypeFromDocKey(idKeyField);
                        xmlContent = AddStatusAndDigestValueTagsToXML(xmlContent, selRow[statusfield].ToString(), "", "", "infCte");
                        // Only plain CTe gets annulment and substitute ids. `Convert.ToString`
                        // turns a `DBNull` in `ide_id_annulment` or `ide_id_substitute` into an
                        // empty string.
                        if (metadata.SpecialKind == SpecialMetadataKind.CTe)
                            xmlContent = AddCTeStatusTagsToXML(xmlContent, Convert.ToString(selRow["ide_id_annulment"]),
                                Convert.ToString(selRow["ide_id_substitute"]), "infCte");

                        // The same reference scan as in the NFe path. Here the index is added
                        // before any cancellation handling.
                        int tableIndex = 0;
                        for (tableIndex = 0; tableIndex < tbl.Rows.Count; tableIndex++)
                        {
                            if (tbl.Rows[tableIndex].Equals(selRow))
                                break;
                        }

                        xmlContent = AddElementToXML(xmlContent, "TableIndex", tableIndex.ToString(), "infCte");

                        //Check CancellEvent
                        ColdNFeEventVO cancellEvent = null;
                        // For the CTe family, the cancel event is the last one with `TpEvento` 8,
                        // and it is only looked up when the metadata has events.
                        if (metadata.HasEvent)
                        {
                            IColdService service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                            service.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                            cancellEvent = service
                                .FindEventsByOid(oid, service.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 8);
                        }

                        //Cancelada
                        if (selRow[statusfield].ToString().Equals("101") || cancellEvent!=null)
                        {
                            // This mirrors the NFe cancellation, except that the event root is
                            // `retEventoCTe`, the built `cStat` is always 101, and the description
                            // substitute is requested for `infCte`.
                            string contentCancelRemovedPrefixes = selRow[cancelfield].ToString();
                            contentCancelRemovedPrefixes = Compression.DeCompress(contentCancelRemovedPrefixes);
                            string infcanc = GetInfCanc(contentCancelRemovedPrefixes, metadata.SpecialKind);
                            XElement element = new XElement("infCanc");
                            if (!string.IsNullOrEmpty(infcanc))
                            {
                                element = XDocument.Parse(infcanc).Element("infCanc");
                            }
                            else if (cancellEvent != null)
                            {
                                cancellEvent.XmlProcEvento = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(cancellEvent.XmlProcEvento));
                                element.Add(new XElement("nProt", cancellEvent.NProt));
                                element.Add(new XElement("dhRecbto", cancellEvent.DhRegEvento.ToString("s")));
                                XDocument docElement = XDocument.Parse(cancellEvent.XmlProcEvento);
                                XElement docEvent = docElement.FindElement("retEventoCTe")
                                    .FindChild("infEvento");
                                element.Add(new XElement("cStat", "101"));
                                var descriptionEvent = docEvent.FindChild("xMotivo").Value;
                                var descriptionEvent2 = docEvent.FindChild("xEvento") == null ? string.Empty : docEvent.FindChild("xEvento").Value;
                                if (!String.IsNullOrEmpty(descriptionEvent2))
                                    descriptionEvent2 = ChangeCancelDescriptionValue("infCte");
                                element.Add(new XElement("xMotivo", string.IsNullOrEmpty(descriptionEvent2) ? descriptionEvent : descriptionEvent2));
                            }
                            // The wrapped `protCTe` is not attached to the document yet;
                            // `AddProtToXML` attaches it later, after the `emissionType` and
                            // related-id elements.
                            XElement xprotCTe = XDocument.Parse(contentAuthorization).Element("protCTe");
                            if (xprotCTe == null)
                            {
                                xprotCTe = new XElement("protCTe");
                                xprotCTe.Add(XElement.Parse(contentAuthorization));
                            }

                            xprotCTe.Add(element);
                            contentAuthorization = xprotCTe.ToString(SaveOptions.DisableFormatting);
                        }
                        
                        xmlContent = AddElementToXML(xmlContent, "emissionType", emissionMode, "infCte", "ide");

                        if (!string.IsNullOrEmpty(idRelatedFieldContent))
                        {
                            idRelatedFieldContent = idRelatedFieldContent + " - " + UtilityWeb.GetEmissionTypeFromDocKey(idRelatedFieldContent);
                            xmlContent = AddElementToXML(xmlContent, "ideIdRelated", idRelatedFieldContent, "infCte", "ide");
                        }
                        // The actual kind is passed here (CTe, CTeSimp or CTeOS), whereas the NFe
                        // and MDFe paths pass a fixed kind.
                        xmlContent = AddProtToXML(xmlContent, contentAuthorization, metadata.SpecialKind);

                        if (metadata.HasEvent)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xmlContent);
                            XmlElement eventXml = doc.CreateElement("show_evento");
                            eventXml.InnerText = Convert.ToString(hasEvents);
                            doc.DocumentElement.AppendChild(eventXml);
                            SetXmlContent(doc.InnerXml);
                        }
                        else SetXmlContent(xmlContent);
                    }

                    // MDFe path. The XML is prepared as for NFe, but cancellation and closing are
                    // each handled from events.
                    if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
                    {
                        string xmlfield = GetXmlFieldName(metadata);
                        string xmlContent = selRow[xmlfield].ToString();
                        string adictionalField = GetAdditionalDataFieldName(metadata);
                        string adictionalContent = selRow[adictionalField].ToString();

                        xmlContent = Compression.DeCompress(xmlContent);
                        if (!string.IsNullOrEmpty(adictionalContent))
                            adictionalContent = Compression.DeCompress(adictionalContent);
                        if (!string.IsNullOrEmpty(contentAuthorization))
                            contentAuthorization = Compression.DeCompress(contentAuthorization);

                        xmlContent = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(xmlContent));

                        xmlUtil.ExecuteXMLReader(xmlContent, "MDFe", "MDFe", true);
                        xmlContent = xmlUtil.XMLResult;
                        _xslUrl = _mdfeTransformSourcePrefixP + GetDocumentVersion(xmlContent, "infMDFe") + ".xslt";
                        xmlContent = FormatDate(xmlContent);
                        string dig = xmlUtil.TagSeek(xmlContent, "DigestValue");
                        string idKeyField = xmlUtil.TagSeekAttribute(xmlContent, "infMDFe", "Id");
                        string emissionMode = UtilityWeb.GetEmissionTypeFromDocKey(idKeyField);

                        // Unlike the NFe and CTe branches, MDFe events are queried even when
                        // `metadata.HasEvent` is false. The cancel event is the last one with
                        // `TpEvento` 6.
                        IColdService service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                        service.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                        ColdNFeEventVO cancellEvent = service.FindEventsByOid(oid, service.ConnectionData.Tablename)
                                                             .LastOrDefault(e => e.TpEvento == 6);


                        //Cancelada
                        if (statusContent == "101" || cancellEvent!=null)
                        {
                            // Without an event, a status of 101 still appends an empty `infCanc`,
                            // because no stored cancel column is read for MDFe.
                            XElement element = new XElement("infCanc");
                            if (cancellEvent != null)
                            {
                                cancellEvent.XmlProcEvento = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(cancellEvent.XmlProcEvento));
                                element.Add(new XElement("nProt", cancellEvent.NProt));
                                element.Add(new XElement("dhRecbto", cancellEvent.DhRegEvento.ToString("s")));
                                XDocument docElement = XDocument.Parse(cancellEvent.XmlProcEvento);
                                XElement docEvent = docElement.FindElement("retEventoMDFe")
                                    .FindChild("infEvento");
                                element.Add(new XElement("cStat", "101"));
                                var descriptionEvent = docEvent.FindChild("xMotivo").Value;
                                var descriptionEvent2 = docEvent.FindChild("xEvento") == null ? string.Empty : docEvent.FindChild("xEvento").Value;
                                if (!String.IsNullOrEmpty(descriptionEvent2))
                                    descriptionEvent2 = ChangeCancelDescriptionValue("infMDFe");
                                element.Add(new XElement("xMotivo", string.IsNullOrEmpty(descriptionEvent2) ? descriptionEvent : descriptionEvent2));
                            } 
                            XElement xprotMDFe = XDocument.Parse(contentAuthorization).Element("protMDFe");
                            if (xprotMDFe == null)
                            {
                                xprotMDFe = new XElement("protMDFe");
                                xprotMDFe.Add(XElement.Parse(contentAuthorization));
                            }

                            xprotMDFe.Add(element);
                            contentAuthorization = xprotMDFe.ToString(SaveOptions.DisableFormatting);
                        }

                        //Encerrada
                        cancellEvent = service.FindEventsByOid(oid, service.ConnectionData.Tablename)
                                                             .LastOrDefault(e => e.TpEvento == 26 || e.TpEvento == 7);
                        // `cancellEvent` is reused for closing events (`TpEvento` 26 or 7), found
                        // by a second service query. Status 132 or such an event appends an
                        // `infEnc`, whose `cStat` is the row status rather than a fixed code;
                        // `xEvento` text is used unchanged.
                        if (statusContent == "132"  || cancellEvent!=null)
                        {
                            XElement element = new XElement("infEnc");
                            if (cancellEvent != null)
                            {
                                cancellEvent.XmlProcEvento = uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(cancellEvent.XmlProcEvento));
                                element.Add(new XElement("nProt", cancellEvent.NProt));
                                element.Add(new XElement("dhRecbto", cancellEvent.DhRegEvento.ToString("s")));
                                XDocument docElement = XDocument.Parse(cancellEvent.XmlProcEvento);
                                XElement docEvent = docElement.FindElement("retEventoMDFe")
                                    .FindChild("infEvento");
                                element.Add(new XElement("cStat", statusContent));
                                var descriptionEvent = docEvent.FindChild("xMotivo").Value;
                                var descriptionEvent2 = docEvent.FindChild("xEvento") == null ? string.Empty : docEvent.FindChild("xEvento").Value;
                                element.Add(new XElement("xMotivo", string.IsNullOrEmpty(descriptionEvent2) ? descriptionEvent : descriptionEvent2));
                            } 
                            // After a cancellation above, `contentAuthorization` already has a
                            // `protMDFe` root. An `infEnc` then sits beside the `infCanc` in the
                            // same element.
                            XElement xprotMDFe = XDocument.Parse(contentAuthorization).Element("protMDFe");
                            if (xprotMDFe == null)
                            {
                                xprotMDFe = new XElement("protMDFe");
                                xprotMDFe.Add(XElement.Parse(contentAuthorization));
                            }

                            xprotMDFe.Add(element);
                            contentAuthorization = xprotMDFe.ToString(SaveOptions.DisableFormatting);
                        }

                        // MDFe has no denied case: status and reason always come from the
                        // authorization as it stands after the cancel and close steps.
                        xmlContent = AddStatusAndDigestValueTagsToXML(xmlContent, xmlUtil.TagSeek(contentAuthorization, "cStat")
                        , xmlUtil.TagSeek(contentAuthorization, "xMotivo"), dig, "infMDFe");

                        int tableIndex = 0;
                        for (tableIndex = 0; tableIndex < tbl.Rows.Count; tableIndex++)
                        {
                            if (tbl.Rows[tableIndex].Equals(selRow))
                                break;
                        }

                        xmlContent = AddElementToXML(xmlContent, "TableIndex", tableIndex.ToString(), "infMDFe");
                        xmlContent = AppendAdditionalDataToXml("MDFe", "infMDFe", xmlContent, adictionalContent, metadata.SpecialKind);
                        xmlContent = AddProtToXML(xmlContent, contentAuthorization, SpecialMetadataKind.MDFe);
                        xmlContent = AddElementToXML(xmlContent, "emissionType", emissionMode, "infMDFe", "ide");
                        if (!string.IsNullOrEmpty(idRelatedFieldContent))
                        {
                            idRelatedFieldContent = idRelatedFieldContent + " - " + UtilityWeb.GetEmissionTypeFromDocKey(idRelatedFieldContent);
                            xmlContent = AddElementToXML(xmlContent, "ideIdRelated", idRelatedFieldContent, "infMDFe", "ide");
                        }

                        if (metadata.HasEvent)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xmlContent);
                            XmlElement eventXml = doc.CreateElement("show_evento");
                            eventXml.InnerText = Convert.ToString(hasEvents);
                            doc.DocumentElement.AppendChild(eventXml);
                            SetXmlContent(doc.InnerXml);
                        }
                        else SetXmlContent(xmlContent);
                    }

                    // Navigation is enabled only after a row was found and its kind's branch
                    // completed without throwing.
                    _showNavigation = true;
                }
                else
                    _showNavigation = false;
            }
            catch (Exception ex)
            {
                // Two parser messages are mapped to fixed Portuguese texts: "root level is
                // invalid" becomes a malformed-XML message, and "Root element is missing" (for
                // example, parsing an empty column) becomes a no-XML message. Other messages pass
                // through unchanged, and the exception is logged under the e-ColdWeb source.
                _showNavigation = false;
                string alerta = ex.Message;
                if (alerta.Contains("root level is invalid")) alerta = "XML mal formado";
                else if (alerta.Contains("Root element is missing")) alerta = "Registro sem XML.";
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                _alerts = "Um erro ocorreu ao carregar a visualização do documento: " + alerta;
            }

            return View();
        }

        /// <summary>
        /// `request` and `model` are the same object, so the file path that
        /// `CreateSimpleRequestDownload` stores in `filename` is read back here. The request covers
        /// exactly one OID, with `chkDanfeDacte` set.
        /// </summary>
        [Authorize]
        public FileContentResult DisplayPDF(string oid)
        {
            DownloadModel request = new DownloadModel();
            request.chkDanfeDacte = true;
            request.id = new string[] {oid};
            var model = request;
            CreateSimpleRequestDownload(model);

            // The file is read fully into memory and then deleted, so nothing remains on disk
            // after the response. The inline disposition uses the text after the last backslash;
            // for example, `C:\tmp\doc.pdf` gives `doc.pdf`, and a path with no backslash is used
            // whole.
            byte[] fileBytes = System.IO.File.ReadAllBytes(model.filename);
            System.IO.File.Delete(model.filename);
            Response.AddHeader("Content-Disposition", string.Format("inline; filename={0}", model.filename.Substring(model.filename.LastIndexOf("\\")+1)));
            return new FileContentResult(fileBytes, "application/pdf");
        }

        

        #endregion
    }
}
