/*
 * Serves the e-mail dialog for processed documents and the setup that the document search depends
 * on. Email builds the dialog model and view data, and sends on POST. For a single document it
 * shows a simpler view and stores that document's files in session. EmailSimple later reads those
 * session items, generates the chosen attachments and sends them. The private helpers load the
 * metadata and connection for the selected cold connection into StoreContext and session, along
 * with permissions and status filters, and turn the posted form fields into query items for the
 * search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Util;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using System.Web.Security.AntiXss;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Email

        /// <summary>
        /// Rebuilds the e-mail dialog on every call and sends only when the request is a POST that
        /// carried a positive document count. It reads the selected metadata and its connection
        /// from StoreContext, so a metadata selection must already be stored.
        /// </summary>
        [Authorize]
        public ActionResult Email(EmailModel email)
        {
            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService) ConnectorServiceFactory.Instance.GetService(ServiceConst.User);

            ColdMetadataVO metaData = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            ColdConnectionVO connection = StoreContext.GetColdConnection(this, metaData.name);

            #region Email

            // The posted count is kept before hfCountDocs is overwritten, so the send check uses
            // what the client sent. For example, if 3 is posted with two ids and no all-search,
            // the send still runs and the field then shows 2.
            int count = email.hfCountDocs;
            email.hfCountDocs = email.hfIsAllSearch ? _recordsCount : email.id.Count();
            email.chkMailEditable = currentUser.Config.Fields.AllowMailEdition ? 1 : 0;

            if (Request.HttpMethod == "POST" && count > 0)
                SendEmail(email);

            #endregion

            #region Atualizar Ids para novo layout
            // Metadata-dependent helpers such as ShowEvents and GetDocumentKey may read _metadata,
            // so it is refreshed here before they run.
            _metadata = metaData;

            // These base labels get a suffix per document kind. For NFe, lblProc becomes
            // "Autorização de uso (procNFe)". For CTe, lblEvent keeps no suffix.
            string danfeDacte = "";
            string lblProc = "Autorização de uso ";
            string lblProcCanc = "Cancelamento ";
            string lblEvent = "Eventos ";

            if (metaData.SpecialKind != SpecialMetadataKind.None)
            {
                ViewData["ShowCanc"] = true;

                switch (metaData.SpecialKind)
                {
                    case SpecialMetadataKind.NFe:
                        danfeDacte = "DANFE";
                        lblProc += "(procNFe)";
                        lblProcCanc += "(procCanc/procEventoCanc)";
                        lblEvent += "(procEventoNFe)";
                        ViewData["ShowAssociatedDocs"] = true;
                        break;

                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeOS:
                        danfeDacte = "DACTE";
                        lblProc += "(procCTe)"; 
                        lblProcCanc += "(procCancCTe/procEventoCancCTe)";
                        ViewData["ShowAssociatedDocs"] = true;
                        break;

                    case SpecialMetadataKind.OutrosSomenteConsulta:
                        danfeDacte = "DACTE";
                        lblProc += "(procCTeOS)";
                        lblProcCanc += "(procEventoCancCTeOS)";
                        ViewData["ShowAssociatedDocs"] = true;
                        break;

                    case SpecialMetadataKind.MDFe:
                        danfeDacte = "DAMDFE";
                        lblProc += "(procMDFe)";
                        lblEvent += "(procEventoMDFe)";
                        // MDFe has no cancellation option, so the checkbox is forced off in
                        // addition to being hidden.
                        email.chkProcCanc = false;
                        ViewData["ShowCanc"] = false;
                        ViewData["ShowAssociatedDocs"] = false;
                        break;
                }

                ViewData["lblDanfeDacte"] = danfeDacte;

                ViewData["lblProc"] = lblProc;
                ViewData["lblProcCanc"] = lblProcCanc;
            }

            // Ids have the form "record_..." and only the part before the first underscore is
            // parsed. For example, "123_7" gives record 123.
            if (email.hfCountDocs == 1)
                ViewData["DocumentKey"] = GetDocumentKey(int.Parse((email.id[0].Split('_'))[0]));

            ViewData["EmailRequestMessage"] = _downloadRequestMessage;
            ViewData["MoreThanOneDocumentMessage"] = _moreThanOneDocumentMessage;
            ViewData["SimpleDownloadRequestMessage"] = _emailRequestMessage;
            ViewData["OneDocumentMessage"] = _oneDocumentMessage;


            #endregion
    
            // carrega a combo de Conta de Email
            _ddlEmailAccount = new List<SelectListItem>();
            System.Data.DataSet emailAccountList = userService.FindUserEmailAccounts(currentUser.Id, currentUser.GroupIdList);

            foreach (System.Data.DataRow emailAccountRow in emailAccountList.Tables[0].Rows)
                _ddlEmailAccount.Add(new SelectListItem() { Value = emailAccountRow[0].ToString(), Text = emailAccountRow[1].ToString() });

            // The account is resolved in order: the posted account, then the server default
            // account, then the first account listed for the user and their groups.
            if (email.ddlEmailAccount <= 0)
                email.ddlEmailAccount = Classes.ServerMail.GetDefaultEmailAccount().Id;

            if (email.ddlEmailAccount <= 0)
                email.ddlEmailAccount = Convert.ToInt32(_ddlEmailAccount[0].Value);

            email.chkDanfeDacte = true;
            email.chkSimplifiedHeader = true;

            // Recipients are prefilled from the document's additional data only when the
            // connection enables it and exactly one id was sent. Any posted receiver is replaced.
            if (connection.coldConfigXml.OtherConfig.FillEmailRecipientAutomatic &&
                email.id.Count() == 1)
            {
                string key = GetDocumentKey(int.Parse((email.id[0].Split('_'))[0]));
                string emails = GetEmailsFromAdditionalData(key, connection);
                email.txtReceiver = emails;
            }            

            ViewData["chkProcEvent"] = lblEvent;
            ViewData["lblAllEventTrue"] = "Todos os eventos de cada tipo";
            ViewData["lblAllEventFalse"] = "Apenas o último evento de cada tipo";

            ViewData["ShowEvent"] = ShowEvents(metaData, email.hfIsAllSearch, email.id);
            // With one document, the simple view is used. Its file list goes into session under
            // DownloadItems because EmailSimple reads it back from there when generating the
            // selected PDFs.
            if (email.id.Length == 1)
            {
                string[] parts = email.id[0].Split('_');
                long recordId = long.Parse(parts[0]);
                PDFXMLGenerator pdf = new PDFXMLGenerator(this, recordId);
                var documents = pdf.GetDocumentFiles();

                email.Documents = documents;

                Session[SessionKeys.DownloadItems] = documents;
                return View("EmailSimple", email);
            }

            return View("Email", email);
        }

        /// <summary>
        /// Called from the simple dialog and returns plain text rather than a view. It returns the
        /// success message, or "[Error]" followed by the exception message when validation or
        /// sending fails. Every exception is turned into that text.
        /// </summary>
        [Authorize]
        public string EmailSimple(EmailModel email)
        {
            string alert;

            try
            {
                // At least one format is required: a selected file from the grid, or one of the
                // proc, cancellation or event checkboxes.
                if ((email.selectedDocumentIds == null || email.selectedDocumentIds.Length == 0) &&
                    (!email.chkProc && !email.chkProcCanc) && !email.chkProcEvent)
                    throw new BusinessException("Nenhum formato de documento foi selecionado.");
                   
                if (string.IsNullOrEmpty(email.txtReceiver))
                    throw new BusinessException("O campo de e-mail do destinatário deve ser preenchido.");

                // Multiple recipients are separated by semicolons, and every part must pass
                // EmailIsValid before anything is generated.
                string[] emails = email.txtReceiver.Split(';');

                if (emails.Count() == 0)
                    throw new BusinessException("O campo de e-mail do destinatário deve ser preenchido.");

                Array.ForEach(emails, e =>
                {
                    if (!e.EmailIsValid()) throw new BusinessException("Um ou mais endereços de e-mail do destinatário não são válidos.");
                });

                if (string.IsNullOrEmpty(email.txtSubject))
                    throw new BusinessException("O campo assunto deve ser preenchido.");

                if (string.IsNullOrEmpty(email.txtBody))
                    throw new BusinessException("O campo mensagem deve ser preenchido.");

                // starts to create the documents
                PDFXMLGenerator xmlPdf = new PDFXMLGenerator(this, false, false, email.chkProc, email.chkProcCanc, email.chkProcEvent, email.AllEvents, email.id[0], email.chkSimplifiedHeader);

                var attachments = xmlPdf.GetDocumentFile();
                string downloaded = string.Empty;

                // Chamar Geração de Pdf PDFXMLGenerator:GeneratePdfDocument
                if (email.selectedDocumentIds != null && email.selectedDocumentIds.Length > 0)
                {
                    var items = Session[SessionKeys.DownloadItems] as List<DownloadDocumentGridModel>;
                    // The generated PDF path is added to the attachments and deleted after
                    // sending. Other attachment paths are not deleted here.
                    downloaded = xmlPdf.GeneratePdfDocument(email.selectedDocumentIds.ToList(), items);
                    // ReSharper disable once PossibleNullReferenceException
                    if (attachments == null) attachments = new List<string>();
                    attachments.Add(downloaded);
                }

                email.attachmentFileNames = attachments.ToArray();

                ServerMail mail = new Classes.ServerMail();

                IEmailService emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
                mail.EmailAccount = emailService.FindEmailAccountById(email.ddlEmailAccount);

                mail.SendColdEmail(email.txtReceiver, email.txtSubject, email.txtBody, email.attachmentFileNames);

                if (!string.IsNullOrWhiteSpace(downloaded)) Utils.DeleteFile(downloaded);

                _alerts = "E-mail enviado com sucesso!";
                alert = "E-mail enviado com sucesso!";
            }
            catch (BusinessException ex)
            {
                alert = "[Error]" + ex.Message;
            }
            catch (Exception ex)
            {
                alert = "[Error]" + ex.Message;
            }

            return alert;
        }

        [Authorize]
        public JsonResult EmailAccount(EmailModel email)
        {
            // Loads the subject and body for the chosen account. The account's own text wins, then
            // the server's default cold e-mail text. If neither exists, the posted values are
            // returned unchanged as JSON.
            IEmailService emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
            var emailAccount = emailService.FindEmailAccountById(email.ddlEmailAccount);

            if (emailAccount != null)
            {
                if (emailAccount.BodySubject == null)
                {
                    if (emailAccount.Server.DefaultColdEmailBodySubject != null)
                    {
                        email.txtSubject = emailAccount.Server.DefaultColdEmailBodySubject.Subject;
                        email.txtBody = emailAccount.Server.DefaultColdEmailBodySubject.Body;
                    } 
                }
                else
                {
                    email.txtSubject = emailAccount.BodySubject.Subject;
                    email.txtBody = emailAccount.BodySubject.Body;
                }
            }

            return Json(email);
        }

        /// <summary>
        /// Takes the first row of the additional-data query for the key, decompresses its
        /// XML_DADOSADIC column, and collects the text of every B2B element. Commas and semicolons
        /// both separate addresses. Duplicates are dropped by exact string, and entries are not
        /// trimmed. For example, "a@x;b@x" and "b@x,c@x" give "a@x;b@x;c@x". An empty decompressed
        /// value gives an empty string.
        /// </summary>
        private string GetEmailsFromAdditionalData(string key, ColdConnectionVO conn)
        {
            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            var emails = string.Empty;

            var ds = coldService.GetXmlAdditionalData(key, conn.Tablename);

            var dataAdditional = Compression.DeCompress(ds.Tables[0].Rows[0]["XML_DADOSADIC"].ToString());

            if (!string.IsNullOrWhiteSpace(dataAdditional))
            {
                XDocument doc = XDocument.Parse(dataAdditional);

                List<string> listEmail = new List<string>();

                foreach (XElement element in doc.FindElements("B2B"))
                {
                    string[] parts = element.ValueOrDefault().Replace(",", ";").Split(';');
                    listEmail.AddRange(parts);
                }

                emails = string.Join(";", listEmail.Distinct());
            }

            return emails;
        }

        #endregion

        #region Help
        [Authorize]
        public ActionResult Help()
        {
            return View();
        }
        #endregion



        /// <summary>
        /// Shows one NFe item. It needs the complete document XML already stored in session under
        /// XmlDisplayComplete, and it picks the det element whose nItem attribute equals the item
        /// argument.
        /// </summary>
        [Authorize]
        public ActionResult GetItemDetail(string item)
        {
            string xmlData = (string) StoreContext.GetFromSession(this, SessionKeys.XmlDisplayComplete);

            XDocument doc = XDocument.Parse(xmlData);
            IEnumerable<XElement> dets = doc.FindElement("infNFe").FindChildren("det");
             
            // The chosen det is wrapped in an NFe/infNFe envelope with fixed versao and Id
            // attributes, so the item XSLT sees the structure it expects. Namespaces are then
            // stripped before loading.
            string itemXml =
               (from x in dets where x.FindAttribute("nItem").Value == item select x)
               .FirstOrDefault().ToString();

            // Criar estrutura de xml conhecida para aplicação do xslt
            itemXml = "<NFe><infNFe versao=\"0.00\" Id=\"NFe00000000000000000000000000000000000000000000\">" +
                 itemXml + "</infNFe></NFe>";

            _xmlDocumentItem.LoadXml(uUtil.RemoveNamespaceFromXml(itemXml));

            // The stylesheet is chosen by the document's infNFe version, appended to the item
            // prefix with an .xslt extension.
            _xslUrlItem = _itemNfeTransformSourcePrefixC + GetDocumentVersion(xmlData, "infNFe") + ".xslt";
            
            return PartialView("DisplayItemCompleteDetail");
        }

        #region private definitions

        
        /// <summary>
        /// Returns true when the user, directly or through any of their groups, has at least one
        /// e-mail account.
        /// </summary>
        private bool CheckUserEmailAccountPermissions()
        {
            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);

            int emailAccountCount = userService.CountUserEmailAccounts(currentUser.Id, currentUser.GroupIdList);
            return (emailAccountCount > 0);
        }

        /// <summary>
        /// Copies the user's action flags into session so later requests can check them without
        /// reloading the config.
        /// </summary>
        private void SetActionsConfig(UserConfigVO config)
        {
            Session[SessionKeys.AllowDownloadBi] = config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = config.Fields.AllowReports;
        }

        /// <summary>
        /// Stores the user's cold permissions for actions, limited to the connections they are
        /// permitted on, in session.
        /// </summary>
        private void LoadColdPermissions()
        {
            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService) ConnectorServiceFactory.Instance.GetService(ServiceConst.User);

            List<ColdPermission> coldPermissons = userService.FindColdPermissionsForActions(currentUser.Id,
                currentUser.ColdConnPermissionedIds);

            Session[SessionKeys.ColdPermissions] = coldPermissons;
        }

        /// <summary>
        /// Fills the connection combo ordered by metadata name, and makes the first connection in
        /// that order the selected metadata. If the user has no permitted connection ids, it
        /// returns before touching the combo or calling ShowNullify.
        /// </summary>
        private void AddColdComboBox()
        {
            IOutputConnectionService outputConnectionService =
                (IOutputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);

            List<int> connections = currentUser.ColdConnPermissionedIds;
            if (connections == null) return;

            List<ColdConnectionVO> conns = outputConnectionService.GetColdConnectionList(connections).OrderBy(x => x.MetadataName).ToList();

            _coldComboBox = new List<SelectListItem>();
            bool firstPass = true;

            // possuem permissão nos metadados, então habilitam o filtro de status
            bool showNullify = false;
            // The nullify status filter is offered if any listed connection stores nullified
            // documents.
            foreach (ColdConnectionVO c in conns)
            {
                if (c.StoreNullifyDocs)
                    showNullify = true;

                _coldComboBox.Add(new SelectListItem() { Value = c.id. ToString(), Text = c.MetadataName });

                // Atribuindo os objetos de metadados atualmente usados
                if (firstPass)
                {
                    ColdMetadataVO metaData = new ColdMetadataVO();
                    metaData.LoadFields(c.MetadataFile, false);

                    // Armazena o metadado atualmente selecionado, precisa
                    // vir antes de SetSelectedMetadataXml
                    StoreContext.SetSelectedMetadataName(this, c.MetadataName);

                    SetSelectedMetadataXml(c.MetadataName, metaData, c);
                    firstPass = false;
                }
            }

            ShowNullify(currentUser, showNullify);
        }

        /// <summary>
        /// Builds the associated-download combo from the semicolon-separated AssociatedDocs
        /// setting, one option per entry. For example, "A;B" gives options A and B. The download
        /// option is shown whenever the setting is non-empty, and hidden otherwise.
        /// </summary>
        private void AddColdDownload()
        {
            IOutputConnectionService outputConnectionService =
                (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);

            ViewData["ShowDownloadAssociate"] = false;

            if (!string.IsNullOrEmpty(currentUser.Config.Fields.AssociatedDocs))
            {
                List<string> associates = currentUser.Config.Fields.AssociatedDocs.Split(';').ToList();
                _coldAssociateComboBox = new List<SelectListItem>();

                foreach (string c in associates)
                {
                    _coldAssociateComboBox.Add(new SelectListItem() { Value = c, Text = c });
                    ViewData["ShowDownloadAssociate"] = true;
                }
            }
        }

        /// <summary>
        /// Loads the metadata and connection by connection id, then delegates to the overload
        /// below.
        /// </summary>
        private void SetSelectedMetadataXml(int connId, string metadataName)
        {
            ColdMetadataVO metadata = GetMetadataFile(connId);
            ColdConnectionVO coldConn = GetColdConnection(connId);

            SetSelectedMetadataXml(metadataName, metadata, coldConn);
        }

        /// <summary>
        /// Switches the selected metadata. Order matters: old references are removed, the name is
        /// stored, and metadata and connection are saved under metadata.name. Then the user and
        /// group permissions for this connection become the permission filter keyed by
        /// metadata.oid.
        /// </summary>
        private void SetSelectedMetadataXml(string metadataName, ColdMetadataVO metadata, ColdConnectionVO coldConn)
        {
            // remove a referencia do arquivo para o repositorio (por referencia) da sessao atual.
            string oldId = StoreContext.GetSelectedMetadataName(this);
            StoreContext.RemoveAndDestroyMetadataFileReferences(this, oldId);

            // Armazena o metadado atualmente selecionado
            StoreContext.SetSelectedMetadataName(this, metadataName);

            // Armazena objetos referentes aos metadados
            _metadata = metadata;
            StoreContext.AddColdMetadata(this, metadata);
            StoreContext.SetColdConnection(this, coldConn, metadata.name);

            ColdUserEntityDTO currentUser = StoreContext.GetCurrentUser(this);
            IUserService userService = (IUserService) ConnectorServiceFactory.Instance.GetService(ServiceConst.User);

            List<ColdPermission> cpList = userService.FindUserColdPermissions(currentUser.Id,
                currentUser.GroupIdList, coldConn.id);

            StoreContext.SetPermissionFilter(this, cpList, metadata.oid);

            // HasEvent is evaluated after _metadata and the StoreContext entries point at the new
            // metadata.
            metadata.HasEvent = HasEvent();

            // check if metadata contains a field to filter on
            List<ColdFieldVO> allowebleFields = metadata.GetAllowebleFieldList();
            // Searching is disabled when the metadata has restrictive fields but the user has no
            // permission rows for this connection. For example, two restrictive fields and zero
            // permissions leads to the alert and a disabled button.
            if (allowebleFields.Count > 0 && cpList.Count == 0)
            {
                _alerts = "Você não possui nenhuma permissão configurada para os campos restritivos\\nneste metadado, não sendo possível localizar documentos.";
                _searchButtonEnabled = false;
            }
            else
            {
                _searchButtonEnabled = true;
            }
        }

        /// <summary>
        /// Reads the metadata definition for a connection from the output connection service.
        /// </summary>
        private ColdMetadataVO GetMetadataFile(int connectionId)
        {
            IOutputConnectionService outputConnectionService =
                (IOutputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return outputConnectionService.FindMetadata(connectionId);
        }

        private ColdConnectionVO GetColdConnection(int connectionId)
        {
            IOutputConnectionService outputConnectionService =
                (IOutputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return outputConnectionService.FindColdByCode(connectionId);
        }

        /// <summary>
        /// Rebuilds the search layout from the selected metadata. The exact type check means only
        /// fields whose runtime type is SearchFieldVO are laid out, not subclasses of it.
        /// </summary>
        private void LoadFieldsFromXML()
        {
            _searchFields = new List<SearchFieldVO>();
            ColdMetadataVO metadata =
                StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (field.GetType() == typeof (SearchFieldVO))
                {
                    SearchFieldVO sf = (SearchFieldVO) field;
                    AddSearchFieldToLayout(sf);
                }
            }

            // The global status-filter setting is applied first. SetFilterStatus then overrides it
            // for NFe, CTe, MDFe and None, while other special kinds keep this value and the
            // existing combo.
            _statusComboBoxVisible = GeneralSettings.Instance.ColdConfig.FilterStatusDoc;

            SetFilterStatus();
        }

        /// <summary>
        /// Builds the status combo for the selected document kind, with "0" preselected.
        /// GetSearchArguments applies a status filter only for values above zero, so "0" searches
        /// every status.
        /// </summary>
        private void SetFilterStatus()
        {
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            if (metadata.SpecialKind == SpecialMetadataKind.CTe)
            {
                _statusComboBox = new List<SelectListItem>()
                {
                    new SelectListItem() { Value = "0", Text = "Todos", Selected = true },
                    new SelectListItem() { Value = "128", Text = "Anulados" },
                    new SelectListItem() { Value = "100", Text = "Autorizados" },
                    new SelectListItem() { Value = "101", Text = "Cancelados" },
                    new SelectListItem() { Value = "110", Text = "Denegados" },
                    new SelectListItem() { Value = "129", Text = "Substituídos" }
                };
                _statusComboBoxVisible = true;
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.NFe)
            {
                _statusComboBox = new List<SelectListItem>()
                {
                    new SelectListItem() { Value = "0", Text = "Todos", Selected = true },
                    new SelectListItem() { Value = "100", Text = "Autorizados" },
                    new SelectListItem() { Value = "101", Text = "Cancelados" },
                    new SelectListItem() { Value = "110", Text = "Denegados" }
                };

                // The NFe options for documents with and without manifestation appear only when
                // the metadata has events.
                if (HasEvent())
                {
                    _statusComboBox.Add(new SelectListItem(){ Value = "1", Text = "Documento com manifestação"});
                    _statusComboBox.Add(new SelectListItem(){ Value = "2", Text = "Documento sem manifestação"});
                }

                _statusComboBoxVisible = true;
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
            {
                _statusComboBox = new List<SelectListItem>()
                {
                    new SelectListItem() { Value = "0", Text = "Todos", Selected = true },
                    new SelectListItem() { Value = "100", Text = "Autorizados" },
                    new SelectListItem() { Value = "101", Text = "Cancelados" },
                    new SelectListItem() { Value = "132", Text = "Encerrados" }
                };
                _statusComboBoxVisible = true;
            }
            else if (metadata.SpecialKind == SpecialMetadataKind.None)
            {
                _statusComboBoxVisible = false;
            }
        }

        /// <summary>
        /// Turns the posted form values into query items, one per filled string or combo field.
        /// Range fields can add several items or none. Blank values produce no item, so an empty
        /// form yields an empty list apart from any status filter.
        /// </summary>
        private List<QueryItemVO> GetSearchArguments()
        {
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            List<QueryItemVO> items = new List<QueryItemVO>();

            foreach (ColdFieldVO f in metadata.fields)
            {
                if (!(f is SearchFieldVO))
                    continue;

                SearchFieldVO sf = (SearchFieldVO) f;
                QueryItemVO itemVO = new QueryItemVO();

                if (sf.template is StringTemplateVO)
                {
                    itemVO = CreateQueryItemForStringTemplate(sf);
                    if (itemVO.QueryValue.Trim() != string.Empty)
                        items.Add(itemVO);
                }
                else if (sf.template is ComboTemplateVO)
                {
                    itemVO = CreateQueryItemForComboTemplate(sf);
                    if (itemVO.QueryValue.Trim() != string.Empty)
                        items.Add(itemVO);
                }
                else if (sf.template is RangeTemplateVO)
                {
                    List<QueryItemVO> mustAdd = CreateQueryItemsForRangeTemplate(sf);
                    if (mustAdd.Count > 0)
                        items.AddRange(mustAdd);
                }
            }

            // A missing ddlStatusDoc parameter converts to 0. Zero or less adds no status item and
            // clears the session status field.
            int ddlStatusDoc = Convert.ToInt32(Request.Params["ddlStatusDoc"]);
            if (ddlStatusDoc > 0)
            {
                items.Add(CreateQueryItemForStatusDocument(metadata, ddlStatusDoc));
            }
            else
                Session["ColdFieldVOStatusDoc"] = null;

            return items;
        }

        /// <summary>
        /// Builds an equality query item from the posted value of one search field, using the
        /// field's database column name.
        /// </summary>
        private QueryItemVO CreateQueryItemForStringTemplate(SearchFieldVO field)
        {
            string complete = Request.Params[field.name];
            QueryItemVO itemVO = new QueryItemVO();
            itemVO.FieldName = field.databaseName;
            itemVO.OperationString = "=";

            // Dates are truncated to the day and written in the metadata's default format. A blank
            // value maps to DateTime.MinValue, so QueryValue is left unassigned.
            if (field.type == FieldType.DATETIME || field.type == FieldType.DATE)
            {
                DateTime t = string.IsNullOrWhiteSpace(complete) ? DateTime.MinValue : Convert.ToDateTime(complete);
                if (t > DateTime.MinValue)
                    itemVO.QueryValue = t.Date.ToString(ColdMetadataConstants.DefaultDateTimeFormat);
            }
            else
            {
                // Numeric input has dots, commas and spaces removed. For example, "1.234,56"
                // becomes "123456".
                if (field.type == FieldType.NUMERIC)
                    itemVO.QueryValue =
                        complete.Replace(".", "").Replace(",", "").Replace(" ", "");
                else
                {
                    // Other text is kept as typed unless nothing remains after removing dots,
                    // commas, backslashes and spaces. For example, " . " becomes empty, while
                    // "a.b" stays "a.b".
                    itemVO.QueryValue =
                        String.IsNullOrEmpty(complete.Replace(".", "").Replace(",", "").Replace("\\", "").Replace(" ", "")
                            )
                            ? string.Empty
                            : complete;
                }
            }

            return itemVO;
        }

        #endregion
    }
}
