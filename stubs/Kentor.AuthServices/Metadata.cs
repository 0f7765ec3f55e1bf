// Stand-in for Kentor.AuthServices.Metadata: the attribute consuming service a service provider announces.
using System;
using System.Collections.Generic;

namespace Kentor.AuthServices.Metadata
{
    public class AttributeConsumingService
    {
        public AttributeConsumingService(string serviceName)
        {
            ServiceName = serviceName;
            RequestedAttributes = new List<RequestedAttribute>();
        }

        public string ServiceName { get; private set; }
        public bool IsDefault { get; set; }
        public ICollection<RequestedAttribute> RequestedAttributes { get; private set; }
    }

    public class RequestedAttribute
    {
        public static readonly Uri AttributeNameFormatUri = new Uri("urn:oasis:names:tc:SAML:2.0:attrname-format:uri");

        public RequestedAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string FriendlyName { get; set; }
        public bool IsRequired { get; set; }
        public Uri NameFormat { get; set; }
    }
}
