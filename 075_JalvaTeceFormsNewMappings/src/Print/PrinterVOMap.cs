/*
 * Maps PrinterVO to TBPRINTER, with native ids from TBPRINTER_SEQ, a required name of up to 256
 * characters and an uncascaded driver link, cached read-write in the Configuration region.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Print
{
    public class PrinterVOMap : AbstractMap<PrinterVO>
    {
        public PrinterVOMap()
        {
            Table("TBPRINTER");
            Id(x => x.Id).GeneratedBy.Native("TBPRINTER_SEQ");
            Map(x => x.Name).Length(256).Not.Nullable();
            
            //Associations
            References(x => x.Driver).Column("DRIVERID")
                .Cascade.None();
            
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
