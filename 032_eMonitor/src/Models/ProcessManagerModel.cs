/*
 * Page model for the process manager screen. The parameterless constructor leaves Filter and
 * Actions null. The constructor taking the job list builds a filter with Status at All and starts
 * an empty action list.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessManagerModel
    {        
        public ProcessManagerModel()
        {
        }        

        public ProcessManagerModel(SelectList jobList)
        {
            Filter = new ProcessManagerFilterFormatPage(jobList) { Status = (int)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.All };

            Actions = new List<ProcessManagerActionModel>();
        }
        public ProcessManagerFilterFormatPage Filter { get; set; }

        public List<ProcessManagerActionModel> Actions { get; set; }
    }

}
