using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Core.DAL;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Services resolved the way every program takes them, ConnectorServiceFactory.Instance.GetService(ServiceConst.X),
    /// on the MySQL provider and MariaDB of the eForms fixture.
    /// </summary>
    [Collection("eForms")]
    public class ServiceFactoryTests
    {
        // As the programs start: the providers registered, the context built from the Connector settings.
        public ServiceFactoryTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        // G13: the print-block warning settings, checked, saved and read back through the config service.
        [Fact]
        public void G13_PrintBlockSettings_CheckedSavedAndReadBack()
        {
            var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var settings = new ConfigPrintBlockVO { EmailAccountId = 7, EmailReceivers = "ops@example.com;audit@example.com" };

            configService.CheckConfigPrintBlock(settings);
            configService.UpdateConfig(ParametersType.ParametersBlockPrint, settings);

            var read = configService.GetConfig<ConfigPrintBlockVO>(ParametersType.ParametersBlockPrint);
            Assert.Equal(7, read.EmailAccountId);
            Assert.Equal("ops@example.com;audit@example.com", read.EmailReceivers);
        }

        [Fact]
        public void PrintBlockSettings_RecipientsWithoutAnAccountOrABadAddress_AreRefused()
        {
            var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

            Assert.Throws<BusinessException>(() => configService.CheckConfigPrintBlock(new ConfigPrintBlockVO { EmailAccountId = 0, EmailReceivers = "ops@example.com" }));
            Assert.Throws<BusinessException>(() => configService.CheckConfigPrintBlock(new ConfigPrintBlockVO { EmailAccountId = 3, EmailReceivers = "not-an-address" }));
        }
    }
}
