using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Enterprise;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Enterprise
{
    /// <summary>
    /// Classe responsável por definir o mapeamento das propriedades de
    /// {EnterpriseVO} em suas respectivas colunas no banco de dados.
    /// </summary>
    public class EnterpriseVOMap : AbstractMap<EnterpriseVO>
    {
        const string TABLE_NAME = "TBENTERPRISE";
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo e as colunas da tabela em banco de dados.
        /// </summary>
        public EnterpriseVOMap()
        {
            Table(TABLE_NAME);
            // The identifier uses the default column name and the TBENTERPRISE_SEQ sequence.
            Id(x => x.Id).GeneratedBy.Native("TBENTERPRISE_SEQ");
            Map(x => x.Name).Length(250).Not.Nullable();
            // CNPJ is required, while its split string, base, order and check-digit forms are
            // optional, so queries on the split columns must allow null.
            Map(x => x.CNPJ).Not.Nullable();
            Map(x => x.CNPJStr).Column("CNPJSTR").Nullable();
            Map(x => x.CNPJBase).Column("CNPJBASE").Nullable();
            Map(x => x.CNPJOrdem).Column("CNPJORDEM").Nullable();
            Map(x => x.CNPJDV).Column("CNPJDV").Nullable();
        }
    }
}
