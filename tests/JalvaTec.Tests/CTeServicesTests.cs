using System.Linq;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.CTeServices.Adapters.Convert_Data.XML;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.Services.Util;
using NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 017, the CTe engine of the New Connector: the first step of issuing a CTe (N1), an input file read into the
    /// documents to process by the CTe XML adapter, as the New Connector's Spring context wires it (the CTe adapter and
    /// helper modules of 017 over the services, helpers, facade and DAO modules of 015/022, on MariaDB).
    /// </summary>
    [Collection("New Core database")]
    public class CTeServicesTests
    {
        private static ApplicationContext _context;
        private static int _contexts;

        // The adapter looks its XML helper up in the default context, as the running engine does: a context of the
        // modules is made the default again when another test class made its own the default meanwhile.
        private static ApplicationContext Context()
        {
            if (_context != null && ApplicationContextManager.DefaultContext == _context)
                return _context;
            var data = new ApplicationContextData { ConnectionString = NewCoreDatabase.ConnectionString, DBProviderKind = DBProvidersEnum.MySql };
            data.ConfigurationLocations.Add(@"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
                + @"<object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""AssemblyName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""IsReceiveContext"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>False</value></constructor-arg></object>"
                + @"<object id=""ConnectionString"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + NewCoreDatabase.ConnectionString + @"</value></constructor-arg></object>"
                + @"<object id=""Provider"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + (int)DBProvidersEnum.MySql + @"</value></constructor-arg></object></objects>");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Services.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Utils.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Facades.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business.NHibernate.DAO/JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Module/Dao.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeUtils.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/CTeAdapters.xml");
            _context = ApplicationContextManager.CreateContext("cte-services-017-" + ++_contexts, data, true);
            if (GeneralSettings.Instance.CentralConfig == null)
                GeneralSettings.Instance.CentralConfig = new JalvaTec.eForms.Services.Business.Config.ConfigCentralVO();
            using (new SessionScope((ISessionFactory)_context.GetObject("NHibernateSessionFactory"), true))
                GeneralSettingsCache.LoadCache();
            return _context;
        }

        private static CTeXMLAdapter Read(string path, string content)
        {
            var adapter = (CTeXMLAdapter)Context().GetObject("CTeXMLAdapter");
            adapter.TorrelioJob = new TorrelioCteJobVO { JobConfigXmlObject = new JobConfigXmlVO() };
            adapter.DocumentPath = path;
            adapter.Document = content;
            adapter.Parse();
            return adapter;
        }

        private static string CTe(string number)
        {
            return @"<CTe xmlns=""http://www.portalfiscal.inf.br/cte""><infCte Id=""CTe3519121122233300018157001000000" + number + @"1000000010"" versao=""4.00"">"
                + @"<ide><cUF>35</cUF><nCT>" + number + @"</nCT><tpCTe>0</tpCTe><verProc>ERP 7.1</verProc></ide></infCte></CTe>";
        }

        // N1: a batch file of two CTe becomes two documents to issue, each stamped with the engine's own verProc.
        [Fact]
        public void BatchFileOfTwoCTeBecomesTwoDocumentsStampedWithTheEnginesVerProc()
        {
            var adapter = Read("/in/cte/lote-0001.xml",
                @"<enviCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao=""4.00""><idLote>1</idLote>" + CTe("11") + CTe("12") + "</enviCTe>");

            Assert.Equal(2, adapter.xmlData.Count);
            Assert.Contains("<nCT>11</nCT>", adapter.xmlData[0]);
            Assert.Contains("<nCT>12</nCT>", adapter.xmlData[1]);
            Assert.All(adapter.xmlData, xml =>
            {
                Assert.Contains("<verProc>JalvaTec CTe", xml);
                Assert.DoesNotContain("ERP 7.1", xml);
            });
        }

        // An adjust request file becomes one adjust request per non-blank key, each carrying the final-status flag.
        [Fact]
        public void AdjustRequestBecomesOneRequestPerKeyAndSkipsBlankKeys()
        {
            var adapter = Read("/in/cte/pedido-ped-ajuste.xml",
                "<ajuste><chave>35191211222333000181570010000000111000000010</chave><chave> </chave>"
                + "<chave>35191211222333000181570010000000121000000010</chave><integrarStatusFinal>1</integrarStatusFinal></ajuste>");

            Assert.Equal(ProcessorEnum.CteAjusteXML, adapter.ProcessorType);
            Assert.Equal(2, adapter.xmlData.Count);
            Assert.Equal("<ajustar><chave>35191211222333000181570010000000111000000010</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>",
                adapter.xmlData.First());
        }
    }
}
