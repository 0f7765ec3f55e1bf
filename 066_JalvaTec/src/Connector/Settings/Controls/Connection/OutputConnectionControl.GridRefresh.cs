/*
 * Builds and refreshes the data behind the output-connection grids on this settings control. Each
 * refresh method first loads its connection list or DataSet from `_service` only when the cached
 * copy is empty or a reload is forced. It then rebuilds or binds the grid's data source and
 * applies the shared grid styling last. The three electronic-document grids (NF-e, CT-e, MDF-e)
 * use a two-table master/detail DataSet: one "forms" row per connection and one "webservices" row
 * per web-service endpoint, linked by id. After an add or edit, those grids are patched in place
 * for the single affected connection rather than rebuilt. Password values in cold connection
 * strings are masked with asterisks before they reach the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Status;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Connector.Settings.Controls.CrudPopup;
using JalvaTec.Connector.Settings.Messages;
using JalvaTec.Connector.Settings.Components;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.LicenseManager.VO.FileType;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class OutputConnectionControl : UserControl
    {
        #region metodos creation Grid NFE

        /// <summary>
        /// Builds a fresh `cteDataset` from the cached CT-e connections, keeping only those whose
        /// name contains `filterName` ignoring case. An empty filter keeps every connection. Each
        /// kept connection yields one master row and exactly eight detail rows, the same eight that
        /// the incremental `RefreshCteConnection(cte, updating)` re-adds.
        /// </summary>
        private void CreateCteDataset(string filterName)
        {
            // The service is queried only while the cache is empty, so a later call with a
            // different filter reuses the already loaded list.
            if (_cteConnections.Count <= 0)
            {
                _cteConnections = _service.GetAllCteConnections();
            }

            cteDataset = new DataSet();

            //CTE
            var cteDt = cteDataset.Tables.Add("forms");
            // The table names "forms" and "webservices" are looked up by string in the incremental
            // refresh methods, so renaming them here breaks those lookups.
            var cteDataDt = cteDataset.Tables.Add("webservices");

            //create colunas na cteDataset
            CreateNfeColumns(cteDt, cteDataDt);

            //cria relacionamento entre tabelas
            var cteRelation = new DataRelation("cterelation", cteDt.Columns["id"], cteDataDt.Columns["id"], false);
            cteDataset.Relations.Add(cteRelation);

            // Each detail row is (id, description, webservice address, header version), in the
            // column order set by `CreateNfeColumns`.
            foreach (var cte in _cteConnections)
            {
                //cencial busca texto digitado
                if (string.IsNullOrEmpty(filterName) || cte.name.ToLower().Contains(filterName.ToLower()))
                {
                    //cte
                    cteDt.Rows.Add(cte.id, cte.name);
                    cteDataDt.Rows.Add(cte.id, "Recepção", cte.cteReceipt, cte.CabReceipt);
                    cteDataDt.Rows.Add(cte.id, "Retorno", cte.cteRegress, cte.CabRegress);
                    cteDataDt.Rows.Add(cte.id, "Consulta", cte.cteConsultation, cte.CabConsultation);
                    cteDataDt.Rows.Add(cte.id, "Inutilização", cte.cteNullify, cte.CabNullify);
                    cteDataDt.Rows.Add(cte.id, "Status", cte.cteStatus, cte.CabStatus);
                    cteDataDt.Rows.Add(cte.id, "QRCode", cte.cteQrcode, cte.CabQrcode);
                    cteDataDt.Rows.Add(cte.id, "Recepção Eventos", cte.cteReceiptEvents, cte.CabReceiptEvents);
                    cteDataDt.Rows.Add(cte.id, "Recepção EPEC", cte.CteReceiptEpec, cte.CabReceiptEpec);
                }
            }
        }

        /// <summary>
        /// Defines the shared master/detail schema. The master table gets int "id" and string
        /// "name". The detail table gets int "id", then string "description", "webservice" and
        /// "version". Values passed to `Rows.Add` elsewhere are positional and must follow this
        /// order.
        /// </summary>
        private void CreateNfeColumns(DataTable master, DataTable detail)
        {
            // Master and detail each need their own `DataColumn`, because a column object can
            // belong to only one table.
            var masterIdColumn = CreateColumn("id", Type.GetType("System.Int32"));
            var detailIdColumn = CreateColumn("id", Type.GetType("System.Int32"));
            var masterNameColumn = CreateColumn("name", Type.GetType("System.String"));
            var detailDescriptionColumn = CreateColumn("description", Type.GetType("System.String"));
            var detailWebserviceColumn = CreateColumn("webservice", Type.GetType("System.String"));
            var detailVersionColumn = CreateColumn("version", Type.GetType("System.String"));

            //add columns
            master.Columns.Add(masterIdColumn);
            master.Columns.Add(masterNameColumn);
            detail.Columns.Add(detailIdColumn);
            detail.Columns.Add(detailDescriptionColumn);
            detail.Columns.Add(detailWebserviceColumn);
            detail.Columns.Add(detailVersionColumn);
        }

        /// <summary>
        /// `Caption` equals the column name here, so readable headers come from the layout methods
        /// instead.
        /// </summary>
        private DataColumn CreateColumn(string name, Type type)
        {
            return new DataColumn(name) { ColumnName = name, Caption = name, DataType = type };
        }

        #endregion

        #region Actions

        /// <summary>
        /// The forms layout runs after its refresh because the grid's band columns exist only once
        /// the data source has been bound. The NF-e, CT-e and MDF-e refreshes rebind whatever
        /// datasets already exist, so those datasets must be built before this is called.
        /// </summary>
        internal void RefreshAll()
        {
            RefreshNfeConnection();
            RefreshCteConnection();
            RefreshMdfeConnection();
            RefreshFormsConnection();
            LayoutFormsConnection();
            RefreshColdConnection();
            RefreshDPSConnection();
            RefreshFPSConnection();
            RefreshWayConnection();
            RefreshFileConnection();
            RefreshDatabaseConnection();
        }

        /// <summary>
        /// Copies id and name from the cached file-connection DataSet into the designer table
        /// "tbFileConnection" as strings, replacing its rows. Pass `forceRefresh` to reload from
        /// the service after a change.
        /// </summary>
        public void RefreshFileConnection(bool forceRefresh = false)
        {
            // A DataSet with no tables is treated as "not loaded yet"; a loaded set whose first
            // table has no rows is kept and not re-queried.
            if (_fileConnection.Tables.Count <= 0 || forceRefresh)
                _fileConnection = _service.FindAllFileOutputConnections();

            dsConnections.Tables["tbFileConnection"].Rows.Clear();
            foreach (DataRow row in _fileConnection.Tables[0].Rows)
            {
                dsConnections.Tables["tbFileConnection"].Rows.Add(row["id"].ToString(), row["name"].ToString());
            }
            fileGrid.DataBind();
            Utility.SetGlobalGridProperties(fileGrid);
        }

        /// <summary>
        /// Same pattern as the file refresh, with a third column "tablename" copied into
        /// "tbDatabaseConnection".
        /// </summary>
        public void RefreshDatabaseConnection(bool forceRefresh = false)
        {
            if (_databaseConnection.Tables.Count <= 0 || forceRefresh)
                _databaseConnection = _service.FindAllDatabaseOutputConnections();

            dsConnections.Tables["tbDatabaseConnection"].Rows.Clear();
            foreach (DataRow row in _databaseConnection.Tables[0].Rows)
            {
                dsConnections.Tables["tbDatabaseConnection"].Rows.Add(row["id"].ToString(), row["name"].ToString(), row["tablename"].ToString());
            }

            Utility.SetGlobalGridProperties(databaseGrid);
        }

        /// <summary>
        /// Way connections are cached as a list, so "not loaded" means an empty list. When no way
        /// connections exist at all, the service is queried again on each call.
        /// </summary>
        public void RefreshWayConnection(bool forceRefresh = false)
        {
            if (_wayConnection.Count <= 0 || forceRefresh)
                _wayConnection = _service.FindAllWayConnections();

            var dt = dsConnections.Tables["tbwayconnection"];
            // `DataTable.Clear` removes every row but keeps the schema, so the rows added below
            // always match the designer columns.
            dt.Clear();
            foreach (var connection in _wayConnection)
            {
                dt.Rows.Add(connection.id, connection.name);
            }
            wayGrid.DataBind();
            Utility.SetGlobalGridProperties(wayGrid);
        }

        /// <summary>
        /// Rebuilds `tbColdConnection` from the cached cold connections and applies two filters.
        /// The first keeps names that contain the text in `txtFilterRegistersCold`, ignoring case.
        /// The second, when `_OnlyColdCompiledConnection` is set, keeps only rows whose "compiled"
        /// value reads "1".
        /// </summary>
        public void RefreshColdConnection(bool forceRefresh = false)
        {
            if (_coldConnections.Tables.Count <= 0 || forceRefresh)
                _coldConnections = _service.FindAllColdConnections();

            tbColdConnection.Rows.Clear();

            //aplica o filtro digitado pelo usuário
            foreach (DataRow row in _coldConnections.Tables[0].Rows)
            {
                var name = row["name"].ToString();

                if (string.IsNullOrEmpty(txtFilterRegistersCold.Text) ||
                    name.ToLower().Contains(txtFilterRegistersCold.Text.ToLower()))
                {

                    // The two `Rows.Add` calls below differ only in the compiled check, and both
                    // pass values by position. The order is id, masked connection string,
                    // web-service address, form id, table name, compiled, metadata file, provider
                    // kind, name, and it must match the columns of `tbColdConnection`.
                    if (_OnlyColdCompiledConnection)
                    {
                        if (row["compiled"].ToString().Equals("1"))
                        {
                            // The connection string goes through `MaskPassword`, so the grid shows
                            // for example "Password=***" in place of the stored value.
                            tbColdConnection.Rows.Add(
                                row["id"].ToString(),
                                MaskPassword(row["databaseconnection"].ToString()),
                                row["webserviceaddress"],
                                row["formid"].ToString(),
                                row["tablename"].ToString(),
                                row["compiled"].ToString(),
                                row["metadatafile"].ToString(),
                                row["providerkind"].ToString(),
                                name
                                );
                        }
                    }
                    else
                    {
                        tbColdConnection.Rows.Add(
                            row["id"].ToString(),
                            MaskPassword(row["databaseconnection"].ToString()),
                            row["webserviceaddress"],
                            row["formid"].ToString(),
                            row["tablename"].ToString(),
                            row["compiled"].ToString(),
                            row["metadatafile"].ToString(),
                            row["providerkind"].ToString(),
                            name
                            );
                    }

                }
            }
            Utility.SetGlobalGridProperties(coldGrid);
        }

        /// <summary>
        /// Binds the cached DPS DataSet to the grid as is, with no copying or filtering; a forced
        /// refresh swaps in the newly loaded DataSet.
        /// </summary>
        public void RefreshDPSConnection(bool forceRefresh = false)
        {
            if (_dpsConnection.Tables.Count <= 0 || forceRefresh)
                _dpsConnection = _service.FindAllDPSConnections();

            dpsGrid.DataSource = _dpsConnection;

            dpsGrid.DataBind();
            Utility.SetGlobalGridProperties(dpsGrid);
        }

        /// <summary>
        /// Same direct binding as the DPS refresh, for FPS connections.
        /// </summary>
        public void RefreshFPSConnection(bool forceRefresh = false)
        {
            if (_fpsConnection.Tables.Count <= 0 || forceRefresh)
                _fpsConnection = _service.FindAllFPSConnections();

            fpsGrid.DataSource = _fpsConnection;

            fpsGrid.DataBind();
            Utility.SetGlobalGridProperties(fpsGrid);
        }

        /// <summary>
        /// Shows the cached forms connections filtered by the text in `txtFilterRegistersForms`,
        /// ignoring case. The cache stays intact while a separate copy, `formsDataset`, holds only
        /// the matching rows.
        /// </summary>
        internal void RefreshFormsConnection(bool forceRefresh = false)
        {
            if (_formsConnections.Tables.Count <= 0 || forceRefresh)
                _formsConnections = _service.FindAllFormsConnections();

            if (formsDataset == null)
            {
                // `Clone` copies the schema only, so `formsDataset` starts empty and is created
                // once, then reused on later calls.
                formsDataset = _formsConnections.Clone();
            }

            formsDataset.Tables[0].Clear();

            //aplica o filtro digitado pelo usuário
            foreach (DataRow row in _formsConnections.Tables[0].Rows)
            {
                var name = (string)row["name"];

                if (string.IsNullOrEmpty(txtFilterRegistersForms.Text) ||
                    name.ToLower().Contains(txtFilterRegistersForms.Text.ToLower()))
                {
                    // A `DataRow` can belong to only one table, so a new row is created in the
                    // target table and filled from the source row's `ItemArray` instead of adding
                    // the cached row itself.
                    var newRow = formsDataset.Tables[0].NewRow();
                    newRow.ItemArray = row.ItemArray;
                    formsDataset.Tables[0].Rows.Add(newRow);
                }
            }

            formsGrid.DataSource = formsDataset;
            formsGrid.DataBind();
            Utility.SetGlobalGridProperties(formsGrid);
        }

        /// <summary>
        /// Rebinds the existing `cteDataset` and reapplies the column layout, which the layout
        /// method reads from the bound bands. `CreateCteDataset` must have run first so the dataset
        /// and its "forms"/"webservices" tables exist.
        /// </summary>
        internal void RefreshCteConnection()
        {
            cteGrid.DataSource = cteDataset;
            cteGrid.DataBind();
            LayoutCteGrid();

            Utility.SetGlobalGridProperties(cteGrid);
        }

        /// <summary>
        /// Patches `cteDataset` for one connection after a save instead of rebuilding it. When
        /// `updating` is true, the master row is renamed and all the connection's detail rows are
        /// removed. Otherwise a new master row is added. In both cases the eight detail rows are
        /// then added with the current values, so an edit never leaves stale or duplicate
        /// endpoints.
        /// </summary>
        internal void RefreshCteConnection(CteConnectionVO cte, bool updating)
        {
            var masterTable = cteDataset.Tables["forms"];
            var detailTable = cteDataset.Tables["webservices"];

            // The `BeginInit`/`EndInit` pair brackets the batch of row changes. The `finally`
            // block ensures both tables leave that state even if an add throws, closing them in
            // reverse order of opening.
            masterTable.BeginInit();
            detailTable.BeginInit();

            try
            {
                if (updating)
                {
                    UpdateTableCteRow(cte, masterTable);
                    DeleteTableRow(cte, detailTable);
                }
                else
                {
                    masterTable.Rows.Add(cte.id, cte.name);
                }

                detailTable.Rows.Add(cte.id, "Recepção", cte.cteReceipt, cte.CabReceipt);
                detailTable.Rows.Add(cte.id, "Retorno", cte.cteRegress, cte.CabRegress);
                detailTable.Rows.Add(cte.id, "Consulta", cte.cteConsultation, cte.CabConsultation);
                detailTable.Rows.Add(cte.id, "Inutilização", cte.cteNullify, cte.CabNullify);
                detailTable.Rows.Add(cte.id, "Status", cte.cteStatus, cte.CabStatus);
                detailTable.Rows.Add(cte.id, "QRCode", cte.cteQrcode, cte.CabQrcode);
                detailTable.Rows.Add(cte.id, "Recepção Eventos", cte.cteReceiptEvents, cte.CabReceiptEvents);
                detailTable.Rows.Add(cte.id, "Recepção EPEC", cte.CteReceiptEpec, cte.CabReceiptEpec);
            }
            finally
            {
                detailTable.EndInit();
                masterTable.EndInit();
            }

            // Only the detail table's changes are accepted, which marks the newly added endpoint
            // rows as unchanged. Master-table row states are left as they are.
            detailTable.AcceptChanges();
            cteGrid.DataBind();
            Utility.SetGlobalGridProperties(cteGrid);
        }

        /// <summary>
        /// Same as the CT-e rebind, for the MDF-e dataset.
        /// </summary>
        internal void RefreshMdfeConnection()
        {
            mdfeGrid.DataSource = mdfeDataset;
            mdfeGrid.DataBind();
            LayoutMdfeGrid();

            Utility.SetGlobalGridProperties(mdfeGrid);
        }

        /// <summary>
        /// Same add-or-replace flow as the CT-e overload. It has its own set of eight MDF-e
        /// endpoints, including "Consulta de Docs. não Encerrados" and "Consulta DF-e", in place of
        /// the CT-e ones.
        /// </summary>
        internal void RefreshMdfeConnection(MdfeConnectionVO mdfe, bool updating)
        {
            var masterTable = mdfeDataset.Tables["forms"];
            var detailTable = mdfeDataset.Tables["webservices"];

            masterTable.BeginInit();
            detailTable.BeginInit();

            try
            {
                if (updating)
                {
                    UpdateTableMdfeRow(mdfe, masterTable);
                    DeleteTableRow(mdfe, detailTable);
                }
                else
                {
                    masterTable.Rows.Add(mdfe.id, mdfe.name);
                }

                detailTable.Rows.Add(mdfe.id, "Recepção", mdfe.MdfeReceipt, mdfe.CabReceipt);
                detailTable.Rows.Add(mdfe.id, "Retorno", mdfe.MdfeRegress, mdfe.CabRegress);
                detailTable.Rows.Add(mdfe.id, "Consulta", mdfe.MdfeConsultation, mdfe.CabConsultation);
                detailTable.Rows.Add(mdfe.id, "Status", mdfe.MdfeStatus, mdfe.CabStatus);
                detailTable.Rows.Add(mdfe.id, "QRCode", mdfe.MdfeQrcode, mdfe.CabQrcode);
                detailTable.Rows.Add(mdfe.id, "Recepção de Eventos", mdfe.MdfeEvent, mdfe.CabEvents);
                detailTable.Rows.Add(mdfe.id, "Consulta de Docs. não Encerrados", mdfe.MdfeConsultNotClosed, mdfe.CabConsultNotClosed);
                detailTable.Rows.Add(mdfe.id, "Consulta DF-e", mdfe.MdfeConsultDFe, mdfe.CabConsultDFe);
            }
            finally
            {
                detailTable.EndInit();
                masterTable.EndInit();
            }

            detailTable.AcceptChanges();
            mdfeGrid.DataBind();
            Utility.SetGlobalGridProperties(mdfeGrid);
        }

        /// <summary>
        /// Same as the other rebinds, plus an explicit `Refresh` of the grid before the layout is
        /// applied.
        /// </summary>
        internal void RefreshNfeConnection()
        {
            nfeGrid.DataSource = nfeDataset;
            nfeGrid.DataBind();
            nfeGrid.Refresh();
            LayoutNfeGrid();

            Utility.SetGlobalGridProperties(nfeGrid);
        }

        /// <summary>
        /// Same add-or-replace flow for NF-e. Every connection gets eight endpoint rows, and two
        /// checkout-register rows are added only for the PE state. An NF-e connection therefore has
        /// either 8 or 10 detail rows, and deleting by id removes whichever set exists.
        /// </summary>
        internal void RefreshNfeConnection(NfeConnectionVO nfe, bool updating)
        {
            var masterTable = nfeDataset.Tables["forms"];
            var detailTable = nfeDataset.Tables["webservices"];

            masterTable.BeginInit();
            detailTable.BeginInit();

            try
            {
                if (updating)
                {
                    UpdateTableNfeRow(nfe, masterTable);
                    DeleteTableRow(nfe, detailTable);
                }
                else
                {
                    masterTable.Rows.Add(nfe.id, nfe.name);
                }

                detailTable.Rows.Add(nfe.id, "Recepção", nfe.nfeReceipt, nfe.CabReceipt);
                detailTable.Rows.Add(nfe.id, "Retorno", nfe.nfeRegress, nfe.CabRegress);
                detailTable.Rows.Add(nfe.id, "Consulta", nfe.nfeConsultation, nfe.CabConsultation);
                detailTable.Rows.Add(nfe.id, "Inutilização", nfe.nfeNullify, nfe.CabNullify);
                detailTable.Rows.Add(nfe.id, "Status", nfe.nfeStatus, nfe.CabStatus);
                detailTable.Rows.Add(nfe.id, "Recepção de Eventos", nfe.NFeEvents, nfe.CabEvents);
                detailTable.Rows.Add(nfe.id, "Consulta Cadastro", nfe.NfeRegisterConsult, nfe.CabRegisterConsult);
                detailTable.Rows.Add(nfe.id, "Consulta DF-e", nfe.NFeDFeConsultation, nfe.CabDFeConsultation);

                //somente para PE
                if (nfe.uf == (int)JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum.PE)
                {
                    detailTable.Rows.Add(nfe.id, "Registro de saída", nfe.NFeCheckout, nfe.CabCheckout);
                    detailTable.Rows.Add(nfe.id, "Cancelamento do Registro de saída", nfe.NFeCancelCheckout, nfe.CabCancelCheckout);
                }

            }
            finally
            {
                detailTable.EndInit();
                masterTable.EndInit();
            }

            detailTable.AcceptChanges();
            nfeGrid.DataBind();
            Utility.SetGlobalGridProperties(nfeGrid);
        }
        #endregion

        #region Layout

        /// <summary>
        /// Band 0 is the master "forms" table and band 1 is the "webservices" detail reached
        /// through the relation. Every listed column is made read-only, and clicking a cell selects
        /// its row. The detail id is hidden because it repeats the parent's id.
        /// </summary>
        private void LayoutNfeGrid()
        {
            // Looking up columns by name throws if the grid has not been bound to a dataset with
            // these columns, so this runs only after `DataBind`.
            UltraGridColumn masterIdColumn = nfeGrid.DisplayLayout.Bands[0].Columns["id"];
            masterIdColumn.CellClickAction = CellClickAction.RowSelect;
            masterIdColumn.CellActivation = Activation.NoEdit;
            UltraGridColumn masterNameColumn = nfeGrid.DisplayLayout.Bands[0].Columns["name"];
            masterNameColumn.CellClickAction = CellClickAction.RowSelect;
            masterNameColumn.CellActivation = Activation.NoEdit;

            nfeGrid.DisplayLayout.Bands[1].Columns["id"].Hidden = true;

            UltraGridColumn detailDescriptionColumn = nfeGrid.DisplayLayout.Bands[1].Columns["description"];
            detailDescriptionColumn.Header.Caption = "Descrição";
            detailDescriptionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellClickAction = CellClickAction.RowSelect;
            detailDescriptionColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailWebserviceColumn = nfeGrid.DisplayLayout.Bands[1].Columns["webservice"];
            detailWebserviceColumn.Header.Caption = "Web Service";
            detailWebserviceColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellClickAction = CellClickAction.RowSelect;
            detailWebserviceColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailVersionColumn = nfeGrid.DisplayLayout.Bands[1].Columns["version"];
            detailVersionColumn.Header.Caption = "Versão cabeçalho";
            detailVersionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellClickAction = CellClickAction.RowSelect;
            detailVersionColumn.CellActivation = Activation.NoEdit;
        }

        /// <summary>
        /// Same layout as the NF-e grid, applied to the CT-e grid; changes to header captions or
        /// behaviour must be kept in step across all three.
        /// </summary>
        private void LayoutCteGrid()
        {
            UltraGridColumn masterIdColumn = cteGrid.DisplayLayout.Bands[0].Columns["id"];
            masterIdColumn.CellClickAction = CellClickAction.RowSelect;
            masterIdColumn.CellActivation = Activation.NoEdit;
            UltraGridColumn masterNameColumn = cteGrid.DisplayLayout.Bands[0].Columns["name"];
            masterNameColumn.CellClickAction = CellClickAction.RowSelect;
            masterNameColumn.CellActivation = Activation.NoEdit;

            cteGrid.DisplayLayout.Bands[1].Columns["id"].Hidden = true;

            UltraGridColumn detailDescriptionColumn = cteGrid.DisplayLayout.Bands[1].Columns["description"];
            detailDescriptionColumn.Header.Caption = "Descrição";
            detailDescriptionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellClickAction = CellClickAction.RowSelect;
            detailDescriptionColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailWebserviceColumn = cteGrid.DisplayLayout.Bands[1].Columns["webservice"];
            detailWebserviceColumn.Header.Caption = "Web Service";
            detailWebserviceColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellClickAction = CellClickAction.RowSelect;
            detailWebserviceColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailVersionColumn = cteGrid.DisplayLayout.Bands[1].Columns["version"];
            detailVersionColumn.Header.Caption = "Versão cabeçalho";
            detailVersionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellClickAction = CellClickAction.RowSelect;
            detailVersionColumn.CellActivation = Activation.NoEdit;
        }

        /// <summary>
        /// Same layout again for the MDF-e grid.
        /// </summary>
        private void LayoutMdfeGrid()
        {
            UltraGridColumn masterIdColumn = mdfeGrid.DisplayLayout.Bands[0].Columns["id"];
            masterIdColumn.CellClickAction = CellClickAction.RowSelect;
            masterIdColumn.CellActivation = Activation.NoEdit;
            UltraGridColumn masterNameColumn = mdfeGrid.DisplayLayout.Bands[0].Columns["name"];
            masterNameColumn.CellClickAction = CellClickAction.RowSelect;
            masterNameColumn.CellActivation = Activation.NoEdit;

            mdfeGrid.DisplayLayout.Bands[1].Columns["id"].Hidden = true;

            UltraGridColumn detailDescriptionColumn = mdfeGrid.DisplayLayout.Bands[1].Columns["description"];
            detailDescriptionColumn.Header.Caption = "Descrição";
            detailDescriptionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailDescriptionColumn.CellClickAction = CellClickAction.RowSelect;
            detailDescriptionColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailWebserviceColumn = mdfeGrid.DisplayLayout.Bands[1].Columns["webservice"];
            detailWebserviceColumn.Header.Caption = "Web Service";
            detailWebserviceColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailWebserviceColumn.CellClickAction = CellClickAction.RowSelect;
            detailWebserviceColumn.CellActivation = Activation.NoEdit;

            UltraGridColumn detailVersionColumn = mdfeGrid.DisplayLayout.Bands[1].Columns["version"];
            detailVersionColumn.Header.Caption = "Versão cabeçalho";
            detailVersionColumn.Header.Appearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellAppearance.TextHAlign = HAlign.Center;
            detailVersionColumn.CellClickAction = CellClickAction.RowSelect;
            detailVersionColumn.CellActivation = Activation.NoEdit;
        }

        /// <summary>
        /// Makes every column of the forms grid read-only with row selection on click. The loop
        /// covers whatever columns the bound forms DataSet has.
        /// </summary>
        private void LayoutFormsConnection()
        {
            foreach (UltraGridColumn column in formsGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Replaces the value after "Password=" (found ignoring case) with one asterisk per
        /// character. The value ends at the next ';' or at the end of the string. Example:
        /// "Server=x;Password=abc;" finds "Password=" at 9, so `indexInit` is 18, `finalIndex` is
        /// 21, the password is "abc", and the result is "Server=x;Password=***;". An empty input
        /// returns an empty string.
        /// </summary>
        private string MaskPassword(string databaseConnection)
        {
            // Adding 9, the length of "Password=", makes `indexInit` point to the first character
            // of the value.
            var indexInit = 9 + databaseConnection.IndexOf("Password=", StringComparison.OrdinalIgnoreCase);
            // `Math.Min` keeps the search start within the string so `IndexOf` does not get an
            // out-of-range start index.
            var finalIndex = databaseConnection.IndexOf(";", Math.Min(indexInit, databaseConnection.Length));
            if (finalIndex < 0)
                finalIndex = databaseConnection.Length;
            var stringPassword = string.Empty;

            var password = string.IsNullOrEmpty(databaseConnection) ? string.Empty : databaseConnection.Substring(indexInit, finalIndex - indexInit);

            for (var i = 0; i < password.Length; i++)
            {
                stringPassword += "*";
            }

            // The key is read back from the original string so its casing matches. The `Replace`
            // below needs an exact, case-sensitive match, for example "password=" in lower case.
            var key = indexInit < 9 ? "Password=" : databaseConnection.Substring(indexInit - 9, 9);
            if (!string.IsNullOrEmpty(databaseConnection))
                return databaseConnection.Replace(key + password, key + stringPassword);
            else
                return string.Empty;
        }
        /// <summary>
        /// Renames the first master row whose id matches. When no row matches, nothing changes.
        /// </summary>
        private void UpdateTableNfeRow(NfeConnectionVO nfe, DataTable table)
        {
            // The id is joined into a `DataTable.Select` filter expression, a numeric comparison
            // against the int "id" column.
            var foundRow = table.Select("id = " + nfe.id);
            if (foundRow.Length > 0)
            {
                foundRow[0]["name"] = nfe.name;
            }
        }

        /// <summary>
        /// CT-e twin of the NF-e rename helper.
        /// </summary>
        private void UpdateTableCteRow(CteConnectionVO cte, DataTable table)
        {
            var foundRow = table.Select("id = " + cte.id);
            if (foundRow.Length > 0)
            {
                foundRow[0]["name"] = cte.name;
            }
        }

        /// <summary>
        /// MDF-e twin of the NF-e rename helper.
        /// </summary>
        private void UpdateTableMdfeRow(MdfeConnectionVO mdfe, DataTable table)
        {
            var foundRow = table.Select("id = " + mdfe.id);
            if (foundRow.Length > 0)
            {
                foundRow[0]["name"] = mdfe.name;
            }
        }

        /// <summary>
        /// Removes every detail row for the connection's id. `Select` returns a separate array, so
        /// removing rows from the table while looping over that array does not disturb the loop.
        /// With no matching rows the loop simply does nothing.
        /// </summary>
        private static void DeleteTableRow(NfeConnectionVO nfe, DataTable table)
        {
            var foundRows = table.Select("id = " + nfe.id);
            for (var i = 0; i < foundRows.Length; i++)
            {
                table.Rows.Remove(foundRows[i]);
            }
        }

        /// <summary>
        /// CT-e overload of the same removal; the CT-e VO type picks it at the call site.
        /// </summary>
        private static void DeleteTableRow(CteConnectionVO cte, DataTable table)
        {
            var foundRows = table.Select("id = " + cte.id);
            for (var i = 0; i < foundRows.Length; i++)
            {
                table.Rows.Remove(foundRows[i]);
            }
        }

        /// <summary>
        /// MDF-e overload of the same removal.
        /// </summary>
        private static void DeleteTableRow(MdfeConnectionVO mdfe, DataTable table)
        {
            var foundRows = table.Select("id = " + mdfe.id);
            for (var i = 0; i < foundRows.Length; i++)
            {
                table.Rows.Remove(foundRows[i]);
            }
        }
        #endregion
    }
}
