/*
 * Adapts license transmission data between callers and a ClientServiceImpl that the constructor
 * creates. Outgoing messages are serialized to XML and compressed as UTF-8 text before the service
 * receives them. Token updates are checked before they are passed on, and the remaining methods
 * hand their calls straight to the service.
 */
using JalvaTec.License.Util;
using JalvaTec.License.VO;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.License.Client.Controller
{
    public class ClientServiceControllerImpl : IClientServiceController
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every call on this controller reaches
        /// the same ClientServiceImpl.
        /// </summary>
        private Service.IClientService _clientService;

        public ClientServiceControllerImpl()
        {
            this._clientService = new JalvaTec.License.Client.Service.ClientServiceImpl();
        }

        public void UpdateLicenseTransmission(LicenseTransmissionVO transmission)
        {
            // Only the reply (CrossTalkReturn) is serialized here, and its compressed text is
            // written onto the caller's own transmission object before the service stores it.
            string xml = Serializer.Serialize(transmission.CrossTalkReturn);
            transmission.CrossTalkReturnCompress = Compression.Compress(xml, Encoding.UTF8);
            _clientService.UpdateLicenseTransmission(transmission);
        }

        public void UpdateTokenLicense(LicenseTransmissionVO transmission)
        {
            var tokenAtualizado = transmission.CrossTalkReturn.CrossTalkHeader.Token;

            // A null or empty token throws before the service is called, so this path can never
            // store a blank token.
            if (string.IsNullOrEmpty(tokenAtualizado))
            {
                throw new Exception("Novo Token não pode ser vazio para UpdateTokenLicense");
            }

            // The GUID comes from the emission body and the token from the reply header, so the
            // transmission must carry both, with every nested part non-null.
            var licenseGuid = transmission.CrossTalkEmission.CrossTalkBody.LicenseActivation.LicenseGuid;
            _clientService.UpdateTokenLicense(licenseGuid, tokenAtualizado);
        }

        public void SaveLotTransmission(CrossTalkMessage crossTalkMessage)
        {
            string xml = Serializer.Serialize(crossTalkMessage);
            string compress = Compression.Compress(xml, Encoding.UTF8);

            // A new record is built rather than reusing the message: the header GUID becomes the
            // transmission id, the header time becomes its date, and the status starts at 0.
            LicenseTransmissionVO licenseTransmission = new LicenseTransmissionVO();
            licenseTransmission.TransmissionId = crossTalkMessage.CrossTalkHeader.GUID;
            licenseTransmission.TransmissionDate = crossTalkMessage.CrossTalkHeader.DateTime;
            licenseTransmission.Status = 0;
            licenseTransmission.CrossTalkEmissionCompress = compress;

            _clientService.SaveLotTransmission(licenseTransmission);
        }

        public List<LicenseTransmissionVO> GetLotForTransmission()
        {
            return _clientService.GetLotForTransmission();
        }

        public LicenseVO GetLastLicense()
        {
            // A null from the service becomes an empty LicenseVO, so callers of this method never
            // receive null.
            return _clientService.GetLastLicense() ?? new LicenseVO();
        }

        public string GetLastToken()
        {
            return this._clientService.GetLastToken();
        }

        public string GetDatabaseInformation()
        {
            return this._clientService.GetDatabaseInformation();
        }

        public ConfigLicensePackageVO GetDataPackageConfig()
        {
            return this._clientService.GetDataPackageConfig();
        }

        public byte[] GetConfiguration(List<TableConfigVO> tablesConfig)
        {
            return this._clientService.GetConfiguration(tablesConfig);
        }

        public void UpdatePackageConfig(ConfigLicensePackageVO packConfig)
        {
            this._clientService.UpdatePackageConfig(packConfig);
        }
    }
}
