/*
 * Routes fiscal-document return data and print notifications to an ERP integration object built by
 * ERPIntegrationFactory, and calls that object's methods by name through reflection. Both public
 * entry points first ask CanGenerateIntegration whether the integration record enables the call
 * kind. A disabled kind is logged and reported as success. When the kind is enabled, the factory
 * builds the ERP object, CallConnection is invoked on it with the integration ID, and only then is
 * the call-specific method invoked, with its argument list chosen by that method's parameter
 * count.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Factories;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using System;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration
{
    /// <summary>
    /// The ERP object is reached only through reflection, so the method names used here must match
    /// the names it declares.
    /// </summary>
    public class ERPIntegrationManager : IERPIntegrationManager
    {
        #region Propriedades

        /// <summary>
        /// Supplies the integration record that CanGenerateIntegration reads through GetById on
        /// every call.
        /// </summary>
        private IIntegrationService _integrationService = null;
        /// <summary>
        /// Used only by IntegratePrint, to check the fields of a Default-type integration before
        /// printing.
        /// </summary>
        private IIntegrationHelper _integrationHelper = null;

        #endregion

        #region Métodos 

        /// <summary>
        /// Returns true when the call kind is disabled or a method was invoked. Returns false when
        /// pathFile is empty, the factory yields null, or no method name maps to eERP. For example,
        /// an enabled CallPrint passed here gets an empty name from GetMethodName, yet
        /// CallConnection still runs before the method returns false.
        /// </summary>
        public bool Integrate(TorrelioJobVO job, string pathFile, string xmlData, ERPCallEnum eERP, long integrationID,
            ILog log)
        {
            // Verifica se pode gerar essa integração
            if (!CanGenerateIntegration(integrationID, eERP))
            {
                log.DebugFormat("Não será gerada a {0}, pois não está configurado para integrar o documento.",
                    GetERPEnumDescription(eERP));
                // True here lets callers treat a disabled call kind as already handled rather than
                // as a failure.
                return true;
            }

            // An empty or null path skips the factory and all invocation, so the method returns
            // false.
            if (!string.IsNullOrEmpty(pathFile))
            {

                log.DebugFormat("*********************************************************");

                // Pega o método pelo retorno da SEFAZ
                var methodName = GetMethodName(xmlData, eERP, log);

                // Recupera a instancia do ERP
                var erp = ERPIntegrationFactory.GetERPInterface(pathFile, methodName);

                if (erp == null)
                {
                    log.ErrorFormat("Não foi possível obter a interface de integração do arquivo {0}", pathFile);
                    log.DebugFormat("Integração não realizada para o retorno {0}", xmlData);
                    return false;
                }

                // Recupera o tipo da integração
                var erpTypeInterface = erp.GetType();

                // The connection must be set up on the ERP object before the call-specific method
                // is invoked.
                CallConnection(integrationID, log, erp, erpTypeInterface);

                if (!string.IsNullOrEmpty(methodName))
                {
                    // A three-parameter method also receives job.JobKey, so job is dereferenced
                    // only on this branch. Any other signature is called with the XML and the
                    // integration ID alone.
                    if (erpTypeInterface.GetMethod(methodName).GetParameters().Length == 3)
                        erpTypeInterface.GetMethod(methodName).Invoke(erp, new object[] { xmlData, integrationID, job.JobKey });
                    else

                        erpTypeInterface.GetMethod(methodName).Invoke(erp, new object[] { xmlData, integrationID });

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Used only to fill log messages. Values not listed return an empty string, which leaves a
        /// blank in the message.
        /// </summary>
        private static string GetERPEnumDescription(ERPCallEnum erpEnum)
        {
            switch (erpEnum)
            {
                case ERPCallEnum.ReturnSend:
                    return "integração de envio";
                case ERPCallEnum.ReturnCancel:
                    return "integração de cancelamento";
                case ERPCallEnum.ReturnInut:
                    return "integração de inutilização";
                case ERPCallEnum.ReturnError:
                    return "integração de erro";
                case ERPCallEnum.ReturnDPEC:
                    return "integração DPEC";
                case ERPCallEnum.ReturnEPEC:
                    return "integração EPEC";
                case ERPCallEnum.CallSubstitute:
                    return "integração de substituição";
                case ERPCallEnum.ReturnEvent:
                    return "integração de evento";
                case ERPCallEnum.ReturnProcEvent:
                    return "integração de procEvento";
                case ERPCallEnum.ReturnRejectionADe:
                    return "integração ADe";
                case ERPCallEnum.CallPrint:
                    return "integração de impressão";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reads the record anew on each call. A non-Default type is cast to DatabaseIntegrationVO
        /// and a Default type to DefaultIntegrationVO. Because fields is dynamic, the flag names
        /// are resolved only at runtime. Some names differ from the enum: ReturnInut reads
        /// IntegrateReturnNullify and CallSubstitute reads IntegrateReturnRelated. Enum values not
        /// listed are allowed.
        /// </summary>
        private bool CanGenerateIntegration(long integrationId, ERPCallEnum erpEnum)
        {
            var integration = _integrationService.GetById(integrationId);
            dynamic fields = (integration.Type != IntegrationType.Default)
                ? (dynamic) (integration as DatabaseIntegrationVO).Config.Fields
                : (integration as DefaultIntegrationVO).Config.Fields;
            switch (erpEnum)
            {
                case ERPCallEnum.ReturnSend:
                    return fields.IntegrateReturnSend;
                case ERPCallEnum.ReturnCancel:
                    return fields.IntegrateReturnCancel;
                case ERPCallEnum.ReturnInut:
                    return fields.IntegrateReturnNullify;
                case ERPCallEnum.ReturnError:
                    return fields.IntegrateReturnError;
                case ERPCallEnum.ReturnDPEC:
                    return fields.IntegrateReturnDPEC;
                case ERPCallEnum.ReturnEPEC:
                    return fields.IntegrateReturnEPEC;
                case ERPCallEnum.CallSubstitute:
                    return fields.IntegrateReturnRelated;
                case ERPCallEnum.ReturnEvent:
                    return fields.IntegrateReturnEvent;
                case ERPCallEnum.ReturnProcEvent:
                    return fields.IntegrateReturnProcEvent;
                case ERPCallEnum.ReturnRejectionADe:
                    return fields.IntegrateReturnADe;
                case ERPCallEnum.CallPrint:
                    return fields.IntegrateReturnPrint;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Always targets the method named CallPrint, using job.FileIntegration as the file. Unlike
        /// Integrate, it has no empty-path check before calling the factory.
        /// </summary>
        public bool IntegratePrint(TorrelioEletronicJobVO job, string documentKey, bool printed, int tpImp, int tpOp,
            long integrationID, ILog log)
        {
            // Verifica se pode gerar essa integração
            if (!CanGenerateIntegration(integrationID, ERPCallEnum.CallPrint))
            {
                log.DebugFormat("Não será gerada a {0}, pois não está configurado para integrar o documento.",
                    GetERPEnumDescription(ERPCallEnum.CallPrint));
                return true;
            }

            log.DebugFormat("*********************************************************");

            if (job.Integration != null &&
                job.Integration.Type == IntegrationType.Default)
            {
                // When the helper rejects a Default integration's fields, printing is skipped but
                // still reported as success, the same as a disabled kind.
                if (
                    !_integrationHelper.CheckDefaultIntegrationFields(ERPCallEnum.CallPrint,
                        (DefaultIntegrationVO) job.Integration))
                    return true;
            }

            // Recupera a instancia do ERP
            var erp = ERPIntegrationFactory.GetERPInterface(job.FileIntegration, "CallPrint");

            if (erp == null)
            {
                log.ErrorFormat("Não foi possível obter a interface de integração do arquivo {0}", job.FileIntegration);
                log.DebugFormat("Integração não realizada para o documento {0} - {1}", documentKey,
                    printed ? "impresso" : "não impresso");
                return false;
            }

            // Recupera o tipo da integração
            var erpTypeInterface = erp.GetType();

            CallConnection(integrationID, log, erp, erpTypeInterface);

            object[] parameters;

            // A five-parameter CallPrint receives the document key, the printed flag, tpImp, tpOp
            // and the integration ID. Any other signature gets job.JobKey appended as a sixth
            // argument.
            if (erpTypeInterface.GetMethod("CallPrint").GetParameters().Length == 5)
                parameters = new object[] { documentKey, printed, tpImp, tpOp, integrationID };
            else
                parameters = new object[] { documentKey, printed, tpImp, tpOp, integrationID, job.JobKey };

            log.DebugFormat("CallPrint: {0}", documentKey);

            erpTypeInterface.GetMethod("CallPrint").Invoke(erp, parameters);

            return true;
        }

        /// <summary>
        /// Shared by both entry points. It invokes the ERP object's CallConnection by name, passing
        /// only the integration ID.
        /// </summary>
        private void CallConnection(long integrationID, ILog log, object erp, Type erpTypeInterface)
        {
            log.Debug("CallConnection");
            erpTypeInterface.GetMethod("CallConnection").Invoke(erp, new object[] { integrationID });
        }

        /// <summary>
        /// Recupera o nome do método que será invocado para fazer a integração de acordo com o retorno da SEFAZ.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="eERP"></param>
        /// <returns></returns>
        private string GetMethodName(string xmlData, ERPCallEnum eERP, ILog log)
        {
            // Each listed case logs the XML under its own label and returns the ERP method name.
            // CallPrint and any unlisted value return an empty string, which Integrate treats as
            // having nothing to invoke.
            switch (eERP)
            {
                case ERPCallEnum.ReturnSend:
                    log.DebugFormat("ReturnSend: {0}", xmlData);
                    return "CallReturnSend";

                case ERPCallEnum.ReturnCancel:
                    log.DebugFormat("ReturnCancel: {0}", xmlData);
                    return "CallReturnCancel";

                case ERPCallEnum.ReturnInut:
                    log.DebugFormat("ReturnInut: {0}", xmlData);
                    return "CallReturnInut";

                case ERPCallEnum.ReturnError:
                    log.DebugFormat("ReturnError:\n{0}", xmlData);
                    return "CallReturnError";

                case ERPCallEnum.ReturnDPEC:
                    log.DebugFormat("ReturnDPEC: {0}", xmlData);
                    return "CallReturnDPEC";
                case ERPCallEnum.ReturnEPEC:
                    log.DebugFormat("ReturnEPEC: {0}", xmlData);
                    return "CallReturnEPEC";
                case ERPCallEnum.CallSubstitute:
                    log.DebugFormat("CallSubstitute: {0}", xmlData);
                    return "CallSubstitute";

                case ERPCallEnum.ReturnEvent:
                    log.DebugFormat("ReturnEvent: {0}", xmlData);
                    return "CallReturnEvent";
                case ERPCallEnum.ReturnProcEvent:
                    log.DebugFormat("ReturnProcEvent: {0}", xmlData);
                    return "CallReturnProcEvent";
                case ERPCallEnum.ReturnRejectionADe:
                    log.DebugFormat("ReturnRejectionADe: {0}", xmlData);
                    return "CallReturnRejectionADe";
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
