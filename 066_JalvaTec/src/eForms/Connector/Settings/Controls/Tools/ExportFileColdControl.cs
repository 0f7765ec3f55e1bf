/*
 * A Windows Forms control for exporting documents stored in Cold connections to a folder as XML or
 * PDF files, for one document kind at a time: NF-e, CT-e, CT-e Entrada or MDF-e. The constructor
 * gets the output-connection and Cold services from the connector service factory and fills the
 * Cold-type and file-type combos. Choosing a Cold type reloads the connection grid and switches
 * the CNPJ filters that apply; choosing a file type reloads the export options. The process button
 * resets the run counters and the compression map, locks the inputs and starts a background thread
 * running Process. The stop button only raises _abort.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Log;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.OutputConnection.exception;
using JalvaTec.Services.Business.Version;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class ExportFileColdControl : UserControl
    {
        /// <summary>
        /// Lists every Cold connection; LoadColdConnections keeps only those whose SpecialKind
        /// matches the chosen type.
        /// </summary>
        private IOutputConnectionService _outConnectionService;
        /// <summary>
        /// Used by FilterByTpEmisCTe to read the OID and IDE_ID columns of stored documents.
        /// </summary>
        private IColdService _coldService;
        /// <summary>
        /// Cleared when a run starts and set by the stop button; setting it does not stop the
        /// worker thread by itself.
        /// </summary>
        private bool _abort = false;
        /// <summary>
        /// Run counters; btnProcess_Click_1 zeroes every one of them before a new thread starts.
        /// </summary>
        private int _filesCreated = 0;
        private int _cancelFilesCreated = 0;
        private int _eventsFilesCreated = 0;
        private int _pdfFilesCreated = 0;
        private int _totalRegisters = 0;
        private int _progress = 0;
        private int _imgCreated = 0;
        /// <summary>
        /// Maps a key path to the files gathered under it; CompressFiles writes one zip per key and
        /// deletes the listed files. It is replaced with a fresh map at the start of each run.
        /// </summary>
        private Dictionary<string, List<string>> _filesToCompress;
        /// <summary>
        /// IncrementProgressBarValueCountDocumentsByCold parses this through ToString, so it must
        /// hold a whole number within int range: 12.0 formats as "12" and becomes 12.
        /// </summary>
        private double _statusProgressBarCountCold;
        private System.ComponentModel.IContainer components;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private DataSet dsColds;
        private DataTable dtCold;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private FolderBrowserDialog folderBrowserDialog1;
        private DataSet dsExportTypes;
        /// <summary>
        /// Rows of code and description for the export options; LoadExportTypes rebuilds them
        /// whenever the file type changes.
        /// </summary>
        private DataTable dtExportTypes;
        private DataColumn dataColumn4;
        private UltraTabPageControl ultraTabPageControl2;
        private DataSet dsColdType;
        /// <summary>
        /// Column 0 holds the numeric code that the handlers cast straight to ColdTypeEnum.
        /// </summary>
        private DataTable dtColdType;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private UltraGrid gridColdConnections;
        private DataSet dsColdConnections;
        /// <summary>
        /// Each row is id, name and a boolean selection flag: the name filter reads cell 1, and the
        /// click handler flips cell 2.
        /// </summary>
        private DataTable dtColdConnections;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private DataColumn dataColumn11;
        private UltraCombo cbColdType;
        private UltraLabel ultraLabel8;
        private UltraTextEditor txtDocNumber;
        private UltraLabel ultraLabel9;
        private UltraTextEditor txtKey;
        private UltraTextEditor txtCnpjDest;
        private UltraTextEditor txtCnpjRemetente;
        private UltraTextEditor txtCnpjRecebedor;
        private UltraTextEditor txtCnpjExpedidor;
        private UltraTextEditor txtCnpjTomador;
        private UltraTextEditor txtCnpjEmit;
        private UltraLabel ultraLabel11;
        private UltraLabel ultraLabel12;
        private UltraLabel ultraLabel13;
        private UltraLabel ultraLabel14;
        private UltraDateTimeEditor cmbDEmiTo;
        private UltraDateTimeEditor cmbDEmiFrom;
        private UltraLabel ultraLabel16;
        private UltraLabel ultraLabel17;
        private UltraLabel ultraLabel18;
        private UltraLabel ultraLabel19;
        private UltraLabel ultraLabel20;
        private UltraLabel ultraLabel56;
        private UltraGroupBox ultraGroupBox21;
        private PictureBox pictureBox10;
        private UltraGroupBox ultraGroupBox4;
        private UltraTextEditor txtDocSerie;
        private UltraLabel ultraLabel21;
        private UltraGroupBox ultraGroupBox5;
        private UltraGroupBox ultraGroupBox3;
        private UltraTextEditor txtColdFilter;
        private UltraLabel ultraLabel15;
        private CheckBox chkNamespace;
        private UltraCombo cbExportType;
        private Label label2;
        private UltraTextEditor txtFolder;
        private UltraLabel ultraLabel22;
        private CheckBox chkZipExport;
        private CheckBox chkGroupExport;
        private UltraGroupBox ultraGroupBox7;
        private Button btnStop;
        private Button btnProcess;
        private ProgressBar pBar;
        private UltraGroupBox ultraGroupBox6;
        private UltraCombo cbFileType;
        private UltraLabel ultraLabel23;
        private DataSet dsFileType;
        /// <summary>
        /// Code 1 is XML and 2 is PDF; cbFileType_ValueChanged treats any code other than 1 as PDF.
        /// </summary>
        private DataTable dtFileType;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private DataColumn dataColumn3;
        private UltraButton btnSelectFolder;
        private UltraLabel lblStatus;
        private UltraLabel ultraLabel1;
        private PictureBox picInfo;
        private ToolTip toolTip1;
        private Button btnTotalDocuments;
        public ExportFileColdControl()
        {
            InitializeComponent();
            // The services are fetched before the combos are filled. If selecting the first Cold
            // type raises cbColdType_ValueChanged, LoadColdConnections needs _outConnectionService
            // to be ready.
            _outConnectionService = (IOutputConnectionService) ConnectorServiceFactory.Instance
                .GetService(ServiceConst.OutputConnection);
            _coldService = (IColdService) ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            LoadColdTypes();
            LoadFileTypes();
            // Both dates start empty, so no date range is preset and StatusButtonTotalDocuments
            // then needs a full key.
            cmbDEmiFrom.Value = null;
            cmbDEmiTo.Value = null;
            // The tooltip text explains the rules: a Cold connection and a folder are required,
            // number and series accept ';' or ':' separators, and CNPJ filters accept ';' lists or
            // a root CNPJ.
            toolTip1.SetToolTip(picInfo,
                "- Ferramenta para geração de arquivos PDF e XML a partir de documentos inseridos no Cold;\n" +
                "- É obrigatório selecionar uma conexão Cold para realizar a pesquisa de documentos e um diretório para salvar os arquivos\n" +
                "- Os campos número e série aceitam valores separados por ';' ou ':'\n" +
                "- Os campos de filtro de CNPJ ou CPF aceitam valores separados por ';', também é possível informar apenas o CNPJ raiz\n" +
                "- Ao selecionar a opção de geração de XML de cancelamento serão analisados apenas documentos com status Cancelado no Cold\n" +
                "- Pode-se interromper o processo de geração dos arquivos a qualquer momento, clicando-se no botão 'Interromper'");
        }
        /// <summary>
        /// Locks the filters, options and main explorer for a run, or unlocks them afterwards. It
        /// touches controls directly, so it belongs on the UI thread.
        /// </summary>
        private void SetMainExplorerEnable(bool enable)
        {
            ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
            cbColdType.Enabled = enable;
            txtKey.Enabled = enable;
            cmbDEmiFrom.Enabled = enable;
            cmbDEmiTo.Enabled = enable;
            txtDocNumber.Enabled = enable;
            txtDocSerie.Enabled = enable;
            txtCnpjEmit.Enabled = enable;
            txtCnpjDest.Enabled = enable;
            // When unlocking, the per-type rules of cbColdType_ValueChanged are applied again, so
            // the party filters that do not apply to the chosen type stay disabled.
            if (enable)
            {
                // Reads the Cold type code from the selected combo row; this throws if no row is
                // selected.
                ColdTypeEnum type = (ColdTypeEnum)(int)this.cbColdType.SelectedRow.Cells[0].Value;
                if (type == ColdTypeEnum.NFe)
                {
                    txtCnpjRemetente.Enabled = false;
                    txtCnpjExpedidor.Enabled = false;
                    txtCnpjRecebedor.Enabled = false;
                    txtCnpjTomador.Enabled = false;
                    cbFileType.Enabled = true;
                }
                else if (type == ColdTypeEnum.MDFe)
                {
                    txtCnpjRemetente.Enabled = false;
                    txtCnpjExpedidor.Enabled = false;
                    txtCnpjRecebedor.Enabled = false;
                    txtCnpjTomador.Enabled = false;
                    // MDF-e has no recipient filter. txtCnpjDest was enabled a few lines above and
                    // is switched off again here.
                    txtCnpjDest.Enabled = false;
                }
                else
                {
                    cbFileType.Enabled = true;
                    txtCnpjRemetente.Enabled = true;
                    txtCnpjExpedidor.Enabled = true;
                    txtCnpjRecebedor.Enabled = true;
                    txtCnpjTomador.Enabled = true;
                    if (type == ColdTypeEnum.CTeEntrada)
                    {
                        // CT-e Entrada is locked to the first file-type row, which LoadFileTypes
                        // fills as XML (code 1).
                        cbFileType.SelectedRow = cbFileType.Rows[0];
                        cbFileType.Enabled = false;
                    }
                }
            }
            else
            {
                // When locking, all four extra party filters and the file type go off, whatever
                // the Cold type is.
                txtCnpjExpedidor.Enabled = enable;
                txtCnpjRecebedor.Enabled = enable;
                txtCnpjRemetente.Enabled = enable;
                txtCnpjTomador.Enabled = enable;
                cbFileType.Enabled = enable;
            }
            gridColdConnections.Enabled = enable;
            txtFolder.Enabled = enable;
            btnSelectFolder.Enabled = enable;
            chkNamespace.Enabled = enable;
            chkZipExport.Enabled = enable;
            chkGroupExport.Enabled = enable;
            cbExportType.Enabled = enable;
            txtColdFilter.Enabled = enable;
        }
        private void SetStatus(string status)
        {
            this.lblStatus.Text = status;
        }
        /// <summary>
        /// Progress text is shown as the caption of ultraGroupBox6, not in a label.
        /// </summary>
        private void SetProgress(string status)
        {
            this.ultraGroupBox6.Text = status;
        }
        private void InitializeProgressBar(int max)
        {
            // The value is not clamped here, so callers must keep later increments within this
            // maximum.
            pBar.Maximum = max;
        }
        private void IncrementProgressBarValue()
        {
            // Adds exactly one step; ProgressBar throws ArgumentOutOfRangeException if the new
            // value passes Maximum.
            pBar.Value = pBar.Value + 1;
        }
        private void IncrementProgressBarValueCountDocumentsByCold()
        {
            pBar.Value = Int32.Parse(this._statusProgressBarCountCold.ToString());
        }
        private void ResetProgressBarValue()
        {
            pBar.Value = 0;
        }
        private void SetBtnStopEnable(bool enable)
        {
            btnStop.Enabled = enable;
        }
        private void SetBtnProcessEnable(bool enable)
        {
            btnProcess.Enabled = enable;
        }
        private void SetBtnbtnTotalDocumentsEnable(bool enable)
        {
            btnTotalDocuments.Enabled = enable;
        }
        /// <summary>
        /// Allows letters, digits, backspace and the Ctrl+C, Ctrl+V and Ctrl+A control characters.
        /// A ';' is accepted only after some text and never twice in a row: "123" plus ';' is kept,
        /// "123;" plus ';' is refused. The check looks at the last character of the whole text, not
        /// at the caret.
        /// </summary>
        private void filter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) || e.KeyChar.IsIn('\b', '\u0003', '\u0016', '\u0001'))
                return;

            if (e.KeyChar == ';')
            {
                string text = ((UltraTextEditor)sender).Text;
                if (String.IsNullOrEmpty(text))
                {
                    e.Handled = true;
                    return;
                }

                if (text[text.Length - 1] == ';')
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Digits-only entry that allows one separator style per field. A ';' is refused on empty
        /// text, after another ';' or once a ':' is present: "10" plus ';' is kept, "10:20" plus
        /// ';' is refused. A ':' is refused on empty text and whenever text.Contains(':', ';') is
        /// true.
        /// </summary>
        private void filter_KeyPress1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.IsIn('\b', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '\u0003', '\u0016', '\u0001'))
                return;

            if (e.KeyChar.IsIn(';', ':'))
            {
                string text = ((UltraTextEditor)sender).Text;
                if (String.IsNullOrEmpty(text))
                {
                    e.Handled = true;
                    return;
                }

                if (e.KeyChar == ';')
                {
                    char last = text[text.Length - 1];
                    if ((text.Contains(':')) || (last == ';'))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (text.Contains(':', ';'))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Hides grid rows whose name (cell 1) does not contain the filter text, ignoring case; an
        /// empty or blank filter shows every row. Example: filter "PROD" keeps "Cold Produção",
        /// since both sides are lowered before matching.
        /// </summary>
        private void txtColdFilter_ValueChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate wrap the loop so the grid repaints once rather than once
            // per row.
            this.gridColdConnections.BeginUpdate();
            if (String.IsNullOrWhiteSpace(txtColdFilter.Text))
            {
                foreach (UltraGridRow row in this.gridColdConnections.Rows)
                {
                    row.Hidden = false;
                }
            }
            else
            {
                foreach (UltraGridRow row in this.gridColdConnections.Rows)
                {
                    if (row.Cells[1].Text.ToLower().Contains(txtColdFilter.Text.ToLower()))
                    {
                        row.Hidden = false;
                    }
                    else
                    {
                        row.Hidden = true;
                    }
                }
            }
            this.gridColdConnections.Update();
            this.gridColdConnections.EndUpdate();
        }
        /// <summary>
        /// Reloads the connection grid for the new type, which clears any previous selection, then
        /// enables only the party filters that apply. txtCnpjDest is set in every branch here
        /// because nothing else resets it on a type change.
        /// </summary>
        private void cbColdType_ValueChanged(object sender, EventArgs e)
        {
            ColdTypeEnum type = (ColdTypeEnum)(int)cbColdType.SelectedRow.Cells[0].Value;
            LoadColdConnections(type);
            if (type == ColdTypeEnum.NFe)
            {
                txtCnpjRemetente.Enabled = false;
                txtCnpjExpedidor.Enabled = false;
                txtCnpjRecebedor.Enabled = false;
                txtCnpjTomador.Enabled = false;
                cbFileType.Enabled = true;
                txtCnpjDest.Enabled = true;
            }
            else if (type == ColdTypeEnum.MDFe)
            {
                txtCnpjRemetente.Enabled = false;
                txtCnpjExpedidor.Enabled = false;
                txtCnpjRecebedor.Enabled = false;
                txtCnpjTomador.Enabled = false;
                txtCnpjDest.Enabled = false;
            }
            else
            {
                cbFileType.Enabled = true;
                txtCnpjRemetente.Enabled = true;
                txtCnpjExpedidor.Enabled = true;
                txtCnpjRecebedor.Enabled = true;
                txtCnpjTomador.Enabled = true;
                txtCnpjDest.Enabled = true;
                if (type == ColdTypeEnum.CTeEntrada)
                {
                    cbFileType.SelectedRow = cbFileType.Rows[0];
                    cbFileType.Enabled = false;
                }
            }
        }
        /// <summary>
        /// A click on any cell of a row flips that row's selection flag in cell 2. The bool cast
        /// relies on LoadColdConnections creating rows with false rather than a null value.
        /// </summary>
        private void gridColdConnections_ClickCell(object sender, ClickCellEventArgs e)
        {
            this.gridColdConnections.BeginUpdate();
            if ((bool)e.Cell.Row.Cells[2].Value)
            {
                e.Cell.Row.Cells[2].Value = false;
            }
            else
            {
                e.Cell.Row.Cells[2].Value = true;
            }
            this.gridColdConnections.EndUpdate();
            // Called after each toggle so dependent state is refreshed from the new selection.
            DoOperation();
        }
        private void cbFileType_ValueChanged(object sender, EventArgs e)
        {
            // Code 1 (XML) loads the XML export options; any other code loads the PDF options.
            int type = (int)(cbFileType.SelectedRow.Cells[0].Value);
            if (type == 1)
            {
                LoadExportTypes(FileTypeEnum.Xml);
            }
            else
            {
                LoadExportTypes(FileTypeEnum.Pdf);
            }
        }
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked, so cancelling still copies SelectedPath, which is
            // the previous choice or empty, into txtFolder.
            this.folderBrowserDialog1.ShowDialog();
            txtFolder.Text = this.folderBrowserDialog1.SelectedPath;
        }
        private void btnProcess_Click_1(object sender, EventArgs e)
        {
            // The button states are switched before the thread starts, so a second click cannot
            // start a second run.
            _abort = false;
            btnStop.Enabled = true;
            btnProcess.Enabled = false;
            btnTotalDocuments.Enabled = false;
            try
            {
                List<int> ids = GetColdSelecteds();
                // An empty date editor gives null, meaning that end of the range is open.
                DateTime? dtBegin = this.cmbDEmiFrom.Value != null ? (DateTime?)this.cmbDEmiFrom.Value : null;
                DateTime? dtEnd = this.cmbDEmiTo.Value != null ? (DateTime?)this.cmbDEmiTo.Value : null;
                // The check states and dates are read here on the UI thread; the text boxes are
                // read inside the lambda when the thread runs.
                bool simplifiedHeader = this.chkNamespace.Checked;
                bool compress = this.chkZipExport.Checked;
                bool groupFolder = this.chkGroupExport.Checked;

                _filesCreated = 0;
                _cancelFilesCreated = 0;
                _eventsFilesCreated = 0;
                _pdfFilesCreated = 0;
                _totalRegisters = 0;
                _imgCreated = 0;
                _progress = 0;
                pBar.Value = 0;
                // A new map per run, so CompressFiles zips only files from the current run.
                _filesToCompress = new Dictionary<string, List<string>>();
                // The kind and the export option are resolved from the combos before the inputs
                // are locked.
                SpecialMetadataKind specialKind = this.GetSpecialKind();
                DocumentTypeEnum exportType = this.GetDocumentTypeExport();
                this.SetMainExplorerEnable(false);
                // IsBackground lets the application exit even if an export is still running.
                new Thread(() => this.Process(this.txtFolder.Text, specialKind, exportType, ids, this.txtKey.Text,
                    dtBegin, dtEnd, this.txtDocNumber.Text, this.txtDocSerie.Text, this.txtCnpjEmit.Text,
                    this.txtCnpjDest.Text, this.txtCnpjRemetente.Text, this.txtCnpjRecebedor.Text,
                    this.txtCnpjExpedidor.Text, this.txtCnpjTomador.Text, simplifiedHeader, compress, groupFolder))
                    { IsBackground = true }.Start();
            }
            catch { }
        }
        private void btnStop_Click_1(object sender, EventArgs e)
        {
            this._abort = true;
        }
        /// <summary>
        /// Key field: control characters such as backspace and copy/paste pass, any other
        /// non-alphanumeric key is discarded.
        /// </summary>
        private void txtDocumentKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
                return;

            if (!char.IsLetterOrDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Keeps only the OIDs whose stored key has the same character at index 34 as documentKey.
        /// Example: if documentKey[34] is '1', a row whose IDE_ID, once the prefix is removed,
        /// holds '1' at index 34 is kept, and one holding '2' is dropped. Both keys need at least
        /// 35 characters, or Substring throws; the results follow the order of the retrieved rows.
        /// </summary>
        private List<long> FilterByTpEmisCTe(List<long> ids, string documentKey, string tableName)
        {
            string tpEmis = documentKey.Substring(34, 1);

            DataTable dtResult = _coldService.RetrieveToExport(tableName, "OID", "OID", ids).Tables[0];
            List<long> result = new List<long>();
            foreach (DataRow row in dtResult.Rows)
            {
                // The prefix is removed first so that index 34 in the stored key lines up with
                // index 34 in documentKey.
                string chNFe = Extension.RemoveDocumentKeyPrefix(row["IDE_ID"].ToString());
                if (chNFe.Substring(34, 1) == tpEmis)
                {
                    result.Add(Convert.ToInt64(row["OID"]));
                }
            }

            return result;
        }
        /// <summary>
        /// For each map entry, creates one zip inside the key folder, named through
        /// uIO.VerifyAndDuplicateFile from the folder's last path segment. Every listed file is
        /// added under its bare file name and then deleted. If a read fails partway, the exception
        /// escapes after the zip is disposed, and the files already added exist only inside the
        /// zip.
        /// </summary>
        private void CompressFiles()
        {
            foreach (KeyValuePair<string, List<string>> pair in _filesToCompress)
            {
                using (ZipOutputStream s = new ZipOutputStream(File.Create(Path.Combine(pair.Key,
                         uIO.VerifyAndDuplicateFile(pair.Key, Path.GetFileNameWithoutExtension(pair.Key), "zip")))))
                {
                    //Maximum Compress
                    s.SetLevel(9);

                    foreach (string file in pair.Value)
                    {
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        entry.DateTime = DateTime.Now;
                        s.PutNextEntry(entry);
                        // Each file is read whole into memory before it is written, so memory use
                        // grows with the largest file.
                        byte[] buffer = File.ReadAllBytes(file);
                        s.Write(buffer, 0, buffer.Length);
                        File.Delete(file);
                    }
                }
            }
        }
        /// <summary>
        /// The codes restart at 0 for each file type, so the same number means a different option
        /// under XML than under PDF. The first row is selected after the rows are rebuilt, so the
        /// combo always has a choice.
        /// </summary>
        private void LoadExportTypes(FileTypeEnum type)
        {
            this.dtExportTypes.Rows.Clear();
            if (type == FileTypeEnum.Xml)
            {
                this.dtExportTypes.Rows.Add(new object[] { 0, "XML + Autorização/Denegação de uso" });
                this.dtExportTypes.Rows.Add(new object[] { 1, "Cancelamento (procCanc/procEventoCanc)" });
                this.dtExportTypes.Rows.Add(new object[] { 2, "Todos os eventos de cada tipo (procEvento)" });
                this.dtExportTypes.Rows.Add(new object[] { 3, "Apenas o último evento de cada tipo (procEvento) " });
                this.dtExportTypes.Rows.Add(new object[] { 4, "XML + Autorização/Denegação de uso + Cancelamento" });
            }
            else
            {
                this.dtExportTypes.Rows.Add(new object[] { 0, "DACTE/DANFE/DAMDFE" });
                this.dtExportTypes.Rows.Add(new object[] { 1, "DACTE/DANFE/DAMDFE + Documentos associados" });
                this.dtExportTypes.Rows.Add(new object[] { 2, "Somente documentos associados" });
            }
            this.cbExportType.SelectedRow = this.cbExportType.Rows[0];
        }
        /// <summary>
        /// Adds its rows without clearing first; it is called once, from the constructor.
        /// </summary>
        private void LoadFileTypes()
        {
            this.dtFileType.Rows.Add(new object[] { 1, "XML" });
            this.dtFileType.Rows.Add(new object[] { 2, "PDF" });
            this.cbFileType.SelectedRow = this.cbFileType.Rows[0];
        }
        /// <summary>
        /// Row codes 1 to 4 are cast directly to ColdTypeEnum by the handlers, so they must equal
        /// that enum's numeric values.
        /// </summary>
        private void LoadColdTypes()
        {
            this.dtColdType.Rows.Add(new object[] { 1, "NF-e" });
            this.dtColdType.Rows.Add(new object[] { 2, "CT-e" });
            this.dtColdType.Rows.Add(new object[] { 3, "CT-e Entrada" });
            this.dtColdType.Rows.Add(new object[] { 4, "MDF-e" });
            this.cbColdType.SelectedRow = this.cbColdType.Rows[0];
        }
        /// <summary>
        /// Rebuilds the grid with the connections of the matching SpecialMetadataKind, all
        /// unselected. A type without a case keeps the NFe default, unlike GetSpecialKind, which
        /// returns None.
        /// </summary>
        private void LoadColdConnections(ColdTypeEnum type)
        {
            this.dtColdConnections.Rows.Clear();
            List<ColdConnectionVO> connections = this._outConnectionService.GetColdConnectionList();
            SpecialMetadataKind kind = SpecialMetadataKind.NFe;
            switch (type)
            {
                case ColdTypeEnum.NFe:
                    kind = SpecialMetadataKind.NFe;
                    break;
                case ColdTypeEnum.CTe:
                    kind = SpecialMetadataKind.CTe;
                    break;
                case ColdTypeEnum.CTeEntrada:
                    kind = SpecialMetadataKind.CTeEntrada;
                    break;
                case ColdTypeEnum.MDFe:
                    kind = SpecialMetadataKind.MDFe;
                    break;
            }
            foreach (ColdConnectionVO conn in connections)
            {
                if (conn.SpecialKind == kind)
                {
                    this.dtColdConnections.Rows.Add(new object[] { conn.id, conn.name, false });
                }
            }
            DoOperation();
        }
        /// <summary>
        /// Turns the selected Cold type into the metadata kind passed to Process; an unmatched code
        /// gives None.
        /// </summary>
        private SpecialMetadataKind GetSpecialKind()
        {
            ColdTypeEnum type = (ColdTypeEnum)(int)cbColdType.SelectedRow.Cells[0].Value;
            switch (type)
            {
                case ColdTypeEnum.NFe:
                    return SpecialMetadataKind.NFe;
                case ColdTypeEnum.CTe:
                    return SpecialMetadataKind.CTe;
                case ColdTypeEnum.CTeEntrada:
                    return SpecialMetadataKind.CTeEntrada;
                case ColdTypeEnum.MDFe:
                    return SpecialMetadataKind.MDFe;
            }
            return SpecialMetadataKind.None;
        }
        /// <summary>
        /// Returns the message for the first failed check, or an empty string when all pass. The
        /// order is: key or dates, key length, date range, each CNPJ/CPF field, connection
        /// selection, then folder.
        /// </summary>
        private string ValidateFill()
        {
            string result;

            if (String.IsNullOrWhiteSpace(txtKey.Text) && cmbDEmiFrom.Value == null && cmbDEmiTo.Value == null)
            {
                result = "Preencha a chave do documento ou uma faixa de datas para efetuar a exportação.";
            }
            else if (!String.IsNullOrWhiteSpace(txtKey.Text) && txtKey.Text.Length < 44)
            {
                result = "A chave do documento deve ter 44 dígitos numéricos.";
            }
            else if ((cmbDEmiFrom.Value != null && cmbDEmiTo.Value == null) ||
                     (cmbDEmiTo.Value != null && cmbDEmiFrom.Value == null) ||
                     (cmbDEmiFrom.Value != null && cmbDEmiTo.Value != null &&  Convert.ToDateTime(cmbDEmiFrom.Value) > Convert.ToDateTime(cmbDEmiTo.Value)))
            {
                result = "O intervalo entre a data inicial e a data final não é válido.";
            }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpj("CNPJ do emitente", txtCnpjEmit.Text))))
            {
                //Apenas mostra a mensagem... não faz nada
            }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpjCpf("CNPJ/CPF do destinatário", txtCnpjDest.Text)))) { }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpjCpf("CNPJ/CPF do remetente", txtCnpjRemetente.Text)))) { }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpjCpf("CNPJ/CPF do recebedor", txtCnpjRecebedor.Text)))) { }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpjCpf("CNPJ/CPF do expedidor", txtCnpjExpedidor.Text)))) { }
            else if (!String.IsNullOrWhiteSpace((result = ValidateCnpjCpf("CNPJ/CPF do tomador", txtCnpjTomador.Text)))) { }
            else if (dtColdConnections.Rows.Count == 0 || !ExistColdSelected())
            {
                result = "Selecione ao menos um conexão com o Cold para efetuar a exportação.";
            }
            else if (String.IsNullOrEmpty(txtFolder.Text))
            {
                result = "Selecione o diretório onde será feita a exportação.";
            }
            else if (!Directory.Exists(txtFolder.Text))
            {
                result = "O diretório selecionado não existe.";
            }
            else
            {
                result = String.Empty;
            }

            return result;
        }

        /// <summary>
        /// Enables the total-documents button only when at least one connection is selected and
        /// either both dates are set or the key has 44 or more characters. One date alone counts as
        /// no dates, so a full key is then needed.
        /// </summary>
        private void StatusButtonTotalDocuments()
        {
            if (this.cmbDEmiTo.Value == null || this.cmbDEmiFrom.Value == null)
            {
                if (String.IsNullOrWhiteSpace(txtKey.Text) || txtKey.Text.Length < 44)
                {
                    this.btnTotalDocuments.Enabled = false;
                }
                else
                {
                    if (this.GetColdSelecteds().Count == 0)
                    {
                        this.btnTotalDocuments.Enabled = false;
                    }
                    else
                    {
                        this.btnTotalDocuments.Enabled = true;
                    }
                }
            }
            else
            {
                if (this.GetColdSelecteds().Count == 0)
                {
                    this.btnTotalDocuments.Enabled = false;
                }
                else
                {
                    this.btnTotalDocuments.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Splits the value on ';', drops empty pieces and requires every piece to be 8 or 14
        /// characters long. Example: "12345678;123" returns the message for "123". A blank value,
        /// or one such as ";;" that splits into no pieces, gives an empty string, meaning valid.
        /// </summary>
        private string ValidateCnpj(string campo, string cnpj)
        {
            if (String.IsNullOrWhiteSpace(cnpj))
            {
                return String.Empty;
            }

            string[]cpfCnpjs = cnpj.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (cpfCnpjs.Length > 1)
            {
                foreach (string item in cpfCnpjs)
                {
                    if (item.Length != 8 && item.Length != 14)
                    {
                        return "O valor " + item + " é inválido para o campo " + campo + ".";
                    }
                }
            }
            else
            {
                if (cpfCnpjs.Length == 1 && cpfCnpjs[0].Length != 8 && cpfCnpjs[0].Length != 14)
                {
                    return "O valor " + cpfCnpjs[0] + " é inválido para o campo " + campo + ".";
                }
            }

            return String.Empty;
        }
    }
}
