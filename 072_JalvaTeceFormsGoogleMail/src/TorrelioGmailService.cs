/*
 * Wraps the Gmail API for one mailbox: it builds an authorized GmailService, lists and fetches
 * messages with their attachments, and deletes and sends mail. The service can be prepared in two
 * ways. The GmailAccount constructors build a credential directly from the stored client secrets
 * and token JSON. Authorize, through Initialize, runs the Google web authorization broker and then
 * probes the mailbox. Every mail operation uses the shared _gmailService and _eMailAccount, so one
 * of these paths must run first; after the parameterless constructor alone, ReadEmails just logs
 * and returns an empty list, and the other calls throw.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Util.Store;
using log4net;
using MimeKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace JalvaTec.eForms.GoogleMail
{
    public class TorrelioGmailService
    {
        private GmailService _gmailService;
        private UserCredential _credential;
        private string _eMailAccount;
        /// <summary>
        /// This is the full-access mail scope; both credential paths request it.
        /// </summary>
        private string[] _scopes = new[] { GmailService.Scope.MailGoogleCom };
        private string _applicationName = "JalvaTec eForms";
        /// <summary>
        /// Initialize sets this only when the access token after the probe differs from the one
        /// passed in, and Authorize returns it so the caller can store it.
        /// </summary>
        private string _updatedToken;
        /// <summary>
        /// This is optional; when it is null, the catch blocks in ReadEmails log nothing.
        /// </summary>
        private ILog _log;

        /// <summary>
        /// Leaves the service unconfigured; call Authorize or Initialize before any mail operation.
        /// </summary>
        public TorrelioGmailService()
        {
        }

        /// <summary>
        /// Builds the service from stored credentials without making any request to Google.
        /// </summary>
        public TorrelioGmailService(GmailAccount gmailAccount, ILog log)
        {
            _log = log;
            GetMailAccess(gmailAccount);
        }
        public TorrelioGmailService(GmailAccount gmailAccount)
        {
            GetMailAccess(gmailAccount);
        }

        public void Initialize(GmailAccount gmailAccount)
        {
            // The email address also serves as the user key passed to the authorization broker.
            _eMailAccount = gmailAccount.Email;
            byte[] byteArray = Encoding.UTF8.GetBytes(gmailAccount.Credentials);
            TokenResponse gToken = null;

            // The prior token is used only for comparison afterwards; it is not handed to the
            // broker.
            if (!string.IsNullOrEmpty(gmailAccount.Token))
                gToken = JsonConvert.DeserializeObject<TokenResponse>(gmailAccount.Token);

            using (var stream = new MemoryStream(byteArray))
            {
                // NullDataStore keeps nothing between runs, so the broker finds no cached token
                // and may start an interactive browser consent; .Result blocks until that
                // finishes.
                _credential = GoogleWebAuthorizationBroker.AuthorizeAsync(
                    GoogleClientSecrets.FromStream(stream).Secrets,
                    _scopes,
                    _eMailAccount,
                    CancellationToken.None,
                    new NullDataStore(),
                    null).Result;
            }

            _gmailService = new GmailService(new Google.Apis.Services.BaseClientService.Initializer()
            {
                HttpClientInitializer = _credential,
                ApplicationName = _applicationName,
            });

            // The probe throws when access fails, so the token comparison runs only after one
            // successful request, which may itself have refreshed the token.
            if (SuccessfulMailAccess())
            {
                if (_credential?.Token != null)
                {
                    // A JSON round trip yields both the string to return and a TokenResponse to
                    // compare. For example, with no stored token gToken is null, so null is
                    // compared with the new access token and the new JSON is recorded.
                    string currToken = JsonConvert.SerializeObject(_credential.Token);
                    TokenResponse nToken = JsonConvert.DeserializeObject<TokenResponse>(currToken);
                    if (gToken?.AccessToken != nToken.AccessToken)
                    {
                        _updatedToken = currToken;
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from Initialize, such as a failed probe or refused consent, becomes an
        /// Error result with no token; on Success, Token is whatever _updatedToken currently holds.
        /// </summary>
        public AuthorizationResult Authorize(GmailAccount gmailAccount)
        {
            try
            {
                Initialize(gmailAccount);
                return new AuthorizationResult
                {
                    Status = AuthorizationReturnEnum.Success,
                    Token = _updatedToken
                };
            }
            catch
            {
                return new AuthorizationResult { Status = AuthorizationReturnEnum.Error};
            }
        }

        /// <summary>
        /// Makes one list call, one get per message and one get per attachment, reading only the
        /// single page the list call returns. Errors are caught at three levels: a bad attachment
        /// skips just that attachment, a bad message skips just that message, and a failed list
        /// yields an empty list.
        /// </summary>
        public IEnumerable<GmailMessagelnfo> ReadEmails()
        {
            List<GmailMessagelnfo> lststno = new List<GmailMessagelnfo>();
            try
            {
                UsersResource.MessagesResource.ListRequest request = _gmailService.Users.Messages.List(_eMailAccount);
                ListMessagesResponse response = request.Execute();

                if (response.Messages != null)
                {
                    foreach (var message in response.Messages)
                    {
                        try
                        {
                            var info = new GmailMessagelnfo
                            {
                                Attachments = new List<Attachment>()
                            };

                            var emailInfoRequest = _gmailService.Users.Messages.Get(_eMailAccount, message.Id);
                            var emailInfoResponse = emailInfoRequest.Execute();

                            info.EmailId = message.Id;
                            // Header names are matched exactly and case-sensitively; a missing
                            // header leaves its field null.
                            info.Subject = emailInfoResponse.Payload.Headers.FirstOrDefault(h => h.Name == "Subject")?.Value;
                            info.Sender = emailInfoResponse.Payload.Headers.FirstOrDefault(h => h.Name == "From")?.Value;
                            info.EmailDate = emailInfoResponse.Payload.Headers.FirstOrDefault(h => h.Name == "Date")?.Value;

                            // Only the payload's direct parts are scanned for attachments.
                            if (emailInfoResponse.Payload.Parts != null)
                            {
                                foreach (var part in emailInfoResponse.Payload.Parts)
                                {
                                    try
                                    {
                                        // A part counts as an attachment only if it has both a
                                        // file name and an attachment ID.
                                        if (!string.IsNullOrEmpty(part.Filename) && part.Body != null && !string.IsNullOrEmpty(part.Body.AttachmentId))
                                        {
                                            var getAttachmentRequest = _gmailService.Users.Messages.Attachments.Get(_eMailAccount, message.Id, part.Body.AttachmentId);
                                            var attachmentBody = getAttachmentRequest.Execute();

                                            // Gmail returns attachment data base64url-encoded, so
                                            // it is decoded to bytes here.
                                            var attachment = new Attachment
                                            {
                                                Filename = part.Filename,
                                                Data = Base64UrlToByteArray(attachmentBody.Data)
                                            };

                                            info.Attachments.Add(attachment);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        _log?.Debug("Erro ao processar anexo do email " + message.Id + ": " + ex.Message);
                                    }
                                }
                            }
                            // The message is added even if some of its attachments failed.
                            lststno.Add(info);
                        }
                        catch(Exception ex)
                        {
                            _log?.Debug("Erro ao processar email " + message.Id + ": " + ex.Message);
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                _log?.Debug("Erro ao buscar emails. Detalhes: " + exp.Message);
            }

            return lststno;
        }

        /// <summary>
        /// Gmail's messages.delete removes the message permanently instead of moving it to trash;
        /// exceptions reach the caller.
        /// </summary>
        public void DeleteEmail(string emailId)
        {
            var request = _gmailService.Users.Messages.Delete(_eMailAccount, emailId);
            request.Execute();
        }

        public void SendEmail(MimeMessage messsage)
        {
            using (var memory = new MemoryStream())
            {
                messsage.WriteTo(memory);
                // Gmail's raw field takes base64url: '+' and '/' become '-' and '_', and '='
                // padding is dropped. For example, "ab+/cd==" is sent as "ab-_cd".
                var bytes = Convert.ToBase64String(memory.ToArray()).Replace('+', '-').Replace('/', '_').Replace("=", "");
                var email = new Message { Raw = bytes };
                UsersResource.MessagesResource.SendRequest request = _gmailService.Users.Messages.Send(email, _eMailAccount);
                request.Execute();
            }
        }

        /// <summary>
        /// Fetches at most one message ID to prove the credential works; it returns true or throws,
        /// and never returns false.
        /// </summary>
        private bool SuccessfulMailAccess()
        {
            try
            {
                UsersResource.MessagesResource.ListRequest request = _gmailService.Users.Messages.List(_eMailAccount);
                request.MaxResults = 1;
                ListMessagesResponse response = request.Execute();
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        private void GetMailAccess(GmailAccount gmailAccount)
        {
            _eMailAccount = gmailAccount.Email;
            // Both strings are expected to hold JSON. The stored token seeds the credential, so no
            // consent prompt occurs, and the flow's client secrets let the library refresh an
            // expired access token.
            var gToken = JsonConvert.DeserializeObject<TokenResponse>(gmailAccount.Token);
            var credentials = JsonConvert.DeserializeObject<GmailCredentials>(gmailAccount.Credentials);

            _credential = new UserCredential(new GoogleAuthorizationCodeFlow(new GoogleAuthorizationCodeFlow.Initializer()
            {
                ClientSecrets = new ClientSecrets
                {
                    ClientId = credentials.Installed.ClientId,
                    ClientSecret = credentials.Installed.ClientSecret,
                },
                Scopes = _scopes
            }), _eMailAccount, gToken);

            _gmailService = new GmailService(new Google.Apis.Services.BaseClientService.Initializer()
            {
                HttpClientInitializer = _credential,
                ApplicationName = _applicationName
            });

        }

        /// <summary>
        /// Reverses base64url by restoring '+' and '/' and re-adding padding. For example, "YWI"
        /// has length 3, so it gains one "=" and decodes to the two bytes of "ab". Lengths
        /// divisible by 4 pass through unchanged.
        /// </summary>
        private byte[] Base64UrlToByteArray(string base64Url)
        {
            var base64 = base64Url.Replace('-', '+').Replace('_', '/');
            switch (base64.Length % 4)
            {
                case 2: base64 += "=="; break;
                case 3: base64 += "="; break;
            }
            return Convert.FromBase64String(base64);
        }
    }
}
