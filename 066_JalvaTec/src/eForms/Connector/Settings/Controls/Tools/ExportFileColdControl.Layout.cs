using ICSharpCode.SharpZipLib.Zip;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Log;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.OutputConnection.exception;
using JalvaTec.Services.Business.Version;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Connection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class ExportFileColdControl
    {
        /// <summary>
        /// The designer layout of this screen is not in the sources: this creates each control the
        /// class declares, lists them in declaration order, puts the tab pages on the tab control
        /// and wires the handlers named control_Event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.dsColds = new DataSet();
            this.dtCold = new DataTable();
            this.dataColumn1 = new DataColumn();
            this.dataColumn2 = new DataColumn();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.dsExportTypes = new DataSet();
            this.dtExportTypes = new DataTable();
            this.dataColumn4 = new DataColumn();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.dsColdType = new DataSet();
            this.dtColdType = new DataTable();
            this.dataColumn7 = new DataColumn();
            this.dataColumn8 = new DataColumn();
            this.gridColdConnections = new UltraGrid();
            this.dsColdConnections = new DataSet();
            this.dtColdConnections = new DataTable();
            this.dataColumn9 = new DataColumn();
            this.dataColumn10 = new DataColumn();
            this.dataColumn11 = new DataColumn();
            this.cbColdType = new UltraCombo();
            this.ultraLabel8 = new UltraLabel();
            this.txtDocNumber = new UltraTextEditor();
            this.ultraLabel9 = new UltraLabel();
            this.txtKey = new UltraTextEditor();
            this.txtCnpjDest = new UltraTextEditor();
            this.txtCnpjRemetente = new UltraTextEditor();
            this.txtCnpjRecebedor = new UltraTextEditor();
            this.txtCnpjExpedidor = new UltraTextEditor();
            this.txtCnpjTomador = new UltraTextEditor();
            this.txtCnpjEmit = new UltraTextEditor();
            this.ultraLabel11 = new UltraLabel();
            this.ultraLabel12 = new UltraLabel();
            this.ultraLabel13 = new UltraLabel();
            this.ultraLabel14 = new UltraLabel();
            this.cmbDEmiTo = new UltraDateTimeEditor();
            this.cmbDEmiFrom = new UltraDateTimeEditor();
            this.ultraLabel16 = new UltraLabel();
            this.ultraLabel17 = new UltraLabel();
            this.ultraLabel18 = new UltraLabel();
            this.ultraLabel19 = new UltraLabel();
            this.ultraLabel20 = new UltraLabel();
            this.ultraLabel56 = new UltraLabel();
            this.ultraGroupBox21 = new UltraGroupBox();
            this.pictureBox10 = new PictureBox();
            this.ultraGroupBox4 = new UltraGroupBox();
            this.txtDocSerie = new UltraTextEditor();
            this.ultraLabel21 = new UltraLabel();
            this.ultraGroupBox5 = new UltraGroupBox();
            this.ultraGroupBox3 = new UltraGroupBox();
            this.txtColdFilter = new UltraTextEditor();
            this.ultraLabel15 = new UltraLabel();
            this.chkNamespace = new CheckBox();
            this.cbExportType = new UltraCombo();
            this.label2 = new Label();
            this.txtFolder = new UltraTextEditor();
            this.ultraLabel22 = new UltraLabel();
            this.chkZipExport = new CheckBox();
            this.chkGroupExport = new CheckBox();
            this.ultraGroupBox7 = new UltraGroupBox();
            this.btnStop = new Button();
            this.btnProcess = new Button();
            this.pBar = new ProgressBar();
            this.ultraGroupBox6 = new UltraGroupBox();
            this.cbFileType = new UltraCombo();
            this.ultraLabel23 = new UltraLabel();
            this.dsFileType = new DataSet();
            this.dtFileType = new DataTable();
            this.dataColumn12 = new DataColumn();
            this.dataColumn13 = new DataColumn();
            this.dataColumn3 = new DataColumn();
            this.btnSelectFolder = new UltraButton();
            this.lblStatus = new UltraLabel();
            this.ultraLabel1 = new UltraLabel();
            this.picInfo = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.btnTotalDocuments = new Button();
            this.SuspendLayout();
            this.gridColdConnections.Name = "gridColdConnections";
            this.cbColdType.Name = "cbColdType";
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Text = "ultraLabel8";
            this.ultraLabel8.AutoSize = true;
            this.txtDocNumber.Name = "txtDocNumber";
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Text = "ultraLabel9";
            this.ultraLabel9.AutoSize = true;
            this.txtKey.Name = "txtKey";
            this.txtCnpjDest.Name = "txtCnpjDest";
            this.txtCnpjRemetente.Name = "txtCnpjRemetente";
            this.txtCnpjRecebedor.Name = "txtCnpjRecebedor";
            this.txtCnpjExpedidor.Name = "txtCnpjExpedidor";
            this.txtCnpjTomador.Name = "txtCnpjTomador";
            this.txtCnpjEmit.Name = "txtCnpjEmit";
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Text = "ultraLabel11";
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Text = "ultraLabel12";
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Text = "ultraLabel13";
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Text = "ultraLabel14";
            this.ultraLabel14.AutoSize = true;
            this.cmbDEmiTo.Name = "cmbDEmiTo";
            this.cmbDEmiFrom.Name = "cmbDEmiFrom";
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Text = "ultraLabel16";
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Text = "ultraLabel17";
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Text = "ultraLabel18";
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Text = "ultraLabel19";
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Text = "ultraLabel20";
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel56.Name = "ultraLabel56";
            this.ultraLabel56.Text = "ultraLabel56";
            this.ultraLabel56.AutoSize = true;
            this.ultraGroupBox21.Name = "ultraGroupBox21";
            this.ultraGroupBox21.Text = "ultraGroupBox21";
            this.pictureBox10.Name = "pictureBox10";
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Text = "ultraGroupBox4";
            this.txtDocSerie.Name = "txtDocSerie";
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Text = "ultraLabel21";
            this.ultraLabel21.AutoSize = true;
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Text = "ultraGroupBox5";
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Text = "ultraGroupBox3";
            this.txtColdFilter.Name = "txtColdFilter";
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Text = "ultraLabel15";
            this.ultraLabel15.AutoSize = true;
            this.chkNamespace.Name = "chkNamespace";
            this.chkNamespace.Text = "chkNamespace";
            this.chkNamespace.AutoSize = true;
            this.cbExportType.Name = "cbExportType";
            this.label2.Name = "label2";
            this.label2.Text = "label2";
            this.label2.AutoSize = true;
            this.txtFolder.Name = "txtFolder";
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Text = "ultraLabel22";
            this.ultraLabel22.AutoSize = true;
            this.chkZipExport.Name = "chkZipExport";
            this.chkZipExport.Text = "chkZipExport";
            this.chkZipExport.AutoSize = true;
            this.chkGroupExport.Name = "chkGroupExport";
            this.chkGroupExport.Text = "chkGroupExport";
            this.chkGroupExport.AutoSize = true;
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Text = "ultraGroupBox7";
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "btnStop";
            this.btnStop.AutoSize = true;
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Text = "btnProcess";
            this.btnProcess.AutoSize = true;
            this.pBar.Name = "pBar";
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Text = "ultraGroupBox6";
            this.cbFileType.Name = "cbFileType";
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Text = "ultraLabel23";
            this.ultraLabel23.AutoSize = true;
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Text = "btnSelectFolder";
            this.btnSelectFolder.AutoSize = true;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "lblStatus";
            this.lblStatus.AutoSize = true;
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Text = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.picInfo.Name = "picInfo";
            this.btnTotalDocuments.Name = "btnTotalDocuments";
            this.btnTotalDocuments.Text = "btnTotalDocuments";
            this.btnTotalDocuments.AutoSize = true;
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
                new Infragistics.Win.UltraWinTabControl.UltraTab { Key = "ultraTabPageControl2", Text = "ultraTabPageControl2", TabPage = this.ultraTabPageControl2 } });
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraTabControl1.Height = 30;
            this.gridColdConnections.AfterHeaderCheckStateChanged += this.gridColdConnections_AfterHeaderCheckStateChanged;
            this.btnTotalDocuments.Click += this.btnTotalDocuments_Click;
            this.txtColdFilter.ValueChanged += this.txtColdFilter_ValueChanged;
            this.cbColdType.ValueChanged += this.cbColdType_ValueChanged;
            this.gridColdConnections.ClickCell += this.gridColdConnections_ClickCell;
            this.cbFileType.ValueChanged += this.cbFileType_ValueChanged;
            this.btnSelectFolder.Click += this.btnSelectFolder_Click;
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, AutoScroll = true };
            layout.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.gridColdConnections,
                this.cbColdType,
                this.ultraLabel8,
                this.txtDocNumber,
                this.ultraLabel9,
                this.txtKey,
                this.txtCnpjDest,
                this.txtCnpjRemetente,
                this.txtCnpjRecebedor,
                this.txtCnpjExpedidor,
                this.txtCnpjTomador,
                this.txtCnpjEmit,
                this.ultraLabel11,
                this.ultraLabel12,
                this.ultraLabel13,
                this.ultraLabel14,
                this.cmbDEmiTo,
                this.cmbDEmiFrom,
                this.ultraLabel16,
                this.ultraLabel17,
                this.ultraLabel18,
                this.ultraLabel19,
                this.ultraLabel20,
                this.ultraLabel56,
                this.ultraGroupBox21,
                this.pictureBox10,
                this.ultraGroupBox4,
                this.txtDocSerie,
                this.ultraLabel21,
                this.ultraGroupBox5,
                this.ultraGroupBox3,
                this.txtColdFilter,
                this.ultraLabel15,
                this.chkNamespace,
                this.cbExportType,
                this.label2,
                this.txtFolder,
                this.ultraLabel22,
                this.chkZipExport,
                this.chkGroupExport,
                this.ultraGroupBox7,
                this.btnStop,
                this.btnProcess,
                this.pBar,
                this.ultraGroupBox6,
                this.cbFileType,
                this.ultraLabel23,
                this.btnSelectFolder,
                this.lblStatus,
                this.ultraLabel1,
                this.picInfo,
                this.btnTotalDocuments });
            this.Controls.Add(layout);
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "ExportFileColdControl";
            this.Size = new System.Drawing.Size(900, 600);
            // The lists' tables and the columns the screen reads by name or position, bound to their combos and grid.
            this.dataColumn1.ColumnName = "id";
            this.dataColumn2.ColumnName = "name";
            this.dtCold.Columns.AddRange(new DataColumn[] { this.dataColumn1, this.dataColumn2 });
            this.dsColds.Tables.Add(this.dtCold);
            this.dataColumn4.ColumnName = "id";
            this.dataColumn4.DataType = typeof(int);
            this.dataColumn3.ColumnName = "description";
            this.dtExportTypes.Columns.AddRange(new DataColumn[] { this.dataColumn4, this.dataColumn3 });
            this.dsExportTypes.Tables.Add(this.dtExportTypes);
            this.dataColumn7.ColumnName = "id";
            this.dataColumn7.DataType = typeof(int);
            this.dataColumn8.ColumnName = "description";
            this.dtColdType.Columns.AddRange(new DataColumn[] { this.dataColumn7, this.dataColumn8 });
            this.dsColdType.Tables.Add(this.dtColdType);
            this.dataColumn9.ColumnName = "id";
            this.dataColumn9.DataType = typeof(int);
            this.dataColumn10.ColumnName = "name";
            this.dataColumn11.ColumnName = "selecionada";
            this.dataColumn11.DataType = typeof(bool);
            this.dtColdConnections.Columns.AddRange(new DataColumn[] { this.dataColumn9, this.dataColumn10, this.dataColumn11 });
            this.dsColdConnections.Tables.Add(this.dtColdConnections);
            this.dataColumn12.ColumnName = "id";
            this.dataColumn12.DataType = typeof(int);
            this.dataColumn13.ColumnName = "description";
            this.dtFileType.Columns.AddRange(new DataColumn[] { this.dataColumn12, this.dataColumn13 });
            this.dsFileType.Tables.Add(this.dtFileType);
            this.cbColdType.DataSource = this.dtColdType;
            this.cbColdType.ValueMember = "id";
            this.cbColdType.DisplayMember = "description";
            this.cbExportType.DataSource = this.dtExportTypes;
            this.cbExportType.ValueMember = "id";
            this.cbExportType.DisplayMember = "description";
            this.cbFileType.DataSource = this.dtFileType;
            this.cbFileType.ValueMember = "id";
            this.cbFileType.DisplayMember = "description";
            this.gridColdConnections.DataSource = this.dtColdConnections;
            this.ResumeLayout(false);
        }
    }
}
