/*
 * Collects problem documents for a pendency query screen into a caller-supplied list, and builds a
 * log line that describes the current search. Each Get method queries a service with the shared
 * _filter field and appends results to finalList. The entry and contingency methods do this only
 * for the statuses whose check boxes are ticked. The radio button handler replaces _filter with a
 * filter type for the chosen document kind, clears the job selection and then calls DoOperation.
 * Dispose releases the designer components.
 */
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Services.Business.LogDocument;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class PendencyQueryControl : UserControl
    {
        /// <summary>
        /// Appends to finalList rather than replacing it. Entry documents end up grouped by status,
        /// in the order the check boxes are tested below.
        /// </summary>
        private void GetEntryDocumentsPendencyDocuments(List<object> finalList)
        {
            List<LogDocumentMonitorEntryVO> EntryDocumentsPendencyDocuments = _entryDocumentsService.FindAllLogDocumentStatusDocEntry(_filter);

            // An empty result adds nothing, and finalList is left as the caller passed it.
            if (EntryDocumentsPendencyDocuments.Count > 0)
            {
                if (chkEntryFail.Checked)
                {
                    // The predicate has a side effect. Each match is copied into finalList and
                    // removed from the working list, so later passes only see what is left. For
                    // example, with Failed, Ignored, Failed and both boxes ticked, finalList
                    // receives Failed, Failed, Ignored.
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.Failed)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                if (chkEntryCancelledOutOfDate.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.CancelledOutOfDate)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                if (chkEntryAuthorizationOutOfDate.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.AuthorizedOutOfDate)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                if (chkEntryIgnored.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.EntryIgnored)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                if (chkEntryWaitingConfirmation.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.EntryWaitingConfirmation)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                if (chkEntryConfirmationRejected.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.EntryRejectedConfirmation)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                // Items whose status has no ticked box stay in the working list and are never
                // added to finalList.
                if (chkEntryInProcess.Checked)
                {
                    EntryDocumentsPendencyDocuments.RemoveAll(delegate (LogDocumentMonitorEntryVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.EntryProcessing)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }
            }
        }

        /// <summary>
        /// Makes one service call per ticked box, passing a literal status string. When both boxes
        /// are ticked the two result sets are concatenated as returned, without merging.
        /// </summary>
        private void GetCancelPendencyDocuments(List<object> finalList)
        {

            //Pendentes

            if (chkCancelPending.Checked)
            {
                // The string argument selects which cancelled set the service returns, and is
                // passed exactly as written.
                finalList.AddRange(_logDocumentService.FindCancelledDocuments(_filter, "Pendentes"));
            }

            //Rejeitados

            if (chkCancelRejected.Checked)
            {
                // Runs independently of the pending query above, so either, both or neither call
                // may happen.
                finalList.AddRange(_logDocumentService.FindCancelledDocuments(_filter, "Rejeitados"));
            }

        }

        private void GetContingencyPendencyDocuments(List<object> finalList)
        {
            // Uses the same _filter instance that the other Get methods share.
            List<LogDocumentMonitorVO> pendencyDocuments = _logDocumentService.FindAllLogDocumentStatus(_filter);

            // Drops documents whose EmissionType is exactly "Normal", using a case-sensitive
            // match, so only other emission types remain. An item with a null EmissionType would
            // throw here, because Equals is called on it.
            pendencyDocuments.RemoveAll(vo => vo.EmissionType.Equals("Normal"));

            // This guard only skips the status passes. An empty list still reaches the Clear
            // below.
            if (pendencyDocuments.Count > 0)
            {

                //pendentes aguardando envio

                if (chkContingencySendPending.Checked)
                {
                    // Uses the same move-and-add pattern as the entry method, so a document is
                    // added at most once per call.
                    pendencyDocuments.RemoveAll(delegate (LogDocumentMonitorVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.SendPendency)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                //pendentes aguardando retorno

                if (chkContingencyReturnPending.Checked)
                {
                    pendencyDocuments.RemoveAll(delegate (LogDocumentMonitorVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.ReturnPendency)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                //Rejeitados

                if (chkContingencyRejected.Checked)
                {
                    pendencyDocuments.RemoveAll(delegate (LogDocumentMonitorVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.Rejected)
                        {
                            finalList.Add(vo);
                            return true;
                        }
                        return false;
                    });
                }

                //Abortados

                if (chkContingencyAborted.Checked)
                {
                    // Aborted documents are gathered in a separate list first. This lets
                    // ReturnRelatedDocuments receive exactly this batch before it is added to
                    // finalList.
                    List<LogDocumentMonitorVO> sendAbortedList = new List<LogDocumentMonitorVO>();

                    pendencyDocuments.RemoveAll(delegate (LogDocumentMonitorVO vo)
                    {
                        if (vo.GetStatusKind() == LogDocumentStatusEnum.SendAborted)
                        {
                            sendAbortedList.Add(vo);
                            return true;
                        }
                        return false;
                    });

                    // The service call is skipped when nothing was aborted. AddRange with an empty
                    // list is harmless either way.
                    if (sendAbortedList.Count > 0)
                    {
                        _logDocumentService.ReturnRelatedDocuments(sendAbortedList);
                    }

                    // Aborted items are appended after the pending and rejected groups, in the
                    // order the sections run.
                    finalList.AddRange(sendAbortedList);
                }
            }

            // Discards the documents that matched no ticked status.
            pendencyDocuments.Clear();
            pendencyDocuments = null;
        }

        /// <summary>
        /// Fills seven numbered placeholders in a fixed Portuguese template. The values are user
        /// name, jobs text, date kind, begin date, end date, pendency kind and ticked statuses.
        /// </summary>
        private string FormatFilterLog()
        {
            string baseMessage = "Usuário {0} procurando por registros na base com o filtro: Job: {1}, {2}: {3} até {4}, {5} ({6})";

            // Names the date range as emission or processing date, depending on which of the two
            // radio buttons is selected.
            string dateParameter = rbEmission.Checked ? "Data de Emissão" : "Data de Processamento";
            // First throws InvalidOperationException if no radio button inside gbPendency is
            // checked.
            string documentParameter = this.gbPendency.Controls.OfType<System.Windows.Forms.RadioButton>().First(x => x.Checked).Text;
            // Captions of the ticked check editors are sorted alphabetically and joined with ", ".
            // If none are ticked the result is an empty string, and the parentheses in the message
            // stay empty.
            string statusParameters = string.Join(", ",
                this.gbPendency.Controls.OfType<Infragistics.Win.UltraWinEditors.UltraCheckEditor>()
                .Where(x => x.Checked).OrderBy(x => x.Text)
                .Select(x => x.Text));

            // The user name comes from the ConnectorMain singleton. The dates are whatever _filter
            // holds at the moment this is called.
            return string.Format(
                baseMessage,
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.User.Name,
                this.txtJobs.Text,
                dateParameter,
                _filter.BeginDate,
                _filter.EndDate,
                documentParameter,
                statusParameters);
        }

        /// <summary>
        /// Clears the jobs text box and _selectedJobs together, so the displayed jobs and the
        /// stored selection stay in step.
        /// </summary>
        private void RadioButtonDocumentTypeCheckedChanged(object sender, EventArgs e)
        {
            txtJobs.Text = string.Empty;
            _selectedJobs.Clear();

            if (rbOutputDocuments.Checked)
            {
                // A fresh filter object discards every value set on the previous one.
                _filter = new LogDocumentMonitorFilterVO();
                // Checks the contingency option before changing the Enabled states, so the
                // selected pendency kind is always one that stays enabled for output documents.
                rbDocumentContingencyPendency.Checked = true;
                rbDocumentContingencyPendency.Enabled = true;
                rbCancelPendency.Enabled = true;
                rbEntryDocumentsPendency.Enabled = false;
            }
            else if (rbEntryDocuments.Checked)
            {
                // Entry documents get the entry-specific filter type, and only the entry pendency
                // option remains enabled.
                _filter = new LogDocumentMonitorEntryFilterVO();
                rbEntryDocumentsPendency.Checked = true;
                rbEntryDocumentsPendency.Enabled = true;
                rbDocumentContingencyPendency.Enabled = false;
                rbCancelPendency.Enabled = false;
            }

            // Runs only after the filter, job selection and radio states have all been reset.
            DoOperation();
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose() with managed cleanup
            // requested and the designer actually created a container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
