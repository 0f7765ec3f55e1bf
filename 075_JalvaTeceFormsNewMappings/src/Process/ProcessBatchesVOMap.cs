/*
 * Maps the process-to-lot link rows in TBPROCESSLOTS, each with its own sequence-generated id and
 * foreign keys to a batch and a process.
 */
namespace JalvaTec.eForms.New.Mappings.Process
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class ProcessBatchesVOMap : AbstractMap<ProcessBatchesVO>
    {
        public ProcessBatchesVOMap()
        {
            Table("TBPROCESSLOTS");
            Id(x => x.Id).Column("PROCLOTID").GeneratedBy.Native("TBPROCESSLOTS_SEQ");
            // Cascade.None means saving or deleting a link row never saves or deletes the
            // referenced batch or process, so both must already be persisted.
            References(x => x.Batches).Column("LOTID").Cascade.None();
            References(x => x.Process).Column("PROCESSID").Cascade.None();
        }
    }
}
