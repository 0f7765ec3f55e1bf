using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.DestConsult
{
    /// <summary>
    /// Classe de mapeamento de base de dados para objeto do modelo.
    /// Responsável por definir o mapeamento das propriedades do objeto de negócio para as colunas da tabela no database.
    /// </summary>
    public class DestManualConsultVOMap : AbstractMap<DestManualConsultVO>
    {
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo/objeto de negócio e as colunas da tabela em banco de dados.
        /// </summary>
        public DestManualConsultVOMap()
        {
            Table("TBDESTMANUALCONSULTATION");

            Id(x => x.Id).GeneratedBy.Native("TBDESTMANUALCONSULTATION_SEQ");
            // The same shape as the automatic lookup, but with no connection.
            Map(x => x.CnpjDest).Not.Nullable();
            // LastConsultation is required here, so a manual lookup must be stamped before save.
            Map(x => x.LastConsultation).Not.Nullable();
            Map(x => x.Nsu).Not.Nullable();
            // The job is optional and never cascaded.
            References(x => x.Job).Column("JOBID").Cascade.None();

            Map(x => x.CnpjDestStr).Nullable();
            Map(x => x.CnpjDestBase).Nullable();
            Map(x => x.CnpjDestOrdem).Nullable();
            Map(x => x.CnpjDestDv).Nullable();

            // Shares the Configuration cache region with the other configuration entities.
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
