/*
 * Turns a Kentor CommandResult into an MVC ActionResult so that controller actions can return
 * Kentor's SAML responses.
 */
using System;
using System.Net;
using System.Web.Mvc;
using Kentor.AuthServices.WebSso;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public static class CommandResultExtensions
    {
        public static ActionResult ToActionResult(this CommandResult commandResult)
        {
            if (commandResult == null)
            {
                throw new ArgumentNullException("commandResult");
            }

            switch(commandResult.HttpStatusCode)
            {
                // A 303 becomes a redirect to the result's Location.
                case HttpStatusCode.SeeOther:
                    return new RedirectResult(commandResult.Location.OriginalString);
                // A 200 returns the body as content, and the default content type is kept when
                // none is given.
                case HttpStatusCode.OK:
                    var contentResult = new ContentResult()
                                            {
                                                Content = commandResult.Content
                                            };
                     if(!string.IsNullOrEmpty(commandResult.ContentType))
                     {
                         contentResult.ContentType = commandResult.ContentType;
                     }
                    return contentResult;
                // Any other status code is rejected with NotSupportedException.
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
