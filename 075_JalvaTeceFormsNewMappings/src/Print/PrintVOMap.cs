/*
 * Maps PrintVO to TBIMPRESSION, whose id column IMPRESSIONID is filled from TBIMPRESSION_SEQ. Each
 * print must reference a log document through LOGDOCID and record its IMPRESSIONDATE.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Print
{
    public class PrintVOMap : AbstractMap<PrintVO>
    {
        public PrintVOMap()
        {
            Table("TBIMPRESSION");
            Id(x => x.Id)
                .Column("IMPRESSIONID")
                .GeneratedBy.Native("TBIMPRESSION_SEQ");
            
            //Association
            References(x => x.LogDocument)
                .Column("LOGDOCID").Not.Nullable();

            //Attributes
            Map(x => x.PrintDate).Column("IMPRESSIONDATE").Not.Nullable();
            // The user name is required and limited to 50 characters.
            Map(x => x.Username).Length(50).Not.Nullable();
        }
    }
}
