/*
 * Maps format field definitions to TBFORMATFIELDS, with sequence ids, a name of up to 50
 * characters, a type and XML. Entries are cached read-write in the shared Configuration region.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.FormatField;

namespace JalvaTec.eForms.New.Mappings.FormatField
{
    internal class FormatFieldsVOMap : Abstract.AbstractMap<Domain.FormatFieldsVO>
    {
        public FormatFieldsVOMap()
        {

            Table("TBFORMATFIELDS");
            Id(x => x.Id)
                .GeneratedBy.Native("TBFORMATFIELDS_SEQ");

            Map(x => x.Name)
                .Length(50);

            Map(x => x.Type);

            Map(x => x.Xml);

            Cache.ReadWrite().Region("Configuration").IncludeAll();


        }
    }
}
