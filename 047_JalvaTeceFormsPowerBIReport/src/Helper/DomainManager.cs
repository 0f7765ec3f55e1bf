/*
 * Derives domain-specific names from the "eFormsDomain" app setting. Instance builds a singleton
 * once and caches the registry path. The static helpers read the setting again on every call and
 * insert the domain into service, display, event-log, uninstall-key and directory strings. A blank
 * setting, or a value containing "alterar" in any letter case, leaves every name unchanged.
 * Instance tests with IsNullOrEmpty, so a whitespace-only value counts as a domain there, while
 * the helpers test IsNullOrWhiteSpace and leave names unchanged for it.
 */
using System;
using System.Configuration;

namespace JalvaTec.eForms.PowerBIReport.Helper
{
    public class DomainManager
    {
        /// <summary>
        /// Registry subkey path set only by Instance; the logger appends "\Connector" to it and
        /// opens it under LocalMachine.
        /// </summary>
        public string VirtualPath = string.Empty;
        /// <summary>
        /// Stays empty when no usable domain is configured, even though VirtualPath is still set.
        /// </summary>
        public string Domain = string.Empty;
        public string VirtualKeyPartial = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        private static DomainManager _instance = null;
        private static object _instanceLock = new object();

        private DomainManager()
        {
        }

        public static DomainManager Instance()
        {
            // The check and the creation both sit inside the lock, so concurrent first callers
            // build one instance. Later changes to the setting do not reach the cached instance.
            lock (_instanceLock)
            {
                if (_instance == null)
                {
                    var instance = new DomainManager();

                    var domain = ConfigurationManager.AppSettings["eFormsDomain"];

                    // Example: "ALTERAR" lowercases to "alterar" and takes the else branch, giving
                    // the plain path.
                    if (!string.IsNullOrEmpty(domain) && !domain.ToLower().Contains("alterar"))
                    {
                        instance.Domain = domain;
                        // Example: domain "X" gives "Software\JalvaTec\eForms_X".
                        instance.VirtualPath = @"Software\JalvaTec\eForms_" + domain;
                    }
                    else
                        instance.VirtualPath = @"Software\JalvaTec\eForms";

                    _instance = instance;
                }
                return _instance;
            }
        }

        public static string AddDomainToServiceProcessName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            // Replaces every occurrence, with the dot required. Example: "Svc.eForms.Host" with
            // domain "X" becomes "Svc.eForms_X.Host".
            var serviceNameWithDomain = serviceName.Replace(".eForms", $".eForms_{domain}");

            return serviceNameWithDomain;
        }

        public static string AddDomainToServiceName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            // No dot is required here, so "eForms" anywhere is matched. Example: "eFormsService"
            // becomes "eForms_XService".
            var serviceNameWithDomain = serviceName.Replace("eForms", $"eForms_{domain}");

            return serviceNameWithDomain;
        }

        public static string AddDomainToServiceExhibitionName(string serviceName)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return serviceName;

            // The leading space is part of the match, so a name that begins with "e-Forms" is
            // returned unchanged.
            var serviceNameWithDomain = serviceName.Replace(" e-Forms", $" e-Forms_{domain}");

            return serviceNameWithDomain;
        }

        public static string AddDomainToEventLog(string eventLogString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return eventLogString;

            // The domain is joined with a space, not an underscore. Example: "Log eForms" becomes
            // "Log eForms X".
            return eventLogString.Replace(" eForms", $" eForms {domain}");
        }

        public static string AddDomainToVirtualKey(string virtualKeyString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];
            // The backslash is prepended before the domain check, so it appears even when the name
            // is returned without a domain.
            virtualKeyString = @"\" + virtualKeyString;

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return virtualKeyString;

            return virtualKeyString.Replace(" eForms", $" eForms_{domain}");
        }

        public static string AddDomainToDirectoryRegistry(string directoryRegistryString)
        {
            var domain = ConfigurationManager.AppSettings["eFormsDomain"];

            if (string.IsNullOrWhiteSpace(domain) || domain.ToLower().Contains("alterar"))
                return directoryRegistryString;

            // The match needs the trailing backslash. Example: "C:\eForms\bin" becomes
            // "C:\eForms_X\bin", while a path ending in "eForms" is left as is.
            return directoryRegistryString.Replace(@"eForms\", $@"eForms_{domain}\");
        }
    }
}
