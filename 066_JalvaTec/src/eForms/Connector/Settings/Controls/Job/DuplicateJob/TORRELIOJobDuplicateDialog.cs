/*
 * Lets a user make several copies of an electronic job at once, one per row of an editable grid,
 * and saves them through the input connection, integration and job services. The constructor reads
 * the base job's type and input kind, then fills lookup tables that are bound to the grid's combo
 * columns. Each cell edit runs a field check whose result is kept in a per-row
 * ValidationDuplicateJobVO and shown in column 0. Saving is enabled only while every row shows the
 * ready text. On save each row becomes a cloned job that is inserted in three steps, and rows that
 * save leave the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using Telerik.WinControls.UI;

using log4net;

using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Job.DuplicateJob;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Util;
using JalvaTec.Util.Log;

using UtilCnf = JalvaTec.Services.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob
{
  public partial class TORRELIOJobDuplicateDialog : Form
  {
    /// <summary>
    /// The job being copied. Every new row starts from its values, and every saved job is a clone
    /// of it.
    /// </summary>
    private TorrelioJobVO _jobBase;
    /// <summary>
    /// Raised while SetRowError or SetRowSucess writes the status cell. The CellValueChanged that
    /// the write raises then only refreshes the save button instead of running validation again.
    /// </summary>
    private bool _setting;
    /// <summary>
    /// True when the base input connection kind is 0. In that case column 2 holds an input path and
    /// the event key column is hidden. Otherwise column 2 holds the JobKey and column 3 the event
    /// key.
    /// </summary>
    private bool _inputFile;
    /// <summary>
    /// Set from the base integration type. True means column 4 holds the directory of a
    /// DefaultIntegrationVO; false means it holds the table name of a DatabaseIntegrationVO. It is
    /// only read when _integration is not null.
    /// </summary>
    private bool _integrationFile;
    /// <summary>
    /// Set by LoadFields from the runtime class of the base job. GetSefazConnections, GetExecutors
    /// and GetEventExecutors read it, so LoadFields must run before them.
    /// </summary>
    private TorrelioJobType _jobType;
    /// <summary>
    /// The base job's integration, or null when it has none. With null the integration column is
    /// made read-only.
    /// </summary>
    private AbstractIntegrationVO _integration;
    /// <summary>
    /// One validation record per grid row, matched by RowIndex. When a row is removed,
    /// RemoveValidationError must shift these indexes, or the records end up pointing at the wrong
    /// rows.
    /// </summary>
    private List<ValidationDuplicateJobVO> _errors;

    private ITorrelioJobService _jobService;
    private IInputConnectionService _inputService;
    private IIntegrationService _integrationService;
    private IOutputConnectionService _outputService;
    private IThreadTORRELIOJobService _executorService;
    private IEventsExecutorService _eventExecutorService;
    private IPrinterService _printerService;
    private IEmailService _emailService;
    /// <summary>
    /// Row count as of the last RefreshQtdNewJobs call. Save asks for confirmation when it is 10 or
    /// more.
    /// </summary>
    private int _qtdNewJobs;
    private ILog _log;
    private IConnectorInstanceService _instanceService;

    #region Componentes

    private System.ComponentModel.IContainer components;
    private UltraTextEditor txtId;
    private UltraLabel ultraLabel1;
    private UltraLabel ultraLabel2;
    private UltraGroupBox ultraGroupBox2;
    private UltraTextEditor txtName;
    private ToolTip toolTipInfo;
    private Button btnSave;
    private DataSet dsCertificates;
    /// <summary>
    /// Certificate lookup rows. Id 0 is the prompt row; the others are numbered 1 to n in name
    /// order. GetCertificates adds a cnpj column at runtime.
    /// </summary>
    private DataTable dtCertificate;
    private DataSet dsSefaz;
    private DataTable dtSefaz;
    private DataColumn dataColumn2;
    private DataColumn dataColumn3;
    private DataSet dsPrinters;
    private DataSet dsExecutors;
    private DataTable dtPrinters;
    private DataColumn dataColumn5;
    private DataColumn dataColumn6;
    private DataTable dtExecutors;
    private DataColumn dataColumn7;
    private DataColumn dataColumn8;
    private DataColumn dataColumn1;
    private DataColumn dataColumn4;
    private ImageList gridImages;
    private UltraLabel ultraLabel3;
    private UltraTextEditor txtQtdNewJobs;
    private ToolStrip toolStrip;
    private ToolStripButton btnAddJob;
    private ToolStripButton btnRemoveJob;
    private DataSet dsEventExecutor;
    private DataTable dtEventExecutor;
    private DataColumn dataColumn9;
    private DataColumn dataColumn10;
    /// <summary>
    /// Grid of new jobs, whose cells are read by position. 0 is the status icon, 1 the name, 2 the
    /// input path or JobKey, 3 the event JobKey, 4 the integration, 5 the certificate, 6 the output
    /// connection, 7 the printer, 8 the contingency printer, 9 the executor and 10 the event
    /// executor.
    /// </summary>
    private RadGridView dtViewJobs;
    private Telerik.WinControls.Themes.VisualStudio2012LightTheme visualStudio2012LightTheme;
    private TabControl tabDuplicateJobs;
    private TabPage tbNewJobs;
    private TabPage tbConfigB2B;
    private Panel panInfo;
    private PictureBox pictureBox1;
    private UltraLabel lbInfo;
    /// <summary>
    /// Single-row grid of B2B settings shared by all copies. 0 is the e-mail account, 1 the message
    /// body, 2 the certificate alert recipients and 3 the B2B copy recipients.
    /// </summary>
    private RadGridView dtConfigB2B;
    private DataSet dsEmailAccount;
    private DataTable dtAccounts;
    private DataColumn dataColumn11;
    private DataColumn dataColumn12;
    private DataSet dsMessageBody;
    private DataTable dtMessageBody;
    private DataColumn dataColumn13;
    private DataColumn dataColumn14;

    #endregion Componentes

    /// <summary>
    /// Resolves the services, then loads the base job before the lookup tables. LoadFields sets
    /// _jobType, which the output connection and executor loaders filter by. The combo columns are
    /// bound last, once their tables are filled. No grid row is added here; the first one is added
    /// when the form is shown.
    /// </summary>
    public TORRELIOJobDuplicateDialog(TorrelioJobVO jobBase)
    {
      InitializeComponent();
      _jobService = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
      _inputService = (IInputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
      _integrationService = (IIntegrationService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
      _outputService = (IOutputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
      _executorService = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
      _eventExecutorService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
      _printerService = (IPrinterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Printer);
      _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
      _instanceService = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.ConnectorInstance);
      // The log service is chosen before the logger is fetched.
      LogFactory.CurrentService = CurrentService.ConnectorSettings;
      _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

      _errors = new List<ValidationDuplicateJobVO>();
      _jobBase = jobBase;
      LoadFields();
      GetCertificates();
      GetSefazConnections();
      GetPrinters();
      GetExecutors();
      GetEventExecutors();
      GetEmailAccounts();
      GetBodySubjects();
      LoadComboBox();
    }

    private void LoadComboBox()
    {
      // Binds each combo column to its lookup table through the id and name columns. printer and
      // printerContingency share dtPrinters, so both offer the same entries, including the
      // keep-original row with id 0.
      this.dtViewJobs.TableElement.RowHeight = 25;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).DataSource = dtCertificate;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["certificate"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["sefaz"]).DataSource = dtSefaz;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["sefaz"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["sefaz"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printer"]).DataSource = dtPrinters;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printer"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printer"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printerContingency"]).DataSource = dtPrinters;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printerContingency"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["printerContingency"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).DataSource = dtExecutors;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["executor"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["eventExecutor"]).DataSource = dtEventExecutor;
      ((GridViewComboBoxColumn)dtViewJobs.Columns["eventExecutor"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtViewJobs.Columns["eventExecutor"]).DisplayMember = "name";

      // The B2B grid's two combo columns are bound the same way. Their id 0 rows read Nenhum, and
      // GetDuplicatedJob turns that 0 into -1.
      dtConfigB2B.TableElement.RowHeight = 25;
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["account"]).DataSource = dtAccounts;
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["account"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["account"]).DisplayMember = "name";
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["messageBody"]).DataSource = dtMessageBody;
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["messageBody"]).ValueMember = "id";
      ((GridViewComboBoxColumn)dtConfigB2B.Columns["messageBody"]).DisplayMember = "name";
    }

    /// <summary>
    /// Rebuilds the certificate table from the certificate manager in name order. The ids are
    /// positions, not certificate identifiers. For that reason the saved job stores the CNPJ or
    /// name again through GetSelectedCertificateCnpj, not this id.
    /// </summary>
    private void GetCertificates()
    {
      dtCertificate.Rows.Clear();
      // The designer table only has id and name. The check keeps a second call from adding the
      // column twice.
      if (!dtCertificate.Columns.Contains("cnpj"))
      {
        dtCertificate.Columns.Add("cnpj", typeof(string));
      }

      var certificates = CertificatesManager.Instance.GetAllCertificates(false)
              .OrderBy(cert => cert.Nome)
              .ToList();

      int count = 1;
      // Row 0 is the prompt. ValidateCertificate rejects id 0, so a row cannot be saved until a
      // real certificate is picked.
      dtCertificate.Rows.Add(new object[] { 0, "Selecione um Certificado", string.Empty });
      foreach (CertificadoSdk certificate in certificates)
      {
        // CNPJs are padded to 14 digits, so "123" becomes "00000000000123". They then compare
        // equal to the padded values in CertificateIdentifierEquals.
        string certificateCnpj = string.IsNullOrWhiteSpace(certificate.Cnpj)
          ? string.Empty
          : certificate.Cnpj.PadLeft(14, '0');
        dtCertificate.Rows.Add(new object[] { count, certificate.Nome, certificateCnpj });
        count++;
      }
    }

    /// <summary>
    /// Fills the output connection choices for the job's type only; any other type leaves the table
    /// empty. Rows are id and name in name order, with no placeholder row, so ValidadSefaz only
    /// fails on an empty selection.
    /// </summary>
    private void GetSefazConnections()
    {
      dtSefaz.Rows.Clear();
      IOutputConnectionService outputService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          List<NfeConnectionVO> nf = outputService.GetAllNfeConnection()
                       .OrderBy(x => x.name)
                       .ToList()
                       .ToList();
          foreach (NfeConnectionVO n in nf)
          {
            // NFe connections whose uf is 91 are left out of the list.
            if (n.uf != 91)
            {
              dtSefaz.Rows.Add(new object[] { n.id, n.name });
            }
          }

          break;

        case TorrelioJobType.CTeOS:
          List<CteConnectionVO> cte = outputService.GetAllCteConnections()
                        .OrderBy(x => x.name)
                        .ToList()
                        .ToList();
          foreach (CteConnectionVO c in cte)
          {
            dtSefaz.Rows.Add(new object[] { c.id, c.name });
          }
          break;

        case TorrelioJobType.MDFe:
          List<MdfeConnectionVO> mdfe = outputService.GetAllMdfeConnections()
                        .OrderBy(x => x.name)
                        .ToList()
                        .ToList();
          foreach (MdfeConnectionVO m in mdfe)
          {
            dtSefaz.Rows.Add(new object[] { m.id, m.name });
          }
          break;
      }
    }

    /// <summary>
    /// Row 0 means the printers of the copied formularies are kept. GetDuplicatedJob only replaces
    /// printers for ids above 0.
    /// </summary>
    private void GetPrinters()
    {
      dtPrinters.Rows.Clear();
      dtPrinters.Rows.Add(new object[] { 0, "Manter Original" });
      DataSet dscPrinters = _printerService.GetPrinters(InitField.iNumberOpt, InitField.iTextOpt);
      // Sorting the default view and then calling ToTable gives rows in name order, because the
      // underlying table itself is not reordered.
      dscPrinters.Tables[0].DefaultView.Sort = "name ASC";

      List<long> printersAdded = new List<long>();
      foreach (DataRow dr in dscPrinters.Tables[0].DefaultView.ToTable().Rows)
      {
        long id = Convert.ToInt64(dr["id"]);
        string name = dr["name"].ToString();
        // Keeps the first row for each id and skips later rows with an id already added, so the
        // combo shows each printer once.
        if (!printersAdded.Exists(x => x == id))
        {
          dtPrinters.Rows.Add(new object[] { id, name });
          printersAdded.Add(id);
        }
      }
    }

    /// <summary>
    /// Lists thread executors for the job's version string, "2.0" for CTeOS and "1.0" otherwise.
    /// They come after a Nenhum row with id 0, which GetDuplicatedJob treats as no executor.
    /// </summary>
    private void GetExecutors()
    {
      this.dtExecutors.Rows.Clear();
      dtExecutors.Rows.Add(new object[] { 0, "Nenhum" });

      string jobVersion = _jobType == TorrelioJobType.CTeOS ? "2.0" : "1.0";
      DataSet dscExecutors = this._executorService.FindAllThreadTORRELIOJobs(jobVersion);
      dscExecutors.Tables[0].DefaultView.Sort = "name ASC";

      foreach (DataRow dr in dscExecutors.Tables[0].DefaultView.ToTable().Rows)
      {
        long id = Convert.ToInt64(dr["id"]);
        string name = dr["name"].ToString();
        dtExecutors.Rows.Add(new object[] { id, name });
      }
    }

    /// <summary>
    /// Works like GetExecutors, but for event executors, with the same version rule and the same id
    /// 0 Nenhum row.
    /// </summary>
    private void GetEventExecutors()
    {
      this.dtEventExecutor.Rows.Clear();
      dtEventExecutor.Rows.Add(new object[] { 0, "Nenhum" });

      string jobVersion = _jobType == TorrelioJobType.CTeOS ? "2.0" : "1.0";
      DataSet dscExecutors = this._eventExecutorService.FindAllEventsExecutors(jobVersion);
      dscExecutors.Tables[0].DefaultView.Sort = "name ASC";

      foreach (DataRow dr in dscExecutors.Tables[0].DefaultView.ToTable().Rows)
      {
        long id = Convert.ToInt64(dr["id"]);
        string name = dr["name"].ToString();
        dtEventExecutor.Rows.Add(new object[] { id, name });
      }
    }

    /// <summary>
    /// Lists e-mail accounts in address order. The address is stored in the name column, so the
    /// combo displays it.
    /// </summary>
    private void GetEmailAccounts()
    {
      dtAccounts.Rows.Clear();
      dtAccounts.Rows.Add(new object[] { 0, "Nenhum" });

      DataSet dscAccounts = this._emailService.FindAllEmailAccounts();
      dscAccounts.Tables[0].DefaultView.Sort = "email ASC";

      foreach (DataRow dr in dscAccounts.Tables[0].DefaultView.ToTable().Rows)
      {
        long id = Convert.ToInt64(dr["id"]);
        string email = dr["email"].ToString();
        dtAccounts.Rows.Add(new object[] { id, email });
      }
    }

    /// <summary>
    /// Lists message bodies by name after a Nenhum row with id 0.
    /// </summary>
    private void GetBodySubjects()
    {
      dtMessageBody.Rows.Clear();
      dtMessageBody.Rows.Add(new object[] { 0, "Nenhum" });

      DataSet dscAccounts = this._emailService.FindAllBodySubjects();
      dscAccounts.Tables[0].DefaultView.Sort = "name ASC";

      foreach (DataRow dr in dscAccounts.Tables[0].DefaultView.ToTable().Rows)
      {
        long id = Convert.ToInt64(dr["id"]);
        string name = dr["name"].ToString();
        dtMessageBody.Rows.Add(new object[] { id, name });
      }
    }

    /// <summary>
    /// Returns the row's record, creating and storing an empty one on first use. Every validator
    /// for a row therefore writes into the same object, and SetRowSucess can see the messages of
    /// the other fields.
    /// </summary>
    private ValidationDuplicateJobVO GetValidationError(int rowIndex)
    {
      ValidationDuplicateJobVO error = _errors.Find(x => x.RowIndex == rowIndex);
      if (error == null)
      {
        error = new ValidationDuplicateJobVO(rowIndex);
        _errors.Add(error);
      }
      return error;
    }

    /// <summary>
    /// Drops the record of a removed row and moves the records of the rows below it up by one, so
    /// each record keeps matching its grid row.
    /// </summary>
    private void RemoveValidationError(int rowIndex)
    {
      _errors.RemoveAll(x => x.RowIndex == rowIndex);
      _errors.FindAll(x => x.RowIndex > rowIndex).ForEach(x => x.RowIndex--);
    }

    /// <summary>
    /// Clears only the name message and refreshes the row status. It then runs its checks in order
    /// and stops at the first failure: empty, equal to the base name, forbidden characters, equal
    /// to another row, and, only when consultDB is true, an existing job in the database. All
    /// comparisons ignore case and outer spaces.
    /// </summary>
    private void ValidateJobName(int rowIndex, string jobName, bool consultDB)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.JobNameError = string.Empty;
      // Calling SetRowSucess here shows any message still held for another field, or marks the row
      // ready when none remain. The other validators start the same way.
      SetRowSucess(error);

      if (string.IsNullOrWhiteSpace(jobName))
      {
        error.JobNameError = "O nome do job não pode ser vazio.";
        SetRowError(error);
        return;
      }

      // A fresh row copies the base name, so it fails here until it is renamed. For example, base
      // "Notas" and row " notas " both become "notas".
      if (_jobBase.jobName.ToLower().Trim() == jobName.ToLower().Trim())
      {
        error.JobNameError = "Já existe um job com este nome.";
        SetRowError(error);
        return;
      }

      // The characters checked here and those listed in the message below must change together.
      if (jobName.Contains(new string[] { @"/", @"\", @":", @"*", @"?", @"""", @"<", @">", @"|" }))
      {
        error.JobNameError = @"O nome do job está inválido, não pode conter os seguintes caracteres \ / : * ? "" < > |";
        SetRowError(error);
        return;
      }

      if (ExistJobNameOnGrid(rowIndex, jobName))
      {
        error.JobNameError = "Já existe um job com este nome.";
        SetRowError(error);
        return;
      }

      // The database check is skipped when consultDB is false. That happens when a row is added
      // and when rows are rechecked after another cell is validated, which avoids one query per
      // row.
      if (consultDB && ExistJobNameOnDB(jobName))
      {
        error.JobNameError = "Já existe um job com este nome.";
        SetRowError(error);
      }
    }

    /// <summary>
    /// Runs the same order of checks as ValidateJobName on the JobKey in column 2. It is used only
    /// when the input is not a file.
    /// </summary>
    private void ValidateJobKey(int rowIndex, string jobKey, bool consultDB)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.JobKeyError = string.Empty;
      SetRowSucess(error);

      if (string.IsNullOrWhiteSpace(jobKey))
      {
        error.JobKeyError = "A chave (JobKey) do job não pode ser vazia.";
        SetRowError(error);
        return;
      }

      if (_jobBase.JobKey.ToLower().Trim() == jobKey.ToLower().Trim())
      {
        error.JobKeyError = "Já existe um job com esta chave (JobKey).";
        SetRowError(error);
        return;
      }

      if (ExistKeyOnGrid(rowIndex, jobKey, false))
      {
        error.JobKeyError = "Já existe um job com esta chave (JobKey).";
        SetRowError(error);
        return;
      }

      if (consultDB && ExistKeyOnDB(jobKey, false))
      {
        error.JobKeyError = "Já existe um job com esta chave (JobKey).";
        SetRowError(error);
      }
    }

    /// <summary>
    /// Checks the event key in column 3 against the base job's event key from GetEventJobKey and
    /// against column 3 of the other rows. When consultDB is true, it also checks the event keys
    /// stored in the database.
    /// </summary>
    private void ValidateEventJobKey(int rowIndex, string jobKey, bool consultDB)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.EventJobKeyError = string.Empty;
      SetRowSucess(error);

      if (string.IsNullOrWhiteSpace(jobKey))
      {
        error.EventJobKeyError = "A chave de eventos (EventJobKey) do job não pode ser vazia.";
        SetRowError(error);
        return;
      }

      if (GetEventJobKey().ToLower().Trim() == jobKey.ToLower().Trim())
      {
        error.EventJobKeyError = "Já existe um job com esta chave de eventos (EventJobKey).";
        SetRowError(error);
        return;
      }

      if (ExistKeyOnGrid(rowIndex, jobKey, true))
      {
        error.EventJobKeyError = "Já existe um job com esta chave de eventos (EventJobKey).";
        SetRowError(error);
        return;
      }

      if (consultDB && ExistKeyOnDB(jobKey, true))
      {
        error.EventJobKeyError = "Já existe um job com esta chave de eventos (EventJobKey).";
        SetRowError(error);
        return;
      }
    }

    /// <summary>
    /// Checks the input path in column 2 in file mode. It must not be empty, the base path, or the
    /// path of another row. With consultDB it must also not be used by a stored job.
    /// </summary>
    private void ValidateInputPath(int rowIndex, string input, bool consultDB)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.InputFileError = string.Empty;
      SetRowSucess(error);

      if (string.IsNullOrWhiteSpace(input))
      {
        error.InputFileError = "O caminho de entrada não pode ser vazio.";
        SetRowError(error);
        return;
      }

      if (_jobBase.InputConnection.inputFilePath.ToLower().Trim() == input.ToLower().Trim())
      {
        error.InputFileError = "Já existe um job com este caminho de entrada.";
        SetRowError(error);
        return;
      }

      if (ExistInputFilePathOnGrid(rowIndex, input))
      {
        error.InputFileError = "Já existe um job com este caminho de entrada.";
        SetRowError(error);
        return;
      }

      if (consultDB && ExistInputFilePathOnDB(input))
      {
        error.InputFileError = "Já existe um job com este caminho de entrada.";
        SetRowError(error);
      }
    }

    /// <summary>
    /// Id 0 is the prompt row of dtCertificate, so it counts as no certificate.
    /// </summary>
    private void ValidateCertificate(int rowIndex, int id)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.CertificateError = string.Empty;
      SetRowSucess(error);

      if (id == 0)
      {
        error.CertificateError = "É necessário selecionar um certificado.";
        SetRowError(error);
        return;
      }
    }

    /// <summary>
    /// The value is the output connection id as text; null or blank means nothing is chosen.
    /// </summary>
    private void ValidadSefaz(int rowIndex, string sefaz)
    {
      ValidationDuplicateJobVO error = GetValidationError(rowIndex);
      error.SefazError = string.Empty;
      SetRowSucess(error);

      if (string.IsNullOrWhiteSpace(sefaz))
      {
        error.SefazError = "Selecione uma conexão de saída sefaz.";
        SetRowError(error);
        return;
      }
    }

    /// <summary>
    /// Compares column 1 of every other row, lowercased and trimmed, with the given name. The row
    /// being validated is skipped by index so it does not match itself.
    /// </summary>
    private bool ExistJobNameOnGrid(int rowIndex, string jobName)
    {
      foreach (GridViewRowInfo dr in dtViewJobs.Rows)
      {
        if (dr.Index != rowIndex)
        {
          string drjobName = dr.Cells[1].Value?.ToString().ToLower().Trim();
          if (drjobName == jobName?.ToLower().Trim())
          {
            return true;
          }
        }
      }
      return false;
    }

    private bool ExistJobNameOnDB(string jobName)
    {
      return _jobService.ExistJobByName(-1, jobName);
    }

    /// <summary>
    /// isEvent picks column 3 for event keys and column 2 for JobKeys. Matching ignores case and
    /// outer spaces and skips the row being checked.
    /// </summary>
    private bool ExistKeyOnGrid(int rowIndex, string key, bool isEvent)
    {
      foreach (GridViewRowInfo dr in dtViewJobs.Rows)
      {
        if (dr.Index != rowIndex)
        {
          string drKey;
          if (isEvent)
          {
            drKey = dr.Cells[3].Value?.ToString().ToLower().Trim();
          }
          else
          {
            drKey = dr.Cells[2].Value?.ToString().ToLower().Trim();
          }

          if (drKey == key?.ToLower().Trim())
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Routes the check to the event key lookup or the job key lookup of the job service.
    /// </summary>
    private bool ExistKeyOnDB(string key, bool isEvent)
    {
      if (isEvent)
      {
        return _jobService.ExistJobByEventKey(key);
      }
      else
      {
        return _jobService.ExistJobByKey(key);
      }
    }

    private bool ExistInputFilePathOnDB(string inputFilePath)
    {
      return _jobService.ExistJobByInputFilePath(inputFilePath);
    }

    /// <summary>
    /// Reads column 2, which holds the input path in file mode, with the same matching rules as the
    /// other grid checks.
    /// </summary>
    private bool ExistInputFilePathOnGrid(int rowIndex, string inputPath)
    {
      foreach (GridViewRowInfo dr in dtViewJobs.Rows)
      {
        if (dr.Index != rowIndex)
        {
          string drKey = dr.Cells[2].Value?.ToString().ToLower().Trim();
          if (drKey == inputPath?.ToLower().Trim())
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Shows the record's messages as the tooltip of column 0, with the image at index 1 of
    /// gridImages. _setting is raised around the writes, so the CellValueChanged they cause does
    /// not re-run validation.
    /// </summary>
    private void SetRowError(ValidationDuplicateJobVO error)
    {
      _setting = true;
      dtViewJobs.Rows[error.RowIndex].Cells[0].ErrorText = error.ToString();
      dtViewJobs.Rows[error.RowIndex].Cells[0].Value = gridImages.Images[1];
      _setting = false;
    }

    /// <summary>
    /// Clears any save error first. If ExistMessage still reports a message, it shows the error
    /// state instead; otherwise it writes the ready text and image 0. CanEnableSaveButton compares
    /// against this exact text, so the two must change together.
    /// </summary>
    private void SetRowSucess(ValidationDuplicateJobVO error)
    {
      error.InsertError = string.Empty;
      if (error.ExistMessage())
      {
        SetRowError(error);
        return;
      }

      _setting = true;
      dtViewJobs.Rows[error.RowIndex].Cells[0].ErrorText = "O job já pode ser salvo.";
      dtViewJobs.Rows[error.RowIndex].Cells[0].Value = gridImages.Images[0];
      _setting = false;
    }

    /// <summary>
    /// Shows the base id and name and derives _jobType, _integration and _integrationFile. It also
    /// sets the headers, visibility and read-only state of the grid columns to match.
    /// </summary>
    private void LoadFields()
    {
      txtId.Text = _jobBase.id.ToString();
      txtName.Text = _jobBase.jobName;

      if (_jobBase is TorrelioNfeJobVO)
      {
        _jobType = TorrelioJobType.NFe;
      }
      else if (_jobBase is TorrelioCteJobVO)
      {
        _jobType = TorrelioJobType.CTeOS;
      }
      else if (_jobBase is TorrelioMDFeJobVO)
      {
        _jobType = TorrelioJobType.MDFe;
      }

      // This cast assumes every job type handled here comes from TORRELIOEletronicJobVO.
      TORRELIOEletronicJobVO jobEletronico = (TORRELIOEletronicJobVO)_jobBase;
      // Without an integration the column is read-only, so new rows keep the empty string from
      // GetIntegration.
      if (jobEletronico.Integration != null)
      {
        _integration = jobEletronico.Integration;
        if (jobEletronico.Integration.Type == IntegrationType.Default)
        {
          _integrationFile = true;
          setColumnHeaderText("integration", "Integração (Diretório)");
        }
        else
        {
          _integrationFile = false;
          setColumnHeaderText("integration", "Integração (Tabela)");
        }
      }
      else
      {
        setColumnHeaderText("integration", "Integração");
        setColumnReadOnly("integration");
      }

      // Kind 0 is treated as file input. Any other kind switches column 2 to JobKey and shows the
      // event key column.
      if (_jobBase.InputConnection.kind == 0)
      {
        _inputFile = true;
        setColumnVisible("jobKeyEvent", false);
      }
      else
      {
        _inputFile = false;
        setColumnVisible("jobKeyEvent", true);
        setColumnHeaderText("entryPath", "JobKey");
      }
    }

    /// <summary>
    /// These helpers take the first column whose field name matches. A name with no column makes
    /// the index throw.
    /// </summary>
    private void setColumnHeaderText(string column, string headerText)
    {
      dtViewJobs.Columns.GetColumnByFieldName(column)[0].HeaderText = headerText;
    }

    private void setColumnReadOnly(string column)
    {
      dtViewJobs.Columns.GetColumnByFieldName(column)[0].ReadOnly = true;
    }

    private void setColumnVisible(string column, bool visible)
    {
      dtViewJobs.Columns.GetColumnByFieldName(column)[0].IsVisible = visible;
    }

    /// <summary>
    /// Adds a row prefilled from the base job, so the user only edits what differs. The printer
    /// columns start at 0, the keep-original entry, and the output connection starts at the base
    /// one. Because the name, key and path equal the base job's, the validators mark the new row as
    /// an error until they are changed.
    /// </summary>
    private void AddNewRow()
    {
      int certificateId = GetCertificateId();
      int executorId = GetExecutorId();
      int eventExecutorId = GetEventExecutorId();

      string integration = GetIntegration();

      if (_inputFile)
      {
        // Column 3 is empty in file mode because the event key column is hidden and unused.
        dtViewJobs.Rows.Add(new object[] {
                    gridImages.Images[1],
                    _jobBase.jobName, _jobBase.InputConnection.inputFilePath, "",
                    integration, certificateId, _jobBase.TORRELIOLinkComponent.OutputConnection.id, 0, 0, executorId, eventExecutorId});

        // Validation uses the new last index and skips the database, because the values already
        // clash with the base job.
        ValidateInputPath(dtViewJobs.Rows.Count - 1, _jobBase.InputConnection.inputFilePath, false);
      }
      else
      {
        string jobKeyEvent = GetEventJobKey();
        dtViewJobs.Rows.Add(new object[] {
                    gridImages.Images[1],
                    _jobBase.jobName, _jobBase.JobKey, jobKeyEvent,
                    integration, certificateId, _jobBase.TORRELIOLinkComponent.OutputConnection.id, 0, 0, executorId, eventExecutorId});

        ValidateJobKey(dtViewJobs.Rows.Count - 1, _jobBase.JobKey, false);
        ValidateEventJobKey(dtViewJobs.Rows.Count - 1, jobKeyEvent, false);
      }

      ValidateJobName(dtViewJobs.Rows.Count - 1, _jobBase.jobName, false);
      // The certificate is checked at once, so a base certificate that matches no listed entry
      // shows as an error.
      ValidateCertificate(dtViewJobs.Rows.Count - 1, certificateId);
      SetFocuEditingOnCell();
    }

    /// <summary>
    /// Selects the name cell of the last row and opens its editor, so typing starts renaming the
    /// new copy.
    /// </summary>
    private void SetFocuEditingOnCell()
    {
      dtViewJobs.GridNavigator.Select(dtViewJobs.Rows[dtViewJobs.Rows.Count - 1], dtViewJobs.Columns.Cast<GridViewDataColumn>().ToList()[1]);
      dtViewJobs.BeginEdit();
    }

    /// <summary>
    /// Value for the integration column: the directory for a file integration, the table name
    /// otherwise, or empty when the base job has none.
    /// </summary>
    private string GetIntegration()
    {
      if (_integration != null)
      {
        if (_integrationFile)
        {
          return ((DefaultIntegrationVO)_integration).FilePath;
        }
        else
        {
          return ((DatabaseIntegrationVO)_integration).TableName;
        }
      }
      else
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns the base job's event key according to its type, or empty for any type not listed.
    /// </summary>
    private string GetEventJobKey()
    {
      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          return ((TorrelioNfeJobVO)_jobBase).EventsJobKey;

        case TorrelioJobType.CTeOS:
          return ((TorrelioCteJobVO)_jobBase).EventsJobKey;

        case TorrelioJobType.MDFe:
          return ((TorrelioMDFeJobVO)_jobBase).EventsJobKey;
      }
      return string.Empty;
    }

    /// <summary>
    /// Finds the lookup id of the base job's certificate by comparing its CertName with each listed
    /// name, then with the padded CNPJ. It returns 0, the prompt row, when nothing matches or
    /// CertName is null.
    /// </summary>
    private int GetCertificateId()
    {
      string currentCert = _jobBase.CertName ?? string.Empty;
      foreach (DataRow drCert in dtCertificate.Rows)
      {
        int certId = Convert.ToInt32(drCert["id"]);
        if (certId == 0)
        {
          continue;
        }

        string certName = drCert["name"]?.ToString() ?? string.Empty;
        string certCnpj = drCert.Table.Columns.Contains("cnpj")
          ? drCert["cnpj"]?.ToString() ?? string.Empty
          : string.Empty;

        if (certName == currentCert || CertificateIdentifierEquals(certCnpj, currentCert))
        {
          return certId;
        }
      }

      return 0;
    }

    /// <summary>
    /// A blank value on either side never matches. Both sides are padded to 14 characters, so "123"
    /// and "00000000000123" are equal; values already 14 characters or longer are compared as they
    /// are.
    /// </summary>
    private static bool CertificateIdentifierEquals(string storedCnpj, string currentCert)
    {
      if (string.IsNullOrWhiteSpace(storedCnpj) || string.IsNullOrWhiteSpace(currentCert))
      {
        return false;
      }

      return storedCnpj.PadLeft(14, '0') == currentCert.PadLeft(14, '0');
    }

    /// <summary>
    /// Reverse of GetCertificateId: turns a lookup id into the value stored as CertName. That is
    /// the padded CNPJ when the row has one, else the certificate name; an unknown id gives an
    /// empty string. Id 0 finds the prompt row, whose cnpj is empty, so it yields the prompt text.
    /// </summary>
    private string GetSelectedCertificateCnpj(int certificateId)
    {
      DataRow certRow = dtCertificate.AsEnumerable()
        .FirstOrDefault(row => row.Field<int>("id") == certificateId);

      if (certRow == null)
      {
        return string.Empty;
      }

      var cnpj = certRow.Table.Columns.Contains("cnpj")
        ? certRow.Field<string>("cnpj")
        : null;

      if (!string.IsNullOrWhiteSpace(cnpj))
      {
        return cnpj.PadLeft(14, '0');
      }

      return certRow.Field<string>("name");
    }

    /// <summary>
    /// Reads the base job's B2B account id and maps -1 to 0, so the combo selects the Nenhum row.
    /// </summary>
    private long GetEmailAccountId()
    {
      int emailAccount = 0;
      if (_jobBase is TorrelioNfeJobVO)
      {
        emailAccount = ((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)_jobBase).B2BEmailAccountId;
      }
      else if (_jobBase is TorrelioCteJobVO)
      {
        emailAccount = ((TORRELIOEletronicJobVO)(TorrelioCteJobVO)_jobBase).B2BEmailAccountId;
      }
      else if (_jobBase is TorrelioMDFeJobVO)
      {
        emailAccount = ((TORRELIOEletronicJobVO)(TorrelioMDFeJobVO)_jobBase).B2BEmailAccountId;
      }

      return emailAccount == -1 ? 0 : emailAccount;
    }

    /// <summary>
    /// Applies the same -1 to 0 mapping to the message body id.
    /// </summary>
    public long GetBodySubjectId()
    {
      int emailAccount = 0;
      if (_jobBase is TorrelioNfeJobVO)
      {
        emailAccount = ((TorrelioNfeJobVO)_jobBase).B2BBodySubjectId;
      }
      else if (_jobBase is TorrelioCteJobVO)
      {
        emailAccount = ((TorrelioCteJobVO)_jobBase).B2BBodySubjectId;
      }
      else if (_jobBase is TorrelioMDFeJobVO)
      {
        emailAccount = ((TorrelioMDFeJobVO)_jobBase).B2BBodySubjectId;
      }

      return emailAccount == -1 ? 0 : emailAccount;
    }

    /// <summary>
    /// Returns 0, which selects the Nenhum executor entry, when the base job has no executor.
    /// </summary>
    private int GetExecutorId()
    {
      if (_jobBase.ThreadTORRELIOJob != null)
      {
        return _jobBase.ThreadTORRELIOJob.id;
      }
      return 0;
    }

    /// <summary>
    /// Returns the base job's event executor id when it is set and above 0, else 0 for Nenhum.
    /// </summary>
    private int GetEventExecutorId()
    {
      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          TorrelioNfeJobVO jobNfe = (TorrelioNfeJobVO)_jobBase;
          if (jobNfe.EventsExecutor != null && jobNfe.EventsExecutor.id > 0)
          {
            return jobNfe.EventsExecutor.id;
          }
          break;

        case TorrelioJobType.CTeOS:
          TorrelioCteJobVO jobCte = (TorrelioCteJobVO)_jobBase;
          if (jobCte.EventsExecutor != null && jobCte.EventsExecutor.id > 0)
          {
            return jobCte.EventsExecutor.id;
          }
          break;

        case TorrelioJobType.MDFe:
          TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)_jobBase;
          if (jobMdfe.EventsExecutor != null && jobMdfe.EventsExecutor.id > 0)
          {
            return jobMdfe.EventsExecutor.id;
          }
          break;
      }

      return 0;
    }

    #region Eventos

    /// <summary>
    /// Ctrl+N adds a row and Ctrl+D removes one from anywhere in the form. Returning true stops the
    /// keys from reaching the focused control.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == (Keys.Control | Keys.N))
      {
        btnAddJob_Click(null, new EventArgs());
        return true;
      }
      if (keyData == (Keys.Control | Keys.D))
      {
        btnRemoveJob_Click(null, new EventArgs());
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// The first copy is added only after the form appears, so the grid exists and can take focus.
    /// The B2B row is filled from the base job and is the only row of that grid, which
    /// GetDuplicatedJob reads as row 0.
    /// </summary>
    private void TORRELIOJobDuplicateDialog_Shown(object sender, EventArgs e)
    {
      btnAddJob_Click(null, new EventArgs());

      long emailAccountId = GetEmailAccountId();
      long bodySubjectId = GetBodySubjectId();

      this.dtConfigB2B.Rows.Add(new object[] { emailAccountId, bodySubjectId, _jobBase.CertificatesAlertsEmails, _jobBase.B2BCopyEmails });
    }

    /// <summary>
    /// Runs the check for the edited column and then refreshes the save button. Combo columns
    /// without their own check reset a cleared value to 0, so the cell selects the placeholder
    /// entry.
    /// </summary>
    private void dtViewJobs_CellValueChanged(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
    {
      if (dtViewJobs.Rows.Count == 0)
      {
        btnSave.Enabled = false;
        return;
      }

      // Writes made by SetRowError and SetRowSucess also arrive here; they only need the button
      // refreshed.
      if (_setting) { EnableDisableSaveButton(); return; }

      switch (e.ColumnIndex)
      {
        case 1:
          {
            string jobName = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
            ValidateJobName(e.RowIndex, jobName, true);
          }
          break;

        // Column 2 holds an input path or a JobKey, depending on the base input kind.
        case 2:
          {
            string input = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
            if (_inputFile)
            {
              ValidateInputPath(e.RowIndex, input, true);
            }
            else
            {
              string jobKey = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
              ValidateJobKey(e.RowIndex, jobKey, true);
            }
          }
          break;

        case 3:
          {
            string jobKey = dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
            ValidateEventJobKey(e.RowIndex, jobKey, true);
          }
          break;

        // A cleared certificate becomes 0, which ValidateCertificate then reports as missing.
        case 5:
          if (e.Row.Cells["certificate"].Value == null)
          {
            e.Row.Cells["certificate"].Value = 0;
          }
          int certId = Convert.ToInt32(dtViewJobs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
          ValidateCertificate(e.RowIndex, certId);
          break;

        case 6:
          ValidadSefaz(e.RowIndex, e.Row.Cells["sefaz"].Value?.ToString());
          break;

        case 7:
          if (e.Row.Cells["printer"].Value == null)
          {
            e.Row.Cells["printer"].Value = 0;
          }

          break;

        case 8:
          if (e.Row.Cells["printerContingency"].Value == null)
          {
            e.Row.Cells["printerContingency"].Value = 0;
          }

          break;

        case 9:
          if (e.Row.Cells["executor"].Value == null)
          {
            e.Row.Cells["executor"].Value = 0;
          }

          break;

        case 10:
          if (e.Row.Cells["eventExecutor"].Value == null)
          {
            e.Row.Cells["eventExecutor"].Value = 0;
          }

          break;

        // Columns without a check, such as integration, just re-show the row's current state.
        default:
          SetRowSucess(GetValidationError(e.RowIndex));
          break;
      }

      EnableDisableSaveButton();
    }

    /// <summary>
    /// True only when the grid has rows and the status cell tooltip of every row equals the ready
    /// text written by SetRowSucess. An empty grid disables saving.
    /// </summary>
    private bool CanEnableSaveButton()
    {
      if (dtViewJobs.Rows.Count > 0)
      {
        foreach (GridViewRowInfo dr in dtViewJobs.Rows)
        {
          if (dr.Cells[0].ErrorText != "O job já pode ser salvo.")
          {
            return false;
          }
        }
      }
      else
      {
        return false;
      }
      return true;
    }

    private void EnableDisableSaveButton()
    {
      if (CanEnableSaveButton())
      {
        btnSave.Enabled = true;
      }
      else
      {
        btnSave.Enabled = false;
      }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // Ending the edits commits any value still in an editor. That can run validation and change
      // the row states checked right after.
      dtViewJobs.EndEdit();
      dtConfigB2B.EndEdit();
      EnableDisableSaveButton();
      if (btnSave.Enabled == false) { return; }

      // The prompt uses the count from the last add, remove or save, not a fresh count.
      if (_qtdNewJobs >= 10)
      {
        if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Está ação pode demorar alguns segundos, deseja continuar?") == System.Windows.Forms.DialogResult.No)
        {
          return;
        }
      }

      List<DuplicatedJobVO> duplicatedJobs = new List<DuplicatedJobVO>();
      // All jobs are built before any insert, so the row index stored in each DuplicatedJobVO
      // still matches the grid while the loop runs.
      foreach (GridViewRowInfo drJob in dtViewJobs.Rows)
      {
        var job = GetDuplicatedJob(drJob);
        duplicatedJobs.Add(job);
      }

      //OS JOBS QUE FORAM CRIADOS COM SUCESSO SERAO EXCLUIDOS DAS LINHAS
      List<int> rowsToDelete = new List<int>();
      // Each job goes through three steps in order. A failure in any step writes a message to that
      // row's status cell and moves on to the next job, leaving the row in the grid.
      foreach (DuplicatedJobVO vo in duplicatedJobs)
      {
        //CRIAR A CONEXAO DE ENTRADA
        try
        {
          // Only file input connections are stored here. The returned id is set on the job before
          // the job is inserted, and the input directory is created.
          if (vo.Job.InputConnection is FileInputConnectionVO)
          {
            int fileInputId = _inputService.InsertOrGetInpuntConnection(vo.Job.InputConnection);
            vo.Job.InputConnection.id = fileInputId;
            Directory.CreateDirectory(vo.Job.InputConnection.inputFilePath);
          }
        }
        catch (Exception ex)
        {
          LogError("Ocorreu erro ao tentar criar a conexão de entrada", ex);
          vo.Validation.InsertError = "Ocorreu erro ao tentar criar a conexão de entrada, verifique os logs para mais detalhes.";
          SetRowError(vo.Validation);
          JalvaTec.Util.uUtil.WriteWarningOnEventViewer("Erro ao tentar criar a conexão de entrada. " + ex.Message, "Connector Settings");
          continue;
        }

        //CRIAR A INTEGRACAO
        try
        {
          TORRELIOEletronicJobVO jobEletronico = (TORRELIOEletronicJobVO)vo.Job;
          // Id -1 marks an integration that GetDuplicatedJob changed and that must be inserted.
          // One that still holds the base id is reused as it is.
          if (jobEletronico.Integration != null && jobEletronico.Integration.Id == -1)
          {
            AbstractIntegrationVO integration = jobEletronico.Integration;
            // Token is reset to 0 before the integration is checked and inserted.
            integration.Token = 0;
            _integrationService.CheckIntegration(integration);
            jobEletronico.Integration.Id = _integrationService.InsertIntegration(integration);

            if (jobEletronico.Integration is DefaultIntegrationVO)
            {
              // A new file integration also gets its directory created.
              Directory.CreateDirectory(((DefaultIntegrationVO)jobEletronico.Integration).FilePath);
            }
          }
        }
        catch (BusinessException it)
        {
          // Business errors show their own message on the row. Other exceptions are logged,
          // written to the event viewer and shown with a generic text.
          vo.Validation.InsertError = it.Message;
          SetRowError(vo.Validation);
          continue;
        }
        catch (Exception ex)
        {
          LogError("Ocorreu erro ao tentar criar a integração.", ex);
          vo.Validation.InsertError = "Ocorreu erro ao tentar criar a integração, verifique os logs para mais detalhes.";
          SetRowError(vo.Validation);
          JalvaTec.Util.uUtil.WriteWarningOnEventViewer("Erro ao tentar criar a integração. " + ex.Message, "Connector Settings");
          continue;
        }

        //INSERIR JOB
        try
        {
          // The job is checked before it is inserted. A BusinessException from either call shows
          // its message on the row.
          _jobService.CheckTORRELIOJob(vo.Job);
          _jobService.InsertTorrelioJob(vo.Job, UtilCnf.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
          var newJob = vo.Job;

          // Verifica se o job é executado em alguma instância de conector.
          if ((newJob.ThreadTORRELIOJob?.id ?? 0) > 0 && (newJob.ThreadTORRELIOJob?.ConnectorInstanceId ?? 0) > 0)
          {
            eForms.Services.Cache.OutDocuments.OutCacheUpdater.UpdateJob(newJob);
          }

          _log.Debug($"O job {vo.Job.id} foi duplicado do job {this.txtId.Text}.");
        }
        catch (BusinessException ex)
        {
          vo.Validation.InsertError = ex.Message;
          SetRowError(vo.Validation);
          continue;
        }
        catch (Exception ex)
        {
          LogError("Ocorreu erro ao tentar criar o job", ex);
          vo.Validation.InsertError = "Ocorreu erro ao tentar criar o job, verifique os logs para mais detalhes.";
          SetRowError(vo.Validation);
          JalvaTec.Util.uUtil.WriteWarningOnEventViewer("Erro ao tentar criar o job. " + ex.Message, "Connector Settings");
          continue;
        }

        // Only rows whose three steps all succeeded are queued for removal.
        rowsToDelete.Add(vo.RowIndex);
      }

      //REMOVER JOBS DO GRID DE ACORDO COM SUCESSO DE INSERCAO
      foreach (int rowIndex in rowsToDelete.OrderByDescending(x => x))
      {
        // Rows are removed from the highest index down, so earlier removals do not shift later
        // ones. With rows 1 and 3 saved, removing 3 first leaves row 1 in place; removing 1 first
        // would move the old row 3 to index 2.
        dtViewJobs.Rows.RemoveAt(rowIndex);
        RemoveValidationError(rowIndex);
      }

      // The success message, the count refresh and the disabled button come only once every row
      // has been saved.
      if (dtViewJobs.Rows.Count == 0)
      {
        JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Os jobs foram salvos com sucesso.");
        RefreshQtdNewJobs();
        btnSave.Enabled = false;
      }
    }

    /// <summary>
    /// Writes one error line with the context message, the exception message, the inner exception
    /// message and the stack trace.
    /// </summary>
    private void LogError(string message, Exception ex)
    {
      var msgErro = ex.Message;
      var msgInner = ex.InnerException == null ? "" : ex.InnerException.Message;
      var stacktrace = ex.StackTrace;
      _log.Error(message + " Erro: " + msgErro + " " + msgInner + " StackTrace: " + stacktrace);
    }

    /// <summary>
    /// Builds a new job from one grid row and the B2B row. It clones the base job with id -1 and
    /// applies the row's name, keys or path, integration, output connection, executors and
    /// printers, plus the shared e-mail settings. It returns the job with the row index and a fresh
    /// validation record for reporting save errors.
    /// </summary>
    private DuplicatedJobVO GetDuplicatedJob(GridViewRowInfo drJob)
    {
      TorrelioJobVO job = (TorrelioJobVO)_jobBase.Clone();
      job.id = -1;
      job.jobName = drJob.Cells[1].Value.ToString();
      job.B2BCopyEmails = this.dtConfigB2B.Rows[0].Cells[3].Value?.ToString();
      job.CertificatesAlertsEmails = this.dtConfigB2B.Rows[0].Cells[2].Value?.ToString();
      // The lookup id is turned back into a CNPJ or a name, since the ids in dtCertificate are
      // positions only.
      job.CertName = GetSelectedCertificateCnpj(Convert.ToInt32(drJob.Cells[5].Value));

      // The copy gets its own clone of the base input connection before its fields are changed.
      job.InputConnection = (InputConnectionVO)_jobBase.InputConnection.Clone();
      if (_inputFile)
      {
        job.InputConnection.id = -1;
        job.InputConnection.inputFilePath = drJob.Cells[2].Value?.ToString();
        job.InputConnection.name = $"Entrada {job.jobName}";
        // The input name is cut to 50 characters. A 45-character job name plus the 8-character
        // "Entrada " prefix gives 53, which is trimmed to 50.
        if (job.InputConnection.name.Length > 50)
        {
          job.InputConnection.name = job.InputConnection.name.Substring(0, 50);
        }

        // In file mode both keys are cleared, since they belong to the other input kind.
        job.JobKey = string.Empty;
        switch (_jobType)
        {
          case TorrelioJobType.NFe:
            ((TorrelioNfeJobVO)job).EventsJobKey = string.Empty;
            break;

          case TorrelioJobType.CTeOS:
            ((TorrelioCteJobVO)job).EventsJobKey = string.Empty;
            break;

          case TorrelioJobType.MDFe:
            ((TorrelioMDFeJobVO)job).EventsJobKey = string.Empty;
            break;
        }
      }
      else
      {
        // In key mode both keys come from columns 2 and 3, which the validators have already
        // checked.
        job.JobKey = drJob.Cells[2].Value.ToString();

        string eventKey = drJob.Cells[3].Value.ToString();
        switch (_jobType)
        {
          case TorrelioJobType.NFe:
            ((TorrelioNfeJobVO)job).EventsJobKey = eventKey;
            break;

          case TorrelioJobType.CTeOS:
            ((TorrelioCteJobVO)job).EventsJobKey = eventKey;
            break;

          case TorrelioJobType.MDFe:
            ((TorrelioMDFeJobVO)job).EventsJobKey = eventKey;
            break;
        }
      }

      // The integration is cloned again from the base job. The column 4 text then decides whether
      // it is kept, dropped or marked as new.
      TORRELIOEletronicJobVO jobEletronico = (TORRELIOEletronicJobVO)job;
      if (jobEletronico.Integration != null)
      {
        jobEletronico.Integration = (AbstractIntegrationVO)((TORRELIOEletronicJobVO)_jobBase).Integration.Clone();
        if (_integrationFile)
        {
          DefaultIntegrationVO vo = (DefaultIntegrationVO)jobEletronico.Integration;
          string value = drJob.Cells[4].Value?.ToString();
          // A blank cell removes both the integration and FileIntegration from the copy.
          if (string.IsNullOrWhiteSpace(value))
          {
            jobEletronico.Integration = null;
            jobEletronico.FileIntegration = null;
          }
          else if (vo.FilePath.ToLower() != value.ToLower())
          {
            // A different directory, compared ignoring case, gets a new name and Id -1, so the
            // save inserts it. The same directory keeps the base id and is shared with the base
            // job.
            vo.FilePath = value;
            vo.Name = $"Integração {jobEletronico.jobName}";
            vo.Id = -1;
          }
        }
        else
        {
          DatabaseIntegrationVO vo = (DatabaseIntegrationVO)jobEletronico.Integration;
          string value = drJob.Cells[4].Value?.ToString();
          if (string.IsNullOrWhiteSpace(value))
          {
            jobEletronico.Integration = null;
            jobEletronico.FileIntegration = null;
          }
          else if (vo.TableName.ToLower() != value.ToLower())
          {
            vo.Id = -1;
            vo.Name = $"Integração {jobEletronico.jobName}";
            vo.TableName = value;
            // For a table integration the file path moves beside the base one and takes the job's
            // name. For a job named Novo, "C:\int\Base" becomes "C:\int\Novo".
            vo.FilePath = Path.Combine(Path.GetDirectoryName(vo.FilePath), job.jobName);
          }
        }
      }

      int sefazId = Convert.ToInt32(drJob.Cells[6].Value);
      // The link component is cloned and changed only when the chosen connection differs from the
      // base one. Otherwise the copy keeps what Clone gave it.
      if (_jobBase.TORRELIOLinkComponent.OutputConnection.id != sefazId)
      {
        job.TORRELIOLinkComponent = (TORRELIOLinkComponentVO)_jobBase.TORRELIOLinkComponent.Clone();
        switch (_jobType)
        {
          case TorrelioJobType.NFe:
            job.TORRELIOLinkComponent.OutputConnection = _outputService.FindNfeByCode(sefazId);
            break;

          case TorrelioJobType.CTeOS:
            job.TORRELIOLinkComponent.OutputConnection = _outputService.FindCteByCode(sefazId);
            break;

          case TorrelioJobType.MDFe:
            job.TORRELIOLinkComponent.OutputConnection = _outputService.FindMdfeByCode(sefazId);
            break;
        }
      }

      // An executor id of 0 leaves the job without an executor.
      int executorId = Convert.ToInt32(drJob.Cells[9].Value);
      var threadJb = _executorService.FindThreadTORRELIOJobById(executorId);
      if (executorId > 0)
      {
        job.ThreadTORRELIOJob = threadJb;
      }
      else
      {
        job.ThreadTORRELIOJob = null;
      }

      int eventExecutorId = Convert.ToInt32(drJob.Cells[10].Value);
      EventsExecutorVO eventExecutor = _eventExecutorService.FindEventsExecutorById(eventExecutorId);
      if (executorId <= 0)
      {
        eventExecutor = null;
      }

      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          ((TorrelioNfeJobVO)job).EventsExecutor = eventExecutor;
          break;

        case TorrelioJobType.CTeOS:
          ((TorrelioCteJobVO)job).EventsExecutor = eventExecutor;
          break;

        case TorrelioJobType.MDFe:
          ((TorrelioMDFeJobVO)job).EventsExecutor = eventExecutor;
          break;
      }

      // Printer ids of 0 leave the printers as copied from the base formularies. When both ids are
      // equal, the printer is fetched once and used for both.
      int printerId = Convert.ToInt32(drJob.Cells[7].Value);
      int printerContingencyId = Convert.ToInt32(drJob.Cells[8].Value);
      PrinterVO printer = null;
      PrinterVO printerContingency = null;
      if (printerId > 0)
      {
        printer = _printerService.GetPrinter(printerId, string.Empty);
      }
      if (printerContingencyId > 0)
      {
        if (printerId == printerContingencyId)
        {
          printerContingency = printer;
        }
        else
        {
          printerContingency = _printerService.GetPrinter(printerContingencyId, string.Empty);
        }
      }

      //MODIFICAR FORMULARIOS
      if (_jobBase.Formulary != null && _jobBase.Formulary.Count > 0)
      {
        // Formularies are rebuilt with CloneDefault, each pointing to the new job, and their
        // printers are replaced only when chosen. Sub formularies are rebuilt the same way and
        // linked to their new parent.
        job.Formulary.Clear();
        foreach (FormularyVO formulary in _jobBase.Formulary)
        {
          FormularyVO formularyNew = (FormularyVO)formulary.CloneDefault();
          formularyNew.TorrelioJob = (TorrelioJobVO)job;
          if (printer != null)
          {
            formularyNew.Printer = new FormularyPrinter(printer.id, printer.name);
          }
          if (printerContingency != null)
          {
            formularyNew.PrinterContingency = new FormularyPrinter(printerContingency.id, printerContingency.name);
          }

          if (formulary.Formularies != null && formulary.Formularies.Count > 0)
          {
            formularyNew.Formularies.Clear();
            foreach (FormularyVO subFormulary in formulary.Formularies)
            {
              FormularyVO subFormularyNew = (FormularyVO)subFormulary.CloneDefault();
              subFormularyNew.TorrelioJob = (TorrelioJobVO)job;
              subFormularyNew.ParentFormulary = formularyNew;
              if (printer != null)
              {
                subFormularyNew.Printer = new FormularyPrinter(printer.id, printer.name);
              }
              if (printerContingency != null)
              {
                subFormularyNew.PrinterContingency = new FormularyPrinter(printerContingency.id, printerContingency.name);
              }
              formularyNew.Formularies.Add(subFormularyNew);
            }
          }
          job.Formulary.Add(formularyNew);
        }
      }

      // CTe and MDFe jobs also carry printers on the job itself, and these are set only when
      // chosen.
      if (_jobType == TorrelioJobType.CTeOS)
      {
        TorrelioCteJobVO cte = (TorrelioCteJobVO)job;
        if (printer != null)
        {
          cte.Printer = printer;
        }
        if (printerContingency != null)
        {
          cte.PrinterContingency = printerContingency;
        }
      }
      else if (_jobType == TorrelioJobType.MDFe)
      {
        TorrelioMDFeJobVO mdfe = (TorrelioMDFeJobVO)job;
        if (printer != null)
        {
          mdfe.Printer = printer;
        }
        if (printerContingency != null)
        {
          mdfe.PrinterContingency = printerContingency;
        }
      }

      // -1 is stored when no account or the Nenhum entry (0) is selected. This is the reverse of
      // the mapping in GetEmailAccountId.
      int emailAccountId = -1;
      EmailAccountVO emailAccount = null;
      if (this.dtConfigB2B.Rows[0].Cells[0].Value != null && Convert.ToInt32(this.dtConfigB2B.Rows[0].Cells[0].Value.ToString()) > 0)
      {
        emailAccountId = Convert.ToInt32(this.dtConfigB2B.Rows[0].Cells[0].Value.ToString());
      }

      if (emailAccountId > 0)
      {
        // The account object is loaded only for ids above 0; otherwise it stays null.
        emailAccount = this._emailService.FindEmailAccountById(emailAccountId);
      }

      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          TorrelioNfeJobVO jobNfe = ((TorrelioNfeJobVO)job);
          jobNfe.B2BEmailAccount = emailAccount;
          jobNfe.B2BEmailAccountId = emailAccountId;
          break;

        case TorrelioJobType.CTeOS:
          TorrelioCteJobVO jobCte = (TorrelioCteJobVO)job;
          jobCte.B2BEmailAccount = emailAccount;
          jobCte.B2BEmailAccountId = emailAccountId;
          break;

        case TorrelioJobType.MDFe:
          TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)job;
          jobMdfe.B2BEmailAccount = emailAccount;
          jobMdfe.B2BEmailAccountId = emailAccountId;
          break;
      }

      // The message body id follows the same rule, with -1 for none.
      int bodySubjectId = -1;
      if (this.dtConfigB2B.Rows[0].Cells[1].Value != null && Convert.ToInt32(this.dtConfigB2B.Rows[0].Cells[1].Value.ToString()) > 0)
      {
        bodySubjectId = Convert.ToInt32(this.dtConfigB2B.Rows[0].Cells[1].Value.ToString());
      }

      switch (_jobType)
      {
        case TorrelioJobType.NFe:
          TorrelioNfeJobVO jobNfe = ((TorrelioNfeJobVO)job);
          jobNfe.B2BBodySubjectId = bodySubjectId;
          break;

        case TorrelioJobType.CTeOS:
          TorrelioCteJobVO jobCte = (TorrelioCteJobVO)job;
          jobCte.B2BBodySubjectId = bodySubjectId;
          break;

        case TorrelioJobType.MDFe:
          TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)job;
          jobMdfe.B2BBodySubjectId = bodySubjectId;
          break;
      }

      // A base value of 0 becomes 10; any other value is kept.
      job.SyncParalelism = _jobBase.SyncParalelism == 0 ? 10 : _jobBase.SyncParalelism;
      // These options and the PowerBI configuration are not carried over to copies.
      job.TORRELIOSpaceDataAnalysis = false;
      job.TORRELIOSpaceFinancialReconciliation = false;

      if (job is TorrelioNfeJobVO nfeJobVO) { nfeJobVO.PowerBIConfig = null; }
      else if (job is TorrelioCteJobVO cteJobVO) { cteJobVO.PowerBIConfig = null; }

      // RowIndex ties save errors and successful removals back to the grid row.
      DuplicatedJobVO createdJob = new DuplicatedJobVO()
      {
        RowIndex = drJob.Index,
        Job = job,
        Validation = new ValidationDuplicateJobVO(drJob.Index)
      };

      return createdJob;
    }

    /// <summary>
    /// Keeps _qtdNewJobs and the count box in step with the grid.
    /// </summary>
    private void RefreshQtdNewJobs()
    {
      _qtdNewJobs = dtViewJobs.Rows.Count;
      txtQtdNewJobs.Text = _qtdNewJobs.ToString();
    }

    private void btnAddJob_Click(object sender, EventArgs e)
    {
      AddNewRow();
      RefreshQtdNewJobs();
    }

    /// <summary>
    /// Removes the current row after confirmation, then shifts the remaining validation records and
    /// refreshes the count and the save button. A message is shown when nothing is selected.
    /// </summary>
    private void btnRemoveJob_Click(object sender, EventArgs e)
    {
      if (dtViewJobs.SelectedRows.Count > 0)
      {
        if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja deletar o job selecionado?") == System.Windows.Forms.DialogResult.Yes)
        {
          // The index of CurrentRow is used for both removals, so grid rows and validation records
          // stay aligned.
          int removedIndex = dtViewJobs.Rows.IndexOf(dtViewJobs.CurrentRow);
          dtViewJobs.Rows.RemoveAt(removedIndex);
          RemoveValidationError(removedIndex);
          RefreshQtdNewJobs();
          EnableDisableSaveButton();
        }
      }
      else
      {
        JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Selecione ao menos um job para deletar.", MessageEnum.Warning);
      }
    }

    /// <summary>
    /// Asks before closing while unsaved rows remain; declining cancels the close.
    /// </summary>
    private void TORRELIOJobDuplicateDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (dtViewJobs.Rows.Count > 0)
      {
        if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja realmente fechar esta janela sem salvar as alterações?") != DialogResult.Yes)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// After a cell is validated, the other rows are rechecked without the database, so clashes
    /// that involved the edited row are cleared or raised on them too. For example, rows 0 and 1
    /// both named X are both errors; renaming row 1 to Y lets the recheck of row 0 find no clash.
    /// </summary>
    private void dtViewJobs_CellValidated(object sender, Telerik.WinControls.UI.CellValidatedEventArgs e)
    {
      foreach (GridViewRowInfo dr in dtViewJobs.Rows)
      {
        if (dr.Index != e.RowIndex)
        {
          ValidateJobName(dr.Index, dr.Cells[1].Value?.ToString(), false);

          if (_inputFile)
          {
            ValidateInputPath(dr.Index, dr.Cells[2].Value?.ToString(), false);
          }
          else
          {
            ValidateJobKey(dr.Index, dr.Cells[2].Value?.ToString(), false);
            ValidateEventJobKey(dr.Index, dr.Cells[3].Value?.ToString(), false);
          }
        }
      }
    }

    #endregion Eventos

    /// <summary>
    /// Index 1 is the B2B tab. Opening it puts the editor on the first column of its single row.
    /// </summary>
    private void tabDuplicateJobs_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (tabDuplicateJobs.SelectedIndex == 1)
      {
        dtConfigB2B.GridNavigator.Select(dtConfigB2B.Rows[dtConfigB2B.Rows.Count - 1], dtConfigB2B.Columns.Cast<GridViewDataColumn>().ToList()[0]);
        dtConfigB2B.BeginEdit();
      }
    }

    /// <summary>
    /// Resets a cleared account or message body to 0, so it selects Nenhum. The other columns need
    /// nothing.
    /// </summary>
    private void dtConfigB2B_CellValueChanged(object sender, GridViewCellEventArgs e)
    {
      if (_setting) { return; }

      switch (e.ColumnIndex)
      {
        case 0:
          if (e.Row.Cells[0].Value == null)
          {
            e.Row.Cells[0].Value = 0;
          }

          break;

        case 1:
          if (e.Row.Cells[1].Value == null)
          {
            e.Row.Cells[1].Value = 0;
          }

          break;
      }
    }

    /// <summary>
    /// Disposes the designer components before the base form.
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
    /// Designer layout. The order of the columns added to dtViewJobs and dtConfigB2B fixes the cell
    /// indexes the rest of the form reads. gridImages holds the ready icon at index 0 and the error
    /// icon at index 1.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn6 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOJobDuplicateDialog));
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn7 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn8 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
      this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
      this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.dtViewJobs = new Telerik.WinControls.UI.RadGridView();
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.btnAddJob = new System.Windows.Forms.ToolStripButton();
      this.btnRemoveJob = new System.Windows.Forms.ToolStripButton();
      this.dsCertificates = new System.Data.DataSet();
      this.dtCertificate = new System.Data.DataTable();
      this.dataColumn1 = new System.Data.DataColumn();
      this.dataColumn4 = new System.Data.DataColumn();
      this.dsSefaz = new System.Data.DataSet();
      this.dtSefaz = new System.Data.DataTable();
      this.dataColumn2 = new System.Data.DataColumn();
      this.dataColumn3 = new System.Data.DataColumn();
      this.dsPrinters = new System.Data.DataSet();
      this.dtPrinters = new System.Data.DataTable();
      this.dataColumn5 = new System.Data.DataColumn();
      this.dataColumn6 = new System.Data.DataColumn();
      this.dsExecutors = new System.Data.DataSet();
      this.dtExecutors = new System.Data.DataTable();
      this.dataColumn7 = new System.Data.DataColumn();
      this.dataColumn8 = new System.Data.DataColumn();
      this.dsEventExecutor = new System.Data.DataSet();
      this.dtEventExecutor = new System.Data.DataTable();
      this.dataColumn9 = new System.Data.DataColumn();
      this.dataColumn10 = new System.Data.DataColumn();
      this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
      this.btnSave = new System.Windows.Forms.Button();
      this.gridImages = new System.Windows.Forms.ImageList(this.components);
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this.txtQtdNewJobs = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.visualStudio2012LightTheme = new Telerik.WinControls.Themes.VisualStudio2012LightTheme();
      this.tabDuplicateJobs = new System.Windows.Forms.TabControl();
      this.tbNewJobs = new System.Windows.Forms.TabPage();
      this.tbConfigB2B = new System.Windows.Forms.TabPage();
      this.panInfo = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.lbInfo = new Infragistics.Win.Misc.UltraLabel();
      this.dtConfigB2B = new Telerik.WinControls.UI.RadGridView();
      this.dsEmailAccount = new System.Data.DataSet();
      this.dtAccounts = new System.Data.DataTable();
      this.dataColumn11 = new System.Data.DataColumn();
      this.dataColumn12 = new System.Data.DataColumn();
      this.dsMessageBody = new System.Data.DataSet();
      this.dtMessageBody = new System.Data.DataTable();
      this.dataColumn13 = new System.Data.DataColumn();
      this.dataColumn14 = new System.Data.DataColumn();
      ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
      this.ultraGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs.MasterTemplate)).BeginInit();
      this.toolStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dsCertificates)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsSefaz)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtSefaz)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPrinters)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtPrinters)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsExecutors)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtExecutors)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEventExecutor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtEventExecutor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtQtdNewJobs)).BeginInit();
      this.tabDuplicateJobs.SuspendLayout();
      this.tbNewJobs.SuspendLayout();
      this.tbConfigB2B.SuspendLayout();
      this.panInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtConfigB2B)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtConfigB2B.MasterTemplate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEmailAccount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtAccounts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMessageBody)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtMessageBody)).BeginInit();
      this.SuspendLayout();
      //
      // txtId
      //
      appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
      appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
      appearance1.ForeColorDisabled = System.Drawing.Color.White;
      appearance1.TextHAlignAsString = "Right";
      appearance1.TextVAlignAsString = "Middle";
      this.txtId.Appearance = appearance1;
      this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
      this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtId.Enabled = false;
      this.txtId.Location = new System.Drawing.Point(64, 20);
      this.txtId.Name = "txtId";
      this.txtId.ReadOnly = true;
      this.txtId.Size = new System.Drawing.Size(51, 21);
      this.txtId.TabIndex = 5;
      this.txtId.TabStop = false;
      //
      // ultraLabel1
      //
      this.ultraLabel1.AutoSize = true;
      this.ultraLabel1.Location = new System.Drawing.Point(9, 24);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
      this.ultraLabel1.TabIndex = 8;
      this.ultraLabel1.Text = "Id:";
      //
      // ultraLabel2
      //
      this.ultraLabel2.AutoSize = true;
      this.ultraLabel2.Location = new System.Drawing.Point(9, 49);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
      this.ultraLabel2.TabIndex = 7;
      this.ultraLabel2.Text = "Nome:";
      //
      // ultraGroupBox2
      //
      this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
      this.ultraGroupBox2.Controls.Add(this.txtName);
      this.ultraGroupBox2.Controls.Add(this.ultraLabel2);
      this.ultraGroupBox2.Controls.Add(this.txtId);
      this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
      this.ultraGroupBox2.Location = new System.Drawing.Point(8, 7);
      this.ultraGroupBox2.Name = "ultraGroupBox2";
      this.ultraGroupBox2.Size = new System.Drawing.Size(1133, 78);
      this.ultraGroupBox2.TabIndex = 19;
      this.ultraGroupBox2.Text = "Job a ser duplicado";
      //
      // txtName
      //
      appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
      appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
      appearance2.ForeColorDisabled = System.Drawing.Color.White;
      appearance2.TextHAlignAsString = "Left";
      appearance2.TextVAlignAsString = "Middle";
      this.txtName.Appearance = appearance2;
      this.txtName.BackColor = System.Drawing.Color.DarkSeaGreen;
      this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtName.Enabled = false;
      this.txtName.Location = new System.Drawing.Point(64, 47);
      this.txtName.Name = "txtName";
      this.txtName.ReadOnly = true;
      this.txtName.Size = new System.Drawing.Size(441, 21);
      this.txtName.TabIndex = 9;
      this.txtName.TabStop = false;
      //
      // dtViewJobs
      //
      this.dtViewJobs.BackColor = System.Drawing.SystemColors.Control;
      this.dtViewJobs.BeginEditMode = Telerik.WinControls.RadGridViewBeginEditMode.BeginEditOnKeystroke;
      this.dtViewJobs.Cursor = System.Windows.Forms.Cursors.Default;
      this.dtViewJobs.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.dtViewJobs.ForeColor = System.Drawing.SystemColors.ControlText;
      this.dtViewJobs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.dtViewJobs.Location = new System.Drawing.Point(2, 31);
      //
      //
      //
      this.dtViewJobs.MasterTemplate.AllowAddNewRow = false;
      this.dtViewJobs.MasterTemplate.AllowDeleteRow = false;
      gridViewImageColumn1.EnableExpressionEditor = false;
      gridViewImageColumn1.FieldName = "chk";
      gridViewImageColumn1.Name = "chk";
      gridViewImageColumn1.Width = 30;
      gridViewTextBoxColumn1.EnableExpressionEditor = false;
      gridViewTextBoxColumn1.FieldName = "jobName";
      gridViewTextBoxColumn1.HeaderText = "Nome";
      gridViewTextBoxColumn1.MaxLength = 50;
      gridViewTextBoxColumn1.Name = "jobName";
      gridViewTextBoxColumn1.Width = 120;
      gridViewTextBoxColumn2.EnableExpressionEditor = false;
      gridViewTextBoxColumn2.FieldName = "entryPath";
      gridViewTextBoxColumn2.HeaderText = "Caminho entrada";
      gridViewTextBoxColumn2.Name = "entryPath";
      gridViewTextBoxColumn2.Width = 145;
      gridViewTextBoxColumn3.EnableExpressionEditor = false;
      gridViewTextBoxColumn3.FieldName = "jobKeyEvent";
      gridViewTextBoxColumn3.HeaderText = "JobKey de Evento";
      gridViewTextBoxColumn3.IsVisible = false;
      gridViewTextBoxColumn3.Name = "jobKeyEvent";
      gridViewTextBoxColumn3.Width = 150;
      gridViewTextBoxColumn4.EnableExpressionEditor = false;
      gridViewTextBoxColumn4.FieldName = "integration";
      gridViewTextBoxColumn4.HeaderText = "Integração";
      gridViewTextBoxColumn4.Name = "integration";
      gridViewTextBoxColumn4.Width = 150;
      gridViewComboBoxColumn1.EnableExpressionEditor = false;
      gridViewComboBoxColumn1.FieldName = "certificate";
      gridViewComboBoxColumn1.HeaderText = "Certificado";
      gridViewComboBoxColumn1.Name = "certificate";
      gridViewComboBoxColumn1.Width = 100;
      gridViewComboBoxColumn2.AllowGroup = false;
      gridViewComboBoxColumn2.AllowHide = false;
      gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      gridViewComboBoxColumn2.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      gridViewComboBoxColumn2.EnableExpressionEditor = false;
      gridViewComboBoxColumn2.FieldName = "sefaz";
      gridViewComboBoxColumn2.HeaderText = "Sefaz";
      gridViewComboBoxColumn2.Name = "sefaz";
      gridViewComboBoxColumn2.VisibleInColumnChooser = false;
      gridViewComboBoxColumn2.Width = 155;
      gridViewComboBoxColumn3.EnableExpressionEditor = false;
      gridViewComboBoxColumn3.FieldName = "printer";
      gridViewComboBoxColumn3.HeaderText = "Impressora";
      gridViewComboBoxColumn3.Name = "printer";
      gridViewComboBoxColumn3.Width = 100;
      gridViewComboBoxColumn4.EnableExpressionEditor = false;
      gridViewComboBoxColumn4.FieldName = "printerContingency";
      gridViewComboBoxColumn4.HeaderText = "Impressora Contingência";
      gridViewComboBoxColumn4.Name = "printerContingency";
      gridViewComboBoxColumn4.Width = 100;
      gridViewComboBoxColumn5.EnableExpressionEditor = false;
      gridViewComboBoxColumn5.FieldName = "executor";
      gridViewComboBoxColumn5.HeaderText = "Executor";
      gridViewComboBoxColumn5.Name = "executor";
      gridViewComboBoxColumn5.Width = 110;
      gridViewComboBoxColumn6.EnableExpressionEditor = false;
      gridViewComboBoxColumn6.FieldName = "eventExecutor";
      gridViewComboBoxColumn6.HeaderText = "Executor Evento";
      gridViewComboBoxColumn6.Name = "eventExecutor";
      gridViewComboBoxColumn6.Width = 100;
      this.dtViewJobs.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewImageColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewComboBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            gridViewComboBoxColumn5,
            gridViewComboBoxColumn6});
      this.dtViewJobs.MasterTemplate.EnableGrouping = false;
      this.dtViewJobs.MasterTemplate.ViewDefinition = tableViewDefinition1;
      this.dtViewJobs.Name = "dtViewJobs";
      this.dtViewJobs.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.dtViewJobs.Size = new System.Drawing.Size(1120, 438);
      this.dtViewJobs.TabIndex = 5;
      this.dtViewJobs.ThemeName = "VisualStudio2012Light";
      this.dtViewJobs.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtViewJobs_CellEditorInitialized);
      this.dtViewJobs.CellValidated += new Telerik.WinControls.UI.CellValidatedEventHandler(this.dtViewJobs_CellValidated);
      this.dtViewJobs.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtViewJobs_CellValueChanged);
      //
      // toolStrip
      //
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddJob,
            this.btnRemoveJob});
      this.toolStrip.Location = new System.Drawing.Point(3, 3);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(1119, 25);
      this.toolStrip.TabIndex = 4;
      this.toolStrip.Text = "toolStrip1";
      //
      // btnAddJob
      //
      this.btnAddJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnAddJob.Image = ((System.Drawing.Image)(resources.GetObject("btnAddJob.Image")));
      this.btnAddJob.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnAddJob.Name = "btnAddJob";
      this.btnAddJob.Size = new System.Drawing.Size(23, 22);
      this.btnAddJob.Text = "Adicionar Job";
      this.btnAddJob.ToolTipText = "Adicionar novo job (Ctrl+N)";
      this.btnAddJob.Click += new System.EventHandler(this.btnAddJob_Click);
      //
      // btnRemoveJob
      //
      this.btnRemoveJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnRemoveJob.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveJob.Image")));
      this.btnRemoveJob.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnRemoveJob.Name = "btnRemoveJob";
      this.btnRemoveJob.Size = new System.Drawing.Size(23, 22);
      this.btnRemoveJob.Text = "Remover Job";
      this.btnRemoveJob.ToolTipText = "Deletar job (Ctrl+D)";
      this.btnRemoveJob.Click += new System.EventHandler(this.btnRemoveJob_Click);
      //
      // dsCertificates
      //
      this.dsCertificates.DataSetName = "dsCertificates";
      this.dsCertificates.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
      //
      // dtCertificate
      //
      this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn4});
      this.dtCertificate.TableName = "dtCertificate";
      //
      // dataColumn1
      //
      this.dataColumn1.ColumnName = "id";
      this.dataColumn1.DataType = typeof(int);
      //
      // dataColumn4
      //
      this.dataColumn4.ColumnName = "name";
      //
      // dsSefaz
      //
      this.dsSefaz.DataSetName = "dsSefaz";
      this.dsSefaz.Tables.AddRange(new System.Data.DataTable[] {
            this.dtSefaz});
      //
      // dtSefaz
      //
      this.dtSefaz.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn3});
      this.dtSefaz.TableName = "dtSefaz";
      //
      // dataColumn2
      //
      this.dataColumn2.ColumnName = "id";
      this.dataColumn2.DataType = typeof(int);
      //
      // dataColumn3
      //
      this.dataColumn3.ColumnName = "name";
      //
      // dsPrinters
      //
      this.dsPrinters.DataSetName = "dsPrinters";
      this.dsPrinters.Tables.AddRange(new System.Data.DataTable[] {
            this.dtPrinters});
      //
      // dtPrinters
      //
      this.dtPrinters.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6});
      this.dtPrinters.TableName = "dtPrinters";
      //
      // dataColumn5
      //
      this.dataColumn5.ColumnName = "id";
      this.dataColumn5.DataType = typeof(int);
      //
      // dataColumn6
      //
      this.dataColumn6.ColumnName = "name";
      //
      // dsExecutors
      //
      this.dsExecutors.DataSetName = "dsExecutors";
      this.dsExecutors.Tables.AddRange(new System.Data.DataTable[] {
            this.dtExecutors});
      //
      // dtExecutors
      //
      this.dtExecutors.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8});
      this.dtExecutors.TableName = "dtExecutors";
      //
      // dataColumn7
      //
      this.dataColumn7.ColumnName = "id";
      this.dataColumn7.DataType = typeof(int);
      //
      // dataColumn8
      //
      this.dataColumn8.ColumnName = "name";
      //
      // dsEventExecutor
      //
      this.dsEventExecutor.DataSetName = "dsEventExecutor";
      this.dsEventExecutor.Tables.AddRange(new System.Data.DataTable[] {
            this.dtEventExecutor});
      //
      // dtEventExecutor
      //
      this.dtEventExecutor.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn9,
            this.dataColumn10});
      this.dtEventExecutor.TableName = "dtEventExecutor";
      //
      // dataColumn9
      //
      this.dataColumn9.ColumnName = "id";
      this.dataColumn9.DataType = typeof(int);
      //
      // dataColumn10
      //
      this.dataColumn10.ColumnName = "name";
      //
      // btnSave
      //
      this.btnSave.Enabled = false;
      this.btnSave.Location = new System.Drawing.Point(1062, 593);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(75, 23);
      this.btnSave.TabIndex = 21;
      this.btnSave.Text = "Gravar";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      //
      // gridImages
      //
      this.gridImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("gridImages.ImageStream")));
      this.gridImages.TransparentColor = System.Drawing.Color.Transparent;
      this.gridImages.Images.SetKeyName(0, "Symbol Check.png");
      this.gridImages.Images.SetKeyName(1, "Symbol Delete.png");
      //
      // ultraLabel3
      //
      this.ultraLabel3.AutoSize = true;
      this.ultraLabel3.Location = new System.Drawing.Point(17, 599);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(142, 14);
      this.ultraLabel3.TabIndex = 11;
      this.ultraLabel3.Text = "Quantidade de novos Jobs:";
      //
      // txtQtdNewJobs
      //
      appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
      appearance3.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
      appearance3.ForeColorDisabled = System.Drawing.Color.White;
      appearance3.TextHAlignAsString = "Right";
      appearance3.TextVAlignAsString = "Middle";
      this.txtQtdNewJobs.Appearance = appearance3;
      this.txtQtdNewJobs.BackColor = System.Drawing.Color.DarkSeaGreen;
      this.txtQtdNewJobs.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.txtQtdNewJobs.Enabled = false;
      this.txtQtdNewJobs.Location = new System.Drawing.Point(165, 595);
      this.txtQtdNewJobs.Name = "txtQtdNewJobs";
      this.txtQtdNewJobs.ReadOnly = true;
      this.txtQtdNewJobs.Size = new System.Drawing.Size(65, 21);
      this.txtQtdNewJobs.TabIndex = 10;
      this.txtQtdNewJobs.TabStop = false;
      //
      // tabDuplicateJobs
      //
      this.tabDuplicateJobs.Controls.Add(this.tbNewJobs);
      this.tabDuplicateJobs.Controls.Add(this.tbConfigB2B);
      this.tabDuplicateJobs.Location = new System.Drawing.Point(8, 91);
      this.tabDuplicateJobs.Name = "tabDuplicateJobs";
      this.tabDuplicateJobs.SelectedIndex = 0;
      this.tabDuplicateJobs.Size = new System.Drawing.Size(1133, 498);
      this.tabDuplicateJobs.TabIndex = 22;
      this.tabDuplicateJobs.SelectedIndexChanged += new System.EventHandler(this.tabDuplicateJobs_SelectedIndexChanged);
      //
      // tbNewJobs
      //
      this.tbNewJobs.Controls.Add(this.dtViewJobs);
      this.tbNewJobs.Controls.Add(this.toolStrip);
      this.tbNewJobs.Location = new System.Drawing.Point(4, 22);
      this.tbNewJobs.Name = "tbNewJobs";
      this.tbNewJobs.Padding = new System.Windows.Forms.Padding(3);
      this.tbNewJobs.Size = new System.Drawing.Size(1125, 472);
      this.tbNewJobs.TabIndex = 0;
      this.tbNewJobs.Text = "Novos Jobs";
      this.tbNewJobs.UseVisualStyleBackColor = true;
      //
      // tbConfigB2B
      //
      this.tbConfigB2B.Controls.Add(this.dtConfigB2B);
      this.tbConfigB2B.Controls.Add(this.panInfo);
      this.tbConfigB2B.Location = new System.Drawing.Point(4, 22);
      this.tbConfigB2B.Name = "tbConfigB2B";
      this.tbConfigB2B.Padding = new System.Windows.Forms.Padding(3);
      this.tbConfigB2B.Size = new System.Drawing.Size(1125, 472);
      this.tbConfigB2B.TabIndex = 1;
      this.tbConfigB2B.Text = "Configuração de B2B";
      this.tbConfigB2B.UseVisualStyleBackColor = true;
      //
      // panInfo
      //
      this.panInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.panInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panInfo.Controls.Add(this.pictureBox1);
      this.panInfo.Controls.Add(this.lbInfo);
      this.panInfo.Location = new System.Drawing.Point(6, 438);
      this.panInfo.Name = "panInfo";
      this.panInfo.Size = new System.Drawing.Size(1113, 30);
      this.panInfo.TabIndex = 63;
      //
      // pictureBox1
      //
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(7, 2);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(22, 26);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      //
      // lbInfo
      //
      this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      appearance4.TextVAlignAsString = "Middle";
      this.lbInfo.Appearance = appearance4;
      this.lbInfo.Location = new System.Drawing.Point(35, 5);
      this.lbInfo.Name = "lbInfo";
      this.lbInfo.Size = new System.Drawing.Size(1050, 22);
      this.lbInfo.TabIndex = 1;
      this.lbInfo.Text = "As opções configuradas nesta aba serão aplicadas em todos os jobs que estão sendo duplicados.";
      //
      // dtConfigB2B
      //
      this.dtConfigB2B.BackColor = System.Drawing.SystemColors.Control;
      this.dtConfigB2B.BeginEditMode = Telerik.WinControls.RadGridViewBeginEditMode.BeginEditOnKeystroke;
      this.dtConfigB2B.Cursor = System.Windows.Forms.Cursors.Default;
      this.dtConfigB2B.Font = new System.Drawing.Font("Segoe UI", 8.25F);
      this.dtConfigB2B.ForeColor = System.Drawing.SystemColors.ControlText;
      this.dtConfigB2B.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.dtConfigB2B.Location = new System.Drawing.Point(2, 3);
      //
      //
      //
      this.dtConfigB2B.MasterTemplate.AllowAddNewRow = false;
      this.dtConfigB2B.MasterTemplate.AllowDeleteRow = false;
      gridViewComboBoxColumn7.EnableExpressionEditor = false;
      gridViewComboBoxColumn7.FieldName = "account";
      gridViewComboBoxColumn7.HeaderText = "Conta de e-mail";
      gridViewComboBoxColumn7.Name = "account";
      gridViewComboBoxColumn7.Width = 200;
      gridViewComboBoxColumn8.EnableExpressionEditor = false;
      gridViewComboBoxColumn8.FieldName = "messageBody";
      gridViewComboBoxColumn8.HeaderText = "Assunto/Corpo";
      gridViewComboBoxColumn8.Name = "messageBody";
      gridViewComboBoxColumn8.Width = 200;
      gridViewTextBoxColumn5.EnableExpressionEditor = false;
      gridViewTextBoxColumn5.FieldName = "destAlertCert";
      gridViewTextBoxColumn5.HeaderText = "Destinatários para alerta de expiração de certificados";
      gridViewTextBoxColumn5.Name = "destAlertCert";
      gridViewTextBoxColumn5.Width = 350;
      gridViewTextBoxColumn6.EnableExpressionEditor = false;
      gridViewTextBoxColumn6.FieldName = "desctCopy";
      gridViewTextBoxColumn6.HeaderText = "Destinatários para cópia de e-mail B2B";
      gridViewTextBoxColumn6.Name = "desctCopy";
      gridViewTextBoxColumn6.Width = 350;
      this.dtConfigB2B.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewComboBoxColumn7,
            gridViewComboBoxColumn8,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6});
      this.dtConfigB2B.MasterTemplate.EnableGrouping = false;
      this.dtConfigB2B.MasterTemplate.ViewDefinition = tableViewDefinition2;
      this.dtConfigB2B.Name = "dtConfigB2B";
      this.dtConfigB2B.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.dtConfigB2B.Size = new System.Drawing.Size(1120, 429);
      this.dtConfigB2B.TabIndex = 64;
      this.dtConfigB2B.ThemeName = "VisualStudio2012Light";
      this.dtConfigB2B.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtConfigB2B_CellEditorInitialized);
      this.dtConfigB2B.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.dtConfigB2B_CellValueChanged);
      //
      // dsEmailAccount
      //
      this.dsEmailAccount.DataSetName = "NewDataSet";
      this.dsEmailAccount.Tables.AddRange(new System.Data.DataTable[] {
            this.dtAccounts});
      //
      // dtAccounts
      //
      this.dtAccounts.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn11,
            this.dataColumn12});
      this.dtAccounts.TableName = "dtAccounts";
      //
      // dataColumn11
      //
      this.dataColumn11.Caption = "Id";
      this.dataColumn11.ColumnName = "id";
      this.dataColumn11.DataType = typeof(long);
      //
      // dataColumn12
      //
      this.dataColumn12.Caption = "Nome";
      this.dataColumn12.ColumnName = "name";
      //
      // dsMessageBody
      //
      this.dsMessageBody.DataSetName = "NewDataSet";
      this.dsMessageBody.Tables.AddRange(new System.Data.DataTable[] {
            this.dtMessageBody});
      //
      // dtMessageBody
      //
      this.dtMessageBody.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn13,
            this.dataColumn14});
      this.dtMessageBody.TableName = "dtMessageBody";
      //
      // dataColumn13
      //
      this.dataColumn13.Caption = "Id";
      this.dataColumn13.ColumnName = "id";
      this.dataColumn13.DataType = typeof(long);
      //
      // dataColumn14
      //
      this.dataColumn14.Caption = "Nome";
      this.dataColumn14.ColumnName = "name";
      //
      // TORRELIOJobDuplicateDialog
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(1153, 628);
      this.Controls.Add(this.tabDuplicateJobs);
      this.Controls.Add(this.txtQtdNewJobs);
      this.Controls.Add(this.ultraLabel3);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.ultraGroupBox2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TORRELIOJobDuplicateDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Duplicador de Job";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOJobDuplicateDialog_FormClosing);
      this.Shown += new System.EventHandler(this.TORRELIOJobDuplicateDialog_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
      this.ultraGroupBox2.ResumeLayout(false);
      this.ultraGroupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtViewJobs)).EndInit();
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dsCertificates)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsSefaz)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtSefaz)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPrinters)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtPrinters)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsExecutors)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtExecutors)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEventExecutor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtEventExecutor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtQtdNewJobs)).EndInit();
      this.tabDuplicateJobs.ResumeLayout(false);
      this.tbNewJobs.ResumeLayout(false);
      this.tbNewJobs.PerformLayout();
      this.tbConfigB2B.ResumeLayout(false);
      this.panInfo.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtConfigB2B.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtConfigB2B)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsEmailAccount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtAccounts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsMessageBody)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtMessageBody)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
