using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools.DbMaintenance
{
    /// <summary>
    /// Execute is 0, so an unassigned value of this type reads as Execute.
    /// </summary>
    public enum ConfirmationEnum
    {
        Execute,
        Export,
        closed,
        // the callers read the execute choice under these names too
        Confirm = Execute,
        OK = Execute,
        Yes = Execute
    }
}
