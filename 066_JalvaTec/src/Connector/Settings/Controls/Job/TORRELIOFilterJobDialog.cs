/*
 * Edits a TorrelioFilterJobVO in a modal dialog: its name, character encoding, input connection,
 * output link tree, forms, integration library with its integration, and logo. The Job setter
 * fills the controls while _setting is true, builds a FormControl for the forms tab, loads the
 * output tree from the job's root link, and then calls DoOperation. Each user action changes the
 * job or its link objects directly and then usually calls DoOperation. DoOperation writes the
 * controls back through FillJobVO, sets button states from the input connection and tree
 * selection, and enables Save only when the job service's check passes. _confirmFormClosing
 * records edits, so closing without OK asks for confirmation.
 */
namespace JalvaTec.Connector.Settings.Controls.Job
{
    using System;
    using System.Windows.Forms;
    using Connection;
    using eForms.DataServices.XmlData.ValueObjects.Formularies;
    using eForms.VO;
    using eForms.VO.Connection;
    using eForms.VO.Connection.OutputConnection;
    using eForms.VO.Formulary;
    using eForms.VO.Job;
    using Infragistics.Win.UltraWinTree;
    using Main;
    using Services.Business.Formulary;
    using Services.Business.Integration;
    using Services.Business.TORRELIOLinkComponent;
    using Services.Business.TorrelioJob;
    using Services.Business.OutputConnection;
    using Util;
    using System.Collections.Generic;
    using eForms.VO.Logo;
    using Controls.Logos;

    /// <summary>
    /// Class for dialog FilterJob
    /// </summary>
    public class TORRELIOFilterJobDialog : Form
    {
        /// <summary>
        /// _service for the control
        /// </summary>
        private ITorrelioJobService _service;

        /// <summary>
        /// _service for Formulary for control
        /// </summary>
        private IFormularyService _serviceFormulary;

        /// <summary>
        /// _setting for the control
        /// </summary>
        private bool _setting;

        /// <summary>
        /// _job control
        /// </summary>
        private TorrelioJobVO _job;

        /// <summary>
        /// _formControl for control
        /// </summary>
        private FormControl _formControl;

        /// <summary>
        /// _confirmFormClosing for the control
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// _currentImputConnection for the control
        /// </summary>
        private int  _currentImputConnection;

        /// <summary>
        /// _oldOutput for the control
        /// </summary>
        private OutputConnectionVO  _oldOutput;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraButton btnInput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputConn;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraButton removeButton;
        private Infragistics.Win.Misc.UltraButton editButton;
        private Infragistics.Win.Misc.UltraButton btnAddOutput;
        private Infragistics.Win.UltraWinTree.UltraTree treeOutputConn;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        /// <summary>
        /// Its value is the "id" column of dtEncodeType ("1", "2" or "3"), which is converted with
        /// Convert.ToInt32 and cast to JobEncodeType wherever the job is filled.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEncodeType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        /// <summary>
        /// Holds dtEncodeType, which the Job setter refills and which serves as the data source of
        /// cmbEncodeType.
        /// </summary>
        private System.Data.DataSet dsTorrelioJob;
        private System.Data.DataTable dtEncodeType;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabCtrlJob;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Panel formPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddForm;
        private System.Windows.Forms.ToolStripButton btnEditForm;
        private System.Windows.Forms.ToolStripButton btnRemoveForm;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private Infragistics.Win.Misc.UltraButton btnCleanIntegration;
        private Infragistics.Win.Misc.UltraButton btnCleanDLL;
        private Infragistics.Win.Misc.UltraButton btnFindIntegration;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIntegration;
        private Infragistics.Win.Misc.UltraLabel ultraLabel24;
        private Infragistics.Win.Misc.UltraButton btnDllFind;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDll;
        private Infragistics.Win.Misc.UltraLabel lbDLL;
        /// <summary>
        /// Limited to *.dll files; the chosen path goes into txtDll and from there into the job's
        /// FileIntegration.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLogoName;
        private Infragistics.Win.Misc.UltraButton btnClearLogo;
        private Infragistics.Win.Misc.UltraButton btnSelectLogo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;

        /// <summary>
        /// Initializes a new instance of the <see cref="TORRELIOFilterJobDialog" /> class.
        /// </summary>
        public TORRELIOFilterJobDialog()
        {
            // The designer controls must exist before anything else here, because the Job setter
            // and every handler use them.
            this.InitializeComponent();
            // Both services come from the application's factory by key and are cast to their
            // interfaces; the job service validates in Validation and the formulary service saves
            // or removes forms.
            this._service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.TorrelioJob);

            this._serviceFormulary = (IFormularyService)ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.Formulary);

            if (this._formControl != null)
            {
                this._formControl.Dispose();
                this.formPanel.Controls.Clear();
            }
        }

        /// <summary>
        /// Gets or sets Property Job 
        /// </summary>
        /// <value>Object TorrelioJobVO</value>
        public TorrelioJobVO Job
        {
            // Returns the same instance that was given to the setter, which the dialog has changed
            // in place through FillJobVO and the handlers.
            get
            {
                return this._job;
            }

            set
            {
                // While true, DoOperation returns at once and the ValueChanged handlers leave
                // _confirmFormClosing unset, so filling the controls does not count as a user
                // edit.
                this._setting = true;

                this._job = value;

                // An id of -1 marks a job not yet stored and shows an empty Id box; for example,
                // id 42 is shown as "42".
                this.txtId.Value = this._job.id == -1 ? string.Empty : this._job.id.ToString();

                this.txtName.Value = this._job.jobName;

                // A new job with no input connection starts with 0 as the current input id, which
                // btnInput_Click passes to SelectInputConnectionDialog.
                if (this._job.id == -1 && this.Job.InputConnection == null)
                {
                    this._currentImputConnection = 0;
                    this.txtInputConn.Value = string.Empty;
                }
                else
                {
                    // The id is kept so that btnInput_Click can hand the present connection to the
                    // selection dialog.
                    this._currentImputConnection = this.Job.InputConnection.id;
                    this.txtInputConn.Value = this._job.InputConnection.name;
                }

                // The rows are cleared first so that assigning Job again does not duplicate them;
                // ids 1 to 3 are the values that are later cast to JobEncodeType.
                this.dtEncodeType.Rows.Clear();
                this.dtEncodeType.Rows.Add(new object[] { "1", "UTF-8" });
                this.dtEncodeType.Rows.Add(new object[] { "2", "Default" });
                this.dtEncodeType.Rows.Add(new object[] { "3", "Unicode" });

                // A FormControl is created for each assignment and sized to the panel minus the
                // toolstrip; double-clicking one of its rows opens EditItem.
                this._formControl = new FormControl(Job);
                this._formControl.Width = this.formPanel.Width;
                this._formControl.Height = this.formPanel.Height - this.toolStrip.Height;
                this._formControl.Dock = DockStyle.Bottom;
                this._formControl.AddDoubleClickRowEvent(this.AddDoubleClickRow);

                this.formPanel.Controls.Add(this._formControl);

                this._formControl.TORRELIOJob = this._job;

                switch (this._job.EncodeType)
                {
                    // UTF8NON has no row of its own and is shown on row 1. Saving the job stores
                    // whatever value 1 casts to.
                    case JobEncodeType.UTF8NON:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.UTF8:
                        this.cmbEncodeType.Value = 1;
                        break;
                    case JobEncodeType.Default:
                        this.cmbEncodeType.Value = 2;
                        break;
                    case JobEncodeType.Unicode:
                        this.cmbEncodeType.Value = 3;
                        break;
                    // Any other encode type leaves the combo as it is; setting the combo fires
                    // cmbEncodeType_ValueChanged, which writes the value back to the job.
                    default:
                        break;
                }
                
                // From here on Job is cast to TorrelioFilterJobVO, so the value assigned must be
                // of that type.
                this.txtDll.Text = ((TorrelioFilterJobVO)Job).FileIntegration;

                // With no library path, the integration box and its find button start disabled;
                // after this, txtDll_ValueChanged keeps them in step with the path.
                if (string.IsNullOrEmpty(this.txtDll.Text))
                {
                    this.txtIntegration.Enabled = false;
                    this.btnFindIntegration.Enabled = false;
                }

                if (((TorrelioFilterJobVO)Job).Integration != null)
                {
                    this.txtIntegration.Text = ((TorrelioFilterJobVO)Job).Integration.Name;
                }

                // Rebuilds the output tree from the job's root link; a null root disables adding
                // forms.
                this.LoadNodeSubTree(this._job.TORRELIOLinkComponent, null);

                if (this._job.Logo != null)
                {
                    this.txtLogoName.Text = this._job.Logo.Name;
                }

                // _setting is cleared before DoOperation, because DoOperation returns at once
                // while it is still set.
                this._setting = false;
                // This first pass writes the loaded controls back into the job and sets all button
                // states and the Save state.
                this.DoOperation();
            }
        }

        /// <summary>
        /// LoadNodeSubTree: function Load All linkComponent in TreeNode
        /// </summary>
        /// <param name="link">class contents all connectcion.</param>
        /// <param name="parentNode">treeNode that contents the connecting node.</param>
        private void LoadNodeSubTree(TORRELIOLinkComponentVO link, UltraTreeNode parentNode)
        {
            // Builds one tree node per link and recurses into groups, so the tree mirrors the link
            // structure depth-first.
            if (link != null)
            {
                this.btnAddForm.Enabled = true;
                // The node key is the output connection id joined with the link's runtime type
                // name, the same scheme that AddOutputConnection and EditConnectionNode use.
                UltraTreeNode treeNode = new UltraTreeNode(link.OutputConnection.id.ToString() + (link.GetType().ToString()), link.OutputConnection.name);
                // DataKey holds the link object itself; the other handlers read links back from
                // the nodes and never from the job.
                treeNode.DataKey = link;

                if (parentNode != null)
                {
                    parentNode.Nodes.Add(treeNode);
                }
                else
                {
                    this.treeOutputConn.Nodes.Add(treeNode);
                }

                // Only groups have children; each child is loaded under this node before the next
                // sibling is loaded.
                if (link is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO torreLioLinkComponentVO in (link as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    {
                        this.LoadNodeSubTree(torreLioLinkComponentVO, treeNode);
                    }
                }
            }
            else
            {
                // A null link, which happens only when the root is null, disables adding forms;
                // DoOperation later recomputes this button.
                this.btnAddForm.Enabled = false;
            }
        }

        /// <summary>
        /// DoOperation: Function for Control do operation.
        /// </summary>
        private void DoOperation()
        {
            // Returns while the setter is filling the controls, so half-filled values are not
            // copied into the job.
            if (this._setting)
            {
                return;
            }

            // The job is filled first so that the button states and the service check below see
            // the current screen values.
            this.FillJobVO();
            if (this._job.InputConnection != null)
            {
                // With a group selected, outputs can be added under it and the group removed but
                // not edited; with a leaf selected, it can be edited or removed but nothing added.
                if (this.treeOutputConn.SelectedNodes.Count > 0)
                {
                    if (this.treeOutputConn.SelectedNodes[0].DataKey is TORRELIOLinkGroupVO)
                    {
                        this.btnAddOutput.Enabled = true;
                        this.editButton.Enabled = false;
                        this.removeButton.Enabled = true;
                    }
                    else
                    {
                        this.btnAddOutput.Enabled = false;
                        this.editButton.Enabled = true;
                        this.removeButton.Enabled = true;
                    }
                }
                else if (this.treeOutputConn.Nodes.Count > 0)
                {
                    this.btnAddOutput.Enabled = false;
                    this.editButton.Enabled = false;
                    this.removeButton.Enabled = false;
                }
                else
                {
                    this.btnAddOutput.Enabled = true;
                    this.editButton.Enabled = false;
                    this.removeButton.Enabled = false;
                }
            }
            else
            {
                // Without an input connection, output links cannot be changed at all.
                this.btnAddOutput.Enabled = false;
                this.editButton.Enabled = false;
                this.removeButton.Enabled = false;
            }

            // Forms can be added only when the job has both an input connection and a root output
            // link.
            this.btnAddForm.Enabled = this._job.InputConnection != null && this._job.TORRELIOLinkComponent != null;
            // Save follows the service check, so it turns on or off after every change that
            // reaches DoOperation.
            this.btnSave.Enabled = this.Validation();
        }

        /// <summary>
        /// Validation: Function for  Control validation
        /// and check user input.
        /// </summary>
        /// <returns>Return if Control is valid.</returns>
        private bool Validation()
        {
            try
            {
                // CheckTORRELIOJob signals an invalid job by throwing BusinessException. Its
                // message is shown to the user and disables saving.
                this._service.CheckTORRELIOJob(this._job);
                ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", MessageEnum.Information);
                return true;
            }
            catch (eForms.VO.BusinessException be)
            {
                ConnectorMain.Instance.ShowMessage(be.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        /// FillJobVO: Function for Fill JobVO
        /// Fill all information is in the screen.
        /// </summary>
        private void FillJobVO()
        {
            // txtName.Value is cast to string, so the name takes whatever the editor holds,
            // including null.
            this._job.jobName = (string)this.txtName.Value;
            if (this.cmbEncodeType.Value != null)
            {
                // Example: the selected row has id "2", Convert.ToInt32 gives 2, and the job gets
                // (JobEncodeType)2.
                int encodeTypeInt = Convert.ToInt32(this.cmbEncodeType.Value);
                this._job.EncodeType = (JobEncodeType)encodeTypeInt;
            }
            // The job's form list is replaced by the FormControl's current list on every fill.
            this._job.Formulary = this._formControl.Formularies;

            try
            {
                // Nodes[0] is the single root; with an empty tree the indexer throws
                // ArgumentOutOfRangeException, which is caught below and leaves the job with a
                // null root. Child links reach the job only through the root group's own list.
                this._job.TORRELIOLinkComponent = this.treeOutputConn.Nodes[0].DataKey as TORRELIOLinkComponentVO;
            }
            catch (ArgumentOutOfRangeException)
            {
                this._job.TORRELIOLinkComponent = null;
            }

            // The flag is reset before each recomputation, so removing the last cold connection
            // clears it; only the root and its direct children are checked.
            this._job.haveOutputConnectionFormsAndCold = false;
            if (_job.TORRELIOLinkComponent != null)
            {
                if (_job.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (TORRELIOLinkComponentVO output in ((TORRELIOLinkGroupVO)_job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        // Cold connections set the flag.
                        if (output.OutputConnection.ConnectionType == OutputConnectionType.Cold ||
                            output.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                        {
                            _job.haveOutputConnectionFormsAndCold = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (_job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold ||
                        _job.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        _job.haveOutputConnectionFormsAndCold = true;//tem fria
                    }
                }
            }

            ((TorrelioFilterJobVO)this.Job).FileIntegration = this.txtDll.Text;
        }

        /// <summary>
        /// Function evant for the Control
        /// When the user clicked button btnInput.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void btnInput_Click(object sender, EventArgs e)
        {
            // The dialog receives the id stored by the Job setter.
            SelectInputConnectionDialog connectionDialog = new SelectInputConnectionDialog(this._currentImputConnection);
            if (connectionDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen connection may be null, in which case the box is emptied.
                this._job.InputConnection = connectionDialog.Connection;
                this.txtInputConn.Value = this._job.InputConnection == null
                    ? string.Empty
                    : this._job.InputConnection.name;
            }

            // DoOperation runs even when the dialog is cancelled, so the button states are always
            // refreshed.
            this.DoOperation();
        }

        /// <summary>
        /// Function evant for the Control
        /// When the user clicked button btnAddOutput.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void btnAddOutput_Click(object sender, EventArgs e)
        {
            // Opens an empty link dialog; the new link is placed by AddOutputConnection according
            // to the current tree selection.
            TORRELIOLinkComponentDialog outputDialog = new TORRELIOLinkComponentDialog(OutputConnectionEnum.File);
            if (outputDialog.ShowDialog(this) == DialogResult.OK)
            {
                TORRELIOLinkComponentVO outputLink = outputDialog.Link;
                this.AddOutputConnection(outputLink);
                // The change counts as unsaved only when a link was actually added.
                this._confirmFormClosing = true;
            }

            this.DoOperation();
        }

        /// <summary>
        /// AddOutputConnection: function for add output in the tree.
        /// </summary>
        /// <param name="link">link for the node</param>
        private void AddOutputConnection(TORRELIOLinkComponentVO link)
        {
            // The key has the same form as in LoadNodeSubTree, for example id 7 followed by the
            // link's full type name.
            UltraTreeNode treeNode = new UltraTreeNode(
                link.OutputConnection.id.ToString() + (link.GetType().ToString()),
                link.OutputConnection.name);

            treeNode.DataKey = link;

            // With a group selected, the link goes into both the tree and the group's list,
            // keeping the two in step; with a leaf selected, nothing is added.
            if (this.treeOutputConn.SelectedNodes.Count > 0)
            {
                if (this.treeOutputConn.SelectedNodes[0].DataKey is TORRELIOLinkGroupVO)
                {
                    try
                    {
                        TORRELIOLinkGroupVO linkGroup = this.treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkGroupVO;
                        this.treeOutputConn.SelectedNodes[0].Nodes.Add(treeNode);
                        linkGroup.TORRELIOLinkComponent.Add(link);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // With nothing selected the link becomes the root; adding is then disabled because
                // only one root is allowed.
                this.treeOutputConn.Nodes.Add(treeNode);
                this.btnAddOutput.Enabled = false;
            }
        }

        /// <summary>
        /// Function evant for the Control
        /// When the user change the selected node in the tree.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void treeOutputConn_AfterSelect(object sender, SelectEventArgs e)
        {
            // Changing the selection changes which of add, edit and remove apply, so the states
            // are recomputed.
            this.DoOperation();
        }

        /// <summary>
        /// Function evant for the Control
        /// When Control is closing.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void TORRELIOFilterJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing through Save (DialogResult OK) or without edits skips the confirmation;
            // otherwise Utility.ConfirmFormClosing receives the closing event arguments.
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                // Clears the status text that Validation left in the main window.
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Function evant for the Control
        /// ValueChanged in some control.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Wired to the name and input connection boxes; changes made during loading do not
            // count as edits.
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            this.DoOperation();
        }

        /// <summary>
        /// Function evant for the Control
        /// When the user clicked button btnRemove.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?" ,MessageEnum.Question) == DialogResult.Yes)
            {
                // The link is removed from its parent group's list before its node goes, keeping
                // the object graph and the tree in step.
                TORRELIOLinkComponentVO linkExclut = this.treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;

                // A root node has no parent, so only its node is removed; the next FillJobVO then
                // sets the job's root link to null.
                if (this.treeOutputConn.SelectedNodes[0].Parent != null)
                {
                    TORRELIOLinkGroupVO GroupLink = this.treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkGroupVO;
                    GroupLink.TORRELIOLinkComponent.Remove(linkExclut);
                }

                this.treeOutputConn.SelectedNodes[0].Remove();

                // An empty tree lets the user add a new root link.
                if (this.treeOutputConn.Nodes.Count == 0)
                {
                    this.btnAddOutput.Enabled = true;
                }

                this.DoOperation();
                this._confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Function evant for the Control
        /// When the user clicked button editButton.
        /// </summary>
        /// <param name="sender">Control for event occurented</param>
        /// <param name="e">Args for the event</param>
        private void editButton_Click(object sender, EventArgs e)
        {
            // The dialog is given the selected node's existing link to edit.
            TORRELIOLinkComponentDialog outputDialog = new TORRELIOLinkComponentDialog(OutputConnectionEnum.File);
            TORRELIOLinkComponentVO link = (TORRELIOLinkComponentVO)this.treeOutputConn.SelectedNodes[0].DataKey;
            outputDialog.Link = link;
            // The old connection is kept so that EditConnectionNode can put it back when the new
            // key collides with an existing node.
            this._oldOutput = link.OutputConnection;
            if (outputDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.EditConnectionNode(link, outputDialog.Link);
            }

            // The change is counted as unsaved and the states are refreshed even when the dialog
            // is cancelled.
            this.DoOperation();
            this._confirmFormClosing = true;
        }

        /// <summary>
        /// AddDoubleClickRow: Event whem it's double click in row.
        /// </summary>
        /// <param name="sender">Object for control</param>
        /// <param name="e">Event for the control</param>
        private void AddDoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            // Double-clicking a form row acts the same as the edit form button.
            this.EditItem();
        }

        /// <summary>
        /// EditItem: Function Edit item selected
        /// </summary>
        private void EditItem()
        {
            // Editing needs a selected form; otherwise a warning is shown and only DoOperation
            // runs.
            if (this._formControl.SelectedForm() != null)
            {
                // The form dialog is offered the cold connections of the current output links and
                // the job's full form list.
                FormularyDanfeDialog dialog = new FormularyDanfeDialog(this.GetColdConnection());
                dialog.Formulary = this._formControl.Formularies;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (FormularyVO form in dialog.Formulary)
                    {
                        // An Id above 0 marks a stored form, which is saved at once through the
                        // service; its children take the parent's job, stored children are saved,
                        // and new children are added to the FormControl.
                        if (((FormularyDefault)form).Id > 0)
                        {
                            this._serviceFormulary.SetFormulary(form);
                            foreach (FormularyVO child in ((FormularyDefault)form).Formularies)
                            {
                                child.TorrelioJob = form.TorrelioJob;
                                if (((FormularyDefault)child).Id > 0)
                                {
                                    this._serviceFormulary.SetFormulary(child);
                                }
                                else
                                {
                                    this._formControl.AddForm(child);
                                }
                            }
                        }

                        // The form list is refreshed after each form in the dialog's list, whether
                        // or not it was stored.
                        this._formControl.RefreshAll();
                    }
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
            }

            this.DoOperation();
        }

        /// <summary>
        /// EditConnectionNode: Function that edit the 
        /// connection selected in the tree in this case when the LinkComponent is the same group.
        /// </summary>
        /// <param name="oldValue">LinkComponent old value</param>
        /// <param name="newValue">LinkComponent new value</param>
        private void EditConnectionNode(TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            try
            {
                // Assigning a key that another node already has throws, and the catch below
                // handles that case.
                this.treeOutputConn.SelectedNodes[0].Key = newValue.OutputConnection.id.ToString() + (newValue.GetType().ToString());
                this.treeOutputConn.SelectedNodes[0].DataKey = newValue;
                this.treeOutputConn.SelectedNodes[0].Text = newValue.OutputConnection.name;
            }
            catch
            {
                // On a duplicate, the node's link gets its old connection back and stays the
                // node's DataKey.
                Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);
                oldValue.OutputConnection = this._oldOutput;
                this.treeOutputConn.SelectedNodes[0].DataKey = oldValue;
                return;
            }

            // A group replacing a group takes over the old group's child list; a non-group
            // replacement loses the node's child nodes.
            if (newValue is TORRELIOLinkGroupVO)
            {
                if (oldValue is TORRELIOLinkGroupVO)
                {
                    TORRELIOLinkGroupVO newGroup = newValue as TORRELIOLinkGroupVO;
                    TORRELIOLinkGroupVO oldGroup = oldValue as TORRELIOLinkGroupVO;
                    newGroup.TORRELIOLinkComponent = oldGroup.TORRELIOLinkComponent;
                    newValue = newGroup;
                }
            }
            else
            {
                this.treeOutputConn.SelectedNodes[0].Nodes.Clear();
            }

            // For a child node, the parent group's list entry is swapped as well; for the root,
            // FillJobVO picks up the new DataKey from Nodes[0].
            if (this.treeOutputConn.SelectedNodes[0].Parent != null)
            {
                this.SearchAndUpdateConnectionNode(this.treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkComponentVO, oldValue, newValue);
            }
        }

        /// <summary>
        /// SearchAndUpdateConnectionNode: Function search in the list of output connection 
        /// the node that will be update.
        /// </summary>
        /// <param name="parent">The parent Object that contain the list of LinkOutput</param>
        /// <param name="oldValue">Output connection old value</param>
        /// <param name="newValue">Output connection new value</param>
        private void SearchAndUpdateConnectionNode(TORRELIOLinkComponentVO parent, TORRELIOLinkComponentVO oldValue, TORRELIOLinkComponentVO newValue)
        {
            // Only a group parent has a list to update; when oldValue is not in it, the list is
            // left as it is.
            if (parent is TORRELIOLinkGroupVO)
            {
                TORRELIOLinkGroupVO linkParenteVO = parent as TORRELIOLinkGroupVO;
                if (linkParenteVO.TORRELIOLinkComponent.IndexOf(oldValue) > -1)
                {
                    linkParenteVO.TORRELIOLinkComponent[linkParenteVO.TORRELIOLinkComponent.IndexOf(oldValue)] = newValue;
                }
            }
        }

        /// <summary>
        /// Copies the selected encoding into the job at once, even during loading, but counts it as
        /// an edit only outside loading; it does not call DoOperation.
        /// </summary>
        private void cmbEncodeType_ValueChanged(object sender, EventArgs e)
        {
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            if (this.cmbEncodeType.Value != null)
            {
                int encodeTypeInt = Convert.ToInt32(this.cmbEncodeType.Value);
                this._job.EncodeType = (JobEncodeType)encodeTypeInt;
            }
        }

        /// <summary>
        /// RemoveSelectedForm: Function that remove itens seleted in the formControl.
        /// </summary>
        private void RemoveSelectedForm()
        {
            // Takes the FormControl's selected form out of its list; stored forms are removed
            // through the service by the caller first.
            this._formControl.RemoveForm(this._formControl.SelectedForm());
        }

        /// <summary>
        /// Edits the selected form through EditItem, the same as a row double-click.
        /// </summary>
        private void btnEditForm_Click(object sender, EventArgs e)
        {
            this.EditItem();
        }

        /// <summary>
        /// Removes the selected form after the user confirms; with no selection, a warning is
        /// shown.
        /// </summary>
        private void btnRemoveForm_Click(object sender, EventArgs e)
        {
            FormularyVO form = this._formControl.SelectedForm();

            if (form != null)
            {
                if (Utility.ShowMessageBox("Deseja remover este item da lista de formulários deste Job?", MessageEnum.Question) == DialogResult.Yes)
                {
                    // caso exista no banco, remove
                    if (((FormularyDefault)form).Id > 0)
                    {
                        // A stored form is deleted through the service at once, before and apart
                        // from saving the job.
                        this._serviceFormulary.RemoveFormulary(form);
                    }

                    this.RemoveSelectedForm();
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a remoção", MessageEnum.Warning);
            }

            this.DoOperation();
        }

        /// <summary>
        /// Opens the form dialog with the job's forms and cold connections; each returned form is
        /// tied to this job.
        /// </summary>
        private void btnAddForm_Click_1(object sender, EventArgs e)
        {
            FormularyDanfeDialog formularyDialog = new FormularyDanfeDialog(this.GetColdConnection());
            formularyDialog.Formulary = this._formControl.Formularies;
            if (formularyDialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (FormularyVO form in formularyDialog.Formulary)
                {
                    form.TorrelioJob = this._job;
                    // Only new forms (Id below 1) are added to the FormControl; stored ones are
                    // already in its list.
                    if (((FormularyDefault)form).Id < 1)
                    {
                        this._formControl.AddForm(form);
                    }
                }
            }

            this.DoOperation();
        }

        /// <summary>
        /// This method collects the cold connections offered to the form dialog. A null root
        /// link yields an empty list.
        /// </summary>
        private List<ColdConnectionVO> GetColdConnection()
        {
            List<ColdConnectionVO> saida = new List<ColdConnectionVO>();
            // The root is taken when its connection object is a ColdConnectionVO.
            if (this._job.TORRELIOLinkComponent != null && this._job.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO)
            {
                saida.Add((ColdConnectionVO)this._job.TORRELIOLinkComponent.OutputConnection);
            }

            // Direct children of a root group are added when their ConnectionType is Cold; deeper
            // levels are not searched.
            if (this._job.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)this._job.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO output in ((TORRELIOLinkGroupVO)this._job.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (output.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        saida.Add((ColdConnectionVO)output.OutputConnection);
                    }
                }
            }

            return saida;
        }

        /// <summary>
        /// Puts the chosen library path into txtDll; a cancelled dialog leaves the path unchanged.
        /// </summary>
        private void btnDllFind_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Setting the text fires txtDll_ValueChanged, which enables the integration box
                // and its button.
                this.txtDll.Text = this.openFileDialog.FileName;
                this.DoOperation();
            }
        }

        /// <summary>
        /// Clears the library and its integration together, in the boxes and in the job, since an
        /// integration is chosen only with a library present.
        /// </summary>
        private void btnCleanDLL_Click(object sender, EventArgs e)
        {
            this.txtDll.Text = string.Empty;
            this.txtIntegration.Text = string.Empty;
            ((TorrelioFilterJobVO)this.Job).FileIntegration = null;
            ((TorrelioFilterJobVO)this.Job).Integration = null;
            this.DoOperation();
        }

        /// <summary>
        /// Counts the change as an edit outside loading, and enables integration selection only
        /// while a library path is present.
        /// </summary>
        private void txtDll_ValueChanged(object sender, EventArgs e)
        {
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            var haveDll = !string.IsNullOrEmpty(this.txtDll.Text);
            this.txtIntegration.Enabled = haveDll;
            this.btnFindIntegration.Enabled = haveDll;
        }

        /// <summary>
        /// Opens the integration selection dialog with a type guessed from the library path;
        /// nothing happens while the path is empty.
        /// </summary>
        private void btnFindIntegration_Click(object sender, EventArgs e)
        {
            string fileIntegration = this.txtDll.Text;

            if (!string.IsNullOrEmpty(fileIntegration))
            {
                // The integration type is chosen from substrings of the library path. A path
                // matching none of them uses Custom.
                var type = IntegrationType.Custom;

                // Example: a path that contains "DatabaseIntegration" and neither of the first two
                // names gives IntegrationType.Database.
                if (fileIntegration.Contains("DefaultIntegration") || fileIntegration.Contains("RennefenIntegration"))
                {
                    type = IntegrationType.Default;
                }
                else if (fileIntegration.Contains("DatabaseIntegration"))
                {
                    type = IntegrationType.Database;
                }

                var dlg = new EEIntegration.IntegrationSelectionDialog(type);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ((TorrelioFilterJobVO)this.Job).Integration = dlg.Integration;
                    this.txtIntegration.Text = ((TorrelioFilterJobVO)this.Job).Integration.Name;
                    this.DoOperation();
                }
            }
        }

        /// <summary>
        /// Clears the job's integration and its box; the clear button is then disabled through
        /// txtIntegration_ValueChanged, so focus moves to the find button.
        /// </summary>
        private void btnCleanIntegration_Click(object sender, EventArgs e)
        {
            this.txtIntegration.Text = string.Empty;
            ((TorrelioFilterJobVO)this.Job).Integration = null;
            this.btnFindIntegration.Focus();
            this.DoOperation();
        }

        /// <summary>
        /// Counts the change as an edit outside loading, and enables the clear button only while an
        /// integration name is shown.
        /// </summary>
        private void txtIntegration_ValueChanged(object sender, EventArgs e)
        {
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            this.btnCleanIntegration.Enabled = !string.IsNullOrEmpty(this.txtIntegration.Text);
        }

        /// <summary>
        /// Stores the chosen logo in the job and shows its name; a cancelled dialog changes
        /// nothing.
        /// </summary>
        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            LogoSelectDialog dlgLogo = new LogoSelectDialog();
            if (dlgLogo.ShowDialog() == DialogResult.OK)
            {
                this.txtLogoName.Text = dlgLogo.Logo.Name;
                this._job.Logo = dlgLogo.Logo;
                this.DoOperation();
            }
        }

        /// <summary>
        /// Removes the logo from the job and empties its name box.
        /// </summary>
        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            this.txtLogoName.Text = string.Empty;
            this._job.Logo = null;
            this.DoOperation();
        }

        /// <summary>
        /// Disposes the designer component container; the form's child controls, including the
        /// FormControl inside formPanel, are disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, binds cmbEncodeType to dtEncodeType (ValueMember "id",
        /// DisplayMember "name"), builds the three tabs and wires every handler; btnSave returns OK
        /// and btnClose returns Cancel, which the FormClosing handler checks.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOFilterJobDialog));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnInput = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.removeButton = new Infragistics.Win.Misc.UltraButton();
            this.editButton = new Infragistics.Win.Misc.UltraButton();
            this.btnAddOutput = new Infragistics.Win.Misc.UltraButton();
            this.treeOutputConn = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtInputConn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.formPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddForm = new System.Windows.Forms.ToolStripButton();
            this.btnEditForm = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveForm = new System.Windows.Forms.ToolStripButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.cmbEncodeType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsTorrelioJob = new System.Data.DataSet();
            this.dtEncodeType = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.tabCtrlJob = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnCleanIntegration = new Infragistics.Win.Misc.UltraButton();
            this.btnCleanDLL = new Infragistics.Win.Misc.UltraButton();
            this.btnFindIntegration = new Infragistics.Win.Misc.UltraButton();
            this.txtIntegration = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDllFind = new Infragistics.Win.Misc.UltraButton();
            this.txtDll = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbDLL = new Infragistics.Win.Misc.UltraLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGroupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtLogoName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnClearLogo = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectLogo = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.formPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.ultraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).BeginInit();
            this.ultraGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.btnInput);
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox1);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel6);
            this.ultraTabPageControl1.Controls.Add(this.txtInputConn);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(514, 180);
            // 
            // btnInput
            // 
            this.btnInput.AutoSize = true;
            this.btnInput.Location = new System.Drawing.Point(387, 12);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(77, 24);
            this.btnInput.TabIndex = 2;
            this.btnInput.Text = "Selecionar...";
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.removeButton);
            this.ultraGroupBox1.Controls.Add(this.editButton);
            this.ultraGroupBox1.Controls.Add(this.btnAddOutput);
            this.ultraGroupBox1.Controls.Add(this.treeOutputConn);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 38);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(514, 142);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Conexões de Saída";
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(432, 78);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(77, 23);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = "Remover";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(432, 49);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(77, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Editar...";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // btnAddOutput
            // 
            this.btnAddOutput.Location = new System.Drawing.Point(432, 20);
            this.btnAddOutput.Name = "btnAddOutput";
            this.btnAddOutput.Size = new System.Drawing.Size(77, 23);
            this.btnAddOutput.TabIndex = 1;
            this.btnAddOutput.Text = "Adicionar...";
            this.btnAddOutput.Click += new System.EventHandler(this.btnAddOutput_Click);
            // 
            // treeOutputConn
            // 
            this.treeOutputConn.Location = new System.Drawing.Point(6, 19);
            this.treeOutputConn.Name = "treeOutputConn";
            this.treeOutputConn.Size = new System.Drawing.Size(420, 119);
            this.treeOutputConn.TabIndex = 0;
            this.treeOutputConn.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeOutputConn_AfterSelect);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(8, 17);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel6.TabIndex = 0;
            this.ultraLabel6.Text = "Conexão de Entrada:";
            // 
            // txtInputConn
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            this.txtInputConn.Appearance = appearance1;
            this.txtInputConn.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtInputConn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtInputConn.Enabled = false;
            this.txtInputConn.Location = new System.Drawing.Point(125, 15);
            this.txtInputConn.Name = "txtInputConn";
            this.txtInputConn.ReadOnly = true;
            this.txtInputConn.Size = new System.Drawing.Size(254, 21);
            this.txtInputConn.TabIndex = 1;
            this.txtInputConn.TabStop = false;
            this.txtInputConn.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.formPanel);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(514, 180);
            // 
            // formPanel
            // 
            this.formPanel.Controls.Add(this.toolStrip);
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanel.Location = new System.Drawing.Point(0, 0);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(514, 180);
            this.formPanel.TabIndex = 1;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddForm,
            this.btnEditForm,
            this.btnRemoveForm});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(514, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddForm
            // 
            this.btnAddForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddForm.Image = ((System.Drawing.Image)(resources.GetObject("btnAddForm.Image")));
            this.btnAddForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddForm.Name = "btnAddForm";
            this.btnAddForm.Size = new System.Drawing.Size(23, 22);
            this.btnAddForm.Text = "Adicionar formulário";
            this.btnAddForm.Click += new System.EventHandler(this.btnAddForm_Click_1);
            // 
            // btnEditForm
            // 
            this.btnEditForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditForm.Image = ((System.Drawing.Image)(resources.GetObject("btnEditForm.Image")));
            this.btnEditForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditForm.Name = "btnEditForm";
            this.btnEditForm.Size = new System.Drawing.Size(23, 22);
            this.btnEditForm.Text = "Editar formulário";
            this.btnEditForm.Click += new System.EventHandler(this.btnEditForm_Click);
            // 
            // btnRemoveForm
            // 
            this.btnRemoveForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveForm.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveForm.Image")));
            this.btnRemoveForm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveForm.Name = "btnRemoveForm";
            this.btnRemoveForm.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveForm.Text = "Remover formulário";
            this.btnRemoveForm.Click += new System.EventHandler(this.btnRemoveForm_Click);
            // 
            // txtName
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance2;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(165, 39);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(360, 21);
            this.txtName.TabIndex = 3;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance3.ForeColorDisabled = System.Drawing.Color.White;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance3;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(165, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 1;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(7, 42);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Nome:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(370, 361);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(451, 361);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Gravar";
            // 
            // cmbEncodeType
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEncodeType.Appearance = appearance4;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance5;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 73;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 47;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            this.cmbEncodeType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEncodeType.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.cmbEncodeType.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEncodeType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Highlight;
            appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEncodeType.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEncodeType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEncodeType.DisplayLayout.Override.CellAppearance = appearance12;
            this.cmbEncodeType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEncodeType.DisplayLayout.Override.CellPadding = 0;
            appearance13.BackColor = System.Drawing.SystemColors.Control;
            appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance13.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEncodeType.DisplayLayout.Override.GroupByRowAppearance = appearance13;
            appearance14.TextHAlignAsString = "Left";
            this.cmbEncodeType.DisplayLayout.Override.HeaderAppearance = appearance14;
            this.cmbEncodeType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbEncodeType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            this.cmbEncodeType.DisplayLayout.Override.RowAppearance = appearance15;
            this.cmbEncodeType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEncodeType.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            this.cmbEncodeType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEncodeType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEncodeType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEncodeType.DisplayMember = "name";
            this.cmbEncodeType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEncodeType.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEncodeType.Location = new System.Drawing.Point(165, 66);
            this.cmbEncodeType.Name = "cmbEncodeType";
            this.cmbEncodeType.Size = new System.Drawing.Size(139, 22);
            this.cmbEncodeType.TabIndex = 5;
            this.cmbEncodeType.ValueMember = "id";
            this.cmbEncodeType.ValueChanged += new System.EventHandler(this.cmbEncodeType_ValueChanged);
            // 
            // dsTorrelioJob
            // 
            this.dsTorrelioJob.DataSetName = "dsTorrelioJob";
            this.dsTorrelioJob.Tables.AddRange(new System.Data.DataTable[] {
            this.dtEncodeType,
            this.dataTable1});
            // 
            // dtEncodeType
            // 
            this.dtEncodeType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtEncodeType.TableName = "dtEncodeType";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "id";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "name";
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dataTable1.TableName = "tbAutomaticFields";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Nome";
            this.dataColumn3.ColumnName = "Name";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Valor";
            this.dataColumn4.ColumnName = "Value";
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(7, 70);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(144, 14);
            this.ultraLabel16.TabIndex = 4;
            this.ultraLabel16.Text = "Codificação dos caracteres:";
            // 
            // tabCtrlJob
            // 
            this.tabCtrlJob.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlJob.Name = "tabCtrlJob";
            this.tabCtrlJob.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabCtrlJob.Size = new System.Drawing.Size(200, 100);
            this.tabCtrlJob.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(196, 77);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl1.Size = new System.Drawing.Size(200, 100);
            this.ultraTabControl1.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(196, 77);
            // 
            // ultraTabControl2
            // 
            this.ultraTabControl2.Controls.Add(this.ultraTabSharedControlsPage3);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl2.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl2.Location = new System.Drawing.Point(8, 149);
            this.ultraTabControl2.Name = "ultraTabControl2";
            this.ultraTabControl2.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.ultraTabControl2.Size = new System.Drawing.Size(518, 206);
            this.ultraTabControl2.TabIndex = 14;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Conexões";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Formulários";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Impressão";
            this.ultraTabControl2.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(514, 180);
            // 
            // btnCleanIntegration
            // 
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(470, 122);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 13;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new System.EventHandler(this.btnCleanIntegration_Click);
            // 
            // btnCleanDLL
            // 
            this.btnCleanDLL.Location = new System.Drawing.Point(470, 97);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 9;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new System.EventHandler(this.btnCleanDLL_Click);
            // 
            // btnFindIntegration
            // 
            this.btnFindIntegration.Location = new System.Drawing.Point(440, 122);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 12;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new System.EventHandler(this.btnFindIntegration_Click);
            // 
            // txtIntegration
            // 
            appearance17.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance17;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(165, 122);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(269, 21);
            this.txtIntegration.TabIndex = 11;
            this.txtIntegration.ValueChanged += new System.EventHandler(this.txtIntegration_ValueChanged);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(8, 129);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 10;
            this.ultraLabel24.Text = "Integração:";
            // 
            // btnDllFind
            // 
            this.btnDllFind.Location = new System.Drawing.Point(440, 97);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 8;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance18.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance18;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDll.Location = new System.Drawing.Point(165, 97);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(269, 21);
            this.txtDll.TabIndex = 7;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(9, 104);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 6;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dll";
            this.openFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.openFileDialog.Title = "DLL de Integração";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.panel1);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(514, 180);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraGroupBox10);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(514, 180);
            this.panel1.TabIndex = 0;
            // 
            // ultraGroupBox10
            // 
            this.ultraGroupBox10.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox10.Controls.Add(this.txtLogoName);
            this.ultraGroupBox10.Controls.Add(this.btnClearLogo);
            this.ultraGroupBox10.Controls.Add(this.btnSelectLogo);
            this.ultraGroupBox10.Controls.Add(this.ultraLabel14);
            this.ultraGroupBox10.Location = new System.Drawing.Point(2, 5);
            this.ultraGroupBox10.Name = "ultraGroupBox10";
            this.ultraGroupBox10.Size = new System.Drawing.Size(510, 54);
            this.ultraGroupBox10.TabIndex = 98;
            this.ultraGroupBox10.Text = "Logotipo usado nos formulários";
            // 
            // txtLogoName
            // 
            appearance19.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance19.BackColor2 = System.Drawing.Color.Transparent;
            appearance19.ForeColor = System.Drawing.Color.White;
            this.txtLogoName.Appearance = appearance19;
            this.txtLogoName.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtLogoName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtLogoName.Location = new System.Drawing.Point(186, 20);
            this.txtLogoName.Name = "txtLogoName";
            this.txtLogoName.ReadOnly = true;
            this.txtLogoName.Size = new System.Drawing.Size(230, 21);
            this.txtLogoName.TabIndex = 0;
            // 
            // btnClearLogo
            // 
            this.btnClearLogo.Location = new System.Drawing.Point(450, 19);
            this.btnClearLogo.Name = "btnClearLogo";
            this.btnClearLogo.Size = new System.Drawing.Size(49, 23);
            this.btnClearLogo.TabIndex = 2;
            this.btnClearLogo.Text = "Limpar";
            this.btnClearLogo.Click += new System.EventHandler(this.btnClearLogo_Click);
            // 
            // btnSelectLogo
            // 
            this.btnSelectLogo.Location = new System.Drawing.Point(420, 19);
            this.btnSelectLogo.Name = "btnSelectLogo";
            this.btnSelectLogo.Size = new System.Drawing.Size(24, 23);
            this.btnSelectLogo.TabIndex = 1;
            this.btnSelectLogo.Text = "...";
            this.btnSelectLogo.Click += new System.EventHandler(this.btnSelectLogo_Click);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(51, 14);
            this.ultraLabel14.TabIndex = 69;
            this.ultraLabel14.Text = "Logotipo:";
            // 
            // TORRELIOFilterJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 393);
            this.Controls.Add(this.btnCleanIntegration);
            this.Controls.Add(this.btnCleanDLL);
            this.Controls.Add(this.btnFindIntegration);
            this.Controls.Add(this.txtIntegration);
            this.Controls.Add(this.ultraLabel24);
            this.Controls.Add(this.btnDllFind);
            this.Controls.Add(this.txtDll);
            this.Controls.Add(this.lbDLL);
            this.Controls.Add(this.ultraTabControl2);
            this.Controls.Add(this.cmbEncodeType);
            this.Controls.Add(this.ultraLabel16);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TORRELIOFilterJobDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-FilterJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOFilterJobDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.formPanel.ResumeLayout(false);
            this.formPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrlJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).EndInit();
            this.ultraTabControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
