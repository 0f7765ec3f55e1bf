/*
 * Builds the suggested patterns from the field type before the controls exist. Each one is listed
 * as its label followed by its pattern, in a window placed at the screen point the caller gives.
 * Picking an entry copies its pattern into the editable box. OK, or a double-click on the list,
 * compiles the box's text as a test, and only if that succeeds stores it in RegexPattern and
 * closes with OK. Cancel leaves RegexPattern null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Services.Business.Cold;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Helper the Cold metadata field dialog opens beside its regular-expression box: it offers the usual
    /// patterns for the field's type, lets the pattern be edited, and returns it in RegexPattern when it is a
    /// valid regular expression.
    /// </summary>
    public class ColdManagerMetaDataFieldRegex : Form
    {
        private ListBox lstPatterns;
        private UltraTextEditor txtPattern;
        private UltraButton btnOk;
        private UltraButton btnCancel;
        /// <summary>
        /// Kept in the same order as the list box items, so a list index maps straight to its
        /// pattern.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _patterns;

        public ColdManagerMetaDataFieldRegex(Point location, FieldType fieldType)
        {
            _patterns = PatternsFor(fieldType);
            InitializeComponent();
            // Manual placement is needed for the Location set next to be used instead of the
            // default position.
            StartPosition = FormStartPosition.Manual;
            Location = location;
            foreach (var pattern in _patterns)
                lstPatterns.Items.Add(pattern.Key + "   " + pattern.Value);
        }

        public string RegexPattern { get; private set; }

        /// <summary>
        /// INTEGER and NUMERIC share the digit patterns, and DATETIME, DATE and TIMESTAMP share the
        /// date patterns. Any type not named here gets the alphanumeric and e-mail pair.
        /// </summary>
        private static List<KeyValuePair<string, string>> PatternsFor(FieldType fieldType)
        {
            var list = new List<KeyValuePair<string, string>>();
            switch (fieldType)
            {
                case FieldType.INTEGER:
                case FieldType.NUMERIC:
                    list.Add(new KeyValuePair<string, string>("Somente números", @"^\d+$"));
                    list.Add(new KeyValuePair<string, string>("CNPJ", @"^\d{14}$"));
                    list.Add(new KeyValuePair<string, string>("CPF", @"^\d{11}$"));
                    list.Add(new KeyValuePair<string, string>("Chave de acesso", @"^\d{44}$"));
                    break;
                case FieldType.DOUBLE:
                    list.Add(new KeyValuePair<string, string>("Decimal", @"^\d+([.,]\d+)?$"));
                    break;
                case FieldType.DATETIME:
                case FieldType.DATE:
                case FieldType.TIMESTAMP:
                    list.Add(new KeyValuePair<string, string>("dd/MM/aaaa", @"^\d{2}/\d{2}/\d{4}$"));
                    list.Add(new KeyValuePair<string, string>("aaaa-MM-dd", @"^\d{4}-\d{2}-\d{2}"));
                    break;
                case FieldType.HOUR:
                    list.Add(new KeyValuePair<string, string>("hh:mm[:ss]", @"^\d{2}:\d{2}(:\d{2})?$"));
                    break;
                default:
                    list.Add(new KeyValuePair<string, string>("Alfanumérico", @"^[A-Za-z0-9 ]+$"));
                    list.Add(new KeyValuePair<string, string>("E-mail", @"^[^@\s]+@[^@\s]+\.[^@\s]+$"));
                    break;
            }
            return list;
        }

        private void lstPatterns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, and that value would index
            // outside the list.
            if (lstPatterns.SelectedIndex >= 0)
                txtPattern.Text = _patterns[lstPatterns.SelectedIndex].Value;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A null text becomes an empty pattern. An empty pattern compiles, so it is accepted.
            string pattern = txtPattern.Text ?? string.Empty;
            try
            {
                // The Regex is built only to validate the pattern. An invalid pattern makes the
                // constructor throw ArgumentException; its message is shown and the dialog stays
                // open with the text unchanged.
                new Regex(pattern);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, "Expressão regular inválida: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            RegexPattern = pattern;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lstPatterns = new ListBox { Name = "lstPatterns", Location = new Point(8, 8), Size = new Size(360, 95), TabIndex = 0 };
            lstPatterns.SelectedIndexChanged += lstPatterns_SelectedIndexChanged;
            lstPatterns.DoubleClick += btnOk_Click;
            txtPattern = new UltraTextEditor { Name = "txtPattern", Location = new Point(8, 110), Size = new Size(360, 21), TabIndex = 1 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(212, 140), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(293, 140), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lstPatterns, txtPattern, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(376, 172);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Text = "Expressões regulares";
        }
    }
}
