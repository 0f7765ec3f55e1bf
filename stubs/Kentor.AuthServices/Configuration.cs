// Stand-in for Kentor.AuthServices.Configuration: SPOptions, ServiceCertificate, Federation, Options.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Configuration;
using System.IdentityModel.Metadata;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Kentor.AuthServices.Metadata;

namespace Kentor.AuthServices.Configuration
{
    public interface IOptions
    {
        SPOptions SPOptions { get; }
        IList<IdentityProvider> IdentityProviders { get; }
        IList<Federation> Federations { get; }
    }

    public enum CertificateUse { Both = 3, Signing = 1, Encryption = 2 }

    public enum SigningBehavior { IfIdpWantAuthnRequestsSigned = 0, Always = 1, Never = 2 }

    public class ServiceCertificate
    {
        public ServiceCertificate() { Use = CertificateUse.Both; }
        public X509Certificate2 Certificate { get; set; }
        public CertificateUse Use { get; set; }
    }

    public class SPOptions
    {
        private IdentityConfiguration identityConfiguration;

        public SPOptions()
        {
            ServiceCertificates = new Collection<ServiceCertificate>();
            AttributeConsumingServices = new List<AttributeConsumingService>();
            Logger = new NullLoggerAdapter();
        }

        public EntityId EntityId { get; set; }
        public Uri ReturnUrl { get; set; }
        public Organization Organization { get; set; }
        public Collection<ServiceCertificate> ServiceCertificates { get; private set; }
        public ICollection<AttributeConsumingService> AttributeConsumingServices { get; private set; }
        public SigningBehavior AuthenticateRequestSigningBehavior { get; set; }
        public ILoggerAdapter Logger { get; set; }

        public IdentityConfiguration SystemIdentityModelIdentityConfiguration
        {
            get { return identityConfiguration ?? (identityConfiguration = new IdentityConfiguration(false)); }
        }
    }

    /// <summary>A federation whose metadata lists identity providers. Nothing is fetched here: the
    /// location is kept and the options learn of the federation.</summary>
    public class Federation
    {
        public Federation(string metadataLocation, bool allowUnsolicitedAuthnResponse, IOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");
            MetadataLocation = metadataLocation;
            AllowUnsolicitedAuthnResponse = allowUnsolicitedAuthnResponse;
            // Only this federation is recorded, and the options' IdentityProviders stay unchanged,
            // whereas Kentor's Federation downloads the metadata from the location and adds the
            // identity providers it lists.
            options.Federations.Add(this);
        }

        public string MetadataLocation { get; private set; }
        public bool AllowUnsolicitedAuthnResponse { get; private set; }
    }

    public static class Options
    {
        public const string RsaSha256Uri = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

        /// <summary>Lets XML signatures use RSA with SHA-256.</summary>
        public static void GlobalEnableSha256XmlSignatures()
        {
            CryptoConfig.AddAlgorithm(typeof(RsaPkcs1Sha256SignatureDescription), RsaSha256Uri);
        }
    }

    public class RsaPkcs1Sha256SignatureDescription : SignatureDescription
    {
        public RsaPkcs1Sha256SignatureDescription()
        {
            KeyAlgorithm = typeof(RSACryptoServiceProvider).FullName;
            DigestAlgorithm = typeof(SHA256Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            var deformatter = new RSAPKCS1SignatureDeformatter(key);
            deformatter.SetHashAlgorithm("SHA256");
            return deformatter;
        }

        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            var formatter = new RSAPKCS1SignatureFormatter(key);
            formatter.SetHashAlgorithm("SHA256");
            return formatter;
        }
    }
}
