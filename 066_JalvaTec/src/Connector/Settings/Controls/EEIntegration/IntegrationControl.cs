/*
 * Lists the configured integrations in two read-only grids, one for file-based ("default") and one
 * for database integrations, each placed in its own explorer-bar group. RefreshAll reads every
 * integration from the integration service once and copies id, name and a fixed type label into
 * the data table behind the matching grid. It then shows only the groups allowed by TypeDLLSell.
 * Selection is resolved through the selected group's key, and the chosen row's id is used to
 * reload the full integration from the service. Double-clicking a row opens an edit dialog, saves
 * the result through the service on OK and refreshes both grids.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    public partial class IntegrationControl : UserControl
    {
        /// <summary>
        /// Resolved from the factory in both constructors; RefreshAll, SelectedIntegration and the
        /// edit methods all call it.
        /// </summary>
        private IIntegrationService _service;

        /// <summary>
        ///     enum used to filter the visibles integrations
        /// </summary>
        public IntegrationType TypeDLLSell { get; set; } = IntegrationType.All;

        /// <summary>
        /// TypeDLLSell keeps its All default here, so both groups become visible; only this
        /// constructor limits each grid to one row scroll region.
        /// </summary>
        public IntegrationControl()
        {
            InitializeComponent();

            // Must be assigned before RefreshAll, which calls the service straight away.
            this._service = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);

            this.RefreshAll();

            defaultEEGrid.DisplayLayout.MaxRowScrollRegions = 1;
            databaseEEGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        ///     filter the section ti be showed
        /// </summary>
        public IntegrationControl(IntegrationType dll)
        {
            // Set before RefreshAll so the filter applies to the first load; the designer creates
            // both groups hidden, and only RefreshAll makes them visible.
            this.TypeDLLSell = dll;
            InitializeComponent();

            this._service = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);

            this.RefreshAll();
        }

        /// <summary>
        ///     retrieve the selected DLL type
        /// </summary>
        internal IntegrationType SelectedType()
        {
            // The designer gives the file group the Tag "0" and the database group the Tag "1";
            // the Tag text is parsed as an integer and cast to IntegrationType.
            return (IntegrationType)Int32.Parse(expEEIntegration.SelectedGroup.Tag.ToString());
        }

        /// <summary>
        ///     refresh the two grids that shows the integrations
        /// </summary>
        internal void RefreshAll()
        {
            List<AbstractIntegrationVO> allIntegrations = this._service.GetIntegrations();

            // Any TypeDLLSell value other than these three leaves both tables unchanged and both
            // groups hidden.
            switch (TypeDLLSell)
            {
                case IntegrationType.All:
                    this.RefreshDefaultIntegrations(allIntegrations);
                    this.RefreshDatabaseIntegrations(allIntegrations);

                    expEEIntegration.Groups["default"].Visible = true;
                    expEEIntegration.Groups["database"].Visible = true;
                    break;

                case IntegrationType.Default:
                    this.RefreshDefaultIntegrations(allIntegrations);

                    expEEIntegration.Groups["default"].Visible = true;
                    break;

                case IntegrationType.Database:
                    this.RefreshDatabaseIntegrations(allIntegrations);
                    expEEIntegration.Groups["database"].Visible = true;
                    break;
            }
        }

        /// <summary>
        ///     refresh the default integrations
        /// </summary>
        private void RefreshDefaultIntegrations(List<AbstractIntegrationVO> list)
        {
            // Cleared first so that a refresh after an edit does not duplicate rows; integrations
            // of any other type are skipped.
            this.dtDefault.Rows.Clear();
            foreach (AbstractIntegrationVO vo in list)
            {
                if (vo.Type == IntegrationType.Default)
                {
                    this.dtDefault.Rows.Add(new object[] { vo.Id, vo.Name, "Baseado em arquivo" });
                }
            }

            // Shared grid settings are reapplied after every reload.
            Utility.SetGlobalGridProperties(defaultEEGrid);
        }

        /// <summary>
        ///     refresh the databases integrations
        /// </summary>
        private void RefreshDatabaseIntegrations(List<AbstractIntegrationVO> list)
        {
            // Same clear-then-fill pattern as the default table, keeping only Database-typed
            // integrations.
            this.dtDatabase.Rows.Clear();
            foreach (AbstractIntegrationVO vo in list)
            {
                if (vo.Type == IntegrationType.Database)
                {
                    this.dtDatabase.Rows.Add(new object[] { vo.Id, vo.Name, "Baseado em base de dados" });
                }
            }

            Utility.SetGlobalGridProperties(databaseEEGrid);
        }

        /// <summary>
        ///     retrieve the integration selected in the grid
        /// </summary>
        internal AbstractIntegrationVO SelectedIntegration()
        {
            ArrayList selectedRow = null;

            // The group key chooses which grid to read; if the key is neither "default" nor
            // "database", selectedRow stays null and the method returns null.
            switch (expEEIntegration.SelectedGroup.Key)
            {
                case "default":
                    selectedRow = Utility.RowsSelecteds(defaultEEGrid);
                    break;

                case "database":
                    selectedRow = Utility.RowsSelecteds(databaseEEGrid);
                    break;
            }

            if (selectedRow == null || selectedRow.Count == 0)
            {
                return null;
            }

            // Only the first selected row is used; the default grid is also set in the designer to
            // allow single row selection only.
            UltraGridRow row = (UltraGridRow)selectedRow[0];
            if (row.Cells == null) return null;

            // Only the id is read from the grid, so the returned object comes fresh from the
            // service rather than from the grid's cached text.
            long idIntegration = Convert.ToInt64(row.Cells["id"].Value);


            return this._service.GetIntegration(idIntegration);
        }

        /// <summary>
        ///     listener to the selection change event
        /// </summary>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler args)
        {
            // The same handler is attached to both grids, so it fires whichever group is active.
            this.defaultEEGrid.AfterSelectChange += args;
            this.databaseEEGrid.AfterSelectChange += args;
        }

        /// <summary>
        ///     listener to the mouse double click event
        /// </summary>
        internal void AddMouseDoubleClickEvent(MouseEventHandler args)
        {
            this.defaultEEGrid.MouseDoubleClick += args;
            this.databaseEEGrid.MouseDoubleClick += args;
        }

        /// <summary>
        ///     mouse double click event handler
        /// </summary>
        private void defaultEEGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing on double-click happens only when the control is hosted in MainForm; other
            // hosts can react through AddMouseDoubleClickEvent instead.
            if (this.ParentForm is MainForm) this.EditDefaultIntegration();
        }

        /// <summary>
        ///     mouse double click event handler
        /// </summary>
        private void databaseEEGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm) this.EditDatabaseIntegration();
        }

        /// <summary>
        ///     show the integration edit form
        /// </summary>
        private void EditDatabaseIntegration()
        {
            AbstractIntegrationVO integration = this.SelectedIntegration();
            if (integration == null) return;

            IntegrationDatabaseDialog idg = new IntegrationDatabaseDialog();
            idg.Integration = integration;

            // Changes are sent to the service only on OK, and RefreshAll then reloads both grids
            // from the service.
            if (idg.ShowDialog(this) == DialogResult.OK)
            {
                this._service.UpdateIntegration(idg.Integration);
                this.RefreshAll();
            }
        }

        /// <summary>
        ///     show the default integration edit form
        /// </summary>
        private void EditDefaultIntegration()
        {
            AbstractIntegrationVO integration = this.SelectedIntegration();
            if (integration == null) return;

            IntegrationDefaultDialog form = new IntegrationDefaultDialog();
            form.Integration = integration;

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                this._service.UpdateIntegration(form.Integration);
                this.RefreshAll();
            }
        }

        /// <summary>
        /// When the control is limited to a single type, the matching group is selected every time
        /// visibility changes, so SelectedType and SelectedIntegration read that group; with All,
        /// the current selection is left alone.
        /// </summary>
        private void IntegrationControl_VisibleChanged(object sender, EventArgs e)
        {
            if (TypeDLLSell == IntegrationType.Default)
                expEEIntegration.SelectedGroup = expEEIntegration.Groups["default"];

            if (TypeDLLSell == IntegrationType.Database)
                expEEIntegration.SelectedGroup = expEEIntegration.Groups["database"];
        }
    }
}
