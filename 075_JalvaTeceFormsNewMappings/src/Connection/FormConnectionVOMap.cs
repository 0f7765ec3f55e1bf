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
    /// parent group. The ids beside the references read the same columns. The output connection loads
    /// as its own kind (not lazy): the engine casts it to that kind after the session.
    /// </summary>
    public class TorrelioLinkComponentVOMap : AbstractMap<TorrelioLinkComponentVO>
    {
        public TorrelioLinkComponentVOMap()
        {
            Table("TBNDDLINKCOMPONENT");
            DiscriminateSubClassesOnColumn<int>("KIND", 1);
            Id(x => x.Id).GeneratedBy.Native("TBNDDLINKCOMPONENT_SEQ");
            Map(x => x.IsGroup).Formula("CASE WHEN KIND = 0 THEN 1 ELSE 0 END");
            References(x => x.OutputConnection).Column("OUTPUTID").Cascade.None().Not.Nullable().Not.LazyLoad();
            Map(x => x.OutputConnectionId).Column("OUTPUTID").Not.Insert().Not.Update();
            References(x => x.Parent).Column("GROUPID").Cascade.None().Nullable();
            Map(x => x.ParentIdNullable).Column("GROUPID").Not.Insert().Not.Update();
        }
    }

    /// <summary>A group (KIND 0): the components whose GROUPID it is, loaded with it.</summary>
    public class TorrelioLinkGroupVOMap : AbstractSubclassMap<TorrelioLinkGroupVO>
    {
        public TorrelioLinkGroupVOMap()
        {
            DiscriminatorValue(0);
            HasMany(x => x.Children).KeyColumn("GROUPID").Inverse().Cascade.None().Not.LazyLoad();
        }
    }
}
