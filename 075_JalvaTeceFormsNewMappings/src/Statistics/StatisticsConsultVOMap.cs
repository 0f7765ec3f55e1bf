/*
 * Maps consultation statistics to TBSTATISTICSCONSULT with ids from TBSTATISTICSCONSULT_SEQ. CNPJ,
 * document type, ambient type, processing status, consult date, CNPJ string, emission type and
 * model are required; the rest are optional.
 */
namespace JalvaTec.eForms.New.Mappings.Statistics
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
    using JalvaTec.eForms.New.Mappings.Abstract;

    public class StatisticsConsultVOMap : AbstractMap<StatisticsConsultVO>
    {
        public StatisticsConsultVOMap()
        {
            Table("TBSTATISTICSCONSULT");
            Id(x => x.Id).Column("STATISTICSID").GeneratedBy.Native("TBSTATISTICSCONSULT_SEQ");
            // No columns are named from here on, so each column name comes from its property name
            // as written, including lower-case ones such as emissionType, or from the configured
            // conventions.
            Map(x => x.Cnpj).Not.Nullable();
            Map(x => x.DocType).Not.Nullable();
            Map(x => x.AmbientType).Not.Nullable();
            Map(x => x.ProcStatus).Not.Nullable();
            Map(x => x.ConsultDate).Not.Nullable();
            Map(x => x.CnpjStr).Not.Nullable();
            Map(x => x.CnpjBase).Nullable();
            Map(x => x.CnpjOrdem).Nullable();
            Map(x => x.CnpjDv).Nullable();
            // AcessKey is used as the property is spelled on the model, so renaming it changes the
            // column the default naming resolves to.
            Map(x => x.AcessKey).Nullable();
            Map(x => x.emissionType).Not.Nullable();
            Map(x => x.model).Not.Nullable();
            Map(x => x.serie).Nullable();
            Map(x => x.documentNumber).Nullable();
        }
    }
}
