/*
 * Reads the stored Okta settings from the application's config service in the same way the ADFS
 * settings are read.
 */
using Kentor.AuthServices;
using Kentor.AuthServices.Configuration;
using Kentor.AuthServices.Metadata;
using Kentor.AuthServices.Owin;
using Kentor.AuthServices.WebSso;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using System.IdentityModel.Metadata;
using System.Security.Claims;
using System.Web.Mvc;

namespace eMonitor.Helpers
{
    public class OktaAuthHelper
    {
        public static ConfigOktaVO GetOktaConfig()
        {
            IConfigService configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // If no Okta settings are stored, a default ConfigOktaVO is returned, so callers never
            // receive null from this method.
            ConfigOktaVO config = configService.GetConfig<ConfigOktaVO>(ParametersType.ParametersOkta) ?? new ConfigOktaVO();
            return config;
        }
    }
}
