/*
 * Maps ListDataVO to TBLISTDATA, with ids in the ID column from TBLISTDATA_SEQ, and requires both
 * XML values and the status.
 */
#region

using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.TORRELIOConnect;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.TORRELIOConnect
{
    public class ListDataVOMap : AbstractMap<ListDataVO>
    {
        public ListDataVOMap()
        {
            Table("TBLISTDATA");
            Id(x => x.Id)
            .Column("ID")
            .GeneratedBy.Native("TBLISTDATA_SEQ");
            Map(x => x.XmlResNFe).Not.Nullable();
            Map(x => x.XmlResCanc).Not.Nullable();
            Map(x => x.Status).Not.Nullable();
            // AcessKey is the only optional column in this table.
            Map(x => x.AcessKey).Nullable();
        }
    }
}
