using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Batch
{
    /// <summary>
    /// Batch (lot) sent to SEFAZ, in TBLOT; the receive context keeps the job and connection as ids.
    /// Synchronous and LogDocument are not stored.
    /// </summary>
    public class BatchVOMap : ClassMap<BatchVO>
    {
        public BatchVOMap()
        {
            Table("TBLOT");

            Id(x => x.Id).Column("LOTID").GeneratedBy.Native("TBLOT_SEQ");

            Map(x => x.JobId).Column("JOBID").Not.Nullable();

            Map(x => x.Reception).Length(int.MaxValue).Nullable();

            Map(x => x.BatchStatus).Column("LOTSTATUS").Not.Nullable();

            Map(x => x.ConnectionId).Column("CONNECTIONID").Not.Nullable();

            Map(x => x.ProcessIdList).Column("PROCESSIDLIST").Length(900).Nullable();

            Map(x => x.BatchDate).Column("LOTDATE").Not.Nullable();
        }
    }
}
