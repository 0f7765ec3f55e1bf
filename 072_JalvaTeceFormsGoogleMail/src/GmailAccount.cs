/*
 * Holds one mailbox's stored settings (its address, the client-secret JSON and the saved token
 * JSON) plus the types that the client-secret JSON is read into.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using Newtonsoft.Json;
using log4net;
using MimeKit;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Auth.OAuth2.Flows;

namespace JalvaTec.eForms.GoogleMail
{
    public class GmailAccount
    {
        public string Email { get; set; }
        public string Credentials { get; set; }
        public string Token { get; set; }
    }    

    public class GmailCredentials
    {
        /// <summary>
        /// Maps the top-level "installed" object of the client-secret JSON; GetMailAccess reads
        /// ClientId and ClientSecret from it.
        /// </summary>
        [JsonProperty("installed")]
        public Installed Installed { get; set; }
    }
    public class Installed
    {
        [JsonProperty("client_id")]
        public string ClientId { get; set; }
        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

    }

   
}
