/*
 * Exports pending documents for each selected job to a semicolon-separated text file at the path
 * in txtPath, encoded as ISO-8859-1. For each job, the shared _filter is narrowed to that job and
 * walked through the date range one month at a time. The checked radio button chooses which fetch
 * method fills the document list. Each document gets one row, followed by one row per log message
 * from the log document service, and job names are looked up once per job id and then cached. The
 * user is told whether anything was found or whether an error occurred.
 */
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Classe de <see cref="PendencyQueryControl"/>.
    /// </summary> 
    public partial class PendencyQueryControl : UserControl
    {
        /// <summary>
        /// Método executado ao clicar para exportar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            _log.Debug(FormatFilterLog());
            // The chosen dates are kept here because _filter's dates are overwritten by the
            // monthly windows below, and each job starts again from beginDate.
            DateTime endDate = _filter.EndDate;
            DateTime beginDate = _filter.BeginDate;
            // Ten columns matching the header, each ending in a semicolon. Columns 4 and 9 print
            // as day/month/year with 24-hour time.
            var line = "{0};{1};{2};{3};{4:dd/MM/yyyy HH:mm:ss};{5};{6};{7};{8};{9:dd/MM/yyyy HH:mm:ss};";
            Dictionary<long, string> dictSimpleJob = new Dictionary<long, string>();
            var qtd = 0;

            try
            {
                foreach (int id in _selectedJobs)
                {
                    var list = new List<dynamic>();
                    _filter.Jobs = new long[] { id };
                    _filter.BeginDate = beginDate;
                    // The window runs from BeginDate to one second before one month later, capped at
                    // the chosen end date. Example: a 01/03 00:00 start gives 31/03 23:59:59.
                    _filter.EndDate = _filter.BeginDate.AddMonths(1).AddSeconds(-1);
                    if (_filter.EndDate > endDate)
                        _filter.EndDate = endDate;

                    // The while condition stays true once EndDate is capped, so the loop ends only
                    // through the break. Example: 01/03 to 15/05 runs three windows, and the last
                    // ends at 15/05.
                    do
                    {
                        // If no radio button is checked, nothing is fetched and the job adds no
                        // rows.
                        if (rbDocumentContingencyPendency.Checked)
                            GetContingencyPendencyDocuments(list);
                        else if (rbCancelPendency.Checked)
                            GetCancelPendencyDocuments(list);
                        else if (rbEntryDocumentsPendency.Checked)
                            GetEntryDocumentsPendencyDocuments(list);

                        if (_filter.EndDate == endDate)
                            break;

                        _filter.BeginDate = _filter.BeginDate.AddMonths(1);
                        _filter.EndDate = _filter.BeginDate.AddMonths(1).AddSeconds(-1);
                        if (_filter.EndDate > endDate)
                            _filter.EndDate = endDate;
                    }
                    while (_filter.EndDate <= endDate);

                    if (list.Count > 0)
                    {
                        // The header is appended once, before the first job that returned
                        // documents.
                        if (qtd == 0)
                        {
                            string header = "Job;Número;Série;Chave de acesso;Última interação;Status atual;cStat;Mensagem;Status da mensagem;Data da mensagem;\n";
                            System.IO.File.AppendAllText(txtPath.Text, header, Encoding.GetEncoding("iso-8859-1"));
                        }

                        // qtd counts documents, not rows. Two documents with three messages give
                        // qtd 2 but five rows.
                        qtd += list.Count;

                        StringBuilder sb = new StringBuilder();

                        foreach (var document in list)
                        {
                            int lastRelevantCStat = document.GetLastRelevantCStat();
                            // -1 means there is no relevant cStat, which leaves the column blank.
                            var cStat = lastRelevantCStat != -1 ? lastRelevantCStat.ToString() : string.Empty;

                            // A job id that does not fit an int makes the conversion throw, ending
                            // the export through the catch block.
                            if (!dictSimpleJob.ContainsKey(document.JobId))
                                dictSimpleJob.Add(document.JobId, _jobService.GetSimpleJob(Convert.ToInt32(document.JobId)).JobName);

                            string jobName = dictSimpleJob[document.JobId];

                            sb.AppendLine(string.Format(line, jobName, document.DocNumber, document.DocSeries, document.DocKey, document.ShowDate, document.GetStatus(), cStat, string.Empty, string.Empty, string.Empty));

                            List<LogDocumentMessageVO> logMessages = _logDocumentService.FindAllMessagesByDocumentId(document.DocumentId);

                            if (logMessages.Count > 0)
                            {
                                foreach (LogDocumentMessageVO msg in logMessages)
                                {
                                    // Message rows repeat only the access key, which ties each one
                                    // to the document row above it.
                                    sb.AppendLine(string.Format(line, string.Empty, string.Empty, string.Empty, document.DocKey, string.Empty, string.Empty, string.Empty, msg.MessageDesc, msg.Status, msg.MessageDate));
                                }
                            }
                        }

                        // Each job's rows are appended in a single write. If a later job fails,
                        // rows from earlier jobs stay in the file.
                        System.IO.File.AppendAllText(txtPath.Text, sb.ToString(), Encoding.GetEncoding("iso-8859-1"));
                        sb.Clear();
                        sb = null;
                    }

                    list.Clear();
                    list = null;
                }

                if (qtd == 0)
                {
                    Utility.ShowInformation("Não foram encontrados documentos com os filtros selecionados.");
                    _log.Debug("Não foram encontrados documentos com os filtros selecionados.");
                    return;
                }
                else
                {
                    _log.Debug("A pesquisa encontrou " + qtd.ToString() + " itens.");
                    _log.Debug("Gerando o arquivo para a exportação.");


                    Utility.ShowInformation("Arquivo gerado com sucesso!");
                    _log.Debug("Arquivo gerado com sucesso. Caminho: " + txtPath.Text);
                }
                dictSimpleJob.Clear();
                dictSimpleJob = null;
            }
            catch (Exception ex)
            {
                // An error shows the message but leaves any rows already written in the file.
                _log.Error("Erro na consulta de pendências.", ex);
                Utility.ShowError("Erro na consulta de pendências. Mensagem: " + ex.Message + " Para mais detalhes, favor verificar o log.");
            }
            finally
            {
                // This runs on every exit path, including the early return when nothing was found.
                GC.Collect();
            }
        }
    }
}
