/*
 * Lets the user edit one DriverCommandVO's name and command text, revalidating on every change
 * through the printer service and, when a Driver is set, against the names already in that
 * driver's DictCommands. Aplicar is enabled only while validation passes, and errors go to the
 * shared ConnectorMain status message. Driver must be assigned before DriverCommand, because the
 * DriverCommand setter reads it to decide whether the name box is editable and then runs the first
 * validation.
 */
using System;
using System.Windows.Forms;

using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public partial class DriverCommandDialog : Form
    {
        private IPrinterService service = null;
        private bool _confirmFormClosing;
        /// <summary>
        /// True while the DriverCommand setter fills the text boxes, so the ValueChanged events
        /// those assignments raise neither mark the form as edited nor validate half-filled data.
        /// </summary>
        private bool _changing;
        private DriverCommandVO _driverCommand;
        private DriverVO _driver;

        public DriverCommandDialog()
        {
            InitializeComponent();
            service = (IPrinterService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.Printer);
        }

        public DriverCommandVO DriverCommand
        {
            get { return _driverCommand; }
            set {
                _driverCommand = value;
                _changing = true;
                try
                {
                    this.txtCommand.Value = _driverCommand.Name;
                    this.txtValue.Value = _driverCommand.Command;
                    this.txtCommand.Enabled = _driver != null;
                }
                finally
                {
                    _changing = false;
                }
                // Validation runs once here, after both boxes hold the new values; a null value
                // has already thrown at the Name read above.
                DoOperation();
            }
        }

        public DriverVO Driver
        {
            get { return _driver; }
            set { _driver = value; }
        }

        public void DoOperation()
        {
            if(_changing) {
                return;
            }
            _driverCommand.Name = (string)txtCommand.Value;
            _driverCommand.Command = (string)this.txtValue.Value;
            try {
                service.CheckDriverCommand(_driverCommand);
                if (_driver != null)
                {
                    DriverCommandVO driverCommand;
                    // Any name already present as a key throws and lands in the catch below, which
                    // disables Aplicar; this includes a name equal to the one the command already
                    // had.
                    if (_driver.DictCommands.TryGetValue(_driverCommand.Name, out driverCommand))
                    {
                        throw new BusinessException(string.Format("O comando: {0} já está cadastrado!", _driverCommand.Name));
                    }
                }

                Main.ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                btnSave.Enabled = true;
            } catch (BusinessException e) {
                Main.ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }

        private void txtData_ValueChanged(object sender, EventArgs e) {
            if(! _changing) {
                // Only user edits mark the form dirty, and the flag is never reset, so one edit
                // keeps the close prompt armed even if the text is typed back.
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        private void DriverCommandDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing through Aplicar (DialogResult OK) or without any user edit skips the prompt
            // and clears the status message; otherwise the closing event is handed to
            // Utility.ConfirmFormClosing.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }
    }
}
