/*
 * Runs two endless background loops that warn by e-mail when certificates used by jobs are close
 * to expiring. The checking loop runs about once every 24 hours. It collects the installed
 * certificates named by jobs and gathers the general and per-job recipient addresses for each one.
 * It then builds an alert when the days left hit a threshold. SMTP alerts go into a shared list
 * guarded by a lock, and the second loop drains that list with retries, while Graph and Gmail
 * alerts are sent right away inside the checking loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Azure.Identity;
using log4net;
using Microsoft.Graph;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using MimeKit;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using Message = Microsoft.Graph.Message;
using MailMessage = System.Net.Mail.MailMessage;
using Attachment = System.Net.Mail.Attachment;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// Classe que inicializa a thread de monitoramento de expiração de certificados
    /// </summary>
    public class AlertsManager
    {
        /// <summary>
        /// Propriedade que contém o Log da classe
        /// </summary>
        private static readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.B2BAlertsManager);
        
        /// <summary>
        /// Pending SMTP alerts shared by both threads: PrepareAndEnqueueMail adds items and
        /// SendEmails removes them, and every access goes through _lockObject.
        /// </summary>
        private static List<EmailItemVO> _emailsToSend = new List<EmailItemVO>();
        private static object _lockObject = new object();


        /// <summary>
        /// Starts the checking thread and the sending thread. Neither sets IsBackground, so both
        /// stay foreground threads and keep the process alive. Calling this again starts a second
        /// pair of loops over the same shared list.
        /// </summary>
        public static void StartThread()
        {
            Thread thread = new Thread(VerifyCertificatesExpiration);
            thread.Priority = ThreadPriority.BelowNormal;
            thread.Name = "TLC";
            thread.Start();
            
            Thread thread2 = new Thread(SendEmails);
            thread2.Priority = ThreadPriority.BelowNormal;
            thread2.Name = "TEC";
            thread2.Start();
        }

        /// <summary>
        /// Método que verifica se algum certificado em uso está perto de expirar para aviso por e-mail
        /// </summary>
        private static void VerifyCertificatesExpiration() {
            // Each pass either sleeps until the next 24-hour slot or does one full check and saves
            // the time it ran.
            while (true) //EndlessLoop
            {
                // Any failure outside the inner per-row and verification handlers lands in the
                // outer catch. That catch waits a minute and retries, and the check time is not
                // saved in that case.
                try {
                //Busca a configuração geral de certificados e o serviço de e-mail
                IConfigService configService = ConnectorServiceFactory.Instance.GetService(ServiceConst.Config) as IConfigService;
                ITorrelioJobService torrelioJobService = ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob) as ITorrelioJobService;
                IEmailService emailService = ConnectorServiceFactory.Instance.GetService(ServiceConst.Email) as IEmailService;
                var generalConfig = configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates);

                // With no saved configuration the method returns, which ends this thread for good;
                // only the sending thread keeps running.
                if (generalConfig == null)
                {
                    _log.DebugFormat("Não será feito o monitoramento de expiração de certificados, pois não foi encontrada configuração geral de certificados salva na base");
                    return;
                }

                // MinValue means no check has ever been saved, so the check runs at once.
                // Otherwise the thread sleeps for whatever is left of the 24 hours. For example, a
                // last check at 08:00 and a current time of 20:00 give a sleep of 12 hours.
                // Math.Max keeps the value from going negative if the time passes meanwhile.
                if (generalConfig.LastDateVerifyCertificates != DateTime.MinValue && DateTime.Now <= generalConfig.LastDateVerifyCertificates.AddHours(24))
                {
                    //Espera a próxima execução (24 horas depois)
                    Thread.Sleep((int) Math.Max(0, (generalConfig.LastDateVerifyCertificates.AddHours(24) - DateTime.Now).TotalMilliseconds));
                    continue;
                }

                // The sender account and the three templates are loaded once per run and reused
                // for every certificate in it.
                var senderEmail = emailService.FindEmailAccountById((int) generalConfig.EmailAccountId);
                var bodySubject30Days = emailService.FindBodySubjectById((int) generalConfig.BodySubjectId30Days);
                var bodySubject20Days = emailService.FindBodySubjectById((int) generalConfig.BodySubjectId20Days);
                var bodySubject10Days = emailService.FindBodySubjectById((int) generalConfig.BodySubjectId10Days);

                //certificados instalados na máquina
                var installedCertificates = new List<CertificadoSdk>(CertificatesManager.Instance.GetAllCertificates(false));
                //lista de e-mails que deverão ser notificados
                var notifiedCertificates = new List<string>();
                // Splitting on ';' drops empty entries, and the Where below also drops entries
                // made only of whitespace. These general addresses become the starting recipient
                // list for every certificate.
                var destEmails = generalConfig.DestEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                //insere todos os e-mails padrão escolhidos na tela de configurações gerais de alerta de certificados
                foreach (string email in destEmails.Where(x => x.Trim() != string.Empty)) {
                    notifiedCertificates.Add(email);
                }

                //Realiza a seleção dos certificados utilizados em jobs
                var usedCertificates = new Dictionary<CertificadoSdk, List<string>>(); //certificado com os respectivos e-mails que deverão ser notificados
                var allSelectedJobsCerts = torrelioJobService.FindJobIdsAndCertificates();
                var xmlManipulation = new XmlManipulation();
                var certNames = new List<string>();
                // Builds a map from each installed certificate used by any job to the union of the
                // general addresses and that job's own addresses.
                foreach (DataRow row in allSelectedJobsCerts.Tables[0].Rows) {
                    var cert = row["CERTNAME"].ToString();
                    try {
                        // A certificate that is not installed has its identifier recorded the
                        // first time it is seen. Because of that, this row and any later row
                        // naming it are logged and skipped without another lookup.
                        if (installedCertificates.GetByJobIdentifier(cert) == null && !certNames.Contains(cert)) { 
                            certNames.Add(cert); 
                        }
                        if (certNames.Contains(cert)) {
                            _log.DebugFormat("O certificado {0} referente ao job ID {1} não está instalado na máquina", cert, row["ID"].ToString());
                            continue;
                        }
                        CertificadoSdk objeto = installedCertificates.GetByJobIdentifier(cert);
                        // The first job that uses a certificate seeds its list with a copy of the
                        // general addresses. Later jobs with the same certificate only add to that
                        // list.
                        if (!usedCertificates.ContainsKey(objeto)) {
                            usedCertificates[objeto] = new List<string>();
                            usedCertificates[objeto].AddRange(notifiedCertificates);
                        }
                        string configXml = Convert.ToString(row["CONFIGXML"]);
                        if (!string.IsNullOrEmpty(configXml))
                        {
                            // Addresses in the job's CertificatesAlertsEmails tag are merged
                            // without duplicates. For example, two jobs that list the same address
                            // add it only once.
                            var customEmailsTag = xmlManipulation.TagSeek(configXml, "CertificatesAlertsEmails");
                            destEmails = customEmailsTag.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string email in destEmails.Where(x => x.Trim() != string.Empty))
                            {
                                if (!usedCertificates[objeto].Contains(email)) usedCertificates[objeto].Add(email);
                            }
                        }
                    } catch (Exception ex) {
                        _log.DebugFormat("O certificado {0} referente ao job ID {1} não está instalado na máquina, Erro encontrado {2}", cert, row["ID"].ToString(), ex.Message);
                    }
                }

                //Realiza a verificação dos certificados em uso que estão próximos à expiração
                try {
                    _log.Debug("Iniciando verificação de expiração de certificados");
                    foreach (var certificate in usedCertificates.Keys)
                    {
                       _log.DebugFormat("Certificado {0} data de expiração: {1}", certificate.Nome, certificate.DataExpiracao);
                        // Certificates that have already expired fail the check below and get no
                        // alert.
                        DateTime expiracao = Convert.ToDateTime(certificate.DataExpiracao);
                        if (expiracao > DateTime.Now)
                        {
                            BodySubjectVO bodySubject = null;
                            TimeSpan totalSpan = expiracao.Subtract(DateTime.Now);
                            // The cast cuts off the fraction, so 30.9 days left counts as 30. Days
                            // 30 and 25 use the 30-day template, 20 and 15 the 20-day one, and 10
                            // and 5 the 10-day one. Any other count sends nothing. Because runs
                            // are about a day apart, each of these counts is normally reached on a
                            // single run.
                            var remainingDays = (int) totalSpan.TotalDays;
                            _log.DebugFormat("Dias para expiração: {0}", remainingDays);
                            if (remainingDays == 30 || remainingDays == 25) bodySubject = bodySubject30Days;
                            else if (remainingDays == 20 || remainingDays == 15) bodySubject = bodySubject20Days;
                            else if (remainingDays == 10 || remainingDays == 5) bodySubject = bodySubject10Days;
                            if (bodySubject != null)
                            {
                                // The Graph flag is checked first, then the Gmail OAuth protocol,
                                // and plain SMTP is used otherwise. Only the SMTP path goes
                                // through the queue and its retry loop.
                                if (senderEmail.IsGraphApiClient)
                                    PrepareAndEnqueueMailGraph(certificate, senderEmail, bodySubject, usedCertificates[certificate]);
                                else if (senderEmail.Server.Protocol == Protocol.GmailOAuth)
                                    PrepareAndEnqueueMailGmail(certificate, senderEmail, bodySubject, usedCertificates[certificate]);
                                else
                                    PrepareAndEnqueueMail(certificate, senderEmail, bodySubject, usedCertificates[certificate]);
                            }
                        }
                    }
                   // Any exception from building or sending an alert ends the loop over the
                   // remaining certificates for this run. The catch below logs it, and the run
                   // still counts as done.
                   _log.Debug("Verificação de expiração de certificados finalizada");
                } catch (Exception e) {
                    _log.ErrorFormat("Erro na thread de monitoramento de expiração de certificados. Detalhes: {0}", e.FormatExceptionMsg());
                }

                // The check time is saved even when the verification block above failed. This
                // saved value is what spaces runs 24 hours apart, including after a restart.
                generalConfig.LastDateVerifyCertificates = DateTime.Now;
                configService.UpdateConfig(ParametersType.ParametersCertificates, generalConfig);
                } catch (Exception e) {
                    _log.ErrorFormat("Erro na thread de monitoramento de expiração de certificados. Detalhes: {0}", e.FormatExceptionMsg());
                    // Waits before retrying, as the send loop does.
                    Thread.Sleep(60000);
                }
            }
        }

        /// <summary>
        /// Builds an SMTP message and its own SmtpClient, then adds both to the shared list for
        /// SendEmails to deliver. Nothing is sent here.
        /// </summary>
        private static void PrepareAndEnqueueMail(CertificadoSdk objeto, EmailAccountVO senderEmail, BodySubjectVO bodySubject, List<string> emails)
        {
            _log.DebugFormat("Enviando e-mail...");

            var client = new SmtpClient(senderEmail.Server.Address, senderEmail.Server.Port);
            var message = new MailMessage();
            message.From = new MailAddress(senderEmail.Email, senderEmail.DisplayName);
            message.Subject = bodySubject.Subject;
            message.Body = bodySubject.Body;
            // The certificate is looked up by its Cnpj. If it is not found, the placeholders stay
            // in the text and CertName is left unset on the queued item.
            X509Certificate2 certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(objeto.Cnpj.ToString(), false);
            if (certificate != null)
                VerifyAndReplaceDynamicData(message, certificate);

            client.Credentials = new NetworkCredential(senderEmail.User, senderEmail.Password, senderEmail.Domain);
            client.EnableSsl = senderEmail.Server.EnableSsl;
            foreach (string email in emails) {
                // MailAddress throws on a malformed address, which aborts this certificate and the
                // rest of the current run.
                MailAddress address = new MailAddress(email);
                // All recipients go in Bcc, so no one sees the other addresses.
                message.Bcc.Add(address);
            }

            EmailItemVO emailItemToSend = new EmailItemVO();
            if (certificate != null)
                emailItemToSend.CertName = SecurityHelper.GetCertificateOriginalName(certificate);
            emailItemToSend.Client = client;
            emailItemToSend.Message = message;

            // The lock is held only for the Add so that it does not block the sending thread's
            // snapshot for long.
            lock (_lockObject)
            {
                _emailsToSend.Add(emailItemToSend);
            }

            _log.DebugFormat("E-mail enfileirado para envio.");
        }

        /// <summary>
        /// Sends the alert at once through Microsoft Graph as the sender mailbox, using a
        /// client-secret credential built on each call. The result is only logged, and there is no
        /// retry.
        /// </summary>
        private static void PrepareAndEnqueueMailGraph(CertificadoSdk objeto, EmailAccountVO senderEmail, BodySubjectVO bodySubject, List<string> emails) {
            _log.DebugFormat("Enviando e-mail via Graph API...");

            var clientSecretCredential = new ClientSecretCredential(senderEmail.TenantID, senderEmail.ClientID, senderEmail.ClientSecret);
            var client = new GraphServiceClient(clientSecretCredential);

            var message = new Message();
            message.Subject = bodySubject.Subject;
            message.Body = new ItemBody {
                Content = bodySubject.Body,
                ContentType = BodyType.Text
            };

            X509Certificate2 certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(objeto.Cnpj.ToString(), false);
            if (certificate != null)
                VerifyAndReplaceDynamicData(message, certificate);

            var recipientList = new List<Recipient>();
            foreach (string email in emails) {
                Recipient address = new Recipient {
                    EmailAddress = new EmailAddress()
                    {
                        Address = email
                    }
                };
                recipientList.Add(address);
            }
            // As with SMTP, the recipients are Bcc only.
            message.BccRecipients = recipientList;

            _log.DebugFormat("Tentando enviar email para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", emails), certificate?.FriendlyName);
            // Blocking on .Result holds the checking thread until Graph answers. A failed request
            // surfaces as an exception in the verification catch of the caller.
            var resposta = client.Users[senderEmail.Email].SendMail(message)
                                                           .Request()
                                                           .PostResponseAsync()
                                                           .Result;
            // Graph answers sendMail with 202 Accepted, so any other status is logged as an error.
            if (resposta.StatusCode == HttpStatusCode.Accepted)
                _log.DebugFormat("Email enviado com sucesso para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", emails), certificate?.FriendlyName);
            else
                _log.ErrorFormat("Erro solicitando envio de email para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", emails), certificate?.FriendlyName);
        }

        /// <summary>
        /// Swaps [NOME] for the name from GetCertificateOriginalName, [DTINSTALACAO] for the
        /// effective date and [DTEXPIRACAO] for the expiration date. Each swap covers both subject
        /// and body, and each token is replaced only when it appears in one of them.
        /// </summary>
        private static void VerifyAndReplaceDynamicData(MailMessage message, X509Certificate2 certificate)
        {
            if (message.Subject.Contains("[NOME]") || message.Body.Contains("[NOME]")) {
                var cnpj = SecurityHelper.GetCertificateOriginalName(certificate);
                message.Subject = message.Subject.Replace("[NOME]", cnpj);
                message.Body = message.Body.Replace("[NOME]", cnpj);
            }

            if (message.Subject.Contains("[DTINSTALACAO]") || message.Body.Contains("[DTINSTALACAO]")) {
                message.Subject = message.Subject.Replace("[DTINSTALACAO]", certificate.GetEffectiveDateString());
                message.Body = message.Body.Replace("[DTINSTALACAO]", certificate.GetEffectiveDateString());
            }

            if (message.Subject.Contains("[DTEXPIRACAO]") || message.Body.Contains("[DTEXPIRACAO]")) {
                message.Subject = message.Subject.Replace("[DTEXPIRACAO]", certificate.GetExpirationDateString());
                message.Body = message.Body.Replace("[DTEXPIRACAO]", certificate.GetExpirationDateString());
            }

            message.BodyEncoding = null;
        }

        /// <summary>
        /// Does the same three swaps for a Graph message, working on Subject and Body.Content.
        /// </summary>
        private static void VerifyAndReplaceDynamicData(Message message, X509Certificate2 certificate)
        {
            if (message.Subject.Contains("[NOME]") || message.Body.Content.Contains("[NOME]")) {
                var cnpj = SecurityHelper.GetCertificateOriginalName(certificate);
                message.Subject = message.Subject.Replace("[NOME]", cnpj);
                message.Body.Content = message.Body.Content.Replace("[NOME]", cnpj);
            }

            if (message.Subject.Contains("[DTINSTALACAO]") || message.Body.Content.Contains("[DTINSTALACAO]")) {
                message.Subject = message.Subject.Replace("[DTINSTALACAO]", certificate.GetEffectiveDateString());
                message.Body.Content = message.Body.Content.Replace("[DTINSTALACAO]", certificate.GetEffectiveDateString());
            }

            if (message.Subject.Contains("[DTEXPIRACAO]") || message.Body.Content.Contains("[DTEXPIRACAO]")) {
                message.Subject = message.Subject.Replace("[DTEXPIRACAO]", certificate.GetExpirationDateString());
                message.Body.Content = message.Body.Content.Replace("[DTEXPIRACAO]", certificate.GetExpirationDateString());
            }
        }

        /// <summary>
        /// Every minute this takes a snapshot of the queue under the lock and sends outside it.
        /// That way the checking thread can keep adding alerts while slow SMTP calls run.
        /// </summary>
        private static void SendEmails()
        {
            // ReSharper disable once FunctionNeverReturns
            while (true) {
                try
                {
                    // Copying the items lets the foreach run without the lock while the shared
                    // list changes.
                    var emailListToProcess = new List<EmailItemVO>();

                    lock (_lockObject)
                    {
                        emailListToProcess.AddRange(_emailsToSend);
                    }

                    // This collects both sent items and expired items, since both must leave the
                    // queue.
                    var emailsWithSuccessOnSend = new List<EmailItemVO>();
                    foreach (var email in emailListToProcess)
                    {
                        // An item is dropped without another try once 24 hours have passed since
                        // it was created. For example, an item queued at 08:00 that keeps failing
                        // is removed on the first pass after 08:00 the next day.
                        TimeSpan ts = DateTime.Now.Subtract(email.StartDate);
                        if (ts.TotalHours > 24) //se já passaram 24 horas de tentativas de envio, remove da lista de tentativas para e-mail
                        {
                            emailsWithSuccessOnSend.Add(email);
                            continue;
                        }
                    
                        // LastSendTry starts at MinValue, so the first try is immediate. After a
                        // failure the next try waits at least 10 minutes, and in practice a bit
                        // more, because the loop wakes only once a minute.
                        ts = DateTime.Now.Subtract(email.LastSendTry);
                        if (ts.TotalMinutes >= 10) //tenta enviar novamente depois de 10 minutos (espera 10 minutos desde a última tentativa para enviar novamente)
                        {
                            // The time is set before sending so that a send that throws still
                            // counts as a try.
                            email.LastSendTry = DateTime.Now;
                            _log.DebugFormat("Tentando enviar email para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", email.Message.Bcc), email.CertName);
                            if (B2BHelper.TrySend(email.Client, email.Message, out var exception))
                            {
                                _log.DebugFormat("Email enviado com sucesso para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", email.Message.Bcc), email.CertName);
                                emailsWithSuccessOnSend.Add(email);
                            }
                            else
                            {
                                _log.ErrorFormat("Erro solicitando envio de email para o(s) destinatário(s) {0} referente alerta do certificado {1} - Detalhes: {2}", 
                                    string.Join(",", email.Message.Bcc), email.CertName, exception.FormatExceptionMsg());
                            }
                        }
                    }

                    lock (_lockObject) {
                        // Items are removed by reference. Items that the checking thread added
                        // after the snapshot are left in place.
                        foreach (var email in emailsWithSuccessOnSend) _emailsToSend.Remove(email);
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro na thread de envio de emails de certificados. Detalhes: {0}", e.FormatExceptionMsg());
                }
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Sends the alert at once through the Gmail service, using the stored credentials and
        /// token. There is no queue, retry or status check here.
        /// </summary>
        private static void PrepareAndEnqueueMailGmail(CertificadoSdk objeto, EmailAccountVO emailAccount, BodySubjectVO bodySubject, List<string> emails) {
            _log.DebugFormat("Preparando envio de e-mail via Gmail OAuth...");

            var gmailAccount = new GmailAccount {
                Email = emailAccount.Email,
                Credentials = emailAccount.GmailCredentials,
                Token = emailAccount.GmailToken
            };
            var torrelioGmailService = new TorrelioGmailService(gmailAccount, _log);

            var message = CreateMessageCertAlertGmail(objeto, emailAccount, bodySubject, emails);
            _log.DebugFormat("Enviando email para o(s) destinatário(s) {0} referente alerta do certificado {1}", string.Join(",", emails), objeto.Nome);
            torrelioGmailService.SendEmail(message);
        }

        /// <summary>
        /// Builds a MIME message from the account's display name and address. Each recipient is a
        /// Bcc entry with an empty name, and the body is a single text part.
        /// </summary>
        private static MimeMessage CreateMessageCertAlertGmail(CertificadoSdk objeto, EmailAccountVO emailAccount, BodySubjectVO bodySubject, List<string> emails) {
            var message = new MimeMessage();
            var destCopiaOculta = new List<MailboxAddress>();

            message.From.Add(new MailboxAddress(emailAccount.DisplayName, emailAccount.Email));
            emails.ForEach(email => destCopiaOculta.Add(new MailboxAddress("", email)));
            message.Bcc.AddRange(destCopiaOculta);

            message.Subject = bodySubject.Subject;
            message.Body = new TextPart() { Text = bodySubject.Body };
            X509Certificate2 certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(objeto.Cnpj.ToString(), false);
            if (certificate != null)
                VerifyAndReplaceDynamicData(message, certificate);
            return message;
        }

        /// <summary>
        /// The three values are computed up front, so the certificate must not be null. The body is
        /// handled when it is a single text part or a multipart, and only the text parts directly
        /// inside that multipart are changed, not nested ones.
        /// </summary>
        private static void VerifyAndReplaceDynamicData(MimeMessage message, X509Certificate2 certificate)
        {
            var cnpj = SecurityHelper.GetCertificateOriginalName(certificate);
            var dtIns = certificate.GetEffectiveDateString();
            var dtExpir = certificate.GetExpirationDateString();

            //Ajustando assunto
            if (message.Subject.Contains("[NOME]") || message.Subject.Contains("[DTINSTALACAO]") || message.Subject.Contains("[DTEXPIRACAO]")) {
                message.Subject = message.Subject.Replace("[NOME]", cnpj).Replace("[DTINSTALACAO]", dtIns).Replace("[DTEXPIRACAO]", dtExpir);
            }

            if (message.Body is TextPart partMessageBodyTextPart) {
                //Ajustando corpo do e-mail
                if (partMessageBodyTextPart.Text.Contains("[NOME]") || partMessageBodyTextPart.Text.Contains("[DTINSTALACAO]") || partMessageBodyTextPart.Text.Contains("[DTEXPIRACAO]")) {
                    partMessageBodyTextPart.Text = partMessageBodyTextPart.Text.Replace("[NOME]", cnpj).Replace("[DTINSTALACAO]", dtIns).Replace("[DTEXPIRACAO]", dtExpir);
                }
            } else {
                if (message.Body is Multipart multipart) {
                    foreach (var part in multipart) {
                        if (part is TextPart textPart) {
                            if (textPart.Text.Contains("[NOME]") || textPart.Text.Contains("[DTINSTALACAO]") || textPart.Text.Contains("[DTEXPIRACAO]")) {
                                textPart.Text = textPart.Text.Replace("[NOME]", cnpj).Replace("[DTINSTALACAO]", dtIns).Replace("[DTEXPIRACAO]", dtExpir);
                            }
                        }
                    }
                }
            }
        }
    }
}
