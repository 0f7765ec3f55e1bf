/*
 * Shows a fixed dialog of event-type checkboxes and lets the operator requeue integration for the
 * process ids grouped under the event types they tick. The constructor receives a map from event
 * code to process ids, builds a second map from event code to checkbox, and enables only the boxes
 * whose codes appear in the first map. Every checkbox toggle goes through one handler that enables
 * the trigger button only while something is checked. On click, the ids of all checked codes are
 * joined into one list, confirmed with the operator, and handed to the processor manager service
 * once per integration kind. The outcome is reported through the form's DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EventCode = JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Factory;
using JalvaTec.Core.Service;
using JalvaTec.Executable;
using JalvaTec.Mail.Service.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Tool.VO;
using JalvaTec.Services.Message.Processor;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Must be shown modally with ShowDialog, because the handlers report success or cancel by
    /// assigning DialogResult, which closes only a modal form.
    /// </summary>
    public class SelectAvailableEventsDialog : Form
    {
        /// <summary>
        /// Resolved once in the constructor and used only by the trigger handler.
        /// </summary>
        private IProcessorManagerService _service;
        /// <summary>
        /// Caller's map, held by reference and never modified here. Every key must be a code
        /// registered in EnableCheckboxes.
        /// </summary>
        private IDictionary<short, List<long>> _eventProcess;
        /// <summary>
        /// Several codes share one checkbox. NF-e, CT-e and MDF-e cancellation share
        /// chkCancelamento, both correction codes share chkCartaDeCorrecao, and both EPEC codes
        /// share chkEPEC. One tick therefore gathers the ids of every code mapped to that box.
        /// </summary>
        private IDictionary<short, CheckBox> _eventCheckBoxList;
        private System.ComponentModel.IContainer components;
        private CheckBox chkCartaDeCorrecao;
        private CheckBox chkCancelamento;
        private CheckBox chkEncerramento;
        private CheckBox chkRegistroDoMultimodal;
        private CheckBox chkInclusaoDoCondutor;
        private CheckBox chkConfirmacaoDaOperacao;
        private CheckBox chkCienciaDaOperacao;
        private CheckBox chkDesconhecimentoDaOperacao;
        private CheckBox chkOperacaoNaoRealizada;
        private Button btnTriggerIntegration;
        private Button btnCancel;
        private CheckBox chkNFeRequestOfExtensionFirstTime;
        private CheckBox chkNFeResponseOfRequestOfExtensionFirstTime;
        private CheckBox chkNFeRequestOfExtensionSecondTime;
        private CheckBox chkNFeResponseOfCancelOfRequestOfExtensionFirstTime;
        private CheckBox chkNFeCancelOfRequestOfExtensionFirstTime;
        private CheckBox chkNFeResponseOfCancelOfRequestOfExtensionSecondTime;
        private CheckBox chkNFeCancelOfRequestOfExtensionSecondTime;
        private CheckBox chkNFeResponseOfRequestOfExtensionSecondTime;
        private CheckBox chkCTeServiceDeliveryInDisagreement;
        private CheckBox chkNFeAverbationForExport;
        private CheckBox chkEPEC;
        private CheckBox chkInclusaoDeDFe;
        private CheckBox chkComprovanteEntrega;
        private CheckBox chkCancelamentoComprovanteEntrega;
        private CheckBox chkCheckout;
        private CheckBox chkCancCheckout;
        private CheckBox chkTransportPayment;
        private CheckBox chkDeliveryReceipt;
        private CheckBox chkCancelOfDeliveryReceipt;
        private CheckBox chkTransportOperationConfirm;
        private CheckBox chkTransportPaymentAlteration;
        private CheckBox chkCTeCancelServiceDeliveryInDisagreement;
        private CheckBox chkCTeInsuccess;
        private CheckBox chkCancelInsuccess;
        private CheckBox chkNFeFinancialConciliation;
        private CheckBox chkNFeCancelFinancialConciliation;
        private CheckBox chkNFeInsucess;
        private CheckBox chkNFeCancelInsucess;
        private CheckBox chkLossOrTheftEventBySupplier;
        private CheckBox chkImportALCZFM;
        private CheckBox chkIBSTransfer;
        private CheckBox chkCBSTransferFisco;
        private CheckBox chkIBSTransferFisco;
        private CheckBox chkDebitAcceptanceByCreditNote;
        private CheckBox chkLossOrTheftEventByAcquirer;
        private CheckBox chkCBSTransfer;
        private CheckBox chkDependentActivityCreditAppropriation;
        private CheckBox chkEffectivePayment;
        private CheckBox chkFuelCreditAppropriation;
        private CheckBox chkItemImmobilization;
        private CheckBox chkPresumedCreditAppropriation;
        private CheckBox chkNonOccurrenceWithAdvancePayment;
        private ToolTip toolTip1;
        private CheckBox chkGenericCancellationEvent;
        private CheckBox chkNFeUpdateEstimatedDeliveryDate;
        private CheckBox chkNFePaymentLink;

        /// <summary>
        /// Order matters here. InitializeComponent must run before EnableCheckboxes, because the
        /// map stores the checkbox fields, which are null until then. ValueChangedEvent must run
        /// after the map exists, because it reads the map.
        /// </summary>
        public SelectAvailableEventsDialog(IDictionary<short, List<long>> eventProcess)
        {
            InitializeComponent();
            _service = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);
            _eventProcess = eventProcess;
            EnableCheckboxes();
            // Nothing is checked at open, so this call leaves the trigger button disabled. The
            // handler ignores its arguments, so passing nulls is fine.
            ValueChangedEvent(null, null);
        }

        /// <summary>
        /// Collects the process ids and asks the operator to confirm. It then requeues the ids
        /// under each event integration kind the processor manager selected them by.
        /// </summary>
        private void btnTriggerIntegration_Click(object sender, EventArgs e)
        {
            try
            {
                // Ids are joined without removing duplicates. With chkCancelamento checked,
                // NFeCanc holding 1 and 2, and CTeCanc holding 2 and 3, the list has four entries
                // with 2 appearing twice. The count in the prompt is 4.
                var processKeyList = GetEventProcessOnDictionaryBySelectedCheckboxes();

                // The icon switches to Exclamation above 100 entries: 101 ids gives a warning
                // icon, while exactly 100 gives a question icon. Only a No answer aborts; any
                // other result proceeds.
                if (Utility.ShowQuestion($"Esta operação afetará {processKeyList.Count} processos.\nConfirmar a operação?",
                        processKeyList.Count > 100
                            ? MessageBoxIcon.Exclamation
                            : MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    // The button's designer-set DialogResult of OK is already applied before Click
                    // is raised. Assigning Cancel here overrides it, so the dialog closes
                    // reporting cancel.
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                // One call per kind, each resetting only the ids of its kind. There is no rollback, so
                // an exception part way leaves the earlier kinds already requeued for these ids.
                _service.ReprocessProcess(processKeyList, ProcessorEnum.EntryCTeIntegrationEvent);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.EntryIntegrationEvent);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationCancelFromEventProcessRetXml);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationEventFromEventProcessRetXml);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationEventFromEventProcessProcXml);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationProcEventFromEventProcess);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationEPECAuthorized);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationEventCheckout);
                _service.ReprocessProcess(processKeyList, ProcessorEnum.IntegrationCancCheckout);

                // Reached only when all nine calls return without throwing.
                DialogResult = DialogResult.OK;
            }
            catch (Exception fault)
            {
                // Any exception from collecting ids or from the service lands here. The caller
                // gets Cancel, the same result as declining the prompt, so DialogResult alone does
                // not tell the two cases apart.
                Utility.ShowError("Ocorreu um erro ao disparar integrações de evento.\nFavor verificar o Visualizador de Eventos para mais informações.");
                uUtil.WriteExceptionOnEventViewer(fault);
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Rebuilds the code-to-checkbox map and enables the boxes whose codes have processes.
        /// Boxes are only ever enabled here, never disabled; the designer starts all of them
        /// disabled.
        /// </summary>
        private void EnableCheckboxes()
        {
            _eventCheckBoxList = new Dictionary<short, CheckBox>();

            _eventCheckBoxList.Add((short)EventCode.NFeCCe, chkCartaDeCorrecao);
            _eventCheckBoxList.Add((short)EventCode.NFeCanc, chkCancelamento);
            _eventCheckBoxList.Add((short)EventCode.NFeOperationConfirm, chkConfirmacaoDaOperacao);
            _eventCheckBoxList.Add((short)EventCode.NFeOperationKnowledge, chkCienciaDaOperacao);
            _eventCheckBoxList.Add((short)EventCode.NFeOperationUnknown, chkDesconhecimentoDaOperacao);
            _eventCheckBoxList.Add((short)EventCode.NFeOperationNotConfirmed, chkOperacaoNaoRealizada);
            // Second code on chkCancelamento. Add accepts the same checkbox as a value under
            // several keys; only the keys must be distinct.
            _eventCheckBoxList.Add((short)EventCode.CTeCanc, chkCancelamento);
            _eventCheckBoxList.Add((short)EventCode.MDFeClosing, chkEncerramento);
            _eventCheckBoxList.Add((short)EventCode.MDFeDFeInclusion, chkInclusaoDeDFe);
            _eventCheckBoxList.Add((short)EventCode.MDFeTransportPayment, chkTransportPayment);
            /* Certificado CT-E */
            _eventCheckBoxList.Add((short)EventCode.MDFeCancel, chkCancelamento);
            _eventCheckBoxList.Add((short)EventCode.CTeCCe, chkCartaDeCorrecao);
            /* Registro multimodal CT-E */
            _eventCheckBoxList.Add((short)EventCode.CTeMultimodal, chkRegistroDoMultimodal);
            _eventCheckBoxList.Add((short)EventCode.CTeDeliveryReceipt, chkComprovanteEntrega);
            _eventCheckBoxList.Add((short)EventCode.CTeCancDeliveryReceipt, chkCancelamentoComprovanteEntrega);
            /* Inclusão do condutor MDF-e */
            _eventCheckBoxList.Add((short)EventCode.MDFeConductorInclusion, chkInclusaoDoCondutor);
            _eventCheckBoxList.Add((short)EventCode.NFeRequestOfExtensionFirstTime, chkNFeRequestOfExtensionFirstTime);
            _eventCheckBoxList.Add((short)EventCode.NFeRequestOfExtensionSecondTime, chkNFeRequestOfExtensionSecondTime);
            _eventCheckBoxList.Add((short)EventCode.NFeCancelOfRequestOfExtensionFirstTime, chkNFeCancelOfRequestOfExtensionFirstTime);
            _eventCheckBoxList.Add((short)EventCode.NFeCancelOfRequestOfExtensionSecondTime, chkNFeCancelOfRequestOfExtensionSecondTime);
            _eventCheckBoxList.Add((short)EventCode.NFeResponseOfRequestOfExtensionFirstTime, chkNFeResponseOfRequestOfExtensionFirstTime);
            _eventCheckBoxList.Add((short)EventCode.NFeResponseOfRequestOfExtensionSecondTime, chkNFeResponseOfRequestOfExtensionSecondTime);
            _eventCheckBoxList.Add((short)EventCode.NFeResponseOfCancelOfRequestOfExtensionFirstTime, chkNFeResponseOfCancelOfRequestOfExtensionFirstTime);
            _eventCheckBoxList.Add((short)EventCode.NFeResponseOfCancelOfRequestOfExtensionSecondTime, chkNFeResponseOfCancelOfRequestOfExtensionSecondTime);
            _eventCheckBoxList.Add((short)EventCode.CTeServiceDeliveryInDisagreement, chkCTeServiceDeliveryInDisagreement);
            _eventCheckBoxList.Add((short)EventCode.NFeAverbationForExport, chkNFeAverbationForExport);
            _eventCheckBoxList.Add((short)EventCode.NFeEPEC, chkEPEC);
            // CT-e EPEC shares the NF-e EPEC box, so ticking EPEC collects ids for both documents.
            _eventCheckBoxList.Add((short)EventCode.CTeEPEC, chkEPEC);
            _eventCheckBoxList.Add((short)EventCode.NFeCheckout, chkCheckout);
            _eventCheckBoxList.Add((short)EventCode.NFeCancCheckout, chkCancCheckout);
            _eventCheckBoxList.Add((short)EventCode.NFeDeliveryReceipt, chkDeliveryReceipt);
            _eventCheckBoxList.Add((short)EventCode.NFeCancDeliveryReceipt, chkCancelOfDeliveryReceipt);
            _eventCheckBoxList.Add((short)EventCode.MDFeOperationConfirm, chkTransportOperationConfirm);
            _eventCheckBoxList.Add((short)EventCode.MDFePaymentAlteration, chkTransportPaymentAlteration);
            _eventCheckBoxList.Add((short)EventCode.CTeCancelServiceDeliveryInDisagreement, chkCTeCancelServiceDeliveryInDisagreement);
            _eventCheckBoxList.Add((short)EventCode.CTeInsuccess, chkCTeInsuccess);
            _eventCheckBoxList.Add((short)EventCode.CTeCancelInsuccess, chkCancelInsuccess);
            _eventCheckBoxList.Add((short)EventCode.NFeFinancialConciliation, chkNFeFinancialConciliation);
            _eventCheckBoxList.Add((short)EventCode.NFeCancelFinancialConciliation, chkNFeCancelFinancialConciliation);
            _eventCheckBoxList.Add((short)EventCode.NFeInsuccess, chkNFeInsucess);
            _eventCheckBoxList.Add((short)EventCode.NFeCancelInsuccess, chkNFeCancelInsucess);

            _eventCheckBoxList.Add((short)EventCode.NFeEffectivePayment, chkEffectivePayment);
            _eventCheckBoxList.Add((short)EventCode.NFePresumedCreditAppropriation, chkPresumedCreditAppropriation);
            _eventCheckBoxList.Add((short)EventCode.NFeItemImmobilization, chkItemImmobilization);
            _eventCheckBoxList.Add((short)EventCode.NFeFuelCreditAppropriation, chkFuelCreditAppropriation);
            _eventCheckBoxList.Add((short)EventCode.NFeDependentActivityCreditAppropriation, chkDependentActivityCreditAppropriation);
            _eventCheckBoxList.Add((short)EventCode.NFeIBSTransfer, chkIBSTransfer);
            _eventCheckBoxList.Add((short)EventCode.NFeCBSTransfer, chkCBSTransfer);
            _eventCheckBoxList.Add((short)EventCode.NFeLossOrTheftEventByAcquirer, chkLossOrTheftEventByAcquirer);
            _eventCheckBoxList.Add((short)EventCode.NFeDebitAcceptanceByCreditNote, chkDebitAcceptanceByCreditNote);
            _eventCheckBoxList.Add((short)EventCode.NFeGenericCancellationEvent, chkGenericCancellationEvent);
            _eventCheckBoxList.Add((short)EventCode.NFeIBSTransferFisco, chkIBSTransferFisco);
            _eventCheckBoxList.Add((short)EventCode.NFeCBSTransferFisco, chkCBSTransferFisco);
            _eventCheckBoxList.Add((short)EventCode.NFeImportALCZFM, chkImportALCZFM);
            _eventCheckBoxList.Add((short)EventCode.NFeLossOrTheftEventBySupplier, chkLossOrTheftEventBySupplier);
            _eventCheckBoxList.Add((short)EventCode.NFeNoSupplyWithAdvancePayment, chkNonOccurrenceWithAdvancePayment);
            _eventCheckBoxList.Add((short)EventCode.NFeUpdateEstimatedDeliveryDate, chkNFeUpdateEstimatedDeliveryDate);
            _eventCheckBoxList.Add((short)EventCode.NFePaymentLink, chkNFePaymentLink);

            // A shared box becomes enabled when any of its codes is present. If the caller's map
            // holds a code that is not registered above, the indexer throws KeyNotFoundException,
            // and the constructor fails with it.
            foreach (var item in _eventProcess.Keys)
                _eventCheckBoxList[item].Enabled = true;

        }
        /// <summary>
        /// Collects the process ids of every checked box by walking the code map rather than the
        /// checkboxes. This way a shared box contributes the ids of each of its codes.
        /// </summary>
        private List<long> GetEventProcessOnDictionaryBySelectedCheckboxes()
        {
            List<long> eventProcessList = new List<long>();

            foreach (var item in _eventCheckBoxList.Where(x => x.Value.Checked))
            {
                // Needed because a shared box can be checked while only some of its codes are in
                // the caller's map. Indexing an absent code would throw.
                if (_eventProcess.ContainsKey(item.Key))
                {
                    eventProcessList.AddRange(_eventProcess[item.Key]);
                }
            }

            return eventProcessList;
        }
        /// <summary>
        /// Wired to CheckedChanged on some boxes and CheckStateChanged on others. For these
        /// two-state boxes both events fire on every toggle, so the button stays in step either
        /// way.
        /// </summary>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            btnTriggerIntegration.Enabled = _eventCheckBoxList.Any(x => x.Value.Checked);
        }

        /// <summary>
        /// components owns only toolTip1. The checkboxes and buttons are disposed by base.Dispose
        /// through the form's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Every checkbox starts disabled and unchecked. The trigger button
        /// carries DialogResult OK, while the cancel button carries DialogResult Cancel and has no
        /// Click handler, so it closes the dialog directly. toolTip1 is registered in components so
        /// that Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            chkCartaDeCorrecao = new CheckBox();
            chkCancelamento = new CheckBox();
            chkEncerramento = new CheckBox();
            chkRegistroDoMultimodal = new CheckBox();
            chkInclusaoDoCondutor = new CheckBox();
            chkConfirmacaoDaOperacao = new CheckBox();
            chkCienciaDaOperacao = new CheckBox();
            chkDesconhecimentoDaOperacao = new CheckBox();
            chkOperacaoNaoRealizada = new CheckBox();
            btnTriggerIntegration = new Button();
            btnCancel = new Button();
            chkNFeRequestOfExtensionFirstTime = new CheckBox();
            chkNFeResponseOfRequestOfExtensionFirstTime = new CheckBox();
            chkNFeRequestOfExtensionSecondTime = new CheckBox();
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime = new CheckBox();
            chkNFeCancelOfRequestOfExtensionFirstTime = new CheckBox();
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime = new CheckBox();
            chkNFeCancelOfRequestOfExtensionSecondTime = new CheckBox();
            chkNFeResponseOfRequestOfExtensionSecondTime = new CheckBox();
            chkCTeServiceDeliveryInDisagreement = new CheckBox();
            chkNFeAverbationForExport = new CheckBox();
            chkEPEC = new CheckBox();
            chkInclusaoDeDFe = new CheckBox();
            chkComprovanteEntrega = new CheckBox();
            chkCancelamentoComprovanteEntrega = new CheckBox();
            chkCheckout = new CheckBox();
            chkCancCheckout = new CheckBox();
            chkTransportPayment = new CheckBox();
            chkDeliveryReceipt = new CheckBox();
            chkCancelOfDeliveryReceipt = new CheckBox();
            chkTransportOperationConfirm = new CheckBox();
            chkTransportPaymentAlteration = new CheckBox();
            chkCTeCancelServiceDeliveryInDisagreement = new CheckBox();
            chkCTeInsuccess = new CheckBox();
            chkCancelInsuccess = new CheckBox();
            chkNFeFinancialConciliation = new CheckBox();
            chkNFeCancelFinancialConciliation = new CheckBox();
            chkNFeInsucess = new CheckBox();
            chkNFeCancelInsucess = new CheckBox();
            chkLossOrTheftEventBySupplier = new CheckBox();
            chkImportALCZFM = new CheckBox();
            chkIBSTransfer = new CheckBox();
            chkCBSTransferFisco = new CheckBox();
            chkIBSTransferFisco = new CheckBox();
            chkDebitAcceptanceByCreditNote = new CheckBox();
            chkLossOrTheftEventByAcquirer = new CheckBox();
            chkCBSTransfer = new CheckBox();
            chkDependentActivityCreditAppropriation = new CheckBox();
            chkEffectivePayment = new CheckBox();
            chkFuelCreditAppropriation = new CheckBox();
            chkItemImmobilization = new CheckBox();
            chkPresumedCreditAppropriation = new CheckBox();
            chkNonOccurrenceWithAdvancePayment = new CheckBox();
            toolTip1 = new ToolTip(components);
            chkGenericCancellationEvent = new CheckBox();
            chkNFeUpdateEstimatedDeliveryDate = new CheckBox();
            chkNFePaymentLink = new CheckBox();
            SuspendLayout();
            // 
            // chkCartaDeCorrecao
            // 
            chkCartaDeCorrecao.AutoSize = true;
            chkCartaDeCorrecao.Enabled = false;
            chkCartaDeCorrecao.Location = new System.Drawing.Point(19, 16);
            chkCartaDeCorrecao.Name = "chkCartaDeCorrecao";
            chkCartaDeCorrecao.Size = new System.Drawing.Size(166, 17);
            chkCartaDeCorrecao.TabIndex = 0;
            chkCartaDeCorrecao.Text = "Carta de correção NF-e, CT-e";
            chkCartaDeCorrecao.UseVisualStyleBackColor = true;
            chkCartaDeCorrecao.CheckedChanged += new EventHandler(ValueChangedEvent);
            //
            // chkCancelamento
            //
            chkCancelamento.AutoSize = true;
            chkCancelamento.Enabled = false;
            chkCancelamento.Location = new System.Drawing.Point(19, 39);
            chkCancelamento.Name = "chkCancelamento";
            chkCancelamento.Size = new System.Drawing.Size(94, 17);
            chkCancelamento.TabIndex = 0;
            chkCancelamento.Text = "Cancelamento";
            chkCancelamento.UseVisualStyleBackColor = true;
            chkCancelamento.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkEncerramento
            // 
            chkEncerramento.AutoSize = true;
            chkEncerramento.Enabled = false;
            chkEncerramento.Location = new System.Drawing.Point(19, 62);
            chkEncerramento.Name = "chkEncerramento";
            chkEncerramento.Size = new System.Drawing.Size(127, 17);
            chkEncerramento.TabIndex = 0;
            chkEncerramento.Text = "Encerramento MDF-e";
            chkEncerramento.UseVisualStyleBackColor = true;
            chkEncerramento.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkRegistroDoMultimodal
            // 
            chkRegistroDoMultimodal.AutoSize = true;
            chkRegistroDoMultimodal.Enabled = false;
            chkRegistroDoMultimodal.Location = new System.Drawing.Point(19, 85);
            chkRegistroDoMultimodal.Name = "chkRegistroDoMultimodal";
            chkRegistroDoMultimodal.Size = new System.Drawing.Size(158, 17);
            chkRegistroDoMultimodal.TabIndex = 0;
            chkRegistroDoMultimodal.Text = "Registro do multimodal CT-e";
            chkRegistroDoMultimodal.UseVisualStyleBackColor = true;
            chkRegistroDoMultimodal.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkInclusaoDoCondutor
            // 
            chkInclusaoDoCondutor.AutoSize = true;
            chkInclusaoDoCondutor.Enabled = false;
            chkInclusaoDoCondutor.Location = new System.Drawing.Point(19, 154);
            chkInclusaoDoCondutor.Name = "chkInclusaoDoCondutor";
            chkInclusaoDoCondutor.Size = new System.Drawing.Size(161, 17);
            chkInclusaoDoCondutor.TabIndex = 0;
            chkInclusaoDoCondutor.Text = "Inclusão do condutor MDF-e";
            chkInclusaoDoCondutor.UseVisualStyleBackColor = true;
            chkInclusaoDoCondutor.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkConfirmacaoDaOperacao
            // 
            chkConfirmacaoDaOperacao.AutoSize = true;
            chkConfirmacaoDaOperacao.Enabled = false;
            chkConfirmacaoDaOperacao.Location = new System.Drawing.Point(19, 223);
            chkConfirmacaoDaOperacao.Name = "chkConfirmacaoDaOperacao";
            chkConfirmacaoDaOperacao.Size = new System.Drawing.Size(174, 17);
            chkConfirmacaoDaOperacao.TabIndex = 0;
            chkConfirmacaoDaOperacao.Text = "Confirmação da operação NF-e";
            chkConfirmacaoDaOperacao.UseVisualStyleBackColor = true;
            chkConfirmacaoDaOperacao.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCienciaDaOperacao
            // 
            chkCienciaDaOperacao.AutoSize = true;
            chkCienciaDaOperacao.Enabled = false;
            chkCienciaDaOperacao.Location = new System.Drawing.Point(19, 246);
            chkCienciaDaOperacao.Name = "chkCienciaDaOperacao";
            chkCienciaDaOperacao.Size = new System.Drawing.Size(150, 17);
            chkCienciaDaOperacao.TabIndex = 0;
            chkCienciaDaOperacao.Text = "Ciência da operação NF-e";
            chkCienciaDaOperacao.UseVisualStyleBackColor = true;
            chkCienciaDaOperacao.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkDesconhecimentoDaOperacao
            // 
            chkDesconhecimentoDaOperacao.AutoSize = true;
            chkDesconhecimentoDaOperacao.Enabled = false;
            chkDesconhecimentoDaOperacao.Location = new System.Drawing.Point(19, 269);
            chkDesconhecimentoDaOperacao.Name = "chkDesconhecimentoDaOperacao";
            chkDesconhecimentoDaOperacao.Size = new System.Drawing.Size(201, 17);
            chkDesconhecimentoDaOperacao.TabIndex = 0;
            chkDesconhecimentoDaOperacao.Text = "Desconhecimento da operação NF-e";
            chkDesconhecimentoDaOperacao.UseVisualStyleBackColor = true;
            chkDesconhecimentoDaOperacao.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkOperacaoNaoRealizada
            // 
            chkOperacaoNaoRealizada.AutoSize = true;
            chkOperacaoNaoRealizada.Enabled = false;
            chkOperacaoNaoRealizada.Location = new System.Drawing.Point(19, 200);
            chkOperacaoNaoRealizada.Name = "chkOperacaoNaoRealizada";
            chkOperacaoNaoRealizada.Size = new System.Drawing.Size(165, 17);
            chkOperacaoNaoRealizada.TabIndex = 0;
            chkOperacaoNaoRealizada.Text = "Operação não realizada NF-e";
            chkOperacaoNaoRealizada.UseVisualStyleBackColor = true;
            chkOperacaoNaoRealizada.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // btnTriggerIntegration
            // 
            btnTriggerIntegration.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnTriggerIntegration.Location = new System.Drawing.Point(1287, 420);
            btnTriggerIntegration.Name = "btnTriggerIntegration";
            btnTriggerIntegration.Size = new System.Drawing.Size(122, 23);
            btnTriggerIntegration.TabIndex = 1;
            btnTriggerIntegration.Text = "Disparar integração";
            btnTriggerIntegration.UseVisualStyleBackColor = true;
            btnTriggerIntegration.Click += new EventHandler(btnTriggerIntegration_Click);
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(1206, 420);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancelar";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkNFeRequestOfExtensionFirstTime
            // 
            chkNFeRequestOfExtensionFirstTime.AutoSize = true;
            chkNFeRequestOfExtensionFirstTime.Enabled = false;
            chkNFeRequestOfExtensionFirstTime.Location = new System.Drawing.Point(288, 16);
            chkNFeRequestOfExtensionFirstTime.Name = "chkNFeRequestOfExtensionFirstTime";
            chkNFeRequestOfExtensionFirstTime.Size = new System.Drawing.Size(204, 17);
            chkNFeRequestOfExtensionFirstTime.TabIndex = 0;
            chkNFeRequestOfExtensionFirstTime.Text = "Pedido de Prorrogação 1º Prazo NF-e";
            chkNFeRequestOfExtensionFirstTime.UseVisualStyleBackColor = true;
            chkNFeRequestOfExtensionFirstTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeResponseOfRequestOfExtensionFirstTime
            // 
            chkNFeResponseOfRequestOfExtensionFirstTime.AutoSize = true;
            chkNFeResponseOfRequestOfExtensionFirstTime.Enabled = false;
            chkNFeResponseOfRequestOfExtensionFirstTime.Location = new System.Drawing.Point(288, 108);
            chkNFeResponseOfRequestOfExtensionFirstTime.Name = "chkNFeResponseOfRequestOfExtensionFirstTime";
            chkNFeResponseOfRequestOfExtensionFirstTime.Size = new System.Drawing.Size(267, 17);
            chkNFeResponseOfRequestOfExtensionFirstTime.TabIndex = 0;
            chkNFeResponseOfRequestOfExtensionFirstTime.Text = "Resposta de Pedido de Prorrogação 1º Prazo NF-e";
            chkNFeResponseOfRequestOfExtensionFirstTime.UseVisualStyleBackColor = true;
            chkNFeResponseOfRequestOfExtensionFirstTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeRequestOfExtensionSecondTime
            // 
            chkNFeRequestOfExtensionSecondTime.AutoSize = true;
            chkNFeRequestOfExtensionSecondTime.Enabled = false;
            chkNFeRequestOfExtensionSecondTime.Location = new System.Drawing.Point(288, 39);
            chkNFeRequestOfExtensionSecondTime.Name = "chkNFeRequestOfExtensionSecondTime";
            chkNFeRequestOfExtensionSecondTime.Size = new System.Drawing.Size(204, 17);
            chkNFeRequestOfExtensionSecondTime.TabIndex = 0;
            chkNFeRequestOfExtensionSecondTime.Text = "Pedido de Prorrogação 2º Prazo NF-e";
            chkNFeRequestOfExtensionSecondTime.UseVisualStyleBackColor = true;
            chkNFeRequestOfExtensionSecondTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeResponseOfCancelOfRequestOfExtensionFirstTime
            // 
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.AutoSize = true;
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.Enabled = false;
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.Location = new System.Drawing.Point(288, 154);
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.Name = "chkNFeResponseOfCancelOfRequestOfExtensionFirstTime";
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.Size = new System.Drawing.Size(353, 17);
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.TabIndex = 0;
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.Text = "Resposta de Cancelamento de Pedido de Prorrogação 1º Prazo NF-e";
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.UseVisualStyleBackColor = true;
            chkNFeResponseOfCancelOfRequestOfExtensionFirstTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeCancelOfRequestOfExtensionFirstTime
            // 
            chkNFeCancelOfRequestOfExtensionFirstTime.AutoSize = true;
            chkNFeCancelOfRequestOfExtensionFirstTime.Enabled = false;
            chkNFeCancelOfRequestOfExtensionFirstTime.Location = new System.Drawing.Point(288, 62);
            chkNFeCancelOfRequestOfExtensionFirstTime.Name = "chkNFeCancelOfRequestOfExtensionFirstTime";
            chkNFeCancelOfRequestOfExtensionFirstTime.Size = new System.Drawing.Size(290, 17);
            chkNFeCancelOfRequestOfExtensionFirstTime.TabIndex = 0;
            chkNFeCancelOfRequestOfExtensionFirstTime.Text = "Cancelamento de Pedido de Prorrogação 1º Prazo NF-e";
            chkNFeCancelOfRequestOfExtensionFirstTime.UseVisualStyleBackColor = true;
            chkNFeCancelOfRequestOfExtensionFirstTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeResponseOfCancelOfRequestOfExtensionSecondTime
            // 
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.AutoSize = true;
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.Enabled = false;
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.Location = new System.Drawing.Point(288, 177);
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.Name = "chkNFeResponseOfCancelOfRequestOfExtensionSecondTime";
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.Size = new System.Drawing.Size(353, 17);
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.TabIndex = 0;
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.Text = "Resposta de Cancelamento de Pedido de Prorrogação 2º Prazo NF-e";
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.UseVisualStyleBackColor = true;
            chkNFeResponseOfCancelOfRequestOfExtensionSecondTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeCancelOfRequestOfExtensionSecondTime
            // 
            chkNFeCancelOfRequestOfExtensionSecondTime.AutoSize = true;
            chkNFeCancelOfRequestOfExtensionSecondTime.Enabled = false;
            chkNFeCancelOfRequestOfExtensionSecondTime.Location = new System.Drawing.Point(288, 85);
            chkNFeCancelOfRequestOfExtensionSecondTime.Name = "chkNFeCancelOfRequestOfExtensionSecondTime";
            chkNFeCancelOfRequestOfExtensionSecondTime.Size = new System.Drawing.Size(290, 17);
            chkNFeCancelOfRequestOfExtensionSecondTime.TabIndex = 0;
            chkNFeCancelOfRequestOfExtensionSecondTime.Text = "Cancelamento de Pedido de Prorrogação 2º Prazo NF-e";
            chkNFeCancelOfRequestOfExtensionSecondTime.UseVisualStyleBackColor = true;
            chkNFeCancelOfRequestOfExtensionSecondTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeResponseOfRequestOfExtensionSecondTime
            // 
            chkNFeResponseOfRequestOfExtensionSecondTime.AutoSize = true;
            chkNFeResponseOfRequestOfExtensionSecondTime.Enabled = false;
            chkNFeResponseOfRequestOfExtensionSecondTime.Location = new System.Drawing.Point(288, 131);
            chkNFeResponseOfRequestOfExtensionSecondTime.Name = "chkNFeResponseOfRequestOfExtensionSecondTime";
            chkNFeResponseOfRequestOfExtensionSecondTime.Size = new System.Drawing.Size(267, 17);
            chkNFeResponseOfRequestOfExtensionSecondTime.TabIndex = 0;
            chkNFeResponseOfRequestOfExtensionSecondTime.Text = "Resposta de Pedido de Prorrogação 2º Prazo NF-e";
            chkNFeResponseOfRequestOfExtensionSecondTime.UseVisualStyleBackColor = true;
            chkNFeResponseOfRequestOfExtensionSecondTime.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCTeServiceDeliveryInDisagreement
            // 
            chkCTeServiceDeliveryInDisagreement.AutoSize = true;
            chkCTeServiceDeliveryInDisagreement.Enabled = false;
            chkCTeServiceDeliveryInDisagreement.Location = new System.Drawing.Point(288, 200);
            chkCTeServiceDeliveryInDisagreement.Name = "chkCTeServiceDeliveryInDisagreement";
            chkCTeServiceDeliveryInDisagreement.Size = new System.Drawing.Size(226, 17);
            chkCTeServiceDeliveryInDisagreement.TabIndex = 3;
            chkCTeServiceDeliveryInDisagreement.Text = "Prestação do Serviço em Desacordo CT-e";
            chkCTeServiceDeliveryInDisagreement.UseVisualStyleBackColor = true;
            chkCTeServiceDeliveryInDisagreement.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeAverbationForExport
            // 
            chkNFeAverbationForExport.AutoSize = true;
            chkNFeAverbationForExport.Enabled = false;
            chkNFeAverbationForExport.Location = new System.Drawing.Point(19, 292);
            chkNFeAverbationForExport.Name = "chkNFeAverbationForExport";
            chkNFeAverbationForExport.Size = new System.Drawing.Size(185, 17);
            chkNFeAverbationForExport.TabIndex = 4;
            chkNFeAverbationForExport.Text = "Averbação para Exportação NF-e";
            chkNFeAverbationForExport.UseVisualStyleBackColor = true;
            chkNFeAverbationForExport.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkEPEC
            // 
            chkEPEC.AutoSize = true;
            chkEPEC.Enabled = false;
            chkEPEC.Location = new System.Drawing.Point(288, 246);
            chkEPEC.Name = "chkEPEC";
            chkEPEC.Size = new System.Drawing.Size(54, 17);
            chkEPEC.TabIndex = 5;
            chkEPEC.Text = "EPEC";
            chkEPEC.UseVisualStyleBackColor = true;
            chkEPEC.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkInclusaoDeDFe
            // 
            chkInclusaoDeDFe.AutoSize = true;
            chkInclusaoDeDFe.Enabled = false;
            chkInclusaoDeDFe.Location = new System.Drawing.Point(19, 177);
            chkInclusaoDeDFe.Name = "chkInclusaoDeDFe";
            chkInclusaoDeDFe.Size = new System.Drawing.Size(104, 17);
            chkInclusaoDeDFe.TabIndex = 6;
            chkInclusaoDeDFe.Text = "Inclusão de DFe";
            chkInclusaoDeDFe.UseVisualStyleBackColor = true;
            chkInclusaoDeDFe.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkComprovanteEntrega
            // 
            chkComprovanteEntrega.AutoSize = true;
            chkComprovanteEntrega.Enabled = false;
            chkComprovanteEntrega.Location = new System.Drawing.Point(19, 108);
            chkComprovanteEntrega.Name = "chkComprovanteEntrega";
            chkComprovanteEntrega.Size = new System.Drawing.Size(169, 17);
            chkComprovanteEntrega.TabIndex = 7;
            chkComprovanteEntrega.Text = "Comprovante de entrega CT-e";
            chkComprovanteEntrega.UseVisualStyleBackColor = true;
            chkComprovanteEntrega.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCancelamentoComprovanteEntrega
            // 
            chkCancelamentoComprovanteEntrega.AutoSize = true;
            chkCancelamentoComprovanteEntrega.Enabled = false;
            chkCancelamentoComprovanteEntrega.Location = new System.Drawing.Point(19, 131);
            chkCancelamentoComprovanteEntrega.Name = "chkCancelamentoComprovanteEntrega";
            chkCancelamentoComprovanteEntrega.Size = new System.Drawing.Size(251, 17);
            chkCancelamentoComprovanteEntrega.TabIndex = 8;
            chkCancelamentoComprovanteEntrega.Text = "Cancelamento de comprovante de entrega CTe";
            chkCancelamentoComprovanteEntrega.UseVisualStyleBackColor = true;
            chkCancelamentoComprovanteEntrega.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCheckout
            // 
            chkCheckout.AutoSize = true;
            chkCheckout.Enabled = false;
            chkCheckout.Location = new System.Drawing.Point(288, 269);
            chkCheckout.Name = "chkCheckout";
            chkCheckout.Size = new System.Drawing.Size(141, 17);
            chkCheckout.TabIndex = 9;
            chkCheckout.Text = "Registro de Saída NF-e.";
            chkCheckout.UseVisualStyleBackColor = true;
            chkCheckout.CheckedChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCancCheckout
            // 
            chkCancCheckout.AutoSize = true;
            chkCancCheckout.Enabled = false;
            chkCancCheckout.Location = new System.Drawing.Point(288, 292);
            chkCancCheckout.Name = "chkCancCheckout";
            chkCancCheckout.Size = new System.Drawing.Size(224, 17);
            chkCancCheckout.TabIndex = 10;
            chkCancCheckout.Text = "Cancelamento doRegistro de Saída NF-e.";
            chkCancCheckout.UseVisualStyleBackColor = true;
            chkCancCheckout.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkTransportPayment
            // 
            chkTransportPayment.AutoSize = true;
            chkTransportPayment.Enabled = false;
            chkTransportPayment.Location = new System.Drawing.Point(288, 315);
            chkTransportPayment.Name = "chkTransportPayment";
            chkTransportPayment.Size = new System.Drawing.Size(243, 17);
            chkTransportPayment.TabIndex = 11;
            chkTransportPayment.Text = "Pagamento da operação de transporte MDF-e";
            chkTransportPayment.UseVisualStyleBackColor = true;
            chkTransportPayment.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkDeliveryReceipt
            // 
            chkDeliveryReceipt.AutoSize = true;
            chkDeliveryReceipt.Enabled = false;
            chkDeliveryReceipt.Location = new System.Drawing.Point(19, 315);
            chkDeliveryReceipt.Name = "chkDeliveryReceipt";
            chkDeliveryReceipt.Size = new System.Drawing.Size(170, 17);
            chkDeliveryReceipt.TabIndex = 11;
            chkDeliveryReceipt.Text = "Comprovante de Entrega NF-e";
            chkDeliveryReceipt.UseVisualStyleBackColor = true;
            chkDeliveryReceipt.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCancelOfDeliveryReceipt
            // 
            chkCancelOfDeliveryReceipt.AutoSize = true;
            chkCancelOfDeliveryReceipt.Enabled = false;
            chkCancelOfDeliveryReceipt.Location = new System.Drawing.Point(288, 338);
            chkCancelOfDeliveryReceipt.Name = "chkCancelOfDeliveryReceipt";
            chkCancelOfDeliveryReceipt.Size = new System.Drawing.Size(256, 17);
            chkCancelOfDeliveryReceipt.TabIndex = 11;
            chkCancelOfDeliveryReceipt.Text = "Cancelamento do Comprovante de Entrega NF-e";
            chkCancelOfDeliveryReceipt.UseVisualStyleBackColor = true;
            chkCancelOfDeliveryReceipt.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkTransportOperationConfirm
            // 
            chkTransportOperationConfirm.AutoSize = true;
            chkTransportOperationConfirm.Enabled = false;
            chkTransportOperationConfirm.Location = new System.Drawing.Point(19, 338);
            chkTransportOperationConfirm.Name = "chkTransportOperationConfirm";
            chkTransportOperationConfirm.Size = new System.Drawing.Size(208, 17);
            chkTransportOperationConfirm.TabIndex = 12;
            chkTransportOperationConfirm.Text = "Confirmação do Serviço de Transporte";
            chkTransportOperationConfirm.UseVisualStyleBackColor = true;
            chkTransportOperationConfirm.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkTransportPaymentAlteration
            // 
            chkTransportPaymentAlteration.AutoSize = true;
            chkTransportPaymentAlteration.Enabled = false;
            chkTransportPaymentAlteration.Location = new System.Drawing.Point(289, 361);
            chkTransportPaymentAlteration.Name = "chkTransportPaymentAlteration";
            chkTransportPaymentAlteration.Size = new System.Drawing.Size(266, 17);
            chkTransportPaymentAlteration.TabIndex = 13;
            chkTransportPaymentAlteration.Text = "Alteração do Pagamento do Serviço de Transporte";
            chkTransportPaymentAlteration.UseVisualStyleBackColor = true;
            chkTransportPaymentAlteration.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCTeCancelServiceDeliveryInDisagreement
            // 
            chkCTeCancelServiceDeliveryInDisagreement.AutoSize = true;
            chkCTeCancelServiceDeliveryInDisagreement.Enabled = false;
            chkCTeCancelServiceDeliveryInDisagreement.Location = new System.Drawing.Point(288, 223);
            chkCTeCancelServiceDeliveryInDisagreement.Name = "chkCTeCancelServiceDeliveryInDisagreement";
            chkCTeCancelServiceDeliveryInDisagreement.Size = new System.Drawing.Size(312, 17);
            chkCTeCancelServiceDeliveryInDisagreement.TabIndex = 13;
            chkCTeCancelServiceDeliveryInDisagreement.Text = "Cancelamento da Prestação do Serviço em Desacordo CT-e";
            chkCTeCancelServiceDeliveryInDisagreement.UseVisualStyleBackColor = true;
            chkCTeCancelServiceDeliveryInDisagreement.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCTeInsuccess
            // 
            chkCTeInsuccess.AutoSize = true;
            chkCTeInsuccess.Enabled = false;
            chkCTeInsuccess.Location = new System.Drawing.Point(19, 361);
            chkCTeInsuccess.Name = "chkCTeInsuccess";
            chkCTeInsuccess.Size = new System.Drawing.Size(154, 17);
            chkCTeInsuccess.TabIndex = 13;
            chkCTeInsuccess.Text = "Insucesso de entrega CT-e";
            chkCTeInsuccess.UseVisualStyleBackColor = true;
            chkCTeInsuccess.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCancelInsuccess
            // 
            chkCancelInsuccess.AutoSize = true;
            chkCancelInsuccess.Enabled = false;
            chkCancelInsuccess.Location = new System.Drawing.Point(19, 384);
            chkCancelInsuccess.Name = "chkCancelInsuccess";
            chkCancelInsuccess.Size = new System.Drawing.Size(225, 17);
            chkCancelInsuccess.TabIndex = 13;
            chkCancelInsuccess.Text = "Cancelamento Insucesso de entrega CT-e";
            chkCancelInsuccess.UseVisualStyleBackColor = true;
            chkCancelInsuccess.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeFinancialConciliation
            // 
            chkNFeFinancialConciliation.AutoSize = true;
            chkNFeFinancialConciliation.Enabled = false;
            chkNFeFinancialConciliation.Location = new System.Drawing.Point(289, 384);
            chkNFeFinancialConciliation.Name = "chkNFeFinancialConciliation";
            chkNFeFinancialConciliation.Size = new System.Drawing.Size(159, 17);
            chkNFeFinancialConciliation.TabIndex = 14;
            chkNFeFinancialConciliation.Text = "Conciliação Financeira NF-e";
            chkNFeFinancialConciliation.UseVisualStyleBackColor = true;
            chkNFeFinancialConciliation.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeCancelFinancialConciliation
            // 
            chkNFeCancelFinancialConciliation.AutoSize = true;
            chkNFeCancelFinancialConciliation.Enabled = false;
            chkNFeCancelFinancialConciliation.Location = new System.Drawing.Point(657, 12);
            chkNFeCancelFinancialConciliation.Name = "chkNFeCancelFinancialConciliation";
            chkNFeCancelFinancialConciliation.Size = new System.Drawing.Size(296, 17);
            chkNFeCancelFinancialConciliation.TabIndex = 15;
            chkNFeCancelFinancialConciliation.Text = "Cancelamento do evento de Conciliação Financeira NF-e";
            chkNFeCancelFinancialConciliation.UseVisualStyleBackColor = true;
            chkNFeCancelFinancialConciliation.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeInsucess
            // 
            chkNFeInsucess.AutoSize = true;
            chkNFeInsucess.Enabled = false;
            chkNFeInsucess.Location = new System.Drawing.Point(657, 36);
            chkNFeInsucess.Name = "chkNFeInsucess";
            chkNFeInsucess.Size = new System.Drawing.Size(154, 17);
            chkNFeInsucess.TabIndex = 16;
            chkNFeInsucess.Text = "Insucesso de entrega NF-e";
            chkNFeInsucess.UseVisualStyleBackColor = true;
            chkNFeInsucess.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeCancelInsucess
            // 
            chkNFeCancelInsucess.AutoSize = true;
            chkNFeCancelInsucess.Enabled = false;
            chkNFeCancelInsucess.Location = new System.Drawing.Point(657, 62);
            chkNFeCancelInsucess.Name = "chkNFeCancelInsucess";
            chkNFeCancelInsucess.Size = new System.Drawing.Size(240, 17);
            chkNFeCancelInsucess.TabIndex = 17;
            chkNFeCancelInsucess.Text = "Cancelamento do Insucesso de entrega NF-e";
            chkNFeCancelInsucess.UseVisualStyleBackColor = true;
            chkNFeCancelInsucess.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkLossOrTheftEventBySupplier
            // 
            chkLossOrTheftEventBySupplier.AutoSize = true;
            chkLossOrTheftEventBySupplier.Enabled = false;
            chkLossOrTheftEventBySupplier.Location = new System.Drawing.Point(658, 384);
            chkLossOrTheftEventBySupplier.Name = "chkLossOrTheftEventBySupplier";
            chkLossOrTheftEventBySupplier.Size = new System.Drawing.Size(314, 17);
            chkLossOrTheftEventBySupplier.TabIndex = 31;
            chkLossOrTheftEventBySupplier.Text = "Perecimento durante o transporte contratado pelo fornecedor";
            toolTip1.SetToolTip(chkLossOrTheftEventBySupplier, "Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor");
            chkLossOrTheftEventBySupplier.UseVisualStyleBackColor = true;
            chkLossOrTheftEventBySupplier.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkImportALCZFM
            // 
            chkImportALCZFM.AutoSize = true;
            chkImportALCZFM.Enabled = false;
            chkImportALCZFM.Location = new System.Drawing.Point(658, 361);
            chkImportALCZFM.Name = "chkImportALCZFM";
            chkImportALCZFM.Size = new System.Drawing.Size(129, 17);
            chkImportALCZFM.TabIndex = 29;
            chkImportALCZFM.Text = "Importação ALC/ZFM";
            chkImportALCZFM.UseVisualStyleBackColor = true;
            chkImportALCZFM.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkIBSTransfer
            // 
            chkIBSTransfer.AutoSize = true;
            chkIBSTransfer.Enabled = false;
            chkIBSTransfer.Location = new System.Drawing.Point(657, 223);
            chkIBSTransfer.Name = "chkIBSTransfer";
            chkIBSTransfer.Size = new System.Drawing.Size(111, 17);
            chkIBSTransfer.TabIndex = 30;
            chkIBSTransfer.Text = "Transferência IBS";
            chkIBSTransfer.UseVisualStyleBackColor = true;
            chkIBSTransfer.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCBSTransferFisco
            // 
            chkCBSTransferFisco.AutoSize = true;
            chkCBSTransferFisco.Enabled = false;
            chkCBSTransferFisco.Location = new System.Drawing.Point(657, 338);
            chkCBSTransferFisco.Name = "chkCBSTransferFisco";
            chkCBSTransferFisco.Size = new System.Drawing.Size(207, 17);
            chkCBSTransferFisco.TabIndex = 27;
            chkCBSTransferFisco.Text = "Manifestação fisco Transferência CBS";
            chkCBSTransferFisco.UseVisualStyleBackColor = true;
            chkCBSTransferFisco.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkIBSTransferFisco
            // 
            chkIBSTransferFisco.AutoSize = true;
            chkIBSTransferFisco.Enabled = false;
            chkIBSTransferFisco.Location = new System.Drawing.Point(657, 315);
            chkIBSTransferFisco.Name = "chkIBSTransferFisco";
            chkIBSTransferFisco.Size = new System.Drawing.Size(203, 17);
            chkIBSTransferFisco.TabIndex = 28;
            chkIBSTransferFisco.Text = "Manifestação fisco Transferência IBS";
            chkIBSTransferFisco.UseVisualStyleBackColor = true;
            chkIBSTransferFisco.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkDebitAcceptanceByCreditNote
            // 
            chkDebitAcceptanceByCreditNote.AutoSize = true;
            chkDebitAcceptanceByCreditNote.Enabled = false;
            chkDebitAcceptanceByCreditNote.Location = new System.Drawing.Point(657, 292);
            chkDebitAcceptanceByCreditNote.Name = "chkDebitAcceptanceByCreditNote";
            chkDebitAcceptanceByCreditNote.Size = new System.Drawing.Size(103, 17);
            chkDebitAcceptanceByCreditNote.TabIndex = 26;
            chkDebitAcceptanceByCreditNote.Text = "Aceite de débito";
            chkDebitAcceptanceByCreditNote.UseVisualStyleBackColor = true;
            chkDebitAcceptanceByCreditNote.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkLossOrTheftEventByAcquirer
            // 
            chkLossOrTheftEventByAcquirer.AutoSize = true;
            chkLossOrTheftEventByAcquirer.Enabled = false;
            chkLossOrTheftEventByAcquirer.Location = new System.Drawing.Point(657, 269);
            chkLossOrTheftEventByAcquirer.Name = "chkLossOrTheftEventByAcquirer";
            chkLossOrTheftEventByAcquirer.Size = new System.Drawing.Size(128, 17);
            chkLossOrTheftEventByAcquirer.TabIndex = 25;
            chkLossOrTheftEventByAcquirer.Text = "Registrar Perda/Furto";
            chkLossOrTheftEventByAcquirer.UseVisualStyleBackColor = true;
            chkLossOrTheftEventByAcquirer.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkCBSTransfer
            // 
            chkCBSTransfer.AutoSize = true;
            chkCBSTransfer.Enabled = false;
            chkCBSTransfer.Location = new System.Drawing.Point(657, 246);
            chkCBSTransfer.Name = "chkCBSTransfer";
            chkCBSTransfer.Size = new System.Drawing.Size(115, 17);
            chkCBSTransfer.TabIndex = 24;
            chkCBSTransfer.Text = "Transferência CBS";
            chkCBSTransfer.UseVisualStyleBackColor = true;
            chkCBSTransfer.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkDependentActivityCreditAppropriation
            // 
            chkDependentActivityCreditAppropriation.AutoSize = true;
            chkDependentActivityCreditAppropriation.Enabled = false;
            chkDependentActivityCreditAppropriation.Location = new System.Drawing.Point(657, 200);
            chkDependentActivityCreditAppropriation.Name = "chkDependentActivityCreditAppropriation";
            chkDependentActivityCreditAppropriation.Size = new System.Drawing.Size(247, 17);
            chkDependentActivityCreditAppropriation.TabIndex = 23;
            chkDependentActivityCreditAppropriation.Text = "Apropriação de crédito atividade do adquirente";
            chkDependentActivityCreditAppropriation.UseVisualStyleBackColor = true;
            chkDependentActivityCreditAppropriation.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkEffectivePayment
            // 
            chkEffectivePayment.AutoSize = true;
            chkEffectivePayment.Enabled = false;
            chkEffectivePayment.Location = new System.Drawing.Point(657, 85);
            chkEffectivePayment.Name = "chkEffectivePayment";
            chkEffectivePayment.Size = new System.Drawing.Size(115, 17);
            chkEffectivePayment.TabIndex = 19;
            chkEffectivePayment.Text = "Efetivo pagamento";
            chkEffectivePayment.UseVisualStyleBackColor = true;
            chkEffectivePayment.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkFuelCreditAppropriation
            // 
            chkFuelCreditAppropriation.AutoSize = true;
            chkFuelCreditAppropriation.Enabled = false;
            chkFuelCreditAppropriation.Location = new System.Drawing.Point(657, 177);
            chkFuelCreditAppropriation.Name = "chkFuelCreditAppropriation";
            chkFuelCreditAppropriation.Size = new System.Drawing.Size(211, 17);
            chkFuelCreditAppropriation.TabIndex = 20;
            chkFuelCreditAppropriation.Text = "Apropriação de Crédito de Combustível";
            chkFuelCreditAppropriation.UseVisualStyleBackColor = true;
            chkFuelCreditAppropriation.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkItemImmobilization
            // 
            chkItemImmobilization.AutoSize = true;
            chkItemImmobilization.Enabled = false;
            chkItemImmobilization.Location = new System.Drawing.Point(657, 154);
            chkItemImmobilization.Name = "chkItemImmobilization";
            chkItemImmobilization.Size = new System.Drawing.Size(122, 17);
            chkItemImmobilization.TabIndex = 21;
            chkItemImmobilization.Text = "Imobilização de Item";
            chkItemImmobilization.UseVisualStyleBackColor = true;
            chkItemImmobilization.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkPresumedCreditAppropriation
            // 
            chkPresumedCreditAppropriation.AutoSize = true;
            chkPresumedCreditAppropriation.Enabled = false;
            chkPresumedCreditAppropriation.Location = new System.Drawing.Point(657, 108);
            chkPresumedCreditAppropriation.Name = "chkPresumedCreditAppropriation";
            chkPresumedCreditAppropriation.Size = new System.Drawing.Size(179, 17);
            chkPresumedCreditAppropriation.TabIndex = 22;
            chkPresumedCreditAppropriation.Text = "Solicitação de crédito presumido";
            chkPresumedCreditAppropriation.UseVisualStyleBackColor = true;
            chkPresumedCreditAppropriation.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNonOccurrenceWithAdvancePayment
            // 
            chkNonOccurrenceWithAdvancePayment.AutoSize = true;
            chkNonOccurrenceWithAdvancePayment.Enabled = false;
            chkNonOccurrenceWithAdvancePayment.Location = new System.Drawing.Point(1012, 12);
            chkNonOccurrenceWithAdvancePayment.Name = "chkNonOccurrenceWithAdvancePayment";
            chkNonOccurrenceWithAdvancePayment.Size = new System.Drawing.Size(300, 17);
            chkNonOccurrenceWithAdvancePayment.TabIndex = 32;
            chkNonOccurrenceWithAdvancePayment.Text = "Fornecimento Não Realizado com Pagamento Antecipado";
            chkNonOccurrenceWithAdvancePayment.UseVisualStyleBackColor = true;
            chkNonOccurrenceWithAdvancePayment.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkGenericCancellationEvent
            // 
            chkGenericCancellationEvent.AutoSize = true;
            chkGenericCancellationEvent.Enabled = false;
            chkGenericCancellationEvent.Location = new System.Drawing.Point(1012, 34);
            chkGenericCancellationEvent.Name = "chkGenericCancellationEvent";
            chkGenericCancellationEvent.Size = new System.Drawing.Size(146, 17);
            chkGenericCancellationEvent.TabIndex = 33;
            chkGenericCancellationEvent.Text = "Cancelamento de Evento";
            toolTip1.SetToolTip(chkGenericCancellationEvent, "Cancelamento para eventos referente a Reforma Tributária");
            chkGenericCancellationEvent.UseVisualStyleBackColor = true;
            chkGenericCancellationEvent.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFeUpdateEstimatedDeliveryDate
            // 
            chkNFeUpdateEstimatedDeliveryDate.AutoSize = true;
            chkNFeUpdateEstimatedDeliveryDate.Enabled = false;
            chkNFeUpdateEstimatedDeliveryDate.Location = new System.Drawing.Point(1012, 56);
            chkNFeUpdateEstimatedDeliveryDate.Name = "chkNFeUpdateEstimatedDeliveryDate";
            chkNFeUpdateEstimatedDeliveryDate.Size = new System.Drawing.Size(236, 17);
            chkNFeUpdateEstimatedDeliveryDate.TabIndex = 34;
            chkNFeUpdateEstimatedDeliveryDate.Text = "Atualização da Data de Previsão de Entrega";
            chkNFeUpdateEstimatedDeliveryDate.UseVisualStyleBackColor = true;
            chkNFeUpdateEstimatedDeliveryDate.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // chkNFePaymentLink
            // 
            chkNFePaymentLink.AutoSize = true;
            chkNFePaymentLink.Enabled = false;
            chkNFePaymentLink.Location = new System.Drawing.Point(1012, 79);
            chkNFePaymentLink.Name = "chkNFePaymentLink";
            chkNFePaymentLink.Size = new System.Drawing.Size(177, 17);
            chkNFePaymentLink.TabIndex = 35;
            chkNFePaymentLink.Text = "Vinculação de Pagamento NF-e";
            chkNFePaymentLink.UseVisualStyleBackColor = true;
            chkNFePaymentLink.CheckStateChanged += new EventHandler(ValueChangedEvent);
            // 
            // SelectAvailableEventsDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1421, 455);
            Controls.Add(chkNFePaymentLink);
            Controls.Add(chkNFeUpdateEstimatedDeliveryDate);
            Controls.Add(chkGenericCancellationEvent);
            Controls.Add(chkNonOccurrenceWithAdvancePayment);
            Controls.Add(chkLossOrTheftEventBySupplier);
            Controls.Add(chkImportALCZFM);
            Controls.Add(chkIBSTransfer);
            Controls.Add(chkCBSTransferFisco);
            Controls.Add(chkIBSTransferFisco);
            Controls.Add(chkDebitAcceptanceByCreditNote);
            Controls.Add(chkLossOrTheftEventByAcquirer);
            Controls.Add(chkCBSTransfer);
            Controls.Add(chkDependentActivityCreditAppropriation);
            Controls.Add(chkEffectivePayment);
            Controls.Add(chkFuelCreditAppropriation);
            Controls.Add(chkItemImmobilization);
            Controls.Add(chkPresumedCreditAppropriation);
            Controls.Add(chkNFeCancelInsucess);
            Controls.Add(chkNFeInsucess);
            Controls.Add(chkNFeCancelFinancialConciliation);
            Controls.Add(chkNFeFinancialConciliation);
            Controls.Add(chkTransportPaymentAlteration);
            Controls.Add(chkCTeCancelServiceDeliveryInDisagreement);
            Controls.Add(chkCTeInsuccess);
            Controls.Add(chkCancelInsuccess);
            Controls.Add(chkTransportOperationConfirm);
            Controls.Add(chkCancelOfDeliveryReceipt);
            Controls.Add(chkDeliveryReceipt);
            Controls.Add(chkTransportPayment);
            Controls.Add(chkCancCheckout);
            Controls.Add(chkCheckout);
            Controls.Add(chkCancelamentoComprovanteEntrega);
            Controls.Add(chkComprovanteEntrega);
            Controls.Add(chkInclusaoDeDFe);
            Controls.Add(chkEPEC);
            Controls.Add(chkNFeAverbationForExport);
            Controls.Add(chkCTeServiceDeliveryInDisagreement);
            Controls.Add(btnCancel);
            Controls.Add(btnTriggerIntegration);
            Controls.Add(chkNFeResponseOfRequestOfExtensionSecondTime);
            Controls.Add(chkOperacaoNaoRealizada);
            Controls.Add(chkNFeCancelOfRequestOfExtensionSecondTime);
            Controls.Add(chkRegistroDoMultimodal);
            Controls.Add(chkDesconhecimentoDaOperacao);
            Controls.Add(chkNFeResponseOfCancelOfRequestOfExtensionSecondTime);
            Controls.Add(chkCienciaDaOperacao);
            Controls.Add(chkNFeCancelOfRequestOfExtensionFirstTime);
            Controls.Add(chkEncerramento);
            Controls.Add(chkNFeResponseOfCancelOfRequestOfExtensionFirstTime);
            Controls.Add(chkConfirmacaoDaOperacao);
            Controls.Add(chkNFeRequestOfExtensionSecondTime);
            Controls.Add(chkCancelamento);
            Controls.Add(chkNFeResponseOfRequestOfExtensionFirstTime);
            Controls.Add(chkInclusaoDoCondutor);
            Controls.Add(chkNFeRequestOfExtensionFirstTime);
            Controls.Add(chkCartaDeCorrecao);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "SelectAvailableEventsDialog";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Eventos disponíveis";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
