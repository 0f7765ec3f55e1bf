/*
 * Maps ColdConnectionVO as a joined subclass with its own TBCOLDCONNECTION table, whose rows are
 * matched to the base class row through the ID key column.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Connection.OutputConnection
{
    /// <summary>
    /// This class defines the mapping for the ColdConnectionVO Class
    /// </summary>
    public class ColdConnectionVOMap : SubclassMap<ColdConnectionVO>
    {
        public ColdConnectionVOMap()
        {
            this.Table("TBCOLDCONNECTION");

            // ID is both this table's key and the join column to the base table, so the two rows
            // share one id value.
            this.KeyColumn("ID");

            this.Map(x => x.DatabaseConnection)
                .Length(255)
                .Nullable();

            this.Map(x => x.WebServiceAddress)
                .Length(255)
                .Not.Nullable();

            this.Map(x => x.Tablename)
                .Length(255)
                .Nullable();

            this.Map(x => x.Compiled)
                .Nullable();

            this.Map(x => x.MetadataFile)
                .Nullable();

            this.Map(x => x.ProviderKind)
                .Not.Nullable();

            this.Map(x => x.WsDatabaseConnection)
                .Length(255)
                .Nullable();

            this.Map(x => x.WsProviderKind)
                .Nullable();

            // The nullable form id is stored in FORMID; without the explicit column name it would
            // default to the property name.
            this.Map(x => x.FormIdNullable)
                .Column("FORMID")
                .Nullable();
        }
    }
}
