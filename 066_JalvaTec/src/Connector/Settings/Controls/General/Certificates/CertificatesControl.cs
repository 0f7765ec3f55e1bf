/*
 * Shows certificates in a grid and maps the user's selected row back to a certificate object.
 * RefreshAll reloads the list through the AllCertificates getter and may narrow it by the filter
 * text. It then keeps, for each tax id, only the current certificates or the latest expired one,
 * and writes one table row each with the tax id zero-padded. SelectedCertificate applies the same
 * padding to match a grid row against the cached list, and a double click passes editing to
 * CertificatesDataManager. Typing in the filter box only hides or shows rows already in the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Certificates;
using JalvaTec.Security;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.General.Certificates
{
    public partial class CertificatesControl : UserControl
    {
        private ICertificatesService _certificatesService;
        /// <summary>
        /// Cached certificate list; an empty sequence means it is not loaded yet, so the getter
        /// fetches it on the next read.
        /// </summary>
        private IEnumerable<CertificadoSdk> _allCertificates = new List<CertificadoSdk>();

        public IEnumerable<CertificadoSdk> AllCertificates
        {
            get
            {
                // An empty list triggers a fresh load, so assigning an empty sequence is how
                // callers force a reload; if the manager returns no certificates, every read loads
                // again.
                if (!_allCertificates.Any())
                {
                    _allCertificates = CertificatesManager.Instance.GetAllCertificates(true);
                }
                return _allCertificates;
            }
            set
            {
                _allCertificates = value;
            }
        }

        public CertificatesControl()
        {
            InitializeComponent();
            _certificatesService = (ICertificatesService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.CertificateService);
            this.RefreshAll();
        }

        internal void RefreshAll()
        {
            this.dtCertificate.Rows.Clear();

            // Resetting to empty makes the next AllCertificates read reload from
            // CertificatesManager instead of reusing the cached list.
            AllCertificates = Enumerable.Empty<CertificadoSdk>();
            if (!string.IsNullOrWhiteSpace(this.txtFilterRegisters.Text))
            {
                // Matches the name or the padded tax id, ignoring case, and stores the narrowed
                // list back in the cache, so SelectedCertificate then searches only these
                // certificates.
                this.AllCertificates = this.AllCertificates.Where(x => x.Nome.Contains(this.txtFilterRegisters.Text, StringComparison.OrdinalIgnoreCase)
                                                                        || (x.Cnpj.Length <= 8 ? x.Cnpj.PadLeft(8, '0').Contains(this.txtFilterRegisters.Text, StringComparison.OrdinalIgnoreCase) : x.Cnpj.PadLeft(14, '0').Contains(this.txtFilterRegisters.Text, StringComparison.OrdinalIgnoreCase)))
                                                                        .ToList();
            }

            foreach (var certificate in FilterCertificatesByCnpj(this.AllCertificates))
            {
                // Tax ids of up to 8 characters are padded to 8 digits and longer ones to 14; for
                // example 1234567 becomes 01234567 and 123456780001 becomes 00123456780001.
                this.dtCertificate.Rows.Add(
                    certificate.Nome,
                    certificate.Cnpj.Length <= 8 ? certificate.Cnpj.PadLeft(8, '0') : certificate.Cnpj.PadLeft(14, '0'),
                    certificate.DataExpiracao
                    );
            }
        }

        internal CertificadoSdk SelectedCertificate()
        {
            var selectedRows = Util.Utility.RowsSelecteds(this.dgCertificate);

            if (selectedRows.Count == 0)
            {
                return null;
            }

            var row = (Infragistics.Win.UltraWinGrid.UltraGridRow)selectedRows[0];

            if (row.Cells == null)
            {
                return null;
            }

            // The grid shows the padded tax id, so the stored Cnpj is padded the same way
            // before comparing.
            var cnpj = Convert.ToString(row.Cells["CNPJ"].Value);

            // If several certificates share the padded tax id, the first in list order is
            // returned; if none match, the result is null.
            return this.AllCertificates
                       .Where(x => (x.Cnpj.Length <= 8 ? x.Cnpj.PadLeft(8, '0') : x.Cnpj.PadLeft(14, '0')) == cnpj)
                       .FirstOrDefault();
        }

        private void dgCertificate_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            var dataManager = new CertificatesDataManager(this);
            dataManager.EditData();
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate hold back repainting while many rows change visibility.
            this.dgCertificate.BeginUpdate();
            string txtFind = this.txtFilterRegisters.Text;

            if (string.IsNullOrWhiteSpace(txtFind))
            {
                this.dgCertificate.Rows.ForEach(x => x.Hidden = false);
            }
            else
            {
                // A row stays visible only if the case-insensitive text appears in the name (cell
                // 0) or the padded tax id (cell 1); the data table itself is not changed.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.dgCertificate.Rows)
                {
                    if (!row.Cells[0].Text.ToLowerInvariant().Contains(txtFind.ToLowerInvariant()) &&
                        !row.Cells[1].Text.ToLowerInvariant().Contains(txtFind.ToLowerInvariant()))
                    {
                        row.Hidden = true;
                    }
                    else
                        row.Hidden = false;
                }
            }
            this.dgCertificate.EndUpdate();
        }

        private static IEnumerable<CertificadoSdk> FilterCertificatesByCnpj(IEnumerable<CertificadoSdk> certificates)
        {
            if (certificates == null)
            {
                return Enumerable.Empty<CertificadoSdk>();
            }

            // Groups by the raw Cnpj string, before any padding.
            var groupedByCnpj = certificates.GroupBy(c => c.Cnpj);

            var validCertificates = new List<CertificadoSdk>();

            foreach (var group in groupedByCnpj)
            {
                var nonExpiredCertificates = group
                    .Where(c =>
                        !IsExpired(c.DataExpiracao))
                    .ToList();

                // A tax id with any usable certificate shows all of them; otherwise only its
                // latest expired one is kept, so expiries of last year and last month leave only
                // last month's.
                if (nonExpiredCertificates.Any())
                {
                    validCertificates.AddRange(nonExpiredCertificates);
                }
                else
                {
                    var mostRecentExpired = group
                       .OrderByDescending(c => c.DataExpiracao)
                       .FirstOrDefault();

                    if (mostRecentExpired != null)
                    {
                        validCertificates.Add(mostRecentExpired);
                    }
                }
            }

            return validCertificates;
        }

        private static bool IsExpired(DateTime expireDate)
        {
            // A certificate counts as expired once its date has passed or when two hours or less
            // remain; one expiring in 90 minutes already counts as expired.
            if (DateTime.Now > expireDate)
            {
                return true;
            }

            if ((expireDate - DateTime.Now).TotalHours <= 2)
            {
                return true;
            }

            return false;
        }
    }
}
