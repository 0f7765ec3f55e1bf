/*
 * Lets an operator enter the data of a recipient-side invoice event (event code, issuer CNPJ,
 * access key, sequence number, emission and receipt dates, authorization protocol, status code and
 * job) and hand it off for processing. The constructor resolves its services from a shared
 * factory, fills the event and job lookup tables, and runs DoOperation once so the error label and
 * Process button match the starting values. Every wired input change funnels into DoOperation,
 * which checks the fields in a fixed order and enables the button only when all pass. Clicking the
 * button disables the inputs and starts ProcessEvent on a background thread. GenerateRetEventXml
 * and BuildProcEvent read the same controls to produce the return XML and the signed event XML,
 * and CreateSpecificProcess registers a process record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using log4net ;
using JalvaTec.Util.Log ;
using JalvaTec.Services.Business.LogDocument ;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business ;
using JalvaTec.Util ;
using JalvaTec.eForms.VO ;
using JalvaTec.eForms.VO.Statistics ;
using JalvaTec.eForms.VO.Job ;
using System.Xml.Linq;
using System.Threading;
using JalvaTec.Services.Business.Process ;
using JalvaTec.Util.Validation ;
using JalvaTec.eForms.Mapper.EFormsObject.VO_Model;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class EventsToolControl : UserControl
    {
        /// <summary>
        /// The service fields below are resolved once in the constructor from the connector service
        /// factory and cast to their interfaces; a registration of the wrong type throws
        /// InvalidCastException when the control is created.
        /// </summary>
        ILogDocumentService _logDocumentService;
        JalvaTec.Services.Business.Process.IProcessService _processService;
        private eForms.Services.Business.Statistics.IStatisticsService _statisticsService;
        IDictionary<long, Services.Business.Tool.SimpleJobVO> _jobs = new Dictionary<long, JalvaTec.eForms.Services.Business.Tool.SimpleJobVO>();
        JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService _jobService;
        ILog _log;
        bool _notFoundDocuments;
        
        eForms.Services.Business.DocNumberFailure.IDocNumberFailureService _docFailureService;
        eForms.Services.Business.Events.IEventService _eventService;
        JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outputConnectionService;

        public EventsToolControl()
        {
            InitializeComponent();

            _logDocumentService = (ILogDocumentService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            _statisticsService = (eForms.Services.Business.Statistics.IStatisticsService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Statistics);
            _jobService = (JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _docFailureService = (eForms.Services.Business.DocNumberFailure.IDocNumberFailureService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);
            _eventService = (eForms.Services.Business.Events.IEventService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            _outputConnectionService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            _processService = (JalvaTec.Services.Business.Process.IProcessService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            _log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);

            // Both date pickers start at the current moment, replacing the designer values, so the
            // "not in the future" and "receipt not before emission" checks pass on the first
            // validation.
            cmbEmissionDate.Value = DateTime.Now;
            cmbDHRecbto.Value = DateTime.Now;
            // The sequence number starts at 1, the lowest value DoOperation accepts.
            txtSequentialNumber.Value = 1;

            // These two arrays are parallel: index n of eventCod pairs with index n of
            // eventDescription. A new code needs a description at the same index, plus matching
            // cases in GetEventEnumByTpEvent and in both XML builders' switches.
            string[] eventDescription = new string[]{
                "Confirmação da operação", "Ciência da operação", "Desconhecimento da operação", "Operação não realizada"};
            int[] eventCod = new int[]{210200, 210210, 210220, 210240};

            for (int n = 0; n < eventCod.Length; n++)
            {
                // Each row is (Cod, Event) in tbEvents column order; cmbEvent uses Cod as its
                // ValueMember, so its Value is the integer code.
                tbEvents.Rows.Add(new object[]{eventCod[n],eventDescription[n]});
            }
            
            // Preselects the first event code.
            cmbEvent.Value = 210200;

            //Jobs
            
            DataSet dtJobs = _jobService.FindAllEntryNFeJobs();
            // Job rows come from the first table of the service's DataSet, read through its ID and
            // NAME columns; a DBNull ID makes Convert.ToInt64 throw InvalidCastException.
            foreach (DataRow row in dtJobs.Tables[0].Rows)
            {
                long idJob = Convert.ToInt64(row["ID"]);
                string jobName = row["NAME"].ToString();
                tbJobs.Rows.Add(new object[] { idJob, jobName });
            }

            // A job is preselected only when at least one exists; with none, cmbJob stays empty
            // and DoOperation shows the job-selection message.
            if (dtJobs.Tables[0].Rows.Count > 0)
            {
                cmbJob.Value = Convert.ToInt64(dtJobs.Tables[0].Rows[0]["ID"]);
            }


            // Runs validation now so the button and label reflect the real state rather than the
            // designer defaults, which leave the button enabled.
            DoOperation();
        }

        /// <summary>
        /// Checks the inputs in order and stops at the first BusinessException, so only one message
        /// shows at a time. Success hides lbError and enables btnProcess; failure shows the message
        /// and disables the button. Before the checks it writes txtNProt back through OnlyNumerics,
        /// and the length check then runs on that rewritten text.
        /// </summary>
        void DoOperation()
        {
            try
            {
                //Protocolo
                txtNProt.Text = txtNProt.Text.OnlyNumerics();

                //EmissionDate
                DateTime emissionDate = ((DateTime)cmbEmissionDate.Value).Date;
                // Emission is compared at day precision because Date drops the time, while
                // DateTime.Now keeps it. Today's date is midnight and never later than now, so it
                // passes.
                if( emissionDate > DateTime.Now)
                    throw new eForms.VO.BusinessException("A data de emissão não pode ser superior à data atual");
                if( emissionDate.Year < 2006)
                    throw new eForms.VO.BusinessException("A data de emissão não pode ser inferior ao ano de 2006");

                //CNPJ
                if( txtCNPJ.Text.Trim().Length != 14)
                    throw new eForms.VO.BusinessException("O CNPJ do emitente deve conter 14 dígitos");
                // CNPJ and key checks count trimmed characters only; the KeyPress handler and, for
                // the CNPJ, the ValueChanged handler limit what those characters can be.
                if( txtKey.Text.Trim().Length != 44)
                    throw new eForms.VO.BusinessException("A chave deve conter 44 dígitos");

                string tmpStrNumber = txtSequentialNumber.Text.Trim();
                int seqNumber;
                // TryParse rejects empty or non-numeric text, and the range is 1 to 20 inclusive:
                // "0" and "21" fail, while "07" parses to 7 and passes.
                if( !int.TryParse(tmpStrNumber, out seqNumber) || seqNumber < 1 || seqNumber > 20)
                    throw new eForms.VO.BusinessException("O número sequencial deve estar entre 1 e 20");

                // The receipt keeps its time of day, so it is checked against the exact current
                // moment.
                DateTime dhRecbto = (DateTime)cmbDHRecbto.Value;
                if( dhRecbto >DateTime.Now)
                    throw new eForms.VO.BusinessException("A data e hora do recebimento não pode ser superior à data atual");

                // The receipt is compared with the emission date at midnight. With emission on day
                // D, a receipt at D 08:30 passes and one on the evening before D fails.
                if( dhRecbto < emissionDate )
                    throw new eForms.VO.BusinessException("A data e hora do recebimento não pode ser inferior à data de emissão");

                // The protocol must be exactly 15 characters after trimming and after the rewrite
                // at the top of this method.
                if( txtNProt.Text.Trim().Length != 15)
                    throw new eForms.VO.BusinessException("O número do protocolo de autorização deve conter 15 dígitos");

                // cmbJob text is empty when no job row is selected, for example when the service
                // returned no jobs.
                if (String.IsNullOrEmpty(cmbJob.Text))
                {
                    throw new eForms.VO.BusinessException("Selecione o Job");
                }

                // At least one of the four processing options must be checked.
                if (!(chkInsertMessageAndStatus.Checked || chkInsertStatistics.Checked || chkIntegrate.Checked || chkSendToCold.Checked))
                {
                    throw new eForms.VO.BusinessException("Deve-se marcar ao menos uma das opções de processamento");
                }

                // Reached only when every check above passed.
                lbError.Visible = false;
                btnProcess.Enabled = true;
            }
            catch (eForms.VO.BusinessException ex)
            {
                lbError.Text = ex.Message;
                lbError.Visible = true;
                btnProcess.Enabled = false;
            }
        }

        /// <summary>
        /// Shared handler that the designer wires to the text editors, both date pickers, the event
        /// combo and the four option checkboxes.
        /// </summary>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Disables the inputs before the worker starts so they cannot be edited while processing
        /// runs. IsBackground lets the application exit without waiting for this thread.
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            SetComponentsEnable(false);

            Thread th = new Thread(ProcessEvent) { IsBackground = true };
            th.Start();
        }

        /// <summary>
        /// Maps the event code to its event: 210200 gives NFeOperationConfirm, 210210
        /// NFeOperationKnowledge, 210220 NFeOperationUnknown, and 210240 NFeOperationNotConfirmed. Any
        /// other code gives Unknown.
        /// </summary>
        private eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum GetEventEnumByTpEvent(int tpEvent)
        {
            switch (tpEvent)
            {
                case 210200:
                    return eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm;
                case 210210:
                    return eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationKnowledge;
                case 210220:
                    return eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationUnknown;
                case 210240:
                    return eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationNotConfirmed;
                default:
                    return eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.Unknown;
            }
        }

        /// <summary>
        /// These signatures match SetComponentsEnable and a progress setter, the shape
        /// Control.Invoke needs when a worker thread updates the UI.
        /// </summary>
        private delegate void DelSetComponentsEnable(bool enable);
        private delegate void DelSetProgressBarValue(int value);

        /// <summary>
        /// Enables or disables the input group, the four option checkboxes, the Process button and
        /// the main explorer together, and switches the wait cursor. Re-enabling turns the button
        /// on without re-running DoOperation.
        /// </summary>
        private void SetComponentsEnable(bool enable)
        {
            groupInut.Enabled = enable;
            chkInsertMessageAndStatus.Enabled = enable;
            chkInsertStatistics.Enabled = enable;
            chkIntegrate.Enabled = enable;
            chkSendToCold.Enabled = enable;
            btnProcess.Enabled = enable;
            // Reaches the main form through the ConnectorMain singleton, so this control needs
            // that instance and its MainForm to exist.
            JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
            Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
        }

        /// <summary>
        /// Builds a process record, stores it through AddProcess and returns it. A positive
        /// processDataId points the record at stored data by id. For zero or a negative id, the
        /// document text and input file name are carried inline instead; for example, processDataId
        /// 0 with documentLegacy "&lt;a/&gt;" fills DocumentDeCompressed. Both optional strings
        /// default to empty.
        /// </summary>
        private JalvaTec.Services.Business.Process.NewProcessVO CreateSpecificProcess(JalvaTec.Services.Business.Processor.Core.ProcessorEnum kind, NewProcessStatus processStatus, int jobId, long logDocId, long processDataId, int connectionId, string documentLegacy = "", string fileName = "")
        {
            JalvaTec.Services.Business.Process.NewProcessVO _notifyProcess = new JalvaTec.Services.Business.Process.NewProcessVO();
            _notifyProcess.JobID = jobId;
            _notifyProcess.LogDocId = logDocId;
            _notifyProcess.ProcessorType = kind;
            _notifyProcess.Status = processStatus;
            _notifyProcess.ConnectionID = connectionId;
            if (processDataId > 0)
                _notifyProcess.ProcessDataID = processDataId;
            else
            {
                _notifyProcess.DocumentDeCompressed = documentLegacy;
                _notifyProcess.InputFileName = fileName;
            }
            _processService.AddProcess(_notifyProcess);
            return _notifyProcess;
        }

        /// <summary>
        /// Builds a return-of-event XML from the current control values and returns it after
        /// XDocument.Parse re-serializes it. xMotivo is looked up from the status code. For a code
        /// outside the four cases, descEvento stays null and string.Format writes it as empty,
        /// giving xEvento " registrada".
        /// </summary>
        private string GenerateRetEventXml()
        {
            //Data de emissão
            DateTime emissionDate = (DateTime)cmbEmissionDate.Value;

            //Data de recebimento
            DateTime dhRecbto = (DateTime)cmbDHRecbto.Value;

            //chave do documento
            //UF da chave do documento
            //CNPJ emitente

            //chNFE
            int tpEvento = System.Convert.ToInt32(cmbEvent.Value);
            // Pads to two digits (7 becomes "07"), but this method converts it back to an int for
            // nSeqEvento, so 7 is written as 7.
            string strSeqNumber = txtSequentialNumber.Value.ToString().PadLeft(2, '0');
            string chNFe = txtKey.Text;
            // Substring(0, 2) throws ArgumentOutOfRangeException when the key is shorter than two
            // characters.
            string UF = chNFe.Substring(0, 2);
            // PadLeft adds zeros only when the text is shorter than 14; a 12-character value gets
            // two leading zeros.
            string CNPJ = txtCNPJ.Text.PadLeft(14, '0');
            // DoOperation does not check txtCStat, so it must hold an integer here or
            // Convert.ToInt32 throws FormatException.
            int cStat = Convert.ToInt32(txtCStat.Text);
            // A 15-digit protocol fits in a long.
            long nProt = Convert.ToInt64(txtNProt.Text);
            string descEvento = null;
            string xMotivo = new eFormsMessages.NFeSendFactory().GetMessage(cStat);
            
            switch (tpEvento)
            {
                case 210200:
                    descEvento = "Confirmacao da operacao";
                    break;
                case 210210:
                    descEvento = "Ciencia da operacao";
                    break;
                case 210220:
                    descEvento = "Desconhecimento da operacao";
                    break;
                case 210240:
                    descEvento = "Operacao nao realizada";
                    break;
            }

            // The placeholders are {0}/{3} cStat, {1}/{4} xMotivo, {2}/{10} nProt, {5} key, {6}
            // code, {7} description, {8} sequence and {9} receipt time with its UTC offset (zzz,
            // as in -03:00). Values are inserted without escaping, so a '<' or '&' in xMotivo
            // makes XDocument.Parse throw XmlException.
            return XDocument.Parse(string.Format(@"<retEnvEvento versao=""1.00"" xmlns:nfe=""http://www.portalfiscal.inf.br/nfe"" xmlns:ds=""http://www.w3.org/2000/09/xmldsig#"">
	                        <idLote>1</idLote>
	                        <tpAmb>1</tpAmb>
	                        <verAplic>Oblato Enterprise</verAplic>
	                        <cOrgao>91</cOrgao>
	                        <cStat>{0}</cStat>
	                        <xMotivo>{1}</xMotivo>
	                        <retEvento versao=""1.00"">
		                            <infEvento Id=""ID{2}"">
			                            <tpAmb>1</tpAmb>
			                            <verAplic>Oblato Enterprise</verAplic>
			                            <cOrgao>42</cOrgao>
			                            <cStat>{3}</cStat>
			                            <xMotivo>{4}</xMotivo>
			                            <chNFe>{5}</chNFe>
			                            <tpEvento>{6}</tpEvento>
			                            <xEvento>{7} registrada</xEvento>
			                            <nSeqEvento>{8}</nSeqEvento>
			                            <dhRegEvento>{9}</dhRegEvento>
			                            <nProt>{10}</nProt>
		                            </infEvento>
	                            </retEvento>
                         </retEnvEvento>",
                cStat, xMotivo, //return cStat and xMotivo
                nProt, //Return nProt
                cStat, xMotivo,
                chNFe, //access key
                tpEvento,// enum event
                descEvento,
                Convert.ToInt32(strSeqNumber),
                dhRecbto.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                nProt
                )).ToString();
        }

        /// <summary>
        /// Fills the event template, signs it with HelperXml.SignXmlEventNFe using the job's
        /// CertName, and then splices in a retEvento block. The splice replaces the closing
        /// procEventoNFe tag with the block followed by a new closing tag, so it depends on the
        /// signed text containing that tag exactly. The result is parsed and re-serialized.
        /// </summary>
        private string BuildProcEvent(Services.Business.TorrelioJob.TorrelioEntryNFeJobVO nfeJob)
        {
            //Data de emissão
            DateTime emissionDate = (DateTime)cmbEmissionDate.Value;

            //Data de recebimento
            DateTime dhRecbto = (DateTime)cmbDHRecbto.Value;

            //chave do documento
            //UF da chave do documento
            //CNPJ emitente

            //chNFE
            int tpEvento = Convert.ToInt32(cmbEvent.Value);
            // Here the padded form matters because it goes into the Id attribute: code 210200, key
            // K and sequence 3 give "ID210200K03".
            string strSeqNumber = txtSequentialNumber.Value.ToString().PadLeft(2, '0');
            string chNFe = txtKey.Text;
            string UF = chNFe.Substring(0, 2);
            string CNPJ = txtCNPJ.Text.PadLeft(14, '0');
            int cStat = Convert.ToInt32(txtCStat.Text);
            long nProt = Convert.ToInt64(txtNProt.Text);
            string descEvento = null;
            string xMotivo = new eFormsMessages.NFeSendFactory().GetMessage(cStat);

            switch (tpEvento)
            {
                case 210200:
                    descEvento = "Confirmacao da operacao";
                    break;
                case 210210:
                    descEvento = "Ciencia da operacao";
                    break;
                case 210220:
                    descEvento = "Desconhecimento da operacao";
                    break;
                case 210240:
                    descEvento = "Operacao nao realizada";
                    break;
            }

            // dhEvento takes the emission picker value with its time of day, not the midnight
            // value DoOperation validates. The retEvento block reuses the status, protocol and
            // receipt-time fields in the same way as GenerateRetEventXml.
            return XDocument.Parse(JalvaTec.Services.Util.HelperXml.SignXmlEventNFe(string.Format(
                        @"<procEventoNFe xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""1.00"">
	                            <evento xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""1.00"">
		                            <infEvento Id=""ID{0}{1}{2}"">
			                            <cOrgao>91</cOrgao>
			                            <tpAmb>1</tpAmb>
			                            <CNPJ>{3}</CNPJ>
			                            <chNFe>{4}</chNFe>
			                            <dhEvento>{5}</dhEvento>
			                            <tpEvento>{6}</tpEvento>
			                            <nSeqEvento>{7}</nSeqEvento>
			                            <verEvento>1.00</verEvento>
			                            <detEvento versao=""1.00"">
				                            <descEvento>{8}</descEvento>
			                            </detEvento>
		                            </infEvento>
	                            </evento>
                            </procEventoNFe>",
                tpEvento, chNFe, strSeqNumber,//to event id
                CNPJ,
                chNFe,
                emissionDate.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                tpEvento,
                Convert.ToInt32(strSeqNumber),
                descEvento),
                nfeJob.CertName,
                false
                )
                .Replace("</procEventoNFe>",
                string.Format(@"<retEvento versao=""1.00"">
		                            <infEvento Id=""ID{0}"">
			                            <tpAmb>1</tpAmb>
			                            <verAplic>Oblato Enterprise</verAplic>
			                            <cOrgao>42</cOrgao>
			                            <cStat>{1}</cStat>
			                            <xMotivo>{2}</xMotivo>
			                            <chNFe>{3}</chNFe>
			                            <tpEvento>{4}</tpEvento>
			                            <xEvento>{5} registrada</xEvento>
			                            <nSeqEvento>{6}</nSeqEvento>
			                            <dhRegEvento>{7}</dhRegEvento>
			                            <nProt>{8}</nProt>
		                            </infEvento>
	                            </retEvento>
                            </procEventoNFe>",
                nProt, cStat, xMotivo, chNFe, tpEvento, descEvento, Convert.ToInt32(strSeqNumber),
                dhRecbto.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                nProt)
            )).ToString();
        }

        //Campo CNPJ
        //Somente alfanumericos serão aceitos.
        private void txtCnpj_DocumentKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Shared by txtCNPJ and txtKey. Control keys such as Backspace pass through, and any
            // other key that is not a letter or digit is swallowed by setting Handled. Pasted text
            // does not go through KeyPress.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            if (!char.IsLetterOrDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes non-letter, non-digit characters that reached the CNPJ by other means, such as
        /// pasting; "12.345" becomes "12345". The caret is moved to the end, and validation runs
        /// afterwards.
        /// </summary>
        private void txtCnpj_ValueChanged(object sender, EventArgs e)
        {
            //Remove os caracteres especiais inseridos via teclado.
            string institution = this.txtCNPJ.Text;
            string result = new string(institution.Where(Char.IsLetterOrDigit).ToArray());

            // Text is rewritten only when something was stripped. The rewrite raises ValueChanged
            // again, and that second pass finds nothing to strip, which ends the recursion.
            if (institution != result)
            {
                this.txtCNPJ.Text = result;
                this.txtCNPJ.SelectionStart = result.Length;
            }

            DoOperation();
        }
        //End Campo CNPJ

        #region Código gerado pelo Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {

            // Disposes the designer's component container only on an explicit Dispose call, not
            // during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// groupInut holds the data inputs that SetComponentsEnable turns off as one block during
        /// processing.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox groupInut;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbDHRecbto;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cmbEmissionDate;
        private Infragistics.Win.Misc.UltraLabel lbNProt;
        private Infragistics.Win.Misc.UltraLabel lbEmissionDate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel lbDHRecbto;
        private Infragistics.Win.Misc.UltraLabel lbKey;
        private Infragistics.Win.Misc.UltraLabel lbError;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInsertStatistics;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInsertMessageAndStatus;
        private Infragistics.Win.Misc.UltraButton btnProcess;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIntegrate;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        /// <summary>
        /// ds holds tbJobs and tbEvents, the tables the constructor fills and the two combos bind
        /// to.
        /// </summary>
        private System.Data.DataSet ds;
        private System.Data.DataTable tbJobs;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbNFe;
        private Infragistics.Win.Misc.UltraLabel lblDocumentKind;
        private Infragistics.Win.Misc.UltraLabel lbNumber;
        /// <summary>
        /// cmbEvent binds to tbEvents with Cod as its value, and the XML builders read that value
        /// as the event code.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEvent;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Data.DataTable tbEvents;
        private System.Data.DataColumn Cod;
        private System.Data.DataColumn Event;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKey;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        /// <summary>
        /// cmbJob binds to tbJobs with Id as its value and Name as its displayed text.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbJob;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCNPJ;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNProt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSequentialNumber;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCStat;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSendToCold;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbJobs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbEvents", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cod");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Event");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            this.groupInut = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtSequentialNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCStat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNProt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCNPJ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbJob = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ds = new System.Data.DataSet();
            this.tbJobs = new System.Data.DataTable();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.tbEvents = new System.Data.DataTable();
            this.Cod = new System.Data.DataColumn();
            this.Event = new System.Data.DataColumn();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbEvent = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbNFe = new System.Windows.Forms.RadioButton();
            this.lblDocumentKind = new Infragistics.Win.Misc.UltraLabel();
            this.cmbDHRecbto = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.cmbEmissionDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.lbNProt = new Infragistics.Win.Misc.UltraLabel();
            this.lbEmissionDate = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lbDHRecbto = new Infragistics.Win.Misc.UltraLabel();
            this.lbNumber = new Infragistics.Win.Misc.UltraLabel();
            this.lbKey = new Infragistics.Win.Misc.UltraLabel();
            this.lbError = new Infragistics.Win.Misc.UltraLabel();
            this.chkInsertStatistics = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkInsertMessageAndStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnProcess = new Infragistics.Win.Misc.UltraButton();
            this.chkIntegrate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.chkSendToCold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.groupInut)).BeginInit();
            this.groupInut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSequentialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCStat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNProt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCNPJ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEvent)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDHRecbto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertMessageAndStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendToCold)).BeginInit();
            this.SuspendLayout();
            // 
            // groupInut
            // 
            this.groupInut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupInut.Controls.Add(this.txtSequentialNumber);
            this.groupInut.Controls.Add(this.txtCStat);
            this.groupInut.Controls.Add(this.txtNProt);
            this.groupInut.Controls.Add(this.txtCNPJ);
            this.groupInut.Controls.Add(this.cmbJob);
            this.groupInut.Controls.Add(this.ultraLabel4);
            this.groupInut.Controls.Add(this.ultraLabel3);
            this.groupInut.Controls.Add(this.txtKey);
            this.groupInut.Controls.Add(this.cmbEvent);
            this.groupInut.Controls.Add(this.ultraLabel2);
            this.groupInut.Controls.Add(this.panel1);
            this.groupInut.Controls.Add(this.lblDocumentKind);
            this.groupInut.Controls.Add(this.cmbDHRecbto);
            this.groupInut.Controls.Add(this.cmbEmissionDate);
            this.groupInut.Controls.Add(this.lbNProt);
            this.groupInut.Controls.Add(this.lbEmissionDate);
            this.groupInut.Controls.Add(this.ultraLabel1);
            this.groupInut.Controls.Add(this.lbDHRecbto);
            this.groupInut.Controls.Add(this.lbNumber);
            this.groupInut.Controls.Add(this.lbKey);
            this.groupInut.Location = new System.Drawing.Point(3, 3);
            this.groupInut.Name = "groupInut";
            this.groupInut.Size = new System.Drawing.Size(758, 310);
            this.groupInut.TabIndex = 1;
            this.groupInut.Text = "Insira os valores do evento";
            // 
            // txtSequentialNumber
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtSequentialNumber.Appearance = appearance1;
            this.txtSequentialNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtSequentialNumber.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSequentialNumber.Location = new System.Drawing.Point(162, 159);
            this.txtSequentialNumber.MaxLength = 2;
            this.txtSequentialNumber.Name = "txtSequentialNumber";
            this.txtSequentialNumber.Size = new System.Drawing.Size(48, 21);
            this.txtSequentialNumber.TabIndex = 6;
            this.txtSequentialNumber.Text = "1";
            this.txtSequentialNumber.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCStat
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCStat.Appearance = appearance2;
            this.txtCStat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCStat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCStat.Location = new System.Drawing.Point(162, 240);
            this.txtCStat.MaxLength = 3;
            this.txtCStat.Name = "txtCStat";
            this.txtCStat.Size = new System.Drawing.Size(48, 21);
            this.txtCStat.TabIndex = 10;
            this.txtCStat.Text = "135";
            this.txtCStat.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtNProt
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNProt.Appearance = appearance3;
            this.txtNProt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNProt.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNProt.Location = new System.Drawing.Point(162, 213);
            this.txtNProt.MaxLength = 15;
            this.txtNProt.Name = "txtNProt";
            this.txtNProt.Size = new System.Drawing.Size(134, 21);
            this.txtNProt.TabIndex = 9;
            this.txtNProt.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtCNPJ
            // 
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCNPJ.Appearance = appearance4;
            this.txtCNPJ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCNPJ.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCNPJ.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCNPJ.Location = new System.Drawing.Point(162, 77);
            this.txtCNPJ.MaxLength = 14;
            this.txtCNPJ.Name = "txtCNPJ";
            this.txtCNPJ.Size = new System.Drawing.Size(134, 21);
            this.txtCNPJ.TabIndex = 3;
            this.txtCNPJ.ValueChanged += new System.EventHandler(this.txtCnpj_ValueChanged);
            this.txtCNPJ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCnpj_DocumentKey_KeyPress);
            // 
            // cmbJob
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbJob.Appearance = appearance5;
            this.cmbJob.CheckedListSettings.CheckStateMember = "";
            this.cmbJob.DataMember = "tbJobs";
            this.cmbJob.DataSource = this.ds;
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbJob.DisplayLayout.Appearance = appearance6;
            this.cmbJob.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 52;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 209;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbJob.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbJob.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbJob.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbJob.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbJob.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.cmbJob.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbJob.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.cmbJob.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbJob.DisplayLayout.MaxRowScrollRegions = 1;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbJob.DisplayLayout.Override.ActiveCellAppearance = appearance10;
            appearance11.BackColor = System.Drawing.SystemColors.Highlight;
            appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbJob.DisplayLayout.Override.ActiveRowAppearance = appearance11;
            this.cmbJob.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbJob.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.cmbJob.DisplayLayout.Override.CardAreaAppearance = appearance12;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbJob.DisplayLayout.Override.CellAppearance = appearance13;
            this.cmbJob.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbJob.DisplayLayout.Override.CellPadding = 0;
            appearance14.BackColor = System.Drawing.SystemColors.Control;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbJob.DisplayLayout.Override.GroupByRowAppearance = appearance14;
            appearance15.TextHAlignAsString = "Left";
            this.cmbJob.DisplayLayout.Override.HeaderAppearance = appearance15;
            this.cmbJob.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmbJob.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            this.cmbJob.DisplayLayout.Override.RowAppearance = appearance16;
            this.cmbJob.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbJob.DisplayLayout.Override.TemplateAddRowAppearance = appearance17;
            this.cmbJob.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbJob.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbJob.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbJob.DisplayMember = "Name";
            this.cmbJob.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbJob.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbJob.Location = new System.Drawing.Point(162, 267);
            this.cmbJob.Name = "cmbJob";
            this.cmbJob.Size = new System.Drawing.Size(280, 22);
            this.cmbJob.TabIndex = 11;
            this.cmbJob.ValueMember = "Id";
            // 
            // ds
            // 
            this.ds.DataSetName = "ds";
            this.ds.Tables.AddRange(new System.Data.DataTable[] {
            this.tbJobs,
            this.tbEvents});
            // 
            // tbJobs
            // 
            this.tbJobs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn12,
            this.dataColumn13});
            this.tbJobs.TableName = "tbJobs";
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Id";
            this.dataColumn12.ColumnName = "Id";
            this.dataColumn12.DataType = typeof(long);
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "Nome";
            this.dataColumn13.ColumnName = "Name";
            // 
            // tbEvents
            // 
            this.tbEvents.Columns.AddRange(new System.Data.DataColumn[] {
            this.Cod,
            this.Event});
            this.tbEvents.TableName = "tbEvents";
            // 
            // Cod
            // 
            this.Cod.Caption = "Código";
            this.Cod.ColumnName = "Cod";
            this.Cod.DataType = typeof(int);
            // 
            // Event
            // 
            this.Event.Caption = "Evento";
            this.Event.ColumnName = "Event";
            // 
            // ultraLabel4
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel4.Appearance = appearance18;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel4.Location = new System.Drawing.Point(16, 272);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(26, 14);
            this.ultraLabel4.TabIndex = 117;
            this.ultraLabel4.Text = "Job:";
            // 
            // ultraLabel3
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel3.Appearance = appearance19;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel3.Location = new System.Drawing.Point(16, 244);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel3.TabIndex = 115;
            this.ultraLabel3.Text = "Cstat";
            // 
            // txtKey
            // 
            appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtKey.Appearance = appearance20;
            this.txtKey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtKey.Location = new System.Drawing.Point(162, 104);
            this.txtKey.MaxLength = 44;
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(280, 21);
            this.txtKey.TabIndex = 4;
            this.txtKey.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCnpj_DocumentKey_KeyPress);
            // 
            // cmbEvent
            // 
            appearance21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEvent.Appearance = appearance21;
            this.cmbEvent.CheckedListSettings.CheckStateMember = "";
            this.cmbEvent.DataMember = "tbEvents";
            this.cmbEvent.DataSource = this.ds;
            appearance22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance22.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEvent.DisplayLayout.Appearance = appearance22;
            this.cmbEvent.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 99;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 162;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmbEvent.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbEvent.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEvent.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance23.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEvent.DisplayLayout.GroupByBox.Appearance = appearance23;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEvent.DisplayLayout.GroupByBox.BandLabelAppearance = appearance24;
            this.cmbEvent.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance25.BackColor2 = System.Drawing.SystemColors.Control;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance25.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbEvent.DisplayLayout.GroupByBox.PromptAppearance = appearance25;
            this.cmbEvent.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbEvent.DisplayLayout.MaxRowScrollRegions = 1;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbEvent.DisplayLayout.Override.ActiveCellAppearance = appearance26;
            appearance27.BackColor = System.Drawing.SystemColors.Highlight;
            appearance27.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbEvent.DisplayLayout.Override.ActiveRowAppearance = appearance27;
            this.cmbEvent.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbEvent.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            this.cmbEvent.DisplayLayout.Override.CardAreaAppearance = appearance28;
            appearance29.BorderColor = System.Drawing.Color.Silver;
            appearance29.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbEvent.DisplayLayout.Override.CellAppearance = appearance29;
            this.cmbEvent.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbEvent.DisplayLayout.Override.CellPadding = 0;
            appearance30.BackColor = System.Drawing.SystemColors.Control;
            appearance30.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance30.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance30.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbEvent.DisplayLayout.Override.GroupByRowAppearance = appearance30;
            appearance31.TextHAlignAsString = "Left";
            this.cmbEvent.DisplayLayout.Override.HeaderAppearance = appearance31;
            this.cmbEvent.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmbEvent.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            this.cmbEvent.DisplayLayout.Override.RowAppearance = appearance32;
            this.cmbEvent.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance33.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbEvent.DisplayLayout.Override.TemplateAddRowAppearance = appearance33;
            this.cmbEvent.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbEvent.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbEvent.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbEvent.DisplayMember = "Event";
            this.cmbEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbEvent.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEvent.Location = new System.Drawing.Point(162, 131);
            this.cmbEvent.Name = "cmbEvent";
            this.cmbEvent.Size = new System.Drawing.Size(280, 22);
            this.cmbEvent.TabIndex = 5;
            this.cmbEvent.ValueMember = "Cod";
            this.cmbEvent.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel2
            // 
            appearance34.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel2.Appearance = appearance34;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel2.Location = new System.Drawing.Point(16, 136);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(43, 14);
            this.ultraLabel2.TabIndex = 113;
            this.ultraLabel2.Text = "Evento:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbNFe);
            this.panel1.Location = new System.Drawing.Point(162, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(99, 23);
            this.panel1.TabIndex = 108;
            // 
            // rbNFe
            // 
            this.rbNFe.AutoSize = true;
            this.rbNFe.Checked = true;
            this.rbNFe.Location = new System.Drawing.Point(3, 4);
            this.rbNFe.Name = "rbNFe";
            this.rbNFe.Size = new System.Drawing.Size(45, 17);
            this.rbNFe.TabIndex = 104;
            this.rbNFe.TabStop = true;
            this.rbNFe.Text = "NFe";
            this.rbNFe.UseVisualStyleBackColor = true;
            // 
            // lblDocumentKind
            // 
            appearance35.BackColor = System.Drawing.Color.Transparent;
            this.lblDocumentKind.Appearance = appearance35;
            this.lblDocumentKind.AutoSize = true;
            this.lblDocumentKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDocumentKind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDocumentKind.Location = new System.Drawing.Point(16, 28);
            this.lblDocumentKind.Name = "lblDocumentKind";
            this.lblDocumentKind.Size = new System.Drawing.Size(104, 14);
            this.lblDocumentKind.TabIndex = 107;
            this.lblDocumentKind.Text = "Tipo de documento:";
            // 
            // cmbDHRecbto
            // 
            this.cmbDHRecbto.AllowNull = false;
            appearance36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbDHRecbto.Appearance = appearance36;
            this.cmbDHRecbto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbDHRecbto.CalendarLook = this.ultraCalendarLook1;
            this.cmbDHRecbto.DateButtons.Add(dateButton1);
            this.cmbDHRecbto.Format = "dd/MM/yyyy HH:mm:ss";
            this.cmbDHRecbto.Location = new System.Drawing.Point(162, 186);
            this.cmbDHRecbto.Name = "cmbDHRecbto";
            this.cmbDHRecbto.NonAutoSizeHeight = 21;
            this.cmbDHRecbto.Size = new System.Drawing.Size(134, 21);
            this.cmbDHRecbto.TabIndex = 8;
            this.cmbDHRecbto.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbDHRecbto.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
            // 
            // cmbEmissionDate
            // 
            this.cmbEmissionDate.AllowNull = false;
            appearance39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEmissionDate.Appearance = appearance39;
            this.cmbEmissionDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cmbEmissionDate.CalendarLook = this.ultraCalendarLook1;
            this.cmbEmissionDate.DateButtons.Add(dateButton2);
            this.cmbEmissionDate.Format = "dd/MM/yyyy";
            this.cmbEmissionDate.Location = new System.Drawing.Point(162, 50);
            this.cmbEmissionDate.Name = "cmbEmissionDate";
            this.cmbEmissionDate.NonAutoSizeHeight = 21;
            this.cmbEmissionDate.Size = new System.Drawing.Size(93, 21);
            this.cmbEmissionDate.TabIndex = 2;
            this.cmbEmissionDate.Value = new System.DateTime(2008, 7, 23, 0, 0, 0, 0);
            this.cmbEmissionDate.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // lbNProt
            // 
            appearance40.BackColor = System.Drawing.Color.Transparent;
            this.lbNProt.Appearance = appearance40;
            this.lbNProt.AutoSize = true;
            this.lbNProt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNProt.Location = new System.Drawing.Point(16, 217);
            this.lbNProt.Name = "lbNProt";
            this.lbNProt.Size = new System.Drawing.Size(132, 14);
            this.lbNProt.TabIndex = 96;
            this.lbNProt.Text = "Protocolo de autorização:";
            // 
            // lbEmissionDate
            // 
            appearance41.BackColor = System.Drawing.Color.Transparent;
            this.lbEmissionDate.Appearance = appearance41;
            this.lbEmissionDate.AutoSize = true;
            this.lbEmissionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbEmissionDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbEmissionDate.Location = new System.Drawing.Point(16, 53);
            this.lbEmissionDate.Name = "lbEmissionDate";
            this.lbEmissionDate.Size = new System.Drawing.Size(92, 14);
            this.lbEmissionDate.TabIndex = 94;
            this.lbEmissionDate.Text = "Data de emissão:";
            // 
            // ultraLabel1
            // 
            appearance42.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance42;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 81);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(99, 14);
            this.ultraLabel1.TabIndex = 92;
            this.ultraLabel1.Text = "CNPJ do emitente:";
            // 
            // lbDHRecbto
            // 
            appearance43.BackColor = System.Drawing.Color.Transparent;
            this.lbDHRecbto.Appearance = appearance43;
            this.lbDHRecbto.AutoSize = true;
            this.lbDHRecbto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbDHRecbto.Location = new System.Drawing.Point(16, 189);
            this.lbDHRecbto.Name = "lbDHRecbto";
            this.lbDHRecbto.Size = new System.Drawing.Size(147, 14);
            this.lbDHRecbto.TabIndex = 89;
            this.lbDHRecbto.Text = "Data e hora do recebimento:";
            // 
            // lbNumber
            // 
            appearance44.BackColor = System.Drawing.Color.Transparent;
            this.lbNumber.Appearance = appearance44;
            this.lbNumber.AutoSize = true;
            this.lbNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNumber.Location = new System.Drawing.Point(16, 163);
            this.lbNumber.Name = "lbNumber";
            this.lbNumber.Size = new System.Drawing.Size(105, 14);
            this.lbNumber.TabIndex = 88;
            this.lbNumber.Text = "Número sequencial:";
            // 
            // lbKey
            // 
            appearance45.BackColor = System.Drawing.Color.Transparent;
            this.lbKey.Appearance = appearance45;
            this.lbKey.AutoSize = true;
            this.lbKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbKey.Location = new System.Drawing.Point(16, 108);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(115, 14);
            this.lbKey.TabIndex = 85;
            this.lbKey.Text = "Chave do documento:";
            // 
            // lbError
            // 
            appearance46.FontData.BoldAsString = "False";
            appearance46.ForeColor = System.Drawing.Color.Red;
            this.lbError.Appearance = appearance46;
            this.lbError.AutoSize = true;
            this.lbError.Location = new System.Drawing.Point(100, 350);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(100, 14);
            this.lbError.TabIndex = 107;
            this.lbError.Text = "Erros encontrados:";
            this.lbError.Visible = false;
            // 
            // chkInsertStatistics
            // 
            this.chkInsertStatistics.Checked = true;
            this.chkInsertStatistics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInsertStatistics.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInsertStatistics.Location = new System.Drawing.Point(253, 319);
            this.chkInsertStatistics.Name = "chkInsertStatistics";
            this.chkInsertStatistics.Size = new System.Drawing.Size(111, 20);
            this.chkInsertStatistics.TabIndex = 103;
            this.chkInsertStatistics.Text = "Inserir estatística";
            this.chkInsertStatistics.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // chkInsertMessageAndStatus
            // 
            this.chkInsertMessageAndStatus.Checked = true;
            this.chkInsertMessageAndStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInsertMessageAndStatus.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInsertMessageAndStatus.Location = new System.Drawing.Point(19, 319);
            this.chkInsertMessageAndStatus.Name = "chkInsertMessageAndStatus";
            this.chkInsertMessageAndStatus.Size = new System.Drawing.Size(239, 20);
            this.chkInsertMessageAndStatus.TabIndex = 102;
            this.chkInsertMessageAndStatus.Text = "Inserir mensagem e status (e-Monitor)";
            this.chkInsertMessageAndStatus.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(19, 345);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.TabIndex = 20;
            this.btnProcess.Text = "Processar";
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // chkIntegrate
            // 
            this.chkIntegrate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIntegrate.Location = new System.Drawing.Point(382, 319);
            this.chkIntegrate.Name = "chkIntegrate";
            this.chkIntegrate.Size = new System.Drawing.Size(122, 20);
            this.chkIntegrate.TabIndex = 104;
            this.chkIntegrate.Text = "Integrar com ERP";
            this.chkIntegrate.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Arquivos texto  (*.txt)|*.txt";
            this.openFileDialog.Title = "Selecionar arquivo de registro de inutilizações";
            // 
            // chkSendToCold
            // 
            this.chkSendToCold.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendToCold.Location = new System.Drawing.Point(510, 319);
            this.chkSendToCold.Name = "chkSendToCold";
            this.chkSendToCold.Size = new System.Drawing.Size(149, 20);
            this.chkSendToCold.TabIndex = 108;
            this.chkSendToCold.Text = "Enviar para o COLD";
            this.chkSendToCold.CheckedChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // EventsToolControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSendToCold);
            this.Controls.Add(this.lbError);
            this.Controls.Add(this.chkInsertStatistics);
            this.Controls.Add(this.chkInsertMessageAndStatus);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.chkIntegrate);
            this.Controls.Add(this.groupInut);
            this.Name = "EventsToolControl";
            this.Size = new System.Drawing.Size(764, 429);
            ((System.ComponentModel.ISupportInitialize)(this.groupInut)).EndInit();
            this.groupInut.ResumeLayout(false);
            this.groupInut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSequentialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCStat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNProt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCNPJ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEvent)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDHRecbto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmissionDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsertMessageAndStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendToCold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
