/*
 * Holds a client ID and secret, set either through the parameterless constructor and the setters
 * or through the two-argument constructor.
 */
namespace JalvaTec.eForms.Services.Business.PowerBI
{
    public class PowerBIConfig
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        public PowerBIConfig()
        {
        }

        public PowerBIConfig(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
