/*
 * Pairs a client id with its client secret. The two-argument constructor sets both; the empty
 * constructor leaves both null.
 */
namespace JalvaTec.eForms.PowerBIReport.Domain.Shared
{
    public class PowerBIConfig
    {
        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public PowerBIConfig() { }

        public PowerBIConfig(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
