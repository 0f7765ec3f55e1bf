using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Event
{
    /// <summary>
    /// Classe de mapeamento das entidades da tabela TBEVENT para objetos do modelo.
    /// </summary>
    public class EventVOMap : AbstractMap<EventVO>
    {
        /// <summary>
        /// Construtor de mapeamento em que são especificadas as associações entre as propriedades do objeto no modelo 
        /// e as colunas da tabela em banco de dados.
        /// </summary>
        public EventVOMap()
        {
            // Native takes the sequence name on Oracle, while SQL Server falls back to an identity
            // column, so the sequence name must stay in step with the database schema.
            Table("TBEVENT");
            Id(x => x.Id).Column("EVENTID").GeneratedBy.Native("TBEVENT_SEQ");

            Map(x => x.TpEvento).Not.Nullable();
            Map(x => x.NSeq).Not.Nullable();
            Map(x => x.NProt).Nullable();
            Map(x => x.EventDate).Not.Nullable();
            Map(x => x.ProcessDataId).Not.Nullable();
            Map(x => x.CStat).Nullable();
            Map(x => x.Colded).Not.Nullable();
            Map(x => x.DHRegEvento).Nullable();

            // Cascade.None means saving an event never saves or updates its log document, which
            // must already be persisted before the event is flushed.
            References<LogDocumentVO>(x => x.LogDocument).Column("LOGDOCID").Cascade.None().Not.Nullable();
        }
    }
}
