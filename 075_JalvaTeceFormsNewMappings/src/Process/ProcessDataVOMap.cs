/*
 * Maps process data rows in TBPROCESSDATA: a required legacy document column plus an optional
 * return XML, file name and extra document, with ids drawn from TBPROCESSDATA_SEQ.
 */
namespace JalvaTec.eForms.New.Mappings.Process
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class ProcessDataVOMap : AbstractMap<ProcessDataVO>
    {
        public ProcessDataVOMap()
        {
            Table("TBPROCESSDATA");
            Id(x => x.Id).Column("PROCESSDATAID").GeneratedBy.Native("TBPROCESSDATA_SEQ");
            Map(x => x.CompressedDocumentLegacy).Column("DOCUMENTLEGACY").Not.Nullable();
            // RETXML is capped at 2000 characters in the mapping, so a longer value won't fit the
            // declared column.
            Map(x => x.CompressedRetXml).Column("RETXML").Length(2000).Nullable();
            // No Column is given, so the column name comes from the property name or the
            // configured conventions.
            Map(x => x.ProcessFileName).Length(255).Nullable();
            Map(x => x.CompressedExtraDoc).Column("EXTRADOC").Nullable();
        }
    }
}
