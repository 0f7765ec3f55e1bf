/*
 * Maps per-document statistics to TBSTATISTICS with ids from TBSTATISTICS_SEQ. Issue date, model,
 * series, number, state code, kind, document type, abort flag and statistics timestamp are
 * required. The destination CNPJ, processing flag, environment, access key, and the issuer and
 * destination CNPJ split columns are optional.
 */
namespace JalvaTec.eForms.New.Mappings.Statistics
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class StatisticsVOMap : AbstractMap<StatisticsVO>
    {
        public StatisticsVOMap()
        {
            Table("TBSTATISTICS");
            // The id column STATISTICSID has the same name as in StatisticsConsultVOMap, but the
            // table and sequence differ, so ids from the two mappings are independent.
            Id(x => x.Id).Column("STATISTICSID").GeneratedBy.Native("TBSTATISTICS_SEQ");
            Map(x => x.EmissionDate).Not.Nullable();
            // The destination CNPJ is kept whole in CNPJ_DEST and again in string and split form
            // in the CNPJDEST columns below; nothing in this mapping keeps them in step.
            Map(x => x.DestCnpj).Column("CNPJ_DEST").Nullable();
            Map(x => x.Model).Not.Nullable();
            Map(x => x.Serie).Not.Nullable();
            Map(x => x.DocNumber).Column("DOCNUM").Not.Nullable();
            Map(x => x.CUf).Not.Nullable();
            Map(x => x.Kind).Not.Nullable();
            Map(x => x.EmissionType).Nullable();
            // StatisticsDateTime is stored in STATISTICSDATE, not in a column named after the
            // property.
            Map(x => x.StatisticsDateTime).Column("STATISTICSDATE").Not.Nullable();
            Map(x => x.DocType).Not.Nullable();
            // Processed may be null while Aborted is required, so Aborted must always carry a
            // value on insert.
            Map(x => x.Processed).Nullable();
            Map(x => x.Aborted).Not.Nullable();
            Map(x => x.TpAmb).Nullable();
            Map(x => x.AccessKey).Column("ACCESSKEY").Nullable();
            Map(x => x.CNPJStr).Column("CNPJSTR").Nullable();
            Map(x => x.CNPJBase).Column("CNPJBASE").Nullable();
            Map(x => x.CNPJOrdem).Column("CNPJORDEM").Nullable();
            Map(x => x.CNPJDV).Column("CNPJDV").Nullable();
            Map(x => x.CNPJDestStr).Column("CNPJDESTSTR").Nullable();
            Map(x => x.CNPJDestBase).Column("CNPJDESTBASE").Nullable();
            Map(x => x.CNPJDestOrdem).Column("CNPJDESTORDEM").Nullable();
            Map(x => x.CNPJDestDV).Column("CNPJDESTDV").Nullable();
        }
    }
}
