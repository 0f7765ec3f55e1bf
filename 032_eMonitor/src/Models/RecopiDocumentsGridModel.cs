/*
 * One row of the Recopi documents grid, holding the document id, job name, status, internal id,
 * operation type, registry number, process date, source and destiny CNPJ and UF, CStat and a
 * description. Every field except DocumentId takes its label from a RecopiGridModel resource key.
 * All fields are strings except the id and the process date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class RecopiDocumentsGridModel
    {
        /// <summary>
        /// The id is a long, so it reads zero when a row is built without one.
        /// </summary>
        public long DocumentId { get; set; }

        [Display(Name = "RecopiGridModelJobName", ResourceType = typeof(App_GlobalResources.Language))]
        public string JobName { get; set; }

        [Display(Name = "RecopiGridModelStatus", ResourceType = typeof(App_GlobalResources.Language))]
        public string Status { get; set; }

        [Display(Name = "RecopiGridModelInternalId", ResourceType = typeof(App_GlobalResources.Language))]
        public string InternalId { get; set; }

        [Display(Name = "RecopiGridModelTypeOperation", ResourceType = typeof(App_GlobalResources.Language))]
        public string TypeOperation { get; set; }

        [Display(Name = "RecopiGridModelRegistryNumber", ResourceType = typeof(App_GlobalResources.Language))]
        public string RegistryNumber { get; set; }

        /// <summary>
        /// ProcessDate is the one DateTime here, so an unset row reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        [Display(Name = "RecopiGridModelProcessDate", ResourceType = typeof(App_GlobalResources.Language))]
        public DateTime ProcessDate { get; set; }

        [Display(Name = "RecopiGridModelCNPJSource", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJSource { get; set; }

        [Display(Name = "RecopiGridModelUFSource", ResourceType = typeof(App_GlobalResources.Language))]
        public string UFSource { get; set; }

        [Display(Name = "RecopiGridModelCNPJDestiny", ResourceType = typeof(App_GlobalResources.Language))]
        public string CNPJDestiny { get; set; }

        [Display(Name = "RecopiGridModelUFDestiny", ResourceType = typeof(App_GlobalResources.Language))]
        public string UFDestiny { get; set; }

        [Display(Name = "RecopiGridModelCStat", ResourceType = typeof(App_GlobalResources.Language))]
        public string CStat { get; set; }

        [Display(Name = "RecopiGridModelDescription", ResourceType = typeof(App_GlobalResources.Language))]
        public string Description { get; set; }
    }

}
