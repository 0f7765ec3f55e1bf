/*
 * Holds a document log filter, tied to a process by object or by id, and a job-name wrapper around
 * one filter.
 */
using System;
namespace JalvaTec.Services.Business.LogDocument
{
    public class LogFilterDocumentJobVO
    {
        public String JobName;
        public LogFilterDocumentVO Filter;
    }

    public class LogFilterDocumentVO
    {
        public long FilterId { get; set; }

        long _processId;
        public Process.NewProcessVO Process { get; set; }
        /// <summary>
        /// Reads prefer Process.ProcessID and keep it in the field, so the last process seen
        /// survives clearing Process.
        /// </summary>
        public long ProcessId
        {
            get
            {
                if (Process != null)
                    _processId = Process.ProcessID;
                return _processId;
            }
            set
            {
                _processId = value;
            }
        }
        public string FileName { get; set; }
        public string Message { get; set; }
        public DateTime FilterDate { get; set; }
        public long Jobid { get; set; }
        /// <summary>
        /// DocumentNumber and Serie can be null, unlike the other numeric fields.
        /// </summary>
        public Nullable<Int32> DocumentNumber { get; set; }
        public Nullable<short> Serie { get; set; }
    }
}
