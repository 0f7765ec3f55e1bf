/*
 * Modal dialog that collects one CFOP code and one finality value to add to a list of pairs. Every
 * edit of the CFOP box or the finality list runs DoOperation, which shows a message through
 * ConnectorMain and enables Save only when the code passes all checks and the pair is not already
 * in the caller's list. On Save the chosen values are copied into CFOP and Finality, which the
 * caller reads after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class CFOPFinalityDialog : Form
    {
        /// <summary>
        /// The caller's existing pairs, kept by reference and only read here, to reject a duplicate
        /// combination.
        /// </summary>
        private List<KeyValuePair<string, string>> _addedValues;

        public CFOPFinalityDialog(List<KeyValuePair<string, string>> addedValues)
        {
            InitializeComponent();
            _addedValues = addedValues;
            // Setting SelectedIndex to 0 inside LoadComboValues already fires DoOperation; with
            // the CFOP box still empty it stops at the empty-field check, so Save stays disabled.
            LoadComboValues();
        }

        public string CFOP { get; set; }

        public string Finality { get; set; }

        private void btnSave_Click(object sender, EventArgs e)
        {
            CFOP = txtCFOP.Text;
            // Finality holds the item's numeric Value as text, e.g. "2" for the second entry.
            Finality = (((ComboboxItem)dropFinality.SelectedItem).Value.ToString());

            DialogResult = DialogResult.OK;
        }

        private void DoOperation(object sender, EventArgs e)
        {
            // Any non-digit fails: "51a2" gives one match and an error, and a box holding only
            // spaces is caught here before the empty check.
            var regex = new Regex("[^0-9]");

            if (regex.Matches(txtCFOP.Text).Count > 0)
            {
                ConnectorMain.Instance.ShowMessage("Informe somente números para o campo CFOP.", MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            if (String.IsNullOrWhiteSpace(txtCFOP.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o campo CFOP.", MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            if (!txtCFOP.Text.StartsWith("1") &&
                !txtCFOP.Text.StartsWith("2") &&
                !txtCFOP.Text.StartsWith("3") &&
                !txtCFOP.Text.StartsWith("5") &&
                !txtCFOP.Text.StartsWith("6") &&
                !txtCFOP.Text.StartsWith("7"))
            {
                ConnectorMain.Instance.ShowMessage("O campo CFOP deve iniciar com um dos seguintes valores: 1, 2, 3, 5, 6 ou 7",
                    MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            string finality = (((ComboboxItem)dropFinality.SelectedItem).Value.ToString());
            // KeyValuePair compares both strings by value, so a new ("5102", "1") matches an
            // existing ("5102", "1") entry.
            if (_addedValues.Contains(new KeyValuePair<string, string>(txtCFOP.Text, finality)))
            {
                ConnectorMain.Instance.ShowMessage("A combinação de CFOP e Finalidade já consta na lista de " +
                        "combinações cadastradas.", MessageEnum.Error);

                btnSave.Enabled = false;
                return;
            }

            ConnectorMain.Instance.ShowMessage("A combinação já pode ser adicionada.", MessageEnum.Information);
            btnSave.Enabled = true;
        }

        private void LoadComboValues()
        {
            dropFinality.Items.Add(new ComboboxItem() { Text = "1 - NF-e Normal", Value = 1 });
            dropFinality.Items.Add(new ComboboxItem() { Text = "2 - NF-e Complementar", Value = 2 });
            dropFinality.Items.Add(new ComboboxItem() { Text = "3 – NF-e de Ajuste", Value = 3 });
            dropFinality.Items.Add(new ComboboxItem() { Text = "4 - Devolução/Retorno", Value = 4 });

            dropFinality.SelectedIndex = 0;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.Cancel;
        }
    }
}
