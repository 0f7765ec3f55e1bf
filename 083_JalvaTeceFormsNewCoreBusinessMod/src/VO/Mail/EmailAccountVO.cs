/*
 * Login details for one account on an email server, with an optional default body/subject
 * template.
 */
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Mail
{
    public class EmailAccountVO : Entity
    {
        public EmailAccountVO() { }

        public virtual EmailServerVO Server { get; set; }
        public virtual long ServerId { get; set; }
        public virtual string UserName { get; set; }
        public virtual string Password { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual string Email { get; set; }
        public virtual string Domain { get; set; }
        public virtual BodySubjectVO BodySubject { get; set; }
        public virtual long? BodySubjectIdNullable { get; set; }
        /// <summary>
        /// Zero means "no template". A write of zero or less stores a null id, and a null reads as
        /// 0, so setting -3 reads back 0.
        /// </summary>
        public virtual long BodySubjectId
        {
            get { return BodySubjectIdNullable.HasValue ? BodySubjectIdNullable.Value : 0; }
            set { BodySubjectIdNullable = value <= 0 ? (long?)null : value; }
        }

    }
}
