/*
 * Extracts and searches documents for the entry, invalid-entry, lot and event-lot tabs, and
 * exports filtered documents to a CSV file. The three extract handlers share one flow. A folder
 * dialog reopens at lastPath until the chosen folder is not the path of a file input connection,
 * then the checked grid rows are written under that folder. The event-lot search runs on
 * bgWorkerEvent: DoWork fills the _eventDocument dictionary, RunWorkerCompleted fills the lot
 * grid, and lotEventGrid_AfterSelectChange and btnExtractLotEvent_Click later read the dictionary.
 * Extracting or showing event lots therefore depends on a search having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using FileInfo = System.IO.FileInfo;

namespace JalvaTec.Connector.Settings.Controls.Document
{
  public partial class ExtractDocumentControl : UserControl
  {
    /// <summary>
    /// Writes the decompressed or raw documentlegacy text of each checked entry row as a UTF-8 file
    /// under the chosen folder, in a subfolder named after the row's jobname.
    /// </summary>
    private void btnExtractEntry_Click(object sender, EventArgs e)
    {
      this.tabControl.Focus();
      bool hasError = false;
      try
      {
        bool continuar = true;
        // The loop repeats only when the chosen folder matches an input connection path.
        // Cancelling the dialog leaves it without writing anything.
        while (continuar)
        {
          // lastPath is shared by all three extract handlers, so each dialog opens at the folder
          // chosen last in any of them.
          if (lastPath != null)
          {
            directoryDialog.SelectedPath = lastPath;
          }

          if (directoryDialog.ShowDialog(this) != DialogResult.OK)
          {
            break;
          }

          string path = directoryDialog.SelectedPath;
          lastPath = path;

          // Compares column 2 of the first table of the connection list with an exact ordinal
          // string comparison.
          var result = ((IInputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).FindAllFileInputConnection();
          var validPathConnector = false;
          foreach (var connection in result.Tables[0].Rows)
          {
            if (((DataRow) connection).ItemArray[2].ToString().Equals(path))
            {
              MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              // A true value here means the folder is rejected, so the dialog is shown again.
              validPathConnector = true;
              break;
            }
          }

          if (!validPathConnector)
          {
            // Clearing the flag makes this the last pass of the loop once the rows are written.
            continuar = false;
            int i = 1;
            // Enumerates data rows only, so group-by header rows are never cast or exported.
            foreach (UltraGridRow row in gridEntryDocuments.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
              // A null Select value makes this cast throw. The outer handler then stops the run,
              // and files already written stay on disk.
              if (((bool) row.Cells["Select"].Value))
              {
                string legacy = string.Empty;
                try
                {
                  // With the first compression option checked, the stored text is decompressed.
                  // Any failure skips the row, which is not counted. The error message is shown
                  // once, before the summary.
                  legacy = osCompression.CheckedIndex == 0 ? Compression.DeCompress(row.Cells["documentlegacy"].Value.ToString()) : row.Cells["documentlegacy"].Value.ToString();
                }
                catch
                {
                  hasError = true;
                  continue;
                }
                // The counter is padded to eight digits, so the third written row with
                // processfilename "a.xml" becomes "00000003_a.xml".
                string filename = i.ToString().PadLeft(8, '0') + "_" + row.Cells["processfilename"].Value.ToString();
                string jobName = Convert.ToString(row.Cells["jobname"].Value.ToString());
                // With folder "D:\Out" and job "J1", this gives "D:\Out\J1\00000003_a.xml".
                filename = Path.Combine(path + "\\" + jobName, filename);

                // The job subfolder is created when the first file of that job is written.
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                  Directory.CreateDirectory(Path.GetDirectoryName(filename));

                // An existing file with the same name is overwritten.
                File.WriteAllText(filename, legacy, Encoding.UTF8);

                // The counter advances only after a successful write, so skipped rows leave no gap
                // in the numbering.
                i++;
              }
            }

            if (hasError)
            {
              MessageBox.Show("Erro ao extrair um ou mais documentos.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // i starts at 1 and is incremented after each file, so i - 1 is the number of files
            // written.
            MessageBox.Show("Concluído. " + (i - 1).ToString() + " arquivo(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
      catch (Exception ex)
      {
        // Errors from the connection service, directory creation or writing end the whole run, and
        // the summary is not shown.
        MessageBox.Show("Erro ao extrair documentos. Detalhes: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Loads invalid entry documents for the date range and optional job into the bound
    /// dsInvalidEntry table.
    /// </summary>
    private void btnSearchInvEntry_Click(object sender, EventArgs e)
    {
      // Resets the count of checked invalid rows before the grid is refilled, so
      // VerifyEnableButtons sees no selection.
      _invalidEntrySelected = 0;
      this.VerifyEnableButtons();

      var startDate = Convert.ToDateTime(cmbDateStartEntryInv.Value);
      // Moves the end date to 23:59:59 of its day, so documents from the whole last day are
      // included.
      var endDate = Convert.ToDateTime(cmbDateEndEntryInv.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
      var jobCode = 0;

      DataSet dsInv = null;
      if (cmbInvEntryJobs.Text != "Todos os Jobs")
      {
        if (cmbInvEntryJobs.SelectedValue != null)
        {
          int.TryParse(cmbInvEntryJobs.SelectedValue.ToString(), out jobCode);
        }

        dsInv = _entryService.FindAllInvalidEntryDocuments(startDate, endDate, jobCode);
      }
      else
      {
        dsInv = _entryService.FindAllInvalidEntryDocuments(startDate, endDate);
      }

      // An empty result clears the grid's rows as well as warning, so rows from an earlier search
      // are not left on screen.
      if (dsInv.Tables[0].Rows.Count == 0)
      {
        dsInvalidEntry.Tables[0].Clear();
        MessageBox.Show("Não foi possível encontrar dados no intervalo de datas especificado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // BeginUpdate suppresses grid repaints during the import. The finally block makes sure
      // EndUpdate runs even if an import throws.
      gridInvalidEntry.BeginUpdate();
      try
      {
        dsInvalidEntry.Tables[0].Clear();

        foreach (DataRow dr in dsInv.Tables[0].Rows)
        {
          this.dsInvalidEntry.Tables[0].ImportRow(dr);
        }
      }
      finally
      {
        gridInvalidEntry.EndUpdate();
      }
    }

    /// <summary>
    /// Copies the original bytes of each checked invalid-entry file, read from its FILEPATH, into a
    /// job subfolder of the chosen folder.
    /// </summary>
    private void btnExtractInvEntry_Click(object sender, EventArgs e)
    {
      this.tabControl.Focus();
      bool hasError = false;
      try
      {
        bool continuar = true;
        while (continuar)
        {
          if (lastPath != null)
          {
            directoryDialog.SelectedPath = lastPath;
          }

          if (directoryDialog.ShowDialog(this) != DialogResult.OK)
          {
            break;
          }

          string path = directoryDialog.SelectedPath;
          lastPath = path;

          var result = ((IInputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).FindAllFileInputConnection();
          var validPathConnector = false;
          foreach (var connection in result.Tables[0].Rows)
          {
            if (((DataRow) connection).ItemArray[2].ToString().Equals(path))
            {
              MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              validPathConnector = true;
              break;
            }
          }

          if (!validPathConnector)
          {
            continuar = false;
            int i = 1;
            foreach (UltraGridRow row in gridInvalidEntry.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
              if (((bool) row.Cells["Select"].Value))
              {
                byte[] arq = null;
                try
                {
                  // A missing or unreadable source file sets hasError and skips the row without
                  // using a number.
                  arq = File.ReadAllBytes((row.Cells["FILEPATH"].Value).ToString());
                }
                catch
                {
                  hasError = true;
                  continue;
                }

                // Prefixes the source file name with the running number, so two selected files
                // with the same name in the same job get different target paths.
                string filename = i.ToString().PadLeft(8, '0') + "_" + new FileInfo(row.Cells["FILEPATH"].Value.ToString()).Name;
                string jobName = Convert.ToString(row.Cells["jobname"].Value.ToString());
                // Builds the same folder layout as the entry extraction, for example
                // "D:\Out\J1\00000001_x.xml".
                filename = Path.Combine(path + "\\" + jobName, filename);

                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                  Directory.CreateDirectory(Path.GetDirectoryName(filename));

                // The bytes are written unchanged, so the copy keeps the source file's encoding.
                // An existing target file is overwritten.
                File.WriteAllBytes(filename, arq);

                i++;
              }
            }

            if (hasError)
            {
              MessageBox.Show("Erro ao extrair um ou mais documentos.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            MessageBox.Show("Concluído. " + (i - 1).ToString() + " arquivo(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Erro ao extrair documentos. Detalhes: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// New lot rows start unchecked.
    /// </summary>
    private void lotGrid_AfterRowInsert(object sender, RowEventArgs e)
    {
      e.Row.Cells["Select"].Value = false;
    }

    /// <summary>
    /// Lists the document Id attributes found in the reception XML of the lot in the first selected
    /// cell's row.
    /// </summary>
    private void lotGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      detailsList.Items.Clear();

      if (this.lotGrid.Selected.Cells.Count > 0)
      {
        var selectedRow = this.lotGrid.Selected.Cells[0].Row;
        var reception = ((Object) selectedRow.Cells["reception"].Value).ToString();

        // Resgata o job
        var job = this._jobService.FindTorrelioJobByCode(Convert.ToInt32(selectedRow.Cells["jobid"].Value));

        // The job type decides which document element is read and which element's Id is shown. A
        // job of any other type leaves the list empty.
        if (job is TorrelioNfeJobVO)
        {
          XmlManipulation manipulation = new XmlManipulation();
          manipulation.ExecuteXMLReader(reception, "NFe", "NFe", true);

          // Each Read that returns true adds one item to the first group of detailsList, labelled
          // with the Id attribute of infNFe taken from XMLResult.
          while (manipulation.Read())
          {
            var xml = manipulation.XMLResult;
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(manipulation.TagSeekAttribute(xml, "infNFe", "Id"), detailsList.Groups[0]);
            detailsList.Items.Add(item);
          }
        }
        else if (job is TorrelioCteJobVO)
        {
          XmlManipulation manipulation = new XmlManipulation();
          manipulation.ExecuteXMLReader(reception, "CTe", "CTe", true);

          while (manipulation.Read())
          {
            var xml = manipulation.XMLResult;
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(manipulation.TagSeekAttribute(xml, "infCte", "Id"), detailsList.Groups[0]);
            detailsList.Items.Add(item);
          }
        }
        else if (job is TorrelioMDFeJobVO)
        {
          XmlManipulation manipulation = new XmlManipulation();
          manipulation.ExecuteXMLReader(reception, "MDFe", "MDFe", true);

          while (manipulation.Read())
          {
            var xml = manipulation.XMLResult;
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(manipulation.TagSeekAttribute(xml, "infMDFe", "Id"), detailsList.Groups[0]);
            detailsList.Items.Add(item);
          }
        }
      }
    }

    /// <summary>
    /// Clicks while a search is still running are ignored, because RunWorkerAsync on a busy worker
    /// would throw.
    /// </summary>
    private void btnSearchLotEvent_Click(object sender, EventArgs e)
    {
      if (!bgWorkerEvent.IsBusy)
      {
        this.ClearGridEvento();

        DateTime startDate = (DateTime) cmbDateStartLotEvent.Value;
        // Stays -1 when the lot number field is empty or DBNull.
        var lotProtocolNumber = -1L;
        var jobId = Convert.ToInt32(cmbJobEvent.SelectedValue);
        if (txtLotEventID.Value != null && !(txtLotEventID.Value is DBNull))
        {
          lotProtocolNumber = Convert.ToInt64(txtLotEventID.Value);
        }

        // The array order must match the unpacking in bgWorkerEvent_DoWork: date, job id, lot
        // number.
        object[] parameters = new object[]
        {
          startDate,
          jobId,
          lotProtocolNumber
        };

        // The wait cursor is reset in bgWorkerEvent_RunWorkerCompleted, whatever the outcome.
        ConnectorMain.Instance.MainForm.Cursor = Cursors.WaitCursor;
        this.bgWorkerEvent.RunWorkerAsync(parameters);
      }
    }

    /// <summary>
    /// Runs on the worker thread. It builds _eventDocument, keyed by lot id, and returns the
    /// distinct lots that pass the content filter.
    /// </summary>
    private void bgWorkerEvent_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      object[] parameters = (object[]) e.Argument;
      DateTime startDate = (DateTime) parameters[0];
      int jobId = Convert.ToInt32(parameters[1]);
      long lotProtocolNumber = Convert.ToInt64(parameters[2]);

      this.bgWorkerEvent.ReportProgress(0, "Buscando lotes...");
      var dtLots = _processService.FindEventsLots(startDate, jobId, lotProtocolNumber);
      // Clone copies only the schema, so the filtered rows can be imported into an empty table of
      // the same shape.
      var dtLotsResult = dtLots.Clone();

      // The dictionary is rebuilt on each search, so lots from earlier searches can no longer be
      // shown or extracted.
      this._eventDocument.Clear();
      if (dtLots.Rows.Count > 0)
      {
        string xmlLot = string.Empty;
        EventGridInfo processInfo;
        foreach (DataRow r in dtLots.Rows)
        {
          this.bgWorkerEvent.ReportProgress(0, "Preparando conteúdo dos lotes...");

          // Reuses the parameter variable to hold the current row's lot id.
          lotProtocolNumber = Convert.ToInt64(r["lotid"]);
          var job = this._jobService.FindTorrelioJobByCode(Convert.ToInt32(r["jobid"]));
          string documentKey = HelperXml.GetCompleteDocumentKey(r);
          // The lot XML is loaded once per lot, on its first row. Only that first EventGridInfo
          // carries it, and later events of the same lot get a null document.
          if (!this._eventDocument.ContainsKey(lotProtocolNumber))
          {
            xmlLot = HelperXml.GetEventLotXml(lotProtocolNumber, job);
            this._eventDocument.Add(lotProtocolNumber, new List<EventGridInfo>());
            processInfo = new EventGridInfo(documentKey, xmlLot, r["TPEVENTO"], r["NSEQ"]);
          }
          else
          {
            processInfo = new EventGridInfo(documentKey, null, r["TPEVENTO"], r["NSEQ"]);
          }

          this._eventDocument[lotProtocolNumber].Add(processInfo);

          // With an empty content box, every row is kept. Otherwise a row is kept only if xmlLot
          // contains the typed text.
          if (!string.IsNullOrEmpty(this.txtLotEventContent.Text.Trim()))
          {
            if (xmlLot.IndexOf(this.txtLotEventContent.Text) > -1)
            {
              dtLotsResult.ImportRow(r);
            }
          }
          else
          {
            dtLotsResult.ImportRow(r);
          }
        }
      }

      // Returns distinct LOTID and CREATEDATE pairs, so a lot with three events on the same
      // creation date gives one grid row.
      e.Result = dtLotsResult.DefaultView.ToTable(true, new[] {"LOTID", "CREATEDATE"});
    }

    /// <summary>
    /// Runs on the UI thread and shows the worker's status text in the main form.
    /// </summary>
    private void bgWorkerEvent_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (e.UserState != null)
      {
        string messageShow = e.UserState.ToString();
        ConnectorMain.Instance.MainForm.ShowMessageInformation(messageShow);
      }
    }

    /// <summary>
    /// On error, the lot grid keeps its rows and only a message is shown.
    /// </summary>
    private void bgWorkerEvent_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        ConnectorMain.Instance.MainForm.ClearMessage();
        MessageBox.Show("Erro ao buscar lotes. Detalhes: " + e.Error.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else if (e.Result != null)
      {
        // A successful search replaces the lot grid's rows even when the result is empty.
        this.dsLotEventGrid.Tables[0].Rows.Clear();
        DataTable resultTable = (DataTable) e.Result;

        if (resultTable.Rows.Count == 0)
        {
          ConnectorMain.Instance.MainForm.ClearMessage();
          MessageBox.Show("Não foi possível encontrar dados.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else
        {
          for (int i = 0; i < resultTable.Rows.Count; i++)
          {
            // Each grid row gets an unchecked box, the lot id, the creation date and an empty
            // fourth column.
            this.dsLotEventGrid.Tables[0].Rows.Add(new object[]
            {
              false,
              resultTable.Rows[i][0],
              resultTable.Rows[i][1],
              ""
            });
          }
          ConnectorMain.Instance.MainForm.ShowMessageInformation(resultTable.Rows.Count.ToString() + " lotes encontrados.");
        }
      }

      ConnectorMain.Instance.MainForm.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Saves the stored lot XML of each checked event lot as "&lt;lot&gt;-ped-evt.xml" directly in
    /// the chosen folder, without job subfolders or numbering.
    /// </summary>
    private void btnExtractLotEvent_Click(object sender, EventArgs e)
    {
      this.tabControl.Focus();
      try
      {
        if (this.GetSelectedCountEvent() > 0)
        {
          bool continuar = true;
          while (continuar)
          {
            if (lastPath != null)
            {
              directoryDialog.SelectedPath = lastPath;
            }

            if (directoryDialog.ShowDialog(this) != DialogResult.OK)
            {
              break;
            }

            string path = directoryDialog.SelectedPath;
            lastPath = path;

            var result = ((IInputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).FindAllFileInputConnection();
            var validPathConnector = false;
            foreach (var connection in result.Tables[0].Rows)
            {
              if (((DataRow) connection).ItemArray[2].ToString().Equals(path))
              {
                MessageBox.Show("Não é possível extrair os arquivos para uma pasta configurada como conexão de entrada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                validPathConnector = true;
                break;
              }
            }

            if (!validPathConnector)
            {
              continuar = false;
              // Starts at 0, unlike the other extract handlers, so the summary shows i directly.
              int i = 0;
              foreach (UltraGridRow row in this.lotEventGrid.Rows)
              {
                if (Convert.ToBoolean(row.Cells["SelectLotEvent"].Value))
                {
                  long lot;
                  // A value that does not parse leaves lot at 0.
                  long.TryParse(row.Cells["LOTID"].Value.ToString(), out lot);
                  // Throws KeyNotFoundException, caught below, when the lot is not in the latest
                  // search's dictionary. documents[0] is the entry that carries the lot XML.
                  var documents = this._eventDocument[lot];
                  // Salva o lote de eventos
                  File.WriteAllText(Path.Combine(path, lot + "-ped-evt.xml"), documents[0].Document, Encoding.UTF8);
                  i++;
                }
              }

              MessageBox.Show("Concluído. " + i.ToString() + " lote(s) extraído(s).", "Concluído", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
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
    /// Clears both event grids. A typed lot number turns off the date, job and content filters and
    /// clears the content text. Without one, they are turned back on.
    /// </summary>
    private void cmbJobEvent_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.ClearGridEvento();
      if (txtLotEventID.Value != null && !(txtLotEventID.Value is DBNull))
      {
        this.cmbDateStartLotEvent.Enabled = false;
        this.cmbJobEvent.Enabled = false;
        this.txtLotEventContent.Enabled = false;
        this.txtLotEventContent.Clear();
      }
      else
      {
        this.cmbDateStartLotEvent.Enabled = true;
        this.cmbJobEvent.Enabled = true;
        this.txtLotEventContent.Enabled = true;
      }

      // The lot number field stays editable only while the content filter is disabled or empty, so
      // the two filters are not used together.
      this.txtLotEventID.Enabled = !this.txtLotEventContent.Enabled || string.IsNullOrEmpty(this.txtLotEventContent.Text);
    }

    /// <summary>
    /// GetAllNonGroupByRows also reaches rows nested under group-by rows. A checkbox in edit mode
    /// first has the row's LOTIDLotEvent cell selected.
    /// </summary>
    private void btnCheckAllLotEvent_Click(object sender, EventArgs e)
    {
      foreach (UltraGridRow row in this.lotEventGrid.Rows.GetAllNonGroupByRows())
      {
        var cell = row.Cells["SelectLotEvent"];
        if (cell.IsInEditMode)
        {
          row.Cells["LOTIDLotEvent"].Selected = true;
        }
        cell.Value = true;
      }
    }

    /// <summary>
    /// Same walk as the check-all handler, but sets every SelectLotEvent cell to false.
    /// </summary>
    private void btnUnCheckAllLotEvent_Click(object sender, EventArgs e)
    {
      foreach (UltraGridRow row in this.lotEventGrid.Rows.GetAllNonGroupByRows())
      {
        var cell = row.Cells["SelectLotEvent"];
        if (cell.IsInEditMode)
        {
          row.Cells["LOTIDLotEvent"].Selected = true;
        }
        cell.Value = false;
      }
    }

    /// <summary>
    /// New event-lot rows start unchecked, so the Convert.ToBoolean check in
    /// btnExtractLotEvent_Click sees false instead of null.
    /// </summary>
    private void lotEventGrid_AfterRowInsert(object sender, RowEventArgs e)
    {
      e.Row.Cells["SelectLotEvent"].Value = false;
    }

    /// <summary>
    /// Fills the event grid with the key, event type description and NSeq of each event stored for
    /// the selected lot. A lot id that is unknown or fails to parse leaves the grid empty.
    /// </summary>
    private void lotEventGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      this.dsEventGrid.Tables[0].Rows.Clear();

      if (this.lotEventGrid.Selected.Cells.Count > 0)
      {
        long lot;
        long.TryParse(this.lotEventGrid.Selected.Cells[0].Row.Cells["LOTID"].Value.ToString(), out lot);
        if (this._eventDocument.ContainsKey(lot))
        {
          var documents = this._eventDocument[lot];
          for (int i = 0; i < documents.Count; i++)
          {
            this.dsEventGrid.Tables[0].Rows.Add(new object[]
            {
              documents[i].DocumentKey,
              documents[i].TpEvento.GetDescription(),
              documents[i].NSeq
            });
          }
        }
      }
    }

    /// <summary>
    /// Clears only the grids. _eventDocument keeps its entries until the next search rebuilds it.
    /// </summary>
    private void ClearGridEvento()
    {
      this.dsEventGrid.Tables[0].Rows.Clear();
      this.dsLotEventGrid.Tables[0].Rows.Clear();
    }

    private void tabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
      //Recupera aba selecionada
      int tabSelectedIndex = ((UltraTabControl) sender).SelectedTab.Index;

      // Tab indexes not listed in these branches trigger no validation.
      if (tabSelectedIndex == 1 || tabSelectedIndex == 3)//Filtrados e Rejeitados
      {
        this.ValidateFilter_Text(null, null);
      }
      else if (tabSelectedIndex == 0 || tabSelectedIndex == 4)//Inválidos
      {
        this.DoOperationInv();
      }
      else if (tabSelectedIndex == 2 || tabSelectedIndex == 5)//Lotes
      {
        this.DoOperationLot();
      }
    }

    private void ValideFilterLot_Data(object sender, EventArgs e)
    {
      this.DoOperationLot();
    }

    /// <summary>
    /// Does nothing while _settings is true. On tab 2 it checks the lot start date, and on any
    /// other tab the event-lot start date. A missing date disables both search buttons, and a
    /// present one enables both.
    /// </summary>
    private void DoOperationLot()
    {
      if (this._settings) return;

      try
      {
        if (this.tabControl.SelectedTab.Index == 2)
        {
          if (cmbDateStartLot.Value == null)
          {
            throw new BusinessException("Informe a data de início.");
          }
        }
        else
        {
          if (cmbDateStartLotEvent.Value == null)
          {
            throw new BusinessException("Informe a data de início.");
          }
        }

        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);

        this.btnSearchLot.Enabled = true;
        this.btnSearchLotEvent.Enabled = true;
      }
      catch (BusinessException ex)
      {
        ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);

        this.btnSearchLot.Enabled = false;
        this.btnSearchLotEvent.Enabled = false;
      }
    }

    /// <summary>
    /// Writes _filterDocuments as semicolon-separated UTF-8 text. A newline comes before each
    /// record, so the file does not end with one.
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)
    {
      if(_filterDocuments == null || !_filterDocuments.Any())
      {
        MessageBox.Show("Nenhum documento selecionado", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      var saveDlg = new SaveFileDialog();
      // The suggested name carries a timestamp with second precision, in the form
      // invalidos_yyyyMMddHHmmss.csv.
      saveDlg.FileName = "invalidos_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
      saveDlg.Filter = "CSV files (*.csv)|*.csv";

      if (saveDlg.ShowDialog() == DialogResult.OK)
      {
        // false overwrites an existing file instead of appending to it.
        using (var sw = new StreamWriter(saveDlg.FileName, false, Encoding.UTF8))
        {
          sw.Write("Arquivo;Mensagem;Data de processamento;Nome do job;Série;Nº do documento;");
          foreach (var file in this._filterDocuments)
          {
            sw.Write(Environment.NewLine);
            sw.Write(file.Filter.FileName + ";");
            sw.Write(file.Filter.Message + ";");
            // The processing date is written as day/month/year with a 24-hour time.
            sw.Write(file.Filter.FilterDate.ToString("dd/MM/yyyy HH:mm:ss") + ";");
            sw.Write(file.JobName + ";");
            sw.Write($"{file.Filter.Serie};");
            sw.Write($"{file.Filter.DocumentNumber}");
          }
        }
        MessageBox.Show("Relatório exportado com sucesso", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Usado para validar chave de documento
    /// </summary>
    private void DocumentKey_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Control characters such as backspace pass through, so keys used for editing still work.
      if (char.IsControl(e.KeyChar))
        return;

      // char.IsLetterOrDigit also accepts accented and other Unicode letters. Any other character
      // is marked handled and not typed.
      if (!char.IsLetterOrDigit(e.KeyChar))
        e.Handled = true;
    }

    /// <summary>
    /// Disposes the designer components container only when called from Dispose, then lets the base
    /// class release the control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
