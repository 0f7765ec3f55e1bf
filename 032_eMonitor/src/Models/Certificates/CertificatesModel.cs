/*
 * Represents one certificate row in a Telerik grid model, with its id, CNPJ, name and expiration
 * date as text. It carries the filter and the list of actions for the screen. RowColor turns the
 * expiration date into a color name for the row.
 */
using eMonitor.App_GlobalResources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Models.Certificates
{
    public class CertificatesModel  : GridModel<CertificatesModel>
    {
        private CertificatesFilterModel _filter;

        public string CertificateId { get; set; }        

        [Display(Name = "CertificatesModelCNPJ", ResourceType = typeof(Language))]
        public string CNPJ { get; set; }

        [Display(Name = "CertificatesModelName", ResourceType = typeof(Language))]
        public string Name { get; set; }

        [Display(Name = "CertificatesModelExpirationDate", ResourceType = typeof(Language))]
        public string ExpirationDate { get; set; }

        public SelectList UserJobs { get; set; }

        public CertificatesFilterModel Filter
        {
            get { return this._filter; }
            // The value must not be null, because its UserJobs is read. The filter receives this
            // model's UserJobs as it stands at this moment, so set UserJobs before Filter.
            set
            {
                this._filter = value;
                if (value.UserJobs == null)
                    this._filter.UserJobs = this.UserJobs;
            }
        }

        public List<DocumentActionModel> Actions { get; set; }

        public string RowColor
        {
            get
            {
                // Convert.ToDateTime parses with the current culture. A null ExpirationDate
                // becomes DateTime.MinValue, which makes the row Red. An unparseable date throws.
                if (Convert.ToDateTime(this.ExpirationDate) < DateTime.Now)
                    return Color.Red.ToKnownColor().ToString();
                // Suppose the expiration date is 20 days ahead. Subtracting 30 days gives 10 days
                // ago, which is before now, so the row is Orange. A date 45 days ahead falls
                // through to Black. The result is the known color name, such as "Red".
                if (Convert.ToDateTime(this.ExpirationDate).AddDays(-30) < DateTime.Now)
                    return Color.Orange.ToKnownColor().ToString();
                return Color.Black.ToKnownColor().ToString();
            }
        }
    }
}
