// Stand-in for EAGetMail's MailServer, ServerProtocol and ServerAuthType: the account a MailClient connects to.
namespace EAGetMail
{
    public enum ServerProtocol
    {
        Pop3 = 0,
        Imap4 = 1
    }

    public enum ServerAuthType
    {
        AuthLogin = 0,
        AuthCRAM5 = 1,
        AuthNTLM = 2,
        AuthXOAUTH2 = 3
    }

    public class MailServer
    {
        public MailServer(string server, string user, string password, bool ssl, ServerAuthType authType, ServerProtocol protocol)
        {
            Server = server;
            User = user;
            Password = password;
            SSLConnection = ssl;
            AuthType = authType;
            Protocol = protocol;
            Port = protocol == ServerProtocol.Imap4 ? (ssl ? 993 : 143) : (ssl ? 995 : 110);
        }

        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public bool SSLConnection { get; set; }
        public ServerAuthType AuthType { get; set; }
        public ServerProtocol Protocol { get; set; }
        public int Port { get; set; }
    }
}
