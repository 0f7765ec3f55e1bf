/*
 * Carries what a confirmation step needs before an action runs on selected processes: their ids,
 * two counts, a message, the action name and a log action code as a plain int.
 */
using System.Web;
using JalvaTec.eForms.VO.Monitor;

namespace eMonitor.Models
{
    public class ProcessManagerActionConfirmationModel
    {
        public int CountProcess { get; set; }
        public int CountTotal { get; set; }
        public string CustomMessage { get; set; }

        public long[] ProcessIds { get; set; }

        public string ConfirmationAction { get; set; }

        public int LogActionEnum { get; set; }
    }
}
