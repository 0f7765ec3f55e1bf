/*
 * Email server settings: address, port, SSL flag, protocol, authentication and default templates
 * for cold and B2B mail.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Mail
{
    public class EmailServerVO : Entity
    {
        public EmailServerVO()
        {
            // Authentication and Protocol start as None and the port starts at 25 until they are
            // changed.
            Authentication = AuthenticationEnum.None;
            Protocol = ProtocolEnum.None;
            Port = 25;
        }

        public virtual string Name { get; set; }
        public virtual string Address { get; set; }
        public virtual int Port { get; set; }
        public virtual bool EnableSsl { get; set; }

        public virtual BodySubjectVO DefaultColdEmailBodySubject { get; set; }

        public virtual BodySubjectVO DefaultB2BEmailBodySubject { get; set; }

        public virtual ProtocolEnum Protocol { get; set; }

        public virtual AuthenticationEnum Authentication { get; set; }
    }
}
