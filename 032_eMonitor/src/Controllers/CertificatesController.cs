/*
 * Lists digital certificates and lets the user replace one with an uploaded PFX file. Index builds
 * the page from the job list and a restored filter. Load fetches all certificates, keeps the
 * latest one per CNPJ and only those named by some job, then applies the filters. It stores the
 * whole filtered list in the session and returns one page of it. GridAjaxBind, UpdateCertificate
 * and CertificateUpload read that session list and fail with an error when it is absent, so Load
 * must run first; Clear removes it. CertificateUpload checks the upload and hands it to
 * SaveCertificate, which checks the PFX, saves it through a service, then repoints jobs, DFe
 * configs and cache entries to the new CNPJ.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using eMonitor.Models.Certificates;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Core.Service;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.Certificates;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class CertificatesController : Controller
    {
        // GET: Certificates
        public ActionResult Index()
        {
            var userJobs = LoadJobs();
            var filter = Helper.GetPreviousFilter($"Certificates") as CertificatesFilterModel
                ?? new CertificatesFilterModel(userJobs);

            // The state filter is reset to All on every page load, even when a previous filter was
            // restored from the helper.
            filter.SelectedState = CertificateStateEnum.All;

            var model = new CertificatesModel()
            {
                Actions = LoadActions(),
                UserJobs = userJobs,
                Filter = filter
            };

            return View(model);
        }

        private SelectList LoadJobs()
        {
            DataTable dtJobs = Helper.GetJobs(true);
            // An empty filter expression selects every row, sorted by SORTER and then NAME.
            var userJobs = dtJobs.Select(string.Empty, "SORTER ASC, NAME ASC");
            // The first column of each row becomes the option value and the second becomes its
            // text.
            return new SelectList(userJobs.ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        [HttpPost]
        public JsonResult Load(CertificatesFilterModel filter)
        {
            // Invalid input stops the request only for AJAX calls. Other requests go on with the
            // filter as bound.
            if (!ModelState.IsValid && Request.IsAjaxRequest())
                return ModelState.JsonValidation();

            try
            {
                // The filter is saved under the same key that Index reads, so reopening the page
                // restores it.
                Helper.SetPreviousFilter("Certificates", filter);

                List<CertificadoSdk> certificates = CertificatesManager.Instance.GetAllCertificates(true).ToList();

                #region Removes duplicated certificates
                // Keeps one certificate per CNPJ: the one with the latest expiration date.
                certificates = certificates.GroupBy(c => c.Cnpj).Select(g => g.OrderByDescending(x => x.DataExpiracao).First()).ToList();
                #endregion

                #region Removes certificates that are not present on Jobs
                List<string> userCertNames = Helper.GetJobs(false)
                                                   .AsEnumerable()
                                                   .Select(r => r.Field<string>("CERTNAME"))
                                                   .Distinct().ToList();
                // A certificate stays if some job CERTNAME equals its name or its CNPJ padded to
                // 14 digits. For example, "1234567000189" is matched as "01234567000189".
                certificates.RemoveAll(x => !userCertNames.Contains(x.Nome) && !userCertNames.Contains(x.Cnpj.PadLeft(14, '0')));
                #endregion

                #region Filters
                if (!string.IsNullOrWhiteSpace(filter.CertName))
                {
                    // Case-insensitive substring match on the certificate name.
                    certificates.RemoveAll(x => !x.Nome.ToLower().Contains(filter.CertName.ToLower()));

                }

                if (!string.IsNullOrWhiteSpace(filter.CNPJ))
                {
                    // The filter text is matched as a substring of the raw, zero-padded CNPJ, not
                    // of the masked form built below.
                    certificates.RemoveAll(x => !x.Cnpj.PadLeft(14, '0').Contains(filter.CNPJ));
                }

                // All, and any value without a case, leaves the list unchanged. Each window has
                // strict bounds and excludes certificates that have already expired. The windows
                // overlap, so the 60-day set includes the 30-day set.
                switch (filter.SelectedState)
                {
                    case CertificateStateEnum.WillExpireIn30Days:
                        certificates = certificates
                            .Where(x => x.DataExpiracao < DateTime.Now.AddDays(30) && x.DataExpiracao > DateTime.Now).ToList(); break;
                    case CertificateStateEnum.WillExpireIn60Days:
                        certificates = certificates
                            .Where(x => x.DataExpiracao < DateTime.Now.AddDays(60) && x.DataExpiracao > DateTime.Now)
                            .ToList(); break;
                    case CertificateStateEnum.WillExpireIn90Days:
                        certificates = certificates
                            .Where(x => x.DataExpiracao < DateTime.Now.AddDays(90) && x.DataExpiracao > DateTime.Now)
                            .ToList(); break;
                    case CertificateStateEnum.Expired:
                        certificates = certificates.Where(x => x.DataExpiracao < DateTime.Now).ToList();
                        break;
                }
                #endregion

                var listModel = new List<CertificatesModel>();
                // CertificateId keeps the raw CNPJ used for later lookups, while CNPJ gets the
                // masked form for display.
                certificates.ForEach(vo => listModel.Add(new CertificatesModel
                {
                    CertificateId = vo.Cnpj,
                    Name = vo.Nome,
                    CNPJ = vo.Cnpj.ApplyCnpjMask(),
                    ExpirationDate = vo.DataExpiracao.ToString()
                }));

                // The full filtered list is stored, not just the current page. UpdateCertificate
                // and CertificateUpload look certificates up in this list.
                Session.Add(SessionKeys.Data, listModel);

                // Page is 1-based. With Page 3 and PageSize 10, rows 21 to 30 are returned, and
                // Total reports the size of the whole list.
                return Json(new GridModel<CertificatesModel>()
                {
                    Data = listModel.Skip((filter.Page - 1) * filter.PageSize).Take(filter.PageSize),
                    Total = listModel.Count
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // The user sees a generic message, and the exception details go to the event log.
                ModelState.AddModelError("", Language.CertificatesDefaultErrorMessage);
                uUtil.WriteExceptionOnEventViewer(ex, "e-Monitor");
                return ModelState.JsonValidation();
            }

        }

        [GridAction]
        public ActionResult GridAjaxBind()
        {
            JsonResult json = new JsonResult();
            // Returns every stored row unpaged, or an empty grid when Load has not run or Clear
            // has removed the list.
            json.Data = new GridModel<CertificatesModel>(Session[SessionKeys.Data] as List<CertificatesModel> ?? new List<CertificatesModel>());
            return json;
        }

        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        public EmptyResult Clear()
        {
            // After this, UpdateCertificate and CertificateUpload return the default error until
            // Load runs again.
            Session.Remove(SessionKeys.Data);
            return new EmptyResult();
        }

        private List<DocumentActionModel> LoadActions()
        {
            var actions = new List<DocumentActionModel>();
            // The only grid action. It opens the UpdateCertificate dialog for the selected row.
            actions.Add(new DocumentActionModel() { Title = Language.CertificatesActionUpdate, Tooltip = Language.CertificatesActionUpdateTT, ImageUrl = "icon-svg-file-upload", Action = Url.Content("~/Certificates/UpdateCertificate"), Type = "content", IsRequiredDocument = true });
            return actions;
        }

        public ActionResult UpdateCertificate(long[] documentIds, bool allSearch)
        {
            try
            {
                // Exactly one selected row is required. Both the empty case and the multiple case
                // return the same message.
                if (documentIds == null || documentIds.Length == 0)
                    return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_001);

                if (documentIds.Length > 1)
                    return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_001);

                var certificates = Session[SessionKeys.Data] as List<CertificatesModel>;

                if (certificates == null)
                    return JsonValidationError(string.Empty, Language.CertificatesDefaultErrorMessage);

                // The id arrives as a number, which drops leading zeros, so both sides are padded
                // to 14 digits before comparing. For example, 1234567000189 matches
                // "01234567000189".
                string certificateId = documentIds[0].ToString().PadLeft(14, '0');
                var certificate = certificates.FirstOrDefault(x => x.CertificateId.PadLeft(14, '0') == certificateId);
                if (certificate == null)
                    return JsonValidationError(string.Empty, Language.CertificatesDefaultErrorMessage);

                var model = new CertificatesUploadModel
                {
                    DocumentId = documentIds[0],
                    CertificateName = certificate.Name,
                    CNPJ = certificate.CNPJ
                };

                // The partial view gets the selected id, the name and the masked CNPJ for the
                // upload form.
                return PartialView("_Update", model);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "e-Monitor");
                return JsonValidationError(string.Empty, Language.CertificatesDefaultErrorMessage);
            }
        }

        private JsonResult JsonValidationError(string key, string message)
        {
            // Clearing first means the response carries only this one error.
            ModelState.Clear();
            ModelState.AddModelError(key, message);
            return ModelState.JsonValidation();
        }

        [HttpPost]
        public JsonResult CertificateUpload(HttpPostedFileBase fileUpload, CertificatesUploadModel model)
        {
            //VALIDA O NOME DO ARQUIVO(N NULO)
            if (fileUpload == null || !(fileUpload.ContentLength > 0))
            {
                return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_001);
            }
            //VALIDA EXTENSÃO DO CERTIFICADO
            else if (new System.IO.FileInfo(fileUpload.FileName).Extension != ".pfx")
            {
                return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_011);
            }
            //VALIDA SENHA DO CERTIFICADO
            else if (string.IsNullOrWhiteSpace(model.Password))
            {
                return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_003);
            }

            var certificates = Session[SessionKeys.Data] as List<CertificatesModel>;
            if (certificates == null)
                return JsonValidationError(string.Empty, Language.CertificatesDefaultErrorMessage);

            // The certificate is found again in the session list. Its name and CNPJ overwrite any
            // posted values.
            string certificateId = model.DocumentId.ToString().PadLeft(14, '0');
            var certificate = certificates.FirstOrDefault(x => x.CertificateId.PadLeft(14, '0') == certificateId);
            if (certificate == null)
                return JsonValidationError(string.Empty, Language.CertificatesDefaultErrorMessage);

            model.CertificateName = certificate.Name;
            model.CNPJ = certificate.CNPJ;

            byte[] certData = null;

            using (var binaryReader = new System.IO.BinaryReader(fileUpload.InputStream))
            {
                // Reads exactly ContentLength bytes from the upload stream into memory.
                certData = binaryReader.ReadBytes(fileUpload.ContentLength);
            }

            return SaveCertificate(model, certData);
        }

        private JsonResult SaveCertificate(CertificatesUploadModel model, Byte[] certData)
        {
            JsonResult result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            try
            {
                var coll = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
                // The keys are imported into the machine key store and persisted. A wrong password
                // or bad data throws and ends in the catch below.
                coll.Import(certData, model.Password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet | System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.PersistKeySet);

                var newCertCnpj = string.Empty;

                // Only entries with a private key are checked. If none has one, newCertCnpj stays
                // empty and the job and cache updates below are skipped. If several have one, the
                // last one's CNPJ is kept.
                foreach (System.Security.Cryptography.X509Certificates.X509Certificate2 c in coll)
                {
                    if (c.HasPrivateKey)
                    {
                        newCertCnpj = SecurityHelper.GetCnpjCertificate(c);
                        if (String.IsNullOrWhiteSpace(newCertCnpj))
                            return JsonValidationError(string.Empty, Language.CertificatesUploadActionMsg_004);

                        // Only the first 8 digits, the CNPJ root, are compared. So 12345678000199
                        // and 12345678000280 match, allowing another branch of the same company.
                        string certCnpjStr = (newCertCnpj.PadLeft(14, '0')).Substring(0, 8);
                        string certCnpjEform = (model.CNPJ.OnlyAlphanumerics().PadLeft(14, '0')).Substring(0, 8);

                        if (!certCnpjStr.Equals(certCnpjEform))
                            return JsonValidationError(string.Empty, Language.CertificateUploadActionMsg_012);
                    }
                }

                var certificatesService = (ICertificatesService) ConnectorServiceFactory.Instance.GetService(ServiceConst.CertificateService);
                var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                var dfeConfigService = (JalvaTec.eForms.Services.Business.DFeService.IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);
                // The asynchronous save is run on the thread pool and waited on synchronously.
                var response = Task.Run(() => certificatesService.SaveCertificate(certData, model.Password, model.CNPJ.OnlyAlphanumerics())).GetAwaiter().GetResult();
                if (response == null)
                    return JsonValidationError(string.Empty, Language.CertificateUploadActionMsg_006);
                
                if (!string.IsNullOrWhiteSpace(newCertCnpj))
                {
                    // Jobs and DFe configs are updated under both the padded old CNPJ and the
                    // certificate name, because a job's CERTNAME may hold either, as in the match
                    // in Load.
                    jobService.UpdateJobCertificateId(model.DocumentId.ToString().PadLeft(14, '0'), newCertCnpj);
                    jobService.UpdateJobCertificateId(model.CertificateName, newCertCnpj);
                    dfeConfigService.UpdateJobCertificateId(model.DocumentId.ToString().PadLeft(14, '0'), newCertCnpj);
                    dfeConfigService.UpdateJobCertificateId(model.CertificateName, newCertCnpj);

                    //Atualização no Cache
                    var njService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
                    // Jobs and DFe configs now carrying the new CNPJ are looked up so that their
                    // cache entries can be refreshed.
                    var Jobids = njService.GetJobIdsByCertIdentifier(newCertCnpj, string.Empty);
                    var DFeConfigs = njService.GetDFeConfingIdsByCertIdentifier(newCertCnpj, string.Empty);
                    Jobids.ForEach(x => JalvaTec.eForms.Services.Cache.Certificates.CertificatesCacheUpdater.UpdateCertificate(x, newCertCnpj));
                    DFeConfigs.ForEach(x => JalvaTec.eForms.Services.Cache.Certificates.CertificatesCacheUpdater.UpdateCertificateDFe(x, newCertCnpj));
                }

            }
            catch (Exception ex)
            {
                // The message is chosen by whether the exception text mentions "senha" or
                // "password", ignoring case. That yields a wrong-password message; anything else
                // gets a generic failure message.
                return JsonValidationError(string.Empty, ex.Message.ToLower().Contains("senha") || ex.Message.ToLower().Contains("password") ? Language.CertificateUploadActionMsg_009 : Language.CertificateUploadActionMsg_007);
            }

            // On success, result is still the empty JsonResult created above, allowing GET.
            if (!ModelState.IsValid)
                result = ModelState.JsonValidation();

            return result;
        }
    }
}
