// Stand-in for EAGetMail's MailServerException: an error answer from the mail server.
using System;

namespace EAGetMail
{
    public class MailServerException : Exception
    {
        public MailServerException(string message, Exception inner) : base(message, inner) { }
    }
}
