/*
 * Maps ProcessVO to TBPROCESS. Status, kind and start date are required, while the end date and
 * search protocol are optional. Each related process data, job, log document, printer, connection
 * and registry process is stored as a nullable plain id. No second-level cache is set, unlike the
 * configuration maps.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Process
{
    public class ProcessVOMap : ClassMap<ProcessVO>
    {
        public ProcessVOMap()
        {
            Table("TBPROCESS");

            this.Id(x => x.Id).Column("PROCESSID").GeneratedBy.Native(@"TBPROCESS_SEQ");

            Map(x => x.ProcessStatus).Not.Nullable();

            Map(x => x.StartDate).Not.Nullable();

            // A null EndDate is allowed, so a row can be saved before an end date is known.
            Map(x => x.EndDate).Nullable();

            Map(x => x.Kind).Not.Nullable();

            Map(x => x.DocSearchProtocol).Length(40).Nullable();

            // PROCESSDATAID matches the id column of TBPROCESSDATA. Because it is a plain value,
            // NHibernate neither loads that row nor cascades to it.
            Map(x => x.ProcessDataIdNullable).Column("PROCESSDATAID").Nullable();

            Map(x => x.JobIdNullable).Column("JOBID").Nullable();

            Map(x => x.LogDocIdNullable).Column("LOGDOCID").Nullable();

            Map(x => x.PrinterIdNullable).Column("PRINTERID").Nullable();

            Map(x => x.ConnectionIdNullable).Column("CONNECTIONID").Nullable();

            Map(x => x.RegistryProcessIdNullable).Column("REGISTRYPROCESSID").Nullable();
        }
    }
}
