/*
 * Holds the certificate search criteria and builds the expiry-state dropdown. Paging values, CNPJ,
 * certificate name and the selected state are bound from the request. The user's job list is
 * passed in from outside. The States list is built again from Language resources on every read.
 */
using eMonitor.App_GlobalResources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models.Certificates
{
    public class CertificatesFilterModel
    {
        public CertificatesFilterModel() { }

        /// <summary>
        /// Stores the job list as given. The parameterless constructor leaves UserJobs null.
        /// </summary>
        public CertificatesFilterModel(SelectList userJobs)
        {
            UserJobs = userJobs;
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public SelectList UserJobs { get; set; }

        [Display(Name = "CertificatesFilterCNPJ", ResourceType = typeof(Language))]
        public string CNPJ { get; set; }

        [Display(Name = "CertificatesFilterCertName", ResourceType = typeof(Language))]
        public string CertName { get; set; }
        
        /// <summary>
        /// Option values come from GetHashCode on each CertificateStateEnum member, which for an
        /// int-backed enum is its numeric value. These values must match what SelectedState binds
        /// from.
        /// </summary>
        public SelectList States
        {
            get
            {
                var list = new[]
                {
                    new { Text = String.Format("{0}", Language.AllDisplayName), Value = CertificateStateEnum.All.GetHashCode(), Order = 0 },
                    new { Text = String.Format("{0}", Language.WillExpireInThirtyDays), Value = CertificateStateEnum.WillExpireIn30Days.GetHashCode(), Order = 1 },
                    new { Text = String.Format("{0}", Language.WillExpireInSixtyDays), Value = CertificateStateEnum.WillExpireIn60Days.GetHashCode(), Order = 2 },
                    new { Text = String.Format("{0}", Language.WillExpireInNinetyDays), Value = CertificateStateEnum.WillExpireIn90Days.GetHashCode(), Order = 3 },
                    new { Text = String.Format("{0}", Language.ExpiredCertificate), Value = CertificateStateEnum.Expired.GetHashCode(), Order = 4 }
                 }.ToList();
                // The Order values 0 to 4 are distinct, so the options keep their written order:
                // All, 30 days, 60 days, 90 days, then Expired. ThenBy on Text would only matter
                // if two entries shared an Order.
                return new SelectList(list.OrderBy(x => x.Order).ThenBy(x => x.Text), "Value", "Text", new { Text = Language.AllDisplayName, Value = CertificateStateEnum.All.GetHashCode(), Order = 0 });
            }
        }

        /// <summary>
        /// Binds from the posted option value produced by States.
        /// </summary>
        [Display(Name = "CertificatesFilterState", ResourceType = typeof(Language))]
        public CertificateStateEnum SelectedState { get; set; }
    }
}
