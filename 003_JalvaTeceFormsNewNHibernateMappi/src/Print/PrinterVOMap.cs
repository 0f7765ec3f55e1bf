/*
 * Maps PrinterVO to TBPRINTER with a sequence-backed native id, a required name of up to 256
 * characters and an optional driver id, cached in the Configuration region.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Print
{
    public class PrinterVOMap : ClassMap<PrinterVO>
    {
        public PrinterVOMap()
        {
            Table("TBPRINTER");

            this.Id(x => x.Id).GeneratedBy.Native("TBPRINTER_SEQ");

            Map(x => x.Name).Length(256).Not.Nullable();

            // The driver is stored as a plain nullable id, not as a loaded reference.
            Map(x => x.DriverIdNullable).Column("DRIVERID").Nullable();

            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
