/*
 * Maps filter log entries to TBLOGFILTERDOCUMENT, keyed by FILTERID from TBLOGFILTERDOCUMENT_SEQ.
 * Each entry is tied to a required process and job and holds a message of up to 1000 characters.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Filter;

namespace JalvaTec.eForms.New.Mappings.Filter
{
    public class LogFilterDocumentVOMap : Abstract.AbstractMap<Domain.LogFilterDocumentVO>
    {
        public LogFilterDocumentVOMap()
        {
            Table("TBLOGFILTERDOCUMENT");

            Id(x => x.Id).Column("FILTERID")
               .GeneratedBy.Native("TBLOGFILTERDOCUMENT_SEQ");

            // Cascade None means saving a log entry does not save the process or the job, so both
            // must already be persisted.
            References(x => x.Process).Column("PROCESSID")
                .Cascade.None()
                .Not.Nullable();

            References(x => x.Job).Column("JOBID")
                .Cascade.None()
                .Not.Nullable();

            Map(x => x.FilterMessage)
                .Length(1000)
                .Not.Nullable();

            Map(x => x.FilterDate)
                .Not.Nullable();

            // Document number, series and kind may be null, so an entry can exist without document
            // details.
            Map(x => x.DocumentNumber)
                .Nullable();

            Map(x => x.Serie)
                .Nullable();

            Map(x => x.Kind)
                .Nullable();
        }
    }
}
