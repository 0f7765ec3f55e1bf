/*
 * Maps LogoVO to the TBLOGO table, with native ids from TBLOGO_SEQ, a required name of up to 150
 * characters, and the compressed data stored in the required DATA column.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Logo
{
    public class LogoVOMap : AbstractMap<LogoVO>
    {
        public LogoVOMap()
        {
            Table("TBLOGO");
            Id(x => x.Id).GeneratedBy.Native("TBLOGO_SEQ");
            Map(x => x.Name).Length(150).Not.Nullable();
            Map(x => x.DataCompressed).Column("DATA").Not.Nullable();
        }
    }
}
