/*
 * Loads the certificate settings and fills four combos: the sending account and the e-mail models
 * for 30, 20 and 10 days. Each combo lists a "Nenhum" row at id 0 followed by the service's rows,
 * and then shows the stored selection, while the text box shows the stored receivers. One helper
 * turns a service dataset into that id/text table, a second binds it and preselects an id, and a
 * third reads a combo back as a long with 0 for none. Saving requires receivers only when an
 * account is chosen. It then reloads the stored group, overwrites these five values and writes the
 * group back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// The e-mail warnings of certificates about to expire: the account that sends them, the
    /// addresses that receive them and the e-mail model for 30, 20 and 10 days before expiry,
    /// kept in the certificates settings (ParametersCertificates) the alert thread reads.
    /// </summary>
    public class WarningsControl : UserControl
    {
        private readonly IConfigService _configService;
        private readonly IEmailService _emailService;
        private UltraLabel lblAccount;
        private ComboBox cmbAccount;
        private UltraLabel lblDestEmails;
        private UltraTextEditor txtDestEmails;
        private UltraLabel lbl30Days;
        private ComboBox cmb30Days;
        private UltraLabel lbl20Days;
        private ComboBox cmb20Days;
        private UltraLabel lbl10Days;
        private ComboBox cmb10Days;
        private UltraButton btnSave;

        public WarningsControl()
        {
            InitializeComponent();
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            LoadConfig();
        }

        /// <summary>
        /// Reads only the first table, which must have an id column and the named text column.
        /// Convert.ToString turns DBNull into an empty string.
        /// </summary>
        private static DataTable Options(DataSet source, string textColumn)
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(long));
            table.Columns.Add("text", typeof(string));
            // Id 0 means none, so a stored 0 selects this row.
            table.Rows.Add(0L, "Nenhum");
            foreach (DataRow row in source.Tables[0].Rows)
                table.Rows.Add(Convert.ToInt64(row["id"]), Convert.ToString(row[textColumn]));
            return table;
        }

        /// <summary>
        /// The display and value members are set before DataSource, and SelectedValue is set last,
        /// once the list exists. Example: a stored BodySubjectId20Days of 5 selects the row with id
        /// 5, because both values are longs.
        /// </summary>
        private static void Bind(ComboBox combo, DataTable options, long selected)
        {
            combo.DisplayMember = "text";
            combo.ValueMember = "id";
            combo.DataSource = options;
            combo.SelectedValue = selected;
        }

        private void LoadConfig()
        {
            var config = _configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates) ?? new ConfigCertificatesVO();
            Bind(cmbAccount, Options(_emailService.FindAllEmailAccounts(), "email"), config.EmailAccountId);
            // The dataset is read once, but each combo gets its own table from Options. Combos
            // bound to one shared DataTable would share a position, so choosing in one would move
            // the others.
            DataSet bodySubjects = _emailService.FindAllBodySubjects();
            Bind(cmb30Days, Options(bodySubjects, "name"), config.BodySubjectId30Days);
            Bind(cmb20Days, Options(bodySubjects, "name"), config.BodySubjectId20Days);
            Bind(cmb10Days, Options(bodySubjects, "name"), config.BodySubjectId10Days);
            txtDestEmails.Text = config.DestEmails;
        }

        /// <summary>
        /// A null selection reads as 0, the same as "Nenhum".
        /// </summary>
        private static long Selected(ComboBox combo)
        {
            return combo.SelectedValue == null ? 0 : Convert.ToInt64(combo.SelectedValue);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Example: with account 0 (none), empty receivers are accepted; with account 3, blank
            // receivers are refused and nothing is saved.
            if (Selected(cmbAccount) > 0 && string.IsNullOrWhiteSpace(txtDestEmails.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe os e-mails de destino dos avisos.", MessageEnum.Error);
                txtDestEmails.Focus();
                return;
            }

            // The other certificate settings stored in the same group are kept as they are.
            var config = _configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates) ?? new ConfigCertificatesVO();
            config.EmailAccountId = Selected(cmbAccount);
            // Receivers are stored trimmed, and a null text becomes an empty string.
            config.DestEmails = txtDestEmails.Text == null ? string.Empty : txtDestEmails.Text.Trim();
            config.BodySubjectId30Days = Selected(cmb30Days);
            config.BodySubjectId20Days = Selected(cmb20Days);
            config.BodySubjectId10Days = Selected(cmb10Days);
            _configService.UpdateConfig(ParametersType.ParametersCertificates, config);

            ConnectorMain.Instance.ShowMessage("Configurações salvas com sucesso.", MessageEnum.Information);
        }

        private void InitializeComponent()
        {
            lblAccount = new UltraLabel { Text = "Conta de envio:", Location = new Point(12, 15), AutoSize = true };
            cmbAccount = new ComboBox { Name = "cmbAccount", Location = new Point(180, 12), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            lblDestEmails = new UltraLabel { Text = "Destinatários (separados por ;):", Location = new Point(12, 45), AutoSize = true };
            txtDestEmails = new UltraTextEditor { Name = "txtDestEmails", Location = new Point(180, 42), Size = new Size(300, 21), TabIndex = 1 };
            lbl30Days = new UltraLabel { Text = "Modelo a 30 dias:", Location = new Point(12, 75), AutoSize = true };
            cmb30Days = new ComboBox { Name = "cmb30Days", Location = new Point(180, 72), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
            lbl20Days = new UltraLabel { Text = "Modelo a 20 dias:", Location = new Point(12, 105), AutoSize = true };
            cmb20Days = new ComboBox { Name = "cmb20Days", Location = new Point(180, 102), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 3 };
            lbl10Days = new UltraLabel { Text = "Modelo a 10 dias:", Location = new Point(12, 135), AutoSize = true };
            cmb10Days = new ComboBox { Name = "cmb10Days", Location = new Point(180, 132), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 4 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(405, 168), Size = new Size(75, 23), TabIndex = 5 };
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblAccount, cmbAccount, lblDestEmails, txtDestEmails, lbl30Days, cmb30Days, lbl20Days, cmb20Days, lbl10Days, cmb10Days, btnSave });
            Name = "WarningsControl";
            Size = new Size(500, 210);
        }
    }
}
