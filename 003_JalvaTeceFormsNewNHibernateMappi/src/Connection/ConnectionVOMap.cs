/*
 * Abstract base map for ConnectionVO types: derived ClassMap classes inherit the TBCONNECTION
 * table, the sequence-backed Id and the Name mapping set up in this constructor.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Connection
{
    public abstract class ConnectionVOMap<T> : ClassMap<T> where T : ConnectionVO
    {
        public ConnectionVOMap()
        {
            Table("TBCONNECTION");
            Id(x => x.Id)
                .GeneratedBy.Native("TBCONNECTION_SEQ");
            Map(x => x.Name);
        }
    }
}
