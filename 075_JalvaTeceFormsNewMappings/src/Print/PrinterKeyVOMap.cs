/*
 * Maps PrinterKeyVO to TBPRINTERKEYS, one row per printer keyed by PrinterId, with an optional
 * user id and a key of up to 256 characters, cached read-write in the Configuration region.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Print
{
    public class PrinterKeyVOMap : AbstractMap<PrinterKeyVO>
    {
        public PrinterKeyVOMap()
        {
            Table("TBPRINTERKEYS");

           
            Id(x => x.PrinterId);
            
            //Attributes
            Map(x => x.PrinterId).Not.Nullable().ReadOnly();
            Map(x => x.UserId).Nullable();
            Map(x => x.PrinterKey).Length(256).Nullable();


            //Associations
            References(x => x.Printer).Column("PRINTERID").Cascade.None().ReadOnly();
            // Printer and User are read-only views over PRINTERID and USERID, so the key and the
            // writable UserId property are what get saved.
            References(x => x.User).Column("USERID").ReadOnly();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
