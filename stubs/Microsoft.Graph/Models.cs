// Stand-in for the Microsoft.Graph 4.x model classes (Message, ItemBody, BodyType, Recipient, EmailAddress, Attachment,
// FileAttachment, AttachmentItem, AttachmentType, UploadSession) and the collection pages
// (ICollectionPage<T>/CollectionPage<T>, IMessageAttachmentsCollectionPage/MessageAttachmentsCollectionPage,
// IMailFolderMessagesCollectionPage): the members the project reads and writes, serialized as the Graph v1.0 JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Graph
{
    public enum BodyType
    {
        Text,
        Html
    }

    public enum AttachmentType
    {
        File,
        Item,
        Reference
    }

    public class EmailAddress
    {
        public string Name { get; set; }

        public string Address { get; set; }
    }

    public class Recipient
    {
        public EmailAddress EmailAddress { get; set; }
    }

    public class ItemBody
    {
        public BodyType? ContentType { get; set; }

        public string Content { get; set; }
    }

    /// <summary>
    /// A message attachment; file attachments come back as FileAttachment (by their "@odata.type").
    /// </summary>
    [JsonConverter(typeof(AttachmentConverter))]
    public class Attachment
    {
        [JsonProperty("@odata.type")]
        public string ODataType { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string ContentType { get; set; }

        public int? Size { get; set; }

        public bool? IsInline { get; set; }

        public DateTimeOffset? LastModifiedDateTime { get; set; }
    }

    public class FileAttachment : Attachment
    {
        public FileAttachment()
        {
            ODataType = "#microsoft.graph.fileAttachment";
        }

        public byte[] ContentBytes { get; set; }

        public string ContentId { get; set; }
    }

    public class AttachmentItem
    {
        public AttachmentType? AttachmentType { get; set; }

        public string Name { get; set; }

        public long? Size { get; set; }

        public string ContentType { get; set; }

        public bool? IsInline { get; set; }
    }

    public class UploadSession
    {
        public string UploadUrl { get; set; }

        public DateTimeOffset? ExpirationDateTime { get; set; }

        public IEnumerable<string> NextExpectedRanges { get; set; }
    }

    /// <summary>
    /// Only the listed properties exist, and JsonSettings leaves missing members ignored, so any
    /// other property in a Graph answer is dropped on reading, where the library's Message keeps
    /// extra ones in AdditionalData.
    /// </summary>
    public class Message
    {
        public string Id { get; set; }

        public string Subject { get; set; }

        public ItemBody Body { get; set; }

        public string BodyPreview { get; set; }

        public Recipient From { get; set; }

        public Recipient Sender { get; set; }

        public IEnumerable<Recipient> ToRecipients { get; set; }

        public IEnumerable<Recipient> CcRecipients { get; set; }

        public IEnumerable<Recipient> BccRecipients { get; set; }

        public IEnumerable<Recipient> ReplyTo { get; set; }

        public DateTimeOffset? ReceivedDateTime { get; set; }

        public DateTimeOffset? SentDateTime { get; set; }

        public bool? HasAttachments { get; set; }

        public bool? IsRead { get; set; }

        [JsonConverter(typeof(AttachmentsPageConverter))]
        public IMessageAttachmentsCollectionPage Attachments { get; set; }
    }

    public interface ICollectionPage<T> : IList<T>
    {
        IList<T> CurrentPage { get; }

        IDictionary<string, object> AdditionalData { get; set; }
    }

    public class CollectionPage<T> : ICollectionPage<T>
    {
        public CollectionPage()
        {
            CurrentPage = new List<T>();
        }

        public CollectionPage(IList<T> currentPage)
        {
            CurrentPage = currentPage;
        }

        public IList<T> CurrentPage { get; private set; }

        public IDictionary<string, object> AdditionalData { get; set; }

        public T this[int index] { get { return CurrentPage[index]; } set { CurrentPage[index] = value; } }

        public int Count { get { return CurrentPage.Count; } }

        public bool IsReadOnly { get { return CurrentPage.IsReadOnly; } }

        public void Add(T item) { CurrentPage.Add(item); }

        public void Clear() { CurrentPage.Clear(); }

        public bool Contains(T item) { return CurrentPage.Contains(item); }

        public void CopyTo(T[] array, int arrayIndex) { CurrentPage.CopyTo(array, arrayIndex); }

        public IEnumerator<T> GetEnumerator() { return CurrentPage.GetEnumerator(); }

        public int IndexOf(T item) { return CurrentPage.IndexOf(item); }

        public void Insert(int index, T item) { CurrentPage.Insert(index, item); }

        public bool Remove(T item) { return CurrentPage.Remove(item); }

        public void RemoveAt(int index) { CurrentPage.RemoveAt(index); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IMessageAttachmentsCollectionPage : ICollectionPage<Attachment>
    {
    }

    public class MessageAttachmentsCollectionPage : CollectionPage<Attachment>, IMessageAttachmentsCollectionPage
    {
    }

    public interface IMailFolderMessagesCollectionPage : ICollectionPage<Message>
    {
        /// <summary>The "@odata.nextLink" of the page, or null on the last page.</summary>
        string NextLink { get; }
    }

    public class MailFolderMessagesCollectionPage : CollectionPage<Message>, IMailFolderMessagesCollectionPage
    {
        public string NextLink { get; set; }
    }

    /// <summary>
    /// Reads an attachment as FileAttachment when its "@odata.type" says so, else as the plain Attachment.
    /// </summary>
    internal class AttachmentConverter : JsonConverter
    {
        public override bool CanWrite { get { return false; } }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Attachment).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var json = JObject.Load(reader);
            string odataType = (string)json["@odata.type"] ?? string.Empty;
            // Only file attachments get a subclass here, so an item or reference attachment comes
            // back as a plain Attachment, where the library builds ItemAttachment or
            // ReferenceAttachment from "@odata.type".
            Attachment attachment = odataType.EndsWith("fileAttachment", StringComparison.OrdinalIgnoreCase) || objectType == typeof(FileAttachment)
                ? new FileAttachment()
                : new Attachment();
            serializer.Populate(json.CreateReader(), attachment);
            return attachment;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Writes the attachments page as the JSON array Graph takes, and reads one back into a MessageAttachmentsCollectionPage.
    /// </summary>
    internal class AttachmentsPageConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(IMessageAttachmentsCollectionPage).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var page = new MessageAttachmentsCollectionPage();
            foreach (var item in JArray.Load(reader))
                page.Add(item.ToObject<Attachment>(serializer));
            return page;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var attachment in (IEnumerable<Attachment>)value)
                serializer.Serialize(writer, attachment, attachment.GetType());
            writer.WriteEndArray();
        }
    }
}
