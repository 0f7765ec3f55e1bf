// Stand-in for Microsoft.Graph 4.x GraphServiceClient, its request builders and requests (Users[id].SendMail(...),
// Messages[id].Send()/Attachments/CreateUploadSession, MailFolders.Inbox/Drafts.Messages), GraphResponse and
// ServiceException: each request gets the bearer token from the Azure.Core TokenCredential and calls the Graph v1.0
// REST endpoint under BaseUrl (default https://graph.microsoft.com/v1.0; the MICROSOFT_GRAPH_BASE_URL environment
// setting points it elsewhere, e.g. at a local stand-in).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Azure.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Microsoft.Graph
{
    public class GraphServiceClient
    {
        public const string DefaultBaseUrl = "https://graph.microsoft.com/v1.0";

        private static readonly HttpClient _http = new HttpClient();

        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new StringEnumConverter(new CamelCaseNamingStrategy()) }
        };

        private readonly TokenCredential _credential;
        private readonly string[] _scopes;

        public GraphServiceClient(TokenCredential tokenCredential, IEnumerable<string> scopes = null, string baseUrl = null)
        {
            _credential = tokenCredential ?? throw new ArgumentNullException(nameof(tokenCredential));
            _scopes = scopes != null ? new List<string>(scopes).ToArray() : new[] { "https://graph.microsoft.com/.default" };
            // The baseUrl parameter takes the place of the library's third parameter, an
            // IHttpProvider, and the real client does not read MICROSOFT_GRAPH_BASE_URL from the
            // environment.
            BaseUrl = (baseUrl ?? Environment.GetEnvironmentVariable("MICROSOFT_GRAPH_BASE_URL") ?? DefaultBaseUrl).TrimEnd('/');
        }

        public string BaseUrl { get; set; }

        public GraphServiceUsersCollectionRequestBuilder Users
        {
            get { return new GraphServiceUsersCollectionRequestBuilder(BaseUrl + "/users", this); }
        }

        internal async Task<HttpResponseMessage> SendAsync(HttpMethod method, string url, object body, bool authenticate, CancellationToken cancellationToken)
        {
            var request = new HttpRequestMessage(method, url);
            if (authenticate)
            {
                AccessToken token = await _credential.GetTokenAsync(new TokenRequestContext(_scopes), cancellationToken).ConfigureAwait(false);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.Token);
            }
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");

            // The request goes straight to one shared HttpClient without the library's middleware.
            // A throttled (429) or unavailable (503, 504) answer therefore fails at once as a
            // ServiceException, where the library's RetryHandler would retry and honour
            // Retry-After.
            HttpResponseMessage response = await _http.SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                string content = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
                throw new ServiceException(Error.Parse(content), response.Headers, response.StatusCode);
            }
            return response;
        }

        internal async Task<GraphResponse> SendResponseAsync(HttpMethod method, string url, object body, CancellationToken cancellationToken)
        {
            return new GraphResponse(await SendAsync(method, url, body, true, cancellationToken).ConfigureAwait(false));
        }

        internal async Task<T> SendAsync<T>(HttpMethod method, string url, object body, CancellationToken cancellationToken)
        {
            using (HttpResponseMessage response = await SendAsync(method, url, body, true, cancellationToken).ConfigureAwait(false))
            {
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<T>(content, JsonSettings);
            }
        }
    }

    /// <summary>
    /// The answer of a request whose body the caller does not read (sendMail, send, delete): status and headers.
    /// </summary>
    public class GraphResponse : IDisposable
    {
        public GraphResponse(HttpResponseMessage httpResponseMessage)
        {
            ResponseMessage = httpResponseMessage;
        }

        public HttpResponseMessage ResponseMessage { get; private set; }

        public HttpStatusCode StatusCode { get { return ResponseMessage.StatusCode; } }

        public HttpResponseHeaders HttpHeaders { get { return ResponseMessage.Headers; } }

        public void Dispose()
        {
            ResponseMessage.Dispose();
        }
    }

    public class Error
    {
        public string Code { get; set; }

        public string Message { get; set; }

        internal static Error Parse(string content)
        {
            try
            {
                var error = JObject.Parse(content)["error"];
                if (error != null)
                    return new Error { Code = (string)error["code"], Message = (string)error["message"] };
            }
            catch (JsonException)
            {
            }
            return new Error { Code = "generalException", Message = content };
        }

        public override string ToString()
        {
            return "Code: " + Code + Environment.NewLine + "Message: " + Message;
        }
    }

    /// <summary>
    /// A request Graph answered with an error status.
    /// </summary>
    public class ServiceException : Exception
    {
        public ServiceException(Error error, HttpResponseHeaders responseHeaders = null, HttpStatusCode statusCode = default(HttpStatusCode), Exception innerException = null)
            : base(error != null ? error.ToString() : null, innerException)
        {
            Error = error;
            ResponseHeaders = responseHeaders;
            StatusCode = statusCode;
        }

        public Error Error { get; private set; }

        public HttpResponseHeaders ResponseHeaders { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }
    }

    public abstract class BaseRequestBuilder
    {
        protected BaseRequestBuilder(string requestUrl, GraphServiceClient client)
        {
            RequestUrl = requestUrl;
            Client = client;
        }

        public string RequestUrl { get; private set; }

        public GraphServiceClient Client { get; private set; }
    }

    public class GraphServiceUsersCollectionRequestBuilder : BaseRequestBuilder
    {
        public GraphServiceUsersCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public UserRequestBuilder this[string id]
        {
            get { return new UserRequestBuilder(RequestUrl + "/" + Uri.EscapeDataString(id), Client); }
        }
    }

    public class UserRequestBuilder : BaseRequestBuilder
    {
        public UserRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public UserSendMailRequestBuilder SendMail(Message message, bool? saveToSentItems = null)
        {
            return new UserSendMailRequestBuilder(RequestUrl + "/sendMail", Client, message, saveToSentItems);
        }

        public UserMessagesCollectionRequestBuilder Messages
        {
            get { return new UserMessagesCollectionRequestBuilder(RequestUrl + "/messages", Client); }
        }

        public UserMailFoldersCollectionRequestBuilder MailFolders
        {
            get { return new UserMailFoldersCollectionRequestBuilder(RequestUrl + "/mailFolders", Client); }
        }
    }

    public class UserSendMailRequestBuilder : BaseRequestBuilder
    {
        private readonly Message _message;
        private readonly bool? _saveToSentItems;

        public UserSendMailRequestBuilder(string requestUrl, GraphServiceClient client, Message message, bool? saveToSentItems) : base(requestUrl, client)
        {
            _message = message;
            _saveToSentItems = saveToSentItems;
        }

        public UserSendMailRequest Request()
        {
            return new UserSendMailRequest(RequestUrl, Client, _message, _saveToSentItems);
        }
    }

    public class UserSendMailRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;

        public UserSendMailRequest(string url, GraphServiceClient client, Message message, bool? saveToSentItems)
        {
            _url = url;
            _client = client;
            RequestBody = new UserSendMailRequestBody { Message = message, SaveToSentItems = saveToSentItems };
        }

        public UserSendMailRequestBody RequestBody { get; private set; }

        /// <summary>
        /// POSTs {"message": ..., "saveToSentItems": ...}; Graph answers 202 Accepted.
        /// </summary>
        public Task<GraphResponse> PostResponseAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendResponseAsync(HttpMethod.Post, _url, RequestBody, cancellationToken);
        }

        public async Task PostAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            using (await PostResponseAsync(cancellationToken).ConfigureAwait(false))
            {
            }
        }
    }

    public class UserSendMailRequestBody
    {
        public Message Message { get; set; }

        public bool? SaveToSentItems { get; set; }
    }

    public class UserMessagesCollectionRequestBuilder : BaseRequestBuilder
    {
        public UserMessagesCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public MessageRequestBuilder this[string id]
        {
            get { return new MessageRequestBuilder(RequestUrl + "/" + Uri.EscapeDataString(id), Client); }
        }

        public MessagesCollectionRequest Request()
        {
            return new MessagesCollectionRequest(RequestUrl, Client);
        }
    }

    public class UserMailFoldersCollectionRequestBuilder : BaseRequestBuilder
    {
        public UserMailFoldersCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public MailFolderRequestBuilder this[string id]
        {
            get { return new MailFolderRequestBuilder(RequestUrl + "/" + Uri.EscapeDataString(id), Client); }
        }

        public MailFolderRequestBuilder Inbox
        {
            get { return this["inbox"]; }
        }

        public MailFolderRequestBuilder Drafts
        {
            get { return this["drafts"]; }
        }
    }

    public class MailFolderRequestBuilder : BaseRequestBuilder
    {
        public MailFolderRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public UserMessagesCollectionRequestBuilder Messages
        {
            get { return new UserMessagesCollectionRequestBuilder(RequestUrl + "/messages", Client); }
        }
    }

    /// <summary>
    /// GET (with $expand/$top/$filter) or POST (a new message, e.g. a draft) on a messages collection.
    /// </summary>
    public class MessagesCollectionRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;
        private readonly List<string> _query = new List<string>();

        public MessagesCollectionRequest(string url, GraphServiceClient client)
        {
            _url = url;
            _client = client;
        }

        public MessagesCollectionRequest Expand(string value)
        {
            _query.Add("$expand=" + Uri.EscapeDataString(value));
            return this;
        }

        public MessagesCollectionRequest Top(int value)
        {
            _query.Add("$top=" + value);
            return this;
        }

        public MessagesCollectionRequest Filter(string value)
        {
            _query.Add("$filter=" + Uri.EscapeDataString(value));
            return this;
        }

        /// <summary>
        /// Both user and mail folder message collections return IMailFolderMessagesCollectionPage
        /// here, while the library gives /users/{id}/messages its own
        /// IUserMessagesCollectionRequest returning IUserMessagesCollectionPage.
        /// </summary>
        public async Task<IMailFolderMessagesCollectionPage> GetAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            string url = _query.Count > 0 ? _url + "?" + string.Join("&", _query) : _url;
            var response = await _client.SendAsync<JObject>(HttpMethod.Get, url, null, cancellationToken).ConfigureAwait(false);
            var page = new MailFolderMessagesCollectionPage { NextLink = (string)response["@odata.nextLink"] };
            var serializer = JsonSerializer.Create(GraphServiceClient.JsonSettings);
            if (response["value"] is JArray items)
            {
                foreach (var item in items)
                    page.Add(item.ToObject<Message>(serializer));
            }
            return page;
        }

        public Task<Message> AddAsync(Message message, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendAsync<Message>(HttpMethod.Post, _url, message, cancellationToken);
        }
    }

    public class MessageRequestBuilder : BaseRequestBuilder
    {
        public MessageRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public MessageRequest Request()
        {
            return new MessageRequest(RequestUrl, Client);
        }

        public MessageSendRequestBuilder Send()
        {
            return new MessageSendRequestBuilder(RequestUrl + "/send", Client);
        }

        public MessageAttachmentsCollectionRequestBuilder Attachments
        {
            get { return new MessageAttachmentsCollectionRequestBuilder(RequestUrl + "/attachments", Client); }
        }
    }

    public class MessageRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;

        public MessageRequest(string url, GraphServiceClient client)
        {
            _url = url;
            _client = client;
        }

        public Task<Message> GetAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendAsync<Message>(HttpMethod.Get, _url, null, cancellationToken);
        }

        /// <summary>
        /// DELETEs the message; Graph answers 204 No Content.
        /// </summary>
        public Task<GraphResponse> DeleteResponseAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendResponseAsync(HttpMethod.Delete, _url, null, cancellationToken);
        }

        public async Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            using (await DeleteResponseAsync(cancellationToken).ConfigureAwait(false))
            {
            }
        }
    }

    public class MessageSendRequestBuilder : BaseRequestBuilder
    {
        public MessageSendRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public MessageSendRequest Request()
        {
            return new MessageSendRequest(RequestUrl, Client);
        }
    }

    public class MessageSendRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;

        public MessageSendRequest(string url, GraphServiceClient client)
        {
            _url = url;
            _client = client;
        }

        /// <summary>
        /// Sends an existing (draft) message; Graph answers 202 Accepted.
        /// </summary>
        public Task<GraphResponse> PostResponseAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendResponseAsync(HttpMethod.Post, _url, null, cancellationToken);
        }

        public async Task PostAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            using (await PostResponseAsync(cancellationToken).ConfigureAwait(false))
            {
            }
        }
    }

    public class MessageAttachmentsCollectionRequestBuilder : BaseRequestBuilder
    {
        public MessageAttachmentsCollectionRequestBuilder(string requestUrl, GraphServiceClient client) : base(requestUrl, client)
        {
        }

        public MessageAttachmentsCollectionRequest Request()
        {
            return new MessageAttachmentsCollectionRequest(RequestUrl, Client);
        }

        public AttachmentCreateUploadSessionRequestBuilder CreateUploadSession(AttachmentItem attachmentItem)
        {
            return new AttachmentCreateUploadSessionRequestBuilder(RequestUrl + "/createUploadSession", Client, attachmentItem);
        }
    }

    public class MessageAttachmentsCollectionRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;

        public MessageAttachmentsCollectionRequest(string url, GraphServiceClient client)
        {
            _url = url;
            _client = client;
        }

        public Task<Attachment> AddAsync(Attachment attachment, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _client.SendAsync<Attachment>(HttpMethod.Post, _url, attachment, cancellationToken);
        }
    }

    public class AttachmentCreateUploadSessionRequestBuilder : BaseRequestBuilder
    {
        private readonly AttachmentItem _attachmentItem;

        public AttachmentCreateUploadSessionRequestBuilder(string requestUrl, GraphServiceClient client, AttachmentItem attachmentItem) : base(requestUrl, client)
        {
            _attachmentItem = attachmentItem;
        }

        public AttachmentCreateUploadSessionRequest Request()
        {
            return new AttachmentCreateUploadSessionRequest(RequestUrl, Client, _attachmentItem);
        }
    }

    public class AttachmentCreateUploadSessionRequest
    {
        private readonly string _url;
        private readonly GraphServiceClient _client;
        private readonly AttachmentItem _attachmentItem;

        public AttachmentCreateUploadSessionRequest(string url, GraphServiceClient client, AttachmentItem attachmentItem)
        {
            _url = url;
            _client = client;
            _attachmentItem = attachmentItem;
        }

        /// <summary>
        /// POSTs {"AttachmentItem": ...} and returns the upload session (its uploadUrl takes the slices).
        /// </summary>
        public Task<UploadSession> PostAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var body = new JObject { ["AttachmentItem"] = JObject.FromObject(_attachmentItem, JsonSerializer.Create(GraphServiceClient.JsonSettings)) };
            return _client.SendAsync<UploadSession>(HttpMethod.Post, _url, body, cancellationToken);
        }
    }
}
