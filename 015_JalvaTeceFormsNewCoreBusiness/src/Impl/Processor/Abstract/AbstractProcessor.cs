/*
 * Base for processors: it keeps the ProcessorDTO a step runs with, exposes it through
 * ProcessorData, and leaves Process to subclasses. VerifyLicense checks the CNPJ licence when not
 * in a central setup. On a known failure status it calls CreateLicenseIntegrationProcess, which
 * marks the document's log as failed and creates an integration process. IsAValidProcess rereads
 * the process from the database. Both helpers go through _databaseFacade and _servicesPool, which
 * start null here, so a subclass must assign them before either runs.
 */
using System;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.DocPages;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.ICTeServices;
using System.Reflection;
using JalvaTec.Validation.Framework;
using JalvaTec.eForms.New.Core.IBusiness.Enum;
using JalvaTec.eForms.New.Core.Business.PageProcessor;
using JalvaTec.eForms.New.Core.Business.Model.Enum.Impl;
using JalvaTec.eForms.New.Core.Business.Model.Filter.Indexer;
using JalvaTec.eForms.New.Core.Business.Model.VO.Indexers;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Business.Model.VO.Scripts;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Business.Api;
using JalvaTec.eForms.New.Core.Business.Model.VO.Computadorizado;
using JalvaTec.eForms.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Mappings;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Integration.IntergrationClass;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.VO.WorkFlow.ECM;
using JalvaTec.eForms.New.Core.IBusiness.DTO.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Helpers.DocPages;
using JalvaTec.eForms.New.Core.Context;
using System.Linq.Expressions;
using JalvaTec.eForms.New.Core.Business.Exceptions;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Util;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor.IntegrationProcess;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractProcessor : IProcessor
    {
        protected ProcessorDTO _processorDTO;
        public abstract void Process();
        /// <summary>
        /// Starts null and is never set in this class; each service call below dereferences it.
        /// </summary>
        protected IServicesPool _servicesPool = null;
        protected IDatabaseAccessFacade _databaseFacade = null;

        public AbstractProcessor(ProcessorDTO processorDTO)
        {
            _processorDTO = processorDTO;
        }

        public IProcessorDTO ProcessorData
        {
            get
            {
                return _processorDTO;
            }
        }

        /// <summary>
        /// The default ignores the exception; a subclass overrides it to react to a failure.
        /// </summary>
        public virtual void Recovery(Exception ex)
        {
        }

        public virtual string Name { get { return "Abstract Processor"; } }
        public bool VerifyLicense(ProcessVO process, string cnpj, ProductCode product)
        {
            // In a central environment no licence check is made and the method returns true.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // Checked against the current clock, so a licence that lapses between runs fails
                // from the next call on.
                var status = LicenseManager.Instance.ValidateCnpj(cnpj, product, DateTime.Now);
                // Only the four listed statuses fail. Any other status leaves the switch and
                // returns true. For example, ExpiredLicense logs LicencaExpirada under
                // ProcCnpjSemPermissaoEficacia and returns false.
                switch ((CnpjStatusEnum)status)
                {
                    case CnpjStatusEnum.ProductNotRegistered:
                    case CnpjStatusEnum.NotRegisteredCNPJ:
                        {
                            CreateLicenseIntegrationProcess(process, ProcessorEnum.ProcCnpjNaoLicenciadoEficcia, Messages.LicencaInexistente);

                            return false;
                        }
                    case CnpjStatusEnum.SendStatisticExpired:
                    case CnpjStatusEnum.ExpiredLicense:
                        {
                            CreateLicenseIntegrationProcess(process, ProcessorEnum.ProcCnpjSemPermissaoEficacia, Messages.LicencaExpirada);

                            return false;
                        }
                }
            }

            return true;
        }
        protected void CreateLicenseIntegrationProcess(ProcessVO process, ProcessorEnum integrationProcessType, Messages message)
        {
            // Looked up by name in the Spring context on every call. The cast throws if that
            // object is not an IIntegrationHelper.
            var integrationHelper = (IIntegrationHelper)SpringContextManager.Instance.GetObject("IntegrationHelper");

            process.LogDocument.DocumentStatus = (int)LogDocumentStatusEnum.Failed;
            // Only the DocumentStatus column, picked by the property expression, is written; the
            // log row's other fields keep their stored values.
            _databaseFacade.InvokeSingleMethod(() => ((IServiceBase<LogDocumentVO>)_servicesPool.LogDocumentService).UpdateById(process.LogDocument, new PropertyInfo[] { process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus) }));
            // The message is recorded by the int value of the Messages enum member.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages.Erro, (int)message, null, JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType.Geral));
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, null, LogDocumentStatusEnum.Failed));

            // Runs only after the failed status, the error message and the status history row are
            // written. It creates an integration process of the given type for the process's job.
            integrationHelper.CreateIntegrationProcess(process.Job, process, integrationProcessType, null);
        }

        /// <summary>
        /// The process this step runs for still stands and was not aborted meanwhile; the CT-e event
        /// processors stop before writing their event row when it is not.
        /// </summary>
        protected bool IsAValidProcess()
        {
            // Read from the database, not taken from the DTO, so an abort set meanwhile is seen; a
            // missing row gives null and therefore false.
            ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            return process != null && process.ProcessStatus != ProcessStatusEnum.Aborted;
        }
    }

}
