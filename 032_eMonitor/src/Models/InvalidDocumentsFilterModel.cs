/*
 * Extends the shared documents filter with paging, a file-name criterion and the document-type
 * choices for invalid documents.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
    public class InvalidDocumentsFilterModel : DocumentsFilterModel
    {
        public Int32 Page { get; set; }
        public Int32 PageSize { get; set; }

        /// <summary>
        /// StringLength caps FileName at 255 characters, with a localized error above that.
        /// </summary>
        [Display(Name = "InvalidDocumentsFilterModelFileName", ResourceType = typeof(Language))]
        [StringLength(255, ErrorMessageResourceName = "InvalidDocumentsFilterModelFileNameStringLength", ErrorMessageResourceType = typeof(Language))]
        public string FileName { get; set; }

        public SelectList TypeJobs
        {
            get
            {
                var list = new[] {
                    new { Text = "Todos", Value = -1, Order = 0 },
                    new { Text = "NFe", Value = 1, Order = 1 },
                    new { Text = "CTe", Value = 4, Order = 1 },
                    new { Text = "MDFe", Value = 7, Order = 1 },
                }.ToList().OrderBy(x => x.Order).ThenBy(x => x.Text);

                return new SelectList(list, "Value", "Text", new { Text = "Todos", Value = -1, Order = 0 });
            }
        }

        /// <summary>
        /// Both constructors only forward to the matching DocumentsFilterModel constructor.
        /// </summary>
        public InvalidDocumentsFilterModel()
            : base()
        {
        }

        public InvalidDocumentsFilterModel(SelectList userJobs)
            : base(userJobs)
        {
        }       

    }
}
