// Stand-in for the Gmail API v1 client library (Google.Apis.Gmail.v1, not served): the service,
// users.messages list/get/send/delete and users.messages.attachments.get requests the project
// calls, as REST requests on the served Google.Apis client base. The endpoint is the Gmail API's,
// unless the initializer's BaseUri or the GMAIL_API_BASE_URI environment variable names another.
using System;
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Gmail.v1
{
    public class GmailService : BaseClientService
    {
        public const string DefaultBaseUri = "https://gmail.googleapis.com/";

        public GmailService() : this(new Initializer())
        {
        }

        public GmailService(Initializer initializer) : base(initializer)
        {
            Users = new UsersResource(this);
        }

        public class Scope
        {
            /// <summary>Read, compose, send and permanently delete all mail.</summary>
            public static string MailGoogleCom = "https://mail.google.com/";
        }

        public override IList<string> Features
        {
            get { return new string[0]; }
        }

        public override string Name
        {
            get { return "gmail"; }
        }

        public override string BaseUri
        {
            get
            {
                return BaseUriOverride
                       ?? Environment.GetEnvironmentVariable("GMAIL_API_BASE_URI")
                       ?? DefaultBaseUri;
            }
        }

        public override string BasePath
        {
            get { return ""; }
        }

        public virtual UsersResource Users { get; }
    }

    /// <summary>
    /// Unlike the library's generated base request, this one declares none of the standard query
    /// parameters (alt, fields, key, prettyPrint, quotaUser and the like), so each request carries
    /// only the parameters its own InitParameters adds.
    /// </summary>
    public abstract class GmailBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        protected GmailBaseServiceRequest(IClientService service) : base(service)
        {
        }

        protected static Parameter PathParameter(string name)
        {
            return new Parameter { Name = name, IsRequired = true, ParameterType = "path" };
        }

        protected static Parameter QueryParameter(string name)
        {
            return new Parameter { Name = name, IsRequired = false, ParameterType = "query" };
        }
    }

    public class UsersResource
    {
        public UsersResource(IClientService service)
        {
            Messages = new MessagesResource(service);
        }

        public virtual MessagesResource Messages { get; }

        public class MessagesResource
        {
            private readonly IClientService _service;

            public MessagesResource(IClientService service)
            {
                _service = service;
                Attachments = new AttachmentsResource(service);
            }

            public virtual AttachmentsResource Attachments { get; }

            public virtual ListRequest List(string userId)
            {
                return new ListRequest(_service, userId);
            }

            public virtual GetRequest Get(string userId, string id)
            {
                return new GetRequest(_service, userId, id);
            }

            public virtual SendRequest Send(Message body, string userId)
            {
                return new SendRequest(_service, body, userId);
            }

            /// <summary>Deletes the message permanently, not to the trash.</summary>
            public virtual DeleteRequest Delete(string userId, string id)
            {
                return new DeleteRequest(_service, userId, id);
            }

            public class AttachmentsResource
            {
                private readonly IClientService _service;

                public AttachmentsResource(IClientService service)
                {
                    _service = service;
                }

                public virtual GetRequest Get(string userId, string messageId, string id)
                {
                    return new GetRequest(_service, userId, messageId, id);
                }

                public class GetRequest : GmailBaseServiceRequest<MessagePartBody>
                {
                    public GetRequest(IClientService service, string userId, string messageId, string id) : base(service)
                    {
                        UserId = userId;
                        MessageId = messageId;
                        Id = id;
                        InitParameters();
                    }

                    [RequestParameter("userId", RequestParameterType.Path)]
                    public virtual string UserId { get; private set; }

                    [RequestParameter("messageId", RequestParameterType.Path)]
                    public virtual string MessageId { get; private set; }

                    [RequestParameter("id", RequestParameterType.Path)]
                    public virtual string Id { get; private set; }

                    public override string MethodName => "get";
                    public override string HttpMethod => "GET";
                    public override string RestPath => "gmail/v1/users/{userId}/messages/{messageId}/attachments/{id}";

                    protected override void InitParameters()
                    {
                        base.InitParameters();
                        RequestParameters.Add("userId", PathParameter("userId"));
                        RequestParameters.Add("messageId", PathParameter("messageId"));
                        RequestParameters.Add("id", PathParameter("id"));
                    }
                }
            }

            /// <summary>
            /// Only maxResults is offered as a query parameter here; the library's list request
            /// also takes q, labelIds, pageToken and includeSpamTrash, which this stub does not
            /// have.
            /// </summary>
            public class ListRequest : GmailBaseServiceRequest<ListMessagesResponse>
            {
                public ListRequest(IClientService service, string userId) : base(service)
                {
                    UserId = userId;
                    InitParameters();
                }

                [RequestParameter("userId", RequestParameterType.Path)]
                public virtual string UserId { get; private set; }

                /// <summary>Largest number of messages to return.</summary>
                [RequestParameter("maxResults", RequestParameterType.Query)]
                public virtual long? MaxResults { get; set; }

                public override string MethodName => "list";
                public override string HttpMethod => "GET";
                public override string RestPath => "gmail/v1/users/{userId}/messages";

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("userId", PathParameter("userId"));
                    RequestParameters.Add("maxResults", QueryParameter("maxResults"));
                }
            }

            /// <summary>
            /// This stub has no format or metadataHeaders parameter, unlike the library's get
            /// request, so the server answers with its default format, which is the full message
            /// with its payload parts.
            /// </summary>
            public class GetRequest : GmailBaseServiceRequest<Message>
            {
                public GetRequest(IClientService service, string userId, string id) : base(service)
                {
                    UserId = userId;
                    Id = id;
                    InitParameters();
                }

                [RequestParameter("userId", RequestParameterType.Path)]
                public virtual string UserId { get; private set; }

                [RequestParameter("id", RequestParameterType.Path)]
                public virtual string Id { get; private set; }

                public override string MethodName => "get";
                public override string HttpMethod => "GET";
                public override string RestPath => "gmail/v1/users/{userId}/messages/{id}";

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("userId", PathParameter("userId"));
                    RequestParameters.Add("id", PathParameter("id"));
                }
            }

            public class SendRequest : GmailBaseServiceRequest<Message>
            {
                public SendRequest(IClientService service, Message body, string userId) : base(service)
                {
                    UserId = userId;
                    Body = body;
                    InitParameters();
                }

                [RequestParameter("userId", RequestParameterType.Path)]
                public virtual string UserId { get; private set; }

                private Message Body { get; set; }

                protected override object GetBody() => Body;

                public override string MethodName => "send";
                public override string HttpMethod => "POST";
                public override string RestPath => "gmail/v1/users/{userId}/messages/send";

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("userId", PathParameter("userId"));
                }
            }

            public class DeleteRequest : GmailBaseServiceRequest<string>
            {
                public DeleteRequest(IClientService service, string userId, string id) : base(service)
                {
                    UserId = userId;
                    Id = id;
                    InitParameters();
                }

                [RequestParameter("userId", RequestParameterType.Path)]
                public virtual string UserId { get; private set; }

                [RequestParameter("id", RequestParameterType.Path)]
                public virtual string Id { get; private set; }

                public override string MethodName => "delete";
                public override string HttpMethod => "DELETE";
                public override string RestPath => "gmail/v1/users/{userId}/messages/{id}";

                protected override void InitParameters()
                {
                    base.InitParameters();
                    RequestParameters.Add("userId", PathParameter("userId"));
                    RequestParameters.Add("id", PathParameter("id"));
                }
            }
        }
    }
}
