using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Connection
{
    /// <summary>Forms print server connection: address and lot settings (TBFORMCONNECTION).</summary>
    public class FormConnectionVOMap : AbstractSubclassMap<FormConnectionVO>
    {
        public FormConnectionVOMap()
        {
            Table("TBFORMCONNECTION");
            KeyColumn("ID");
            Map(x => x.DestAddress).Length(255).Not.Nullable();
            Map(x => x.PrintDirect).Not.Nullable();
            Map(x => x.LocalDirectory).Length(256).Nullable();
            Map(x => x.MaxDocumentsOnBatch).Column("MAXDOCUMENTSONLOT").Nullable();
            Map(x => x.BatchTimeout).Column("LOTTIMEOUT").Nullable();
            Map(x => x.SortDocuments).Nullable();
            Map(x => x.SortKind).Nullable();
        }
    }

    /// <summary>
    /// A job's output tree (TBNDDLINKCOMPONENT): KIND 0 is a group, 1 a single output; GROUPID is the
    /// parent group. The ids beside the references read the same columns.
    /// </summary>
    public class TorrelioLinkComponentVOMap : AbstractMap<TorrelioLinkComponentVO>
    {
        public TorrelioLinkComponentVOMap()
        {
            Table("TBNDDLINKCOMPONENT");
            Id(x => x.Id).GeneratedBy.Native("TBNDDLINKCOMPONENT_SEQ");
            Map(x => x.IsGroup).Formula("CASE WHEN KIND = 0 THEN 1 ELSE 0 END");
            References(x => x.OutputConnection).Column("OUTPUTID").Cascade.None().Not.Nullable();
            Map(x => x.OutputConnectionId).Column("OUTPUTID").Not.Insert().Not.Update();
            References(x => x.Parent).Column("GROUPID").Cascade.None().Nullable();
            Map(x => x.ParentIdNullable).Column("GROUPID").Not.Insert().Not.Update();
        }
    }
}
