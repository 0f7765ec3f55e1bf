// Stand-in for Kentor.AuthServices.WebSso: the SAML binding kinds and a command's HTTP answer.
using System;
using System.Net;

namespace Kentor.AuthServices.WebSso
{
    public enum Saml2BindingType { HttpRedirect = 0, HttpPost = 1, Artifact = 2 }

    public class CommandResult
    {
        public CommandResult() { HttpStatusCode = HttpStatusCode.OK; }
        public HttpStatusCode HttpStatusCode { get; set; }
        public Uri Location { get; set; }
        public string Content { get; set; }
        public string ContentType { get; set; }
    }
}
