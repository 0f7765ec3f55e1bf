/*
 * Shows the document layouts ("masks") for one database connection and collects pending changes to
 * them before writing them to the database. The grid shows two lists combined: layouts already
 * stored (_layoutList) and new ones not yet inserted (_newLayoutList). Stored layouts that were
 * edited wait in _updateLayoutList. Setting Connection fills the read-only fields, points the cold
 * service at that connection and loads the stored layouts. The toolbar handlers dereference
 * _connection, so Connection is expected to be set before they run. Adding, adding several files
 * and editing only change these in-memory lists. CompileMasks sends inserts and updates to the
 * service and then reloads from the database. Closing and refreshing ask the user first when
 * anything is still pending.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using log4net;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdMaskDialog : Form
    {

        #region Members

        /// <summary>
        /// Stays null until the Connection setter runs; every later database call reads its
        /// connection string and provider from here.
        /// </summary>
        private DataBaseConnectionVO _connection;
        /// <summary>
        /// The setter order matters: ConnectionData must be assigned before
        /// LoadMaskListFromDatabase, because that load goes through the service. A null value
        /// throws at the first property read.
        /// </summary>
        public DataBaseConnectionVO Connection
        {
            get { return _connection; }
            set
            {
                _connection = value;
                txtConnectionName.Text = _connection.Name;
                txtDBConnection.Text = _connection.ConnectionStringForVisualize;
                txtSGBD.Text = _connection.Provider.ToString();
                _coldService.ConnectionData = new ColdConnectionVO()
                {
                    databaseConnection = _connection.ConnectionString,
                    providerKind = _connection.Provider
                };
                LoadMaskListFromDatabase();
            }
        }

        /// <summary>
        /// Layouts as last returned by the service; each load replaces the whole list rather than
        /// merging into it.
        /// </summary>
        private List<DocumentLayoutVO> _layoutList = new List<DocumentLayoutVO>();
        /// <summary>
        /// Layouts added in this dialog but not yet inserted; they are listed in the grid after the
        /// stored ones.
        /// </summary>
        private List<DocumentLayoutVO> _newLayoutList = new List<DocumentLayoutVO>();
        /// <summary>
        /// Stored layouts edited in this dialog; CompileMasks sends these as updates rather than
        /// inserts.
        /// </summary>
        private List<DocumentLayoutVO> _updateLayoutList = new List<DocumentLayoutVO>();

        private ILog _log;

        /// <summary>
        /// Field initializers run before the constructor body, so the factory in
        /// ConnectorMain.Instance must be usable whenever this dialog is constructed.
        /// </summary>
        private IColdService _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);

        #endregion

        #region Constructor
        public ColdMaskDialog()
        {
            InitializeComponent();
            this._log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Método para buscar as máscaras no banco de dados.
        /// </summary>
        private void LoadMaskListFromDatabase()
        {
            // Unlike GetMaskListFromDataBase, this keeps the pending lists, so layouts already
            // added stay visible. If the retrieval throws, _layoutList keeps its previous
            // contents.
            try
            {
                _layoutList = _coldService.RetrieveDocumentLayoutList(false);
                LoadLayoutList();
            }
            catch (Exception ex)
            {
                Utility.ShowError("Um erro ocorreu ao carregar a lista de máscaras. Detalhes: " + ex.Message);
            }
        }

        /// <summary>
        /// Método que recarrega a lista de máscaras no grid.
        /// </summary>
        private void LoadLayoutList()
        {
            // Each rebind gets a fresh combined list with stored layouts first, then new ones; for
            // example, 3 stored plus 2 new gives 5 rows.
            List<DocumentLayoutVO> tempList = new List<DocumentLayoutVO>();
            tempList.AddRange(_layoutList);
            tempList.AddRange(_newLayoutList);
            maskGrid.DataSource = tempList;
            maskGrid.DataBind();
            // Reapplies the current filter text so it also covers the rows just bound.
            txtFilter_TextChanged(null, new EventArgs());
        }

        /// <summary>
        /// Recarrega a lista de máscaras do banco de dados.
        /// </summary>
        /// <param name="showFeedBackMessage">Mostrar mensagem de sucesso.</param>
        private void GetMaskListFromDataBase(bool showFeedBackMessage)
        {
            // Resets the service's connection data so the reload always uses the current
            // _connection.
            _coldService.ConnectionData = new ColdConnectionVO()
            {
                databaseConnection = _connection.ConnectionString,
                providerKind = _connection.Provider
            };
            try
            {
                _layoutList = _coldService.RetrieveDocumentLayoutList(false);
                // Throws away all pending additions and edits; btnRefreshMasks_Click asks the user
                // before calling this when any exist.
                _newLayoutList.Clear();
                _updateLayoutList.Clear();
                LoadLayoutList();

                if (showFeedBackMessage)
                {
                    JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Máscara(s) recarregada(s) com sucesso.");
                }

            }
            catch (Exception ex)
            {
                Utility.ShowError("Não foi possível obter a lista de máscaras.\nDetalhes: " + ex.Message);
            }

            // Runs even after a failed retrieval, selecting the first row only when no row is
            // selected yet.
            if (maskGrid.Rows.Count > 0 && maskGrid.Selected.Rows.Count == 0)
            {
                maskGrid.Selected.Rows.Add(maskGrid.Rows[0]);
            }
        }

        /// <summary>
        /// Método executado pelo botão "compilar" - Função: compilar as máscaras no banco de dados.
        /// </summary>
        private void CompileMasks()
        {
            int insertedLayouts = 0;
            int updatedLayouts = 0;
            bool result = true;
            try
            {
                // recarrega a lista de máscaras caso sejam inseridas ou atualizadas máscaras.
                bool reloadList = (_newLayoutList.Count > 0 || _updateLayoutList.Count > 0);

                // inserindo máscaras
                _coldService.ConnectionData = new ColdConnectionVO()
                {
                    databaseConnection = _connection.ConnectionString,
                    providerKind = _connection.Provider
                };

                // Loops over a ToList copy because the body removes items from _newLayoutList.
                // Each successful insert moves its layout into the stored list at once. If the
                // second of 3 inserts throws, the first counts as inserted and the other two stay
                // pending.
                foreach (DocumentLayoutVO docLayout in _newLayoutList.ToList())
                {
                    _log.DebugFormat("Inserindo máscara: {0}", docLayout.Name);
                    _coldService.InsertDocumentLayout(docLayout);
                    _log.DebugFormat("Máscara: {0} inserida", docLayout.Name);
                    _newLayoutList.Remove(docLayout);
                    _layoutList.Add(docLayout);
                    insertedLayouts++;
                }

                // atualizando máscaras

                foreach (DocumentLayoutVO docLayout in _updateLayoutList)
                {

                    // Updates are not removed from _updateLayoutList here; the list is emptied
                    // only by the reload below. If any update throws, the reload is skipped and
                    // every queued update is sent again on the next compile.
                    _log.DebugFormat("Atualizando máscara: {0}", docLayout.Name);
                    _coldService.UpdateDocumentLayout(docLayout);
                    _log.DebugFormat("Máscara: {0} atualizada", docLayout.Name);

                    updatedLayouts++;
                }
                // reloadList was computed before the loops, so the reload happens whenever
                // anything was pending at the start, even though inserts have since emptied
                // _newLayoutList.
                if (reloadList)
                {
                    _log.DebugFormat("Inicio Load");
                    GetMaskListFromDataBase(false);
                    _log.DebugFormat("Fim Load");
                }

            }
            catch (Exception ex)
            {
                // Counts gathered before the exception are still reported by the messages below.
                result = false;
                Utility.ShowError("Não foi possível completar a compilação das máscaras.\nDetalhes: " + ex.Message);
            }

            if (result) // caso a compilação tenha ocorrido sem erros
            {
                Utility.ShowInformation("Compilação concluída com sucesso.\n" +
                    "Total de " + insertedLayouts.ToString() + " máscara(s) inserida(s).\n" +
                    "Total de " + updatedLayouts.ToString() + " máscara(s) atualizadas(s)."
                    );
            }
            else
            {
                Utility.ShowInformation("Total de " + insertedLayouts.ToString() + " máscara(s) inserida(s).\n" +
                    "Total de " + updatedLayouts.ToString() + " máscara(s) atualizadas(s).");
            }

            // Rebinds even after a failure, so layouts moved from the new list to the stored list
            // appear in their new place.
            LoadLayoutList();
        }

        /// <summary>
        /// Abre a edição da máscara selecionada no grid.
        /// </summary>
        private void EditItem()
        {
            if (maskGrid.Selected.Rows.Count > 0)
            {
                // The selected layout is identified only by the text of its Name cell.
                string name = maskGrid.Selected.Rows[0].Cells["Name"].Value.ToString();

                DocumentLayoutVO documentLayout = null;
                bool uncompiled = true;

                // The stored list is searched first, so a name present in both lists resolves to
                // the stored layout.
                foreach (DocumentLayoutVO docLayout in _layoutList)
                {
                    if (docLayout.Name == name)
                    {
                        documentLayout = docLayout;
                        uncompiled = false;
                        break;
                    }
                }

                // If the name is in neither list, documentLayout stays null and uncompiled stays
                // true, and the edit dialog still opens with a null layout.
                if (uncompiled)//Caso não seja uma máscara compilada, busca na lista de máscaras novas
                {
                    foreach (DocumentLayoutVO docLayout in _newLayoutList)
                    {
                        if (docLayout.Name == name)
                        {
                            documentLayout = docLayout;
                            break;
                        }
                    }
                }


                // The true flag and the Compiled value tell the file dialog it is editing an
                // existing layout and whether that layout is already stored.
                ColdMaskFileDialog dialog = new ColdMaskFileDialog(this._connection.ConnectionString, this._connection.Provider, _newLayoutList, true);

                dialog.Compiled = !uncompiled;
                dialog.DocumentLayout = documentLayout;


                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (!uncompiled)//Caso Compilada adiciona a lista de atualização.
                    {
                        // Adds the layout only if it is not already queued, so editing the same
                        // stored layout twice does not queue it twice for update.
                        if (_updateLayoutList.Contains(dialog.DocumentLayout) == false)//Evita que a interface inclua mediante a atualização de mascaras ja compiladas
                        {
                            _updateLayoutList.Add(dialog.DocumentLayout);
                        }
                    }
                    else //Caso não compilada atualiza a lista de mascaras para compilar.
                    {
                        // Replaces the old pending entry with the layout the dialog returns, which
                        // moves it to the end of the pending list.
                        _newLayoutList.Remove(documentLayout);
                        _newLayoutList.Add(dialog.DocumentLayout);
                    }

                    LoadLayoutList();
                }

                // Runs whether the edit was accepted or cancelled. It selects and activates every
                // row whose cell at index 2 has text equal to the edited name.
                int index = -1;
                foreach (UltraGridRow row in this.maskGrid.Rows)
                {
                    index++;
                    if (name.Equals(row.Cells[2].Text))
                    {
                        this.maskGrid.Rows[index].Selected = true;
                        this.maskGrid.Rows[index].Activated = true;
                        this.maskGrid.Focus();
                    }
                }
            }
            else
            {
                Utility.ShowError("Nenhuma máscara foi selecionada. Selecione uma máscara para editar.");
            }
        }
        #endregion

        #region Events

        private void btnMaskCompile_Click(object sender, EventArgs e)
        {
            CompileMasks();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Nothing is pending after a fully successful compile, because the reload clears both
            // lists. If anything is still pending, this returns without setting DialogResult to
            // OK. Answering No closes without writing the pending changes.
            if (_newLayoutList.Count > 0 || _updateLayoutList.Count > 0)
            {
                if (Utility.ShowQuestion("Existem máscaras não compiladas. Deseja compilar antes de fechar?") == DialogResult.Yes)
                {
                    CompileMasks();
                    if (_newLayoutList.Count > 0 || _updateLayoutList.Count > 0)
                    {
                        return;
                    }
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }



        private void maskGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditItem();
        }


        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the loop so the grid redraws once instead of once
            // for each row.
            maskGrid.BeginUpdate();

            if (string.IsNullOrWhiteSpace(txtFilter.Text) == false)
            {
                foreach (UltraGridRow row in maskGrid.Rows)
                {
                    // Case-insensitive substring match on the name; for example, the filter "tura"
                    // keeps "FaturaA" visible. Whitespace-only text falls through to the show-all
                    // branch.
                    if (row.Cells["name"].Value.ToString().ToLower().IndexOf(txtFilter.Text.ToLower()) > -1)
                    {
                        row.Hidden = false;
                    }
                    else
                    {
                        row.Hidden = true;
                    }
                }
            }
            else
            {
                //show all
                foreach (UltraGridRow row in maskGrid.Rows)
                {
                    row.Hidden = false;
                }
            }

            maskGrid.EndUpdate();
        }

        private void btnAddMask_Click(object sender, EventArgs e)
        {
            // The false flag opens the file dialog for a new layout. A null result is ignored, but
            // the grid is still rebound.
            ColdMaskFileDialog dialog = new ColdMaskFileDialog(this._connection.ConnectionString, this._connection.Provider, _newLayoutList, false);

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (dialog.DocumentLayout != null)
                {
                    _newLayoutList.Add(dialog.DocumentLayout);
                }
                LoadLayoutList();
            }
        }

        private void btnEditMask_Click_1(object sender, EventArgs e)
        {
            EditItem();
        }

        private void btnRefreshMasks_Click(object sender, EventArgs e)
        {
            // With no pending changes, it reloads without asking. Either way,
            // GetMaskListFromDataBase(true) shows a success message.
            if (_newLayoutList.Count > 0 || _updateLayoutList.Count > 0)
            {
                if (Utility.ShowQuestion("Existem máscaras não compiladas. Ao recarregar as máscaras estas alterações serão perdidas, deseja continuar?") == DialogResult.Yes)
                {
                    GetMaskListFromDataBase(true);
                }
            }
            else
            {
                GetMaskListFromDataBase(true);
            }
        }

        private void maskGrid_Click(object sender, EventArgs e)
        {
            // The Edit button state changes only on a grid click, so a row selected in code, such
            // as after a reload, does not enable it.
            if (maskGrid.Selected.Rows.Count > 0)
            {
                btnEditMask.Enabled = true;
            }
            else
            {
                btnEditMask.Enabled = false;
            }
        }

        private void btnAddMultiple_Click(object sender, EventArgs e)
        {
            // Errors from all selected files are collected here and shown together in one message
            // at the end.
            StringBuilder errorString = new StringBuilder();
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (openFileDialog.FileNames.Length > 0)
                {
                    foreach (string fileName in openFileDialog.FileNames)
                    {
                        // The file name without its extension becomes the layout name; for
                        // example, "Fatura.pdf" becomes "Fatura".
                        string maskName = Path.GetFileNameWithoutExtension(fileName);

                        DocumentLayoutVO doc = new DocumentLayoutVO();
                        doc.Name = maskName;
                        doc.Date = DateTime.Now;
                        doc.Description = doc.Description ?? string.Empty;
                        // A file is skipped if the service rejects the layout or if a pending
                        // layout already has the same name, ignoring case. Both cases produce the
                        // same "already exists" message.
                        if (_coldService.ValidateDocumentLayoutInsert(doc) == false ||  //Valida regra de negócio
                            _newLayoutList.Exists(x => x.Name.ToLower() == maskName.ToLower())) //Valida existente na lista atual para inserir.
                        {
                            errorString.AppendLine("A máscara " + maskName + " foi ignorada, já existe uma máscara cadastrada com o nome.");
                        }
                        else
                        {
                            try
                            {
                                // Reads the whole file into FileBuffer. Convert.ToInt32 throws for
                                // lengths above int.MaxValue, and that exception is caught below
                                // and reported as an unreadable file.
                                FileStream fs = new FileStream(fileName, FileMode.Open);
                                doc.FileBuffer = new byte[Convert.ToInt32(fs.Length)];
                                fs.Read(doc.FileBuffer, 0, Convert.ToInt32(fs.Length));
                                fs.Close();
                            }
                            catch(Exception)
                            {
                                errorString.AppendLine("A máscara " + maskName + " foi ignorada, não foi possível ler o arquivo. Verifique se este está acessível.");
                                // Skips the Add below so an unreadable file leaves no layout
                                // behind.
                                continue;
                            }
                            
                            _newLayoutList.Add(doc);
                        }
                    }
                }
            }

            var message = errorString.ToString();
            if (!String.IsNullOrWhiteSpace(message))
            {
                Utility.ShowError(message);
            }

            // Rebinds even when the file dialog was cancelled, so the grid and filter are
            // refreshed either way.
            LoadLayoutList();
        }
        #endregion

    }
}
