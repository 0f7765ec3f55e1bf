/*
 * Maps technical manager records to TBTECHNICALMANAGERS through ClassMap; every mapped property is
 * NOT NULL, and the text columns carry length caps.
 */
namespace JalvaTec.eForms.New.Mappings.TechnicalManager;

using Core.Business.Model.VO.TechnicalManager;

using FluentNHibernate.Mapping;

public class TechnicalManagerVOMap : ClassMap<TechnicalManagerVO>
{
    public TechnicalManagerVOMap()
    {
        Table("TBTECHNICALMANAGERS");
        Id(x => x.Id).GeneratedBy.Native("TBTECHNICALMANAGERS_SEQ");
        Map(x => x.Uf).Not.Nullable();
        Map(x => x.JobType).Not.Nullable();
        Map(x => x.Cnpj).Length(30).Not.Nullable();
        Map(x => x.Contact).Length(150).Not.Nullable();
        Map(x => x.Email).Length(100).Not.Nullable();
        Map(x => x.Phone).Length(50).Not.Nullable();
        Map(x => x.IdCSRT).Not.Nullable();
        // The CSRTCripto property is stored in a column named CSRT and capped at 100 characters,
        // so whatever form the value takes must fit that length.
        Map(x => x.CSRTCripto).Column("CSRT").Length(100).Not.Nullable();
        Map(x => x.IsDefault).Not.Nullable();
        Map(x => x.ControlledByIssuer).Not.Nullable();
    }
}
