/*
 * Filter for the controlled-printing search: a way connection, a creation date range and a
 * printed-documents switch. Foolproof attributes require StartDate ≤ EndDate ≤ Limit, and Limit is
 * StartDate plus 20 days.
 */
using eMonitor.App_GlobalResources;
using Foolproof;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ControlledPrintingFilterModel
    {
        [Display(ResourceType = typeof(Language), Name = "ControlledPrintingFilterWayConnection")]
        public int? WayConnectionId { get; set; }

        /// <summary>
        /// Has no display attribute.
        /// </summary>
        public WayConnectionVO WayConnection { get; set; }

        [Display (ResourceType = typeof (Language), Name = "ControlledPrintingFilterCreationStartDate")]
        [LessThanOrEqualToAttribute ("EndDate", ErrorMessageResourceType = typeof (Language), ErrorMessageResourceName = "DocumentsFilterStartDateGreater")]
        public DateTime StartDate { get; set; }
        
        [Display (ResourceType = typeof (Language), Name = "ControlledPrintingFilterCreationEndDate")]
        [LessThanOrEqualToAttribute ("Limit", ErrorMessageResourceType = typeof (Language), ErrorMessageResourceName = "DocumentsFilterRange")]
        public DateTime EndDate { get; set; }
        
        [Display (ResourceType = typeof (Language), Name = "ControlledPrintingFilterConsiderPrinted")]
        public bool ConsiderPrinted { get; set; }

        public DateTime Limit {
            // Computed on every read, so it follows StartDate; a StartDate at midnight on day 1
            // gives a Limit of midnight on day 21, and a later EndDate fails validation.
            get { return this.StartDate.AddDays (20.0); }
        }
        
        /// <summary>
        /// The private setter means this list is assigned only through the constructor that takes
        /// it.
        /// </summary>
        public SelectList WayConnectionList { get; private set; }

        public bool RequirePrinterSelection { get; set; }

        public bool AllowDisplayPrinterOnlyLinkedUser { get; set; }

        public string TitleAction { get; set; }

        public ControlledPrintingFilterModel() {
        }

        /// <summary>
        /// The parameterless constructor leaves WayConnectionList null.
        /// </summary>
        public ControlledPrintingFilterModel(SelectList wayConnectionList) : this() {
            this.WayConnectionList = wayConnectionList;

        }
    }
}
