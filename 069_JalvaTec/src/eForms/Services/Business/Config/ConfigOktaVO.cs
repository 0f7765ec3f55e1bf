/*
 * Holds Okta sign-in settings: a switch, client id and secret, the Okta URL, two login URLs and a
 * logout URL.
 */
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigOktaVO
    {
        public bool UseOkta { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
        
        public string Url { get; set; }
        
        public string UrleMonitorLogin { get; set; }
        
        public string UrlColdWebLogin { get; set; }
        
        public string UrlLogout { get; set; }
    }
}
