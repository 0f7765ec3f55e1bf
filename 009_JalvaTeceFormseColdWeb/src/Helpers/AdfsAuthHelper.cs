/*
 * Builds the Kentor SAML options for ADFS sign-in from an AdfsConfig read through the connector
 * config service. GetAdfsConfig loads the stored ADFS parameters, or a new default object when
 * none are stored. That object is then passed to CreateAuthServicesOptions. It first builds the
 * service-provider options (entity id, return URL, organization metadata, requested attributes and
 * an optional signing certificate), then one identity provider bound to those options. The
 * returned options hold that single identity provider, and certificates are fetched from
 * CertificatesManager by their configured name.
 */
using System;
using System.Globalization;
using System.IdentityModel.Metadata;
using System.Security.Claims;
using Kentor.AuthServices;
using Kentor.AuthServices.Configuration;
using Kentor.AuthServices.Metadata;
using Kentor.AuthServices.Owin;
using Kentor.AuthServices.WebSso;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.DAO.Core;
using IdentityProvider = Kentor.AuthServices.IdentityProvider;
using Organization = System.IdentityModel.Metadata.Organization;
using RequestedAttribute = Kentor.AuthServices.Metadata.RequestedAttribute;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public class AdfsAuthHelper
    {
        public static AdfsConfig GetAdfsConfig()
        {
            var configFacade = (JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

            var config = configFacade.GetConfig<AdfsConfig>(ParametersType.ParamatersADFS) ?? new AdfsConfig();

            return config;
        }

        /// <summary>
        /// Cria instancia de configurações para provedor Kentor
        /// </summary>
        public static KentorAuthServicesAuthenticationOptions CreateAuthServicesOptions(AdfsConfig config)
        {
            // The service-provider options are built first because the IdentityProvider
            // constructor takes them.
            SPOptions sPOptions = CreateSPOptions(config);

            // Passing false keeps Kentor from reading its settings from the application config
            // file, so every value here comes from AdfsConfig.
            var authServicesOptions = new KentorAuthServicesAuthenticationOptions(false)
            {
                SPOptions = sPOptions
            };

            var idp = new IdentityProvider(new EntityId(config.IdentityProvider.IdpEntityId), sPOptions)
            {
                AllowUnsolicitedAuthnResponse = config.IdentityProvider.AllowUnsolicitedAuthnResponse,
                Binding = (Saml2BindingType)config.IdentityProvider.Binding,
                LoadMetadata = config.IdentityProvider.LoadMetadata,
                MetadataLocation = config.IdentityProvider.IdpMetadata,
                WantAuthnRequestsSigned = config.IdentityProvider.WantAuthnRequestsSigned,
                SingleLogoutServiceUrl = new Uri(config.IdentityProvider.SingleLogoutServiceUrl),
                SingleLogoutServiceResponseUrl = new Uri(config.ServiceProvider.ColdApplicationRootUrl + "/Federation/Login")
            };

            if (config.IdentityProvider.WantAuthnRequestsSigned)
            {
                // The certificate named by CertificateName is added to the IdP's signing keys only
                // when the IdP wants signed requests.
                idp.SigningKeys.AddConfiguredKey(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(config.ServiceProvider.CertificateName, true));
            }

            authServicesOptions.IdentityProviders.Add(idp);

            new Federation(config.ServiceProvider.ColdApplicationRootUrl + "/Federation", true, authServicesOptions);
            
            return authServicesOptions;
        }

        /// <summary>
        /// Cria instancia de configurações de segurança
        /// </summary>
        private static SPOptions CreateSPOptions(AdfsConfig config)
        {
            // Organization names and the organization URL are published under the pt-BR culture.
            var cultureInfo = CultureInfo.GetCultureInfo("pt-BR");


            var organization = new Organization();
            organization.Names.Add(new LocalizedName(config.ServiceProvider.OrganizationName, cultureInfo));
            organization.DisplayNames.Add(new LocalizedName(config.ServiceProvider.OrganizationName, cultureInfo));
            organization.Urls.Add(new LocalizedUri(new Uri(config.ServiceProvider.OrganizationUrl), cultureInfo));

            var sPOptions = new SPOptions
            {
                EntityId = new EntityId(config.ServiceProvider.ColdApplicationEntityId ?? ""),
                ReturnUrl = new Uri(config.ServiceProvider.ColdApplicationRootUrl + "/Federation/Login"),
                Organization = organization
            };

            // This default attribute service asks the IdP for Name and Role as required URI-format
            // attributes, plus a third one named Minimal.
            var attributeService = new AttributeConsumingService("AuthServices");

            attributeService.RequestedAttributes.Add(new RequestedAttribute("urn:Name")
            {
                FriendlyName = "Name",
                IsRequired = true,
                NameFormat = RequestedAttribute.AttributeNameFormatUri
            });

            attributeService.RequestedAttributes.Add(new RequestedAttribute("urn:Role")
            {
                FriendlyName = "Roles",
                IsRequired = true,
                NameFormat = RequestedAttribute.AttributeNameFormatUri
            });

            attributeService.RequestedAttributes.Add(new RequestedAttribute("Minimal"));

            attributeService.IsDefault = true;
            sPOptions.AttributeConsumingServices.Add(attributeService);

            if (!string.IsNullOrWhiteSpace(config.ServiceProvider.ServiceCertificateName))
            {
                sPOptions.ServiceCertificates.Add(new ServiceCertificate
                {
                    Certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(config.ServiceProvider.ServiceCertificateName, true),
                    Use = CertificateUse.Signing
                });
            
                // Requests are signed only when a service certificate is configured and the IdP
                // asks for signing; without the certificate, Kentor's default signing behaviour
                // stays in place.
                sPOptions.AuthenticateRequestSigningBehavior = SigningBehavior.IfIdpWantAuthnRequestsSigned;
            }

            // Kentor's log output is discarded.
            sPOptions.Logger = new NullLoggerAdapter();

            // The base ClaimsAuthenticationManager passes the incoming principal through
            // unchanged.
            sPOptions
                .SystemIdentityModelIdentityConfiguration
                .ClaimsAuthenticationManager = new ClaimsAuthenticationManager();

            return sPOptions;
        }
    }
}
