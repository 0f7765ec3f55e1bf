/*
 * Lists one cleaning execution as name and value rows, filled through reflection over the record's
 * public instance properties, plus one computed row. Closing by button, Enter or Esc returns OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.eForms.VO.DbCleaning;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance
{
    /// <summary>
    /// Shows one execution of the database cleaning (G20), as the history grid's double click opens it: each
    /// value the execution recorded (start and end, settings, rows removed per table, status), read only.
    /// </summary>
    public class ExecutionHistoryDialog : Form
    {
        private ListView lstValues;
        private UltraButton btnClose;

        public ExecutionHistoryDialog(DbHistoryCleaningVO history)
        {
            InitializeComponent();
            // A null record leaves the list empty.
            if (history == null)
                return;

            foreach (PropertyInfo property in typeof(DbHistoryCleaningVO).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                lstValues.Items.Add(new ListViewItem(new[] { property.Name, Convert.ToString(property.GetValue(history, null)) }));
            // The end limit comes from a method rather than a property, so it is added by hand
            // after the reflected rows.
            lstValues.Items.Add(new ListViewItem(new[] { "HoraFimLim", Convert.ToString(history.GetHorFimLim()) }));
        }

        private void InitializeComponent()
        {
            lstValues = new ListView { Name = "lstValues", Location = new Point(12, 12), Size = new Size(460, 380), View = View.Details, FullRowSelect = true, TabIndex = 0 };
            lstValues.Columns.Add("Informação", 220);
            lstValues.Columns.Add("Valor", 220);
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(397, 400), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.OK };

            Controls.AddRange(new Control[] { lstValues, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(484, 435);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Histórico de execução";
        }
    }
}
