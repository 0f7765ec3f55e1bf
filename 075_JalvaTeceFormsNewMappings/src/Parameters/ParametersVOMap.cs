/*
 * Maps the ParametersVO root to TBPARAMETERS, with native ids from TBPARAMETERS_SEQ, and caches it
 * read-write in the Configuration region.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;
using System;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersVOMap : AbstractMap<ParametersVO>
    {
        public ParametersVOMap()
        {
            Table("TBPARAMETERS");
            // The value stored in TYPE decides which subclass a row loads as, and NHibernate
            // writes it, so the Type property is mapped read-only.
            DiscriminateSubClassesOnColumn("TYPE");

            //Primary key
            Id(x => x.Id).GeneratedBy.Native("TBPARAMETERS_SEQ");
            
            //Attributes
            Map(x => x.Type).Column("TYPE").Nullable().ReadOnly();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
