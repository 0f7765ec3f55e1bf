/*
 * Shows the Cold File Generator instances in a read-only grid and gives the tab's data manager the
 * selected record, a row delete and a selection hook. The constructor fills the grid once.
 * RefreshAll rebuilds every row from a fresh service query, and callers run it again after the
 * edit dialog closes. A selection is resolved by asking the service for the record by its control
 * id. Double-clicking a row opens the same edit dialog the manager uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.Cold
{
    public partial class ColdFileGeneratorInstanceControl : System.Windows.Forms.UserControl
    {
        private IColdFileGeneratorInstanceService _service;

        public ColdFileGeneratorInstanceControl()
        {
            // Obtained before RefreshAll runs in this constructor, because RefreshAll queries it.
            _service = (IColdFileGeneratorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdFileGeneratorInstance);

            InitializeComponent();

            Utility.SetGlobalGridProperties(instancesGrid);
            
            // Must follow InitializeComponent, which creates tbInstance. The table's unique
            // constraint on Id makes a repeated ControlId throw here.
            this.RefreshAll();
            instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public void RefreshAll()
        {
            List<ColdFileGeneratorInstanceVO> instancias = this._service.FindAllColdFileGeneratorInstances();
            // Clearing first means each call replaces the rows rather than appending to them.
            this.tbInstance.Clear();

            foreach (ColdFileGeneratorInstanceVO inst in instancias)
            {
                // XML and PDF get fixed labels, and any other kind shows its enum name.
                string fileType = inst.Kind == ColdFileGeneratorFileType.XML ? "XML" : (inst.Kind == ColdFileGeneratorFileType.PDF) ? "PDF" : inst.Kind.ToString();
                // Values go in the table's column order: Id, Nome, Registrada, Tipo de arquivo,
                // Servidor Cold. The server cell stays blank for an instance that is not
                // registered.
                this.tbInstance.Rows.Add(inst.ControlId, inst.Name
                    , inst.Registered ? "Sim" : "Não"
                    , fileType
                    , inst.Registered ? inst.ServerName : "");
            }
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it reloads the record from the service
        /// using the id in the first selected row.
        /// </summary>
        internal ColdFileGeneratorInstanceVO SelectedInstance()
        {
            if (instancesGrid.Selected.Rows.Count == 0 )
            {
                return null;
            }

            long id = Convert.ToInt64(instancesGrid.Selected.Rows[0].Cells["id"].Value);

            return this._service.FindColdFileGeneratorInstanceByControlId(id);
        }

        internal void AddSelectionEvent(Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler handler)
        {
            instancesGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// Expects a selected row. The neighbour to select afterwards is found before the delete:
        /// the next sibling first, then the previous one.
        /// </summary>
        internal void Delete()
        {
            instancesGrid.BeginUpdate();
            try
            {
                var rowToDelete = instancesGrid.Selected.Rows[0];
                var siblingRow = rowToDelete.GetSibling(Infragistics.Win.UltraWinGrid.SiblingRow.Next) ?? rowToDelete.GetSibling(Infragistics.Win.UltraWinGrid.SiblingRow.Previous);
                // false suppresses the grid's own prompt; RemoveData has already asked the user.
                rowToDelete.Delete(false);
                if (siblingRow != null)
                {
                    instancesGrid.ActiveRow = siblingRow;
                    instancesGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                // EndUpdate is in finally so that a failed delete does not leave grid painting
                // suspended.
                instancesGrid.EndUpdate();
            }
        }

        private void instancesGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ColdFileGeneratorInstanceVO instance = this.SelectedInstance();

            if( instance != null  )
            {
                // Same rule as EditData: a registered instance whose ServerName differs from this
                // server's latest id is not editable here.
                if (instance.Registered
                    && instance.ServerName != GeneralSettings.Instance.ColdConfig.GetLatestServerId())
                {
                    Utility.ShowMessageBox("Não é possível editar uma instância de outro servidor Cold", MessageEnum.Warning);
                    return;
                }

                var dialog = new ColdFileGeneratorInstanceDialog();
                dialog.Instance = instance;
                // The grid is rebuilt only when the dialog returns Cancel.
                if (dialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    this.RefreshAll();
                }
            }
        }
    }
}
