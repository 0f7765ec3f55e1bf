using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    /// <summary>
    /// MDFe job; adds nothing to the electronic job base.
    /// </summary>
    public class TorrelioMdfeJobVO : TorrelioEletronicJobVO
    {
    }

    /// <summary>
    /// Holds the client id and secret that TorrelioJobVO stores as JSON in its PowerBIConfig
    /// string.
    /// </summary>
    public class PowerBIConfig
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        public PowerBIConfig()
        {
        }

        public PowerBIConfig(string clientId, string clientSecret)
        {
            this.ClientId = clientId;
            this.ClientSecret = clientSecret;
        }
    }
}
