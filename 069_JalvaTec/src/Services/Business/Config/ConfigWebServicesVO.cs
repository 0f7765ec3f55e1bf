/*
 * Carries one web-service record as five plain properties, TpEmis, Uf, TpAmb, DescWebService and
 * VersionCab, with no logic or defaults of its own.
 */
using System.Data.SqlClient;
using System.Xml.Serialization;

using JalvaTec.Util.Manager;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using Microsoft.Win32;
using JalvaTec.eForms.Services.Business;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigWebServicesVO
    {
        public string TpEmis { get; set; }
        public int Uf { get; set; }
        public int TpAmb { get; set; }
        public string DescWebService { get; set; }
        public string VersionCab { get; set; }
    }
}
