/*
 * Maps CTe formulary settings, held as a single XML value, to TBFORMULARYSETTINGS with
 * sequence-generated ids.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Mappings.Formulary
{
    public class CTeFormularySettingsVOMap : Abstract.AbstractMap<Domain.CTeFormularySettingsVO>
    {
        public CTeFormularySettingsVOMap()
        {
            Table("TBFORMULARYSETTINGS");

            Id(x => x.Id)
                .GeneratedBy.Native("TBFORMULARYSETTINGS_SEQ");

            Map(x => x.SettingsXML);

            // Not.LazyLoad turns off proxies for this class, so references to it load the real
            // object.
            Not.LazyLoad();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
