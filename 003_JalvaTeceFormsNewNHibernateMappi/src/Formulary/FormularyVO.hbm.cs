/*
 * Maps FormularyVO onto TBFORMULARY. The mapped columns cover print paths and their contingency
 * counterparts, tag and item-count settings, and flags. Ids of the related printers, cold
 * connection, parent formulary, mapper and job are stored as plain nullable columns. Every column
 * is read from and written to this one table, and loaded entities go into the shared read-write
 * Configuration cache region.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Formulary
{
    /// <summary>
    /// This class defines the mapping for the FormularyVO Class
    /// </summary>
    public class FormularyVOMap : ClassMap<FormularyVO>
    {
        public FormularyVOMap()
        {
            this.Table("TBFORMULARY");
            this.Id(x => x.Id).GeneratedBy.Native("TBFORMULARY_SEQ");

            // Path is the only length-limited column declared not null; InitialTag and FinalTag
            // below are capped at 20 characters.
            this.Map(x => x.Path).Length(256)
                .Not.Nullable();

            this.Map(x => x.InitialTag).Length(20);

            this.Map(x => x.FinalTag).Length(20);

            this.Map(x => x.Norder)
                .Not.Nullable();

            // The property name IsDanfe differs from its column name, so DANFE is given
            // explicitly.
            this.Map(x => x.IsDanfe).Column("DANFE")
                .Not.Nullable();

            this.Map(x => x.RawData).Length(256);

            this.Map(x => x.RawDataContingency).Length(256);

            this.Map(x => x.NumberItems);

            this.Map(x => x.WaterMark).Length(256);

            this.Map(x => x.TotalPrint);

            this.Map(x => x.RemoveBlankSpaces);

            this.Map(x => x.PjlHeaderData).Length(255);

            this.Map(x => x.PjlFooterData).Length(255);

            this.Map(x => x.RuntimeChoiced);

            this.Map(x => x.InsertInCold);

            // These column names are shortened from the property names, so renaming a property
            // here does not change which column is stored.
            this.Map(x => x.NumberItemsFirstPageDuplex).Column("NUMBERITEMSDUPLEX");

            this.Map(x => x.PathContingency).Length(256)
                .Column("CONTINGENCYPATH");

            this.Map(x => x.NumberItemsContingency)
                .Column("NITEMSCONTING");

            this.Map(x => x.NumberItemsFirstPageDuplexContingency)
                .Column("NITEMSDUPLEXCONTING");

            this.Map(x => x.NotPrint);

            this.Map(x => x.AutomaticFieldsXmlConfig)
                .Column("AUTOMATICFIELDS")
                .Nullable();

            // Related records are held as nullable id values rather than mapped references, so
            // NHibernate loads no related entity and a null means no link.
            this.Map(x => x.ColdConnectionIdNullable)
                .Column("COLDCONNECTIONID")
                .Nullable();

            this.Map(x => x.PrinterIdNullable)
                .Column("PRINTERID")
                .Nullable();

            this.Map(x => x.PrinterContingencyIdNullable)
                .Column("PRINTERCONTINGENCYID")
                .Nullable();

            this.Map(x => x.ParentFormularyIdNullable)
                .Column("PARENTID")
                .Nullable();

            this.Map(x => x.MapperIdNullable)
                .Column("MAPPERID")
                .Nullable();

            // TorrelioJobIdNullable is stored in NDDJOBID; the property and column names differ.
            this.Map(x => x.TorrelioJobIdNullable)
                .Column("NDDJOBID")
                .Nullable();       

            this.Cache
                .ReadWrite()
                .Region("Configuration")
                .IncludeAll();

        }
    }
}
