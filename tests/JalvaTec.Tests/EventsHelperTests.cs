/*
 * Feeds DFeConsultSEFAZManager.ProcessReturn a distribution return whose entries are event
 * documents with chosen tpEvento codes. It collects the DAO calls the manager appends to a list,
 * and reads back the document kind of each InsertDFeResult in list order.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.Services.Business.DFeService.Manager;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business.Process;
using log4net;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 069's EventsHelper tpEvento tables, read where a DF-e distribution return (consult or NSU recap) is stored.
    /// </summary>
    public class EventsHelperTests
    {
        // Each event is stored under the kind of the member whose EventType code it carries (052's EventEnum:
        // 112110 effective payment, 211110 presumed credit, 212110 IBS transfer, ...; CT-e 110113 EPEC, 110170 GTV).
        [Fact]
        public void DFeReturn_StoresEachEventUnderTheMemberItsCodeDeclares()
        {
            // Arrays compare element by element, so the kinds must come back in the same order as
            // the codes.
            Assert.Equal(new[] { DFeReturnKindEnum.NFeEffectivePaymentEvent, DFeReturnKindEnum.NFeLossOrTheftEventBySupplierEvent,
                    DFeReturnKindEnum.NFeNoSupplyWithAdvancePaymentEvent, DFeReturnKindEnum.NFePresumedCreditAppropriationEvent,
                    DFeReturnKindEnum.NFeLossOrTheftEventByAcquirerEvent, DFeReturnKindEnum.NFeDebitAcceptanceByCreditNoteEvent,
                    DFeReturnKindEnum.NFeItemImmobilizationEvent, DFeReturnKindEnum.NFeIBSTransferEvent },
                Store(DFeDocumentKindEnum.NFe, "NFe", "112110", "112130", "112140", "211110", "211124", "211128", "211130", "212110"));
            Assert.Equal(new[] { DFeReturnKindEnum.CTeEPECEvent, DFeReturnKindEnum.PROCEVENTOGTVCTE },
                Store(DFeDocumentKindEnum.CTe, "CTe", "110113", "110170"));
        }

        private static DFeReturnKindEnum[] Store(DFeDocumentKindEnum kind, string model, params string[] codes)
        {
            // The lowercased model becomes the last segment of the namespace, so NFe gives nfe and
            // CTe gives cte.
            string ns = "http://www.portalfiscal.inf.br/" + model.ToLower();
            // A status of 138 with an empty batch, which the loop then fills.
            var ret = new RetDistDFeVO { cStat = "138", loteDistDFeInt = new LoteDistDFeInt() };
            long nsu = 0;
            // One entry per code, with NSU counting from 1. The key's model digits are 55 for NFe
            // and 57 otherwise.
            foreach (string code in codes)
                ret.loteDistDFeInt.docZip.Add(new DocZip { NSU = ++nsu, Value = "<procEvento" + model + " xmlns=\"" + ns + "\"><evento><infEvento><ch" + model
                    + ">35261212345678000195" + (model == "NFe" ? "55" : "57") + "0010000000011123456789</ch" + model + "><tpEvento>" + code
                    + "</tpEvento><nSeqEvento>1</nSeqEvento></infEvento></evento></procEvento" + model + ">" });

            var stored = new List<DAOMethodInvocationItem>();
            new DFeConsultSEFAZManager().ProcessReturn(ret, new DFeConfigVO { Cnpj = "12345678000195", DocumentKind = kind }, stored, new List<long>(),
                LogManager.GetLogger(typeof(EventsHelperTests)), true);
            // Keeps only the inserts of DF-e results; any other queued call is ignored.
            return stored.Where(x => x.Method == DAOMethod.InsertDFeResult).Select(x => ((DFeResultVO)x.Parameters[0]).DocumentKind).ToArray();
        }
    }
}
