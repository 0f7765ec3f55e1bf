/*
 * Keeps the CTe job dialog's option controls consistent with each other and decides whether the
 * job may be saved. DoOperation recomputes which dependent options are enabled or checked: PDF
 * sending, reuse of series and number versus automatic nullify, SVC, EPEC, event integration and
 * ADe. It then rearranges the form-layout fields when running in the central ambient, hides the
 * return-automation tab and clears its values, calls FillJobVO, and sets the output-connection
 * buttons from the tree. Last, it enables Save from Validation. Validation fills _job and runs the
 * service check.
 */
namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinTabControl;
	using Infragistics.Win.UltraWinTree;
	using log4net;
	using TORRELIO.Certificado.Sdk.Gerenciamento;
	using JalvaTec.Connector.Settings.Controls.Service;
	using JalvaTec.Connector.Settings.Main;
	using JalvaTec.eForms.VO.Base;
	using JalvaTec.eForms.VO.Job;
	using JalvaTec.Services.Business.ADe;
	using JalvaTec.Services.Business.FormularyDocument;
	using JalvaTec.Services.Business.LayoutNomenclature;
	using JalvaTec.Services.Business.TorrelioJob;
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class CTeJobDialog : Form
	{
		/// <summary>
		/// Recomputes the whole dialog state from the current control values, so it can be called
		/// after any change without tracking which control changed.
		/// </summary>
		private void DoOperation()
		{
			// Re-entry guard: a call made while this pass is still inside the dependency block
			// returns at once instead of recursing.
			if (_setting)
				return;
			_setting = true;

			chkSendOtherDocumentsWithDacte.Enabled = chkSendPDFWithXML.Checked;
			if (!chkSendOtherDocumentsWithDacte.Enabled)
				chkSendOtherDocumentsWithDacte.Checked = false;

			// Reuse of series and number is offered only when automatic nullify is off and
			// contingency generation and send is both enabled and checked. The next step then
			// blocks nullify once reuse is checked, so the two stay mutually exclusive.
			chkReuseSerieNDoc.Enabled = !chkAutomateNullify.Checked && chkAutomateContingDocGenSend.Enabled && chkAutomateContingDocGenSend.Checked;
			if (!chkReuseSerieNDoc.Enabled)
				chkReuseSerieNDoc.Checked = false;

			chkAutomateNullify.Enabled = !chkReuseSerieNDoc.Checked;
			if (!chkAutomateNullify.Enabled)
				chkAutomateNullify.Checked = false;

			// The short-name option is available only when no nomenclature is chosen. Text made
			// only of spaces counts as no nomenclature.
			chkSendPdfB2bShortName.Enabled = (String.IsNullOrWhiteSpace(cmbNomenclature.Text));
			if (!String.IsNullOrWhiteSpace(cmbNomenclature.Text))
				chkSendPdfB2bShortName.Checked = false;

			// This only disables the reprint option; nothing here re-enables it when the
			// integration option is cleared.
			if (chkHandleResentDocumentAsIntegration.Checked)
				chkHandleResentDocumentAsReprint.Enabled = false;

			// The EPEC pair is settled in several passes. Nullify is first set from reuse, then
			// reuse is allowed only with alternative document generation and with nullify
			// unchecked, and then nullify is set again so both outcomes agree.
			chkAutomateNullifyEPEC.Enabled = !chkReuseSerieNDocEPEC.Checked;

			if (!chkAutomateNullifyEPEC.Enabled)
				chkAutomateNullifyEPEC.Checked = false;

			chkReuseSerieNDocEPEC.Enabled = chkAutomateAlternativeDocumentGenEPEC.Checked;

			if (chkAutomateNullifyEPEC.Checked)
			{
				chkReuseSerieNDocEPEC.Enabled = false;
			}

			if (!chkReuseSerieNDocEPEC.Enabled)
				chkReuseSerieNDocEPEC.Checked = false;

			chkAutomateNullifyEPEC.Enabled = !chkReuseSerieNDocEPEC.Checked;

			if (!chkAutomateNullifyEPEC.Enabled)
				chkAutomateNullifyEPEC.Checked = false;

			if (!chkReuseSerieNDocEPEC.Enabled)
				chkReuseSerieNDocEPEC.Checked = false;

			// The events timeout applies only when events are sent in lots larger than one; a lot
			// size of 1 disables it.
			txtTimeoutEvents.Enabled = (int)txtLotSizeEvents.Value != 1;

			rbSVCRS.Enabled = chkUseSVC.Checked;
			rbSVCSP.Enabled = chkUseSVC.Checked;

			groupBoxSVC.Enabled = chkUseSVC.Checked;
			groupBoxSVCReturn.Enabled = chkUseSVC.Checked;

			// Turning SVC off resets every SVC option, including the receive timeout, so no stale
			// SVC setting remains in the job.
			if (!chkUseSVC.Checked)
			{
				chkAutomateContingencyDocumentsGenerationSendSVC.Checked = false;
				chkAutomateNullifySVC.Checked = false;
				chkReuseSerieNDocSVC.Checked = false;
				txtSVCReceiveTimeout.Value = null;
				chkAutomateCanInuCSV.Checked = false;
				chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = false;
				chkAutomateIfOnlySvcIsActive.Checked = false;
			}
			else
			{
				chkAutomateIfOnlySvcIsActive.Enabled = true;
			}

			// Same reuse-versus-nullify exclusion as the normal contingency pair, applied to the
			// SVC options.
			chkReuseSerieNDocSVC.Enabled = !chkAutomateNullifySVC.Checked && chkAutomateContingencyDocumentsGenerationSendSVC.Enabled && chkAutomateContingencyDocumentsGenerationSendSVC.Checked;

			if (!chkReuseSerieNDocSVC.Enabled)
				chkReuseSerieNDocSVC.Checked = false;

			chkAutomateNullifySVC.Enabled = !chkReuseSerieNDocSVC.Checked;

			if (!chkAutomateNullifySVC.Enabled)
				chkAutomateNullifySVC.Checked = false;

			groupBoxEPEC.Enabled = chkUseEPEC.Checked;

			// EPEC and the SVC-only option exclude each other. Turning EPEC off clears its
			// options, and turning it on unchecks the SVC-only option.
			if (!chkUseEPEC.Checked)
			{
				chkAutomateNullifyEPEC.Checked = false;
				chkReuseSerieNDocEPEC.Checked = false;
				chkAutomateAlternativeDocumentGenEPEC.Checked = false;
			}
			else
			{
				chkAutomateIfOnlySvcIsActive.Checked = false;
			}

			// When the SVC-only option is checked, EPEC and the send timeout are cleared and
			// locked.
			if (!chkAutomateIfOnlySvcIsActive.Checked)
			{
				chkUseEPEC.Enabled = true;
				txtSendTimeout.Enabled = true;
			}
			else
			{
				txtSendTimeout.Enabled = false;
				txtSendTimeout.Value = null;
				chkUseEPEC.Checked = false;
				chkUseEPEC.Enabled = false;
			}

			// Evaluated after EPEC may have been unchecked above, so the SVC-only option becomes
			// available again once SVC is on and EPEC is off.
			chkAutomateIfOnlySvcIsActive.Enabled = chkUseSVC.Checked && !chkUseEPEC.Checked;

			ApplyContingencyOptionsState();

			// Integrating proc excludes both event options. Otherwise the cstats option depends on
			// cancel events being integrated as cancellations.
			if (chkIntegrateProc.Checked)
			{
				chkIntegrateCancEventsAsCanc.Checked = false;
				chkDontIntegrateEventsCstats.Checked = false;
				chkIntegrateCancEventsAsCanc.Enabled = false;
				chkDontIntegrateEventsCstats.Enabled = false;
			}
			else
			{
				chkIntegrateCancEventsAsCanc.Enabled = true;
				chkDontIntegrateEventsCstats.Enabled = chkIntegrateCancEventsAsCanc.Checked;
			}

			// Without ADe, the token is emptied and the ADe controls are disabled, so no token
			// survives into the job.
			if (chkUseADe.Checked)
			{
				chkIntegrateADe.Enabled = true;
				txtADeToken.Enabled = true;
				grpContingencyADe.Enabled = true;
			}
			else
			{
				chkIntegrateADe.Checked = false;
				txtADeToken.Text = string.Empty;
				chkIntegrateADe.Enabled = false;
				txtADeToken.Enabled = false;
				grpContingencyADe.Enabled = false;
			}

			// The guard is released here, so the steps below run outside the re-entry protection.
			_setting = false;

			//Outras configurações
			chkIntegrateSubWhenAuthorizeOrForbidContingency.Enabled = true;

			// Any automatic nullify or cancel/unuse option, whether normal, EPEC or SVC, rules out
			// integrating the substitute document, so that option is unchecked and locked.
			if (chkAutomateNullify.Checked ||
				chkAutomateNullifyEPEC.Checked ||
				chkAutomateNullifySVC.Checked ||
				chkAutomateCanInu.Checked ||
				chkAutomateCanInuCSV.Checked)
			{
				chkIntegrateSubWhenAuthorizeOrForbidContingency.Enabled = false;
				chkIntegrateSubWhenAuthorizeOrForbidContingency.Checked = false;
			}

			// Code-bar integration and proc integration lock each other out; checking either
			// disables the other.
			chkIntegrateCodeBarFsda.Enabled = !chkIntegrateProc.Checked;
			chkIntegrateProc.Enabled = !chkIntegrateCodeBarFsda.Checked;

			// Portrait or landscape shows a single form pair and moves the print fields up.
			// Otherwise both pairs are shown and the rows shift down by 46 pixels, for example
			// from 97 to 143.
			if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
			{
				if (rbPortrait.Checked)
				{
					lblCTeForm.Text = "Retrato:";
					lblCTeFormContingency.Text = "Retrato (Contingência):";
					lblCTeFormLandscape.Visible = false;
					lblCTeFormContingencyLandscape.Visible = false;
					txtFormularyCTeLandscape.Visible = false;
					txtContingencyFormularyCTeLandscape.Visible = false;
					btnCTeFormLandscape.Visible = false;
					btnCTeFormContingencyLandscape.Visible = false;
					ultraLabel18.Location = new System.Drawing.Point(9, 97);
					txtNPrint.Location = new System.Drawing.Point(136, 92);
					ultraLabel15.Location = new System.Drawing.Point(194, 97);
					txtInitialTag.Location = new System.Drawing.Point(259, 92);
					ultraLabel10.Location = new System.Drawing.Point(387, 97);
					txtFinalTag.Location = new System.Drawing.Point(440, 92);
					ultraGroupBox8.Location = new System.Drawing.Point(-1, 119);
					ultraGroupBox9.Location = new System.Drawing.Point(-1, 197);
					ultraGroupBox3.Location = new System.Drawing.Point(9, 269);
				}
				else if (rbLandscape.Checked)
				{
					lblCTeForm.Text = "Paisagem:";
					lblCTeFormContingency.Text = "Paisagem (Contingência):";
					lblCTeFormLandscape.Visible = false;
					lblCTeFormContingencyLandscape.Visible = false;
					txtFormularyCTeLandscape.Visible = false;
					txtContingencyFormularyCTeLandscape.Visible = false;
					btnCTeFormLandscape.Visible = false;
					btnCTeFormContingencyLandscape.Visible = false;
					ultraLabel18.Location = new System.Drawing.Point(9, 97);
					txtNPrint.Location = new System.Drawing.Point(136, 92);
					ultraLabel15.Location = new System.Drawing.Point(194, 97);
					txtInitialTag.Location = new System.Drawing.Point(259, 92);
					ultraLabel10.Location = new System.Drawing.Point(387, 97);
					txtFinalTag.Location = new System.Drawing.Point(440, 92);
					ultraGroupBox8.Location = new System.Drawing.Point(-1, 119);
					ultraGroupBox9.Location = new System.Drawing.Point(-1, 197);
					ultraGroupBox3.Location = new System.Drawing.Point(9, 269);
				}
				else {
					lblCTeForm.Text = "Retrato:";
					lblCTeFormContingency.Text = "Retrato (Contingência):";
					lblCTeForm.Visible = true;
					lblCTeFormContingency.Visible = true;
					txtFormularyCTe.Visible = true;
					txtContingencyFormularyCTe.Visible = true;
					btnCTeForm.Visible = true;
					btnCTeFormContingency.Visible = true;
					lblCTeFormLandscape.Visible = true;
					lblCTeFormContingencyLandscape.Visible = true;
					txtFormularyCTeLandscape.Visible = true;
					txtContingencyFormularyCTeLandscape.Visible = true;
					btnCTeFormLandscape.Visible = true;
					btnCTeFormContingencyLandscape.Visible = true;
					ultraLabel18.Location = new System.Drawing.Point(9, 143);
					txtNPrint.Location = new System.Drawing.Point(136, 140);
					ultraLabel15.Location = new System.Drawing.Point(194, 143);
					txtInitialTag.Location = new System.Drawing.Point(259, 140);
					ultraLabel10.Location = new System.Drawing.Point(387, 143);
					txtFinalTag.Location = new System.Drawing.Point(440, 140);
					ultraGroupBox8.Location = new System.Drawing.Point(-1, 165);
					ultraGroupBox9.Location = new System.Drawing.Point(-1, 243);
					ultraGroupBox3.Location = new System.Drawing.Point(9, 315);
				}
			}

			// Finds the return-automation tab by its exact caption; a tab with that caption must
			// exist for the hide below.
			int index = -1;
			for (int i = 0; i < tabCtrlJob.Tabs.Count; i++)
			{
				if (tabCtrlJob.Tabs[i].Text == "Automatização - Retorno")
				{
					index = i;
					break;
				}
			}
			tabCtrlJob.Tabs[index].Visible = false;

			// Return-automation values are cleared on every pass, for both the normal and the SVC
			// settings, so the hidden tab never carries data into the job.
			txtReceiveTimeout.Value = null;
			chkAutomateCanInu.Checked = false;
			chkAutomateContingDocGenReturn.Checked = false;

			txtSVCReceiveTimeout.Value = null;
			chkAutomateCanInuCSV.Checked = false;
			chkAutomateContingencyDocumentsGenerationReturnSVC.Checked = false;

			// The SEFAZ instability control is always on and cannot be changed by the user.
			chkEnableSefazUnstableControl.Checked = true;
			chkEnableSefazUnstableControl.Enabled = false;

			// _job is refreshed from the controls before its InputConnection is read below.
			FillJobVO();

			// Button matrix. A selected group node allows add and remove, and any other selected
			// node allows edit and remove. If nodes exist but none is selected, all buttons are
			// off. An empty tree allows only add, and no input connection disables everything.
			if (_job.InputConnection != null)
			{
				if (treeOutputConn.SelectedNodes.Count > 0)
				{
					if (treeOutputConn.SelectedNodes[0].DataKey is JalvaTec.Services.Business.TORRELIOLinkComponent.TORRELIOLinkGroupVO)
					{
						btnAddOutput.Enabled = true;
						editButton.Enabled = false;
						removeButton.Enabled = true;
					}
					else
					{
						btnAddOutput.Enabled = false;
						editButton.Enabled = true;
						removeButton.Enabled = true;
					}
				}
				else if (treeOutputConn.Nodes.Count > 0)
				{
					btnAddOutput.Enabled = false;
					editButton.Enabled = false;
					removeButton.Enabled = false;
				}
				else
				{
					btnAddOutput.Enabled = true;
					editButton.Enabled = false;
					removeButton.Enabled = false;
				}
			}
			else
			{
				btnAddOutput.Enabled = false;
				editButton.Enabled = false;
				removeButton.Enabled = false;
			}

			// Save tracks the validation result, so every call to DoOperation also shows a status
			// message.
			btnSave.Enabled = Validation();
		}

		/// <summary>
		/// Fills the derived fields and additional data into _job, then lets the service check it.
		/// It returns true when the check passes and shows the outcome as an information or error
		/// message.
		/// </summary>
		private bool Validation()
		{

			try
			{
				FillAutomaticFields();
				FillDadosAdic();
				_service.CheckTORRELIOJob(_job);
				JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("O Job já pode ser gravado", JalvaTec.Connector.Settings.Main.MessageEnum.Information);
				return true;
			}
			catch (JalvaTec.eForms.VO.BusinessException ex)
			{
				JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage(ex.Message, JalvaTec.Connector.Settings.Main.MessageEnum.Error);
				return false;
			}
		}
	}

}
