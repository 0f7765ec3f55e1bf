/*
 * Holds the input for reprocessing data-analysis jobs: job type, job id and a date range, all
 * suffixed Reprocess. It also holds the job-type and user-job dropdowns. The constructor stores
 * the user's job list and fills the job-type list. No parameterless constructor is declared, so a
 * job list must be supplied when creating it.
 */
using eMonitor.App_GlobalResources;
using Foolproof;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisReprocessModel
    {
        /// <summary>
        /// Offers the same four job types as DataAnalysisFilterModel, with no preselected value
        /// passed.
        /// </summary>
        public SelectList TypeJobs { get; set; }

        public SelectList UserJobs { get; set; }

        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(Language))]
        public int JobTypeReprocess { get; set; }

        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(Language))]
        public int JobIdReprocess { get; set; }

        /// <summary>
        /// Foolproof looks up "EndDateReprocess", the end date property of this class.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(Language))]
        [LessThanOrEqualTo("EndDateReprocess", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDateReprocess { get; set; }

        /// <summary>
        /// This is the property the start date is validated against, so renaming it requires
        /// changing the string in the attribute above.
        /// </summary>
        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(Language))]
        public DateTime EndDateReprocess { get; set; }

        public DataAnalysisReprocessModel(SelectList jobList)
        {
            UserJobs = jobList;
            InicializeTypeJobs();
        }
        private void InicializeTypeJobs()
        {
            var list = new[]
            {
                new { Text = Enum.GetName(typeof(TipoJob), TipoJob.NFe), Value = (int)TipoJob.NFe, Order = 1 },
                new { Text = "Entry NFe", Value = (int)TipoJob.ENFe, Order = 2 },
                new { Text = Enum.GetName(typeof(TipoJob), TipoJob.CTe), Value = (int)TipoJob.CTe, Order = 3 },
                new { Text = "Entry CTe", Value = (int)TipoJob.ECTe, Order = 4 }
             }.ToList();

            // The Order values 1 to 4 are distinct, so the options are NFe, Entry NFe, CTe, Entry
            // CTe. NFe and CTe take their enum member names as text.
            TypeJobs = new SelectList(list.OrderBy(x => x.Order).ThenBy(x => x.Text), "Value", "Text");
        }
    }
}
