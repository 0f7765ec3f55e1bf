using System;
using System.Linq;
using System.Reflection;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.Business.ConvertData;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using TORRELIO.eForms.CstatHelper.URLs.CTe;
using TORRELIO.eForms.CstatHelper.URLs.NFe;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The eForms database settings a program reads at start (Connector key of the registry), the
    /// MySQL provider registered for them (as RegisterProviders does) and the help links looked up.
    /// </summary>
    public class ServicesFixture
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=eforms;Uid=backend;Pwd=backend;SslMode=Disabled";

        public ServicesFixture()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ConnectionString);
            }
            DatabaseContext.RegisterProvider(DBProviders.MySql, new ConnectorMySqlProvider());
            DatabaseContext.Instance = null;

            Execute("DELETE FROM TBKNOWLEDGEBASENFE; DELETE FROM TBKNOWLEDGEBASECTE; DELETE FROM TBAUTHORGANIZATION WHERE NAME LIKE 'test-%';" +
                    "INSERT INTO TBKNOWLEDGEBASENFE (CSTAT, URL) VALUES (539, 'https://help.example/nfe/539'), (225, '');" +
                    "INSERT INTO TBKNOWLEDGEBASECTE (CSTAT, URL) VALUES (539, 'https://help.example/cte/539');");
        }

        private static void Execute(string sql)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }

    // Run alone, after the parallel collections: the registry write must not race the licence fixture's.
    [CollectionDefinition("eForms", DisableParallelization = true)]
    public class ServicesCollection : ICollectionFixture<ServicesFixture>
    {
    }

    /// <summary>
    /// 041's cStat help links through 069's CstatUrl service, DatabaseContext and MySQL provider on MariaDB.
    /// </summary>
    [Collection("eForms")]
    public class ServicesTests
    {
        [Fact]
        public void D7_CstatHelpLink_ComesFromTheKnowledgeBaseOfItsFamily()
        {
            Assert.Equal("https://help.example/nfe/539", NFeUrlFactory.Instance.GetUrl(539));
            Assert.Equal("https://help.example/cte/539", CTeUrlFactory.Instance.GetUrl(539));
        }

        [Fact]
        public void CstatHelpLink_MissingOrEmptyFallsBackToTheGeneralPage_AndNoneBelow200()
        {
            string general = NFeUrlFactory.Instance.GetUrl(999);
            Assert.StartsWith("https://", general);
            Assert.Equal(general, NFeUrlFactory.Instance.GetUrl(225));
            Assert.Null(NFeUrlFactory.Instance.GetUrl(100));
        }

        // The service ConnectorServiceFactory registers under ServiceConst.Authentication, taken directly until the
        // factory itself compiles (it registers every service of 069).
        [Fact]
        public void G12_AuthenticationSource_SavedAndRead_AndItsDomainIsTakenOnce()
        {
            var service = new AuthenticationServiceImpl();
            var source = new AuthenticationVO { Name = "test-corp", Kind = AuthenticationKind.ActiveDirectory, AdDomain = "corp.example" };

            service.CheckAuthentication(source);
            service.InsertAuthentication(source);

            AuthenticationVO saved = service.FindAllAuthentication().Single(a => a.Name == "test-corp");
            Assert.Equal("corp.example", saved.AdDomain);
            Assert.Equal(saved.AdDomain, service.FindAuthenticationById(saved.Id).AdDomain);
            var sameDomain = new AuthenticationVO { Name = "test-other", Kind = AuthenticationKind.ActiveDirectory, AdDomain = "corp.example" };
            Assert.Throws<BusinessException>(() => service.CheckAuthentication(sameDomain));
        }

        // M1's user grid in data-center mode (RegConfig.IsDataCenter) lists the users of the signed-in user's groups: on
        // MariaDB it pages too, one user a page in name order.
        [Fact]
        public void M1_DataCenterUserGrid_PagesTheUsersOfTheGroups()
        {
            var users = (JalvaTec.Services.Business.User.IUserService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var members = new[] { "m1a" + tag, "m1b" + tag }.Select(name => new JalvaTec.Services.Business.User.EndUserVO { Name = name, Email = name + "@example.com",
                Password = "s3cret", PasswdConf = "s3cret", Kind = JalvaTec.eForms.Services.Business.User.UserComponentKindEnum.User }).ToList();
            members.ForEach(users.InsertUser);
            users.InsertUser(new JalvaTec.Services.Business.User.UserGroupVO { Name = "m1group" + tag, GroupComponents = members.Cast<JalvaTec.Services.Business.User.UserComponent>().ToList() });
            var group = Convert.ToInt32(users.FindAllGroups().Tables[0].Rows.Cast<System.Data.DataRow>().Single(r => r.ItemArray.Contains("m1group" + tag))["ID"]);

            var pages = new[] { 1, 2 }.Select(page => users.FindAllUserPagingDC("", " NAME ", page, 1, new System.Collections.Generic.List<int> { group }).Single().Name);
            Assert.Equal(members.Select(m => m.Name), pages);
        }

        // The conversion service reads the layout version from the 00000 record with the separator the request names.
        [Theory]
        [InlineData(ValueSeparatorEnum.Semicolon, ';')]
        [InlineData(ValueSeparatorEnum.Sharp, '#')]
        [InlineData(ValueSeparatorEnum.ExclamationMark, '!')]
        [InlineData(ValueSeparatorEnum.InterrogationMark, '?')]
        public void ConvertData_CTeTxt_IsConvertedWithEachValueSeparator(ValueSeparatorEnum separator, char character)
        {
            if (GeneralSettings.Instance.CentralConfig == null)
                GeneralSettings.Instance.CentralConfig = new JalvaTec.eForms.Services.Business.Config.ConfigCentralVO();
            var requisition = new ConvertRequisition { Content = DataServicesTests.CTe400Txt.Replace(';', character), DocumentKind = (int)JobType.JobTypeCTe,
                DocumentFormatKind = (int)FileType.FileTypeTxt, ValueSeparator = (int)separator, ProcessKind = (int)ProcessType.ProcessTypeSend };
            char saved = AbstractTransformToXml.Separator;
            try
            {
                ConvertResponse response = new ConvertDataHelper().ConvertDocument(requisition);

                Assert.Equal(ConversionResponseKindEnum.Success, response.ResponseKind);
                Assert.Contains("CTe35240112345678000195570010000000011000000016", response.Content);
            }
            finally
            {
                AbstractTransformToXml.Separator = saved;
            }
        }

        // A filter job's TXT with the configured '#' separator is recognised by its 0000 record, which gives the version;
        // TXTParser.Parser() builds its engine here and drops the text, with no error, when none is built.
        [Fact]
        public void FilterJobTxt_WithTheConfiguredSharpSeparator_GetsAnEngineWithItsVersion()
        {
            char saved = AbstractTransformToXml.Separator;
            var savedConfig = GeneralSettings.Instance.ConversionParametersConfig;
            AbstractTransformToXml.Separator = '#';
            GeneralSettings.Instance.ConversionParametersConfig = new JalvaTec.Services.Business.Config.ConfigConversionParametersVO();
            try
            {
                var parser = new TXTParser { TorrelioJob = new TorrelioFilterJobVO(), DocumentPath = "notas-env.txt" };
                var engine = (AbstractTransformToXmlEngine)typeof(TXTParser).GetMethod("CreateTransformEngine", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(parser, new object[] { "0000#4.00#1\n1000#000000000000001" });

                Assert.NotNull(engine);
                Assert.Equal("4.00", engine.Parans.AutomaticVersion);
            }
            finally
            {
                AbstractTransformToXml.Separator = saved;
                GeneralSettings.Instance.ConversionParametersConfig = savedConfig;
            }
        }

        // G17: a database integration's repository is checked against the integrations saved or removed after the first
        // check on the same service, as the settings console checks each one it saves.
        [Fact]
        public void DatabaseIntegrationRepository_IsCheckedAgainstTheIntegrationsSavedSinceTheFirstCheck()
        {
            var service = new IntegrationServiceImpl();
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Func<string, DatabaseIntegrationVO> database = name => new DatabaseIntegrationVO { Name = name + tag, FilePath = "/tmp/g17-" + tag,
                DataBaseProvider = DBProviders.MySql, ConnectionString = ServicesFixture.ConnectionString, TableName = "TBERPRETURN", TypeFile = "xml" };
            var first = database("first");
            var second = database("second");
            service.CheckIntegration(first);
            first.Id = service.InsertIntegration(first);
            try
            {
                Assert.Throws<BusinessException>(() => service.CheckIntegration(second));
            }
            finally
            {
                service.RemoveIntegration(first);
            }
            // Once the first is removed, its repository is free again.
            service.CheckIntegration(second);
        }
    }
}
