/*
 * Pushes fiscal documents into a Cold repository through an IColdService taken from the connector
 * factory: validated authorized inserts, nullification records parsed from XML, and cancellations.
 * Each entry point loads a ColdMetadataVO from the connection's metadataFile, sets
 * service.ConnectionData to that connection, wraps the XML in a one-item InsertProcessVO list
 * tagged with the operation kind and hands it to the service. Only the authorize path validates
 * fields and reports back. It maps validation details and exceptions into an OperationSummary
 * whose FieldSummary messages are in Portuguese. The nullify and cancel paths return nothing and
 * let exceptions reach the caller.
 */
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Core;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using JalvaTec.eForms.Services.Business.Cold;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.wsCold;


namespace JalvaTec.Services.Util
{
    public class ColdServiceManagerNew
    {
        /// <summary>
        /// Resolved once per manager instance from the connector factory. Every method shares it
        /// and overwrites its ConnectionData before calling into it, so concurrent calls with
        /// different connections on one manager share that property.
        /// </summary>
        private IColdService service = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold); 

        /// <summary>
        /// Entry point for an authorized document. It builds metadata from
        /// coldConnection.metadataFile and delegates validation and insertion to
        /// ValidateAndInsertColdDocument with isForbidden false. On a normal run it returns that
        /// method's summary unchanged.
        /// </summary>
        public eForms.Services.wsCold.OperationSummary InsertDocument(String xmlDocument, String xmlData, String xmlAdditionalData, String xmlAuthorization, ColdConnectionVO coldConnection, TorrelioJobVO job)
        {
            var result = new eForms.Services.wsCold.OperationSummary();
            try
            {
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(coldConnection.metadataFile, false);

                result = ValidateAndInsertColdDocument(xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, metadata, coldConnection, false);

                ObjectCleaner.NullifyObject(typeof(ColdMetadataVO), metadata);
                metadata = null;
            }
            catch(Exception ex)
            {
                // ValidateAndInsertColdDocument catches its own exceptions, so what lands here
                // comes from the steps around it, such as LoadFields. The summary then carries one
                // Error detail with the formatted exception text, and the exception is written to
                // the event log tagged "Cold Import Service".
                FieldSummary detail = new FieldSummary();
                detail.Status = OperationStatusEnum.Error;
                detail.Message = "Um erro inesperado ocorreu durante a operação. Detalhes: " + HelperXml.FormatExceptionMsg(ex);

                result.Status = OperationStatusEnum.Error;
                result.DetailList = new List<FieldSummary>() { detail }.ToArray();

                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Cold Import Service");
            }

            return result;
        }


        /// <summary>
        /// Records the nullification of an NFe or CTe number range. The XML must hold both the
        /// request element and its return element (retInutNFe or retInutCTe), whose fields are
        /// copied into NullifyFields and sent as a single Nullify item. Nothing here is guarded, so
        /// malformed XML from XDocument.Parse or non-numeric field text from Convert throws
        /// straight to the caller.
        /// </summary>
        public void InsertNullifyDocument(String inutXml, ColdConnectionVO coldConnection)
        {
            ColdMetadataVO metadata = new ColdMetadataVO();
            metadata.LoadFields(coldConnection.metadataFile, false);

            service.ConnectionData = coldConnection;
            List<InsertProcessVO> insertDocumentList = new List<InsertProcessVO>();

            InsertProcessVO newDocument = new InsertProcessVO();
            newDocument.KindEnum = InsertProcessEnum.Nullify;
            newDocument.XmlDocument = inutXml;

            // Namespaces are removed before parsing so that the lookups below can match bare names
            // such as "infInut".
            String cutDocument = uUtil.RemoveNamespaceFromXml(newDocument.XmlDocument);

            XDocument document = XDocument.Parse(cutDocument);
            // The kind comes from a case-sensitive substring test on the whole serialized
            // document. Any occurrence of "inutNFe" selects the NFe names, and anything else falls
            // back to the CTe names, so a document containing neither is read as CTe.
            Boolean isNFe = document.ToString().Contains("inutNFe");

            XElement elem = isNFe ? document.FindElement("inutNFe") : document.FindElement("inutCTe");
            XElement elemRet = isNFe ? document.FindElement("retInutNFe") : document.FindElement("retInutCTe");

            // Each of these values is read from the infInut child of the request element. cUF,
            // ano, mod and serie become Int16, so cUF "35" becomes 35, while non-numeric or
            // out-of-range text makes Convert throw.
            newDocument.NullifyFields.CUf = Convert.ToInt16(elem.FindChild("infInut").FindChild("cUF").ValueOrDefault());
            newDocument.NullifyFields.Year = Convert.ToInt16(elem.FindChild("infInut").FindChild("ano").ValueOrDefault());
            newDocument.NullifyFields.Cnpj = elem.FindChild("infInut")?.FindChild("CNPJ").ValueOrDefault();
            newDocument.NullifyFields.Model = Convert.ToInt16(elem.FindChild("infInut").FindChild("mod").ValueOrDefault());
            newDocument.NullifyFields.Serie = Convert.ToInt16(elem.FindChild("infInut").FindChild("serie").ValueOrDefault());
            // The range bounds use the model-specific names: nNFIni and nNFFin for NFe, nCTIni and
            // nCTFin for CTe, both parsed as Int32.
            newDocument.NullifyFields.NNFIni = Convert.ToInt32(elem.FindChild("infInut").FindChild(isNFe ? "nNFIni" : "nCTIni").ValueOrDefault());
            newDocument.NullifyFields.NNFEnd = Convert.ToInt32(elem.FindChild("infInut").FindChild(isNFe ? "nNFFin" : "nCTFin").ValueOrDefault());
            newDocument.NullifyFields.xJust = elem.FindChild("infInut").FindChild("xJust").ValueOrDefault();
            // Receipt time and protocol come from the return element rather than the request. The
            // protocol is parsed as Int64 so numbers wider than Int32 fit.
            newDocument.NullifyFields.DhReceive = Convert.ToDateTime(elemRet.FindChild("infInut").FindChild("dhRecbto").ValueOrDefault());
            newDocument.NullifyFields.NProt = Convert.ToInt64(elemRet.FindChild("infInut").FindChild("nProt").ValueOrDefault());

            insertDocumentList.Add(newDocument);

            service.InsertNullifyDocumentInCold(coldConnection, metadata, insertDocumentList, new Dictionary<string, string>(), true);

            ObjectCleaner.NullifyObject(typeof(ColdMetadataVO), metadata);
            metadata = null;
        }

        /// <summary>
        /// Sends the cancellation XML as-is in a single Cancel item. Unlike the nullify path,
        /// nothing is parsed here, so any reading of the XML happens inside CancelDocumentInCold,
        /// and empty dictionaries are passed for the extra maps.
        /// </summary>
        public void CancelDocument(string cancelXml, ColdConnectionVO conn)
        {
            ColdMetadataVO metadata = new ColdMetadataVO();
            metadata.LoadFields(conn.metadataFile, false);

            service.ConnectionData = conn;
            List<InsertProcessVO> insertDocumentList = new List<InsertProcessVO>();

            InsertProcessVO newDocument = new InsertProcessVO();
            newDocument.KindEnum = InsertProcessEnum.Cancel;
            newDocument.XmlDocument = cancelXml;

            insertDocumentList.Add(newDocument);

            service.CancelDocumentInCold(conn, metadata, insertDocumentList, new Dictionary<string, string>(), new Dictionary<string, UpdatePending>() , true);

            ObjectCleaner.NullifyObject(typeof(ColdMetadataVO), metadata);
            metadata = null;
        }

        /// <summary>
        /// Core authorize path: it derives the document key, extracts the metadata fields from
        /// xmlDataDocument, validates them, and inserts only when validation passes. Failures
        /// inside the try do not throw. A validation failure returns Error with per-field details,
        /// and an exception returns Error or DataBaseConnectionError with the details gathered so
        /// far plus one exception detail. isForbidden is forwarded untouched to
        /// InsertDocumentInCold.
        /// </summary>
        public eForms.Services.wsCold.OperationSummary ValidateAndInsertColdDocument(String xmlDocument, String xmlDataDocument, String xmlAdditionalData, String xmlDataAuthorization, ColdMetadataVO metadata, ColdConnectionVO connection, bool isForbidden)
        {
            var result = new eForms.Services.wsCold.OperationSummary();
            List<ColdMetadataValidateDetailVO> validateDetails = new List<ColdMetadataValidateDetailVO>();

            try
            {
            	// NFe and CTe metadata take the access key from the authorization and document
            	// XML, while every other kind reads the identifier field from the data XML. The
            	// key is set before validation, so it is returned even when validation fails or a
            	// later step throws.
            	if (metadata.SpecialKind == SpecialMetadataKind.NFe || metadata.SpecialKind == SpecialMetadataKind.CTe)
                {
                    string accessKey = service.GetAccessKeyValue(xmlDataAuthorization, xmlDocument);
                    result.DocumentKey = accessKey;
                }
                else
                {
                    string valorCampoIdentificador = service.GetIdentifierFieldValue(xmlDataDocument);
                    result.DocumentKey = valorCampoIdentificador;
                }

                NameValueCollection nvcFields = service.GetColdFieldsFromXMLData(xmlDataDocument, metadata.fields);

                // The same detail list drives IsValid, the insert decision and the DetailList
                // returned in both branches.
                validateDetails = service.ValidateFields(nvcFields, metadata);

                if (service.IsValid(validateDetails))
                {
                    // The connection is assigned to the shared service before CreateInsertString
                    // and InsertDocumentInCold run, and only on the valid branch.
                    service.ConnectionData = connection;
                    string insertString = service.CreateInsertString(connection, metadata);

                    List<InsertProcessVO> insertDocumentList = new List<InsertProcessVO>();
                    InsertProcessVO newDocument = new InsertProcessVO();
                    newDocument.KindEnum = InsertProcessEnum.Authorize;
                    newDocument.XmlAdditional = xmlAdditionalData;
                    newDocument.XmlAuthorized = xmlDataAuthorization;
                    newDocument.XmlData = xmlDataDocument;
                    newDocument.XmlDocument = xmlDocument;
                    insertDocumentList.Add(newDocument);

                    service.InsertDocumentInCold(connection, metadata, insertString, insertDocumentList, new Dictionary<string, string>(), true, isForbidden);

                    // A Success summary does not filter the details: entries whose kind is not one
                    // of the mapped errors come back as Success with message "OK".
                    result.Status = OperationStatusEnum.Success;
                    result.DetailList = PrepareDetailsToReturn(validateDetails).ToArray();
                }
                else
                {
                    result.Status = OperationStatusEnum.Error;
                    result.DetailList = PrepareDetailsToReturn(validateDetails).ToArray();
                }

                nvcFields.Clear();
                nvcFields = null;
            }
            catch (Exception ex)
            {
                String msg = HelperXml.FormatExceptionMsg(ex);

                FieldSummary detail = new FieldSummary();

                // DataBaseConnectionCoreException gets its own DataBaseConnectionError status on
                // both the summary and its detail. Any other exception is reported as plain Error.
                if (ex is DataBaseConnectionCoreException)
                {
                    detail.Status = OperationStatusEnum.DataBaseConnectionError;
                    result.Status = OperationStatusEnum.DataBaseConnectionError;
                }
                else
                {
                    detail.Status = OperationStatusEnum.Error;
                    result.Status = OperationStatusEnum.Error;
                }

                detail.Message = "Um erro ocorreu durante a operação. Detalhes: " + msg;

                // If the exception comes before ValidateFields completes, validateDetails is still
                // the empty initial list, so the result holds only the exception detail. After
                // validation, it holds the field details followed by that detail.
                List<FieldSummary> details = PrepareDetailsToReturn(validateDetails);
                details.Add(detail);

                result.DetailList = details.ToArray();

                uUtil.WriteExceptionOnEventViewer(ex);
            }

            validateDetails.Clear();
            validateDetails = null;

            return result;
        }

        /// <summary>
        /// Maps validation details to FieldSummary one to one, in input order, and an empty list
        /// yields an empty list. Four error kinds become Error with fixed Portuguese messages, and
        /// any other kind becomes Success.
        /// </summary>
        private List<FieldSummary> PrepareDetailsToReturn(List<ColdMetadataValidateDetailVO> details)
        {
            List<FieldSummary> result = new List<FieldSummary>();

            foreach (ColdMetadataValidateDetailVO vo in details)
            {
                FieldSummary detail = new FieldSummary();

                // When Field is null, FieldName and FieldDescription stay at their defaults and
                // only status and message are filled.
                if (vo.Field != null)
                {
                    detail.FieldName = vo.Field.name;
                    detail.FieldDescription = vo.Field.description;
                }
                
                switch (vo.Kind)
                {
                    case MetadataError.FieldIsMandatory:
                        detail.Status = OperationStatusEnum.Error;
                        detail.Message = "Campo obrigatório não informado.";
                        break;

                    case MetadataError.LayoutNotFound:
                        detail.Status = OperationStatusEnum.Error;
                        detail.Message = "O layout informado não foi cadastrado. O arquivo de layout referente a este documento deve ser importado para o sistema.";
                        break;
                    
                    case MetadataError.MandatoryFieldWhitoutValue:
                        detail.Status = OperationStatusEnum.Error;
                        detail.Message = "Campos obrigatórios não permitem valores vazios.";
                        break;

                    case MetadataError.UnexpectedError:
                        detail.Status = OperationStatusEnum.Error;
                        detail.Message = "Um erro inesperado ocorreu durante a operação. Contate o administrador do sistema.";
                        break;

                    // Every other MetadataError value is reported as Success with the message
                    // "OK".
                    default:
                        detail.Status = OperationStatusEnum.Success;
                        detail.Message = "OK";
                        break;
                }

                result.Add(detail);
            }

            return result;
        }
    }
}
