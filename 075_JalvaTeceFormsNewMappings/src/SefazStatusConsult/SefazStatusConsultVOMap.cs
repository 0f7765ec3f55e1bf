/*
 * Maps SEFAZ status consultations for single documents to TBSEFAZSTATUSCONSULT. The document key,
 * kind of filial, consult date and status are required, while the returned XML, file name,
 * tracking, error description, emission type, model and the CNPJ parts are optional.
 */
namespace JalvaTec.eForms.New.Mappings.SefazStatusConsult;

using Core.Business.Model.VO.SefazStatusConsult;

using FluentNHibernate.Mapping;

public class SefazStatusConsultVOMap : ClassMap<SefazStatusConsultVO>
{
    public SefazStatusConsultVOMap()
    {
        Table("TBSEFAZSTATUSCONSULT");
        Id(x => x.Id).GeneratedBy.Native("TBSEFAZSTATUSCONSULT_SEQ");
        Map(x => x.KindFilial).Column("KINDFILIAL").Not.Nullable();
        Map(x => x.DocumentKey).Column("DOCUMENTKEY").Not.Nullable();
        Map(x => x.RetXml).Column("RETXML").Nullable();
        // Unlike the service-status mapping, ConsultDate is NOT NULL here, so it must be set
        // before the row is inserted.
        Map(x => x.ConsultDate).Column("CONSULTDATE").Not.Nullable();
        Map(x => x.Status).Column("STATUS").Not.Nullable();
        // FileName and Tracking are stored in FILENAME_NG and TRACKING_NG, column names that
        // differ from the property names.
        Map(x => x.FileName).Column("FILENAME_NG").Nullable();
        Map(x => x.Tracking).Column("TRACKING_NG").Nullable();
        Map(x => x.DescriptionError).Column("DESCRIPTIONERROR").Nullable();
        Map(x => x.EmissionType).Column("EMISSIONTYPE").Nullable();
        Map(x => x.Model).Column("MODEL").Nullable();
        Map(x => x.CNPJStr).Column("CNPJSTR").Nullable();
        Map(x => x.CNPJBase).Column("CNPJBASE").Nullable();
        Map(x => x.CNPJOrdem).Column("CNPJORDEM").Nullable();
        Map(x => x.CNPJDV).Column("CNPJDV").Nullable();
    }
}
