/*
 * Shows technical manager records in a read-only grid and lets a double-click open one for
 * editing. The constructor gets the service from the connector's factory and fills the grid at
 * once. RefreshAll rebuilds every row from the service and turns coded fields into display text.
 * SelectedTechnicalManager maps the selected grid row back to a full record by its id. The
 * double-click handler and the tab's data manager both use it, then save through the same service
 * and refresh.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Enterprise;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager
{
    #pragma warning disable 1591

    public partial class TechnicalManagerControl : UserControl
    {
        private ITechnicalManagerService _service;

        public TechnicalManagerControl()
        {
            InitializeComponent();
            // The service must be set before RefreshAll runs, because the first refresh happens
            // inside this constructor.
            _service = (ITechnicalManagerService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.TechnicalManagerService);
            RefreshAll();
        }

        internal void RefreshAll()
        {
            // Clearing first stops a refresh from duplicating rows; new rows go to Tables[0],
            // which is this same table because it is the only one in the data set.
            dtTechnicalManager.Rows.Clear();
            foreach (System.Data.DataRow dr in _service.GetTechnicalManagers().Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["ID"]);
                // A JOBTYPE of 1 shows "NF-e", 4 shows "CT-e", and any other value, say 2, shows
                // "MDF-e".
                string jobtype = (Convert.ToInt32(dr["JOBTYPE"]) == 1) ? "NF-e" : (Convert.ToInt32(dr["JOBTYPE"]) == 4) ? "CT-e" : "MDF-e";
                // The UF code is cast to StateEnum, so 35 prints "SP", while a code with no member
                // in the enum prints as its plain number.
                string uf = ((StateEnum)Convert.ToInt32(dr["UF"])).ToString();
                string isDefault = (Convert.ToInt32(dr["ISDEFAULT"]) == 1) ? "Sim" : "Não";
                string cnpj = dr["CNPJ"].ToString().ApplyCnpjMask();
                string contact = dr["CONTACT"].ToString();
                string email = dr["EMAIL"].ToString();
                string fone = dr["PHONE"].ToString();

                // Each record costs one more service call, which fetches its enterprises as a
                // single text value.
                string enterprises = _service.GetStringEnterprisesByTechnicalManager(id);

                // The values must stay in the table's column order: id, jobtype, uf, isdefault,
                // cnpj, contact, email, phone, enterprises.
                dsTechnicalManager.Tables[0].Rows.Add(new object[] { id, jobtype, uf, isDefault, cnpj, contact, email, fone, enterprises });
            }
        }

        internal eForms.VO.TechnicalManager.TechnicalManagerVO SelectedTechnicalManager()
        {
            System.Collections.ArrayList lista = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(technicalManagerGrid);

            // Only the first selected row is used, and with no selection the caller gets null.
            if (lista.Count == 0) return null;
            UltraGridRow ug = (UltraGridRow)lista[0];
            if (ug.Cells == null) return null;
            int id = Convert.ToInt32(ug.Cells["id"].Value);
            // The record is reloaded by id rather than built from the grid's formatted strings.
            return _service.GetTechnicalManager(id);
        }

        private void technicalManagerGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click editing only happens when the control sits on a MainForm.
            if (this.ParentForm is MainForm)
            {
                eForms.VO.TechnicalManager.TechnicalManagerVO tech = this.SelectedTechnicalManager();
                if (tech == null) { return; }
                List<EnterpriseVO> ents = _service.GetEnterprisesByTechnicalManager(tech.Id);
                // Opens the same edit dialog as the data manager's EditData, filled with the
                // record and its current enterprises.
                TechnicalManagerDialog td = new TechnicalManagerDialog(tech, ents, true);
                if (td.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this._service.SetTechnicalManager(td.TechnicalManager, td.Enterprises);
                    this.RefreshAll();
                }
            }
        }

        private enum StateEnum
        {
            RO = 11,
            AC = 12,
            AM = 13,
            RR = 14,
            PA = 15,
            AP = 16,
            TO = 17,
            MA = 21,
            PI = 22,
            CE = 23,
            RN = 24,
            PB = 25,
            PE = 26,
            AL = 27,
            SE = 28,
            BA = 29,
            MG = 31,
            ES = 32,
            RJ = 33,
            SP = 35,
            PR = 41,
            SC = 42,
            RS = 43,
            MS = 50,
            MT = 51,
            GO = 52,
            DF = 53,
        }
    }

    #pragma warning restore 1591
}
