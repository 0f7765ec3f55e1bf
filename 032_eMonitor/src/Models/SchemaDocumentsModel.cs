/*
 * Schema validation page model built on DocumentDescriptionModel, holding a process id, the chosen
 * validation type, the validation messages and lists of fields, information and errors. The
 * constructor makes every list empty. It offers two validation types: the source TXT with value
 * txt and the converted XML with value schema.
 */
using Kentor.AuthServices.Owin;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class SchemaDocumentsModel : DocumentDescriptionModel
    {
        public long ProcessId { get; set; }

        [Display(Name = "SchemaDocumentsModelValidationTypeKey", ResourceType = typeof(App_GlobalResources.Language))]
        public string ValidationTypeKey { get; set; }
        public SelectList ValidationType { get; set; }

        /// <summary>
        /// Holds SchemaDocumentsDetailModel items, into which a TransformError converts implicitly.
        /// </summary>
        public List<SchemaDocumentsDetailModel> Messages { get; set; }

        public List<object> Fields { get; set; }

        public List<string> Information { get; set; }

        public List<string> Errors { get; set; }


        public SchemaDocumentsModel()
        {
            Messages = new List<SchemaDocumentsDetailModel>();

            List<SelectListItem> types = new List<SelectListItem>();
            types.AddRange(new[] 
                {
                    new SelectListItem() { Text = "Documento de origem (TXT)",Value = "txt" },
                    new SelectListItem() { Text = "Documento convertido (XML)",Value = "schema" }
                });
            ValidationType = new SelectList(types, "Value", "Text");

            Information = new List<string>();
            Errors = new List<string>();
            Fields = new List<object>();  
        }
    }
}
