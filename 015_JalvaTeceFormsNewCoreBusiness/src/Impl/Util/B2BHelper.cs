/*
 * Decides whether a document's process needs follow-up B2B processes and creates them. The main
 * overload reads the additional-data XML and the document XML to make that decision. It then calls
 * the ProcessVO overload once for each matching tag family. That overload copies the base process
 * and persists the copy, either at once or through a transaction manager. In a central ambient,
 * every overload returns without doing anything.
 */
using System;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;


namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class B2BHelper : IB2BHelper
    {
        /// <summary>
        /// These start null and are dereferenced by the non-central paths, so they must be assigned
        /// before the first call.
        /// </summary>
        protected IServicesPool _pool = null;

        protected IXmlHelper _xmlHelper = null;

        protected IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Read once per instance when it is constructed. A settings change does not affect
        /// instances that already exist.
        /// </summary>
        private bool _isCentralAmbient = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

        public void CreateB2BProcess(string documentXml, string additionalDataXml, ProcessVO baseProcess, ILog log, ITransactionMethodsManager transactionManager = null)
        {
            if (_isCentralAmbient) return;
            // The short overload is the non-event form, so the B2BPDFDirectory tag also counts
            // here.
            CreateB2BProcess(documentXml, additionalDataXml, baseProcess, false, log, transactionManager);
        }

        public void CreateB2BProcess(string documentXml, string additionalDataXml, ProcessVO baseProcess, bool events, ILog log, ITransactionMethodsManager transactionManager = null)
        {
            if (_isCentralAmbient) return;

            log.Debug("Iniciando criação do processo de B2B");

            // All the tag checks and Contains tests below use this cleaned copy, not the caller's
            // string.
            additionalDataXml = _xmlHelper.RemoveEmptyTagFromXml(additionalDataXml);

            bool createProcess = false;

            // A directory tag skips the email-account lookup entirely. B2BPDFDirectory qualifies
            // only for non-event calls.
            if (_xmlHelper.TagIsValid(additionalDataXml, "B2BDirectory") || (!events && _xmlHelper.TagIsValid(additionalDataXml, "B2BPDFDirectory")))
            {
                createProcess = true;
            } else
            {
                log.Debug("Buscando informações da conta no job");

                // A job with no email account ends the method here. Nothing is created and the
                // closing debug line is not logged.
                var emailAccount = _databaseAccessFacade.InvokeSingleMethod(() => _pool.EmailAccountService.GetEmailAccountByJob(baseProcess.Job));

                // Sem conta de e-mail no job, não deverá ser criado o processo.
                if (emailAccount == null)
                    return;

                string emailB2BAddress = string.Empty;

                // É preciso verificar se já não realizamos a gravação de alguma tag B2B
                if (!string.IsNullOrEmpty(additionalDataXml))
                {
                    // Type is lowercased and its hyphens are removed, so "E-Mail" and "EMAIL" both
                    // become "email". A missing or empty Type also counts as email.
                    var new_elements = XDocument.Parse(additionalDataXml).FindElement("dadosAdic").FindChildren("B2B");

                    foreach (var new_element in new_elements)
                    {
                        var type = new_element.FindChild("Type").ValueOrDefault().ToLower().Replace("-", "");

                        if (String.IsNullOrEmpty(type) || type == "email")
                        {
                            // Two email B2B elements with values a and b give "a;b". Only the
                            // length of the joined string is used below.
                            emailB2BAddress = !string.IsNullOrEmpty(emailB2BAddress) ? emailB2BAddress + ";" + new_element.Value : new_element.Value;
                        }
                    }

                }

                if (emailB2BAddress.Length > 0)
                {
                    createProcess = true;
                }
                else if (!events)
                {
                    // Se não foi buscado em AdditionalData, tente encontrar pelo email no infCpl.
                    if (_xmlHelper.TagIsValid(documentXml, "infCpl"))
                    {
                        var element = XDocument.Parse(documentXml).FindElement("infCpl");
                        // For non-event calls with no email B2B entry, the trigger is the literal
                        // text B2B:\ in infCpl. Event calls skip this check and leave
                        // createProcess false.
                        createProcess = element.Value.Contains(@"B2B:\");
                    }
                    else
                        return;
                }
            }
            
            if (createProcess)
            {
                // The two tag tests are independent. One call can create both an email/event
                // process and a directory process, or neither even when createProcess is true.
                if (additionalDataXml.Contains("<B2B>", "<B2B "))
                {
                    CreateB2BProcess(baseProcess, events ? ProcessorEnum.B2B_Evento : ProcessorEnum.B2B_Email, log, transactionManager);
                }

                if (additionalDataXml.Contains("<B2BDirectory>", "<B2BPDFDirectory>"))
                {
                    CreateB2BProcess(baseProcess, events ? ProcessorEnum.B2BDirectory_Evento : ProcessorEnum.B2BDirectory, log, transactionManager);
                }
            }
            


            log.Debug("Finalizando criação do processo de B2B");
        }

        public void CreateB2BProcess(ProcessVO baseProcess, ProcessorEnum processType, ILog log, ITransactionMethodsManager transactionManager = null)
        {
            // Also checked here because this overload is public and can be called directly.
            if (_isCentralAmbient) return;

            ProcessVO process = new ProcessVO();

            process.ProcessData = new ProcessDataVO(baseProcess.Job.JobConfigXmlObject.Fields.EncodeCompressType);
            
            process.Connection = baseProcess.Connection;
            process.ProcessData.ProcessFileName = baseProcess.ProcessData.ProcessFileName;

            process.LogDocument = baseProcess.LogDocument;
            process.LogDocId = baseProcess.LogDocument.Id;
            process.Job = baseProcess.Job;
            process.JobId = baseProcess.Job.Id;
            process.Kind = processType;
            // Each new process starts as NotProcessed, whatever the status of the base process.
            process.ProcessStatus = ProcessStatusEnum.NotProcessed;
            process.RegistryProcess = baseProcess.RegistryProcess;
            process.Printer = baseProcess.Printer;

            process.ProcessData = baseProcess.ProcessData;

            log.DebugFormat("Criando processo de {0} para o documento com logDocId {1}", process.Kind, process.LogDocId);

            // With no manager, Create runs immediately through the facade. With a manager, it is
            // only handed over with AddMethod and is not executed here.
            if(transactionManager == null)
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));
            else
                transactionManager.AddMethod(() => _pool.ProcessService.Create(process));
        }
    }
}
