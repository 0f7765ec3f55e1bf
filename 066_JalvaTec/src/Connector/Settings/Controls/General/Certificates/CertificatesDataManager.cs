/*
 * Handles the add and edit actions of the certificates tab and implements ITabDataManager. Add and
 * edit both open CertificatesDialog with the tax ids already listed. They then pass the returned
 * file bytes, password and 14-digit tax id to SaveCertificate, which saves through the
 * certificates service. On edit, it also moves job and DFe configuration references from the old
 * certificate to the new tax id. GetControl creates the CertificatesControl these actions read
 * from, so with the parameterless constructor it must run before AddData or EditData. The
 * remaining actions throw.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Certificates;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Cache.Certificates;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.General.Certificates
{
    public class CertificatesDataManager : ITabDataManager
    {
        private CertificatesControl _control;
        /// <summary>
        /// The services are fetched from the connector factory whenever a manager is built, with
        /// either constructor.
        /// </summary>
        private ICertificatesService _certificatesService = (ICertificatesService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.CertificateService);
        private ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.TorrelioJob);
        private IDFeConfigService _dfeConfigService = (IDFeConfigService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DFeConfigService);

        public CertificatesDataManager(CertificatesControl control)
        {
            _control = control;
        }

        public CertificatesDataManager()
        {
        }

        public void AddData()
        {
            // The dialog receives the raw, unpadded tax ids of the loaded certificates.
            var dialog = new CertificatesDialog(_control.AllCertificates.Select(x => x.Cnpj).ToList());

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The dialog's tax id is padded to 14 digits, for example 123456780001 becomes
                // 00123456780001; this is the form SaveCertificate passes to the reference
                // updates.
                var newCertCnpj = dialog.NewCertCnpj.PadLeft(14, '0');

                SaveCertificate(dialog.CertificateData, dialog.Password, newCertCnpj: newCertCnpj);

                // SaveCertificate is async void and returns at its first await, so this refresh
                // can run before the save finishes; SaveCertificate refreshes again once it
                // succeeds.
                _control.RefreshAll();
            }
            // Runs whether the dialog was confirmed or cancelled.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData()
        {
            // Editing works on the grid's selected row, which needs the control set by the
            // constructor or by GetControl.
            var certificate = this._control.SelectedCertificate();

            if (certificate == null)
            {
                Utility.ShowMessageBox("Nenhum certificado selecionado. Selecione um certificado antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            var dialog = new CertificatesDialog(_control.AllCertificates.Select(x => x.Cnpj).ToList());
            dialog.Text = "Editar certificado: " + certificate.Nome;
            dialog.CnpjBeingEdited = certificate.Cnpj;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Passing the selected certificate makes SaveCertificate move references from it
                // to the new tax id.
                SaveCertificate(dialog.CertificateData, dialog.Password, certificate, dialog.NewCertCnpj.PadLeft(14, '0'));
                _control.RefreshAll();
            }
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Because it is async void, callers cannot await it and its exceptions are caught here; a
        /// null service response shows an error and returns before any references change.
        /// </summary>
        private async void SaveCertificate(
            byte[] certData,
            string password,
            CertificadoSdk certificate = null,
            string newCertCnpj = "")
        {
            try
            {
                var responseSave = await _certificatesService.SaveCertificate(certData, password, newCertCnpj);

                if (responseSave == null)
                {
                    MessageBox.Show("Erro de comunicação com a Web API de certificados.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Only on edit: references stored under the old padded tax id and under the old
                // name are both moved to the new tax id, in the job settings and in the DFe
                // configuration.
                if (certificate != null && !string.IsNullOrWhiteSpace(newCertCnpj))
                {
                    this._jobService.UpdateJobCertificateId(certificate.Cnpj.PadLeft(14, '0'), newCertCnpj);
                    this._jobService.UpdateJobCertificateId(certificate.Nome, newCertCnpj);
                    this._dfeConfigService.UpdateJobCertificateId(certificate.Cnpj.PadLeft(14, '0'), newCertCnpj);
                    this._dfeConfigService.UpdateJobCertificateId(certificate.Nome, newCertCnpj);

                    // Each job now linked to the new tax id gets its cached certificate updated.
                    this._jobService.GetJobIdsByCertIdentifier(newCertCnpj, string.Empty).ForEach(x =>
                    {
                        CertificatesCacheUpdater.UpdateCertificate(x, newCertCnpj);
                    });
                }

                MessageBox.Show(_control, "Certificado salvo com sucesso");
                _control.RefreshAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_control, "Erro ao salvar o certificado. Detalhes: " + ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public string Description()
        {
            return "Cadastro de certificado";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Criar um novo certificado",
                Duplicate = "Duplicar o certificado selecionado",
                Edit = "Editar o certificado selecionado",
                Remove = "Remover o certificado selecionado"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Edit is enabled; RemoveData and DuplicateData throw.
            return new ActionButtonEnabled
            {
                Duplicate = false,
                Edit = true,
                Remove = false
            };
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        public UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None, bool coldConpiledConnection = false)
        {
            // Each call builds a new control and replaces the one the actions use, so AddData and
            // EditData act on the control most recently returned.
            this._control = new CertificatesControl();
            return this._control;
        }
    }
}
