/*
 * Reads the eFormsDomain app setting and weaves it into registry paths, process names, display
 * names and event log text. Instance reads the setting once and caches VirtualPath, which
 * LogFactory opens under HKEY_LOCAL_MACHINE; each static helper reads the setting again on every
 * call. A missing value, or one containing alterar in any letter case, means no domain, and the
 * helpers then return their input unchanged.
 */
using System;
using System.Configuration;

namespace JalvaTec.Util.Manager
{
    public class DomainManager
    {
        /// <summary>
        /// Set only by Instance; VirtualPath is a registry path relative to a hive.
        /// </summary>
        public string VirtualPath = String.Empty;
        public string Domain = String.Empty;
        public string VirtualKeyPartial = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        private static DomainManager _instance = null;
        private static readonly object _instanceLock = new object();

        private DomainManager()
        {
        }

        /// <summary>
        /// Builds the cached instance once under the lock, so later changes to the setting are not
        /// seen. It tests only for null or empty, while the helpers also treat whitespace as no
        /// domain, so a domain of spaces still gives eForms_ followed by those spaces here.
        /// </summary>
        public static DomainManager Instance()
        {
            lock (_instanceLock)
            {
                if (_instance == null)
                {
                    var currentInstance = new DomainManager();
                    var domain = ConfigurationManager.AppSettings["eFormsDomain"];

                    if (!String.IsNullOrEmpty(domain) && !domain.ToLower().Contains("alterar"))
                    {
                        currentInstance.Domain = domain;
                        // For example, domain "Loja1" gives the registry path
                        // Software\JalvaTec\eForms_Loja1.
                        currentInstance.VirtualPath = @"Software\JalvaTec\eForms_" + domain;
                    }
                    else
                        currentInstance.VirtualPath = @"Software\JalvaTec\eForms";

                    _instance = currentInstance;
                }

                return _instance;
            }
        }

        /// <summary>
        /// LogFactory uses this to build the executable name prefixes it scans for.
        /// </summary>
        public static string AddDomainToServiceProcessName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            // For example, "JalvaTec.eForms.ColdService." becomes
            // "JalvaTec.eForms_Loja1.ColdService.". Every occurrence is replaced.
            var result = serviceName.Replace(".eForms", String.Format(".eForms_{0}", domain));
            return result;
        }

        /// <summary>
        /// Replaces eForms anywhere, with no leading dot needed: eForms.Connector becomes
        /// eForms_Loja1.Connector.
        /// </summary>
        public static string AddDomainToServiceName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            var result = serviceName.Replace("eForms", String.Format("eForms_{0}", domain));
            return result;
        }

        /// <summary>
        /// Matches only e-Forms preceded by a space: Connector e-Forms becomes Connector
        /// e-Forms_Loja1.
        /// </summary>
        public static string AddDomainToServiceExhibitionName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            var result = serviceName.Replace(" e-Forms", String.Format(" e-Forms_{0}", domain));
            return result;
        }

        /// <summary>
        /// Here the domain is joined with a space, not an underscore: Service eForms becomes
        /// Service eForms Loja1.
        /// </summary>
        public static string AddDomainToEventLog(string eventLogString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return eventLogString;

            return eventLogString.Replace(" eForms", String.Format(" eForms {0}", domain));
        }

        public static string AddDomainToVirtualKey(string virtualKeyString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            // The leading backslash is added whether or not a domain is set: JalvaTec eForms
            // becomes \JalvaTec eForms_Loja1, or \JalvaTec eForms without a domain.
            virtualKeyString = @"\" + virtualKeyString;
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return virtualKeyString;

            return virtualKeyString.Replace(" eForms", String.Format(" eForms_{0}", domain));
        }

        /// <summary>
        /// Only eForms followed by a backslash changes: Software\JalvaTec\eForms\Connector becomes
        /// Software\JalvaTec\eForms_Loja1\Connector.
        /// </summary>
        public static string AddDomainToDirectoryRegistry(string directoryRegistryString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            if (String.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return directoryRegistryString;

            return directoryRegistryString.Replace(@"eForms\", String.Format(@"eForms_{0}\", domain));
        }
    }
}
