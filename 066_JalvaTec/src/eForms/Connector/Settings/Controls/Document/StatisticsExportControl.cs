/*
 * Exports document statistics to CSV. It validates the form, asks the statistics service for a
 * period's records, and only then asks where to save. The service is obtained once, when the
 * control is built, and used for both the query and the file. The checks run in order: date range,
 * CNPJs, then separator. Each failure shows a message and stops before any service call. An empty
 * result also stops before the save dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Document
{
    /// <summary>
    /// Exports the document statistics of a period to a CSV file: output (issuer) or entry
    /// (recipient) documents, for every CNPJ or the CNPJs typed, through the statistics service.
    /// </summary>
    public class StatisticsExportControl : UserControl
    {
        /// <summary>
        /// Taken from the service factory in the constructor, after the controls are created.
        /// </summary>
        private readonly IStatisticsService _statisticsService;
        private UltraLabel lblType;
        private ComboBox cmbType;
        private UltraLabel lblStart;
        private DateTimePicker dtStart;
        private UltraLabel lblEnd;
        private DateTimePicker dtEnd;
        private CheckBox chkAllCnpjs;
        private UltraLabel lblCnpjs;
        private UltraTextEditor txtCnpjs;
        private UltraLabel lblSeparator;
        private UltraTextEditor txtSeparator;
        private UltraButton btnExport;

        public StatisticsExportControl()
        {
            InitializeComponent();
            _statisticsService = (IStatisticsService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Statistics);
        }

        private void chkAllCnpjs_CheckedChanged(object sender, EventArgs e)
        {
            // txtCnpjs starts disabled because chkAllCnpjs starts checked; this keeps the two in
            // step afterwards.
            txtCnpjs.Enabled = !chkAllCnpjs.Checked;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Only the dates are compared, so a period that starts and ends on the same day is
            // accepted.
            if (dtEnd.Value.Date < dtStart.Value.Date)
            {
                ConnectorMain.Instance.ShowMessage("A data final deve ser maior ou igual à data inicial.", MessageEnum.Error);
                return;
            }

            // Splits on semicolons, commas or spaces and drops the empty pieces; for example "111;
            // 222,,333" gives 111, 222 and 333. The list is built and sent even when all CNPJs are
            // checked.
            List<string> cnpjs = (txtCnpjs.Text ?? string.Empty).Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (!chkAllCnpjs.Checked && cnpjs.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Informe os CNPJs ou marque todos os CNPJs.", MessageEnum.Error);
                txtCnpjs.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtSeparator.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o separador do arquivo.", MessageEnum.Error);
                txtSeparator.Focus();
                return;
            }

            // The combo's index is passed as the document kind: 0 for output, 1 for entry. The end
            // bound is the last tick before midnight after the chosen end date, so that whole day
            // is included.
            var statistics = _statisticsService.FindStatistics(cmbType.SelectedIndex, dtStart.Value.Date, dtEnd.Value.Date.AddDays(1).AddTicks(-1), chkAllCnpjs.Checked, cnpjs);
            if (statistics == null || statistics.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Não foram encontradas estatísticas no período informado.", MessageEnum.Information);
                return;
            }

            using (var fileDialog = new SaveFileDialog { Filter = "Arquivo CSV (*.csv)|*.csv", FileName = "Estatisticas.csv" })
            {
                // Cancelling the save dialog ends the export silently, with no message.
                if (fileDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                _statisticsService.CreateCSVFile(statistics, fileDialog.FileName, txtSeparator.Text);
            }

            ConnectorMain.Instance.ShowMessage(statistics.Count + " registro(s) exportado(s).", MessageEnum.Information);
        }

        /// <summary>
        /// The separator field allows one character and starts as ";".
        /// </summary>
        private void InitializeComponent()
        {
            lblType = new UltraLabel { Text = "Documentos:", Location = new Point(12, 15), AutoSize = true };
            cmbType = new ComboBox { Name = "cmbType", Location = new Point(130, 12), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            cmbType.Items.AddRange(new object[] { "Saída (emitente)", "Entrada (destinatário)" });
            cmbType.SelectedIndex = 0;
            lblStart = new UltraLabel { Text = "Data inicial:", Location = new Point(12, 45), AutoSize = true };
            dtStart = new DateTimePicker { Name = "dtStart", Location = new Point(130, 42), Size = new Size(120, 21), Format = DateTimePickerFormat.Short, TabIndex = 1 };
            lblEnd = new UltraLabel { Text = "Data final:", Location = new Point(12, 75), AutoSize = true };
            dtEnd = new DateTimePicker { Name = "dtEnd", Location = new Point(130, 72), Size = new Size(120, 21), Format = DateTimePickerFormat.Short, TabIndex = 2 };
            chkAllCnpjs = new CheckBox { Name = "chkAllCnpjs", Text = "Todos os CNPJs", Location = new Point(130, 102), AutoSize = true, Checked = true, TabIndex = 3 };
            lblCnpjs = new UltraLabel { Text = "CNPJs (separados por ;):", Location = new Point(12, 132), AutoSize = true };
            txtCnpjs = new UltraTextEditor { Name = "txtCnpjs", Location = new Point(160, 129), Size = new Size(300, 21), Enabled = false, TabIndex = 4 };
            lblSeparator = new UltraLabel { Text = "Separador:", Location = new Point(12, 162), AutoSize = true };
            txtSeparator = new UltraTextEditor { Name = "txtSeparator", Location = new Point(130, 159), Size = new Size(40, 21), MaxLength = 1, Text = ";", TabIndex = 5 };
            btnExport = new UltraButton { Name = "btnExport", Text = "Exportar", Location = new Point(385, 195), Size = new Size(75, 23), TabIndex = 6 };
            chkAllCnpjs.CheckedChanged += chkAllCnpjs_CheckedChanged;
            btnExport.Click += btnExport_Click;

            Controls.AddRange(new Control[] { lblType, cmbType, lblStart, dtStart, lblEnd, dtEnd, chkAllCnpjs, lblCnpjs, txtCnpjs, lblSeparator, txtSeparator, btnExport });
            Name = "StatisticsExportControl";
            Size = new Size(480, 230);
        }
    }
}
