/*
 * Builds one DomainNamer from the eFormsDomain setting and exposes its six renaming methods, plus
 * fixed registry key paths, through a lazily created shared instance. Every wrapper forwards to
 * whatever DomainNamer the property currently holds, while VirtualPath is computed once in the
 * constructor. Assigning a new DomainNamer later therefore changes the wrappers' results but not
 * VirtualPath.
 */
using JalvaTec.eForms.Utilities.DomainManager.Domain;

namespace JalvaTec.eForms.Utilities.DomainManager
{
    public class DomainService
    {
        /// <summary>
        /// Created on the first read of Instance. The constructor is public, so other instances can
        /// still be made, and they are independent of this one.
        /// </summary>
        private static DomainService _instance = null;
        private static object _instanceLock = new object(); 
        
        public DomainService()
        {
            ConfigManager = new ConfigManager();
            DomainNamer = new DomainNamer(ConfigManager.GetEFormsDomain());
            // Adds the domain to the product key, e.g. "Software\JalvaTec\eForms_X" when the domain
            // is "X".
            VirtualPath = DomainNamer.GetVirtualKeyWithDomain(@"Software\JalvaTec\eForms");
            VirtualKeyPartial = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            VirtualPathSelderix = @"SOFTWARE\JALVATEC\PORTALAVON";
        }

        public static DomainService Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so concurrent first reads
                // create a single instance. After that the setting is never read again, and a
                // changed eFormsDomain only affects instances created later.
                lock (_instanceLock)
                {
                    if (_instance == null)
                        _instance = new DomainService();

                    return _instance;
                }
            }
        }

        public ConfigManager ConfigManager { get; set; }

        public virtual DomainNamer DomainNamer { get; set; }
        public virtual string VirtualPathSelderix { get; set; }
        public virtual string VirtualPath { get; set; }
        /// <summary>
        /// Getter-only, so only the constructor can set it; a subclass can still override it.
        /// </summary>
        public virtual string VirtualKeyPartial { get; }

        public virtual string GetProcessNameWithDomain(string processName)
        {
            return DomainNamer.GetProcessNameWithDomain(processName);
        }

        public virtual string GetServiceNameWithDomain(string serviceName)
        {
            return DomainNamer.GetServiceNameWithDomain(serviceName);
        }

        public virtual string GetServiceDisplayNameWithDomain(string serviceName)
        {
            return DomainNamer.GetServiceDisplayNameWithDomain(serviceName);
        }

        public virtual string GetEventLogNameWithDomain(string eventLog)
        {
            return DomainNamer.GetEventLogNameWithDomain(eventLog);
        }

        public virtual string GetVirtualKeyWithDomain(string virtualKey)
        {
            return DomainNamer.GetVirtualKeyWithDomain(virtualKey);
        }

        public virtual string GetRegistryDirectoryWithDomain(string directoryRegistry)
        {
            return DomainNamer.GetRegistryDirectoryWithDomain(directoryRegistry);
        }
    }
}
