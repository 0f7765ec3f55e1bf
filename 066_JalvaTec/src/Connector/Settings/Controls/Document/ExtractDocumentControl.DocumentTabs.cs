/*
 * Lets a user check filters, search, select rows and export stored documents and lots to disk,
 * across the processed, entry, invalid and lot grids. ValidateFilter_Text copies the active tab's
 * inputs into the shared _filter and enables the search buttons only when every check passes. The
 * search handlers then widen the filter dates to whole days and load service results into the
 * bound datasets. The extract handlers prompt for a folder, refuse any folder used by a file input
 * connection, and write the selected rows as files. Lot searches run FindLots on bgWorker, and
 * RunWorkerCompleted fills dsCreatedLots from the worker's result.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Security.VO;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Policy;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    public partial class ExtractDocumentControl : UserControl
    {
        /// <summary>
        /// Handler for filter input changes. Tab index 1 reads the Proc controls and any other
        /// index reads the Entry controls. Every failed check throws a BusinessException, which the
        /// catch below turns into an error message and two disabled search buttons. A search can
        /// therefore only start from values that passed every check.
        /// </summary>
        private void ValidateFilter_Text(object sender, EventArgs e)
        {
            // While _settings is true, the handler returns at once and leaves _filter and both
            // buttons as they are.
            if (_settings)
                return;

            try
            {
                _filter.DocumentKey = tabControl.SelectedTab.Index == 1 ? txtDocumentKey.Text : txtDocumentKeyEntry.Text;
                _filter.NrDocumentRange = tabControl.SelectedTab.Index == 1 ? txtNrDoc.Text : txtNrDocEntry.Text;
                _filter.FileName = tabControl.SelectedTab.Index == 1 ? txtFileName.Text : txtFileNameEntry.Text;

                if (tabControl.SelectedTab.Index == 1)
                {
                    // The null check has to come before the casts on the later lines. Unboxing a
                    // null Value to DateTime throws NullReferenceException, which the
                    // BusinessException catch would not handle.
                    if (cmbDateStartProc.Value == null || cmbDateEndProc.Value == null)
                        throw new JalvaTec.eForms.VO.BusinessException("Informe a data inicial e a data final.");
                }
                else
                {
                    if (cmbDateStartEntry.Value == null || cmbDateEndEntry.Value == null)
                        throw new JalvaTec.eForms.VO.BusinessException("Informe a data inicial e a data final.");
                }

                _filter.ProcessStartDate = tabControl.SelectedTab.Index == 1 ? (DateTime)cmbDateStartProc.Value : (DateTime)cmbDateStartEntry.Value;
                _filter.ProcessEndDate = tabControl.SelectedTab.Index == 1 ? (DateTime)cmbDateEndProc.Value : (DateTime)cmbDateEndEntry.Value;
                // The job list for the active tab; an empty list fails the next check.
                _filter.JobIds = tabControl.SelectedTab.Index == 1 ? _selectedJobsOutput : _selectedJobsInput;

                if (_filter.JobIds.Count == 0)
                    throw new JalvaTec.eForms.VO.BusinessException("Deve haver pelo menos um job selecionado");

                // The number range and the access key exclude each other, so the filter uses at
                // most one of them.
                if (!string.IsNullOrEmpty(_filter.NrDocumentRange) && !string.IsNullOrEmpty(_filter.DocumentKey))
                    throw new JalvaTec.eForms.VO.BusinessException("Deve-se escolher entre número do documento ou chave de acesso para filtrar as operações, não pode-se preencher os dois campos");

                // A number range turns the series editors on. Without a range they are turned off
                // and cleared in the else branch, so a series only goes with a range.
                if (!string.IsNullOrEmpty(_filter.NrDocumentRange))
                {
                    txtSerie.Enabled = true;
                    txtSerieEntry.Enabled = true;

                    // Accepts numbers or "a:b" ranges separated by ';', with an optional trailing
                    // ';'. For example, "10;20:30;" matches and "10,20" does not. Because the
                    // pattern is anchored, Matches returns either zero or one match.
                    Regex regraSerie = new Regex(@"^(([0-9]+((:([0-9]+))?);?)+)$");
                    if (regraSerie.Matches(_filter.NrDocumentRange).Count == 0)
                        throw new JalvaTec.eForms.VO.BusinessException("O número do documento deve ser separado com ponto e vírgula ou faixas de números com dois pontos");

                    // The first pattern allows ';' to be left out, so "1:23:4" passes it as "1:2"
                    // followed by "3:4". This second check rejects any run of three numbers joined
                    // by colons.
                    regraSerie = new Regex(@"[0-9]+:[0-9]+:[0-9]+");
                    if (regraSerie.Matches(_filter.NrDocumentRange).Count > 0)
                        throw new JalvaTec.eForms.VO.BusinessException("O número do documento deve ser separado com ponto e vírgula ou faixas de números com dois pontos");

                    // On tab 1 the series is optional and is read only when the editor has a
                    // value. On the Entry tab the series is required whenever a range is given.
                    if (tabControl.SelectedTab.Index == 1)
                    {
                        // Empty editors can hold either null or DBNull.Value, so both are treated
                        // as no series.
                        if (txtSerie.Value != null && txtSerie.Value != DBNull.Value)
                            _filter.Serie = Convert.ToInt32(txtSerie.Value);
                    }
                    else
                    {
                        if (txtSerieEntry.Value == null || txtSerieEntry.Value == DBNull.Value)
                            throw new JalvaTec.eForms.VO.BusinessException("Se o filtro de número de documentos estiver preenchido, a série também deve ser preenchida");
                        _filter.Serie = Convert.ToInt32(txtSerieEntry.Value);
                    }
                }
                else
                {
                    txtSerie.Enabled = false;
                    txtSerie.Value = null;
                    txtSerieEntry.Enabled = false;
                    txtSerieEntry.Value = null;
                }

                // The key must be one of the literal prefixes NFe, CTe or MDFe followed by exactly
                // 44 letters or digits. With the NFe prefix, for example, the whole key is 47
                // characters long.
                if (!string.IsNullOrEmpty(_filter.DocumentKey))
                {
                    Regex regraDocumentKey = new Regex(@"^((NFe|CTe|MDFe)([0-9a-zA-Z]{44}))$");
                    if (regraDocumentKey.Matches(_filter.DocumentKey).Count == 0)
                        throw new JalvaTec.eForms.VO.BusinessException("O filtro chave de acesso está com formato incorreto. Deve conter o literal \"NFe\", \"CTe\" ou \"MDFe\" seguido de 44 caracteres");
                }

                // This compares the full DateTime values, time included; the search handlers later
                // widen them to whole days.
                if (_filter.ProcessStartDate > _filter.ProcessEndDate)
                    throw new JalvaTec.eForms.VO.BusinessException("A data inicial não pode ser maior que a data final");

                // Showing an empty message with MessageEnum.None clears any error left by an
                // earlier failed check.
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                btnSearchProc.Enabled = true;
                btnSearchEntry.Enabled = true;
            }
            catch (JalvaTec.eForms.VO.BusinessException exBusiness)
            {
                ConnectorMain.Instance.ShowMessage(exBusiness.Message, MessageEnum.Error);
                btnSearchProc.Enabled = false;
                btnSearchEntry.Enabled = false;
            }
        }

        /// <summary>
        /// Marks every data row of the invalid-documents grid, skipping group-by header rows, then
        /// sets the counter to match and refreshes the buttons.
        /// </summary>
        private void btnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridInvalidDocuments.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = true;

            // GetAllNonGroupByRows returns an array, and GetLength(0) is its length. With five
            // data rows the counter becomes 5.
            _invalidSelected = gridInvalidDocuments.Rows.GetAllNonGroupByRows().GetLength(0);
            VerifyEnableButtons();
        }

        /// <summary>
        /// Clears every Select cell and resets the counter to zero before refreshing the buttons.
        /// </summary>
        private void btnUnCheckAllInv_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridInvalidDocuments.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = false;

            _invalidSelected = 0;
            VerifyEnableButtons();
        }

        /// <summary>
        /// Works like the invalid-grid select-all, but for processedGrid and _processedSelected.
        /// </summary>
        private void btnCheckAllProc_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in processedGrid.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = true;

            _processedSelected = processedGrid.Rows.GetAllNonGroupByRows().GetLength(0);
            VerifyEnableButtons();
        }

        private void btnUnCheckAllProc_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in processedGrid.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = false;

            _processedSelected = 0;
            VerifyEnableButtons();
        }

        /// <summary>
        /// Works like the invalid-grid select-all, but for gridEntryDocuments and _entrySelected.
        /// </summary>
        private void btnCheckAllEntry_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridEntryDocuments.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = true;

            _entrySelected = gridEntryDocuments.Rows.GetAllNonGroupByRows().GetLength(0);
            VerifyEnableButtons();
        }

        private void btnUnCheckAllEntry_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridEntryDocuments.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = false;

            _entrySelected = 0;
            VerifyEnableButtons();
        }

        /// <summary>
        /// Works like the invalid-grid select-all, but for gridInvalidEntry and
        /// _invalidEntrySelected.
        /// </summary>
        private void btnCheckAllInvEntry_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridInvalidEntry.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = true;

            _invalidEntrySelected = gridInvalidEntry.Rows.GetAllNonGroupByRows().GetLength(0);
            VerifyEnableButtons();
        }

        private void btnUncheckAllInvEntry_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridInvalidEntry.Rows.GetAllNonGroupByRows())
                row.Cells["Select"].Value = false;

            _invalidEntrySelected = 0;
            VerifyEnableButtons();
        }

        /// <summary>
        /// Exports the selected invalid documents. The loop shows the folder dialog again after
        /// each rejected folder and stops when the user cancels or after one completed export.
        /// </summary>
        private void btnExtractInv_Click(object sender, EventArgs e)
        {
            tabControl.Focus();

            bool again = true;
            while (again)
            {
                // Starts the dialog in the last folder used by any extract action, because the
                // three extract handlers share lastPath.
                if (lastPath != null)
                    directoryDialog.SelectedPath = lastPath;

                DialogResult dlgResult = directoryDialog.ShowDialog(this);

                if (dlgResult != DialogResult.OK)
                    break;

                string selectedPath = directoryDialog.SelectedPath;
                lastPath = selectedPath;

                // The input connections are fetched again on every pass. Column 2 of each row is
                // compared with the chosen path using ordinal, case-sensitive string equality.
                DataSet inputConnections = (ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection) as IInputConnectionService).FindAllFileInputConnection();

                bool isInputPath = false;
                foreach (DataRow row in inputConnections.Tables[0].Rows)
                {
                    if (row.ItemArray[2].ToString().Equals(selectedPath))
                    {
                        MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        isInputPath = true;
                        break;
                    }
                }

                // Because again is still true, continue shows the dialog again.
                if (isInputPath)
                    continue;

                // Setting again to false before writing makes this the last pass of the loop.
                again = false;
                int count = 0;

                foreach (DataRow row in dsDocument.Tables["tbInvalidDocument"].Rows)
                {
                    // A row counts as selected only when column 7 equals the string "True". A
                    // boxed bool true would not compare equal to that string.
                    if (row.ItemArray[7].Equals(bool.TrueString))
                    {
                        // Only the file-name part of column 2 is kept, so every file lands
                        // directly in the chosen folder.
                        string tentativeName = selectedPath + "\\" + Path.GetFileName(row.ItemArray[2].ToString());
                        FileInfo file = new FileInfo(tentativeName);

                        // Each candidate name is built from the original name, so numbers do not
                        // pile up. If "a.xml" exists, the loop tries "a.1.xml" next, then
                        // "a.2.xml", and so on.
                        for (int seq = 1; file.Exists; seq++)
                        {
                            file = new FileInfo(selectedPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(tentativeName) + "." + (seq) + System.IO.Path.GetExtension(tentativeName));
                        }

                        // Creates and closes an empty file to claim the free name. The writer then
                        // opens that file in append mode and fills it.
                        file.Create().Close();
                        // Column 1 holds the process id. A null or empty OriginalDocument produces
                        // an empty file, and the file still counts as extracted.
                        NewProcessVO processDetail = _processService.GetProcessWithoutLogDocument(Convert.ToInt64(row.ItemArray[1].ToString()));
                        using (StreamWriter sw = new StreamWriter(file.FullName, true, System.Text.Encoding.UTF8))
                        {
                            sw.Write(!string.IsNullOrEmpty(processDetail.OriginalDocument) ? Compression.DeCompress(processDetail.OriginalDocument) : String.Empty);
                        }
                        count++;
                    }
                }

                MessageBox.Show("Concluído. " + count.ToString() + " arquivo(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Deletes each selected invalid document through the service, then removes its row from
        /// the table. The rows are collected first because removing from a DataRowCollection while
        /// enumerating it throws InvalidOperationException.
        /// </summary>
        private void btnDeleteInv_Click(object sender, EventArgs e)
        {
            tabControl.Focus();

            List<DataRow> removeRows = new List<DataRow>();
            foreach (DataRow row in dsDocument.Tables["tbInvalidDocument"].Rows)
            {
                if (row.ItemArray[7].Equals(bool.TrueString))
                {
                    _processService.RemoveProcess(Convert.ToInt64(row.ItemArray[1].ToString()));
                    removeRows.Add(row);
                }
            }
            // Lowers the selection counter by the number of deleted rows.
            _invalidSelected -= removeRows.Count;

            foreach (DataRow row in removeRows)
                dsDocument.Tables["tbInvalidDocument"].Rows.Remove(row);

            VerifyEnableButtons();
        }

        /// <summary>
        /// Searches processed documents. Only FileName is read again here; every other _filter
        /// field comes from the last successful ValidateFilter_Text run.
        /// </summary>
        private void btnSearchProc_Click(object sender, EventArgs e)
        {
            _filter.FileName = tabControl.SelectedTab.Index == 1 ? txtFileName.Text : txtFileNameEntry.Text;
            _processedSelected = 0;
            VerifyEnableButtons();

            // Clears the bound table, so a search that finds nothing leaves the grid empty.
            dsProcessed.Tables[0].Clear();

            // The start becomes midnight and the end becomes 23:59:59, and both are written back
            // to _filter. For example, a start at 14:20 and an end at 09:00 become the whole first
            // day through the whole last day.
            _filter.ProcessStartDate = new DateTime(_filter.ProcessStartDate.Year,
                                                    _filter.ProcessStartDate.Month,
                                                    _filter.ProcessStartDate.Day, 0, 0, 0);

            _filter.ProcessEndDate = new DateTime(_filter.ProcessEndDate.Year,
                                                  _filter.ProcessEndDate.Month,
                                                  _filter.ProcessEndDate.Day, 23, 59, 59);

            // Passes false here, while btnSearchEntry_Click passes true; that argument is the only
            // difference between the two service calls.
            DataTable foundDocuments = _processService.FindProcessed(_filter, false);

            if (foundDocuments.Rows.Count == 0)
            {
                MessageBox.Show("Não foi possível encontrar dados no intervalo de datas especificado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ImportRow copies each found row, with its values, into the table bound to the grid.
            foreach (DataRow row in foundDocuments.Rows)
                dsProcessed.Tables[0].ImportRow(row);

            foundDocuments.Clear();
            foundDocuments = null;
        }

        /// <summary>
        /// Exports the selected processed documents. Each file goes into a subfolder named after
        /// its job and gets an eight-digit sequence prefix.
        /// </summary>
        private void btnExtractProc_Click(object sender, EventArgs e)
        {
            tabControl.Focus();
            bool hasError = false;

            try
            {
                bool again = true;
                while (again)
                {
                    if (lastPath != null)
                        directoryDialog.SelectedPath = lastPath;

                    DialogResult dlgResult = directoryDialog.ShowDialog(this);

                    if (dlgResult != DialogResult.OK)
                        break;

                    string selectedPath = directoryDialog.SelectedPath;
                    lastPath = selectedPath;

                    DataSet inputConnections = (ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection) as IInputConnectionService).FindAllFileInputConnection();

                    bool isInputPath = false;
                    foreach (DataRow row in inputConnections.Tables[0].Rows)
                    {
                        if (row.ItemArray[2].ToString().Equals(selectedPath))
                        {
                            MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            isInputPath = true;
                            break;
                        }
                    }

                    if (isInputPath)
                        continue;

                    again = false;
                    int seq = 1;
                    // Walks the grid's data rows only, skipping group-by rows; the Select cell
                    // must hold a bool for the cast below.
                    foreach (UltraGridRow row in processedGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                    {
                        if (((bool)row.Cells["Select"].Value))
                        {
                            string pathFile = String.Empty;
                            try
                            {
                                // Option 0 decompresses the stored content; any other option
                                // writes it as stored. If decompression fails the row is skipped
                                // and not counted, and the error is shown once.
                                pathFile = osCompression.CheckedIndex == 0 ? Compression.DeCompress(row.Cells["documentlegacy"].Value.ToString()) : row.Cells["documentlegacy"].Value.ToString();
                            }
                            catch { 
                                hasError = true;
                                continue;
                            }

                            // seq moves forward only after a file is written, so the numbers have
                            // no gaps. The third written file, for example, is named "00000003_"
                            // followed by its processfilename.
                            string finalName = seq.ToString().PadLeft(8, '0') + "_" + row.Cells["processfilename"].Value.ToString();

                            string jobName = String.Format("{0}", row.Cells["jobname"].Value.ToString());

                            // The result has the form selectedPath\jobname\00000003_name.
                            finalName = Path.Combine(selectedPath + "\\" + jobName, finalName);

                            // Creates the job folder the first time that job appears.
                            if (!Directory.Exists(Path.GetDirectoryName(finalName)))
                                Directory.CreateDirectory(Path.GetDirectoryName(finalName));

                            // File.WriteAllText replaces any existing file with the same name.
                            File.WriteAllText(finalName, pathFile, System.Text.Encoding.UTF8);

                            seq++;
                        }
                    }

                    // A single error box covers every decompression failure, and it is followed by
                    // the count message.
                    if (hasError)
                        MessageBox.Show("Erro ao extrair um ou mais documentos.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // seq starts at 1, so seq - 1 is the number of files written.
                    MessageBox.Show("Concluído. " + (seq - 1).ToString() + " arquivo(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as an IO failure, ends the export with one message.
                // Files written before the failure stay on disk.
                MessageBox.Show("Erro ao extrair documentos. Detalhes: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A click is ignored while bgWorker is busy, because calling RunWorkerAsync on a busy
        /// worker throws InvalidOperationException.
        /// </summary>
        private void btnSearchLot_Click(object sender, EventArgs e)
        {
            if (!bgWorker.IsBusy)
            {
                // Unboxes the date picker's value, so the date picker must have a value.
                DateTime dhRecepcao = (DateTime)cmbDateStartLot.Value;
                // Stays -1 when no lot ID is entered, and is passed to FindLots as -1.
                long lotID = -1;
                int jobId = Convert.ToInt32(cmbJob.SelectedValue);

                if (txtLotID.Value != null && !(txtLotID.Value is DBNull))
                    lotID = Convert.ToInt64(txtLotID.Value);

                // The order date, job, lot, content must match the unpacking in bgWorker_DoWork.
                var parameters = new object[]
                {
                    dhRecepcao,
                    jobId,
                    lotID,
                    txtLotContent.Text
                };

                // The wait cursor is set back to the default in bgWorker_RunWorkerCompleted,
                // whatever the outcome.
                ConnectorMain.Instance.MainForm.Cursor = Cursors.WaitCursor;
                bgWorker.RunWorkerAsync(parameters);
            }
        }

        /// <summary>
        /// Sets Select on every data row of lotGrid. When a Select cell is in edit mode, the LOTID
        /// cell of that row is selected first.
        /// </summary>
        private void btnCheckAllLot_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in lotGrid.Rows.GetAllNonGroupByRows())
            {
                UltraGridCell cellSelect = row.Cells["Select"];

                if (cellSelect.IsInEditMode)
                    row.Cells["LOTID"].Selected = true;

                cellSelect.Value = true;
            }
        }

        private void btnUnCheckAllLot_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in lotGrid.Rows)
            {
                UltraGridCell cellSelect = row.Cells["Select"];

                if (cellSelect.IsInEditMode)
                    row.Cells["LOTID"].Selected = true;

                cellSelect.Value = false;
            }
        }

        /// <summary>
        /// Counts lotGrid rows whose Select cell converts to true. Convert.ToBoolean(null) returns
        /// false, so a cell that was never set counts as not selected.
        /// </summary>
        private int GetSelectedCount()
        {
            int selected = 0;
            foreach (UltraGridRow row in lotGrid.Rows.GetAllNonGroupByRows())
            {
                if (Convert.ToBoolean(row.Cells["Select"].Value))
                    selected++;
            }
            return selected;
        }

        /// <summary>
        /// Works like GetSelectedCount, but counts the SelectLotEvent cells of lotEventGrid.
        /// </summary>
        private int GetSelectedCountEvent()
        {
            int selected = 0;
            foreach (UltraGridRow row in lotEventGrid.Rows.GetAllNonGroupByRows())
            {
                if (Convert.ToBoolean(row.Cells["SelectLotEvent"].Value))
                    selected++;
            }
            return selected;
        }

        /// <summary>
        /// Puts back the last valid value and does not keep focus, so an invalid number never
        /// blocks the user from leaving the editor.
        /// </summary>
        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            ((UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Any change to a lot filter control clears the earlier results and detail items.
        /// </summary>
        private void ValueChangedControlLot(object sender, EventArgs e)
        {
            dsCreatedLots.Tables[0].Rows.Clear();
            detailsList.Items.Clear();

            // A lot ID turns off the date, job and content filters. The lot ID itself is enabled
            // only while content is off or empty. For example, typing "abc" as content turns the
            // lot ID off, and entering a lot ID keeps it on.
            bool hasLotId = txtLotID.Value != null && !(txtLotID.Value is DBNull);
            cmbDateStartLot.Enabled = !hasLotId;
            cmbJob.Enabled = !hasLotId;
            txtLotContent.Enabled = !hasLotId;
            txtLotID.Enabled = !txtLotContent.Enabled || String.IsNullOrEmpty(txtLotContent.Text);
        }

        /// <summary>
        /// Exports the reception XML of each selected lot as a file named after its lot id.
        /// </summary>
        private void btnExtractLot_Click(object sender, EventArgs e)
        {
            tabControl.Focus();

            try
            {
                // The selection is counted before the dialog opens, so no folder is asked for when
                // nothing is selected.
                if (GetSelectedCount() > 0)
                {
                    bool again = true;
                    while (again)
                    {
                        if (lastPath != null)
                            directoryDialog.SelectedPath = lastPath;

                        DialogResult dlgResult = directoryDialog.ShowDialog(this);

                        if (dlgResult != DialogResult.OK)
                            break;

                        string selectedPath = directoryDialog.SelectedPath;
                        lastPath = selectedPath;

                        DataSet inputConnections = (ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection) as IInputConnectionService).FindAllFileInputConnection();

                        bool isInputPath = false;
                        foreach (DataRow row in inputConnections.Tables[0].Rows)
                        {
                            if (row.ItemArray[2].ToString().Equals(selectedPath))
                            {
                                MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                isInputPath = true;
                                break;
                            }
                        }

                        if (isInputPath)
                            continue;

                        again = false;
                        int count = 0;

                        foreach (UltraGridRow row in lotGrid.Rows)
                        {
                            if (Convert.ToBoolean(row.Cells["Select"].Value))
                            {
                                string content = row.Cells["reception"].Value.ToString();
                                long selectedLotID = Convert.ToInt64(row.Cells["lotid"].Value);
                                // Lot 1234, for example, becomes selectedPath\1234.xml, which
                                // replaces any existing file with that name.
                                File.WriteAllText(Path.Combine(selectedPath, selectedLotID + ".xml"), content, System.Text.Encoding.UTF8);
                                count++;
                            }
                        }

                        MessageBox.Show("Concluído. " + count.ToString() + " lote(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Nenhum lote selecionado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao extrair lotes. Detalhes: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls. Status text goes through
        /// ReportProgress, which requires WorkerReportsProgress to be true, to
        /// bgWorker_ProgressChanged on the UI thread.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the array built in btnSearchLot_Click by position.
            var parameters = (object[])e.Argument;
            DateTime dhRecepcao = (DateTime)parameters[0];
            int jobId = Convert.ToInt32(parameters[1]);
            long selectedLotID = Convert.ToInt64(parameters[2]);
            string lotContent = Convert.ToString(parameters[3]);

            bgWorker.ReportProgress(0, "Buscando lotes...");
            DataTable foundLots = _processService.FindLots(dhRecepcao, jobId, selectedLotID);
            // Clone copies the schema without rows, so finalResult has the same columns and starts
            // empty.
            DataTable finalResult = foundLots.Clone();

            if (foundLots.Rows.Count > 0)
            {
                int i = 0;
                foreach (DataRow row in foundLots.Rows)
                {
                    bgWorker.ReportProgress(0, "Preparando conteúdo dos lotes...");
                    // Looks up the job from each row's jobid and passes it, with LotStatus.All, to
                    // build that lot's XML.
                    var job = _jobService.FindTorrelioJobByCode(Convert.ToInt32(row["jobid"]));
                    string xmlLote = JalvaTec.Services.Util.HelperXml.GetLotXml(Convert.ToInt64(row["lotid"]), LotStatus.All, job);

                    // Trim is used only for the emptiness test, so a content value made only of
                    // spaces counts as no filter. The search itself uses the text untrimmed, and
                    // string.IndexOf(string) compares culture-sensitively.
                    if (!string.IsNullOrEmpty(lotContent.Trim())) //verifica se tem conteúdo no campo de pesquisa
                    {
                        if (xmlLote.IndexOf(lotContent) > -1) //se encontrar no conteúdo do xml adiciona no resultado da pesquisa
                        {
                            // The reception column is filled before ImportRow, so the copied row
                            // carries the XML that btnExtractLot_Click later writes.
                            row["reception"] = xmlLote;
                            finalResult.ImportRow(row);
                        }
                    }
                    else
                    {
                        row["reception"] = xmlLote;
                        finalResult.ImportRow(row);
                    }

                    i++;
                }
            }
            // e.Result hands the table to RunWorkerCompleted. An exception thrown in this method
            // arrives there as e.Error instead.
            e.Result = finalResult;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On an error or a null result the grid keeps its old rows, and only the cursor is
            // reset.
            if (e.Error == null && e.Result != null)
            {
                this.dsCreatedLots.Tables[0].Rows.Clear();

                DataTable lots = (DataTable)e.Result;
                if (lots.Rows.Count == 0)
                {
                    ConnectorMain.Instance.MainForm.ClearMessage();
                    MessageBox.Show("Não foi possível encontrar dados.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    for (int i = 0; i < lots.Rows.Count; i++)
                        dsCreatedLots.Tables[0].Rows.Add(new object[] { false, lots.Rows[i][0], lots.Rows[i][2], lots.Rows[i][1], lots.Rows[i][3] });

                    ConnectorMain.Instance.MainForm.ShowMessageInformation(String.Format("{0} lotes encontrados.", lots.Rows.Count));
                }
            }
            // Runs on every path, so the wait cursor never stays on.
            ConnectorMain.Instance.MainForm.Cursor = Cursors.Default;
        }

        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only the status text posted by DoWork is shown; the percentage is ignored.
            if (e.UserState != null)
            {
                string msg = e.UserState.ToString();
                ConnectorMain.Instance.MainForm.ShowMessageInformation(msg);
            }
        }

        /// <summary>
        /// Searches entry documents with the same day-widening as btnSearchProc_Click. FileName
        /// comes from the last ValidateFilter_Text run, and the second service argument is true.
        /// </summary>
        private void btnSearchEntry_Click(object sender, EventArgs e)
        {
            _entrySelected = 0;
            VerifyEnableButtons();

            // Clears the bound table, so a search that finds nothing leaves the entry grid empty.
            dsEntryDocuments.Tables[0].Clear();

            _filter.ProcessStartDate = new DateTime(_filter.ProcessStartDate.Year,
                                                    _filter.ProcessStartDate.Month,
                                                    _filter.ProcessStartDate.Day, 0, 0, 0);

            _filter.ProcessEndDate = new DateTime(_filter.ProcessEndDate.Year,
                                                  _filter.ProcessEndDate.Month,
                                                  _filter.ProcessEndDate.Day, 23, 59, 59);

            DataTable foundDocuments = _processService.FindProcessed(_filter, true);

            if (foundDocuments.Rows.Count == 0)
            {
                MessageBox.Show("Não foi possível encontrar dados no intervalo de datas especificado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Copies each found row into the table bound to gridEntryDocuments.
            foreach (DataRow row in foundDocuments.Rows)
                dsEntryDocuments.Tables[0].ImportRow(row);

            foundDocuments.Clear();
            foundDocuments = null;
        }
    }
}
