/*
 * Maps MDFe formulary settings to TBMDFEFORMULARYSETTINGS as a sequence-keyed row that holds
 * optional XML. Entries are cached read-write in the Configuration region.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Mappings.Formulary
{
    public class MDFeFormularySettingsVOMap : Abstract.AbstractMap<Domain.MDFeFormularySettingsVO>
    {
        public MDFeFormularySettingsVOMap()
        {
            Table("TBMDFEFORMULARYSETTINGS");

            Id(x => x.Id)
                .GeneratedBy.Native("TBMDFEFORMULARYSETTINGS_SEQ");

            Map(x => x.SettingsXML)
                .Nullable();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
