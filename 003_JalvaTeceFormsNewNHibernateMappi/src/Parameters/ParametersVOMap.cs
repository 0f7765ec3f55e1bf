/*
 * Root mapping for TBPARAMETERS, where the TYPE column decides which ParametersVO subclass each
 * row loads as, with entries held in the Configuration cache region.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using System;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Parameters
{
    public class ParametersVOMap: ClassMap<ParametersVO>
    {
        public ParametersVOMap()
        {
            this.Table("TBPARAMETERS");

            DiscriminateSubClassesOnColumn("TYPE");

            this.Id(x => x.Id).GeneratedBy.Native("TBPARAMETERS_SEQ");

            // ReadOnly stops NHibernate from writing TYPE through this property, because the
            // discriminator already sets that column.
            Map(x => x.Type).Column("TYPE").Nullable().ReadOnly();
            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
