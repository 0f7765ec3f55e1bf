using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Contingency
{
    /// <summary>
    /// Contingency series of an issuer (TBCONTINGENCYSERIES): the serie used in place of the original
    /// one for an emission type, and its current number.
    /// </summary>
    public class ContingencySerieVOMap : AbstractMap<ContingencySerieVO>
    {
        public ContingencySerieVOMap()
        {
            Table("TBCONTINGENCYSERIES");
            Id(x => x.Id).Column("ID").GeneratedBy.Native("TBCONTINGENCYSERIES_SEQ");

            Map(x => x.Kind).Not.Nullable();
            Map(x => x.Cnpj).Column("CNPJ").Not.Nullable();
            Map(x => x.CNPJStr).Column("CNPJSTR").Nullable();
            Map(x => x.CNPJBase).Column("CNPJBASE").Nullable();
            Map(x => x.CNPJOrdem).Column("CNPJORDEM").Nullable();
            Map(x => x.CNPJDV).Column("CNPJDV").Nullable();
            Map(x => x.OriginalSerie).Not.Nullable();
            Map(x => x.ContingencySerie).Not.Nullable();
            Map(x => x.EmissionType).Not.Nullable();
            Map(x => x.CurrentNumber).Not.Nullable();
            Map(x => x.Active).Nullable();
        }
    }
}
