/*
 * Backs the settings tab for export file name formats. GetControl creates the list control and
 * must run before the add, edit and remove actions, which all work through it. Adding opens
 * ExportFileFormatDialog on a new format, inserts it through the export file format service after
 * OK, and refreshes the list. Editing is left to the control. Removing asks for confirmation,
 * deletes by id and refreshes.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.Business;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Tab manager of the export file name formats: adds a format through ExportFileFormatDialog,
    /// edits the selected one through the control and removes it through the service.
    /// </summary>
    public class ExportFileFormatDataManager : ITabDataManager
    {
        /// <summary>
        /// Set only by GetControl; each call replaces it with a new control.
        /// </summary>
        private ExportFileFormatControl _control;

        /// <summary>
        /// Looked up from the main window's service factory on every access rather than kept in a
        /// field.
        /// </summary>
        private IExportFileFormatService Service
        {
            get { return (IExportFileFormatService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.ExportFileFormatService); }
        }

        public void AddData()
        {
            var dialog = new ExportFileFormatDialog();
            // The empty Config gives the dialog a settings object to read and fill; the dialog
            // also creates one itself when it is null.
            dialog.ExportFileFormat = new ExportFileFormatVO { Config = new ExportFileFormatConfigXmlVO() };
            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                // The dialog has already passed the format through the service's Check, so only
                // the insert is left here; an exception from Insert is not caught in this method.
                Service.Insert(dialog.ExportFileFormat);
                _control.RefreshAll();
            }
        }

        public void EditData()
        {
            _control.Edit();
        }

        public void RemoveData()
        {
            ExportFileFormatVO selected = _control.Selected();
            if (selected == null)
            {
                Utility.ShowMessageBox("Nenhuma configuração de nomenclatura selecionada. Selecione uma configuração de nomenclatura antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // Nothing is deleted unless the user answers Yes to the question that names the
            // selected format.
            if (Utility.ShowQuestion("Deseja remover a configuração de nomenclatura: " + selected.Name) == DialogResult.Yes)
            {
                try
                {
                    Service.Delete(selected.Id);
                }
                catch (Exception ex)
                {
                    Utility.ShowError(ex.Message);
                }
                // Refreshes after the delete attempt, whether it succeeded or its error was shown.
                _control.RefreshAll();
            }
        }

        public void DuplicateData()
        {
            throw new NotImplementedException();
        }

        public void UpdateFormsData()
        {
            throw new NotImplementedException();
        }

        public void SyncConnnectorInstances()
        {
            throw new NotImplementedException();
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        public string Description()
        {
            return "Configuração de nomenclatura dos arquivos exportados";
        }

        public UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None, bool coldConpiledConnection = false)
        {
            _control = new ExportFileFormatControl();
            return _control;
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Adicionar configuração de nomenclatura",
                Edit = "Editar configuração de nomenclatura",
                Remove = "Remover configuração de nomenclatura"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled { Add = true, Edit = true, Remove = true, Duplicate = false };
        }
    }
}
