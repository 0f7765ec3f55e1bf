/*
 * Runs TorrelioGmailService against an HttpListener on a free loopback port. The constructor
 * writes that address into GMAIL_API_BASE_URI before any test body runs. A background thread
 * answers each request with fixed JSON chosen by path, and records the method and path, the last
 * Authorization header, and the raw field of a send. xUnit builds a new instance per test, so each
 * test gets its own listener and port. Dispose clears the variable and closes the listener, which
 * ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JalvaTec.eForms.GoogleMail;
using MimeKit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// D6: reading and sending Gmail through 072, against a local stand-in of the Gmail REST
    /// endpoint that the GMAIL_API_BASE_URI setting points the client at.
    /// </summary>
    public class GoogleMailTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// The method plus unescaped path of every request, appended under a lock.
        /// </summary>
        private readonly List<string> _requests = new List<string>();
        private string _sentRaw;
        private string _authorization;

        public GoogleMailTests()
        {
            // The listener prefix and the environment variable use the same address, so the
            // client's requests reach this listener.
            var port = FreePort();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            // A background thread, so the serving loop never holds the test process open.
            new Thread(Serve) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("GMAIL_API_BASE_URI", "http://127.0.0.1:" + port + "/");
        }

        public void Dispose()
        {
            // Cleared so that later code does not send Gmail calls to a closed listener.
            Environment.SetEnvironmentVariable("GMAIL_API_BASE_URI", null);
            _listener.Close();
        }

        private static GmailAccount Account()
        {
            // A token issued now with a one-hour lifetime. The first test expects its access_token
            // to arrive as the Bearer value of the requests.
            var token = new JObject
            {
                ["access_token"] = "local-token",
                ["token_type"] = "Bearer",
                ["expires_in"] = 3600,
                ["Issued"] = DateTime.Now,
                ["IssuedUtc"] = DateTime.UtcNow
            };
            return new GmailAccount
            {
                Email = "box@example.com",
                Credentials = "{\"installed\":{\"client_id\":\"id\",\"client_secret\":\"secret\"}}",
                Token = token.ToString()
            };
        }

        [Fact]
        public void ReadEmails_ReturnsHeadersAndTopLevelAttachments()
        {
            var service = new TorrelioGmailService(Account());

            // The listing returns the single id m1, whose message and attachment are then fetched.
            var mail = service.ReadEmails().Single();

            Assert.Equal("m1", mail.EmailId);
            Assert.Equal("NFe 123", mail.Subject);
            Assert.Equal("sender@example.com", mail.Sender);
            // Of the two parts, only the one with a filename counts. Its data comes from the
            // attachments route as base64url without padding and must decode to the original text.
            var attachment = Assert.Single(mail.Attachments);
            Assert.Equal("nfe.xml", attachment.Filename);
            Assert.Equal("<nfe/>", Encoding.UTF8.GetString(attachment.Data));
            Assert.Equal("Bearer local-token", _authorization);
        }

        [Fact]
        public void SendEmail_PostsTheMimeMessageAsBase64Url()
        {
            var service = new TorrelioGmailService(Account());
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress("Box", "box@example.com"));
            message.To.Add(new MailboxAddress("To", "to@example.com"));
            message.Subject = "Documento ???";
            message.Body = new TextPart("plain") { Text = "segue o documento" };

            service.SendEmail(message);

            Assert.Contains("POST /gmail/v1/users/box@example.com/messages/send", _requests);
            // The raw field has to be base64url without padding, so none of these three characters
            // may appear.
            Assert.DoesNotContain("+", _sentRaw);
            Assert.DoesNotContain("/", _sentRaw);
            Assert.DoesNotContain("=", _sentRaw);
            // Reverses the alphabet and pads to a multiple of four: a 10-character string gets two
            // '=', a 12-character one gets none.
            var raw = _sentRaw.Replace('-', '+').Replace('_', '/');
            raw += new string('=', (4 - raw.Length % 4) % 4);
            var sent = MimeMessage.Load(new MemoryStream(Convert.FromBase64String(raw)));
            Assert.Equal("Documento ???", sent.Subject);
            Assert.Equal("to@example.com", sent.To.Mailboxes.Single().Address);
        }

        [Fact]
        public void ReadEmails_GivesAnEmptyResultWhenTheListingFails()
        {
            var account = Account();
            // Every path under this address answers 403, so the listing fails.
            account.Email = "refused@example.com";

            var mails = new TorrelioGmailService(account).ReadEmails();

            // The failed listing is expected to yield an empty list rather than an exception.
            Assert.Empty(mails);
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose closes the listener, which ends the thread.
                    context = _listener.GetContext();
                }
                catch
                {
                    return;
                }

                var request = context.Request;
                // Unescaped so that a percent-encoded @ in the address still matches the literal
                // paths.
                var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
                lock (_requests)
                    _requests.Add(request.HttpMethod + " " + path);
                // Written without a lock; it holds whatever header the latest request carried.
                _authorization = request.Headers["Authorization"];
                string body;
                var status = 200;

                if (path.StartsWith("/gmail/v1/users/refused@example.com/"))
                {
                    status = 403;
                    body = "{\"error\":{\"code\":403,\"message\":\"refused\"}}";
                }
                else if (path == "/gmail/v1/users/box@example.com/messages")
                    body = "{\"messages\":[{\"id\":\"m1\"}]}";
                else if (path == "/gmail/v1/users/box@example.com/messages/m1")
                    body = "{\"id\":\"m1\",\"payload\":{\"headers\":[{\"name\":\"Subject\",\"value\":\"NFe 123\"},{\"name\":\"From\",\"value\":\"sender@example.com\"}]," +
                           "\"parts\":[{\"filename\":\"\",\"body\":{\"data\":\"aGk\"}},{\"filename\":\"nfe.xml\",\"body\":{\"attachmentId\":\"a1\"}}]}}";
                else if (path == "/gmail/v1/users/box@example.com/messages/m1/attachments/a1")
                    body = "{\"data\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes("<nfe/>")).TrimEnd('=').Replace('+', '-').Replace('/', '_') + "\"}";
                else if (path == "/gmail/v1/users/box@example.com/messages/send")
                {
                    // The client may gzip the send body, so it is decompressed before the JSON is
                    // parsed.
                    var input = request.Headers["Content-Encoding"] == "gzip"
                        ? new System.IO.Compression.GZipStream(request.InputStream, System.IO.Compression.CompressionMode.Decompress)
                        : request.InputStream;
                    using (var reader = new StreamReader(input))
                        _sentRaw = (string)JObject.Parse(reader.ReadToEnd())["raw"];
                    body = "{\"id\":\"s1\"}";
                }
                else
                {
                    // Any other path gets a 404, so unexpected calls fail instead of passing.
                    status = 404;
                    body = "{\"error\":{\"code\":404,\"message\":\"not found\"}}";
                }

                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static int FreePort()
        {
            // Binding port 0 makes the system pick a free port, which is read back and then
            // released for the HttpListener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
