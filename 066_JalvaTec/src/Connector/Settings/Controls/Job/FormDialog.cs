/*
 * A Windows Forms dialog for editing one formulary of a job. Its constructors get the formulary
 * and output-connection services from the connector's factory, then enable, hide or move controls
 * by job type, output connection type and whether the central configuration is active. Setting
 * Formularies suggests the lowest free order number for a new entry, and setting Form copies the
 * FormularyVO's values into the controls and rearranges the portrait and landscape tabs. The
 * constructors and both setters raise the shared _setting flag while they write to controls.
 * NewFormulary must be set before Formularies, because the order is only suggested when it is
 * already true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Core.Service;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Shared;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.VO.Device;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Mapper;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Services.Pool.Exceptions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Configurations;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.ConnectionDevice;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormDialog : Form
    {
        /// <summary>
        /// Read only by the Formularies setter, which suggests a free order number only when this
        /// is true at the moment of assignment.
        /// </summary>
        public bool NewFormulary { get; set; }
        /// <summary>
        /// Set to true while the constructors and property setters write values into controls, and
        /// back to false once they finish.
        /// </summary>
        bool _setting;
        IFormularyService service;
        IOutputConnectionService serviceOutputConnection;
        /// <summary>
        /// The list exactly as assigned through Formularies; the getter returns the same reference.
        /// </summary>
        List<FormularyVO> _formularies;
        bool _confirmFormClosing;

        private System.ComponentModel.IContainer components;
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel1;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraCheckEditor chkDanfe;
        private UltraLabel ultraLabel6;
        private UltraNumericEditor txtNOrder;
        private OpenFileDialog formFileDialog;
        private DataSet dsForm;
        private DataTable tbAutomaticFields;
        private DataColumn dcName;
        private DataColumn dcValue;
        private UltraCheckEditor chkRemoveSpacesEmpty;
        private DataTable tbColdConnection;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private UltraCheckEditor chkRuntimeChoiced;
        private UltraGroupBox ultraGroupBox3;
        private DataColumn dcAutoValue;
        private UltraCheckEditor chkCold;
        private UltraCheckEditor chkNotPrint;
        private TabPage tabPage4;
        private UltraGrid automaticFieldsGrid;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddAutomaticFields;
        private ToolStripButton btnRemoveAutomaticFields;
        private ToolStrip miniToolStrip;
        private TabPage tabPage3;
        private UltraTextEditor txtPJLFooter;
        private UltraTextEditor txtPJLHeader;
        private UltraLabel ultraLabel16;
        private UltraLabel ultraLabel17;
        private TabControl tabControl1;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadioButton rbLandscape;
        private RadioButton rbPortrait;
        private RadioButton rbAll;
        public TabControl tForms;
        private TabPage formulary;
        private UltraTextEditor txtPathWithoutDeliveryOrWithdraw;
        private UltraNumericEditor txtItensWithoutDeliveryOrWithdraw;
        private UltraButton ultraButton3;
        private UltraTextEditor txtPrinter;
        private UltraButton btnCleanPathVerso;
        private UltraGroupBox groupContingencyForm;
        private Label label1;
        private UltraButton btnCleanContPathVerso;
        private UltraNumericEditor txtContingencyNItemsVerso;
        private UltraButton btnFindContingencyPathVerso;
        private UltraLabel ultraLabel18;
        private UltraTextEditor txtContingencyPathVerso;
        private UltraButton btnCleanContPath;
        private UltraNumericEditor txtNItemsContingency;
        private UltraButton btnFindContingencyPath;
        private UltraLabel ultraLabel19;
        private UltraTextEditor txtContingencyPath;
        private UltraLabel ultraLabel10;
        private UltraNumericEditor txtNItemsVerso;
        private UltraLabel ultraLabel2;
        private UltraLabel lblNItemsVerso;
        private UltraTextEditor txtInitialTag;
        private UltraButton btnPathVerso;
        private UltraTextEditor txtPath;
        private UltraTextEditor txtPathVerso;
        private UltraLabel ultraLabel3;
        private UltraLabel lblPathVerso;
        private UltraTextEditor txtFinalTag;
        private UltraLabel ultraLabel4;
        private UltraLabel ultraLabel5;
        private UltraCombo cmbColdConnection;
        private UltraTextEditor txtRawData;
        private UltraLabel ultraLabel15;
        private UltraButton btnFindParent;
        private UltraNumericEditor txtNPrint;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel14;
        private UltraLabel ultraLabel8;
        private UltraNumericEditor txtNItems;
        private UltraLabel ultraLabel9;
        private UltraLabel ultraLabel13;
        private UltraTextEditor txtParentPath;
        private UltraTextEditor txtRawDataContingency;
        private UltraButton ultraButton1;
        private UltraLabel ultraLabel12;
        private UltraButton btnFindPrinter;
        private UltraTextEditor txtPrinterContingency;
        private UltraButton btnFindMapper;
        private UltraButton btnFindPrinterContingencia;
        private UltraTextEditor txtMapper;
        private UltraLabel ultraLabel11;
        private TabPage formularyLandscape;
        private UltraTextEditor txtPathWithoutDeliveryOrWithdrawLandscape;
        private UltraNumericEditor txtItensWithoutDeliveryOrWithdrawLandscape;
        private UltraButton ultraButton7;
        private UltraLabel ultraLabel26;
        private UltraLabel ultraLabel23;
        private UltraGroupBox ultraGroupBox1;
        private UltraButton ultraButton5;
        private UltraNumericEditor txtNItemsContingencyLandscape;
        private UltraButton ultraButton6;
        private UltraLabel ultraLabel24;
        private UltraTextEditor txtContingencyPathLandscape;
        private UltraLabel ultraLabel25;
        private UltraLabel ultraLabel20;
        private UltraTextEditor txtPathLandscape;
        private UltraNumericEditor txtNPrintLandscape;
        private UltraLabel ultraLabel21;
        private UltraNumericEditor txtNItemsLandscape;
        private UltraLabel ultraLabel22;
        private UltraButton ultraButton2;

        /// <summary>
        /// Stores the job's existing formularies and, for a new formulary, fills txtNOrder with the
        /// smallest positive order number not already in use.
        /// </summary>
        public List<FormularyVO> Formularies
        {
            get { return _formularies; }
            set
            {
                _formularies = value;
                _setting = true;
                if (NewFormulary)
                {
                    List<int> orders = new List<int>();
                    // The foreach casts each element, and each of its Formularies, to
                    // FormularyDefault. Only the top level and one nested level are collected, so
                    // orders deeper than that are not considered.
                    foreach (FormularyDefault form in _formularies)
                    {
                        orders.Add(form.Norder);
                        foreach (FormularyDefault innerForm in form.Formularies)
                        {
                            orders.Add(innerForm.Norder);
                        }
                    }
                    // Counts up from 1 until it finds a number not in the list. For example, with
                    // orders {1, 2, 4} it tries 1 and 2, then stops at 3. The loop always ends
                    // because the list is finite.
                    var order = 1;
                    while (true)
                    {
                        if (!orders.Contains(order))
                        {
                            txtNOrder.Value = order;
                            break;
                        }
                        order++;
                    }
                }
                // Cleared only after txtNOrder has been written.
                _setting = false;
            }
        }
        /// <summary>
        /// The formulary being edited. It is a fresh FormularyVO until Form is assigned, and the
        /// Form setter replaces it with the caller's instance.
        /// </summary>
        FormularyVO _form;
        bool _isFormsJob;
        /// <summary>
        /// Holds 1 for portrait, 2 for landscape and 0 for both. Only the Form setter sets it, and
        /// only in the central configuration.
        /// </summary>
        private int _formularyType;

        /// <summary>
        /// Builds the dialog for a given job. The job's type and the output connection type decide
        /// which controls are usable before any formulary values are loaded.
        /// </summary>
        public FormDialog(TorrelioJobVO job, OutputConnectionEnum type)
        {
            _setting = true;
            // Computed before InitializeComponent, so it depends only on the job's runtime type.
            _isFormsJob = job is TorrelioFormJobVO;
            InitializeComponent();
            _form = new FormularyVO();
            // The "as" cast gives null when the job's link component is not a group, and the
            // cold-connection block checks for that before use.
            TORRELIOLinkGroupVO linkComponent = job.TORRELIOLinkComponent as TORRELIOLinkGroupVO;

            _form.TorrelioJob = job;
            service = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
            serviceOutputConnection = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);

            // The verso path controls follow whatever state chkDanfe has when the designer creates
            // it, because no formulary has been loaded yet.
            txtPathVerso.Enabled = chkDanfe.Checked;
            btnCleanPathVerso.Enabled = chkDanfe.Checked;
            btnPathVerso.Enabled = chkDanfe.Checked;
            // The DANFE option is shown only for NF-e jobs.
            chkDanfe.Visible = job is TorrelioNfeJobVO;

            // For a cold connection, the contingency raw data and contingency printer controls are
            // disabled, and the cold connection combo is filled from the job's links.
            if (type == OutputConnectionEnum.ColdConnection)
            {
                txtRawDataContingency.Enabled = false;
                btnFindPrinterContingencia.Enabled = false;
                txtPrinterContingency.Enabled = false;
                if (linkComponent != null && linkComponent.TORRELIOLinkComponent.Count > 0)
                {
                    // The table is rebuilt, and the combo enabled, only when the group has at
                    // least one link. Otherwise the combo keeps its designer state and rows.
                    tbColdConnection.Rows.Clear();
                    cmbColdConnection.Enabled = true;

                    // The first row is a blank entry with an empty id and a single-space name.
                    // After it comes one row per link, holding that link's output connection id
                    // and name.
                    tbColdConnection.Rows.Add(new object[] { "", " " });
                    foreach (TORRELIOLinkComponentVO item in linkComponent.TORRELIOLinkComponent)
                    {
                        tbColdConnection.Rows.Add(new object[] { item.OutputConnection.id, item.OutputConnection.name });
                    }
                }

                // chkDanfe and the runtime-choice option are disabled, and chkCold is enabled.
                // chkDanfe is set to disabled twice here, with the same result.
                chkDanfe.Enabled = false;
                chkRuntimeChoiced.Enabled = false;

                chkCold.Enabled = true;
                chkDanfe.Enabled = false;
            }

            // Outside the central configuration, there is no orientation choice. The radio buttons
            // are unchecked and hidden, the landscape tab is removed, and the main tab is renamed.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                this.rbPortrait.Checked = false;
                this.rbLandscape.Checked = false;
                this.rbAll.Checked = false;
                this.rbPortrait.Visible = false;
                this.rbLandscape.Visible = false;
                this.rbAll.Visible = false;
                // The id field, order field and order label are moved to fixed pixel coordinates.
                this.txtId.Location = new Point(155, 6);
                this.txtNOrder.Location = new Point(357, 6);
                this.ultraLabel6.Location = new Point(309, 9);
                this.tForms.TabPages.Remove(formularyLandscape);
                this.formulary.Text = "Formulário";
                // The controls for the items without delivery or withdrawal are hidden on both
                // tabs, together with their labels and buttons.
                this.txtItensWithoutDeliveryOrWithdraw.Visible = false;
                this.txtPathWithoutDeliveryOrWithdraw.Visible = false;
                this.txtItensWithoutDeliveryOrWithdrawLandscape.Visible = false;
                this.txtPathWithoutDeliveryOrWithdrawLandscape.Visible = false;
                this.ultraLabel23.Visible = false;
                this.ultraLabel26.Visible = false;
                this.ultraButton3.Visible = false;
                this.ultraButton7.Visible = false;
            }
            else
            {
                // In the central configuration, the mapper box and cold connection combo are
                // hidden, and two labels get new text.
                this.ultraButton3.Visible = true;
                this.ultraButton7.Visible = true;
                this.ultraLabel8.Text = "Sem entrega e retirada:";
                txtMapper.Visible = false;
                ultraLabel15.Text = "Nº de itens no formulário:";
                cmbColdConnection.Visible = false;
                this.txtItensWithoutDeliveryOrWithdraw.Visible = true;
                this.txtPathWithoutDeliveryOrWithdraw.Visible = true;
                this.ultraLabel23.Visible = true;
                this.ultraLabel26.Visible = true;
                this.txtPathWithoutDeliveryOrWithdrawLandscape.Visible = true;
                this.txtItensWithoutDeliveryOrWithdrawLandscape.Visible = true;
            }
            // In this constructor, _setting is cleared before DoOperation runs. In the
            // parameterless one, DoOperation runs while _setting is still true.
            _setting = false;
            DoOperation();
        }
        /// <summary>
        /// Builds the dialog without a job. No control is enabled, hidden or moved by job type or
        /// configuration, so the designer state stays as it is.
        /// </summary>
        public FormDialog()
        {
            _setting = true;
            InitializeComponent();
            _form = new FormularyVO();
            service = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
            serviceOutputConnection = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);

            DoOperation();
            _setting = false;
        }

        /// <summary>
        /// Loads a formulary into every control and keeps the reference in _form, then sets the tab
        /// layout for the configured orientation.
        /// </summary>
        public FormularyVO Form
        {
            get { return _form; }
            set
            {
                _setting = true;
                _form = value;
                // FormularyType 1 selects portrait and 2 selects landscape. Any other value,
                // including 0, selects the option for both.
                if (_form.FormularyType == 1)
                {
                    rbPortrait.Checked = true;
                }
                else if (_form.FormularyType == 2)
                {
                    rbLandscape.Checked = true;
                }
                else
                {
                    rbAll.Checked = true;
                }
                // An Id of zero or less shows an empty box, as for an unsaved formulary. The count
                // fields blank only negative values, so 0 is shown as "0".
                txtId.Text = _form.Id > 0 ? _form.Id.ToString() : string.Empty;
                txtPath.Text = _form.Path;
                txtPathLandscape.Text = _form.PathLandscape;
                txtNItems.Text = _form.NumberItems >= 0 ? _form.NumberItems.ToString() : string.Empty;
                txtNItemsLandscape.Text = _form.NumberItemsLandscape >= 0 ? _form.NumberItemsLandscape.ToString() : string.Empty;
                // A verso path made only of whitespace is shown as empty rather than copied as it
                // is.
                txtPathVerso.Text = string.IsNullOrWhiteSpace(_form.PathVerso) ? string.Empty : _form.PathVerso;
                txtNItemsVerso.Text = _form.NumberItemsVerso >= 0 ? _form.NumberItemsVerso.ToString() : string.Empty;
                txtNPrint.Text = _form.TotalPrint >= 0 ? _form.TotalPrint.ToString() : string.Empty;
                txtNPrintLandscape.Text = _form.TotalPrintLandscape >= 0 ? _form.TotalPrintLandscape.ToString() : string.Empty;
                txtInitialTag.Text = _form.InitialTag;
                txtFinalTag.Text = _form.FinalTag;
                txtRawData.Text = _form.RawData;
                txtRawDataContingency.Text = _form.RawDataContingency;
                txtNOrder.Text = _form.Norder > 0 ? _form.Norder.ToString() : string.Empty;
                // Shows the parent formulary's path, or an empty string when there is no parent.
                txtParentPath.Text = _form.ParentFormulary != null ? _form.ParentFormulary.Path : string.Empty;
                chkDanfe.Checked = _form.IsDanfe;
                chkNotPrint.Checked = _form.NotPrint;

                // The verso path, verso count and their buttons are enabled only for DANFE
                // formularies. Unlike the constructor, this also covers txtNItemsVerso.
                txtPathVerso.Enabled = _form.IsDanfe;
                txtNItemsVerso.Enabled = _form.IsDanfe;
                btnCleanPathVerso.Enabled = _form.IsDanfe;
                btnPathVerso.Enabled = _form.IsDanfe;

                // A DANFE formulary disables chkCold. This setter never enables it again when
                // IsDanfe is false.
                if (_form.IsDanfe)
                {
                    chkCold.Enabled = false;
                }
                chkCold.Checked = _form.InsertInCold;
                chkRuntimeChoiced.Checked = _form.RuntimeChoiced;
                chkRemoveSpacesEmpty.Checked = _form.RemoveBlankSpaces;
                // Reads chkDanfe after it was set from IsDanfe, so the item counts are editable
                // only for DANFE formularies.
                txtNItems.Enabled = chkDanfe.Checked;
                txtNItemsLandscape.Enabled = chkDanfe.Checked;
                txtMapper.Text = _form.Mapper != null ? _form.Mapper.name : string.Empty;
                // The combo gets -1 when no cold connection is set.
                cmbColdConnection.Value = _form.ColdConnection != null ? _form.ColdConnection.id : -1;
                // The null-conditional leaves the printer boxes with null text when no printer is
                // set.
                txtPrinter.Text = _form.Printer?.Name;
                txtPrinterContingency.Text = _form.PrinterContingency?.Name;
                txtRawDataContingency.Text = _form.RawDataContingency ?? string.Empty;
                txtPJLHeader.Value = _form.PjlHeaderData;
                txtPJLFooter.Value = _form.PjlFooterData;
                // Rows are added to tbAutomaticFields without clearing it first, so each
                // assignment adds this form's fields after any rows already there.
                foreach (var automticField in _form.AutomaticFields)
                {
                    tbAutomaticFields.Rows.Add(new object[] { automticField.Name, automticField.Value });
                }
                txtContingencyPath.Text = _form.PathContingency;
                txtNItemsContingency.Text = _form.NumberItemsContingency >= 0 ? _form.NumberItemsContingency.ToString() : string.Empty;
                txtContingencyPathVerso.Text = string.IsNullOrWhiteSpace(_form.PathContingencyVerso) ? string.Empty : _form.PathContingencyVerso;
                txtContingencyNItemsVerso.Text = _form.NumberItemsContingencyVerso >= 0 ? _form.NumberItemsContingencyVerso.ToString() : string.Empty;
                txtContingencyPathLandscape.Text = _form.PathContingencyLandscape;
                txtNItemsContingencyLandscape.Text = _form.NumberItemsContingencyLandscape >= 0 ? _form.NumberItemsContingencyLandscape.ToString() : string.Empty;

                // The fields for items without delivery or withdrawal are filled only in the
                // central configuration, where the constructor makes them visible.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    txtPathWithoutDeliveryOrWithdraw.Text = _form.PathWithoutDeliveryOrWithdraw;
                    txtItensWithoutDeliveryOrWithdraw.Text = _form.NumberItemsWithoutDeliveryOrWithdraw >= 0 ? _form.NumberItemsWithoutDeliveryOrWithdraw.ToString() : string.Empty;

                    txtPathWithoutDeliveryOrWithdrawLandscape.Text = _form.PathWithoutDeliveryOrWithdrawLandscape;
                    txtItensWithoutDeliveryOrWithdrawLandscape.Text = _form.NumberItemsWithoutDeliveryOrWithdrawLandscape >= 0 ? _form.NumberItemsWithoutDeliveryOrWithdrawLandscape.ToString() : string.Empty;
                }

                // Cleared before the tab layout and DoOperation run, so the Checked assignments
                // below happen with _setting false.
                _setting = false;

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // A single orientation keeps only the main tab, titled for that orientation.
                    // Any other type adds the landscape tab back if it is missing, so both tabs
                    // are shown.
                    if (_form.FormularyType == 1)
                    {
                        rbPortrait.Checked = true;
                        this.tForms.TabPages.Remove(formularyLandscape);
                        formulary.Text = "Formulário Retrato";
                        _formularyType = 1;
                    }

                    else if (_form.FormularyType == 2)
                    {
                        rbLandscape.Checked = true;
                        this.tForms.TabPages.Remove(formularyLandscape);
                        formulary.Text = "Formulário Paisagem";
                        _formularyType = 2;
                    }
                    else
                    {
                        rbAll.Checked = true;
                        if (!tForms.TabPages.Contains(formularyLandscape))
                        {
                            this.tForms.TabPages.Add(formularyLandscape);
                        }
                        formulary.Text = "Formulário Retrato";
                        _formularyType = 0;
                    }
                }
                // Runs after every control has been filled and _setting has been cleared.
                DoOperation();
            }
        }
    }
}
