/*
 * Maps ProcessVO to TBPROCESS, keyed by PROCESSID from TBPROCESS_SEQ, with required status, start
 * date and kind, and an optional end date, search protocol of up to 40 characters and process data
 * id. Processes form a tree: RegistryProcess points to the parent through REGISTRYPROCESSID, and
 * Children holds the rows pointing back.
 */
#region

using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.Process
{
    public class ProcessVOMap : AbstractMap<ProcessVO>
    {
        public ProcessVOMap()
        {
            Table("TBPROCESS");
            Id(x => x.Id)
                .Column("PROCESSID")
                .GeneratedBy.Native("TBPROCESS_SEQ");
            
            Map(x => x.ProcessStatus).Not.Nullable();
            Map(x => x.StartDate).Not.Nullable();
            Map(x => x.EndDate).Nullable();
            Map(x => x.Kind).Not.Nullable();
            Map(x => x.DocSearchProtocol).Length(40).Nullable();
            Map(x => x.ProcessDataIdNullable).Column("PROCESSDATAID").Nullable();

            //Associations
            References(x => x.Job)
                .Column("JOBID")
                .Cascade.None().Nullable().Not.LazyLoad();
            
            // SaveUpdate means that saving a process also saves or updates its log document, while
            // the other references cascade nothing.
            References(x => x.LogDocument)
                .Column("LOGDOCID")
                .Cascade.SaveUpdate().Nullable().LazyLoad();
            
            References(x => x.Printer)
                .Column("PRINTERID")
                .Cascade.None().Nullable().LazyLoad();
            
            // Job and Connection load together with the process, while the log document, printer
            // and parent load lazily.
            References(x => x.Connection)
                .Column("CONNECTIONID")
                .Cascade.None().Nullable().Not.LazyLoad();
            
            References(x => x.RegistryProcess)
                .Column("REGISTRYPROCESSID")
                .Cascade.None().Nullable().LazyLoad();

            // Because the collection is Inverse, each child's RegistryProcess writes
            // REGISTRYPROCESSID, so adding a child to Children without setting it stores no link.
            // Cascade.All carries saves and deletes to the children.
            HasMany(x => x.Children)
                .Inverse()
                .KeyColumn("REGISTRYPROCESSID")
                .Cascade.All().LazyLoad();
        }
    }
}
