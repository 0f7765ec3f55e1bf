/*
 * A Windows Forms control that keeps a job's formularies in one flat list and shows them in a
 * two-band master/detail grid. Each form has one master row and nine detail rows. The list is
 * filled once at construction. Add, remove and edit calls change it and then call RefreshAll,
 * which clears and refills the DataSet and rebinds the grid. A row's localindex is the form's
 * position in the flat list, so SelectedIndex and SelectedForm map a grid selection back to a list
 * entry. MountHierarquialFormularyStructure turns the flat list back into parent/subform nesting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormControl : UserControl
    {
        /// <summary>
        /// Row order in the grid follows this list, and each row's localindex is the position here,
        /// so any change must be followed by RefreshAll before SelectedIndex is trusted again.
        /// </summary>
        private List<FormularyVO> _formularies = new List<FormularyVO>();
        public List<FormularyVO> Formularies { get { return _formularies; } }

        /// <summary>
        /// Only forms with a positive Id are collected here, by RemoveForm. Forms with Id 0 are
        /// simply dropped.
        /// </summary>
        private List<FormularyVO> _excludedformularies = new List<FormularyVO>();
        public List<FormularyVO> Excludedformularies { get { return _excludedformularies; } }

        /// <summary>
        /// Created by CreateFormDataset in both constructors. RefreshAll reads its tables, so it
        /// must exist before the first refresh.
        /// </summary>
        private DataSet _formDataSet = null;

        private TorrelioJobVO _job;

        public FormControl(TorrelioJobVO job)
        {
            this.InitializeComponent();
            // Clicking a column header selects instead of running the grid's default header
            // action.
            this.formGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this._job = job;
            this.CreateFormDataset();
            this.MountFormularies(job);
            // The parameterless constructor refreshes unconditionally. With a null job the grid
            // stays unbound until TORRELIOJob is set.
            if (job != null) this.RefreshAll();
        }

        /// <summary>
        /// Flattens one level: each top-level form is followed by its own subforms. Example:
        /// Formulary [A(B,C), D] gives [A, B, C, D] with localindex 0 to 3.
        /// </summary>
        private void MountFormularies(TorrelioJobVO job)
        {
            if(job != null && job.Formulary != null)
            {
                foreach(FormularyVO form in job.Formulary)
            {
                this._formularies.Add(form);
                foreach(FormularyVO subform in form.Formularies)
                {
                    this._formularies.Add(subform);
                }
            }
            }
        }

        /// <summary>
        /// Uses a fresh empty job, so the grid is bound from the start even with nothing to show.
        /// </summary>
        public FormControl()
        {
            this.InitializeComponent();
            this._job = new TorrelioJobVO();
            this.CreateFormDataset();
            this.MountFormularies(this._job);
            this.RefreshAll();
        }

        public TorrelioJobVO TORRELIOJob
        {
            get { return _job; }
            // Only swaps the job reference and redraws. The flat list is not rebuilt from the new
            // job's Formulary.
            set { _job = value; this.RefreshAll(); }
        }

        /// <summary>
        /// The two tables joined on localindex become band 0 (forms) and band 1 (their detail rows)
        /// once bound to the grid.
        /// </summary>
        private void CreateFormDataset()
        {
            //Criação do dataset
            this._formDataSet = new DataSet();

            DataTable masterTable = this._formDataSet.Tables.Add("form");
            DataTable detailTable = this._formDataSet.Tables.Add("formdetail");

            this.CreateFormColumns(masterTable, detailTable);

            // Passing false creates no unique or foreign-key constraints, so the relation only
            // links rows for display.
            DataRelation relation = new DataRelation("formrelation",
                                                     masterTable.Columns["localindex"],
                                                     detailTable.Columns["localindex"],
                                                     false);

            this._formDataSet.Relations.Add(relation);
        }

        /// <summary>
        /// RefreshAll adds rows by position, so master rows must keep the order id, name,
        /// parentpath, path, localindex, and detail rows the order localindex, description, data.
        /// </summary>
        private void CreateFormColumns(DataTable master, DataTable detail)
        {

            DataColumn idColumn = this.CreateColumn("id",
                       System.Type.GetType("System.Int32"));

            DataColumn nameColumn = this.CreateColumn("name",
                                    System.Type.GetType("System.String"));

            DataColumn parentpathName = this.CreateColumn("parentpath",
                                        System.Type.GetType("System.String"));

            DataColumn pathName = this.CreateColumn("path",
                                        System.Type.GetType("System.String"));

            DataColumn descriptionName = this.CreateColumn("description",
                                         System.Type.GetType("System.String"));

            DataColumn dataName = this.CreateColumn("data",
                                         System.Type.GetType("System.String"));

            DataColumn masterlocalIndexName = this.CreateColumn("localindex",
                                             System.Type.GetType("System.Int32"));

            // A second column object is needed because a DataColumn can belong to only one table.
            DataColumn detaillocalIndexName = this.CreateColumn("localindex",
                                              System.Type.GetType("System.Int32"));
            
            master.Columns.Add(idColumn);
            master.Columns.Add(nameColumn);
            master.Columns.Add(parentpathName);
            master.Columns.Add(pathName);
            master.Columns.Add(masterlocalIndexName);

            detail.Columns.Add(detaillocalIndexName);
            detail.Columns.Add(descriptionName);
            detail.Columns.Add(dataName);
        }

        private DataColumn CreateColumn(string name, Type type)
        {
            return new DataColumn(name) { ColumnName = name, Caption = name, DataType = type };
        }

        internal void RefreshAll()
        {
            DataTable masterTable = this._formDataSet.Tables["form"];
            DataTable detailTable = this._formDataSet.Tables["formdetail"];

            masterTable.Rows.Clear();
            detailTable.Rows.Clear();
            int index = 0;

            foreach (FormularyVO form in this._formularies)
            {

                // Values match the master column order. Path fills both name and path, and a form
                // without a parent gets an empty parentpath.
                masterTable.Rows.Add(form.Id, form.Path, form.ParentFormulary != null? form.ParentFormulary.Path : "", form.Path, index);

                // The nine rows below share this form's index, so the relation nests them under
                // its master row. Each value lands in the string data column.
                detailTable.Rows.Add(index, "Ordem", form.Norder);
                detailTable.Rows.Add(index, "DANFE", form.IsDanfe ? "Sim" : "Não");
                detailTable.Rows.Add(index, "Tag Inicial", form.InitialTag);
                detailTable.Rows.Add(index, "Tag Final", form.FinalTag);
                detailTable.Rows.Add(index, "Comandos de impressão", form.RawData);
                detailTable.Rows.Add(index, "Mapeador", form.Mapper != null ? form.Mapper.name : "");
                // A missing printer leaves a null value, shown as an empty cell.
                detailTable.Rows.Add(index, "Impressora destino", form.Printer?.Name);
                detailTable.Rows.Add(index, "Impressora de contingência", form.PrinterContingency?.Name);
                detailTable.Rows.Add(index, "Comandos de impressão de contingência", form.RawDataContingency);

                // Keeps index equal to the form's position in _formularies.
                index++;
            }

            //Atribuição das informações
            this.formGrid.DataSource = this._formDataSet;
            // Rebinding makes the grid rebuild its rows from the refilled tables.
            this.formGrid.DataBind();

            // Runs after binding because the bands LayoutGrid changes exist only once the data is
            // bound.
            this.LayoutGrid();
        }

        /// <summary>
        /// Removes the form from the flat list and redraws. Later forms move up one place, and
        /// RefreshAll renumbers their localindex.
        /// </summary>
        internal void RemoveForm(FormularyVO form)
        {
            //o 0 é para quando é um form novo, com id = 0
            if(form.Id > 0)
            {
                this._excludedformularies.Add(form);
            }

            //Zerando as referencias dos subforms do form removido
            foreach (FormularyVO subForm in form.Formularies)
            {
                // Detached subforms stay in the list and become top-level entries when
                // MountHierarquialFormularyStructure runs.
                subForm.ParentFormulary = null;
            }

            //removendo o form do objeto do job
            this._formularies.Remove(form);

            this.RefreshAll();
        }

        /// <summary>
        /// The first loop finds list entries whose positive Id matches one of form's subforms and
        /// points their ParentFormulary at form. The second loop then clears ParentFormulary on the
        /// instances held in form.Formularies. Subforms with Id 0 are never matched in the first
        /// loop.
        /// </summary>
        internal void EditForm(FormularyVO form)
        {
            //Mantendo os campos de API (subform, pai, job, etc)
            foreach (FormularyVO existingForm in _formularies)
            {
                foreach (FormularyVO subForm in form.Formularies)
                {
                    if (existingForm.Id == subForm.Id && existingForm.Id > 0 && subForm.Id > 0)
                    {
                        existingForm.ParentFormulary = form;
                    }
                }
            }

            foreach (FormularyVO subForm in form.Formularies)
            {
                subForm.ParentFormulary = null;
            }

            this.RefreshAll();
        }

        internal void AddForm(FormularyVO form)
        {
            // Appended at the end, so its localindex equals the previous list count.
            this._formularies.Add(form);
            this.RefreshAll();
        }

        /// <summary>
        /// Replaces the entry at index. Then, in every list entry's subform list, it swaps
        /// references whose Id equals the old form's Id for newForm. The grid is not redrawn here,
        /// so it shows the old rows until RefreshAll runs.
        /// </summary>
        internal void UpdateForm(FormularyVO newForm, int index)
        {
            //O JOB é atribuido pois ele nao é setado por ser um objeto editado
            newForm.TorrelioJob = _job;

            FormularyVO oldForm = _formularies[index];
            _formularies[index] = newForm;

            foreach (FormularyVO form in _formularies)
            {
                for (int i = 0; i < form.Formularies.Count; i++)
                {
                    if (form.Formularies[i].Id == oldForm.Id)
                    {
                        form.Formularies[i] = newForm;
                    }
                }
            }
        }

        /// <summary>
        /// Retorna o localIndex selecionado pode ser usada para devolver o índice do array correspondente
        /// </summary>
        /// <returns>retorna o localIndex selecionado</returns>
        internal int SelectedIndex()
        {
            ArrayList rowsSelecteds = Utility.RowsSelecteds(this.formGrid);

            if (rowsSelecteds.Count == 0)
            {
                return -1;
            }
            else
            {
                // Only the first selected row is used.
                UltraGridRow rowfather = (UltraGridRow)rowsSelecteds[0];
                int localIndex = -1;
                // A row without a localindex cell takes the value from its parent row. Either way
                // the result is a position in _formularies.
                if (!rowfather.Cells.Exists("localindex"))
                {
                    localIndex = Convert.ToInt32(rowfather.ParentRow.Cells["localindex"].Value);
                }
                else
                {
                    localIndex = Convert.ToInt32(rowfather.Cells["localindex"].Value);
                }
                return localIndex;
            }
        }

        /// <summary>
        /// Makes every column in both bands read-only while still allowing text selection. In band
        /// 1 it also replaces column captions with labels.
        /// </summary>
        private void LayoutGrid()
        {
            //Definindo o layout da tabela
            foreach (UltraGridColumn col in this.formGrid.DisplayLayout.Bands[0].Columns)
            {
                col.CellClickAction = CellClickAction.EditAndSelectText;
                col.CellActivation = Activation.NoEdit;
            }

            //Renomear nomes de colunas
            foreach (UltraGridColumn col in this.formGrid.DisplayLayout.Bands[1].Columns)
            {
                string header = col.Key;

                switch (header)
                {
                    case "localindex":
                    case "id":
                        col.Hidden = true;
                        break;
                    case "description":
                        header = "Descrição";
                        break;
                    case "data":
                        header = "Valor";
                        break;
                    default:
                        break;
                }

                // Keys with no case above keep their own key as the caption.
                col.Header.Caption = header;
                col.CellClickAction = CellClickAction.EditAndSelectText;
                col.CellActivation = Activation.NoEdit;
            }
        }

        internal FormularyVO SelectedForm()
        {
            int index = this.SelectedIndex();
            if (index < 0)
            {
                return null;
            }
            // Index is a localindex, so it is valid only while the list matches the last
            // RefreshAll.
            return _formularies[index];
        }

        /// <summary>
        /// Rebuilds the top-level list from the flat _formularies into the caller's list, which is
        /// cleared first. A form is added to a parent's Formularies only when its ParentFormulary
        /// is already in the output list. A form whose parent is not yet in the list is added as
        /// a top-level entry. The Contains check stops a repeat run from nesting the same instance
        /// twice.
        /// </summary>
        public void MountHierarquialFormularyStructure(List<FormularyVO> forms)
        {
            // Relies on the flat order from MountFormularies: a parent comes before its subforms,
            // so it is already in forms when they are reached.
            forms.Clear();
            foreach (FormularyVO form in _formularies)
            {
                //Se o formulario eh pai
                if (form.ParentFormulary == null)
                {
                    forms.Add(form);
                }
                else if (!forms.Contains(form.ParentFormulary))
                {
                    forms.Add(form);
                }
                else
                {
                    // Example: [A, B with parent A] adds A, then finds A here and appends B to
                    // A.Formularies unless it is already there.
                    foreach (FormularyVO parent in forms)
                    {
                        if (parent == form.ParentFormulary)
                        {
                            //nao se deve duplicar formularios pois sao objetos que passam por ref
                            if (parent.Formularies.Contains(form))
                            {
                                break;
                            }

                            parent.Formularies.Add(form);
                            break;
                        }
                    }
                }
            }
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            // Lets a containing control react to grid selection changes without access to the
            // private grid.
            formGrid.AfterSelectChange += handler;
        }

        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            // Lets a containing control react to row double-clicks without access to the private
            // grid.
            formGrid.DoubleClickRow += handler;
        }
    }
}
