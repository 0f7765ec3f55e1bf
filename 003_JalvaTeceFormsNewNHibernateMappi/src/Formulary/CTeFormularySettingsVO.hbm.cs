/*
 * Maps CTeFormularySettingsVO to TBFORMULARYSETTINGS, storing a settings XML column beside a
 * sequence-backed id, and caches it read-write in the Configuration region.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using FluentNHibernate.Mapping;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Formulary
{
    /// <summary>
    /// This class defines the mapping for the CTeFormularySettingsVO Class
    /// </summary>
    public class CTeFormularySettingsVOMap : ClassMap<CTeFormularySettingsVO>
    {
        public CTeFormularySettingsVOMap()
		{
            this.Table("TBFORMULARYSETTINGS");
            // Native generation uses this sequence on dialects that support sequences.
            this.Id( x => x.Id).GeneratedBy.Native("TBFORMULARYSETTINGS_SEQ");			
			this.Map(x => x.SettingsXML);
			this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
