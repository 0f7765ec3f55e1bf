// Stand-in for Kentor.AuthServices.IdentityProvider, its signing keys and NullLoggerAdapter.
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Metadata;
using System.Security.Cryptography.X509Certificates;
using Kentor.AuthServices.Configuration;
using Kentor.AuthServices.WebSso;

namespace Kentor.AuthServices
{
    public class IdentityProvider
    {
        public IdentityProvider(EntityId entityId, SPOptions spOptions)
        {
            if (entityId == null) throw new ArgumentNullException("entityId");
            if (spOptions == null) throw new ArgumentNullException("spOptions");
            EntityId = entityId;
            SPOptions = spOptions;
            SigningKeys = new ConfiguredAndLoadedSigningKeysCollection();
        }

        public EntityId EntityId { get; private set; }
        public SPOptions SPOptions { get; private set; }
        public bool AllowUnsolicitedAuthnResponse { get; set; }
        public Saml2BindingType Binding { get; set; }
        /// <summary>
        /// Only stored here, whereas in Kentor true makes the provider load its metadata from
        /// MetadataLocation.
        /// </summary>
        public bool LoadMetadata { get; set; }
        public string MetadataLocation { get; set; }
        public bool WantAuthnRequestsSigned { get; set; }
        public Uri SingleLogoutServiceUrl { get; set; }
        public Uri SingleLogoutServiceResponseUrl { get; set; }
        public ConfiguredAndLoadedSigningKeysCollection SigningKeys { get; private set; }
    }

    public class ConfiguredAndLoadedSigningKeysCollection : Collection<X509Certificate2>
    {
        public void AddConfiguredKey(X509Certificate2 certificate)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");
            Add(certificate);
        }
    }

    public interface ILoggerAdapter
    {
        void WriteInformation(string message);
        void WriteError(string message, Exception ex);
        void WriteVerbose(string message);
    }

    /// <summary>Discards every log line.</summary>
    public class NullLoggerAdapter : ILoggerAdapter
    {
        public void WriteInformation(string message) { }
        public void WriteError(string message, Exception ex) { }
        public void WriteVerbose(string message) { }
    }
}
