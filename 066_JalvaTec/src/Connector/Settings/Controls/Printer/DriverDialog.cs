/*
 * Edits a DriverVO in place. Driver must be set before the dialog is shown, because every handler
 * uses _driver. Adding, editing and removing commands change the caller's object at once, so
 * closing with Fechar does not undo them. Save writes the trimmed name and asks the printer
 * service to check the driver. A BusinessException shows its message and keeps the dialog open.
 * Only a passed check closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Printer;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    /// <summary>
    /// Adds or edits a printer driver: its name and its commands, each added or edited through
    /// DriverCommandDialog. The driver is checked by the printer service before the dialog closes
    /// with OK; the caller saves it.
    /// </summary>
    public class DriverDialog : Form
    {
        private DriverVO _driver;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private ListBox lstCommands;
        private UltraButton btnAddCommand;
        private UltraButton btnEditCommand;
        private UltraButton btnRemoveCommand;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public DriverDialog()
        {
            InitializeComponent();
        }

        public DriverVO Driver
        {
            get { return _driver; }
            set
            {
                _driver = value;
                // Commands is what is stored; the lookup by name is rebuilt from it.
                var commands = new List<DriverCommandVO>(value.Commands);
                value.Clear();
                commands.ForEach(value.Add);
                txtName.Text = value.Name;
                RefreshCommands();
            }
        }

        private void RefreshCommands()
        {
            // Rows are listed in the order of Commands, so a list index is also an index into
            // Commands, which edit and remove rely on. A command named A with text B shows as "A =
            // B".
            lstCommands.Items.Clear();
            foreach (var command in _driver.Commands)
                lstCommands.Items.Add(command.Name + " = " + command.Command);
        }

        private void btnAddCommand_Click(object sender, EventArgs e)
        {
            // Unlike the edit dialog, this one is given the driver. The new command is added only
            // if the dialog returns OK.
            var dialog = new DriverCommandDialog();
            dialog.Driver = _driver;
            dialog.DriverCommand = new DriverCommandVO();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _driver.Add(dialog.DriverCommand);
                RefreshCommands();
            }
        }

        private void btnEditCommand_Click(object sender, EventArgs e)
        {
            if (lstCommands.SelectedIndex < 0)
            {
                Utility.ShowError("Nenhum comando selecionado para edição.");
                return;
            }

            var command = _driver.Commands[lstCommands.SelectedIndex];
            var dialog = new DriverCommandDialog();
            // The dialog works on a clone, so a cancel leaves the stored command untouched.
            dialog.DriverCommand = (DriverCommandVO)command.Clone();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Only the command text is copied back. The name, which Delete uses as the key,
                // stays unchanged.
                command.Command = dialog.DriverCommand.Command;
                RefreshCommands();
            }
        }

        private void btnRemoveCommand_Click(object sender, EventArgs e)
        {
            if (lstCommands.SelectedIndex < 0)
            {
                Utility.ShowError("Nenhum comando selecionado para exclusão.");
                return;
            }

            // The command is removed by the name of the selected row, not by its position.
            _driver.Delete(_driver.Commands[lstCommands.SelectedIndex].Name);
            RefreshCommands();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The name is set before the check so the service sees it. It also stays on the driver
            // if the check fails.
            _driver.Name = txtName.Text == null ? string.Empty : txtName.Text.Trim();

            try
            {
                var service = (IPrinterService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Printer);
                service.CheckDriver(_driver);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(300, 21), TabIndex = 0 };
            lstCommands = new ListBox { Name = "lstCommands", Location = new Point(12, 45), Size = new Size(358, 150), TabIndex = 1 };
            btnAddCommand = new UltraButton { Name = "btnAddCommand", Text = "Adicionar", Location = new Point(12, 205), Size = new Size(75, 23), TabIndex = 2 };
            btnEditCommand = new UltraButton { Name = "btnEditCommand", Text = "Editar", Location = new Point(93, 205), Size = new Size(75, 23), TabIndex = 3 };
            btnRemoveCommand = new UltraButton { Name = "btnRemoveCommand", Text = "Remover", Location = new Point(174, 205), Size = new Size(75, 23), TabIndex = 4 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(214, 245), Size = new Size(75, 23), TabIndex = 5 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(295, 245), Size = new Size(75, 23), TabIndex = 6, DialogResult = DialogResult.Cancel };
            btnAddCommand.Click += btnAddCommand_Click;
            btnEditCommand.Click += btnEditCommand_Click;
            btnRemoveCommand.Click += btnRemoveCommand_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lstCommands, btnAddCommand, btnEditCommand, btnRemoveCommand, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Driver de impressora";
        }
    }
}
