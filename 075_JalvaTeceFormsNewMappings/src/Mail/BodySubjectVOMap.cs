/*
 * Maps BodySubjectVO to TBBODYSUBJECT, with native ids from TBBODYSUBJECT_SEQ, a required name of
 * up to 50 characters and a required subject of up to 60.
 */
#region

using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Mappings.Abstract;

#endregion

namespace JalvaTec.eForms.New.Mappings.Mail
{
    public class BodySubjectVOMap : AbstractMap<BodySubjectVO>
    {
        public BodySubjectVOMap()
        {
            Table("TBBODYSUBJECT");
            
            Id(x => x.Id)
                .GeneratedBy.Native("TBBODYSUBJECT_SEQ");
                
            Map(x => x.Name).Length(50).Not.Nullable();
            Map(x => x.Subject).Length(60).Not.Nullable();
            // Body is the only optional column here and is capped at 1000 characters.
            Map(x => x.Body).Length(1000).Nullable();
        }   
    }
}
