/*
 * Runs add, edit and remove for email body/subject templates, email servers and email accounts
 * behind a settings tab. GetControl builds the EmailSettingsControl and keeps it in _control.
 * AddData, EditData and RemoveData then ask that control which group is open and open the matching
 * dialog or confirmation. They call the email service taken from the service factory, and after a
 * change they reload every panel through RefreshAll. The remaining members give the tab its
 * description, tooltip texts and button states.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.New.Business.Model;
using JalvaTec.eForms.Services.New.Business.Security;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.New.Business.Model;
using JalvaTec.eForms.VO.New.Business.Security;
using JalvaTec.eForms.VO.New.Business.Security.Enum;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Tree;
using JalvaTec.Connector.Settings.Jobs;
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Entidades;
using TORRELIO.eDoc.Sdk.Gerenciamento;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Email.Enums;
using JalvaTec.Services.Business.Email.VO;

namespace JalvaTec.Connector.Settings.Controls.General
{
    class EmailSettingsDataManager : ITabDataManager
    {
        #region Variables

        /// <summary>
        /// Set only by GetControl; AddData, EditData and RemoveData all dereference it, so
        /// GetControl must run before any of them.
        /// </summary>
        EmailSettingsControl _control = null;

        /// <summary>
        /// Resolved once, when the manager is constructed, from the connector's service factory
        /// with the Email key; every insert, update and delete below goes through it.
        /// </summary>
        private IEmailService _service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);

        #endregion

        #region [ ITabDataManager ]

        public void AddData()
        {
            // Chooses the path by comparing the open group's VO type; if GetSelectedType returns
            // null, no branch matches and nothing happens.
            if (_control.GetSelectedType() == typeof(BodySubjectVO))
                AddBodySubject();
            else if (_control.GetSelectedType() == typeof(EmailServerVO))
                AddEmailServer();
            else if (_control.GetSelectedType() == typeof(EmailAccountVO))
                AddEmailAccount();
        }

        private void AddBodySubject()
        {
            EmailBodySubjectDialog dialog = new EmailBodySubjectDialog();
            // The dialog gets a new, empty VO to fill in.
            dialog.BodySubject = new BodySubjectVO();

            // On any result other than OK, nothing is inserted and the panels are not refreshed.
            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                // Inserts the object read back from dialog.BodySubject once the dialog has closed
                // with OK.
                this._service.InsertBodySubject(dialog.BodySubject);
                _control.RefreshAll();
            }
        }

        private void AddEmailServer()
        {
            EmailServerDialog dialog = new EmailServerDialog();
            dialog.EmailServer = new EmailServerVO();

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                this._service.InsertEmailServer(dialog.EmailServer);
                // RefreshAll reloads the body/subject and account panels as well, not only the
                // server list.
                _control.RefreshAll();
            }
        }

        private void AddEmailAccount()
        {
            EmailAccountDialog dialog = new EmailAccountDialog();
            dialog.EmailAccount = new EmailAccountVO();

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                this._service.InsertEmailAccount(dialog.EmailAccount);
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            // Can be null when the open panel has no selection; each Remove method checks for that
            // before asking for confirmation.
            object vo = _control.GetSelectedItem();
            Type type = _control.GetSelectedType();

            // Dispatches on the simple type name. For example, with the servers group open (index
            // 1) the name is EmailServerVO, so the item is cast and passed to RemoveEmailServer.
            if (type.Name.Equals(nameof(BodySubjectVO)))
                RemoveBodySubject((BodySubjectVO)vo);
            else if (type.Name.Equals(nameof(EmailServerVO)))
                RemoveEmailServer((EmailServerVO)vo);
            else if (type.Name.Equals(nameof(EmailAccountVO)))
                RemoveEmailAccount((EmailAccountVO)vo);
        }

        private void RemoveBodySubject(BodySubjectVO bodySubject)
        {
            if (bodySubject == null)
            {
                Utility.ShowMessageBox("Nenhum assunto/corpo de e-mail selecionado. Selecionar um assunto/corpo antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            // The delete runs only after the user answers Yes; any other answer leaves the data
            // untouched.
            if (Utility.ShowQuestion("Deseja remover o assunto/corpo selecionado?") == DialogResult.Yes)
            {
                try
                {
                    // Only the Id is sent to the service; the rest of the VO plays no part in the
                    // delete.
                    this._service.DeleteBodySubject(bodySubject.Id);
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    // A BusinessException from the service is shown as an error and the panels are
                    // not refreshed; other exception types are not caught here.
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
                }
            }
        }

        private void RemoveEmailServer(EmailServerVO emailServer)
        {
            if (emailServer == null)
            {
                Utility.ShowMessageBox("Nenhum servidor selecionado. Selecionar um servidor antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            if (Utility.ShowQuestion("Deseja remover o servidor selecionado?") == DialogResult.Yes)
            {
                try
                {
                    this._service.DeleteEmailServer(emailServer.Id);
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
                }
            }
        }

        private void RemoveEmailAccount(EmailAccountVO account)
        {
            if (account == null)
            {
                Utility.ShowMessageBox("Nenhuma conta de e-mail selecionada. Selecionar uma conta antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            if (Utility.ShowQuestion("Deseja remover a conta selecionada?") == DialogResult.Yes)
            {
                try
                {
                    this._service.DeleteEmailAccount(account.Id);
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
                }
            }
        }


        public void EditData()
        {
            object vo = _control.GetSelectedItem();
            Type type = _control.GetSelectedType();

            // Uses the same name-based dispatch as RemoveData; the cast holds because
            // GetSelectedItem and GetSelectedType read the same selected group.
            if (type.Name.Equals(nameof(BodySubjectVO)))
                EditBodySubject((BodySubjectVO)vo);
            else if (type.Name.Equals(nameof(EmailServerVO)))
                EditEmailServer((EmailServerVO)vo);
            else if (type.Name.Equals(nameof(EmailAccountVO)))
                EditEmailAccount((EmailAccountVO)vo);
        }

        private void EditBodySubject(BodySubjectVO bodySubject)
        {
            if (bodySubject == null)
            {
                Utility.ShowMessageBox("Nenhum assunto/corpo de e-mail selecionado. Selecionar um assunto/corpo antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            EmailBodySubjectDialog dialog = new EmailBodySubjectDialog();
            // The dialog receives the selected object itself, not a copy made here.
            dialog.BodySubject = bodySubject;

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                // Sends the same reference that was handed to the dialog, so whatever the dialog
                // changed on that object is what gets saved.
                this._service.UpdateBodySubject(bodySubject);
                _control.RefreshAll();
            }
        }

        private void EditEmailServer(EmailServerVO emailServer)
        {
            if (emailServer == null)
            {
                Utility.ShowMessageBox("Nenhum servidor selecionado. Selecionar um servidor antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            EmailServerDialog dialog = new EmailServerDialog();
            dialog.EmailServer = emailServer;

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                this._service.UpdateEmailServer(emailServer);
                _control.RefreshAll();
            }
        }

        private void EditEmailAccount(EmailAccountVO account)
        {
            if (account == null)
            {
                Utility.ShowMessageBox("Nenhuma conta de e-mail selecionada. Selecionar uma conta antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            EmailAccountDialog dialog = new EmailAccountDialog();
            // As with the other edits, the account shown in the grid is passed in directly and is
            // the object later sent to UpdateEmailAccount.
            dialog.EmailAccount = account;

            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                this._service.UpdateEmailAccount(account);
                _control.RefreshAll();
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
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // Each call builds a new control and replaces the one in _control, so later actions
            // work on the control returned most recently.
            _control = new EmailSettingsControl();
            return _control;
        }

        public string Description()
        {
            return "Configuração de contas de e-mail.";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            MainToolTipMessage message = new MainToolTipMessage();
            // These are the tooltip texts for the tab's action buttons; the Duplicate text is set
            // even though GetActionButtonEnabled turns that button off.
            message.Add = "Criar novo(a)";
            message.Duplicate = "Duplicar";
            message.Edit = "Editar item selecionado";
            message.Remove = "Remover item selecionado";

            return message;
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            ActionButtonEnabled active = new ActionButtonEnabled();
            // Only Duplicate is switched off; the other flags keep whatever ActionButtonEnabled
            // starts with.
            active.Duplicate = false;

            return active;
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
