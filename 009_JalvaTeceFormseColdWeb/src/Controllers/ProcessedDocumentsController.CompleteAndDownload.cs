/*
 * Controller actions of the processed-documents screen that rebuild a fiscal document's full XML
 * for display and serve its downloads. DisplayComplete takes one grid row and decompresses the
 * document, its authorization protocol and its stored extra data. It then adds cancellation or
 * closure details, taken from the cancellation column or from the latest matching event, and
 * appends the events. Finally it puts the protocol under the ide element and passes the XML, with
 * an XSLT path, to the view. OpenDownload fills the download screen's labels and checkboxes, while
 * Download and DownloadSimple check the choices and either queue a background request or build a
 * file and return its path, reporting errors as text that starts with [Error]. DoDownload streams
 * a file only if it lies in a configured work folder or belongs to one of the user's own requests,
 * and deletes it afterwards unless it is a zip, csv or xlsx file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Framework.Win32;
using JalvaTec.Services.Business;
using ICSharpCode.SharpZipLib.Zip;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;
using Oblato.Parser;
using JalvaTec.eForms.Services.Util;
using System.IO;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Util;
using JalvaTec.eForms.eColdWeb.Models;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Visualiza DANFe, DACTe ou DAMDFe
        /// </summary>
        /// <param name="id">Id da Linha na Grid</param>
        /// <returns></returns>
        [Authorize]
        public ActionResult DisplayComplete(Int32 id)
        {
            try
            {
                var grid = _gridTable;
                // id is a row index into the controller's grid table, not the document OID; the
                // OID is read from the row's OID column and is used only for event lookups and
                // GetEventos.
                var rowData = grid.Rows[id];
                var documentOid = Convert.ToInt64(rowData["OID"]);
                var listXmls = new List<String>();
                var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));

                // Only these five kinds read a document XML column. For any other kind listXmls
                // stays empty, SetXmlContent is never called, and the view is returned without
                // document content.
                if (metadata.SpecialKind == SpecialMetadataKind.NFe ||
                    metadata.SpecialKind == SpecialMetadataKind.CTe ||
                    metadata.SpecialKind == SpecialMetadataKind.CTeOS ||
                    metadata.SpecialKind == SpecialMetadataKind.CTeSimp ||
                    metadata.SpecialKind == SpecialMetadataKind.MDFe)
                {
                    var xmlColumnIndex = GetXmlColumnIndex(grid);
                    var mainXmlDocument = rowData[xmlColumnIndex].ToString();
                    listXmls.Add(mainXmlDocument);
                }
                // listXmls holds at most one entry, so index is always 1 and the main document is
                // its first element, still compressed at this point.
                if (listXmls.Count > 0)
                {
                    var index = 1;
                    var xmlDocDecompressed = listXmls[index - 1];
                    // The metadata supplies the names of the authorization, cancellation and
                    // status columns. The protocol text is decompressed once here, and every
                    // branch below builds on that decompressed text.
                    var mainDocumentSigFieldName = GetXmlFieldAuthorization(metadata);
                    var mainDocumentSigXml = rowData[mainDocumentSigFieldName].ToString();
                    var cancDocFieldName = GetXmlFieldCancel(metadata);
                    var statusFieldName = GetStatusFieldName(metadata);
                    var statusValue = rowData[statusFieldName].ToString();
                    //<Cancelamento><infCanc><protNFe>
                    mainDocumentSigXml = Compression.DeCompress(mainDocumentSigXml);

                    if (metadata.SpecialKind == SpecialMetadataKind.NFe)
                    {
                        #region CANCELAMENTO

                        // Status 101 takes the cancellation path. Any other status leaves the
                        // protocol exactly as stored.
                        if (statusValue == "101")
                        {
                            var cancDocXml = rowData[cancDocFieldName].ToString();
                            cancDocXml = Compression.DeCompress(cancDocXml);
                            // The cancellation column is decompressed and GetInfCanc pulls an
                            // infCanc fragment from it. When that yields text, the fragment is
                            // used unchanged.
                            var innerXml = GetInfCanc(cancDocXml, metadata.SpecialKind);
                            var elInfCanc = new XElement("infCanc");

                            if (!string.IsNullOrEmpty(innerXml))
                            {
                                elInfCanc = XDocument.Parse(innerXml).Element("infCanc");
                            }
                            else
                            {
                                // Without a stored fragment, infCanc is rebuilt from the last
                                // event with TpEvento 1 in the list FindEventsByOid returns. The
                                // event XML has its prefixes and namespaces removed first, so the
                                // plain element names searched for below can match.
                                var docList = ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold) as IColdService;
                                docList.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                                var eventCanc = docList.FindEventsByOid(documentOid, docList.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 1);

                                // If there is no such event, infCanc stays an empty element and is
                                // still added to the protocol below.
                                if (eventCanc != null)
                                {
                                    eventCanc.XmlProcEvento = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(eventCanc.XmlProcEvento));
                                    elInfCanc.Add(new XElement("nProt", eventCanc.NProt));
                                    // The "s" format writes the sortable pattern
                                    // yyyy-MM-ddTHH:mm:ss with no time-zone offset.
                                    elInfCanc.Add(new XElement("dhRecbto", eventCanc.DhRegEvento.ToString("s")));
                                    var eventXmlDoc = XDocument.Parse(eventCanc.XmlProcEvento);
                                    var infEvento = eventXmlDoc.FindElement("retEvento").FindChild("infEvento");
                                    var evento155 = infEvento.FindChild("cStat").Value;
                                    // An event cStat of 155 is written as 151; any other value is
                                    // written as 101. For example, an event with cStat 135 yields
                                    // 101.
                                    elInfCanc.Add(new XElement("cStat", evento155 == "155" ? "151" : "101"));
                                    var xMotivo = infEvento.FindChild("xMotivo").Value;
                                    var xEvento = infEvento.FindChild("xEvento") == null ? String.Empty : infEvento.FindChild("xEvento").Value;
                                    // xEvento supplies the reason text when it exists and is
                                    // non-empty; otherwise xMotivo does. Note that a missing cStat
                                    // or xMotivo element throws here.
                                    elInfCanc.Add(new XElement("xMotivo", string.IsNullOrEmpty(xEvento) ? xMotivo : xEvento));
                                }
                            }

                            var protNFeXml = XDocument.Parse(mainDocumentSigXml);
                            var protNFe = protNFeXml.Element("protNFe");

                            //Caso esteja um nfe na versão 4, ela não estará encapsulada por nenhuma tag, aí encapsula forçado para ficar no padrão da nf på 1 e 4
                            if (protNFe == null)
                            {
                                protNFe = new XElement("protNFe");
                                protNFe.Add(XElement.Parse(mainDocumentSigXml));
                            }

                            // infCanc becomes the last child of protNFe, and the result is
                            // serialized without whitespace. The text therefore starts with
                            // "<protNFe", which the insertion step below tests for.
                            protNFe.Add(elInfCanc);
                            mainDocumentSigXml = protNFe.ToString(SaveOptions.DisableFormatting);
                        }

                        #endregion

                        #region EVENTOS

                        var mainDocumentExtraFieldName = GetAdditionalDataFieldName(metadata); //CDocNormal_ExtraFragment_Header_Data_ExtraCommentary1
                        var eventDocXml = rowData[mainDocumentExtraFieldName].ToString();
                        // The main document is decompressed only inside each branch, after the
                        // cancellation step, and only here does it become plain XML.
                        xmlDocDecompressed = Compression.DeCompress(xmlDocDecompressed);

                        // An empty extra-data column is kept as an empty string rather than being
                        // passed to DeCompress.
                        if (!string.IsNullOrEmpty(eventDocXml))
                            eventDocXml = Compression.DeCompress(eventDocXml);

                        var xmlUtil = new XmlManipulation();
                        xmlUtil.ExecuteXMLReader(xmlDocDecompressed, "NFe", "NFe", true);
                        // XmlManipulation processes the document with NFe as both names, and its
                        // XMLResult replaces the text before events and extra data are appended.
                        xmlDocDecompressed = xmlUtil.XMLResult;
                        if (metadata.HasEvent)
                            eventDocXml += GetEventos(metadata, documentOid);

                        xmlDocDecompressed = AppendAdditionalDataToXml("NFe", "infNFe", xmlDocDecompressed, eventDocXml, metadata.SpecialKind);
                        // The stylesheet path is the NFe prefix, then the version read from infNFe
                        // after the extra data has been appended, then ".xslt".
                        _xslUrl = _nfeTransformSourcePrefixC + GetDocumentVersion(xmlDocDecompressed, "infNFe") + ".xslt";

                        #endregion
                    }
                    else if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeOS || metadata.SpecialKind == SpecialMetadataKind.CTeSimp)
                    {
                        #region CANCELAMENTO

                        // This is the same status test as in the NFe branch, written with IsIn.
                        if (statusValue.IsIn("101"))
                        {
                            var cancDocXml = rowData[cancDocFieldName].ToString();
                            cancDocXml = Compression.DeCompress(cancDocXml);
                            var innerXml = GetInfCanc(cancDocXml, metadata.SpecialKind);
                            var elInfCanc = new XElement("infCanc");

                            if (!string.IsNullOrEmpty(innerXml))
                            {
                                // A stored fragment is added to protCTe right here, wrapping the
                                // protocol first if needed. The parse below then finds protCTe as
                                // the root, and the IsNullOrEmpty test before the final add keeps
                                // it from being added a second time.
                                elInfCanc = XDocument.Parse(innerXml).Element("infCanc");
                                var cteSigXmlDoc = XDocument.Parse(mainDocumentSigXml).Element("protCTe");

                                //Caso esteja um cte na versão 4, ela não estará encapsulada por nenhuma tag, aí encapsula forçado para ficar no padrão
                                if (cteSigXmlDoc == null)
                                {
                                    cteSigXmlDoc = new XElement("protCTe");
                                    cteSigXmlDoc.Add(XElement.Parse(mainDocumentSigXml));
                                }

                                cteSigXmlDoc.Add(elInfCanc);
                                mainDocumentSigXml = cteSigXmlDoc.ToString(SaveOptions.DisableFormatting);
                            }
                            else
                            {
                                var docList = ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold) as IColdService;
                                docList.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                                // For CTe kinds the rebuilt cancellation uses the last event with
                                // TpEvento 8 and reads infEvento under retEventoCTe. The cStat
                                // written is always 101, whatever the event holds.
                                var eventCanc = docList.FindEventsByOid(documentOid, docList.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 8);

                                if (eventCanc != null)
                                {
                                    eventCanc.XmlProcEvento = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(eventCanc.XmlProcEvento));
                                    elInfCanc.Add(new XElement("nProt", eventCanc.NProt));
                                    elInfCanc.Add(new XElement("dhRecbto", eventCanc.DhRegEvento.ToString("s")));
                                    var eventXmlDoc = XDocument.Parse(eventCanc.XmlProcEvento);
                                    var infEvento = eventXmlDoc.FindElement("retEventoCTe").FindChild("infEvento");
                                    var evento155 = infEvento.FindChild("cStat").Value;
                                    elInfCanc.Add(new XElement("cStat", "101"));
                                    var xMotivo = infEvento.FindChild("xMotivo").Value;
                                    var xEvento = infEvento.FindChild("xEvento") == null ? String.Empty : infEvento.FindChild("xEvento").Value;
                                    elInfCanc.Add(new XElement("xMotivo", string.IsNullOrEmpty(xEvento) ? xMotivo : xEvento));
                                }
                            }

                            var protCTeXml = XDocument.Parse(mainDocumentSigXml);
                            var protCTe = protCTeXml.Element("protCTe");

                            //Caso esteja um cte na versão 4, ela não estará encapsulada por nenhuma tag, aí encapsula forçado para ficar no padrão da nf på 1 e 4
                            if (protCTe == null)
                            {
                                protCTe = new XElement("protCTe");
                                protCTe.Add(XElement.Parse(mainDocumentSigXml));
                            }

                            // Only a rebuilt infCanc is added at this point. Either way each path
                            // adds infCanc to the protocol exactly once.
                            if (string.IsNullOrEmpty(innerXml)) protCTe.Add(elInfCanc);
                            mainDocumentSigXml = protCTe.ToString(SaveOptions.DisableFormatting);
                        }

                        #endregion

                        #region EVENTOS

                        var mainDocumentExtraFieldName = GetAdditionalDataFieldName(metadata);
                        var eventDocXml = rowData[mainDocumentExtraFieldName].ToString();
                        xmlDocDecompressed = Compression.DeCompress(xmlDocDecompressed);

                        if (!string.IsNullOrEmpty(eventDocXml))
                            eventDocXml = Compression.DeCompress(eventDocXml);

                        if (metadata.HasEvent)
                        {
                            // AdjustEventCTe runs on the whole combined text, which includes the
                            // stored extra data as well as the events just appended.
                            eventDocXml += GetEventosCTe(metadata, documentOid);
                            eventDocXml = AdjustEventCTe(eventDocXml);
                        }

                        // The choice rests on a substring test over the whole document text. Any
                        // occurrence of "CTeSimp", in a tag name or in data, selects the CTeSimp
                        // root and its stylesheet prefix.
                        if (xmlDocDecompressed.Contains("CTeSimp"))
                        {
                            xmlDocDecompressed = AppendAdditionalDataToXml("CTeSimp", "infCte", xmlDocDecompressed, eventDocXml, metadata.SpecialKind);
                            _xslUrl = _cteSimpTransformSourcePrefixC + GetDocumentVersion(xmlDocDecompressed, "infCte") + ".xslt";
                        }
                        else
                        {
                            xmlDocDecompressed = AppendAdditionalDataToXml("CTe", "infCte", xmlDocDecompressed, eventDocXml, metadata.SpecialKind);
                            _xslUrl = _cteTransformSourcePrefixC + GetDocumentVersion(xmlDocDecompressed, "infCte") + ".xslt";
                        }

                        // For CTeOS only the stylesheet prefix changes, and the infCte version is
                        // still used. The extra data has already been appended under whichever
                        // root, CTe or CTeSimp, was chosen above.
                        if (metadata.SpecialKind == SpecialMetadataKind.CTeOS)
                            _xslUrl = _cteOSTransformSourcePrefixC + GetDocumentVersion(xmlDocDecompressed, "infCte") + ".xslt";

                        #endregion
                    }
                    else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
                    {
                        #region CANCELAMENTO

                        // The MDFe cancellation is built only from the last event with TpEvento 6,
                        // and no cancellation column is read. cStat copies the row's status, and
                        // without such an event an empty infCanc is still added.
                        if (statusValue == "101")
                        {
                            var elInfCanc = new XElement("infCanc");
                            var docList = ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold) as IColdService;
                            docList.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                            var eventCanc = docList.FindEventsByOid(documentOid, docList.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 6);

                            if (eventCanc != null)
                            {
                                eventCanc.XmlProcEvento = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(eventCanc.XmlProcEvento));
                                elInfCanc.Add(new XElement("nProt", eventCanc.NProt));
                                elInfCanc.Add(new XElement("dhRecbto", eventCanc.DhRegEvento.ToString("s")));
                                var eventXmlDoc = XDocument.Parse(eventCanc.XmlProcEvento);
                                var infEvento = eventXmlDoc.FindElement("retEventoMDFe").FindChild("infEvento");
                                elInfCanc.Add(new XElement("cStat", statusValue));
                                var xMotivo = infEvento.FindChild("xMotivo").Value;
                                var xEvento = infEvento.FindChild("xEvento") == null ? String.Empty : infEvento.FindChild("xEvento").Value;
                                elInfCanc.Add(new XElement("xMotivo", string.IsNullOrEmpty(xEvento) ? xMotivo : xEvento));
                            }

                            var protCTeXml = XDocument.Parse(mainDocumentSigXml);
                            var protMDFe = protCTeXml.Element("protMDFe");

                            //Caso esteja um cte na versão 4, ela não estará encapsulada por nenhuma tag, aí encapsula forçado para ficar no padrão da nf på 1 e 4
                            if (protMDFe == null)
                            {
                                protMDFe = new XElement("protMDFe");
                                protMDFe.Add(XElement.Parse(mainDocumentSigXml));
                            }

                            protMDFe.Add(elInfCanc);
                            mainDocumentSigXml = protMDFe.ToString(SaveOptions.DisableFormatting);
                        }

                        #endregion

                        #region ENCERRAMENTO

                        // Status 132 takes the closure path. The last event with TpEvento 7 or 26
                        // fills an infEnc element built the same way as infCanc, which ends up as
                        // the last child of protMDFe. The status holds one value, so at most one
                        // of the two MDFe paths runs.
                        if (statusValue == "132")
                        {
                            var elInfEnc = new XElement("infEnc");
                            var docList = ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold) as IColdService;
                            docList.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
                            var eventFinalizado = docList.FindEventsByOid(documentOid, docList.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == 7 || e.TpEvento == 26);
                            if (eventFinalizado != null)
                            {
                                eventFinalizado.XmlProcEvento = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(HelperXml.RemovePrefixesFromXml(eventFinalizado.XmlProcEvento));
                                elInfEnc.Add(new XElement("nProt", eventFinalizado.NProt));
                                elInfEnc.Add(new XElement("dhRecbto", eventFinalizado.DhRegEvento.ToString("s")));
                                var eventXmlDoc = XDocument.Parse(eventFinalizado.XmlProcEvento);
                                var infEvento = eventXmlDoc.FindElement("retEventoMDFe").FindChild("infEvento");
                                elInfEnc.Add(new XElement("cStat", statusValue));
                                var xMotivo = infEvento.FindChild("xMotivo").Value;
                                var xEvento = infEvento.FindChild("xEvento") == null ? String.Empty : infEvento.FindChild("xEvento").Value;
                                elInfEnc.Add(new XElement("xMotivo", string.IsNullOrEmpty(xEvento) ? xMotivo : xEvento));
                            }

                            var protCTeXml = XDocument.Parse(mainDocumentSigXml);
                            var protMDFe = protCTeXml.Element("protMDFe");

                            //Caso esteja um cte na versão 4, ela não estará encapsulada por nenhuma tag, aí encapsula forçado para ficar no padrão da nf på 1 e 4
                            if (protMDFe == null)
                            {
                                protMDFe = new XElement("protMDFe");
                                protMDFe.Add(XElement.Parse(mainDocumentSigXml));
                            }

                            protMDFe.Add(elInfEnc);
                            mainDocumentSigXml = protMDFe.ToString(SaveOptions.DisableFormatting);
                        }

                        #endregion

                        #region EVENTOS

                        var mainDocumentExtraFieldName = GetAdditionalDataFieldName(metadata);
                        var eventDocXml = rowData[mainDocumentExtraFieldName].ToString();
                        xmlDocDecompressed = Compression.DeCompress(xmlDocDecompressed);

                        if (!string.IsNullOrEmpty(eventDocXml))
                            eventDocXml = Compression.DeCompress(eventDocXml);
                        if (metadata.HasEvent)
                            eventDocXml += GetEventos(metadata, documentOid, "procEventoMDFe");

                        xmlDocDecompressed = AppendAdditionalDataToXml("MDFe", "infMDFe", xmlDocDecompressed, eventDocXml, metadata.SpecialKind);
                        _xslUrl = _mdfeTransformSourcePrefixC + GetDocumentVersion(xmlDocDecompressed, "infMDFe") + ".xslt";

                        #endregion
                    }

                    var doc = new XmlDocument();
                    var docNode = "";
                    var protNode = "";

                    // The else case covers MDFe, the only kind left once listXmls is non-empty.
                    if (metadata.SpecialKind == SpecialMetadataKind.NFe)
                    {
                        docNode = "infNFe";
                        protNode = "protNFe";
                    }
                    else if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeOS || metadata.SpecialKind == SpecialMetadataKind.CTeSimp)
                    {
                        docNode = "infCte";
                        protNode = "protCTe";
                    }
                    else
                    {
                        docNode = "infMDFe";
                        protNode = "protMDFe";
                    }

                    doc.LoadXml(xmlDocDecompressed);
                    var docRoot = doc.DocumentElement;
                    
                    // The search covers only direct children of the root named docNode. Within
                    // each of them, only the first child named ide receives the protocol, because
                    // the loop breaks there.
                    foreach (XmlNode node in docRoot.ChildNodes)
                    {
                        if (!node.Name.Equals(docNode)) continue;

                        foreach (XmlNode item in node.ChildNodes)
                        {
                            if (!item.Name.Equals("ide")) continue;
                            // A protocol already rooted in protNode is appended to ide's inner XML
                            // as text, and the whole ide content is parsed again. Any other
                            // protocol becomes the content of a new protNode element. For example,
                            // "<x>…</x>" ends up as "<protMDFe><x>…</x></protMDFe>".
                            if (mainDocumentSigXml.StartsWith("<" + protNode))
                            {
                                item.InnerXml += mainDocumentSigXml;
                            }
                            else
                            {
                                var el = doc.CreateElement(protNode);
                                el.InnerXml = mainDocumentSigXml;
                                item.AppendChild(el);
                            }
                            break;
                        }
                    }

                    xmlDocDecompressed = doc.OuterXml;
                    // The whole rebuilt document, with its extra data, events and protocol, is
                    // handed to SetXmlContent, and the stylesheet in _xslUrl was set in the branch
                    // above.
                    SetXmlContent(xmlDocDecompressed);
                }

                return View();
            }
            catch (Exception ex)
            {
                // The exception is written to the event log under the source e-ColdWeb, and throw;
                // rethrows it with its original stack trace, so the request still fails.
                uUtil.WriteExceptionOnEventViewer(ex, "e-ColdWeb");
                throw;
            }
        }

        [Authorize]
        public ActionResult DisplayCompleteEvent(Int32 id)
        {
            // This uses the same grid row index and the same view as DisplayComplete.
            return DisplayComplete(id);
        }

        [Authorize]
        public Boolean IsDownloadSimple()
        {
            var user = StoreContext.GetCurrentUser(this);
            // The result depends only on the current user's configuration flag, which also decides
            // between the DownloadSimple and Download screens in OpenDownload.
            return user.Config.Fields.AllowPreVisualizeDownloadCold;
        }

        [Authorize, HttpGet]
        public ActionResult DownloadImage(String id)
        {
            var docService = ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold) as IColdService;
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            docService.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);

            // One id holds both the document key and the sequence number, and DocKeyHelper splits
            // them. Convert.ToInt16 throws if the sequence is not a number within the Int16 range.
            String docKey = DocKeyHelper.GeDocumentKeyFromIDe(id);
            Int16 nSeq = Convert.ToInt16(DocKeyHelper.GeDocumentNseqFromIDe(id));

            Int64 oid = docService.GetDocumentOID(docKey, metadata.tablename);

            // The bytes come from the event of type 28 with this sequence number in the metadata's
            // table. They are returned with a generic content type under the id plus ".jpg".
            byte[] buffer = docService.GetImgFromDeliveryReceiptEvent(oid, metadata.tablename, 28, nSeq);

            return File(buffer, "application/octet-stream", id + ".jpg");
        }

        /// <summary>
        /// Abre a tela de dowload (carrega dados para a tela)
        /// </summary>
        /// <param name="download">Model</param>
        /// <returns></returns>
        [Authorize, HttpPost]
        public ActionResult OpenDownload(DownloadModel download)
        {
            //Caso não tenha adicionado nenhum download ainda, adiciona
            AddColdDownload();

            // For a search-wide selection the count is the whole record count of the last search;
            // otherwise it is the number of ids posted.
            download.hfCountDocs = download.hfIsAllSearch ? _recordsCount : download.id.Count();

            var docDanfeDacte = "";
            var docFiscal = "Autorização de uso ";
            var docFiscalCancel = "Cancelamento ";
            var docEvento = "Eventos ";
            
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ViewData["ShowCanc"] = true;
            // For kind None no labels are set, but ShowCanc stays true.
            if (metadata.SpecialKind != SpecialMetadataKind.None)
            {
                switch (metadata.SpecialKind)
                {
                    case SpecialMetadataKind.NFe:
                        docDanfeDacte = "DANFE";
                        docFiscal += "(procNFe)";
                        docFiscalCancel += "(procCanc/procEventoCanc)";
                        docEvento += "(procEventoNFe)";
                        break;
                    case SpecialMetadataKind.CTe:
                        docDanfeDacte = "DACTE";
                        docFiscal += "(procCTe)";
                        docFiscalCancel += "(procCancCTe/procEventoCancCTe)";
                        docEvento += "(procEventoCTe)";
                        break;
                    case SpecialMetadataKind.CTeOS:
                        docDanfeDacte = "DACTE";
                        docFiscal += "(procCTeOS)";
                        docFiscalCancel += "(procEventoCancCTeOS)";
                        docEvento += "(procEventoCTeOS)";
                        // The assignment after the switch sets chkDanfeDacte back to true for
                        // every kind, so of these two lines only chkProc = true takes effect.
                        download.chkDanfeDacte = false;
                        download.chkProc = true;
                        break;
                    case SpecialMetadataKind.CTeSimp:
                        docDanfeDacte = "DACTE";
                        docFiscal += "(procCTe)";
                        docFiscalCancel += "(procCancCTe/procEventoCancCTe)";
                        docEvento += "(procEventoCTe)";
                        download.chkDanfeDacte = false;
                        download.chkProc = true;
                        break;
                    case SpecialMetadataKind.MDFe:
                        docDanfeDacte = "DAMDFE";
                        docFiscal += "(procMDFe)";
                        docEvento += "(procEventoMDFe)";
                        // MDFe gets no cancellation suffix, has the cancellation option unchecked
                        // and hidden, and lblProcCanc still receives the bare "Cancelamento "
                        // text.
                        download.chkProcCanc = false;
                        ViewData["ShowCanc"] = false;
                        break;
                }
                ViewData["lblDanfeDacte"] = docDanfeDacte;
                ViewData["lblProc"] = docFiscal;
                ViewData["lblProcCanc"] = docFiscalCancel;
            }

            // Marcando os checkbox's para a feature de gerar apenas um arquivo
            download.chkDanfeDacte = true;
            download.chkSimplifiedHeader = true;
            // Each id starts with the document OID before the first '_'. For example, "123_4"
            // gives 123, which GetDocumentKey receives.
            if (download.hfCountDocs == 1)
                ViewData["DocumentKey"] = GetDocumentKey(int.Parse(download.id[0].Split('_')[0]));

            ViewData["DownloadRequestMessage"] = _downloadRequestMessage;
            ViewData["MoreThanOneDocumentMessage"] = _moreThanOneDocumentMessage;
            ViewData["SimpleDownloadRequestMessage"] = _simpleDownloadRequestMessage;
            ViewData["OneDocumentMessage"] = _oneDocumentMessage;

            // The metadata is kept in _metadata so that later actions in the controller can use
            // the same selection.
            _metadata = metadata;

            ViewData["chkProcEvent"] = docEvento;
            ViewData["lblAllEventTrue"] = "Todos os eventos de cada tipo";
            ViewData["lblAllEventFalse"] = "Apenas o último evento de cada tipo";
            ViewData["ShowEvent"] = ShowEvents(metadata, download.hfIsAllSearch, download.id);
            
            // These values are read from ColdConfig, so this line needs the Cold configuration to
            // be loaded.
            ViewData["PDFPackage"] = GeneralSettings.Instance.ColdConfig.nPDFPackage;
            ViewData["XMLPackage"] = GeneralSettings.Instance.ColdConfig.nXMLPackage;
            
            var user = StoreContext.GetCurrentUser(this);

            // With one document and the preview permission, the file list is built now and kept in
            // the session under DownloadItems for the DownloadSimple view. Any other case opens
            // the full download screen.
            if (download.id.Length == 1 && user.Config.Fields.AllowPreVisualizeDownloadCold)
            {
                var parts = download.id[0].Split('_');
                var documentOid = Int64.Parse(parts[0]);

                var pdfService = new PDFXMLGenerator(this, documentOid);
                var documents = pdfService.GetDocumentFiles();
                download.Documents = documents;

                Session[Helpers.SessionKeys.DownloadItems] = documents;
                return View("DownloadSimple", download);
            }
            else
                return View("Download", download);
        }

        /// <summary>
        /// Botão download da tela de download (gera arquivo zip, apenas em background, ou arquivo simples)
        /// </summary>
        /// <param name="download">Model da tela de download</param>
        /// <returns>Caminho do arquivo gerado</returns>
        [Authorize, HttpPost]
        public String Download(DownloadModel download)
        {
            // The count is recomputed here in the same way as in OpenDownload, because the limit
            // check below depends on it.
            download.hfCountDocs = download.hfIsAllSearch ? _recordsCount : download.id.Count();

            try
            {
                var currentUser = StoreContext.GetCurrentUser(this);

                // At least one of the six format checkboxes must be set.
                if (!download.chkDanfeDacte && !download.chkAssociatedDocs && !download.chkProc && !download.chkProcCanc && !download.chkProcEvent && !download.chkOtherPDFs)
                    throw new BusinessException("Nenhum formato de documento foi selecionado.");

                // A background request needs a name of 1 to 100 characters. An empty or longer
                // name is rejected before the limit check.
                if (IsBackGroundRequestDownload(download))
                {
                    if (string.IsNullOrEmpty(download.txtRequestName) || download.txtRequestName.Length > 100)
                        throw new BusinessException("Informe a identificação para esta solicitação.");
                }

                // The limit applies only when AllowDownloadLimit is set. For example, with
                // QntDownload 50, a request for 51 documents is rejected and 50 is accepted.
                if (
                    currentUser.Config.Fields.AllowDownloadLimit &&
                    download.hfCountDocs > Convert.ToInt32(currentUser.Config.Fields.QntDownload)
                )
                {
                    throw new BusinessException("Não foi possível prosseguir com a solicitação de download, pois ela excede a quantidade máxima permitida para o usuário. ( " + Convert.ToInt32(currentUser.Config.Fields.QntDownload) + " Documentos)");
                }

                // A background request is queued and the action returns an empty string. A direct
                // download builds the file now and returns its path for DoDownload.
                if (IsBackGroundRequestDownload(download))
                {
                    InsertRequestDownload(download);
                }
                else
                {
                    CreateSimpleRequestDownload(download);
                    
                    return download.filename;
                }
            }
            catch (BusinessException ex)
            {
                // Errors are returned rather than thrown, and the caller tells them apart from a
                // path by the [Error] prefix. Both catch blocks give the same text.
                return "[Error]" + ex.Message;
            }
            catch (Exception ex)
            {
                return "[Error]" + ex.Message;
            }

            return "";
        }

        [Authorize, HttpPost]
        public String DownloadSimple(DownloadModel download)
        {
            try
            {
                // The request is rejected only when no document ids are selected and none of the
                // proc, cancellation or event checkboxes is set. Any one of them is enough to go
                // on.
                if (
                    (
                        (download.selectedDocumentIds == null || download.selectedDocumentIds.Length == 0) &&
                        (!download.chkProc && !download.chkProcCanc) &&
                        (!download.chkProcEvent)
                    )
                )
                {
                    throw new BusinessException("Nenhum formato de documento foi selecionado.");
                }

                CreateSimpleDownload(download);

                return download.filename;
            }
            catch (BusinessException ex)
            {
                return "[Error]" + ex.Message;
            }
            catch (Exception ex)
            {
                return "[Error]" + ex.Message;
            }
        }

        [Authorize, HttpPost]
        public void DoDownload(string filename)
        {
            // An empty name, or a file that fails IsDownloadableFile, is ignored without a
            // response body.
            if (!string.IsNullOrEmpty(filename) && IsDownloadableFile(filename))
            {
                // The name is the text after the last backslash, and the type is the extension
                // without its dot. For example, "C:\W\r.zip" gives "r.zip" and "zip".
                int index = filename.LastIndexOf('\\');
                var nomeCompacto = filename.Substring(index + 1);
                var typeFile = Path.GetExtension(filename).Replace(".", "");
                PDFXMLGenerator.SaveOpenDocument(filename, nomeCompacto, typeFile, this);
                // The file is deleted after SaveOpenDocument for every type other than zip, csv
                // and xlsx, so a pdf is removed and a zip stays on disk.
                if (!IsValidFileType(typeFile)) Utils.DeleteFile(filename);
            }
        }

        // A direct download's file lies in one of the PDF work folders; a request's file is sent
        // only to the user whose request made it.
        private bool IsDownloadableFile(string filename)
        {
            // GetFullPath resolves relative segments such as ".." on both paths before the prefix
            // test, so such a segment cannot climb out of a work folder.
            string fullPath = Path.GetFullPath(filename.Replace('\\', Path.DirectorySeparatorChar));
            foreach (string folderName in new[] { "PDFFormWorkFolder", "PDFWorkFolder" })
            {
                string folder = Path.GetFullPath(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\eForms\\Cold", folderName, null).ToString().Replace('\\', Path.DirectorySeparatorChar));
                // Trimming the separator and adding exactly one back makes the test match only
                // inside the folder. With the folder "C:\Work\", "C:\Work\a.pdf" passes while
                // "C:\Work2\a.pdf" does not.
                if (fullPath.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            // Otherwise the name must equal, ignoring case, the FileName of an instance of one of
            // the current user's download requests. A null instance list counts as empty.
            var requestService = GetRequestColdService();
            return requestService.FindAllDownloadRequestByUser(StoreContext.GetCurrentUser(this)).Any(request =>
                (requestService.LoadRequestInstanceStatus(request.RequestId) ?? new List<RequestInstance>()).Any(instance => string.Equals(instance.FileName, filename, StringComparison.OrdinalIgnoreCase)));
        }

        private Boolean IsValidFileType(String typeFile)
        {
            var validTypes = new[] { "zip", "csv", "xlsx" };
            // The type is lowered first, so "ZIP" and "Csv" count as valid types.
            return validTypes.Contains(typeFile.ToLower());
        }
       

        [HttpGet]
        public new JsonResult GetSpecialKind()
        {
            var metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var specialKindAsText = metadata.SpecialKind.ToString();
            return Json(new { msg = specialKindAsText }, JsonRequestBehavior.AllowGet);
        }
        public JsonResult CheckRecordsCount()
        {
            // The value is the controller's current record count, which OpenDownload and Download
            // also use for search-wide selections, returned as JSON to GET requests.
            var rdCount = _recordsCount;
            return Json( new { records = rdCount }, JsonRequestBehavior.AllowGet);
        }
    }
}
