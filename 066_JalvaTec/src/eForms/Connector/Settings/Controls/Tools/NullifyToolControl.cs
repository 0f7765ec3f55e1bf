/*
 * Collects the data for nullifying a range of document numbers, either typed in by hand or read
 * from a semicolon-separated text file. Every input change runs DoOperation, which enables the
 * fields for the chosen mode, checks the inputs and turns btnProcess on only when every check
 * passes. In file mode the user picks a file with btnSearchFile and must run btnValidateFile,
 * which sets _fileValidated, before processing is allowed. btnProcess starts a background thread
 * running NullifyDocuments. That method calls ProcessNullifyForNumber for each number and, when
 * integration is checked, builds a retInutNFe XML and sends it through ERPManager, reusing job
 * lookups cached in _jobs.
 */
using Infragistics.Win;
using log4net;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinSchedule;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class NullifyToolControl : UserControl
    {
        /// <summary>
        /// Set only by a successful btnValidateFile_Click and cleared when a new file is picked or
        /// validation fails; DoOperation refuses file mode while it is false.
        /// </summary>
        private bool _fileValidated;
        private ILogDocumentService _logDocumentService;
        private IProcessService _processService;
        private IProcessorManagerService _processorManagerService;
        private IStatisticsService _statisticsService;
        private ITorrelioJobService _jobService;

        /// <summary>
        /// Caches SimpleJobVO by job id for the lifetime of the control, so GetSimpleJob is called
        /// once per id across all lines and all runs.
        /// </summary>
        private IDictionary<long, SimpleJobVO> _jobs = new Dictionary<long, SimpleJobVO>();

        private ILog _log;

        public NullifyToolControl()
        {
            InitializeComponent();

            // Each service is resolved once at construction; a cast throws InvalidCastException if
            // the factory returns an object of another type.
            _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            _processorManagerService = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);
            _statisticsService = (IStatisticsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Statistics);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            _docFailureService = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);

            _log = LogFactory.Instance.GetLogger(LogFactory.NullifyLog);

            // Replaces the fixed date set in InitializeComponent, so both date pickers start at
            // the current moment and pass the "not after now" checks.
            cmbEmissionDate.Value = DateTime.Now;
            cmbDHRecbto.Value = DateTime.Now;

            // Parallel arrays: row i of tbStates pairs ufs[i] with states[i], and cmbState shows
            // the name while its Value is the number. The loop runs to ufs.Length, so both arrays
            // must keep the same length and order.
            string[] states = new string[] { "Rondônia", "Acre", "Amazonas", "Roraima", "Pará", "Amapá", "Tocantins", "Maranhão", "Piauí", "Ceará", "Rio Grande do Norte", "Paraíba", "Pernambuco", "Alagoas", "Sergipe", "Bahia", "Minas Gerais", "Espírito Santo", "Rio de Janeiro", "São Paulo", "Paraná", "Santa Catarina", "Rio Grande do Sul", "Mato Grosso do Sul", "Mato Grosso", "Goiás", "Distrito Federal" };
            int[] ufs = new int[] { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };
            for (int i = 0; i < ufs.Length; i++)
            {
                tbStates.Rows.Add(new object[] { ufs[i], states[i] });
            }

            // Runs the checks once so the initial state matches the defaults: manual mode with an
            // empty CNPJ fails the 14-character check, which shows that message and leaves
            // btnProcess disabled.
            DoOperation();
        }

        /// <summary>
        /// Applies the mode to the controls, then runs the checks in order and stops at the first
        /// failure. The thrown BusinessException carries the message that is shown in lbError.
        /// </summary>
        private void DoOperation()
        {
            lbSelectFile.Enabled = rbFileInsert.Checked;
            txtFilePath.Enabled = rbFileInsert.Checked;
            btnSearchFile.Enabled = rbFileInsert.Checked;
            // Turned off first and turned back on below only in file mode once a path is present,
            // so the button is usable even before the other file-mode checks pass.
            btnValidateFile.Enabled = false;

            lbEmissionDate.Enabled = rbManualInsert.Checked;
            cmbEmissionDate.Enabled = rbManualInsert.Checked;
            lbSerie.Enabled = rbManualInsert.Checked;
            txtSerie.Enabled = rbManualInsert.Checked;
            lbNumber.Enabled = rbManualInsert.Checked;
            txtStartNumber.Enabled = rbManualInsert.Checked;
            lbNumberTo.Enabled = rbManualInsert.Checked;
            txtEndNumber.Enabled = rbManualInsert.Checked;
            lbDHRecbto.Enabled = rbManualInsert.Checked;
            cmbDHRecbto.Enabled = rbManualInsert.Checked;
            lbNProt.Enabled = rbManualInsert.Checked;
            txtNProt.Enabled = rbManualInsert.Checked;

            #region VALIDAÇÕES

            try
            {
                if (rbManualInsert.Checked)
                {
                    // Uses .Date so the time part is dropped; today's date passes the "after now"
                    // check whatever the time of day.
                    DateTime emissionDate = ((DateTime)(cmbEmissionDate.Value)).Date;
                    if (emissionDate > DateTime.Now)
                    {
                        throw new BusinessException("A data de emissão não pode ser superior à data atual");
                    }
                    else if (emissionDate.Year < 2006)
                    {
                        // The emission year must be 2006 or later, so 31/12/2005 is rejected and
                        // 01/01/2006 is accepted.
                        throw new BusinessException("A data de emissão não pode ser inferior ao ano de 2006");
                    }

                    // Compares the trimmed text length, so any 14 letters or digits pass here;
                    // txtCnpj_ValueChanged has already removed any other characters.
                    if (txtCNPJ.Text.Trim().Length != 14)
                    {
                        throw new BusinessException("O CNPJ do emitente deve conter 14 dígitos");
                    }

                    if (txtSerie.Text.Trim().Length != 3)
                    {
                        throw new BusinessException("A série deve conter 3 dígitos");
                    }

                    string number = txtStartNumber.Text.Trim();
                    string number2 = txtEndNumber.Text.Trim();

                    if (number.Length < 1)
                    {
                        throw new BusinessException("A numeração inicial deve conter de 1 a 9 dígitos");
                    }

                    if (number2.Length < 1)
                    {
                        throw new BusinessException("A numeração final deve conter de 1 a 9 dígitos");
                    }

                    // Both texts are non-empty here, and the editor mask allows at most nine
                    // digits, so the values stay below int.MaxValue.
                    int n1 = int.Parse(number);
                    int n2 = int.Parse(number2);

                    if (n2 < n1)
                    {
                        throw new BusinessException("A numeração final não pode ser menor que a inicial");
                    }

                    // The limit is on the difference, not on the count: 1 to 20001 (20001 numbers)
                    // is accepted and 1 to 20002 is rejected.
                    if ((n2 - n1) > 20000)
                    {
                        throw new BusinessException("A diferença entre a numeração inicial e final não pode ser maior que 20000");
                    }

                    if (string.IsNullOrEmpty(cmbState.Text))
                    {
                        throw new BusinessException("O campo estado deve ser preenchido");
                    }

                    DateTime dhRecbto = (DateTime)cmbDHRecbto.Value;
                    if (dhRecbto > DateTime.Now)
                    {
                        throw new BusinessException("A data e hora do recebimento não pode ser superior à data atual");
                    }

                    // emissionDate is at midnight, so a receipt time at any hour on the emission
                    // day itself passes.
                    if (dhRecbto < emissionDate)
                    {
                        throw new BusinessException("A data e hora do recebimento não pode ser inferior à data de emissão");
                    }

                    // The protocol is checked by trimmed text length, so a value with fewer than
                    // 15 digits fails here.
                    if (txtNProt.Text.Trim().Length != 15)
                    {
                        throw new BusinessException("O número do protocolo de autorização deve conter 15 dígitos");
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(txtFilePath.Text))
                    {
                        throw new BusinessException("Deve ser selecionado o arquivo com o registro de inutilizações");
                    }

                    // Enabled before the remaining checks, so the user can validate the file while
                    // the CNPJ or state is still missing.
                    btnValidateFile.Enabled = true;

                    if (txtCNPJ.Text.Trim().Length != 14)
                    {
                        throw new BusinessException("O CNPJ do emitente deve conter 14 dígitos");
                    }

                    if (string.IsNullOrEmpty(cmbState.Text))
                    {
                        throw new BusinessException("O campo estado deve ser preenchido");
                    }

                    if (!_fileValidated)
                    {
                        throw new BusinessException("Deve ser feita a validação do arquivo");
                    }
                }

                // Applies to both modes: at least one of the three processing options must be
                // checked, or processing stays disabled.
                if (!chkInsertNullifyStatus.Checked &&
                    !chkInsertStatistics.Checked &&
                    !chkIntegrate.Checked)
                {
                    throw new BusinessException("Deve-se marcar ao menos uma das opções de processamento");
                }

                // Reached only when no check threw; this hides any earlier error and allows
                // processing.
                lbError.Visible = false;
                btnProcess.Enabled = true;
            }
            catch (BusinessException be)
            {
                lbError.Text = be.Message;
                lbError.Visible = true;
                btnProcess.Enabled = false;
            }

            #endregion VALIDAÇÕES
        }

        /// <summary>
        /// Shared handler for most inputs, so any edit runs the full set of checks again.
        /// </summary>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            // Validação geral
            DoOperation();
        }

        /// <summary>
        /// Runs when a numeric editor rejects input: focus is allowed to leave and the editor goes
        /// back to its last accepted value, so the field never keeps an invalid number.
        /// </summary>
        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            ((UltraNumericEditor) sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Copying the start into the end makes the default range a single number; the user then
        /// raises the end number if more numbers are needed.
        /// </summary>
        private void txtStartNumber_ValueChanged(object sender, EventArgs e)
        {
            txtEndNumber.Value = txtStartNumber.Value;

            // Validação geral
            DoOperation();
        }

        private void btnSearchFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtFilePath.Text = openFileDialog.FileName;
                // A newly chosen file has to be validated again before processing is enabled.
                _fileValidated = false;
            }
        }

        /// <summary>
        /// Checks every line of the file in the layout that NullifyDocuments and CountDocuments
        /// later parse without checking again. The line counter tells the user where the first
        /// failure occurred.
        /// </summary>
        private void btnValidateFile_Click(object sender, EventArgs e)
        {
            var line = 1;
            try
            {
                string fileText = File.ReadAllText(txtFilePath.Text);

                // rbNFe is the only document kind offered. When it is not checked, no line is
                // examined and the file is reported as valid.
                if (rbNFe.Checked)
                {
                    using (StringReader reader = new StringReader(fileText))
                    {
                        string text;
                        // ReadLine does not return a final empty line after a trailing newline. A
                        // blank line in the middle splits to one field, so indexing values[1]
                        // throws and that line is reported as invalid.
                        while ((text = reader.ReadLine()) != null)
                        {
                            // Expected fields: state code, document code, series, first number,
                            // last number, protocol, emission date, emission time. A line with
                            // fewer than eight fields throws while indexing and is treated as
                            // invalid.
                            var values = text.Split(';');

                            // Fields 0 to 6 must have no leading or trailing whitespace, because
                            // they are later parsed without trimming. Field 7 is covered by its
                            // exact length and colon checks.
                            for(int i = 0; i < 7; i++)
                            {
                                if(values[i].Length != values[i].Trim().Length)
                                {
                                    throw new BusinessException();
                                }
                            }

                            #region VALORES

                            //UF
                            if (values[0].Length != 2)
                            {
                                throw new BusinessException();
                            }

                            // The result is discarded; the call only confirms that the two
                            // characters are numeric, and a FormatException marks the line as
                            // invalid.
                            int.Parse(values[0]);

                            // Documento
                            if (values[1] != "55")
                            {
                                // The document field must be exactly "55", the same value
                                // GetRetInutXml writes as mod.
                                throw new BusinessException();
                            }

                            // Serie
                            if (values[2].Length < 1 || values[2].Length > 3)
                            {
                                throw new BusinessException();
                            }

                            var serie = int.Parse(values[2]);

                            if (serie < 0 || serie > 999)
                            {
                                throw new BusinessException();
                            }

                            // Numero Inicial
                            if (values[3].Length < 1 || values[3].Length > 9)
                            {
                                throw new BusinessException();
                            }

                            var number1 = int.Parse(values[3]);

                            // Unlike manual entry, which accepts 0, file numbers must be at least
                            // 1.
                            if (number1 < 1 || number1 > 999999999)
                            {
                                throw new BusinessException();
                            }

                            // Numero final
                            if (values[4].Length < 1 || values[4].Length > 9)
                            {
                                throw new BusinessException();
                            }

                            var number2 = int.Parse(values[4]);

                            if (number2 < 1 || number2 > 999999999)
                            {
                                throw new BusinessException();
                            }

                            if (number1 > number2)
                            {
                                throw new BusinessException();
                            }

                            // Same limit as manual entry: the last number may exceed the first by
                            // at most 20000.
                            if ((number2 - number1) > 20000)
                            {
                                throw new BusinessException();
                            }

                            // Protocolo
                            if(values[5].Length != 15)
                            {
                                throw new BusinessException();
                            }

                            // Parsed as long because 15 digits do not fit in an int; the value
                            // itself is discarded.
                            long.Parse(values[5]);
                            
                            // Data emissao
                            if (values[6].Length != 10)
                            {
                                throw new BusinessException();
                            }

                            // The length check above means only two-digit day and month with a
                            // four-digit year reach here, for example "05/03/2020". ParseExact
                            // also rejects impossible dates such as 31/02.
                            DateTime emissionDate = DateTime.ParseExact(values[6], "dd/MM/yyyy", CultureInfo.InvariantCulture);

                            // Hora emissao
                            if (values[7].Length != 5)
                            {
                                throw new BusinessException();
                            }

                            // Together with the length check this needs the "HH:mm" form, for
                            // example "14:30", which TimeSpan.Parse reads as 14 hours 30 minutes.
                            if (values[7][2] != ':')
                            {
                                throw new BusinessException();
                            }

                            TimeSpan emissionTime = TimeSpan.Parse(values[7]);
                            #endregion

                            line++;
                        }
                    }
                }

                MessageBox.Show("Arquivo válido", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _fileValidated = true;
            }
            catch (Exception ex)
            {
                // Every failure lands here, whether an explicit BusinessException, a parse error,
                // a missing field or an unreadable file, and the user sees only the line number.
                MessageBox.Show("Arquivo inválido. Erro identificado na linha " + line, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                _fileValidated = false;
            }

            // Validação geral
            DoOperation();
        }

        /// <summary>
        /// Sets the progress bar's maximum before starting, disables the inputs so they cannot
        /// change mid-run, then hands off to a worker thread.
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            prgBar.Value = 0;
            prgBar.Maximum = CountDocuments();
            SetComponentsEnable(false);

            // A background thread does not keep the process alive if the application closes during
            // a run.
            var thread = new Thread(NullifyDocuments) {IsBackground = true};
            thread.Start();
        }

        public int CountDocuments()
        {
            if (rbManualInsert.Checked)
            {
                int startNumber = (int)txtStartNumber.Value;
                int endNumber = (int)txtEndNumber.Value;

                return endNumber - startNumber + 1;
            }

            string fileText = File.ReadAllText(txtFilePath.Text);
            int count = 0;
            using (StringReader reader = new StringReader(fileText))
            {
                string text;
                while ((text = reader.ReadLine()) != null)
                {
                    var values = text.Split(';');
                    var startNumber = int.Parse(values[3]);
                    var endNumber = int.Parse(values[4]);

                    count += (endNumber - startNumber + 1);
                }
            }

            return count;
        }

        /// <summary>
        /// Runs on the worker thread. It processes each number of each range, reports progress
        /// through Invoke, optionally sends one integration call per range, and finally restores
        /// the UI on both the success and the failure path.
        /// </summary>
        private void NullifyDocuments()
        {
            // version and tpAmb start at an empty string and 1 and are declared outside the loops.
            // If a lookup matches neither job type, the values from the previous range carry over.
            string version = String.Empty;
            int tpAmb = 1; //1 para produção

            _log.DebugFormat("Iniciando processamento de inutilizações para CNPJ {0} através de {1}", txtCNPJ.Text, (rbManualInsert.Checked ? "inserção manual" : "arquivo"));

            // Reset here so a flag from an earlier run does not change the final message of this
            // one.
            _notFoundDocuments = false;
            try
            {
                string cnpj = (string)txtCNPJ.Value;

                if (rbManualInsert.Checked)
                {
                    int startNumber = (int)txtStartNumber.Value;
                    int endNumber = (int)txtEndNumber.Value;
                    int serie = (int)txtSerie.Value;
                    // -1 means no job found. Only positive results from ProcessNullifyForNumber
                    // replace it, so it ends as -1 or as the first positive id in the range, for
                    // example 7 when the calls return -1, 7, 9.
                    long jobId = -1;

                    for (int i = startNumber; i <= endNumber; i++)
                    {
                        // The receipt time, protocol and two-digit year are the same for every
                        // number in a manual range. For example, emission year 2020 gives "20".
                        var jobId1 = ProcessNullifyForNumber(cnpj, serie, i, (DateTime)cmbDHRecbto.Value, txtNProt.Text, ((DateTime)cmbEmissionDate.Value).Year.ToString().Substring(2, 2));
                        if(jobId == -1 && jobId1 > 0)
                        {
                            jobId = jobId1;
                        }

                        // Progress updates must run on the UI thread, so each one goes through
                        // Invoke and adds one per number processed.
                        prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), prgBar.Value + 1);
                    }

                    if(chkIntegrate.Checked)
                    {
                        if(jobId < 0)
                        {
                            _log.DebugFormat("Não será disparada integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}, pois não foi encontrado JOBID", cnpj, serie, startNumber, endNumber);
                        }
                        else
                        {
                            if (!_jobs.ContainsKey(jobId))
                            {
                                // The job id is cast to int for GetSimpleJob; the result is cached
                                // so later ranges with the same job skip the lookup.
                                _jobs[jobId] = _processorManagerService.GetSimpleJob((int)jobId);
                            }

                            var job = _jobs[jobId];

                            // Integration needs a configured integration file on the job; without
                            // one the range is only logged.
                            if (string.IsNullOrEmpty(job.FileIntegration))
                            {
                                _log.DebugFormat("Não será disparada integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}, pois o job ID {4} não tem dll de integração configurada", cnpj, serie, startNumber, endNumber, jobId);
                            }
                            else
                            {
                                _log.DebugFormat("Disparando integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}", cnpj, serie, startNumber, endNumber);

                                string retInutFile = string.Empty;
                                // Version and environment come from the job linked to the first
                                // number of the range only.
                                GetVersionAndTpAmbInut(ref version, ref tpAmb, cnpj, serie, startNumber);
                                // Unlike file mode, the ERP call below still runs when rbNFe is
                                // not checked, with retInutFile left empty.
                                if (rbNFe.Checked)
                                {
                                    // cmbState.Value holds the cUF number from tbStates, and
                                    // Convert.ToInt32 turns it into the code written into the XML
                                    // and its Id.
                                    retInutFile = GetRetInutXml(Convert.ToInt32(cmbState.Value),
                                    ((DateTime)cmbEmissionDate.Value).Year.ToString().Substring(2, 2),
                                    cnpj,
                                    serie,
                                    startNumber,
                                    endNumber,
                                    (DateTime)cmbDHRecbto.Value,
                                    txtNProt.Text,
                                    tpAmb,
                                    version);
                                }

                                ERPManager.Integrate(_jobService.FindTorrelioJobByCode(job.Id), job.FileIntegration, retInutFile, ERPCall.ReturnInut, job.IntegrationId, _log);
                            }
                        }
                    }
                }
                else
                {
                    string fileText = File.ReadAllText(txtFilePath.Text);
                    using (StringReader reader = new StringReader(fileText))
                    {
                        string text;
                        while ((text = reader.ReadLine()) != null)
                        {
                            #region VALORES

                            // Parsed without checks; this relies on btnValidateFile_Click having
                            // accepted the same layout.
                            var values = text.Split(';');
                            // The year is the last two digits of the emission date field, as in
                            // manual entry. For example, "05/03/2020" gives "20".
                            var ano = values[6].Substring(8, 2);
                            var serie = int.Parse(values[2]);
                            var number1 = int.Parse(values[3]);
                            var number2 = int.Parse(values[4]);
                            var proto = values[5];
                            // Reset for each line, so each range finds its own job and sends its
                            // own integration call.
                            long jobId = -1;
                            var dataEmissao = DateTime.ParseExact(values[6], "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            var horaEmissao = TimeSpan.Parse(values[7]);
                            // Joins the emission date and time into the value used as the receipt
                            // time. "05/03/2020" with "14:30" gives 2020-03-05 14:30:00, with
                            // seconds always 0 because the time field has no seconds.
                            var nEmi = new DateTime(dataEmissao.Year, dataEmissao.Month, dataEmissao.Day, horaEmissao.Hours, horaEmissao.Minutes, horaEmissao.Seconds);

                            #endregion

                            for (int i = number1; i <= number2; i++)
                            {
                                var jobId1 = ProcessNullifyForNumber(cnpj, serie, i, nEmi, proto, ano);
                                if (jobId == -1 && jobId1 > 0)
                                {
                                    jobId = jobId1;
                                }

                                prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), prgBar.Value + 1);
                            }

                            if (chkIntegrate.Checked)
                            {
                                if (jobId < 0)
                                {
                                    _log.DebugFormat("Não será disparada integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}, pois não foi encontrado JOBID", cnpj, serie, number1, number2);
                                }
                                else
                                {
                                    if (!_jobs.ContainsKey(jobId))
                                    {
                                        _jobs[jobId] = _processorManagerService.GetSimpleJob((int)jobId);
                                    }

                                    var job = _jobs[jobId];

                                    if (string.IsNullOrEmpty(job.FileIntegration))
                                    {
                                        _log.DebugFormat("Não será disparada integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}, pois o job ID {4} não tem dll de integração configurada", cnpj, serie, number1, number2, jobId);
                                    }
                                    else
                                    {
                                        // Version and environment come from the job linked to this
                                        // line's first number. The lookup runs before the rbNFe
                                        // check, so it also runs when no call is made.
                                        GetVersionAndTpAmbInut(ref version, ref tpAmb, cnpj, serie, number1);
                                        _log.DebugFormat("Disparando integração de inutilização para CNPJ {0} SERIE {1} NÚMERO INICIAL {2} NÚMERO FINAL {3}", cnpj, serie, number1, number2);

                                        if (rbNFe.Checked)
                                        {
                                            ERPManager.Integrate(_jobService.FindTorrelioJobByCode(job.Id),
                                            job.FileIntegration,
                                            GetRetInutXml(Convert.ToInt32(cmbState.Value),
                                                ano,
                                                cnpj,
                                                serie,
                                                number1,
                                                number2,
                                                nEmi,
                                                proto,
                                                tpAmb,
                                                version), ERPCall.ReturnInut, job.IntegrationId, _log);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The worker thread cannot touch controls directly, so re-enabling goes through
                // Invoke.
                Invoke(new DelSetComponentsEnable(SetComponentsEnable), true);

                // _notFoundDocuments only changes the wording; the run is still reported as
                // finished.
                MessageBox.Show(_notFoundDocuments ? "Processamento finalizado.\nAlguns documentos não foram encontrados na base. Verifique o log para mais detalhes." : "Inutilizações processadas com sucesso", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any exception ends the whole run, so ranges after the failing one are not
                // processed, and the UI is then re-enabled the same way as on success.
                _log.ErrorFormat("Erro processando inutilizações - Detalhes {0}", HelperXml.FormatExceptionMsg(ex));
                Invoke(new DelSetComponentsEnable(SetComponentsEnable), true);
                MessageBox.Show("Erro processando inutilizações: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            // Runs after both success and failure, so the bar is empty for the next run.
            prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 0);
        }

        /// <summary>
        /// Searches the log documents for this CNPJ/series/number and takes the JOBID from the
        /// first one that has a matching process. The result fills version and tpAmb from that
        /// job's output connection. If no row matches, jobId stays -1 and is still passed to
        /// FindTorrelioJobByCode.
        /// </summary>
        private void GetVersionAndTpAmbInut(ref string version, ref int tpAmb, string cnpj, int serie, int docNumber)
        {
            long logdocId = -1;
            long jobId = -1;

            // Document kind passed to FindLogDocumentsByKind; the value is fixed here.
            var _kind = 1;

            var rsLogDocuments = this._logDocumentService.FindLogDocumentsByKind(cnpj, serie, docNumber, _kind);
            foreach (DataRow drLogDocuments in rsLogDocuments.Tables[0].Rows)
            {
                // Rows are tried in order; the first row whose log document yields a positive
                // process id supplies the JOBID and ends the loop.
                var vLogdocId = Convert.ToInt64(drLogDocuments["LOGDOCID"]);

                if (rbNFe.Checked)
                {
                    // If the document has no EntryProcNFe process, this falls back to
                    // NFeReceive. If neither is found (below 1), it falls back to the DB
                    // parser's ProcDocCreated message.
                    logdocId = _processService.GetProcess(vLogdocId, ProcessorEnum.EntryProcNFe);
                    // Only a negative result falls back to NFeReceive; the check below uses less
                    // than 1, so a 0 from either lookup also leads to the message lookup.
                    if(logdocId < 0)
                    {
                        logdocId = _processService.GetProcess(vLogdocId, ProcessorEnum.NFeReceive);
                    }
                }

                if (logdocId < 1)
                {
                    logdocId = _processService.GetProcessByMessage(vLogdocId, MessageFactoryType.DataBaseParser, Messages.ProcDocCreated.GetHashCode());
                }

                if (logdocId > 0)
                {
                    jobId = Convert.ToInt64(drLogDocuments["JOBID"]);
                    break;
                }
            }

            // Convert.ToInt32 throws OverflowException if the long JOBID is outside the int range.
            TorrelioJobVO torrelioJob = _jobService.FindTorrelioJobByCode(Convert.ToInt32(jobId));

            // NFe and CTe jobs both supply CabNullify as the version and ambientType as the
            // environment; for any other job type the ref values keep what the caller passed in.
            if(torrelioJob is TorrelioNfeJobVO)
            {
                NfeConnectionVO outputConnection = (NfeConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
                version = outputConnection.CabNullify;
                tpAmb = outputConnection.ambientType;
                return;
            }

            if (torrelioJob is TorrelioCteJobVO)
            {
                CteConnectionVO outputConnection = (CteConnectionVO)torrelioJob.TORRELIOLinkComponent.OutputConnection;
                version = outputConnection.CabNullify;
                tpAmb = outputConnection.ambientType;
            }
        }

        /// <summary>
        /// Builds the retInutNFe XML by string concatenation, with no escaping of the values, for
        /// the ERP integration call. The Id attribute joins cUF, the zero-padded CNPJ, 55, the
        /// series padded to 3 digits and both numbers padded to 9. For example, cUF 35, series 1
        /// and range 10–12 give "ID35" + the 14-digit CNPJ + "55001000000010000000012", 41
        /// characters in all. cUF is not padded; every code in tbStates already has two digits.
        /// </summary>
        private string GetRetInutXml(int cUF, string ano, string cnpj, int serie, int startNumber, int endNumber, DateTime dhRecbto, string nProt, int tpAmb = 1, string version = "2.00") //tpAmb 1 para produção
        {
            string id = "ID" + cUF.ToString() + cnpj.ToString().PadLeft(14, '0') + "55" + serie.ToString().PadLeft(3, '0') +
                    startNumber.ToString().PadLeft(9, '0')
                    + endNumber.ToString().PadLeft(9, '0');

            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append("<retInutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + version + "\">");
            sb.Append("<infInut Id=\"" + id + "\">");
            id = id.ToLower().RemoveDocumentKeyPrefix();
            // tpAmb comes from the job's ambientType when GetVersionAndTpAmbInut found an NFe or
            // CTe job; otherwise it is the starting value of 1 or the value from an earlier range.
            sb.Append("<tpAmb>" + tpAmb + "</tpAmb>"); //1 para produção
            sb.Append("<verAplic>Oblato Enterprise</verAplic>");
            sb.Append("<cStat>102</cStat>");
            sb.Append("<xMotivo>Inutilização de número homologado</xMotivo>");
            sb.Append("<cUF>" + cUF + "</cUF>");
            sb.Append("<ano>" + ano + "</ano>");
            sb.Append("<CNPJ>" + cnpj.ToString().PadLeft(14, '0') + "</CNPJ>");
            sb.Append("<mod>55</mod>");
            sb.Append("<serie>" + serie + "</serie>");
            sb.Append("<nNFIni>" + startNumber + "</nNFIni>");
            sb.Append("<nNFFin>" + endNumber + "</nNFFin>");
            // The literal T is not a format specifier, so 5 March 2020 14:30:00 is written as
            // "2020-03-05T14:30:00".
            sb.Append("<dhRecbto>" + dhRecbto.ToString("yyyy-MM-ddTHH:mm:ss") + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infInut></retInutNFe>");

            return sb.ToString();
        }

        private void SetProgressBarValue(int value)
        {
            prgBar.Value = value;
        }

        /// <summary>
        /// Switches the whole screen between idle and busy: the inputs, options, process button and
        /// main explorer follow the enable flag, while the progress bar does the opposite. The
        /// cursor shows the wait state.
        /// </summary>
        private void SetComponentsEnable(bool enable)
        {
            groupInut.Enabled = enable;
            chkInsertNullifyStatus.Enabled = enable;
            chkInsertStatistics.Enabled = enable;
            chkIntegrate.Enabled = enable;
            btnProcess.Enabled = enable;
            prgBar.Enabled = !enable;
            ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
            this.Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
        }

        #region UTILITIES

        /// <summary>
        /// Control characters such as backspace pass through untouched; any other key that is not a
        /// letter or digit is discarded. Uppercasing is done by the editor's CharacterCasing
        /// setting.
        /// </summary>
        private void TxtCnpj_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }

            if (!Char.IsLetterOrDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtCnpj_ValueChanged(object sender, EventArgs e)
        {
            string s1 = this.txtCNPJ.Text;
            // Handles pasted text that KeyPress never sees: for example, "AB.12-3" becomes
            // "AB123". Setting Text raises this event again, but on that pass s1 equals s2, so it
            // does not recurse further.
            string s2 = new string(s1.Where(Char.IsLetterOrDigit).ToArray());
            if (s1 != s2)
            {
                this.txtCNPJ.Text = s2;
                // Puts the caret at the end after the rewrite, so typing continues after the kept
                // characters.
                this.txtCNPJ.SelectionStart = s2.Length;
            }

            // Validação geral
            DoOperation();
        }

        #endregion UTILITIES

        #region DECLARACOES

        private bool _notFoundDocuments;
        private IDocNumberFailureService _docFailureService;
        private IContainer components;

        /// <summary>
        /// Used with Invoke so the worker thread can run these two methods on the UI thread.
        /// </summary>
        private delegate void DelSetComponentsEnable(bool enable);
        private delegate void DelSetProgressBarValue(int value);

        #endregion
    }
}
