/*
 * Gives static access to authentication settings read from the JallaTec/AuthenticationSettings
 * configuration section.
 */
using System.Configuration;
using JallaTec.Infra.Settings.Entities;

namespace JallaTec.Infra.Settings
{
    public static class JallaTecSettings
    {
        private static AuthenticationSettings _authSettings;        
        /// <summary>
        /// GetSection returns whatever the registered section handler built, cast here to
        /// AuthenticationSettings.
        /// </summary>
        public static AuthenticationSettings AuthenticationSettings => _authSettings ?? (AuthenticationSettings) ConfigurationManager.GetSection("JallaTec/AuthenticationSettings");
    }
}
