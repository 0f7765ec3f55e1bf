/*
 * Bag of search criteria: a single JobId or a JobIds list, number range, series, document key,
 * file name, and two date ranges, each beside its own Use flag. The constructor creates empty
 * SimpleJobs and JobIds lists, so callers can add to them without null checks. Unset DateTime
 * fields stay at DateTime.MinValue.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO {
  public class DatabaseManagementFilterVO {
    public DatabaseManagementFilterVO() {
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
    public Boolean UseEmissionDate { get; set; }
    public DateTime EmissionStartDate { get; set; }
    public DateTime EmissionEndDate { get; set; }
    public Boolean UseProcessDate { get; set; }
    public DateTime ProcessStartDate { get; set; }
    public DateTime ProcessEndDate { get; set; }

    public String FileName { get; set; }
  }
}
