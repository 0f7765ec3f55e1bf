/*
 * Exports and counts Cold documents off the UI thread. Process first gathers the matching ids of
 * every selected connection and sums them into _totalRegisters. It then sizes the progress bar,
 * writes each connection's documents in batches by the PDF or XML path, and compresses the result
 * when asked. Both methods point _coldService.ConnectionData at a connection before each query
 * against it and touch controls only through Invoke, and the shared _abort flag stops Process
 * between batches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTec.eForms.VO.ExportCold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// The two runs of the Cold file export (G19), on their own threads: Process exports the documents of the
    /// selected Cold connections that match the filters (XML or PDF files, per the export type, then the zip
    /// files when asked); TotalizeDocumentsByCold counts those documents per connection.
    /// </summary>
    public partial class ExportFileColdControl
    {
        /// <summary>Ids fetched and written per round, so a large Cold is not read in one query.</summary>
        private const int ExportBatchSize = 500;

        /// <summary>
        /// _totalRegisters and the file counters are only added to here, so they must be zero when
        /// the run starts for the bar and the summary to be right.
        /// </summary>
        private void Process(string folder, SpecialMetadataKind specialKind, DocumentTypeEnum exportType, List<int> ids, string documentKey,
            DateTime? dtBegin, DateTime? dtEnd, string docNumber, string docSerie, string cnpjEmit, string cnpjDest, string cnpjRemetente,
            string cnpjRecebedor, string cnpjExpedidor, string cnpjTomador, bool simplifiedHeader, bool compress, bool groupFolder)
        {
            try
            {
                List<ExportFilterVO> filters = MountFilters(specialKind, documentKey, dtBegin, dtEnd, docNumber, docSerie, cnpjEmit, cnpjDest,
                    cnpjRemetente, cnpjRecebedor, cnpjExpedidor, cnpjTomador);

                // Documents of every connection first, so the bar's maximum covers the whole run.
                var documents = new List<KeyValuePair<ColdConnectionVO, List<long>>>();
                foreach (int id in ids)
                {
                    ColdConnectionVO cold = _outConnectionService.FindColdByCode(id);
                    // Set before each query because the service works on the connection it holds,
                    // and the export loop sets it again for the same reason.
                    _coldService.ConnectionData = cold;
                    List<long> documentIds = _coldService.RetrieveAllId(filters, cold.tablename);
                    // MountFilters adds the key's IDE_TPEMIS filter only for NFe and MDFe, so CTe
                    // ids found by key get this extra pass through FilterByTpEmisCTe.
                    if (!string.IsNullOrEmpty(documentKey) && specialKind == SpecialMetadataKind.CTe && documentIds.Count > 0)
                        documentIds = FilterByTpEmisCTe(documentIds, documentKey, cold.tablename);
                    documents.Add(new KeyValuePair<ColdConnectionVO, List<long>>(cold, documentIds));
                    _totalRegisters += documentIds.Count;
                }

                // With no documents the maximum is Math.Max(0, 1) = 1 rather than 0.
                pBar.Invoke(new DelInitializeProgressBar(InitializeProgressBar), Math.Max(_totalRegisters, 1));
                pBar.Invoke(new DelSetProgressBarValue(ResetProgressBarValue));
                // Only these three types take the PDF path, and every other type goes to
                // GenerateXmlFiles.
                bool pdf = exportType == DocumentTypeEnum.DacteDanfeDamdfePdf || exportType == DocumentTypeEnum.DacteDanfeDamdfeAndDocPdf
                           || exportType == DocumentTypeEnum.OnlyDocPdf;

                foreach (var coldDocuments in documents)
                {
                    ColdConnectionVO cold = coldDocuments.Key;
                    _coldService.ConnectionData = cold;
                    ColdMetadataVO metadata = null;
                    if (pdf)
                    {
                        metadata = new ColdMetadataVO();
                        metadata.LoadFields(cold.metadataFile);
                    }

                    // For example 1,234 ids give starts of 0, 500 and 1000, so batches of 500, 500
                    // and 234, with _abort checked before each one.
                    for (int start = 0; start < coldDocuments.Value.Count && !_abort; start += ExportBatchSize)
                    {
                        List<long> batch = coldDocuments.Value.Skip(start).Take(ExportBatchSize).ToList();
                        if (pdf)
                            GeneratePdfFiles(_coldService.RetrieveToExport(cold.tablename, "OID", "OID", batch).Tables[0], exportType, specialKind,
                                cold.tablename, metadata, cold, folder, groupFolder);
                        else
                            GenerateXmlFiles(batch, exportType, specialKind, cold.tablename, cold, folder, simplifiedHeader, groupFolder);
                    }
                }

                // An abort skips compression and the summary, so the label keeps the last status
                // set during the run.
                if (compress && !_abort)
                {
                    lblStatus.Invoke(new DelSetStatus(SetStatus), "Compactando arquivos...");
                    CompressFiles();
                }

                if (!_abort)
                    lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format(
                        "Exportação finalizada: {0} documento(s), {1} autorização(ões), {2} cancelamento(s), {3} evento(s), {4} PDF(s), {5} imagem(ns).",
                        _totalRegisters, _filesCreated, _cancelFilesCreated, _eventsFilesCreated, _pdfFilesCreated, _imgCreated));
            }
            catch (Exception ex)
            {
                // Nothing here removes files already written, and the error only replaces the
                // status text.
                lblStatus.Invoke(new DelSetStatus(SetStatus), "Erro na exportação: " + ex.Message);
            }
            finally
            {
                // Runs on success, abort and error alike, re-enabling the screen and disabling the
                // stop button.
                Invoke(new DelMainExplorerEnable(SetMainExplorerEnable), true);
                Invoke(new DelSetBtnEnable(SetBtnStopEnable), false);
                Invoke(new DelSetBtnEnable(SetBtnProcessEnable), true);
                Invoke(new DelSetBtnEnable(SetBtnbtnTotalDocumentsEnable), true);
            }
        }

        private void TotalizeDocumentsByCold()
        {
            List<int> ids = null;
            List<ExportFilterVO> filters = null;
            string error = null;
            // Invoke runs this block on the control's thread and waits, so ids, filters and error
            // are set before the code below reads them.
            Invoke(new MethodInvoker(() =>
            {
                try
                {
                    ids = GetColdSelecteds();
                    filters = MountFilters(GetSpecialKind(), txtKey.Text,
                        cmbDEmiFrom.Value != null ? (DateTime?)cmbDEmiFrom.Value : null, cmbDEmiTo.Value != null ? (DateTime?)cmbDEmiTo.Value : null,
                        txtDocNumber.Text, txtDocSerie.Text, txtCnpjEmit.Text, txtCnpjDest.Text, txtCnpjRemetente.Text, txtCnpjRecebedor.Text,
                        txtCnpjExpedidor.Text, txtCnpjTomador.Text);
                }
                catch (Exception ex)
                {
                    // On a failure, such as MountFilters throwing on a key too short for its
                    // Substring calls, the controls were never disabled, so the early return below
                    // needs no re-enabling.
                    error = ex.Message;
                    return;
                }
                SetMainExplorerEnable(false);
                SetBtnProcessEnable(false);
                SetBtnbtnTotalDocumentsEnable(false);
                // One step per connection, so three selected connections give a maximum of 3 and
                // none gives 1.
                InitializeProgressBar(Math.Max(ids.Count, 1));
                ResetProgressBarValue();
            }));

            if (error != null)
            {
                lblStatus.Invoke(new DelSetStatus(SetStatus), error);
                return;
            }

            var totals = new StringBuilder();
            int total = 0;
            _statusProgressBarCountCold = 0;
            try
            {
                foreach (int id in ids)
                {
                    ColdConnectionVO cold = _outConnectionService.FindColdByCode(id);
                    _coldService.ConnectionData = cold;
                    // This count skips the FilterByTpEmisCTe pass, so for a CTe key search it can
                    // differ from what Process exports.
                    int count = _coldService.RetrieveAllId(filters, cold.tablename).Count;
                    total += count;
                    totals.AppendLine(cold.name + ": " + count);
                    _statusProgressBarCountCold++;
                    pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValueCountDocumentsByCold));
                }

                lblStatus.Invoke(new DelSetStatus(SetStatus), total + " documento(s) encontrado(s)");
                // The box lists one line per connection and then the sum, for example "A: 3", "B:
                // 0" and "Total: 3".
                totals.AppendLine("Total: " + total);
                MessageBox.Show(totals.ToString(), "Total de documentos", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                lblStatus.Invoke(new DelSetStatus(SetStatus), "Erro ao totalizar os documentos: " + ex.Message);
            }
            finally
            {
                // Unlike Process, this run does not touch the stop button, and it resets the bar
                // when done.
                Invoke(new DelMainExplorerEnable(SetMainExplorerEnable), true);
                Invoke(new DelSetBtnEnable(SetBtnProcessEnable), true);
                Invoke(new DelSetBtnEnable(SetBtnbtnTotalDocumentsEnable), true);
                pBar.Invoke(new DelSetProgressBarValue(ResetProgressBarValue));
            }
        }
    }
}
