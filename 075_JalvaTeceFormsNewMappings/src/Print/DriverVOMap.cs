/*
 * Maps DriverVO to TBDRIVER, with native ids from TBDRIVER_SEQ, an optional name of up to 100
 * characters and optional XML data of up to 5000, cached read-write in the Configuration region.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Print
{
    public class DriverVOMap : AbstractMap<DriverVO>
    {
        public DriverVOMap()
        {
            Table("TBDRIVER");
            Id(x => x.Id).GeneratedBy.Native("TBDRIVER_SEQ");
            
            Map(x => x.Name).Length(100).Nullable();
            Map(x => x.XmlData).Length(5000).Nullable();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
