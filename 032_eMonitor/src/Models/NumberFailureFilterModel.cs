/*
 * Holds the number-failure search criteria: CNPJ, status, number range, series and date range,
 * plus the ids and a search-button flag. The two SelectList properties are marked XmlIgnore, so
 * XmlSerializer writes only the plain criteria. The parameterless constructor is the one
 * XmlSerializer can use, and the other constructor only stores the user's job list.
 */
using eMonitor.App_GlobalResources;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.Util;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using System.Web.Mvc;
using Foolproof;


namespace eMonitor.Models
{
    public class NumberFailureFilterModel
    {
        public NumberFailureFilterModel()
        {
        }
        public NumberFailureFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
        }

        [XmlIgnore]
        public SelectList UserJobs { get; set; }

        /// <summary>
        /// Built fresh on each read from three DocNumberFailureStatusEnum members, each taking its
        /// text from GetDescription and its value from GetHashCode. Their distinct Order values fix
        /// the sequence All, Rejected, DocumentNotOnDatabase whatever the texts.
        /// </summary>
        [XmlIgnore]
        public SelectList AllDocumentStatus
        {
            get
            {
                var list = new[] {
                    new { Text = DocNumberFailureStatusEnum.All.GetDescription(), Value = DocNumberFailureStatusEnum.All.GetHashCode(), Order = 0 },
                    new { Text = DocNumberFailureStatusEnum.Rejected.GetDescription(), Value = DocNumberFailureStatusEnum.Rejected.GetHashCode(), Order = 1 },
                    new { Text = DocNumberFailureStatusEnum.DocumentNotOnDatabase.GetDescription(), Value = DocNumberFailureStatusEnum.DocumentNotOnDatabase.GetHashCode(), Order = 2 }
                }.ToList().OrderBy(x => x.Order).ThenBy(x => x.Text);

                return new SelectList(list, "Value", "Text", new { Text = DocNumberFailureStatusEnum.All.GetDescription(), Value = DocNumberFailureStatusEnum.All.GetHashCode(), Order = 0 });
            }
        }

        [Display(Name = "CNPJ")]
        public string CNPJ { get; set; }

        [Display(Name = "Status")]
        public DocNumberFailureStatusEnum DocumentStatus { get; set; }

        [Display(Name = "Número Inicial")]
        public string DocumentNumberStart { get; set; }

        [Display(Name = "Número Final")]
        public string DocumentNumberEnd { get; set; }

        [Display(Name = "Série")]
        public string Serie { get; set; }

        /// <summary>
        /// Foolproof's LessThanOrEqualTo checks StartDate against EndDate and reports the
        /// DocumentsFilterStartDateGreater message when the start comes later.
        /// </summary>
        [Display(Name = "Data Inicial")]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDate { get; set; }

        [Display(Name = "Data Final")]
        public DateTime EndDate { get; set; }

        public bool SearchButton { get; set; }

        public long[] DocumentIds { get; set; }
    }
}
