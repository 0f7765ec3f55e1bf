/*
 * Grid of dynamic-field definitions showing id and name, with the xml column hidden, loaded from
 * the dynamic-field service on construction and again on each RefreshAll. Callers get the selected
 * definition as a fresh service lookup by the first selected row's id, and can attach their own
 * selection and double-click handlers. Double-click editing runs only when the control is placed
 * on MainForm.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Services.Business.DynamicField;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class DynamicFieldDefinitionControl : UserControl
    {
        private IDynamicFieldService _service = (IDynamicFieldService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.DynamicField);

        public DynamicFieldDefinitionControl()
        {
            InitializeComponent();
            RefreshAll();
            definitionGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            // Reloads the whole list from the service and rebinds it, then reapplies the shared
            // grid settings to the rebound grid.
            definitionGrid.DataSource = _service.FindAllDynamicFields();
            definitionGrid.DataBind();
            Utility.SetGlobalGridProperties(definitionGrid);
        }

        internal void AddSelectionEvent(Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler handler)
        {
            definitionGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.definitionGrid.MouseDoubleClick += handler;
        }

        internal DynamicFields GetSelectedDefinition()
        {
            System.Collections.ArrayList rows = Utility.RowsSelecteds(definitionGrid);

            if (rows.Count == 0)
            {
                return null;
            }

            // The grid allows single row selection, so the first selected row is used; its id cell
            // is converted to int and the full definition is fetched from the service instead of
            // being read from the row.
            int id = Convert.ToInt32(((Infragistics.Win.UltraWinGrid.UltraGridRow)rows[0]).Cells["id"].Value);

            return _service.FindDynamicFieldByCode(id);
        }

        private void definitionGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Outside MainForm this handler does nothing, leaving double-click behaviour to
            // handlers added through AddMouseDoubleClickEvent.
            if (this.ParentForm is MainForm)
            {

                DynamicFields definition = GetSelectedDefinition();

                if (definition != null)
                {
                    DynamicFieldDefinitionDialog dialog = new DynamicFieldDefinitionDialog();
                    dialog.Definition = definition;

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // As in the tab manager's edit action, the definition is saved and the
                        // grid reloaded only when the dialog returns OK.
                        _service.UpdateDynamicField(definition);
                        RefreshAll();
                    }
                }
            }
        }
    }
}
