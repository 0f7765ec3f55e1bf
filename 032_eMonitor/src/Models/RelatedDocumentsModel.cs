/*
 * Row and page model for the related documents grid, built on Telerik's GridModel of itself. Each
 * row holds the original document and the first and second substitutions, each paired with an OK
 * string. It also carries the user's jobs and the page actions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Models
{
    public class RelatedDocumentsModel :GridModel<RelatedDocumentsModel>
    {
        private RelatedDocumentsFilterModel _filter;
        
        public long DocumentId { get; set; }

        [Display(Name = "RelatedDocumentsModelOriginal", ResourceType = typeof(App_GlobalResources.Language))]
        public string Original { get; set; }
        public string OriginalDocumentOK { get; set; }

        [Display(Name = "RelatedDocumentsModelFirstSubstitution", ResourceType = typeof(App_GlobalResources.Language))]
        public string FirstSubstitution { get; set; }
        public string FirstSubstitutionOK { get; set; }

        [Display(Name = "RelatedDocumentsModelSecondSubstitution", ResourceType = typeof(App_GlobalResources.Language))]
        public string SecondSubstitution { get; set; }
        public string SecondSubstitutionOK { get; set; }

        public SelectList UserJobs { get; set; }

        public List<DocumentActionModel> Actions { get; set; }

        /// <summary>
        /// Setting Filter copies this model's UserJobs into it only when the filter has none, so
        /// UserJobs must be set first. A null value cannot be assigned, since the setter reads its
        /// UserJobs.
        /// </summary>
        public RelatedDocumentsFilterModel Filter
        {
            get { return _filter; }
            set 
            { 
                _filter = value;

                if (value.UserJobs == null) _filter.UserJobs = UserJobs;
            }
        }
    }    
}
