using System;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Tool;

namespace JalvaTec.Services.Business.Process
{
    /// <summary>
    /// Filter of the processed-documents search of the database management tool (the same filter
    /// 083 keeps for the new engine). Both lists start empty.
    /// </summary>
    public class DatabaseManagementFilterVO
    {
        public DatabaseManagementFilterVO()
        {
            SimpleJobs = new List<SimpleJobVO>();
            JobIds = new List<Int32>();
        }

        public Int32 JobId { get; set; }
        public List<Int32> JobIds { get; set; }
        public String NrDocumentRange { get; set; }
        public Int32 Serie { get; set; }
        public String DocumentKey { get; set; }
        public List<SimpleJobVO> SimpleJobs { get; set; }
        public Boolean IsEntryJobs { get; set; }
        /// <summary>Each Use flag says whether its start and end dates are applied.</summary>
        public Boolean UseEmissionDate { get; set; }
        public DateTime EmissionStartDate { get; set; }
        public DateTime EmissionEndDate { get; set; }
        public Boolean UseProcessDate { get; set; }
        public DateTime ProcessStartDate { get; set; }
        public DateTime ProcessEndDate { get; set; }
        public String FileName { get; set; }
    }
}
