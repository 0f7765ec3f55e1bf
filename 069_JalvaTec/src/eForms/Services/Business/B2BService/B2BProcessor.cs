/*
 * Polls for pending B2B e-mail processes that belong to one e-mail server's jobs and sends each
 * one on a SmartThreadPool worker. Process loops every 15 seconds while
 * B2BInstanceManager.InstanceIsAlive, and ProcessAlerts makes a single pass over print-block alert
 * processes. Both mark each process InProcessing and queue it, and the worker then resolves the
 * job and dispatches by ProcessorType to the document, event, entry-event notification, boleto or
 * FSDA alert handler. The handlers build a B2BDataVO or B2BBoletoEmail, extract and validate
 * recipients, and send through Microsoft Graph, Gmail OAuth with MimeKit, or System.Net.Mail SMTP,
 * depending on the account. Most paths end by setting the process status to Processed or Error and
 * writing log messages for the process and its log document; SMTP sends make up to three attempts
 * per message, with pauses between them.
 */
using Amib.Threading;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.License.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Newtonsoft.Json.Linq;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.GoogleMail;
using MimeKit;
using Microsoft.Graph;
using Azure.Identity;
using Azure.Core;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// One instance serves one e-mail server. The pool, the job list and the Graph client belong to
    /// the instance, while _locker is static and shared by all instances. _processService, _log,
    /// _logDocumentService and AllowProcess are used here without being declared, so they come from
    /// AbstractB2BProcessor, which also declares the StartThreadPool this class overrides.
    /// </summary>
    public class B2BProcessor : AbstractB2BProcessor
    {
        #region Atributos

        /// <summary>
        /// Created by StartThreadPool during construction. Every handler below runs on these
        /// threads, so several processes are sent at once and the instance fields are read
        /// concurrently.
        /// </summary>
        private SmartThreadPool _sendPool; // Pool onde serão processados os envios de email
        /// <summary>
        /// Only the ids of these jobs are used, to filter the pending-process queries in Process
        /// and ProcessAlerts. The job object for a queued process is looked up separately by its
        /// JobID.
        /// </summary>
        private List<JalvaTec.eForms.VO.Job.TorrelioJobVO> _jobList;
        /// <summary>
        /// Static, so calls made through GetJobById are serialized across every processor instance,
        /// not just across this instance's pool threads.
        /// </summary>
        private static object _locker = new object();
        /// <summary>
        /// Assigned by GetGraphApiClient and read by SendGraphApiEmail, so those two must run in
        /// that order. It is one field per instance, shared by all pool threads of that instance.
        /// </summary>
        private GraphServiceClient _graphClient;
        /// <summary>
        /// Supplies the pool's maximum thread count, the pool name suffix and the server name shown
        /// in the polling log lines.
        /// </summary>
        public EmailServerVO EmailServer { get; private set; }

        /// <summary>
        /// The three services are resolved from ConnectorServiceFactory when the instance is
        /// created. The explicit casts throw InvalidCastException at construction if the factory
        /// returns a service of another type.
        /// </summary>
        private IConfigService _configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
        private IEmailService _emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
        private ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

        #endregion

        #region Construtor

        /// <summary>
        /// Construtor
        /// </summary>
        public B2BProcessor(EmailServerVO emailServer,
                              List<JalvaTec.eForms.VO.Job.TorrelioJobVO> jobList)
        {
            // EmailServer has to be assigned before StartThreadPool, because the pool setup reads
            // the server's thread count and Id.
            EmailServer = emailServer;
            _jobList = jobList;

            // The pool exists as soon as the constructor returns, so Process or ProcessAlerts can
            // queue work right away.
            StartThreadPool();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Inicia pool com as threads que ficaram em execução contínua enviando os documentos.
        /// </summary>
        protected override void StartThreadPool()
        {
            STPStartInfo stpStartInfo = new STPStartInfo();
            // The configured NumberOfThreads is cast to int and becomes the cap on concurrent
            // sends for this server.
            stpStartInfo.MaxWorkerThreads = (int)EmailServer.ConfigXml.NumberOfThreads;
            stpStartInfo.MinWorkerThreads = 1; //Minímo 1 thread
            stpStartInfo.IdleTimeout = 15000; //15 segundos
            // The pool name is the prefix plus the server id; for example, a server with Id 7
            // gives a pool named TE_S7.
            stpStartInfo.ThreadPoolName = "TE_S" + EmailServer.Id.ToString();

            _sendPool = new SmartThreadPool(stpStartInfo);
        }

        /// <summary>
        /// Processa o envio dos documentos que estão aguardando processamento em suas respectivas filas.
        /// </summary>
        public void Process()
        {
            // The alive flag is checked only at the top of each pass. A stop request therefore
            // takes effect after the current pass and its 15-second sleep, and work items already
            // queued keep running on the pool.
            while (B2BInstanceManager.InstanceIsAlive)
            {
                try
                {
                    // AllowProcess receives the pool, so the base class can base its decision on
                    // the pool. When it returns false, this pass loads nothing and only sleeps.
                    if (AllowProcess(_sendPool))
                    {
                        /* Carrega a lista de documentos para envio: */
                        Queue<NewProcessVO> pending = _processService.GetPendingB2BProcess(_jobList.Select(x => x.id).ToList());

                        _log.DebugFormat("Foram encontrados {0} processos pendentes de B2B para o servidor '{1}'", pending.Count, EmailServer.Name);

                        /* Processa cada item da fila: */
                        while (pending.Any())
                        {
                            // process is declared inside the loop body, so each iteration has its
                            // own variable. The delegate queued below therefore captures this
                            // process and not a later one.
                            NewProcessVO process = pending.Dequeue();

                            // The status is set on the polling thread before queueing, so the
                            // record is already marked InProcessing while it waits for a free
                            // worker.
                            _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.InProcessing);

                            // QueueWorkItem returns at once. The loop can queue the whole batch
                            // faster than the workers send it, and the outer loop goes on to its
                            // sleep without waiting for the workers.
                            _sendPool.QueueWorkItem(delegate ()
                            {
                                try
                                {
                                    _log.DebugFormat("Iniciando processamento de envio de B2B para o documento {0}, processo {1}", process.DocumentKey, process.ProcessID);
                                    _log.Debug("Buscando Job para processamento...");
                                    // The cached B2BInstanceManager.JobList is tried first, and
                                    // GetJobById queries the job service only on a miss. If both
                                    // give null, the jobName access on the next line throws and
                                    // the catch below marks the process as Error.
                                    JalvaTec.eForms.VO.Job.TorrelioJobVO job = B2BInstanceManager.JobList.FirstOrDefault(x => x.id == process.JobID)
                                                                           ?? GetJobById(process.JobID);
                                    _log.DebugFormat("Job localizado: " + job.jobName + ".");
                                    // ExtraDoc is replaced with the result of GetB2BCopyEmails for
                                    // this job before dispatch, so every handler below parses the
                                    // updated document.
                                    process.ExtraDoc = B2BHelper.GetB2BCopyEmails(process.ExtraDoc, job);
                                    _log.DebugFormat("Criando e-mail {0} para o documento {1}, processo {2}", process.ProcessorType.GetDescription(), process.DocumentKey, process.ProcessID);
                                    // Only these four processor types have a handler. Any other
                                    // type falls through without sending, and the process keeps
                                    // the InProcessing status set before queueing.
                                    switch (process.ProcessorType)
                                    {
                                        case ProcessorEnum.B2B:
                                            ProcessB2B(process, job);
                                            break;
                                        case ProcessorEnum.B2BEvent:
                                            ProcessB2BEvent(process, job);
                                            break;
                                        case ProcessorEnum.EmailEventNotify:
                                            ProcessEmailEventNotify(process, job);
                                            break;
                                        case ProcessorEnum.B2BTicket:
                                            ProcessB2BTicket(process, job);
                                            break;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Any exception from the job lookup or a handler ends up here.
                                    // A NotForward error message is logged for the process and its
                                    // log document, and the process is set to Error.
                                    _log.ErrorFormat("Erro processando B2B para o documento {0}, processo {1} - Detalhes: {2}", process.DocumentKey, process.ProcessID, ex.FormatExceptionMsg());
                                    MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.NotForward, StatusMessages.Erro);
                                    _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                                }
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors while loading or queueing a batch are only logged. The loop keeps
                    // running and tries again after the sleep.
                    _log.ErrorFormat("Erro na execução do B2B Service. Detalhes: {0}", ex.FormatExceptionMsg());
                }

                // The 15000 ms pause follows every pass, whether work was found, an error occurred
                // or AllowProcess refused.
                Thread.Sleep(15000);
            }
        }

        /// <summary>
        /// Fallback job lookup for workers whose job is missing from B2BInstanceManager.JobList.
        /// The static lock lets only one thread at a time call FindTorrelioJobByCode.
        /// </summary>
        private JalvaTec.eForms.VO.Job.TorrelioJobVO GetJobById(int jobId)
        {
            lock (_locker)
            {
                return _jobService.FindTorrelioJobByCode(jobId);
            }
        }

        /// <summary>
        /// Makes one pass over the pending print-block alert processes of this server's jobs. It
        /// uses the same mark-and-queue pattern as Process but has no loop or sleep of its own, so
        /// the caller sets how often alerts are polled.
        /// </summary>
        public void ProcessAlerts()
        {
            try
            {
                if (AllowProcess(_sendPool))
                {
                    /* Carrega a lista de documentos para envio: */
                    Queue<NewProcessVO> pending = _processService.GetPendingB2BAlertProcess(_jobList.Select(x => x.id).ToList());

                    _log.DebugFormat("Foram encontrados {0} processos pendentes de Alertas B2B para o servidor '{1}'", pending.Count, EmailServer.Name);

                    /* Processa cada item da fila: */
                    while (pending.Any())
                    {
                        NewProcessVO process = pending.Dequeue();

                        // Marked InProcessing on the calling thread before queueing, as in
                        // Process.
                        _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.InProcessing);

                        _sendPool.QueueWorkItem(delegate ()
                        {
                            try
                            {
                                _log.Debug("Buscando Job para processamento...");
                                JalvaTec.eForms.VO.Job.TorrelioJobVO job = B2BInstanceManager.JobList.FirstOrDefault(x => x.id == process.JobID)
                                                                       ?? GetJobById(process.JobID);
                                _log.DebugFormat("Job localizado: " + job.jobName + ".");
                                _log.DebugFormat("Criando e-mail de alerta do tipo {0} para o processo {1}", process.ProcessorType.GetDescription(), process.ProcessID);
                                // Only the two FSDA print-block alert types are dispatched. Other
                                // types leave the process InProcessing.
                                switch (process.ProcessorType)
                                {
                                    case ProcessorEnum.FSDAPrintBlockAlert:
                                        ProcessFSDAPrintBlockAlert(process, job);
                                        break;
                                    case ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert:
                                        ProcessFSDAPrintBlockComunicationOnlineAlert(process, job);
                                        break;
                                }

                            }
                            catch (Exception ex)
                            {
                                // A failed alert is recorded like a failed B2B process: a
                                // NotForward error message and an Error status.
                                _log.ErrorFormat("Erro processando B2B de alerta para o processo {0} - Detalhes: {1}", process.ProcessID, ex.FormatExceptionMsg());
                                MessagesManager.InsertLogMessage(process.ProcessID, process.LogDocId, Messages.NotForward, StatusMessages.Erro);
                                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro na execução do B2B Service. Detalhes: {0}", ex.FormatExceptionMsg());
            }

        }

        /// <summary>
        /// Cria o envio do e-mail com o boleto com destino ao Faturamento e processa o envio a NFe ao Recebimento
        /// </summary>
        private void ProcessB2BTicket(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Collects the NFeSend process of every document the boleto refers to. Send results
            // are logged against each of those processes rather than against the boleto process.
            List<NewProcessVO> processNFeList = new List<NewProcessVO>();

            // The cast requires an NFe job. Any other job type throws InvalidCastException, which
            // the worker catch turns into an Error status.
            var nfeJob = (TorrelioNfeJobVO)job;
            // The process Document holds the boletos. Its Keys are used below as document keys for
            // looking up NFeSend processes.
            var boletos = process.Document.Deserialize<B2BBoletos>();
            var boletoEmail = new B2BBoletoEmail();
            // Recipients come from the value of every B2B element in ExtraDoc, one string per
            // element, in document order. ExtraDoc must parse as XML, or the worker marks the
            // process as Error.
            boletoEmail.DestEmails = XDocument.Parse(process.ExtraDoc)
                                              .FindElements("B2B")
                                              .Select(x => x.ValueOrDefault())
                                              .ToList();
            // The data for the single combined boleto PDF is built from the same Document and the
            // NFe job.
            boletoEmail.XmlDataBoleto = HelperXml.GenerateXmlDataFromBoleto(process.Document, nfeJob, _log);

            foreach (var key in boletos.Keys)
            {
                // Each key is resolved to its NFeSend process. The XML, authorization XML and
                // ExtraDoc of that process feed the attachments for that NFe.
                var processNFe = _processService.GetProcess(key, ProcessorEnum.NFeSend);
                processNFeList.Add(processNFe);

                var docNFeSend = new B2BBoletoNFeSend();
                docNFeSend.DocumentKey = processNFe.DocumentKey;
                // The attached XML merges the NFe Document with its AutXml through GetXmlB2B,
                // honouring the job's SimplifiedHeader option.
                docNFeSend.ProcXml = B2BHelper.GetXmlB2B(processNFe.Document, processNFe.AutXml, nfeJob.SimplifiedHeader);

                // PDF data for each NFe is prepared only when the job sends PDFs with XML.
                // Otherwise XmlData stays unset, and the attachment builders add only the XML for
                // that NFe.
                if (nfeJob.SendPDFWithXML)
                {
                    // Boleto content is cut from the NFe's ExtraDoc before its PDF data is
                    // generated. With SendOtherDocumentsWithPDF off, this passes an empty string
                    // instead.
                    var extraDoc = GetExtraDocForB2BBoleto(nfeJob, processNFe.ExtraDoc);
                    var xmlData = B2BHelper.GenerateNFeXmlData(nfeJob, processNFe, extraDoc);
                    docNFeSend.XmlData = xmlData;
                }

                boletoEmail.DocumentsNFe.Add(docNFeSend);
            }

            // The job's own B2B account is used when set; otherwise B2BHelper looks one up by job
            // id. A null result makes ProcessB2BBoletoEmail return without sending.
            var emailAccount = nfeJob.B2BEmailAccount ?? B2BHelper.GetB2BEmailAccount(nfeJob.id);

            ProcessB2BBoletoEmail(process.ProcessID, processNFeList, boletoEmail, emailAccount, nfeJob);
        }

        /// <summary>
        /// Cria o envio do e-mail com o boleto com destino ao Faturamento
        /// </summary>
        private void ProcessB2BBoletoEmail(long processId, List<NewProcessVO> processNFeList, B2BBoletoEmail boletoEmail, EmailAccountVO emailAccount, TorrelioNfeJobVO job)
        {
            // With no account the method returns at once. It sends nothing and leaves the process
            // in the status set by the caller, InProcessing when it came from Process.
            if (emailAccount == null) return;

            // There are three outcomes. No recipients gives Processed without sending, a list that
            // fails validation gives Error, and a valid list is sent.
            if (boletoEmail.DestEmails.Any())
            {
                string destEMails = string.Join(",", boletoEmail.DestEmails);
                string _validemail = B2BHelper.CheckFieldMailAddress(destEMails);

                if (!string.IsNullOrWhiteSpace(_validemail))
                {
                    List<string> emails = new List<string>();
                    List<string> strEmails = _validemail.Split(System.Convert.ToChar(",")).ToList<string>();

                    // The first address is the SMTP To address. The others become CC entries or
                    // separate sends, depending on SendB2BOneToOne.
                    string firstEmail = strEmails[0].ToString();
                    string sendingEmail = string.Empty;
                    string toCCEmail = string.Empty;
                    string mailBcc = string.Empty;
                    // This flag alone decides the final status. On SMTP it reflects the last
                    // attempt for the last recipient reached.
                    bool sentSuccessfully = false;

                    try
                    {
                        // The transport is chosen in this order: a Graph account wins, Gmail OAuth
                        // is checked next, and plain SMTP is the fallback.
                        if (emailAccount.IsGraphApiClient)
                        {
                            // Must run before SendGraphApiEmail, because it sets the _graphClient
                            // field that the send uses.
                            GetGraphApiClient(emailAccount);
                            Message message = new Message();
                            message.Attachments = GetGraphApiBoletoAttachments(boletoEmail, job);
                            message = GetGraphApiBodyBoletoBodySubject(message, emailAccount, job, boletoEmail);
                            message = GetGraphApiRecipients(message, job, strEmails);
                            // A Graph failure is logged only at debug level and leaves
                            // sentSuccessfully false. The process ends as Error without the
                            // per-NFe error messages that the SMTP path writes.
                            try
                            {
                                sentSuccessfully = SendGraphApiEmail(emailAccount, message);
                            }
                            catch (Exception ex)
                            {
                                _log.Debug($"Erro ao tentar enviar e-mail via Graph API, mensagem: {ex.Message}. Detalhes: {ex}");
                            }
                        }
                        else if (emailAccount.Server.Protocol == Protocol.GmailOAuth)
                        {
                            // The Gmail account is built from the stored e-mail, credentials and
                            // token. Errors from building or sending the message propagate to the
                            // outer catch.
                            GmailAccount gmailAccount = new GmailAccount
                            {
                                Email = emailAccount.Email,
                                Credentials = emailAccount.GmailCredentials,
                                Token = emailAccount.GmailToken,
                            };

                            var gmailService = new TorrelioGmailService(gmailAccount, _log);

                            var message = CreateMessageBoletoGmail(boletoEmail, emailAccount, job, strEmails);

                            gmailService.SendEmail(message);

                            // Reached only when SendEmail did not throw. No per-NFe success
                            // message is written on the Gmail path.
                            sentSuccessfully = true;
                        }
                        else
                        {
                            // The client and the message are disposed by their using blocks. Their
                            // attachments are disposed explicitly after the recipient loop.
                            using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(emailAccount.Server.Address, emailAccount.Server.Port))
                            {
                                MailAddress from = new MailAddress(emailAccount.Email, emailAccount.DisplayName);
                                MailAddress to = new MailAddress(firstEmail);

                                using (MailMessage message = new MailMessage(from, to))
                                {
                                    // When not one-to-one, one message goes to the first address
                                    // with the rest on CC; for example, a, b and c give To a and
                                    // CC "b, c". When one-to-one, every address gets its own
                                    // message with no CC.
                                    if (!job.SendB2BOneToOne)
                                    {
                                        emails.Add(firstEmail);

                                        if (strEmails.Count > 1)
                                        {
                                            toCCEmail = string.Join(", ", strEmails.Skip(1));
                                            message.CC.Add(toCCEmail);
                                        }

                                    }
                                    else
                                    {
                                        emails.AddRange(strEmails);
                                    }

                                    // Attachments are added once and reused for every recipient in
                                    // the loop below.
                                    AddAttachments(message, boletoEmail, job);

                                    // The subject and body come from the first template found
                                    // among the job's ticket template, the job's B2B template, the
                                    // account template and the server default.
                                    BodySubjectVO bodySubject = GetB2BBoletoBodySubject(job, emailAccount);

                                    FormatBodySubjectB2BBoleto(message, bodySubject, boletoEmail);

                                    // Credentials are user, password and domain from the account.
                                    // SSL follows the server setting.
                                    client.Credentials = new NetworkCredential(emailAccount.User, emailAccount.Password, emailAccount.Domain);
                                    client.EnableSsl = emailAccount.Server.EnableSsl;

                                    // Set to true by a failed attempt and reset to false by a
                                    // success. It is checked after each recipient and stops the
                                    // remaining ones.
                                    bool anErroOccoured = false;

                                    foreach (string email in emails)
                                    {
                                        sendingEmail = email;
                                        // To is reset for each recipient. In one-to-one mode every
                                        // message carries exactly one To address; otherwise emails
                                        // holds only the first address, so the loop runs once.
                                        message.To.Clear();
                                        message.To.Add(email);

                                        sentSuccessfully = false;
                                        int currentTimeSend = 1;

                                        // Up to three attempts per recipient: currentTimeSend goes
                                        // 1, 2, 3, and the loop stops on the first success or
                                        // after the third try.
                                        while (!sentSuccessfully && currentTimeSend <= 3)
                                        {
                                            var attachmentNames = string.Join(", ", message.Attachments.ToList().Select(x => x.Name));
                                            _log.Debug($"Enviando e-mail de B2B de boleto do processo {processId}, para o(s) endereço(s): {FillDestEmail(email, toCCEmail, ", ")} - Arquivos anexados {attachmentNames}");
                                            Exception ex;
                                            // TrySend reports failure through its return value and
                                            // returns the exception through the out parameter, so
                                            // a plain send failure does not reach the outer catch.
                                            sentSuccessfully = B2BHelper.TrySend(client, message, out ex);
                                            currentTimeSend++;


                                            var destEmail = FillDestEmail(email, toCCEmail, "; ");

                                            if (!sentSuccessfully)
                                            {
                                                // A ThreadAbortException is not reported as a send
                                                // error and does not set anErroOccoured.
                                                if (!(ex is ThreadAbortException))
                                                {
                                                    var error = $"Erro ao enviar o(s) documento(s) por email para o(s) endereço(s): {destEmail}";
                                                    foreach (var processNFe in processNFeList)
                                                    {
                                                        // The error message is written for every NFe process
                                                        // covered by this boleto, not for the boleto
                                                        // process.
                                                        MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, JalvaTec.eFormsMessages.MessageFactoryType.T005, JalvaTec.eFormsMessages.StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.NotSend, error, JalvaTec.eFormsMessages.MessageType.Geral);
                                                    }
                                                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                                                    _log.ErrorFormat("Erro solicitando envio de e-mail B2B de boleto para o processo {0} - Detalhes: {1}", processId, ex.FormatExceptionMsg());
                                                    // May block this pool thread for minutes when the
                                                    // error matches a configured or built-in failure
                                                    // text.
                                                    HandleControlledException(ex);
                                                    anErroOccoured = true;
                                                }
                                            }
                                            else
                                            {
                                                _log.DebugFormat("E-mail B2B enviado com sucesso para o processo: {0}", processId);
                                                var success = $"B2B enviado para o e-mail: {destEmail}";
                                                foreach (var processNFe in processNFeList)
                                                {
                                                    MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, JalvaTec.eFormsMessages.MessageFactoryType.T005, JalvaTec.eFormsMessages.StatusMessages.Normal, (int)JalvaTec.eFormsMessages.Messages.HasSent, success, JalvaTec.eFormsMessages.MessageType.Geral);
                                                }
                                                anErroOccoured = false;
                                            }
                                            // The configured pause, given in seconds, follows
                                            // every attempt, including a successful one; for
                                            // example, a setting of 5 sleeps 5000 ms.
                                            Thread.Sleep(emailAccount.Server.ConfigXml.IntervalBetweenEmailSend * 1000);
                                        }

                                        // If the last attempt for this recipient failed, the
                                        // remaining recipients are not tried.
                                        if (anErroOccoured)
                                        {
                                            break;
                                        }
                                    }

                                    // Releases the streams behind the XML and PDF attachments once
                                    // all recipients are done.
                                    message.Attachments.Dispose();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions raised outside TrySend end up here, such as a malformed
                        // address in MailAddress, attachment or PDF creation, or Gmail and Graph
                        // setup. sendingEmail names the recipient in progress and is empty if the
                        // loop was never reached.
                        _log.ErrorFormat("Erro enviando e-mail de boleto para o processo {0} Detalhes: {1}", processId, ex.Message);
                        if (!(ex is ThreadAbortException))
                        {
                            var error = $"Erro ao enviar B2B para o(s) e-mail(s): {FillDestEmail(sendingEmail, toCCEmail, "; ")}";
                            foreach (var processNFe in processNFeList)
                            {
                                MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, JalvaTec.eFormsMessages.MessageFactoryType.T005, JalvaTec.eFormsMessages.StatusMessages.Erro, (int)JalvaTec.eFormsMessages.Messages.NotSend, error, JalvaTec.eFormsMessages.MessageType.Geral);
                            }
                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                        }
                    }

                    _log.DebugFormat("Finalizando o processo {0} com {1} no banco de dados.", processId, sentSuccessfully ? "sucesso" : "erro");
                    // The status follows sentSuccessfully for all three transports.
                    _processService.SetProcessStatus(processId, sentSuccessfully ? NewProcessStatus.Processed : NewProcessStatus.Error);
                }
                else
                {
                    // For an invalid list, a warning goes through uUtil.WriteWarningOnEventViewer
                    // and InvalidEmail is logged for every NFe process. Then the boleto process is
                    // set to Error.
                    uUtil.WriteWarningOnEventViewer("E-mail para B2B inválido: " + destEMails, "JalvaTec eForms B2B Service");
                    foreach (var processNFe in processNFeList)
                    {
                        MessagesManager.InsertLogMessage(processNFe.ProcessID, processNFe.LogDocId, Messages.InvalidEmail, StatusMessages.Erro);
                    }
                    _log.DebugFormat("Finalizando o processo {0} com erro na base devido ao e-mail inválido {1}", processId, destEMails);
                    _processService.SetProcessStatus(processId, NewProcessStatus.Error);
                }
            }
            else
            {
                // An empty recipient list counts as done, not as an error.
                _log.DebugFormat("Finalizando o processo {0} na base, pois email de destinatário não foi informado.", processId);
                _processService.SetProcessStatus(processId, NewProcessStatus.Processed);
            }
        }

        /// <summary>
        /// Template fallback for boleto e-mails: the job's ticket template, then the job's B2B
        /// template, then the account template, then the server default. The result may still be
        /// null, and the formatters then use a fixed default subject. The same fallback serves the
        /// SMTP, Gmail and Graph boleto paths.
        /// </summary>
        private BodySubjectVO GetB2BBoletoBodySubject(TorrelioNfeJobVO job, EmailAccountVO emailAccount)
        {
            var bodySubject = _emailService.FindBodySubjectById(job.B2BTicketBodySubjectId);
            if (bodySubject == null) bodySubject = _emailService.FindBodySubjectById(job.B2BBodySubjectId);
            if (bodySubject == null) bodySubject = emailAccount.BodySubject;
            if (bodySubject == null) bodySubject = emailAccount.Server.DefaultB2BEmailBodySubject;
            return bodySubject;
        }

        /// <summary>
        /// A blank template subject is replaced by a fixed default before placeholders are filled.
        /// Placeholders in the subject and body are filled from the ProcXml of every NFe in the
        /// e-mail. The body becomes HTML only when it contains both an opening and a closing html
        /// tag, compared ignoring case.
        /// </summary>
        private void FormatBodySubjectB2BBoleto(MailMessage message, BodySubjectVO bodySubject, B2BBoletoEmail boletoEmail)
        {
            if (bodySubject != null)
            {
                message.Subject = string.IsNullOrWhiteSpace(bodySubject.Subject)
                                  ? "JalvaTec Boleto - B2B"
                                  : bodySubject.Subject;

                message.Body = bodySubject.Body;

                message.Subject = B2BHelper.ReplaceDynamicDataForB2BBoleto(message.Subject, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());
                message.Body = B2BHelper.ReplaceDynamicDataForB2BBoleto(message.Body, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());
            }
            else
            {
                message.Subject = "JalvaTec Boleto - B2B";
            }
            message.BodyEncoding = null;
            if (message.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                && message.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                message.IsBodyHtml = true;
        }

        /// <summary>
        /// For each NFe this attaches its ProcXml as XML and, when PDF data exists, a PDF, followed
        /// by one combined boleto PDF at the end. With ExportFileFormat set, the job's custom file
        /// name is used, and with exactly one NFe the boleto PDF also gets a custom name. Otherwise
        /// the XML name comes from the infNFe Id attribute, and the boleto PDF is Boletos.pdf.
        /// </summary>
        private void AddAttachments(MailMessage message, B2BBoletoEmail boletoEmail, TorrelioNfeJobVO job)
        {
            string ticketFileName = "Boletos.pdf";
            foreach (var nfe in boletoEmail.DocumentsNFe)
            {
                XmlManipulation xmlManipulation = new XmlManipulation();

                string fileName = string.Empty;
                if (job.ExportFileFormat != null)
                {
                    fileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2B, nfe.ProcXml, null, job.ExportFileFormat);
                    if (boletoEmail.DocumentsNFe.Count == 1)
                        ticketFileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2BTicket, nfe.ProcXml, null, job.ExportFileFormat) + ".pdf";
                }
                else
                {
                    fileName = xmlManipulation.TagSeekAttribute(nfe.ProcXml, "infNFe", "Id") + "_procNFe.xml";
                }

                // The stream is not disposed here. It lives until the caller disposes
                // message.Attachments after sending.
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(nfe.ProcXml));
                message.Attachments.Add(new System.Net.Mail.Attachment(stream, fileName + ".xml"));

                if (!string.IsNullOrWhiteSpace(nfe.XmlData))
                {
                    var fileAttachment = B2BHelper.CreatePDFFileForB2BBoleto(nfe.DocumentKey, nfe.XmlData, job);
                    string pdfName = fileName + ".pdf";

                    // Without the short-name option, the PDF is named with a 64-bit number made
                    // from the first eight bytes of a new GUID, then an underscore and the
                    // document key. That number can be negative, so names like "-123_KEY.pdf"
                    // occur.
                    if (!job.SendPdfB2bShortName)
                    {
                        pdfName = string.Format("{0}_{1}.pdf", BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0), nfe.DocumentKey);
                    }

                    // A null PDF from CreatePDFFileForB2BBoleto is skipped without any error.
                    if (fileAttachment != null)
                        message.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(fileAttachment), pdfName));
                }
            }

            // The combined boleto PDF is rendered once for the whole e-mail from XmlDataBoleto and
            // attached last, under ticketFileName.
            var fileBoleto = B2BHelper.CreatePDFFileForB2BBoleto("00000000000000000000000000000000000", boletoEmail.XmlDataBoleto, job);
            if (fileBoleto != null)
                message.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(fileBoleto), ticketFileName));
        }

        /// <summary>
        /// Returns the NFe's ExtraDoc as compacted XML text with its boleto content cut out, or an
        /// empty string when the job does not send other documents with the PDF. The removal is
        /// textual: every boleto element, and every documento element whose tipo attribute is
        /// boleto, is serialized and its text replaced with nothing. For example, a root with a
        /// documento of tipo boleto and one of tipo nf keeps only the second documento.
        /// </summary>
        private string GetExtraDocForB2BBoleto(TorrelioNfeJobVO job, string extraDoc)
        {
            string extraDocWithoutBoleto = string.Empty;
            if (job.SendOtherDocumentsWithPDF)
            {
                XDocument extraDocXml = XDocument.Parse(extraDoc);
                // The whole document and each removed element both pass through
                // RemoveSpaceAndTabulationFromXml, so their text forms match for the Replace calls
                // below.
                extraDocWithoutBoleto = extraDocXml.ToString().RemoveSpaceAndTabulationFromXml();

                var boletos = extraDocXml.FindElements("boleto");
                if (boletos.Any())
                {
                    foreach (var boleto in boletos)
                    {
                        var boletoString = boleto.ToString().RemoveSpaceAndTabulationFromXml();
                        extraDocWithoutBoleto = extraDocWithoutBoleto.Replace(boletoString, "");
                    }
                }

                var documents = extraDocXml.FindElements("documento");
                if (documents.Any())
                {
                    foreach (var document in documents)
                    {
                        var type = document.FindAttribute("tipo").ValueOrDefault();
                        if (type == "boleto")
                        {
                            var documentString = document.ToString().RemoveSpaceAndTabulationFromXml();
                            extraDocWithoutBoleto = extraDocWithoutBoleto.Replace(documentString, "");
                        }
                    }
                }
            }

            return extraDocWithoutBoleto;
        }


        /// <summary>
        /// Implementação do envio de emails do NFe
        /// </summary>
        private void ProcessB2B(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // ExtraDoc must be valid XML; otherwise Parse throws and the worker marks the process
            // as Error.
            var dadosAdicXml = XDocument.Parse(process.ExtraDoc);
            // Each group becomes one e-mail: B2B elements grouped by their FileType, or the whole
            // additional data as one group with an empty key.
            var b2bGroupElements = GetAdditionalDataGroupXml(dadosAdicXml);
            // fileId numbers the groups from 1 and is passed to CreateNewAdditionalDataXml along
            // with each group.
            int fileId = 1;

            foreach (var group in b2bGroupElements)
            {
                var b2bData = new B2BDataVO()
                {
                    XML = process.Document,
                    RetXML = process.AutXml,
                    AdditionalDataXML = B2BHelper.CreateNewAdditionalDataXml(group, fileId, dadosAdicXml),
                    Job = job,
                    DocumentKey = process.DocumentKey,
                    ProcessId = process.ProcessID,
                    LogDocId = process.LogDocId,
                    FileType = group.Key
                };

                // This cast requires a TORRELIOEletronicJobVO, and other job kinds throw here. The
                // XML that is sent merges Document with AutXml, honouring SimplifiedHeader.
                b2bData.ProcXML = B2BHelper.GetXmlB2B(b2bData.XML, b2bData.RetXML, ((TORRELIOEletronicJobVO)b2bData.Job).SimplifiedHeader);

                // The job's B2B account is used if set; otherwise one is looked up by job id. A
                // null account makes Send return without sending or setting a status.
                b2bData.EmailAccount = ((TORRELIOEletronicJobVO)b2bData.Job).B2BEmailAccount ?? B2BHelper.GetB2BEmailAccount(b2bData.Job.id);

                // && binds tighter than ||, so there are two separate alternatives: FileType "1"
                // or "2", or an empty FileType on a job that sends PDF with XML. For example,
                // FileType "2" prepares PDF data, while FileType "0", or an empty FileType with
                // SendPDFWithXML off, does not.
                if (!string.IsNullOrEmpty(b2bData.FileType) && JalvaTec.Util.Extension.IsIn(b2bData.FileType, "1", "2") ||
                    string.IsNullOrEmpty(b2bData.FileType) && ((TORRELIOEletronicJobVO)job).SendPDFWithXML)
                {
                    B2BHelper.GenerateXmlDataForB2B(process, b2bData);
                }

                // Send sets the process status for each group, so with several groups the outcome
                // of the last group is the status that remains.
                Send(b2bData);

                fileId++;
            }
        }

        /// <summary>
        /// Implementação do envio de emails do evento do NFe / CTe
        /// </summary>
        private void ProcessB2BEvent(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Uses the same grouping as ProcessB2B, but the XML sent is the event's proc XML from
            // GetEventProcXml, and ProcXML is the same text.
            var dadosAdicXml = XDocument.Parse(process.ExtraDoc);
            var b2bGroupElements = GetAdditionalDataGroupXml(dadosAdicXml);

            // The output connection is resolved once and reused for every group.
            var outputConnection = GetOutputConnection(process, job);

            int fileId = 1;
            foreach (var group in b2bGroupElements)
            {
                var b2bData = new B2BDataVO();
                b2bData.Job = job;
                b2bData.XML = B2BHelper.GetEventProcXml(process, job, outputConnection);
                b2bData.AdditionalDataXML = B2BHelper.CreateNewAdditionalDataXml(group, fileId, dadosAdicXml);
                b2bData.DocumentKey = process.DocumentKey;
                b2bData.ProcessId = process.ProcessID;
                b2bData.LogDocId = process.LogDocId;
                b2bData.IsEvent = true;
                b2bData.FileType = group.Key;
                b2bData.ProcXML = b2bData.XML;
                // True if the log document has either cancelled status. It is passed on as the
                // cancelled flag for PDF generation.
                b2bData.HasCancelledStatus = _logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.CancelledOutOfDate);

                // Only electronic and entry jobs get an account here. For any other job type
                // EmailAccount stays null, and Send returns without sending or setting a status.
                if (b2bData.Job is TORRELIOEletronicJobVO)
                    b2bData.EmailAccount = ((TORRELIOEletronicJobVO)b2bData.Job).B2BEmailAccount ?? B2BHelper.GetB2BEmailAccount(b2bData.Job.id);
                else if (b2bData.Job is TorrelioEntryJobVO)
                    b2bData.EmailAccount = ((TorrelioEntryJobVO)b2bData.Job).B2BEmailAccount ?? B2BHelper.GetB2BEmailAccount(b2bData.Job.id);

                // The closed status is checked only for MDFe jobs; every other job gets false.
                b2bData.HasClosedStatus = job is TorrelioMDFeJobVO ? _logDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Closed) : false;

                B2BHelper.GenerateXmlDataForB2BEvent(process, b2bData);

                // The B2B file name is computed before sending and passed with the process and job
                // to GetEventExtraDocs.
                string fileName = B2BHelper.GetFileName(b2bData);
                b2bData.B2bExtraDocs = B2BHelper.GetEventExtraDocs(process, job, fileName);

                Send(b2bData);

                fileId++;
            }
        }

        /// <summary>
        /// Método utilizado para o envio da notificação quando configurado
        /// </summary>
        /// <param name="process"></param>
        /// <param name="job"></param>
        private void ProcessEmailEventNotify(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Builds a notification for a received event. ExtraDoc is used as-is with no FileType
            // grouping, and the event document supplies the event type and the sequence number.
            var b2bData = new B2BDataVO();
            b2bData.Job = job;
            b2bData.AdditionalDataXML = process.ExtraDoc;
            b2bData.DocumentKey = process.DocumentKey;
            b2bData.ProcessId = process.ProcessID;
            b2bData.LogDocId = process.LogDocId;
            b2bData.IsEvent = true;

            var eventDocXml = XDocument.Parse(process.Document);

            // Only two codes get a label: 110110 gets the correction-letter label and 110111 the
            // cancellation label. Any other code leaves EventType unset. This label is what
            // SendEntryEventNotify matches against the configured notification rules.
            var eventType = eventDocXml.FindElement("tpEvento").ValueOrDefault();
            switch (eventType)
            {
                case "110110": b2bData.EventType = "Carta de Correção"; break;
                case "110111": b2bData.EventType = "Cancelamento"; break;
            }

            b2bData.SeqEvento = eventDocXml.FindElement("nSeqEvento").ValueOrDefault();

            // SendEntryEventNotify picks the account, recipients and template from the entry job's
            // configuration, not from ExtraDoc.
            SendEntryEventNotify(b2bData);
        }

        /// <summary>
        /// Método utilizado para o envio da mensagem de impressão bloqueada para o serviço online
        /// utilizado apenas para a contingência FSDA
        /// </summary>
        /// <param name="process"></param>
        /// <param name="job"></param>
        private void ProcessFSDAPrintBlockComunicationOnlineAlert(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Three checks each end the process as Error without sending: no print-block config,
            // an account id below 1, and an id that finds no account.
            var config = _configService.GetConfig<ConfigPrintBlockVO>(ParametersType.ParametersBlockPrint);

            if (config == null)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a não haver configuração de e-mails para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            if (config.EmailAccountId < 1)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a não haver configuração de conta de e-mails para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            var emailAccount = _emailService.FindEmailAccountById(config.EmailAccountId);
            if (emailAccount == null)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a conta de e-mails configurada não ter sido encontrada para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            // The state code comes from the NFe connection for NFe jobs and from the CTe
            // connection for any other job. The job's output connection must therefore be one of
            // these two types, or the cast throws and the worker marks the process as Error.
            var uf = job is TorrelioNfeJobVO ? ((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).uf : ((CteConnectionVO)job.TORRELIOLinkComponent.OutputConnection).uf;
            // The numeric uf is cast to NFeStatesEnum, and the enum member name appears in the
            // subject and body text.
            var ufDesc = (NFeStatesEnum)uf;

            var message = new System.Text.StringBuilder();
            message.AppendLine("Prezados(as)");
            message.AppendLine();
            message.Append("Informamos que o Job " + job.jobName + " (Sefaz " + ufDesc.ToString() + ") já encontra-se autorizando os documentos normalmente fora da contingência FSDA.");

            // The fetched account object gets a blank server default and a new BodySubject that
            // carries this alert's subject and body. SendMailPrintBlockAlert reads the text from
            // that BodySubject.
            emailAccount.Server.DefaultB2BEmailBodySubject = new BodySubjectVO();
            emailAccount.BodySubject = new BodySubjectVO();
            emailAccount.BodySubject.Subject = "Alerta de Retorno de comunicação para o Job " + job.jobName + " (Sefaz " + ufDesc.ToString() + ")";
            emailAccount.BodySubject.Body = message.ToString();

            B2BDataVO b2bData = new B2BDataVO();
            b2bData.Job = job;
            b2bData.DocumentKey = process.DocumentKey;
            b2bData.ProcessId = process.ProcessID;
            b2bData.LogDocId = process.LogDocId;
            // The receiver list from the config is used without validation.
            // SendMailPrintBlockAlert splits it on semicolons.
            b2bData.ValidEmail = config.EmailReceivers;
            b2bData.EmailAccount = emailAccount;

            // A successful send records ComunicationOnlineAlertSent as the job's alert status.
            SendMailPrintBlockAlert(b2bData, BlockPrintAlertStatusEnum.ComunicationOnlineAlertSent);
        }

        /// <summary>
        /// Método utilizado para o envio da mensagem de impressão bloqueada
        /// utilizado apenas para a contingência FSDA
        /// </summary>
        /// <param name="process"></param>
        /// <param name="job"></param>
        private void ProcessFSDAPrintBlockAlert(NewProcessVO process, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Uses the same checks and setup as the communication-online alert. Here the text
            // reports entry into FSDA contingency and includes the process StartDate as
            // day/month/year with a 24-hour time.
            var config = _configService.GetConfig<ConfigPrintBlockVO>(ParametersType.ParametersBlockPrint);

            if (config == null)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a não haver configuração de e-mails para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            if (config.EmailAccountId < 1)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a não haver configuração de conta de e-mails para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            var emailAccount = _emailService.FindEmailAccountById(config.EmailAccountId);
            if (emailAccount == null)
            {
                _log.DebugFormat("Finalizando o processo {0} com erro na base devido a conta de e-mails configurada não ter sido encontrada para os alertas de bloqueio de impressão", process.ProcessID);
                _processService.SetProcessStatus(process.ProcessID, NewProcessStatus.Error);
                return;
            }

            // Same state lookup as the communication-online alert: NFe connection for NFe jobs,
            // CTe connection otherwise.
            var uf = job is TorrelioNfeJobVO ? ((NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection).uf : ((CteConnectionVO)job.TORRELIOLinkComponent.OutputConnection).uf;
            var ufDesc = (NFeStatesEnum)uf;

            var message = new System.Text.StringBuilder();
            message.AppendLine("Prezados(as)");
            message.AppendLine();
            message.Append("Informamos que o Job " + job.jobName + " (Sefaz " + ufDesc.ToString() + ") encontra-se em contingência FSDA e a instabilidade para esta Sefaz " +
                "iniciou-se em " + process.StartDate.ToString("dd/MM/yyyy HH:mm:ss") + ", a contingência FSDA está ativa neste momento.");

            // As in the other alert, the fetched account carries this alert's text in a new
            // BodySubject, which SendMailPrintBlockAlert reads.
            emailAccount.Server.DefaultB2BEmailBodySubject = new BodySubjectVO();
            emailAccount.BodySubject = new BodySubjectVO();
            emailAccount.BodySubject.Subject = "Alerta de Entrada em Contingência FSDA para o Job " + job.jobName + " (Sefaz " + ufDesc.ToString() + ")";
            emailAccount.BodySubject.Body = message.ToString();

            B2BDataVO b2bData = new B2BDataVO();
            b2bData.Job = job;
            b2bData.DocumentKey = process.DocumentKey;
            b2bData.ProcessId = process.ProcessID;
            b2bData.LogDocId = process.LogDocId;
            b2bData.ValidEmail = config.EmailReceivers;
            b2bData.EmailAccount = emailAccount;

            // A successful send records PrintBlockAlertSent as the job's alert status.
            SendMailPrintBlockAlert(b2bData, BlockPrintAlertStatusEnum.PrintBlockAlertSent);
        }

        /// <summary>
        /// Groups the B2B elements found by FindElements by the value of their FileType attribute;
        /// for example, two elements with FileType 0 and one with FileType 1 give a group "0" of
        /// two and a group "1" of one. With no B2B elements it falls back to a single group keyed
        /// by the empty string. That group holds the document's root element, because
        /// XDocument.Elements returns only the root.
        /// </summary>
        private IEnumerable<IGrouping<string, XElement>> GetAdditionalDataGroupXml(XDocument dadosAdicXml)
        {
            var b2bGroupElements = dadosAdicXml.FindElements("B2B").GroupBy(x => x.Attribute("FileType").ValueOrDefault());
            if (!b2bGroupElements.Any())
            {
                b2bGroupElements = dadosAdicXml.Elements().GroupBy(x => string.Empty);
            }
            return b2bGroupElements;
        }

        /// <summary>
        /// Envia o E-mail do B2B para o destinatario
        /// </summary>
        private void Send(B2BDataVO b2bData)
        {
            // Extracts recipients from a B2B marker and calls SendMail once for each valid email=
            // part. A null account returns without sending or setting a status.
            if (b2bData.EmailAccount == null) return;

            string valueB2B = string.Empty;
            XmlManipulation xmlManipulation = new XmlManipulation();

            // Events, and documents with additional data, take addresses from AdditionalDataXML
            // through GetEmailsFromDadosAdic and wrap them in the B2B:\ marker. Otherwise the
            // infCpl text of the XML is used, and without a valid infCpl tag the method returns
            // with no status change.
            if (b2bData.IsEvent || !string.IsNullOrEmpty(b2bData.AdditionalDataXML))
            {
                string emailsFromAdicionais = B2BHelper.GetEmailsFromDadosAdic(b2bData.AdditionalDataXML);
                if (emailsFromAdicionais.Length > 0)
                    valueB2B = "B2B:\\email=" + emailsFromAdicionais + "/B2B";
            }
            else
            {
                if (HelperXml.TagIsValid(b2bData.XML, "infCpl"))
                    valueB2B = xmlManipulation.TagSeek(b2bData.XML, "infCpl");
                else return;
            }

            if (valueB2B.IndexOf("B2B:\\") != -1)
            {
                int positionB2B = valueB2B.IndexOf("B2B:\\");
                int incrementB2B = positionB2B == 0 ? 5 : 6;

                string B2B = valueB2B.Substring(positionB2B + incrementB2B, valueB2B.IndexOf("/B2B") - (positionB2B + incrementB2B));

                // Parts are separated by &. Only parts that start with email= after lowercasing
                // and removing hyphens are used, so both email= and e-mail= are accepted and other
                // keys are ignored.
                string[] arrDadosEmail = B2B.Split('&');
                foreach (string dadoEmail in arrDadosEmail)
                {
                    if (dadoEmail.ToLower().Replace("-", "").StartsWith("email="))
                    {
                        string emailsRecebidos = dadoEmail.ToLower().Replace("e-mail=", "").Replace("email=", "");
                        emailsRecebidos = emailsRecebidos.Replace(";", ",");

                        b2bData.ValidEmail = B2BHelper.CheckFieldMailAddress(emailsRecebidos);

                        if (!string.IsNullOrEmpty(b2bData.ValidEmail))
                        {
                            // Each valid email= part triggers its own SendMail, which sets the
                            // process status. Several parts mean several sends, and the status
                            // from the last one remains.
                            SendMail(b2bData);
                        }
                        else
                        {
                            // An invalid list is reported through a warning and an InvalidEmail
                            // log message, and the process ends as Error.
                            uUtil.WriteWarningOnEventViewer("E-mail para B2B inválido: " + emailsRecebidos, "JalvaTec eForms B2B Service");
                            MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.InvalidEmail, StatusMessages.Erro);
                            _log.DebugFormat("Finalizando o processo {0} com erro na base devido ao e-mail inválido {1}", b2bData.ProcessId, emailsRecebidos);
                            _processService.SetProcessStatus(b2bData.ProcessId, NewProcessStatus.Error);
                        }
                    }
                }
            }
            else
            {
                _log.DebugFormat("Finalizando o processo {0} na base, pois email de destinatário não foi informado.", b2bData.ProcessId);
                _processService.SetProcessStatus(b2bData.ProcessId, NewProcessStatus.Processed);
            }
        }

        /// <summary>
        /// Envia o E-mail do TEvento para o destinatario
        /// </summary>
        /// <param name="b2bData"></param>
        private void SendEntryEventNotify(B2BDataVO b2bData)
        {
            // The job must be a TorrelioEntryJobVO, or the cast throws. Its kind picks the NFe or
            // CTe entry configuration for the notification account id and rules; any other kind
            // keeps account id 0 and an empty rule list.
            var type = (JalvaTec.eForms.VO.Job.TorrelioJobType)((TorrelioEntryJobVO)b2bData.Job).kind;

            int accountId = 0;
            List<Notifications> notifications = new List<Notifications>();
            switch (type)
            {
                case JalvaTec.eForms.VO.Job.TorrelioJobType.EntryNFe:

                    accountId = ((TorrelioEntryNFeJobVO)b2bData.Job).XMLConfig.EventsNotificationsEmailAccountId;
                    notifications = ((TorrelioEntryNFeJobVO)b2bData.Job).XMLConfig.EventsNotifications.notifications;

                    break;
                case JalvaTec.eForms.VO.Job.TorrelioJobType.EntryCTe:

                    accountId = ((TorrelioEntryCTeJobVO)b2bData.Job).XMLConfig.EventsNotificationsEmailAccountId;
                    notifications = ((TorrelioEntryCTeJobVO)b2bData.Job).XMLConfig.EventsNotifications.notifications;

                    break;
                default:
                    break;
            }

            // If no account is found, the method returns without sending or changing the status.
            b2bData.EmailAccount = _emailService.FindEmailAccountById(accountId);

            if (b2bData.EmailAccount == null) return;

            string emailList = string.Empty;

            // Every rule whose EventType contains this event's label is checked, and the last
            // match wins: its Dest becomes the address list, and its template replaces the
            // account's BodySubject.
            foreach (var notification in notifications)
            {
                if (notification.EventType.Contains(b2bData.EventType))
                {
                    emailList = notification.Dest;
                    b2bData.EmailAccount.BodySubject = _emailService.FindBodySubjectById(notification.BodySubjectID);
                }
            }

            // When no rule matched, nothing is sent and the status is left unchanged.
            if (string.IsNullOrEmpty(emailList)) return;

            string emails = "B2B:\\email=" + emailList + "/B2B";
            if (emails.IndexOf("B2B:\\") != -1)
            {
                int positionB2B = emails.IndexOf("B2B:\\");
                int incrementB2B = positionB2B == 0 ? 5 : 6;

                string B2B = emails.Substring(positionB2B + incrementB2B, emails.IndexOf("/B2B") - (positionB2B + incrementB2B));

                string[] arrDadosEmail = B2B.Split('&');
                foreach (string dadoEmail in arrDadosEmail)
                {
                    if (dadoEmail.ToLower().Replace("-", "").StartsWith("email="))
                    {
                        string emailsRecebidos = dadoEmail.ToLower().Replace("e-mail", "").Replace("email=", "");
                        emailsRecebidos = emailsRecebidos.Replace(";", ",");

                        b2bData.ValidEmail = B2BHelper.CheckFieldMailAddress(emailsRecebidos);

                        if (!string.IsNullOrEmpty(b2bData.ValidEmail))
                        {
                            // Each valid part sends one notification and sets the process status
                            // in SendEntryEventNotifyMail.
                            SendEntryEventNotifyMail(b2bData);
                        }
                        else
                        {
                            uUtil.WriteWarningOnEventViewer("E-mail para B2B inválido: " + emailsRecebidos, "JalvaTec eForms B2B Service");
                            MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.InvalidEmail, StatusMessages.Erro);
                            _log.DebugFormat("Finalizando o processo {0} com erro na base devido ao e-mail inválido {1}", b2bData.ProcessId, emailsRecebidos);
                            _processService.SetProcessStatus(b2bData.ProcessId, NewProcessStatus.Error);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Envia o E-mail do B2B para o destinatario
        /// </summary>
        /// <param name="b2bData"></param>
        private void SendMail(B2BDataVO b2bData)
        {
            var emails = b2bData.ValidEmail.Split(',').Select(email => email.Trim()).ToList();
            List<string> recipients = new List<string>();

            string firstEmail = emails[0].ToString();
            string sendingEmail = string.Empty;
            string toCCEmail = string.Empty;
            // Holds the path of a PDF that CreatePDFFile writes to disk. The file is deleted after
            // the status update at the end of the method.
            string tempAttachment = string.Empty;
            bool sentSuccessfully = false;

            try
            {
                // The transport is chosen as in the boleto path: a Graph account first, then Gmail
                // OAuth, then SMTP.
                if (b2bData.EmailAccount.IsGraphApiClient)
                {
                    // Sets the _graphClient field that SendGraphApiEmail uses below.
                    GetGraphApiClient(b2bData.EmailAccount);
                    Message message = new Message();
                    message.Attachments = GetGraphApiAttachments(b2bData);
                    message = GetGraphApiBodySubject(message, b2bData);
                    message = GetGraphApiRecipients(message, b2bData.Job, emails);
                    // On Graph, success writes a HasSent message for each address in ValidEmail,
                    // and a thrown error writes NotSend and goes through
                    // uUtil.WriteExceptionOnEventViewer. A response other than 202 writes neither
                    // and leaves sentSuccessfully false, so the process ends as Error.
                    try
                    {
                        sentSuccessfully = SendGraphApiEmail(b2bData.EmailAccount, message);
                        if (sentSuccessfully)
                        {
                            _log.DebugFormat("E-mail B2B do documento {0} enviado com sucesso para o(s) endereço(s): {1}", b2bData.DocumentKey, b2bData.ValidEmail);
                            InsertLogMessageB2B(
                                b2bData.ValidEmail,
                                b2bData.ProcessId,
                                b2bData.LogDocId,
                                MessageFactoryType.T005,
                                StatusMessages.Normal,
                                Messages.HasSent,
                                b2bData.IsEvent,
                                "B2B enviado para o e-mail: ");
                        }
                    }
                    catch(Exception ex)
                    {
                        InsertLogMessageB2B(
                                b2bData.ValidEmail,
                                b2bData.ProcessId, b2bData.LogDocId,
                                MessageFactoryType.T005,
                                StatusMessages.Erro,
                                Messages.NotSend,
                                false,
                                "Erro ao enviar o(s) documento(s) por email para o(s) endereço(s): ");
                        uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                        _log.ErrorFormat("Erro solicitando envio de e-mail B2B via Graph API para o documento {0}, processo {1} - Detalhes: {2}", b2bData.DocumentKey, b2bData.ProcessId, ex);
                    }
                }
                else if (b2bData.EmailAccount.Server.Protocol == Protocol.GmailOAuth)
                {
                    // Gmail errors propagate to the outer catch, which writes NotSend for the
                    // address in progress.
                    GmailAccount gmailAccount = new GmailAccount()
                    {
                        Email = b2bData.EmailAccount.Email,
                        Credentials = b2bData.EmailAccount.GmailCredentials,
                        Token = b2bData.EmailAccount.GmailToken,
                    };

                    var gmailService = new TorrelioGmailService(gmailAccount, _log);
                    // CreateMessageGmail builds recipients, subject, body and attachments itself,
                    // so none of the SMTP setup below applies to Gmail.
                    var message = CreateMessageGmail(b2bData, emails);
                    gmailService.SendEmail(message);

                    sentSuccessfully = true;
                }
                else
                {
                    using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(b2bData.EmailAccount.Server.Address, b2bData.EmailAccount.Server.Port))
                    {
                        MailAddress from = new MailAddress(b2bData.EmailAccount.Email, b2bData.EmailAccount.DisplayName);
                        MailAddress to = new MailAddress(firstEmail);

                        using (MailMessage message = new MailMessage(from, to))
                        {
                            // Unless the job is an electronic job with SendB2BOneToOne, one
                            // message goes to the first address with the rest on CC. With
                            // one-to-one, every address gets its own message.
                            if (!((b2bData.Job is TORRELIOEletronicJobVO) && ((TORRELIOEletronicJobVO)b2bData.Job).SendB2BOneToOne))
                            {
                                recipients.Add(firstEmail);

                                if (emails.Count > 1)
                                {
                                    toCCEmail = string.Join(", ", emails.Skip(1));
                                    message.CC.Add(toCCEmail);

                                }
                            }
                            else
                            {
                                recipients.AddRange(emails);
                            }

                            string fileName = B2BHelper.GetFileName(b2bData);

                            // FileType "1" leaves out the XML and FileType "0" leaves out the PDF.
                            // Any other value, including an empty one, sends both.
                            if (b2bData.FileType != "1")
                            {
                                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(b2bData.ProcXML));
                                message.Attachments.Add(new System.Net.Mail.Attachment(stream, fileName));
                            }

                            if (b2bData.FileType != "0")
                            {
                                if (b2bData.SendPDF)
                                {
                                    // While CreatePDFFile returns a path that does not exist yet,
                                    // it is called again. An empty path means no PDF and ends the
                                    // loop at once.
                                    while (true)
                                    {
                                        tempAttachment = B2BHelper.CreatePDFFile(b2bData.DocumentKey, b2bData.XmlData, (TORRELIOEletronicJobVO)b2bData.Job, b2bData, forB2B: true, enableCancValue: b2bData.HasCancelledStatus, enableEncerrValue: b2bData.HasClosedStatus);

                                        if (!string.IsNullOrEmpty(tempAttachment))
                                        {
                                            if (!System.IO.File.Exists(tempAttachment))
                                            {
                                                continue;
                                            }

                                            uIO.IsOpen(tempAttachment);

                                            // The attachment reads from the file path, so the file
                                            // has to stay on disk until the message is disposed.
                                            // The deletion at the end of the method runs after the
                                            // using block has closed.
                                            message.Attachments.Add(new System.Net.Mail.Attachment(tempAttachment));
                                        }
                                        break;
                                    }
                                }
                            }

                            // Subject and body are layered: the server default first, then the
                            // account template, then the job template below. Each later layer
                            // overrides only when its subject is non-empty.
                            if (b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject != null
                                && !string.IsNullOrEmpty(b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject.Subject))
                            {
                                message.Subject = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject.Subject;
                                message.Body = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject.Body;
                            }

                            if (b2bData.EmailAccount.BodySubject != null && !string.IsNullOrEmpty(b2bData.EmailAccount.BodySubject.Subject))
                            {
                                message.Subject = b2bData.EmailAccount.BodySubject.Subject;
                                message.Body = b2bData.EmailAccount.BodySubject.Body;
                            }

                            // Cancellation test, the same rule as IsCancB2B: for events, tpEvento
                            // equal to 110111; for documents, XML containing procCancNFe or
                            // procCancCTe, ignoring case.
                            var isCanc = false;
                            if (b2bData.IsEvent)
                            {
                                var retEventoResultDoc = XDocument.Parse(b2bData.XML);
                                var tpEvento = retEventoResultDoc.FindElement("tpEvento").ValueOrDefault();

                                isCanc = !string.IsNullOrWhiteSpace(tpEvento) && tpEvento == "110111";
                            }

                            else if (b2bData.XML.IndexOf("procCancNFe", StringComparison.InvariantCultureIgnoreCase) > -1
                                 || b2bData.XML.IndexOf("procCancCTe", StringComparison.InvariantCultureIgnoreCase) > -1)
                            {
                                isCanc = true;
                            }

                            BodySubjectVO bodySubject = null;

                            // For NFe, CTe and MDFe jobs, the cancellation template is tried first
                            // when this is a cancellation and the job's id for it is above 0, then
                            // the job's B2B template. If neither has a subject and no earlier
                            // layer set one, a fixed subject for the document type is used.
                            if (b2bData.Job is TorrelioNfeJobVO)
                            {
                                if (isCanc && ((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                                {
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId);
                                }

                                if (bodySubject == null)
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BBodySubjectId);

                                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                                {
                                    message.Subject = bodySubject.Subject;
                                    message.Body = bodySubject.Body;
                                }
                                else if (string.IsNullOrEmpty(message.Subject))
                                    message.Subject = "JalvaTec NFe - B2B";
                            }
                            else if (b2bData.Job is TorrelioCteJobVO)
                            {
                                if (isCanc && ((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                                {
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId);
                                }

                                if (bodySubject == null)
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BBodySubjectId);

                                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                                {
                                    message.Subject = bodySubject.Subject;
                                    message.Body = bodySubject.Body;
                                }
                                else if (string.IsNullOrEmpty(message.Subject))
                                    message.Subject = "JalvaTec CTe - B2B";

                                // CTe jobs may also attach the event's extra documents, decoded
                                // from base64. A document that fails to decode or attach is only
                                // logged and skipped.
                                if (((TorrelioCteJobVO)b2bData.Job).SendDeliveryReceiptImageByB2B)
                                {
                                    if (b2bData.B2bExtraDocs != null)
                                    {
                                        b2bData.B2bExtraDocs.ForEach(x =>
                                        {
                                            try
                                            {
                                                var docsToAttach = new MemoryStream(Convert.FromBase64String(x.FileBase64));
                                                message.Attachments.Add(new System.Net.Mail.Attachment(docsToAttach, x.FileNameWithExtension));
                                            }
                                            catch (Exception ex)
                                            {
                                                _log.DebugFormat("Erro ao anexar o documento adicional " + x.FileNameWithExtension + ". Detalhes: " + ex.Message);
                                            }
                                        });
                                    }
                                }
                            }
                            else if (b2bData.Job is TorrelioMDFeJobVO)
                            {
                                if (isCanc && ((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                                {
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId);
                                }

                                if (bodySubject == null)
                                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BBodySubjectId);

                                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                                {
                                    message.Subject = bodySubject.Subject;
                                    message.Body = bodySubject.Body;
                                }
                                else if (string.IsNullOrEmpty(message.Subject))
                                    message.Subject = "JalvaTec MDFe - B2B";
                            }

                            // Placeholders are filled from ProcXML after every template layer has
                            // been applied, so a template from any layer gets them.
                            B2BHelper.ReplaceDynamicData(message, b2bData.ProcXML);
                            message.BodyEncoding = null;
                            // The message is HTML only when the body contains both <html> and
                            // </html>, ignoring case; otherwise it goes as plain text.
                            if (message.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                                && message.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                                message.IsBodyHtml = true;

                            // The same credentials and SSL setting are used for every recipient
                            // and attempt.
                            client.Credentials = new NetworkCredential(b2bData.EmailAccount.User, b2bData.EmailAccount.Password, b2bData.EmailAccount.Domain);
                            client.EnableSsl = b2bData.EmailAccount.Server.EnableSsl;

                            bool anErroOccoured = false;
                            // Nothing in this method sets anErroOccoured to true, so every
                            // recipient is tried regardless of earlier failures.
                            foreach (string email in recipients)
                            {
                                sendingEmail = email;
                                message.To.Clear();
                                message.To.Add(email);

                                sentSuccessfully = false;
                                int currentTimeSend = 1;
                                // Up to three attempts per recipient, with the counter running 1,
                                // 2, 3.
                                while (!sentSuccessfully && currentTimeSend <= 3)
                                {
                                    var attachmentNames = string.Join(", ", message.Attachments.ToList().Select(x => x.Name));
                                    _log.Debug($"Enviando e-mail de B2B do documento {b2bData.DocumentKey}, processo {b2bData.ProcessId}, para o(s) endereço(s): {FillDestEmail(email, toCCEmail, ", ")} - Arquivos anexados {attachmentNames}");
                                    Exception ex;
                                    sentSuccessfully = B2BHelper.TrySend(client, message, out ex);
                                    currentTimeSend++;

                                    List<string> destEmail = new List<string>();

                                    foreach (MailAddress mailAdress in message.CC) destEmail.Add(mailAdress.Address);
                                    foreach (MailAddress mailAdress in message.Bcc) destEmail.Add(mailAdress.Address);
                                    foreach (MailAddress mailAdress in message.To) destEmail.Add(mailAdress.Address);

                                    string messageAdress = String.Join(", ", destEmail.ToArray());
                                    if (destEmail.Count > 1)
                                    {
                                        var c = messageAdress[messageAdress.Length - 1];
                                        messageAdress = c == ',' ? messageAdress.Substring(0, messageAdress.LastIndexOf(",")) : messageAdress;
                                    }

                                    if (!sentSuccessfully)
                                    {
                                        if (!(ex is ThreadAbortException))
                                        {
                                            InsertLogMessageB2B(
                                                messageAdress,
                                                b2bData.ProcessId, b2bData.LogDocId,
                                                MessageFactoryType.T005, StatusMessages.Erro,
                                                Messages.NotSend,
                                                false,
                                                "Erro ao enviar o(s) documento(s) por email para o(s) endereço(s): ");
                                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                                            _log.ErrorFormat("Erro solicitando envio de e-mail B2B para o documento {0}, processo {1} - Detalhes: {2}", b2bData.DocumentKey, b2bData.ProcessId, ex.FormatExceptionMsg());

                                            // An error message containing ASCI sets the counter to
                                            // 4. That ends the retries for this recipient and
                                            // skips the wait below.
                                            if (ex.Message.Contains("ASCI"))
                                                currentTimeSend = 4;


                                            // After a third failure the counter is also 4, so no
                                            // wait is taken once no retry remains.
                                            if (currentTimeSend < 4)
                                                HandleControlledException(ex);
                                        }
                                    }
                                    else
                                    {
                                        _log.DebugFormat("E-mail B2B do documento {0} enviado com sucesso para o(s) endereço(s): {1}", b2bData.DocumentKey, messageAdress);
                                        InsertLogMessageB2B(
                                            messageAdress,
                                            b2bData.ProcessId,
                                            b2bData.LogDocId,
                                            MessageFactoryType.T005,
                                            StatusMessages.Normal,
                                            Messages.HasSent,
                                            b2bData.IsEvent,
                                            "B2B enviado para o e-mail: ");

                                        anErroOccoured = false;
                                    }
                                    // The configured pause, in seconds, follows every attempt,
                                    // including a successful one.
                                    Thread.Sleep(b2bData.EmailAccount.Server.ConfigXml.IntervalBetweenEmailSend * 1000);
                                }

                                if (anErroOccoured)
                                {
                                    break;
                                }
                            }
                            message.Attachments.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside TrySend, such as a malformed address in MailAddress,
                // PDF creation or Gmail errors. sentSuccessfully keeps whatever value it had when
                // the exception was thrown.
                _log.ErrorFormat("Erro enviando e-mail para o documento {0} processo {1} Detalhes: {2} Inner Exception {3}",
                    b2bData.DocumentKey,
                    b2bData.ProcessId,
                    ex.Message,
                    ex.InnerException?.Message
                );
                if (!(ex is ThreadAbortException))
                {
                    // The address text uses "; " so that InsertLogMessageB2B writes one message
                    // per address.
                    var _destEmail = FillDestEmail(sendingEmail, toCCEmail, "; ");

                    InsertLogMessageB2B(
                        _destEmail,
                        b2bData.ProcessId,
                        b2bData.LogDocId,
                        MessageFactoryType.T005,
                        StatusMessages.Erro,
                        Messages.NotSend,
                        false,
                        "Erro ao enviar B2B para o(s) e-mail(s): ");
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                }
            }

            _log.DebugFormat("Finalizando o processo {0} do documento {1} com {2} no banco de dados.", b2bData.ProcessId, b2bData.DocumentKey, sentSuccessfully ? "sucesso" : "erro");
            // The status is written after every transport and after the catch, so it is always set
            // once SendMail is reached.
            _processService.SetProcessStatus(b2bData.ProcessId, sentSuccessfully ? NewProcessStatus.Processed : NewProcessStatus.Error);

            if (!string.IsNullOrEmpty(tempAttachment))
            {
                // Deletion is retried every 500 ms until the file is gone, which blocks this pool
                // thread for as long as the file stays locked.
                while (System.IO.File.Exists(tempAttachment))
                {
                    try
                    {
                        System.IO.File.Delete(tempAttachment);
                    }
                    catch
                    {
                        Thread.Sleep(500);
                    }
                }
            }

            b2bData = null;
        }

        private void InsertLogMessageB2B(string adressMail, long processId, long logDocId, MessageFactoryType factoryType, StatusMessages status, Messages message, bool isEvent, string messageDesc)
        {
            string[] adressMails = adressMail.Split(';');

            foreach (string mail in adressMails)
            {
                if (isEvent)
                {
                    string eventMessage = string.Format("B2B de evento enviado para o e-mail: {0}", mail);

                    MessagesManager.InsertLogMessage(
                        processId,
                        logDocId,
                        factoryType,
                        status,
                        (int)message,
                        eventMessage,
                        JalvaTec.eFormsMessages.MessageType.Evento);
                }
                else
                {
                    string messageInsert = messageDesc + mail;

                    MessagesManager.InsertLogMessage(
                        processId,
                        logDocId,
                        factoryType,
                        status,
                        (int)message,
                        messageInsert,
                        JalvaTec.eFormsMessages.MessageType.Geral);
                }
            }
        }

        /// <summary>
        /// Envia o e-mail de alerta de bloqueio de impressão para os destinatários configurados
        /// </summary>
        /// <param name="b2bData"></param>
        /// <param name="kind"></param>
        private void SendMailPrintBlockAlert(B2BDataVO b2bData, BlockPrintAlertStatusEnum kind)
        {
            // Recipients are split on semicolons here, not on commas as in the other senders, and
            // each address gets its own message. Alerts are sent only through SMTP, with no Graph
            // or Gmail branch.
            List<string> emails = new List<string>();
            List<string> strEmails = b2bData.ValidEmail.Split(Convert.ToChar(";")).ToList<string>();

            // The first entry is only the initial To address, which the loop replaces for each
            // recipient.
            string firstEmail = strEmails[0].ToString();
            string sendingEmail = string.Empty;
            string toCCEmail = string.Empty;
            string mailBcc = string.Empty;
            bool sentSuccessfully = false;

            try
            {
                using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(b2bData.EmailAccount.Server.Address, b2bData.EmailAccount.Server.Port))
                {
                    MailAddress from = new MailAddress(b2bData.EmailAccount.Email, b2bData.EmailAccount.DisplayName);
                    MailAddress to = new MailAddress(firstEmail);

                    using (MailMessage message = new MailMessage(from, to))
                    {
                            emails.AddRange(strEmails);

                            // The caller must set BodySubject, as both FSDA handlers do. A null
                            // BodySubject throws, and the outer catch leaves sentSuccessfully
                            // false, so the process ends as Error.
                            message.Subject = b2bData.EmailAccount.BodySubject.Subject;
                            message.Body = b2bData.EmailAccount.BodySubject.Body;

                            BodySubjectVO bodySubject = b2bData.EmailAccount.BodySubject;

                            message.BodyEncoding = null;
                            if (message.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                                && message.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                                message.IsBodyHtml = true;

                            client.Credentials = new NetworkCredential(b2bData.EmailAccount.User, b2bData.EmailAccount.Password, b2bData.EmailAccount.Domain);
                            client.EnableSsl = b2bData.EmailAccount.Server.EnableSsl;

                            // Set to true when the last attempt for a recipient failed, which
                            // stops the remaining recipients.
                            bool anErroOccoured = false;
                            foreach (string email in emails)
                            {
                                sendingEmail = email;
                                message.To.Clear();
                                message.To.Add(email);

                                sentSuccessfully = false;
                                int currentTimeSend = 1;
                                // Up to three attempts per recipient, with the same counter as the
                                // other SMTP senders.
                                while (!sentSuccessfully && currentTimeSend <= 3)
                                {
                                    _log.Debug($"Enviando e-mail de B2B de alerta de bloqueio de impressão, processo {b2bData.ProcessId}, para o(s) endereço(s): {FillDestEmail(email, toCCEmail, ", ")}");
                                    Exception ex;
                                    sentSuccessfully = B2BHelper.TrySend(client, message, out ex);
                                    currentTimeSend++;


                                    var destEmail = FillDestEmail(email, toCCEmail, "; ");

                                    if (!sentSuccessfully)
                                    {
                                        if (!(ex is ThreadAbortException))
                                        {
                                            var error = $"Erro ao enviar o alerta de bloqueio de impressão por e-mail para o(s) endereço(s): {destEmail}";
                                            // Alert failures go only to
                                            // uUtil.WriteExceptionOnEventViewer and the service
                                            // log; no log message is written for the process on
                                            // this path.
                                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                                            _log.ErrorFormat("Erro solicitando envio de e-mail de alerta de bloqueio de impressão para o processo {0} - Detalhes: {1}", b2bData.ProcessId, ex.FormatExceptionMsg());
                                            HandleControlledException(ex);
                                            anErroOccoured = true;
                                        }
                                    }
                                    else
                                    {
                                        _log.Debug("E-mail de alerta de bloqueio de impressão enviado com sucesso");
                                        anErroOccoured = false;
                                    }
                                    // The configured pause follows every attempt, including a
                                    // successful one.
                                    Thread.Sleep(b2bData.EmailAccount.Server.ConfigXml.IntervalBetweenEmailSend * 1000);
                                }

                                if (anErroOccoured)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro enviando e-mail de alerta de bloqueio de impressão do processo {0} Detalhes: {1}", b2bData.ProcessId, ex.Message);
                if (!(ex is ThreadAbortException))
                {
                    var error = $"Erro ao enviar B2B de alerta de bloqueio de impressão para o(s) e-mail(s): {FillDestEmail(sendingEmail, toCCEmail, "; ")}";
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                }
            }

            _log.DebugFormat("Finalizando o processo {0} do documento {1} com {2} no banco de dados.", b2bData.ProcessId, b2bData.DocumentKey, sentSuccessfully ? "sucesso" : "erro");
            _processService.SetProcessStatus(b2bData.ProcessId, sentSuccessfully ? NewProcessStatus.Processed : NewProcessStatus.Error);
            // Only a successful send records the alert kind on the job through
            // UpdateBlockPrintJobAlertStatus.
            if (sentSuccessfully)
                _jobService.UpdateBlockPrintJobAlertStatus(b2bData.Job.id, kind);

            b2bData = null;
        }

        private string FillDestEmail(string adress, string toCCEmail, string separator)
        {
            return !string.IsNullOrWhiteSpace(toCCEmail)
                  ? string.Format("{0}{1}{2}", adress, separator, toCCEmail.Replace(", ", separator))
                  : string.Format("{0}", adress);
        }

        /// <summary>
        /// Envia o e-mail de notificação de recebimento de evento para os destinatários configurados
        /// </summary>
        /// <param name="b2bData"></param>
        private void SendEntryEventNotifyMail(B2BDataVO b2bData)
        {
            string sendingEmail = string.Empty;
            bool sentSuccessfully = false;
            // Splits ValidEmail on commas without trimming, unlike SendMail. All addresses go into
            // a single message.
            List<string> strEmails = b2bData.ValidEmail.Split(Convert.ToChar(",")).ToList<string>();

            string firstEmail = strEmails[0].ToString();

            // Graph errors are logged only at debug level and leave sentSuccessfully false. The
            // process then ends as Error with no log message for the process.
            if (b2bData.EmailAccount.IsGraphApiClient)
            {
                GetGraphApiClient(b2bData.EmailAccount);
                Message graphMessage = new Message();
                graphMessage = GetGraphApiNotifySubject(graphMessage, b2bData);
                graphMessage = GetGraphApiNotifyBody(graphMessage, b2bData);
                graphMessage = GetGraphApiRecipients(graphMessage, b2bData.Job, strEmails);
                try
                {
                    sentSuccessfully = SendGraphApiEmail(b2bData.EmailAccount, graphMessage);
                }
                catch (Exception ex)
                {
                    _log.Debug($"Erro ao tentar enviar e-mail de notificação entry via Graph API, mensagem: {ex.Message}. \n Detalhes: {ex}");
                }
            }
            else
            {
                try
                {
                    System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(b2bData.EmailAccount.Server.Address, b2bData.EmailAccount.Server.Port);
                    List<string> emails = new List<string>();

                    MailAddress from = new MailAddress(b2bData.EmailAccount.Email, b2bData.EmailAccount.DisplayName);
                    MailAddress to = new MailAddress(firstEmail);
                    MailMessage message = new MailMessage(from, to);

                    emails.AddRange(strEmails);

                    // An empty template subject, or a null template, gives a fixed notification
                    // subject. The body is taken from the template only when one exists.
                    if (b2bData.EmailAccount.BodySubject != null && b2bData.EmailAccount.BodySubject.Subject != string.Empty)
                    {
                        message.Subject = b2bData.EmailAccount.BodySubject.Subject;
                    }
                    else
                    {
                        message.Subject = "JalvaTec Notificação de recebimento de evento recebido - B2B";
                    }

                    if (b2bData.EmailAccount.BodySubject != null)
                    {
                        message.Body = b2bData.EmailAccount.BodySubject.Body;
                    }

                    // Event placeholders are filled in both the subject and the body from the
                    // event data on b2bData.
                    message.Subject = B2BHelper.ReplaceDynamicDataForEvent(message.Subject, b2bData);
                    message.Body = B2BHelper.ReplaceDynamicDataForEvent(message.Body, b2bData);
                    message.BodyEncoding = null;
                    if (message.Body.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                        && message.Body.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                        message.IsBodyHtml = true;

                    client.Credentials = new NetworkCredential(b2bData.EmailAccount.User, b2bData.EmailAccount.Password, b2bData.EmailAccount.Domain);
                    client.EnableSsl = b2bData.EmailAccount.Server.EnableSsl;

                    // Every address goes into To of one message, so one successful send reaches
                    // everyone and one failure fails them all.
                    message.To.Clear();
                    foreach (string email in emails)
                    {
                        message.To.Add(email);
                    }

                    int currentTimeSend = 1;
                    // Up to three attempts for the whole message. Each failure writes
                    // EventNotificationNotSent, so a send that succeeds on the third try leaves
                    // two failure messages and one success message.
                    while (!sentSuccessfully && currentTimeSend <= 3)
                    {
                        _log.Debug($"Enviando e-mail de notificação de recebimento de evento do documento {b2bData.DocumentKey}, processo {b2bData.ProcessId}, {sendingEmail}");
                        Exception ex;
                        sentSuccessfully = B2BHelper.TrySend(client, message, out ex);
                        currentTimeSend++;

                        if (!sentSuccessfully)
                        {
                            if (!(ex is ThreadAbortException))
                            {
                                MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.EventNotificationNotSent, StatusMessages.Erro);
                                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                                _log.ErrorFormat("Erro solicitando envio de e-mail de notificação de recebimento de evento para o documento {0}, processo {1} - Detalhes: {2}", b2bData.DocumentKey, b2bData.ProcessId, ex.FormatExceptionMsg());

                                // HandleControlledException reads B2BConfig.Errors, so it is used
                                // only when B2BConfig exists. Otherwise only the built-in phrase
                                // list can trigger the two-minute wait.
                                if (GeneralSettings.Instance.B2BConfig != null)
                                    HandleControlledException(ex);
                                else
                                    HandleDefaultControlledException(ex);
                            }
                        }
                        else
                        {
                            _log.DebugFormat("E-mail de notificação de recebimento de evento enviado com sucesso para o documento {0}", b2bData.DocumentKey);
                            MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.EventNotificationSent, StatusMessages.Normal);
                        }
                    }

                    message.Attachments.Dispose();
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Erro enviando e-mail de notificação de recebimento de evento para o documento {0} processo {1} Detalhes: {2}", b2bData.DocumentKey, b2bData.ProcessId, ex.Message);
                    if (!(ex is ThreadAbortException))
                    {
                        MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.EventNotificationNotSent, StatusMessages.Erro);
                        uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms B2B Service");
                    }
                }
            }

            _log.DebugFormat("Finalizando o processo {0} do documento {1} com {2} no banco de dados.", b2bData.ProcessId, b2bData.DocumentKey, sentSuccessfully ? "sucesso" : "erro");
            // The status follows the final value of sentSuccessfully on both the Graph and SMTP
            // paths.
            _processService.SetProcessStatus(b2bData.ProcessId, sentSuccessfully ? NewProcessStatus.Processed : NewProcessStatus.Error);

            b2bData = null;
        }

        /// <summary>
        /// Aguarda antes de uma nova tentativa quando o erro de envio é um dos erros de comunicação conhecidos
        /// </summary>
        private void HandleDefaultControlledException(Exception exc)
        {
            // Looks for a fixed list of send-failure phrases in the message through
            // Extension.Contains. A match blocks this pool thread for 120000 ms (two minutes);
            // anything else returns at once.
            if (JalvaTec.Util.Extension.Contains(exc.Message, "Falha ao enviar email", "failure sending mail", "timed out", "failure send mail", "service not available, closing transmission channe"))
            {
                _log.DebugFormat("Será aguardado 2 minutos para nova tentativa de envio pois apresentou a seguinte mensagem de erro: {0}", exc.Message);
                Thread.Sleep(120000);
            }
        }

        /// <summary>
        /// Aguarda o intervalo configurado quando o erro de envio (ou seu erro interno) consta na lista de erros configurada
        /// </summary>
        private void HandleControlledException(Exception exc)
        {
            // Needs GeneralSettings.Instance.B2BConfig to be present. Each configured error text
            // is searched, ignoring case, in the exception message and then in the message of its
            // direct inner exception only. The first match waits AttemptSendInterval minutes (for
            // example, 3 gives 180000 ms); with no match, the built-in phrase check runs instead.
            foreach (string error in GeneralSettings.Instance.B2BConfig.Errors)
            {
                if (exc.Message.ToLower().IndexOf(error.ToLower()) != -1)
                {
                    Thread.Sleep(GeneralSettings.Instance.B2BConfig.AttemptSendInterval * 60000);
                    return;
                }

                Exception innerException = exc.InnerException;
                if (innerException != null && innerException.Message.ToLower().IndexOf(error.ToLower()) != -1)
                {
                    Thread.Sleep(GeneralSettings.Instance.B2BConfig.AttemptSendInterval * 60000);
                    return;
                }
            }

            HandleDefaultControlledException(exc);
        }
        #endregion

        #region Mail Gmail

        /// <summary>
        /// Builds the MimeKit message in a fixed order: recipients, then subject and body, then
        /// attachments. AddAttachmentsGmail copies the text body set by AddSubjectAndBodyGmail into
        /// the BodyBuilder and replaces message.Body with the built body. CTe extra documents that
        /// AddSubjectAndBodyGmail added to the same BodyBuilder are included at that point, so
        /// reordering these calls would drop the text or attachments.
        /// </summary>
        private MimeMessage CreateMessageGmail(B2BDataVO b2bData, List<string> strEmails)
        {
            MimeMessage message = new MimeMessage();
            BodyBuilder entireBody = new BodyBuilder();

            message.From.Add(new MailboxAddress(b2bData.EmailAccount.DisplayName, b2bData.EmailAccount.Email));

            AddRecipientsGmail(message, b2bData, strEmails);
            AddSubjectAndBodyGmail(message, b2bData, entireBody);
            AddAttachmentsGmail(message, b2bData, entireBody);

            return message;
        }

        /// <summary>
        /// Same order as CreateMessageGmail. The template comes from GetB2BBoletoBodySubject, so
        /// Gmail boleto e-mails use the same template fallback as SMTP.
        /// </summary>
        private MimeMessage CreateMessageBoletoGmail(B2BBoletoEmail boletoEmail, EmailAccountVO emailAccount, TorrelioNfeJobVO job, List<string> strEmails)
        {
            MimeMessage message = new MimeMessage();
            BodyBuilder entireBody = new BodyBuilder();

            message.From.Add(new MailboxAddress(emailAccount.DisplayName, emailAccount.Email));
            AddRecipientsBoletoGmail(message, job, strEmails);
            var bodySubject = GetB2BBoletoBodySubject(job, emailAccount);
            AddSubjectAndBodyBoletoGmail(message, bodySubject, boletoEmail);
            AddAttachmentsBoletoGmail(message, entireBody, boletoEmail, job);

            return message;
        }

        /// <summary>
        /// Uses ExistsCCToSend. When CC is allowed, the first address is To and the rest are CC, so
        /// a, b and c give To a and CC b and c. Electronic jobs with one-to-one sending put every
        /// address in Bcc of a single message, so recipients don't see each other.
        /// </summary>
        private void AddRecipientsGmail(MimeMessage message, B2BDataVO b2bData, List<string> strEmails)
        {
            List<MailboxAddress> mailboxAddresses = new List<MailboxAddress>();
            List<MailboxAddress> destCopia = new List<MailboxAddress>();
            List<MailboxAddress> destCopiaOculta = new List<MailboxAddress>();

            if (ExistsCCToSend(b2bData.Job))
            {
                // Envia para o primeiro e-mail como destinatário principal
                mailboxAddresses.Add(new MailboxAddress("", strEmails[0]));

                // Envia para todos os outros e-mails como CC
                if (strEmails.Count > 1)
                    strEmails.Skip(1).ToList().ForEach(email => destCopia.Add(new MailboxAddress("", email)));
            }
            else
            {
                // Envia oculto para todos
                strEmails.ForEach(email => destCopiaOculta.Add(new MailboxAddress("", email)));
            }

            message.To.AddRange(mailboxAddresses);
            message.Cc.AddRange(destCopia);
            message.Bcc.AddRange(destCopiaOculta);
        }

        /// <summary>
        /// Copies message.TextBody into HtmlBody, so the template text is always sent as the HTML
        /// part whatever tags it has. It then adds XML and PDF under the same FileType rules as
        /// SendMail and finally replaces message.Body with the built body. The PDF is read into
        /// bytes only if the file exists when checked; there is no wait loop here.
        /// </summary>
        private void AddAttachmentsGmail(MimeMessage message, B2BDataVO b2bData, BodyBuilder bodyBuilder)
        {
            bodyBuilder.HtmlBody = message.TextBody;

            // Xml
            if (b2bData.FileType != "1")
            {
                bodyBuilder.Attachments.Add(B2BHelper.GetFileName(b2bData), Encoding.UTF8.GetBytes(b2bData.ProcXML));
            }

            // Pdf
            if (b2bData.FileType != "0" && b2bData.SendPDF)
            {
                var tempAttachment = B2BHelper.CreatePDFFile(b2bData.DocumentKey,
                                                             b2bData.XmlData,
                                                             (TORRELIOEletronicJobVO)b2bData.Job,
                                                             b2bData,
                                                             forB2B: true,
                                                             enableCancValue: b2bData.HasCancelledStatus,
                                                             enableEncerrValue: b2bData.HasClosedStatus);

                if (!string.IsNullOrEmpty(tempAttachment) && System.IO.File.Exists(tempAttachment))
                {
                    var fileName = Path.GetFileName(tempAttachment);
                    byte[] fileByteArray = uIO.FileToByteArray(tempAttachment);
                    bodyBuilder.Attachments.Add(fileName, fileByteArray);
                }
            }

            message.Body = bodyBuilder.ToMessageBody();
        }

        /// <summary>
        /// Starts from the server default template when it has a subject, otherwise from the
        /// account template, whose parts may be null. The NFe, CTe or MDFe job template is then
        /// applied with the same cancellation-first rule as SendMail, with a fixed subject for the
        /// type when nothing set one. Unlike the SMTP path, the account template does not override
        /// a server default here.
        /// </summary>
        private void AddSubjectAndBodyGmail(MimeMessage message, B2BDataVO b2bData, BodyBuilder bodyBuilder)
        {
            _log.Debug($"Obtendo assunto e corpo de email para envio via Gmail OAuth {b2bData.DocumentKey} {b2bData.ProcessId}");

            if (IsDefaultBodySubject(b2bData))
            {
                message.Subject = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject?.Subject;
                message.Body = new TextPart() { Text = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject.Body };
            }
            else
            {
                message.Subject = b2bData.EmailAccount.BodySubject?.Subject;
                message.Body = new TextPart() { Text = b2bData.EmailAccount.BodySubject?.Body };
            }

            BodySubjectVO bodySubject = null;
            if (b2bData.Job is TorrelioNfeJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new TextPart() { Text = bodySubject.Body };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec NFe - B2B";
            }
            else if (b2bData.Job is TorrelioCteJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new TextPart() { Text = bodySubject.Body };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec CTe - B2B";

                // CTe extra documents are added to the shared BodyBuilder under FileName rather
                // than FileNameWithExtension. They reach the message only when AddAttachmentsGmail
                // builds the body.
                if (((TorrelioCteJobVO)b2bData.Job).SendDeliveryReceiptImageByB2B)
                {
                    if (b2bData.B2bExtraDocs != null)
                    {
                        b2bData.B2bExtraDocs.ForEach(x =>
                        {
                            try
                            {
                                bodyBuilder.Attachments.Add(x.FileName, Convert.FromBase64String(x.FileBase64));
                            }
                            catch (Exception ex)
                            {
                                _log.DebugFormat("Erro ao anexar o documento adicional " + x.FileNameWithExtension + ". Detalhes: " + ex.Message);
                            }
                        });
                    }
                }
            }
            else if (b2bData.Job is TorrelioMDFeJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new TextPart() { Text = bodySubject.Body };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec MDFe - B2B";
            }

            // Placeholders are filled from ProcXML after the final template is in place.
            B2BHelper.ReplaceDynamicDataGmail(message, b2bData.ProcXML);
        }

        /// <summary>
        /// Same To/CC or Bcc rule as AddRecipientsGmail, decided by ExistsCCToSend for the NFe job.
        /// </summary>
        private void AddRecipientsBoletoGmail(MimeMessage message, TorrelioNfeJobVO job, List<string> strEmails)
        {
            List<MailboxAddress> mailboxAddresses = new List<MailboxAddress>();
            List<MailboxAddress> destCopia = new List<MailboxAddress>();
            List<MailboxAddress> destCopiaOculta = new List<MailboxAddress>();

            if (ExistsCCToSend(job))
            {
                // Envia para o primeiro e-mail como destinatário principal
                mailboxAddresses.Add(new MailboxAddress("", strEmails[0]));

                // Envia para todos os outros e-mails como CC
                if (strEmails.Count > 1)
                    strEmails.Skip(1).ToList().ForEach(email => destCopia.Add(new MailboxAddress("", email)));
            }
            else
            {
                // Envia oculto para todos
                strEmails.ForEach(email => destCopiaOculta.Add(new MailboxAddress("", email)));
            }

            message.To.AddRange(mailboxAddresses);
            message.Cc.AddRange(destCopia);
            message.Bcc.AddRange(destCopiaOculta);
        }

        /// <summary>
        /// The template subject, or the fixed boleto default when it is blank, and the template
        /// body get their placeholders filled from the ProcXml of every NFe in the e-mail. A null
        /// template sets only the fixed subject and leaves the body unset.
        /// </summary>
        private void AddSubjectAndBodyBoletoGmail(MimeMessage message, BodySubjectVO bodySubject, B2BBoletoEmail boletoEmail)
        {
            if (bodySubject != null)
            {
                var subject = string.IsNullOrWhiteSpace(bodySubject.Subject)
                              ? "JalvaTec Boleto - B2B"
                              : bodySubject.Subject;

                message.Subject = B2BHelper.ReplaceDynamicDataForB2BBoleto(subject, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());
                var body = B2BHelper.ReplaceDynamicDataForB2BBoleto(bodySubject.Body, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());

                message.Body = new TextPart() { Text = body };
            }
            else
            {
                message.Subject = "JalvaTec Boleto - B2B";
            }
        }

        /// <summary>
        /// Same file set and naming as AddAttachments, except that the XML keeps fileName with no
        /// extra .xml suffix. The body text is first copied into HtmlBody, and the built body
        /// replaces message.Body at the end, so this must run after AddSubjectAndBodyBoletoGmail.
        /// </summary>
        private void AddAttachmentsBoletoGmail(MimeMessage message, BodyBuilder bodyBuilder, B2BBoletoEmail boletoEmail, TorrelioNfeJobVO job)
        {
            _log.Debug("Obtendo anexo para envio de e-mail de boleto.");
            bodyBuilder.HtmlBody = message.TextBody;
            string ticketFileName = "Boletos.pdf";
            foreach (var nfe in boletoEmail.DocumentsNFe)
            {
                XmlManipulation xmlManipulation = new XmlManipulation();

                string fileName = string.Empty;
                if (job.ExportFileFormat != null)
                {
                    fileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2B, nfe.ProcXml, null, job.ExportFileFormat);
                    if (boletoEmail.DocumentsNFe.Count == 1)
                        ticketFileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2BTicket, nfe.ProcXml, null, job.ExportFileFormat) + ".pdf";
                }
                else
                {
                    fileName = xmlManipulation.TagSeekAttribute(nfe.ProcXml, "infNFe", "Id") + "_procNFe.xml";
                }

                var docNfe = Encoding.UTF8.GetBytes(nfe.ProcXml);
                bodyBuilder.Attachments.Add(fileName, docNfe);

                if (!string.IsNullOrWhiteSpace(nfe.XmlData))
                {
                    var fileAttachment = B2BHelper.CreatePDFFileForB2BBoleto(nfe.DocumentKey, nfe.XmlData, job);
                    string pdfName = fileName + ".pdf";

                    if (!job.SendPdfB2bShortName)
                    {
                        pdfName = string.Format("{0}_{1}.pdf", BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0), nfe.DocumentKey);
                    }

                    if (fileAttachment != null)
                        bodyBuilder.Attachments.Add(pdfName, fileAttachment);
                }
            }

            var fileBoleto = B2BHelper.CreatePDFFileForB2BBoleto("00000000000000000000000000000000000", boletoEmail.XmlDataBoleto, job);
            if (fileBoleto != null)
                bodyBuilder.Attachments.Add(ticketFileName, fileBoleto);

            message.Body = bodyBuilder.ToMessageBody();
        }

        #endregion

        #region Graph Api

        /// <summary>
        /// Obtém o cliente Graph API através de autenticação 
        /// </summary>
        private void GetGraphApiClient(EmailAccountVO emailVO)
        {
            // Every call creates a new secret-based credential from the account's tenant id,
            // client id and secret and stores a new GraphServiceClient in the instance field.
            // SendGraphApiEmail reads that field, so the two must run in that order.
            _log.Debug("Obtendo Graph API Client ");

            var clientSecretCredential = new ClientSecretCredential(emailVO.TenantID, emailVO.ClientID, emailVO.ClientSecret);
            _graphClient = new GraphServiceClient(clientSecretCredential);
        }

        /// <summary>
        /// Obtém os e-mails dos destinatários que será enviado o e-mail a partir do Graph API
        /// </summary>
        private Message GetGraphApiRecipients(Message message, JalvaTec.eForms.VO.Job.TorrelioJobVO job, List<string> emails)
        {
            // Same split as the Gmail path through ExistsCCToSend: a and b give To a and CC b, or
            // Bcc a and b for electronic one-to-one jobs. All three lists are assigned, even when
            // empty.
            _log.Debug("Obtendo endereços para o envio de email via Graph API.");

            List<Recipient> _ccRecipients = new List<Recipient>();
            List<Recipient> _toRecipients = new List<Recipient>();
            List<Recipient> _bccRecipients = new List<Recipient>();

            if (ExistsCCToSend(job))
            {
                _toRecipients.Add(GetGraphApiRecipientWithAddress(emails[0].ToString()));

                if (emails.Count > 1)
                    emails.Skip(1).ForEach(email => _ccRecipients.Add(GetGraphApiRecipientWithAddress(email)));
            }
            else
                emails.ForEach(email => _bccRecipients.Add(GetGraphApiRecipientWithAddress(email)));

            message.ToRecipients = _toRecipients;
            message.CcRecipients = _ccRecipients;
            message.BccRecipients = _bccRecipients;
            return message;
        }

        /// <summary>
        /// Obtém o corpo e o assunto do e-mail
        /// </summary>
        private Message GetGraphApiBodySubject(Message message, B2BDataVO b2bData)
        {
            // Applies the default layer, then the job-specific layer, then fills placeholders from
            // ProcXML. The body starts as Text and switches to HTML when it contains both html
            // tags, ignoring case.
            _log.Debug($"Obtendo assunto e corpo de email para envio via Graph API {b2bData.DocumentKey} {b2bData.ProcessId}");

            PopulateDefultGraphApiBodySubject(message, b2bData);
            PopulateSpecificGraphApiBodySubject(message, b2bData);

            B2BHelper.ReplaceDynamicDataForGraphApi(message, b2bData.ProcXML);

            if (message.Body.Content.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                && message.Body.Content.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                message.Body.ContentType = BodyType.Html;
            return message;
        }

        /// <summary>
        /// Obtém o corpo e o assunto do e-mail de notificação de eventos
        /// </summary>
        private Message GetGraphApiNotifySubject(Message message, B2BDataVO b2bData)
        {
            // A null template or an empty subject gives the fixed notification subject. Event
            // placeholders are filled afterwards in either case.
            if (b2bData.EmailAccount.BodySubject != null && b2bData.EmailAccount.BodySubject.Subject != string.Empty)
            {
                message.Subject = b2bData.EmailAccount.BodySubject.Subject;
            }
            else
            {
                message.Subject = "JalvaTec Notificação de recebimento de evento recebido - B2B";
            }
            message.Subject = B2BHelper.ReplaceDynamicDataForEvent(message.Subject, b2bData);
            return message;
        }

        /// <summary>
        /// Popula corpo e assunto do e-mail com os dados informados no parâmetro email da conta do job
        /// </summary>
        private void PopulateDefultGraphApiBodySubject(Message message, B2BDataVO b2bData)
        {
            // Uses the server default template when it has a subject, otherwise the account
            // template. Either way the body is plain text, and its content may be null if no
            // template exists.
            if (IsDefaultBodySubject(b2bData))
            {
                message.Subject = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject?.Subject;
                message.Body = new ItemBody()
                {
                    Content = b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject?.Body,
                    ContentType = BodyType.Text
                };
            }
            else
            {
                message.Subject = b2bData.EmailAccount.BodySubject?.Subject;
                message.Body = new ItemBody()
                {
                    Content = b2bData.EmailAccount.BodySubject?.Body,
                    ContentType = BodyType.Text
                };
            }
        }

        /// <summary>
        /// Popula corpo e assunto do e-mail com os dados informados no parâmetro email da conta do Job por tipo de documento
        /// </summary>
        private void PopulateSpecificGraphApiBodySubject(Message message, B2BDataVO b2bData)
        {
            // Overrides the subject and body with the job's NFe, CTe or MDFe template, taking the
            // cancellation template first when IsCancB2B is true and its id is above 0. A fixed
            // subject for the type is used only if nothing set one before. CTe jobs may also add
            // extra documents as FileAttachments decoded from base64, and any that fail are logged
            // and skipped.
            BodySubjectVO bodySubject = null;
            if (b2bData.Job is TorrelioNfeJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioNfeJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new ItemBody()
                    {
                        Content = bodySubject.Body,
                        ContentType = BodyType.Text
                    };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec NFe - B2B";
            }
            else if (b2bData.Job is TorrelioCteJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioCteJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new ItemBody()
                    {
                        Content = bodySubject.Body,
                        ContentType = BodyType.Text,
                    };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec CTe - B2B";

                if (((TorrelioCteJobVO)b2bData.Job).SendDeliveryReceiptImageByB2B)
                {
                    if (b2bData.B2bExtraDocs != null)
                    {
                        b2bData.B2bExtraDocs.ForEach(x =>
                        {
                            try
                            {
                                message.Attachments.Add(new FileAttachment
                                {
                                    Name = x.FileName,
                                    ContentBytes = Convert.FromBase64String(x.FileBase64)
                                });
                            }
                            catch (Exception ex)
                            {
                                _log.DebugFormat("Erro ao anexar o documento adicional " + x.FileNameWithExtension + ". Detalhes: " + ex.Message);
                            }
                        });
                    }
                }
            }
            else if (b2bData.Job is TorrelioMDFeJobVO)
            {
                if (IsCancB2B(b2bData) && ((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId > 0)
                {
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BCancBodySubjectId);
                }

                if (bodySubject == null)
                    bodySubject = _emailService.FindBodySubjectById(((TorrelioMDFeJobVO)b2bData.Job).B2BBodySubjectId);

                if (!string.IsNullOrEmpty(bodySubject?.Subject))
                {
                    message.Subject = bodySubject.Subject;
                    message.Body = new ItemBody()
                    {
                        Content = bodySubject.Body,
                        ContentType = BodyType.Text
                    };
                }
                else if (string.IsNullOrEmpty(message.Subject))
                    message.Subject = "JalvaTec MDFe - B2B";
            }
        }

        /// <summary>
        /// Popula o corpo e o assunto do e-mail que será enviado com os dados do boleto através do Graph API.
        /// </summary>
        private void FormatGraphApiBodySubjectB2BBoleto(Message message, BodySubjectVO bodySubject, B2BBoletoEmail boletoEmail)
        {
            // Graph counterpart of FormatBodySubjectB2BBoleto. A null template gives the fixed
            // subject and an empty text body, so in that case the html check has content to test.
            if (bodySubject != null)
            {
                message.Subject = string.IsNullOrWhiteSpace(bodySubject.Subject)
                                  ? "JalvaTec Boleto - B2B"
                                  : bodySubject.Subject;

                message.Body = new ItemBody()
                {
                    Content = bodySubject.Body,
                    ContentType = BodyType.Text
                };

                message.Subject = B2BHelper.ReplaceDynamicDataForB2BBoleto(message.Subject, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());
                message.Body.Content = B2BHelper.ReplaceDynamicDataForB2BBoleto(message.Body.Content, boletoEmail.DocumentsNFe.Select(x => x.ProcXml).ToList());
            }
            else
            {
                message.Subject = "JalvaTec Boleto - B2B";
                message.Body = new ItemBody()
                {
                    Content = string.Empty,
                    ContentType = BodyType.Text
                };
            }

            if (message.Body.Content.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                && message.Body.Content.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                message.Body.ContentType = BodyType.Html;
        }

        /// <summary>
        /// Obtém lista de anexos para envio de email
        /// </summary>
        private IMessageAttachmentsCollectionPage GetGraphApiAttachments(B2BDataVO b2bData)
        {
            // Attaches the XML when FileType is not "1", and the PDF when FileType is not "0" and
            // SendPDF is set, as in SendMail. The PDF wait loop matches SendMail: a returned path
            // that doesn't exist yet makes it call CreatePDFFile again, and the file is read into
            // bytes.
            _log.Debug($"Obtendo anexos para envio de e-mail via Graph API. DocumentKey: {b2bData.DocumentKey} ProcessID: {b2bData.ProcessId}");

            MessageAttachmentsCollectionPage _attachments = new MessageAttachmentsCollectionPage();
            FileAttachment _file = new FileAttachment();

            // Xml
            if (b2bData.FileType != "1")
            {
                _file.Name = B2BHelper.GetFileName(b2bData);
                _file.ContentBytes = Encoding.UTF8.GetBytes(b2bData.ProcXML);

                _attachments.Add(_file);
            }

            // Pdf
            if (b2bData.FileType != "0" && b2bData.SendPDF)
            {
                while (true)
                {
                    var tempAttachment = B2BHelper.CreatePDFFile(b2bData.DocumentKey,
                                                                 b2bData.XmlData,
                                                                 (TORRELIOEletronicJobVO)b2bData.Job,
                                                                 b2bData,
                                                                 forB2B: true,
                                                                 enableCancValue: b2bData.HasCancelledStatus,
                                                                 enableEncerrValue: b2bData.HasClosedStatus);

                    if (!string.IsNullOrEmpty(tempAttachment))
                    {
                        if (!System.IO.File.Exists(tempAttachment))
                        {
                            continue;
                        }

                        uIO.IsOpen(tempAttachment);

                        _file = new FileAttachment();
                        _file.Name = Path.GetFileName(tempAttachment);
                        _file.ContentBytes = uIO.FileToByteArray(tempAttachment);
                        _attachments.Add(_file);
                    }
                    break;
                }
            }

            return _attachments;
        }

        /// <summary>
        /// Valida se o documento em análise é um cancelamento para selecionar o corpo e assunto adequado para o e-mail.
        /// </summary>
        private bool IsCancB2B(B2BDataVO b2bData)
        {
            // For events, a cancellation is tpEvento equal to 110111. For documents, it is XML
            // that contains procCancNFe or procCancCTe anywhere, ignoring case. The result selects
            // the job's cancellation template in the Gmail and Graph paths.
            bool isCanc = false;
            if (b2bData.IsEvent)
            {
                var retEventoResultDoc = XDocument.Parse(b2bData.XML);
                var tpEvento = retEventoResultDoc.FindElement("tpEvento").ValueOrDefault();

                isCanc = !string.IsNullOrWhiteSpace(tpEvento) && tpEvento == "110111";
            }
            else if (b2bData.XML.IndexOf("procCancNFe", StringComparison.InvariantCultureIgnoreCase) > -1
                 || b2bData.XML.IndexOf("procCancCTe", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                isCanc = true;
            }

            return isCanc;
        }

        private static bool ExistsCCToSend(JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // True for every job that isn't a TORRELIOEletronicJobVO and for electronic jobs
            // without SendB2BOneToOne. Only electronic one-to-one jobs get false, which means
            // Bcc-only sending on the Gmail and Graph paths.
            return !(job is TORRELIOEletronicJobVO) || !((TORRELIOEletronicJobVO)job).SendB2BOneToOne;
        }

        /// <summary>
        /// Valida se deve ser usado o corpo e assunto padrão do e-mail para enviar o envelope. Caso contrário será usado o corpo e assunto inseridos no job.
        /// </summary>
        private bool IsDefaultBodySubject(B2BDataVO b2bData)
        {
            // True only when the server default template exists and has a non-empty subject; the
            // body is not checked.
            return b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject != null && !string.IsNullOrEmpty(b2bData.EmailAccount.Server.DefaultB2BEmailBodySubject.Subject);
        }

        /// <summary>
        /// Adiciona o e-mail em um objeto da classe Recipient que será usado para envio via Graph API
        /// </summary>
        private Recipient GetGraphApiRecipientWithAddress(string email)
        {
            return new Recipient()
            {
                EmailAddress = new EmailAddress()
                {
                    Address = email
                }
            };
        }

        /// <summary>
        /// Obtém o corpo do e-mail de notificação de evento.
        /// </summary>
        private Message GetGraphApiNotifyBody(Message message, B2BDataVO b2bData)
        {
            // Makes sure a body exists so the Content access below has an object. It fills the
            // body from the account template when there is one, fills event placeholders and
            // switches to HTML when both tags are present.
            if (message.Body == null)
                message.Body = new ItemBody() { Content = string.Empty, ContentType = BodyType.Text };

            if (b2bData.EmailAccount.BodySubject != null)
            {
                message.Body.Content = b2bData.EmailAccount.BodySubject.Body;
                message.Body.ContentType = BodyType.Text;
            }

            message.Body.Content = B2BHelper.ReplaceDynamicDataForEvent(message.Body.Content, b2bData);

            if (message.Body.Content.IndexOf("<html>", StringComparison.InvariantCultureIgnoreCase) > -1
                && message.Body.Content.IndexOf("</html>", StringComparison.InvariantCultureIgnoreCase) > -1)
                message.Body.ContentType = BodyType.Html;

            return message;
        }

        /// <summary>
        /// Efetua envio do e-mail através do Graph API.
        /// </summary>
        /// <returns>True se o e-mail foi enviado com sucesso, caso contrário, false.</returns>
        private bool SendGraphApiEmail(EmailAccountVO emailVO, Message message)
        {
            _log.Debug("Chamando Graph API para envio de email");

            // Sends as the account's own mailbox through Users[email] and blocks the pool thread
            // on .Result. Only HTTP 202 Accepted counts as success; any other status returns false
            // without an exception. Needs _graphClient, which GetGraphApiClient sets.
            var response = _graphClient.Users[emailVO.Email]
                                .SendMail(message, null)
                                .Request()
                                .PostResponseAsync().Result;

            if (response.StatusCode == HttpStatusCode.Accepted) return true;
            else return false;
        }

        /// <summary>
        /// Popula o corpo e o assunto do e-mail via Graph API com os dados do boleto.
        /// </summary>
        private Message GetGraphApiBodyBoletoBodySubject(Message message, EmailAccountVO email, TorrelioNfeJobVO job, B2BBoletoEmail boletoEmail)
        {
            _log.Debug("Obtendo corpo e assunto do e-mail do boleto");

            // Uses the same template fallback as the SMTP and Gmail boleto paths.
            var bodySubject = GetB2BBoletoBodySubject(job, email);
            FormatGraphApiBodySubjectB2BBoleto(message, bodySubject, boletoEmail);
            return message;
        }

        /// <summary>
        /// Obtém os anexos que serão adicionados ao e-mail de boleto. O anexo do boleto será criado nesse método.
        /// </summary>
        private IMessageAttachmentsCollectionPage GetGraphApiBoletoAttachments(B2BBoletoEmail boletoEmail, TorrelioNfeJobVO job)
        {
            _log.Debug("Obtendo anexo para envio de e-mail de boleto.");
            // Same file set and names as AddAttachments, built as Graph FileAttachments. A new
            // FileAttachment is created for every file, so entries already in the collection are
            // never changed.
            MessageAttachmentsCollectionPage _attachments = new MessageAttachmentsCollectionPage();
            FileAttachment _file = new FileAttachment();

            string ticketFileName = "Boletos.pdf";
            foreach (var nfe in boletoEmail.DocumentsNFe)
            {
                XmlManipulation xmlManipulation = new XmlManipulation();

                string fileName = string.Empty;
                if (job.ExportFileFormat != null)
                {
                    fileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2B, nfe.ProcXml, null, job.ExportFileFormat);
                    if (boletoEmail.DocumentsNFe.Count == 1)
                        ticketFileName = B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2BTicket, nfe.ProcXml, null, job.ExportFileFormat) + ".pdf";
                }
                else
                {
                    fileName = xmlManipulation.TagSeekAttribute(nfe.ProcXml, "infNFe", "Id") + "_procNFe.xml";
                }

                _file = new FileAttachment();
                _file.Name = fileName;
                _file.ContentBytes = Encoding.UTF8.GetBytes(nfe.ProcXml);

                _attachments.Add(_file);

                if (!string.IsNullOrWhiteSpace(nfe.XmlData))
                {
                    var fileAttachment = B2BHelper.CreatePDFFileForB2BBoleto(nfe.DocumentKey, nfe.XmlData, job);
                    string pdfName = fileName + ".pdf";

                    if (!job.SendPdfB2bShortName)
                    {
                        pdfName = string.Format("{0}_{1}.pdf", BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0), nfe.DocumentKey);
                    }

                    if (fileAttachment != null)
                    {
                        _file = new FileAttachment();
                        _file.Name = pdfName;
                        _file.ContentBytes = fileAttachment;

                        _attachments.Add(_file);
                    }

                }
            }

            var fileBoleto = B2BHelper.CreatePDFFileForB2BBoleto("00000000000000000000000000000000000", boletoEmail.XmlDataBoleto, job);
            if (fileBoleto != null)
            {
                _file = new FileAttachment();
                _file.Name = ticketFileName;
                _file.ContentBytes = fileBoleto;

                _attachments.Add(_file);
            }

            return _attachments;
        }

        #endregion
    }
}
