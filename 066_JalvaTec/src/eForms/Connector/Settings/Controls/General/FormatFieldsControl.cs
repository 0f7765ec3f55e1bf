/*
 * Shows format fields in four read-only grids, one per document kind, each in its own explorer-bar
 * group, and opens an edit dialog when a row is double-clicked. RefreshGrids takes every format
 * field from the service, sorts the rows into four tables by their Type, and shows the groups
 * allowed by the type given at construction. TypeSelected parses the selected group's Tag, and
 * that value decides which grid SelectedFormatFieldsCollection reads. That method then reloads the
 * record from the service by its ID. Callers can attach extra selection and double-click handlers,
 * and each one is shared by all four grids.
 */
using System;
using System.Collections;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.FormatFields;
using System.Windows.Forms;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using Infragistics.Win;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// Classe com a responsabilidade de preencher os dados dos Formatadores.
    /// </summary>
    public partial class FormatFieldsControl : UserControl
    {
        #region Attributes

        /// <summary>
        /// Taken from the connector factory in the constructor and used for every read and update,
        /// so it must be set before RefreshGrids first runs.
        /// </summary>
        private IFormatFieldsService _service;
        /// <summary>
        /// Filters which explorer-bar groups RefreshGrids makes visible and which group
        /// VisibleChanged selects; All shows every group and selects none.
        /// </summary>
        private FormatFieldsTypeEnum _type = FormatFieldsTypeEnum.All;

        #endregion

        #region Constructors

        public FormatFieldsControl() : this(FormatFieldsTypeEnum.All)
        {
            
        }

        public FormatFieldsControl(FormatFieldsTypeEnum type)
        {
            // Assigned before InitializeComponent and RefreshGrids because RefreshGrids reads it
            // to decide group visibility.
            _type = type;
            InitializeComponent();

            // Cast straight to the interface; the constant names which service the factory
            // returns.
            _service = (IFormatFieldsService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.FormatFields);
            
            Utility.SetGlobalGridProperties(gridFormatFieldsNFe);
            Utility.SetGlobalGridProperties(gridFormatFieldsCTe);
            Utility.SetGlobalGridProperties(gridFormatFieldsCTeOS);
            Utility.SetGlobalGridProperties(gridFormatFieldsMDFe);
            // Runs after the global grid settings are applied, so the first load already uses
            // them.
            RefreshGrids();

            // Set after the shared settings, so these limits of one row scroll region per grid are
            // what the grids end up with.
            gridFormatFieldsNFe.DisplayLayout.MaxRowScrollRegions = 1;
            gridFormatFieldsCTe.DisplayLayout.MaxRowScrollRegions = 1;
            gridFormatFieldsCTeOS.DisplayLayout.MaxRowScrollRegions = 1;
            gridFormatFieldsMDFe.DisplayLayout.MaxRowScrollRegions = 1;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Método responsável por atualizar os grids de Formatadores.
        /// </summary>
        public void RefreshGrids()
        {
            // Each call reloads the full list and rebuilds all four tables; rows left from a
            // previous call are cleared first.
            var listFormatFields = _service.FindAllFormatFields();
            dtFormatFieldsNFe.Clear();
            dtFormatFieldsCTe.Clear();
            dtFormatFieldsCTeOS.Clear();
            dtFormatFieldsMDFe.Clear();

            foreach (var formatField in listFormatFields)
            {
                // A field whose Type matches none of the four cases, such as All, is added to no
                // table and is not shown.
                switch (formatField.Type)
                {
                        case FormatFieldsTypeEnum.NFe:
                        dtFormatFieldsNFe.Rows.Add(new object[] { formatField.Id, formatField.Name});
                        break;
                        case FormatFieldsTypeEnum.CTe:
                        dtFormatFieldsCTe.Rows.Add(new object[] { formatField.Id, formatField.Name });
                        break;
                        case FormatFieldsTypeEnum.CTeOS:
                            dtFormatFieldsCTeOS.Rows.Add(new object[] { formatField.Id, formatField.Name });
                            break;
                        case FormatFieldsTypeEnum.MDFe:
                        dtFormatFieldsMDFe.Rows.Add(new object[] { formatField.Id, formatField.Name });
                        break;

                }

            }

            // Only sets groups to visible and never hides them, so repeated calls keep groups
            // shown. Every group starts hidden in the designer, so a type outside these cases
            // leaves the bar empty.
            switch (_type)
            {
                    case FormatFieldsTypeEnum.All:
                        expFormatFields.Groups["NFe"].Visible = true;
                    expFormatFields.Groups["CTe"].Visible = true;
                    expFormatFields.Groups["CTeOS"].Visible = true;
                    expFormatFields.Groups["MDFe"].Visible = true;
                        break;
                    case FormatFieldsTypeEnum.NFe:
                    expFormatFields.Groups["NFe"].Visible = true;
                    break;
                    case FormatFieldsTypeEnum.CTe:
                    expFormatFields.Groups["CTe"].Visible = true;
                    break;
                    case FormatFieldsTypeEnum.CTeOS:
                        expFormatFields.Groups["CTeOS"].Visible = true;
                        break;
                    case FormatFieldsTypeEnum.MDFe:
                    expFormatFields.Groups["MDFe"].Visible = true;
                    break;
            }

        }

        /// <summary>
        /// Método responsável por adicionar o evento de mudança de seleção da Grid.
        /// </summary>
        /// <param name="handler">Delegate do evento.</param>
        public void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // Subscribes the same delegate to all four grids; calling this twice makes the handler
            // run twice per selection change.
            gridFormatFieldsNFe.AfterSelectChange += handler;
            gridFormatFieldsCTe.AfterSelectChange += handler;
            gridFormatFieldsCTeOS.AfterSelectChange += handler;
            gridFormatFieldsMDFe.AfterSelectChange += handler;
        }

        /// <summary>
        /// Método responsával por adicionar o evento de click duplo no Grid.
        /// </summary>
        /// <param name="handler">Delegate do evento.</param>
        public void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            // These handlers are added after the designer's own double-click handlers, so they run
            // after the edit dialog has closed.
            gridFormatFieldsNFe.MouseDoubleClick += handler;
            gridFormatFieldsCTe.MouseDoubleClick += handler;
            gridFormatFieldsCTeOS.MouseDoubleClick += handler;
            gridFormatFieldsMDFe.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Método responsável por retornar o formatador da Grid que foi selecionada.
        /// </summary>
        /// <returns></returns>
        public FormatFields SelectedFormatFieldsCollection()
        {
            // Needs a selected group, because TypeSelected reads SelectedGroup.Tag.
            var type = TypeSelected();
            ArrayList selectedItems = null;
            // If the parsed Tag matches none of the cases, selectedItems stays null and the method
            // returns null.
            switch (type)
            {
                case FormatFieldsTypeEnum.NFe:
                    selectedItems = Utility.RowsSelecteds(gridFormatFieldsNFe);
                    break;
                case FormatFieldsTypeEnum.CTe:
                    selectedItems = Utility.RowsSelecteds(gridFormatFieldsCTe);
                    break;
                case FormatFieldsTypeEnum.MDFe:
                    selectedItems = Utility.RowsSelecteds(gridFormatFieldsMDFe);
                    break;
                case FormatFieldsTypeEnum.CTeOS:
                    selectedItems = Utility.RowsSelecteds(gridFormatFieldsCTeOS);
                    break;
            }

            // With no row selected, callers get null instead of an exception.
            if (selectedItems == null || selectedItems.Count == 0) return null;

            // Only the first selected row is used. The ID column holds long values, so an ID above
            // Int32.MaxValue makes Convert.ToInt32 throw. For example, a row with ID 42 leads to
            // FindFormatFieldsById(42).
            var id = Convert.ToInt32((((UltraGridRow)(selectedItems[0]))).Cells["ID"].Value);
            var formatField = _service.FindFormatFieldsById(id);
            return formatField;

        }

        #endregion

        #region Control Events

        /// <summary>
        /// Método interceptador de Duplo click no Grid, chama o dialog de alteração dos dados do Formatador.
        /// </summary>
        /// <param name="sender">Objeto de quem invoco o método.</param>
        /// <param name="e">Parâmetros do evento.</param>
        private void gridFormatFieldsNFe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // When the control is hosted outside MainForm, a double-click does nothing here.
            if (ParentForm is MainForm)
            {
                // Reads the grid of the selected group, not the sender, so the group and the
                // clicked grid have to agree.
                var formatField = SelectedFormatFieldsCollection();
                if (formatField == null) return;
                var dialog = new FormatFieldsDialog {FormatFieldsCollection = formatField};
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Saves the same instance that was handed to the dialog, so only edits made on
                    // that object are stored. RefreshGrids then reloads every table.
                    _service.UpdateFormatFields(formatField);
                    RefreshGrids();
                }
            }
        }

        /// <summary>
        /// Método interceptador de Duplo click no Grid, chama o dialog de alteração dos dados do Formatador.
        /// </summary>
        /// <param name="sender">Objeto de quem invoco o método.</param>
        /// <param name="e">Parâmetros do evento.</param>
        private void gridFormatFieldsCTe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same flow as the NFe handler: guard on MainForm, fetch the selection, edit, save,
            // then reload.
            if (ParentForm is MainForm)
            {
                var formatField = SelectedFormatFieldsCollection();
                if (formatField == null) return;
                var dialog = new FormatFieldsDialog { FormatFieldsCollection = formatField };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _service.UpdateFormatFields(formatField);
                    RefreshGrids();
                }
            }
        }

        /// <summary>
        /// Método interceptador do Click duplo no Grid, chama o dialog de alteração dos dados do Formatador.
        /// </summary>
        /// <param name="sender">Objeto de quem invoco o método.</param>
        /// <param name="e">Parâmetros do evento.</param>
        private void gridFormatFieldsMDFe_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same flow as the NFe handler; the MDFe grid is read only if the selected group's Tag
            // maps to MDFe.
            if (ParentForm is MainForm)
            {
                var formatField = SelectedFormatFieldsCollection();
                if (formatField == null) return;
                var dialog = new FormatFieldsDialog { FormatFieldsCollection = formatField };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _service.UpdateFormatFields(formatField);
                    RefreshGrids();
                }
            }
        }

        /// <summary>
        /// Método para retornar o tipo do formatador selecionado no filtro.
        /// </summary>
        /// <returns></returns>
        public FormatFieldsTypeEnum TypeSelected()
        {
            // The Tag, which is a short or a string in the designer, is turned into text and
            // parsed as the enum's integer value. A Tag that is not numeric throws
            // FormatException, and a null SelectedGroup throws before parsing.
            return (FormatFieldsTypeEnum)Int32.Parse(expFormatFields.SelectedGroup.Tag.ToString());
        }
        #endregion

        /// <summary>
        /// Fires when the control is shown and when it is hidden, and each time selects the group
        /// that matches _type. At most one of these checks matches; with All, the bar keeps its
        /// current selection.
        /// </summary>
        private void FormatFieldsControl_VisibleChanged(object sender, EventArgs e)
        {
            if (_type == FormatFieldsTypeEnum.NFe)
            {
                expFormatFields.SelectedGroup = expFormatFields.Groups["NFe"];
            }
            if (_type == FormatFieldsTypeEnum.CTe)
            {
                expFormatFields.SelectedGroup = expFormatFields.Groups["CTe"];
            }
            if (_type == FormatFieldsTypeEnum.CTeOS)
            {
                expFormatFields.SelectedGroup = expFormatFields.Groups["CTeOS"];
            }
            if (_type == FormatFieldsTypeEnum.MDFe)
            {
                expFormatFields.SelectedGroup = expFormatFields.Groups["MDFe"];
            }
        }

        /// <summary>
        /// Same edit flow as the other grids, used for the CTe OS group.
        /// </summary>
        private void gridFormatFieldsCTeOS_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ParentForm is MainForm)
            {
                var formatField = SelectedFormatFieldsCollection();
                if (formatField == null) return;
                var dialog = new FormatFieldsDialog { FormatFieldsCollection = formatField };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _service.UpdateFormatFields(formatField);
                    RefreshGrids();
                }
            }
        }
    }
}
