/*
 * Builds the SAML2 single sign-on setup for an ADFS identity provider with Kentor.AuthServices,
 * using settings stored in the application's config service. GetAdfsConfig loads those settings,
 * and CreateAuthServicesOptions turns them into authentication options. It first gets service
 * provider options from CreateSPOptions, then adds one identity provider and registers federation
 * metadata on the same options object. Certificates for both signing steps are looked up by name
 * through CertificatesManager.
 */
using Kentor.AuthServices;
using Kentor.AuthServices.Configuration;
using Kentor.AuthServices.Metadata;
using Kentor.AuthServices.Owin;
using Kentor.AuthServices.WebSso;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using System;
using System.IdentityModel.Metadata;
using System.Security.Claims;
using System.Web.Mvc;

namespace eMonitor.Helpers
{
    public class AdfsAuthHelper
    {
        public static AdfsConfig GetAdfsConfig()
        {
            IConfigService configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // When nothing is stored, a default-constructed AdfsConfig is returned instead of
            // null, so callers always get an object.
            AdfsConfig config = configService.GetConfig<AdfsConfig>(ParametersType.ParamatersADFS) ?? new AdfsConfig();

            return config;
        }

        public static KentorAuthServicesAuthenticationOptions CreateAuthServicesOptions(AdfsConfig config)
        {
            var spOptions = CreateSPOptions(config);

            // Passing false stops Kentor from reading its settings from the web.config section, so
            // every value comes from the stored config.
            var authServicesOptions = new KentorAuthServicesAuthenticationOptions(false)
            {
                SPOptions = spOptions
            };

            // The stored binding is cast straight to Saml2BindingType, so it must hold a valid
            // enum number. new Uri throws if the logout URL is missing or malformed. Logout
            // responses go to the same /Federation/Login address that the SP options use as
            // ReturnUrl.
            var idp = new IdentityProvider(new EntityId(config.IdentityProvider.IdpEntityId), spOptions)
            {
                AllowUnsolicitedAuthnResponse = config.IdentityProvider.AllowUnsolicitedAuthnResponse,
                Binding = (Saml2BindingType)config.IdentityProvider.Binding,
                LoadMetadata = config.IdentityProvider.LoadMetadata,
                MetadataLocation = config.IdentityProvider.IdpMetadata,
                WantAuthnRequestsSigned = config.IdentityProvider.WantAuthnRequestsSigned,
                SingleLogoutServiceUrl = new Uri(config.IdentityProvider.SingleLogoutServiceUrl),
                SingleLogoutServiceResponseUrl = new Uri($"{config.ServiceProvider.MonitorApplicationRootUrl}/Federation/Login")
            };

            // The certificate named by CertificateName is added to the identity provider's signing
            // keys only when requests must be signed. This name is separate from the
            // ServiceCertificateName used in CreateSPOptions.
            if (config.IdentityProvider.WantAuthnRequestsSigned)
            {
                idp.SigningKeys.AddConfiguredKey(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(config.ServiceProvider.CertificateName, true));
            }

            authServicesOptions.IdentityProviders.Add(idp);

            // The Federation object is not kept. It is built against the /Federation metadata
            // path, with unsolicited responses allowed, only for its effect on
            // authServicesOptions.
            new Federation($"{config.ServiceProvider.MonitorApplicationRootUrl}/Federation", true, authServicesOptions);

            return authServicesOptions;
        }

        private static SPOptions CreateSPOptions(AdfsConfig config)
        {
            // The organization's names and URL are tagged with the pt-BR culture.
            var culture = System.Globalization.CultureInfo.GetCultureInfo("pt-BR");
            var organization = new Organization();

            organization.Names.Add(new LocalizedName(config.ServiceProvider.OrganizationName, culture));
            organization.DisplayNames.Add(new LocalizedName(config.ServiceProvider.OrganizationName, culture));
            organization.Urls.Add(new LocalizedUri(new Uri(config.ServiceProvider.OrganizationUrl), culture));

            var spOptions = new SPOptions
            {
                EntityId = new EntityId(config.ServiceProvider.MonitorApplicationEntityId ?? ""),
                ReturnUrl = new Uri($"{config.ServiceProvider.MonitorApplicationRootUrl}/Federation/Login"),
                Organization = organization
            };

            var attributeConsumingService = new AttributeConsumingService("AuthServices")
            {
                IsDefault = true
            };

            // Name and Role are requested as required URI-format attributes in the default
            // attribute consuming service, and "Minimal" is added with only a name.
            attributeConsumingService.RequestedAttributes.Add(new RequestedAttribute("urn:Name")
            {
                FriendlyName = "Name",
                IsRequired = true,
                NameFormat = RequestedAttribute.AttributeNameFormatUri
            });

            attributeConsumingService.RequestedAttributes.Add(new RequestedAttribute("urn:Role")
            {
                FriendlyName = "Roles",
                IsRequired = true,
                NameFormat = RequestedAttribute.AttributeNameFormatUri
            });


            attributeConsumingService.RequestedAttributes.Add(new RequestedAttribute("Minimal"));
            spOptions.AttributeConsumingServices.Add(attributeConsumingService);

            if (!string.IsNullOrWhiteSpace(config.ServiceProvider.ServiceCertificateName))
            {
                // Inserting at Count appends the certificate after any existing ones.
                spOptions.ServiceCertificates.Insert(
                    spOptions.ServiceCertificates.Count,
                    new ServiceCertificate()
                    {
                        Certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(
                                config.ServiceProvider.ServiceCertificateName,
                                true),
                        Use = CertificateUse.Signing
                    });
                // Authentication requests are signed only when a service certificate is configured
                // and the IdP asks for signed requests.
                spOptions.AuthenticateRequestSigningBehavior = SigningBehavior.IfIdpWantAuthnRequestsSigned;
            }

            // Kentor's log output is discarded, and the base ClaimsAuthenticationManager passes
            // incoming principals through unchanged.
            spOptions.Logger = new NullLoggerAdapter();
            spOptions.SystemIdentityModelIdentityConfiguration.ClaimsAuthenticationManager = new ClaimsAuthenticationManager();
            return spOptions;
        }
    }
}
