/*
 * Holds the data for confirming an action on number failures: counts, a custom message, process
 * ids, the action name and a LogActionEnum as int.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureActionConfirmationModel
    {
        public int CountProcess { get; set; }
        public int CountTotal { get; set; }
        public string CustomMessage { get; set; }
        public long[] ProcessIds { get; set; }
        public string ConfirmationAction { get; set; }
        public int LogActionEnum { get; set; }
    }
}
