using JalvaTec.License.Client.DAO;
using JalvaTec.License.Util;
using JalvaTec.License.Util.ExceptionExtension;
using JalvaTec.License.VO;
using System;
using System.Collections.Generic;

namespace JalvaTec.License.Client.Service
{
    /// <summary>
    /// Pass-through to the DAO, except for the licence, which is read the way the support
    /// component reads it: the last activated row, decrypted and deserialized.
    /// </summary>
    internal class ClientServiceImpl : IClientService
    {
        private readonly IClientDAO _clientDAO;

        public ClientServiceImpl()
        {
            _clientDAO = new ClientDAOImpl();
        }

        public void UpdateLicenseTransmission(LicenseTransmissionVO transmission)
        {
            _clientDAO.UpdateLicenseTransmission(transmission);
        }

        public void UpdateTokenLicense(Guid licenseGuid, string newToken)
        {
            _clientDAO.UpdateTokenLicense(licenseGuid, newToken);
        }

        public void SaveLotTransmission(LicenseTransmissionVO transmission)
        {
            _clientDAO.SaveLotTransmission(transmission);
        }

        public List<LicenseTransmissionVO> GetLotForTransmission()
        {
            return _clientDAO.GetLotForTransmission();
        }

        /// <summary>
        /// Throws LicenseNotFoundException when no activated licence is stored; returns null when
        /// the stored licence cannot be read.
        /// </summary>
        public LicenseVO GetLastLicense()
        {
            var xml = _clientDAO.GetLastLicense();
            if (string.IsNullOrEmpty(xml))
            {
                throw new LicenseNotFoundException();
            }

            return Serializer.DeserializeXML(Encryption.DecryptLicense(xml), typeof(LicenseVO)) as LicenseVO;
        }

        public string GetLastToken()
        {
            return _clientDAO.GetLastToken();
        }

        public string GetDatabaseInformation()
        {
            return _clientDAO.GetDatabaseInformation();
        }

        public ConfigLicensePackageVO GetDataPackageConfig()
        {
            return _clientDAO.GetDataPackageConfig();
        }

        public byte[] GetConfiguration(List<TableConfigVO> tablesConfig)
        {
            return _clientDAO.GetConfiguration(tablesConfig);
        }

        public void UpdatePackageConfig(ConfigLicensePackageVO tablesConfig)
        {
            _clientDAO.UpdatePackageConfig(tablesConfig);
        }
    }
}
