/*
 * Reads incoming messages from one configured mailbox into entry lists and deletes them
 * afterwards, choosing among three back ends: Microsoft Graph, Gmail OAuth through
 * TorrelioGmailService, or a POP3/IMAP connection through EAGetMail. The constructor loads the
 * account and builds the clients. ReceiveMail fills caller-owned valid and invalid lists with
 * EntryEmailVO objects sorted oldest-sent first. DeleteEmail picks the back end from whichever ID
 * the VO carries. On the EAGetMail path the expected order is Connect, ReceiveMail, DeleteEmail
 * for each processed entry, then Close, because deletion matches against the message list cached
 * by ReceiveMail.
 */
using Azure.Identity;
using EAGetMail;
using log4net;
using Microsoft.Graph;
using MimeKit;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Each instance is tied to one account, fixed at construction, and keeps EAGetMail state
    /// between calls, so one instance should handle a whole receive-then-delete cycle.
    /// </summary>
    public class EntryMailManager
    {
        #region Private properties

        private MailClient _client;
        private GraphServiceClient _graphApiClient;
        private MailServer _server;
        private ILog _log = null;
        private readonly IEmailService mailService;
        private readonly int maxDocsNumber;
        private EmailAccountVO _account;
        /// <summary>
        /// Message list cached by the last EAGetMail ReceiveMail and searched again by DeleteEmail;
        /// it stays null until ReceiveMail has run on that path.
        /// </summary>
        private MailInfo[] infos;
        private TorrelioGmailService torrelioGmailService;

        #endregion

        #region constructor
        /// <summary>
        /// Loads the account by id and prepares every client it might need; no network connection
        /// is opened here.
        /// </summary>
        public EntryMailManager(int accountId)
        {
            // Caps how many messages one EAGetMail read processes; the Graph and Gmail paths do
            // not use this cap.
            maxDocsNumber = 100;
            mailService = (IEmailService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Email);
            _log = LogFactory.Instance.GetLogger(LogFactory.InputEntryLog);
            _log.Debug("Iniciando as busca por Arquivos no servidor de email.");
            
            _account = mailService.FindEmailAccountById(accountId);

            // An account whose Email is empty is rejected before any client is built.
            if(string.IsNullOrEmpty(_account.Email))
                throw new BusinessException("Nenhuma conta de email cadastrada no job.");

            if (_account.IsGraphApiClient)
            {
                // Graph access uses app-only client-secret credentials; the mailbox is then
                // addressed by the account's Email in each Graph call.
                var clientSecretCredential = new ClientSecretCredential(_account.TenantID, _account.ClientID, _account.ClientSecret);
                _graphApiClient = new GraphServiceClient(clientSecretCredential, null, null);
            }

            // The EAGetMail client and server are created for every account, including Graph and
            // Gmail ones, so Close can always call _client safely.
            _client = new MailClient("EG-LICENSE-KEY-PLACEHOLDER");
            // For an enum, GetHashCode returns its underlying number, so the cast below relies on
            // Protocol and ServerProtocol sharing numeric values; an unset protocol (None) falls
            // back to POP3.
            int portProtocol = _account.Server.Protocol == Protocol.None ? (int)Protocol.POP3 : _account.Server.Protocol.GetHashCode();
            _server = new MailServer(_account.Server.Address, _account.User, _account.Password, _account.Server.EnableSsl, (ServerAuthType) _account.Server.Authentication, (ServerProtocol) portProtocol);
            _server.Port = _account.Server.Port;
            _client.Timeout = 300;
        }
        #endregion

        #region Public members

        #region Receive Email
        /// <summary>
        /// Results are appended to the caller's lists and never returned, so the caller owns and
        /// must supply both lists. Only the EAGetMail path ever writes to the invalid list.
        /// </summary>
        public void ReceiveMail(List<EntryEmailVO> validEntryEmailList, List<EntryEmailVO> invalidEntryEmailList)
        {
            _log.Debug("Iniciando leitura da caixa de email: " + _account.Email);
            // The back end is chosen in this order: Graph first, then Gmail OAuth, then the
            // connected EAGetMail client, which needs Connect to have succeeded earlier.
            if (_account.IsGraphApiClient)
                GetGraphApiEmails(validEntryEmailList);
            else if (_account.Server.Protocol == Protocol.GmailOAuth)
                GetGmailOAuthEmails(validEntryEmailList);
            else
            {
                try
                {
                    // Stored in the field so DeleteEmail can later find the server-side message by
                    // the same index data.
                    infos = _client.GetMailInfos();
                    int n = infos.Length;
                    _log.Debug(n + " emails encontrados.");
                    // Example: 250 messages on the server gives n = 100, so indexes 0 to 99 are
                    // read this call and the rest wait for a later run.
                    n = n > maxDocsNumber ? maxDocsNumber : n;
                    
                    for (int i = 0; i < n; i++)
                    {
                        EntryEmailVO email = new EntryEmailVO();
                        try
                        {
                            //Recebe o email do servidor
                            Mail m = _client.GetMail(infos[i]);

                            //Preenche o objeto EntryEmailVO com os dados do servidor
                            email.Content = m.Content;              
                            email.AddressEmail = m.From.Address;
                            email.NameEmail = string.IsNullOrEmpty(m.From.Name) ? "Sem remetente" : m.From.Name;
                            email.Subject = string.IsNullOrEmpty(m.Subject) ? "Sem assunto" : m.Subject;
                            email.DataReceive = Convert.ToString(m.ReceivedDate);
                            email.SentDate = m.SentDate;
                            // The UIDL's 32-bit hash, widened to long, is the only key DeleteEmail
                            // uses to find this message again; it recomputes the same expression
                            // against the cached infos.
                            email.EmailID = Convert.ToInt64(infos[i].UIDL.GetHashCode());

                            //Busca os anexos do email
                            EAGetMail.Attachment[] att = m.Attachments;
                            _log.DebugFormat("{0} anexo(s) encontrados", att.Length);
                            for (int e = 0; e < att.Length; e++)
                            {
                                //Preenche o VO do anexo com os dados do servidor
                                EmailAttachmentVO atm = new EmailAttachmentVO();
                                atm.FileData = att[e].Content;
                                atm.FileName = Path.GetFileName(att[e].Name);
                                atm.EncodedFileData = att[e].EncodedContent;
                                //Loop pelos atributos do anexo
                                foreach (HeaderItem item in (System.Collections.ArrayList)att[e].Headers)
                                {
                                    //Caso ele encontre o atributo de encode ele guarda no VO
                                    if (item.HeaderKey == "Content-Transfer-Encoding")
                                    {
                                        // Only the first Content-Transfer-Encoding header is kept;
                                        // if none exists AttachmentEncode is left unset.
                                        atm.AttachmentEncode = item.DecodedValue;
                                        break;
                                    }

                                }
                                // An attachment failure jumps to the generic catch, so the message
                                // goes to the invalid list with whatever fields and attachments
                                // were already filled.
                                email.Attachments.Add(atm);

                            }
                            //Caso o anexo do email não tenha erro, ele é adicionado na lista de emails validos
                            validEntryEmailList.Add(email);
                        }
                        //Caso o Servidor dê timeout o email fica marcado como não lido (Evitar que uma entrada seja perdida)
                        catch (System.Net.Sockets.SocketException)
                        {

                            _log.Error("Não foi possivel ler a caixa de email");
                            // Both lists are emptied, including any entries the caller passed in,
                            // and the loop stops, so nothing from this run is handed on for
                            // processing.
                            validEntryEmailList.Clear();
                            invalidEntryEmailList.Clear();
                            break;
                        }
                        //Caso ocorra algum problema na leitura do email ou anexo do email, ele será adicionado na lista 
                        //de emails com problema (Evitar que uma entrada seja perdida)
                        catch (Exception e)
                        {
                            _log.Error("Não foi possivel obter os dados de um email, ele será salvo na pasta de entradas inválidas. Index: " + infos[i].Index, e);
                            // The VO may be partly empty here, for example with no sender or
                            // subject if GetMail itself threw.
                            invalidEntryEmailList.Add(email);
                        }

                    }
                    //Ordenando a lista pela data mais antiga
                    validEntryEmailList.Sort(new MailSorter());

                }
                catch (MailServerException ex)
                {
                    // Failures outside the per-message loop, such as GetMailInfos on an
                    // unconnected client, leave the lists unchanged apart from entries already
                    // added, and are only logged.
                    _log.Error("Não foi possivel ler a caixa de email. Server Respond in ReceiveMail: " + ex);
                }

                catch (System.Net.Sockets.SocketException ex)
                {
                    _log.Error("Não foi possivel ler a caixa de email. Socket Error in ReceiveMail: " + ex);
                }
                catch (Exception ex)
                {
                    _log.Error("Não foi possivel ler a caixa de email. System Error in ReceiveMail: " + ex);
                }
            } 
        }
        #endregion

        #region Delete Email
        /// <summary>
        /// Returns true only when the chosen back end confirms deletion. Every failure is logged
        /// and reported as false, never thrown.
        /// </summary>
        public bool DeleteEmail(EntryEmailVO email)
        {
            // A Graph ID takes priority over a Gmail ID; a VO with neither is looked up in the
            // EAGetMail message list.
            if (!string.IsNullOrEmpty(email.GraphAPIEmailID))
                return DeleteGraphApiEmail(email);
            else if (!string.IsNullOrEmpty(email.GmailMailOAuthID))
            {
                return DeleteEmailGmailOAuth(email.GmailMailOAuthID);
            }
            else
            {
                try
                {
                    _log.Debug("Deletando email.");
                    // If ReceiveMail has not cached infos on this path, the null access lands in
                    // the generic catch and the method returns false.
                    for (int i = 0; i < infos.Length; i++)
                    {
                        // If two UIDLs share a hash, the first match in infos is the one deleted.
                        if (Convert.ToInt64(infos[i].UIDL.GetHashCode()) == email.EmailID)
                        {
                            //Caso aconteça um time out no delete os emails não serão mais lidos
                            try
                            {
                                _client.Delete(infos[i]);
                            }
                            catch (Exception ex)
                            {
                                _log.Error("Não foi possivel deletar o email. Error in DeletEmail: " + ex);
                                return false;
                            }
                            // Once the ID matches, the method reports true only when Delete succeeded.
                            return true;
                        }
                    }
                }
                catch (MailServerException ex)
                {
                    _log.Error("Não foi possivel deletar o email. Server Respond in DeletEmail: " + ex);
                }

                catch (SocketException ex)
                {
                    _log.Error("Não foi possivel deletar o email. Socket Error in DeletEmail: " + ex);
                }
                catch (Exception ex)
                {
                    _log.Error("Não foi possivel deletar o email. System Error in DeletEmail: " + ex);
                }
                // Also reached when no cached message matches the EmailID.
                return false;
            }
           
        }
        #endregion

        #region Connect
        /// <summary>
        /// Estabelece a conexão com o servidor de email
        /// </summary>
        public void Connect()
        {
            // Graph and Gmail accounts need no persistent connection, so Connect does nothing for
            // them.
            if (!_account.IsGraphApiClient && _account.Server.Protocol != Protocol.GmailOAuth)
            {
                try
                {
                    _log.Debug("Conectando ao servidor de email.");
                    // Skipping an existing connection lets Connect be called repeatedly without
                    // reconnecting.
                    if (!_client.Connected)
                    {
                        _client.Connect(_server);
                    }
                }
                catch (Exception ex)
                {
                    // Connection errors are only logged; the following ReceiveMail then fails
                    // inside its own catch blocks and returns without adding anything.
                    _log.Error("Erro ao conectar: " + ex);                
                }
            }
        }
        #endregion

        #region Close
        /// <summary>
        /// Fecha a conexão com o Servidor de Email
        /// </summary>
        public void Close()
        {
            try
            {
                if (_client.Connected)
                {
                    _log.Debug("Desconectando do servidor de email.");
                    // Under POP3, messages marked by Delete are removed by the server when QUIT is
                    // sent, so Quit runs before the socket is closed.
                    _client.Quit();
                    _client.Close();
                }
            }
            catch (Exception e)
            {
                _log.Error("Erro ao fechar a conexão: " + e);
            }
        }
        #endregion
        #endregion

        #region Graph API

        /// <summary>
        /// Adds every message this request returns, with attachments expanded inline. Any failure
        /// is logged at debug level and leaves messages already added in the list.
        /// </summary>
        private void GetGraphApiEmails(List<EntryEmailVO> validEntryEmailList)
        {
            try
            {
                _log.Debug("Iniciando busca de e-mails através do Graph API");

                // Blocks on the async call; only the page returned by this single request is read,
                // as no next-page request is made.
                var messages = _graphApiClient.Users[_account.Email].MailFolders.Inbox.Messages.Request().Expand("attachments").GetAsync().Result;

                int quantityEmails = messages.Count;
                    
                _log.Debug(quantityEmails + " emails encontrados.");

                foreach (Message message in messages)
                {
                    EntryEmailVO email = GetGraphApiEmailVO(message);
                    GetGraphApiEmailAttachments(message, email);
                    validEntryEmailList.Add(email);
                    // Sorting after each addition leaves the list ordered oldest-sent first once
                    // the loop ends.
                    validEntryEmailList.Sort(new MailSorter());
                }

            }
            catch (Exception ex)
            {
                _log.Debug(string.Format("Erro ao obter emails via Graph API\n Mensagem:{0}\n Detalhes:{1}", ex.Message, ex));
            }
        }

        /// <summary>
        /// Converts each file attachment to an EmailAttachmentVO; other attachment kinds, such as
        /// item or reference attachments, are logged and skipped.
        /// </summary>
        private void GetGraphApiEmailAttachments(Message email, EntryEmailVO emailVO)
        {
            try
            {
                _log.Debug("Buscando anexos do e-mail.");
                var attachments = email.Attachments;
                foreach (Microsoft.Graph.Attachment msgAttachment in attachments)
                {
                    _log.Debug("Nome do Arquivo:" + msgAttachment.Name);
                    if (msgAttachment is FileAttachment fileAttachment)
                    {
                        // A signed message arrives as one multipart/signed attachment, so the
                        // actual file is extracted from that MIME content instead of using the raw
                        // bytes.
                        var (fileData, fileName) = fileAttachment.ContentType == "multipart/signed"
                                ? GetMimeAttachment(fileAttachment)
                                : (fileAttachment.ContentBytes, fileAttachment.Name);

                        EmailAttachmentVO attachment = new EmailAttachmentVO()
                        {
                            FileData = fileData,
                            FileName = Path.GetFileName(fileName)
                        };

                        emailVO.Attachments.Add(attachment);
                        // Content ends up holding the data of the last file attachment processed.
                        emailVO.Content = fileData;
                    }
                    else
                    {
                        _log.Debug("Anexo não é do tipo FileAttachment: " + msgAttachment.GetType().Name);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Debug(string.Format("Erro ao obter anexos do email via Graph API\n Mensagem:{0}\n Detalhes:{1}", ex.Message, ex));
            }
        }

        /// <summary>
        /// Parses the signed MIME payload and returns the decoded bytes and file name of the first
        /// usable part; throwing here ends attachment processing for that email in the caller's
        /// catch.
        /// </summary>
        private (byte[], string) GetMimeAttachment(FileAttachment attachment)
        {
            _log.Debug("Carregando mensagem MIME");
            MemoryStream memoryStream = new MemoryStream(attachment.ContentBytes);
            var mimeMessage = MimeMessage.Load(memoryStream);
            // Parts whose ContentType.Name equals the PKCS#7 signature type are filtered out
            // before the loop.
            foreach (var mime in mimeMessage.Attachments.Where(x => x.ContentType.Name != "application/pkcs7-signature"))
            {
                using (MemoryStream fileStream = new MemoryStream())
                {
                    // Parts whose file name ends in .p7m are skipped, so only the first other
                    // MimePart is decoded and returned.
                    if (mime is MimePart mimePart && !mimePart.FileName.EndsWith(".p7m"))
                    {
                        mimePart.Content.DecodeTo(fileStream);
                        return (fileStream.ToArray(), mimePart.FileName);
                    }
                }
            }
            throw new Exception("Nenhum anexo encontrado para o email com criptografia MIME.");
        }

        /// <summary>
        /// Always returns a VO; if a field access throws, the fields set before it are kept and the
        /// rest stay at their defaults.
        /// </summary>
        private EntryEmailVO GetGraphApiEmailVO(Message email)
        {
            EntryEmailVO emailVO = new EntryEmailVO();
            try
            {
                // Set first, so the message can still be deleted through Graph even if reading the
                // sender fails below.
                emailVO.GraphAPIEmailID = email.Id;
                emailVO.AddressEmail = string.IsNullOrEmpty(email.From.EmailAddress.Address) ? "Sem email Address" : email.From.EmailAddress.Address;
                emailVO.NameEmail = string.IsNullOrEmpty(email.From.EmailAddress.Name) ? "Sem remetente" : email.From.EmailAddress.Name;
                emailVO.Subject = string.IsNullOrEmpty(email.Subject) ? "Sem assunto" : email.Subject;
                emailVO.DataReceive = Convert.ToString(email.ReceivedDateTime);
                emailVO.SentDate = email.SentDateTime.ToSafeDateTime();
            }
            catch (Exception ex)
            {
                _log.Debug("Erro ao preencher Value Object do email via Graph API\n Detalhes da exceção: " + ex.Message + "\n Obj source " + ex.Source);
            }
            return emailVO;
        }

        private bool DeleteGraphApiEmail(EntryEmailVO email)
        {
            try
            {
                var response = _graphApiClient.Users[_account.Email].Messages[email.GraphAPIEmailID].Request().DeleteResponseAsync().Result;
                // Graph answers a successful delete with 204 No Content; 200 is accepted as well.
                return response.StatusCode == HttpStatusCode.NoContent || response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                _log.Debug(string.Format("Erro ao deletar e-mail via Graph API\n Mensagem :{0}\n Detalhes :{1}", ex.Message, ex));
                return false;
            }
        }

        #endregion

        #region GMAIL Oauth

        /// <summary>
        /// Same flow as the Graph path, but messages come from TorrelioGmailService.ReadEmails, and
        /// any failure is logged without adding an invalid entry.
        /// </summary>
        private void GetGmailOAuthEmails(List<EntryEmailVO> validEntryEmailList)
        {
            try
            {
                var gmailAccount = new GmailAccount()
                {
                    Email = _account.Email,
                    Credentials = _account.GmailCredentials,
                    Token = _account.GmailToken
                };

                // A new service is built from the account's stored Gmail credentials and token on
                // each read; the same happens again for each delete.
                var gmailService = new TorrelioGmailService(gmailAccount, _log);
                var messageList = gmailService.ReadEmails();
                _log.Debug($"{ messageList.Count() } emails encontrados.");

                foreach (var message in messageList)
                {
                    EntryEmailVO email = GetGmailOAuthEmailVO(message);
                    GetGmailOAuthAttachments(message, email);
                    validEntryEmailList.Add(email);
                    // Re-sorted after each addition, so the final order is oldest-sent first.
                    validEntryEmailList.Sort(new MailSorter());
                }

            }
            catch (Exception ex)
            {
                _log.Debug("Erro ao obter emails via Gmail OAuth\n Detalhes da exceção:" + ex.Message + "\nObj source:" + ex.Source);
            }

        }

        private EntryEmailVO GetGmailOAuthEmailVO(GmailMessagelnfo email)
        {
            EntryEmailVO gmailVO = new EntryEmailVO();
            try
            {
                gmailVO.AddressEmail = email.Sender;
                // The sender string fills both the address and the display name.
                gmailVO.NameEmail = string.IsNullOrEmpty(email.Sender) ? "Sem remetente" : email.Sender;
                gmailVO.Subject = string.IsNullOrEmpty(email.Subject) ? "Sem assunto" : email.Subject;
                gmailVO.DataReceive = email.EmailDate;
                // The date string is parsed with the current culture; if it cannot be parsed,
                // SentDate becomes DateTime.MinValue, which sorts ahead of every real date.
                gmailVO.SentDate = DateTime.TryParse(email.EmailDate, out DateTime sentDate) ? sentDate : new DateTime();
                // This ID is what DeleteEmail checks to route the deletion to Gmail.
                gmailVO.GmailMailOAuthID = email.EmailId;
            }
            catch (Exception ex)
            {
                _log.Debug("Erro ao preencher Value Object do email via Gmail OAuth\n Detalhes da exceção: " + ex.Message + "\n Obj source " + ex.Source);
            }
            return gmailVO;
        }

        private void GetGmailOAuthAttachments(GmailMessagelnfo email, EntryEmailVO emailVO)
        {
            try
            {
                foreach (var attachment in email.Attachments)
                {
                    EmailAttachmentVO attachmentVO = new EmailAttachmentVO();
                    attachmentVO.FileName = attachment.Filename;
                    attachmentVO.FileData = attachment.Data;
                    // As on the Graph path, Content keeps the data of the last attachment.
                    emailVO.Content = attachmentVO.FileData;
                    emailVO.Attachments.Add(attachmentVO);
                }
            }
            catch (Exception ex)
            {
                _log.Debug("Erro ao obter anexos do email via Gmail OAuth\n Detalhes da exceção:" + ex.Message + "\n Obj source:" + ex.Source);
            }
        }

        /// <summary>
        /// Reports true whenever TorrelioGmailService.DeleteEmail returns without throwing; no
        /// response is inspected.
        /// </summary>
        private bool DeleteEmailGmailOAuth(string emailId)
        {
            try
            {
                var gmailAccount = new GmailAccount()
                {
                    Email = _account.Email,
                    Credentials = _account.GmailCredentials,
                    Token = _account.GmailToken
                };

                var gmailService = new TorrelioGmailService(gmailAccount, _log);
                gmailService.DeleteEmail(emailId);
                return true;
            }
            catch (Exception ex)
            {
                _log.Debug("Erro ao deletar email via Gmail OAuth. Detalhes: " + ex.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Classe de comparação por data    
        /// </summary>
        private class MailSorter : Comparer<EntryEmailVO>
        {
            /// <summary>
            /// Orders by SentDate ascending: x sent at 10:00 and y at 09:00 gives a positive
            /// result, so y is placed first.
            /// </summary>
            public override int Compare(EntryEmailVO x, EntryEmailVO y)
            {
                return DateTime.Compare(x.SentDate, y.SentDate);
            }
        }
    }
}
