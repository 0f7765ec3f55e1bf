/*
 * Shows the email body/subject records returned by the email service in a grid, filtered by name
 * as the user types, and opens an edit dialog on double-click. RefreshAll re-reads the records
 * from the service, copies the rows whose name contains the filter text into a new data set and
 * rebinds the grid. Typing in the filter box and a confirmed edit both call it.
 * GetSelectedBodySubject turns the first selected row's id back into a record fetched from the
 * service.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class EmailBodySubjectControl : UserControl
    {
        private IEmailService _service;

        public EmailBodySubjectControl()
        {
            this.InitializeComponent();
            // The service must be set before RefreshAll, which reads from it; the constructor
            // fills the grid at once.
            this._service = (IEmailService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);

            RefreshAll();
            bodySubjectGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            DataSet data = this._service.FindAllBodySubjects();
            // Clone copies only the schema, so the filtered copy starts with no rows.
            DataSet newData = data.Clone();
            foreach (DataRow row in data.Tables[0].Rows)
            {
                string name = row["name"].ToString();
                // An empty filter keeps every row; otherwise both sides are lowercased, so the
                // filter "nota" matches the name "Aviso de Nota".
                if (string.IsNullOrEmpty(txtFilterRegisters.Text) ||
                    name.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                {
                    DataRow newRow = newData.Tables[0].NewRow();
                    // Values are copied through ItemArray because a DataRow cannot be added to a
                    // second table.
                    newRow.ItemArray = row.ItemArray;

                    newData.Tables[0].Rows.Add(newRow);
                }
                
            }

            this.bodySubjectGrid.DataSource = newData;
            this.bodySubjectGrid.DataBind();

            Util.Utility.SetGlobalGridProperties(this.bodySubjectGrid);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.bodySubjectGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.bodySubjectGrid.MouseDoubleClick += handler;
        }

        internal BodySubjectVO GetSelectedBodySubject()
        {
            ArrayList selectedRows = Util.Utility.RowsSelecteds(this.bodySubjectGrid);

            if (selectedRows.Count == 0)
            {
                return null;
            }

            UltraGridRow selectedRow = (UltraGridRow)selectedRows[0];

            if (selectedRow.Cells == null)
            {
                return null;
            }

            // The grid row supplies only the id; the returned record is read fresh from the
            // service.
            int idFont = Convert.ToInt32(selectedRow.Cells["id"].Value);

            return this._service.FindBodySubjectById(idFont);
        }

        private void bodySubjectGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing is offered only when the control sits on a MainForm.
            if (!(ParentForm is MainForm)) return;

            BodySubjectVO bodySubject = GetSelectedBodySubject();
            if (bodySubject == null) return;

            EmailBodySubjectDialog frm = new EmailBodySubjectDialog() { BodySubject = bodySubject };

            // The record is saved and the grid reloaded only when the dialog closes with OK.
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                this._service.UpdateBodySubject(bodySubject);
                this.RefreshAll();
            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAll();
        }
    }
}
