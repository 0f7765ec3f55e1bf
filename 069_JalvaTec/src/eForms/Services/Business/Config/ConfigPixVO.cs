/*
 * Holds Pix settings: a switch and three API URLs, plus retry settings that default to 3 attempts
 * with 1 as the time between them.
 */
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigPixVO
    {
        public bool UsePix { get; set; }

        public string UrlApiPix { get; set; }

        public string UrlApiIdentity { get; set; }

        public string UrlApiConfig { get; set; }

        public int NumberOfAttempts { get; set; }

        public int TimeBetweenAttempts { get; set; }

        public ConfigPixVO()
        {
            this.NumberOfAttempts = 3;
            this.TimeBetweenAttempts = 1;
        }
    }
}
