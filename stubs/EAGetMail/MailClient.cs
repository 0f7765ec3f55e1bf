// Stand-in for EAGetMail's MailClient: lists, fetches and deletes messages on a POP3 or IMAP4 server through MailKit.
using System;
using System.IO;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;

namespace EAGetMail
{
    public class MailClient
    {
        private Pop3Client _pop;
        private ImapClient _imap;
        private IMailFolder _inbox;

        // The licence code the library is built with; the stand-in needs none.
        public MailClient(string licenseCode) { }

        /// <summary>Seconds a network operation may take.</summary>
        public int Timeout { get; set; } = 60;

        public bool Connected => (_pop != null && _pop.IsConnected) || (_imap != null && _imap.IsConnected);

        public void Connect(MailServer server)
        {
            var options = server.SSLConnection ? SecureSocketOptions.Auto : SecureSocketOptions.None;
            Run(() =>
            {
                if (server.Protocol == ServerProtocol.Imap4)
                {
                    _imap = new ImapClient { Timeout = Timeout * 1000 };
                    _imap.Connect(server.Server, server.Port, options);
                    _imap.Authenticate(server.User, server.Password);
                    _inbox = _imap.Inbox;
                    _inbox.Open(FolderAccess.ReadWrite);
                }
                else
                {
                    _pop = new Pop3Client { Timeout = Timeout * 1000 };
                    _pop.Connect(server.Server, server.Port, options);
                    _pop.Authenticate(server.User, server.Password);
                }
            });
        }

        public MailInfo[] GetMailInfos()
        {
            return Run(() =>
            {
                if (_imap != null)
                {
                    var uids = _inbox.Search(MailKit.Search.SearchQuery.NotDeleted);
                    // For IMAP4 the Size of each MailInfo is left at 0 in this stub, while
                    // EAGetMail's MailInfo.Size gives the message size on both protocols.
                    return uids.Select((uid, i) => new MailInfo { Index = i + 1, UIDL = uid.Id.ToString(), ImapUid = uid }).ToArray();
                }
                var ids = _pop.GetMessageUids();
                var sizes = _pop.GetMessageSizes();
                return ids.Select((uid, i) => new MailInfo { Index = i + 1, UIDL = uid, Size = sizes[i] }).ToArray();
            });
        }

        public Mail GetMail(MailInfo info)
        {
            return Run(() =>
            {
                MimeMessage message = _imap != null ? _inbox.GetMessage(info.ImapUid) : _pop.GetMessage(info.Index - 1);
                using (var raw = new MemoryStream())
                {
                    message.WriteTo(raw);
                    return new Mail(message, raw.ToArray());
                }
            });
        }

        public void Delete(MailInfo info)
        {
            Run(() =>
            {
                if (_imap != null)
                    _inbox.AddFlags(info.ImapUid, MessageFlags.Deleted, true);
                else
                    _pop.DeleteMessage(info.Index - 1);
            });
        }

        /// <summary>Ends the session: POP3 removes the deleted messages on QUIT, IMAP4 expunges them.</summary>
        public void Quit()
        {
            Run(() =>
            {
                if (_imap != null)
                {
                    _inbox.Expunge();
                    _imap.Disconnect(true);
                }
                else
                    _pop.Disconnect(true);
            });
        }

        public void Close()
        {
            _pop?.Dispose();
            _imap?.Dispose();
            _pop = null;
            _imap = null;
            _inbox = null;
        }

        private static void Run(Action action) => Run(() => { action(); return 0; });

        private static T Run<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (CommandException ex)
            {
                throw new MailServerException(ex.Message, ex);
            }
            catch (ProtocolException ex)
            {
                throw new MailServerException(ex.Message, ex);
            }
            catch (AuthenticationException ex)
            {
                throw new MailServerException(ex.Message, ex);
            }
        }
    }
}
