/*
 * Lists every mapper from the mapper service in a single-select grid bound to a DataSet, and lets
 * callers read, patch or remove the selected row. RefreshAll reloads the whole set and rebinds it.
 * SelectedMapper reads the id of the first selected row and fetches a fresh MapperVO from the
 * service. Select and Delete change only the grid, so callers update the service first.
 * Double-clicking a row runs the same edit flow as the tab's Edit action.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Mapper;
using System;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class MapperControl : UserControl
    {
        /// <summary>
        /// DataSet last returned by the service and used as the grid's data source; each RefreshAll
        /// replaces it.
        /// </summary>
        private DataSet _mapperDataset;
        private IMapperService _service;

        public MapperControl()
        {
            InitializeComponent();
            // The constructor calls RefreshAll right after this, so the factory must be able to
            // hand out the mapper service before the control is built.
            _service = (IMapperService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Mapper);
            RefreshAll();
            mapperGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            // The whole DataSet is fetched again and rebound, so rows the grid showed before are
            // replaced by the service's current data.
            _mapperDataset = _service.GetMappers(-1);
            this.mapperGrid.DataSource = _mapperDataset;
            this.mapperGrid.DataBind();
            Utility.SetGlobalGridProperties(this.mapperGrid);
        }

        /// <summary>
        /// Returns null when no row is selected or the row has no cells. Otherwise it loads the
        /// mapper by id from the service, so the result reflects stored data rather than the grid's
        /// cell text.
        /// </summary>
        internal MapperVO SelectedMapper()
        {
            var linhasSelecionadas = Utility.RowsSelecteds(this.mapperGrid);
            if (linhasSelecionadas.Count == 0)
            {
                return null;
            }
            var linha = (UltraGridRow)linhasSelecionadas[0];
            if (linha.Cells == null)
            {
                return null;
            }

            var id = Convert.ToInt32(linha.Cells["id"].Value);
            return _service.GetMapper(id);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.mapperGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.mapperGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Does not change the selection: it copies name and mapperData into the first selected
        /// row, so a row must be selected before it is called.
        /// </summary>
        internal void Select(MapperVO mapper)
        {
            // EndUpdate sits in finally so grid painting resumes even if a cell assignment throws.
            mapperGrid.BeginUpdate();
            try
            {
                var row = mapperGrid.Selected.Rows[0];
                row.Cells["name"].Value = mapper.name;
                row.Cells["mapperData"].Value = mapper.mapperData;
            }
            finally
            {
                this.mapperGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Removes only the grid row. The next row is preferred and the previous one is used when
        /// the deleted row was last. For example, deleting the third of three rows selects the
        /// second. If it was the only row, nothing is selected.
        /// </summary>
        internal void Delete()
        {
            mapperGrid.BeginUpdate();
            try
            {
                var row = mapperGrid.Selected.Rows[0];
                //Se for o ultimo da lista, procura o anterior.
                var other = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);
                row.Delete(false);
                if (other != null)
                {
                    this.mapperGrid.ActiveRow = other;
                    this.mapperGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                this.mapperGrid.EndUpdate();
            }
        }

        private void mapperGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (SelectedMapper() == null)
            {
                Utility.ShowMessageBox("Nenhum mapeador selecionado. Selecionar um mapeador antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            MapperDialog mapperDialog = new MapperDialog();
            // SelectedMapper is called again so the dialog edits its own instance loaded from the
            // service.
            mapperDialog.Mapper = SelectedMapper();
            if (mapperDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (mapperDialog.Mapper.PrinterName != string.Empty)
                {
                    Install instalconnectorSettings = new Install();
                    instalconnectorSettings.InstallPortMonitor(mapperDialog.Mapper.PrinterName, mapperDialog.Mapper.InputFilePath, mapperDialog.Mapper.mapperData, true, mapperDialog.bFlDbox);
                }

                _service.UpdateMapper(mapperDialog.Mapper);
                Select(mapperDialog.Mapper);
            }
        }
    }
}
