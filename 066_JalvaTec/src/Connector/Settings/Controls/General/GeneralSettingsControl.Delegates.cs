/*
 * Declares three private delegate types for the general settings control: one with no arguments
 * for refreshing the main form, one taking a bool for enabling components, and one taking an int
 * for a progress bar value.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Remoting.Service.Logic;
using JalvaTec.eForms.Services.Business.Document;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {
        private delegate void DelMainFormRefresh();

        private delegate void DelSetComponentsEnable(bool enable);

        private delegate void DelSetProgressBarValue(int value);
    }
}
