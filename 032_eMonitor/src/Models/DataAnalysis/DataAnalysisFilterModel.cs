/*
 * Holds the data-analysis search criteria: job type, job id, a date range and a search flag. It
 * also holds the job-type and user-job dropdown lists. The job-type list is built in the
 * constructor that takes the job list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using eMonitor.App_GlobalResources;
using Foolproof;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisFilterModel
    {
        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(Language))]
        public int JobType { get; set; }

        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(Language))]
        public int JobId { get; set; }

        public SelectList JobList { get; set; }

        public SelectList TypeJobs { get; set; }

        public SelectList UserJobs { get; set; }

        /// <summary>
        /// Foolproof compares this value against EndDate. For example, a start on the 10th with an
        /// end on the 5th fails with the DocumentsFilterStartDateGreater message.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(Language))]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDate { get; set; }

        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(Language))]
        public DateTime EndDate { get; set; }

        public bool SearchButton { get; set; }

        /// <summary>
        /// Stores the user's job list and then fills TypeJobs. The view can rely on both lists
        /// being present only when this constructor is used.
        /// </summary>
        public DataAnalysisFilterModel(SelectList jobList)
        {
            UserJobs = jobList;
            InicializeTypeJobs();
        }
        #region Métodos privados

        private void InicializeTypeJobs()
        {
            // NFe and CTe show their enum member names as text. The two entry types use fixed
            // English labels.
            var list = new[]
            {
                new { Text = Enum.GetName(typeof(TipoJob), TipoJob.NFe), Value = (int)TipoJob.NFe, Order = 1 },
                new { Text = "Entry NFe", Value = (int)TipoJob.ENFe, Order = 2 },
                new { Text = Enum.GetName(typeof(TipoJob), TipoJob.CTe), Value = (int)TipoJob.CTe, Order = 3 },
                new { Text = "Entry CTe", Value = (int)TipoJob.ECTe, Order = 4 }
             }.ToList();

            // The Order values 1 to 4 are distinct, so the options appear as NFe, Entry NFe, CTe,
            // Entry CTe. The list holds no "all" option.
            TypeJobs = new SelectList(list.OrderBy(x => x.Order).ThenBy(x => x.Text), "Value", "Text", new { Text = Language.AllDisplayName, Value = (int)TipoJob.Todos, Order = 0 });
        }

        /// <summary>
        /// Leaves TypeJobs and UserJobs null.
        /// </summary>
        public DataAnalysisFilterModel() { }
        #endregion
    }
}
