/*
 * Adapts ColdPermissionControl to the settings screen's tab interface, where editing is the only
 * working action. GetControl creates a new control and keeps it in _control. EditData then works
 * on that control's current selection: it checks for a selected connection, loads its metadata and
 * opens ColdPermissionDialog when a field is Allowable. It then writes the operator flag attribute
 * into the XML, saves it through the output connection service and updates the grid cell. AddData,
 * RemoveData, DuplicateData and SyncConnnectorInstances throw, and GetActionButtonEnabled turns on
 * only Edit.
 */
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Remoting;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Email.Controls.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.FormProvider;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Server;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;
using JalvaTec.VO.Business.Entity;
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Linq;
using JalvaTec.Services.Business.Acquirer;
using System.IO;
using System.Xml.Linq;
using JalvaTec.Connector.Remoting.Messages;
using JalvaTec.Services.Messages.DTO;
using JalvaTec.Services.Messages;
using JalvaTec.Connector.Settings.Controls.ColdColumns;
using JalvaTec.Connector.Settings.Controls.Acquirer;
using JalvaTec.Services.Business.Transmission;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public class ColdPermissionDataManager : ITabDataManager
    {
        /// <summary>
        /// Resolved from the shared service factory when the manager is created; EditData uses it
        /// to persist the updated metadata XML.
        /// </summary>
        private JalvaTec.Services.Business.OutputConnection.IOutputConnectionService _outConnService = (JalvaTec.Services.Business.OutputConnection.IOutputConnectionService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
        private JalvaTec.Services.Business.User.IUserService _userService = (JalvaTec.Services.Business.User.IUserService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.User);

        /// <summary>
        /// Set by GetControl and read by EditData, so GetControl must be called before any edit.
        /// </summary>
        private ColdPermissionControl _control;

        public void AddData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData()
        {

            int connectionID = _control.SelectedConnectionID();
            // IDs of zero or below count as no selection; SelectedConnectionID returns 0 when no
            // row is selected.
            if (connectionID <= 0)
            {
                Utility.ShowError("Nenhum metadado selecionado. Para editar é necessário ter um metadado selecionado");
                return;
            }
            ColdMetadataVO metadata = new ColdMetadataVO();
            metadata.LoadFields(_control.SelectedMetadataString(), false);
            // At least one Allowable field is required before the dialog opens; otherwise a
            // warning is shown and nothing changes.
            if (metadata.fields.Any(x => x.Allowable == true))
            {
                ColdPermissionDialog dialog = new ColdPermissionDialog(connectionID, metadata);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The XML is read again from the control so the attribute is set on the stored
                    // document text.
                    string xmlDocument = _control.SelectedMetadataString();
                    XDocument doc = XDocument.Load(new MemoryStream(Encoding.UTF8.GetBytes(xmlDocument)));

                    XElement metadataElement = doc.FindElement("metadata");
                    // The flag is written as the lowercase text true or false.
                    string parsbool2string = dialog.InvertUserPermissionLogicalOperator ? "true" : "false";

                    // Overwrites the flag attribute of the metadata element, or adds it when absent.
                    metadataElement.SetAttributeValue("invertuserpermissionlogicaloperator", parsbool2string);
                    xmlDocument = doc.ToString();
                    // Saved before the grid cell is updated, so if the service call throws, the
                    // cell keeps the previous XML.
                    _outConnService.UpdateMetadata(metadata, xmlDocument);
                    _control.UpdateSelectedMetadataString(xmlDocument);
                }
            }
            else
            {
                MessageBox.Show("Não será possível conceder permissão para essa Conexão Cold, pois não possui nenhum campo restritivo.", "Atenção!");
            }
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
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
        /// <summary>
        /// Each call builds a new control and replaces _control, so later EditData calls act on the
        /// most recently returned control.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new ColdPermissionControl();
            return _control;
        }

        public String Description()
        {
            return "Configuração das permissões para o e-ColdWeb";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Edit = "Editar Permissões"
            };
        }

        /// <summary>
        /// Only Edit is enabled, matching EditData; AddData, RemoveData and DuplicateData throw
        /// when called.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled
            {
                Add = false,
                Edit = true,
                Remove = false,
                Duplicate = false,
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
