/*
 * Drives two parts of the processor manager control: the tab that releases or aborts deferred
 * entry processes, and the advanced document filter. Selecting a row in the deferred grid loads
 * that job's pending totals from `_dicDeferredProcessEntry` into twelve checkbox, count and label
 * groups. It also caches the job id in `_deferredJobIdEntry`, which the requeue and abort handlers
 * read later, so a row must be selected before either button acts. Those handlers move up to the
 * typed count of processes per checked group out of `Deferred`, either to `NotProcessed` or to
 * `Aborted`, and then refresh the grids. On the filter side, every input change rebuilds and
 * validates `_filterAdvanced`, and the search button is enabled only while it is valid; the search
 * then fills `tbDocuments` from `FindLogDocumentItens`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Pending;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using Application = System.Windows.Forms.Application;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
	public partial class ProcessorManagerControl : UserControl
	{
		#region Process Entries

		/// <summary>
		/// Refreshes the count groups for the selected deferred job. With no selection, or a row
		/// whose JOBID cell is null, it disables the requeue button and resets each of the twelve
		/// groups to zero, then returns early.
		/// </summary>
		private void gridDeferredProcessEntry_Click(object sender, EventArgs e)
		{
			JobPendingOrDeferredProcess pending = SelectedJobDeferredProcessEntry();
			if (pending == null)
			{
				btnCancelDeferEntry.Enabled = false;

				PrepareCheckboxAndNumericTxt(chkProcNFeDef, txtCountProcNFeDef, lbOfProcNFeDef, 0);
				PrepareCheckboxAndNumericTxt(chkProcCancNFeDef, txtCountProcCancNFeDef, lbOfProcCancNFeDef, 0);
				PrepareCheckboxAndNumericTxt(chkProcCTeDef, txtCountProcCTeDef, lbOfProcCTeDef, 0);
				PrepareCheckboxAndNumericTxt(chkProcCancCTeDef, txtCountProcCancCTeDef, lbOfProcCancCTeDef, 0);
				PrepareCheckboxAndNumericTxt(chkColdAuthEntryDef, txtCountColdAuthEntryDef, lbOfColdAuthEntryDef, 0);
				PrepareCheckboxAndNumericTxt(chkColdCancEntryDef, txtCountColdCancEntryDef, lbOfColdCancEntryDef, 0);
				PrepareCheckboxAndNumericTxt(chkIntegrateAuthDef, txtCountIntegrateAuthDef, lbOfIntegrateAuthDef, 0);
				PrepareCheckboxAndNumericTxt(chkIntegrateCancDef, txtCountIntegrateCancDef, lbOfIntegrateCancDef, 0);
				PrepareCheckboxAndNumericTxt(chkIntegrateRejectDef, txtCountIntegrateRejectDef, lbOfIntegrateRejectDef, 0);
				PrepareCheckboxAndNumericTxt(chkEventIntegrationEntryDef, txtCountEventIntegrationEntryDef, lblOfEventIntegrationEntryDef, 0);
				PrepareCheckboxAndNumericTxt(chkEventSearchDef, txtCountEventSearchDef, lblOfEventSearchDef, 0);
				PrepareCheckboxAndNumericTxt(chkColdSendEventEntryDef, txtCountColdSendEventEntryDef, lblOfColdSendEventEntryDef, 0);

				return;
			}

			// Both buttons are switched on here, but the `DeferredProcessEntryCheckBoxChanged`
			// call at the end recomputes them from the checkboxes.
			btnCancelDeferEntry.Enabled = true;
			btnAbortEntry.Enabled = true;

			PrepareCheckboxAndNumericTxt(chkProcNFeDef, txtCountProcNFeDef, lbOfProcNFeDef, pending.GetTotal(ProcessorEnum.EntryProcNFe));
			PrepareCheckboxAndNumericTxt(chkProcCancNFeDef, txtCountProcCancNFeDef, lbOfProcCancNFeDef, pending.GetTotal(ProcessorEnum.EntryProcCancNFe));
			// The CTe group shows the total of two processor types, e.g. 3 `EntryProcCTe` plus 2
			// `EntryProcCTeOS` shows 5. This matches the two-type list passed by the requeue and
			// abort handlers.
			PrepareCheckboxAndNumericTxt(chkProcCTeDef, txtCountProcCTeDef, lbOfProcCTeDef, pending.GetTotal(ProcessorEnum.EntryProcCTe) + pending.GetTotal(ProcessorEnum.EntryProcCTeOS));
			PrepareCheckboxAndNumericTxt(chkProcCancCTeDef, txtCountProcCancCTeDef, lbOfProcCancCTeDef, pending.GetTotal(ProcessorEnum.EntryProcCancCTe));
			// The cold authorization group adds the NFe/CTe and MDFe send totals, matching the
			// two-type list used when moving them.
			PrepareCheckboxAndNumericTxt(chkColdAuthEntryDef, txtCountColdAuthEntryDef, lbOfColdAuthEntryDef, pending.GetTotal(ProcessorEnum.EntryColdNFeCteAuthSend) + pending.GetTotal(ProcessorEnum.EntryColdMDFeAuthSend));
			PrepareCheckboxAndNumericTxt(chkColdCancEntryDef, txtCountColdCancEntryDef, lbOfColdCancEntryDef, pending.GetTotal(ProcessorEnum.EntryColdCancSend));
			PrepareCheckboxAndNumericTxt(chkIntegrateAuthDef, txtCountIntegrateAuthDef, lbOfIntegrateAuthDef, pending.GetTotal(ProcessorEnum.EntryERPIntegrationProc));
			PrepareCheckboxAndNumericTxt(chkIntegrateCancDef, txtCountIntegrateCancDef, lbOfIntegrateCancDef, pending.GetTotal(ProcessorEnum.EntryERPIntegrationProcCanc));
			PrepareCheckboxAndNumericTxt(chkIntegrateRejectDef, txtCountIntegrateRejectDef, lbOfIntegrateRejectDef, pending.GetTotal(ProcessorEnum.EntryERPIntegrationReject));
			// The displayed count depends on the job kind. `ConciliadorContribuinte` jobs show
			// only `EntryIntegrationEventAsProcCanc`, and other jobs show only
			// `EntryIntegrationEvent`. The handlers still pass all four event integration types
			// when moving processes.
			PrepareCheckboxAndNumericTxt(chkEventIntegrationEntryDef, txtCountEventIntegrationEntryDef, lblOfEventIntegrationEntryDef, pending.Job.Kind == TorrelioJobType.ConciliadorContribuinte ? pending.GetTotal(ProcessorEnum.EntryIntegrationEventAsProcCanc) : pending.GetTotal(ProcessorEnum.EntryIntegrationEvent));
			// Same kind switch for event search: CTe totals for `ConciliadorContribuinte`, NFe
			// totals otherwise. The handlers pass the NFe, CTe and CTeOS search types together.
			PrepareCheckboxAndNumericTxt(chkEventSearchDef, txtCountEventSearchDef, lblOfEventSearchDef, pending.Job.Kind == TorrelioJobType.ConciliadorContribuinte ? pending.GetTotal(ProcessorEnum.EntrySearchEventsCTe) : pending.GetTotal(ProcessorEnum.EntrySearchEventsNFe));
			PrepareCheckboxAndNumericTxt(chkColdSendEventEntryDef, txtCountColdSendEventEntryDef, lblOfColdSendEventEntryDef, pending.GetTotal(ProcessorEnum.EntryColdSendEvent));



			// Called with nulls because the handler ignores its arguments. It re-derives both
			// buttons from the checkbox states as left by the calls above.
			DeferredProcessEntryCheckBoxChanged(null, null);
		}

		private void gridDeferredProcessEntry_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// A selection change made by keyboard or code goes through the same refresh as a mouse
			// click.
			gridDeferredProcessEntry_Click(null, null);
		}

		/// <summary>
		/// Returns the pending data of the first selected row, or null when nothing is selected or
		/// JOBID is null. As a side effect it stores the job id that the requeue and abort handlers
		/// act on.
		/// </summary>
		private JobPendingOrDeferredProcess SelectedJobDeferredProcessEntry()
		{
			ArrayList rowsSelecteds = Utility.RowsSelecteds(gridDeferredProcessEntry);
			if (rowsSelecteds.Count == 0) return null;

			UltraGridRow row = (UltraGridRow)rowsSelecteds[0];
			if (row.Cells["JOBID"].Value == null) return null;

			// Cached so the button handlers target this job even though they do not read the grid
			// themselves.
			_deferredJobIdEntry = Convert.ToInt32(row.Cells["JOBID"].Value);
			return _dicDeferredProcessEntry[_deferredJobIdEntry];
		}

		private void DeferredProcessEntryCheckBoxChanged(object sender, EventArgs e)
		{
			// The requeue button is enabled when at least one group is checked, and the abort
			// button mirrors it just below.
			btnCancelDeferEntry.Enabled = chkProcNFeDef.Checked ||
										  chkProcCancNFeDef.Checked ||
										  chkProcCTeDef.Checked ||
										  chkProcCancCTeDef.Checked ||
										  chkColdAuthEntryDef.Checked ||
										  chkColdCancEntryDef.Checked ||
										  chkIntegrateAuthDef.Checked ||
										  chkIntegrateCancDef.Checked ||
										  chkIntegrateRejectDef.Checked ||
										  chkEventIntegrationEntryDef.Checked ||
										  chkEventSearchDef.Checked ||
										  chkColdSendEventEntryDef.Checked;

			btnAbortEntry.Enabled = btnCancelDeferEntry.Enabled;
		}

		/// <summary>
		/// Moves processes of the cached job from `Deferred` to `NotProcessed`. It makes one
		/// service call per checked group, in fixed order, and passes the count box value cast to
		/// int as the limit. Answering No returns before any call is made.
		/// </summary>
		private void btnCancelDeferEntry_Click(object sender, EventArgs e)
		{
			if (Utility.ShowQuestion("Deseja realmente colocar em processamento os processos selecionados?") == DialogResult.No) return;

			if (chkProcNFeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryProcNFe, (int)txtCountProcNFeDef.Value);
			}
			if (chkProcCancNFeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryProcCancNFe, (int)txtCountProcCancNFeDef.Value);
			}
			if (chkProcCTeDef.Checked)
			{
				// The CTe checkbox shows the sum of both executor types, so one call moves at most
				// that count of the two together.
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS }, (int)txtCountProcCTeDef.Value);
			}
			if (chkProcCancCTeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryProcCancCTe, (int)txtCountProcCancCTeDef.Value);
			}
			// Cold authorization covers both NFe/CTe and MDFe sends, so one call moves at most the
			// typed count across the two.
			if (chkColdAuthEntryDef.Checked)
			{
				List<ProcessorEnum> processors = new List<ProcessorEnum> {
					ProcessorEnum.EntryColdNFeCteAuthSend,
					ProcessorEnum.EntryColdMDFeAuthSend
				};
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, processors, (int)txtCountColdAuthEntryDef.Value);
			}
			if (chkColdCancEntryDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryColdCancSend, (int)txtCountColdCancEntryDef.Value);
			}
			if (chkIntegrateAuthDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryERPIntegrationProc, (int)txtCountIntegrateAuthDef.Value);
			}
			if (chkIntegrateCancDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryERPIntegrationProcCanc, (int)txtCountIntegrateCancDef.Value);
			}
			// The count shown for this group only includes `EntryERPIntegrationReject`, but the
			// move spans it and the six rule-specific reject types together.
			if (chkIntegrateRejectDef.Checked)
			{
				List<ProcessorEnum> list = new List<ProcessorEnum>
				{
					ProcessorEnum.EntryERPIntegrationReject,
					ProcessorEnum.EntryERPIntegrationRejectRule22,
					ProcessorEnum.EntryERPIntegrationRejectRule24,
					ProcessorEnum.EntryERPIntegrationRejectRule27,
					ProcessorEnum.EntryERPIntegrationRejectRule37,
					ProcessorEnum.EntryERPIntegrationRejectRule38,
					ProcessorEnum.EntryERPIntegrationRejectRule39,
				};

				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, list, (int)txtCountIntegrateRejectDef.Value);
			}
			// All four event integration types are passed, whatever the job kind that chose the
			// displayed count.
			if (chkEventIntegrationEntryDef.Checked)
			{
				List<ProcessorEnum> list = new List<ProcessorEnum> {
					ProcessorEnum.EntryIntegrationEventAsProcCanc,
					ProcessorEnum.EntryCTeIntegrationEventAsProcCanc,
					ProcessorEnum.EntryIntegrationEvent,
					ProcessorEnum.EntryCTeIntegrationEvent
				};

				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, list, (int)txtCountEventIntegrationEntryDef.Value);
			}
			if (chkEventSearchDef.Checked)
			{
				// All three event search types are moved together under one limit.
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS }, (int)txtCountEventSearchDef.Value);
			}
			if (chkColdSendEventEntryDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.NotProcessed, _deferredJobIdEntry, ProcessorEnum.EntryColdSendEvent, (int)txtCountColdSendEventEntryDef.Value);
			}
			// Reloads the grids so the totals reflect the new statuses before the success message
			// is shown.
			RefreshGrids();
			Utility.ShowMessageBox("Processos recolocados para processamento com sucesso", MessageEnum.Information);
		}

		/// <summary>
		/// Mirror of the requeue handler, with the same groups, type lists and count limits, but
		/// the target status is `Aborted`.
		/// </summary>
		private void btnAbortEntry_Click(object sender, EventArgs e)
		{
			if (Utility.ShowQuestion("Deseja realmente abortar os processos selecionados?") == DialogResult.No) return;

			if (chkProcNFeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryProcNFe, (int)txtCountProcNFeDef.Value);
			}
			if (chkProcCancNFeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryProcCancNFe, (int)txtCountProcCancNFeDef.Value);
			}
			if (chkProcCTeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeOS }, (int)txtCountProcCTeDef.Value);
			}
			if (chkProcCancCTeDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryProcCancCTe, (int)txtCountProcCancCTeDef.Value);
			}
			if (chkColdAuthEntryDef.Checked)
			{
				List<ProcessorEnum> processors = new List<ProcessorEnum> {
					ProcessorEnum.EntryColdNFeCteAuthSend,
					ProcessorEnum.EntryColdMDFeAuthSend
				};
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, processors, (int)txtCountColdAuthEntryDef.Value);
			}
			if (chkColdCancEntryDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryColdCancSend, (int)txtCountColdCancEntryDef.Value);
			}
			if (chkIntegrateAuthDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryERPIntegrationProc, (int)txtCountIntegrateAuthDef.Value);
			}
			if (chkIntegrateCancDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryERPIntegrationProcCanc, (int)txtCountIntegrateCancDef.Value);
			}
			if (chkIntegrateRejectDef.Checked)
			{
				List<ProcessorEnum> list = new List<ProcessorEnum>
				{
					ProcessorEnum.EntryERPIntegrationReject,
					ProcessorEnum.EntryERPIntegrationRejectRule22,
					ProcessorEnum.EntryERPIntegrationRejectRule24,
					ProcessorEnum.EntryERPIntegrationRejectRule27,
					ProcessorEnum.EntryERPIntegrationRejectRule37,
					ProcessorEnum.EntryERPIntegrationRejectRule38,
					ProcessorEnum.EntryERPIntegrationRejectRule39

				};
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, list, (int)txtCountIntegrateRejectDef.Value);
			}
			if (chkEventIntegrationEntryDef.Checked)
			{
				List<ProcessorEnum> list = new List<ProcessorEnum> {
					ProcessorEnum.EntryIntegrationEventAsProcCanc,
					ProcessorEnum.EntryCTeIntegrationEventAsProcCanc,
					ProcessorEnum.EntryIntegrationEvent,
					ProcessorEnum.EntryCTeIntegrationEvent
				};
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, list, (int)txtCountEventIntegrationEntryDef.Value);
			}
			if (chkEventSearchDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, new List<ProcessorEnum> { ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS }, (int)txtCountEventSearchDef.Value);
			}
			if (chkColdSendEventEntryDef.Checked)
			{
				_service.ChangeProcessStatusByProcessorType(NewProcessStatus.Deferred, NewProcessStatus.Aborted, _deferredJobIdEntry, ProcessorEnum.EntryColdSendEvent, (int)txtCountColdSendEventEntryDef.Value);
			}
			RefreshGrids();
			Utility.ShowMessageBox("Processos abortados com sucesso", MessageEnum.Information);
		}

		#endregion

		#region Advanced Filter

		/// <summary>
		/// Opens the job picker preloaded with the current selection. Only an OK result replaces
		/// it. The list is sorted in place first, so the text box reads in ascending order, e.g.
		/// picks 7 and 3 become "3,7".
		/// </summary>
		private void btnSelectJobsAdvanced_Click(object sender, EventArgs e)
		{
			var select = new SelectJobsDialog(_selectedJobsAdvanced, StatisticsDocumentType.Saida, false, TorrelioJobType.CTe);
			if (select.ShowDialog(this) == DialogResult.OK)
			{
				select.SelectedJobIds.Sort();
				_selectedJobsAdvanced = select.SelectedJobIds;
				txtJobsAdvanced.Text = string.Join(",", select.SelectedJobIds);
			}
		}

		/// <summary>
		/// Shared change handler for the filter inputs. Any edit re-runs the whole rebuild and
		/// validation.
		/// </summary>
		private void AdvancedFilterCompoentValueChanged(object sender, EventArgs e)
		{
			FillFilterFieldsAdvanced();
		}

		/// <summary>
		/// Copies the filter controls into `_filterAdvanced`, including date values from the
		/// pickers. It then checks the rules in order; the first failure shows its message in
		/// `lbFilterErrorAdvanced` and leaves the search button disabled.
		/// </summary>
		private void FillFilterFieldsAdvanced()
		{
			//Jobs
			_filterAdvanced.JobIds = _selectedJobsAdvanced;

			//Document Numbers
			_filterAdvanced.NrDocumentRange = txtNDocAdvanced.Text;
			_filterAdvanced.DocumentKey = txtDocumentKeyAdvanced.Text;

			//Filters Emission Date
			_filterAdvanced.UseEmissionDate = chkFilterEmissionDate.Checked;

			// An empty picker (`DBNull`) is set to the current time so the casts below cannot
			// fail. The start is cut to midnight, and the end becomes 23:59:59 of its own day, so
			// a pick at 10:15 still covers that whole day.
			if (_filterAdvanced.UseEmissionDate)
			{
				if (cmbEmissionStartDate.Value is DBNull)
				{
					cmbEmissionStartDate.Value = DateTime.Now;
				}
				if (cmbEmissionEndDate.Value is DBNull)
				{
					cmbEmissionEndDate.Value = DateTime.Now;
				}

				_filterAdvanced.EmissionStartDate = ((DateTime)cmbEmissionStartDate.Value).Date;
				DateTime emissionEnd = (DateTime)cmbEmissionEndDate.Value;
				_filterAdvanced.EmissionEndDate = new DateTime(emissionEnd.Year, emissionEnd.Month, emissionEnd.Day, 23, 59, 59);
			}

			// The date controls follow the checkbox. When it is off, old dates may remain in the
			// filter, but `UseEmissionDate` false keeps them out of validation.
			lbFromEmissionDate.Enabled = _filterAdvanced.UseEmissionDate;
			cmbEmissionStartDate.Enabled = _filterAdvanced.UseEmissionDate;
			lbToEmissionDate.Enabled = _filterAdvanced.UseEmissionDate;
			cmbEmissionEndDate.Enabled = _filterAdvanced.UseEmissionDate;

			//Filters Process Date
			_filterAdvanced.UseProcessDate = chkFilterProcessDate.Checked;

			// Same handling as the emission dates: empty pickers become now, the start is cut to
			// midnight, and the end is stretched to 23:59:59.
			if (_filterAdvanced.UseProcessDate)
			{
				if (cmbProcessStartDate.Value is DBNull)
				{
					cmbProcessStartDate.Value = DateTime.Now;
				}
				if (cmbProcessEndDate.Value is DBNull)
				{
					cmbProcessEndDate.Value = DateTime.Now;
				}

				_filterAdvanced.ProcessStartDate = ((DateTime)cmbProcessStartDate.Value).Date;
				DateTime emissionEnd = (DateTime)cmbProcessEndDate.Value;
				_filterAdvanced.ProcessEndDate = new DateTime(emissionEnd.Year, emissionEnd.Month, emissionEnd.Day, 23, 59, 59);
			}

			lbFromProcessDate.Enabled = _filterAdvanced.UseProcessDate;
			cmbProcessStartDate.Enabled = _filterAdvanced.UseProcessDate;
			lbToProcessDate.Enabled = _filterAdvanced.UseProcessDate;
			cmbProcessEndDate.Enabled = _filterAdvanced.UseProcessDate;

			//Valida Filro
			bool valid = false;
			// Validation is written as a chain of throws, so only the first broken rule is
			// reported even if several fail.
			try
			{
				// At least one job must be picked through the dialog; the job text box is not read
				// here.
				if (_filterAdvanced.JobIds.Count == 0)
					throw new BusinessException("Deve haver pelo menos um job selecionado");

				// Exactly one of document number or access key must be filled. This check and the
				// next reject both fields empty and both fields filled.
				if (string.IsNullOrEmpty(txtNDocAdvanced.Text) && string.IsNullOrEmpty(txtDocumentKeyAdvanced.Text))
					throw new BusinessException("Deve-se preencher o número do documento ou a chave de acesso para filtrar a pesquisa");

				if (!string.IsNullOrEmpty(txtNDocAdvanced.Text) && !string.IsNullOrEmpty(txtDocumentKeyAdvanced.Text))
					throw new BusinessException("Deve-se escolher entre número do documento ou chave de acesso, não pode-se preencher os dois campos");

				if (!string.IsNullOrEmpty(txtNDocAdvanced.Text))
				{
					// Accepts numbers and `a:b` ranges with optional semicolons between them, e.g.
					// "10;20:30" or "10;20:30;". Because the semicolon is optional, "10:20:30"
					// also matches, split as "10:2" followed by "0:30".
					Regex r = new Regex("^(([0-9]+((:([0-9]+))?);?)+)$");
					if (r.Matches(txtNDocAdvanced.Text).Count == 0)
						throw new BusinessException("O Nº de documento está incorreto. Deve-se separar números com ponto e vírgula e faixas de números com dois pontos");

					// Catches the chained ranges the first pattern lets through, rejecting any run
					// of three numbers joined by colons.
					r = new Regex(@"[0-9]+:[0-9]+:[0-9]+");
					if (r.Matches(txtNDocAdvanced.Text).Count > 0)
						throw new BusinessException("O Nº de documento está incorreto. Deve-se separar números com ponto e vírgula e faixas de números com dois pontos");
				}

				if (!string.IsNullOrEmpty(txtDocumentKeyAdvanced.Text))
				{
					// The key must be exactly 44 ASCII letters or digits. Spaces, dots or any
					// other length fail.
					Regex r = new Regex("^(([a-zA-Z0-9]{44}))$");
					if (r.Matches(txtDocumentKeyAdvanced.Text).Count == 0)
						throw new BusinessException("O filtro chave de acesso está com formato incorreto. Deve conter apenas 44 caracteres");
				}

				// Checked only when the date filter is on. A same-day range passes because the end
				// was set to 23:59:59.
				if (_filterAdvanced.UseEmissionDate &&
					_filterAdvanced.EmissionStartDate > _filterAdvanced.EmissionEndDate)
					throw new BusinessException("A data de emissão inicial não pode ser maior que a data final");

				if (_filterAdvanced.UseProcessDate &&
					_filterAdvanced.ProcessStartDate > _filterAdvanced.ProcessEndDate)
					throw new BusinessException("A data de processamento inicial não pode ser maior que a data final");

				// Reached only when no rule threw, so a stale error message is hidden.
				valid = true;
				lbFilterErrorAdvanced.Visible = false;
			}
			catch (BusinessException ex)
			{
				lbFilterErrorAdvanced.Text = ex.Message;
				lbFilterErrorAdvanced.Visible = true;
			}

			btnSearchDocsAdvanced.Enabled = valid;
		}

		/// <summary>
		/// Runs the search with the current filter. The button is disabled during the query and
		/// re-enabled after the rows are added.
		/// </summary>
		private void btnSearchDocsAdvanced_Click(object sender, EventArgs e)
		{
			btnSearchDocsAdvanced.Enabled = false;

			tbStatus.Clear();
			tbMessages.Clear();
			tbProcess.Clear();
			tbLot.Clear();
			tbEvents.Clear();
			// Clearing the pending validation target and its button stops the validate action from
			// pointing at a document from an earlier result.
			_processToValidate = null;
			btnValidateDocument.Enabled = false;

			tbDocuments.Clear();
			var dados = _service.FindLogDocumentItens(_filterAdvanced);

			foreach (DataRow item in dados.Tables[0].Rows)
			{
				// Each row holds an unchecked selection flag, the document fields, the job name
				// looked up in `_jobs` by JOBID, and "Sim" only when ALLOWDELETE equals 1.
				tbDocuments.Rows.Add(new object[] {
					false,
					item["LOGDOCID"],
					item["DOCUMENTNUMBER"],
					item["SERIE"],
					item["EMISSIONDATE"],
					_jobs[Convert.ToInt64(item["JOBID"])].JobName,
					Convert.ToInt16(item["ALLOWDELETE"]) == 1 ? "Sim" : "Não"
				});
			}

			btnSearchDocsAdvanced.Enabled = true;

			// The empty-result notice appears only on a real event with non-null arguments. Calls
			// made with null, null refresh the list silently.
			if (sender != null && e != null)
				if (dados.Tables[0].Rows.Count == 0)
					Utility.ShowInformation("Não foram encontrados documentos com o filtro configurado");

		}

		/// <summary>
		/// Routes selection changes to the click handler so the keyboard and the mouse share one
		/// path.
		/// </summary>
		private void gridDocuments_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			gridDocuments_Click(null, null);
		}

		#endregion
	}
}
