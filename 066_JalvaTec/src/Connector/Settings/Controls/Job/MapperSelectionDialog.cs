/*
 * Lists the mappers from the mapper service in a grid and hands the one the user picks back
 * through the Mapper property. The constructor gets the service from the connector's factory,
 * loads the grid and keeps Select disabled until a row is selected. Double-clicking the grid or
 * pressing Select reloads the chosen mapper by its id, sets the result to OK and disposes the
 * form. Callers can also attach their own grid handlers and write an edited name and mapper data
 * back into the selected row.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Mapper;

namespace JalvaTec.Connector.Settings.Controls.Job {
    public partial class MapperSelectionDialog : Form {
        private MapperVO _mapper;
        private System.Data.DataSet _mapperDataset;
        private IMapperService _service;

        public MapperSelectionDialog() {
            InitializeComponent();
            // The service must be set here because RefreshAll, called next, reads from it.
            _service = (IMapperService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Mapper);
            RefreshAll();
            btnSelect.Enabled = false;
        }

        public MapperVO Mapper {
            get { return _mapper; }
            set { _mapper = value; }
        }

        internal void RefreshAll() {
            _mapperDataset = _service.GetMappers(-1);
            mapperGrid.DataSource = _mapperDataset;
            mapperGrid.DataBind();
            Utility.SetGlobalGridProperties(mapperGrid);
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it takes the id cell of the first
        /// selected row and fetches a new mapper object from the service, rather than building one
        /// from the grid cells.
        /// </summary>
        internal MapperVO SelectedMapper() {
            ArrayList rows = Utility.RowsSelecteds(mapperGrid);
            if (rows.Count == 0) {
                return null;
            }
            int id = Convert.ToInt32(((UltraGridRow)rows[0]).Cells["id"].Value);
            return _service.GetMapper(id);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler) {
            mapperGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler) {
            mapperGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Expects a selected row. BeginUpdate and EndUpdate wrap the two writes, and finally runs
        /// EndUpdate even if the writes throw.
        /// </summary>
        internal void Select(MapperVO mapper) {
            mapperGrid.BeginUpdate();
            try {
                UltraGridRow row = mapperGrid.Selected.Rows[0];
                row.Cells["name"].Value = mapper.name;
                row.Cells["mapperData"].Value = mapper.mapperData;
            } finally {
                mapperGrid.EndUpdate();
            }
        }

        /// <summary>
        /// If no row is selected, Mapper becomes null but the result is still OK.
        /// </summary>
        private void mapperGrid_MouseDoubleClick(object sender, MouseEventArgs e) {
            _mapper = SelectedMapper();
            DialogResult = DialogResult.OK;
            Dispose();
        }

        private void btnSelect_Click(object sender, EventArgs e) {
            _mapper = SelectedMapper();
            DialogResult = DialogResult.OK;
            Dispose();
        }

        /// <summary>
        /// Select is enabled only while the first selected row is not null.
        /// </summary>
        private void mapperGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e) {
            try {
                if (mapperGrid.Selected.Rows[0] == null) {
                    btnSelect.Enabled = false;
                    return;
                }
                btnSelect.Enabled = true;
            } catch {
                btnSelect.Enabled = true;
            }
        }
    }
}
