/*
 * Tests the licence check that the engine's processors share, using a processor subclass that does
 * nothing but expose VerifyLicense and a facade that records database work instead of running it.
 * The test builds a named Spring context holding only an IntegrationHelper object and makes sure a
 * central config exists. It then checks three things: an unlicensed CNPJ is refused, the log
 * document's status becomes Failed, and exactly three single-method invocations reach the facade.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.License.VO.Enum;
using JalvaTec.Services.Util;
using NHibernate;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 015, the CTe engine core: the licence check every processor runs (AbstractProcessor.VerifyLicense)
    /// against the licence database with no licence and the always-refusing licence server.
    /// </summary>
    [Collection("Licence")]
    public class CTeEngineTests
    {
        private const string Cnpj = "11222333000181";

        /// <summary>
        /// xUnit creates a new instance of this class for each test, so the fixture's Clean runs
        /// before every test here, while the fixture object itself is shared across the Licence
        /// collection.
        /// </summary>
        public CTeEngineTests(LicenceFixture fixture)
        {
            LicenceFixture.Clean();
        }

        // Database writes the processor asks for, taken down instead of run.
        private class RecordingFacade : IDatabaseAccessFacade
        {
            /// <summary>
            /// Holds the Action and Func delegates in call order without ever invoking them, so the
            /// count of requested writes is what the test checks.
            /// </summary>
            public readonly List<Delegate> Calls = new List<Delegate>();
            /// <summary>
            /// Transaction batches are neither run nor recorded; only the single-method overloads
            /// add to Calls.
            /// </summary>
            public void InvokeTransactionMethods(ITransactionMethodsManager transactinMethodsManager, FlushMode flushmode = FlushMode.Auto) { }
            public void InvokeSingleMethod(Action action) { Calls.Add(action); }
            /// <summary>
            /// Returns default(T), so any result the processor reads back from a Func is null or
            /// zero.
            /// </summary>
            public T InvokeSingleMethod<T>(Func<T> func) { Calls.Add(func); return default(T); }
        }

        private class CTeStepProcessor : AbstractProcessor
        {
            /// <summary>
            /// The base constructor gets an empty ProcessorDTO, and the recording facade is
            /// assigned afterwards to the inherited _databaseFacade field.
            /// </summary>
            public CTeStepProcessor(IDatabaseAccessFacade facade) : base(new ProcessorDTO()) { _databaseFacade = facade; }
            public override void Process() { }
        }

        // An unlicensed CNPJ is refused; the document is marked failed, its message and
        // status are written and the follow-up goes through the engine's IntegrationHelper.
        [Fact]
        public void VerifyLicense_UnlicensedCnpj_RefusesAndMarksTheDocumentFailed()
        {
            var data = new ApplicationContextData { ConnectionString = LicenceFixture.ConnectionString, DBProviderKind = DBProvidersEnum.MySql };
            data.ConfigurationLocations.Add(@"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
                + @"<object id=""IntegrationHelper"" type=""JalvaTec.eForms.New.Core.Business.Impl.Util.IntegrationHelper, JalvaTec.eForms.New.Core.Business""/></objects>");
            ApplicationContextManager.CreateContext("cte-engine", data, true);
            // Filled only when absent, so a central config already set in the process is kept.
            if (GeneralSettings.Instance.CentralConfig == null)
                GeneralSettings.Instance.CentralConfig = new JalvaTec.eForms.Services.Business.Config.ConfigCentralVO();
            var facade = new RecordingFacade();
            var process = new ProcessVO { LogDocument = new LogDocumentVO(), Job = new TorrelioCteJobVO() };

            var licensed = new CTeStepProcessor(facade).VerifyLicense(process, Cnpj, ProductCode.CTe);

            Assert.False(licensed);
            Assert.Equal((int)LogDocumentStatusEnum.Failed, process.LogDocument.DocumentStatus);
            Assert.Equal(3, facade.Calls.Count);
        }
    }
}
