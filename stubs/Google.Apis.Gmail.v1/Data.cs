// Stand-in for the Gmail API v1 data classes (Google.Apis.Gmail.v1.Data, not served): the
// message resource fields the project reads and writes, in the API's JSON names.
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Gmail.v1.Data
{
    public class Message : IDirectResponseSchema
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        /// <summary>The whole RFC 2822 message in base64url; set when sending.</summary>
        [JsonProperty("raw")]
        public virtual string Raw { get; set; }

        [JsonProperty("payload")]
        public virtual MessagePart Payload { get; set; }

        public virtual string ETag { get; set; }
    }

    public class MessagePart : IDirectResponseSchema
    {
        [JsonProperty("filename")]
        public virtual string Filename { get; set; }

        [JsonProperty("headers")]
        public virtual IList<MessagePartHeader> Headers { get; set; }

        [JsonProperty("body")]
        public virtual MessagePartBody Body { get; set; }

        [JsonProperty("parts")]
        public virtual IList<MessagePart> Parts { get; set; }

        public virtual string ETag { get; set; }
    }

    public class MessagePartHeader : IDirectResponseSchema
    {
        [JsonProperty("name")]
        public virtual string Name { get; set; }

        [JsonProperty("value")]
        public virtual string Value { get; set; }

        public virtual string ETag { get; set; }
    }

    public class MessagePartBody : IDirectResponseSchema
    {
        /// <summary>Set when the data is fetched separately as an attachment.</summary>
        [JsonProperty("attachmentId")]
        public virtual string AttachmentId { get; set; }

        /// <summary>The body data in base64url.</summary>
        [JsonProperty("data")]
        public virtual string Data { get; set; }

        public virtual string ETag { get; set; }
    }

    public class ListMessagesResponse : IDirectResponseSchema
    {
        [JsonProperty("messages")]
        public virtual IList<Message> Messages { get; set; }

        public virtual string ETag { get; set; }
    }
}
