/*
 * Drives a register consultation screen whose search filter survives between requests in the
 * session under the key "ConsultRegisterFilter". RefreshGrid writes that key each time the grid
 * reloads, and Index reads it to refill the form, falling back to defaults when nothing is stored.
 * Grid reloads and the on-demand SEFAZ consultation both go through ConvertFilterToVO, which
 * normalizes the form into a filter VO and resolves the selected job. The grid path counts before
 * fetching. The consultation path calls ConsultRegisterAndSave and renders the answer as a partial
 * view.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using Microsoft.Practices.Unity;
using JalvaTec.eForms.Services.Business.ConsultRegister;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class ConsultRegisterController : AbstractController
    {
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            var consultRegisterFilter = (ConsultRegisterFilterModel)Helper.GetObjectInSession("ConsultRegisterFilter");
            ConsultRegisterFilterFormatPage filter;
            if (consultRegisterFilter == null)
            {
                filter = new ConsultRegisterFilterFormatPage
                {
                    Situation = -1
                };
            }
            else
            {
                filter = new ConsultRegisterFilterFormatPage
                {                    
                    CNPJDest = consultRegisterFilter.CNPJDest,
                    ConsultCNPJ = consultRegisterFilter.ConsultCNPJ,
                    ConsultCPF = consultRegisterFilter.ConsultCPF,
                    ConsultIE = consultRegisterFilter.ConsultIE, 
                    ConsultUF = consultRegisterFilter.ConsultUF, 
                    ConsultJob = consultRegisterFilter.ConsultJob, 
                    CPFDest = consultRegisterFilter.CPFDest,
                    EndDate = consultRegisterFilter.EndDate, 
                    Situation = consultRegisterFilter.Situation, 
                    StartDate = consultRegisterFilter.StartDate
                };
            }

            // The dropdown lists are rebuilt on every request because the stored filter model does
            // not carry them.
            filter.SituationList = FindAllSituation();
            filter.ConsultUFList = FindAllConsultUF();
            filter.ConsultJobList = FindAllJobNFe();

            var model = new ConsultRegisterModel { Filter = filter };
            return View(model);
        }

        public ActionResult Help()
        {
            ViewBag.Version = JalvaTec.Services.Util.RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        /// <summary>
        /// With custom binding the Telerik grid sends its page, page size and sort descriptors in
        /// the command, and this action must return both the rows of that page and the overall
        /// Total.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, ConsultRegisterFilterModel form)
        {
            try
            {
                var service = (IConsultRegisterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConsultRegister);
                var consultRegisterFilter = ConvertFilterToVO(command, form);
                // Counting first lets an empty result return without running the fetch query.
                var totalCount = service.CountAllConsultRegister(consultRegisterFilter);

                // The form is stored only after the conversion and the count have succeeded, so an
                // exception in either leaves the previous filter in the session.
                Helper.SetObjectInSession("ConsultRegisterFilter", form);

                if (totalCount > 0)
                {
                    var consultRegister = service.FindAllConsultRegister(consultRegisterFilter);
                    var model = TransformVOToModel(consultRegister);

                    return View(new GridModel<ConsultRegisterGridModel> { Data = model, Total = totalCount });
                }

                return View(new GridModel<ConsultRegisterGridModel> { Data = new List<ConsultRegisterGridModel>(), Total = 0 });
            }
            catch (Exception ex)
            {
                // Any failure is written to the event viewer, and the grid receives an empty page
                // with Total 0 instead of an error response.
                uUtil.WriteExceptionOnEventViewer(ex);

                return View(new GridModel<ConsultRegisterGridModel> { Data = new List<ConsultRegisterGridModel>(), Total = 0 });
            }
        }

        /// <summary>
        /// Passing a null command leaves paging and sorting unset on the filter; exceptions are not
        /// caught here, unlike in RefreshGrid.
        /// </summary>
        public ActionResult PerformConsultOnSefaz(ConsultRegisterFilterModel form)
        {
            var service = (IConsultRegisterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ConsultRegister);
                        
            var consultRegister = service.ConsultRegisterAndSave(ConvertFilterToVO(null, form));
            var consult = ConvertVOToDetail(consultRegister);

            return PartialView("_SefazResult", consult);
        }

        #region privatemethods

        /// <summary>
        /// Status is rendered as the description text of the VO's status enum rather than its
        /// numeric value.
        /// </summary>
        private List<ConsultRegisterGridModel> TransformVOToModel(List<ConsultRegisterVO> consultRegister)
        {
            return consultRegister.Select(x => new ConsultRegisterGridModel
            {
                CNPJDest = x.CNPJ,
                ConsultDate = x.ConsultDate,
                CPFDest = x.CPF,
                Id = x.Id,
                Name = x.Name,
                Status = x.Status.GetDescription()
            }).ToList();
        }

        /// <summary>
        /// When DhCons is null, the consultation time is taken as the current local time; otherwise
        /// it is parsed with DateTime.Parse under the current culture, which throws on text it
        /// cannot read.
        /// </summary>
        private ConsultRegisterDetailFormatPage ConvertVOToDetail(RetConsultRegisterVO consult)
        {
            var detail = new ConsultRegisterDetailFormatPage
            {
                CStat = consult.InfCons.Cstat,
                Reason = consult.InfCons.XMotivo,
                ConsultDate = consult.InfCons.DhCons == null ? DateTime.Now : DateTime.Parse(consult.InfCons.DhCons),
            };

            foreach (var cad in consult.InfCons.InfCad)
            {
                // CSit is cast directly to ConsultRegisterStatusEnum, so a code with no matching
                // member still produces an enum value, and its description is whatever
                // GetDescription returns for it.
                detail.CadConsult.Add(new CadConsultRegisterDetailFormatPage
                {
                    CNPJ = cad.Cnpj,
                    CPF = cad.Cpf,
                    IE = cad.Ie,
                    Name = cad.XNome,
                    Status = ((ConsultRegisterStatusEnum)cad.CSit).GetDescription()
                });
            }

            return detail;
        }

        /// <summary>
        /// Both callers go through this method, so it always queries the TorrelioJob service for
        /// the job whose code is the selected ConsultJob, casting that value to int.
        /// </summary>
        private ConsultRegisterFilterVO ConvertFilterToVO(GridCommand command, ConsultRegisterFilterModel filter)
        {
            var serviceTorrelioJob = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var job = serviceTorrelioJob.FindTorrelioJobByCode((int)filter.ConsultJob);

            var consultRegisterFilter = new ConsultRegisterFilterVO
            {
                ConsultCNPJ = filter.ConsultCNPJ.OnlyAlphanumerics(),
                ConsultCPF = filter.ConsultCPF.OnlyNumerics(),
                ConsultIE = filter.ConsultIE.OnlyNumerics(),
                ConsultUF = filter.ConsultUF,
                Job = job,
                User = Helper.GetCurrentUser(),
                CNPJDest = filter.CNPJDest.OnlyAlphanumerics(),
                CPFDest = filter.CPFDest.OnlyNumerics(),
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                Situation = filter.Situation,
                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0)
            };

            // Paging and sorting are copied only when a grid command exists, which is the
            // RefreshGrid path.
            if (command != null)
            {
                consultRegisterFilter.PageSize = command.PageSize;
                consultRegisterFilter.CurrentPage = command.Page;
                // Each sort descriptor becomes a member-name key with "ASC" or "DESC";
                // ToDictionary throws if the same member appears twice.
                consultRegisterFilter.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => x.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC");
            }

            return consultRegisterFilter;
        }

        /// <summary>
        /// GetJobs returns a DataTable, and its Select filter expression keeps rows whose KIND is 1
        /// or whose SORTER is 0, ordered by SORTER and then NAME.
        /// </summary>
        private SelectList FindAllJobNFe()
        {
            var jobTable = Helper.GetJobs(true);

            var filteredRows = jobTable
                .Select(string.Format("KIND = {0} OR SORTER = 0", 1), "SORTER ASC, NAME ASC");

            // The first column of each DataRow becomes the option value and the second its text,
            // reached through the ItemArray property paths.
            var ret = new SelectList(filteredRows.ToList(), "ItemArray[0]", "ItemArray[1]");

            return ret;
        }

        /// <summary>
        /// The values are strings that bind to the filter's Situation, with -1 as the default used
        /// by Index.
        /// </summary>
        private SelectList FindAllSituation()
        {
            var itens = new List<SelectListItem>();
            itens.Add(new SelectListItem { Value = "-1", Text = "Todos" });
            itens.Add(new SelectListItem { Value = "1", Text = "Habilitado" });
            itens.Add(new SelectListItem { Value = "0", Text = "Não Habilitado" });

            return new SelectList(itens, "Value", "Text");
        }

        /// <summary>
        /// Each option value is a two-digit numeric state code with the abbreviation and name as
        /// its text; "0" is the "Selecione" placeholder, meaning no state has been chosen.
        /// </summary>
        private SelectList FindAllConsultUF()
        {
            var itens = new List<SelectListItem>();
            itens.Add(new SelectListItem { Value = "0", Text = "Selecione" });
            itens.Add(new SelectListItem { Value = "11", Text = "RO - Rondônia" });
            itens.Add(new SelectListItem { Value = "12", Text = "AC - Acre" });
            itens.Add(new SelectListItem { Value = "13", Text = "AM - Amazonas" });
            itens.Add(new SelectListItem { Value = "14", Text = "RR - Roraima" });
            itens.Add(new SelectListItem { Value = "15", Text = "PA - Pará" });
            itens.Add(new SelectListItem { Value = "16", Text = "AP - Amapá" });
            itens.Add(new SelectListItem { Value = "17", Text = "TO - Tocantins" });
            itens.Add(new SelectListItem { Value = "21", Text = "MA - Maranhão" });
            itens.Add(new SelectListItem { Value = "22", Text = "PI - Piauí" });
            itens.Add(new SelectListItem { Value = "23", Text = "CE - Ceará" });
            itens.Add(new SelectListItem { Value = "24", Text = "RN - Rio Grande do Norte" });
            itens.Add(new SelectListItem { Value = "25", Text = "PB - Paraíba" });
            itens.Add(new SelectListItem { Value = "26", Text = "PE - Pernambuco" });
            itens.Add(new SelectListItem { Value = "27", Text = "AL - Alagoas" });
            itens.Add(new SelectListItem { Value = "28", Text = "SE - Sergipe" });
            itens.Add(new SelectListItem { Value = "29", Text = "BA - Bahia" });
            itens.Add(new SelectListItem { Value = "31", Text = "MG - Minas Gerais" });
            itens.Add(new SelectListItem { Value = "32", Text = "ES - Espírito Santo" });
            itens.Add(new SelectListItem { Value = "33", Text = "RJ - Rio de Janeiro" });
            itens.Add(new SelectListItem { Value = "35", Text = "SP - São Paulo" });
            itens.Add(new SelectListItem { Value = "41", Text = "PR - Paraná" });
            itens.Add(new SelectListItem { Value = "42", Text = "SC - Santa Catarina" });
            itens.Add(new SelectListItem { Value = "43", Text = "RS - Rio Grande do Sul" });
            itens.Add(new SelectListItem { Value = "50", Text = "MS - Mato Grosso do Sul" });
            itens.Add(new SelectListItem { Value = "51", Text = "MT - Mato Grosso" });
            itens.Add(new SelectListItem { Value = "52", Text = "GO - Goiás" });
            itens.Add(new SelectListItem { Value = "53", Text = "DF - Distrito Federal" });

            return new SelectList(itens, "Value", "Text");
        }

        #endregion
    }
}
