/*
 * Maps CstatMessagesVO to TBCSTATMESSAGES, with native ids from TBCSTATMESSAGES_SEQ and every
 * column required, and caches it read-write in the Configuration region.
 */
using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Message
{
    public class CStatMessagesVOMap : AbstractMap<CstatMessagesVO>
    {
        public CStatMessagesVOMap()
        {
            Table("TBCSTATMESSAGES");
            Id(x => x.Id).GeneratedBy.Native("TBCSTATMESSAGES_SEQ");
            Map(x => x.Cstat).Not.Nullable();
            // The message text is limited to 500 characters.
            Map(x => x.Message).Length(500).Not.Nullable();
            Map(x => x.Allowed).Not.Nullable();
            Map(x => x.MessageKind).Not.Nullable();

            Cache.ReadWrite().Region("Configuration").IncludeAll();    
        }
    }
}
