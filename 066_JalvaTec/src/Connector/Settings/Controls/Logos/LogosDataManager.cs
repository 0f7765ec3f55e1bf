/*
 * Tab data manager for the logo registry: GetControl creates the LogoControl that AddData,
 * EditData and SaveLogo use, so it must be called before them. AddData and EditData open
 * LogoDialog, persist an accepted logo through SaveLogo, refresh the control and clear the status
 * bar. SaveLogo reports failures in a message box instead of letting them escape. Only add and
 * edit work: GetActionButtonEnabled enables edit and disables duplicate and remove, whose methods
 * throw.
 */
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Services.Business;
using JalvaTec.Connector.Settings.Controls.Tools;

namespace JalvaTec.Connector.Settings.Controls.Logos
{
   public class LogosDataManager : ITabDataManager
   {
      
      #region Fields

      private LogoControl _control;
      /// <summary>
      /// Resolved when the manager is constructed, from the connector's shared service factory.
      /// </summary>
      private ILogoService _logoService = (ILogoService)ConnectorMain.Instance.Factory.GetService(ServiceConst.LogoService);

      #endregion

      #region Methods

      public void AddData()
      {
         LogoDialog dialog = new LogoDialog();
         if (dialog.ShowDialog() == DialogResult.OK)
         {
            SaveLogo(dialog.Logo);
         }

         // Disposed after its Logo was read; the grid refreshes even when the dialog was
         // cancelled.
         dialog.Dispose();

         _control.RefreshAll();

         //Limpa a barra de status
         ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
      }

      public void RemoveData()
      {
         throw new System.Exception("The method or operation is not implemented.");
      }

      public void EditData()
      {
         LogoVO logo = _control.SelectLogo();

         // SelectLogo returns null when no row is selected or the row has no cells, so a warning
         // is shown and no dialog opens.
         if (logo == null)
         {
            Utility.ShowMessageBox("Nenhum logotipo selecionado. Selecione um logotipo antes de solicitar a edição", MessageEnum.Warning);
            return;             
         }
         // The dialog receives the logo fetched again by id rather than the grid's cached entry.
         LogoDialog dialog = new LogoDialog(_logoService.GetLogoById(logo.Id));
         dialog.Text = "Editar logotipo";
         if (dialog.ShowDialog() == DialogResult.OK)
         {
            SaveLogo(dialog.Logo);

            _control.RefreshAll();
         }

         //Limpa a barra de status
         ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
      }


      private void SaveLogo(LogoVO logo)
      {
         try
         {
            if (!_logoService.SaveLogo(logo)) 
            {
               // A false return becomes an exception so it reaches the same message box as service
               // errors, with this text as the details.
               throw new System.Exception("Erro ao salvar/editar logotipo.");
            }

            // Reached only after a successful save.
            _control.RefreshAll();
         }
         catch (System.Exception e)
         {
            MessageBox.Show(_control, "Erro ao salvar o logotipo. Detalhes: " + e.Message);
         }
      }

      public void DuplicateData()
      {
         throw new System.Exception("The method or operation is not implemented.");
      }

      public void UpdateFormsData()
      {
         throw new System.Exception("The method or operation is not implemented.");
      }

      public void SyncConnnectorInstances()
      {
         throw new System.Exception("The method or operation is not implemented.");
      }

      public void ConvertCTe()
      {
         throw new System.NotSupportedException();
      }

      public string Description()
      {
         return "Cadastro de logotipos";
      }

      #endregion

      #region Tool Strip Methods

      public MainToolTipMessage GetToolTipMessage()
      {
         return new MainToolTipMessage
         {
            Add = "Criar um novo logotipo",
            Duplicate = "Duplicar o logotipo selecionado",
            Edit = "Editar o logotipo selecionado",
            Remove = "Remover o logotipo selecionado",

         };
      }

      public ActionButtonEnabled GetActionButtonEnabled()
      {
         return new ActionButtonEnabled()
         {
            Duplicate = false,
            Edit = true,
            Remove = false
         };
      }

      #endregion

      #region Methods

      public void CreateEmissionPoint()
      {
         throw new System.NotSupportedException();
      }

      public UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None, bool coldConpiledConnection = false)
      {
         // Each call replaces the stored control, so later actions refresh the most recently
         // created one.
         _control = new LogoControl();

         return _control;
      }

      #endregion
   }
}
