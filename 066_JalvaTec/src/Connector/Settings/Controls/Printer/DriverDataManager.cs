/*
 * Runs the printer-driver settings tab. It creates the DriverControl grid and turns the tab's add,
 * remove, edit and duplicate actions into DriverDialog sessions and printer service calls.
 * GetControl must be called before any of these actions, because they read the selection from the
 * control it stores and refresh that control. Each action the user confirms is written through the
 * service and then followed by RefreshAll, so the grid shows the stored state.
 */
using System;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Connector.Settings.Util;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public class DriverDataManager: ITabDataManager
    {
        private IPrinterService service;
        private DriverControl control;

        public DriverDataManager()
        {
            service = (IPrinterService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.Printer);
        }

        public void AddData()
        {
            // A new DriverVO gives the dialog empty fields for a new driver.
            DriverVO driver = new DriverVO();
           
            DriverDialog dialog = new DriverDialog();
            dialog.Driver = driver;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                service.InsertDriver(dialog.Driver);
                control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            DriverVO driver = control.GetSelectedControl();

            if (driver == null)
            {
                Utility.ShowError("Faltou selecionar um driver para exclusão");
                return;
            }

            if (Utility.ShowQuestion("Deseja remover driver da impressora: " + driver.Name) == DialogResult.Yes)
            {
                try
                {
                    // The printer check runs before the delete. A BusinessException from either
                    // call lands in the catch below and leaves the grid unrefreshed.
                    service.CheckPrinterForDeleteDriver(driver.Id);
                    service.DeleteDriver(driver.Id);
                    control.RefreshAll();
                }
                catch (BusinessException)
                {
                    Utility.ShowError("Não é possível excluir o driver selecionado pois está vinculado a uma impressora.");
                }
            }
        }

        public void EditData()
        {
            // Without a selection the action stops after an error message, and the remove and
            // duplicate actions use the same guard.
            DriverVO driver = control.GetSelectedControl();

            if (driver == null)
            {
                Utility.ShowError("Faltou selecionar um driver para edição");
                return;
            }

            DriverDialog dialog = new DriverDialog();
            dialog.Driver = driver;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                service.UpdateDriver(dialog.Driver);
                control.RefreshAll();
            }
        }

        public void DuplicateData()
        {
            DriverVO driver = control.GetSelectedControl();

            if (driver == null)
            {
                Utility.ShowError("Faltou selecionar um driver para duplicação");
                return;
            }

            DriverDialog dialog = new DriverDialog();
            // The dialog opens on the selected driver, so the user starts from that driver's
            // values.
            dialog.Driver = driver;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Id is reset to 0 before InsertDriver, so the duplicate does not carry the
                // original driver's id.
                dialog.Driver.Id = 0;
                service.InsertDriver(dialog.Driver);
                control.RefreshAll();
            }
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The parameters are not used. Each call builds a new DriverControl and replaces the one
        /// the actions work on.
        /// </summary>
        public UserControl GetControl(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            control = new DriverControl();
            return this.control;
        }

        public string Description()
        {
            return "Cadastramento de drivers para impressoras";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar um novo driver de impressora"
              ,
                Duplicate = "Duplicar o driver de impressora selecionada"
              ,
                Edit = "Editar o driver da impressora selecionada"
              ,
                Remove = "Remover o driver da impressora selecionada"
            };
        }

        /// <summary>
        /// A default ActionButtonEnabled is returned, with no changes for this tab to which buttons
        /// are enabled.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled();
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
