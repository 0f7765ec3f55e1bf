/*
 * Maps EnterpriseVO onto TBENTERPRISE with a sequence-backed id, a required name of up to 250
 * characters, a required CNPJ and four optional CNPJ-derived columns.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Enterprise;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Enterprise
{
    /// <summary>
    /// This class defines the mapping for the EnterpriseVO Class
    /// </summary>
    public class EnterpriseVOMap : ClassMap<EnterpriseVO>
    {
        public EnterpriseVOMap()
        {
            this.Table("TBENTERPRISE");
            this.Id(x => x.Id).GeneratedBy.Native("TBENTERPRISE_SEQ");

            this.Map(x => x.Name).Length(250)
                .Not.Nullable();

            this.Map(x => x.CNPJ)
                .Not.Nullable();

            // These four columns are mapped independently and are all nullable, so nothing in this
            // mapping keeps them in step with CNPJ.
            this.Map(x => x.CNPJStr).Column("CNPJSTR")
                .Nullable();

            this.Map(x => x.CNPJBase).Column("CNPJBASE")
                .Nullable();

            this.Map(x => x.CNPJOrdem).Column("CNPJORDEM")
                .Nullable();

            this.Map(x => x.CNPJDV).Column("CNPJDV")
                .Nullable();
        }
    }
}
