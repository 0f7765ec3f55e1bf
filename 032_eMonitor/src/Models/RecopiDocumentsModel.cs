/*
 * Page model for the Recopi documents screen. Its only constructor needs the user's jobs, passes
 * them to a new filter and starts an empty action list.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class RecopiDocumentsModel
    {
        public RecopiDocumentsModel(SelectList userJobs)
        {
            // Inicializando lista de ações
            Actions = new List<DocumentActionModel>();

            Filter = new RecopiDocumentsFilterModel(userJobs);
        }

        public List<DocumentActionModel> Actions { get; set; }

        public RecopiDocumentsFilterModel Filter { get; set; }
    }
}
