/*
 * Holds one row of the Cold update manager report, with the integration, process and start dates
 * nullable.
 */
using System;

namespace JalvaTec.eForms.VO.ColdUpdateManager
{
    public class ColdUpdateManagerReportVO
    {
        public long Id { get; set; }
        public string TypeEntry { get; set; }
        public string ErpIntegration { get; set; }
        public DateTime? DhIntegration { get; set; }
        public DateTime? DhProcess { get; set; }
        public long ColdId { get; set; }
        public long ProcessId { get; set; }
        public string DocumentKey { get; set; }
        public short Status { get; set; }
        public short Kind { get; set; }
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Leaves every property at its default, for code that fills the properties one by one.
        /// </summary>
        public ColdUpdateManagerReportVO()
        {

        }
        /// <summary>
        /// Copies each argument to the property of the same name.
        /// </summary>
        public ColdUpdateManagerReportVO(long id, string typeEntry, string erpIntegration, DateTime? dhIntegration, DateTime? dhProcess, long coldId, long processId, string documentKey, short status, short kind, DateTime? startDate)
        {
            Id = id;
            // typeEntry and documentKey must not be null; either one being null throws
            // ArgumentNullException. The other strings and the dates may be null.
            TypeEntry = typeEntry ?? throw new ArgumentNullException(nameof(typeEntry));
            ErpIntegration = erpIntegration;
            DhIntegration = dhIntegration;
            DhProcess = dhProcess;
            ColdId = coldId;
            ProcessId = processId;
            DocumentKey = documentKey ?? throw new ArgumentNullException(nameof(documentKey));
            Status = status;
            Kind = kind;
            StartDate = startDate;
        }
    }
}
