/*
 * Maps SEFAZ service status checks to TBSEFAZSERVICESTATUS directly through ClassMap. Each row
 * records which filial was checked, the request and returned XML, the consult date and the status,
 * plus the CNPJ both whole and split into base, order and check-digit columns.
 */
namespace JalvaTec.eForms.New.Mappings.SefazServiceStatus;

using Core.Business.Model.VO.SefazServiceStatus;

using FluentNHibernate.Mapping;

public class SefazServiceStatusVOMap : ClassMap<SefazServiceStatusVO>
{
    public SefazServiceStatusVOMap()
    {
        Table("TBSEFAZSERVICESTATUS");
        // No Column is set, so the id column name comes from the property or the conventions; on
        // sequence-based databases Native draws ids from TBSEFAZSERVICESTATUS_SEQ.
        Id(x => x.Id).GeneratedBy.Native("TBSEFAZSERVICESTATUS_SEQ");
        Map(x => x.Cnpj).Column("CNPJ").Nullable();
        Map(x => x.IdFilial).Column("IDFILIAL").Not.Nullable();
        Map(x => x.KindFilial).Column("KINDFILIAL").Not.Nullable();
        Map(x => x.ConsultXml).Column("CONSULTXML").Not.Nullable();
        Map(x => x.RetXml).Column("RETXML").Nullable();
        Map(x => x.ConsultDate).Column("CONSULTDATE").Nullable();
        Map(x => x.Status).Column("STATUS").Not.Nullable();
        // The property CNPJStr is stored in CNPJEMITSTR, not in a column named after it.
        Map(x => x.CNPJStr).Column("CNPJEMITSTR").Nullable();
        Map(x => x.CNPJBase).Column("CNPJBASE").Nullable();
        Map(x => x.CNPJOrdem).Column("CNPJORDEM").Nullable();
        Map(x => x.CNPJDV).Column("CNPJDV").Nullable();
    }
}
