using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Connection
{
    /// <summary>
    /// Output connections: the name in TBCONNECTION, each kind's settings in its own table joined by ID.
    /// </summary>
    public class OutputConnectionVOMap : AbstractMap<OutputConnectionVO>
    {
        public OutputConnectionVOMap()
        {
            Table("TBCONNECTION");
            Id(x => x.Id).GeneratedBy.Native("TBCONNECTION_SEQ");
            Map(x => x.Name).Not.Nullable();
        }
    }

    /// <summary>
    /// CT-e web service addresses and header versions per service (TBCTECONNECTION); the settings
    /// without a column of their own live in CONFIGXML.
    /// </summary>
    public class CteConnectionVOMap : SubclassMap<CteConnectionVO>
    {
        public CteConnectionVOMap()
        {
            Table("TBCTECONNECTION");
            KeyColumn("ID");

            Map(x => x.AmbientType).Not.Nullable();
            Map(x => x.Uf).Not.Nullable();
            Map(x => x.NumberLotsToOffline).Column("LOTSTOOFFLINE").Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
            Map(x => x.cteReceipt).Column("CTERECEIPT").Not.Nullable();
            Map(x => x.CabVersionReceipt).Nullable();
            Map(x => x.cteReceiptEvents).Column("CTEEVENT").Nullable();
            Map(x => x.CabVersionEvent).Nullable();
            Map(x => x.cteRegress).Column("CTEREGRESS").Not.Nullable();
            Map(x => x.CabVersionRegress).Nullable();
            Map(x => x.cteCanceling).Column("CTECANCELING").Nullable();
            Map(x => x.CabVersionCanceling).Nullable();
            Map(x => x.cteConsultation).Column("CTECONSULTATION").Not.Nullable();
            Map(x => x.CabVersionConsultation).Nullable();
            Map(x => x.cteNullify).Column("CTENULLIFY").Not.Nullable();
            Map(x => x.CabVersionNullify).Nullable();
            Map(x => x.cteStatus).Column("CTESTATUS").Not.Nullable();
            Map(x => x.CabVersionStatus).Nullable();
            Map(x => x.cteQrcode).Column("CTEQRCODE").Nullable();
            Map(x => x.CabVersionQrCode).Nullable();
            Map(x => x.CteSynchronous).Nullable();
            Map(x => x.CabVersionSynchronous).Column("CABVERSIONCTESYNCHRONOUS").Nullable();
            Map(x => x.CteSimpReceipt).Nullable();
            Map(x => x.CabVersionReceiptCTeSimp).Nullable();
        }
    }

    /// <summary>Way connection: its field layout as XML (TBWAYCONNECTION).</summary>
    public class WayConnectionVOMap : SubclassMap<WayConnectionVO>
    {
        public WayConnectionVOMap()
        {
            Table("TBWAYCONNECTION");
            KeyColumn("ID");
            Map(x => x.XmlData).Length(int.MaxValue).Nullable();
        }
    }

    /// <summary>Cold archive connection (TBCOLDCONNECTION), as the receive-context map of 003 has it.</summary>
    public class ColdConnectionVOMap : SubclassMap<ColdConnectionVO>
    {
        public ColdConnectionVOMap()
        {
            Table("TBCOLDCONNECTION");
            KeyColumn("ID");
            Map(x => x.DatabaseConnection).Length(255).Nullable();
            Map(x => x.WebServiceAddress).Length(255).Not.Nullable();
            Map(x => x.Tablename).Length(255).Nullable();
            Map(x => x.Compiled).Nullable();
            Map(x => x.MetadataFile).Nullable();
            Map(x => x.ProviderKind).Not.Nullable();
            Map(x => x.WsDatabaseConnection).Length(255).Nullable();
            Map(x => x.WsProviderKind).Nullable();
            Map(x => x.FormIdNullable).Column("FORMID").Nullable();
            Map(x => x.StoreNullifyDocs).Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
        }
    }
}
