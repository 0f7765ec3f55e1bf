/*
 * Gathers the static helpers that the monitor's MVC controllers share, and most of them read or
 * write the ASP.NET session of the current request. Session slots hold the signed-in user, the
 * user's job table, the menu list, each screen's grid size and filter, and the remoting-port maps.
 * LoadUserMenu builds the menu list once and then prunes it by user permissions, licensed
 * components, the news setting and the kinds of jobs the user has. InitializeLegacy runs that menu
 * step and then maps job threads, event executors and connector instances to remoting ports. The
 * rest are stateless helpers: fixed slices of document keys, lookups of connections and processes,
 * action logging, JSON replies, partial-view rendering and chained ordering.
 */
using eMonitor.Helpers.Actions;
using eMonitor.Models;
using TORRELIO.Certificado.Sdk;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using JalvaTec.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Xml.Linq;

namespace eMonitor.Helpers
{
    public static partial class Helper
    {
        /// <summary>
        /// Converte o valor para inteiro, retornando -1 quando o valor for nulo no banco.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int GetInt(object data)
        {
            // A database NULL arrives as DBNull.Value, and -1 marks it, so callers can tell a
            // missing id from a real zero. A plain C# null is not DBNull, so it reaches
            // Convert.ToInt32, which returns 0 for null.
            int num = -1;
            if (data != DBNull.Value)
            {
                // Convert.ToInt32 accepts any IConvertible value, such as a decimal or a numeric
                // string from the data reader. A string that is not a number throws here.
                num = Convert.ToInt32(data);
            }
            return num;
        }

        /// <summary>
        /// Recupera o tipo de emissão que está no documentKey
        /// </summary>
        /// <param name="documentKey"></param>
        /// <returns></returns>
        public static string GetEmissionTypeFromDocKey(string documentKey)
        {
            // The code reads one character at index Length - 10, counted from the end so that a
            // prefix on the key does not move it. For a 47-character key it reads index 37. If the
            // key is shorter than 10 characters the index is negative, GetValueFromString returns
            // "", and the method ends with "".
            string kind = GetValueFromString(documentKey, documentKey.Length - 10, 1);
            // An empty slice becomes null, and a null value matches no case in any of the switches
            // below, so every branch then returns "".
            var documentKind = string.IsNullOrEmpty(kind) ? (short?)null : Convert.ToInt16(kind);

            // The prefix test ignores case, so "MDFe…" and "mdfe…" both take this branch. MDF-e
            // keys know only codes 1 and 2, and any other code gives "".
            if (documentKey.ToLower().StartsWith("mdfe"))
            {
                switch (documentKind)
                {
                    case 1:
                        return "Normal";
                    case 2:
                        return "Contingência";
                }
                return "";
            }

            // CT-e keys have their own code table. Codes 3 and 6 have no entry, and any code not
            // listed gives "".
            if (documentKey.ToLower().StartsWith("cte"))
            {
                switch (documentKind)
                {
                    case 1:
                        return "Normal";
                    case 2:
                        return "OFFLINE";
                    case 4:
                        return "EPEC";
                    case 5:
                        return "FS-DA";
                    case 7:
                        return "SVC-RS";
                    case 8:
                        return "SVC-SP";
                }
                return "";
            }

            // A key with neither prefix falls through to the NF-e table, which covers codes 1 to
            // 7. Code 8 is a CT-e-only value and gives "" here.
            switch (documentKind)
            {
                case 1:
                    return "Normal";
                case 2:
                    return "FS";
                case 3:
                    return "SCAN";
                case 4:
                    return "DPEC/EPEC";
                case 5:
                    return "FS-DA";
                case 6:
                    return "SVC-AN";
                case 7:
                    return "SVC-RS";
            }
            return "";
        }
        /// <summary>
        /// Returns "" instead of throwing when the range falls outside the string, because
        /// Substring throws ArgumentOutOfRangeException in that case. The key slicers rely on that
        /// empty result to mean "not present".
        /// </summary>
        private static string GetValueFromString(string source, int startIndex, int length)
        {
            try
            {
                return source.Substring(startIndex, length);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Retorna o usuario logado.
        /// </summary>
        /// <returns></returns>
        public static UserEntityDTO GetCurrentUser()
        {
            // The user is whatever object sits under SessionKeys.CurrentUser. Every helper below
            // that needs the user, such as logging, the job lookup and the menu checks, goes
            // through this call.
            var user = SessionHelper.Get<UserEntityDTO>(SessionKeys.CurrentUser);
            return user;
        }

        /// <summary>
        /// The Cold download requests of the signed-in user, as the request screens list them.
        /// </summary>
        public static List<ColdRequestVO> FindCurrentUserRequests(IColdService coldService)
        {
            var currentUser = GetCurrentUser();
            // The service takes a Cold user DTO, so the id, domain and user name are copied from
            // the session user. A null reply becomes an empty list, so callers can run LINQ on the
            // result without a null check.
            return coldService.FindAllDownloadRequestByUser(new ColdUserEntityDTO() { Id = currentUser.Id, Domain = currentUser.Domain, UserName = currentUser.UserName }) ?? new List<ColdRequestVO>();
        }

        /// <summary>
        /// Whether the request is one of the signed-in user's own.
        /// </summary>
        public static bool RequestBelongsToCurrentUser(IColdService coldService, int requestId)
        {
            // The ownership test compares only by RequestId against the user's own list, so an id
            // that belongs to another user returns false.
            return FindCurrentUserRequests(coldService).Any(x => x.RequestId == requestId);
        }

        /// <summary>
        /// Whether the file was generated for one of the signed-in user's own requests.
        /// </summary>
        public static bool RequestFileBelongsToCurrentUser(IColdService coldService, string fileName)
        {
            // The code calls LoadRequestInstanceStatus once for each of the user's requests and
            // stops at the first request whose instances include the file. File names match
            // case-insensitively, so "Report.PDF" matches "report.pdf". A null instance list
            // counts as no files.
            return FindCurrentUserRequests(coldService).Any(x => (coldService.LoadRequestInstanceStatus(x.RequestId) ?? new List<RequestInstance>()).Any(i => string.Equals(i.FileName, fileName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Recupera um job a partir do JobId (todas as informações do job)
        /// </summary>
        /// <param name="jobId">Id do job</param>
        /// <returns>TorrelioJobVO</returns>
        public static TorrelioJobVO GetJob(long jobId)
        {
            // The job service comes from the connector service factory for each call, and nothing
            // is cached here.
            var _torrelioJobService = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
            // The lookup takes an int, so the long id is narrowed before the call.
            TorrelioJobVO jobVO = _torrelioJobService.FindTorrelioJobByCode((int)jobId);
            return jobVO;
        }

        /// <summary>
        /// Metodo que recupear o valor da quantidade de itens a ser mostrada pelo monitor
        /// </summary>
        /// <param name="controllerName">Nome da controller que esta sendo chamada.</param>
        /// <returns>Quantidade configurada pelo usuario</returns>
        public static object GetSessionCountGrid(string controllerName)
        {
            // The slot key is the bare controller name. GetListDocumentsInformix,
            // SetListDocumentsInformix and the generic object accessors use the same key, so all
            // of them share one session slot per controller. The caller must cast the object it
            // gets back.
            return HttpContext.Current.Session[controllerName];
        }

        /// <summary>
        /// Metodo que salva o valor da quantidade de itens a ser mostrado em tela pelo monitor
        /// </summary>
        /// <param name="controllerName">Nome da controller que esta sendo chamada.</param>
        /// <param name="count">Quantidade configurada pelo usuario.</param>
        public static void SetSessionCountGrid(string controllerName, int count)
        {
            // The count is stored boxed as an int under the controller name, which replaces
            // whatever that shared slot held before.
            HttpContext.Current.Session[controllerName] = count;
        }

        /// <summary>
        /// metodo que pega o filtro que o usuario usou na tela.
        /// </summary>
        /// <param name="controllerName">Tela que esta sendo chamada</param>
        /// <returns>Objeto que contem as informações</returns>
        public static object GetPreviousFilter(string controllerName)
        {
            // Filters use the key controller name plus "_filter", for example
            // "ProcessedDocuments_filter", so a screen's filter never collides with its grid-count
            // slot. Null means the screen has no saved filter yet.
            return HttpContext.Current.Session[controllerName + "_filter"];
        }

        /// <summary>
        /// Metodo que salva o filtro do usuario
        /// </summary>
        /// <param name="controllerName">Tela que esta sendo chamada</param>
        /// <param name="filter">Objeto que contem as informacoes que o usuario especificou</param>
        public static void SetPreviousFilter(string controllerName, Models.DataAnalysis.DataAnalysisFilterModel filter)
        {
            // Each SetPreviousFilter overload writes to the same "_filter" key. The overloads
            // differ only in the filter model type they accept, and GetPreviousFilter returns it
            // as an object.
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        /// <summary>
        /// Metodo que salva o filtro do usuario
        /// </summary>
        /// <param name="controllerName">Tela que esta sendo chamada</param>
        /// <param name="filter">Objeto que contem as informacoes que o usuario especificou</param>
        public static void SetPreviousFilter(string controllerName, DocumentsFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        /// <summary>
        /// Metodo que salva o filtro do usuario
        /// </summary>
        /// <param name="controllerName">Tela que esta sendo chamada</param>
        /// <param name="filter">Objeto que contem as informacoes que o usuario especificou</param>
        public static void SetPreviousFilter(string controllerName, NumberFailureFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        /// <summary>
        /// Same "_filter" slot as the other overloads. Saving a filter for a controller replaces
        /// any earlier filter of any type under that name.
        /// </summary>
        public static void SetPreviousFilter(string controllerName, RecopiDocumentsFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        public static void SetPreviousFilter(string controllerName, JalvaTec.eForms.Monitor.Models.CorrectionDocumentFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        public static void SetPreviousFilter(string controllerName, UnauthorizedEventsFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        public static void SetPreviousFilter(string controllerName, Models.Certificates.CertificatesFilterModel filter)
        {
            HttpContext.Current.Session[controllerName + "_filter"] = filter;
        }

        /// <summary>
        /// Reads the same slot as GetSessionCountGrid and GetObjectInSession, which is keyed by the
        /// bare controller name.
        /// </summary>
        public static object GetListDocumentsInformix(string controllerName)
        {
            return HttpContext.Current.Session[controllerName];
        }

        public static void SetListDocumentsInformix(string controllerName, List<LogDocumentMonitorVO> list)
        {
            HttpContext.Current.Session[controllerName] = list;
        }

        /// <summary>
        /// These generic accessors use the bare controller name as the key, so they can overwrite
        /// the grid count or document list stored by the typed helpers above.
        /// </summary>
        public static void SetObjectInSession(string controllerName, object obj)
        {
            HttpContext.Current.Session[controllerName] = obj;
        }

        public static object GetObjectInSession(string controllerName)
        {
            return HttpContext.Current.Session[controllerName];
        }

        /// <summary>
        /// Método que busca todos os jobs vinculados a um usuário
        /// </summary>
        /// <param name="getFromSession">
        ///     True: Busca na session o os jobs o session tiver null, busca no servidor e da um toString nos retoritmo da pesquisa, adiciona ao session e retorna.
        ///     false: Sempre pesquisa no servidor, os jobs.
        /// </param>
        /// <returns></returns>
        public static DataTable GetJobs(bool getFromSession = true)
        {
            // Becomes true as soon as any row carries a PROFILEID. That decides whether an "all
            // jobs" placeholder row is added at the top of the table.
            bool hasProfilePosting = false;
            // The cached table is used unless it is missing or the caller forces a refresh with
            // getFromSession = false.
            if (HttpContext.Current.Session[SessionKeys.Jobs] == null || !getFromSession)
            {
                var userService = (JalvaTec.Services.Business.User.IUserService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);

                // Without a signed-in user an empty, uncached table is returned, so the next call
                // tries the lookup again.
                UserEntityDTO user = GetCurrentUser();

                if (user == null)
                    return new DataTable();

                DataTable tbJobs = null;

                try
                {
                    // A positive user id queries jobs by user. Otherwise the user's JobIdList is
                    // used, which covers users without a stored id.
                    if (user.Id > 0)
                    {
                        // Only the first table of the returned DataSet is used. Later code reads
                        // its columns by position (0 = id, 1 = name, 2 = kind, 7) and by name (ID,
                        // KIND, PROFILEID, THREADID, EVENTEXECUTORID).
                        tbJobs = userService.FindUserMonitorJobs(user.Id).Tables[0];
                    }
                    else
                    {
                        tbJobs = userService.FindUserMonitorJobs(user.JobIdList).Tables[0];
                    }
                }
                catch (Exception ex)
                {
                    // Any lookup failure is rethrown as a plain Exception whose message holds the
                    // full text of the original, including its stack trace, rather than as an
                    // inner exception.
                    throw new Exception("Erro ao buscar os jobs do usuário. Detalhes: " + ex.ToString());
                }

                // This loop edits the fetched rows in place before they are cached, so each fetch
                // appends the kind suffix exactly once.
                foreach (DataRow row in tbJobs.Rows)
                {
                    // A blank or DBNull PROFILEID counts as absent, because
                    // Convert.ToString(DBNull) returns "".
                    if (!hasProfilePosting && !string.IsNullOrWhiteSpace(Convert.ToString(row["PROFILEID"])))
                    {
                        hasProfilePosting = true;
                    }

                    // Column 1 becomes "name (kind)". The kind is the enum name of column 2, for
                    // example "Invoices (NFe)". A value with no matching enum member prints as its
                    // number.
                    row[1] = string.Format("{0} ({1})", row[1], (TorrelioJobType)Convert.ToInt32(row[2]));
                }

                // The placeholder row goes in only when no job has a profile.
                // InitEntryDocumentComponents counts on that when it picks its default row count.
                if (!hasProfilePosting)
                {
                    DataRow dtRow = tbJobs.NewRow();

                    // The placeholder has id 0, which GetSelectedJob treats as "every job". Its
                    // kind is -1, which InitializeLegacy skips when it builds the thread maps.
                    dtRow[0] = 0;
                    dtRow[1] = App_GlobalResources.Language.DocumentsFilterAll;
                    dtRow[2] = -1;
                    dtRow[7] = 0;

                    // Inserting at index 0 puts the "all" entry first in any dropdown bound to the
                    // table.
                    tbJobs.Rows.InsertAt(dtRow, 0);
                }

                // HttpSessionState.Add overwrites an existing key, so a forced refresh replaces
                // the cached table.
                HttpContext.Current.Session.Add(SessionKeys.Jobs, tbJobs);
            }

            // Both the cached path and the freshly fetched path return the same session object.
            // Changes a caller makes to the table therefore persist for the rest of the session.
            return (DataTable)HttpContext.Current.Session[SessionKeys.Jobs];
        }

        /// <summary>
        /// Metodo que retorna o tipo de job
        /// </summary>
        /// <returns></returns>
        public static IDictionary<int, string> GetJobKinds()
        {
            // Maps kind values to display labels. The map is rebuilt on every call.
            IDictionary<int, string> JobKinds = new Dictionary<int, string>();

            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.Forms, "Forms");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.NFe, "NFe");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.DPS, "DPS");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.FPS, "FPS");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.CTe, "CTe");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.Filter, "Filter");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.Entry, "Entry");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe, "MDFe");
            // The four entry labels use keys computed as offsets 2 to 5 from the MDFe kind value.
            // Dictionary.Add throws on a duplicate key, so none of these sums may equal another
            // kind added above.
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe + 2, "Entry MDFe");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe + 3, "Entry NFe");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe + 4, "Entry CTe");
            JobKinds.Add((int)JalvaTec.eForms.VO.Job.TorrelioJobType.MDFe + 5, "Entry CTe OS");

            return JobKinds;
        }

        /// <summary>
        /// Pega as informações dos Jobs selecionados
        /// </summary>
        /// <param name="selectedId">Valor selecionado(Job)</param>
        /// <param name="list">Lista de jobs</param>
        /// <returns></returns>
        public static long[] GetSelectedJob(int selectedId, SelectList list)
        {
            // 0 is the "all jobs" choice. It expands to the value of every list item except the
            // "0" item itself, and each value is parsed as a long.
            if (selectedId == 0)
            {
                // A SelectList item whose value is not numeric makes Convert.ToInt64 throw.
                return list.Where(job => job.Value != "0").Select(job => Convert.ToInt64(job.Value)).ToArray();
            }
            else
                return new long[] { selectedId };
        }

        /// <summary>
        /// Pega as informações dos Jobs selecionados
        /// </summary>
        /// <param name="selectedId">Valor selecionado(Job)</param>
        /// <param name="selectedJobType">Valor selecionado(Job)</param>
        /// <returns></returns>
        public static long[] GetSelectedJob(int selectedId, int selectedJobType)
        {
            // A specific job id wins over any kind filter.
            if (selectedId != 0)
                return new long[] { selectedId };

            // The ids come from the session job table, so they match the jobs the user can see.
            DataTable jobs = GetJobs();

            // Kind -1 returns every row's id, including the placeholder id 0 when that row exists.
            // Any other kind filters the table with a DataTable expression on KIND.
            if (selectedJobType == -1)
                return jobs.Select().ToList().Select(x => Convert.ToInt64(x[0])).ToArray();
            else
                return jobs.Select(string.Format("KIND = {0}", selectedJobType)).ToList().Select(x => Convert.ToInt64(x[0])).ToArray();
        }

        /// <summary>
        /// Método que busca as informações de Entrada dos jobs recebidos.
        /// </summary>
        /// <param name="ids">Ids dos Jobs</param>
        /// <returns>Retorna uma lista de TorrelioEntryJobVO</returns>
        public static List<TorrelioEntryJobVO> GetTorrelioEntryJob(params long[] ids)
        {
            // The `as` cast yields null if the factory returns a different service type.
            JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService service = ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob) as JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService;

            // The params ids go straight to the service, which returns the entry jobs together
            // with their entry XML.
            List<TorrelioEntryJobVO> entryJobs = service.FindTorrelioEntryJobWithEntryXML(ids);

            return entryJobs;
        }

        /// <summary>
        /// Método que recupera o cnpj de emissão do documento.
        /// </summary>
        /// <param name="documentKey">Chave do documento.</param>
        /// <returns>Cnpj de emissão</returns>
        public static string GetCNPJFromDocKey(string documentKey)
        {
            // Takes 14 characters starting at index 6, the digit count of a CNPJ. A key shorter
            // than 20 characters gives "" through GetValueFromString.
            return GetValueFromString(documentKey, 6, 14);
        }

        public static void CheckEnableControlledPrinting(int[] jobIds)
        {
            // This runs during InitializeLegacy with the ids of the user's real jobs, after the
            // menu list already exists in the session.
            JalvaTec.Services.Business.OutputConnection.IOutputConnectionService outputConnectionService = ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection) as JalvaTec.Services.Business.OutputConnection.IOutputConnectionService;

            // The session key serves only as a scratch slot for the service answer. It is cleared
            // at the end of the method.
            HttpContext.Current.Session[SessionKeys.EnableControlledPrinting] = outputConnectionService.HasWayConnectionByJobIds(jobIds);

            // A null answer and a false answer both mean that no job has a matching output
            // connection, and in both cases the controlled-printing menu is hidden.
            if (HttpContext.Current.Session[SessionKeys.EnableControlledPrinting] == null
                || !Convert.ToBoolean(HttpContext.Current.Session[SessionKeys.EnableControlledPrinting]))
            {
                // The menu list must already be in the session. LoadMenu puts it there, and
                // InitializeLegacy calls LoadUserMenu before this method.
                var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;
                // Find returns null when the entry is already gone, and List.Remove(null) returns
                // false without throwing. That is why every removal in this file can run more than
                // once.
                menus.Remove(menus.Find(m => m.Key == "controlled"));
            }

            //limpa a session
            HttpContext.Current.Session[SessionKeys.EnableControlledPrinting] = null;
        }

        public static void LoadMenu()
        {
            // The full menu is built only once per session. Later pruning steps edit this same
            // list, so entries removed from it stay removed until the session ends.
            if (HttpContext.Current.Session[SessionKeys.Menus] == null)
            {
                // The events service is asked only while the menu is being built.
                var eventService = (JalvaTec.eForms.Services.Business.Events.IEventService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.EventsService);

                // The answer decides whether the unauthorized-events entry is added below.
                bool IsSelderixButHasCorrectionApproved = eventService.AllowDisplayTabUnauthorizedEvents();

                // List order is display order. Every entry starts here, and later steps only
                // remove entries, except the news entry, which CheckUseNewsVisibility can add at
                // the end.
                List<MenuModel> menus = new List<MenuModel>();
                // Both correction entries go in here. CheckOptionalComponentVisibility later
                // removes one of them, depending on IsSELDERIX.
                menus.AddRange(
                new[]{
                        new MenuModel
                        {
                            // Each Key is the handle that the pruning methods look up with Find.
                            // Renaming a key here without renaming it in those methods leaves the
                            // entry shown.
                            Key = "processed",
                            Text = "Processados",
                            Tooltip = "Documentos Processados",
                            ImageUrl = "icon-svg-file-valid-send",
                            ActionName = "Index",
                            ControllerName = "ProcessedDocuments"
                        },
                        new MenuModel
                        {
                            Key = "invalid",
                            Text = "Inválidos",
                            Tooltip = "Documentos Inválidos",
                            ImageUrl = "icon-svg-file-invalid-send",
                            ActionName = "Index",
                            ControllerName = "InvalidDocuments"
                        },
                        new MenuModel
                        {
                            Key = "relatedDocuments",
                            Text = "Relacionados",
                            Tooltip = "Documentos Relacionados",
                            ImageUrl = "icon-svg-file-related",
                            ActionName = "Index",
                            ControllerName = "RelatedDocuments"
                        },
                        new MenuModel
                        {
                            Key = "controlled",
                            Text = "I. Controlada",
                            Tooltip = "Impressão Controlada",
                            ImageUrl = "icon-svg-file-controlled-print",
                            ActionName = "Index",
                            ControllerName = "ControlledPrinting"
                        },
                        new MenuModel
                        {
                            Key = "documentEntry",
                            Text = "Entradas",
                            Tooltip = "Documentos de Entrada",
                            ImageUrl = "icon-svg-file-valid-entry",
                            ActionName = "Index",
                            ControllerName = "EntryDocuments"
                        },
                        new MenuModel
                        {
                            Key = "invalidEntry",
                            Text = "E. Inválidas",
                            Tooltip = "Documentos de Entrada Inválidos",
                            ImageUrl = "icon-svg-file-invalid-entry",
                            ActionName = "Index",
                            ControllerName = "InvalidEntries"
                        },
                        new MenuModel
                        {
                            Key = "correction",
                            Text="Correções",
                            Tooltip="Correções de Documentos Rejeitados",
                            ImageUrl="icon-svg-file-edit2",
                            ActionName="Index",
                            ControllerName="Corrections"
                        },
                        new MenuModel
                        {
                            Key="correctionDocument",
                            Text="Correções",
                            Tooltip="Correções de Documentos Rejeitados",
                            ImageUrl="icon-svg-file-edit2",
                            ActionName="Index",
                            ControllerName="CorrectionDocument"
                        },
                        new MenuModel
                        {
                            Key="ProcessManager",
                            Text="Processos",
                            Tooltip="Gerenciador de Processos",
                            ImageUrl="icon-svg-file-process-manager",
                            ActionName="Index",
                            ControllerName="ProcessManager"
                        },
                        new MenuModel
                        {
                            Key="RecopiDocuments",
                            Text="Recopi",
                            Tooltip="Recopi",
                            ImageUrl="icon-svg-file-new",
                            ActionName="Index",
                            ControllerName="RecopiDocuments"
                        },
                        new MenuModel
                        {
                            Key="ConsultRegister",
                            Text="Cadastros",
                            Tooltip="Consulta de Cadastros",
                            ImageUrl="icon-svg-user-profile",
                            ActionName="Index",
                            ControllerName="ConsultRegister"
                        },
                        new MenuModel
                        {
                            Key="NumberFailure",
                            Text="Numeração",
                            Tooltip="Falha de Numeração de Documentos",
                            ImageUrl="icon-svg-file-null",
                            ActionName="Index",
                            ControllerName="NumberFailure"
                        },
                        new MenuModel
                        {
                            Key="DataAnalysis",
                            Text="Análise de Dados",
                            Tooltip="Análise de Dados",
                            ImageUrl="icon-svg-file-process-manager",
                            ActionName="Index",
                            ControllerName="DataAnalysis"
                        }
                    });

                // When the entry is not added, the matching removal in
                // CheckUserPermissionsVisibility finds nothing and does nothing.
                if (IsSelderixButHasCorrectionApproved)
                    menus.Add(new MenuModel
                    {
                        Key = "UnauthorizedEvents",
                        Text = "Eventos",
                        Tooltip = "Eventos não autorizados",
                        ImageUrl = "icon-svg-file-rejected",
                        ActionName = "Index",
                        ControllerName = "UnauthorizedEvents"
                    });

                // The certificates entry is always added last. A user permission can remove it
                // later.
                menus.Add(new MenuModel
                {
                    Key = "Certificates",
                    Text = "Certificados",
                    Tooltip = "Certificados",
                    ImageUrl = "icon-svg-file-certificate",
                    ActionName = "Index",
                    ControllerName = "Certificates"
                });

                // Add stores the list, and the visibility checks then read the list back from this
                // key and change it.
                HttpContext.Current.Session.Add(SessionKeys.Menus, menus);
            }
        }

        /// <summary>
        /// Carrega as informações iniciais da página
        /// </summary>
        public static void LoadUserMenu()
        {
            // LoadMenu must run first because each later step reads the menu list from the session
            // and calls Remove on it.
            LoadMenu();
            // The later steps each read the list from the session, remove entries from it and
            // store it again, so any hidden entry stays hidden.
            CheckUserPermissionsVisibility();
            // This step also loads the job table into the session cache through GetJobs. The
            // entry-document step below then reads that cached table.
            CheckOptionalComponentVisibility();
            CheckUseNewsVisibility();
            // The entry menus are decided last, from the kinds of jobs in the session job table.
            InitEntryDocumentComponents();
        }

        private static void CheckUseNewsVisibility()
        {
            // The list is read again from the session, so this step sees the removals made by the
            // earlier steps.
            var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;

            // The general settings are reloaded on each call, so a change to the news setting
            // takes effect the next time the menu is loaded.
            JalvaTec.Services.Util.GeneralSettings.Instance.Load();
            if (JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig.UseLinkNewseMonitor)
            {
                string tooltip = JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig.MessagemToolTipNewseMonitor;
                string url = JalvaTec.Services.Util.GeneralSettings.Instance.GeneralSettingsConfig.LinkNewseMonitor;
                // Any news entry from an earlier call is removed first, so repeated calls end with
                // one news entry that has the current tooltip and URL.
                menus.Remove(menus.Find(m => m.Key == "News"));

                // The news entry links to the configured URL through LinkUrl. It is appended after
                // every other entry.
                menus.Add(new MenuModel
                {
                    Key = "News",
                    Text = "Novidades",
                    Tooltip = tooltip,
                    ImageUrl = "icon-svg-news",
                    ActionName = "Index",
                    ControllerName = "News",
                    LinkUrl = url
                });
            }
            else
                menus.Remove(menus.Find(m => m.Key == "News"));

            // Writes the list back into the session. The list is the same object that was read, so
            // this only confirms the stored value.
            HttpContext.Current.Session[SessionKeys.Menus] = menus;
        }

        //Remove o menu caso o usuário não tenha permissão
        private static void CheckUserPermissionsVisibility()
        {
            // Each flag below reads user.ConnectorUser.Config.Fields. The session user must be
            // set, with its connector user config loaded.
            var user = GetCurrentUser();
            // The menu list is the one LoadMenu stored in this session.
            var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;

            // Each false flag removes one menu entry by key. A true flag leaves the entry as it
            // is, so this method can hide entries but never brings one back.
            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForProcessedDocuments)
                menus.Remove(menus.Find(m => m.Key == "processed"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForInvalidDocuments)
                menus.Remove(menus.Find(m => m.Key == "invalid"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForRelatedDocuments)
                menus.Remove(menus.Find(m => m.Key == "relatedDocuments"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForControlledPrint)
                menus.Remove(menus.Find(m => m.Key == "controlled"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForEntryDocuments)
                menus.Remove(menus.Find(m => m.Key == "documentEntry"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForInvalidEntryDocuments)
                menus.Remove(menus.Find(m => m.Key == "invalidEntry"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForCorrectionsOfDocument)
                menus.Remove(menus.Find(m => m.Key == "correctionDocument"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForProcessManager)
                menus.Remove(menus.Find(m => m.Key == "ProcessManager"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForRecopi)
                menus.Remove(menus.Find(m => m.Key == "RecopiDocuments"));

            if (!user.ConnectorUser.Config.Fields.AllowRegisterConsult)
                menus.Remove(menus.Find(m => m.Key == "ConsultRegister"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForNumberFailure)
                menus.Remove(menus.Find(m => m.Key == "NumberFailure"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForUnauthorizedEvents)
                menus.Remove(menus.Find(m => m.Key == "UnauthorizedEvents"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForCertificates)
                menus.Remove(menus.Find(m => m.Key == "Certificates"));

            if (!user.ConnectorUser.Config.Fields.AllowDisplayScreenForDataAnalysis)
                menus.Remove(menus.Find(m => m.Key == "DataAnalysis"));

            // Writes the changed list back into the session.
            HttpContext.Current.Session[SessionKeys.Menus] = menus;
        }

        /// <summary>
        /// Recupera a conexão do evento a partir do id do evento.
        /// </summary>
        /// <param name="connectionId">Id do event.</param>
        /// <returns>NfeConnectionVO</returns>
        public static JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO GetConnection(long connectionId)
        {
            // Connections are fetched through OutputConnectionManager, which also keeps a cache
            // that ClearConnections empties. A connection of another type yields null because of
            // the `as` cast.
            var result = OutputConnectionManager.Instance.GetOutputConnection(connectionId) as JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO;
            return result;
        }

        /// <summary>
        /// Limpa as conexões  que estão na session, utilizado para forçar uma nova recuperação.
        /// </summary>
        public static void ClearConnections()
        {
            // After this call the next GetOutputConnection lookup reads the connection from its
            // source again.
            OutputConnectionManager.Instance.ClearConnections();
        }

        /// <summary>
        /// The process of a document (its authorized XML and job), as the entry documents manager reads it.
        /// </summary>
        public static NewProcessVO GetDocumentProcess(long logDocId)
        {
            // The call is passed on to the entry documents manager without changes.
            return JalvaTec.eForms.Services.Business.EntryDocuments.eMonitorActionManager.GetDocumentProcess(logDocId);
        }

        /// <summary>
        /// Recupera a conexão do job
        /// </summary>
        /// <param name="logDocId"></param>
        /// <returns>NfeConnectionVO</returns>
        public static JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO GetDocumentConnection(long logDocId)
        {
            // A document with no process returns a null connection instead of throwing.
            var process = GetDocumentProcess(logDocId);

            if (process == null)
                return null;

            // Goes on to the overload that looks up the connection by the process's ConnectionID.
            return GetDocumentConnection(process);
        }
        /// <summary>
        /// Recupera a conexão do job
        /// </summary>
        /// <param name="process"></param>
        /// <returns>NfeConnectionVO</returns>
        public static JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO GetDocumentConnection(NewProcessVO process)
        {
            // The lookup returns null when the connection is not an NFe connection, for example
            // when it belongs to a CTe or MDFe job.
            return GetConnection(process.ConnectionID);
        }

        /// <summary>
        /// Recupera a conexão do job de Cte.
        /// </summary>
        /// <param name="process"></param>
        /// <returns>CteConnectionVO</returns>
        public static JalvaTec.Services.Business.OutputConnection.CteConnectionVO GetDocumentConnectionCTe(NewProcessVO process)
        {
            // The same lookup as the NFe version, but cast to the CTe connection type. Any other
            // connection type gives null.
            return OutputConnectionManager.Instance.GetOutputConnection((long)process.ConnectionID) as JalvaTec.Services.Business.OutputConnection.CteConnectionVO;
        }

        /// <summary>
        /// Recupera a conexão do job de Mdfe.
        /// </summary>
        /// <param name="process"></param>
        /// <returns>MdfeConnectionVO</returns>
        public static JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO GetDocumentConnectionMDFe(NewProcessVO process)
        {
            // Again the same lookup, cast to the MDFe type. Any other connection type gives null.
            return OutputConnectionManager.Instance.GetOutputConnection((long)process.ConnectionID) as JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO;
        }

        /// <summary>
        /// Metodo que loga uma ação para ser debugada caso necessário.
        /// </summary>
        /// <param name="logDocId">Id do documento em monitoramento.</param>
        /// <param name="action">Ação realizada pelo usuário.</param>
        public static void LogAction(long logDocId, ActionEnum action)
        {
            // The action is stamped with the session user's name and domain, so a user must be
            // signed in.
            var user = GetCurrentUser();
            // Unlike most lookups in this file, the log service comes from the general
            // ServiceFactory and not from the connector factory.
            JalvaTec.Services.Business.Log.ILogService _logService = (JalvaTec.Services.Business.Log.ILogService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Log);
            // Records the action against the monitored document id.
            _logService.AddAction(logDocId, action, user.UserName, user.Domain);
        }

        /// <summary>
        /// Metodo que loga uma ação para ser debugada caso necessário.
        /// </summary>
        /// <param name="processId">Id do processo em monitoramento.</param>
        /// <param name="action">Ação realizada pelo usuário.</param>
        public static void LogActionByProcessId(long processId, ActionEnum action)
        {
            // This is the same as LogAction, except that the action is tied to a process id rather
            // than a document id.
            var user = GetCurrentUser();
            JalvaTec.Services.Business.Log.ILogService _logService = (JalvaTec.Services.Business.Log.ILogService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Log);
            // Records the action against the process id, with the same user name and domain.
            _logService.AddActionByProcessId(processId, action, user.UserName, user.Domain);
        }

        public static string GetCorrectionOfEvent(string xmlEvent)
        {
            try
            {
                // Any error from parsing or searching, including null or malformed XML, is caught
                // below, and the method then returns an empty string.
                XDocument xdocEvent = XDocument.Parse(xmlEvent);
                // The method returns the text of the xCorrecao element of the event XML.
                return xdocEvent.FindElement("xCorrecao").ValueOrDefault();
            }
            catch { }

            // Reached only when an exception was swallowed, so bad input gives "" and never
            // throws.
            return string.Empty;
        }

        public static bool GetViewTypeAdjust()
        {
            var configService = (JalvaTec.Services.Business.Config.IConfigService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Config);

            // The result is exactly the UseFrontEndSecondModel setting of the front-end config.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                return true;
            else
                return false;
        }

        public static JsonResult JsonValidationSucess(string message, string parameter = "")
        {
            // AllowGet lets the reply be returned from GET actions, which MVC otherwise blocks for
            // JSON. The client reads type "information", msg and an optional param.
            return new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { type = "information", msg = message, param = parameter }
            };
        }

        public static JsonResult JsonValidationError(string message, string parameter = "")
        {
            // Uses the same shape as the success reply, and only type changes, to "error", so the
            // client can branch on that field.
            return new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { type = "error", msg = message, param = parameter }
            };
        }

        /// <summary>
        /// Recupera as entradas e separa em um dictionary.
        /// </summary>
        public static void InitializeLegacy()
        {
            // Builds and prunes the session menu first. That step also caches the job table that
            // GetJobs returns below.
            LoadUserMenu();

            // The services come from the connector factory through `as` casts.
            var threadTORRELIOJobService = ConnectorServiceFactory.Instance.GetService(ServiceConst.ThreadTORRELIOJob) as JalvaTec.Services.Business.ThreadTORRELIOJob.IThreadTORRELIOJobService;
            var connectorInstanceService = ConnectorServiceFactory.Instance.GetService(ServiceConst.ConnectorInstance) as JalvaTec.eForms.Services.Business.ConnectorInstance.IConnectorInstanceService;
            var eventsExecutorService = ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsExecutor) as JalvaTec.eForms.Services.Business.EventsExecutor.IEventsExecutorService;

            // Usually this is the job table already cached in the session by LoadUserMenu.
            DataTable jobs = GetJobs();

            // Both maps are keyed by job id. They hold the job's thread id and event-executor id,
            // and -1 marks a DBNull value.
            IDictionary<int, int> threadIds = new Dictionary<int, int>();
            IDictionary<int, int> eventThreadIds = new Dictionary<int, int>();
            // Remoting ports are keyed by thread-job id or event-executor id. Entry -1 maps to
            // port -1, so a lookup with the -1 id that GetInt gives for a missing thread still
            // finds a value.
            IDictionary<int, int> remotePorts = new Dictionary<int, int>();
            // Instance control ids are keyed by remoting port. Port -1 maps to control id -1 for
            // the same reason.
            IDictionary<int, long> remotePortsInstancesControlId = new Dictionary<int, long>();
            remotePorts[-1] = -1;// Incializa com -1, caso o ThreadJob não possua um connector instanceID
            remotePortsInstancesControlId[-1] = -1;
            // Adiciona a lista de Connector Instance Antiga
            List<ConnectorInstanceVO> connectorInstanceVO = connectorInstanceService.FindAllConnectorInstances();

            // adiciona a lista de Connector Instance Nova
            connectorInstanceVO.AddRange(connectorInstanceService.FindAllNewConnectorInstances());

            // Cria dicionario que será utilizado para pesquisa rapida
            IDictionary<long, ConnectorInstanceVO> connectorInstances = new Dictionary<long, ConnectorInstanceVO>();
            // The old instances come first in the list and the new ones after, so when both lists
            // hold the same Id the indexer keeps the new instance.
            foreach (var connectorInstance in connectorInstanceVO)
            {
                // The indexer overwrites instead of throwing, so duplicate ids are allowed.
                connectorInstances[connectorInstance.Id] = connectorInstance;
                // When two instances share a port, the one later in the list sets that port's
                // control id.
                remotePortsInstancesControlId[connectorInstance.RemotingPort] = connectorInstance.ControlId;
            }

            // Atualiza a lista de Thread Job
            List<ThreadTORRELIOJobVO> ThreadTORRELIOJobVO = threadTORRELIOJobService.GetThreadTORRELIOJob();
            // The new thread jobs are appended after the old ones, so a later thread with the same
            // id overwrites the port of the earlier one.
            ThreadTORRELIOJobVO.AddRange(threadTORRELIOJobService.GetNewThreadTORRELIOJob());


            // Pega a porta da acordo com o connector instanceId da thread
            foreach (ThreadTORRELIOJobVO threadTORRELIOJob in ThreadTORRELIOJobVO)
            {
                // A thread without an instance id, or whose instance is not in the map, gets port
                // -1, which the control-id map also knows.
                if (threadTORRELIOJob.ConnectorInstanceId > 0 && connectorInstances.ContainsKey(threadTORRELIOJob.ConnectorInstanceId))
                {
                    // The port is resolved through the instance map, for example thread 5, then
                    // instance 12, then that instance's remoting port.
                    remotePorts[threadTORRELIOJob.id] = connectorInstances[threadTORRELIOJob.ConnectorInstanceId].RemotingPort;
                }
                else
                {
                    remotePorts[threadTORRELIOJob.id] = -1; // Caso não tenha uma instancia, inicia com -1
                }
            }

            // Atualiza a lista de Events Executors
            List<JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO> eventsExecutors = eventsExecutorService.FindAllNewEventsExecutorsList();
            // The event executors write into the same remotePorts map after the thread jobs. When
            // an executor id equals a thread-job id, the executor's port is the one kept.
            eventsExecutors.AddRange(eventsExecutorService.FindAllEventsExecutorsList());

            // Pega a porta da acordo com o connector instanceId do eventExecutor
            foreach (JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO eventsExecutor in eventsExecutors)
            {
                // The same rule as for threads: a missing or unknown instance gives port -1.
                if (eventsExecutor.ConnectorInstanceId > 0 && connectorInstances.ContainsKey(eventsExecutor.ConnectorInstanceId))
                {
                    remotePorts[eventsExecutor.id] = connectorInstances[eventsExecutor.ConnectorInstanceId].RemotingPort;
                }
                else
                {
                    remotePorts[eventsExecutor.id] = -1; // Caso não tenha uma instancia, inicia com -1
                }
            }

            // Both port maps go to the session here, before the job-thread maps are built.
            SessionHelper.Set<IDictionary<int, int>>(SessionKeys.RemotingPorts, remotePorts);
            // This map goes from port to instance control id, and the session copy is read through
            // SessionKeys.InstancesControlIdsByPort.
            SessionHelper.Set<IDictionary<int, long>>(SessionKeys.InstancesControlIdsByPort, remotePortsInstancesControlId);
            
            // Busca as thread.
            foreach (DataRow row in jobs.Rows)
            {
                // ID and KIND are read by column name from the session job table.
                int id = Convert.ToInt32(row["ID"]);
                int kind = Convert.ToInt32(row["KIND"]);

                // KIND -1 marks the "all jobs" placeholder row, which is skipped. If a job id
                // appears twice, the first row wins.
                if (!threadIds.ContainsKey(id) && kind > -1)
                {
                    // GetInt turns a DBNull THREADID or EVENTEXECUTORID into -1, and -1 also has
                    // an entry in the port map.
                    threadIds.Add(id, GetInt(row["THREADID"]));
                    eventThreadIds.Add(id, GetInt(row["EVENTEXECUTORID"]));
                }
            }

            // Copies the real job ids into an array for the controlled-printing check. The 0 entry
            // is not added until after this.
            int[] idsJobs = new int[threadIds.Count];
            threadIds.Keys.CopyTo(idsJobs, 0);
            // May remove the controlled-printing menu entry when none of these jobs has a matching
            // connection.
            CheckEnableControlledPrinting(idsJobs);
            // The 0 entry stands for the "all jobs" choice and maps it to thread 0. Add throws if
            // a real job already had id 0.
            threadIds.Add(0, 0);
            eventThreadIds.Add(0, 0);

            // The job-to-thread and job-to-event-thread maps are stored for later lookups by job
            // id.
            SessionHelper.Set(SessionKeys.JobThreads, threadIds);
            SessionHelper.Set(SessionKeys.JobEventThreads, eventThreadIds);
        }

        public static bool IsFederated()
        {
            // A null User makes the whole comparison null, which is not equal to "Federation", so
            // the result is false.
            return HttpContext.Current.User?.Identity.AuthenticationType == "Federation";
        }

        public static string GetUserNameToDisplay()
        {
            // Null until one of the branches below finds a name. A null result becomes "" when the
            // method returns.
            string userToDisplay = null;

            if (IsFederated())
            {
                var identity = HttpContext.Current.User.Identity as System.Security.Claims.ClaimsIdentity;
                // Federated identities carry the name in the standard WS-Federation name claim. A
                // missing identity or claim leaves the result null.
                var nameClaim = identity?.Claims?.FirstOrDefault(x => x.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name");
                // Only the part before the first '@' is kept, so "user@domain" shows as "user".
                userToDisplay = nameClaim?.Value.Split('@').FirstOrDefault();
            }
            else
            {
                // Other sign-ins show the identity name unchanged.
                userToDisplay = HttpContext.Current.User?.Identity?.Name;
            }
            // The caller always gets a string and never null.
            return userToDisplay ?? string.Empty;
        }

        public static JalvaTec.Services.Business.User.UserComponent GetProFile(int proFileId)
        {
            // The profile id is passed to the user service's FindUser lookup, and the service gets
            // the same `as` cast as the other lookups here.
            var userService = ConnectorServiceFactory.Instance.GetService(ServiceConst.User) as JalvaTec.Services.Business.User.IUserService;
           
            return userService.FindUser(proFileId);
        }

        public static void SetActions(JalvaTec.eForms.VO.Config.FieldsVO fields, Dictionary<string, string> actionsDic, AbaMonitorEnum aba)
        {
            if (aba == AbaMonitorEnum.Saida)
            {
                // The provider type of the database context decides whether the monitor-requests
                // action can be shown at all. Informix and Oracle connections hide it, whatever
                // the user's flag says.
                bool isNotInformixOrOracle =
                    !(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is ConnectorInformixProvider) &&
                    !(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is JalvaTec.Services.Provider.ConnectorOracleProvider);

                // Every action key maps to "show" or "hide", and the view uses these strings to
                // toggle controls. Add throws when a key is already in the dictionary, so each
                // call needs a dictionary without these keys.
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsPrint, fields.AllowPrint ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsAbort, fields.AllowAbort ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsReprocess, fields.AllowReprocess ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsDownload, fields.AllowDownload ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsReprintLog, fields.AllowReprintLog ? "show" : "hide");
                // The destination-events search is always hidden on the outgoing tab, whatever the
                // user's fields hold.
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsSearchDestEvents, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsDisplayColumnFilterDest, fields.AllowDisplayColumnFilterDest ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsSearchThroughERPIdentifierField, fields.AllowSearchThroughERPIdentifierField ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsCCeAction, fields.AllowCCe ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsNullify, fields.AllowNullify ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsCancelAction, fields.AllowCancel ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsRequestOfExtension, fields.AllowRequestExtension ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsRequestOfExtensionCancel, fields.AllowRequestExtension ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsExport, fields.AllowExportCSV ? "show" : "hide");
                // Both conditions must hold. For example, AllowMonitorRequests set to true on an
                // Oracle database still gives "hide".
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsRequests, fields.AllowMonitorRequests & isNotInformixOrOracle ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsInterestedActorAction, fields.AllowInterestedActor ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsInsuccess, fields.AllowInsuccess ? "show" : "hide");
                // Canceling an insuccess uses the same AllowInsuccess flag as registering one, so
                // the two actions always show or hide together.
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsCancelInsuccess, fields.AllowInsuccess ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsFinancialEvents, fields.AllowFinancialEvtEmission ? "show" : "hide");
            }
            else if (aba == AbaMonitorEnum.Entrada)
            {
                // The incoming tab maps each entry action to its own permission flag from the user
                // config.
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationConfirm, fields.AllowOperationConfirm ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationUnknown, fields.AllowOperationUnknown ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationNotConfirmed, fields.AllowOperationNotConfirmed ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationKnowledge, fields.AllowOperationKnowledge ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsWaitingCanceling, fields.AllowWaitingCanceling ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsReprocessEntry, fields.AllowReprocessEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsSearchEvent, fields.AllowSearchEvent ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsDownloadEntry, fields.AllowDownloadEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsVisualizeEntry, fields.AllowVisualizeEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsServiceInDisagreement, fields.AllowServiceInDisagreement ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, fields.AllowCancelServiceInDisagreement ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsExport, fields.AllowExportCSVEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsRequests, fields.AllowMonitorRequestsEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsDFeConsult, fields.AllowConsultDFeEntry ? "show" : "hide");
            }
            else if (aba == AbaMonitorEnum.EntradaCTeOS)
            {
                // On the CTe OS entry tab the five operation and waiting-cancel actions are always
                // hidden. Only reprocess, search, download and visualize follow their flags.
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationConfirm, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationUnknown, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationNotConfirmed, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsOperationKnowledge, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsWaitingCanceling, "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsReprocessEntry, fields.AllowReprocessEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsSearchEvent, fields.AllowSearchEvent ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsDownloadEntry, fields.AllowDownloadEntry ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.EntryDocumentsVisualizeEntry, fields.AllowVisualizeEntry ? "show" : "hide");
            }
            else if (aba == AbaMonitorEnum.Processos)
            {
                // Process-manager actions read their flags from fields.Processes and not from the
                // top-level fields.
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerAuthorization, fields.Processes.Authorization ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerCancel, fields.Processes.Cancel ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerEvents, fields.Processes.Events ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerNullify, fields.Processes.Nullify ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerRejections, fields.Processes.Rejections ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerReprocessLastRejectedEvent, fields.Processes.ReprocessLastRejectedEvent ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerCreateAdjustProcess, fields.Processes.CreateAdjustProcess ? "show" : "hide");
                actionsDic.Add(Actions.MonitorActionConstants.ProcessManagerReprocessB2B, fields.Processes.ReprocessB2B ? "show" : "hide");
            }
            else if (aba == AbaMonitorEnum.NumberFailure)
            {
                // The numbering-failure tab reuses the processed-documents download key, driven by
                // AllowCSV, so the view's download control shows or hides from that one flag.
                actionsDic.Add(Actions.MonitorActionConstants.ProcessedDocumentsDownload, fields.AllowCSV ? "show" : "hide");
            }
        }

        /// <summary>
        /// Chooses which group of action keys SetActions fills. Certificates has no branch there,
        /// so that value adds nothing to the dictionary.
        /// </summary>
        public enum AbaMonitorEnum
        {
            Saida,
            Entrada,
            Processos,
            EntradaCTeOS,
            NumberFailure,
            Certificates
        }

        /// <summary>
        /// Maps a job kind to the processor that sends its documents.
        /// </summary>
        public static ProcessorEnum GetProcessorKindByJobKind(TorrelioJobType kind)
        {
            switch (kind)
            {
                case TorrelioJobType.NFe:
                    return ProcessorEnum.NFeSend;
                case TorrelioJobType.CTe:
                    return ProcessorEnum.CTeSend;
                case TorrelioJobType.MDFe:
                    return ProcessorEnum.MDFeSend;
                // Any kind other than NFe, CTe or MDFe, including the entry and filter kinds, gets
                // the Forms processor.
                default:
                    return ProcessorEnum.FormsSend;
            }
        }

        /// <summary>
        /// Remove a opcao de menu caso o componente nao tenha sido adquirido.
        /// </summary>
        private static void CheckOptionalComponentVisibility()
        {
            var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;
            // Exactly one of the two correction menus survives. "correction" stays when IsSELDERIX
            // is set, and "correctionDocument" stays otherwise.
            if (!JalvaTec.Services.Util.RegConfig.Instance.IsSELDERIX)
                menus.Remove(menus.Find(m => m.Key == "correction"));
            else
            {
                menus.Remove(menus.Find(m => m.Key == "correctionDocument"));
            }

            // GetJobs returns an empty table only when no user is signed in. A fetched table
            // without profile rows gets the placeholder row, so it has at least one row.
            if (GetJobs().Rows.Count == 0)
            {
                menus.Remove(menus.Find(m => m.Key == "processed"));
                menus.Remove(menus.Find(m => m.Key == "invalid"));
                menus.Remove(menus.Find(m => m.Key == "controlled"));
            }

            // The Cold reprint flag is copied into the session as a bool. When no Cold config
            // exists it is false.
            if (JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig != null)
                HttpContext.Current.Session[SessionKeys.ColdWebServicePrint] = (bool)JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.ReenvMonitor;
            else
                HttpContext.Current.Session[SessionKeys.ColdWebServicePrint] = false;

            // Writes the pruned list back into the session.
            HttpContext.Current.Session[SessionKeys.Menus] = menus;
        }

        private static void InitEntryDocumentComponents()
        {
            // Runs last in LoadUserMenu, against the job table that GetJobs cached earlier.
            var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;
            DataTable jobs = GetJobs();
            // When no row has a PROFILEID, GetJobs has added the placeholder row with KIND -1, and
            // the KIND filter below counts that row, so one match is the baseline.
            int defaultRowCount = 1;
            foreach (DataRow row in jobs.Rows)
            {
                // One profiled row is enough. Such a table has no placeholder, so the baseline
                // drops to 0.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(row["PROFILEID"])))
                {
                    defaultRowCount = 0;
                    break;
                }
            }

            // Counts entry-kind jobs plus the placeholder. For example, placeholder plus one
            // EntryNFe job gives 2, more than 1, so the entry menus stay. The placeholder alone
            // gives 1, not more than 1, so the menus are removed.
            if (jobs.Select(string.Format("KIND = {0} OR KIND = {1} OR KIND = {2} OR KIND = {3} OR KIND = -1",
                (int)TorrelioJobType.EntryNFe,
                (int)TorrelioJobType.EntryCTe,
                (int)TorrelioJobType.EntryMDFe,
                (int)TorrelioJobType.EntryCTeOS)).Length <= defaultRowCount)
            {
                // Both entry screens depend on entry jobs, so the two are removed together.
                menus.Remove(menus.Find(m => m.Key == "documentEntry"));
                menus.Remove(menus.Find(m => m.Key == "invalidEntry"));
            }

            HttpContext.Current.Session[SessionKeys.Menus] = menus;
        }

        private static void CheckWorkingOffline()
        {
            var menus = HttpContext.Current.Session[SessionKeys.Menus] as List<MenuModel>;
            if (Convert.ToBoolean(HttpContext.Current.Session[SessionKeys.IsWorkingOffline]))
            {
                menus.Remove(menus.Find(m => m.Key == "invalid"));
                menus.Remove(menus.Find(m => m.Key == "controlled"));
                menus.Remove(menus.Find(m => m.Key == "correction"));
                menus.Remove(menus.Find(m => m.Key == "documentEntry"));
                menus.Remove(menus.Find(m => m.Key == "invalidEntry"));
            }
        }

        /// <summary>
        /// Generates the view inside ControllerBase.
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="viewName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string RenderPartialView(this Controller controller, string viewName, object model)
        {
            // An empty view name falls back to the current action's name from the route data, as
            // View() does.
            if (string.IsNullOrEmpty(viewName))
                viewName = controller.ControllerContext.RouteData.GetRequiredString("action");

            // Setting the model changes the controller's ViewData, and that change outlasts this
            // call.
            controller.ViewData.Model = model;

            using (var sw = new StringWriter())
            {
                // The engine looks the name up as a partial view, so the controller's layout is
                // not applied.
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);

                // The context shares the controller's ViewData and TempData and writes to the
                // local StringWriter instead of the response.
                var viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, sw);

                // The view renders into the writer, and nothing is sent to the client.
                viewResult.View.Render(viewContext, sw);

                // Returns the rendered HTML as a string, for example to place inside a JSON reply.
                return sw.GetStringBuilder().ToString();
            }
        }
        /// <summary>
        /// Allow OrderBy with a list of fields
        /// </summary>
        /// <typeparam name="TSource">List Type SOurce</typeparam>
        /// <typeparam name="TKey">List Type Key</typeparam>
        /// <param name="query">IOrderedEnumerable<TSource></param>
        /// <param name="source">IEnumerable<TSource></param>
        /// <param name="expression">TSource</param>
        /// <returns>IOrderedEnumerable<TSource></returns>
        public static IOrderedEnumerable<TSource> OrderByMany<TSource, TKey>(this IOrderedEnumerable<TSource> query,
                                                                             IEnumerable<TSource> source,
                                                                             Func<TSource, TKey> expression)//OrderBy list of fields
        {
            // Starting from a null query, the first call sorts the source and later calls add
            // ThenBy keys. For example, q = null, then q = q.OrderByMany(list, x => x.A), then q =
            // q.OrderByMany(list, x => x.B) orders by A and then by B. The source is ignored once
            // the query is not null.
            return query == null ? source.OrderBy(expression) : query.ThenBy(expression);
        }
        /// <summary>
        /// Allow OrderByDescending with a list of fields
        /// </summary>
        /// <returns>IOrderedEnumerable<TSource></returns>
        public static IOrderedEnumerable<TSource> OrderByManyDescending<TSource, TKey>(this IOrderedEnumerable<TSource> query,
                                                                             IEnumerable<TSource> source,
                                                                             Func<TSource, TKey> expression)//OrderBy list of fields
        {
            // Works like OrderByMany but descending, and ascending and descending calls can be
            // mixed on the same query.
            return query == null ? source.OrderByDescending(expression) : query.ThenByDescending(expression);
        }
    }
}
