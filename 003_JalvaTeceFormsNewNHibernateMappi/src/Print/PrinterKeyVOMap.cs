/*
 * Maps PrinterKeyVO to TBPRINTERKEYS, keyed by the printer id, so each printer has at most one key
 * row, and caches entries in the Configuration region.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Print
{
    public class PrinterKeyVOMap : ClassMap<PrinterKeyVO>
    {
        public PrinterKeyVOMap()
        {
            Table("TBPRINTERKEYS");

            this.Id(x => x.PrinterId);

            Map(x => x.PrinterId).Not.Nullable().ReadOnly();

            Map(x => x.PrinterKey).Length(256).Nullable();

            Map(x => x.UserId).Nullable();

            // Both references are ReadOnly, so the id and UserId properties write the key columns
            // instead; Cascade.None means saving a key never saves its printer.
            this.References(x => x.Printer).Column("PRINTERID").Cascade.None().ReadOnly();

            this.References(x => x.User).Column("USERID").ReadOnly();
            
            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
