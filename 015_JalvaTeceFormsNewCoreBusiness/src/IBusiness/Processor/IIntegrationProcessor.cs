/*
 * Extends IProcessor with the steps of an integration processor. Document keys come back as valid
 * and invalid string lists, and long log document IDs are derived from those keys. CallIntegration
 * returns a bool.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Integration Processor, as AbstractIntegrationProcessor (015) implements it.
    /// </summary>
    public interface IIntegrationProcessor : IProcessor
    {
        string GetFileType();
        List<string> GetKeysFromXml();
        List<string> GetInvalidKeysFromXml();
        List<long> GetLogDocIDsFromXmlKeys();
        void VerifyDocumentKey();
        string GetTpEmis(string documentKey);
        bool CallIntegration();
        /// <summary>
        /// erpIntegrationType is passed by ref, so the implementation can change the caller's
        /// ERPCallEnum value as well as returning the data list.
        /// </summary>
        IList<string> GetIntegrationData(ref ERPCallEnum erpIntegrationType, string documentkey);
        void Process();
        void Recovery(Exception ex);
        string Name { get; }
    }
}
