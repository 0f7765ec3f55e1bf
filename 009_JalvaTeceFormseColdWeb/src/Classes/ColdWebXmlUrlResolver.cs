using System;
using System.IO;
using System.Web;
using System.Xml;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    public class ColdWebXmlUrlResolver : XmlUrlResolver
    {
        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            if (File.Exists(relativeUri) || relativeUri.StartsWith("file://"))
                return new Uri(relativeUri);

            return new Uri(HttpContext.Current.Request.MapPath(relativeUri, "/", false));
        }
    }
}
