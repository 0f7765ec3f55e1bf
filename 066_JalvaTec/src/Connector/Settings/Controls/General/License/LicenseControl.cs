/*
 * Shows the current license in read-only fields and a grid. The constructor lays out the designer
 * components and then calls RefreshAll. RefreshAll clears the table behind the grid and asks the
 * license manager singleton for details. It writes the name, grace time and validation limit into
 * text boxes and adds one row per licensed product. LicenseDataManager calls RefreshAll again
 * after its dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTec.License.VO;
using JalvaTec.Util;
using Convert = System.Convert;

namespace JalvaTec.Connector.Settings.Controls.General.License
{
    public partial class LicenseControl : UserControl
    {
        public LicenseControl()
        {
            InitializeComponent();
            RefreshAll();
        }

        internal void RefreshAll() 
        {
            // Clearing first makes repeated refreshes replace rows instead of appending
            // duplicates.
            dtLicenses.Rows.Clear();
            LicenseDetailsVO licenseInfo = null;
            try
            {
                licenseInfo = global::JalvaTec.License.SupportComponent.Manager.LicenseManager.Instance.GetLicenseDetails();
            }
            catch (Exception e)
            {
            };

            // If the lookup threw or returned null, the table stays empty but the text boxes keep
            // whatever they showed before.
            if (licenseInfo != null)
            {
                this.txtLicenseName.Text = licenseInfo.Name;
                this.txtGraceTime.Text = $"{licenseInfo.GraceTime} dia(s)";
                this.txtLimitForValidation.Text = $"{licenseInfo.LimitForValidation} dia(s)";

                foreach (LicenseProductsDetailsVO product in licenseInfo.Products)
                {
                    var cnpj = product.CNPJ;
                    var eFormsProductType = product.Product.GetDescription();
                    var businessProduct = product.LicenseType;
                    // This conversion sits outside the try, so an ExpireDate it cannot parse
                    // throws out of RefreshAll.
                    var dateTime = Convert.ToDateTime(product.ExpireDate);

                    // Values go in by position, matching the designer's column order cnpj,
                    // product, operationType, expirationDate.
                    this.dtLicenses.Rows.Add(cnpj, eFormsProductType, businessProduct, dateTime);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
