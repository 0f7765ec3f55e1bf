/*
 * Declares the control's private delegate types, each returning nothing and taking a single
 * argument.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Enum;
using JalvaTec.Util;
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.License.SupportComponent;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
   public partial class ProcessorManagerControl : UserControl
   {
      #region Private Delegates

      /// <summary>
      /// Takes one Boolean enable flag.
      /// </summary>
      private delegate void DelEnableComponents(Boolean enable);

      /// <summary>
      /// Takes one Int32 value for the progress bar.
      /// </summary>
      private delegate void DelSetProgressBarValue(Int32 value);

      #endregion
   }
}
