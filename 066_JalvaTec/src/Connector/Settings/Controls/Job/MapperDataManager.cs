/*
 * Drives the mapper tab of the settings window. The host calls GetControl to create the
 * MapperControl and then routes the Add, Edit, Remove and Duplicate actions here. Each action goes
 * through MapperDialog and the mapper service, then brings the grid in step: a full reload after
 * an add, an in-place row patch after an edit, and row removal after a delete. When the dialog
 * returns a printer name, a port monitor is installed with the dialog's file path, mapper data and
 * bFlDbox flag before the mapper is saved. The actions use _control, which only GetControl sets,
 * so GetControl must run first.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Mapper;
using System;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    internal class MapperDataManager :  ITabDataManager
    {
        /// <summary>
        /// Null until GetControl runs; each call to GetControl replaces it with a new control.
        /// </summary>
        private MapperControl _control;
        private IMapperService _service;

        public MapperDataManager()
        {
            _service = (IMapperService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Mapper);
        }

        /// <summary>
        /// Starts the dialog from an empty MapperVO. After saving, the grid is reloaded rather than
        /// patched, because it has no row for the new mapper yet.
        /// </summary>
        public void AddData()
        {
            MapperDialog mapperDialog = new MapperDialog();
            mapperDialog.Mapper = new MapperVO();
            if (mapperDialog.ShowDialog(this._control) == DialogResult.OK)
            {
                if (mapperDialog.Mapper.PrinterName != string.Empty) {
                    Install instalconnectorSettings = new Install();
                    instalconnectorSettings.InstallPortMonitor(mapperDialog.Mapper.PrinterName, mapperDialog.Mapper.InputFilePath, mapperDialog.Mapper.mapperData, true, mapperDialog.bFlDbox);
                }

                _service.AddMapper(mapperDialog.Mapper);
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// The service removal runs before the grid row is deleted. If RemoveMapper throws a
        /// BusinessException, its message is shown and the row stays. Other exception types are not
        /// caught here.
        /// </summary>
        public void RemoveData()
        {
            var mapper = this._control.SelectedMapper();
            if (mapper == null)
            {
                Utility.ShowMessageBox("Nenhum mapeador selecionado. Selecionar um mapeador antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o mapeador selecionado?") == DialogResult.Yes)
            {
                try
                {
                    _service.RemoveMapper(mapper.id);
                    _control.Delete();
                }
                catch (BusinessException be)
                {
                    Utility.ShowMessageBox(be.Message, MessageEnum.Warning);
                }

            }
        }

        /// <summary>
        /// The first SelectedMapper call only checks that a row is selected. The second gives the
        /// dialog its own instance. The service is updated before the grid row is patched.
        /// </summary>
        public void EditData()
        {
            if (this._control.SelectedMapper() == null)
            {
                Utility.ShowMessageBox("Nenhum mapeador selecionado. Selecionar um mapeador antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            MapperDialog mapperDialog = new MapperDialog();
            mapperDialog.Mapper = this._control.SelectedMapper();
            if (mapperDialog.ShowDialog(this._control) == DialogResult.OK)
            {
                if (mapperDialog.Mapper.PrinterName != string.Empty)
                {
                    Install instalconnectorSettings = new Install();
                    instalconnectorSettings.InstallPortMonitor(mapperDialog.Mapper.PrinterName, mapperDialog.Mapper.InputFilePath, mapperDialog.Mapper.mapperData, true, mapperDialog.bFlDbox);
                }

                _service.UpdateMapper(mapperDialog.Mapper);
                _control.Select(mapperDialog.Mapper);
            }
        }


        /// <summary>
        /// The mapper as loaded for the selected row goes to the dialog and then to AddMapper, and
        /// the grid is reloaded afterwards. Unlike Add and Edit, this test also skips the
        /// port-monitor install when PrinterName is null.
        /// </summary>
        public void DuplicateData()
        {
            var mapper = this._control.SelectedMapper();
            if (mapper == null)
            {
                Utility.ShowMessageBox("Nenhum mapeador selecionado. Selecionar um mapeador antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            MapperDialog mapperDialog = new MapperDialog();
            mapperDialog.Mapper = mapper;
            if (mapperDialog.ShowDialog(this._control) == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(mapperDialog.Mapper.PrinterName))
                {
                    Install instalconnectorSettings = new Install();
                    instalconnectorSettings.InstallPortMonitor(mapperDialog.Mapper.PrinterName, mapperDialog.Mapper.InputFilePath, mapperDialog.Mapper.mapperData, true, mapperDialog.bFlDbox);
                }

                _service.AddMapper(mapperDialog.Mapper);
                _control.RefreshAll();
            }
        }


        public void UpdateFormsData()
        {
        }

        /// <summary>
        /// This tab does not support this action, and calling it throws.
        /// </summary>
        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Likewise not supported for this tab, and calling it throws.
        /// </summary>
        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both parameters are ignored. A new control is built on every call, and later actions
        /// work on the most recently returned one.
        /// </summary>
        public System.Windows.Forms.UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new MapperControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro dos mapeadores";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Adicionar um novo mapeador",
                Duplicate = "Duplicar o mapeador selecionado",
                Edit = "Editar o mapeador selecionado",
                Remove = "Remover o mapeador selecionado"
            };
        }

        /// <summary>
        /// Only Duplicate is set, to false; every other flag keeps ActionButtonEnabled's default
        /// value.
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
    }
}
