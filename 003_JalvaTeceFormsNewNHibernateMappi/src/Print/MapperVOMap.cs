/*
 * Maps MapperVO to TBMAPPER with a sequence-backed native id, a required name, mapper data and an
 * optional form id, cached in the Configuration region.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Form;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Print
{
    public class MapperVOMap : ClassMap<MapperVO>
    {
        public MapperVOMap()
        {
            Table("TBMAPPER");

            this.Id(x => x.Id).Column("ID").GeneratedBy.Native("TBMAPPER_SEQ");

            // Names are limited to 50 characters and may not be null.
            Map(x => x.Name).Length(50).Not.Nullable();

            Map(x => x.MapperData);

            // The form is kept as a nullable id rather than a reference, so loading a mapper never
            // loads its form.
            this.Map(x => x.FormIdNullable).Column("FORMID").Nullable();
            
            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
