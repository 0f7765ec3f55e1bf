using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using Oblato.Parser;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// D4 on the event schemas: the events the engine builds (EventsHelper, as 032's outbound events call it) checked
    /// against the schemas shipped under schemas\ (the engine's ConnectorFolder\schemas layout), the way the lot
    /// processors (Oblato parser on the cut-out evento) and the event processors (SchemaValidationManager on the lot) do.
    /// </summary>
    public class LibrariesTests
    {
        private const string Key = "35261211222333000181550010000001231123456780";
        private static readonly string Schemas = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas");

        private static TorrelioNfeJobVO NFeJob()
        {
            var connection = new NfeConnectionVO { CabEvents = "1.00", NFeEvents = "", ambientType = 2, uf = 35 };
            return new TorrelioNfeJobVO { TORRELIOLinkComponent = new TORRELIOLinkComponentVO { OutputConnection = connection } };
        }

        private static bool LotProcessorAccepts(string lot, string schema)
        {
            // The lot processor cuts each "<evento " ... "</evento>" out of the lot and checks it alone.
            int begin = lot.IndexOf("<evento ");
            string evento = lot.Substring(begin, lot.IndexOf("</evento>") + "</evento>".Length - begin);
            var parser = new XmlManipulation { XmlTargetName = "http://www.portalfiscal.inf.br/nfe", UrlPath = schema };
            return parser.IsValidSchema(evento);
        }

        [Fact]
        public void D4_CCeTheEngineBuilds_FollowsTheCCeSchema_AndAShortCorrectionFails()
        {
            string schema = Path.Combine(Schemas, "cce", "1.00", "CCe_v1.00.xsd");
            string date = "2026-12-14T10:00:00-03:00";

            string good = EventsHelper.ConvertCCeToEvt(Key, "Corrige o endereco do destinatario", DateTimeOffset.Parse(date).DateTime, 1, NFeJob(), null, new List<B2BEmailFields>());
            string shortCorrection = EventsHelper.ConvertCCeToEvt(Key, "Endereco", DateTimeOffset.Parse(date).DateTime, 1, NFeJob(), null, new List<B2BEmailFields>());

            Assert.True(LotProcessorAccepts(good, schema), good);
            Assert.False(LotProcessorAccepts(shortCorrection, schema));
        }

        [Fact]
        public void CancelEventTheEngineBuilds_FollowsTheCancelSchema_AndAWrongProtocolFails()
        {
            string folder = Path.Combine(Schemas, "NFeEventoCancelamento", "1.00");
            string good = EventsHelper.ConvertCancToEvt(Key, "135260000000001", "Cancelamento por erro de digitacao", null, null, NFeJob());
            string badProtocol = EventsHelper.ConvertCancToEvt(Key, "1352600", "Cancelamento por erro de digitacao", null, null, NFeJob());

            string errors;
            Assert.True(SchemaValidationManager.GetInstance().ValidateSchema(folder, good, "eventoCancNFe_v1.00.xsd", null, out errors), errors);
            Assert.False(SchemaValidationManager.GetInstance().ValidateSchema(folder, badProtocol, "eventoCancNFe_v1.00.xsd", null, out errors));
            Assert.Contains("nProt", errors);
        }

        // The rejection detail EventsHelper writes for an event that fails its schema: XmlNFeEventValidation (056's
        // XmlValidator) names the element and its value.
        [Fact]
        public void EventFailingItsSchema_IsExplainedByTheValidator_DownToTheElement()
        {
            string lot = EventsHelper.ConvertCancToEvt(Key, "135260000000001", "Curta demais", null, null, NFeJob());
            var validation = new JalvaTec.eForms.Services.Validator.Strategy.XML.XmlNFeEventValidation
            {
                Content = lot,
                SchemaPath = Path.Combine(Schemas, "NFeEventoCancelamento", "1.00", "eventoCancNFe_v1.00.xsd")
            };

            validation.Validate();

            Assert.False(validation.Result.IsValid);
            var error = validation.Result.GetErrors().First();
            Assert.Equal("/envEvento/evento/infEvento/detEvento/xJust", error.Element.FullPath);
            Assert.Equal("Curta demais", Assert.IsAssignableFrom<JalvaTec.Validation.Core.Xml.ValueErrorResult>(error).CurrentValue);
        }
    }
}
