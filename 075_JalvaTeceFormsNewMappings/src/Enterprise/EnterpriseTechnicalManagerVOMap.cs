/*
 * Maps a link entity joining an enterprise to a technical manager onto table
 * TBENTERPRISETECHNICALMANAGERS, with ids from the TBENTERPRISETECHNICALMANAGERS_SEQ native
 * generator.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Enterprise;
using JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager;

namespace JalvaTec.eForms.New.Mappings.Enterprise
{
    public class EnterpriseTechnicalManagerVOMap : ClassMap<EnterpriseTechnicalManagerVO>
    {
        public EnterpriseTechnicalManagerVOMap()
        {
            this.Table("TBENTERPRISETECHNICALMANAGERS");
            this.Id(x => x.Id).GeneratedBy.Native("TBENTERPRISETECHNICALMANAGERS_SEQ");

            // Both foreign keys are non-nullable, so a row can only be saved once both the
            // enterprise and the technical manager are set.
            References(x => x.Enterprise).Column("ENTERPRISEID").Not.Nullable();
            References(x => x.TechnicalManager).Column("TECHNICALMANAGERID").Not.Nullable();
        }
    }
}
