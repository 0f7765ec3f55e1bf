/*
 * Maps output connections as joined subclasses: every connection has a TBCONNECTION row holding
 * its id and name. Each kind (CT-e, NF-e, MDF-e, Way, Cold) keeps its settings in its own table,
 * whose ID column repeats that id. NHibernate finds a connection's kind from the subclass table
 * that holds a row for its id, and it writes the TBCONNECTION row before the kind's row. The
 * electronic kinds follow one pattern: a web service address per service, each beside a CabVersion
 * column, and a CONFIGXML text for the rest.
 */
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
        /// <summary>
        /// InputConnectionVOMap also uses TBCONNECTION and TBCONNECTION_SEQ, so input and output
        /// connections draw ids from one sequence and never share an id.
        /// </summary>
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
            // KeyColumn("ID") means the TBCTECONNECTION row has the same ID as its TBCONNECTION
            // row; every subclass table here follows this rule.
            KeyColumn("ID");

            // These are required here but nullable in the NF-e and MDF-e maps.
            Map(x => x.AmbientType).Not.Nullable();
            Map(x => x.Uf).Not.Nullable();
            // The property name differs from the column, hence the explicit LOTSTOOFFLINE, used by
            // all three electronic maps.
            Map(x => x.NumberLotsToOffline).Column("LOTSTOOFFLINE").Nullable();
            // A length of int.MaxValue lets the column hold text of any size.
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
            // The CT-e receipt, regress, consultation, nullify and status addresses are required.
            // The event, canceling, QR code, synchronous and simplified receipt addresses may be
            // null. The lower-case properties need explicit columns; the CabVersion ones take
            // conventional names.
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
            // The column is explicit because the conventional name derived from
            // CabVersionSynchronous would differ.
            Map(x => x.CabVersionSynchronous).Column("CABVERSIONCTESYNCHRONOUS").Nullable();
            Map(x => x.CteSimpReceipt).Nullable();
            Map(x => x.CabVersionReceiptCTeSimp).Nullable();
        }
    }

    /// <summary>Way connection: its field layout as XML (TBWAYCONNECTION).</summary>
    // The NF-e and MDF-e connections share TBCONNECTION with the CT-e ones; the New Connector reads them among its
    // electronic connections (their status in the configuration XML).
    public class NfeConnectionVOMap : SubclassMap<NfeConnectionVO>
    {
        /// <summary>
        /// Unlike the CT-e map, every NF-e column is nullable, including the addresses and the
        /// environment.
        /// </summary>
        public NfeConnectionVOMap()
        {
            Table("TBNFECONNECTION");
            KeyColumn("ID");

            Map(x => x.AmbientType).Nullable();
            Map(x => x.Uf).Nullable();
            Map(x => x.NumberLotsToOffline).Column("LOTSTOOFFLINE").Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
            Map(x => x.NfeReceipt).Column("NFERECEIPT").Nullable();
            Map(x => x.CabVersionReceipt).Nullable();
            Map(x => x.NfeEvent).Column("NFEEVENT").Nullable();
            Map(x => x.CabVersionEvent).Nullable();
            Map(x => x.NfeRegress).Column("NFEREGRESS").Nullable();
            Map(x => x.CabVersionRegress).Nullable();
            Map(x => x.NfeCanceling).Column("NFECANCELING").Nullable();
            Map(x => x.CabVersionCanceling).Nullable();
            Map(x => x.NfeConsultation).Column("NFECONSULTATION").Nullable();
            Map(x => x.CabVersionConsultation).Nullable();
            Map(x => x.NfeNullify).Column("NFENULLIFY").Nullable();
            Map(x => x.CabVersionNullify).Nullable();
            Map(x => x.NfeStatus).Column("NFESTATUS").Nullable();
            Map(x => x.CabVersionStatus).Nullable();
        }
    }

    public class MdfeConnectionVOMap : SubclassMap<MdfeConnectionVO>
    {
        /// <summary>
        /// MDF-e requires the receipt, regress, consultation and status addresses, and it maps no
        /// canceling or nullify address.
        /// </summary>
        public MdfeConnectionVOMap()
        {
            Table("TBMDFECONNECTION");
            KeyColumn("ID");

            Map(x => x.AmbientType).Nullable();
            Map(x => x.Uf).Nullable();
            Map(x => x.NumberLotsToOffline).Column("LOTSTOOFFLINE").Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
            Map(x => x.MdfeReceipt).Column("MDFERECEIPT").Not.Nullable();
            Map(x => x.CabVersionReceipt).Nullable();
            Map(x => x.MdfeEvent).Column("MDFEEVENT").Nullable();
            Map(x => x.CabVersionEvent).Nullable();
            Map(x => x.MdfeRegress).Column("MDFEREGRESS").Not.Nullable();
            Map(x => x.CabVersionRegress).Nullable();
            Map(x => x.MdfeConsultation).Column("MDFECONSULTATION").Not.Nullable();
            Map(x => x.CabVersionConsultation).Nullable();
            Map(x => x.MdfeStatus).Column("MDFESTATUS").Not.Nullable();
            Map(x => x.CabVersionStatus).Nullable();
        }
    }

    public class WayConnectionVOMap : SubclassMap<WayConnectionVO>
    {
        public WayConnectionVOMap()
        {
            Table("TBWAYCONNECTION");
            KeyColumn("ID");
            // The whole field layout is one XML text of unbounded length.
            Map(x => x.XmlData).Length(int.MaxValue).Nullable();
        }
    }

    /// <summary>Cold archive connection (TBCOLDCONNECTION), as the receive-context map of 003 has it.</summary>
    public class ColdConnectionVOMap : SubclassMap<ColdConnectionVO>
    {
        /// <summary>
        /// Only the web service address and the provider kind are required; the database connection
        /// strings are capped at 255 characters.
        /// </summary>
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
            // FORMID is kept as a plain nullable value rather than a reference, so loading a Cold
            // connection never joins or loads a form.
            Map(x => x.FormIdNullable).Column("FORMID").Nullable();
            Map(x => x.StoreNullifyDocs).Nullable();
            Map(x => x.ConfigXml).Length(int.MaxValue).Nullable();
        }
    }
}
