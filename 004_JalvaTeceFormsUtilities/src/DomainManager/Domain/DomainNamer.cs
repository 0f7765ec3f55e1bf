/*
 * Inserts a configured domain name after a fixed "eForms" marker in process, service, display,
 * event log, virtual key and registry strings. Every method first checks UseDomainName and returns
 * its input unchanged when that is false. The replacements use string.Replace, which is ordinal
 * and case-sensitive and replaces every occurrence, so a name that already carries the domain gets
 * it added a second time.
 */
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.Utilities.DomainManager.Domain
{
    public class DomainNamer
    {
        private string _domainName;
        /// <summary>
        /// True only when the domain has a character other than a plain space and does not contain
        /// "alterar" in any casing. For example, "X" qualifies, while "ALTERAR" and "   " do not. A
        /// tab-only value counts as a domain.
        /// </summary>
        public virtual bool UseDomainName => _domainName.NotEmptyNullOrWhiteSpace() && _domainName.Exists("alterar") == false;

        public DomainNamer(string domainName)
        {
            _domainName = domainName;
        }

        public virtual string GetProcessNameWithDomain(string processName)
        {
            if (!UseDomainName)
                return processName;

            // With domain "X", "JalvaTec.eForms.exe" becomes "JalvaTec.eForms_X.exe".
            var domainToProcess = ".eForms_" + _domainName;
            return processName.Replace(".eForms", domainToProcess);
        }

        public virtual string GetServiceNameWithDomain(string serviceName) 
        {
            if (!UseDomainName)
                return serviceName;

            var domainToService = "eForms_" + _domainName;

            return serviceName.Replace("eForms", domainToService);
        }

        public virtual string GetServiceDisplayNameWithDomain(string serviceName)
        {
            if (!UseDomainName)
                return serviceName;

            var domainTodisplayName = " e-Forms_" + _domainName;

            // The leading space is part of the match, so "JalvaTec e-Forms Service" becomes
            // "JalvaTec e-Forms_X Service", but "e-Forms" at the very start is left alone.
            return serviceName.Replace(" e-Forms", domainTodisplayName);
        }

        public virtual string GetEventLogNameWithDomain(string eventLog)
        {
            if (!UseDomainName)
                return eventLog;

            // Uses a space, not an underscore: "JalvaTec eForms" becomes "JalvaTec eForms X".
            var domain = " eForms " + _domainName;
            return eventLog.Replace(" eForms", domain);
        }

        public virtual string GetVirtualKeyWithDomain(string virtualKey)
        {
            if (!UseDomainName)
                return virtualKey;

            var domain = "eForms_" + _domainName;
            return virtualKey.Replace("eForms", domain);
        }

        public virtual string GetRegistryDirectoryWithDomain(string directoryRegistry)
        {
            if (!UseDomainName)
                return directoryRegistry;

            var domain = "eForms_" + _domainName + "\\";
            // Only "eForms" followed by a backslash matches. So "Software\JalvaTec\eForms\Config"
            // becomes "Software\JalvaTec\eForms_X\Config", while a path ending in "eForms" stays
            // as it is.
            return directoryRegistry.Replace(@"eForms\", domain);
        }
    }
}
