/*
 * Shows schema or layout errors for a processed NF-e, CT-e or MDF-e document in a grid. Index and
 * ValidationTypeChange load a process record and confirm its job kind allows the detail view. They
 * then route by input file extension: XML goes to ValidateXML, which picks XSD files under
 * Content/schema_files and runs an XmlValidation strategy; TXT goes to ValidateTxt, which builds a
 * TransformTxtToXmlParam through CreateParamVO and runs a text-to-XML engine's checks. Both paths
 * write results into the same SchemaDocumentsModel (Errors, Information, Messages), then
 * ConfigColumns sets the grid and the _Schema partial renders it. DoValidationXml instead
 * validates XML the user supplies, after GetCorrectXml restores namespaces.
 */
using eMonitor.App_GlobalResources;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Monitor.Helpers;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using Compression = JalvaTec.Util.Compression;
using uUtil = JalvaTec.Util.uUtil;
using eMonitor.Helpers;
using eMonitor.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Xml;

namespace eMonitor.Controllers
{
    /// <summary>
    /// Keeps no per-request state in fields: every action builds or receives a SchemaDocumentsModel
    /// and the private helpers fill it in place.
    /// </summary>
    public class SchemaController : AbstractController
    {
        #region Methods

        /// <summary>
        /// A DocumentId above zero selects a specific log document; otherwise only ProcessId is
        /// used. The DocumentKey copied here later lets ValidateTxt cut just that document out of a
        /// multi-document TXT.
        /// </summary>
        public ActionResult Index(SchemaDocumentsModel model)
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            NewProcessVO process;
            if (model.DocumentId > 0)
            {
                var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                var logDocument = logDocumentService.FindLogDocumentById(model.DocumentId);
                model.DocumentNumber = logDocument.DocumentNumber;
                model.DocumentKey = logDocument.DocumentKey;

                // With a document, the process used is the one tied to that document in SchemaFail
                // status, not simply the latest one.
                process = processService.GetProcess(processService.GetProcessId(model.DocumentId, LogDocumentStatusEnum.SchemaFail));
            }
            else
            {
                process = processService.GetProcessWithoutLogDocument(model.ProcessId);
            }

            // GetJobs returns a DataTable filtered by job ID; the view proceeds only if a matching
            // row has a kind other than 10 and 11. If no row matches the ID, Any is false and the
            // error below is returned.
            if (Helper.GetJobs(true).Select("ID = " + process.JobID.ToString()).Any(r => Convert.ToInt32(r["kind"]) != 10 && Convert.ToInt32(r["kind"]) != 11))
            {
                var job = Helper.GetJob(process.JobID);

                model.JobName = job.jobName;

                // Extension test ignores case, so "A.TXT" takes the TXT path; every other
                // extension is treated as XML.
                if (!process.InputFileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                {                
                    // The XML path offers a single dropdown option, the converted document.
                    List<SelectListItem> validationsType = new List<SelectListItem>();
                    validationsType.Add(new SelectListItem { Text = "Documento convertido (XML)", Value = "schema" });

                    model.ValidationTypeKey = "schema";
                    model.ValidationType = new SelectList(validationsType, "Value", "Text");

                    this.ValidateXML(process, job, model);
                }
                else
                {
                    model.ValidationTypeKey = "txt";
                    // The TXT option list is built only when no DocumentId was given; with a
                    // DocumentId, ValidationType stays unset.
                    if (model.DocumentId == 0)
                    {
                        List<SelectListItem> validationsType = new List<SelectListItem>();
                        validationsType.Add(new SelectListItem { Text = "Documento de origem (TXT)", Value = "txt" });

                        model.ValidationType = new SelectList(validationsType, "Value", "Text");
                    }

                    // When the process points to a registry process, the TXT is taken from that
                    // linked process, so ValidateTxt reads its OriginalDocument and InputFileName.
                    if (process.RegistryProcessID > 0) process = processService.GetProcessWithoutLogDocument(process.RegistryProcessID);

                    this.ValidateTxt(process, job, model);
                }

                this.ConfigColumns(model);

                // AllowGet lets GET requests receive the JSON; Content carries the rendered
                // partial HTML for the client to insert.
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Content = Helper.RenderPartialView(this, "_Schema", model) } };
            }

            // The job-kind check failed, so the error goes back as model-state validation JSON
            // rather than the grid.
            this.ModelState.AddModelError("", "Os detalhes dos erros do arquivo só podem ser visualizados para arquivos NF-e, CT-e ou MDF-e.");
            return ModelStateDictionaryExtension.JsonValidation(this.ModelState);
        }


        /// <summary>
        /// Rebuilds the model from processId alone: DocumentId comes from the process's LogDocId,
        /// but DocumentNumber and DocumentKey stay empty. ValidateTxt therefore checks the whole
        /// TXT. Returns the partial directly, and if the job-kind check fails it still renders it
        /// with an empty model and no columns.
        /// </summary>
        public ActionResult ValidationTypeChange(long processId, string validationTypeKey)
        {
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            NewProcessVO process;
            SchemaDocumentsModel model = new SchemaDocumentsModel();
            model.ProcessId = processId;
            model.ValidationTypeKey = validationTypeKey;

            process = processService.GetProcessWithoutLogDocument(model.ProcessId);
            model.DocumentId = process.LogDocId;

            if (Helper.GetJobs(true).Select("ID = " + process.JobID.ToString()).Any(r => Convert.ToInt32(r["kind"]) != 10 && Convert.ToInt32(r["kind"]) != 11))
            {
                var job = Helper.GetJob(process.JobID);

                model.JobName = job.jobName;

                // On the XML path the caller's validationTypeKey is kept; on the TXT path it is
                // overwritten with "txt".
                if (!process.InputFileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                {
                    this.ValidateXML(process, job, model);
                }
                else
                {
                    model.ValidationTypeKey = "txt";

                    if (process.RegistryProcessID > 0)
                        process = processService.GetProcessWithoutLogDocument(process.RegistryProcessID);

                    this.ValidateTxt(process, job, model);
                }

                this.ConfigColumns(model);
            }

            return this.PartialView("_Schema", model);
        }

        /// <summary>
        /// Requires a non-empty Document or OriginalDocument holding compressed XML; the job type
        /// decides which schema family, version folder and strategy subclass are used.
        /// </summary>
        private void ValidateXML(NewProcessVO process, TorrelioJobVO job, SchemaDocumentsModel model)
        {

            XmlValidation strategy;

            // Names containing any of these suffixes get only message 001 and no schema
            // validation.
            if (process.InputFileName.ToLower().Contains("-ped-inu.txt")
                || process.InputFileName.ToLower().Contains("-ped-can.txt")
                || process.InputFileName.ToLower().Contains("-cons.txt")
                || process.InputFileName.ToLower().Contains("-ped-can-inu.txt")
                || process.InputFileName.ToLower().Contains("-ped-abort.txt")
                || process.InputFileName.ToLower().Contains("-ped-ajuste.txt")
                || process.InputFileName.ToLower().Contains("-ped-evt.txt"))
            {
                model.Errors.Add(Language.Schema_SchemaMsg_001);
                return;
            }


            // Falls back to the original document when the converted one is empty; message 005 is
            // added only when both are empty.
            if (string.IsNullOrEmpty(process.Document))
                process.Document = process.OriginalDocument;

            if (string.IsNullOrEmpty(process.Document))
            {
                model.Errors.Add(Language.Schema_SchemaMsg_005);
                return;
            }

            // This decompressed copy is used only to sniff the root element; the strategy receives
            // its own decompressed copy further down.
            string content = Compression.DeCompress(process.Document);

            strategy = null;
            string schemaPath = null;
            string cabReceipt = null;

            // For NF-e the folder comes from OnlyNumerics(cabReceipt) while the file name keeps
            // cabReceipt unchanged.
            if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)
            {
                cabReceipt = ((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                string version = cabReceipt.OnlyNumerics();
                // Content with no <enviNFe element is validated against the single-document
                // schema; a batch envelope uses the enviNFe schema.
                if (!content.Contains("<enviNFe"))
                    schemaPath = Server.MapPath($"~/Content/schema_files/nfe/{version}/nfe_v" + cabReceipt + ".xsd");
                else
                    schemaPath = Server.MapPath($"~/Content/schema_files/nfe/{version}/enviNFe_v" + cabReceipt + ".xsd");
                // Event schemas are registered on the strategy before Validate runs, keyed by
                // event code.
                strategy = new XmlNFeEventValidation();

                // Each .xsd in the events folder is keyed by the first run of six digits in its
                // file name, e.g. "evt123456_v1.xsd" gives "123456". Names without such a run are
                // skipped. Two files with the same six digits make Dictionary.Add throw, and
                // because this is outside the try below the exception leaves the action.
                Directory.GetFiles(Server.MapPath($"~/Content/schema_files/nfe/{version}/events/"), "*.xsd")
               .ForEach(
                   (file) =>
                   {
                       var evento = Regex.Match(Path.GetFileNameWithoutExtension(file), @"\d{6}").Value;

                       if(!string.IsNullOrEmpty(evento))
                            ((XmlNFeEventValidation)strategy).EventsSchemaPath.Add(evento, file);
                   });
            }
            else if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)
            {
                // CT-e needs a modal schema map in addition to the main schema.
                strategy = new XmlCTeSendValidation();
                var modalSchemaPath = new Dictionary<string, string>();

                cabReceipt = ((CteConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                var version = cabReceipt.OnlyNumerics();

                // Order matters: <CTeSimp is tested first; otherwise <enviCTe decides between the
                // single-document and batch schemas.
                if (content.Contains("<CTeSimp"))
                {
                    // Here the folder is cabReceipt with dots removed, e.g. "4.00" gives folder
                    // "400" and file cteSimp_v4.00.xsd.
                    schemaPath = Server.MapPath($"~/Content/schema_files/cte/" + cabReceipt.Replace(".", "") +  "/cteSimp_v" + cabReceipt + ".xsd");
                }
                else if (!content.Contains("<enviCTe"))
                {
                    schemaPath = Server.MapPath($"~/Content/schema_files/cte/" + cabReceipt.Replace(".", "") + "/cte_v" + cabReceipt + ".xsd");
                }
                else
                {
                    schemaPath = Server.MapPath($"~/Content/schema_files/cte/{version}/enviCTe_v" + cabReceipt + ".xsd");
                }

                // Modal keys are the two-digit strings "01" to "05", each mapped to that modal's
                // schema for the same version.
                modalSchemaPath.Add("01", Server.MapPath($"~/Content/schema_files/cte/{version}/cteModalRodoviario_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("02", Server.MapPath($"~/Content/schema_files/cte/{version}/cteModalAereo_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("03", Server.MapPath($"~/Content/schema_files/cte/{version}/cteModalAquaviario_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("04", Server.MapPath($"~/Content/schema_files/cte/{version}/cteModalFerroviario_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("05", Server.MapPath($"~/Content/schema_files/cte/{version}/cteModalDutoviario_v{cabReceipt}.xsd"));
                // The multimodal entry "06" is added for every version except "1.04".
                if(cabReceipt != "1.04")
                    modalSchemaPath.Add("06", Server.MapPath($"~/Content/schema_files/cte/" + cabReceipt.Replace(".", "") + $"/cteMultiModal_v{cabReceipt}.xsd"));

                ((XmlCTeSendValidation)strategy).ModalSchemaPath = modalSchemaPath;
            }
            else
            {         
                // Any job that is neither NF-e nor CT-e lands here; if its output connection is
                // not an MdfeConnectionVO, the cast throws outside the try below.
                cabReceipt = ((JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                string version = cabReceipt.OnlyNumerics();
                if (!content.Contains("<enviMDFe"))
                    schemaPath = Server.MapPath($"~/Content/schema_files/mdfe/" + cabReceipt.Replace(".", "") + $"/mdfe_v" + cabReceipt + ".xsd");
                else
                    schemaPath = Server.MapPath($"~/Content/schema_files/mdfe/" + cabReceipt.Replace(".", "") + $"/enviMDFe_v" + cabReceipt + ".xsd");

                strategy = new XmlMDFeEventValidation();
                var modalSchemaPath = new Dictionary<string, string>();
                // MDF-e modal keys are single digits "1" to "4", unlike the two-digit CT-e keys.
                modalSchemaPath.Add("1", Server.MapPath($"~/Content/schema_files/mdfe/{version}/mdfeModalRodoviario_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("2", Server.MapPath($"~/Content/schema_files/mdfe/{version}/mdfeModalAereo_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("3", Server.MapPath($"~/Content/schema_files/mdfe/{version}/mdfeModalAquaviario_v{cabReceipt}.xsd"));
                modalSchemaPath.Add("4", Server.MapPath($"~/Content/schema_files/mdfe/{version}/mdfeModalFerroviario_v{cabReceipt}.xsd"));
                ((XmlMDFeEventValidation)strategy).ModalSchemaPath = modalSchemaPath;

            }

            // The strategy gets a fresh decompression of the same Document chosen above.
            strategy.Content = Compression.DeCompress(process.Document);

            strategy.SchemaPath = schemaPath;

            // The try covers both validation and result mapping, so an exception from either
            // becomes a single grid row.
            try
            {
                strategy.Validate();
                
                this.ProcessStrategyReturn(strategy, model);
            }
            catch (Exception ex)
            {
                List<TransformError> errorList = new List<TransformError>();
                errorList.Add(new TransformError(0, "", "", "", ex.Message));
                List<SchemaDocumentsDetailModel> errors = new List<SchemaDocumentsDetailModel>();
                errorList.ForEach(errorToShow => errors.Add(errorToShow));
                model.Messages = errors;
            }

        }

        /// <summary>
        /// Validates XML that the user edited or supplied for an NF-e document. Returns the grid as
        /// JSON when errors exist, and a validation-style JSON message otherwise or on failure.
        /// </summary>
        public ActionResult DoValidationXml(long documentId, string xml, bool isFormEdit)
        {
            try
            {
                ViewBag.newView = true;
                // Namespace repair runs first, so the schema checks below see the corrected root
                // elements.
                xml = GetCorrectXml(xml, isFormEdit);

                // Search correct schema file
                var service = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                var torrelioJobVO = service.GetJobByDocumentId(documentId);

                var user = Helper.GetCurrentUser();
                // The document's job must be in the current user's JobIdList; otherwise the result
                // is HTTP 401.
                if (!user.JobIdList.Contains(torrelioJobVO.id))
                    return new HttpUnauthorizedResult("Acesso negado ao documento.");

                var schemaFilePath = "";
                var logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                var logDocument = logDocumentService.FindLogDocumentById(documentId);

                var model = new SchemaDocumentsModel();
                model.DocumentId = documentId;
                model.DocumentNumber = logDocument.DocumentNumber;
                model.DocumentKey = logDocument.DocumentKey;
                model.JobName = torrelioJobVO.jobName;
                model.ValidationTypeKey = "xml";

                // The output connection is always cast to NfeConnectionVO; for other job types the
                // cast fails and the generic catch returns CorrectionDocumentProcessError.
                var nfeVersion = ((NfeConnectionVO)torrelioJobVO.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                string version = nfeVersion.OnlyNumerics();
                schemaFilePath = Server.MapPath($"~/Content/schema_files/nfe/{version}/nfe_v{nfeVersion}.xsd");
                // A bare <evento is wrapped in an envEvento envelope with idLote 0 so it can be
                // checked against the batch event schema. <inutNFe gets its own schema; anything
                // else uses the NF-e schema.
                if (xml.IndexOf("<evento") > -1)
                {
                    xml = "<envEvento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.00\"><idLote>0</idLote>" + xml + "</envEvento>";

                    schemaFilePath = Server.MapPath($"~/Content/schema_files/nfe/{version}/events/envEvento_v1.00.xsd");
                }
                else if (xml.IndexOf("<inutNFe") > -1)
                {
                    schemaFilePath = Server.MapPath($"~/Content/schema_files/nfe/{version}/inutNFe_v{nfeVersion}.xsd");
                }

                // The XML grid omits the Line column used by the TXT grid.
                ConfigXmlColumns(model);
                var messages = HelperSchemaValidate.ValidateXml(xml, schemaFilePath);

                // An empty result is returned through the validation-error channel, carrying the
                // valid-document message instead of a grid.
                if (messages.Count == 0)
                    return Helper.JsonValidationError(Language.SchemaValidDocument, string.Format(Language.XML_Format, torrelioJobVO.jobName));

                model.Messages = messages;

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Content = Helper.RenderPartialView(this, "_Schema", model) } };
            }
            catch (XmlException ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(Language.XMLBadFormat, "");
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, Language.JalvaTecEMonitor);
                return Helper.JsonValidationError(Language.CorrectionDocumentProcessError, "");
            }
        }

        /// <summary>
        /// Takes the XML from the form generator when isFormEdit is true, ignoring the xml
        /// argument; otherwise it URL-decodes the argument. Default namespaces are then added back
        /// by plain string replacement.
        /// </summary>
        private string GetCorrectXml(string xml, bool isFormEdit)
        {
            xml = isFormEdit
                ? HtmlGeneratorHelper.GetXmlFromGenerator()
                : HttpUtility.UrlDecode(xml);

            // Only the exact attribute-less "<Signature>" tag is changed; a Signature that already
            // has attributes is left alone.
            xml = xml.Replace("<Signature>", @"<Signature xmlns=""http://www.w3.org/2000/09/xmldsig#"">");

            // The checks are exclusive and ordered: if "<NFe" occurs anywhere, only the NFe root
            // is fixed. Only the exact "<NFe>" is replaced, e.g. "<NFe>" becomes "<NFe
            // xmlns=...>".
            if (xml.IndexOf("<NFe") > -1)
            {
                xml = xml.Replace("<NFe>", @"<NFe xmlns=""http://www.portalfiscal.inf.br/nfe"">");
            }
            else if (xml.IndexOf("<inutNFe") > -1)
            {
                // Inserts the namespace just before the existing versao attribute, so "<inutNFe
                // versao=..." keeps its attributes.
                xml = xml.Replace("<inutNFe versao", @"<inutNFe xmlns=""http://www.portalfiscal.inf.br/nfe"" versao");
            }
            else if (xml.IndexOf("<evento versao") > -1)
            {
                xml = xml.Replace("<evento versao", @"<evento xmlns=""http://www.portalfiscal.inf.br/nfe"" versao");
            }

            return xml;
        }

        /// <summary>
        /// Converts the strategy result into grid rows. A valid result adds message 006 instead.
        /// </summary>
        private void ProcessStrategyReturn(XmlValidation strategy, SchemaDocumentsModel model)
        {
            if (!strategy.Result.IsValid)
            {
                List<TransformError> errorList = new List<TransformError>();
                // A result-level exception becomes the first row, ahead of field errors.
                if (strategy.Result.Exception != null)
                    errorList.Add(new TransformError(0, "", "", "", strategy.Result.Exception.Message));

                foreach (var resultField in strategy.Result.GetErrors())
                {
                    var errorElementFullPathTag = string.Empty;
                    // Elements without a parent get an empty group tag instead of a null.
                    if (resultField.Element.Parent != null)
                    {
                        errorElementFullPathTag = resultField.Element.Parent;
                    }

                    // Each field error keeps its line number, full path, parent tag and element
                    // name, so the grid can point to the failing tag.
                    errorList.Add(new TransformError(resultField.Element.LineNumber, resultField.Element.FullPath, errorElementFullPathTag, resultField.Element.Name, resultField.Message));
                }

                // If the result is invalid but produced no rows, Messages is left as it was and no
                // information message is added.
                if (errorList.Count > 0)
                {
                    List<SchemaDocumentsDetailModel> errors = new List<SchemaDocumentsDetailModel>();
                    errorList.ForEach(errorToShow => errors.Add(errorToShow));
                    model.Messages = errors;
                }
            }
            else
            {
                model.Information.Add(Language.Schema_SchemaMsg_006);
            }
        }

        /// <summary>
        /// Splits a multi-line error message on CRLF into at most 50 parts, with the 50th holding
        /// the remainder, and drops empty lines. Lines about an expected Signature element are
        /// skipped; every other line becomes a TransformError tagged with accessKey.
        /// </summary>
        private void CreateXmlErrorList(string errorMessage, List<TransformError> errorList, string accessKey)
        {
            string[] errors = errorMessage.Split(new string[] { "\r\n" }, 50, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string error in errors)
            {
                if (error.Contains("expected: 'Signature' in namespace"))
                { 
                    continue;
                }

                TransformError transformError = new TransformError(0, "", "", "", error, "");
                transformError.DocumentIdentifier = accessKey;
                errorList.Add(transformError);
            }
        }

        /// <summary>
        /// Runs the TXT layout checks of the engine matching the job type and version. It yields
        /// error rows, message 006 when clean, or message 007 when the engine throws. Unsupported
        /// versions throw before the try and leave the action.
        /// </summary>
        private void ValidateTxt(NewProcessVO process, TorrelioJobVO job, SchemaDocumentsModel model)
        {

            if (process.InputFileName.ToLower().Contains("-ped-inu.txt")
                || process.InputFileName.ToLower().Contains("-ped-can.txt")
                || process.InputFileName.ToLower().Contains("-cons.txt")
                || process.InputFileName.ToLower().Contains("-ped-can-inu.txt")
                || process.InputFileName.ToLower().Contains("-ped-abort.txt")
                || process.InputFileName.ToLower().Contains("-ped-ajuste.txt")
                || process.InputFileName.ToLower().Contains("-ped-evt.txt"))
            {
                // Same file-name exclusion as the XML path: these names get message 001 only.
                model.Errors.Add(Language.Schema_SchemaMsg_001);
                return;
            }

            // A non-null value here later marks that VerifyText threw.
            AbstractTransformToXmlEngine transformEngineException = null;
            List<TransformError> errorList = new List<TransformError>();

            string content = Compression.DeCompress(process.OriginalDocument);
            if (string.IsNullOrEmpty(process.OriginalDocument))
            {
                model.Errors.Add(Language.Schema_SchemaMsg_005);
                return;
            }

            AbstractTransformToXmlEngine transformEngine;
           
            // For filter jobs the version is read from the content itself. It comes from the first
            // line starting with "0000;", second field, e.g. "0000;4.00;..." gives "4.00". If no
            // such line exists, FirstOrDefault yields null and Split throws.
            if (job is JalvaTec.Services.Business.TorrelioJob.TorrelioFilterJobVO)
            {

                var lines = content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                var versionLine = (lines.FirstOrDefault(x => x.StartsWith("0000;")).Split(';'))[1];

                switch(versionLine) {
                    case "4.00":
                        transformEngine = new TransformToXmlEngineNFe400();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Versão desconhecida na validação do documento");
                }
            }
            else if (job is TorrelioNfeJobVO)
            {

                var nfeVersion = ((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabReceipt;
                // NF-e jobs take the engine version from the connection's CabReceipt; only "4.00"
                // is supported.
                switch (nfeVersion)
                {
                    case "4.00":
                        transformEngine = new TransformToXmlEngineNFe400();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Versão desconhecida na validação do documento");
                }

            }
            else if (job is TorrelioCteJobVO)
            {
                var cteVersion = ((CteConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                switch (cteVersion) {
                    case "3.00":
                        transformEngine = new TransformToXmlEngineCTe300();
                        break;
                    case "4.00":
                        // CT-e 4.00 uses the simplified engine when the text contains ENVIOSIMP
                        // and the full engine otherwise.
                        if (content.Contains("ENVIOSIMP"))
                        {
                            transformEngine = new TransformToXmlEngineCTeSimp400();
                        }
                        else
                        {
                            transformEngine = new TransformToXmlEngineCTe400();
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Versão desconhecida na validação do documento");

                }
            }
            else if (job is TorrelioMDFeJobVO)
            {
                var mdfeVersion = ((JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                switch (mdfeVersion) {
                    case "3.00":
                        transformEngine = new TransformToXmlEngineMDFe300();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Versão desconhecida na validação do documento");
                }
            }
            else
            {
                // Other job types return without adding any message, leaving the model unchanged.
                return;
            }

            TransformTxtToXmlParam paramVO;

            if (string.IsNullOrEmpty(process.OriginalDocument))
            {
                model.Errors.Add(Language.Schema_SchemaMsg_005);
                return;
            }

            // When the job defines a final tag, the trimmed content must end with it or message
            // 008 is returned. The tag and everything after it are then cut, e.g.
            // "A\r\nB\r\nFIM\r\n" with tag "FIM" becomes "A\r\nB\r\n".
            if (!string.IsNullOrEmpty(job.FileFinalTag))
            {
                if (!content.TrimEnd().EndsWith(job.FileFinalTag))
                {
                    model.Errors.Add(Language.Schema_SchemaMsg_008);
                    return;
                }
                content = content.Remove(content.LastIndexOf(job.FileFinalTag));
            }

            // If the tag still occurs, the text from its last remaining occurrence is cut as well,
            // so at most two trailing occurrences are removed.
            if (!string.IsNullOrEmpty(job.FileFinalTag) && content.Contains(job.FileFinalTag))
                content = content.Remove(content.LastIndexOf(job.FileFinalTag));


            // CreateParamVO sets StringTxt from the whole remaining content.
            paramVO = CreateParamVO(job, content, process.InputFileName);

            // With a DocumentKey, only that document is extracted and StringTxt is replaced,
            // applying the same special-character rule CreateParamVO used.
            if (!string.IsNullOrEmpty(model.DocumentKey))
            {
                content = transformEngine.ExtractDocumentFromTxtEnv(content, model.DocumentKey, paramVO.CalcDigitVerifier);

                paramVO.StringTxt = (paramVO.RemoveSpecialCharEnabled ? content.RemoveSpecialCaracters() : content);
            }

            try
            {
                // Parameters must be on the engine before VerifyText reads them.
                transformEngine.Parans = paramVO;

                // Names containing -ped-inu.txt or -ped-can.txt were rejected above, so
                // CreateParamVO leaves ProcessType as Send on this path. Any other value returns
                // with no message.
                switch (paramVO.ProcessType)
                {
                    case ProcessType.ProcessTypeSend:
                        transformEngine.VerifyText(TransformEngineEnum.Send);
                        break;
                    case ProcessType.ProcessTypeInut:
                        transformEngine.VerifyText(TransformEngineEnum.Inut);
                        break;
                    case ProcessType.ProcessTypeCanc:
                        transformEngine.VerifyText(TransformEngineEnum.Canc);
                        break;
                    default:
                        return;
                }


                // Errors are read from the engine's ListError only after VerifyText completes
                // without throwing.
                errorList = transformEngine.ListError;
            }
            catch (Exception ex)
            {
                // The exception detail is not kept; only the fact of failure is recorded, which
                // leads to message 007.
                transformEngineException = transformEngine;
            }

            // A clean run with no errors adds message 006; otherwise the errors become grid rows.
            if (transformEngineException == null)
            {
                if (errorList.Count > 0)
                {
                    List<SchemaDocumentsDetailModel> errors = new List<SchemaDocumentsDetailModel>();
                    errorList.ForEach(error => errors.Add(error));
                    model.Messages = errors;
                }
                else
                {
                    model.Information.Add(Language.Schema_SchemaMsg_006);
                }
            }
            else
            {
                model.Information.Add(Language.Schema_SchemaMsg_007);
            }
        }

        /// <summary>
        /// ProcessType comes from the file name using IndexOf &gt; 0, so a suffix at position 0
        /// does not count. For example, "123-ped-can.txt" gives Canc and "nota.txt" stays Send.
        /// Conversion flags come from GeneralSettings, and special-character removal is on if
        /// either the global setting or the job flag asks for it.
        /// </summary>
        private TransformTxtToXmlParam CreateParamVO(TorrelioJobVO job, string txtContent, string fileName)
        {
            TransformTxtToXmlParam paramVo = new TransformTxtToXmlParam();

            paramVo.ProcessType = ProcessType.ProcessTypeSend;
            if (fileName.ToLower().IndexOf("-ped-inu.txt") > 0)
            {
                paramVo.ProcessType = ProcessType.ProcessTypeInut;
            }
            else if (fileName.ToLower().IndexOf("-ped-can.txt") > 0)
            {
                paramVo.ProcessType = ProcessType.ProcessTypeCanc;
            }

            paramVo.FileType = FileType.FileTypeTxt;
            paramVo.RemoveSpecialCharEnabled = GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialCharEnabled
                                             || job.RemoveSpecialAndAccentedCharacters;
            paramVo.RemoveSpacesEmpty = GeneralSettings.Instance.ConversionParametersConfig.RemoveEmptySpacesEnabled;
            paramVo.CalcDigitVerifier = GeneralSettings.Instance.ConversionParametersConfig.DigitVerifierEnabled;
            paramVo.InsertAutomaticFields = GeneralSettings.Instance.ConversionParametersConfig.InsertAutomaticFields;
            paramVo.SplitterCharacter = GeneralSettings.Instance.ConversionParametersConfig.Separator;
            paramVo.Signature = SignatureState.SignatureNone;

            // Fixed automatic values for lote, tpEmis and procEmi; AutomaticVerProc takes the
            // system version from RegConfig.
            paramVo.AutomaticLote = "000000000000001";
            paramVo.AutomaticTpEmis = "1";
            paramVo.AutomaticProcEmi = "0";
            paramVo.AutomaticVerProc = RegConfig.Instance.SystemVersion;

            // StringTxt is stored already cleaned when removal is enabled, so the caller's later
            // re-extraction must apply the same rule.
            paramVo.StringTxt = (paramVo.RemoveSpecialCharEnabled ? txtContent.RemoveSpecialCaracters() : txtContent);


            // NF-e sets its model code, and sets the environment type whenever an output
            // connection exists. With InsertAutomaticFields, the version comes from CabReceipt,
            // CabNullify or CabCanceling according to ProcessType.
            if (job is TorrelioNfeJobVO)
            {
                paramVo.JobType = JobType.JobTypeNFe;
                paramVo.AutomaticMod = "55";
                if (job.TORRELIOLinkComponent != null && job.TORRELIOLinkComponent.OutputConnection != null)
                {
                    paramVo.AutomaticTpAmb = Convert.ToString(((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).ambientType);
                }

                if (paramVo.InsertAutomaticFields)
                {
                    if (((TorrelioNfeJobVO)job).TORRELIOLinkComponent != null && ((TorrelioNfeJobVO)job).TORRELIOLinkComponent.OutputConnection != null)
                    {
                        switch (paramVo.ProcessType)
                        {
                            case ProcessType.ProcessTypeSend:
                                paramVo.AutomaticVersion = Convert.ToString(((NfeConnectionVO)((TorrelioNfeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabReceipt);
                                break;
                            case ProcessType.ProcessTypeInut:
                                paramVo.AutomaticVersion = Convert.ToString(((NfeConnectionVO)((TorrelioNfeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabNullify);
                                break;
                            case ProcessType.ProcessTypeCanc:
                                paramVo.AutomaticVersion = Convert.ToString(((NfeConnectionVO)((TorrelioNfeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabCanceling);
                                break;
                        }
                    }
                }
            }
            else if (job is TorrelioMDFeJobVO)
            {
                // MDF-e sets no environment type; Canc and Event both take CabEvents, and Inut
                // leaves AutomaticVersion unset.
                paramVo.JobType = JobType.JobTypeMDFe;
                paramVo.AutomaticMod = "58";

                if (paramVo.InsertAutomaticFields)
                {
                    if (((TorrelioMDFeJobVO)job).TORRELIOLinkComponent != null && ((TorrelioMDFeJobVO)job).TORRELIOLinkComponent.OutputConnection != null)
                    {
                        switch (paramVo.ProcessType)
                        {
                            case ProcessType.ProcessTypeSend:
                                paramVo.AutomaticVersion = Convert.ToString(((JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)((TorrelioMDFeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabSynchronous);
                                break;
                            case ProcessType.ProcessTypeCanc:
                                paramVo.AutomaticVersion = Convert.ToString(((JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)((TorrelioMDFeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabEvents);
                                break;
                            case ProcessType.ProcessTypeEvent:
                                paramVo.AutomaticVersion = Convert.ToString(((JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO)((TorrelioMDFeJobVO)job).TORRELIOLinkComponent.OutputConnection).CabEvents);
                                break;
                        }
                    }
                }
            }
            else if (job is TorrelioCteJobVO)
            {
                // CT-e follows the NF-e pattern but takes the Send version from CabSynchronous and
                // sets no environment type.
                paramVo.JobType = JobType.JobTypeCTe;
                paramVo.AutomaticMod = "57";

                if (paramVo.InsertAutomaticFields)
                {
                    if (((TorrelioCteJobVO)job).TORRELIOLinkComponent != null && ((TorrelioCteJobVO)job).TORRELIOLinkComponent.OutputConnection != null)
                    {
                        switch (paramVo.ProcessType)
                        {
                            case ProcessType.ProcessTypeSend:
                                paramVo.AutomaticVersion = Convert.ToString(((CteConnectionVO)((TorrelioCteJobVO)job).TORRELIOLinkComponent.OutputConnection).CabSynchronous);
                                break;
                            case ProcessType.ProcessTypeInut:
                                paramVo.AutomaticVersion = Convert.ToString(((CteConnectionVO)((TorrelioCteJobVO)job).TORRELIOLinkComponent.OutputConnection).CabNullify);
                                break;
                            case ProcessType.ProcessTypeCanc:
                                paramVo.AutomaticVersion = Convert.ToString(((CteConnectionVO)((TorrelioCteJobVO)job).TORRELIOLinkComponent.OutputConnection).CabCanceling);
                                break;
                        }
                    }
                }
            }

            return paramVo;
        }

        /// <summary>
        /// Five columns for the TXT grid, including Line; Description has no width. The list is
        /// untyped because model.Fields holds plain objects.
        /// </summary>
        private void ConfigColumns(SchemaDocumentsModel model)
        {

            List<object> columns = new List<object>();
            columns.AddRange(new object[] {
                new GridColumnModel { FieldName = "Line", Title = Language.SchemaDocumentsDetailModelLine, Width = 40},
                new GridColumnModel { FieldName = "GroupId", Title = Language.SchemaDocumentsDetailModelId, Width = 60},
                new GridColumnModel { FieldName = "GroupName", Title = Language.SchemaDocumentsDetailModelGroup, Width = 90},
                new GridColumnModel { FieldName = "Tag", Title = Language.SchemaDocumentsDetailModelTag, Width = 70},
                new GridColumnModel { FieldName = "Description", Title = Language.SchemaDocumentsDetailModelDescricao},
            });
            model.Fields = columns;
        }

        /// <summary>
        /// Same columns as the TXT grid minus Line, used for user-supplied XML results.
        /// </summary>
        private void ConfigXmlColumns(SchemaDocumentsModel model)
        {

            List<object> columns = new List<object>();
            columns.AddRange(new object[] {
                new GridColumnModel { FieldName = "GroupId", Title = Language.SchemaDocumentsDetailModelId, Width = 60},
                new GridColumnModel { FieldName = "GroupName", Title = Language.SchemaDocumentsDetailModelGroup, Width = 90},
                new GridColumnModel { FieldName = "Tag", Title = Language.SchemaDocumentsDetailModelTag, Width = 70},
                new GridColumnModel { FieldName = "Description", Title = Language.SchemaDocumentsDetailModelDescricao}
            });
            model.Fields = columns;
        }
        #endregion

    }
}
