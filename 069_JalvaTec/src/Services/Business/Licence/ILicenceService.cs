using JalvaTec.Core.Service;

namespace JalvaTec.Services.Business.Licence {

    /// <summary>
    /// Within this interface the key and company name are read-only, so a key can only be supplied
    /// through InsertLicense or CreateLicense.
    /// </summary>
    public interface ILicenceService : IBusinessService {
        
        void CreateLicense();


        void InsertLicense(string Key);
        /// <summary>
        /// Verifica se a licença ainda é valida.
        /// </summary>
        void CheckLicense();


        /// <summary>
        /// Chave da Licença
        /// </summary>
        string LicenseKey { get; }

        /// <summary>
        /// Empresa proprietária da licença
        /// </summary>
        string LicenseCompanyName { get; }

        /// <summary>
        /// Verifica se possui licenca válida
        /// </summary>
        bool HasKey();

        void ReloadLicenseInMemory();

        void RecalculateDays();

    }

}
