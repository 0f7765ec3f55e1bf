/*
 * Holds one schema validation message for a document: key, document id, line, group id and name,
 * tag, exception and description. An implicit conversion turns a TransformError into this model,
 * so a TransformError can be assigned or added wherever this type is expected.
 */
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class SchemaDocumentsDetailModel
    {
        [Display(Name = "SchemaDocumentsDetailModelKey", ResourceType = typeof(App_GlobalResources.Language))]
        public string Key { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelDocumentId", ResourceType = typeof(App_GlobalResources.Language))]
        public long DocumentId { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelLine", ResourceType = typeof(App_GlobalResources.Language))]
        public int Line { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelId", ResourceType = typeof(App_GlobalResources.Language))]
        public string GroupId { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelGroup", ResourceType = typeof(App_GlobalResources.Language))]
        public string GroupName { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelTag", ResourceType = typeof(App_GlobalResources.Language))]
        public string Tag { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelExcecao", ResourceType = typeof(App_GlobalResources.Language))]
        public string Exception { get; set; }

        [Display(Name = "SchemaDocumentsDetailModelDescricao", ResourceType = typeof(App_GlobalResources.Language))]
        public string Description { get; set; }

        public SchemaDocumentsDetailModel()
        {
            // Description starts empty rather than null; the conversion below overwrites it with
            // the error's own Description.
            Description = string.Empty;
        }

        /// <summary>
        /// The source model must not be null, since every field is read from it.
        /// </summary>
        public static implicit operator SchemaDocumentsDetailModel(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError model)
        {
            // An empty or null DocumentNumber gives DocumentId 0. Otherwise Convert.ToInt64 parses
            // it, so "123" becomes 123, while text that is not a whole number throws
            // FormatException and a number beyond the long range throws OverflowException.
            return new SchemaDocumentsDetailModel()
            {
                Key = model.DocumentIdentifier,
                DocumentId = string.IsNullOrEmpty(model.DocumentNumber) ? 0 : System.Convert.ToInt64(model.DocumentNumber),
                Line = model.NumberLine,
                GroupId = model.IdGroup,
                GroupName = model.GroupName,
                Tag = model.Tag,
                Exception = model.Exc,
                Description = model.Description
            };
        }
    }
}
