/*
 * Telerik grid model of its own type, with row actions, a way-connection list and a document id.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Models
{
    public class ControlledPrintingModel: GridModel<ControlledPrintingModel>
    {        
        public List<DocumentActionModel> Actions { get; set; }
        
        public SelectList WayConnectionList { get; set; }

        public long DocumentId { get; set; }

    }
}
