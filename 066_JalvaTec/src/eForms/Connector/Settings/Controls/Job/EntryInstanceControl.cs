/*
 * Loads every entry instance and its executors through the two services into two related tables,
 * which the grid shows as instance rows with executor child rows, and keeps a list of all executor
 * ids. The constructor builds the designer tables, then fills them through RefreshAll.
 * SelectedInstance turns the selected row, parent or child, into an instance fetched from the
 * service. A double-click opens an edit dialog for it, and Delete removes the selected row only
 * from the grid's data.
 */
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.Services.Business;
using Infragistics.Win.UltraWinGrid;
using System;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Componente que gerencia as instancias e seus executores.
    /// </summary>
    public partial class EntryInstanceControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Objeto de serviço de instâncias.
        /// </summary>
        private IEntryInstanceService _service;

        /// <summary>
        /// Objeto de serviço de executores de instâncias.
        /// </summary>
        private IEntryExecutorService _executorService;
        /// <summary>
        /// Indica quais os codigos das threads já utilizados por outras instâncias
        /// </summary>
        public List<int> UsedThreadIds { get { return _usedThreadIds; } }
        /// <summary>
        /// Filled by RefreshAll and exposed by reference, so the property and the dialog see the
        /// same live list.
        /// </summary>
        private readonly List<int> _usedThreadIds = new List<int>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public EntryInstanceControl()
        {
            InitializeComponent();
            // Both services come from the global factory and are cast to the interfaces this
            // control needs.
            _service = (IEntryInstanceService) JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryInstance);
            _executorService = (IEntryExecutorService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
            // Runs after InitializeComponent so the grid exists, and before RefreshAll loads data.
            JalvaTec.Connector.Settings.Util.Utility.SetGlobalGridProperties(instancesGrid);
            RefreshAll();            
        }

        /// <summary>
        /// Atualiza os dados do componente.
        /// </summary>
        public void RefreshAll()
        {
            // Cleared first so repeated refreshes do not pile up ids from earlier loads.
            _usedThreadIds.Clear();
            List<EntryInstanceVO> instances = _service.FindAllEntryInstances();
            // Child rows are cleared before their parents so no tbThread row is left pointing at a
            // removed tbInstance Id.
            tbThread.Clear();
            tbInstance.Clear();
            foreach (EntryInstanceVO instance in instances)
            {
                // One service call per instance, so the number of calls grows with the number of
                // instances.
                instance.EntryExecutors = _executorService.FindExecutorsByInstanceId(instance.Id);
                // The Id column gets ControlId, not Id, so ControlId is the key that grid rows and
                // the relation use.
                tbInstance.Rows.Add(new object[]{
                    instance.ControlId,
                    instance.Name,
                    instance.Registered?"Sim":"Não",
                    instance.EntryExecutors.Count
                });
                foreach (var executor in instance.EntryExecutors)
                {
                    // The back-reference supplies the child's InstanceId, which must equal the
                    // parent's ControlId for the InstancesRelation link to hold.
                    executor.EntryInstance = instance;                    
                    tbThread.Rows.Add(new object[]
                    {
                        executor.id,
                        executor.name,
                        executor.EntryInstance.ControlId
                    });
                    _usedThreadIds.Add(executor.id);
                }
            }
        }

        /// <summary>
        /// Busca instância a partir da linha selecionada.
        /// </summary>
        /// <returns>Instância selecionada</returns>
        internal EntryInstanceVO SelectedInstance()
        {
            // Returns null when no row is selected.
            if (instancesGrid.Selected.Rows.Count == 0)
                return null;

            UltraGridRow row = instancesGrid.Selected.Rows[0];
            // A selected executor row resolves to its parent instance row.
            if (row.ParentRow != null)
            {
                row = row.ParentRow;
            }
            long controlId = Convert.ToInt64(row.Cells["id"].Value);
            return _service.FindEntryInstanceByControlId(controlId);
        }

        /// <summary>
        /// Adiciona evento de mudança de item selecionado.
        /// </summary>
        /// <param name="handler">Evento invocado</param>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.instancesGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// Exclui instância selecionada.
        /// </summary>
        internal void Delete()
        {
            // The finally block always calls EndUpdate, even when no row is selected and Rows[0]
            // throws.
            instancesGrid.BeginUpdate();
            try
            {
                UltraGridRow row = instancesGrid.Selected.Rows[0];
                // The neighbour is picked before deletion. Deleting the last of three rows moves
                // selection to the second, and deleting the only row selects nothing.
                UltraGridRow next = row.GetSibling(SiblingRow.Next);
                if(next == null)
                {
                    next = row.GetSibling(SiblingRow.Previous);
                }

                // Deleting an instance row also deletes its executor rows through the cascade
                // foreign key. No service is called here.
                row.Delete(false);

                if(next != null)
                {
                    this.instancesGrid.ActiveRow = next;
                    this.instancesGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                instancesGrid.EndUpdate();
            }
        }


        /// <summary>
        /// Executa ação no Grid ao dar duplo clique em uma linha, na tela Disparos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void instancesGrid_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EntryInstanceVO instance = SelectedInstance();

            if (instance != null)
            {
                EntryInstanceDialog dialog = new EntryInstanceDialog();
                // The dialog receives the shared id list, which also holds this instance's own
                // executor ids.
                instance.EntryExecutors = _executorService.FindExecutorsByInstanceId(instance.Id);
                dialog.Instance = instance;
                dialog.UsedThreadIds = _usedThreadIds;
                // The grid reloads only when the dialog returns Cancel. Any other result leaves it
                // unchanged.
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                {
                    RefreshAll();
                } 
            }
        }            
    }
}
