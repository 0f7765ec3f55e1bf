/*
 * Converts a Kentor CommandResult into an MVC ActionResult so SAML responses can be returned from
 * controllers. A 303 becomes a redirect to the result's Location, a 200 becomes raw content, and
 * any other status code raises NotImplementedException.
 */
using Kentor.AuthServices.WebSso;
using System;
using System.Web.Mvc;

namespace eMonitor.Helpers
{
    public static class CommandResultExtensions
    {
        public static ActionResult ToActionResult(this CommandResult commandResult)
        {
            if (commandResult == null)
            {
                throw new ArgumentNullException("commandResult");
            }

            switch (commandResult.HttpStatusCode)
            {
                case System.Net.HttpStatusCode.SeeOther:
                    return new RedirectResult(commandResult.Location.OriginalString);

                case System.Net.HttpStatusCode.OK:
                    var result = new ContentResult { Content = commandResult.Content };

                    // The content type is set only when one is supplied; otherwise ContentResult's
                    // default applies.
                    if (!String.IsNullOrEmpty(commandResult.ContentType))
                    {
                        result.ContentType = commandResult.ContentType;
                    }

                    return result;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
