/*
 * Shows the compiled cold connections from the output connection service in a read-only grid and
 * lets the user pick one. Selecting a row looks up the full record by its id and stores it in
 * Cold, and the Select button is enabled only while that lookup returns a record. The Select
 * button or a double-click closes the dialog with OK, after which callers read Cold.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using System;
using System.Collections;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdSelectionDialog : Form
    {
        private IOutputConnectionService service;
        /// <summary>
        /// Holds the record for the latest selection; it is null when no row is selected.
        /// </summary>
        public ColdConnectionVO Cold
        {
            get { return this._cold; }
        }

        private ColdConnectionVO _cold;

        public ColdSelectionDialog()
        {
            this.InitializeComponent();
            this.service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            // Needs the service, so it must run after the lookup above.
            this.RefreshColdConnection();
        }

        public void RefreshColdConnection()
        {
            var modelCold = this.service.FindAllColdConnections();

            // Clearing first keeps repeated refreshes from duplicating rows.
            this.tbColdConnection.Rows.Clear();

            foreach (System.Data.DataRow dr in modelCold.Tables[0].Rows)
            {
                // Only rows with a positive compiled count are listed; for example, compiled 0 is
                // skipped.
                if (System.Convert.ToInt32(dr["compiled"]) > 0)
                {
                    this.tbColdConnection.Rows.Add(
                        dr["id"].ToString(),
                        dr["webserviceaddress"],
                        dr["providerkind"].ToString(),
                        dr["name"].ToString());
                }
            }

            Utility.SetGlobalGridProperties(this.coldGrid);
        }

        private void coldGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            this._cold = this.SelectedColdConnection();

            if (this._cold == null)
            {
                this.btnSelect.Enabled = false;
                return;
            }

            this.btnSelect.Enabled = true;
        }

        private ColdConnectionVO SelectedColdConnection()
        {
            ArrayList xAL = Utility.RowsSelecteds(this.coldGrid);

            if (xAL.Count == 0)
            {
                return null;
            }
            // Only the first selected row is used, and the full record is fetched from the service
            // by its id.
            int codigo = System.Convert.ToInt32(((UltraGridRow)xAL[0]).Cells["id"].Value);
            var modelo = service.FindColdByCode(codigo);

            return modelo;
        }

        private void coldGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            this._cold = this.SelectedColdConnection();
            if (this._cold == null)
            {
                this.btnSelect.Enabled = false;
                return;
            }
            // Gives the same result as btnSelect, whose DialogResult is OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
