/*
 * Reads the eFormsDomain app setting, giving null when the key is absent.
 */
using System.Configuration;

namespace JalvaTec.eForms.Utilities.DomainManager
{
    public class ConfigManager
    {
        public virtual string GetEFormsDomain()
        {
            return ConfigurationManager.AppSettings["eFormsDomain"];
        }
    }
}
