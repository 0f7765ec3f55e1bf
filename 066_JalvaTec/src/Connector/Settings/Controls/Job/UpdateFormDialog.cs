using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using JalvaTec.eForms.VO.Utils;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Job
{
	public partial class UpdateFormDialog : Form
	{
        /// <summary>
        /// Resolved in the constructor before CreateFormsDataset, which needs it to load the
        /// connections.
        /// </summary>
        private IOutputConnectionService service;

        public string FileName { get; set; }
        /// <summary>
        /// Holds only the "forms" table built by CreateFormsDataset, so band 0 of the bound grid is
        /// that table.
        /// </summary>
        DataSet _formsDataset;
        DataTable _tableForms;
       
        private bool _fromGeneralSettings;
        /// <summary>
        /// Positions into DataRow.ItemArray; they must match the column order added in
        /// CreateFormsColumns (0 id, 1 name, 2 destAddress, 3 selected).
        /// </summary>
        private static readonly int connectionName = 1;
        private static readonly int destAddress = 2;
        private static readonly int isSelected = 3;
        /// <summary>
        /// Set by edits to the path box; when true and the dialog is not closing with OK,
        /// FormClosing asks for confirmation.
        /// </summary>
        private bool _confirmFormClosing = false;
        private int selecteds;

		public UpdateFormDialog(bool fromGeneralSettings)
		{
			InitializeComponent();

            service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);

            this._fromGeneralSettings = fromGeneralSettings;

            // True means form mode and false means watermark mode; the same flag picks the
            // captions, the file filter and the log and status texts.
            ultraGroupBox1.Text = _fromGeneralSettings ? "Formulário PDF" : "Imagem marca d'água";
            this.Text = _fromGeneralSettings ? "Forms Update" : "Atualiza imagens marca d'água";

            // The dataset must exist before RefreshFormsConnection binds it to the grid.
            this.CreateFormsDataset();
            this.RefreshFormsConnection();

            // Runs the initial check, so Update stays disabled and an error is shown until a path
            // and a selection are valid.
            DoOperation();
		}

        private void CreateFormsDataset()
        {
            DataSet formsDataset;
            // Only the first table of the service result is read, and only its id, name and
            // destaddress fields.
            formsDataset = this.service.FindAllFormsConnections();

            _formsDataset = new DataSet();
            _tableForms = _formsDataset.Tables.Add("forms");

            this.CreateFormsColumns(_tableForms);

            foreach (DataRow row in formsDataset.Tables[0].Rows)
            {
                int id = Convert.ToInt32(row["id"]);
                String nome = Convert.ToString(row["name"]);
                String destAddress = Convert.ToString(row["destaddress"]);
                // Values follow the column order of CreateFormsColumns, and every connection
                // starts unselected.
                _tableForms.Rows.Add(new Object[] { id, nome, destAddress, false });
            }
        }

        private void CreateFormsColumns(DataTable tableForms)
        {
            DataColumn c1 = this.CreateColumn("id", Type.GetType("System.Int32"));
            DataColumn c2 = this.CreateColumn("name", Type.GetType("System.String"));
            DataColumn c3 = this.CreateColumn("destAddress", Type.GetType("System.String"));
            DataColumn c4 = this.CreateColumn("selected", Type.GetType("System.Boolean"));


            // The Add order fixes the ItemArray positions used by the static index fields.
            tableForms.Columns.Add(c1);
            tableForms.Columns.Add(c2);
            tableForms.Columns.Add(c3);
            tableForms.Columns.Add(c4);
        }

        private DataColumn CreateColumn(string name, Type type)
        {
            // Name and caption are the same key; the grid headers are replaced with display text
            // in LayoutFormsGrid.
            return new DataColumn(name)
            {
                ColumnName = name,
                Caption = name,
                DataType = type
            };
        }
        
        internal void RefreshFormsConnection()
        {
            this.formsGrid.DataSource = this._formsDataset;
            // DataBind has to run before LayoutFormsGrid, which looks up band 0 columns by key and
            // would find none on an unbound grid.
            this.formsGrid.DataBind();
            this.LayoutFormsGrid();
        }
        
        private void LayoutFormsGrid()
        {
            UltraGridColumn colFormsId = formsGrid.DisplayLayout.Bands[0].Columns["id"];
            // The id, name and address columns are read-only and select the whole row on click;
            // only "selected" is editable, as a checkbox.
            colFormsId.CellClickAction = CellClickAction.RowSelect;
            colFormsId.CellActivation = Activation.NoEdit;
            colFormsId.Header.Caption = "Id";
            colFormsId.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            colFormsId.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;

            UltraGridColumn colFormsName = formsGrid.DisplayLayout.Bands[0].Columns["name"];
            colFormsName.CellClickAction = CellClickAction.RowSelect;
            colFormsName.CellActivation = Activation.NoEdit;
            colFormsName.Header.Caption = "Nome da conexão";
            colFormsName.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            colFormsName.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;

            UltraGridColumn colFormsDestAddress = formsGrid.DisplayLayout.Bands[0].Columns["destAddress"];
            colFormsDestAddress.CellClickAction = CellClickAction.RowSelect;
            colFormsDestAddress.CellActivation = Activation.NoEdit;
            colFormsDestAddress.Header.Caption = "Endereço de destino";
            colFormsDestAddress.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            colFormsDestAddress.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;

            UltraGridColumn colFormsSelect = formsGrid.DisplayLayout.Bands[0].Columns["selected"];
            colFormsSelect.Header.Caption = "Selecionado";
            colFormsSelect.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            colFormsSelect.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            colFormsSelect.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            colFormsSelect.Editor.ValueChanged += (new EventHandler(ValueChangeCheck));
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // After an update run, closing without OK no longer asks for confirmation until the
            // path is edited again.
            this._confirmFormClosing = false;

            this.listBoxLog.BeginUpdate();
            try
            {
                this.listBoxLog.Items.Clear();
            }
            finally
            {
                this.listBoxLog.EndUpdate();
            }
            this.progressBarUpdate.Value = 0;
            this.Refresh();

            // The +1 keeps the divisor nonzero; with 3 selected rows the step is 100 / 4 = 25, and
            // with none it is 100.
            int step = 100 / (this.selectedCount(_tableForms.Rows) + 1);
            this.progressBarUpdate.Step = step;

            // The finally block steps the bar once for every row, selected or not, and a selected
            // row steps it a second time before sending.
            foreach (DataRow row in _tableForms.Rows)
            {
                try
                {
                    if (Convert.ToBoolean(row.ItemArray[isSelected]))
                    {
                        this.progressBarUpdate.PerformStep();

                        DCSCLIENTCOMPONENTLib.DCSClientClass dcsClientClassXXX = new DCSCLIENTCOMPONENTLib.DCSClientClass();
                        // Opens a channel to this row's destination address using the "sockets"
                        // transport.
                        dcsClientClassXXX.Channel(row.ItemArray[destAddress].ToString(), "sockets", "");

                        int irclientnoretorno = 0;
                        string sRetorno = string.Empty;

                        // The send uses the file chosen in the dialog. The remote target path ends
                        // with this client node's name (the machine the console runs on).
                        DCSCLIENTCOMPONENTLib.DCSClientRET dcSClientRET = dcsClientClassXXX.SendFile(DCSCLIENTCOMPONENTLib.DCSCallMode.DCSCallSync, ref irclientnoretorno, this.FileName,
                            "eFormsPDF", "", DCSCLIENTCOMPONENTLib.DCSFileFlags.FLAG_REPLACE_EXISTING, "C:\\JalvaTec_eForms\\TORRELIO.Print\\"
                            + Environment.MachineName, ref sRetorno);

                        // Only DCS_OK counts as success. Any other return code is logged
                        // as a failure for that server.
                        if (dcSClientRET == DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
                        {
                            this.listBoxLog.Items.Add("Conexão: " + row.ItemArray[connectionName] + " - Servidor: " + row.ItemArray[destAddress] + 
                            (_fromGeneralSettings == true ? " - Formulário atualizado " : " - Imagem atualizada ") + "com sucesso - Arquivo: " + this.FileName);
                        }
                        else
                        {
                            this.listBoxLog.Items.Add("Conexão: " + row.ItemArray[connectionName] + " - Servidor: " + row.ItemArray[destAddress] +
                            (_fromGeneralSettings == true ? " - Formulário atualizado " : " - Imagem atualizada ") + " com falha - Arquivo: " + this.FileName);}
                    }
                }
                catch
                {
                    // Any exception from the channel or the send is logged with the server
                    // address, and the loop goes on to the next row.
                    this.listBoxLog.Items.Add("Servidor: " + row.ItemArray[destAddress] + " - Erro ao tentar atualizar " + (_fromGeneralSettings == true ? "o formulário - " : "a imagem - "));
                }
                finally
                {
                    this.progressBarUpdate.PerformStep();
                }
            }              
        }

        private int selectedCount(DataRowCollection rows)
        {
            int returnValue = 0;

            // Counts rows whose selected flag is true; btnUpdate_Click uses the count only to size
            // the progress step.
            foreach (object obj in rows)
            {
                if (Convert.ToBoolean(((DataRow)obj).ItemArray[isSelected]))
                {
                    returnValue++;
                }
            }

            return returnValue;
        }


        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            this.listBoxLog.BeginUpdate();
            try
            {
                this.listBoxLog.Items.Clear();
            }
            finally
            {
                this.listBoxLog.EndUpdate();
            }
            // Clears the previous run's log and progress before a new file is chosen.
            this.progressBarUpdate.Value = 0;
            this.Refresh();

            OpenFileDialog fileDialog = new OpenFileDialog();
            // Form mode accepts .pdf and .bin in a single filter; image mode offers separate JPG,
            // GIF and BMP filters.
            fileDialog.Filter = (_fromGeneralSettings == true ? "Arquivos do tipo (*.pdf; *.bin)|*.pdf;*.bin" : "Arquivos JPG (*.jpg)|*.jpg|Arquivos GIF (*.gif)|*.gif|Arquivos BMP (*.bmp)|*.bmp");
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.FileName = fileDialog.FileName;
                txtFile.Text = this.FileName;
            }

            // Runs even when the file dialog is cancelled, so the button state reflects whatever
            // path is now in the box.
            DoOperation();
        }
        
        private void DoOperation()
        {
            try
            {
                string message;

                // The path check comes first, so an empty path is reported even when connections
                // are selected.
                if (string.IsNullOrEmpty(txtFile.Text))
                {
                    message = "O caminho " + (_fromGeneralSettings == true ? "do formulário" : "da imagem") + " deve estar preenchido";
                    throw new BusinessException(message);
                }
            
                if (cbTodos.Checked == false)
                {
                    if (this.selecteds <= 0)
                    {
                        throw new BusinessException("Ao menos uma conexão forms deve estar selecionada");
                }
            }
                else{
                    this.selecteds = 0;
                }

                message = (_fromGeneralSettings == true ? "Os formulários já podem ser atualizados" : "As imagens já podem ser atualizadas");
                ConnectorMain.Instance.ShowMessage(message, MessageEnum.Information);

                // Reached only when both checks pass; the success status text is shown first.
                this.btnUpdate.Enabled = true;
            }
            catch (BusinessException ex)
            {
                // Any validation failure shows its message as an error and disables Update again.
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                this.btnUpdate.Enabled = false;
            }
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Marks the dialog as edited so that closing without OK asks for confirmation.
            this._confirmFormClosing = true;
            DoOperation();
        }

        private void UpdateFormDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnClose carries DialogResult.OK, so closing through it skips the confirmation.
            if (this.DialogResult != DialogResult.OK)
            {
                if (_confirmFormClosing)
                {
                    // Returns without clearing the status message, leaving the decision to
                    // Utility.ConfirmFormClosing.
                    Utility.ConfirmFormClosing(e);
                    return;
                }
            }
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in formsGrid.Rows)
            {
                row.Cells["selected"].Value = cbTodos.Checked;
            }
            DoOperation();
        }
    }
}
