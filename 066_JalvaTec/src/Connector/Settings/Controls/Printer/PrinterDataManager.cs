/*
 * Implements the printer tab's ITabDataManager, turning the main window's add, edit, duplicate and
 * remove actions into PrinterDialog sessions and printer service calls. GetControl creates the
 * PrinterControl that every action reads its selection from and updates, so it must run before any
 * action. Add and duplicate reload the whole list after saving. Edit and remove patch the grid in
 * place.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using System.ComponentModel;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Printer;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    internal class PrinterDataManager : ITabDataManager
    {
        /// <summary>
        /// Resolved when the manager is constructed, through its own GetService call separate from
        /// the one PrinterControl makes.
        /// </summary>
        private IPrinterService _service = (IPrinterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Printer);
        private PrinterControl _control;

        #region Methods

        public void AddData()
        {
            PrinterDialog dialog = new PrinterDialog();
            dialog.Printer = new PrinterVO();

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddPrinter(dialog.Printer);
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// The service removal runs first. A BusinessException shows its message as an error and
        /// leaves the grid row in place; the row is removed locally only after the service call
        /// succeeds.
        /// </summary>
        public void RemoveData()
        {
            var printerSelect = _control.SelectedPrinter();
            if (printerSelect == null)
            {
                Utility.ShowMessageBox("Nenhuma impressora selecionada. Selecionar uma impressora antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a impressora selecionada?") == DialogResult.Yes)
            {
                try
                {
                    _service.RemovePrinter(printerSelect.id);
                    _control.Delete();
                }
                catch (BusinessException bex)
                {
                    Utility.ShowMessageBox(bex.Message, MessageEnum.Error);
                }
            }
        }

        public void EditData()
        {
            var printerSelect = _control.SelectedPrinter();
            if (printerSelect == null)
            {
                Utility.ShowMessageBox("Nenhuma impressora selecionada. Selecionar uma impressora antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            PrinterDialog dialog = new PrinterDialog();
            dialog.Printer = printerSelect;

            // The instance handed to the dialog is the one saved, and only its name is written
            // back to the selected row, with no full reload.
            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                _service.SetPrinter(printerSelect);
                _control.Select(printerSelect);
            }
        }

        public void DuplicateData()
        {
            var printerSelected = _control.SelectedPrinter();
            if (printerSelected == null)
            {
                Utility.ShowMessageBox("Nenhuma impressora selecionada. Selecionar uma impressora antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            PrinterDialog dialogAdd = new PrinterDialog();

            // The printer came fresh from the service, so changing its id does not touch the grid.
            // It goes to the dialog with id -1 and is saved through AddPrinter as a new printer.
            printerSelected.id = -1;
            dialogAdd.Printer = printerSelected;

            if (dialogAdd.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddPrinter(dialogAdd.Printer);
                _control.RefreshAll();
            }
        }

        public void UpdateFormsData()
        {
        }

        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ITabDataManager Members

        /// <summary>
        /// Both parameters are ignored. Each call builds a new PrinterControl and replaces
        /// _control, so later actions work on the most recently returned control.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new PrinterControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastramento de impressoras";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova impressora",
                Duplicate = "Duplicar a impressora selecionada",
                Edit = "Editar a impressora selecionada",
                Remove = "Remover a impressora selecionada"
            };
        }

        /// <summary>
        /// Only Duplicate is set, to false.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {
                Duplicate = false
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
