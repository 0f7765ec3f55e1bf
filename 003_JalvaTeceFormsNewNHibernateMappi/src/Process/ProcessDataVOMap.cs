/*
 * Maps ProcessDataVO to TBPROCESSDATA, which holds a process's document payloads; ProcessVO
 * reaches a row here through its PROCESSDATAID column, and no second-level cache is set.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Process
{
    public class ProcessDataVOMap : ClassMap<ProcessDataVO>
    {
        public ProcessDataVOMap()
        {
            Table("TBPROCESSDATA");

            this.Id(x => x.Id).Column("PROCESSDATAID").GeneratedBy.Native(@"TBPROCESSDATA_SEQ");

            // DOCUMENTLEGACY must be present, while the return XML, file name and extra document
            // may be null.
            Map(x => x.CompressedDocumentLegacy).Column("DOCUMENTLEGACY").Not.Nullable();

            // The return XML column is limited to 2000.
            Map(x => x.CompressedRetXml).Column("RETXML").Length(2000).Nullable();

            Map(x => x.ProcessFileName).Length(255).Nullable();

            Map(x => x.CompressedExtraDoc).Column("EXTRADOC").Nullable();
        }
    }
}
