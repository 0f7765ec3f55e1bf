/*
 * Groups federation settings into one root object holding identity-provider and service-provider
 * sections, with a flag to switch federation on. The root's constructor builds both sections, so
 * after construction neither is null.
 */
using System;
namespace JalvaTec.eForms.Services.Business.ADFS
{
    [Serializable]
    public class AdfsConfig
    {
        public bool EnableFederation { get; set; }
        public IdentityProviderConfig IdentityProvider { get; set; }
        public ServiceProviderConfig ServiceProvider { get; set; }
        /// <summary>
        /// Creating both sections here lets callers set nested values such as
        /// IdentityProvider.IdpEntityId straight away.
        /// </summary>
        public AdfsConfig()
        {
            IdentityProvider = new IdentityProviderConfig();
            ServiceProvider = new ServiceProviderConfig();
        }
    }

    public class IdentityProviderConfig
    {
        public bool AllowUnsolicitedAuthnResponse { get; set; }
        public int Binding { get; set; }
        public string IdpEntityId { get; set; }
        public string IdpMetadata { get; set; }
        public string SingleLogoutServiceUrl { get; set; }
        public bool LoadMetadata { get; set; }
        public bool WantAuthnRequestsSigned { get; set; }
        /// <summary>
        /// Defaults are Binding 2, LoadMetadata true and AllowUnsolicitedAuthnResponse true, while
        /// WantAuthnRequestsSigned stays false.
        /// </summary>
        public IdentityProviderConfig()
        {
            Binding = 2;
            LoadMetadata = true;
            AllowUnsolicitedAuthnResponse = true;
        }
    }

    /// <summary>
    /// There is no constructor, so every string here starts as null until set.
    /// </summary>
    public class ServiceProviderConfig 
    {
        /// <summary>
        /// The Monitor and Cold applications each get a root URL and an entity id.
        /// </summary>
        public string MonitorApplicationRootUrl { get; set; }
        public string MonitorApplicationEntityId { get; set; }
        public string ColdApplicationRootUrl { get; set; }
        public string ColdApplicationEntityId { get; set; }
        public string CertificateName { get; set; }
        public string ServiceCertificateName { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationUrl { get; set; }
    }
}
