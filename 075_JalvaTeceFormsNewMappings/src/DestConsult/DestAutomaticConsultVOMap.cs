using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.DestConsult
{
    /// <summary>
    /// Classe de mapeamento de base de dados para objeto do modelo.
    /// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
    /// </summary>
    public class DestAutomaticConsultVOMap : AbstractMap<DestAutomaticConsultVO>
    {
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
        /// </summary>
        public DestAutomaticConsultVOMap()
        {
            Table("TBDESTCONSULTATION");

            Id(x => x.Id).GeneratedBy.Native("TBDESTCONSULTATION_SEQ");
            // CnpjDest and Nsu are required, so each automatic lookup row is keyed on a recipient
            // and its last sequence number.
            Map(x => x.CnpjDest).Not.Nullable();
            // LastConsultation stays null until the first lookup runs.
            Map(x => x.LastConsultation).Nullable();
            Map(x => x.Nsu).Not.Nullable();
            // Job and connection are optional and never cascade, so removing a lookup keeps them.
            References(x => x.Job).Column("JOBID").Cascade.None();
            References(x => x.Connection).Column("CONNECTIONID").Cascade.None();

            Map(x => x.CnpjDestStr).Nullable();
            Map(x => x.CnpjDestBase).Nullable();
            Map(x => x.CnpjDestOrdem).Nullable();
            Map(x => x.CnpjDestDv).Nullable();

            // Cached in the Configuration region, so updates to Nsu made outside NHibernate may
            // not be seen until eviction.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
