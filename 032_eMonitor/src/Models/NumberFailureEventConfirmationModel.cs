/*
 * Holds an event to confirm: its name and int value, the affected process ids and the document
 * total.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureEventConfirmationModel
    {
        public String EventName { get; set; }
        public long[] ProcessIds { get; set; }
        public Int32 EventValue { get; set; }
        public Int32 TotalDocuments { get; set; }
    }
}
