/*
 * Loads the Okta settings through the connector config service, returning a new default
 * ConfigOktaVO when none are stored.
 */
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
	public class OktaAuthHelper
	{
		public static ConfigOktaVO GetOktaConfig()
		{
			var configFacade = (JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

			var config = configFacade.GetConfig<ConfigOktaVO>(ParametersType.ParametersOkta) ?? new ConfigOktaVO();

			return config;
		}
	}
}
