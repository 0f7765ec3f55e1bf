/*
 * Named email template holding a subject line and a body.
 */
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Mail
{
    public class BodySubjectVO
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Subject { get; set; }
        public virtual string Body { get; set; }
    }
}
