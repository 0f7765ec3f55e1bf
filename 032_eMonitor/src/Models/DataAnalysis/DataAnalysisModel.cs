/*
 * Holds the data-analysis screen model: the action list, the user's job list and a filter.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models.DataAnalysis
{
    public class DataAnalysisModel
    {
        private DataAnalysisFilterModel _filter;


        /// <summary>
        /// Leaves Actions and Filter null.
        /// </summary>
        public DataAnalysisModel() { }

        public DataAnalysisModel(SelectList userJobs)
        {
            Actions = new List<DataAnalysisActionModel>();
            // The filter already gets userJobs here, so the setter's fallback to this.UserJobs
            // only applies when userJobs itself is null.
            Filter = new DataAnalysisFilterModel(userJobs);
        }

        public List<DataAnalysisActionModel> Actions { get; set; }

        public SelectList UserJobs { get; set; }

        public DataAnalysisFilterModel Filter
        {
            get { return this._filter; }
            // The value must not be null, because its UserJobs is read. The fallback copies this
            // model's UserJobs as it is at the time of setting.
            set
            {
                this._filter = value;
                if (value.UserJobs == null)
                    this._filter.UserJobs = this.UserJobs;
            }
        }
    }
}
