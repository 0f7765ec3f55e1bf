/*
 * Sits between callers and the license service. Load decrypts and deserializes a license XML,
 * saves it through the service and keeps the parsed license in the public License field;
 * ActivateLicense then activates that in-memory license. Load must therefore succeed before
 * ActivateLicense, which refuses to run while License is null. Failures during decryption,
 * deserialization, saving and activation, and inside ValidateCnpj, are caught and turned into
 * distinct status values instead of exceptions. The remaining queries forward straight to the
 * service.
 */
using System;
using JalvaTec.License.Log;
using JalvaTec.License.SupportComponent.Service;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.SupportComponent.Controller
{
    internal class SupportComponentControllerImpl : ISupportComponentController
    {
        private readonly ILog _log;
        private ILicenseService _service;
        /// <summary>
        /// Holds the license parsed by the last Load. It is set to null when saving fails and is
        /// read by ActivateLicense.
        /// </summary>
        public LicenseVO License;

        /// <summary>
        /// Each instance creates its own logger and its own LicenseServiceImpl; nothing is passed
        /// in.
        /// </summary>
        public SupportComponentControllerImpl()
        {
            _log = Util.LicenseLogFactory.Instance.GetLogger("SupportComponentController");
            _service = new LicenseServiceImpl();
        }

        /// <summary>
        /// Returns LicenseErrorDecrypt when decryption gives null or empty text, and
        /// LicenseErrorDeserialize when parsing fails. Otherwise it returns the status the service
        /// gives for the save, and only LicenseLoad counts as success. Any other exception,
        /// including one thrown by the save, becomes LicenseErrorOnLoad.
        /// </summary>
        public ActivateLicenseStatusEnum Load(string licenseXml)
        {
            try
            {
                _log.Debug("Iniciando o processo de descriptografia da licença");
                var file = DecryptLicense(licenseXml);
                if (string.IsNullOrEmpty(file))
                {
                    _log.Warn("Não foi possivel concluir o processo de ativação de licença.");
                    return ActivateLicenseStatusEnum.LicenseErrorDecrypt;
                }

                // The decrypted text is what gets parsed, but the encrypted input is what gets
                // stored below.
                License      = DeserializeLicenseXml(file);
                if (License == null)
                {
                    _log.Debug("Não foi possivel salvar a licença. Erro ao carregar objeto.");
                    return ActivateLicenseStatusEnum.LicenseErrorDeserialize;
                }

                _log.Debug("Salvando licença em banco.");
                // Stores the original encrypted XML, keyed by the GUID read from the decrypted
                // license.
                var saveResult = _service.SaveLicenseXml(licenseXml, License.LicenseId);
                if (saveResult != ActivateLicenseStatusEnum.LicenseLoad)
                {
                    _log.Debug("Licença não pode ser salva. Removendo a mesma da memoria.");
                    // Clearing the license makes a later ActivateLicense return LicenseNotFoundInMemory instead
                    // of activating an unsaved license.
                    License = null;
                }
                else
                {
                    _log.Debug("Licença salva com sucesso");
                }

                return saveResult;
            }
            catch (Exception ex)
            {
                _log.Debug("Ocorreu um erro ao salvar a Licença.");
                _log.ErrorFormat("Não foi possivel carregar a licença.\nErro reportado: {0}", ex.Message);
                return ActivateLicenseStatusEnum.LicenseErrorOnLoad;
            }
        }

        /// <summary>
        /// Requires a prior successful Load. If the service throws, the license row is removed
        /// through RemoveObsoleteLicense and LicenseErrorOnActivate is returned, while the License
        /// field stays set. An exception thrown by that removal is not caught and reaches the
        /// caller.
        /// </summary>
        public ActivateLicenseStatusEnum ActivateLicense()
        {
            _log.Info("Iniciando ativação de licença.");
            if (License == null)
            {
                _log.Debug("Não é possivel ativar uma licença que não esteja em memoria.");
                return ActivateLicenseStatusEnum.LicenseNotFoundInMemory;
            }

            try
            {
                
                return _service.ActivateLicense(License);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Não foi possivel realizar a ativação da licença.\nErro reportado: {0}", ex.Message);
                _log.Info(string.Format("Removendo licença do banco com o guid {0}.", License.LicenseId));
                _service.RemoveObsoleteLicense(License);
                
                return ActivateLicenseStatusEnum.LicenseErrorOnActivate;
            }
        }

        /// <summary>
        /// Any exception is logged and reported as ProductNotRegistered (1), a refusal.
        /// </summary>
        public int ValidateCnpj(string cnpj, ProductCode productCode, DateTime date)
        {
            try
            {
                return _service.ValidateCnpj(cnpj, productCode, date);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao validar CNPJ. Mensagem: {0}, ST: {1}", ex.Message, ex.StackTrace);
                return (int)CnpjStatusEnum.ProductNotRegistered;
            }
        }

        /// <summary>
        /// This and the next three queries forward to the service unchanged; exceptions from them
        /// reach the caller.
        /// </summary>
        public string[] GetCnpjList(ProductCode productCode)
        {
            return _service.GetCnpjList(productCode);
        }

        public string[] GetValidCnpjList(ProductCode productCode)
        {
            return _service.GetValidCnpjList(productCode);
        }

        public string GetGraceTime()
        {
            return _service.GetGraceTime();
        }

        public LicenseDetailsVO GetLicenseDetails()
        {
            return _service.GetLicenseDetails();
        }

        /// <summary>
        /// Returns null on failure so Load can report LicenseErrorDecrypt rather than LicenseErrorOnLoad.
        /// </summary>
        private string DecryptLicense(string licenseXml)
        {
            try
            {
                return Util.Encryption.DecryptLicense(licenseXml);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao descriptografar o xml de licenca. Erro: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns null on failure so Load can report LicenseErrorDeserialize.
        /// </summary>
        private LicenseVO DeserializeLicenseXml(string licenseXml)
        {
            try
            {
                return Util.Serializer.DeserializeXML<LicenseVO>(licenseXml);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Não foi possivel carregar a licença. Erro: {0}", ex.Message);
                return null;
            }
        }

    }
}
