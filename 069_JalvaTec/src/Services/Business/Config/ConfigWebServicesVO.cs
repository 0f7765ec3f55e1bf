using System.Data.SqlClient;
using System.Xml.Serialization;

using JalvaTec.Util.Manager;
using JalvaTec.eForms.Services.Services;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.eFormsMessages.StatusMessage;
using JalvaTec.eFormsMessages.ReceiveMessage;
using JalvaTec.eFormsMessages.OSMessage;
using JalvaTec.eForms.Core.SEFAZ;
using JalvaTec.eForms.VO.Synchronise;
using Microsoft.Win32;
using JalvaTec.eForms.VO.Certification;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Messages;

namespace JalvaTec.Services.Business.Config
{
    /// <summary>
    /// Plain settings record. TpEmis is a string, the same form as LogDocumentVO.TpEmis, while Uf
    /// and TpAmb are integers.
    /// </summary>
    public class ConfigWebServicesVO
    {
        public string TpEmis { get; set; }
        public int Uf { get; set; }
        public int TpAmb { get; set; }
        public string DescWebService { get; set; }
        public string VersionCab { get; set; }
    }
}
