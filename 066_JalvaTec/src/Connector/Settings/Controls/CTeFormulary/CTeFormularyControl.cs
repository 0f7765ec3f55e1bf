/*
 * Lists the CT-e formularies from the formulary service in a grid and lets the code that hosts it
 * work with the selected one. RefreshAll copies each formulary's id and settings name into
 * dtFormulary, which the grid shows through its binding to dataSet1, and the filter box narrows
 * that list by name. SelectedFormularyCTe goes the other way: it reads the id from the selected
 * row and loads that formulary from the service. Hosts can attach their own selection and
 * double-click handlers, and they can patch the selected row's name or delete that row after a
 * change. When the control sits in MainForm, a double-click opens the edit dialog directly.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public class CTeFormularyControl : UserControl
    {
        #region Atributos
        private IFormularyService _service;
        /// <summary>
        /// Resolved from the connector's service factory when the instance is created, before the
        /// constructor body runs. It is used only to refresh jobs after an edit.
        /// </summary>
        private ITorrelioJobService _jobService = (ITorrelioJobService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.TorrelioJob);
        #endregion Atributos

        #region Construtor
        public CTeFormularyControl()
        {
            // This must come before RefreshAll, because RefreshAll reads txtFilterRegisters and
            // fills dtFormulary and the grid, which are all created here. _service must also be
            // assigned before that call.
            InitializeComponent();
            //Criar serviço que representa a classe FormularyService            
            _service = (IFormularyService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Formulary);

            //Atualizar grid
            RefreshAll();

            //Configuração para o grid detail apresentar apenas uma linha
            cteFormularyGrid.DisplayLayout.MaxRowScrollRegions = 1;

        }
        #endregion Construtor

        #region Métodos com acesso default (interno)
        /// <summary>
        /// Método usado para atualizar o grid 
        /// </summary>
        internal void RefreshAll()
        {
            //Atualizar o datatable com os formulários CT-e
            dtFormulary.Rows.Clear();
            // The table is rebuilt from the service on every call, so edits made elsewhere show up
            // on the next refresh.
            foreach (FormularyCTe formulary in _service.GetCTeFormularys())
            {
                // The match is a case-insensitive substring check on the settings name. For
                // example, the filter "sp" keeps "Matriz SP" and drops "Filial RJ". An empty
                // filter keeps every formulary.
                if (string.IsNullOrEmpty(txtFilterRegisters.Text) || formulary.Config.SettingsName.ToLower().Contains(txtFilterRegisters.Text.ToLower())) //Valida se o texto digitado é parte do nome das configurações
                {
                    // The values go in column order: id (typed short) first, then name.
                    dtFormulary.Rows.Add(new object[] { formulary.Id, formulary.Config.SettingsName });
                }
            }
            Utility.SetGlobalGridProperties(cteFormularyGrid);
        }

        /// <summary>
        /// Método usado para localizar o formulário do CT-e que foi selecionado
        /// </summary>
        internal FormularyCTe SelectedFormularyCTe()
        {
            //Verificar se clicou em algum registro 
            var selecteds = Utility.RowsSelecteds(cteFormularyGrid); ;
            // With no selected row there is nothing to look up, and callers treat null as "nothing
            // selected".
            if (selecteds.Count == 0) return null;

            //Pega o id do formulário pelo grid
            UltraGridRow row = (UltraGridRow)selecteds[0];
            if (row.Cells == null) return null;

            //Encontrar o formulário
            int idFormulary = Convert.ToInt16(row.Cells["id"].Value);
            // The id comes back as a short from the column, is widened to int, and is looked up
            // again in the service. For example, a cell value of 7 fetches the formulary with code
            // 7.
            return _service.FindCTeFormularyByCode(idFormulary);
        }

        /// <summary>
        /// Método usado para adicionar o evento que acontece quando um registro do grid é selecionado
        /// </summary>
        /// <param name="handler">Método que será executado quando ocorrer o evento</param>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // The handler is added next to any handlers already attached, so several hosts can
            // listen at the same time.
            cteFormularyGrid.AfterSelectChange += new AfterSelectChangeEventHandler(handler);
        }

        /// <summary>
        /// Método usado para adicionar o evento que acontece quando ocorre um duplo clique em cima de um formulário
        /// </summary>
        /// <param name="handler">Método que será executado quando ocorrer o evento</param>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            // This adds to the designer-wired cteFormularyGrid_MouseDoubleClick rather than
            // replacing it.
            this.cteFormularyGrid.MouseDoubleClick += new MouseEventHandler(handler);
        }

        /// <summary>
        /// Método usado para selecionar um formulário dentro do grid
        /// </summary>
        /// <param name="cte">Formulario a ser selecionado</param>
        internal void Select(FormularyCTe cte)
        {
            cteFormularyGrid.BeginUpdate();
            try
            {
                // Only the name cell of the first selected row is overwritten, so the caller must
                // have a selected row. The id cell and the service are left untouched.
                cteFormularyGrid.Selected.Rows[0].Cells["name"].Value = cte.Config.SettingsName;
            }
            finally
            {
                // Running this in finally restores painting even if the cell write throws.
                cteFormularyGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Método usado para remover o formulário selecionado
        /// </summary>
        internal void Delete()
        {
            cteFormularyGrid.BeginUpdate();
            try
            {
                UltraGridRow rowRemove, selectRow;
                // The row taken is the first selected one, so a selection must exist before Delete
                // is called. The caller removes the formulary from the service first.
                rowRemove = cteFormularyGrid.Selected.Rows[0];

                //Encontrar próximo registro
                selectRow = rowRemove.GetSibling(SiblingRow.Next);
                // The next row is preferred and the previous one is the fallback. If the deleted
                // row was the only one, nothing ends up selected.
                if (selectRow == null)
                    selectRow = rowRemove.GetSibling(SiblingRow.Previous);

                //Remover o formulario selecionado
                rowRemove.Delete(false);

                //Posiciona e seleciona no próximo registro do grid
                if (selectRow != null)
                {
                    cteFormularyGrid.ActiveRow = selectRow;
                    cteFormularyGrid.ActiveRow.Selected = true;
                }

            }
            finally
            {
                cteFormularyGrid.EndUpdate();
            }

        }

        #endregion Métodos com acesso default (interno)

        #region Métodos privados
        private void cteFormularyGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Outside MainForm this handler does nothing, and only handlers added through
            // AddMouseDoubleClickEvent react.
            if ((ParentForm is MainForm) == false) return;
            //Localizar o formulário selecionado
            FormularyCTe formulary = SelectedFormularyCTe();
            if (formulary != null)
            {
                //Mostrar o formulário selecionado
                CTeFormularyDialog f = new CTeFormularyDialog();
                f.Formulary = formulary;
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // The edited formulary is saved first. The grid row is then patched, and
                    // RefreshAll reloads everything from the service with the current filter.
                    _service.SetCTeFormulary(f.Formulary);
                    Select(formulary); //Selecionar o formulário editado dentro do grid
                    RefreshAll();

                    if (GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                    {
                        // With remote printing on, each job tied to this formulary id has its
                        // formulary documents refreshed, so the jobs pick up the saved settings.
                        _jobService.FindTorrelioJobByCTeFormularyId(f.Formulary.Id).ForEach(x => _jobService.UpdateFormulariesDocs(x));
                    }
                }
            }
        }
        #endregion

        #region Métodos privados
        /// <summary>
        ///  Método usado para pesquisa de formularios cadastrado por nomes, o usuário digita o nome da configuração, o control executa o filtro por
        ///  nome nos registros da lista, atualizando o grid. A pesquisa é executada assim que o usuario digita algo na caixa de pesquisa.
        /// </summary>
        /// <param name="sender">Control que foi alterado no form</param>
        /// <param name="e">Parametros de eventos</param>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            //Acionajo método para atualizar o grid.
            RefreshAll();
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private DataSet dataSet1;
        private DataTable dtFormulary;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private UltraGrid cteFormularyGrid;
        private UltraTextEditor txtFilterRegisters;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtFormulary", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.dataSet1 = new System.Data.DataSet();
            this.dtFormulary = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.cteFormularyGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormulary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteFormularyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtFormulary});
            // 
            // dtFormulary
            // 
            this.dtFormulary.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormulary.TableName = "dtFormulary";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(short);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome da configuração";
            this.dataColumn2.ColumnName = "name";
            // 
            // cteFormularyGrid
            // 
            this.cteFormularyGrid.DataMember = "dtFormulary";
            this.cteFormularyGrid.DataSource = this.dataSet1;
            this.cteFormularyGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 78;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 539;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cteFormularyGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cteFormularyGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.cteFormularyGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.cteFormularyGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.cteFormularyGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.cteFormularyGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.cteFormularyGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.cteFormularyGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.cteFormularyGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.cteFormularyGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.cteFormularyGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cteFormularyGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.cteFormularyGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.cteFormularyGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.cteFormularyGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.cteFormularyGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cteFormularyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cteFormularyGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cteFormularyGrid.Location = new System.Drawing.Point(0, 0);
            this.cteFormularyGrid.Name = "cteFormularyGrid";
            this.cteFormularyGrid.Size = new System.Drawing.Size(638, 312);
            this.cteFormularyGrid.TabIndex = 2;
            this.cteFormularyGrid.Text = "ultraGrid1";
            this.cteFormularyGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cteFormularyGrid_MouseDoubleClick);
            // 
            // txtFilterRegisters
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.Appearance = appearance1;
            this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
            this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
            this.txtFilterRegisters.Name = "txtFilterRegisters";
            this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
            appearance2.ForeColor = System.Drawing.Color.DarkGray;
            this.txtFilterRegisters.NullTextAppearance = appearance2;
            this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
            this.txtFilterRegisters.TabIndex = 13;
            this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
            // 
            // CTeFormularyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilterRegisters);
            this.Controls.Add(this.cteFormularyGrid);
            this.Name = "CTeFormularyControl";
            this.Size = new System.Drawing.Size(638, 312);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormulary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cteFormularyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
