/*
 * Maps departments to TBDEPARTMENT with a required name of up to 50 characters and a required
 * sector type.
 */
namespace JalvaTec.eForms.New.Mappings.User;

using Core.Business.Model.VO.User;

using FluentNHibernate.Mapping;

using JalvaTec.eForms.New.Mappings.Abstract;

public class DepartmentVOMap : AbstractMap<DepartmentVO>
{
    public DepartmentVOMap()
    {
        Table("TBDEPARTMENT");
        Id(x => x.Id).GeneratedBy.Native("TBDEPARTMENT_SEQ");
        Map(x => x.Nome).Column("DEPARTMENTNAME").Length(50).Not.Nullable();
        Map(x => x.TypeSetor).Not.Nullable();
        // Entries go to the read-write second-level cache region Configuration, the same region
        // used by the user and permission mappings.
        Cache.ReadWrite().Region("Configuration").IncludeAll();
    }
}
