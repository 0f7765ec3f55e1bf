/*
 * Keeps the NF-e entry job dialog's controls and the job's XML configuration in step, and handles
 * the dialog's events. Formulary names and item counts live in two sets of controls: the combos
 * cbDanfe1/2/CCe with txtQtdDanfe1/2 when a cold connection is linked, and the text boxes
 * txtDanfe1/2 with txtQtdDanfe3/4 otherwise. The fill methods copy whichever set applies into
 * _job.XMLConfig. Handlers share the setting flag, which stops changes made while it is set from
 * counting as user edits, and _confirmFormClosing, which makes closing without OK ask first; most
 * handlers end by calling DoOperation. Cold output connections are stored in _coldConnectionlist
 * under the NFE key and shown as nodes in treeOutputConn. With event processing on, a connection
 * is accepted only once its event table exists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;

using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    using Services = JalvaTec.Services;
    using Infra = JalvaTec.Connector.Settings.Util;
    using Main = JalvaTec.Connector.Settings.Main;
    using Connection = JalvaTec.Connector.Settings.Controls.Connection;
    using General = JalvaTec.Connector.Settings.Controls.General;
    using Controls = JalvaTec.Connector.Settings.Controls;

    public partial class TORRELIOEntryNFeJobDialog : Form
    {

        /// <summary>
        /// Copies formulary names and item counts from the controls into _job.XMLConfig. In a
        /// central environment it also moves the values between the two control sets, so they sit
        /// where the connection state expects them. With a cold connection the combo set is the
        /// source; without one, the text set is. A field whose control is empty, or whose count is
        /// 0 or less, keeps its stored value, unlike in FillBeforeCheck.
        /// </summary>
        private void FillFormularyValues()
        {
            // An ID above 0 means a cold connection is linked; 0 or a negative ID takes the
            // text-box branch.
            if (_job.XMLConfig.NFeColdConnectionID > 0)
            {
                // In a central environment, values typed earlier into the text set are moved into
                // the combo set and the text set is emptied, so afterwards only the combos hold
                // them.
                if (Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    if (!String.IsNullOrEmpty(txtDanfe1.Text))
                    {
                        // Example: txtDanfe1 holding "A" selects "A" in cbDanfe1, stores "A" as
                        // Formulary1 and empties the text box.
                        cbDanfe1.SelectedItem = txtDanfe1.Text;
                        _job.XMLConfig.Formulary1 = txtDanfe1.Text;
                        txtDanfe1.Text = String.Empty;
                    }

                    // Example: txtQtdDanfe3 = 2 becomes txtQtdDanfe1 = 2 and QtyItemsFormulary1 =
                    // 2, then txtQtdDanfe3 is emptied; a value of 0 is not moved.
                    if (txtQtdDanfe3.Value != null && Convert.ToInt32(txtQtdDanfe3.Value) > 0)
                    {
                        txtQtdDanfe1.Value = txtQtdDanfe3.Value;
                        _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe3.Value);
                        txtQtdDanfe3.Value = null;
                    }

                    if (!String.IsNullOrEmpty(txtDanfe2.Text))
                    {
                        cbDanfe2.SelectedItem = txtDanfe2.Text;
                        _job.XMLConfig.Formulary2 = txtDanfe2.Text;
                        txtDanfe2.Text = String.Empty;
                    }

                    if (txtQtdDanfe4.Value != null && Convert.ToInt32(txtQtdDanfe4.Value) > 0)
                    {
                        txtQtdDanfe2.Value = txtQtdDanfe4.Value;
                        _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe4.Value);
                        txtQtdDanfe4.Value = null;
                    }
                }

                // After the move the combo set is written to the config, and a null selection
                // leaves the stored name unchanged. Only this branch writes FormularyCCe, because
                // the text set has no CCe field.
                if (cbDanfe1.SelectedItem != null)
                {
                    _job.XMLConfig.Formulary1 = cbDanfe1.SelectedItem.ToString();
                }

                if (cbDanfe2.SelectedItem != null)
                {
                    _job.XMLConfig.Formulary2 = cbDanfe2.SelectedItem.ToString();
                }

                if (cbDanfeCCe.SelectedItem != null)
                {
                    _job.XMLConfig.FormularyCCe = cbDanfeCCe.SelectedItem.ToString();
                }

                // A count of 0 or less doesn't overwrite QtyItemsFormulary1, so a previously saved
                // count survives an empty field.
                if (txtQtdDanfe1.Value != null && Convert.ToInt32(txtQtdDanfe1.Value) > 0)
                {
                    _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe1.Value);
                }

                if (txtQtdDanfe2.Value != null && Convert.ToInt32(txtQtdDanfe2.Value) > 0)
                {
                    _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe2.Value);
                }
            }
            else
            {
                // This is the reverse of the move above: combo values go into the text set and the
                // combos are cleared.
                if (Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // caso em algum momento tenha usado a conexão cold nesse job, apaga os formulários da mesma da configuração do job e passa para cá
                    if (cbDanfe1.SelectedItem != null)
                    {
                        txtDanfe1.Text = cbDanfe1.SelectedItem.ToString();
                        _job.XMLConfig.Formulary1 = cbDanfe1.SelectedItem.ToString();
                        cbDanfe1.SelectedItem = null;
                    }

                    if (txtQtdDanfe1.Value != null && Convert.ToInt32(txtQtdDanfe1.Value) > 0)
                    {
                        // Example: txtQtdDanfe1 = 3 puts "3" in txtQtdDanfe3, sets
                        // QtyItemsFormulary1 = 3 and empties txtQtdDanfe1.
                        txtQtdDanfe3.Text = txtQtdDanfe1.Value.ToString();
                        _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe1.Value);
                        txtQtdDanfe1.Value = null;
                    }

                    if (cbDanfe2.SelectedItem != null)
                    {
                        txtDanfe2.Text = cbDanfe2.SelectedItem.ToString();
                        _job.XMLConfig.Formulary2 = cbDanfe2.SelectedItem.ToString();
                        cbDanfe2.SelectedItem = null;
                    }

                    if (txtQtdDanfe2.Value != null && Convert.ToInt32(txtQtdDanfe2.Value) > 0)
                    {
                        txtQtdDanfe4.Text = txtQtdDanfe2.Value.ToString();
                        _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe2.Value);
                        txtQtdDanfe2.Value = null;
                    }
                }

                // Without a cold connection the text set is the source, and empty boxes keep the
                // previous Formulary1 and Formulary2.
                if (!String.IsNullOrEmpty(txtDanfe1.Text))
                {
                    _job.XMLConfig.Formulary1 = txtDanfe1.Text;
                }

                if (!String.IsNullOrEmpty(txtDanfe2.Text))
                {
                    _job.XMLConfig.Formulary2 = txtDanfe2.Text;
                }

                if (txtQtdDanfe3.Value != null && Convert.ToInt32(txtQtdDanfe3.Value) > 0)
                {
                    _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe3.Value);
                }

                if (txtQtdDanfe4.Value != null && Convert.ToInt32(txtQtdDanfe4.Value) > 0)
                {
                    _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe4.Value);
                }
            }
        }

        /// <summary>
        /// Writes the form's formulary values into _job.XMLConfig before the job is checked. In a
        /// central environment _centralFormularyControl.Get builds the config from the current one.
        /// Otherwise the control set that matches the connection state is copied, and an empty
        /// control resets its field to null or 0 instead of keeping the old value.
        /// </summary>
        private void FillBeforeCheck()
        {
            if (Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // The returned object replaces _job.XMLConfig outright, so every other setting on
                // it is whatever Get returns.
                _job.XMLConfig = _centralFormularyControl.Get(_job.XMLConfig);
            }
            else
            {
                // This uses the same cold-connection test as FillFormularyValues: an ID above 0
                // reads the combos.
                if (_job.XMLConfig.NFeColdConnectionID > 0)
                {
                    if (cbDanfe1.SelectedItem != null)
                    {
                        _job.XMLConfig.Formulary1 = cbDanfe1.SelectedItem.ToString();
                    }
                    else
                    {
                        // Resetting to null means an emptied combo drops the stored formulary
                        // rather than keeping an earlier one.
                        _job.XMLConfig.Formulary1 = null;
                    }

                    if (cbDanfe2.SelectedItem != null)
                    {
                        _job.XMLConfig.Formulary2 = cbDanfe2.SelectedItem.ToString();
                    }
                    else
                    {
                        _job.XMLConfig.Formulary2 = null;
                    }

                    if (cbDanfeCCe.SelectedItem != null)
                    {
                        _job.XMLConfig.FormularyCCe = cbDanfeCCe.SelectedItem.ToString();
                    }
                    else
                    {
                        _job.XMLConfig.FormularyCCe = null;
                    }

                    // Example: an empty txtQtdDanfe1, or one holding 0, gives QtyItemsFormulary1 =
                    // 0; a value of 4 gives 4.
                    if (txtQtdDanfe1.Value != null && Convert.ToInt32(txtQtdDanfe1.Value) > 0)
                    {
                        _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe1.Value);
                    }
                    else
                    {
                        _job.XMLConfig.QtyItemsFormulary1 = 0;
                    }

                    if (txtQtdDanfe2.Value != null && Convert.ToInt32(txtQtdDanfe2.Value) > 0)
                    {
                        _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe2.Value);
                    }
                    else
                    {
                        _job.XMLConfig.QtyItemsFormulary2 = 0;
                    }
                }
                else
                {
                    // Text values are stored as they are, including an empty string, and
                    // FormularyCCe is not touched in this branch.
                    _job.XMLConfig.Formulary1 = txtDanfe1.Text;
                    _job.XMLConfig.Formulary2 = txtDanfe2.Text;
                    if (txtQtdDanfe3.Value != null && Convert.ToInt32(txtQtdDanfe3.Value) > 0)
                    {
                        _job.XMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe3.Value);
                    }
                    else
                    {
                        _job.XMLConfig.QtyItemsFormulary1 = 0;
                    }

                    if (txtQtdDanfe4.Value != null && Convert.ToInt32(txtQtdDanfe4.Value) > 0)
                    {
                        _job.XMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe4.Value);
                    }
                    else
                    {
                        _job.XMLConfig.QtyItemsFormulary2 = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Selecting a node in the output tree marks the form as changed unless setting is true,
        /// then refreshes through DoOperation. ValueChangedControl and FormularyChangedControl
        /// follow the same pattern.
        /// </summary>
        private void treeOutputConn_AfterSelect(Object sender, SelectEventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            this.DoOperation();
        }

        /// <summary>
        /// Only a close without OK after changes goes to Infra.Utility.ConfirmFormClosing, which
        /// receives the close event args. Any other close clears the main window's message, passing
        /// empty text and MessageEnum.None.
        /// </summary>
        private void TORRELIOEntryJobDialog_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Infra.Utility.ConfirmFormClosing(e);
            }
            else
            {
                Main.ConnectorMain.Instance.ShowMessage(String.Empty, Main.MessageEnum.None);
            }
        }

        private void ValueChangedControl(Object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            this.DoOperation();
        }

        private void FormularyChangedControl(Object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            this.DoOperation();
        }

        /// <summary>
        /// The connection is added only when the selection dialog returns OK with a non-null Cold;
        /// otherwise DoOperation is skipped too.
        /// </summary>
        private void btnAddOutput_Click(Object sender, EventArgs e)
        {
            Connection.ColdSelectionDialog frm = new Connection.ColdSelectionDialog();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (frm.Cold != null)
                {
                    _confirmFormClosing = true;
                    this.AddOutputConnection(frm.Cold);
                    this.DoOperation();
                }
            }
        }

        /// <summary>
        /// Validates a chosen cold connection and links it to the job. Its metadata file name, in
        /// lower case, must contain NFE; only one such connection may be linked; and with event
        /// processing on, its event table must be ready. On success the combos are rebound to the
        /// connection, the values are redisplayed, and the connection is stored under NFE and shown
        /// as a tree node.
        /// </summary>
        private void AddOutputConnection(Services.Business.OutputConnection.ColdConnectionVO con)
        {
            // The node key joins the connection id with the full name of its type, so id 7 gives
            // "7" followed by that name. The node's DataKey, set further down, is the key into the
            // dictionary.
            UltraTreeNode node = new UltraTreeNode(con.id + con.GetType().ToString(), con.name);

            try
            {
                if (con.metadataFile.ToLower().IndexOf(NFE) != -1)
                {
                    String key = NFE;

                    // Every key this code stores is NFE, so this check limits the job to one NF-e
                    // cold connection and keeps the Add below from throwing on a duplicate key.
                    if (_coldConnectionlist.ContainsKey(key))
                    {
                        Infra.Utility.ShowMessageBox("Já foi inserida uma conexão Cold deste tipo", Main.MessageEnum.Error);
                        return;
                    }

                    if (chkProcessEvents.Checked)
                    {
                        if (!ColdEventTableReady(con))
                        {
                            return;
                        }
                    }

                    // Binding and display run before the connection is stored, so an exception
                    // here leaves the dictionary and tree unchanged and is reported by the catch.
                    this.BindComboBox(con);
                    this.DisplayValue();

                    _coldConnectionlist.Add(key, con);
                    node.DataKey = key;
                    treeOutputConn.Nodes.Add(node);
                }
                else
                {
                    Infra.Utility.ShowMessageBox("São permitidas apenas saídas cold NF-e", Main.MessageEnum.Error);
                }
            }
            catch (Exception e)
            {
                // Any exception from the checks, binding or storing ends here, and its message is
                // shown to the user.
                Infra.Utility.ShowMessageBox("Erro ao adicionar conexão Cold: " + e.Message, Main.MessageEnum.Error);
            }
        }

        /// <summary>
        /// Removal works on the first selected node, whose DataKey locates the dictionary entry. It
        /// runs only when the user answers Yes, and the entry is removed before the node.
        /// </summary>
        private void removeButton_Click(Object sender, EventArgs e)
        {
            if (Infra.Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?",
                                    Main.MessageEnum.Question) == DialogResult.Yes)
            {
                String key = treeOutputConn.SelectedNodes[0].DataKey.ToString();
                _coldConnectionlist.Remove(key);

                treeOutputConn.SelectedNodes[0].Remove();
                this.DoOperation();

                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Lets the user swap the linked cold connection, with oldOutput holding the current one
        /// for the recovery path in EditConnectionNode. After the dialog, whatever is stored under
        /// NFE is used to rebind the combos, even when the dialog was cancelled. That is the new
        /// connection if the edit was accepted, otherwise the old one.
        /// </summary>
        private void editButton_Click(Object sender, EventArgs e)
        {
            Connection.ColdSelectionDialog frm = new Connection.ColdSelectionDialog();
            Services.Business.OutputConnection.ColdConnectionVO connection = _coldConnectionlist[treeOutputConn.SelectedNodes[0].DataKey.ToString()];
            oldOutput = connection;

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                this.EditConnectionNode(oldOutput, frm.Cold);

                Services.Business.OutputConnection.ColdConnectionVO current;
                if (_coldConnectionlist.TryGetValue(NFE, out current))
                {
                    connection = current;
                }
            }

            BindComboBox(connection);

            // setting is raised around DisplayValue so the change events fired by repopulating the
            // controls don't mark the form as edited. The flag is then set explicitly further
            // down.
            setting = true;
            this.DisplayValue();
            setting = false;

            this.DoOperation();

            _confirmFormClosing = true;
        }

        /// <summary>
        /// Double-clicking a grid row opens the matching edit path: CNPJ here, event e-mail and
        /// blocked CNPJ in the next two handlers.
        /// </summary>
        private void AddDoubleClickCnpjRow(Object sender, DoubleClickRowEventArgs e)
        {
            this.EditCnpj();
        }
        
        private void AddDoubleClickEventRow(Object sender, DoubleClickRowEventArgs e)
        {
            this.EditEventEmail();
        }
        
        private void AddDoubleClickCnpjBlockRow(object sender, DoubleClickRowEventArgs e)
        {
            this.EditBlockCNPJ();
        }

        /// <summary>
        /// Points the Cold service at the connection and makes sure its event table exists, offering to
        /// create it; false, with the reason shown, when the connection can't be attached.
        /// </summary>
        private bool ColdEventTableReady(Services.Business.OutputConnection.ColdConnectionVO con)
        {
            // The service is pointed at this connection first, because the calls below pass only
            // table names.
            this._coldService.ConnectionData = con;
            try
            {
                // The event table is the connection's table name with "_EVT" appended, so "NOTAS"
                // is checked as "NOTAS_EVT". CreateEventTable, however, is given the base name.
                if (!(_coldService.TableExists(con.tablename + "_EVT")))
                {
                    if (Infra.Utility.ShowQuestion(String.Format("A conexão Cold '{0}' ID {1} ainda não possui a estrutura para armazenamento de eventos criada.\nDeseja criar esta estrutura agora?", con.name, con.id)) == DialogResult.Yes)
                    {
                        try
                        {
                            _coldService.CreateEventTable(con.tablename);
                            Infra.Utility.ShowInformation(String.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.", con.name));
                        }
                        catch (Exception ex)
                        {
                            // A failed creation is logged to the event viewer and rejects the
                            // connection; declining the offer rejects it without logging.
                            Infra.Utility.ShowMessageBox(String.Format("A conexão Cold '{0}' não pode ser ligada ao job,\npois não foi possível criar a estrutura de armazenamento de eventos\nno seu banco de dados.", con.name), Main.MessageEnum.Warning);
                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                            return false;
                        }
                    }
                    else
                    {
                        Infra.Utility.ShowMessageBox(String.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois a mesma\nainda não possui a estrutura para armazenamento de eventos criada.", con.name), Main.MessageEnum.Warning);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch covers the existence check itself, for example when the
                // database can't be reached, and it also rejects the connection.
                Infra.Utility.ShowMessageBox(String.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois não foi possível\nconectar no seu banco de dados para verificar a estrutura de armazenamento de eventos.", con.name), Main.MessageEnum.Warning);
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                return false;
            }
            // Reached when the table already existed or has just been created.
            return true;
        }

        /// <summary>
        /// Replaces the selected node's connection with newValue after the same checks as
        /// AddOutputConnection: NFE in the metadata file name and, with event processing on, a
        /// ready event table. If either check fails, the node and dictionary are left untouched. No
        /// duplicate check is made, because the replaced entry uses the same NFE key.
        /// </summary>
        private void EditConnectionNode(Services.Business.OutputConnection.ColdConnectionVO oldValue, Services.Business.OutputConnection.ColdConnectionVO newValue)
        {
            if (newValue.metadataFile.ToLower().IndexOf(NFE) == -1)
            {
                Infra.Utility.ShowMessageBox("São permitidas apenas saídas cold NF-e", Main.MessageEnum.Error);
                return;
            }
            if (chkProcessEvents.Checked && !ColdEventTableReady(newValue))
            {
                return;
            }
            try
            {
                // The node's Key is changed first; if this or any later step in the block throws,
                // the catch restores the dictionary entry.
                treeOutputConn.SelectedNodes[0].Key = newValue.id + newValue.GetType().ToString();

                // The old entry is removed before the new one is stored.
                if (oldValue.metadataFile.ToLower().IndexOf(NFE) != -1)
                {
                    _coldConnectionlist.Remove(NFE);
                }

                treeOutputConn.SelectedNodes[0].DataKey = NFE;
                // The indexer stores or overwrites the NFE entry, so this line can't raise a
                // duplicate-key exception.
                _coldConnectionlist[NFE] = newValue;

                treeOutputConn.SelectedNodes[0].Text = newValue.name;
            }
            catch
            {
                // Any exception is reported as the connection already being selected. The
                // connection that editButton_Click saved in oldOutput is then put back under NFE
                // when its metadata file matches.
                Infra.Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", Main.MessageEnum.Information);
                Services.Business.OutputConnection.ColdConnectionVO connection = (Services.Business.OutputConnection.ColdConnectionVO) oldOutput;

                if (connection.metadataFile.ToLower().IndexOf(NFE) != -1)
                {
                    treeOutputConn.SelectedNodes[0].DataKey = NFE;
                    _coldConnectionlist[NFE] = connection;
                }
                return;
            }

            // The edited node's child nodes are cleared only after a successful swap.
            treeOutputConn.SelectedNodes[0].Nodes.Clear();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Rebuilds the connection dictionary from the saved job. A nonzero NFeColdConnectionID is
        /// looked up with FindColdByCode and stored under NFE. An ID of 0, or a lookup that returns
        /// null, gives an empty dictionary.
        /// </summary>
        private Dictionary<String, Services.Business.OutputConnection.ColdConnectionVO> GetColdConnections()
        {
            Dictionary<String, Services.Business.OutputConnection.ColdConnectionVO> list = new Dictionary<String, Services.Business.OutputConnection.ColdConnectionVO>();

            if (_job.XMLConfig.NFeColdConnectionID != 0)
            {
                Services.Business.OutputConnection.ColdConnectionVO cold = _outputConnectionService.FindColdByCode(_job.XMLConfig.NFeColdConnectionID);

                if (cold != null)
                {
                    list.Add(NFE, cold);
                }
            }
            return list;
        }

        /// <summary>
        /// Opens the integration picker only when a DLL path is set, and the DLL decides which
        /// integration type the picker offers. Matching is done on the whole lower-cased path text,
        /// not only on the file name.
        /// </summary>
        private void btnFindIntegration_Click(Object sender, EventArgs e)
        {
            String dll = txtDll.Text.ToLower();

            if (!String.IsNullOrEmpty(dll))
            {
                // A name containing "defaultintegration", "incepaintegration" or
                // "databaseintegration" selects Database; any other DLL stays Custom.
                Services.Business.Integration.IntegrationType integrationType = Services.Business.Integration.IntegrationType.Custom;

                // Identifica se é uma DLL de integração padrão.
                if (dll.Contains("defaultintegration") || dll.Contains("incepaintegration"))
                {
                    integrationType = Services.Business.Integration.IntegrationType.Database;
                }
                else if (dll.Contains("databaseintegration"))
                {
                    integrationType = Services.Business.Integration.IntegrationType.Database;
                }

                Controls.EEIntegration.IntegrationSelectionDialog frm = new Controls.EEIntegration.IntegrationSelectionDialog(integrationType);

                // Only OK replaces _job.Integration and shows its Name.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _job.Integration = frm.Integration;
                    txtIntegration.Text = _job.Integration.Name;

                    this.DoOperation();
                }
            }
        }

        /// <summary>
        /// Clearing the DLL also drops the job's FileIntegration.
        /// </summary>
        private void btnCleanDLL_Click(Object sender, EventArgs e)
        {
            txtDll.Text = string.Empty;
            _job.FileIntegration = null;
            _confirmFormClosing = true;
            this.DoOperation();
        }
        
        /// <summary>
        /// Enables the integration controls only for a DLL whose file name marks a standard
        /// integration, and otherwise clears the integration text. Example:
        /// C:\int\DefaultIntegration.dll reduces to "defaultintegration.dll", which matches and
        /// enables txtIntegration and btnFindIntegration. Custom.dll disables both and clears
        /// txtIntegration.
        /// </summary>
        private void txtDll_ValueChanged(Object sender, EventArgs e)
        {
            if (!setting) { _confirmFormClosing = true; }

            Boolean integrationEnabled = false;

            // With an empty path the Enabled states stay as they were. The integration text is
            // still cleared, because integrationEnabled remains false.
            if (!System.String.IsNullOrEmpty(txtDll.Text))
            {
                String fileName = new System.IO.FileInfo(txtDll.Text).Name.ToLower();
                Services.Business.Integration.IntegrationType integrationType = Services.Business.Integration.IntegrationType.Custom;

                if (!String.IsNullOrEmpty(fileName))
                {
                    // Identifica se é uma DLL de integração padrão.
                    if (fileName.Contains("defaultintegration") || fileName.Contains("incepaintegration"))
                    {
                        integrationType = Services.Business.Integration.IntegrationType.Database;
                    }
                    else if (fileName.Contains("databaseintegration"))
                    {
                        integrationType = Services.Business.Integration.IntegrationType.Database;
                    }
                }
                integrationEnabled = integrationType != Services.Business.Integration.IntegrationType.Custom;

                txtIntegration.Enabled = integrationEnabled;
                btnFindIntegration.Enabled = integrationEnabled;
            }

            if (!integrationEnabled)
            {
                txtIntegration.Text = string.Empty;
            }

            this.DoOperation();
        }

        private void txtIntegration_ValueChanged(Object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            // The clear button is usable only while an integration name is shown.
            btnCleanIntegration.Enabled = !String.IsNullOrEmpty(txtIntegration.Text);

            this.DoOperation();
        }

        /// <summary>
        /// Unlike btnCleanDLL_Click, this clears the job's Integration rather than its
        /// FileIntegration.
        /// </summary>
        private void btnCleanIntegration_Click(Object sender, EventArgs e)
        {
            txtIntegration.Text = String.Empty;
            _job.Integration = null;
            btnFindIntegration.Focus();
            _confirmFormClosing = true;

            this.DoOperation();
        }

        /// <summary>
        /// Picks the input source for whichever radio button is checked. File and database use
        /// SelectInputConnectionDialog with the matching connection kind and store the result in
        /// _job.InputConnection. The two e-mail modes store the account in emailExclusive or
        /// emailShared and clear _job.InputConnection, so the job holds only one kind of input.
        /// DoOperation runs even when the dialog is cancelled.
        /// </summary>
        private void btnInput_Click(Object sender, EventArgs e)
        {
            if (rbFile.Checked)
            {
                Connection.SelectInputConnectionDialog frm = new Connection.SelectInputConnectionDialog(Connection.OutputConnectionEnum.File, true, _job.kind, _currentConnectionId, _job, false, true);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _job.InputConnection = frm.Connection;
                    // A null connection from the dialog shows an empty name.
                    txtInputConn.Value = _job.InputConnection == null ? String.Empty : _job.InputConnection.name;
                }
            }

            else if (rbEmailExclusive.Checked)
            {
                // The third argument is true here for the exclusive account and false below for
                // the shared one; both look up the executor of this job.
                General.EmailAccountSelectionDialog frm = new General.EmailAccountSelectionDialog(false, this.FindExecutorByJobId(_job.id), true, _job.id);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    this.emailExclusive = frm.EmailAccount;
                    txtInputConn.Text = emailExclusive.Email;

                    _job.InputConnection = null;
                }
            }
            else if (rbEmailShared.Checked)
            {
                General.EmailAccountSelectionDialog frm = new General.EmailAccountSelectionDialog(false, this.FindExecutorByJobId(_job.id), false, _job.id);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    this.emailShared = frm.EmailAccount;
                    txtInputConn.Text = emailShared.Email;

                    _job.InputConnection = null;
                }
            }
            else if (rbDatabase.Checked)
            {
                Connection.SelectInputConnectionDialog frm = new Connection.SelectInputConnectionDialog(Connection.OutputConnectionEnum.Database, true, _job.kind, _currentConnectionId, _job, false, true);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _job.InputConnection = frm.Connection;
                    txtInputConn.Value = _job.InputConnection == null ? String.Empty : _job.InputConnection.name;
                }
            }

            this.DoOperation();
        }

        private void btnDllFind_Click(Object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;

                txtDll.Text = openFileDialog.FileName;

                this.DoOperation();
            }
        }
        
        private void btnERPReturn_Click(Object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;                
                txtConfirmationErpDirectory.Text = folderBrowserDialog.SelectedPath;
                this.DoOperation();
            }
        }

        /// <summary>
        /// Switching the input type outside setting clears every earlier input choice: the text,
        /// both e-mail accounts and the input connection. Nothing from the old type carries over.
        /// </summary>
        private void rbtInput_ValueChanged(Object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
                txtInputConn.Text = string.Empty;
                emailShared = null;
                emailExclusive = null;
                _job.InputConnection = null;
            }

            this.DoOperation();
        }

        /// <summary>
        /// Runs before the check state changes, so Checked being false here means the box is being
        /// turned on. Turning it on enables the notification group, and enables the event panel
        /// only when a sender e-mail is filled. It then checks each linked cold connection's event
        /// table the way ColdEventTableReady does, and any failure sets e.Cancel so the box stays
        /// off. Turning it off disables both panels without any checks.
        /// </summary>
        private void chkProcessEvents_BeforeCheckStateChanged(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(chkProcessEvents.Checked))
            {
                groupNotificacao.Enabled = true;

                if (!String.IsNullOrEmpty(txtEmailRemetente.Text))
                {
                    eventPanel.Enabled = true;
                }

                // The loop keeps going after a connection has set e.Cancel, so each connection
                // with a missing table is offered creation in turn.
                foreach (KeyValuePair<String, Services.Business.OutputConnection.ColdConnectionVO> kvp in _coldConnectionlist)
                {
                    Services.Business.OutputConnection.ColdConnectionVO con = kvp.Value;
                    this._coldService.ConnectionData = con;
                    try
                    {
                        if (!(_coldService.TableExists(con.tablename + "_EVT")))
                        {
                            if (Infra.Utility.ShowQuestion(String.Format("A conexão Cold '{0}' ID {1}, ligada ao job, ainda não possui a estrutura para armazenamento de eventos criada.\nDeseja criar esta estrutura agora?", con.name, con.id)) == DialogResult.Yes)
                            {
                                try
                                {
                                    _coldService.CreateEventTable(con.tablename);
                                    Infra.Utility.ShowInformation(String.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.", con.name));
                                }
                                catch (Exception ex)
                                {
                                    Infra.Utility.ShowMessageBox(String.Format("A opção 'Processar eventos' não pode ser habilitada no job,\npois não foi possível criar a estrutura de armazenamento de eventos\nno banco de dados da conexão Cold '{0}'.", con.name), Main.MessageEnum.Warning);
                                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                Infra.Utility.ShowMessageBox(String.Format("A opção 'Processar eventos' não pode ser habilitada no job, pois a conexão Cold '{0}'\nainda não possui a estrutura para armazenamento de eventos criada.", con.name), Main.MessageEnum.Warning);
                                e.Cancel = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Infra.Utility.ShowMessageBox(String.Format("A opção 'Processar eventos' não pode ser habilitada no job, pois não foi possível\nconectar no banco de dados da conexão Cold '{0}' para verificar a\nestrutura de armazenamento de eventos.", con.name), Main.MessageEnum.Warning);
                        uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                groupNotificacao.Enabled = false;
                eventPanel.Enabled = false;
            }
        }

        /// <summary>
        /// The dialog receives the current CNPJ list. The new CNPJ is added only on OK, and
        /// DoOperation runs either way.
        /// </summary>
        private void btnAddCNPJ_Click(Object sender, EventArgs e)
        {
            CnpjDialog frm = new CnpjDialog(_cnpjControl.GetAllCnpj());

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                _cnpjControl.AddCnpj(frm.Cnpj);
            }

            this.DoOperation();
        }

        private void btnEditCNPJ_Click(Object sender, EventArgs e)
        {
            this.EditCnpj();
        }
        
        /// <summary>
        /// Edits the selected CNPJ: UpdateCnpj receives the new value together with the old one it
        /// replaces. With nothing selected a warning is shown instead, and DoOperation runs in
        /// every case.
        /// </summary>
        private void EditCnpj()
        {
            String value = _cnpjControl.SelectedCnpj();

            if (!String.IsNullOrEmpty(value))
            {
                CnpjDialog frm = new CnpjDialog(_cnpjControl.GetAllCnpj());

                frm.Cnpj = value;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _cnpjControl.UpdateCnpj(frm.Cnpj, value);
                }
            }
            else
            {
                Infra.Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", Main.MessageEnum.Warning);
            }

            this.DoOperation();
        }
    }
}
