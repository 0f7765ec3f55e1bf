/*
 * Maps formulary print settings to TBFORMULARY. Most columns take the property name; those that do
 * not, such as DANFE, CONTINGENCYPATH and the shortened item-count columns, are named explicitly.
 * No reference to another entity cascades, so related printers, connections, mapper, parent and
 * job must be persisted on their own. Entries share the Configuration cache region.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Mappings.Formulary
{
    public class FormularyVOMap : Abstract.AbstractMap<Domain.FormularyVO>
    {
        public FormularyVOMap()
        {
            Table("TBFORMULARY");

            Id(x => x.Id)
                .GeneratedBy.Native("TBFORMULARY_SEQ");

            // Path, Norder and DANFE are the only columns declared not null; everything else may
            // be left empty.
            Map(x => x.Path)
                .Length(256)
                .Not.Nullable();

            Map(x => x.InitialTag)
                .Length(20);

            Map(x => x.FinalTag)
                .Length(20);

            Map(x => x.Norder)
                .Not.Nullable();

            Map(x => x.IsDanfe)
                .Column("DANFE")
                .Not.Nullable();

            Map(x => x.RawData)
                .Length(256);

            // Each contingency field mirrors its primary counterpart; here the raw data keeps the
            // same 256-character limit.
            Map(x => x.RawDataContingency)
               .Length(256);

            Map(x => x.NumberItems);

            Map(x => x.WaterMark)
                .Length(256);

            Map(x => x.TotalPrint);

            Map(x => x.RemoveBlankSpaces);

            // The PJL header and footer are capped at 255 characters, one less than the other long
            // text fields.
            Map(x => x.PjlHeaderData)
                .Length(255);

            Map(x => x.PjlFooterData)
                .Length(255);

            Map(x => x.RuntimeChoiced);

            Map(x => x.InsertInCold);

            // These duplex and contingency count columns use shortened names, so each column must
            // be named explicitly or the mapping would look for the property name.
            Map(x => x.NumberItemsFirstPageDuplex)
                .Column("NUMBERITEMSDUPLEX");

            Map(x => x.PathContingency)
                .Column("CONTINGENCYPATH")
                .Length(256);

            Map(x => x.NumberItemsContingency)
                .Column("NITEMSCONTING");

            Map(x => x.NumberItemsFirstPageDuplexContingency)
                .Column("NITEMSDUPLEXCONTING");

            Map(x => x.NotPrint);

            Map(x => x.AutomaticFieldsXmlConfig)
                .Column("AUTOMATICFIELDS")
                .Nullable();

            References(x => x.ColdConnection)
                .Column("COLDCONNECTIONID")
                .Cascade.None();

            References(x => x.Printer)
                .Column("PRINTERID")
                .Cascade.None();

            References(x => x.PrinterContingency)
                .Column("PRINTERCONTINGENCYID")
                .Cascade.None();

            // ParentFormulary points back into this same table through PARENTID, so formularies
            // can form a hierarchy. The parent is not saved along with the child.
            References(x => x.ParentFormulary)
                .Column("PARENTID")
                .Cascade.None();

            References(x => x.Mapper)
                .Column("MAPPERID")
                .Cascade.None();

            // TorrelioJob is stored in the NDDJOBID column, whose name does not follow the
            // property.
            References(x => x.TorrelioJob)
                .Column("NDDJOBID")
                .Cascade.None();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
