/*
 * Builds an account list that starts with a "Nenhum" row of id 0, followed by each e-mail account,
 * and binds it to the combo. It then loads the stored print-block settings into the combo and the
 * receivers box. Saving builds a new ConfigPrintBlockVO from the controls, lets the settings
 * service check it and then writes it. An exception from either call is shown, and nothing more
 * happens. Both services are fetched in the constructor before LoadConfig runs, which LoadConfig
 * needs.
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
    /// Settings of the FSDA direct-print block: the e-mail account that sends the block alert and
    /// the addresses that receive it (ParametersBlockPrint). Saved through the settings service
    /// after its check.
    /// </summary>
    public class PrintBlockControl : UserControl
    {
        private readonly IConfigService _configService;
        private readonly IEmailService _emailService;
        private UltraLabel lblAccount;
        private ComboBox cmbAccount;
        private UltraLabel lblReceivers;
        private UltraTextEditor txtReceivers;
        private UltraButton btnSave;

        public PrintBlockControl()
        {
            InitializeComponent();
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _emailService = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            LoadConfig();
        }

        private void LoadConfig()
        {
            // The id column is typed long, so the value selected later must also be a long for the
            // combo to match it.
            var accounts = new DataTable();
            accounts.Columns.Add("id", typeof(long));
            accounts.Columns.Add("email", typeof(string));
            // Id 0 stands for no account, and a stored 0 selects this row.
            accounts.Rows.Add(0L, "Nenhum");
            DataSet dsAccounts = _emailService.FindAllEmailAccounts();
            // Only the first table of the dataset is read, and it must provide id and email
            // columns.
            foreach (DataRow row in dsAccounts.Tables[0].Rows)
                accounts.Rows.Add(Convert.ToInt64(row["id"]), row["email"].ToString());
            cmbAccount.DisplayMember = "email";
            cmbAccount.ValueMember = "id";
            cmbAccount.DataSource = accounts;

            var config = _configService.GetConfig<ConfigPrintBlockVO>(ParametersType.ParametersBlockPrint) ?? new ConfigPrintBlockVO();
            // The cast to long matters because a boxed int never equals a boxed long, so without
            // it the combo would not find the stored account's row.
            cmbAccount.SelectedValue = (long)config.EmailAccountId;
            txtReceivers.Text = config.EmailReceivers;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var config = new ConfigPrintBlockVO
            {
                EmailAccountId = cmbAccount.SelectedValue == null ? 0 : Convert.ToInt32(cmbAccount.SelectedValue),
                EmailReceivers = txtReceivers.Text == null ? string.Empty : txtReceivers.Text.Trim()
            };

            try
            {
                // The check runs first, so a configuration it rejects is never written.
                _configService.CheckConfigPrintBlock(config);
                _configService.UpdateConfig(ParametersType.ParametersBlockPrint, config);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage("Configurações salvas com sucesso.", MessageEnum.Information);
        }

        private void InitializeComponent()
        {
            lblAccount = new UltraLabel { Text = "Conta de e-mail para o alerta:", Location = new Point(12, 15), AutoSize = true };
            cmbAccount = new ComboBox { Name = "cmbAccount", Location = new Point(200, 12), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            lblReceivers = new UltraLabel { Text = "Destinatários (separados por ;):", Location = new Point(12, 45), AutoSize = true };
            txtReceivers = new UltraTextEditor { Name = "txtReceivers", Location = new Point(200, 42), Size = new Size(300, 21), TabIndex = 1 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(425, 78), Size = new Size(75, 23), TabIndex = 2 };
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblAccount, cmbAccount, lblReceivers, txtReceivers, btnSave });
            Name = "PrintBlockControl";
            Size = new Size(520, 120);
        }
    }
}
