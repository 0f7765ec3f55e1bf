/*
 * Supplies a parameterless callback delegate type nested in the entry dialog and a panel that does
 * not scroll when a child control gets focus. WinForms calls ScrollToControl to pick the scroll
 * position for the focused child, and this override keeps the current one.
 */
using System.Drawing;
using JalvaTec.eForms.Connector.Settings.Controls.Base;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Connector.Settings.Controls.EntryReturnPath;
using JalvaTec.Connector.Settings.Components.Mail;
using JalvaTec.Connector.Settings.Log;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Utils;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using Infragistics.Win;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioProcessingInterface.CTeProcessing;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public partial class TORRELIOEntryCTeJobDialog : Form
    {
        public delegate void MyCallBack();
    }

    internal class CustomPanel : Panel
    {
        /// <summary>
        /// Returning the current AutoScrollPosition leaves the scroll offset unchanged, so clicking
        /// or tabbing into a child keeps the panel still.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.AutoScrollPosition;
        }
    }
}
